/*
 * Builds a document with one QR-code section per pole. CreateReport must run first: it stores the
 * main object and starts an empty document. AddPole then adds a header section and a centered QR
 * image of the loaded pole path. GetReport returns that document, and Reset clears both fields.
 */
using System;
using System.IO;
using System.Collections.Generic;

using MigraDocCore.DocumentObjectModel;

using LanlaNex;

namespace MisaNia
{
  public class Report : ReportTemplate
  {
    /// <summary>
    /// Set in CreateReport and cleared by Reset; AddPole and GetReport read it.
    /// </summary>
    private Document          cDocument;
    private PPLMain           cPPLMain;

    // [_properties_]
    public override REPORT_TYPE Type
    {
      get { return REPORT_TYPE.ADDPOLE; }
    }

    public override string Name
    {
      get { return "QR Code"; }
    }

    public override string Description
    {
      get { return Name; }
    }

    // [_methods_]
    public override String ToString()
    {
      return Name;
    }

    // [_returns_true_if_the_object_is_valid_for_the_report_]
    public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
    {
      // Only the Filtered flag decides the result; the arguments are not examined.
      if (Filtered)
        return false;
      return true;
    }

    // [_returns_true_if_the_object_is_valid_for_the_report_]
    public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
    {
      if (Filtered)
        return false;
      return true;
    }

    // [_prepares_the_report_]
    public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
    {
      cPPLMain = pPPLMain;
      cDocument = new Document();
    }

    // [_adds_the_pole_details_to_report_]
    public override void AddPole(PPLPole pPole, String pPoleName)
    {
      // Each call builds a new section, so poles never share one.
      Section lSection = cPPLMain.BuildStandardReportHeader(cDocument, "QR Code", true);
      lSection.PageSetup.Orientation = Orientation.Portrait;
      Paragraph lContent = lSection.LastParagraph;

      lContent.AddLineBreak();

      // If encoding, rendering or saving fails, the section keeps its header and line break but
      // gets no image, and no error is raised.
      try
      {
        ZXing.QrCode.QRCodeWriter lEncoder  = new ZXing.QrCode.QRCodeWriter();
        // The code encodes LoadedPolePath, not pPoleName, at 256 by 256.
        ZXing.Common.BitMatrix    lMatrix   = lEncoder.encode(cPPLMain.LoadedPolePath, ZXing.BarcodeFormat.QR_CODE, 256, 256);
        ZXing.Rendering.IBarcodeRenderer<System.Drawing.Bitmap> lRenderer = new ZXing.Rendering.BitmapRenderer();
        System.Drawing.Bitmap lBitmap       = lRenderer.Render(lMatrix, ZXing.BarcodeFormat.QR_CODE, cPPLMain.LoadedPolePath);
        // Adding ".png" to the temporary name gives a separate path, and the image is saved there.
        String                lPath         = System.IO.Path.GetTempFileName() + ".png";
        lBitmap.Save(lPath);
        lContent.AddImage(lPath);

        lContent.Format.Alignment = ParagraphAlignment.Center;
      }
      catch
      {
      }
    }

    // [_gets_the_report_]
    public override Document GetReport()
    {
      return cDocument;
    }

    // [_shows_the_report_]
    public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
    {
      throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
    }

    // [_resets_the_report_]
    public override void Reset()
    {
      // After this, CreateReport must be called again before AddPole.
      cPPLMain = null;
      cDocument = null;
    }
  }
}
