using System;
using System.Windows.Forms;

namespace OCalcNotesEditor
{
    /// <summary>
    /// Editor of a note: a description, formatted text (RTF) and a grid whose tokens are filled
    /// from cExternalDataSource.
    /// </summary>
    public partial class NotesForm : Form
    {
        /// <summary>
        /// The values a note's tokens stand for, given by the program that owns the note.
        /// </summary>
        public abstract class ExternalDataSource
        {
            public abstract bool ExternalDataAvailable();
            /// <summary>
            /// Lets the user pick a value; its token without the brackets, or null.
            /// </summary>
            public abstract string GetToken(Form pForm);
            /// <summary>
            /// The current value of a token (given without the brackets), or null.
            /// </summary>
            public abstract string ParseToken(string pTokenToParse);
        }

        public static ExternalDataSource cExternalDataSource = null;

        /// <summary>
        /// Set when the user changes the description, the text or the grid.
        /// </summary>
        public bool cDataHasChanged = false;
        double cSplit = 0.6;
        bool cTracking = false;

        public NotesForm()
        {
            InitializeComponent();
            notesControl1.toolStripTextBoxDescription.TextChanged += Data_Changed;
            notesControl1.richTextBox1.TextChanged += Data_Changed;
            notesControl1.miniSpreadsheetControl1.dataGridView1.CellValueChanged += Data_Changed;
            notesControl1.splitContainer1.SplitterMoved += splitContainer1_SplitterMoved;
            notesControl1.toolStripButtonInsertToken.Click += toolStripButtonInsertToken_Click;
        }

        /// <summary>
        /// Part of the height given to the text, the grid having the rest.
        /// </summary>
        public double cSplitPercent
        {
            get { return cSplit; }
            set
            {
                cSplit = value;
                ApplySplit();
            }
        }

        void ApplySplit()
        {
            SplitContainer s = notesControl1.splitContainer1;
            if (cSplit > 0 && cSplit < 1 && s.Height > 0)
                s.SplitterDistance = (int)(s.Height * cSplit);
        }

        public void SetEncodedData(string pRtf, string pSpreadSheet)
        {
            if (pRtf == string.Empty)
                notesControl1.richTextBox1.Clear();
            else
                notesControl1.richTextBox1.Rtf = pRtf;
            notesControl1.miniSpreadsheetControl1.LoadData(pSpreadSheet);
        }

        public string GetEncodedRtf()
        {
            return notesControl1.richTextBox1.Rtf;
        }

        public string GetEncodedSpreadSheet()
        {
            return notesControl1.miniSpreadsheetControl1.GetData();
        }

        /// <summary>
        /// Types pText at the caret, as dictation does.
        /// </summary>
        public void AddText(string pText)
        {
            RichTextBox r = notesControl1.richTextBox1;
            r.SelectedText = (r.SelectionStart > 0 && !char.IsWhiteSpace(r.Text[r.SelectionStart - 1]) ? " " : "") + pText;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplySplit();
            notesControl1.toolStripButtonInsertToken.Enabled = cExternalDataSource != null && cExternalDataSource.ExternalDataAvailable();
            notesControl1.miniSpreadsheetControl1.Recalculate();
            cTracking = true;
        }

        void Data_Changed(object sender, EventArgs e)
        {
            if (cTracking)
                cDataHasChanged = true;
        }

        void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitContainer s = notesControl1.splitContainer1;
            if (cTracking && s.Height > 0)
                cSplit = (double)s.SplitterDistance / s.Height;
        }

        void toolStripButtonInsertToken_Click(object sender, EventArgs e)
        {
            DataGridViewCell lCell = notesControl1.miniSpreadsheetControl1.dataGridView1.CurrentCell;
            if (lCell == null || cExternalDataSource == null)
                return;
            string lToken = cExternalDataSource.GetToken(this);
            if (lToken == null)
                return;
            lCell.Value = "<" + lToken + ">";
            notesControl1.miniSpreadsheetControl1.Recalculate();
        }
    }
}
