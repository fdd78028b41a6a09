using System.Windows.Forms;

namespace OCalcNotesEditor
{
    /// <summary>
    /// The note's description bar, its text above and its grid below.
    /// </summary>
    public class NotesControl : UserControl
    {
        public ToolStrip toolStrip1 = new ToolStrip();
        public ToolStripTextBox toolStripTextBoxDescription = new ToolStripTextBox();
        internal ToolStripButton toolStripButtonInsertToken = new ToolStripButton("Insert &Token");
        internal SplitContainer splitContainer1 = new SplitContainer();
        internal RichTextBox richTextBox1 = new RichTextBox();
        internal MiniSpreadsheetControl miniSpreadsheetControl1 = new MiniSpreadsheetControl();

        public NotesControl()
        {
            toolStripTextBoxDescription.Size = new System.Drawing.Size(300, 25);
            toolStrip1.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Description"), toolStripTextBoxDescription, toolStripButtonInsertToken });
            splitContainer1.Dock = DockStyle.Fill;
            // Horizontal puts Panel1, the text, above Panel2, the grid.
            splitContainer1.Orientation = Orientation.Horizontal;
            richTextBox1.Dock = DockStyle.Fill;
            miniSpreadsheetControl1.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.Add(richTextBox1);
            splitContainer1.Panel2.Controls.Add(miniSpreadsheetControl1);
            // Docking runs from the last added control back, so the tool strip takes the top edge
            // and the split container fills what is left below it.
            Controls.Add(splitContainer1);
            Controls.Add(toolStrip1);
            Size = new System.Drawing.Size(600, 500);
        }
    }
}
