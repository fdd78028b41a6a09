// Stand-in for the AddImage(string fileName) overloads of MigraDoc (PDFsharp-MigraDoc is not to be used):
// MigraDocCore takes an image source, so the file is handed to it through PdfSharpCore's ImageSharp source.
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace MigraDocCore.DocumentObjectModel
{
    public static class ImageFileExtensions
    {
        static ImageSource.IImageSource FromFile(string pFileName)
        {
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
            return ImageSource.FromFile(pFileName);
        }

        public static Image AddImage(this Paragraph pParagraph, string pFileName) { return pParagraph.AddImage(FromFile(pFileName)); }
        public static Image AddImage(this Section pSection, string pFileName) { return pSection.AddImage(FromFile(pFileName)); }
        public static Image AddImage(this Cell pCell, string pFileName) { return pCell.AddImage(FromFile(pFileName)); }
    }
}
