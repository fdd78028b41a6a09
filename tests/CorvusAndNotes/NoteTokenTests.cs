using System.Collections.Generic;
using System.Windows.Forms;
using OCalcNotesEditor;
using Xunit;

namespace Tests.CorvusAndNotes
{
    public class NoteTokenTests
    {
        /// <summary>
        /// Stands for PPLNotes.TokenParser: knows the pole's height and nothing else.
        /// </summary>
        class PoleSource : NotesForm.ExternalDataSource
        {
            public List<string> cAsked = new List<string>();

            public override bool ExternalDataAvailable()
            {
                return true;
            }

            public override string GetToken(Form pForm)
            {
                return "Pole.Height AGL ft";
            }

            public override string ParseToken(string pTokenToParse)
            {
                cAsked.Add(pTokenToParse);
                return pTokenToParse == "Pole.Height AGL ft" ? "37.50" : null;
            }
        }

        static string CellText(MiniSpreadsheetControl pSheet, int r, int c)
        {
            return pSheet.dataGridView1.Rows[r].Cells[c].Value.ToString();
        }

        /// <summary>
        /// PPLNotes.ToMigradocInner's way: load the stored grid, set the data source, recalculate.
        /// </summary>
        [Fact]
        public void TokensTakeTheirValuesFromTheDataSource()
        {
            // 2 rows x 3 columns; "<x>" tokens, each followed by its value cell; the last cell is
            // a token with no cell after it.
            string lGrid = "2`3`Height`<Pole.Height AGL ft>`old`<Pole.Owner>`x`<Pole.Class>";
            PoleSource lSource = new PoleSource();
            MiniSpreadsheetControl lSheet = new MiniSpreadsheetControl();
            lSheet.LoadData(lGrid);
            try
            {
                NotesForm.cExternalDataSource = lSource;
                lSheet.Recalculate();
            }
            finally
            {
                NotesForm.cExternalDataSource = null;
            }

            // the source is asked without the brackets; the last cell's token has no value cell
            Assert.Equal(new[] { "Pole.Height AGL ft", "Pole.Owner" }, lSource.cAsked);
            Assert.Equal("37.50", CellText(lSheet, 0, 2));
            // null from the source leaves the value cell as it was
            Assert.Equal("x", CellText(lSheet, 1, 1));
            Assert.Equal("2`3`Height`<Pole.Height AGL ft>`37.50`<Pole.Owner>`x`<Pole.Class>", lSheet.GetData());

            // without a data source nothing changes
            lSheet.LoadData(lGrid);
            lSheet.Recalculate();
            Assert.Equal(lGrid, lSheet.GetData());
        }

        [Fact]
        public void EmptyOrForeignGridGivesAnEmptySheet()
        {
            MiniSpreadsheetControl lSheet = new MiniSpreadsheetControl();
            lSheet.LoadData("");
            Assert.False(lSheet.ContainsData());
            lSheet.LoadData("a`b`c");
            Assert.False(lSheet.ContainsData());

            // 3 x 4 with one cell at row 1, column 2 (flat index 1 * 4 + 2 = 6)
            lSheet.LoadData("3`4" + new string('`', 7) + "v");
            Assert.True(lSheet.ContainsData());
            Assert.True(lSheet.RowContainsData(1));
            Assert.False(lSheet.RowContainsData(0));
            Assert.True(lSheet.ColumnContainsData(2));
            Assert.False(lSheet.ColumnContainsData(3));
        }

        [Fact]
        public void NoteEditorGivesBackWhatItWasGivenUnchanged()
        {
            using (NotesForm lForm = new NotesForm())
            {
                lForm.SetEncodedData("", "1`2`<Pole.Height AGL ft>`");
                lForm.notesControl1.toolStripTextBoxDescription.Text = "Note (me)";
                Assert.Equal("1`2`<Pole.Height AGL ft>`", lForm.GetEncodedSpreadSheet());
                Assert.False(lForm.cDataHasChanged);
                lForm.AddText("pole leans");
                Assert.Contains("pole leans", lForm.GetEncodedRtf());
            }
        }
    }
}
