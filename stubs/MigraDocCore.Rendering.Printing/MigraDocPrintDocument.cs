// Plain stand-in for MigraDoc's MigraDocPrintDocument (MigraDocCore has no printing): a PrintDocument that
// pages through the prepared document's pages; PdfSharpCore cannot draw on a printer's Graphics, so the
// pages reach the printer blank. Printing is a device job that this machine does not have.
using System.Drawing.Printing;

namespace MigraDocCore.Rendering.Printing
{
    public class MigraDocPrintDocument : PrintDocument
    {
        int cPage;

        public DocumentRenderer Renderer { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            cPage = 1;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            e.HasMorePages = Renderer != null && ++cPage <= Renderer.FormattedDocument.PageCount;
        }
    }
}
