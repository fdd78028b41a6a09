using System.Windows.Forms;

namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// The viewer's messages; batch runs set cSuppressMessageBoxes so that no dialog stops them.
    /// </summary>
    public static class CorvusImage_MessageBox
    {
        public static bool cSuppressMessageBoxes = false;

        public static DialogResult Show(string pText, string pCaption)
        {
            if (cSuppressMessageBoxes)
                return DialogResult.OK;
            return MessageBox.Show(pText, pCaption);
        }
    }
}
