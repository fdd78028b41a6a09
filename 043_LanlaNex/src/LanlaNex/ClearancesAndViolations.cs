using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// Checks every clearance element on a span of the current structure against the rules of its
    /// clearance group (PPLClearance.gClearance) and reports the clearances found and the
    /// violations. The line hangs between its attachment and the span's far end with the
    /// clearance's maximum sag as a parabola; it is measured every foot along the span.
    /// </summary>
    public class ClearancesAndViolations : IDisposable
    {
        /// <summary>
        /// Lines are sampled once per foot. Clearance distances are given in inches.
        /// </summary>
        private const double kStepInInches = 12;

        public class Result
        {
            public PPLClearance cClearance;
            public Clearance.Rule cRule;
            public double cDistanceFromPoleInInches;
            public double cClearanceInInches;

            public bool IsViolation
            {
                // The comparison is strict, so a clearance exactly at the rule's minimum is OK.
                get { return cClearanceInInches < cRule.cMinimumInInches; }
            }
        }

        private PPLMain cPPLMain;
        private LoadAnalysisConstants cLAC;

        public ClearancesAndViolations(PPLMain pPPLMain, LoadAnalysisConstants pLAC)
        {
            cPPLMain = pPPLMain;
            cLAC = pLAC;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Height of the bottom of the line above the pole's groundline, pX inches out along the
        /// span: the chord from attachment to far end less the parabolic sag (4 s x/L (1 - x/L))
        /// and half the conductor.
        /// </summary>
        public static double LineHeightAGL(PPLClearance pClearance, double pX)
        {
            PPLSpan lSpan = pClearance.Parent as PPLSpan;
            double lLength = lSpan.GetValueDouble("SpanDistanceInInches");
            // t is the fraction of the span, clamped to 0..1. A span of zero length gives t = 0,
            // the attachment height. The sag term is 0 at both ends and the full sag at mid-span:
            // with SagMaximum 36, t = 0.5 gives 4·36·0.25 = 36.
            double t = lLength > 0 ? Math.Max(0, Math.Min(1, pX / lLength)) : 0;
            return lSpan.GetRealWorldHeightFromGL() + lSpan.GetValueDouble("SpanEndHeightDelta") * t
                - 4 * pClearance.GetValueDouble("SagMaximum") * t * (1 - t) - lSpan.GetValueDouble("ConductorDiameter") / 2;
        }

        private static Point3D LinePoint(PPLClearance pClearance, double pX)
        {
            PPLSpan lSpan = pClearance.Parent as PPLSpan;
            Point3D lOrigin = lSpan.GetRealWorldSpanOrigin();
            double lAngle = lSpan.GetRealWorldCoordinateA();
            // X and Z follow the span's bearing (sin and cos of the radian angle). Y is the height
            // above groundline, so both lines of a pair share one vertical scale.
            return new Point3D(lOrigin.X + Math.Sin(lAngle) * pX, LineHeightAGL(pClearance, pX), lOrigin.Z - Math.Cos(lAngle) * pX);
        }

        /// <summary>
        /// The profile recorded nearest the span's direction, sorted by distance; null if the
        /// groundline records none.
        /// </summary>
        private static List<Clearance.SurfaceStructureInstance> GetProfile(PPLGroundLine pGroundLine, double pAngle)
        {
            PPLGroundLine.SurfaceStructureVector lNearest = null;
            double lNearestDifference = double.MaxValue;
            foreach (PPLGroundLine.SurfaceStructureVector lVector in pGroundLine.cSurfaceStructureVectors)
            {
                // IEEERemainder wraps the difference into −π..π, so bearings either side of north
                // compare as close. For 6.2 and 0.1 the raw gap of 6.1 becomes about 0.18.
                double lDifference = Math.Abs(Math.IEEERemainder(lVector.cAngle - pAngle, 2 * Math.PI));
                // The test is strict, so on a tie the first vector in the list wins.
                if (lDifference < lNearestDifference)
                {
                    lNearestDifference = lDifference;
                    lNearest = lVector;
                }
            }
            if (lNearest == null)
                return null;
            // Sorting a copy leaves the groundline's own list in its recorded order.
            List<Clearance.SurfaceStructureInstance> lProfile = new List<Clearance.SurfaceStructureInstance>(lNearest.cSurfaceStructurePoints);
            lProfile.Sort((a, b) => a.cDistanceInInches.CompareTo(b.cDistanceInInches));
            return lProfile;
        }

        public List<Result> Evaluate()
        {
            List<Result> lResults = new List<Result>();
            PPLPole lStructure = cPPLMain.GetMainStructure();
            // Without a structure or a loaded clearance set there is nothing to check, and the
            // result is an empty list.
            if (lStructure == null || PPLClearance.gClearance == null)
                return lResults;
            PPLGroundLine lGroundLine = lStructure.Parent as PPLGroundLine;
            Clearance.StructureSurface lDefaultSurface = PPLClearance.gClearance.cSurfaceDefinitions.Find(s => s.cDefault && s.cType == Clearance.StructureSurface.TYPE.Surface);

            List<PPLClearance> lClearances = new List<PPLClearance>();
            foreach (PPLElement lElement in lStructure.GetElementList())
                if (lElement is PPLClearance && lElement.Parent is PPLSpan)
                {
                    // Sags are set before any height is taken, because LineHeightAGL reads
                    // SagMaximum. All clearances are collected first so that a group-to-group rule
                    // can see every line on the structure.
                    if (cLAC != null)
                        (lElement as PPLClearance).SetSags(cLAC);
                    lClearances.Add(lElement as PPLClearance);
                }

            foreach (PPLClearance lClearance in lClearances)
            {
                double lLength = lClearance.Parent.GetValueDouble("SpanDistanceInInches");
                List<Clearance.SurfaceStructureInstance> lProfile = lGroundLine != null ? GetProfile(lGroundLine, lClearance.Parent.GetRealWorldCoordinateA()) : null;
                foreach (Clearance.Rule lRule in PPLClearance.gClearance.cRules)
                {
                    if (lRule.Group != lClearance.GetValueString("Group"))
                        continue;
                    // double.MaxValue marks "not yet measured". A rule that finds no sample at all
                    // is dropped from the results.
                    Result lResult = new Result() { cClearance = lClearance, cRule = lRule, cClearanceInInches = double.MaxValue };
                    // A Target that names no surface definition is read as another clearance
                    // group's name.
                    Clearance.StructureSurface lTarget = PPLClearance.gClearance.cSurfaceDefinitions.Find(s => s.cName == lRule.Target);
                    if (lTarget == null)
                    {
                        // Another clearance group: the least distance between the two lines at
                        // equal distances out from the pole.
                        foreach (PPLClearance lOther in lClearances)
                        {
                            if (lOther == lClearance || lOther.GetValueString("Group") != lRule.Target)
                                continue;
                            // Two lines are compared only over the shorter of their two spans.
                            double lShared = Math.Min(lLength, lOther.Parent.GetValueDouble("SpanDistanceInInches"));
                            for (double x = 0; x <= lShared; x = NextStep(x, lShared))
                                Keep(lResult, x, (LinePoint(lClearance, x) - LinePoint(lOther, x)).Length);
                        }
                    }
                    else if (lTarget.cType == Clearance.StructureSurface.TYPE.Surface)
                    {
                        // One pass holds one rule, so only the lowest clearance over the whole
                        // span is kept.
                        for (double x = 0; x <= lLength; x = NextStep(x, lLength))
                        {
                            // The surface under x is the last one recorded at or before x; before
                            // any, the default surface at the groundline.
                            Clearance.SurfaceStructureInstance lUnder = null;
                            if (lProfile != null)
                                foreach (Clearance.SurfaceStructureInstance lPoint in lProfile)
                                {
                                    Clearance.StructureSurface lDefinition = PPLClearance.gClearance.cSurfaceDefinitions.Find(s => s.cName == lPoint.cName);
                                    // The profile is sorted by distance, so the last match is the
                                    // nearest surface at or before x. Points whose definition is
                                    // not a Surface are passed over.
                                    if (lPoint.cDistanceInInches <= x && lDefinition != null && lDefinition.cType == Clearance.StructureSurface.TYPE.Surface)
                                        lUnder = lPoint;
                                }
                            string lSurfaceName = lUnder != null ? lUnder.cName : (lDefaultSurface != null ? lDefaultSurface.cName : null);
                            // Only stretches over the target surface give a sample. A span that
                            // never crosses it gives no result for this rule.
                            if (lSurfaceName == lTarget.cName)
                                Keep(lResult, x, LineHeightAGL(lClearance, x) - (lUnder != null ? lUnder.cHeightInInches : 0));
                        }
                    }
                    else if (lProfile != null)
                    {
                        // A structure target is measured only at its own recorded distance, and
                        // only if that point lies within the span.
                        foreach (Clearance.SurfaceStructureInstance lPoint in lProfile)
                            if (lPoint.cName == lTarget.cName && lPoint.cDistanceInInches <= lLength)
                                Keep(lResult, lPoint.cDistanceInInches, LineHeightAGL(lClearance, lPoint.cDistanceInInches) - lPoint.cHeightInInches);
                    }
                    if (lResult.cClearanceInInches != double.MaxValue)
                        lResults.Add(lResult);
                }
            }
            return lResults;
        }

        private static double NextStep(double x, double pEnd)
        {
            // The last step is cut short to land on the span end. For a 30 in span the samples are
            // 0, 12, 24 and 30; the step after the end (42) ends the loop. A span of zero length
            // gives one sample at 0.
            return x < pEnd && x + kStepInInches > pEnd ? pEnd : x + kStepInInches;
        }

        private static void Keep(Result pResult, double x, double pClearanceInInches)
        {
            // The test is strict, so with equal minima the sample nearest the pole is kept.
            if (pClearanceInInches < pResult.cClearanceInInches)
            {
                pResult.cClearanceInInches = pClearanceInInches;
                pResult.cDistanceFromPoleInInches = x;
            }
        }

        /// <summary>
        /// One table row per rule checked: the clearances that meet their rule when
        /// pShowClearances, the violations when pShowViolations.
        /// </summary>
        public void BuildReport(Document pDocument, bool pShowClearances, bool pShowViolations)
        {
            Section lSection = cPPLMain.BuildStandardReportHeader(pDocument, "Clearances and Violations", true);
            Table lTable = lSection.AddTable();
            lTable.Style = "Table";
            lTable.Borders.Width = 0.25;
            string lUnits = " (" + PPLElement.LabelFtOrM + ")";
            string[] lHeadings = { "Clearance", "Rule", "Target", "From Pole" + lUnits, "Required" + lUnits, "Actual" + lUnits, "Status" };
            foreach (string lHeading in lHeadings)
                lTable.AddColumn(new Unit(1.0, UnitType.Inch));
            MigraDocCore.DocumentObjectModel.Tables.Row lRow = lTable.AddRow();
            // MigraDoc repeats a heading-format row at the top of each page the table runs onto.
            lRow.HeadingFormat = true;
            lRow.Format.Font.Bold = true;
            for (int i = 0; i < lHeadings.Length; i++)
                lRow.Cells[i].AddParagraph(lHeadings[i]);

            foreach (Result lResult in Evaluate())
            {
                // Each result is kept or skipped by its own kind: violations by pShowViolations,
                // the rest by pShowClearances.
                if (lResult.IsViolation ? !pShowViolations : !pShowClearances)
                    continue;
                lRow = lTable.AddRow();
                string[] lValues = {
                    lResult.cClearance.SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY),
                    lResult.cRule.Name,
                    lResult.cRule.Target,
                    ReportingUnitsConversion.InchesAsFeetOrMeters(lResult.cDistanceFromPoleInInches).ToString("0.0"),
                    ReportingUnitsConversion.InchesAsFeetOrMeters(lResult.cRule.cMinimumInInches).ToString("0.00"),
                    ReportingUnitsConversion.InchesAsFeetOrMeters(lResult.cClearanceInInches).ToString("0.00"),
                    lResult.IsViolation ? "VIOLATION" : "OK" };
                for (int i = 0; i < lValues.Length; i++)
                    lRow.Cells[i].AddParagraph(lValues[i]);
                if (lResult.IsViolation)
                    lRow.Shading.Color = Colors.LightPink;
            }
        }
    }
}
