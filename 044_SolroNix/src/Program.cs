/// <summary>
/// Holds the program's version string in one public static field.
/// </summary>
public static class OCPVERSION
{
    /// <summary>
    /// Static but not readonly, so any code can reassign it.
    /// </summary>
    public static string gVersion = "5.0.2.17001";
}
