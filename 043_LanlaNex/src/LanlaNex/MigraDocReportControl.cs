using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

namespace LanlaNex
{
    /// <summary>
    /// Preview of a MigraDoc report with a File menu to save it as PDF. MigraDocCore has no
    /// on-screen page renderer, so the preview is a plain stand-in: the report's text, headings
    /// in bold and table rows as tab-separated lines, in reading order. The PDF is the real
    /// rendering.
    /// </summary>
    public class MigraDocReportControl : UserControl
    {
        public ToolStrip toolStrip1;
        public ToolStripDropDownButton fileButton;
        public ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem savePdfMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripLabel pagesLabel;
        private RichTextBox richTextBoxPreview;
        private Document cDocument;
        private PPLMain cPPLMain;

        public MigraDocReportControl()
        {
            InitializeComponent();
        }

        public void HideFileExitMenuItem()
        {
            exitMenuItem.Visible = false;
        }

        /// <summary>
        /// Shows pDocument; a working dialog left open while the report was built is closed
        /// once the preview is ready.
        /// </summary>
        public void SetReport(Document pDocument, PPLMain pPPLMain, PPLWorkingDialog pWorking)
        {
            cDocument = pDocument;
            cPPLMain = pPPLMain;
            // The preview is rebuilt from scratch on every call.
            richTextBoxPreview.Clear();
            if (pDocument != null)
            {
                foreach (Section lSection in pDocument.Sections)
                {
                    AddElements(lSection.Elements);
                    richTextBoxPreview.AppendText(Environment.NewLine);
                }
                // This counts sections. The preview does no page layout, so no page count exists.
                pagesLabel.Text = pDocument.Sections.Count + " section(s)";
            }
            savePdfMenuItem.Enabled = pDocument != null;
            richTextBoxPreview.SelectionStart = 0;
            richTextBoxPreview.ScrollToCaret();
            // The dialog is only hidden, so the caller still owns it.
            if (pWorking != null)
                pWorking.Hide();
        }

        public void Clear()
        {
            cDocument = null;
            richTextBoxPreview.Clear();
            pagesLabel.Text = string.Empty;
            savePdfMenuItem.Enabled = false;
        }

        private void AddElements(DocumentElements pElements)
        {
            foreach (DocumentObject lObject in pElements)
            {
                if (lObject is Paragraph)
                {
                    Paragraph p = (Paragraph)lObject;
                    // Bold when the font says so, or when the style name starts with "Heading", as
                    // in "Heading1".
                    bool lBold = p.Format.Font.Bold || (p.Style != null && p.Style.StartsWith("Heading"));
                    int lStart = richTextBoxPreview.TextLength;
                    richTextBoxPreview.AppendText(ParagraphText(p.Elements) + Environment.NewLine);
                    if (lBold)
                    {
                        // The selection covers the paragraph just appended, including its newline.
                        richTextBoxPreview.Select(lStart, richTextBoxPreview.TextLength - lStart);
                        richTextBoxPreview.SelectionFont = new System.Drawing.Font(richTextBoxPreview.Font, FontStyle.Bold);
                    }
                }
                else if (lObject is Table)
                {
                    Table t = (Table)lObject;
                    for (int lRow = 0; lRow < t.Rows.Count; lRow++)
                    {
                        StringBuilder lLine = new StringBuilder();
                        for (int i = 0; i < t.Columns.Count; i++)
                        {
                            if (i > 0) lLine.Append('\t');
                            foreach (DocumentObject o in t[lRow, i].Elements)
                                if (o is Paragraph) lLine.Append(ParagraphText(((Paragraph)o).Elements).Replace('\n', ' '));
                        }
                        richTextBoxPreview.AppendText(lLine.ToString() + Environment.NewLine);
                    }
                }
                else if (lObject is MigraDocCore.DocumentObjectModel.Shapes.Image)
                {
                    richTextBoxPreview.AppendText("[image]" + Environment.NewLine);
                }
            }
        }

        private static string ParagraphText(ParagraphElements pElements)
        {
            StringBuilder lText = new StringBuilder();
            foreach (DocumentObject o in pElements)
            {
                if (o is Text) lText.Append(((Text)o).Content);
                else if (o is FormattedText) lText.Append(ParagraphText(((FormattedText)o).Elements));
                else if (o is Hyperlink) lText.Append(ParagraphText(((Hyperlink)o).Elements));
                else if (o is Character)
                {
                    Character c = (Character)o;
                    // Tab becomes a tab and LineBreak a newline. Any other symbol is shown as one
                    // space.
                    string s = c.SymbolName == SymbolName.Tab ? "\t" : c.SymbolName == SymbolName.LineBreak ? "\n" : " ";
                    // A Count of 0 still emits the symbol once. A Count of 3 emits it three times.
                    for (int i = 0; i < Math.Max(1, c.Count); i++) lText.Append(s);
                }
                else if (o is MigraDocCore.DocumentObjectModel.Shapes.Image) lText.Append("[image]");
            }
            return lText.ToString();
        }

        private void savePdfMenuItem_Click(object sender, EventArgs e)
        {
            if (cDocument == null) return;
            using (SaveFileDialog lDialog = new SaveFileDialog())
            {
                lDialog.Filter = "PDF (*.pdf)|*.pdf";
                lDialog.Title = "Save Report";
                if (lDialog.ShowDialog() != DialogResult.OK) return;
                try
                {
                    // true asks the renderer for Unicode text.
                    PdfDocumentRenderer lRenderer = new PdfDocumentRenderer(true);
                    // A clone is rendered, leaving cDocument as it was for the preview and later
                    // saves.
                    lRenderer.Document = cDocument.Clone();
                    lRenderer.RenderDocument();
                    lRenderer.PdfDocument.Save(lDialog.FileName);
                }
                catch (Exception ex)
                {
                    // Any failure in rendering or writing the file is logged and reported here,
                    // not rethrown.
                    OBRAVOMain.LogException(ex);
                    PPLMessageBox.Show("The report could not be saved: " + ex.Message, "Save Report");
                }
            }
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when the control is not hosted in a form. HideFileExitMenuItem hides
            // the item where closing the host is unwanted.
            if (ParentForm != null) ParentForm.Close();
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.fileButton = new ToolStripDropDownButton();
            this.savePdfMenuItem = new ToolStripMenuItem();
            this.exitMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.pagesLabel = new ToolStripLabel();
            this.richTextBoxPreview = new RichTextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.fileButton, this.toolStripSeparator1, this.pagesLabel });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // fileButton
            // 
            this.fileButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.fileButton.DropDownItems.AddRange(new ToolStripItem[] { this.savePdfMenuItem, this.exitMenuItem });
            this.fileButton.Name = "fileButton";
            this.fileButton.Text = "File";
            // 
            // savePdfMenuItem
            // 
            this.savePdfMenuItem.Name = "savePdfMenuItem";
            this.savePdfMenuItem.Text = "Save as PDF...";
            this.savePdfMenuItem.Click += new EventHandler(this.savePdfMenuItem_Click);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new EventHandler(this.exitMenuItem_Click);
            // 
            // richTextBoxPreview
            // 
            this.richTextBoxPreview.BackColor = System.Drawing.Color.White;
            this.richTextBoxPreview.Dock = DockStyle.Fill;
            this.richTextBoxPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.richTextBoxPreview.Name = "richTextBoxPreview";
            this.richTextBoxPreview.ReadOnly = true;
            this.richTextBoxPreview.WordWrap = false;
            // 
            // MigraDocReportControl
            // 
            this.Controls.Add(this.richTextBoxPreview);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MigraDocReportControl";
            this.Size = new Size(640, 480);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
