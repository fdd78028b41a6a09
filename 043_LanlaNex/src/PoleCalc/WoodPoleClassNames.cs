namespace PoleCalc
{
    /// <summary>
    /// The wood pole classes (ANSI O5.1). Enum names cannot start with a digit, so the numbered
    /// classes carry a leading underscore.
    /// </summary>
    public enum WoodPoleClassNames
    {
        Unset,
        H6, H5, H4, H3, H2, H1,
        _1, _2, _3, _4, _5, _6, _7, _9
    }
}
