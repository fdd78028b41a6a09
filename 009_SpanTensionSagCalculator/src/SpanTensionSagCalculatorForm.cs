/*
 * Hosts a catenary explorer control as a standalone span calculator and adds file, view and report
 * commands around it. The unit and flat-style choices, and the last folder used by each dialog,
 * are kept in the registry under the key named by cRegBase. The unit choice is also pushed into
 * the shared LanlaNex units setting, which both the labels and the CSV export read. Analyses are
 * loaded and saved through the explorer's standalone methods, with cCurrentlyLoadedPath and the
 * toolbar label tracking the current file. Reports draw the explorer to a temporary PNG and place
 * it in a MigraDoc document, and the CSV export rebuilds the on-screen layout row by row from the
 * explorer's group boxes.
 */
namespace SpanTensionSagCalculator
{
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using PPL_CorvusImageViewer;
    using MigraDocCore.DocumentObjectModel;
    using LanlaNex;
    using System.Collections.Generic;
    using System.Text;
    using MigraDocCore.DocumentObjectModel.Shapes;
    using PPLRegistryHelper = LanlaNex.PPLMain.PPLRegistryHelper;
    using AboutBox = SolroNix.AboutBox;

    public partial class SpanTensionSagCalculatorForm : Form 
    {
        /// <summary>
        /// Registry base shared by every PPLRegistryHelper here; the value names used under it are
        /// Metric, FlatStyle, OpenPath, SavePath and SaveCsvPath.
        /// </summary>
        const string cRegBase = "SpanTensionSagCalculator";
        /// <summary>
        /// Full path of the analysis last opened or saved; empty means there is no file yet, and
        /// Save then falls back to Save As.
        /// </summary>
        string cCurrentlyLoadedPath = string.Empty;

        public SpanTensionSagCalculatorForm() 
        {
            this.InitializeComponent();

            //remove standard setup button
            this.pplCatenaryExplorer1.cPPLMain = null;
            // Only the explorer's direct children are searched, and the loop stops at the first
            // Button whose text is Reference, so any second one would stay visible.
            foreach (Control lControl in this.pplCatenaryExplorer1.Controls)
            {
                if (lControl is Button)
                {
                    if (lControl.Text == "Reference")
                    {
                        lControl.Visible = false;
                        break;
                    }
                }
            }

            // Registry reads and explorer setup run only when the form is not in design mode.
            if (!this.DesignMode)
            {
                using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "Metric"))
                {
                    // Both menu checks come from the one stored Metric flag, which defaults to
                    // false, so exactly one item is checked and English is the first-run choice.
                    this.englishUnitsToolStripMenuItem.Checked = !lRegistry.GetValueBool(false);
                    this.metricUnitsToolStripMenuItem.Checked = lRegistry.GetValueBool(false);
                }

                // Initialize runs before SetUnits here, so the labels are adjusted after the
                // explorer is set up, and buttonApply is hidden after Initialize as well.
                this.pplCatenaryExplorer1.Initialize(null, null, true);
                this.pplCatenaryExplorer1.buttonApply.Visible = false;
                // Besides adjusting labels, SetUnits writes the Metric flag back and sets the
                // shared units convention.
                this.SetUnits();

