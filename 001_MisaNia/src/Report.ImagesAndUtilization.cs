/*
 * Renders a pole's summary block into the report's last section as one borderless table. Its first
 * and third columns hold two 2.75 in pictures, and its last four columns list capacity utilization
 * and bending moments. All text rows are added first. Then the picture cells in row 0 are merged
 * down across every row, so the row count at that point decides how tall the picture cells are.
 * The left picture is a 3D view written to a temp PNG. The right picture is the pole's own photo
 * when one resolves to an existing file, or else a side-view schematic drawn into a temp bitmap.
 * Borders are drawn last, using row indices that depend on whether the overturn row was added.
 */
using System;
using System.Linq;

using MigraDocCore.DocumentObjectModel;

using LanlaNex;
using static LanlaNex.ReportItems;

using ReportFont = LanlaNex.ReportItems.ReportParameters;

namespace MisaNia
{
  public partial class Report: ReportTemplate
  {
    /// <summary>
    /// Values are read from RP, while pPole is only used for the ground-line remaining strength and
    /// for the two pictures.
    /// </summary>
    private void AddImagesAndCapUtilizationTable(PPLPole pPole, ReportParameters RP)
    {
      cCurrentTable = this.cDocument.LastSection.AddTable();
      cCurrentTable.LeftPadding = 0;
      cCurrentTable.RightPadding = 0;
      cCurrentTable.TopPadding = 0;
      cCurrentTable.LeftPadding = 0;

      // Columns 0 and 2 match the 2.75 in pictures. Column 1 is a 0.0625 in gap and column 3 a
      // 0.125 in gap before the text.
      double keepTogetherWidth = 2.75;
      double spaceColumnWidth = 2.5 * 0.025;
      double keepTogetherInfoColumnWidth = 2.5 * 0.05;

      cCurrentTable.AddColumn(new Unit(keepTogetherWidth, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(spaceColumnWidth, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(keepTogetherWidth, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(keepTogetherInfoColumnWidth, MigraDocCore.DocumentObjectModel.UnitType.Inch));


      // The four text columns split whatever page width the fixed columns leave. The fixed columns
      // total 5.6875 in, so a page width of 7.5 in would give 0.453125 in to each.
      double remainingWidthPerColumn = ((ReportFont.cPageWidth - ((keepTogetherWidth * 2) + spaceColumnWidth + keepTogetherInfoColumnWidth)) / 4);
      cCurrentTable.AddColumn(new Unit(remainingWidthPerColumn, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(remainingWidthPerColumn, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(remainingWidthPerColumn, MigraDocCore.DocumentObjectModel.UnitType.Inch));
      cCurrentTable.AddColumn(new Unit(remainingWidthPerColumn, MigraDocCore.DocumentObjectModel.UnitType.Inch));

      cCurrentTable.Borders.Visible = false;
      cCurrentTable.Format.Font = this.StandardFont.Clone();

      // Stays empty unless the GO95 crossarm deduction is on, so both section titles are unchanged
      // in that case.
      string GO95Title = string.Empty;
      if (cPPLMain.CurrentPoleLoadInfo.cLAC.cApplyGO95ArmDeduction)
      {
        string DeductionDisplay;

        if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
        {
          // The deduction is stored in pounds and converted only for display under the metric
          // units convention.
          DeductionDisplay = PPLGridModel.Attribute.PoundsToKilograms(cPPLMain.CurrentPoleLoadInfo.cLAC.cGO95ArmVerticalDeduction).ToString("0.##") + " Kg";
        }
        else
        {
          DeductionDisplay = cPPLMain.CurrentPoleLoadInfo.cLAC.cGO95ArmVerticalDeduction.ToString("0.##") + " lbs";
        }

        // The leading newline puts the allowance on a second title line, such as "Crossarm
        // allowance 12.5 lbs". The "0.##" format drops trailing zeros, so 12.50 prints as 12.5.
        GO95Title = "\nCrossarm allowance " + DeductionDisplay;
      }

      // Row 0. Every row fills columns 0-3 with empty cells so its text lands in columns 4-7;
      // cells 0 and 2 of row 0 are later merged down under the pictures.
      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell("Pole Capacity Utilization (%)" + GO95Title, 2, Colors.White, JustifyLeft, StandardFont, Bold), Cell("Height\n(" + RP.Units_Len_Large_Abrev + ")", Colors.White, JustifyRight, StandardFont, Bold), Cell("Wind Angle\n(deg)", Colors.White, JustifyRight, StandardFont, Bold));

      // Rows 1-3 show each utilization percentage rounded to one place, so 87.46 becomes 87.5.
      // Each value is coloured by GetColorFromValueAndTolerance with the same 80, 90 and 99.5
      // arguments.
      cCurrentTable.RightPadding = MigraDocCore.DocumentObjectModel.Unit.FromInch(0.125);
      //Util
      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
             Cell("Maximum", JustifyLeft),
             Cell(Math.Round(RP.Sum_MCU, 1).ToString("0.0"), Yellow, JustifyRight, StandardFont, Bold, GetColorFromValueAndTolerance(RP.Sum_MCU, 80, 90, 99.5)),
             Cell(Math.Round(RP.Sum_MCU_Height, 1).ToString("0.0"), JustifyRight), Cell(Math.Round(RP.Sum_MCU_Wind_Angle, 1).ToString("0.0"), JustifyRight));

      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
             Cell("Groundline", JustifyLeft),
             Cell(Math.Round(RP.Sum_GLCU, 1).ToString("0.0"), Yellow, JustifyRight, StandardFont, Bold, GetColorFromValueAndTolerance(RP.Sum_GLCU, 80, 90, 99.5)),
             Cell(Math.Round(RP.Sum_GLCU_Height, 1).ToString("0.0"), JustifyRight), Cell(Math.Round(RP.Sum_GLCU_Wind_Angle, 1).ToString("0.0"), JustifyRight));

      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
             Cell("Vertical", JustifyLeft),
             Cell(Math.Round(RP.Sum_Vertical_Buckling_CU, 1).ToString("0.0"), Yellow, JustifyRight, StandardFont, Bold, GetColorFromValueAndTolerance(RP.Sum_Vertical_Buckling_CU, 80, 90, 99.5)),
             Cell(Math.Round(RP.Sum_Vertical_Buckling_Column_Height, 1).ToString("0.0"), JustifyRight), Cell(Math.Round(RP.Sum_Vertical_Buckling_Wind_Angle, 1).ToString("0.0"), JustifyRight));

      // Row 4 is a blank 0.25 in spacer between the two blocks. The border calls below count it,
      // which puts the moments header at row 5.
      cCurrentTable.AddRow().Height = new Unit(0.25, MigraDocCore.DocumentObjectModel.UnitType.Inch);

      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
                  Cell("Pole Moments (" + RP.Units_Moment_Abrev + ")" + GO95Title, 2, Colors.White, JustifyLeft, StandardFont, Bold),
                  Cell("Load Angle\n(deg)", Colors.White, JustifyRight, StandardFont, Bold),
                  Cell("Wind Angle\n(deg)", Colors.White, JustifyRight, StandardFont, Bold));

      // Moments use "N0", so they print as whole numbers with group separators: 48213.6 prints as
      // 48,214.
      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
                  Cell("Max Cap Util", JustifyLeft),
                  Cell(RP.Sum_Bending_Moment_Max.ToString("N0"), Yellow, JustifyRight),
                  Cell(Math.Round(RP.Sum_MCU_Load_Angle, 1).ToString("0.0"), JustifyRight),
                  Cell(Math.Round(RP.Sum_MCU_Wind_Angle, 1).ToString("0.0"), JustifyRight));

      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
           Cell("Groundline", JustifyLeft),
           Cell(RP.Sum_Bending_Moment_GL.ToString("N0"), Yellow, JustifyRight),
           Cell(Math.Round(RP.Sum_GLCU_Load_Angle, 1).ToString("0.0"), JustifyRight), Cell(Math.Round(RP.Sum_GLCU_Wind_Angle, 1).ToString("0.0"), JustifyRight));

