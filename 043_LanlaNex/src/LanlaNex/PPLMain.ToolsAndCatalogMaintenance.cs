using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using PriteNex;
using PoleCalc;
using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace LanlaNex
{
  /// <summary>
  /// pole physics frame
  /// this is THE main form.
  /// </summary>
  public partial class PPLMain : UserControl   
  {

    #region USER INTERFACE EVENT HANDLERS

    /// <summary>
    /// method is a work in progress for the filtering of reports
    /// </summary>
    private void filterAvailableReportsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (FilterReports f = new FilterReports(this))
      {
        SetToolFormPosition(f);
        f.ShowDialog();
      }
    }

    /// <summary>
    /// startup the strength reduction calculator
    /// </summary>
    private void strengthReductionCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (cCurrentGroundlineElement != null)
      {
        PPLPole pole = GetPole();
        if (pole == null)
          return;

        if (pole.StrengthData == null)
        {
          pole.StrengthData = new PoleStrengthCalculator();
          pole.StrengthData.m_OrigGlCircum = pole.GroundLineCircumference;
          pole.StrengthData.m_ShellRot_Circum = pole.GroundLineCircumference;
          pole.StrengthData.m_Heart_Rot_Shell_Thickness = pole.StrengthData.DefaultHeartRotShellThickness;
        }

        // The dialog edits a deep copy, so Cancel leaves pole.StrengthData untouched. The copy
        // replaces the original only on OK.
        PoleStrengthCalculator pc = DataHelper.DeepCopy(pole.StrengthData);

        using (PPLStrengthReductionForm f = new PPLStrengthReductionForm(pole.GroundLineCircumference, pc))
        {
          if (pole.GetValueBoolean("ApplyEffectiveRadiusGL") == true)
          {
            f.EffectiveCircumference = pole.GetValueDouble("EffectiveRadiusGL") * 2.0 * Math.PI;
          }
          else
          {
            // NaN tells the form that no effective radius is applied yet.
            f.EffectiveCircumference = double.NaN;
          }

          DialogResult dr = f.ShowDialog();
          if (dr == DialogResult.OK)
          {
            SnapForUndo("ApplyEffectiveRadius", cCurrentGroundlineElement);

            pole.StrengthData = f.StrengthCalcData;
            pole.SetValue("ApplyEffectiveRadiusGL", true);
            // The form works in circumference, but the pole stores a radius, so the value is
            // divided by 2π. A 31.4 in circumference becomes about 5 in.
            pole.SetValue("EffectiveRadiusGL", (f.EffectiveCircumference / (2 * Math.PI)));
            pole.ConstrainCoordinates("EffectiveRadiusGL");

            ForceReloadDEP();

            KickIdleTimer();
          }
          else if (dr == DialogResult.Abort)
          {
            pole.SetValue("ApplyEffectiveRadiusGL", false);
            ForceReloadDEP();
            KickIdleTimer();
          }
        }
      }
      else
      {
        PPLMessageBox.Show("No pole available for strength reduction.", "No Pole");
      }
    }

    private void toolStripStatusLabelWorking_Click(object sender, EventArgs e)
    {
      if (DuplicateLoadCases(true))
        return;
      UpdateCapacitySummary();
    }



    private void sagTensionCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (LanteRio.LanteRioForm f = new LanteRio.LanteRioForm(null, null, this, true))
      {
        SetToolFormPosition(f);
        f.ShowDialog();
      }
    }

    private void tensionTableGeneratorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (LanteRio.LanteRioTableGeneratorForm f = new LanteRio.LanteRioTableGeneratorForm(this))
      {
        SetToolFormPosition(f);
        f.ShowDialog();
      }
    }

    private void schemaExplorerPFDFormat_Click(object sender, EventArgs e)
    {
      schemaExplorer(true);
    }


    private void schemaExplorerHTMLFormat_Click(object sender, EventArgs e)
    {
      schemaExplorer(false);
    }

    /// <summary>
    /// Handles schema explorer viewer
    /// </summary>
    /// <param name="pPDF"></param>
    private void schemaExplorer(bool pPDF)
    {
      MigraDocCore.DocumentObjectModel.Document doc = null;
      MigraDocCore.DocumentObjectModel.Section sec = null;
      StreamWriter outWriter = null;

      if (pPDF == true)
      {
        doc = new MigraDocCore.DocumentObjectModel.Document();
        sec = doc.AddSection();
      }
      else
      {
        // The HTML report always goes to the same temp file name, so each run overwrites the last
        // one. This writer is not closed if Dump throws.
        outWriter = new StreamWriter(Path.GetTempPath() + "OCalcSchema.html");
      }

      using (PPLWorkingDialog progress = new PPLWorkingDialog(false, this))
      {
        progress.progressBar1.Visible = false;
        progress.textBox1.Text = "Preparing schema report...";
        progress.Show();
        DoEvents(this);

        // Exactly one of sec and outWriter is non-null, and it picks the output format for Dump.
        cSchema.Model.Dump(sec, outWriter);
      }

      // Report Dump
      if (doc != null)
      {
        using (MigraDocReportForm f = new MigraDocReportForm(doc, "Schema Explorer", this, null))
        {
          SetToolFormPosition(f);
          f.ShowDialog();
        }
        // The document is released and a collection is forced after the viewer closes so the
        // report's memory is freed right away.
        doc = null;
        GC.Collect();
        GC.WaitForPendingFinalizers();
      }
      else if (outWriter != null)
      {
        outWriter.Flush();
        outWriter.Close();

        string pptFile = Path.GetTempPath() + "OCalcSchema.html";
        Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = pptFile.ToString() });
      }
    }


    #region CLEARANCE RULES
    private void exportClearanceRulesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (PPLClearance.gClearance == null)
      {
        PPLMessageBox.Show("No clearance rules to export.", "No Rules");
        return;
      }

      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Filter = "Clearance Rules (.crx)|*.crx";
      sfd.Title = "Export Clearance Rules";

      string subkeyname = cRegistryBase + @"ClearanceImportExport";

      string value = "Last";

      PPLMain.PPLRegistry.RegistryKey subkey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(subkeyname);
      if (subkey == null)
      {
        // Does not exist.  Create it
        subkey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(subkeyname);
      }

      sfd.InitialDirectory = subkey.GetValue(value, GetFolderPath(PPLFolder.MyDocuments)).ToString();

      if (sfd.ShowDialog() == DialogResult.OK)
      {
        // The key is opened again through CreateSubKey before SetValue, because the key from
        // OpenSubKey was read-only.
        subkey = null;
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // Remember for next time
        subkey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(subkeyname);
        subkey.SetValue(value, sfd.FileName);

        try
        {
          string targ = sfd.FileName;

          try
          {
            Directory.CreateDirectory(Path.GetDirectoryName(targ));
          }
          catch (Exception ex)
          {
            LogException(ex);
          }

          try
          {
            // Any existing file is removed first so Save writes a fresh file. Failures are only
            // logged, and Save then reports its own error.
            FileDelete(targ);
          }
          catch (Exception ex)
          {
            LogException(ex);
          }

          PPLClearance.gClearance.Save(targ);
          PPLMessageBox.Show("Clearance Rules exported to:" + targ, "Exported");
        }
        catch (Exception ex)
        {
          PPLMessageBox.Show("Error:" + ex.Message, "Error");
        }
      }
    }

    private void importClearanceRulesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      OpenFileDialog sfd = new OpenFileDialog();
      sfd.Filter = "Clearance Rules (.crx)|*.crx";
      sfd.Title = "Import Clearance Rules";

      string subkeyname = cRegistryBase + @"ClearanceImportExport";

      string value = "Last";

      PPLMain.PPLRegistry.RegistryKey subkey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(subkeyname);
      if (subkey == null)
      {
        // Does not exist.  Create it
        subkey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(subkeyname);
      }

      sfd.InitialDirectory = subkey.GetValue(value, GetFolderPath(PPLFolder.MyDocuments)).ToString();

      if (sfd.ShowDialog() == DialogResult.OK)
      {
        try
        {
          string targ = sfd.FileName;
          // gClearance is replaced before Load, so a failed load leaves a fresh, possibly partial
          // rule set in place, and the error is only shown in a message.
          PPLClearance.gClearance = new Clearance();
          PPLClearance.gClearance.Load(targ);
          PPLClearance.ReloadClearanceGroups(this.cSchema.Model);

          string clearancesource1 = GetFolderPath(PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\ClearanceRules.xml";

          //IF WE IMPORT A BRAND NEW CLEARANCE FILE THEN WE NEED TO SAVE THE FILE AS THIS CHANGES WHAT IS CONSTRAINED FIRST (in our case, design level clearance lines constraint to catalog clearance lines.
          PPLClearance.gClearance.Save(clearancesource1);


          PPLMessageBox.Show("Clearance Rules imported from:" + targ, "Imported");
        }
        catch (Exception ex)
        {
          PPLMessageBox.Show("Error:" + ex.Message, "Error");
        }
      }
    }


    #endregion

    private void poleReviewerToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (PoleReviewer.gPoleReviewerActive == true)
      {
        return;
      }

      if (TestAndPromptSave() == false)
      {
        return;
      }

      // The undo and redo history is cleared before the reviewer opens, so no step from the
      // current design can be undone once reviewing starts.
      cUndoList.Clear();
      cRedoList.Clear();

      PoleReviewer f = new PoleReviewer();
      f.cPPLMain = this;

      f.Show();
    }

    /// <summary>
    /// disables the pole reviewer menu item if the pole reviewer is already active
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miscToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
    {
      poleReviewerToolStripMenuItem.Enabled = !PoleReviewer.gPoleReviewerActive;

      // Fill Moment Curve
      List<PPLElement> cList = cInventory.GetSelectedElements();
      fillMomentTableToolStripMenuItem.Enabled = (cList.Count == 1 && cList[0] is PPLWoodPole);
    }





    /// <summary>
    /// This method is used to determine if the catalog maintenance menu option is enabled or not
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void catalogMaintenanceToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
    {
      if (this.catalogMaintenanceModeToolStripMenuItem.Checked)
      {
        catalogMaintenanceModeToolStripMenuItem.Enabled = true;
        catalogMaintenanceModeToolStripMenuItem.Visible = true;
      }
      else if (PPLGridPanel.cUserLevelCurrent >= 100)
      {
        // Admins can turn the mode on only while no pole is loaded. While the mode is active, the
        // item always stays enabled so the user can leave.
        catalogMaintenanceModeToolStripMenuItem.Enabled = (GetPole() == null);
        catalogMaintenanceModeToolStripMenuItem.Visible = true;
      }
      else
      {
        catalogMaintenanceModeToolStripMenuItem.Enabled = false;
        catalogMaintenanceModeToolStripMenuItem.Visible = true;
      }

      // Fill Moment Curve
      fillMomentTableToolStripMenuItem.Enabled = GetPole() is PPLWoodPole && this.CurrentPoleLoadInfo != null;
    }

    /// <summary>
    /// Public property to indicate whether this instance is the maintenance client
    /// </summary>
    public bool CatalogMaintenanceMode
    {
      get
      {
        return catalogMaintenanceModeToolStripMenuItem.Checked;
      }
    }

    /// <summary>
    /// puts main form and everything into catalog maintenance mode.
    /// it is expected you are no longer doing a pole analysis and would
    /// be loading catalog structures to be edited in bulk with the bulk editor.
    /// </summary>
    /// <param name="pSilent"></param>
    public void BeginCatalogMaintenanceMode(bool pSilent)
    {
      if (cUserIsAbleToBecomeAdmin == false)
      {
        return;
      }

      // The level must be exactly 100, which is stricter than the ">= 100" test used to enable the
      // menu item, so a higher level sees the item enabled but cannot enter the mode.
      if (PPLGridPanel.cUserLevelCurrent != 100)
      {
        return;
      }

      if (Cell.gCatalogMaintenanceMode == true)
      {
        // Already in maintenance mode.
        return;
      }

      if (!IsCatalogLoaded(!pSilent))
      {
        // No catalogs present.  Cannot enter catalog maintance mode.
        return;
      }

      if (!pSilent)
      {
        var dr = PPLMessageBox.Show("You are about to enter Catalog Maintenance Mode!\r\n" +
             "In this mode all catalog attributes are unlocked\r\n" +
             "and all edit operations are permanent.  This mode\r\n" +
             "is for the bulk creation and modification of catalog\r\n" +
             "items by experienced catalog administrators ONLY!\r\n\r\n" +
             "Do you wish to continue?",
             "Catalog Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2);

        if (dr != DialogResult.Yes)
        {
          return;
        }
      }

      // Catalogs are saved before edits become permanent, so the state before the mode is what
      // gets restored if changes are later discarded.
      SaveCatalogs();

      // Enter catalog maintenance mode
      catalogMaintenanceModeToolStripMenuItem.Checked = true;

      cCapReport.SignalCatMaint();

      toolStripStatusLabelFileName.BackColor = System.Drawing.Color.Yellow;
      toolStripStatusLabelFileName.Text = "Catalog Maintenance Mode Active";
      structureTypeLabel.BackColor = toolStripStatusLabelFileName.BackColor;
      structureTypeLabel.Text = toolStripStatusLabelFileName.Text;

      // Both global flags are set last, after the UI has changed, and are cleared in
      // EndCatalogMaintenanceMode.
      gBulkEditInProgress = true;
      Cell.gCatalogMaintenanceMode = true;
    }

    /// <summary>
    /// puts main form and everything out of catalog maintenance mode.  It is expected after
    /// completing bulk editing it is desired to begin a normal design session.
    /// </summary>
    /// <param name="pSilent">if true, a dialog is not presented to cancel catalog editing</param>
    public void EndCatalogMaintenanceMode(bool pSilent)
    {
      if (Cell.gCatalogMaintenanceMode == false)
      {
        // Already out of maintenance mode
        return;
      }

      cDEP.Clear();

      catalogMaintenanceModeToolStripMenuItem.Checked = false;

      cCapReport.SignalNoPole();

      toolStripStatusLabelFileName.BackColor = SystemColors.ButtonFace;
      toolStripStatusLabelFileName.Text = "O-Calc® Pro";

      structureTypeLabel.BackColor = SystemColors.ButtonFace;
      structureTypeLabel.Text = "- -";

      gBulkEditInProgress = false;

      // The mode flag is cleared before the save-or-cancel question, so a catalog reload runs in
      // normal mode.
      Cell.gCatalogMaintenanceMode = false;

      // Save or Cancel?
      if (pSilent == false)
      {
        if (PPLMessageBox.Show("You are now leaving Catalog Maintenance Mode.\r\n" +
          "Do you wish to save the current catalog including\r\n" +
          "any changes you may have made this session?",
          "End Catalog Maintenance",
          MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
          // Declining the save discards this session's edits by dropping the catalog nodes and
          // reloading from disk, which holds the state saved when the mode began.
          cCatalogManager.ClearNodes();
          GC.Collect();
          GC.WaitForPendingFinalizers();
          LoadCatalogs();
        }
        else
        {
          SaveCatalogs();
        }
      }
      else
      {
        SaveCatalogs();
      }

      catalogMaintenanceModeToolStripMenuItem.Checked = false;
    }



    #region CATALOG MAINT MODE
    /// <summary>
    /// Performs appropriate actions when the "Catalog Maintenance Mode" menu is clicked to handle entering or leaving Catalog Maintenance Mode.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void catalogMaintenanceModeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.catalogMaintenanceModeToolStripMenuItem.Checked)
      {
        EndCatalogMaintenanceMode(false);
      }
      else
      {
        BeginCatalogMaintenanceMode(false);
      }
    }
    #endregion



    private void rulingSpanCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      List<PPLElement> pList = cInventory.GetSelectedElements();
      int sel = 0;
      double totCubes = 0;
      double totLen = 0;

      StringBuilder sb = new StringBuilder();

      foreach (var p in pList)
      {
        // Only spans that are not inside a span bundle count toward the ruling span, so each
        // bundle member is left out and sel counts only the spans that are kept.
        if (p is PPLSpan)
        {
          if (p.Parent is PPLSpanBundle)
          {
            continue;
          }
          sel++;

          sb.AppendLine("Span " + sel.ToString() + ": " + p.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY));


          double dist = p.GetValueDouble("SpanDistanceInInches");
          totCubes += Math.Pow(dist, 3);
          totLen += dist;
        }
      }

      for (int i = 0; i < 70; i++)
      {
        sb.Append("-");
      }

      // The 70-dash separator has already been appended by this point, but on this early return
      // the text is thrown away and never shown.
      if (sel < 2)
      {
        PPLMessageBox.Show("You must select at least two spans.", "Ruling Span");
        return;
      }

      // Ruling span is sqrt(sum of L cubed / sum of L), so longer spans weigh more than in a plain
      // average. Spans of 100 and 200 in give sqrt((1,000,000 + 8,000,000) / 300) = about 173.2
      // in, not 150. totLen is never zero here because at least two spans were counted.
      double rsInInches = Math.Sqrt(totCubes / totLen);

      if (Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC)
      {
        sb.AppendLine("\nRuling Span: " + Attribute.InchesToMeters(rsInInches).ToString("0.0") + " meters");
      }
      else
      {
        sb.AppendLine("\nRuling Span: " + Attribute.InchesToFeet(rsInInches).ToString("0.0") + " feet");
      }
      PPLMessageBox.Show(sb.ToString(), "Ruling Span");
    }

    /// <summary>
    /// asks selected elements what their forces are in the selected environment
    /// and then it sums them all together and displays the result.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void forceSummaryOfSelectionToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        PPLPole pole = GetPole();
        if (pole == null)
        {
          return;
        }

        List<PPLEnvironment> envs = pole.GetEnvironments();
        List<LoadAnalysisConstants> lacs = new List<LoadAnalysisConstants>();
        foreach (PPLEnvironment env in envs) lacs.Add(new LoadAnalysisConstants(env));
        if (lacs.Count < 1)
        {
          PPLMessageBox.Show("No Loadcase(s) available", "No Loadcase(s)");
          return;
        }

        PoleLoadInfo LAInitialHint = cPoleLoadInfo;
        if (LAInitialHint == null) LAInitialHint = pole.GetPoleLoadInfo(lacs[0], false);

        List<PPLElement> selection = cInventory.GetSelectedElements();

        foreach (PPLElement elem in selection)
        {
          // Poles and guy braces are reactive, so summing them would mix the reactions in with the
          // applied loads. Any one of them in the selection cancels the whole summary.
          if (elem is PPLPole || elem is PPLGuyBrace)
          {
            PPLMessageBox.Show("Reactive elements not allowed.", "Reactive Elements");
            return;
          }
        }

        ForceSummary combinedForces = new ForceSummary();

        // Yet another height method,  not sure how to unify them all.
        double maxHeight = -999999.0, minHeight = 999999.0;

        foreach (PPLElement elem in selection)
        {
          if (!(elem is PPLPole))
          {
            double height;
            // Force height from the butt minus setting depth gives the height above groundline, in
            // inches.
            height = elem.GetForceHeightFromButt() - pole.SettingDepth;
            maxHeight = Math.Max(maxHeight, height);
            minHeight = Math.Min(minHeight, height);

            // Every element is summed under the first environment's constants unless a current
            // load info already exists. The other environments are not summed.
            var summary = elem.BuildForceSummary(LAInitialHint.cLAC, PPLElement.FORCE_SUMMARY_MODE.MAX_PRECISION);

            combinedForces.cOffsetBendingLoadComponent.cBendingLoadAxisA += summary.cOffsetBendingLoadComponent.cBendingLoadAxisA;
            combinedForces.cOffsetBendingLoadComponent.cBendingLoadAxisB += summary.cOffsetBendingLoadComponent.cBendingLoadAxisB;
            combinedForces.cTensionLoadComponent.cForceAxisA += summary.cTensionLoadComponent.cForceAxisA;
            combinedForces.cTensionLoadComponent.cForceAxisB += summary.cTensionLoadComponent.cForceAxisB;
            combinedForces.cTensionLoadComponent.cForceVertical += summary.cTensionLoadComponent.cForceVertical;
            combinedForces.cWindLoadComponent.cForceAxisA += summary.cWindLoadComponent.cForceAxisA;
            combinedForces.cWindLoadComponent.cForceAxisB += summary.cWindLoadComponent.cForceAxisB;
            combinedForces.cWindLoadComponent.cForceVertical += summary.cWindLoadComponent.cForceVertical;
          }
        }

        StringBuilder text = new StringBuilder();
        text.AppendLine("Total Force :" + combinedForces.ForceHorizontalMagnitude.ToString("0.0") + " lbs  "
          + (combinedForces.ForceHorizontalAngle * 180.0 / Math.PI).ToString("0.0") + " deg.");
        text.AppendLine("From Tension :" + combinedForces.cTensionLoadComponent.ForceHorizontalMagnitude.ToString("0.0") + " lbs  "
          + (combinedForces.cTensionLoadComponent.ForceHorizontalAngle * 180.0 / Math.PI).ToString("0.0") + "degrees");
        text.AppendLine("From Wind :" + combinedForces.cWindLoadComponent.ForceHorizontalMagnitude.ToString("0.0") + " lbs  "
          + (combinedForces.cWindLoadComponent.ForceHorizontalAngle * 180.0 / Math.PI).ToString("0.0") + "degrees");

        // Heights are converted from inches to feet here so the moment comes out in ft-lbs.
        minHeight /= 12.0; maxHeight /= 12.0;
        string range = "Height: " + Math.Round(minHeight, 1).ToString() + " ft";
        if (Math.Round(maxHeight, 1) != Math.Round(minHeight, 1)) range += " to " + Math.Round(maxHeight, 1).ToString() + " ft";
        text.AppendLine(range);
        // The moment is an estimate that applies the total horizontal force at the midpoint of the
        // height range, not a sum of per-element moments.
        text.AppendLine("Moment: " + (combinedForces.ForceHorizontalMagnitude * ((minHeight + maxHeight) / 2.0)).ToString("0.0") + " ft-lbs at GL");
        PPLMessageBox.Show(text.ToString(), "Forces of Selected Elements");
      }
      catch (Exception ex)
      {
        LogException(ex);
      }
    }


    /// <summary>
    /// This method is used to create the moment load list for woods based on selected environment and Force height. One value is populated at every foot up to the pole top.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void fillMomentTableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      List<PPLElement> selection = cInventory.GetSelectedElements();
      if (selection.Count != 1 || !(selection[0] is PPLWoodPole))
      {
        return;
      }

      PPLWoodPole pole = selection[0] as PPLWoodPole;

      if (this.CurrentPoleLoadInfo == null)
      {
        return;
      }

      StringBuilder sb = new StringBuilder();
      sb.Append("Moment;");
      // Steps are 12 in and run from groundline up to and including the top. With 480 in above
      // ground, this gives 41 entries from 0 to 480. The loop variable is in inches despite its
      // name.
      for (int stepFT = 0; stepFT < pole.LengthInInches - pole.SettingDepth + 12; stepFT += 12)
      {
        sb.Append(stepFT.ToString());
        sb.Append(",");
        double moment = this.CurrentPoleLoadInfo.WoodPopulateBendingMomentCapacityAtHeight(stepFT);
        sb.Append(moment.ToString("0.0"));
        sb.Append(";");
      }
      SnapForUndo("Moment Table", pole);
      // The table is stored as "Moment;h,m;h,m;...", with each height in inches and each moment
      // formatted as "0.0".
      pole.SetValue("MomentCapacityTable", sb.ToString());

      PPLMessageBox.Show("Moment table populated for Pole : " + pole.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY));
    }

    #region STYLE

    public bool FlatVisualStyle
    {
      get
      {
        return this.flatVisualStyleToolStripMenuItem.Checked;
      }
    }


    public void SetChartStyle(GraphPane myPane)
    {
      if (this.FlatVisualStyle)
      {
        myPane.Chart.Fill = new Fill(Color.White);
        ((PaneBase)myPane).Fill = new Fill(Color.White);
      }
      else
      {
        myPane.Chart.Fill = new Fill(Color.White, Color.LightGray, 60f);
        ((PaneBase)myPane).Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 60f);
      }

      ((Axis)myPane.XAxis).IsVisible = true;
      ((Axis)myPane.YAxis).IsVisible = true;
    }

    public Fill ChartFillBrushSolid(Color pColor1)
    {
      Fill f = new Fill(pColor1);
      return f;
    }

    public Fill ChartFillBrushBlended(Color pColor1, Color pColor2, float pAngle)
    {
      if (this.FlatVisualStyle)
      {
        // The flat style replaces the gradient with one solid colour made of 35% pColor1 and 65%
        // pColor2. Blending 255 with 0 gives 89.
        double v = 0.35;

        byte red = (byte)((double)pColor1.R * v + (double)pColor2.R * (1.0 - v));
        byte green = (byte)((double)pColor1.G * v + (double)pColor2.G * (1.0 - v));
        byte blue = (byte)((double)pColor1.B * v + (double)pColor2.B * (1.0 - v));
        Fill f = new Fill(Color.FromArgb((int)red, (int)green, (int)blue));
        return f;
      }
      else
      {
        Fill f = new Fill(pColor1, pColor2, 60);
        return f;
      }
    }
    #endregion


    /// <summary>
    /// opens bulk data editor for the entire structure EXCEPT the reaction element. (you can edit the catalog attributes but not material stuffs.)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bulkDataEditorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.ViewerMode)
          return;

        if (PPLGridPanel.cUserLevelCurrent < 100)
        {
          PPLMessageBox.Show("Operation may only be performed with Administrative privilege", "Admin Required");
          return;
        }

        if (Cell.gCatalogMaintenanceMode == true)
        {
          PPLPopupMenu pm = new PPLPopupMenu();
          int i = 100;
          foreach (var c in cCatalogManager.cCatalogs)
          {
            pm.AppendString(i, c.cName);
            i++;
          }
          pm.AppendSeparator();
          pm.AppendString(0, "&Cancel");

          Point pt = System.Windows.Forms.Cursor.Position;
          i = pm.TrackPopupMenu(pt, this);
          pm.DestroyMenu();


          // Catalog items are numbered from 100 and Cancel returns 0, so any result of 100 or more
          // maps back to catalog index i - 100.
          if (i >= 100)
          {
            using (BulkEditForm f = new BulkEditForm(this, cCatalogManager.cCatalogs[i - 100].cPPLCatalogFolderElement))
            {
              SetToolFormPosition(f);
              f.ShowDialog();
            }
          }
        }
        else
        {
          if (GetMainStructure() != null)
          {
            using (BulkEditForm f = new BulkEditForm(this, GetMainStructure()))
            {
              SetToolFormPosition(f);
              // Undo is snapped before the dialog opens, because the bulk editor edits the
              // structure directly.
              SnapForUndo("Bulk Edit", GetMainStructure());
              f.ShowDialog();
            }
          }
        }
      }
      catch (Exception ex)
      {
        PPLMessageBox.Show(ex);
      }

    }



    /// <summary>
    /// creates a "Height" given a user input that would lead the user to believe the cable
    /// has a definition along the pole that it does not have. this allows for a user to
    /// move multiple cables to the same height without too much hassel.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void heightToolStripMenuItem_Click(object sender, EventArgs e)
    {
      List<PPLElement> pList = cInventory.GetSelectedElements();
      SetHeightOfElements(pList, string.Empty);
    }

    public void SetHeightOfElements(List<PPLElement> pElementsSeed, string pAssemblyDropSuggestedValue)
    {
      List<PPLElement> cList = new List<PPLElement>();
      foreach (var elem in pElementsSeed)
        if (!(elem is PPLAnchor))
          cList.Add(elem);

      // When called after an assembly drop, the prompt appears only if the "set height after
      // assembly drop" option is checked.
      if (pAssemblyDropSuggestedValue != string.Empty && this.setHeightAfterAssemblyDropToolStripMenuItem.Checked == false)
        return;

      if (cList.Count > 0)
      {
        // Only elements attached directly to a pole can be moved.
        foreach (var tp in cList)
          if (!(tp.Parent is PPLPole))
            return;

        string msg = "Feet";
        if (Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC)
        {
          msg = "Meters";
        }

        double highest = 0;
        double selHeight = 0;
        PPLPole pole = null;
        foreach (var elem in cList)
        {
          double height = elem.GetRealWorldHeightFromGL();
          if (height > highest)
          {
            highest = height;
            selHeight = elem.HeightInInches;
          }
          if (pole == null && elem.Parent is PPLPole)
            pole = elem.Parent as PPLPole;
        }

        using (GetValue f = new GetValue("Height", msg))
        {
          f.StartPosition = FormStartPosition.Manual;
          f.Location = new Point(Cursor.Position.X - 10, Cursor.Position.Y - 10);

          if (Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC)
          {
            f.Value = Attribute.InchesToMeters(highest).ToString("0.##");
          }
          else
          {
            f.Value = Attribute.InchesToFeet(highest).ToString("0.##");
          }

          if (pAssemblyDropSuggestedValue != string.Empty)
            f.Value = pAssemblyDropSuggestedValue;

          if (f.ShowDialog() == DialogResult.OK)
          {
            string s = f.Value.Trim().ToUpper();

            bool isRelTip = false;
            bool isRelRef = false;
            bool isLockTop = false;
            bool isLockBot = false;
            // In a form like "T@..." or "B@...", the letter before "@" picks which edge is locked,
            // and only the text after "@" is parsed further below.
            if (s.Contains("@"))
            {
              // Special formats from MorePoleTrans are also possible
              if (s.StartsWith("T"))
              {
                isLockTop = true;
              }
              else if (s.StartsWith("B"))
              {
                isLockBot = true;
              }
              s = s.Substring(s.IndexOf("@") + 1).Trim();
            }

            // "T-2", "T+2" and "TIP" are read as offsets from the pole top. Substring keeps the
            // sign, so "T-2" becomes "-2", which is parsed as a negative offset. Any other text
            // starting with T stays as it is and is then parsed as a number.
            if (s.StartsWith("T"))
            {
              if (s.Contains("-"))
              {
                isRelTip = true;
                s = s.Substring(s.IndexOf('-'));
              }
              else if (s.Contains("+"))
              {
                isRelTip = true;
                s = s.Substring(s.IndexOf('+'));
              }
              else if (s.Trim() == "TIP")
              {
                isRelTip = true;
                s = "0"; //< no offset
              }
            }
            else if (s.StartsWith("REF"))
            {
              if (s.Contains("-"))
              {
                isRelRef = true;
                s = s.Substring(s.IndexOf('-'));
              }
              else if (s.Contains("+"))
              {
                isRelRef = true;
                s = s.Substring(s.IndexOf('+'));
              }
              else if (s.Trim() == "REF")
              {
                isRelRef = true;
                s = "0"; //<no offset
              }
            }

            double enteredValue;
            if (IsFeetInchesYards(s))
            {
              enteredValue = ParseFeetInchesYardsToInches(s);
            }
            else
            {
              if (!double.TryParse(s, out var tmp))
              {
                PPLMessageBox.Show("Value not a valid number", "Input Error");
                return;
              }
              else
              {
                if (Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC)
                {
                  enteredValue = Attribute.MetersToInches(tmp);
                }
                else
                {
                  enteredValue = Attribute.FeetToInches(tmp);
                }
              }
            }

            // LockTop and LockBot shift the target by half the element's HeightInInches so the top
            // or bottom edge, not the centre, lands at the entered value. With selHeight 24 in and
            // "T@30", the centre goes to 30 ft minus 12 in.
            if (isLockTop)
            {
              // +ve to raise the bottom
              enteredValue -= selHeight / 2.0;
            }
            else if (isLockBot)
            {
              // -ve to lower the top
              enteredValue += selHeight / 2.0;
            }

            if (isRelTip == true)
            {
              // This value is relative to the pole's top
              // If entered value is +ve,  raise it above the tip,  if -ve, lower it below the tip.
              enteredValue = pole.PoleLengthAboveGroundline + enteredValue;
            }

            if (isRelRef == true)
            {
              // This value is relative to the railroad reference height (Tangent on 39.37' rail)
              // If entered value is +ve,  raise it above the reference,  if -ve, lower it below the reference.
              if (double.IsNaN(PoleSideView.gReferenceHeightIn))
              {
                PPLMessageBox.Show("Reference height is not set.");
                return;
              }
              enteredValue = PoleSideView.gReferenceHeightIn + enteredValue;
            }

            // deltaHeight is the highest selected element's current height minus the target, so
            // every selected element moves by the same amount and their spacing is kept. With
            // highest 360 in and a target of 300 in, delta is 60 and each CoordinateZ drops by 60
            // in.
            double deltaHeight = highest - enteredValue;
            // An unchanged height returns before SnapForUndo, so no empty undo step is recorded
            // and the displays are not rebuilt.
            if (deltaHeight == 0.0) return;

            // Only the plain menu path snaps for undo. On the assembly-drop path, the drop's own
            // snapshot is relied on so that Undo covers both the drop and the move.
            if (pAssemblyDropSuggestedValue == string.Empty)
              SnapForUndo("Set Height", GetMainStructure());

            foreach (var elem in cList)
            {
              // Elements without a CoordinateZ attribute are left in place, but they still go
              // through the full constrain pass that follows.
              if (elem.Parent is PPLPole && elem.Object.cAttrIndexes.ContainsKey("CoordinateZ"))
              {
                elem.CoordinateZ -= deltaHeight;
                elem.ConstrainCoordinates("CoordinateZ");
              }
            }

            // The second pass runs with an empty attribute name only after every Z has changed, so
            // each element's constraints see the final positions of the others.
            foreach (var elem in cList)
            {
              elem.ConstrainCoordinates(string.Empty);
            }

            ForceReloadDEP();

            RebuildAllDisplays();
          }
          else
          {
            // After an assembly drop, cancelling the height prompt undoes the drop itself. This
            // works because no undo snapshot was taken in this method on that path.
            if (pAssemblyDropSuggestedValue != string.Empty)
            {
              Undo();
            }
          }

          // Allow idle timer to restart as needed.
          KickIdleTimer();
        }
      }
    }

    /// <summary>
    /// recursively traverse the entire tree and repositioning them
    /// </summary>
    /// <param name="pElem"></param>
    private void RepositionPole(PPLElement pElem, LoadComponent pDelta, bool pLeaveGuyAnchorsAtCurrentPositions)
    {
      if (pElem is PPLAnchor)
      {
        /* dangling guys are at various CoordinateA from each other, which alters the initial dangled angle
         * so we need to rotate all of them until their poleattach coordinatea is new bending load axis b
         * if you've forced all coordinateA's to be zero we now allow people to realign the angles so they
         * are all pointing the same way, which it was solved for... */

        var guyAnchor = (pElem as PPLAnchor);
        // Anchors are re-aimed only when asked for, or when they are span-head anchors. In every
        // other case the anchor moves with the pole.
        if (pLeaveGuyAnchorsAtCurrentPositions || guyAnchor.IsSpanHeadAnchor())
        {
          double origAngle = guyAnchor.GetRealWorldCoordinateA();
          double origMag = guyAnchor.CoordinateX;

          LoadComponent vec = new LoadComponent();
          vec.cGrf = 0;
          vec.cKz = 0;

          // create a vector pointing at our current angle
          vec.SetHorizontalForce(origAngle, origMag, 1.0);
          DebugAssert(vec.ForceHorizontalAngle == origAngle, "Assert Fails");
          DebugAssert(vec.ForceHorizontalMagnitude == origMag, "Assert Fails");

          // subtract off the change we plan to make on this element
          // ExternalBendingMomentUplift() should have already corrected this...
          vec.cForceAxisA -= (pDelta.cForceAxisA);
          vec.cForceAxisB -= (pDelta.cForceAxisB);

          // put the angle of the resulting subtraction vector into coordinateA
          // and the magnitude into coordinateX.
          double newAngle = (origAngle - vec.ForceHorizontalAngle);

          // CoordinateA is relative, so it is adjusted by the change in angle instead of being set
          // to the new absolute angle.
          guyAnchor.CoordinateA -= newAngle;
          guyAnchor.CoordinateX = vec.ForceHorizontalMagnitude;
        }
      }
      else if (pElem is PPLSpan)
      {
        var span = (pElem as PPLSpan);

        /* mostly the same as dangling guys, so - see the guys code above for a more full comment */
        if (!(span.Parent is PPLSpanBundle))
        {
          double origAngle = span.GetRealWorldCoordinateA();
          double origMag = span.GetValueDouble("SpanDistanceInInches");

          LoadComponent vec = new LoadComponent();
          vec.cGrf = 0;
          vec.cKz = 0;

          vec.SetHorizontalForce(origAngle, origMag, 1.0);
          DebugAssert(vec.ForceHorizontalAngle == origAngle, "Assert Fails");
          DebugAssert(vec.ForceHorizontalMagnitude == origMag, "Assert Fails");

          vec.cForceAxisA -= (pDelta.cForceAxisA);
          vec.cForceAxisB -= (pDelta.cForceAxisB);

          double newAngle = (origAngle - vec.ForceHorizontalAngle);

          span.CoordinateA -= newAngle;
          span.SetValue("SpanDistanceInInches", vec.ForceHorizontalMagnitude);
        }
      }

      // The recursion visits every descendant, so anchors and spans below intermediate elements
      // are also adjusted.
      foreach (PPLElement pChild in pElem.Children)
        RepositionPole(pChild, pDelta, pLeaveGuyAnchorsAtCurrentPositions);
    }

    #endregion
  }
}
