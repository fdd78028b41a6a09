using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Management;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDocCore.Rendering.Printing;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

using ZedGraph;

using PPL_CorvusImageViewer;

using OCalcNotesEditor;

using System.Text;
using System.Diagnostics.CodeAnalysis;
#if DOCFORMATOPENXML2_6
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
#endif // DOCFORMATOPENXML2_6
using System.Collections.Specialized;


namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {
        /// <summary>
        /// Handle batch execution of file.
        /// </summary>
        /// <returns>Result</returns>
        private DialogResult DoBatchExecuteOrExport(Form exportForm)
        {
            //
            // Get the variables specific to batch operation.
            //
            StringCollection lItemsToExport = null;
            List<FileInfo> lFileList = null;
            bool lAllLoadCases = false;
            bool lAllVersions = false;

            if (exportForm is PPLPoleInfoExport)
            {
                lFileList = ((PPLPoleInfoExport)exportForm).cSelectedFiles;
                lItemsToExport = ((PPLPoleInfoExport)exportForm).cItemsToExport;
                lAllLoadCases = ((PPLPoleInfoExport)exportForm).allLoadCases.Checked;
                lAllVersions = ((PPLPoleInfoExport)exportForm).allVersions.Checked;
            }
            else if (exportForm is BatchPoleHelper)
            {
                lFileList = ((BatchPoleHelper)exportForm).cSelectedFiles;
                lAllLoadCases = ((BatchPoleHelper)exportForm).allLoadCases.Checked;
                lAllVersions = ((BatchPoleHelper)exportForm).allVersions.Checked;
                lItemsToExport = null;
            }
            else
            {
                throw new Exception("Bad export form.");
            }

            string lExportFilePath = string.Empty;
            
            //
            // If an export form, prepare and test the CSV file for export.
            //
            if (exportForm is PPLPoleInfoExport)
            {
                string lDirectory = System.IO.Path.GetTempPath();
                if (!lDirectory.EndsWith("\\"))
                {
                    lDirectory += "\\";
                }
                string lDefaultDirectory = lDirectory + "OCPExportTemp\\";
                try
                {
                    Directory.CreateDirectory(lDefaultDirectory);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "CSV Export (.csv)|*.csv";
                saveFileDialog1.Title = "Export";
                string lGalrovikSubKey = cRegistryBase + "ExportingPath";
                string lDirString = "ExportFilePath";
                PPLRegistry.RegistryKey hklm = PPLRegistry.Registry.CurrentUser.OpenSubKey(lGalrovikSubKey);
                if (hklm == null)
                {
                    hklm = PPLRegistry.Registry.CurrentUser.CreateSubKey(lGalrovikSubKey);
                }
                saveFileDialog1.InitialDirectory = hklm.GetValue(lDirString, lDefaultDirectory).ToString();
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    hklm = PPLRegistry.Registry.CurrentUser.CreateSubKey(lGalrovikSubKey);
                    string lDirectoryChosen = Path.GetDirectoryName(saveFileDialog1.FileName);
                    hklm.SetValue(lDirString, lDirectoryChosen);
                    lExportFilePath = saveFileDialog1.FileName;
                    try
                    {
                        FileDelete(lExportFilePath);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }

            //
            // Main loop
            // 
            using (PPLWorkingDialog lWorking = new PPLWorkingDialog(true, this))
            {
                lWorking.progressBar1.Maximum = lFileList.Count;
                lWorking.progressBar1.Value = 0;
                lWorking.Show();
                //
                // Write column headings.
                //
                if (exportForm is PPLPoleInfoExport)
                {
                    using (StreamWriter w = File.AppendText(lExportFilePath))
                    {
                        bool first = true;
                        foreach (string lExport in lItemsToExport)
                        {
                            if (!first) w.Write(",");
                            w.Write(lExport);
                            first = false;
                        }
                        w.WriteLine("");
                        w.Flush();
                        w.Close();
                    }
                }

                //
                // Loop over all files.
                //
                StringCollection lLoadedPoleNames = new StringCollection();
                foreach (FileInfo fi in lFileList)
                {
                    if (fi.Exists)
                    {
                        lWorking.progressBar1.Value = Math.Min(lWorking.progressBar1.Value + 1, lWorking.progressBar1.Maximum);
                        if (lWorking.Cancel()) return DialogResult.Cancel;
                        string lPoleNameOnly = System.IO.Path.GetFileNameWithoutExtension(fi.FullName);
                        //
                        // Make sure pole name is unique.
                        //
                        if (lLoadedPoleNames.Contains(lPoleNameOnly))
                        {
                            int i = 2;
                            while (lLoadedPoleNames.Contains(lPoleNameOnly + "(" + i.ToString() + ")"))
                            {
                                i++;
                            }
                            lPoleNameOnly = lPoleNameOnly + "(" + i.ToString() + ")";
                        }
                        DebugAssert(!lLoadedPoleNames.Contains(lPoleNameOnly), "Duplicate pole name", "DoBatchExecuteOrExport", 256);
                        //
                        // Load the Pole.
                        //
                        lLoadedPoleNames.Add(lPoleNameOnly);
                        lWorking.textBox1.Text = lPoleNameOnly + "  >>  Loading Pole";
                        lWorking.textBox1.Update();
                        if (lWorking.Cancel()) return DialogResult.Cancel;
                        //
                        // Load pole from file.
                        //
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        LoadPoleFromFile(fi.FullName, false, true);
                        LoadedPolePathBatch = fi.FullName;
                        //
                        // Main structure.
                        //
                        PPLPole lMainStructure = GetMainStructure();
                        if (lMainStructure != null)
                        {
                            //
                            // Get version list.
                            //
                            List<PPLPole> lVersions = new List<PPLPole>();
                            if (lAllVersions)
                            {
                                foreach (PPLElement lElement in lMainStructure.Parent.Children)
                                {
                                    if (lElement is PPLPole)
                                    {
                                        lVersions.Add((PPLPole)lElement);
                                    }
                                }
                            }
                            else
                            {
                                foreach (PPLElement lElement in lMainStructure.Parent.Children)
                                {
                                    if ((lElement is PPLPole) && ((PPLPole)lElement).ActiveVersion)
                                    {
                                        lVersions.Add((PPLPole)lElement);
                                        break;
                                    }
                                }
                            }
                            //
                            // Loop on each version.
                            //
                            int lVersion = 0;
                            foreach (PPLPole lVersionLoop in lVersions)
                            {
                                lVersion++;
                                lVersionLoop.ActiveVersion = true;
                                SetActiveVersion(lVersionLoop);
                                //
                                // Build load case list (all or current only.)
                                //
                                List<PPLEnvironment> lLoadCases = new List<PPLEnvironment>();
                                if (lAllLoadCases)
                                {
                                    foreach (PPLElement lChild in lVersionLoop.Children)
                                    {
                                        if (lChild is PPLEnvironment)
                                        {
                                            lLoadCases.Add(lChild as PPLEnvironment);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (PPLElement lChild in lVersionLoop.Children)
                                    {
                                        if (lChild is PPLEnvironment)
                                        {
                                            PPLEnvironment lEnvironment = lChild as PPLEnvironment;
                                            if (IsCurrentLoadCase(lEnvironment))
                                            {
                                                lLoadCases.Add(lChild as PPLEnvironment);
                                                break;
                                            }
                                        }

                                    }
                                }
                                //
                                // Loop on each load case.
                                //
                                {
                                    int lLoadCase = 0;
                                    foreach (PPLEnvironment lEnv in lLoadCases)
                                    {
                                        lLoadCase++;
                                        LockUpdate(true);
                                        if (!lVersionLoop.ActiveVersion)
                                        {
                                            SetActiveVersion(lVersionLoop);
                                        }
                                        //
                                        // Load case selection.
                                        //
                                        SelectLoadCase(lEnv);
                                        LockUpdate(false);
                                        DoEvents(this);
                                        //
                                        // Force a calculation.
                                        //
                                        UpdateCapacitySummaryAndKillTimer();
                                        Thread.Sleep(150);
                                        DoEvents(this);
                                        Thread.Sleep(150);
                                        DoEvents(this);
                                        //
                                        // Wait for a while
                                        //
                                        string lMessageBoxTitle = lPoleNameOnly;
                                        if ((lVersions.Count > 0) || (lLoadCases.Count > 0))
                                        {
                                            lMessageBoxTitle = lMessageBoxTitle + "_V" + lVersion.ToString() + "_L" + lLoadCase.ToString() + "_" + CurrentLoadCaseDescription();
                                        }
                                        while (CurrentPoleLoadInfo == null)
                                        {
                                            DoEvents(this);
                                            Thread.Sleep(500);
                                        }
                                        DoEvents(this);
                                        Thread.Sleep(500);
                                        while ((CurrentPoleLoadInfo == null) ||
                                               (cCapReport.poleCapacitySummary1.GuyWireStatus.Text.EndsWith("...")) ||
                                               (cCapReport.poleCapacitySummary1.GuyWireStatus.Text == "- -")
                                               )
                                        {
                                            DoEvents(this);
                                            Thread.Sleep(500);
                                        }
                                        Thread.Sleep(500);
                                        //
                                        // Either fire the event or do the CSV export.
                                        //
                                        if (exportForm is BatchPoleHelper)
                                        {
                                            ((BatchPoleHelper)exportForm).FireReadyForBatchProcessingDeletage(GetPole());
                                        }
                                        else if (exportForm is PPLPoleInfoExport)
                                        {
                                            string lWriteLine = string.Empty;
                                            ReportItems lReportItems = new ReportItems(CurrentPoleLoadInfo, this, LoadedPolePathBatch);
                                            foreach (string lExport in lItemsToExport)
                                            {
                                                foreach (PropertyInfo pInfo in lReportItems.cReportParameters.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
                                                {
                                                    if (pInfo.Name == lExport)
                                                    {
                                                        if (lWriteLine.Length > 0)
                                                        {
                                                            lWriteLine += ",";
                                                        }
                                                        lWriteLine += pInfo.GetValue(lReportItems.cReportParameters, null).ToString().Replace(',', '_');
                                                    }
                                                }
                                            }
                                            using (StreamWriter w = File.AppendText(lExportFilePath))
                                            {
                                                w.WriteLine(lWriteLine);
                                                w.Flush();
                                                w.Close();
                                            }
                                        }
                                    } // lLoadCases
                                }
                            }
                        }
                        //
                        // Next file.
                        //
                    }
                }
            }
            return DialogResult.OK;
        }
        /// <summary>
        /// Wraps text to the given width without breaking words.
        /// </summary>
        /// <param name="text">Text to wrap.</param>
        /// <param name="width">Maximum line length.</param>
        /// <returns>Wrapped text.</returns>
        public string WrapString(string text, int width)
        {
            int pos, next;
            StringBuilder sb = new StringBuilder();

            // Lucidity check
            if (width < 1)
                return text;
            // Parse each line of text
            for (pos = 0; pos < text.Length; pos = next)
            {
                // Find end of line
                int eol = text.IndexOf(Environment.NewLine, pos);
                if (eol == -1)
                    next = eol = text.Length;
                else
                    next = eol + Environment.NewLine.Length;
                // Copy this line of text, breaking into smaller lines as needed
                if (eol > pos)
                {
                    do
                    {
                        int len = eol - pos;
                        if (len > width)
                            len = BreakLine(text, pos, width);
                        sb.Append(text, pos, len);
                        sb.Append(Environment.NewLine);
                        // Trim whitespace following break
                        pos += len;
                        while (pos < eol && Char.IsWhiteSpace(text[pos]))
                            pos++;
                    } while (eol > pos);
                }
                else
                {
                    sb.Append(Environment.NewLine);
                }                
            }
            return sb.ToString();
        }
        /// <summary>
        /// Locates position to break the given line so as to avoid
        /// breaking words.
        /// </summary>
        /// <param name="text">String that contains line of text</param>
        /// <param name="pos">Index where line of text starts</param>
        /// <param name="max">Maximum line length</param>
        /// <returns>The modified line length</returns>
        private int BreakLine(string text, int pos, int max)
        {
            // Find last whitespace in line
            int i = max;
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
                i--;

            // If no whitespace found, break at maximum length
            if (i < 0)
                return max;

            // Find start of whitespace
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
                i--;

            // Return length of text before whitespace
            return i + 1;
        }
        public Section BuildCompactReportHeader(Document pDocument, string pLabel)
        {
            Section lSection = pDocument.AddSection();
            

            Paragraph lParagraph = lSection.AddParagraph();

            AddLogoToReport(pDocument);

            lParagraph.Format.Borders.Top.Color = Colors.White;
            lParagraph.Format.Alignment = ParagraphAlignment.Center;
            lParagraph.Format.Font.Color = Colors.Blue;
            lParagraph.Format.SpaceAfter = new Unit(0.15, UnitType.Inch);
            lParagraph.AddFormattedText("O-Calc® Pro " + pLabel + "\n").Font.Size = new Unit(16);
            return lSection;
        }
        public void AddLogoToReport(Document pDocument)
        {
            try
            {
                string f = GetFolderPath(PPLFolder.CommonApplicationData) + @"\OsmosePPL\Reports\Logo.png";
                if (File.Exists(f))
                {
                    if (pDocument.LastSection != null)
                    {
                        pDocument.LastSection.AddImage(f);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        public Section BuildStandardReportHeader(Document pDocument, string pLabel, bool pShowPoleInfo)
        {
            Section lSection = pDocument.AddSection();

            AddLogoToReport(pDocument);

            Paragraph lParagraph = lSection.AddParagraph();

            lParagraph.Format.Borders.Top.Color = Colors.Blue;
            lParagraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
            lParagraph.Format.Alignment = ParagraphAlignment.Center;
            lParagraph.AddFormattedText("O-Calc® Pro " + pLabel + "\n").Font.Size = new Unit(16);

            string lFileName = string.Empty;
            if (pShowPoleInfo)
            {
                PPLPole lPole = GetMainStructure();
                if (lPole != null)
                {

                    string lPoleMark = lPole.GetValueString("Pole Number").Trim();
                    if ((lPoleMark == string.Empty) || (lPoleMark == "Unset"))
                    {
                        lPoleMark = lPole.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
                    }
                    if (LoadedPolePath != string.Empty)
                    {
                        try
                        {
                            lFileName = System.IO.Path.GetFileName(LoadedPolePath);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                        }
                    }
                    if (lPole is PPLMultiPoleStructure)
                    {
                        lParagraph.AddFormattedText("Structure Identification: " + lPoleMark + "\n").Font.Size = new Unit(12);
                        foreach (PPLPole lLeg in ((PPLMultiPoleStructure)lPole).Legs)
                        {
                            lParagraph.AddFormattedText("        Leg Identification: " + lLeg.GetValueString("Pole Number") + "\n").Font.Size = new Unit(10);
                        }
                    }
                    else
                    {
                        lParagraph.AddFormattedText("Pole Identification: " + lPoleMark + "\n").Font.Size = new Unit(12);
                    }
                }
            }
            lParagraph.AddFormattedText("Report Created: " + DateTime.Now.ToShortDateString() + "\n").Font.Size = new Unit(10);
            if (lFileName != string.Empty)
            {
                lParagraph.AddFormattedText("File: " + lFileName + "\n").Font.Size = new Unit(10);
            }
            return lSection;
        }
        public Section BuildStandardGroupReportHeader(Document pDocument, string pLabel, string pGroupId)
        {
            Unit lMargin = new Unit(1, UnitType.Inch);
            pDocument.DefaultPageSetup.TopMargin = lMargin;
            pDocument.DefaultPageSetup.BottomMargin = lMargin;
            pDocument.DefaultPageSetup.LeftMargin = lMargin;
            pDocument.DefaultPageSetup.RightMargin = lMargin;

            Section lSection = pDocument.AddSection();

            AddLogoToReport(pDocument);
            
            Paragraph lParagraph = lSection.AddParagraph();

            lParagraph.Format.Borders.Top.Color = Colors.Blue;
            lParagraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
            lParagraph.Format.Alignment = ParagraphAlignment.Center;
            lParagraph.AddFormattedText("O-Calc® Pro " + pLabel + "\n").Font.Size = new Unit(16);

            if (pGroupId != string.Empty)
            {
                lParagraph.AddFormattedText("Pole Group: " + pGroupId + "\n").Font.Size = new Unit(12);
            }
            lParagraph.AddFormattedText("Report Created: " + DateTime.Now.ToShortDateString() + "\n").Font.Size = new Unit(10);
            return lSection;
        }
        private string PrintCoverSheet(bool pPrintToFiles, string pPrintToFilesFolder, string pPoleName, StringCollection pReports)
        {
            string lCoverSheetPath = string.Empty;
            PPLPole lPole = GetPole();

            //
            // Build Report.
            // 
            Document lMigraDocDocument = new Document();
            Section lReportHeaderSection1 = BuildStandardReportHeader(lMigraDocDocument, "Batch Report", true);
            lReportHeaderSection1.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;
            Paragraph lReportHeaderSectionParagraph1 = lReportHeaderSection1.LastParagraph;
            lReportHeaderSectionParagraph1.AddLineBreak();
            lReportHeaderSectionParagraph1.AddLineBreak();
            lReportHeaderSectionParagraph1.Format.Borders.Left.Color = lReportHeaderSectionParagraph1.Format.Borders.Right.Color = lReportHeaderSectionParagraph1.Format.Borders.Bottom.Color = Colors.Blue;
            lReportHeaderSectionParagraph1.Format.Borders.Bottom.Width = lReportHeaderSectionParagraph1.Format.Borders.Left.Width = lReportHeaderSectionParagraph1.Format.Borders.Right.Width = new Unit(0.025, UnitType.Inch);
            string lFullPathToGaugePNGFile = System.IO.Path.GetTempPath() + "Gauge.png";
            this.cCapReport.SaveMeterImage(lFullPathToGaugePNGFile);
            lReportHeaderSectionParagraph1.AddImage(lFullPathToGaugePNGFile);
            lReportHeaderSectionParagraph1.AddLineBreak();
            bool lFirst = true;
            foreach (string lArg in pReports)
            {
                if (lFirst)
                {
                    lFirst = false;
                    FormattedText lTheText = lReportHeaderSectionParagraph1.AddFormattedText("Reports Included\n");
                    lTheText.Bold = true;
                    lTheText.Underline = Underline.Single;
                    lTheText.Font.Size = 14;
                }
                FormattedText lTheText2 = lReportHeaderSectionParagraph1.AddFormattedText(lArg + "\n");
                lTheText2.Bold = false;
                lTheText2.Underline = Underline.None;
                lTheText2.Font.Size = 10;
            }
            lReportHeaderSectionParagraph1.AddLineBreak();
            if (!pPrintToFiles)
            {
                PrintMigraDoc(lMigraDocDocument);
            }
            else
            {
                lCoverSheetPath = pPrintToFilesFolder + PPLMain.MakeLegalFileName(pPoleName) + "_CovertSheet.pdf";
                SaveMigraDocToPDF(lMigraDocDocument, lCoverSheetPath);
            }
            lMigraDocDocument = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return lCoverSheetPath;
        }
        /// <summary>
        /// Save document to pdf file.
        /// </summary>
        /// <param name="pDocument">Document.</param>
        /// <param name="pPath">Path to file to save.</param>
        /// <returns>Empty or file saved.</returns>
        public string SaveMigraDocToPDF(Document pDocument, string pPath)
        {
            if (PPLMain.cDemoPreventReportPrint)
            {
                PPLMessageBox.Show("Operation not allowed in demo version.", "Demo");
                return string.Empty;
            }

            try
            {
                PdfDocumentRenderer lMigraDocPdfDocumentRenderer = new PdfDocumentRenderer(false);
                lMigraDocPdfDocumentRenderer.Document = pDocument;
                lMigraDocPdfDocumentRenderer.RenderDocument();
                PPLMain.FileDelete(pPath);
                lMigraDocPdfDocumentRenderer.PdfDocument.Save(pPath);
                return pPath;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return string.Empty;
        }
        /// <summary>
        /// Output a report to the printer.
        /// </summary>
        /// <param name="pDocument">MigraDoc document to print.</param>
        public void PrintMigraDoc(Document pDocument)
        {
            if (PPLMain.cDemoPreventReportPrint)
            {
                PPLMessageBox.Show("Operation not allowed in demo version.", "Demo");
                return;
            }

            try
            {
                using (PrintDialog lPrintDialog = new PrintDialog())
                {
                    //
                    // Export report.
                    //
                    DocumentRenderer lDocumentRenderer = new DocumentRenderer(pDocument);
                    if (lDocumentRenderer != null)
                    {
                        lDocumentRenderer.PrepareDocument();
                        int lPageCount = lDocumentRenderer.FormattedDocument.PageCount;
                        MigraDocPrintDocument lPrintDocument = new MigraDocPrintDocument();
                        lPrintDocument.PrinterSettings = lPrintDialog.PrinterSettings;
                        lPrintDocument.Renderer = lDocumentRenderer;
                        lPrintDocument.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        /// <summary>
        /// Deletes any non allowed characters from a filename.
        /// </summary>
        /// <param name="pstrSource">Source file name.</param>
        /// <returns>Filtered file name.</returns>
        public static string MakeLegalFileName(string pstrSource)
        {
            pstrSource = pstrSource.Trim();
            char[] achrDest = pstrSource.ToCharArray();        //copy source to destination
            for (int i = 0; i < pstrSource.Length; i++)                 //do while still chararcters
            {
                char chrHere = achrDest[i];                    //get character to test
                if (chrHere < 'A' || chrHere > 'Z')            //is not uppercase alpha
                    if (chrHere < 'a' || chrHere > 'z')        //and not lowercase alpha
                        if (chrHere < '0' || chrHere > '9')    //and not numeric
                            switch (chrHere)                    //and not special character
                            {
                                case '$':
                                case '-':
                                    //all OK 
                                    break;
                                default:
                                    if (chrHere != ' ')
                                        achrDest[i] = '_';   //is illegal, replace with _
                                    break;
                            }
            }
            return new string(achrDest);
        }
        /// <summary>
        /// 5 column layout of capacity information.
        /// </summary>
        /// <param name="pSection">Section to add to.</param>
        /// <param name="pIdent">Load case description.</param>
        /// <param name="pLabel">Report label.</param>
        public void CapacitySummaryViewToMigraDoc(Section pSection, string pIdent, string pLabel)
        {
            Table lTable = pSection.AddTable();
            lTable.Format.Alignment = ParagraphAlignment.Center;
            lTable.Borders.Width = 0.01;
            Unit lWidth = new Unit(1.25, UnitType.Inch);
            Unit lHeight = new Unit(0.25, UnitType.Inch);
            MigraDocCore.DocumentObjectModel.Tables.Column lColumn1 = lTable.AddColumn();
            MigraDocCore.DocumentObjectModel.Tables.Column lColumn2 = lTable.AddColumn();
            MigraDocCore.DocumentObjectModel.Tables.Column lColumn3 = lTable.AddColumn();
            MigraDocCore.DocumentObjectModel.Tables.Column lColumn4 = lTable.AddColumn();
            MigraDocCore.DocumentObjectModel.Tables.Column lColumn5 = lTable.AddColumn();
            lColumn1.Width = lWidth;
            lColumn2.Width = lWidth;
            lColumn3.Width = lWidth;
            lColumn4.Width = lWidth;
            lColumn5.Width = lWidth;

            MigraDocCore.DocumentObjectModel.Tables.Row lTableRow = lTable.AddRow();
            lTableRow.Cells[0].MergeRight = 4;
            Paragraph lParagraph;
            lParagraph = lTableRow.Cells[0].AddParagraph(pLabel + pIdent);
            lParagraph.Format.Alignment = ParagraphAlignment.Center;
            lParagraph.Format.Font.Size = 14;

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lTableRow[0].AddParagraph("Moment");
            lTableRow[1].AddParagraph("Groundline");
            FormatItemCell(lTableRow[2], this.cCapReport.poleCapacitySummary1.MomentAtGL);
            lTableRow[3].AddParagraph("Maximum");
            FormatItemCell(lTableRow[4], this.cCapReport.poleCapacitySummary1.MomentAtMCU);

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lTableRow[0].AddParagraph("");
            lTableRow[1].AddParagraph("Percent");
            lTableRow[2].AddParagraph("at Height");
            lTableRow[3].AddParagraph("Wind Angle");
            lTableRow[4].AddParagraph("Load Angle");

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lTableRow[0].AddParagraph("Max");
            FormatItemCell(lTableRow[1], this.cCapReport.poleCapacitySummary1.PercentAtMCU);
            FormatItemCell(lTableRow[2], this.cCapReport.poleCapacitySummary1.HeightOfMCU);
            FormatItemCell(lTableRow[3], this.cCapReport.poleCapacitySummary1.WindAngleOfMaxMCU);
            FormatItemCell(lTableRow[4], this.cCapReport.poleCapacitySummary1.LoadAngleAtMCU);

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lTableRow[0].AddParagraph("GL");
            FormatItemCell(lTableRow[1], this.cCapReport.poleCapacitySummary1.PercentAtGL);
            FormatItemCell(lTableRow[2], this.cCapReport.poleCapacitySummary1.HeightOfMaxLoadAtGL);
            FormatItemCell(lTableRow[3], this.cCapReport.poleCapacitySummary1.WindAngleOfMaxLoadAtGL);
            FormatItemCell(lTableRow[4], this.cCapReport.poleCapacitySummary1.LoadAngleAtGL);

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lTableRow[0].AddParagraph("Buckling");
            FormatItemCell(lTableRow[1], this.cCapReport.poleCapacitySummary1.PercentVerticalLoad);
            FormatItemCell(lTableRow[2], this.cCapReport.poleCapacitySummary1.BucklingColumnHeight);
            FormatItemCell(lTableRow[3], this.cCapReport.poleCapacitySummary1.WindAngleOfMaxVerticalLoad);
            FormatItemCell(lTableRow[4], this.cCapReport.poleCapacitySummary1.LoadAngleOfMaxVerticalLoad);

            lTableRow = lTable.AddRow();
            lTableRow.Height = lHeight;
            lParagraph = FormatItemCell(lTableRow[0], this.cCapReport.poleCapacitySummary1.GuyWireStatus, 4);
            lParagraph.Format.Alignment = ParagraphAlignment.Center;
        }
        private Paragraph FormatItemCell(MigraDocCore.DocumentObjectModel.Tables.Cell pCell, Control pControl, int pColspan = 0)
        {
            if (pColspan > 1)
            {
                pCell.MergeRight = pColspan;
            }
            Paragraph lParagraph = pCell.AddParagraph(pControl.Text);
            lParagraph.Format.Font.Color = MigraDocColor(pControl.ForeColor);
            pCell.Shading.Color = MigraDocColor(pControl.BackColor);
            return lParagraph;
        }
        private MigraDocCore.DocumentObjectModel.Color MigraDocColor(System.Drawing.Color pColor)
        {
            return new MigraDocCore.DocumentObjectModel.Color(pColor.A, pColor.R, pColor.G, pColor.B);
        }
        /// <summary>
        /// Capacity summary in tab delimited format.
        /// </summary>
        /// <param name="pClipboard">StringBuilder to receive output.</param>
        /// <param name="pIdent">Load case description.</param>
        /// <param name="pLabel">Report name.</param>
        public void CapacitySummaryViewToClipboard(StringBuilder pClipboard, string pIdent, string pLabel)
        {
            if (PPLMain.cDemoPreventReportPrint)
            {
                PPLMessageBox.Show("Operation not allowed in demo version.", "Demo");
                return;
            }

            pClipboard.Append(pLabel + ":" + pIdent);
            pClipboard.Append("\n");

            pClipboard.Append("Moment");
            pClipboard.Append("\t");
            pClipboard.Append("Groundline");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.MomentAtGL.Text);
            pClipboard.Append("\t");
            pClipboard.Append("Maximum");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.MomentAtMCU.Text);
            pClipboard.Append("\n");

            pClipboard.Append(" ");
            pClipboard.Append("\t");
            pClipboard.Append("Percent");
            pClipboard.Append("\t");
            pClipboard.Append("at Height");
            pClipboard.Append("\t");
            pClipboard.Append("Wind Angle");
            pClipboard.Append("\t");
            pClipboard.Append("Load Angle");
            pClipboard.Append("\n");

            pClipboard.Append("Max");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.PercentAtMCU.Text + "%");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.HeightOfMCU.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.WindAngleOfMaxMCU.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.LoadAngleAtMCU.Text);
            pClipboard.Append("\n");

            pClipboard.Append("GL");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.PercentAtGL.Text + "%");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.HeightOfMaxLoadAtGL.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.WindAngleOfMaxLoadAtGL.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.LoadAngleAtGL.Text);
            pClipboard.Append("\n");

            pClipboard.Append("Buckling");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.PercentVerticalLoad.Text + "%");
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.BucklingColumnHeight.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.WindAngleOfMaxVerticalLoad.Text);
            pClipboard.Append("\t");
            pClipboard.Append(this.cCapReport.poleCapacitySummary1.LoadAngleOfMaxVerticalLoad.Text);
            pClipboard.Append("\n");

            pClipboard.Append(this.cCapReport.poleCapacitySummary1.GuyWireStatus.Text);
            pClipboard.Append("\n");

            pClipboard.Append("\n");
        }
        public static void FileDelete(string pFilePath)
        {
            try
            {
                //
                // Unlock in case file is read only.
                //
                if (File.Exists(pFilePath))
                {
                    File.SetAttributes(pFilePath, System.IO.FileAttributes.Normal);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            try
            {
                //
                // Delete
                //
                if (File.Exists(pFilePath))
                {
                    File.Delete(pFilePath);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        public bool cImageControlReadOnly = true;
        public Dictionary<string, IDockContent> cDockedPanels = new Dictionary<string, IDockContent>();
        private Dictionary<string, PPLPluginInterface> cLoadedPlugins = new Dictionary<string, PPLPluginInterface>();
        private string cApplicationDataPath = string.Empty;
        private string cCommonApplicationDataPath = string.Empty;
        private string cPluginsPath = string.Empty;
        private int cIdleTimerInterval = 2000;
        public volatile bool tThreadRunning = true;
        private string cClipboardValue = string.Empty;
        private double cMeasurementFontSize = -1;
        private string cProductName = "PPL";
        private string cBaseProductKey = "PPLProductKey";
        private string cVersionCheckURL = "http://www.updates.example/PPL/currentversion.php";
        private bool cLoaded = true;
        private string cLoadedPolePath = string.Empty;
        private string cReportingLoadedPolePath = string.Empty;
        public bool cDeferredImageLoading = true;
        public bool cApplyDefaultEnvironmentIfRequired = true;
        private string cSavedPolePath = string.Empty;
        private string cPreviewFilePath = string.Empty;
        public UndoRedoList cUndoList = new UndoRedoList();
        public UndoRedoList cRedoList = new UndoRedoList();
        private string cUndoLastSnappedValueName = string.Empty;
        public PPLMain()
        {
            InitializeComponent();
            TestEnvironment();
            BuildVersionCombo();
        }
        public PPLMain(bool pHeadless)
        {
            InitializeComponent();
            if (!pHeadless)
            {
                TestEnvironment();
                BuildVersionCombo();
            }
        }
    }
}
