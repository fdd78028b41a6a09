using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The pole Save dialog, which also asks how the pole's photos are kept: as links to their
    /// files or embedded in the pole file. Each filter is offered twice, once per option, and the
    /// file type chosen gives EncodingType (SaveFileDialog itself cannot be extended).
    /// </summary>
    public class SaveFileDialogWithImageEmbedding : IDisposable
    {
        public enum IMAGE_EMBEDDING_OPTION { LINKED, EMBEDDED_AS_BASE64 }

        public IMAGE_EMBEDDING_OPTION EncodingType = IMAGE_EMBEDDING_OPTION.LINKED;
        public string Filter = string.Empty;
        public string Title = string.Empty;
        public string InitialDirectory = string.Empty;
        public string FileName = string.Empty;
        private SaveFileDialog cDialog = new SaveFileDialog();

        public DialogResult ShowDialog()
        {
            // "Pole (.pplx)|*.pplx" becomes "Pole (.pplx) - image links|*.pplx|Pole (.pplx) -
            // images embedded|*.pplx": odd entries link, even ones embed.
            string[] lParts = Filter.Split('|');
            string lLinked = string.Empty, lEmbedded = string.Empty;
            for (int i = 0; i + 1 < lParts.Length; i += 2)
            {
                lLinked += (lLinked == string.Empty ? "" : "|") + lParts[i] + " - image links|" + lParts[i + 1];
                lEmbedded += "|" + lParts[i] + " - images embedded|" + lParts[i + 1];
            }
            int lPairs = lParts.Length / 2;
            cDialog.Filter = lLinked + lEmbedded;
            cDialog.FilterIndex = EncodingType == IMAGE_EMBEDDING_OPTION.EMBEDDED_AS_BASE64 ? lPairs + 1 : 1;
            cDialog.Title = Title;
            cDialog.InitialDirectory = InitialDirectory;
            cDialog.FileName = FileName;
            DialogResult lResult = cDialog.ShowDialog();
            if (lResult == DialogResult.OK)
            {
                FileName = cDialog.FileName;
                EncodingType = cDialog.FilterIndex > lPairs ? IMAGE_EMBEDDING_OPTION.EMBEDDED_AS_BASE64 : IMAGE_EMBEDDING_OPTION.LINKED;
            }
            return lResult;
        }

        public void Dispose()
        {
            cDialog.Dispose();
        }
    }
}
