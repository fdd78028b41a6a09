/*
 * Runs batch reporting over a set of pole files and prints page streams for the pole-analysis
 * control. DoBatchReport is the entry point: it silences message boxes and sends a batch report
 * form to DoBatchReportInner, or an export or helper form to DoBatchExecuteOrExport. Afterwards it
 * closes the batch pole and reloads whatever pole was open before. DoBatchReportInner picks an
 * output target, loads each file, walks its versions and load cases, waits for analysis results,
 * and sends every selected report to a printer or to PDF files whose paths it records in one list.
 * That list, with marker entries, drives the final per-pole or single-file merge through
 * PdfSharpCore. PrintStreams shares the cStreamCollection and cPrintComplete fields with the two
 * print event handlers, which consume the streams one page at a time.
 */
namespace LanlaNex
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Management;
    using System.Net.Mime;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Media;
    using PPL_CorvusImageViewer;
    using PPL_CorvusImageViewer.Properties;
    using PriteNex;

    /// <summary>
    /// The proverbial main user interface control for Pole Loading Analysis
    /// </summary>
    public partial class PPLMain : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Standard reporting printing handler
        /// </summary>
        /// <param name="reportForm"></param>
        /// <returns></returns>
        private DialogResult DoBatchReportInner(PPLBatchPoleReportForm reportForm)
        {
            // Initialize our report image count
            ReportingImageNum = 0;

            // Sanity check our report form
            if (reportForm.cSelectedFiles.Count < 1)
            {
                // With no files selected the method returns Cancel before any dialog or output.
                // The caller then skips its completion message but still restores the original
                // pole.
                return DialogResult.Cancel;
            }

            // Same for an empty report selection, so the loops below can assume at least one
            // report per file.
            if (reportForm.cSeletedReports.Count < 1)
            {
                return DialogResult.Cancel;
            }

            // Demo mode stops the batch here, before any printer, folder or save dialog is
            // offered.
            if (cDemoPreventReportPrint)
            {
                PPLMessageBox.Show(@"O-Calc® Pro cannot print reports in demonstration mode.", @"Demo");
                return DialogResult.Cancel;
            }

            // Optional printer selection
            if ((reportForm.cPrinterName == string.Empty) && (reportForm.cPrintToFiles == false))
            {
                // The print dialog appears only when printing to a printer and the form names
                // none. The chosen name is written back into reportForm.cPrinterName, which the
                // standalone-report print call later receives.
                using (PrintDialog dlgPrint = new PrintDialog())
                {
                    if (dlgPrint.ShowDialog() != DialogResult.OK)
                    {
                        return DialogResult.Cancel;
                    }
                    reportForm.cPrinterName = dlgPrint.PrinterSettings.PrinterName;
                }
            }

            // Output file path
            string cPDFOuputPath = string.Empty;
            // cFinalSinglePDFOutputFile is only used by merge mode 2. cPDFOuputPath is the folder
            // every individual PDF is written to, and it stays empty when printing to a printer.
            string cFinalSinglePDFOutputFile = string.Empty;
            // A predefined output path forces single-file mode: print-to-files is switched on,
            // mode becomes 2, and the individual PDFs go to an "OCPReportingTemp" subfolder of the
            // system temp folder before being merged into that path. No save dialog is shown in
            // this branch.
            if ((reportForm.DefinedOutputPath()) != null)
            {
                cFinalSinglePDFOutputFile = reportForm.DefinedOutputPath();
                DebugAssert(reportForm.cPrintToFiles == true, "Assert Fails", "DoBatchReportInner", 67);
                reportForm.cPrintToFiles = true;
                string cTempPath = Path.GetTempPath();
                // The separator check guarantees that appending the subfolder name gives a
                // well-formed path whatever GetTempPath returns.
                if (cTempPath.EndsWith("\\") == false)
                {
                    cTempPath = cTempPath + "\\";
                }

                // Create temporary path for dumping pdf files
                reportForm.cPrintToFilesMode = 2;
                cPDFOuputPath = cTempPath + "OCPReportingTemp\\";
                // A failure to create the temp folder is only logged, and the batch continues.
                try
                {
                    Directory.CreateDirectory(cPDFOuputPath);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }
            else if (reportForm.cPrintToFiles == true)
            {
                // Mode 2 without a predefined path asks for the merged file through a save dialog,
                // while the pieces still go to the temp subfolder. Any other file mode asks for a
                // folder that receives the individual PDFs directly.
                if (reportForm.cPrintToFilesMode == 2)
                {
                    // Create temporary path for dumping pdf files
                    string cTempPath = Path.GetTempPath();
                    if (cTempPath.EndsWith("\\") == false)
                    {
                        cTempPath = cTempPath + "\\";
                    }

                    cPDFOuputPath = cTempPath + "OCPReportingTemp\\";
                    try
                    {
                        Directory.CreateDirectory(cPDFOuputPath);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }

                    // Request path for single pdf file
                    SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                    sfd.Filter = @"PDF Report (.pdf)|*.pdf";
                    sfd.Title = @"Save Merged Report";
                    // The folder of the last merged report is remembered under the "ReportingPath"
                    // key below cRegistryBase. On first use the key is created and the temp
                    // subfolder is offered as the start directory.
                    string regkey = cRegistryBase + "ReportingPath";
                    string regvalue = @"SingeFilePath";
                    PPLMain.PPLRegistry.RegistryKey j = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(regkey);
                    if (j == null)
                    {
                        j = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regkey);
                    }

                    sfd.InitialDirectory = j.GetValue(regvalue, cPDFOuputPath).ToString();
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // The key is obtained again through CreateSubKey before SetValue. Only the
                        // directory of the chosen file is stored, so the next run opens in the
                        // same folder.
                        j = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regkey);
                        string cTestPath = Path.GetDirectoryName(sfd.FileName);
                        j.SetValue(regvalue, cTestPath);
                        cFinalSinglePDFOutputFile = sfd.FileName;
                        try
                        {
                            // Any existing file at the chosen path is removed up front. If the
                            // merge ends with no pages, nothing is saved there.
                            FileDelete(cFinalSinglePDFOutputFile);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                        }
                    }
                    else
                    {
                        // Cancelling the save dialog aborts the batch before any pole is loaded.
                        return DialogResult.Cancel;
                    }
                }
                else
                {
                    // Folder mode starts at the temp folder unless the "PrintToFile" registry key
                    // holds an earlier choice under the value "Last".
                    PPLFolderSelectDialog folderPicker = new PPLFolderSelectDialog();
                    folderPicker.SelectedPath = Path.GetTempPath();
                    string regkey = cRegistryBase + "PrintToFile";
                    string regvalue = @"Last";
                    PPLMain.PPLRegistry.RegistryKey j = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(regkey);
                    if (j == null)
                    {
                        j = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regkey);
                    }

                    folderPicker.SelectedPath = j.GetValue(regvalue, folderPicker.SelectedPath).ToString();
                    if (folderPicker.ShowDialog() == DialogResult.OK)
                    {
                        string cTestPath = folderPicker.SelectedPath;
                        // A trailing backslash is appended so file names can be concatenated
                        // directly; for example "D:\Reports" becomes "D:\Reports\".
                        if (cTestPath.EndsWith("\\") == false)
                        {
                            cTestPath = cTestPath + @"\";
                        }

                        cPDFOuputPath = cTestPath;
                        // The earlier key reference is dropped and finalizers are run before the
                        // key is opened again to store the new folder.
                        j = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        j = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regkey);
                        j.SetValue(regvalue, folderPicker.SelectedPath);
                    }
                    else
                    {
                        // Cancelling the folder picker also ends the batch with Cancel.
                        return DialogResult.Cancel;
                    }
                }
            }

            // Create a list to hold output items
            StringCollection cPDFFileNameCollection = new StringCollection();

            // The actual print loop
            using (PPLWorkingDialog wd = new PPLWorkingDialog(true, this))
            {
                // The bar allows one step per file plus one per selected report for each file;
                // with 3 files and 2 reports that is 3 × (2 + 1) = 9. Extra versions or load cases
                // add more steps than that, so every increment below is clamped with Math.Min.
                wd.progressBar1.Maximum = reportForm.cSelectedFiles.Count * (reportForm.cSeletedReports.Count + 1);
                wd.progressBar1.Value = 0;
                wd.Show();

                // Sort the files if appropriate
                if (reportForm.cSortFiles)
                {
                    // The sort compares full paths with string.CompareTo, which is
                    // culture-sensitive. It reorders the form's own list, so the bulk summaries
                    // created next see the same order as the pole loop.
                    reportForm.cSelectedFiles.Sort(delegate(FileInfo f1, FileInfo f2) { return f1.FullName.CompareTo(f2.FullName); });
                }

                // Configure our bulk printouts
                foreach (ReportTemplate rtemp in reportForm.cSeletedReports)
                {
                    // Bulk summary templates are set up once with the whole file list before any
                    // pole is processed. Each pole is then added to them inside the loop, and they
                    // are printed or saved only after all files are done.
                    if (rtemp.Type == ReportTemplate.REPORT_TYPE.BULK_SUMMARY)
                    {
                        // This call actually sets up the report
                        rtemp.CreateReport(this, reportForm.cSelectedFiles);
                    }
                }

                // Maintain a list of pole names for conditional rename operation
                StringCollection cPoleNamesProcessed = new StringCollection();

                // Report for each pole
                foreach (FileInfo fi in reportForm.cSelectedFiles)
                {
                    // ReportingImageNum is reset for every file, not only once per batch. A file
                    // that no longer exists is skipped with no marker, no progress step and no
                    // reports.
                    ReportingImageNum = 0;
                    if (fi.Exists)
                    {
                        wd.progressBar1.Value = Math.Min(wd.progressBar1.Value + 1, wd.progressBar1.Maximum);
                        // Cancel is checked before loading, after naming and before each report. A
                        // cancel returns at once, leaving any PDFs already written unmerged and in
                        // place.
                        if (wd.Cancel())
                        {
                            return DialogResult.Cancel;
                        }

                        // Pole name should be same as file name 99.9% of the time,
                        // but this is not necessarily true.  If we data contained
                        // a duplicate pole name, PPL renamed the second sequentially
                        // conflicting pole so that we can read it back.  Here we 
                        // need the correct name, so we will assume that a duplicate
                        // name has been so renamed and adjust accordingly
                        string cPoleName = Path.GetFileNameWithoutExtension(fi.FullName);

                        // Each new name is added to cPoleNamesProcessed, so repeats get rising
                        // suffixes: the first "Pole7" stays as is, the second becomes "Pole7(2)"
                        // and the third "Pole7(3)".
                        if (cPoleNamesProcessed.Contains(cPoleName))
                        {
                            int cInstance = 2;
                            while (cPoleNamesProcessed.Contains((cPoleName + @"(" + cInstance.ToString() + @")")))
                            {
                                cInstance = cInstance + 1;
                            }

                            cPoleName = cPoleName + @"(" + cInstance.ToString() + @")";
                        }

                        DebugAssert(cPoleNamesProcessed.Contains(cPoleName) == false, "Duplicate pole name", "DoBatchReportInner", 208);
                        // A "<Pole>" marker entry precedes that pole's PDFs in the output list.
                        // Merge mode 1 uses it to start a new per-pole document, and mode 2 skips
                        // it.
                        cPDFFileNameCollection.Add(@"<Pole>" + cPoleName);
                        cPoleNamesProcessed.Add(cPoleName);
                        wd.textBox1.Text = cPoleName + @"  >>  Loading Pole";
                        wd.textBox1.Update();
                        if (wd.Cancel())
                        {
                            return DialogResult.Cancel;
                        }

                        // Get rid of any stress results unconditionally
                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        // Performance boost 
                        if (reportForm.SkipPoleOpenClose() == false)
                        {
                            // When the form allows skipping open and close, the file is not read
                            // and the currently loaded pole is reported as it is.
                            // LoadedPolePathBatch is still set to this file's path.
                            LoadPoleFromFile(fi.FullName, false, false);
                        }

                        LoadedPolePathBatch = fi.FullName;
                        // The versions are the PPLPole children of the main structure's Parent. A
                        // null main structure means the file yields only its "<Pole>" marker and
                        // no reports.
                        PPLPole cStructure = GetMainStructure();
                        if (cStructure != null)
                        {
                            // Fetch versions
                            List<PPLPole> cPoleVersions = new List<PPLPole>();
                            // All-versions mode collects every PPLPole sibling. Otherwise only the
                            // first one flagged ActiveVersion is used, and if none is flagged the
                            // pole produces no reports.
                            if (reportForm.cAllVersions == true)
                            {
                                DebugAssert(reportForm.SkipPoleOpenClose() == false, "Assert Fails", "DoBatchReportInner", 237);
                                foreach (PPLElement pel in cStructure.Parent.Children)
                                {
                                    if (pel is PPLPole)
                                    {
                                        cPoleVersions.Add((PPLPole) pel);
                                    }
                                }
                            }
                            else
                            {
                                // Just get the main pole
                                foreach (PPLElement pel in cStructure.Parent.Children)
                                {
                                    if (pel is PPLPole)
                                    {
                                        PPLPole cLocalPole = (PPLPole) pel;
                                        if (cLocalPole.ActiveVersion == true)
                                        {
                                            cPoleVersions.Add((PPLPole) pel);
                                            break;
                                        }
                                    }
                                }
                            }

                            // cVersionCount is 1-based, numbers the versions in child order, and
                            // forms the "_V" part of the output file name.
                            int cVersionCount = 0;
                            foreach (PPLPole cPole in cPoleVersions)
                            {
                                cVersionCount = cVersionCount + 1;
                                if (reportForm.SkipPoleOpenClose() == false)
                                {
                                    // Switching the active version needs the pole to be loaded, so
                                    // it happens only when open and close are not skipped.
                                    cPole.ActiveVersion = true;
                                    SetActiveVersion(cPole);
                                }
                                // Fetch load cases
                                List<PPLEnvironment> cLoadCases = new List<PPLEnvironment>();
                                // Load cases are the PPLEnvironment children of the version:
                                // either all of them, or only the first one that IsCurrentLoadCase
                                // accepts.
                                if (reportForm.cAllLoadCases)
                                {
                                    DebugAssert(reportForm.SkipPoleOpenClose() == false, "Assert Fails", "DoBatchReportInner", 274);
                                    foreach (PPLElement pel in cPole.Children)
                                    {
                                        if (pel is PPLEnvironment)
                                        {
                                            cLoadCases.Add(pel as PPLEnvironment);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (PPLElement pel in cPole.Children)
                                    {
                                        if (pel is PPLEnvironment)
                                        {
                                            PPLEnvironment ple = pel as PPLEnvironment;
                                            if (IsCurrentLoadCase(ple))
                                            {
                                                cLoadCases.Add(pel as PPLEnvironment);
                                                break;
                                            }
                                        }
                                    }
                                }

                                int cLoadCaseCount = 0;
                                foreach (PPLEnvironment cCase in cLoadCases)
                                {
                                    cLoadCaseCount = cLoadCaseCount + 1;
                                    if (reportForm.SkipPoleOpenClose() == false)
                                    {
                                        // Updates are locked while the version is made active
                                        // again if needed and the load case is selected, so the
                                        // view changes once. Afterwards events are pumped and two
                                        // 150 ms sleeps give the capacity summary time to refresh
                                        // before results are read.
                                        LockUpdate(true);
                                        if (!cPole.ActiveVersion)
                                        {
                                            SetActiveVersion(cPole);
                                        }

                                        SelectLoadCase(cCase);
                                        LockUpdate(false);
                                        DoEvents(this);
                                        UpdateCapacitySummaryAndKillTimer();
                                        System.Threading.Thread.Sleep(150);
                                        DoEvents(this);
                                        System.Threading.Thread.Sleep(150);
                                        DoEvents(this);
                                    }

                                    // Loop while capacity/reaction/load data not loaded
                                    string cOutputFile = cPoleName;
                                    // Inside these loops both lists hold at least the current
                                    // item, so the suffix is always added. For version 1 and load
                                    // case 2 of "Pole7", the base name becomes "Pole7_V1_L2_"
                                    // followed by the current load case description.
                                    if ((cPoleVersions.Count > 0) || (cLoadCases.Count > 0))
                                    {
                                        cOutputFile = cOutputFile + @"_V" + cVersionCount.ToString() + @"_L" + cLoadCaseCount.ToString() + @"_" + CurrentLoadCaseDescription();
                                    }

                                    // Reporting waits until CurrentPoleLoadInfo exists, pumping
                                    // events and sleeping 500 ms between checks.
                                    while (CurrentPoleLoadInfo == null)
                                    {
                                        DoEvents(this);
                                        System.Threading.Thread.Sleep(500);
                                    }
                                    DoEvents(this);
                                    System.Threading.Thread.Sleep(500);
                                    // A second wait holds off while the guy wire status text in
                                    // cCapReport still ends with "..." or reads "- -". There is no
                                    // time limit, so a status that never changes keeps the batch
                                    // in this loop.
                                    while ((CurrentPoleLoadInfo == null) || (cCapReport.poleCapacitySummary1.GuyWireStatus.Text.EndsWith("...")) || (cCapReport.poleCapacitySummary1.GuyWireStatus.Text == "- -"))
                                    {
                                        DoEvents(this);
                                        System.Threading.Thread.Sleep(500);
                                    }
                                    System.Threading.Thread.Sleep(500);

                                    // Print every individual report in our list
                                    foreach (ReportTemplate rtemp in reportForm.cSeletedReports)
                                    {
                                        // This step runs once per report for every version and
                                        // load case, which is why the value is clamped to Maximum.
                                        wd.progressBar1.Value = Math.Min(wd.progressBar1.Value + 1, wd.progressBar1.Maximum);
                                        wd.textBox1.Text = cPoleName + @"  >>  " + rtemp.ToString();
                                        wd.textBox1.Update();
                                        if (wd.Cancel())
                                        {
                                            return DialogResult.Cancel;
                                        }

                                        // Do a report
                                        if (rtemp.Type == ReportTemplate.REPORT_TYPE.BULK_SUMMARY)
                                        {
                                            // Bulk summaries only receive the pole here, labelled
                                            // with its inventory display name. Their document is
                                            // output after the file loop.
                                            if (cPole != null)
                                            {
                                                rtemp.AddPole(cPole, cPole.SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY));
                                            }
                                            else
                                            {
                                                rtemp.AddPole(cPole, null);
                                            }
                                        }
                                        else if (rtemp.Type == ReportTemplate.REPORT_TYPE.STANDALONE)
                                        {
                                            // Standalone reports are printed to the named printer,
                                            // with errors logged and the batch moving on. In file
                                            // mode they are saved as a ".ms.pdf" file, and the
                                            // returned path goes into the list so the merge step
                                            // can find it.
                                            if (reportForm.cPrintToFiles == false)
                                            {
                                                try
                                                {
                                                    rtemp.PrintStandaloneReport(this, reportForm.cPrinterName);
                                                }
                                                catch (Exception ex)
                                                {
                                                    LogException(ex);
                                                }
                                            }
                                            else
                                            {
                                                string cLocalOuputPath = cPDFOuputPath;
                                                if (cLocalOuputPath.EndsWith("\\") == false)
                                                {
                                                    cLocalOuputPath = cLocalOuputPath + "\\";
                                                }

                                                // Both name parts pass through MakeLegalFileName.
                                                // With folder "C:\Out\", base "Pole7_V1_L1_X" and
                                                // report name "Summary", the path is
                                                // "C:\Out\Pole7_V1_L1_X_Summary.ms.pdf".
                                                cLocalOuputPath = cLocalOuputPath + MakeLegalFileName(cOutputFile);
                                                cLocalOuputPath = cLocalOuputPath + @"_" + MakeLegalFileName(rtemp.Name) + ".ms.pdf";
                                                cPDFFileNameCollection.Add(rtemp.SaveStandaloneReportToPDF(this, cLocalOuputPath));
                                            }
                                        }
                                        else
                                        {
                                            // The remaining types are expected to be NONE or
                                            // BATCH_ONLY. A template whose IsApplicable is false
                                            // is skipped for this pole, with nothing added to the
                                            // list.
                                            DebugAssert((rtemp.Type == ReportTemplate.REPORT_TYPE.NONE) || (rtemp.Type == ReportTemplate.REPORT_TYPE.BATCH_ONLY), "Unexpected report type", "DoBatchReportInner", 386);
                                            if (!rtemp.IsApplicable(this, cPole))
                                            {
                                                continue;
                                            }
                                            // The template is rebuilt with CreateReport(this,
                                            // null) for every pole and then given only this pole,
                                            // so each output holds a single pole. Its saved file
                                            // ends in ".pdf" rather than ".ms.pdf".
                                            rtemp.CreateReport(this, null);
                                            rtemp.AddPole(cPole, cPoleName);
                                            if (reportForm.cPrintToFiles == false)
                                            {
                                                try
                                                {
                                                    PrintMigraDoc(rtemp.GetReport());
                                                }
                                                catch (Exception ex)
                                                {
                                                    LogException(ex);
                                                }
                                            }
                                            else
                                            {
                                                string cLocalOuputPath = cPDFOuputPath;
                                                if (cLocalOuputPath.EndsWith("\\") == false)
                                                {
                                                    cLocalOuputPath = cLocalOuputPath + "\\";
                                                }

                                                cLocalOuputPath = cLocalOuputPath + MakeLegalFileName(cOutputFile);
                                                cLocalOuputPath = cLocalOuputPath + @"_" + MakeLegalFileName(rtemp.Name) + ".pdf";
                                                cPDFFileNameCollection.Add(SaveMigraDocToPDF(rtemp.GetReport(), cLocalOuputPath));
                                            }
                                        }

                                        // A full collection with pending finalizers runs after
                                        // every report, as it does before each pole is loaded and
                                        // after each PDF import.
                                        GC.Collect();
                                        GC.WaitForPendingFinalizers();
                                    }
                                }
                            }
                        }
                    }
                }

                // Handle bulk operations
                try
                {
                    // After all poles, each bulk summary is printed, or saved once as
                    // "BulkReport_<name>.pdf" in the output folder and recorded with a
                    // "<<GroupReport>>" prefix. An exception here is logged and stops the
                    // remaining bulk reports, but not the rest of the method.
                    foreach (ReportTemplate rtmp in reportForm.cSeletedReports)
                    {
                        if (rtmp.Type == ReportTemplate.REPORT_TYPE.BULK_SUMMARY)
                        {
                            if (reportForm.cPrintToFiles == false)
                            {
                                PrintMigraDoc(rtmp.GetReport());
                            }
                            else
                            {
                                string cLocalOuputPath = cPDFOuputPath;

                                if (cLocalOuputPath.EndsWith("\\") == false)
                                {
                                    cLocalOuputPath = cLocalOuputPath + "\\";
                                }

                                cLocalOuputPath = cLocalOuputPath + "BulkReport_" + MakeLegalFileName(rtmp.Name);
                                cLocalOuputPath = cLocalOuputPath + ".pdf";
                                string cLocalFileName = SaveMigraDocToPDF(rtmp.GetReport(), cLocalOuputPath);
                                cPDFFileNameCollection.Add(@"<<GroupReport>>" + cLocalFileName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                // Give user an idea of what was generated
                try
                {
                    // The list of generated entries, markers included, is written one per line to
                    // a text file in the temp folder, replacing any earlier copy. Blank entries
                    // are left out, and any failure is only logged.
                    string cInfo = System.IO.Path.GetTempPath() + "O_Calc_Batch_Items.txt";
                    try
                    {
                        FileDelete(cInfo);
                    }
                    catch
                    {
                    }

                    using (StreamWriter sw = new StreamWriter(cInfo))
                    {
                        foreach (string cFile in cPDFFileNameCollection)
                        {
                            if (cFile != string.Empty)
                            {
                                sw.WriteLine(cFile);
                            }
                        }

                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                // Merge individual files to single output file
                if (reportForm.cPrintToFiles)
                {
                    // Merging runs only in file mode with a mode above 0; mode 0 leaves the
                    // individual PDFs where they were written. The list is not empty once any
                    // existing file was processed, since each such pole adds a marker.
                    if (reportForm.cPrintToFilesMode > 0 && cPDFFileNameCollection.Count > 0)
                    {
                        wd.textBox1.Text = @"Merging PDF elements";
                        wd.progressBar1.Minimum = 0;
                        // The bar is reset to one step per list entry, so the increments below
                        // need no clamping.
                        wd.progressBar1.Maximum = cPDFFileNameCollection.Count;
                        wd.progressBar1.Value = 0;
                        DoEvents(this);

                        // First convert all individual pole reports to one pdf per pole
                        if (reportForm.cPrintToFilesMode == 1)
                        {
                            // Mode 1 builds one PDF per pole. A "<Pole>" marker saves the document
                            // in progress and starts a new one. Group reports and blank entries
                            // are skipped here.
                            PdfSharpCore.Pdf.PdfDocument outPDF = null;
                            string cOutPDFDoc = string.Empty;
                            foreach (string cPDFFileName in cPDFFileNameCollection)
                            {
                                wd.progressBar1.Value = wd.progressBar1.Value + 1;
                                wd.progressBar1.Update();
                                if ((cPDFFileName.StartsWith("<<GroupReport>>") == false) && (cPDFFileName.Trim() != string.Empty))
                                {
                                    if (cPDFFileName.StartsWith("<Pole>"))
                                    {
                                        // Save the last output
                                        if (outPDF != null && outPDF.PageCount > 0)
                                        {
                                            outPDF.Save(cOutPDFDoc);
                                            outPDF.Close();
                                            outPDF.Dispose();
                                            outPDF = null;
                                            GC.Collect();
                                            GC.WaitForPendingFinalizers();
                                        }

                                        // Create the next output
                                        outPDF = new PdfSharpCore.Pdf.PdfDocument();
                                        // The marker itself goes through MakeLegalFileName. The
                                        // per-pole file name is therefore "Reports" plus the
                                        // cleaned "<Pole>" and pole name text, placed in the
                                        // output folder.
                                        cOutPDFDoc = cPDFOuputPath + @"Reports" + MakeLegalFileName(cPDFFileName) + ".pdf";
                                        continue;
                                    }

                                    try
                                    {
                                        // Pages can only be copied into another document from a
                                        // file opened in Import mode. A file that fails to open or
                                        // copy is reported with DebugFail and left out of the
                                        // pole's document.
                                        PdfSharpCore.Pdf.PdfDocument inPDF = PdfSharpCore.Pdf.IO.PdfReader.Open(cPDFFileName, PdfSharpCore.Pdf.IO.PdfDocumentOpenMode.Import);
                                        int inCount = inPDF.PageCount;
                                        for (int idx = 0; idx < inCount; idx++)
                                        {
                                            PdfSharpCore.Pdf.PdfPage page = inPDF.Pages[idx];
                                            outPDF.AddPage(page);
                                        }

                                        inPDF.Dispose();
                                        inPDF = null;
                                        GC.Collect();
                                        GC.WaitForPendingFinalizers();
                                    }
                                    catch
                                    {
                                        DebugFail("Failed to import PDF" + cPDFFileName, "DoBatchReportInner", 531);
                                    }
                                }
                            }

                            // Save the last output
                            if (outPDF != null && outPDF.PageCount > 0)
                            {
                                // The last pole has no following marker, so its document is saved
                                // after the loop. A document with no pages is never saved.
                                outPDF.Save(cOutPDFDoc);
                                outPDF.Close();
                                outPDF.Dispose();
                                outPDF = null;
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }

                            // Delete the original files
                            foreach (string cPDFFileName in cPDFFileNameCollection)
                            {
                                // Only real file paths are deleted. Entries starting with "<" are
                                // markers or group reports, so bulk summary PDFs remain in the
                                // output folder as their own files.
                                if (!cPDFFileName.StartsWith(@"<"))
                                {
                                    FileDelete(cPDFFileName);
                                }
                            }
                        }
                        else
                        {
                            // Any mode other than 1 reaching this point is handled as mode 2.
                            DebugAssert(reportForm.cPrintToFilesMode == 2, "Illegal PDF merge mode", "DoBatchReportInner", 554);

                            // A single unified output
                            PdfSharpCore.Pdf.PdfDocument outPDF = new PdfSharpCore.Pdf.PdfDocument();
                            // Mode 2 appends every listed PDF into one document saved at
                            // cFinalSinglePDFOutputFile; group reports are included after their
                            // prefix is removed, and pole markers are skipped. Pages keep list
                            // order: each pole's reports in sequence, then the bulk summaries.
                            string cOutPDFDoc = cFinalSinglePDFOutputFile;
                            foreach (string cPDFFileName in cPDFFileNameCollection)
                            {
                                // First remove any <<GroupReport>>
                                string cSanitizedReport = cPDFFileName.Replace(@"<<GroupReport>>", "").Trim();
                                wd.progressBar1.Value = wd.progressBar1.Value + 1;
                                wd.progressBar1.Update();
                                if ((cSanitizedReport.Trim() != string.Empty) && (!cSanitizedReport.StartsWith(@"<Pole>")))
                                {
                                    // Append the file to our working file
                                    try
                                    {
                                        PdfSharpCore.Pdf.PdfDocument inPDF = PdfSharpCore.Pdf.IO.PdfReader.Open(cSanitizedReport, PdfSharpCore.Pdf.IO.PdfDocumentOpenMode.Import);
                                        int cNumPages = inPDF.PageCount;

                                        // An entire page is sometimes lost if you use
                                        // AddPage to append a single page. Try again
                                        // so we can skip it if necessary
                                        // Do all the pages
                                        for (int idx = 0; idx < cNumPages; idx++)
                                        {
                                            PdfSharpCore.Pdf.PdfPage page = inPDF.Pages[idx];
                                            try
                                            {
                                                // Each page is appended under its own try, so a
                                                // failing page is reported and the rest of that file
                                                // still goes in.
                                                outPDF.AddPage(page);
                                            }
                                            catch
                                            {
                                                DebugFail("Failed to append PDF page", "DoBatchReportInner", 592);
                                            }
                                        }

                                        inPDF.Dispose();
                                        inPDF = null;
                                        GC.Collect();
                                        GC.WaitForPendingFinalizers();
                                    }
                                    catch
                                    {
                                        DebugFail(@"Failed to import PDF: " + cSanitizedReport, @"DoBatchReportInner", 603);
                                    }
                                }
                            }

                            // Save the final output
                            if (outPDF != null && outPDF.PageCount > 0)
                            {
                                // If no page was appended, the merged file is not written.
                                outPDF.Save(cOutPDFDoc);
                                outPDF.Close();
                                outPDF.Dispose();
                                outPDF = null;
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }

                            // Then remove the originals
                            foreach (string cPDFFileName in cPDFFileNameCollection)
                            {
                                try
                                {
                                    // Every entry is deleted twice, once with the group prefix
                                    // stripped and once as stored; for plain paths both calls name
                                    // the same file. Any exception from either call is logged, and
                                    // the loop continues.
                                    FileDelete(cPDFFileName.Replace(@"<<GroupReport>>", "").Trim());
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);
                                }

                                try
                                {
                                    FileDelete(cPDFFileName);
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);
                                }
                            }
                        }
                    }
                }
            }

            // OK is returned once output has finished, including after import failures, which are
            // only reported through DebugFail.
            return DialogResult.OK;
        }

        /// <summary>
        /// Native printing of store streams
        /// </summary>
        /// <param name="pStreams"> A list of report page streams </param>
        /// <param name="pPrinterName"> A string containing printer name </param>
        public void PrintStreams(ref List<Stream> pStreams, string pPrinterName)
        {
            // The caller's list itself is stored in cStreamCollection, and the page handler
            // removes each stream after drawing it, so the passed list is empty when printing
            // ends. A null or empty list prints nothing.
            cStreamCollection = pStreams;

            if ((cStreamCollection == null) || (cStreamCollection.Count == 0))
            {
                return;
            }

            using (System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument())
            {
                // Pages are set to landscape. An unknown printer name is reported in a message
                // box, and nothing is printed.
                printDoc.PrinterSettings.PrinterName = pPrinterName;
                printDoc.DefaultPageSettings.Landscape = true;

                if (printDoc.PrinterSettings.IsValid == false)
                {
                    PPLMessageBox.Show(string.Format(@"Can't find printer ""{0}"".", pPrinterName), @"Print Error");
                    return;
                }
                // cPrintComplete is cleared before Print so the wait below ends only on this job's
                // EndPrint. StandardPrintController prints without the status dialog that the
                // default controller shows.
                cPrintComplete = false;
                printDoc.PrintPage += this.printDoc_PrintPage;
                printDoc.EndPrint += this.printDoc_EndPrint;
                printDoc.PrintController = new StandardPrintController();
                cPrintComplete = false;
                printDoc.Print();
                // The wait polls once a second until printDoc_EndPrint sets the flag, then pauses
                // one more second before the document is disposed.
                while (cPrintComplete == false)
                {
                    Thread.Sleep(1000);
                }

                cPrintComplete = false;
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Event of printing completion
        /// </summary>
        /// <param name="sender"> The object supplying the event </param>
        /// <param name="e"> Basic event parameters </param>
        private void printDoc_EndPrint(object sender, PrintEventArgs e)
        {
            // Sets the flag that the wait loop in PrintStreams polls.
            cPrintComplete = true;
        }

        /// <summary>
        /// Event for printing a single page in a list
        /// </summary>
        /// <param name="sender"> The object supplying the event </param>
        /// <param name="ev"> Print event parameters including graphics definitions </param>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // Each page draws the first remaining stream as a metafile across the page bounds and
            // then removes it. HasMorePages stays true while streams remain, so a list of 3
            // streams prints 3 pages.
            Metafile pageImage = new Metafile(cStreamCollection[0]);

            // The scale applies to the whole drawing, so the image covers 95% of each page
            // dimension from the top-left corner; an 1100 by 850 unit page gets about 1045 by 808.
            ev.Graphics.ScaleTransform(0.95f, 0.95f);

            ev.Graphics.DrawImage(pageImage, ev.PageBounds);
            cStreamCollection.RemoveAt(0);
            ev.HasMorePages = cStreamCollection.Count > 0;
        }

        /// <summary>
        /// Configure the pole batch report dialog
        /// </summary>
        private void ConfigureBatchReport()
        {
            // The batch form receives this control and is positioned as a tool form. The
            // ReportImageMissing flag of cPhotoMeasure is cleared before the form is shown
            // modally, and the idle timer is restarted after it closes.
            using (PPLBatchPoleReportForm reportForm = new PPLBatchPoleReportForm(this))
            {
                this.SetToolFormPosition(reportForm, true);
                reportForm.MinimizeBox = false;
                reportForm.MaximizeBox = false;
                this.cPhotoMeasure.ReportImageMissing = false;
                reportForm.ShowDialog();
                this.KickIdleTimer(true);
            }
        }

        /// <summary>
        /// Configure the pole batch info exporter dialog
        /// </summary>
        private void ConfigureExportItems()
        {
            // Same sequence as the batch report dialog, for the pole info export form.
            using (PPLPoleInfoExport exportForm = new PPLPoleInfoExport(this))
            {
                this.SetToolFormPosition(exportForm, true);
                exportForm.MinimizeBox = false;
                exportForm.MaximizeBox = false;
                this.cPhotoMeasure.ReportImageMissing = false;
                exportForm.ShowDialog();
                this.KickIdleTimer(true);
            }
        }

        /// <summary>
        /// Invoke a bulk report routine to queue a series of poles for
        /// reporting by user-defined criteria
        /// </summary>
        public void DoBatchReport(System.Windows.Forms.Form reportForm)
        {
            // Establish a safe operating mode
            bool cOriginalCorvusMsgBoxHandling = CorvusImage_MessageBox.cSuppressMessageBoxes;
            // Both message box suppression flags are saved and then set, so batch steps run
            // without modal boxes. They are restored before any message shown from here and again
            // at the end.
            bool cOriginalPPLMessageBoxHandling = PPLMessageBox.cSuppressMessageBoxes;
            CorvusImage_MessageBox.cSuppressMessageBoxes = true;
            PPLMessageBox.cSuppressMessageBoxes = true;

            try
            {
                // The path of the pole open before the batch is kept so it can be reloaded
                // afterwards.
                string cOriginalPath = LoadedPolePath;
                bool cSkipPoleOpenClose = false;
                DialogResult result = DialogResult.Cancel;
                try
                {
                    if (reportForm is PPLBatchPoleReportForm)
                    {
                        PPLBatchPoleReportForm batchForm = reportForm as PPLBatchPoleReportForm;
                        // Only the batch report form can request skipping open and close. For
                        // export and helper forms cSkipPoleOpenClose stays false, so the pole is
                        // always closed and reloaded after them.
                        cSkipPoleOpenClose = batchForm.SkipPoleOpenClose();
                        result = DoBatchReportInner(batchForm);
                    }
                    else if (reportForm is PPLPoleInfoExport || reportForm is BatchPoleHelper)
                    {
                        result = DoBatchExecuteOrExport(reportForm);
                    }
                    else
                    {
                        // Any other form type raises an exception that the catch below turns into
                        // an error message, with result left at Cancel.
                        throw new Exception(@"Unkonwn batch setup form.");
                    }
                }
                catch (Exception ex)
                {
                    // The flags are put back before the error box is shown. The pole restore below
                    // still runs after an error.
                    CorvusImage_MessageBox.cSuppressMessageBoxes = cOriginalCorvusMsgBoxHandling;
                    PPLMessageBox.cSuppressMessageBoxes = cOriginalPPLMessageBoxHandling;
                    PPLMessageBox.Show("Unexpected problem in batch operation\n\n" + ex.Message + "\n\nPlease contact support if this problem continues.", @"Batch Report Error");
                }

                if (cSkipPoleOpenClose == false)
                {
                    // The batch pole is closed, and the earlier pole is reloaded if one was open.
                    // An empty original path means nothing was loaded before, so nothing is
                    // reopened.
                    DoClosePole();

                    // only reload if a pole was previously loaded
                    if (cOriginalPath != string.Empty)
                    {
                        LoadPoleFromFile(cOriginalPath, true, true);
                        LoadedPolePath = cOriginalPath;
                    }

                    DoEvents(this);
                }

                // The completion message appears only for OK; a cancel ends without a message.
                if (result == DialogResult.OK)
                {
                    CorvusImage_MessageBox.cSuppressMessageBoxes = cOriginalCorvusMsgBoxHandling;
                    PPLMessageBox.cSuppressMessageBoxes = cOriginalPPLMessageBoxHandling;
                    PPLMessageBox.Show(@"Batch operation completed.", @"Done");
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner catch, such as during the close or reload, are only
                // reported through DebugFail.
                DebugFail("Error doing batch operation" + ex.Message, "DoBatchReport", 133);
            }

            // Restore message box handling
            CorvusImage_MessageBox.cSuppressMessageBoxes = cOriginalCorvusMsgBoxHandling;
            // This final restore runs on every path, including after errors from the batch or the
            // reload.
            PPLMessageBox.cSuppressMessageBoxes = cOriginalPPLMessageBoxHandling;
        }
    }
}
