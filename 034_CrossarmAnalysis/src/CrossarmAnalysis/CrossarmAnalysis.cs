/*
 * Builds the crossarm part of a pole report in a MigraDoc document. It writes a status summary
 * table with one row per crossarm, and after it a detailed table for each crossarm.
 * BuildCrossarmAnalysisReport gathers loadcases and crossarms from the pole, or from the structure
 * and each pole of a multi-pole structure. For each arm it keeps the loadcase with the highest
 * percentage of total capacity, writes the summary row, and hands the chosen load info to
 * RenderCrossarmAnalysisInfo. That method lays out arm checks, connection checks and insulator
 * loads on a seven-column grid through the AddRow helpers. It embeds a plan-view PNG that
 * DrawPlanViewWithCompass draws with System.Drawing into the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using LanlaNex;
using static LanlaNex.ReportItems;
using OCalcLE_Engine;
using Color = MigraDocCore.DocumentObjectModel.Color;


namespace CrossarmAnalysis
{
  /// <summary>
  /// Holds one pole, its constants and the main object for a single report run; cCarmIdx keeps
  /// growing across DrawPlanViewWithCompass calls, so each crossarm image in one run gets its own
  /// file name.
  /// </summary>
  class CrossarmAnalysis
  {
    #region " Variables "

    public string ClipboardText
    {
      // Returns the current content of cClipboardText as a new string on each read.
      get { return cClipboardText.ToString();  }
    }
    private PPLMain cPPLMain;
    private PPLPole cPole;
    private string cFileName = string.Empty;
    private LoadAnalysisConstants cLAC;
    private Table cSummaryTable;
    private StringBuilder cClipboardText = new StringBuilder();
    /// <summary>
    /// Next three-digit suffix for the temp PNG name; starting at 1 makes the first image
    /// CrossArm001.png, and each DrawPlanViewWithCompass call consumes one value.
    /// </summary>
    private int cCarmIdx = 1;

    /// <summary>
    /// Multiplies the 2-inch nominal width of the four wide detail columns, giving 1.304 inches
    /// each.
    /// </summary>
    private const double cPageScale = 0.652d;
    private const double cImageScale = 0.89d;
    /// <summary>
    /// Set at the start of BuildCrossarmAnalysisReport and read by RenderCrossarmAnalysisInfo to
    /// choose the loadcase row label.
    /// </summary>
    private bool cUseWorstLoadcase;

    private const Orientation cPageOrientation = Orientation.Portrait;

    #endregion // Private Members

    #region Public Methods

    /// <summary>
    /// Only stores references; pLAC is read later for the wind override in each detail table, while
    /// the per-loadcase analysis builds its own constants.
    /// </summary>
    public CrossarmAnalysis(PPLPole pPole, LoadAnalysisConstants pLAC, string pFileName, PPLMain pPPLMain)
    {
      cPPLMain = pPPLMain;
      cPole = pPole;
      cLAC = pLAC;
      cFileName = pFileName;
    }

    /// <summary>
    /// The summary table is added to the section first and its rows are appended while detail
    /// tables follow it in the flow; because the table object stays where it was added, every
    /// summary row still renders above all detail tables.
    /// </summary>
    public void BuildCrossarmAnalysisReport(Document pDocument, bool pUseWorstLoadcase)
    {


      cUseWorstLoadcase = pUseWorstLoadcase;

      Section wSection = null;

      // Create standard header
      wSection = cPPLMain.BuildStandardReportHeader(pDocument, "Crossarm Analysis", true);
      wSection.PageSetup.Orientation = cPageOrientation;

      Paragraph wParagraph = null;
      // An empty paragraph whose blue top border draws the rule under the standard header.
      wParagraph = wSection.AddParagraph("\n");
      wParagraph.Format.Borders.Top.Color = Colors.Blue;
      wParagraph.Format.Borders.Top.Width = new Unit(0.025d, UnitType.Inch);

      Table wTable = wSection.AddTable();
      wTable.Format.Font.Size = 9.5;
      wTable.Style = "Summary";

      // Light gray hairline borders, with rows defaulting to 0.19 inch and vertically centred,
      // matching the detail tables built later.
      wTable.Borders.Color = Colors.LightGray;
      wTable.Borders.Width = 0.163d;
      wTable.Borders.Left.Width = 0.163d;
      wTable.Borders.Right.Width = 0.163d;
      wTable.Rows.LeftIndent = 0;
      wTable.Rows.Height = new Unit(0.19d, UnitType.Inch);
      wTable.Rows.VerticalAlignment = VerticalAlignment.Center;


      Column wColumn = null;
      // Two columns of about 6.33 inches in total: crossarm label on the left, status centred on
      // the right.
      wColumn = wTable.AddColumn(new Unit(4.37492d, UnitType.Inch));
      wColumn.Format.Alignment = ParagraphAlignment.Left;
      wColumn = wTable.AddColumn(new Unit(1.956d, UnitType.Inch));
      wColumn.Format.Alignment = ParagraphAlignment.Center;

      // Title Text
      Row wRow = wTable.AddRow();
      // MergeRight = 1 stretches the title cell over both columns.
      wRow.Cells[0].MergeRight = 1;
      wRow.Format.Alignment = ParagraphAlignment.Center;
      wRow.Format.Font.Size = 14;

      wRow.Cells[0].AddParagraph("Status Summary by Crossarm");
      wRow.Shading.Color = Colors.SkyBlue;

      cSummaryTable = wTable;

      // Get all the loadcases for this pole
      List<PPLEnvironment> wLoadCaseList = new List<PPLEnvironment>();
      // Get all the crossarms for this pole
      List<PPLCrossArm> wCrossarmList = new List<PPLCrossArm>();
      // For a multi-pole structure, loadcases and crossarms are read from the structure's
      // children, plus crossarms directly under each of its poles; otherwise only the pole's own
      // children are scanned.
      if (cPole.Parent is PPLMultiPoleStructure)
      {
        foreach (PPLElement sChild in cPole.Parent.Children)
        {
          if (sChild is PPLEnvironment)
          {
            wLoadCaseList.Add(sChild as PPLEnvironment);
          }
          else if (sChild is PPLCrossArm)
          {
            // Children whose TypeString is "PoleExtension" are left out of the crossarm list.
            if (sChild.TypeString != "PoleExtension")
            {
              wCrossarmList.Add(sChild as PPLCrossArm);
            }
          }
          else if (sChild is PPLPole)
          {
            foreach (PPLElement gChild in sChild.Children)
            {
              if (gChild is PPLCrossArm)
              {
                  if (gChild.TypeString != "PoleExtension")
                  {
                    wCrossarmList.Add(gChild as PPLCrossArm);
                  }
              }
            }
          }
        }
      }
      else
      {
        foreach (PPLElement sChild in cPole.Children)
        {
          if (sChild is PPLEnvironment)
          {
            wLoadCaseList.Add(sChild as PPLEnvironment);
          }
          else if (sChild is PPLCrossArm)
          {
            if (sChild.TypeString != "PoleExtension")
            {
              wCrossarmList.Add(sChild as PPLCrossArm);
            }
          }
        }
      }

      // If we didn't hit any loadcases, that means it hasn't been run
      if (wLoadCaseList.Count < 1)
      {
        // The method ends here, so the section keeps only the summary title row and this message.
        string wErrorString = "*** ERROR, NO LOADCASES  ***";
        wParagraph = wSection.AddParagraph(wErrorString);
        wParagraph.Format.Font.Size = 20;
        return;
      }


      // Without the worst-case option the list shrinks to the single current loadcase; if none is
      // current, the loop finds nothing, all loadcases stay, and the worst of them is still
      // reported.
      if (!pUseWorstLoadcase)
      {
        // Filter out the current loadcase and only use it
        for (int i = 0; i < wLoadCaseList.Count; i++)
        {
          if (cPPLMain.IsCurrentLoadCase(wLoadCaseList[i]))
          {
            PPLEnvironment wCurrEnv = wLoadCaseList[i];
            // Clearing the list inside the loop is fine because the loop breaks right after the
            // match is re-added.
            wLoadCaseList.Clear();
            wLoadCaseList.Add(wCurrEnv);
            break;
          }
        }
      }

      // Sort the crossarms from the top of the structure to the bottom
      wCrossarmList.Sort(CrossarmSort);


      foreach (PPLCrossArm sCrossarm in wCrossarmList)
      {
        bool wIsPoleExtension = (sCrossarm.TypeString == "Pole Extension")? true : false;
        if (wIsPoleExtension)
          continue;

        // NaN means nothing has been chosen yet, so the first loadcase is always taken, whatever
        // its percentage.
        double wHighestLoad = Double.NaN;
        CrossArmLoadInfo wHighCali = null;
        PPLEnvironment wHighEnv = null;
        CrossArmLoadInfo.CrossArmLoad wHighCrossArmLoad = null;

        // Go through each load case and keep the one with the highest utilization
        foreach (PPLEnvironment sLoadCase in wLoadCaseList)
        {
          // Each loadcase gets its own constants and a fresh copy of the arm; the coordinate and
          // tension resets below act on the copy, not on sCrossarm.
          LoadAnalysisConstants wTempLAC = new LoadAnalysisConstants(sLoadCase);
          PPLCrossArm wCrossarm = (PPLCrossArm)sCrossarm.CopyElement();

          // Guys are read from the original arm and passed in with the copy, together with the
          // main object's current pole load info.
          List<PPLGuyBrace> wGuys = sCrossarm.GetCrossArmGuys();

          wCrossarm.CoordinateA = sCrossarm.GetRealWorldCoordinateA();

          wCrossarm.ResetAppliedTension();


          CrossArmLoadInfo wCALI = wCrossarm.GetCrossArmLoadInfo(wTempLAC, wGuys, cPPLMain.CurrentPoleLoadInfo);
          
          // Load at the pole from the basic forces; its PercentOfTotalCapacity is the single value
          // compared across loadcases.
          CrossArmLoadInfo.CrossArmLoad wCrossArmLoad = wCALI.CrossArmLoadAtPole(wCrossarm, wCALI.cForces.cBasicForces);
          double wTemp = wCALI.PercentOfTotalCapacity(wCrossArmLoad);

          // Strict greater-than keeps the earlier loadcase on ties; percentages 0.8, 1.1, 1.1 pick
          // the second loadcase.
          if ((Double.IsNaN(wHighestLoad)) || wTemp > wHighestLoad)
          {
            wHighestLoad = wTemp;
            wHighCali = wCALI;
            wHighCrossArmLoad = wCrossArmLoad;
            wHighEnv = sLoadCase;
          }
        }  // End going through each loadcase

        wRow = wTable.AddRow();
        wRow.Shading.Color = Colors.LightCyan;
        // Label is the arm name, " @ ", and its height above ground converted to feet or metres
        // with one decimal, followed by ' or " m" by unit convention.
        String wLabel = sCrossarm.DisplayedName() + " @ ";
        wLabel += ReportingUnitsConversion.InchesAsFeetOrMeters(sCrossarm.GetRealWorldHeightFromGL()).ToString("0.0");
        if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
        {
          wLabel += " m";
        }
        else
        {
          wLabel += "'";
        }
        wRow.Cells[0].AddParagraph(wLabel);


        // Both ratios come from the chosen loadcase only, and a ratio of exactly 1.0 already
        // counts as over capacity.
        double wArmUt = wHighCali.PercentOfArmCapacity(wHighCrossArmLoad);
        double wConnUt = wHighCali.PercentOfAllowableConnectionLoad(wHighCrossArmLoad);

        if ((wArmUt >= 1d) || (wConnUt >= 1d))
        {
          if((wArmUt >=1d)&&(wConnUt >= 1d))
          {
            wRow.Cells[1].AddParagraph("Arm Over Capacity\nConnection Over Capacity");
          }
          else if((wArmUt >=1d))
          {
            wRow.Cells[1].AddParagraph("Arm Over Capacity");
          }
          else
          {
            wRow.Cells[1].AddParagraph("Connection Over Capacity");
          }

          // If it's too big it should come up red (NO)
          wRow.Cells[1].Shading.Color = Colors.Pink;
        }
        else
        {
          // All that it's good to be should be green
          wRow.Cells[1].AddParagraph("Adequate");
          wRow.Cells[1].Shading.Color = Colors.LightGreen;

        }



        cSummaryTable = wTable;

        // Blank lines separate the summary and each detail table in the section flow.
        wSection.AddParagraph("\n\n");

        // wHighCali.cCrossArm is the analysed copy; the original arm supplies the name, height,
        // children and attributes used in the detail table and drawing.
        RenderCrossarmAnalysisInfo(wSection, sCrossarm, wHighCali.cCrossArm, wHighCali, wHighEnv, wHighCrossArmLoad);
      }  // End going through each crossarm
    }


    #endregion // Public Methods

    #region Private Methods


    /// <summary>
    /// Builds one seven-column detail table: three 0.372-inch columns used for insulator and span
    /// numbering, then four 1.304-inch columns; labels span columns up to index 3 and values sit in
    /// 4 to 6, as the AddRow helpers expect. Rows follow in this order: title, plan view, loadcase,
    /// wind, allowable stress, arm check, moments, connection loads and check, then one block per
    /// insulator with its spans.
    /// </summary>
    private void RenderCrossarmAnalysisInfo(Section pSection, PPLCrossArm pCarmOrig, PPLCrossArm pCarmCopy, CrossArmLoadInfo pCali, PPLEnvironment pEnv, CrossArmLoadInfo.CrossArmLoad pCrossArmLoad)
    {
      // Imperial suffixes by default, replaced when the grid units are metric; the numbers
      // themselves go through ReportingUnitsConversion so value and suffix agree.
      string wFtLbsString = " ft-lbs";
      string wLbsString = " lbs";
      string wPsiString = " psi";

      if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
      {
        wFtLbsString = " N-m";
        wLbsString = " N";
        wPsiString = " kPa";
      }
      
      // Constants for the chosen loadcase, used later for the isolated insulator and span force
      // summaries.
      LoadAnalysisConstants wl = new LoadAnalysisConstants(pEnv);


      Table wTable = pSection.AddTable();
      wTable.Style = "Table";
      wTable.Format.Font.Size = 9.5;

      wTable.Borders.Color = Colors.LightGray;
      wTable.Borders.Width = 0.163d;
      wTable.Borders.Left.Width = 0.163d;
      wTable.Borders.Right.Width = 0.163d;

      wTable.Rows.LeftIndent = 0;
      wTable.Rows.Height = new Unit(0.19d, UnitType.Inch);
      wTable.Rows.VerticalAlignment = VerticalAlignment.Center;

      Column wColumn = null;
      for (int i = 0; i < 3; i++)
      {
        wColumn = wTable.AddColumn(new Unit(0.37164d, UnitType.Inch));
        wColumn.Format.Alignment = ParagraphAlignment.Center;
      }
      for (int i = 0; i < 3; i++)
      {
        wColumn = wTable.AddColumn(new Unit(2d * cPageScale, UnitType.Inch));
        wColumn.Format.Alignment = ParagraphAlignment.Right;
      }

      wColumn = wTable.AddColumn(new Unit(2d * cPageScale, UnitType.Inch));
      wColumn.Format.Alignment = ParagraphAlignment.Center;

      // Must equal the number of columns added above, since merges use it to reach the last
      // column.
      int wColumnCount = 7;

      Row wRow = null;

      // Crossarm name Title
      wRow = wTable.AddRow();
      // KeepWith 8 asks the renderer to keep the title on the same page as the next eight rows,
      // covering the image and the first result rows.
      wRow.KeepWith = 8;
      wRow.Format.Alignment = ParagraphAlignment.Center;
      wRow.Format.Font.Bold = false;
      wRow.Format.Font.Size = 14;
      wRow.Shading.Color = new Color(204, 255, 255);
      string wCarmLabel = pCarmOrig.DisplayedName() + " @ ";
      double wHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(pCarmOrig.GetRealWorldHeightFromGL());
      wCarmLabel += wHeight.ToString("0.0");
      if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
      {
        wCarmLabel += " m";
      }
      else
      {
        wCarmLabel += "'";
      }
      wRow.Cells[0].AddParagraph(wCarmLabel);
      wRow.Cells[0].Format.Font.Italic = true;
      wRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
      wRow.Cells[0].MergeRight = wColumnCount - 1;

      // Compass Image
      wRow = wTable.AddRow();
      wRow.Format.Alignment = ParagraphAlignment.Center;
      // Draws a 534 by 178 pixel PNG and returns the temp path that AddImage loads below.
      string wImagePath = DrawPlanViewWithCompass(pCarmOrig, new Size(534, 178));

      wRow.Shading.Color = new Color(255, 255, 255);
      Paragraph wImageContainer = wRow.Cells[0].AddParagraph();
      wImageContainer.Format.Alignment = ParagraphAlignment.Center;
      wImageContainer.AddImage(wImagePath);
      wRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
      wRow.Cells[0].MergeRight = wColumnCount - 1;

      string wLabel;
      if (cUseWorstLoadcase)
      {
        wLabel = "Worst LoadCase:";
      }
      else
      {
        wLabel = "LoadCase:";
      }

      // pEnv is the loadcase chosen in BuildCrossarmAnalysisReport; the label depends on
      // cUseWorstLoadcase.
      AddRowOneVal(wTable, 0, wLabel, Colors.LightCyan, pEnv.DisplayedName(), Colors.LightYellow, true);

      // Add wind info
      if (cLAC.cOverrideWind)
      {
        // When the constructor's constants override wind, their fixed angle is shown instead of
        // the arm's worst angle; both are in radians and printed in degrees.
        AddRowOneVal(wTable, 0, "Overridden Wind Angle: ", Colors.LightCyan, ReportParameters.RadiansToDegrees(cLAC.cOverrideWindAngle).ToString("0.0") + " degrees", Colors.LightYellow, false);
      }
      else
      {
        AddRowOneVal(wTable, 0, "Worst Wind Angle for Crossarm: ", Colors.LightCyan, ReportParameters.RadiansToDegrees(pCali.worstAngle_CrossArmAnalysis).ToString("0.0") + " degrees", Colors.LightYellow, false);
      }


      // The method label text is read from the original arm's attributes, while the switch below
      // branches on the load info's AnalysisMethod.
      AddRowOneVal(wTable, 0, "Analysis Method Applied:", Colors.LightBlue, pCarmOrig.GetValueString("Analysis Method"), Colors.SkyBlue, false);
      AddRowThreeVals(wTable, 0, "", Colors.LightBlue, "Modulus of Rupt", Colors.LightBlue, "Strength Factor", Colors.LightBlue, "Allowable Stress", Colors.LightBlue, true);
      wLabel = "Allowable Capacity:";
      // Allowable stress is modulus of rupture times strength factor, for example 8000.0 psi X
      // 0.50 = 4000.0 psi; only the stresses are unit-converted, the factor prints as is.
      AddRowThreeVals(wTable, 0, wLabel, Colors.LightBlue, ReportingUnitsConversion.PsiOrKpa(pCali.StressCapacityUnfactored).ToString("0.0") + wPsiString, Colors.SkyBlue, " X " + pCali.CrossarmSF.ToString("0.00"), Colors.SkyBlue, " = " + ReportingUnitsConversion.PsiOrKpa(pCali.StressCapacityUnfactored * pCali.CrossarmSF).ToString("0.0") + wPsiString, Colors.SkyBlue, true);

      // Arm analysis
      try
      {

        // An exception inside this block ends the arm check rows early, and rendering carries on
        // with the moment rows.
        switch (pCali.AnalysisMethod)
        {
          case CrossArmLoadInfo.ANALYSIS_METHOD.Simplified:
            {
              double wCapacityAllowable = pCali.StressCapacityUnfactored * pCali.CrossarmSF;
              // Combined stress: each moment times 12 over its section modulus, plus compression
              // over area. Example: Mv 500 and Sv 30 give 200, Ml 100 and Sh 20 give 60, 300 over
              // area 15 adds 20, so 280 psi against 4000 psi shows 0.07.
              double wActualBendingStress = (Math.Abs(pCrossArmLoad.cVerticalMomentInArm) * 12 / pCali.SectionModulusVertical + (Math.Abs(pCrossArmLoad.cLongitudinalMomentInArm) * 12) / pCali.SectionModulusHorizontal + (pCrossArmLoad.cCompressionInArm / pCali.AreaOfCrossarmSection));
              double wPercentUtilization = wActualBendingStress / wCapacityAllowable;
              string wPercentString = wPercentUtilization.ToString("0.00");


              // Mark it red if overCap
              Color wRatioColor = Colors.LightGreen;
              if (wPercentUtilization >= 1d)
              {
                wRatioColor = Colors.Pink;
              }

              AddRowThreeVals(wTable, 0, "Arm Actual Stress:", Colors.Silver, ReportingUnitsConversion.PsiOrKpa(wActualBendingStress).ToString("0.0") + wPsiString, wRatioColor, "Result:", Colors.Silver, wPercentString, wRatioColor, true);

              break;
            }
          case CrossArmLoadInfo.ANALYSIS_METHOD.ThreeD_Redline:
            {
              // Each moment is checked alone against its own capacity, and the larger ratio is
              // also shown; 0.60 and 0.90 give a worst of 0.90.
              double wVerticalRatio = Math.Abs(pCrossArmLoad.cVerticalMomentInArm) / pCali.VerticalBendingMomentCapacity;
              double wLongitudinalRatio = Math.Abs(pCrossArmLoad.cLongitudinalMomentInArm) / pCali.LongitudinalBendingMomentCapacity;
              double wWorstArmRatio = Math.Max(wVerticalRatio, wLongitudinalRatio);



              Color wArmVertColor = Colors.LightGreen;
              if (wVerticalRatio >= 1d)
              {
                wArmVertColor = Colors.Pink;
              }

              Color wArmLongColor = Colors.LightGreen;
              if (wLongitudinalRatio >= 1d)
              {
                wArmLongColor = Colors.Pink;
              }

              Color wArmWorstColor = Colors.LightGreen;
              if (wWorstArmRatio >= 1d)
              {
                wArmWorstColor = Colors.Pink;
              }

              AddRowThreeVals(wTable, 0, "", Colors.Silver, "Vertical", wArmVertColor, "Longitudinal", wArmLongColor, "Worst", wArmWorstColor, true);
              AddRowThreeVals(wTable, 0, "", Colors.Silver, wVerticalRatio.ToString("0.00"), wArmVertColor, wLongitudinalRatio.ToString("0.00"), wArmLongColor, wWorstArmRatio.ToString("0.00"), wArmWorstColor, true);

              break;
            }
          case CrossArmLoadInfo.ANALYSIS_METHOD.Redline:
          default:
            {
              // Interaction of the vertical and longitudinal moments
              double wArmInteraction = Math.Abs(pCrossArmLoad.cVerticalMomentInArm) / pCali.VerticalBendingMomentCapacity + Math.Abs(pCrossArmLoad.cLongitudinalMomentInArm) / pCali.LongitudinalBendingMomentCapacity;

              Color wArmInteractionColor = Colors.LightGreen;
              if (wArmInteraction >= 1d)
              {
                wArmInteractionColor = Colors.Pink;
              }

              AddRowOneVal(wTable, 0, "Arm Interaction:", Colors.Silver, wArmInteraction.ToString("0.00"), wArmInteractionColor, true);

              break;
            }

        }
      }
      catch
      {
      }


      // These rows print for every method; transverse moment capacity and moment are not computed
      // here and show N/A.
      AddRowThreeVals(wTable, 0, "", Colors.Silver, "Vertical", Colors.Silver, "Longitudinal", Colors.Silver, "Transverse", Colors.Silver, true);
      AddRowThreeVals(wTable, 0, "Moment Capacity:", Colors.Silver, ReportingUnitsConversion.FootLbsOrNewtonMeters(pCali.VerticalBendingMomentCapacity).ToString("0.0") + wFtLbsString, Colors.LightYellow, ReportingUnitsConversion.FootLbsOrNewtonMeters(pCali.LongitudinalBendingMomentCapacity).ToString("0.0") + wFtLbsString, Colors.LightYellow, "N/A", Colors.LightYellow, true);
      AddRowThreeVals(wTable, 0, "Moment in Arm:", Colors.Silver, ReportingUnitsConversion.FootLbsOrNewtonMeters(pCrossArmLoad.cVerticalMomentInArm).ToString("0.0") + wFtLbsString, Colors.LightGoldenrodYellow, ReportingUnitsConversion.FootLbsOrNewtonMeters(pCrossArmLoad.cLongitudinalMomentInArm).ToString("0.0") + wFtLbsString, Colors.LightGoldenrodYellow, "N/A", Colors.LightGoldenrodYellow, true);
      // Allowable connection loads come as preformatted strings from the load info, so no unit
      // conversion is applied in this row.
      AddRowThreeVals(wTable, 0, "Allowable Connection Load:", Colors.Silver, pCali.AllowableLoadTransverseString, Colors.LightYellow, pCali.AllowableLoadLongitudinalString, Colors.LightYellow, pCali.AllowableLoadTransverseString, Colors.LightYellow, true);

      // A longitudinal force at or below zero on a single arm prints as "In Compression"; when
      // Count is above 1 the signed value is always printed.
      string wTempLong = "In Compression";

      // Count above 1 marks a double arm; the exact count beyond that is not used.
      int wMultiArmNumber = (pCarmOrig.GetValueInt("Count") > 1) ? 2 : 1;

      if ((pCrossArmLoad.cLongitudinalForceAtConnection > 0d) || (wMultiArmNumber > 1))
      {
        wTempLong = ReportingUnitsConversion.PoundsOrNewtons(pCrossArmLoad.cLongitudinalForceAtConnection).ToString("0.0") + wLbsString;
      }


      AddRowThreeVals(wTable, 0, "Load on Connection:", Colors.Silver, ReportingUnitsConversion.PoundsOrNewtons(pCrossArmLoad.cVerticalForceAtConnection).ToString("0.0") + wLbsString, Colors.LightGoldenrodYellow, wTempLong,Colors.LightGoldenrodYellow, ReportingUnitsConversion.PoundsOrNewtons(pCrossArmLoad.cTransverseForceAtConnection).ToString("0.0") + wLbsString, Colors.LightGoldenrodYellow, true);

      try
      {
        // The connection check runs only when both allowables exceed 0.01, which keeps the
        // divisions below away from zero or missing allowables.
        if ((pCali.AllowableLoadTransverse > 0.01) && (pCali.AllowableLoadLongitudinal > 0.01))
        {
          switch (pCali.AnalysisMethod)
          {
            // Simplified uses the same check as redline
            case CrossArmLoadInfo.ANALYSIS_METHOD.Simplified:
            case CrossArmLoadInfo.ANALYSIS_METHOD.Redline:
            default:
              double wVertSquared = Math.Pow(pCrossArmLoad.cVerticalForceAtConnection, 2);
              double wTransSquared = Math.Pow(pCrossArmLoad.cTransverseForceAtConnection, 2);
              double wLongitudinalForce = pCrossArmLoad.cLongitudinalForceAtConnection;

              // Vertical and transverse combine as a vector against the transverse allowable, and
              // positive longitudinal force adds linearly for single arms only. Example: V 300 and
              // T 400 give 500 over 1000 = 0.50, L 200 over 800 adds 0.25, result 0.75.
              double wCombinedRatio = (Math.Sqrt(wTransSquared + wVertSquared)) / pCali.AllowableLoadTransverse;
              if ((wLongitudinalForce > 0) && ((pCarmOrig.GetValueInt("Count")) < 2))
              {
                wCombinedRatio += Math.Abs(wLongitudinalForce) / pCali.AllowableLoadLongitudinal;
              }

              Color wCombinedColor = Colors.LightGreen;
              if (wCombinedRatio >= 1d)
              {
                wCombinedColor = Colors.Pink;
              }

              AddRowOneVal(wTable, 0, "Connection Interaction:", Colors.Silver, wCombinedRatio.ToString("0.00"), wCombinedColor, true);

              break;

            case CrossArmLoadInfo.ANALYSIS_METHOD.ThreeD_Redline:

              //    Fvi/Fvc + Fti/Ftc + Fli/Flc <= 1

              double wVertRatio = Math.Abs(pCrossArmLoad.cVerticalForceAtConnection) / pCali.AllowableLoadTransverse;
              // Each connection force is divided by its allowable separately, with vertical using
              // the transverse allowable; the three ratios are printed side by side, each coloured
              // by its own value.
              double wLongRatio = Math.Abs(pCrossArmLoad.cLongitudinalForceAtConnection) / pCali.AllowableLoadLongitudinal;
              double wTransRatio = Math.Abs(pCrossArmLoad.cTransverseForceAtConnection) / pCali.AllowableLoadTransverse;

              Color wVrtC = Colors.LightGreen;
              if (wVertRatio >= 1d)
              {
                wVrtC = Colors.Pink;
              }
              Color wLgC = Colors.LightGreen;
              if (wLongRatio >= 1d)
              {
                wLgC = Colors.Pink;
              }

              Color wTrC = Colors.LightGreen;
              if (wTransRatio >= 1d)
              {
                wTrC = Colors.Pink;
              }


              AddRowThreeVals(wTable, 0, "", Colors.Silver, "Vertical", wVrtC, "Longitudinal", wLgC, "Transverse", wTrC, true);
              AddRowThreeVals(wTable, 0, "At Connection:", Colors.Silver, wVertRatio.ToString("0.00"), wVrtC, wLongRatio.ToString("0.00"), wLgC, wTransRatio.ToString("0.00"), wTrC, true);

              break;

          }


        }
      }
      catch
      {
      }

      // Go through the insulators on this crossarm:


      // Grab up all the insulators so we can sort them left to right
      List<PPLInsulator> wInsulators = new List<PPLInsulator>();
      // Insulators are gathered and sorted with the same comparer the drawing uses, so the numbers
      // in this table match the numbered circles in the plan view.
      foreach (PPLElement sChild in pCarmOrig.Children)
      {
        if (sChild is PPLInsulator)
        {
          wInsulators.Add((PPLInsulator)sChild);
        }
      }
      wInsulators.Sort(InsulatorSort);
      int wInsulatorCount = 0;
      foreach (PPLInsulator sIn in wInsulators)
      {
        // Grab up the spans so we can see how many we have to deal with
        List<PPLSpan> wSpans = new List<PPLSpan>();
        // Spans are counted first because the row merges below depend on how many there are.
        foreach (PPLElement sChild in sIn.Children)
        {
          if (sChild is PPLSpan)
          {
            wSpans.Add((PPLSpan)sChild);
          }
        }

        // The total starts with the insulator's own isolated force summary; span summaries are
        // added only after tensions are equalised.
        LoadComponent wTotalInsulatorLoad = new LoadComponent();
        // Need to get the insulator load as an isolated quantity
        ForceSummary wTempFS = sIn.BuildForceSummary(wl, PPLElement.FORCE_SUMMARY_MODE.Isolated);
        wTotalInsulatorLoad.Plus(wTempFS);
        
        // Need to mark the individual spans as calculated and debalance 
        foreach (PPLElement sChild in sIn.Children)
        {
          // Stop processing spans with parents of spans and add them to the total list
          if (sChild is PPLSpan && !(sChild.Parent is PPLSpanBundle))
          {
           ((PPLSpan)sChild).PrepareForBuildForceSummary(wl, PPLElement.FORCE_SUMMARY_MODE.Isolated);
          }
        }

        // Descramble the tensions
        sIn.EquilizeTensions();

        // OK, now that we've arranged spans, add them to the summary as well.
        foreach (PPLElement sChild in sIn.Children)
        {
          // Stop processing spans with parents of spans and add them to the total list
          if (sChild is PPLSpan && !(sChild.Parent is PPLSpanBundle))
          {
            // Span summaries are built after PrepareForBuildForceSummary and EquilizeTensions have
            // run; spans whose parent is a span bundle are skipped in both loops.
            ForceSummary wrFS = sChild.BuildForceSummary(wl, PPLElement.FORCE_SUMMARY_MODE.Isolated);
            wTotalInsulatorLoad.Plus(wrFS);
          }
        }

        // Figure out the force on the insulator base
        // Because we use the load on insulator which doesn't transfer moment, we use the insulator angle
        double wVertAngle = (pCarmOrig.GetRealWorldCoordinateA() + (90d * Math.PI / 180d));
        double wTransverse = wTotalInsulatorLoad.RelativeMagnitude(wVertAngle);
        double wLongitudinal = wTotalInsulatorLoad.RelativeMagnitude(pCarmOrig.GetRealWorldCoordinateA());


        // Pin, post, davit, extension can transfer moment
        string wInsType = sIn.GetValueAndConvertToString("Type");
        // Types listed below get a moment row; any other type, including an empty string, gets a
        // tip-load row and a note instead.
        bool wIsMomentCapable = false;
        switch (wInsType)
        {
          case "Pin":
          case "Post":
          case "Davit":
          case "Extension":
          case "Spool":
          case "J-Hook":
          case "Bolt":
            {
              wIsMomentCapable = true;
              break;
            }
          default:
            {
              wIsMomentCapable = false;
              break;
            }
        } // end check insulator type for moment capability


        wRow = wTable.AddRow();
        if (wIsMomentCapable)
        {
          // The number cell covers this row, the column header row, the load row, the moment row
          // or the tip and note rows, and one row per span. With 2 spans a moment-capable
          // insulator has 1+1+1+1+2 = 6 rows, MergeDown 5; otherwise 7 rows, MergeDown 6.
          wRow.Cells[0].MergeDown = (wSpans.Count + 1 + 3) - 1;
        }
        else
        {
          wRow.Cells[0].MergeDown = (wSpans.Count + 1 + 4) - 1;
        }
        wRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;
        wRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
        wRow.Shading.Color = new Color(255, 255, 221);
        wRow.Format.Font.Size = 12;
        wInsulatorCount++;
        wRow.Cells[0].AddParagraph(wInsulatorCount.ToString());
        // The name spans columns 1 to 6, since column 0 is covered by the merged number cell.
        wRow.Cells[1].MergeRight = wColumnCount - 2;
        wRow.Cells[1].AddParagraph(sIn.DisplayedName());


        // Offset 1 keeps these rows clear of column 0, which the merged insulator number occupies.
        AddRowThreeVals(wTable, 1, "", Colors.Silver, "Vertical", Colors.Silver, "Longitudinal", Colors.Silver, "Transverse", Colors.Silver, true);






        // Vertical is the summed vertical force; longitudinal and transverse are the projections
        // computed above.
        AddRowThreeVals(wTable, 1, "Load at Insulator Base:", Colors.Silver, ReportingUnitsConversion.PoundsOrNewtons(wTotalInsulatorLoad.cForceVertical).ToString("0.0") + wLbsString, Colors.LightSeaGreen, ReportingUnitsConversion.PoundsOrNewtons(wLongitudinal).ToString("0.0") + wLbsString, Colors.LightSeaGreen, ReportingUnitsConversion.PoundsOrNewtons(wTransverse).ToString("0.0") + wLbsString, Colors.LightSeaGreen, true);

        

        if (wIsMomentCapable)
        {
          // Moment is force times insulator length in feet: an 18-inch insulator is 1.5 ft, so 200
          // lbs longitudinal gives 300 ft-lbs; the vertical column prints N/A.
          double wInsLengthInFt = sIn.LengthInInches / 12d;
          // Moments
          double wLongMoment = wInsLengthInFt * wLongitudinal;
          double wTransMoment = wInsLengthInFt * wTransverse;

          AddRowThreeVals(wTable, 1, "Moment at Insul Base:", Colors.Silver, "N/A", Colors.LightSeaGreen, ReportingUnitsConversion.FootLbsOrNewtonMeters(wLongMoment).ToString("0.0") + wFtLbsString, Colors.LightSeaGreen, ReportingUnitsConversion.FootLbsOrNewtonMeters(wTransMoment).ToString("0.0") + wFtLbsString, Colors.LightSeaGreen, true);
        }
        else
        {
          // Magnitude of forces at Insulator base
          AddRowOneVal(wTable, 1, "Load at Insulator Tip:", Colors.Silver, ReportingUnitsConversion.PoundsOrNewtons(Math.Sqrt(Math.Pow(wTotalInsulatorLoad.ForceHorizontalMagnitude, 2) + Math.Pow(wTotalInsulatorLoad.cForceVertical, 2))).ToString("0.0") + wLbsString, Colors.LightSeaGreen, true);
          // The tip load above is the vector magnitude of horizontal and vertical force, so 300
          // and 400 give 500; this note is the extra row counted in the non-moment MergeDown.
          AddRowInfo(wTable, 1, "*NOTE* " + wInsType + " insulators do not transfer moment to the crossarm.", Colors.LightSeaGreen, true);
        }


        // Now add in the info for spans:

        int wSpanCounter = 0;
        // One row per span; the first also starts a "Span" cell in column 1 that merges down over
        // all span rows, and each span name spans columns 2 to 6.
        foreach (PPLSpan sSpan in wSpans)
        {
          wRow = wTable.AddRow();
          if (wSpanCounter == 0)
          {
            wRow.Cells[1].MergeDown = wSpans.Count - 1;
            wRow.Cells[1].VerticalAlignment = VerticalAlignment.Center;
            wRow.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            wRow.Shading.Color = new Color(255, 238, 238);
            wRow.Cells[1].AddParagraph("Span");
          }
          wRow.Cells[2].MergeRight = wColumnCount - 3;
          wRow.Cells[2].AddParagraph(sSpan.DisplayedName());
          wRow.Shading.Color = new Color(255, 238, 238);

          wSpanCounter++;
        }
      }

    } // End RenderCrossarmAnalysisInfo





    /// <summary>
    /// Adds a single text cell from pOffset to the last column in 8-point type; with 7 columns and
    /// offset 1 it merges right by 5. pSkipBottom clears the bottom border so consecutive rows read
    /// as one block.
    /// </summary>
    private void AddRowInfo(Table pTable, int pOffset, string pLabelText, Color pLabelColor, bool pSkipBottom)
    {
      int pValueCount = pTable.Columns.Count;
      Row wRow = null;
      Paragraph wParagraph = null;
      wRow = pTable.AddRow();

      if (pSkipBottom)
      {
        wRow.Borders.Bottom.Clear();
      }

      wRow.Format.Alignment = ParagraphAlignment.Left;
      wRow.Shading.Color = pLabelColor;
      wRow.Cells[pOffset].Format.Alignment = ParagraphAlignment.Right;
      wRow.Cells[pOffset].MergeRight = pValueCount - 1 - pOffset;
      wRow.Cells[pOffset].Shading.Color = pLabelColor;
      wRow.Cells[pOffset].Format.Alignment = ParagraphAlignment.Left;
      wRow.Cells[pOffset].Format.Font.Size = 8;
      wParagraph = wRow.Cells[pOffset].AddParagraph();
      wParagraph.AddText(pLabelText);


    }

    /// <summary>
    /// Writes a label in cells pOffset to 3 and one value merged over cells 4 to the last, merging
    /// right by 2 with 7 columns. The whole row is shaded with the value colour first, then the
    /// label cell is recoloured.
    /// </summary>
    private void AddRowOneVal(Table pTable, int pOffset, string pLabelText, Color pLabelColor, string pValueText, Color pValueColor, bool pSkipBottom)
    {
      int pValueCount = pTable.Columns.Count;
      Row wRow = null;
      Paragraph wParagraph = null;
      wRow = pTable.AddRow();

      if (pSkipBottom)
      {
        wRow.Borders.Bottom.Clear();
      }


      wRow.Shading.Color = pValueColor;
      wRow.Cells[pOffset].Format.Alignment = ParagraphAlignment.Right;
      wRow.Cells[pOffset].MergeRight = 3 - pOffset;
      wRow.Cells[pOffset].Shading.Color = pLabelColor;
      wParagraph = wRow.Cells[pOffset].AddParagraph();
      wParagraph.AddText(pLabelText);
      wRow.Cells[4].Format.Alignment = ParagraphAlignment.Left;
      wRow.Cells[4].MergeRight = pValueCount - 5;
      wParagraph = wRow.Cells[4].AddParagraph();
      wParagraph.AddText(pValueText);


    }

    /// <summary>
    /// Same label layout as AddRowOneVal, but the three values fill cells 4, 5 and 6 with their own
    /// colours, so the table needs at least seven columns; an empty label still gives a shaded
    /// label cell, which the header rows use.
    /// </summary>
    private void AddRowThreeVals(Table pTable, int pOffset, string pLabelText, Color pLabelColor, string pValueText1, Color pValueColor1, string pValueText2, Color pValueColor2, string pValueText3, Color pValueColor3, bool pSkipBottom)
    {
      Row wRow = null;
      Paragraph wParagraph = null;
      wRow = pTable.AddRow();
      if (pSkipBottom)
      {
        wRow.Borders.Bottom.Clear();
      }

      wRow.Shading.Color = pValueColor1;
      wRow.Cells[pOffset].Format.Alignment = ParagraphAlignment.Right;
      wRow.Cells[pOffset].MergeRight = 3 - pOffset;
      wRow.Cells[pOffset].Shading.Color = pLabelColor;
      wParagraph = wRow.Cells[pOffset].AddParagraph();
      wParagraph.AddText(pLabelText);
      wRow.Cells[4].Format.Alignment = ParagraphAlignment.Left;
      wRow.Cells[4].Shading.Color = pValueColor1;
      wParagraph = wRow.Cells[4].AddParagraph();
      wParagraph.AddText(pValueText1);
      wRow.Cells[5].Format.Alignment = ParagraphAlignment.Left;
      wRow.Cells[5].Shading.Color = pValueColor2;
      wParagraph = wRow.Cells[5].AddParagraph();
      wParagraph.AddText(pValueText2);
      wRow.Cells[6].Format.Alignment = ParagraphAlignment.Left;
      wRow.Cells[6].Shading.Color = pValueColor3;
      wParagraph = wRow.Cells[6].AddParagraph();
      wParagraph.AddText(pValueText3);

    }
    // ******************************



    private string DrawPlanViewWithCompass(PPLCrossArm pCarm, Size pSize)
    {
      // The file name is built and the counter advanced before drawing, so a failed drawing still
      // uses up a number; exceptions while drawing or saving are caught and the path is returned
      // either way.
      string wImageName = System.IO.Path.GetTempPath() + "CrossArm" + cCarmIdx.ToString("000") + ".png";
      cCarmIdx++;

      try
      {
        // Both rectangles start at the full bitmap size, and the compass rectangle becomes a
        // square whose side equals the height: 178 for the report's size.
        Rectangle wPictureRect = new Rectangle(new Point(0, 0), pSize);
        Rectangle wCompassRect = new Rectangle(new Point(0, 0), pSize);
        wCompassRect.Width = wCompassRect.Height;


        using (Bitmap wBM = new Bitmap(wPictureRect.Width, wPictureRect.Height))
        {
          using (Graphics wGraph = Graphics.FromImage(wBM))
          {
            wGraph.FillRectangle(Brushes.White, wPictureRect);
            // The picture area shrinks by the compass width, so with 534 by 178 the arm drawing
            // gets the left 356 pixels and the compass starts at x 357.
            wPictureRect.Width -= wPictureRect.Height;
            wCompassRect.X = wPictureRect.Right + 1;

            // Draw the compass
            DrawCompass(wGraph, 0, wCompassRect, pCarm);


            // Offset arms are drawn with the pole at one end instead of the middle, through the X
            // shifts applied to insulators and to the pole box.
            bool wIsOffsetCrossarm = (pCarm.TypeString == "Offset") ? true : false;

            // Crossarm Shape
            float wArmHeight = (float)pCarm.HeightInInches;
            float wArmLength = (float)pCarm.LengthInInches;

            bool wIsBraced = false;
            float wArmBraceOffset = (float)0;
            double wTilt = pCarm.GetValueDouble("Tilt");
            // Brace notches are drawn only for an untilted arm, with tilt compared after rounding
            // to three decimals.
            if (Math.Abs(Math.Round(wTilt, 3)) == 0d)
            {
              wIsBraced = pCarm.IsBraced();
              if (wIsBraced)
              {
                wArmBraceOffset = (float)pCarm.GetValueDouble("BraceOffset");
              }
            }

            // Pole Shape
            float wPoleRadius = (float)((PPLPole)pCarm.Parent).RadiusAtDistanceFromButt(pCarm.GetRealWorldHeightFromButt());
            // The radius is read from the arm's parent pole at the arm's height above the butt,
            // and doubled for the drawn pole width.
            float wPoleWidth = wPoleRadius * 2;

            float wOffsetX = (float)pCarm.GetValueDouble("HorizontalOffset");
            float wOffsetY = (float)pCarm.GetValueDouble("VerticalOffset");

            // Half the arm length and height, used to centre the arm rectangle on the origin.
            float wSlotWidth = wArmLength / 2f;
            float wSlotHeight = wArmHeight / 2f;

            int wInsulatorCount = 0;
            List<PPLInsulator> wInsulators = new List<PPLInsulator>();
            foreach (PPLElement sChild in pCarm.Children)
            {
              if (sChild is PPLInsulator)
              {
                wInsulators.Add((PPLInsulator)sChild);
                wInsulatorCount++;
              }
            }
            

            // Brace notch point count: 8 for the single notch of an offset arm, 16 for a notch on
            // each side otherwise, 0 when unbraced.
            int wArmBraceOffsetItemCount = 0;
            if (wIsBraced)
            {
              if (wIsOffsetCrossarm)
              {
                wArmBraceOffsetItemCount = (3 * 2) + 2;
              }
              else
              {
                wArmBraceOffsetItemCount = 16;
              }
            }

            // Point layout: 0-3 arm corners, 4 to 3+n insulator centres, 4+n to 7+n pole corners,
            // then brace points from 8+n. With 3 insulators on a braced normal arm that is 8+3+16
            // = 27 points, brace points at 11 to 26.
            PointF[] wUnityStarBox = new PointF[8 + wInsulatorCount + wArmBraceOffsetItemCount];
            int wCC = 0;
            int wStarCount = wCC;
            // Arm corners run clockwise from top-left, spanning length by height around the
            // origin.
            wUnityStarBox[wCC] = new PointF((-wSlotWidth), (-wSlotHeight));
            wUnityStarBox[wCC + 1] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 1].X += wArmLength;
            wUnityStarBox[wCC + 2] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 2].X += wArmLength;
            wUnityStarBox[wCC + 2].Y += wArmHeight;
            wUnityStarBox[wCC + 3] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 3].Y += wArmHeight;

            wCC = 4;
            int wIC = wCC;

            wInsulators.Sort(InsulatorSort);
            foreach (PPLInsulator sInsulator in wInsulators)
            {
              // Insulators sit on the arm's centre line at their X coordinate; on offset arms X
              // shifts by the pole radius minus half the arm length, so X zero lands at the pole
              // centre.
              double wInCoord = sInsulator.CoordinateX;

              // only do X cords, all things are centered in the structure
              wUnityStarBox[wIC] = new PointF((float)(wInCoord), 0);
              if (wIsOffsetCrossarm)
              {
                wUnityStarBox[wIC].X -= wSlotWidth;
                wUnityStarBox[wIC].X += wPoleRadius;
              }
              wIC++;
            }

            // Make two extra points for the "notch" to draw

            float wNotchWidth = 7f;

            int wBC = 0;
            if (wIsBraced)
            {
              wBC = 8 + wInsulatorCount;
              float wNW = wNotchWidth;
              // Each notch is two short diagonal strokes 4 units apart at the brace offset on the
              // arm's lower edge, each running 7 units down and to the left, followed by four
              // points one unit off the stroke ends.
              wUnityStarBox[wBC] = new PointF((wArmBraceOffset - 2f), wArmHeight / 2f);
              wBC++;
              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 1].X - wNW, wUnityStarBox[wBC - 1].Y + wNW);
              wBC++;
              wUnityStarBox[wBC] = new PointF((wArmBraceOffset + 2f), wArmHeight / 2f);
              wBC++;
              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 1].X - wNW, wUnityStarBox[wBC - 1].Y + wNW);
              wBC++;

              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 3].X - 1, wUnityStarBox[wBC - 3].Y + 0.5f);
              wBC++;
              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 4].X + 1, wUnityStarBox[wBC - 4].Y - 0.5f);
              wBC++;
              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 3].X - 1, wUnityStarBox[wBC - 3].Y + 0.5f);
              wBC++;
              wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 4].X + 1, wUnityStarBox[wBC - 4].Y - 0.5f);

              if (wArmBraceOffsetItemCount > 8)
              {
                wBC++;
                // Mirror notch at minus the brace offset, slanting the other way, drawn only for
                // arms that are not offset.
                wUnityStarBox[wBC] = new PointF((-wArmBraceOffset + 2f), wArmHeight / 2f);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 1].X + wNW, wUnityStarBox[wBC - 1].Y + wNW);
                wBC++;
                wUnityStarBox[wBC] = new PointF((-wArmBraceOffset - 2f), wArmHeight / 2f);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 1].X + wNW, wUnityStarBox[wBC - 1].Y + wNW);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 3].X + 1, wUnityStarBox[wBC - 3].Y - 0.5f);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 4].X - 1, wUnityStarBox[wBC - 4].Y + 0.5f);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 3].X + 1, wUnityStarBox[wBC - 3].Y - 0.5f);
                wBC++;
                wUnityStarBox[wBC] = new PointF(wUnityStarBox[wBC - 4].X - 1, wUnityStarBox[wBC - 4].Y + 0.5f);
              }
            }



            // rotate the box to give us a star
            if (Math.Abs(wTilt) > 0.001)
            {
              double wSin = Math.Sin(wTilt);
              double wCos = Math.Cos(wTilt);
              int wRotCounter;
              double wX, wY;
              for (wRotCounter = 0; wRotCounter < 4 + wInsulatorCount + wArmBraceOffsetItemCount; wRotCounter++)
              {
                wX = wUnityStarBox[wRotCounter].X;
                wY = wUnityStarBox[wRotCounter].Y;
                wUnityStarBox[wRotCounter].X = (float)(wCos * wX - wSin * wY);
                wUnityStarBox[wRotCounter].Y = (float)(wSin * wX + wCos * wY);
              }
            }

            // shift outside the pole a bit
            int wSp;
            // Horizontal and vertical offsets move the arm and insulators relative to the pole,
            // which stays centred on the origin.
            for (wSp = 0; wSp < 4 + wInsulatorCount + wArmBraceOffsetItemCount; wSp++)
            {
              wUnityStarBox[wStarCount + wSp].X += wOffsetX;
              wUnityStarBox[wStarCount + wSp].Y += wOffsetY;
            }


            wCC = 4 + wInsulatorCount;

            // The pole is a box one pole width wide and three arm heights tall, centred on the
            // origin; radius 5 and arm height 4 give x from -5 to 5 and y from -6 to 6.
            wUnityStarBox[wCC] = new PointF(-wPoleRadius, -wArmHeight * 1.5f);
            wUnityStarBox[wCC + 1] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 1].X += wPoleWidth;
            wUnityStarBox[wCC + 2] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 2].X += wPoleWidth;
            wUnityStarBox[wCC + 2].Y += wArmHeight * 3;
            wUnityStarBox[wCC + 3] = new PointF(wUnityStarBox[wCC].X, wUnityStarBox[wCC].Y);
            wUnityStarBox[wCC + 3].Y += wArmHeight * 3;

            if (wIsOffsetCrossarm)
            {
              // Center the clip
              for (int wClipCounter = 0; wClipCounter < 4; wClipCounter++)
              {
                // For offset arms the pole box gets the same shift as the insulators, which puts
                // its left edge at the arm's left end.
                wUnityStarBox[wCC + wClipCounter].X -= wSlotWidth;
                wUnityStarBox[wCC + wClipCounter].X += wPoleRadius;
              }
            }


            Rectangle wMaxBounds = new Rectangle(wPictureRect.Location, wPictureRect.Size);
            // Leaves 30 pixels of margin on each side; FitToRect then scales every point, pole and
            // brace points included, into the remaining area.
            wMaxBounds.Inflate(-30, -30);
            float wTrueScale = FitToRect(ref wUnityStarBox, wMaxBounds);

            // Squiggles use the returned scale so their size follows the drawing; they mark the
            // cut top and bottom of the pole, and only the pole's two sides are drawn as full
            // lines.
            DrawSquiggle(wGraph, wUnityStarBox[wCC], wUnityStarBox[wCC + 1], wTrueScale);
            DrawSquiggle(wGraph, wUnityStarBox[wCC + 3], wUnityStarBox[wCC + 2], wTrueScale);
            // Lines
            wGraph.DrawLine(Pens.Black, wUnityStarBox[wCC], wUnityStarBox[wCC + 3]);
            wGraph.DrawLine(Pens.Black, wUnityStarBox[wCC + 1], wUnityStarBox[wCC + 2]);

            PointF[] wArmPoly = new PointF[4];
            int wPC;
            for (wPC = 0; wPC < 4; wPC++)
            {
              wArmPoly[wPC] = wUnityStarBox[wStarCount + wPC];
            }
            // The arm is filled white after the pole lines are drawn, so it covers them where they
            // cross.
            wGraph.FillPolygon(Brushes.White, wArmPoly);
            wGraph.DrawPolygon(Pens.Black, wArmPoly);

            StringFormat wSF = new StringFormat();
            wSF.Alignment = StringAlignment.Center;
            wSF.LineAlignment = StringAlignment.Center;
            System.Drawing.Font wFont = new System.Drawing.Font("Arial", 11, FontStyle.Bold);

            // Circle radius in pixels, not scaled with the drawing.
            float wTextRad = 12f;

            List<RectangleF> wRectList = new List<RectangleF>();

            // Put the insulators on the diagram
            for (int wIA = 0; wIA < wInsulatorCount; wIA++)
            {
              PointF wCenter = wUnityStarBox[4 + wIA];
              RectangleF wOval = new RectangleF((float)(wCenter.X - wTextRad), (float)(wCenter.Y - wTextRad), (float)(wTextRad * 2), (float)(wTextRad * 2));
              Brush wBrush = Brushes.Blue;
              bool wLoop = true;
              // A circle overlapping any earlier one moves down by its diameter plus one pixel,
              // turns gray, and is checked again from the first circle; three insulators at the
              // same X end at y, y+25 and y+50.
              while (wLoop)
              {
                wLoop = false;
                foreach (RectangleF sR in wRectList)
                {
                  if (sR.IntersectsWith(wOval))
                  {
                    wLoop = true;
                    wOval.Y += (float)(wTextRad * 2) + 1f;
                    wBrush = Brushes.Gray;
                    break; // Get out of the foreach so we can move the oval
                  }
                }
              }
              // Add oval
              wRectList.Add(wOval);
              // Draw oval
              wGraph.FillEllipse(wBrush, wOval);
              // Widening by 2 pixels moves the centred number one pixel to the right.
              wOval.Width += 2;
              wGraph.DrawString((wIA + 1).ToString(), wFont, Brushes.White, wOval, wSF);
            } // End for each insulator

            // Draw set brace offset
            if (wIsBraced)
            {
              // Draws five segments per notch from consecutive point pairs starting at 8+n,
              // stepping the index by 2, 2, 1 and 1; the second notch continues from the same
              // counter.
              int wPC2 = 8 + wInsulatorCount;
              if (wArmBraceOffsetItemCount > 0)
              {
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2 += 2;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2 += 2;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2++;

                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2++;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
              }

              if (wArmBraceOffsetItemCount > 8)
              {
                wPC2 += 2;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2 += 2;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2 += 2;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2++;

                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
                wPC2++;
                wGraph.DrawLine(Pens.Black, wUnityStarBox[wPC2], wUnityStarBox[wPC2 + 1]);
              }
            }
          }


          // Save the image, replacing any previous file
          {
            // Any earlier file with the same name is deleted first, with delete errors ignored, so
            // Save writes a fresh image.
            try
            {
              PPLMain.FileDelete(wImageName);
            }
            catch 
            {
            }

            wBM.Save(wImageName, ImageFormat.Png);
          }


        }
      }
      catch 
      {
      }

      return wImageName;
    }

    /// <summary>
    /// Rotates a Pointf 
    /// </summary>
    /// <param name="pPoint">Point to rotate.</param>
    /// <param name="pAngle">Angle in rad.</param>
    /// <param name="pCenter">Center to rotate the point around </param>
    /// <returns>Rotated point.</returns>
    private PointF RotatePoint(PointF pPoint, double pAngle, PointF pCenter)
    {
      // Equivalent to rotating by pAngle minus 90 degrees and then moving to pCenter; callers add
      // PI/2 so the net turn equals their angle. With y pointing down, positive angles turn
      // clockwise on screen: (0,-1) with a net 90 degrees becomes (1,0).
      double wSin = Math.Sin(pAngle);
      double wCos = Math.Cos(pAngle);
      double wX = pPoint.X;
      double wY = pPoint.Y;

      pPoint.X = (float)(wSin * wX + wCos * wY + pCenter.X);
      pPoint.Y = (float)(wSin * wY - wCos * wX + pCenter.Y);

      return pPoint;
    }

    /// <summary>
    /// Draws a translucent triangle with alpha 85 that points away from pCenter: its base, twice
    /// pBaseWidth wide, lies pDistFromCenter out, and its tip lies pLength further.
    /// </summary>
    private void DrawCompassPoint(Graphics pGraphics, PointF pCenter, System.Drawing.Color pColor, double pAngleInDegrees, double pDistFromCenter, double pLength, double pBaseWidth)
    {
      double wAngle = (pAngleInDegrees * Math.PI) / 180.0;
      // Adding PI/2 cancels the quarter turn inside RotatePoint, so angle 0 points straight up and
      // angles grow clockwise.
      wAngle += (Math.PI / 2d);
      PointF[] wPA = new PointF[3];

      wPA[0] = RotatePoint(new PointF((float)(-pBaseWidth), (float)(-pDistFromCenter)), wAngle, pCenter);
      wPA[1] = RotatePoint(new PointF(0, (float)(-(pDistFromCenter + pLength))), wAngle, pCenter);
      wPA[2] = RotatePoint(new PointF((float)(pBaseWidth), (float)(-pDistFromCenter)), wAngle, pCenter);

      using (SolidBrush wSB = new SolidBrush(System.Drawing.Color.FromArgb(85, pColor)))
      {
        pGraphics.FillPolygon(wSB, wPA); 
      }
    }

    /// <summary>
    /// Draws the compass in design units with a radius of 600, scaled so that radius fits half the
    /// smaller side, about 0.148 pixels per unit for a 178-pixel square. It then sketches the arm
    /// in brown and a blue line per span, all turned by the arm's real-world angle.
    /// </summary>
    private void DrawCompass(Graphics pGraphics, double pRotationRad, RectangleF pRect, PPLCrossArm pCarm)
    {
      double wRotationDeg = (pRotationRad * 180d) / Math.PI;
      double wScaleToShrink = Math.Min(pRect.Width, pRect.Height) / 2.0 / 600.0;
      PointF wCenter = new PointF(pRect.X + (pRect.Width / 2f), pRect.Y + (pRect.Height / 2f));

      // Long blue pointer at the rotation angle, which is straight up when the rotation is zero.
      DrawCompassPoint(pGraphics, wCenter, System.Drawing.Color.Blue, wRotationDeg, 100 * wScaleToShrink, 410 * wScaleToShrink, 30 * wScaleToShrink);

      // Coral points at 45, 135, 225 and 315; red points at 90, 180 and 270; gray ticks every 10
      // degrees from 10 to 350, so 0 carries only the blue pointer.
      for (int wC = 45; wC < 360; wC += 90)
      {
        DrawCompassPoint(pGraphics, wCenter, System.Drawing.Color.LightCoral, wC + wRotationDeg, 180 * wScaleToShrink, 100 * wScaleToShrink, 15 * wScaleToShrink);
      }
      for (int wC = 1 * 90; wC < 360; wC += 90)
      {
        DrawCompassPoint(pGraphics, wCenter, System.Drawing.Color.Red, wC + wRotationDeg, 100 * wScaleToShrink, 200 * wScaleToShrink, 20 * wScaleToShrink);
      }

      for (int wC = 10; wC < 360; wC += 10)
      {
        DrawCompassPoint(pGraphics, wCenter, System.Drawing.Color.Gray, wC + wRotationDeg, 400 * wScaleToShrink, 40 * wScaleToShrink, 10 * wScaleToShrink);
      }

      bool wIsOffsetCarm = (pCarm.TypeString == "Offset") ? true : false;
      int wArmCount = (pCarm.GetValueInt("Count") > 1) ? 2 : 1;

      // The arm sketch uses fixed pixel units, half length 19 and arm spacing 4, independent of
      // the compass scale.
      float wArmHalfLengthUnits = 19;
      double wPolePoint;
      double wArmSeparation = 4;
      float wArmLength = (float)pCarm.LengthInInches;
      double wArmCoord = pCarm.GetRealWorldCoordinateA();
      // Draw lines from each insulator in the direction of its spans
      PointF wPt;
      using (Pen wPen = new Pen(System.Drawing.Color.Blue, 1.75f))
      {
        foreach (PPLElement sChild in pCarm.Children)
        {
          if (sChild is PPLInsulator)
          {
            double wCoord = sChild.CoordinateX;

            // Maps the insulator's X along the real arm onto the sketch: 24 on a 96-inch arm gives
            // 24 × 19 / 48 = 9.5.
            wPolePoint = (wCoord * wArmHalfLengthUnits / (wArmLength / 2d));

            foreach (PPLElement sSp in sChild.Children)
            {
              if (sSp is PPLSpan)
              {
                // The insulator point is turned by the arm angle about the compass centre, and the
                // span line runs 105 pixels from there toward the span's own angle.
                wPt = RotatePoint(new PointF((float)wPolePoint, 0), wArmCoord + (Math.PI/2d), wCenter);
                PointF wA = new PointF(0, -75f - 30f);
                pGraphics.DrawLine(wPen, wPt, RotatePoint(wA, sSp.GetRealWorldCoordinateA() + (Math.PI/2d), wPt));
              }
            }
          }
        }
      }

      // Set offset representation, the brown line on the diagram
      using (Pen wPen = new Pen(System.Drawing.Color.Brown, 3.15f))
      {
        // Count above 1 draws two parallel lines at -4 and +4, otherwise one at -4; offset arms
        // run 38 units outward from the centre, others 19 to each side.
        for (int wC = 0; wC < wArmCount; wC++)
        {
          PointF pA;
          PointF pB;
          if (!wIsOffsetCarm)
          {
            pA = new PointF((float)(-wArmHalfLengthUnits), (float)(-wArmSeparation + (wArmSeparation * 2 * wC)));
            pB = new PointF((float)(wArmHalfLengthUnits), (float)(-wArmSeparation + (wArmSeparation * 2 * wC)));
          }
          else
          {
            pA = new PointF((0), (float)(-wArmSeparation + (wArmSeparation * 2 * wC)));
            pB = new PointF((float)(wArmHalfLengthUnits * 2), (float)(-wArmSeparation + (wArmSeparation * 2 * wC)));
          }

          pGraphics.DrawLine(wPen, RotatePoint(pA, wArmCoord + (Math.PI/2d), wCenter), RotatePoint(pB, wArmCoord + (Math.PI/2d), wCenter));
        }
      }
    } // End DrawCompass

    /// <summary>
    /// Draws a break mark: a short slash at each end point, 2.5 × scale wide and 1.25 × scale tall
    /// to each side, joined by a line between their ends.
    /// </summary>
    private void DrawSquiggle(Graphics pGraphics, PointF p1, PointF p2, float pScale)
    {
      float wWScale = 2.5f * pScale;
      float wHScale = 1.25f * pScale;
      pGraphics.DrawLine(Pens.Black, p1.X - wWScale, p1.Y + wHScale, p1.X + wWScale, p1.Y - wHScale);
      pGraphics.DrawLine(Pens.Black, p1.X + wWScale, p1.Y - wHScale, p2.X - wWScale, p2.Y + wHScale);
      pGraphics.DrawLine(Pens.Black, p2.X - wWScale, p2.Y + wHScale, p2.X + wWScale, p2.Y - wHScale);
    }

    /// <summary>
    /// Finds the bounding box of all points, where wMaxX and wMaxY end as the minima and wMixX and
    /// wMinY as the maxima. It scales uniformly by the smaller of the width and height ratios,
    /// centres the result in pTarg, and edits the array in place. A 100 by 50 box into 200 by 200
    /// gives scale 2, a 200 by 100 result, and 50 pixels added above and below.
    /// </summary>
    private float FitToRect(ref PointF[] pPoints, Rectangle pTarg)
    {
      float wMaxX = 9999;
      float wMixX = -9999;
      float wMaxY = 9999;
      float wMinY = -9999;

      foreach (PointF sPoints in pPoints)
      {
        if (sPoints.X < wMaxX)
          wMaxX = sPoints.X;
        if (sPoints.X > wMixX)
          wMixX = sPoints.X;

        if (sPoints.Y < wMaxY)
          wMaxY = sPoints.Y;
        if (sPoints.Y > wMinY)
          wMinY = sPoints.Y;
      }
      float wMaxWidth = pTarg.Width;
      float wMaxHeight = pTarg.Height;

      float wSizeW = wMixX - wMaxX;
      float wSizeH = wMinY - wMaxY;

      float wScaleX = wMaxWidth / wSizeW;
      float wScaleY = wMaxHeight / wSizeH;

      float wTrueScale = Math.Min(wScaleX, wScaleY);
      float wOffSetXForFit = (wMaxWidth - (wSizeW * wTrueScale)) / 2f;
      float wOffSetYForFit = (wMaxHeight - (wSizeH * wTrueScale)) / 2f;

      for (int wC = 0; wC < pPoints.Length; wC++)
      {
        pPoints[wC].X -= wMaxX;
        pPoints[wC].Y -= wMaxY;
        pPoints[wC].X *= wTrueScale;
        pPoints[wC].Y *= wTrueScale;
        pPoints[wC].X += wOffSetXForFit;
        pPoints[wC].Y += wOffSetYForFit;
        pPoints[wC].X += pTarg.X;
        pPoints[wC].Y += pTarg.Y;
      }

      return wTrueScale;
    }

    // This is a comparison sort function that governs the sorting of crossarm objects
    private int CrossarmSort(PPLCrossArm ca1, PPLCrossArm ca2)
    {
      // Descending height above the butt, so the highest arm comes first; differences that round
      // to zero at two decimals count as equal, so 300.004 and 300.001 tie.
      return Math.Sign(Math.Round((ca2.GetRealWorldHeightFromButt() - ca1.GetRealWorldHeightFromButt()),2));
    }
    private int InsulatorSort(PPLInsulator in1, PPLInsulator in2)
    {
      // Ascending CoordinateX with the same two-decimal tie rule, used by both the report table
      // and the drawing so their insulator numbering agrees.
      return Math.Sign(Math.Round(in1.CoordinateX - in2.CoordinateX, 2));
    }


    #endregion // Private Methods

  } // Class CrossarmAnalysis
} // Namespace CrossarmAnalysis