      // Filled only for wood poles with the effective-radius option set. StrengthRemainingGL is a
      // fraction, so 0.85 prints as 85%.
      string strGLRemainingStrength = string.Empty;
      if (pPole is PPLWoodPole)
      {
        if (pPole.GetValueBoolean("ApplyEffectiveRadiusGL"))
        {
          double effective = pPole.GetValueDouble("StrengthRemainingGL");
          strGLRemainingStrength = "GL Remaining Strength " + (effective * 100).ToString("0.##") + "%";
        }
      }

      // The remaining-strength text occupies the last cell of the GL Allowable row, or leaves it
      // blank.
      AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
       Cell("GL Allowable", JustifyLeft),
       Cell((Math.Round(RP.Pole_Allowable_Moment_GL, 2)).ToString("N0"), Yellow, JustifyRight), Cell(strGLRemainingStrength, 2, JustifyCenter));


      // Counts the optional overturn row (0 or 1) so the moments box below grows by one row when
      // that row is shown.
      int previousRowCount;

      // The overturn row appears only for a positive overturn moment. The pole is flagged when the
      // ground-line moment reaches it: 50,000 against 48,000 flags, and equality flags too.
      if (RP.Pole_Overturn_Moment > 0.00)
      {
        previousRowCount = 1;
        CellDefinition CellOverturn = null;

        if (RP.Sum_Bending_Moment_GL >= RP.Pole_Overturn_Moment)
        {
          CellOverturn = Cell("Pole Overturned", MigraDocCore.DocumentObjectModel.Colors.Pink, 2, JustifyCenter);
        }
        else
        {
          // An empty cell keeps the same cell count as the flagged case.
          CellOverturn = Cell(string.Empty, 2);
        }

        AddRow(Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1), Cell(string.Empty, 1),
       Cell("Overturn", JustifyLeft),
       Cell((Math.Round(RP.Pole_Overturn_Moment, 2)).ToString("N0"), Yellow, JustifyRight), CellOverturn);
      }
      else
      {
        previousRowCount = 0;
      }

      // Final 0.35 in spacer row. It is added before the merges so the picture cells extend over
      // it.
      cCurrentTable.AddRow().Height = new Unit(0.35, MigraDocCore.DocumentObjectModel.UnitType.Inch);

      // Builds <temp>\<batch name>_Pole3D.png, or <temp>\Pole3D.png when no batch name is found. A
      // batch file North.xyz gives North_Pole3D.png.
      string tempFolder = System.IO.Path.GetTempPath();

      if (!tempFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
      {
        tempFolder += "\\";
      }

      string batchPrefix = string.Empty;

      // Any failure reading the batch path leaves the prefix empty rather than stopping the
      // report.
      try
      {
        batchPrefix = System.IO.Path.GetFileNameWithoutExtension(cPPLMain.LoadedPolePathBatch);
      }
      catch
      {
        ;//no action
      }

      tempFolder += batchPrefix;

      if (batchPrefix != string.Empty)
      {
        tempFolder += "_";
      }

      tempFolder += "Pole3D.png";

      // Deleting first means a failed render below cannot leave an earlier picture at this path to
      // be embedded.
      try
      {
        PPLMain.FileDelete(tempFolder);
      }
      catch
      {
        ;//no action
      }

      try
      {
        // A failed 3D render is ignored, and the path is still handed to AddImage below.
        cPPLMain.c3DView.SaveToFileForPrinting(pPole, tempFolder, string.Empty, new System.Drawing.Size(480, 480), false, false);
      }
      catch
      {
        ;//no action
      }

      // MergeDown counts rows below the cell, so Rows.Count - 1 spans row 0 through the final
      // spacer. Rows added after this point would not be covered.
      cCurrentTable.Rows[0].Cells[0].MergeDown = cCurrentTable.Rows.Count - 1;
      cCurrentTable.Rows[0].Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Top;

      MigraDocCore.DocumentObjectModel.Shapes.Image image = cCurrentTable.Rows[0].Cells[0].AddImage(tempFolder);
      image.Width = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);
      image.Height = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);
      // The negative top distance lifts the picture 0.2 in, and the right picture is given the
      // same value at the end.
      image.WrapFormat.DistanceTop = Unit.FromInch(-0.2);

      cCurrentTable.Rows[0].Cells[2].MergeDown = cCurrentTable.Rows.Count - 1;
      cCurrentTable.Rows[0].Cells[2].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Top;

      MigraDocCore.DocumentObjectModel.Shapes.Image image2 = null;

      try
      {
        // Any exception while resolving or adding the pole photo leaves image2 null, which falls
        // through to the schematic.
        if (pPole.cImages.cImages.Count > 0)
        {
          string path = PoleImage();
          if (path != string.Empty && System.IO.File.Exists(path))
          {
            image2 = cCurrentTable.Rows[0].Cells[2].AddImage(path);
            image2.Width = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);
            image2.Height = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);
          }
        }
      }
      catch
      {
        image2 = null;
      }

      // The fallback is a side view with legend numbers and no span buttons, zoomed to fit a 480
      // by 480 area that matches the bitmap.
      if (image2 == null)
      {
        PPLPole p = pPole;
        LanlaNex.PoleSideView psv = new PoleSideView(p, cPPLMain);
        psv.cDrawLegendNumbers = true;
        psv.cDrawSpanButtons = false;
        psv.SceneToRender = cPPLMain.cCurrentGroundlineElement;
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, 480, 480);
        psv.ZoomToFitRect(rect);

        string folder = System.IO.Path.GetTempPath();
        if (!folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) { folder += "\\"; }
        folder += "Schematic.jpg";

        using (System.Drawing.Bitmap image3 = new System.Drawing.Bitmap(480, 480))
        {
          using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(image3))
          {
            // The bitmap is filled with PPLMain's image background colour and outlined before the
            // view is drawn, so the fill sits beneath the drawing.
            System.Drawing.Color backColor = System.Drawing.Color.FromArgb(PPLMain.ImageBackgroundColorA, PPLMain.ImageBackgroundColorR, PPLMain.ImageBackgroundColorG, PPLMain.ImageBackgroundColorB);

            gr.FillRectangle(new System.Drawing.SolidBrush(backColor), rect);
            gr.DrawRectangle(System.Drawing.Pens.SteelBlue, System.Drawing.Rectangle.Round(rect));
            psv.DrawAll(rect, gr, false);

            // Delete and save failures are swallowed, and AddImage below is called with this path
            // regardless.
            try { PPLMain.FileDelete(folder); }
            catch { ;}

            try
            {
              image3.Save(folder, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch { ;}
          }
        }

        psv = null;

        image2 = cCurrentTable.Rows[0].Cells[2].AddImage(folder);
        image2.Width = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);
        image2.Height = new Unit(2.75, MigraDocCore.DocumentObjectModel.UnitType.Inch);

      }

      // image2 is non-null here on both branches, since the fallback always assigns it.
      image2.WrapFormat.DistanceTop = Unit.FromInch(-0.2);

      cCurrentTable.BottomPadding = Unit.FromInch(0.03);

      cCurrentTable.TopPadding = Unit.FromInch(0.03);

      cCurrentTable.Columns[4].LeftPadding = Unit.FromInch(0.03);

      // SetEdge takes start column, start row, column count and row count. This call boxes columns
      // 4-7 over rows 0-3, and the next one underlines header row 0.
      cCurrentTable.SetEdge(4, 0, 4, 4, MigraDocCore.DocumentObjectModel.Tables.Edge.Box,
        MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);

      cCurrentTable.SetEdge(4, 0, 4, 1, MigraDocCore.DocumentObjectModel.Tables.Edge.Bottom,
       MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);

      // Boxes rows 5-8, or rows 5-9 with the overturn row, and the next call underlines the
      // moments header at row 5.
      cCurrentTable.SetEdge(4, 5, 4, 4 + previousRowCount, MigraDocCore.DocumentObjectModel.Tables.Edge.Box,
        MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);

      cCurrentTable.SetEdge(4, 5, 4, 1, MigraDocCore.DocumentObjectModel.Tables.Edge.Bottom,
       MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);

      FinalizeTable(20);
      // A blank paragraph separates this table from whatever the report adds next.
      cDocument.LastSection.AddParagraph("\n");
    }
  }
}
