/*
 * Holds shared, writable report layout values: a page width, the Arial font name, and a large and
 * a small font size in points.
 */
namespace MisaNia
{
    public static class ReportFont
    {
        public static double cPageWidth = 10.5;

        public static string cFontName = "Arial";

        public static MigraDocCore.DocumentObjectModel.Unit cFontSizeLarge = MigraDocCore.DocumentObjectModel.Unit.FromPoint(9.75);
        public static MigraDocCore.DocumentObjectModel.Unit cFontSizeSmall = MigraDocCore.DocumentObjectModel.Unit.FromPoint(7.85);
    }


}
