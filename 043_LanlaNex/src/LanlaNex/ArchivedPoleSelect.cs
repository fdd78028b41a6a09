using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace LanlaNex
{
    /// <summary>
    /// Lists the revisions in a pole's .History archive, newest first, by the date, user and
    /// workstation stamped on each saved file. After OK cArchivedXmlIndex is the chosen record's
    /// position in the archive (-1 when none) and cArchivePath the pole file the archive belongs
    /// to (pole.History is written beside pole.pplx).
    /// </summary>
    public partial class ArchivedPoleSelect : Form
    {
        public int cArchivedXmlIndex = -1;
        public string cArchivePath = string.Empty;

        public ArchivedPoleSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each record, as SaveRevisionHistory writes it: the uncompressed length, the compressed
        /// length, then the gzip of the saved pole file.
        /// </summary>
        public void BuildList(string pPath)
        {
            cArchivePath = Path.ChangeExtension(pPath, ".pplx");
            listViewRevisions.Items.Clear();
            using (FileStream lStream = new FileStream(pPath, FileMode.Open, FileAccess.Read))
            {
                byte[] lHeader = new byte[8];
                for (int i = 0; lStream.Read(lHeader, 0, lHeader.Length) == lHeader.Length; i++)
                {
                    int lLength = BitConverter.ToInt32(lHeader, 0);
                    int lCompressedLength = BitConverter.ToInt32(lHeader, 4);
                    long lNext = lStream.Position + lCompressedLength;
                    ListViewItem lItem = new ListViewItem((i + 1).ToString());
                    lItem.Tag = i;
                    try
                    {
                        using (GZipStream lZipped = new GZipStream(lStream, CompressionMode.Decompress, true))
                        using (XmlTextReader lReader = new XmlTextReader(lZipped))
                        {
                            lReader.XmlResolver = null;
                            while (lReader.NodeType != XmlNodeType.Element || lReader.Name != "PPL")
                            {
                                if (!lReader.Read())
                                    throw new Exception("PPL element not found");
                            }
                            lItem.SubItems.Add(lReader.GetAttribute("DATE") ?? string.Empty);
                            lItem.SubItems.Add(lReader.GetAttribute("USER") ?? string.Empty);
                            lItem.SubItems.Add(lReader.GetAttribute("WORKSTATION") ?? string.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        PPLMain.LogException(ex);
                        lItem.SubItems.Add("(unreadable)");
                        lItem.SubItems.Add(string.Empty);
                        lItem.SubItems.Add(string.Empty);
                    }
                    lItem.SubItems.Add((lLength / 1024 + 1).ToString() + " KB");
                    listViewRevisions.Items.Insert(0, lItem);
                    lStream.Position = lNext;
                }
            }
            if (listViewRevisions.Items.Count > 0)
                listViewRevisions.Items[0].Selected = true;
        }

        private void listViewRevisions_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listViewRevisions.SelectedItems.Count == 1;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listViewRevisions.SelectedItems.Count != 1)
                return;
            cArchivedXmlIndex = (int)listViewRevisions.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
