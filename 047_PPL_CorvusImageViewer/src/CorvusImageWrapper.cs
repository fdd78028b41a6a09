namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// The viewer as a stand-alone tool places it on its form.
    /// </summary>
    public class CorvusImageWrapper : CorvusImageControl
    {
    }
}
