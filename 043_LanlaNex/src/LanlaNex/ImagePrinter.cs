using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Prints one image file on one page, on the printer the user picks, fitted to the margins
    /// with its proportions kept and turned to landscape when it is wider than tall.
    /// </summary>
    public class ImagePrinter
    {
        private Image cImage;

        public void Print(string pFileName)
        {
            using (cImage = Image.FromFile(pFileName))
            using (PrintDocument lDocument = new PrintDocument())
            using (PrintDialog lDialog = new PrintDialog())
            {
                lDocument.DocumentName = System.IO.Path.GetFileName(pFileName);
                lDocument.DefaultPageSettings.Landscape = cImage.Width > cImage.Height;
                lDialog.Document = lDocument;
                lDialog.UseEXDialog = true;
                if (lDialog.ShowDialog() != DialogResult.OK)
                    return;
                lDocument.PrintPage += PrintPage;
                lDocument.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle lBounds = e.MarginBounds;
            double lScale = Math.Min((double)lBounds.Width / cImage.Width, (double)lBounds.Height / cImage.Height);
            int lWidth = (int)(cImage.Width * lScale);
            int lHeight = (int)(cImage.Height * lScale);
            e.Graphics.DrawImage(cImage, lBounds.X + (lBounds.Width - lWidth) / 2, lBounds.Y + (lBounds.Height - lHeight) / 2, lWidth, lHeight);
            e.HasMorePages = false;
        }
    }
}
