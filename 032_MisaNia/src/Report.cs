/*
 * Builds a finite-element analysis report as a MigraDoc document for the host application's
 * current structure. CreateReport must run first: it stores the host object, creates the document
 * and a section with the standard header, and resets the image counter. AddPole then calls
 * BuildFemReport, which collects the reportable elements of the main structure, pairs them with
 * beams from the current FEA engine, and appends for each element a header table with a heat-map
 * picture and, in the detail subtype, per-beam capacity lines. GetReport hands back the
 * accumulated document. The document, section, host object and counter are fields shared across
 * these calls.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PriteNex;
using LanlaNex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace MisaNia {
    public class Report : LanlaNex.ReportTemplate {
        private Document cDocument;
        private Section section;
        private PPLMain cPPLMain;
        /// <summary>
        /// Numbers the temporary heat-map PNG files so each element in one document gets its own
        /// path. CreateReport sets it back to 1, so a new report reuses the same file names.
        /// </summary>
        private int heatmapCntr = 1;

        // count of the sub-types of this report sdk
        public override int SubtypesCount {
            get { return 1; }
        }

        // name of the report.
        public override string Name {
            get {
                // Index 0 gives the summary name and every other index gives the detail name,
                // matching AddPole, which turns on detail output only for index 1.
                switch (SubtypeIndex) {
                    case 0:
                        return "FEA Summary Report";
                    default:
                        return "FEA Detail Report";
                }
            }
        }

        // report is single pole or structure
        public override REPORT_TYPE Type {
            // Returns the enum's zero value.
            get { return default(REPORT_TYPE); }
        }
        
        // a shorter description of the report than the name
        public override string Description {
            get { return "FEA Report"; }
        }

        public override string ToString() {   // ToString used to display the name at runtime
            return Name;
        }

        // determines if this report sdk is applicable for this structure
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole) {
            // A filtered report is never applicable. Otherwise this stores the host object as a
            // side effect and applies only when the current load info is an FEM result. The pole
            // argument is not consulted.
            if (Filtered) {
                return false;
            }

            cPPLMain = pPPLMain;

            if (cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM) {
                return true;
            }

            return false;
        }

        // determines if this report sdk is applicable for this structure
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType) {
            if (Filtered) {
                return false;
            }

            return true;
        }

        // called to prepare for the report
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles) {
            cPPLMain = pPPLMain;

            // Create a document and set up some styles
            cDocument = new Document();
            // Restarting the counter makes the PNG names of this report start again at
            // PPLHeatMap1.png.
            heatmapCntr = 1;

            // Each MigraDoc document needs at least one section and some default styles.
            // Add the default styles to the document.
            section = cPPLMain.BuildStandardReportHeader(cDocument, "Structure Report", true);
            
            section.PageSetup.Orientation = Orientation.Portrait;
        }
        
        // called to add any additional report from the list of selected structures
        public override void AddPole(PPLPole pPole, string pPoleName) {
            // The pole and name arguments are not used; the content always comes from the host's
            // main structure and its current load info.
            bool detailed = SubtypeIndex == 1;
            BuildFemReport(detailed);
        }

        // called when the report has been created to get the document for processing or saving
        public override Document GetReport() {
            return cDocument;
        }

        // show the report to the user on the screen
        // used only by stand alone report (REPORT_TYPE.STANDALONE)
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole) {
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        // called to reset the report when it wont be used immediately
        public override void Reset() {
            // Only the host and document are cleared here, so CreateReport must run again before
            // AddPole, which dereferences cPPLMain.
            cPPLMain = null;
            cDocument = null;
        }

        private void BuildFemReport(bool pDetailed) {
            // Stays 0.0 when there is no main structure; the value is passed to every heat-map
            // control below.
            double LOL = 0.0;
            PPLPole pole = cPPLMain.GetMainStructure();
            if (pole != null) {
                LOL = pole.GetValueDouble("LineOfLead");
            }

            // The null test must come first, because the short-circuit is what keeps the cLAC
            // access from running on a missing load info. If any of the three tests fails, nothing
            // is added and no message is shown.
            if (cPPLMain.CurrentPoleLoadInfo != null && cPPLMain.CurrentPoleLoadInfo.cLAC.SolverType != LoadAnalysisConstants.SOLVER.NO_SOLVER
                                        && cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM) {
                PoleLoadInfoFEM lPoleLoadInfoFEM = cPPLMain.CurrentPoleLoadInfo as PoleLoadInfoFEM;
                FiniteElementBase lFEA_Modeler = lPoleLoadInfoFEM.cCurrentEngine;
                if (lFEA_Modeler != null) {
                    PPLPole lStruct = cPPLMain.GetMainStructure();
                    List<PPLElement> lReportElements = BuildFeaElementList(lStruct, lFEA_Modeler.cBeams);

                    // One try covers the whole element loop, so an exception stops the remaining
                    // elements but leaves the tables already added in the document.
                    try {
                        foreach (PPLElement lElem in lReportElements) {
                            Beam lBeamToReport = null;
                            // The first beam in engine order that belongs to the element supplies
                            // the header position. Elements with no matching beam produce no
                            // output at all.
                            foreach (Beam lBeam in lFEA_Modeler.cBeams) {
                                if (BeamIsMemberOf(lBeam, lElem)) {
                                    if (lBeamToReport == null) {
                                        lBeamToReport = lBeam;
                                        break; // exit foreach
                                    }
                                }
                            }
                            if (lBeamToReport != null) {
                                section.AddParagraph();

                                // add the heat map picture
                                Table lHeadTbl = section.AddTable();
                                lHeadTbl.Style = "Table";
                                lHeadTbl.Borders.Color = Colors.Black;
                                lHeadTbl.Borders.Width = 0.25;
                                lHeadTbl.Borders.Left.Width = 0.25;
                                lHeadTbl.Borders.Right.Width = 0.25;
                                lHeadTbl.Rows.LeftIndent = 0;
                                // Now create the visible cells
                                Column lHeadColumn = lHeadTbl.AddColumn(new Unit(3.25, UnitType.Inch));
                                lHeadColumn.Format.Alignment = ParagraphAlignment.Left;
                                lHeadTbl.AddColumn(new Unit(3.25, UnitType.Inch));
                                lHeadColumn.Format.Alignment = ParagraphAlignment.Center;

                                // add the text detial lines
                                StringBuilder lBuilder = new StringBuilder();
                                lBuilder.Append("Element type : ");
                                lBuilder.AppendLine(lElem.GetSchemaKey());
                                lBuilder.Append("Description : ");
                                lBuilder.AppendLine(lElem.DisplayedName(PPLElement.DISPLAY_NAME_MODE.DASH_LABEL));
                                // Any convention other than METRIC falls back to inches.
                                if (PPLGridModel.Attribute.UnitsConvention != PPLGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                                    lBuilder.AppendLine("Position (in) : " + lBeamToReport.PositionString(REPORT_UNITS.INCHES));
                                } else {
                                    lBuilder.AppendLine("Position (cm) : " + lBeamToReport.PositionString(REPORT_UNITS.CENTIMETERS));
                                }

                                // add the title line
                                Row lRow = lHeadTbl.AddRow();
                                // Keeps the title row on the same page as the following row, which
                                // holds the parameters and the picture.
                                lRow.KeepWith = 1;
                                lRow.Format.Alignment = ParagraphAlignment.Center;
                                lRow.Format.Font.Bold = true;
                                lRow.Format.Font.Size = 18;
                                lRow.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(204, 255, 255);

                                string lElemName = lElem.DisplayedName(PPLElement.DISPLAY_NAME_MODE.DASH_LABEL);

                                lRow.Cells[0].AddParagraph(lElemName);
                                lRow.Cells[0].Format.Font.Bold = true;
                                lRow.Cells[0].Format.Font.Italic = true;
                                lRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                                // Spans the title across both columns.
                                lRow.Cells[0].MergeRight = 1;
                                lRow.Cells[0].Borders.Bottom.Clear();

                                // add the element parameters
                                lRow = lHeadTbl.AddRow();
                                lRow.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(245, 245, 245);

                                lRow.Cells[0].AddParagraph(lBuilder.ToString());
                                lRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;

                                // create and add the picture
                                string lPngPath = Path.GetTempPath() + "PPLHeatMap" + heatmapCntr + ".png";
                                heatmapCntr++;
                                PPLMain.FileDelete(lPngPath);

                                // The control is disposed once the 300 by 300 image has been
                                // written. The background colour is built from the host's ARGB
                                // components.
                                using (HeatMapControl lControl = new HeatMapControl(cPPLMain, lFEA_Modeler, LOL, lElem)) {
                                    lControl.Width = 300;
                                    lControl.Height = 300;
                                    System.Drawing.Color lBackgroundColor = System.Drawing.Color.FromArgb((int)PPLMain.ImageBackgroundColorA, (int)PPLMain.ImageBackgroundColorR,
                                                                                (int)PPLMain.ImageBackgroundColorG, (int)PPLMain.ImageBackgroundColorB);

                                    lControl.DrawToFile(lPngPath, 300, 300, lBackgroundColor);
                                }

                                // The image is added by file path, so the PNG is left in the temp
                                // folder and not deleted here.
                                lRow.Cells[1].AddImage(lPngPath);
                                lRow.Cells[1].Format.Alignment = ParagraphAlignment.Center;

                                //
                                // add the beam details
                                //
                                if ((pDetailed == true) && (lBeamToReport != null)) {
                                    section.AddParagraph();
                                    Table lTable = section.AddTable();
                                    lTable.Style = "Table";
                                    lTable.Rows.LeftIndent = 0.15;
                                    Column lColumn = lTable.AddColumn(new Unit(6.5, UnitType.Inch));
                                    lColumn.Format.Alignment = ParagraphAlignment.Left;

                                    foreach (Beam lBeam in lFEA_Modeler.cBeams) {
                                        if (BeamIsMemberOf(lBeam, lElem)) {
                                            double lPctOfCapacity = 0.0;
                                            lBuilder = new StringBuilder();
                                            if (PPLGridModel.Attribute.UnitsConvention != PPLGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                                                lBuilder.AppendLine("Position (in) : " + lBeam.PositionString(REPORT_UNITS.INCHES));
                                            } else {
                                                lBuilder.AppendLine("Position (cm) : " + lBeam.PositionString(REPORT_UNITS.CENTIMETERS));
                                            }

                                            // Guy braces report the tension/compression ratio; all
                                            // other beams report total capacity. The fraction is
                                            // scaled by 100 and formatted with "0.##", so 0.8734
                                            // prints as 87.34% and 0.5 as 50%.
                                            if (lBeam.Tag is PPLGuyBrace) {
                                                lBuilder.Append("    Percent of RTS : ");
                                                lPctOfCapacity = lBeam.PercentOfTensionCompressionCapacity();
                                                lBuilder.AppendLine((lPctOfCapacity * 100.0).ToString("0.##") + "%");
                                            } else {
                                                lBuilder.Append("    Percent of capacity : ");
                                                lPctOfCapacity = lBeam.PercentOfTotalCapacity(false);
                                                lBuilder.AppendLine((lPctOfCapacity * 100.0).ToString("0.##") + "%");
                                            }

                                            lRow = lTable.AddRow();
                                            // The text colour follows the same fraction through
                                            // GetMDColor, so each row is tinted by its own
                                            // loading.
                                            lRow.Cells[0].AddParagraph(lBuilder.ToString()).Format.Font.Color = GetMDColor(lPctOfCapacity);
                                            lRow.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                                        }
                                    }
                                }
                            }
                        }
                    } catch(Exception ex) {
                        // The error is shown to the user, and later AddPole calls still run
                        // against the same document.
                        PPLMessageBox.Show("Error creating report: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the host's percent-based System.Drawing colour into a MigraDoc colour from its
        /// red, green and blue parts, dropping alpha.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Color GetMDColor(double pPercentOfCapacity) {
            System.Drawing.Color lColor = PPLMain.GetColorFromPercentZeroToOne(pPercentOfCapacity) ;
            MigraDocCore.DocumentObjectModel.Color lResult = new MigraDocCore.DocumentObjectModel.Color(lColor.R, lColor.G, lColor.B);
            return lResult;
        }

        private List<PPLElement> BuildFeaElementList(PPLElement pElem, List<Beam> pBeams) {
            List<PPLElement> lResult = new List<PPLElement>();
            // The tree walk comes first, so structure elements keep tree order and any braces
            // found below are appended after them.
            BuildFeaElementChildList(pElem, ref lResult);

            // fix bug where the cross arm brace does not have a material assigned
            // look through the beam list for our element
            foreach (Beam lBeam in pBeams) {
                if (lBeam.Tag is PPLCrossarmBrace) {
                    PPLCrossarmBrace lBrace = lBeam.Tag as PPLCrossarmBrace;
                    if (lBrace.cHasMaterial) {
                        // Contains prevents a brace that the tree walk already added, or that
                        // several beams share, from being listed twice.
                        if (!lResult.Contains(lBrace)) {
                            lResult.Add(lBrace);
                        }
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Depth-first pre-order walk: each element is tested before its children are visited.
        /// Poles, crossarms, lattice sections and guy braces are always included; insulators are
        /// included only when they have a stalk material. The walk continues through the children
        /// of every element, whether or not that element was included.
        /// </summary>
        private void BuildFeaElementChildList(PPLElement pElem, ref List<PPLElement> pReportElements) {
            if ((pElem is PPLPole) || (pElem is PPLCrossArm) || (pElem is PPLLatticeSection) || (pElem is PPLGuyBrace)) {
                pReportElements.Add(pElem);
            } else if ((pElem is PPLInsulator) && ((pElem as PPLInsulator).StalkMaterial() != null)) {
                pReportElements.Add(pElem);
            }

            foreach (PPLElement lElem in pElem.Children) {
                BuildFeaElementChildList(lElem, ref pReportElements);
            }
        }

        /// <summary>
        /// A beam belongs to an element when its tag is that element. For a PPLBeam tag, it also
        /// belongs when the element is any ancestor of the tag. Any other tag matches only
        /// directly.
        /// </summary>
        private bool BeamIsMemberOf(Beam pBeam, PPLElement pElem) {
            if (pBeam.Tag == pElem) {
                return true;
            } else if (pBeam.Tag is PPLBeam) {
                PPLElement lElem = pBeam.Tag as PPLElement;

                // Moves up one level before each comparison, so the climb covers the tag's parent,
                // then its grandparent, and stops at the root, where Parent yields null.
                while (lElem != null) {
                    lElem = lElem.Parent;
                    if (lElem == pElem) {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
