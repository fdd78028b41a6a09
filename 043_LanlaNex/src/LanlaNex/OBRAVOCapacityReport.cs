/*
 * Shows one pole's capacity results in a dockable panel, using three stacked views: a summary, a
 * gauge and a factor-of-safety summary. SetCapacityDisplayStyle keeps just one of them visible.
 * ShowPoleCapacityUtilization fills the summary first, then copies its status text, colours and
 * percentages into the other two views. The Signal methods and Ready switch all three views
 * between a disabled message state and an enabled state. Progress updates go to whichever view is
 * visible and to the heat map. BuildCapacityReport saves the gauge and summary as PNG files and
 * adds them to a MigraDoc document.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using MigraDocCore.DocumentObjectModel;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    public class OBRAVOCapacityReport : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Owning main object; it supplies the current pole, the report header, the heat map, the
        /// error display and the visual style.
        /// </summary>
        private OBRAVOMain cOBRAVOMain;
        private System.ComponentModel.IContainer components;
        public PoleCapacitySummary poleCapacitySummary1;
        private PoleCapacityGauge poleCapacityGauge1;
        public PoleFactorOfSafetySummary poleFactorOfSafetySummary1;

        /// <summary>
        /// Identity of this panel. It is returned as the persist string, so it must stay the same
        /// between sessions for a saved dock layout to find this panel again.
        /// </summary>
        public Guid cGuid;

        /// <summary>
        /// The docking library writes this string into saved layouts and passes it back on restore
        /// to match the panel.
        /// </summary>
        protected override string GetPersistString()
        {
            return this.cGuid.ToString();
        }
        public OBRAVOCapacityReport(OBRAVOMain pOBRAVOMain)
        {
            // Must be set before InitializeComponent, which passes cOBRAVOMain to the
            // PoleCapacitySummary constructor.
            this.cOBRAVOMain = pOBRAVOMain;
            InitializeComponent();

            // WinForms does not pass mouse clicks from child controls up to their parent. The
            // gauge's inner gauge control and stress diagram are therefore hooked one by one, so a
            // right click anywhere on the gauge opens the menu.
            this.poleCapacityGauge1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.poleCapacitySummaryOrGauge_MouseClick);
            this.poleCapacityGauge1.gaugeControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.poleCapacitySummaryOrGauge_MouseClick);
            this.poleCapacityGauge1.poleStressDiagram1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.poleCapacitySummaryOrGauge_MouseClick);
            this.poleCapacitySummary1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.poleCapacitySummaryOrGauge_MouseClick);

            this.poleFactorOfSafetySummary1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.poleCapacitySummaryOrGauge_MouseClick);

            // All three views are set to fill the panel and overlap. Calling the style method with
            // (false, false) makes the summary the view shown at start.
            if (!DesignMode)
            {
                this.poleCapacityGauge1.Dock = DockStyle.Fill;
                this.poleCapacitySummary1.Dock = DockStyle.Fill;
                this.poleFactorOfSafetySummary1.Dock = DockStyle.Fill;
                this.SetCapacityDisplayStyle(false, false);
            }
        }

        /// <summary>
        /// Gets a pole first so the header and images reflect the current state. Then it adds two
        /// breaks, blue borders and the gauge and summary images to the header section's last
        /// paragraph, and returns the same document it was given.
        /// </summary>
        public Document BuildCapacityReport(Document document)
        {
            //	Get a pole
            this.cOBRAVOMain.GetPole();

            Section section = this.cOBRAVOMain.BuildStandardReportHeader(document, "Capacity Summary Info", true);
            section.PageSetup.Orientation = global::MigraDocCore.DocumentObjectModel.Orientation.Portrait;
            Paragraph lastParagraph = section.LastParagraph;
            lastParagraph.AddLineBreak();
            lastParagraph.AddLineBreak();

            MigraDocCore.DocumentObjectModel.Borders aBorders = lastParagraph.Format.Borders;

            // aBorders is the same Borders object as lastParagraph.Format.Borders. The chained
            // assignments give the left, right and bottom edges the same colour and the same 0.025
            // inch width; the top edge is left as it was.
            lastParagraph.Format.Borders.Left.Color = lastParagraph.Format.Borders.Right.Color = aBorders.Bottom.Color = Colors.Blue;
            lastParagraph.Format.Borders.Left.Width = lastParagraph.Format.Borders.Right.Width = aBorders.Bottom.Width = new MigraDocCore.DocumentObjectModel.Unit(0.025, UnitType.Inch);

            // The file names in the temp folder are fixed, so each call writes over the images
            // from the call before.
            string gaugePngFile = Path.GetTempPath() + "CapGauge.png";
            this.SaveMeterImage(gaugePngFile);

            lastParagraph.AddImage(gaugePngFile);
            lastParagraph.AddLineBreak();

            string poleSummaryPngFile = Path.GetTempPath() + "CapSummary.png";
            this.SaveSummaryImage(poleSummaryPngFile);

            lastParagraph.AddImage(poleSummaryPngFile);
            lastParagraph.AddLineBreak();


            return document;
        }
      
        /// <summary>
        /// Returns true, after showing a message, when the demo flag forbids the action; the
        /// clipboard handlers then return before copying anything.
        /// </summary>
        bool DemoNotAllowed()
         {
             if (OBRAVOMain.cDemoPreventReportPrint)
             {
                 OBRAVOMessageBox.Show("Operation not allowed in demo version.", "Demo");
                 return true;
             }
             return false;
         }

        /// <summary>
        /// Shared right-click handler for every view. It does nothing until load results exist. Any
        /// exception thrown while the menu is shown or while copying is swallowed with no message.
        /// </summary>
        private void poleCapacitySummaryOrGauge_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (this.cOBRAVOMain.CurrentPoleLoadInfo == null)
                    return;

                //Check if right mouse click
                if (e.Button == MouseButtons.Right)
                {
                    OBRAVOPopupMenu aMenu = new OBRAVOPopupMenu();

                    aMenu.AppendString(200, "&Copy Image");
                    aMenu.AppendString(300, "Copy &Data");

                    aMenu.AppendSeparator();
                    aMenu.AppendString(0, "&Cancel");

                    Point aCursorPoint = Cursor.Position;

                    // Returns the id of the chosen item: 200 copies the image and 300 copies the
                    // data. Cancel (0) and any other value fall through the switch and do nothing.
                    int rc = aMenu.TrackPopupMenu(aCursorPoint, this);
                    // The menu is destroyed as soon as the choice has been read, before any copy
                    // work starts.
                    aMenu.DestroyMenu();

                    switch (rc)
                    {
                        case 200: if (DemoNotAllowed()) 
                            return;
                            // Copies from the visible view, checking the factor-of-safety view
                            // first, then the gauge, then the summary.
                            if (this.poleFactorOfSafetySummary1.Visible)
                                this.poleFactorOfSafetySummary1.SaveToClipboard();
                            else if (this.poleCapacityGauge1.Visible)
                                 this.poleCapacityGauge1.SaveToClipboard();
                            else                             
                                this.poleCapacitySummary1.SaveToClipboard();
                            break;

                        case 300: if (DemoNotAllowed()) 
                            return;
                            // The gauge has no data copy, so when the gauge is showing, the data
                            // comes from the hidden summary.
                            if (this.poleFactorOfSafetySummary1.Visible)
                                this.poleFactorOfSafetySummary1.SaveDataToClipboard();
                            else
                                this.poleCapacitySummary1.SaveDataToClipboard();
                            break;
                    }
                }
            }
            catch
            {

            }
        }

        public void SaveMeterImage(string pFname)
        {
            this.poleCapacityGauge1.SaveImage(pFname);
        }

        /// <summary>
        /// Same as the overload above, but renders the gauge at the given size.
        /// </summary>
        public void SaveMeterImage(string pFname, Size pSize)
        {
            this.poleCapacityGauge1.SaveImage(pFname, pSize);
        }

        public void SaveSummaryImage(string pFname)
        {
            this.poleCapacitySummary1.SaveImage(pFname);
        }

        /// <summary>
        /// Builds summary figures for any PoleLoadInfo passed in, not only the one being displayed.
        /// </summary>
        public PoleCapacitySummary.CapacitySummaryData CapacitySummaryData(PoleLoadInfo pPoleLoadInfo)
        {
             return this.poleCapacitySummary1.GetCapacitySummaryData(pPoleLoadInfo);
        }

        /// <summary>
        /// pShowFOS wins over pShowGauge. (true, any) shows only the factor-of-safety view, (false,
        /// true) shows the gauge, and (false, false) shows the summary. Enabled always follows
        /// Visible.
        /// </summary>
        public void SetCapacityDisplayStyle(bool pShowGauge, bool pShowFOS)
        {
            if (pShowFOS)
            {
                this.poleFactorOfSafetySummary1.Visible = true;
                this.poleFactorOfSafetySummary1.Enabled = true;

                this.poleCapacityGauge1.Visible = false;
                this.poleCapacityGauge1.Enabled = false;

                this.poleCapacitySummary1.Visible = false;
                this.poleCapacitySummary1.Enabled = false;
            }
            else
            {                
                this.poleFactorOfSafetySummary1.Visible = false;
                this.poleFactorOfSafetySummary1.Enabled = false;

                this.poleCapacityGauge1.Visible = pShowGauge;
                this.poleCapacityGauge1.Enabled = pShowGauge;

                this.poleCapacitySummary1.Visible = !pShowGauge;
                this.poleCapacitySummary1.Enabled = !pShowGauge;
            }
        }
        
        /// <summary>
        /// Clears the summary labels and puts every view into the "No LoadCase(s)" state. The
        /// summary status is read before DisableAll, so the return value is true only if it was
        /// showing other text before this call.
        /// </summary>
        public bool SignalNoEnvironment()
        {
            this.poleCapacitySummary1.SetLabels(null);
            bool thereWasAStatus = this.poleCapacitySummary1.GuyWireStatus.Text != "No LoadCase(s)";
            this.poleCapacityGauge1.DisableAll("No LoadCase(s)");
            this.poleCapacitySummary1.DisableAll("No LoadCase(s)");

            this.poleFactorOfSafetySummary1.DisableAll("No LoadCase(s)");

            return thereWasAStatus;
        }

        /// <summary>
        /// Same pattern as SignalNoEnvironment, with the duplicate-load-case message and no return
        /// value.
        /// </summary>
        public void SignalDuplicateEnvironment()
        {
            this.poleCapacitySummary1.SetLabels(null);
            this.poleCapacityGauge1.DisableAll("Duplicate LoadCases");
            this.poleCapacitySummary1.DisableAll("Duplicate LoadCases");

            this.poleFactorOfSafetySummary1.DisableAll("Duplicate LoadCases");
        }
        
        /// <summary>
        /// Like SignalNoEnvironment, but it also clears the heat map. It returns whether the
        /// summary status was something other than "No Pole" before the call.
        /// </summary>
        public bool SignalNoPole()
        {
            this.poleCapacitySummary1.SetLabels(null);
            bool thereWasAStatus = this.poleCapacitySummary1.GuyWireStatus.Text != "No Pole";
            this.poleCapacityGauge1.DisableAll("No Pole");
            this.poleCapacitySummary1.DisableAll("No Pole");

            this.poleFactorOfSafetySummary1.DisableAll("No Pole");

            cOBRAVOMain.cHeatMap.ShowHeatMap(null);

            return thereWasAStatus;
        }

        /// <summary>
        /// Clears the labels and shows the incomplete-structure message on all three views.
        /// </summary>
        public void SignalStructureIncomplete()
        {
            this.poleCapacitySummary1.SetLabels(null);
            this.poleCapacityGauge1.DisableAll("Structure Incomplete");
            this.poleCapacitySummary1.DisableAll("Structure Incomplete");

            this.poleFactorOfSafetySummary1.DisableAll("Structure Incomplete");
        }

        /// <summary>
        /// Clears the labels and shows the catalog-maintenance message on all three views.
        /// </summary>
        public void SignalCatMaint()
        {
            this.poleCapacitySummary1.SetLabels(null);
            this.poleCapacityGauge1.DisableAll("Catalog Maintenance");
            this.poleCapacitySummary1.DisableAll("Catalog Maintenance");

            this.poleFactorOfSafetySummary1.DisableAll("Catalog Maintenance");
        }

        /// <summary>
        /// Unlike the other signals, this one and SignalRecalculationNeeded do not clear the
        /// summary labels; they only disable the views with a message.
        /// </summary>
        public void SignalCalculating()
        {
            this.poleCapacityGauge1.DisableAll("Calculating...");
            this.poleCapacitySummary1.DisableAll("Calculating...");

            this.poleFactorOfSafetySummary1.DisableAll("Calculating...");
        }
        public void SignalRecalculationNeeded()
        {
            this.poleCapacityGauge1.DisableAll("Recalculation Needed");
            this.poleCapacitySummary1.DisableAll("Recalculation Needed");

            this.poleFactorOfSafetySummary1.DisableAll("Recalculation Needed");
        }

        /// <summary>
        /// Re-enables the contents of all three views. It does not change which view is visible.
        /// </summary>
        public void Ready()
        {
            this.poleCapacityGauge1.EnableAll();
            this.poleCapacitySummary1.EnableAll();

            this.poleFactorOfSafetySummary1.EnableAll();
        }

        /// <summary>
        /// Entry point for new results. A null argument means no result was calculated; any other
        /// value fills the summary first, because the gauge and factor-of-safety views copy from
        /// it.
        /// </summary>
        public void ShowPoleCapacityUtilization(PoleLoadInfo pPoleLoadInfo)
        {
            if (pPoleLoadInfo == null)
            {
                this.poleCapacityGauge1.DisableAll("** Result Not Calculated **");
                this.poleCapacitySummary1.DisableAll("** Result Not Calculated **");

                this.poleFactorOfSafetySummary1.DisableAll("** Result Not Calculated **");

                OBRAVOPole aMainPole = cOBRAVOMain.GetMainStructure();

                // A wood pole gets only the disabled message. Other structures also get a list of
                // likely causes, with two extra causes for multi-pole structures.
                if (aMainPole is OBRAVOWoodPole)
                    return;

                StringCollection aStringCollection = new StringCollection();
                if (aMainPole is OBRAVOMultiPoleStructure)
                {
                    aStringCollection.Add("Whole structure crossarm may reside on single leg in error.");
                    aStringCollection.Add("Structure may not be contiguous.");
                }
                aStringCollection.Add("Possibly incomplete specification of bracing structures.");
                aStringCollection.Add("Make sure that all six rigid body translations are restrained.");
                cOBRAVOMain.ShowErrors(aStringCollection);


                return;
            }

            // For multi-pole FEM results, the leg being processed is set before display. In "Worst
            // Leg" mode the current leg is marked active; in any other mode the main structure's
            // active leg replaces it.
            if (pPoleLoadInfo is PoleLoadInfoMultiPoleFEM)
            {
                PoleLoadInfoMultiPoleFEM lPoleLoadInfoMultiPoleFEM = pPoleLoadInfo as PoleLoadInfoMultiPoleFEM;

                //For FEM structures calculate for number of legs, not poles if report mode is Worst Leg
                if (pPoleLoadInfo.cStructure.GetValueString("ReportingMode") == "Worst Leg")
                {
                    if (lPoleLoadInfoMultiPoleFEM.LegBeingProcessed.ActiveVersion == false)
                        lPoleLoadInfoMultiPoleFEM.LegBeingProcessed.ActiveVersion = true;
                }
                else //If a specified assembly can really display one of it's subordinate structures, then this 'test' / line is required
                {
                    // If the main structure is not multi-pole, the cast gives null and the call
                    // throws. The exception is logged and display goes on with the leg already
                    // set.
                    try
                    {
                        OBRAVOMain.DebugAssert(cOBRAVOMain.GetMainStructure() is OBRAVOMultiPoleStructure);
                        lPoleLoadInfoMultiPoleFEM.LegBeingProcessed = (cOBRAVOMain.GetMainStructure() as OBRAVOMultiPoleStructure).GetActiveLeg();
                    }
                    catch (Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }
                }
            }

            this.poleCapacitySummary1.ShowPoleCapacityUtilization(pPoleLoadInfo, cOBRAVOMain.FlatVisualStyle);

            this.poleFactorOfSafetySummary1.ShowPoleFactorOfSafety(cOBRAVOMain, pPoleLoadInfo.cPole, cOBRAVOMain.FlatVisualStyle);
            this.poleFactorOfSafetySummary1.GuyWireStatus.BackColor = this.poleCapacitySummary1.GuyWireStatus.BackColor;
            this.poleFactorOfSafetySummary1.GuyWireStatus.ForeColor = this.poleCapacitySummary1.GuyWireStatus.ForeColor;
            this.poleFactorOfSafetySummary1.GuyWireStatus.Text = this.poleCapacitySummary1.GuyWireStatus.Text;

            this.poleCapacityGauge1.GuyWireStatus.BackColor = this.poleCapacitySummary1.GuyWireStatus.BackColor;
            this.poleCapacityGauge1.GuyWireStatus.ForeColor = this.poleCapacitySummary1.GuyWireStatus.ForeColor;
            this.poleCapacityGauge1.GuyWireStatus.Text = this.poleCapacitySummary1.GuyWireStatus.Text;

            // The gauge shows the larger of the MCU and VCU percentages. For example, "85.0" and
            // "92.5" parse to 0.85 and then 0.925; since 0.925 > 0.85 the label reads "92.5% of
            // Allowed VCU" with VCU colours. A tie stays MCU because the test is strict. If
            // neither text parses, the gauge gets 0, the label reads "0% of Allowed MCU" and its
            // colours stay as they were.
            double maxPercent = 0;
            string strMaxPercent = "MCU";
            double aPercentValue = 0;

            if (Double.TryParse(this.poleCapacitySummary1.PercentAtMCU.Text, out aPercentValue))
            {
                aPercentValue /= 100;
                maxPercent = aPercentValue;
                this.poleCapacityGauge1.gaugeControl1.label1.BackColor = this.poleCapacitySummary1.PercentAtMCU.BackColor;
                this.poleCapacityGauge1.gaugeControl1.label1.ForeColor = this.poleCapacitySummary1.PercentAtMCU.ForeColor;
            }
            if (Double.TryParse(this.poleCapacitySummary1.PercentVerticalLoad.Text, out aPercentValue))
            {
                aPercentValue /= 100;
                if (aPercentValue > maxPercent)
                {
                    maxPercent = aPercentValue;
                    strMaxPercent = "VCU";
                    this.poleCapacityGauge1.gaugeControl1.label1.BackColor = this.poleCapacitySummary1.PercentVerticalLoad.BackColor;
                    this.poleCapacityGauge1.gaugeControl1.label1.ForeColor = this.poleCapacitySummary1.PercentVerticalLoad.ForeColor;
                }
            }

            this.poleCapacityGauge1.ShowPoleCapacityUtilization(pPoleLoadInfo, maxPercent);
            this.poleCapacityGauge1.gaugeControl1.label1.Text = (maxPercent * 100).ToString("0.#")+ "% of Allowed " + strMaxPercent;
            // An FEM lattice structure has no single-pole stress profile, so the diagram is
            // hidden. Otherwise the diagram gets the capacity utilization at the worst wind angle
            // with guys.
            if ((pPoleLoadInfo is PoleLoadInfoFEM) && (pPoleLoadInfo.Structure is OBRAVOLatticeStructure))
                this.poleCapacityGauge1.poleStressDiagram1.Visible = false; //nothing to show
            else
            {
                this.poleCapacityGauge1.poleStressDiagram1.Visible = true;
                this.poleCapacityGauge1.poleStressDiagram1.MCU = pPoleLoadInfo.MaximumCapacityUtilizationAtWindAngle(pPoleLoadInfo.worstAngle_MCU_WithGuys);
            }
            this.poleCapacitySummary1.SetHeatMapStatus();
        }

        /// <summary>
        /// Sets the progress maximum on the visible view's status bar, checked in the same order as
        /// the copy handler, and on the heat map's status bar. The value comes from the shared
        /// static OBRAVOPole.gBuildingPoleLoadInfoProgressMax.
        /// </summary>
        public void ProgressMaximum(int pMax)
        {
            if (this.poleFactorOfSafetySummary1.Visible)
                this.poleFactorOfSafetySummary1.GuyWireStatus.Maximum = OBRAVOPole.gBuildingPoleLoadInfoProgressMax;
            else if (this.poleCapacityGauge1.Visible)
                this.poleCapacityGauge1.GuyWireStatus.Maximum = OBRAVOPole.gBuildingPoleLoadInfoProgressMax;
            else
                this.poleCapacitySummary1.GuyWireStatus.Maximum = OBRAVOPole.gBuildingPoleLoadInfoProgressMax;

            cOBRAVOMain.cHeatMap.GuyWireStatus.Maximum = OBRAVOPole.gBuildingPoleLoadInfoProgressMax;
        }

        /// <summary>
        /// Mirrors ProgressMaximum for the current value, which comes from
        /// OBRAVOPole.gBuildingPoleLoadInfoProgressVal.
        /// </summary>
        public void ProgressValue(int pValue)
        {
            if (this.poleFactorOfSafetySummary1.Visible)
                this.poleFactorOfSafetySummary1.GuyWireStatus.Value = OBRAVOPole.gBuildingPoleLoadInfoProgressVal;
            else if (this.poleCapacityGauge1.Visible)
                this.poleCapacityGauge1.GuyWireStatus.Value = OBRAVOPole.gBuildingPoleLoadInfoProgressVal;
            else
                this.poleCapacitySummary1.GuyWireStatus.Value = OBRAVOPole.gBuildingPoleLoadInfoProgressVal;

            cOBRAVOMain.cHeatMap.GuyWireStatus.Value = OBRAVOPole.gBuildingPoleLoadInfoProgressVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. The gauge and factor-of-safety views share one position and size,
        /// and the constructor later docks all three views to fill the panel. Both close buttons
        /// are turned off, so the user cannot close this panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVOCapacityReport));
            this.poleCapacitySummary1 = new LanlaNex.PoleCapacitySummary(cOBRAVOMain);
            this.poleCapacityGauge1 = new LanlaNex.PoleCapacityGauge();
            this.poleFactorOfSafetySummary1 = new LanlaNex.PoleFactorOfSafetySummary();
            this.SuspendLayout();
            // 
            // poleCapacitySummary1
            // 
            this.poleCapacitySummary1.Location = new System.Drawing.Point(8, 9);
            this.poleCapacitySummary1.Name = "poleCapacitySummary1";
            this.poleCapacitySummary1.Size = new System.Drawing.Size(335, 176);
            this.poleCapacitySummary1.TabIndex = 0;
            // 
            // poleCapacityGauge1
            // 
            this.poleCapacityGauge1.Location = new System.Drawing.Point(8, 195);
            this.poleCapacityGauge1.Name = "poleCapacityGauge1";
            this.poleCapacityGauge1.Size = new System.Drawing.Size(333, 187);
            this.poleCapacityGauge1.TabIndex = 1;
            // 
            // poleFactorOfSafetySummary1
            // 
            this.poleFactorOfSafetySummary1.Location = new System.Drawing.Point(8, 195);
            this.poleFactorOfSafetySummary1.Name = "poleFactorOfSafetySummary1";
            this.poleFactorOfSafetySummary1.Size = new System.Drawing.Size(333, 187);
            this.poleFactorOfSafetySummary1.TabIndex = 2;
            // 
            // OBRAVOCapacityReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(350, 393);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.poleCapacityGauge1);
            this.Controls.Add(this.poleCapacitySummary1);
            this.Controls.Add(this.poleFactorOfSafetySummary1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OBRAVOCapacityReport";
            this.Text = "Capacity";
            this.ResumeLayout(false);

        }
    }
}
