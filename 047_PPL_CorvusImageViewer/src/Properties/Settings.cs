using System.Drawing;

namespace PPL_CorvusImageViewer.Properties
{
    /// <summary>
    /// Look of a new measurement mark.
    /// </summary>
    internal static class Settings
    {
        public static readonly Color MeasurementColor = Color.DarkRed;
        public static readonly double MeasurementFontSize = 11;
    }
}
