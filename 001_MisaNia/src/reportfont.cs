/*
 * Holds the page width, font name and two font sizes as shared, writable static fields.
 */
using MigraDocCore.DocumentObjectModel;

namespace MisaNia
{
    public static class ReportFont
    {
        public static double cPageWidth = 10.5;

        public static string cFontName = "Arial";
        public static Unit cFontSizeLarge = Unit.FromPoint(9.75);
        public static Unit cFontSizeSmall = Unit.FromPoint(7.85);
    }
}