                using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "FlatStyle"))
                {
                    this.flatVisualStyleToolStripMenuItem.Checked = lRegistry.GetValueBool(false);
                }

                // The explorer's style follows the stored menu check, which defaults to not flat.
                this.pplCatenaryExplorer1.FlatStyle = this.flatVisualStyleToolStripMenuItem.Checked;
            }
        }

        private void SpanTensionSagCalculatorForm_Load(object sender, EventArgs e) 
        {        

        }

        /// <summary>
        /// These two items act as a radio pair: each handler checks itself and unchecks the other.
        /// SetUnits then stores and applies the choice before the explorer is initialized again.
        /// </summary>
        private void englishUnitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.englishUnitsToolStripMenuItem.Checked = true;
            this.metricUnitsToolStripMenuItem.Checked = false;
            this.SetUnits();
            this.pplCatenaryExplorer1.Initialize(null, null, true);
        }

        private void metricUnitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.englishUnitsToolStripMenuItem.Checked = false;
            this.metricUnitsToolStripMenuItem.Checked = true;            
            this.SetUnits();
            this.pplCatenaryExplorer1.Initialize(null, null, true);
        }

        /// <summary>
        /// Stores the metric check, sets the static UnitsConvention on
        /// LanlaNex.PPLGridModel.Attribute, and asks the explorer to adjust its labels. Because the
        /// convention is static, it also decides which units SpanToCSV writes.
        /// </summary>
        private void SetUnits()
        {
            //Set unit convention
            using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "Metric"))
            {
                lRegistry.SetValue(metricUnitsToolStripMenuItem.Checked);
            }

            if (this.metricUnitsToolStripMenuItem.Checked)
            {
                LanlaNex.PPLGridModel.Attribute.UnitsConvention = LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            }
            else
            {
                LanlaNex.PPLGridModel.Attribute.UnitsConvention = LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
            }

            this.pplCatenaryExplorer1.AdjustAllLabels();
        }

        /// <summary>
        /// Clears the tracked file so the next Save asks for a location, then resets the explorer.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.cCurrentlyLoadedPath = string.Empty;
            this.toolStripLabelPath.Text = "Analysis not saved";
            this.pplCatenaryExplorer1.Reset();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                using (OpenFileDialog nOpenFileDialog = new OpenFileDialog())
                {
                    using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "OpenPath"))
                    {
                        // The form title doubles as the filter description, so the file type is
                        // listed under the window's title with the .ocsp extension.
                        nOpenFileDialog.Filter = this.Text + "|*.ocsp";
                        nOpenFileDialog.CheckFileExists = true;
                        nOpenFileDialog.Title = "Open " + this.Text;
                        // Starts in the remembered OpenPath folder, or in the user's Personal
                        // folder the first time.
                        nOpenFileDialog.InitialDirectory = lRegistry.GetValueString(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                        if (nOpenFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The folder is stored before the load, so it is remembered even if
                            // LoadStandaloneValues throws; the label and tracked path change only
                            // after the load returns.
                            lRegistry.SetValue(System.IO.Path.GetDirectoryName(nOpenFileDialog.FileName));

                            this.pplCatenaryExplorer1.LoadStandaloneValues(nOpenFileDialog.FileName);

                            this.toolStripLabelPath.Text = System.IO.Path.GetFileName(nOpenFileDialog.FileName);
                            this.cCurrentlyLoadedPath = nOpenFileDialog.FileName;
                        }
                    }
                }
            }
            catch (Exception pEx)
            {
                // Any failure in the dialog or the load is shown as message text only, and the
                // previous tracked path stays in place.
                MessageBox.Show(pEx.Message);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Example: after New the path is empty, so Save opens Save As. A path whose file has
            // been deleted or moved since it was opened also goes to Save As.
            if (this.cCurrentlyLoadedPath == string.Empty)
            {
                this.saveasToolStripMenuItem_Click(sender, e);
                return;
            }

            if (!File.Exists(this.cCurrentlyLoadedPath))
            {
                this.saveasToolStripMenuItem_Click(sender, e);
                return;
            }

            // The existing file at the tracked path is written in place.
            this.pplCatenaryExplorer1.SaveStandaloneValues(cCurrentlyLoadedPath);
            MessageBox.Show(this.Text + " analysis saved to " + cCurrentlyLoadedPath, "Saved");
        }

        private void saveasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog nSaveFileDialog = new SaveFileDialog())
                {
                    // SavePath is a separate value from OpenPath, so opening and saving each
                    // remember their own folder.
                    using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "SavePath"))
                    {
                        nSaveFileDialog.Filter = this.Text + "|*.ocsp";
                        nSaveFileDialog.Title = "Save " + this.Text;
                        nSaveFileDialog.InitialDirectory = lRegistry.GetValueString(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                        if (nSaveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            lRegistry.SetValue(System.IO.Path.GetDirectoryName(nSaveFileDialog.FileName));

                            // The label and tracked path are updated only after the save and its
                            // confirmation, so a failed save leaves them on the earlier file.
                            this.pplCatenaryExplorer1.SaveStandaloneValues(nSaveFileDialog.FileName);
                            MessageBox.Show(this.Text + " analysis saved to " + nSaveFileDialog.FileName, "Saved");

                            this.toolStripLabelPath.Text = System.IO.Path.GetFileName(nSaveFileDialog.FileName);
                            this.cCurrentlyLoadedPath = nSaveFileDialog.FileName;
                        }
                    }
                }
            }
            catch (Exception pEx)
            {
                MessageBox.Show(pEx.Message);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) 
        {
            using (AboutBox nAboutBox = new AboutBox())
            {
                nAboutBox.ShowDialog();
            }
        }

        private void basicReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The document starts empty; if drawing or placing the image fails, the report window
            // still opens with whatever the document holds.
            Document nDocument = new Document();

            //Create temp path and delete temp file if exists
            string lTempPath = Path.GetTempPath();
            // Adds a backslash only when the temp path does not already end with one.
            if (!lTempPath.EndsWith(@"\"))
            {
                lTempPath += @"\";
            }

            // The N format gives 32 hex digits without hyphens, so each report gets its own file
            // name.
            lTempPath = lTempPath + "PPLTempImage" + Guid.NewGuid().ToString("N") + ".png";

            try
            {
                // Errors from the delete are ignored, since the name is new and no file is
                // expected there.
                PPLMain.FileDelete(lTempPath);
            }
            catch
            {
            }

            //Save and try to add the image
            try
            {
                // The image is written to disk first because ImageToDocument reads its size from
                // the file and MigraDoc adds the image by path.
                this.SaveToImage(lTempPath);
                this.ImageToDocument(lTempPath, nDocument);
            }
            catch
            {
            }

            // The report window is modal and is disposed when it closes.
            using (MigraDocReportForm nMigraDocReportForm = new MigraDocReportForm(nDocument, "Basic Span Report", null, null))
            {
                nMigraDocReportForm.ShowDialog();
            }
        }

        /// <summary>
        /// Draws the explorer into a PNG of the control's current size, with flat style off and
        /// white backgrounds on the explorer and its direct GroupBox children.
        /// </summary>
        public void SaveToImage(string pFileName)
        {
            // The flat style is saved here and put back after the bitmap is written.
            bool lFlatStyle = this.pplCatenaryExplorer1.FlatStyle;
            this.pplCatenaryExplorer1.FlatStyle = false;

            Dictionary<Control, System.Drawing.Color> lOriginalColors = new Dictionary<Control, System.Drawing.Color>();
            lOriginalColors.Add(this.pplCatenaryExplorer1, this.pplCatenaryExplorer1.BackColor);
            this.pplCatenaryExplorer1.BackColor = System.Drawing.Color.White;
            
            foreach (Control lControl in this.pplCatenaryExplorer1.Controls)
            {
                if (lControl is GroupBox)
                {
                    lOriginalColors.Add(lControl, lControl.BackColor);
                    lControl.BackColor = System.Drawing.Color.White;
                }          
            }

            this.pplCatenaryExplorer1.buttonApply.Visible = false;

            Control lImageControl = this.pplCatenaryExplorer1;        

            Bitmap lBitmap = new Bitmap(lImageControl.Width, lImageControl.Height);
            // DrawToBitmap paints the control and its children into the bitmap at full size,
            // starting at the top-left corner.
            lImageControl.DrawToBitmap(lBitmap, new Rectangle(Point.Empty, lBitmap.Size));
            lBitmap.Save(pFileName, ImageFormat.Png);

            this.pplCatenaryExplorer1.FlatStyle = lFlatStyle;
        }

        /// <summary>
        /// Adds one section holding one centered image, choosing the page orientation from the
        /// image's shape and fitting the image by setting either its width or its height. Any
        /// failure is swallowed, which may leave the document without a section.
        /// </summary>
        private void ImageToDocument(string pImagePath, Document cDocument) 
        {
            try
            {
                //Get the size of the picture

                int lWidth = 0;
                int lHeight = 0;

                using (System.Drawing.Image nImage = CorvusBitmap.FromFile(pImagePath))
                {
                    lWidth = nImage.Width;
                    lHeight = nImage.Height;
                    nImage.Dispose();
                }

                Section lSection = cDocument.AddSection();

                Paragraph nParagraph = lSection.AddParagraph();

                // Each ratio is inches of usable page per pixel; the smaller ratio marks the side
                // that limits the fit.
                double lWidthRatio = 9.75 / lWidth;
                double lHeightRatio = 6.76 / lHeight;

                // Example for landscape: an 898 by 643 image gives 9.75/898 ≈ 0.01086 and 6.76/643
                // ≈ 0.01051, so the width ratio is not the smaller one and the height is set to
                // 6.76 inches. A square image takes the portrait branch.
                if (lWidth > lHeight)
                {
                    //rotate
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;

                    MigraDocCore.DocumentObjectModel.Shapes.Image nImage = nParagraph.AddImage(pImagePath);
                    nParagraph.Format.Alignment = ParagraphAlignment.Center;
                    if (lWidthRatio < lHeightRatio)
                    {
                        nImage.Width = new Unit(10, UnitType.Inch);                        
                    }
                    else
                    {
                        nImage.Height = new Unit(6.76, UnitType.Inch);                        
                    }                                                          
                }
                else
                {
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;

                    MigraDocCore.DocumentObjectModel.Shapes.Image nImage = nParagraph.AddImage(pImagePath);
                    nParagraph.Format.Alignment = ParagraphAlignment.Center;
                    // Portrait swaps the page limits: a 600 by 800 image gives 6.76/600 ≈ 0.01127
                    // against 9.75/800 ≈ 0.01219, so the width is set to 7.5 inches.
                    if (6.76 / lWidth < 9.75 / lHeight)
                    {
                        nImage.Width = new Unit(7.5, UnitType.Inch);                        
                    }
                    else
                    {
                        nImage.Height = new Unit(10, UnitType.Inch);                        
                    }
                }
            }
            catch 
            { 
            }
        }

        private void flatVisualStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the check, stores it under FlatStyle and applies it to the explorer, so the
            // choice survives restarts.
            this.flatVisualStyleToolStripMenuItem.Checked = !this.flatVisualStyleToolStripMenuItem.Checked;

            using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "FlatStyle"))
            {
                lRegistry.SetValue(this.flatVisualStyleToolStripMenuItem.Checked);
            }

            this.pplCatenaryExplorer1.FlatStyle = this.flatVisualStyleToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Basic Data writes only the group boxes; Include Catenary adds the three span blocks
        /// after them.
        /// </summary>
        private void basicDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExportToCSV(false);
        }

        private void includeCatenaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExportToCSV(true);
        }

        /// <summary>
        /// Builds the whole CSV text in memory before asking for a file, so cancelling the dialog
        /// discards it. Group boxes appear in the explorer's Controls order, each written as its
        /// caption line, its rows and a blank line.
        /// </summary>
        private void ExportToCSV(bool pIncludeSpans)
        {
            StringBuilder lStringBuilder = new StringBuilder();
            bool lFirstGroup = false;

            foreach (Control lGroupBox in this.pplCatenaryExplorer1.Controls)
            {
                if (lGroupBox is GroupBox)
                {
                    if (lFirstGroup)
                    {
                        lStringBuilder.AppendLine();
                    }

                    lFirstGroup = false;

                    lStringBuilder.AppendLine(lGroupBox.Text);

                    //Get the vertical middle of each control
                    List<double> lMiddleLines = new List<double>();
                    foreach (Control lChildControl in lGroupBox.Controls)
                    {
                        if (lChildControl is TextBox)
                        {
                            lMiddleLines.Add(lChildControl.Location.Y + (lChildControl.Height / 2));
                        }                        
                    }

                    //Get the text controls and put them in their middle pair - sort by middle then location
                    //middle line : location / text
                    SortedDictionary<int, SortedDictionary<int, string>> lControls = new SortedDictionary<int, SortedDictionary<int, string>>();
                    // Every visible child is placed except one showing "...", and this includes
                    // labels as well as the text boxes themselves.
                    foreach (Control lChildControl in lGroupBox.Controls)
                    {
                        if (!lChildControl.Visible)
                        {
                            continue;
                        }

                        if (lChildControl.Text == "...")
                        {
                            continue;
                        }

                        // Each control snaps to the nearest TextBox middle, and ties go to the
                        // line found first. Example: a label at Y 23 with height 13 has its middle
                        // at 29.5 and joins the row at 30. With no TextBoxes, every control lands
                        // on row -1.
                        double lMiddle = lChildControl.Location.Y + lChildControl.Height / 2d;
                        double lClosestLine = -1;
                        double lClosestValue = 99999;
                        foreach (double lLine in lMiddleLines)
                        {
                            double lAdjusted = Math.Abs(lMiddle - lLine);
                            if (lAdjusted < lClosestValue)
                            {
                                lClosestValue = lAdjusted;
                                lClosestLine = lLine;
                            }
                        }

                        // Rows are keyed by the rounded line and cells by X position, so rows sort
                        // top to bottom and cells left to right. Two placed controls in one row at
                        // the same X make Add throw ArgumentException.
                        int lLineInt = (int)Math.Round(lClosestLine);
                        int lLocation = lChildControl.Location.X;
                        if (lControls.ContainsKey(lLineInt))
                        {
                            lControls[lLineInt].Add(lLocation, lChildControl.Text);
                        }
                        else
                        {
                            SortedDictionary<int, string> lValue = new SortedDictionary<int, string>();
                            lValue.Add(lLocation, lChildControl.Text);
                            lControls.Add(lLineInt, lValue);
                        }                        
                    }

                    foreach (SortedDictionary<int, string> lRow in lControls.Values)
                    {
                        // Cells in a row are joined by commas with no trailing comma. Example: a
                        // label reading Span at X 10 and a text box holding 200 at X 120 become
                        // "Span",200.
                        bool lAddComma = false;
                        foreach (string lData in lRow.Values)
                        {
                            if (lAddComma)
                            {
                                lStringBuilder.Append(",");
                            }

                            double lValue = 0;
                            // TryParse uses the current culture. Numeric text without a comma is
                            // written bare so spreadsheets read it as a number, and any other text
                            // is wrapped in double quotes.
                            if (double.TryParse(lData, out lValue) && !lData.Contains(","))
                            {
                                lStringBuilder.Append(lData);
                            }
                            else
                            {
                                lStringBuilder.Append("\"");
                                lStringBuilder.Append(lData);
                                lStringBuilder.Append("\"");
                            }                            

                            lAddComma = true;
                        }

                        lStringBuilder.AppendLine();
                    }

                    lStringBuilder.AppendLine();
                }
            }

            // The three catenaries follow the group data in the order nominal, minimum, maximum,
            // and SpanToCSV skips any that are null.
            if (pIncludeSpans)
            {
                this.SpanToCSV(lStringBuilder, "Nominal", this.pplCatenaryExplorer1.cSpanNominal);
                this.SpanToCSV(lStringBuilder, "Minimum", this.pplCatenaryExplorer1.cSpanMinTemp);
                this.SpanToCSV(lStringBuilder, "Maximum", this.pplCatenaryExplorer1.cSpanMaxTemp);
            }

            try
            {
                using (SaveFileDialog nSaveFileDialog = new SaveFileDialog())
                {
                    // SaveCsvPath keeps the CSV folder apart from the folders used to open and
                    // save analyses.
                    using (PPLRegistryHelper lRegistry = new PPLRegistryHelper(SpanTensionSagCalculatorForm.cRegBase, "SaveCsvPath"))
                    {
                        nSaveFileDialog.Filter = "CSV|*.csv";
                        nSaveFileDialog.Title = "Export to CSV";
                        nSaveFileDialog.InitialDirectory = lRegistry.GetValueString(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                        if (nSaveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            lRegistry.SetValue(System.IO.Path.GetDirectoryName(nSaveFileDialog.FileName));

                            // File.WriteAllText writes UTF-8 without a byte order mark and
                            // replaces any existing file.
                            File.WriteAllText(nSaveFileDialog.FileName, lStringBuilder.ToString());
                            MessageBox.Show(this.Text + " analysis exported to " + nSaveFileDialog.FileName, "Exported");
                        }
                    }
                }
            }
            catch (Exception pEx)
            {
                MessageBox.Show(pEx.Message);
            }
        }

        /// <summary>
        /// One catenary as a block: its name, then the elevation at 41 points along the span, in
        /// the units shown (feet or meters). A state the explorer could not work out is skipped.
        /// </summary>
        private void SpanToCSV(StringBuilder pStringBuilder, string pName, LanteRio.PPLCatenary pSpan)
        {
            if (pSpan == null) return;
            bool lMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            // In metric mode each value is multiplied by FeetToMeters(1); in English mode the
            // factor is 1, so the catenary's own values are taken as feet.
            double lFactor = lMetric ? PPLGridModel.Attribute.FeetToMeters(1) : 1;
            // The Compute calls run on the object Clone returns rather than on pSpan, and they all
            // finish before YatX is sampled.
            LanteRio.PPLCatenary lCat = pSpan.Clone();
            lCat.ComputeXl();
            lCat.ComputeXr();
            lCat.ComputeDl();
            lCat.ComputeDr();
            pStringBuilder.AppendLine("\"" + pName + " Catenary\"");
            pStringBuilder.AppendLine(lMetric ? "\"Distance (m)\",\"Elevation (m)\"" : "\"Distance (ft)\",\"Elevation (ft)\"");
            // Steps of S/40 for i from 0 to 40 give 41 points, both ends included. Example: S =
            // 200 gives x = 0, 5, 10 and so on up to 200.
            for (int i = 0; i <= 40; i++)
            {
                double x = lCat.S * i / 40.0;
                // Distance and elevation are rounded to three decimals after conversion, and the
                // numbers are turned into text using the current culture.
                pStringBuilder.AppendLine(Math.Round(x * lFactor, 3) + "," + Math.Round(lCat.YatX(x) * lFactor, 3));
            }
            pStringBuilder.AppendLine();
        }
    }
}
