namespace OCalcMeasure
{
    /// <summary>
    /// The photo viewer as this tool places it on its form.
    /// </summary>
    public class CorvusImageWrapper : PPL_CorvusImageViewer.CorvusImageControl
    {
    }
}
