/*
 * Builds shared pieces of a MigraDoc PDF report. It holds shorthand style values and a
 * cell-description type that AddRow turns into merged, formatted table rows. It also builds the
 * page header and footer, picks status colours and labels from tolerance thresholds, and makes
 * DataSets that group element rows by type or by owner and sum their moment, load and stress
 * columns. AddRow writes into the table held in cCurrentTable and leaves the new row in
 * cCurrentRow, so that table must exist before it is called. AddHeadersAndFooters likewise works
 * on the last section of cDocument.
 */
using System;
using System.Data;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using LanlaNex;
using static LanlaNex.ReportItems;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        #region --- Shared definitions       --------------------------------

        /// <summary>
        /// Shorthand colour, alignment and font values for table building; SmallFont and
        /// StandardFont take their name and sizes from ReportFont, and Bold is a modifier with only
        /// the bold flag set.
        /// </summary>
        Color Yellow = Colors.LightYellow;
        Color White = Colors.White;
        ParagraphAlignment JustifyRight = ParagraphAlignment.Right;
        ParagraphAlignment JustifyCenter = ParagraphAlignment.Center;
        Font SmallFont = new MigraDocCore.DocumentObjectModel.Font(ReportFont.cFontName, ReportFont.cFontSizeSmall);
        Font StandardFont = new MigraDocCore.DocumentObjectModel.Font(ReportFont.cFontName, ReportFont.cFontSizeLarge);
        FontModifier Bold = new FontModifier(true, false, false);
        Unit cMaxRowHeight = 0;

        /// <summary>
        /// One cell's text and formatting for AddRow. cWidthInCells is how many table columns the
        /// cell spans. The constructor gives empty text, a 10 point report font, black text on
        /// white, no bold, italic or underline, and leaves cAllignment at the enum's default value.
        /// </summary>
        private class CellDefinition
        {

            public bool cFontBold;
            public bool cFontUnderline;
            public bool cFontItalic;
            public string cText;
            public int cWidthInCells;
            public MigraDocCore.DocumentObjectModel.Font cFont;
            public Color cTextColor;
            public Color cBackgroundColor;
            public ParagraphAlignment cAllignment;

            public CellDefinition(int pWidthInCells)
            {
                cText = string.Empty;
                cWidthInCells = pWidthInCells;
                cFont = new MigraDocCore.DocumentObjectModel.Font(ReportFont.cFontName, Unit.FromPoint(10));
                cTextColor = Colors.Black;
                cBackgroundColor = Colors.White;

            }
        }


        /// <summary>
        /// Bundles three style flags; the constructor takes them in the order bold, underline,
        /// italic.
        /// </summary>
        private class FontModifier
        {
            public bool cFontBold;
            public bool cFontUnderline;
            public bool cFontItalic;
            public FontModifier(bool pFontBold, bool pFontUnderline, bool pFontItalic)
            {
                cFontBold = pFontBold;
                cFontUnderline = pFontUnderline;
                cFontItalic = pFontItalic;
            }
        }


        /// <summary>
        /// Wraps one Color so the tolerance helper can return it; the field defaults to black, but
        /// the constructor always overwrites it.
        /// </summary>
        private class TextColor
        {

            public Color cColor = Colors.Black;

            public TextColor(Color pColor)
            {

                cColor = pColor;
            }
        }


        /// <summary>
        /// Creates a Table Row from and array of 0 or more CellDefinitions.
        /// If the number of definitions is 0, then the return value will be
        /// a blank row having the number of cells specified in the Document.
        /// If the number of definitions is greater than 0, then thw return
        /// value will be a row having the correct number of cells that sum to
        /// the number of cells in the Document.  If the sum of the definitions
        /// of widths is greater than the number of cells this will cause an
        /// exception.
        /// </summary>
        /// <param name="pItems"></param>
        /// <returns></returns>
        Table AddRow(params CellDefinition[] pItems)
        {
            int lRow = 0;
            foreach (CellDefinition lItem in pItems)
            {
                lRow += lItem.cWidthInCells;
            }

            // The new row is appended to the table in cCurrentTable and kept in cCurrentRow, which
            // the indexing below writes into; with no definitions the row keeps all its cells
            // empty.
            cCurrentRow = cCurrentTable.AddRow();

            // lCellIndex is the first column of the current definition and advances by that
            // definition's span, so merged columns are skipped. Example: spans 2, 1 and 3 fill
            // cell 0 (MergeRight 1), cell 2, and cell 3 (MergeRight 2), covering six columns.
            int lCellIndex = 0;
            foreach (CellDefinition lItem in pItems)
            {
                // MergeRight counts the extra columns to the right, hence the span minus one; a
                // span of one needs no merge.
                if (lItem.cWidthInCells > 1)
                {
                    cCurrentRow[lCellIndex].MergeRight = lItem.cWidthInCells - 1;
                }

                Paragraph lParagraph = cCurrentRow[lCellIndex].AddParagraph();

                // The text goes into a formatted run, so bold, italic, underline, font and colour
                // apply to that run rather than to the paragraph.
                FormattedText lFT = lParagraph.AddFormattedText(lItem.cText);
                lFT.Bold = lItem.cFontBold;
                lFT.Italic = lItem.cFontItalic;

                if (lItem.cFontUnderline)
                {
                    lFT.Underline = Underline.Single;
                }

                // Only the size and name are taken from cFont; bold and colour come from the
                // definition's own fields instead.
                lFT.Font.Size = lItem.cFont.Size;
                lFT.Font.Name = lItem.cFont.Name;

                // Any background other than white shades the whole cell and forces the text bold,
                // whatever cFontBold says.
                if (lItem.cBackgroundColor != Colors.White)
                {
                    cCurrentRow[lCellIndex].Shading.Color = lItem.cBackgroundColor;

                    lFT.Bold = true;
                }

                // Underline is set explicitly on both branches, so the run always ends as Single
                // or None according to cFontUnderline.
                if (lItem.cFontUnderline)
                {
                    lFT.Underline = Underline.Single;
                }
                else
                {
                    lFT.Underline = Underline.None;
                }

                lFT.Color = lItem.cTextColor;
                // Alignment is set on the cell's format, so it covers the whole merged cell.
                cCurrentRow[lCellIndex].Format.Alignment = lItem.cAllignment;

                lCellIndex += lItem.cWidthInCells;
            }
            // Returns the table rather than the row; callers reach the new row through
            // cCurrentRow.
            return cCurrentTable;
        }
        #endregion

        #region --- Shared document creation --------------------------------

        /// <summary>
        /// Builds a header (hf2) and a footer (hf1) as single-row tables and installs them as the
        /// primary header and footer of the document's last section, so that section must already
        /// exist. When pMultiPole is true, the pole id from RP is added after the file name.
        /// </summary>
        private void AddHeadersAndFooters(ReportParameters RP, bool pMultiPole)
        {
            Table lTable;
            Row lRow;
            Column lColumn;
            Paragraph lParagraph;
            FormattedText lFT;

            Section section = cDocument.LastSection;

            // Create the footer elements
            HeaderFooter hf1 = new HeaderFooter(), hf2 = new HeaderFooter();

            // Both fonts use the report font name. Only the 8 point one gets an explicit black
            // colour, and each text run below is also coloured on its own.
            Font smFontMonotype_ColorBlack = new Font(ReportFont.cFontName, Unit.FromPoint(8));
            Font lgFontMonotype_ColorBlack = new Font(ReportFont.cFontName, Unit.FromPoint(12));

            smFontMonotype_ColorBlack.Color = Colors.Black;


            section.PageSetup.HeaderDistance = Unit.FromInch(.25);

            lTable = hf2.AddTable();

            // The four header columns total 3.675 + 1.575 + 2.625 + 2.625 = 10.5 inches, the same
            // width as the footer's five 2.1 inch columns.
            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(3.675);
            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(1.575);
            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.625);
            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.625);

            lRow = lTable.AddRow();

            lParagraph = lRow.Cells[0].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            string lFileName = "Pole ID:" + RP.cFileName;

            if (pMultiPole)
            {
                // Example: file name "A", Pole_ID "7" and pMultiPole true give "Pole ID:A (7)".
                lFileName += " (" + RP.Pole_ID + ")";
            }
            lFT = lParagraph.AddFormattedText(lFileName);
            lFT.Color = Colors.Black;

            lParagraph = lRow.Cells[1].AddParagraph();
            lParagraph.Format.Alignment = ParagraphAlignment.Right;

            lParagraph.Format.Font.ApplyFont(lgFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText("O-Calc® Pro");
            lFT.Bold = true;
            lFT.Color = Colors.Blue;

            // The title suffix depends on SubtypeIndex: values above 1 use the alternate wording,
            // and anything else keeps " Report".
            string lGO95_for_header = " Report";

            if (SubtypeIndex > 1)
            {
                lGO95_for_header = " - GO 95";
            }

            lParagraph = lRow.Cells[2].AddParagraph();
            lParagraph.Format.Alignment = ParagraphAlignment.Left;

            lParagraph.Format.Font.ApplyFont(lgFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText(" Analysis" + lGO95_for_header);
            lFT.Color = Colors.Blue;
            lFT.Bold = true;
            lFT.Italic = true;

            lParagraph = lRow.Cells[3].AddParagraph();
            lParagraph.Format.Alignment = ParagraphAlignment.Right;
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            // The "f" format gives the full date with short time in the current culture, taken
            // when the header is built rather than when a page is printed.
            lFT = lParagraph.AddFormattedText(System.DateTime.Now.ToString("f"));
            lFT.Color = Colors.Black;

            // A 3 point dark blue bottom border runs under the whole header row.
            lTable.Borders.Bottom.Width = Unit.FromPoint(3);
            lTable.Borders.Bottom.Color = Colors.DarkBlue;
            lTable.Borders.Bottom.Visible = true;

            lTable = hf1.AddTable();

            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.1);
            lColumn.Format.Alignment = ParagraphAlignment.Left;

            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.1);
            lColumn.Format.Alignment = ParagraphAlignment.Center;

            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.1);
            lColumn.Format.Alignment = ParagraphAlignment.Center;

            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.1);
            lColumn.Format.Alignment = ParagraphAlignment.Center;

            lColumn = lTable.Columns.AddColumn();
            lColumn.Width = Unit.FromInch(2.1);
            lColumn.Format.Alignment = ParagraphAlignment.Right;

            lRow = lTable.AddRow();

            lParagraph = lRow.Cells[0].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText("Version " + RP.Software_Version);
            lFT.Color = Colors.Black;

            lParagraph = lRow.Cells[1].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText("* ");
            lFT.Superscript = true;
            lFT = lParagraph.AddFormattedText("Includes Load Factor(s)");
            lFT.Color = Colors.Black;

            lParagraph = lRow.Cells[2].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText("Page ");
            // AddPageField and AddNumPagesField insert fields the renderer fills in on each page,
            // giving for example "Page 2 of 5". Both lFT colour lines refer to the "Page " run.
            lParagraph.AddPageField();
            lFT.Color = Colors.Black;
            lParagraph.AddFormattedText(" of ");
            lParagraph.AddNumPagesField();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            lFT.Color = Colors.Black;

            lParagraph = lRow.Cells[3].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            // Each legend cell starts with a superscript marker run followed by its plain text.
            lFT = lParagraph.AddFormattedText("2 ");
            lFT.Superscript = true;
            lFT = lParagraph.AddFormattedText("Worst Wind Per Guy Wire");
            lFT.Color = Colors.Black;

            lParagraph = lRow.Cells[4].AddParagraph();
            lParagraph.Format.Font.ApplyFont(smFontMonotype_ColorBlack);
            lFT = lParagraph.AddFormattedText("3 ");
            lFT.Superscript = true;
            // The wind angle is RP.Sum_GLCU_Wind_Angle in its default string form, followed by a
            // degree sign.
            lFT = lParagraph.AddFormattedText("Wind At " + RP.Sum_GLCU_Wind_Angle + "°");
            lFT.Color = Colors.Black;


            // With DifferentFirstPageHeaderFooter off, the first page uses the same primary header
            // and footer as every other page.
            section.PageSetup.DifferentFirstPageHeaderFooter = false;
            section.PageSetup.FooterDistance = Unit.FromInch(.25);
            section.Footers.Primary = hf1;
            section.Headers.Primary = hf2;
        }
        #endregion

        #region --- Shared functions         --------------------------------

        /// <summary>
        /// Checks the thresholds from lowest to highest with strict less-than, so they must be
        /// passed in ascending order, and a value equal to a threshold falls into the next band.
        /// Example: with thresholds 0.8, 1.0 and 1.2, a value of 1.0 gives Goldenrod and 1.2 or
        /// above gives DarkRed.
        /// </summary>
        private TextColor GetColorFromValueAndTolerance(double pValue, double pToleranceGreen, double pToleranceYellow, double pToleranceOrange)
        {
            if (pValue < pToleranceGreen)
                return new TextColor(Colors.DarkGreen);
            if (pValue < pToleranceYellow)
                return new TextColor(Colors.Goldenrod);
            if (pValue < pToleranceOrange)
                return new TextColor(Colors.DarkOrange);

            return new TextColor(Colors.DarkRed);
        }

        /// <summary>
        /// Uses the same bands and boundary rule as GetColorFromValueAndTolerance. With the same
        /// arguments, "Adequate" pairs with DarkGreen, "Near Capacity" with Goldenrod, "At
        /// Capacity" with DarkOrange and "Inadequate" with DarkRed.
        /// </summary>
        private string GetNameFromValueAndTolerance(double pValue, double pToleranceGreen, double pToleranceYellow, double pToleranceOrange)
        {
            if (pValue < pToleranceGreen)
                return "Adequate";
            if (pValue < pToleranceYellow)
                return "Near Capacity";
            if (pValue < pToleranceOrange)
                return "At Capacity";
            return "Inadequate";
        }

        /// <summary>
        /// Compares the upper-cased status against whole strings only; any text not listed gives
        /// black, and a null status throws.
        /// </summary>
        private Color GetGuyColorFromStatus(string pGuyStatus)
        {
            switch (pGuyStatus.ToUpper())
            {
                case "ADEQUATE":
                    return Colors.Green;
                case "INADEQUATE":
                    return Colors.Red;
                case "NEAR CAP":
                    return Colors.Orange;
                case "AT CAPACITY":
                    return Colors.Magenta;
                default:
                    return Colors.Black;
            }
        }

        /// <summary>
        /// Writes every cell as "column: value" to the console, with a separator line after each
        /// row; nothing is added to the report.
        /// </summary>
        private void DumpTable(DataTable pTable) 
        {
            //Display the contents of the table.
            foreach (DataRow dr in pTable.Rows)
            {
                foreach (DataColumn dc in pTable.Columns)
                {
                    Console.WriteLine(dc.ColumnName.ToString() + ": " + dr[dc].ToString());
                }
                Console.WriteLine("====================");
            }

        }

        /// <summary>
        /// Returns a string which has been tailored to display in a table cell
        /// If the sInputString parameter exceeds the width of the cell, the string
        /// will be truncated and replaced with the ellipsis following as many
        /// characters in the input string as will fit (minus the width of the 
        /// 3 ellipsis characters). For example:  37 chars in a 35 char cell will
        /// return 32 characters of the input string followed by "•",""•",and "•".
        /// If there isn't a raw number (e.g., 36), the function will 
        /// return simple three ellipses
        /// </summary>
        private string AddEllipses(string sInputString, Font textFont, double cellWidth)
        {

            String sOutString = string.Empty;
            PdfSharpCore.Drawing.XSize sizF;
            // Measuring uses a 2000 by 2000 point scratch context, and widths are read back in
            // inches, so cellWidth must also be in inches.
            TextMeasurement textMeasurement = new TextMeasurement(PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(new PdfSharpCore.Drawing.XSize(2000, 2000), PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards), textFont);

            sizF = textMeasurement.MeasureString(sInputString, UnitType.Inch);
            // Text narrower than the cell skips the loop and is returned unchanged, because
            // sOutString is still empty.
            if (cellWidth <= sizF.Width)
            {
                int ccount = sInputString.Length;
                // Tries the longest prefix first, starting with the whole string, and drops one
                // character per pass until the prefix plus three bullets fits with a 0.15 inch
                // margin. Example: if a 32 character prefix of a 37 character string is the first
                // to fit, those 32 characters plus the bullets are returned.
                for (int ic = ccount; ic >= 0; ic--)
                {
                    sOutString = sInputString.Substring(0, ic);
                    for (int i = 0; i < 3; i++)
                    {
                        sOutString = sOutString + '•';
                    }
                    sizF = textMeasurement.MeasureString(sOutString, UnitType.Inch);
                    if (sizF.Width + .15 < cellWidth)
                    {
                        return sOutString;
                    }
                }
            }

            // If no prefix fits, the last attempt was the empty prefix, so three bullets alone are
            // returned.
            if (sOutString != string.Empty)
            {
                return sOutString;
            }
            else
            {
                return sInputString;
            }
        }

        /// <summary>
        /// Rows.Find searches by the table's primary key, so pAnchors must have one or a
        /// MissingPrimaryKeyException is thrown; a key with no match returns null.
        /// </summary>
        private DataRow FindAnchorByGuy(string AnchorGuid, DataTable pAnchors)
        {
            System.Data.DataRow lAnchor = pAnchors.Rows.Find(AnchorGuid);
            
            return lAnchor;
        }

        /// <summary>
        /// Returns a DataSet by LoadType.  Each table of the dataset contains
        /// the element objects whose Type is "LoadType". For each of these a
        /// table is added that contains the Moment subtotals for that
        /// grouping of LoadType objects.
        /// </summary>
        /// <returns></returns>
        DataSet MakeLoadDetailByTypeDataSets(DataTable pElement, ReportParameters RP)
        {
            DataSet lDataSet = new DataSet();

            // Drops exact, case-sensitive "Unset" and "Notes" types and sums four moment columns
            // per Type. Field<double> throws on a DBNull moment, and a null Type forms its own
            // group, which the loop skips.
            var DetailGroups = from element in pElement.AsEnumerable()
                               where element.Field<string>("Type") != "Unset" && element.Field<string>("Type") != "Notes"
                               group element by element.Field<string>("Type") into g
                               select new
                               {
                                   Type = g.Key,
                                   TensionMomentTotal = g.Sum(element => element.Field<double>("MomentFromTension")),
                                   OffSetMomentTotal = g.Sum(element => element.Field<double>("MomentFromOffset")),
                                   MomentFromWindTotal = g.Sum(element => element.Field<double>("MomentFromWind")),
                                   MomentAtGLTotal = g.Sum(element => element.Field<double>("MomentSumAtGL"))
                               };
            DataView dvFilterType;
            DataTable dtTranslated, dtSummed;

            foreach (var det in DetailGroups)
            {
                if (det.Type != null)
                {
                    // The filter is set on the element table's shared DefaultView and is not
                    // cleared, so after this returns that view still shows only the last type
                    // processed.
                    dvFilterType = pElement.DefaultView;

                    // Upper-casing makes these skipped types match whatever their case, while the
                    // query above only drops exact "Unset" and "Notes".
                    switch (det.Type.ToUpper())
                    {
                        case "ANCHOR":
                        case "WOODPOLE":
                        case "CLEARANCE":
                        case "UNSET":
                        case "GUYBRACE":
                            break;  // These are all categories we will ignore
                        default:
                            // Single quotes in the type are doubled to keep the RowFilter
                            // expression valid, and ToTable copies the filtered rows into a new
                            // table named after the type.
                            dvFilterType.RowFilter = "Type = '" + det.Type.ToString().Replace("'", "''") + "'";
                            dtTranslated = dvFilterType.ToTable();
                            dtTranslated.TableName = det.Type.ToString();
                            lDataSet.Tables.Add(dtTranslated);
                            dtTranslated = null;                            
                            // Each kept type adds two tables in this order: its rows under its own
                            // name, then a one-row "<Type>TOTAL" table of the four summed moments.
                            // Example: type "X" yields tables "X" and "XTOTAL".
                            dtSummed = lDataSet.Tables.Add(det.Type.ToString() + "TOTAL");
                            dtSummed.Columns.Add("MomentFromTensionTotal", typeof(double));
                            dtSummed.Columns.Add("MomentFromOffsetTotal", typeof(double));
                            dtSummed.Columns.Add("MomentFromWindTotal", typeof(double));
                            dtSummed.Columns.Add("MomentSumAtGLTotal", typeof(double));
                            // Values are given in the same order as the four columns just added.
                            dtSummed.Rows.Add(new object[] { det.TensionMomentTotal,
                                                             det.OffSetMomentTotal,
                                                             det.MomentFromWindTotal,
                                                             det.MomentAtGLTotal});
                            break;
                    }
                }
            }
            return lDataSet;
        }

        /// <summary>
        /// Returns a DataSet which created two tables: 
        ///     "LoadSummaryByOwner" a table by element of the objects whose
        ///         Owner is defined in the pElement DataTale.  The data sums shear, 
        ///         bending moment and bending stress for each owner.
        ///     "LoadSummaryByOwnerTotals" a table which contains data sums for shear,
        ///         bending moment and bending stress for all objects.
        ///     
        ///  This data is to be used in the function MakeLoadSummaryDataTable.
        /// </summary>
        /// <param name="pElement"></param>
        /// <param name="RP"></param>
        /// <returns></returns>
        private DataSet MakeLoadSummaryByOwnerDatasets(DataTable pElement,
                                                       ReportParameters RP)
        {
            DataSet lDataSet = new DataSet();
            DataTable dt = lDataSet.Tables.Add("LoadSummaryByOwner");

            dt.Columns.Add("ElementOwner", typeof(String));
            dt.Columns.Add("ShearLoadSum", typeof(Double));
            dt.Columns.Add("PercentAppliedLoadSum", typeof(Double));
            dt.Columns.Add("BendingMomentSum", typeof(Double));
            dt.Columns.Add("PercentAppliedMomentSum", typeof(Double));
            dt.Columns.Add("PercentOfPoleMomentCapacitySum", typeof(Double));
            dt.Columns.Add("BendingStressSum", typeof(Double));
            dt.Columns.Add("VerticalLoadSum", typeof(Double));
            dt.Columns.Add("VerticalStressSum", typeof(Double));
            dt.Columns.Add("TotalStressSum", typeof(Double));
            dt.Columns.Add("PercentOfPoleStressCapacitySum", typeof(Double));

            DataTable dtTotals = lDataSet.Tables.Add("LoadSummaryByOwnerTotals");
            dtTotals.Columns.Add("ShearLoadTotal", typeof(Double));
            dtTotals.Columns.Add("PercentAppliedLoadTotal", typeof(Double));
            dtTotals.Columns.Add("BendingMomentTotal", typeof(Double));
            dtTotals.Columns.Add("PercentOfAppliedMomentTotal", typeof(Double));
            dtTotals.Columns.Add("PercentOfPoleMomentCapacityTotal", typeof(Double));
            dtTotals.Columns.Add("BendingStressTotal", typeof(Double));
            dtTotals.Columns.Add("VerticalLoadTotal", typeof(Double));
            dtTotals.Columns.Add("VerticalStressTotal", typeof(Double));
            dtTotals.Columns.Add("TotalStressTotal", typeof(Double));
            dtTotals.Columns.Add("PercentOfPoleStressCapacityTotal", typeof(Double));

            // Groups by Owner every row whose Type is not exactly "Unset" and sums eight columns
            // per owner. The query is deferred, so each aggregate below and the loop re-enumerate
            // pElement.
            var GroupedForSums = from element in pElement.AsEnumerable()
                                 let a = new { element, ShearLoad = element.Field<double>("ShearLoad") }
                                 where a.element.Field<string>("Type") != "Unset"
                                 group a.element by a.element.Field<string>("Owner") into g
                                 select new
                                 {
                                     Owner = g.Key,
                                     ShearLoadSum = g.Sum(element => element.Field<double>("ShearLoad")),
                                     BendingMomentSum = g.Sum(element => element.Field<double>("MomentSumAtGL")),
                                     PercentOfPoleMomentCapacitySum = g.Sum(element => element.Field<double>("PercentPoleMomentCapacity")),
                                     BendingStressSum = g.Sum(element => element.Field<double>("BendingStress")),
                                     VerticalLoadSum = g.Sum(element => element.Field<double>("VerticalLoad")),
                                     VerticalStressSum = g.Sum(element => element.Field<double>("VerticalStress")),
                                     TotalStressSum = g.Sum(element => element.Field<double>("TotalStress")),
                                     PercentOfPoleStressCapacitySum = g.Sum(element => element.Field<double>("PercentPoleStressCapacity"))
                                 };

            // Example with two owners: shears of 30 and 10 give PoleShearLoadTotal 40 and
            // applied-load fractions 0.75 and 0.25, which sum to 1. A zero shear total makes each
            // fraction NaN.
            double PoleShearLoadTotal = GroupedForSums.Select(sum => sum.ShearLoadSum)
                                       .Sum();
            double SumOfAppliedLoadFraction = GroupedForSums.Select(sum => sum.ShearLoadSum / PoleShearLoadTotal)
                                       .Sum();
            double BendingMomentTotal = GroupedForSums.Select(sum => sum.BendingMomentSum)
                                       .Sum();
            double PercentOfPoleMomentCapacityTotal = GroupedForSums.Select(sum => sum.PercentOfPoleMomentCapacitySum)
                                       .Sum();
            // This sums the same column as BendingMomentTotal, so the total row's applied-moment
            // percentage comes out as 100 whenever the moment total is non-zero, and NaN when it
            // is zero.
            double PercentOfAppliedMomentTotal = GroupedForSums.Select(sum => sum.BendingMomentSum)
                                       .Sum();
            double BendingStressTotal = GroupedForSums.Select(sum => sum.BendingStressSum)
                                       .Sum();
            double VerticalLoadTotal = GroupedForSums.Select(sum => sum.VerticalLoadSum)
                                       .Sum();
            double VerticalStressTotal = GroupedForSums.Select(sum => sum.VerticalStressSum)
                                       .Sum();
            double TotalStressTotal = GroupedForSums.Select(sum => sum.TotalStressSum)
                                       .Sum();
            double PercentOfPoleStressCapacityTotal = GroupedForSums.Select(sum => sum.PercentOfPoleStressCapacitySum)
                                       .Sum();

            // The totals table gets exactly one row, written before any per-owner row.
            DataRow drOwnerTotals = dtTotals.Rows.Add();

            drOwnerTotals["ShearLoadTotal"] = PoleShearLoadTotal;
            drOwnerTotals["PercentAppliedLoadTotal"] = SumOfAppliedLoadFraction;
            drOwnerTotals["BendingMomentTotal"] = BendingMomentTotal;
            drOwnerTotals["PercentOfAppliedMomentTotal"] = (BendingMomentTotal /
                PercentOfAppliedMomentTotal) * 100;
            drOwnerTotals["PercentOfPoleMomentCapacityTotal"] = PercentOfPoleMomentCapacityTotal;
            drOwnerTotals["BendingStressTotal"] = BendingStressTotal;
            drOwnerTotals["VerticalLoadTotal"] = VerticalLoadTotal;
            drOwnerTotals["VerticalStressTotal"] = VerticalStressTotal;
            drOwnerTotals["TotalStressTotal"] = TotalStressTotal;
            drOwnerTotals["PercentOfPoleStressCapacityTotal"] = PercentOfPoleStressCapacityTotal;

            // Adds one row per owner group, in the order the grouping first meets each owner.
            foreach (var sum in GroupedForSums)
            {

                DataRow dtElementOwner = dt.Rows.Add();
                dtElementOwner["ElementOwner"] = sum.Owner;
                dtElementOwner["ShearLoadSum"] = sum.ShearLoadSum;
                // The applied-load share is stored as a fraction (0.75), while the moment share
                // below is multiplied by 100 (75).
                dtElementOwner["PercentAppliedLoadSum"] = sum.ShearLoadSum / PoleShearLoadTotal;
                dtElementOwner["BendingMomentSum"] = sum.BendingMomentSum;
                // Example: owner moments of 300 and 100 against a 400 total give 75 and 25.
                dtElementOwner["PercentAppliedMomentSum"] = (sum.BendingMomentSum /
                    PercentOfAppliedMomentTotal) * 100;
                dtElementOwner["PercentOfPoleMomentCapacitySum"] = sum.PercentOfPoleMomentCapacitySum;
                dtElementOwner["BendingStressSum"] = sum.BendingStressSum;
                dtElementOwner["VerticalLoadSum"] = sum.VerticalLoadSum;
                dtElementOwner["VerticalStressSum"] = sum.VerticalStressSum;
                dtElementOwner["TotalStressSum"] = sum.TotalStressSum;
                dtElementOwner["PercentOfPoleStressCapacitySum"] = sum.PercentOfPoleStressCapacitySum;
            }

            return lDataSet;
        }

        /// <summary>
        /// Sets document styles that should apply for all pages in the report
        /// </summary>
        void SetDocumentStyles()
        {
            // Sets the Normal style to the report font at 10 points; styles based on Normal
            // inherit this unless they override it.
            Style style = cDocument.Styles["Normal"];
            style.Font.Name = ReportFont.cFontName;
            style.Font.Size = new Unit(10, UnitType.Point);
        }

        private string ScrubOwner(string pInput)
        {
            // Blanks bracketed placeholder owners. After trimming and upper-casing, text that
            // starts with "<", ends with ">" and contains "UND" (for example " <und> ") returns
            // empty. Anything else comes back exactly as given, untrimmed, and a null input
            // throws.
            string lTest = pInput.ToUpper().Trim();
            if (lTest.StartsWith("<") &&
                lTest.EndsWith(">") &&
                lTest.Contains("UND"))
            {
                return string.Empty;
            }

            return pInput;
        }
        #endregion

        #region --- Helper class(es)         --------------------------------

		public partial class DetailLoadColumn
        {
        /// <summary>
        /// When the stored header contains '(', the getter trims it and breaks the line before each
        /// " (", so "Load (lbs)" becomes "Load\n(lbs)" and the unit sits on a second line. Headers
        /// without '(' come back exactly as set.
        /// </summary>
        public string ColumnHeaderName
        {
          get
          {
              if (cColumnHeaderName.Contains('('))
              {
                  string lFormattedHeader = cColumnHeaderName.Trim().Replace(" (", "\n(");

                  return lFormattedHeader;
              }
              else
              {
                  return cColumnHeaderName;
              }
          }
          set { cColumnHeaderName = value; }
        }
        public string ColumnTableName;
        public int ColumnSizeMultiplier;
        public string StringFormat;
        public ParagraphAlignment ColumnAlignment;
        public bool BlankIfZero;
        }    // End of DetailLoadColumn class

        #endregion
    }
}
