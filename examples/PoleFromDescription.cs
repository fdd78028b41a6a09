using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LanlaNex;
using PPLforPortal;
using PoleScreeningToolBase;

namespace Examples
{
    /// <summary>
    /// 011 with 013: a 45 ft class 4 pole built from a flat description by PPLforPortal's
    /// PoleModelBuilder, its top view drawn by 013's PoleTopView, and 013's screening form opened.
    /// </summary>
    public static class PoleFromDescription
    {
        public static void Run(PPLMain pMain)
        {
            // The builder searches the master catalogs for the pole, so they are loaded first, as
            // the program's window loads them after the check (the window's Load has made the list);
            // with no master catalog here, the pole comes from the class, species and top
            // circumference tables (pCreateIfNotFound).
            pMain.cCatalogManager.LoadCatalogs(true);

            PoleModelBuilder lBuilder = new PoleModelBuilder();
            // The elements the builder copies for each kind of attachment, by its key names.
            Dictionary<string, PPLElement> lTemplates = new Dictionary<string, PPLElement>();
            foreach (string lKey in lBuilder.InterstitialKeysList)
            {
                if (lKey.EndsWith("Arm") || lKey == "Pole Extension")
                {
                    lTemplates.Add(lKey, new PPLCrossArm(pMain.cSchema));
                }
                else if (lKey == "Guy Anchor")
                {
                    lTemplates.Add(lKey, new PPLAnchor(pMain.cSchema));
                }
                else if (lKey == "Default LoadCase")
                {
                    PPLEnvironment lEnvironment = new PPLEnvironment(pMain.cSchema);
                    lEnvironment.SetValue("Method", "N/A");
                    lEnvironment.SetValue("Solver", "Legacy");
                    lTemplates.Add(lKey, lEnvironment);
                }
                else
                {
                    // "Post Insulator" is a Post, "J-Hook" a J-Hook.
                    PPLInsulator lInsulator = new PPLInsulator(pMain.cSchema);
                    lInsulator.SetValue("Type", lKey.Split(' ')[0]);
                    lTemplates.Add(lKey, lInsulator);
                }
            }

            PoleModelBuilder.PoleDefinition lPole = new PoleModelBuilder.PoleDefinition();
            lPole.cPoleLength = 45;
            lPole.cPoleClass = "4";
            lPole.cSpecies = "SOUTHERN PINE";
            lPole.cGroundlineCircumference = 38;
            lPole.cPoleNumber = "EX-011";

            // A primary span on a post insulator 36 ft above ground, a telco span on a bolt at
            // 20 ft, and a transformer at 30 ft.
            List<PoleModelBuilder.PoleAttachment> lAttachments = new List<PoleModelBuilder.PoleAttachment>();
            lAttachments.Add(SpanAttachment(pMain, "Primary", 2, 36, 0, 180, PoleModelBuilder.PoleAttachment.INSULATOR.POST_INSULATOR));
            lAttachments.Add(SpanAttachment(pMain, "Telco", 1, 20, 10, 190, PoleModelBuilder.PoleAttachment.INSULATOR.BOLT));
            PoleModelBuilder.PoleAttachment lTransformer = new PoleModelBuilder.PoleAttachment();
            lTransformer.cElementTemplate = new PPLTransformer(pMain.cSchema);
            lTransformer.cLocation = 3;
            lTransformer.cHeightAboveGround = 30;
            lTransformer.cOrientation = 90;
            lAttachments.Add(lTransformer);

            lBuilder.BuildPoleModel(pMain, lPole, lAttachments, lTemplates, 12, 12, 18, 12, false, true, false);

            PPLPole lBuilt = pMain.GetPole();
            Console.WriteLine("Pole " + lBuilt.GetValueString("Pole Number") + ": class " + lBuilt.GetValueString("Class") + " " + lBuilt.GetValueString("Species")
                + ", " + Feet(lBuilt.LengthInInches) + " long, set " + Feet(lBuilt.SettingDepth) + " deep");
            foreach (PPLElement lChild in lBuilt.Children)
            {
                if (lChild is PPLInsulator || lChild is PPLTransformer)
                {
                    Console.WriteLine("  " + lChild.GetType().Name + " (" + lChild.GetValueString("Type") + ") at " + Feet(lChild.CoordinateZ - lBuilt.SettingDepth) + " above ground");
                }
            }

            // 013's top view, drawn into a bitmap as a report would.
            using (PoleAttachment_Report.PoleTopView lTopView = new PoleAttachment_Report.PoleTopView())
            using (Bitmap lBitmap = new Bitmap(400, 400))
            using (Graphics lGraphics = Graphics.FromImage(lBitmap))
            {
                Rectangle lRectangle = new Rectangle(0, 0, 400, 400);
                lTopView.BuildOverheadView(lBuilt);
                lTopView.ZoomToRectangle(lRectangle);
                lTopView.Draw(lGraphics, lRectangle, true);
                lBitmap.Save("PoleTopView.png", ImageFormat.Png);
                Console.WriteLine("Top view: " + lTopView.cSpans.Count + " spans, " + lTopView.cEquips.Count + " equipment, saved to PoleTopView.png");
            }

            // 013's screening form, opened by a tool derived from it, on a mapping config whose one
            // framing maps the builder's keys to the elements above.
            MappingSet.Mapping lFraming = new MappingSet.Mapping { cName = "Tangent" };
            foreach (KeyValuePair<string, PPLElement> lTemplate in lTemplates)
            {
                lFraming.cObjectMap.Add(new MappingSet.Mapping.ObjMap { cMobileKey = lTemplate.Key, cOcalcKey = lTemplate.Value.DisplayedName(), cOcalcGuid = lTemplate.Value.Guid.ToString(), cElement = lTemplate.Value });
            }
            MappingSet lMappingSet = new MappingSet();
            lMappingSet.cMappings.Add(lFraming);
            string lConfigPath = Path.GetFullPath("PoleScreening.cpsxml");
            using (XmlTextWriter lWriter = new XmlTextWriter(lConfigPath, Encoding.UTF8))
            {
                lWriter.WriteStartElement("POLE_SCREENINGS");
                lWriter.WriteStartElement("SCREENING");
                lMappingSet.SaveConfigXML(lWriter);
                lWriter.WriteEndElement();
                lWriter.WriteEndElement();
            }
            PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(ScreeningTool.RegBase).SetValue("configPath", lConfigPath);
            using (ScreeningTool lForm = new ScreeningTool(pMain))
            {
                lForm.Show();
                Application.DoEvents();
                Program.SaveScreenPicture(lForm, "PoleScreeningForm.png");
                Console.WriteLine("Screening form \"" + lForm.Text + "\" on " + lConfigPath + ": framing " + lForm.cMappingSet.cCurrentFramingMapping.cName
                    + ", " + lForm.cMappingSet.cCurrentFramingMapping.cObjectMap.Count + " keys; its \"Post Insulator\" is a " + lForm.GetElement("Post Insulator").GetValueString("Type") + "; saved to PoleScreeningForm.png");
                lForm.Close();
            }
        }

