namespace PoleCalc
{
    /// <summary>
    /// The wood pole lengths in feet (ANSI O5.1), each with a leading underscore that Pole strips.
    /// </summary>
    public enum WoodPoleLengths
    {
        _20, _25, _30, _35, _40, _45, _50, _55, _60, _65, _70, _75, _80, _85, _90, _95, _100, _105, _110, _115, _120, _125
    }
}
