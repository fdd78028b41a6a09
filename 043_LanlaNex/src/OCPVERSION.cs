/// <summary>
/// Holds the program's version string in a public static field that any code can read or reassign.
/// </summary>
public static class OCPVERSION
{
    public static string gVersion = "5.0.3.18012";
}