        /// <summary>
        /// A screening tool names its registry key and input files; the base form throws without.
        /// </summary>
        class ScreeningTool : PoleScreeningForm
        {
            public static string RegBase = PPLMain.cRegistryBase + "PoleScreeningExample";

            public ScreeningTool(PPLMain pMain) : base(pMain)
            {
            }

            protected override string cRegBase
            {
                get { return RegBase; }
            }

            protected override string cOfdFilter
            {
                get { return "Pole data|*.csv"; }
            }

            protected override string cOfdTitle
            {
                get { return "Pole data"; }
            }
        }

        static PoleModelBuilder.PoleAttachment SpanAttachment(PPLMain pMain, string pSpanType, int pLocation, double pHeightFt, double pForeAngle, double pBackAngle, PoleModelBuilder.PoleAttachment.INSULATOR pInsulator)
        {
            PPLSpan lSpan = new PPLSpan(pMain.cSchema);
            lSpan.SetValue("SpanType", pSpanType);
            PoleModelBuilder.PoleAttachment lAttachment = new PoleModelBuilder.PoleAttachment();
            lAttachment.cElementTemplate = lSpan;
            lAttachment.cLocation = pLocation;
            lAttachment.cHeightAboveGround = pHeightFt;
            lAttachment.cInsulatorType = pInsulator;
            lAttachment.cForeSpanAngle = pForeAngle;
            lAttachment.cForeSpanLength = 150;
            lAttachment.cBackSpanAngle = pBackAngle;
            lAttachment.cBackSpanLength = 120;
            return lAttachment;
        }

        static string Feet(double pInches)
        {
            return (pInches / 12.0).ToString("0.0") + " ft";
        }
    }
}
