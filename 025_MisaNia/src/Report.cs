/*
 * Compares the first and second pole found under the current ground line and writes the
 * differences as a make-ready change list into a MigraDoc document. CreateReport must run first,
 * because it stores the main object and creates the document with its header and a blue rule.
 * AddPole then finds the two poles and passes them to ShowDifferences, which walks both element
 * trees recursively and writes Change, Remove and Add paragraphs. ProcessChildren and FindMatch
 * pair each child on the first side with at most one child on the second side, using the schema
 * key and attribute values. A shared indent counter is raised and lowered around each nested level
 * and sets the leading spaces of every line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;

namespace MisaNia
{
    public class Report:ReportTemplate
    {
        /// <summary>
        /// Created by CreateReport, added to by every ShowDifferences call, returned by GetReport
        /// and set to null by Reset.
        /// </summary>
        private Document cDocument;
        /// <summary>
        /// Set by CreateReport and read by AddPole, so CreateReport must run before AddPole.
        /// </summary>
        private PPLMain cPPLMain;
        /// <summary>
        /// Nesting depth of the current output line; it is read through cIndent, which keeps it at
        /// zero or above.
        /// </summary>
        private int cIndentStore = 0;

        public override int SubtypesCount
        {
            get { return 0; }
        }

        public override ReportTemplate.REPORT_TYPE Type
        {
            get { return REPORT_TYPE.CUSTOM; }
        }

        public override string Name
        {
            get { return "Make-Ready Report"; }
        }

        public override string Description
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Only a pole with exactly two versions qualifies, and a filtered report never does.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered)
                return false;
            if (pPole == null)
                return false;
            return pPole.VersionsCount == 2;
        }

        /// <summary>
        /// Concentric sets and anchors are excluded; every other pole type qualifies unless the
        /// report is filtered.
        /// </summary>
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered)
                return false;
            if (pType == PPLMain.POLE_TYPE.CONCENTRIC_SET) return false;
            if (pType == PPLMain.POLE_TYPE.ANCHORS) return false;
            return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();

            // Default setup
            Section lSection = cPPLMain.BuildStandardReportHeader(cDocument, Name, true);

            cDocument.DefaultPageSetup.Orientation = Orientation.Portrait;
            // Setting the last section as well as the default covers the section the header
            // builder has already added.
            cDocument.LastSection.PageSetup.Orientation = Orientation.Portrait;

            Paragraph lParagraph = null;
            // A newline paragraph with a 0.025 inch blue top border draws a rule under the header.
            lParagraph = lSection.AddParagraph("\n");
            lParagraph.Format.Borders.Top.Color = Colors.Blue;
            lParagraph.Format.Borders.Top.Width = new Unit(.025, UnitType.Inch);
        }

        /// <summary>
        /// pPole and pPoleName are not used; the poles come from the current ground line, and
        /// nothing is written unless that line has exactly two pole children. The first is the
        /// "from" side and the second the "to" side.
        /// </summary>
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            PPLGroundLine lGL = cPPLMain.cCurrentGroundlineElement;
            if (lGL == null)
                return;
            List<PPLPole> lList = new List<PPLPole>();
            foreach (PPLElement lElem in lGL.Children)
            {
                if (lElem is PPLPole)
                    lList.Add(lElem as PPLPole);
            }
            if (lList.Count != 2)
                return;
            ShowDifferences(lList[0], lList[1]);
        }

        private int cIndent
        {
            get { return cIndentStore; }
            // Clamping to zero keeps Indent from asking for a negative-length string if a
            // decrement goes one step too far.
            set { cIndentStore = Math.Max(0, value); }
        }

        private string Indent()
        {
            // Three non-breaking spaces per level, so depth 2 gives 6 characters.
            return new string('\u00A0', cIndentStore*3);
        }

        /// <summary>
        /// Seven attribute types are never shown; any other attribute is shown only when its
        /// visible flag is set.
        /// </summary>
        private bool DisplayAttr(PPLGridModel.Attribute pAttr)
        {
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.DUPLICATE_SCE) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.COUNT_DISPLAY_ONLY) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.INTEGER) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.PARENT_NAME_WITH_GUID) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.INDEXED_CHILD_NAME) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.MOUNT_ON) return false;
            if (pAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.GUID) return false;

            return pAttr.cVisible;
        }

        /// <summary>
        /// A null argument means the element exists on the other side only. A notes element on
        /// either side is skipped together with its children.
        /// </summary>
        private void ShowDifferences(PPLElement pElem1, PPLElement pElem2)
        {
            if ((pElem1 is PPLNotes) || (pElem2 is PPLNotes))
                return;

            if ((pElem1 != null) && (pElem2 != null))
            {
                // The strict comparison checks every attribute. Only when something differs is a
                // Change block written; otherwise the children are compared at the same depth.
                if (!Same(pElem1, pElem2, true))
                {
                    StringBuilder lSB1 = new StringBuilder();
                    lSB1.Append(Indent());
                    lSB1.Append("Change Element : ");
                    lSB1.AppendLine(pElem1.DisplayedName(PPLElement.DISPLAY_NAME_MODE.DISPLAY));
                    // Raised before the attributes are listed, so the attribute lines and the
                    // child output sit one level under the element line.
                    cIndent += 1;
                    foreach (PPLGridModel.Attribute lAttr in pElem1.Object.cAttributes)
                    {
                        if (DisplayAttr(lAttr))
                        {
                            // The CoordinateX attribute is skipped only for an insulator whose
                            // parent is a pole.
                            if ((lAttr.cAttrName != "CoordinateX") || !(pElem1 is PPLInsulator) || !(pElem1.Parent is PPLPole))
                            {
                                // An attribute is skipped when either element returns a non-null
                                // ModifyAttributeDisplay for it.
                                if (lAttr.cVisible && pElem1.ModifyAttributeDisplay(lAttr) == null && pElem2.ModifyAttributeDisplay(lAttr) == null)
                                {
                                    string lValue1 = pElem1.DisplayedValue(lAttr), lValue2 = pElem2.DisplayedValue(lAttr);
                                    // Displayed strings are compared, so values that Same saw as
                                    // different but that display alike produce no Change line.
                                    if (lValue1 != lValue2)
                                    {
                                        lSB1.Append(Indent());
                                        lSB1.Append("Change : ");
                                        lSB1.Append(lAttr.DisplayedName);
                                        lSB1.Append(" from \"");
                                        lSB1.Append(lValue1);
                                        lSB1.Append("\" to \"");
                                        lSB1.Append(lValue2);
                                        lSB1.AppendLine("\"");
                                    }
                                }
                            }
                        }
                    }
                    // The element line and its changes form one paragraph, added before recursing
                    // so child blocks follow their parent.
                    cDocument.LastSection.AddParagraph(lSB1.ToString());
                    ProcessChildren(pElem1, pElem2);
                    cIndent -= 1;
                }
                else
                    ProcessChildren(pElem1, pElem2);
            }
            else if ((pElem1 != null) && (pElem2 == null))
            {
                // For a removed element only its name is written, then each descendant is reported
                // as removed one level deeper, with no attributes.
                StringBuilder lSB2 = new StringBuilder();
                lSB2.Append(Indent());
                lSB2.Append("Remove Element : ");
                lSB2.AppendLine(pElem1.DisplayedName(PPLElement.DISPLAY_NAME_MODE.DISPLAY));
                cDocument.LastSection.AddParagraph(lSB2.ToString());
                cIndent += 1;
                foreach (PPLElement lChild in pElem1.Children)
                    ShowDifferences(lChild, null);
                cIndent -= 1;
            }
            else if ((pElem1 == null) && (pElem2 != null))
            {
                StringBuilder lSB3 = new StringBuilder();
                lSB3.Append(Indent());
                lSB3.Append("Add Element : ");
                lSB3.AppendLine(pElem2.DisplayedName(PPLElement.DISPLAY_NAME_MODE.DISPLAY));
                cIndent += 1;
                // For an added element, its visible Standard-group attributes that pass
                // DisplayAttr and are not display-modified are listed.
                foreach (PPLGridModel.Attribute lAttr in pElem2.Object.cAttributes)
                {
                    if (lAttr.cGroup == "Standard" && lAttr.cVisible && DisplayAttr(lAttr))
                    {
                        string lValue = pElem2.DisplayedValue(lAttr);
                        if (pElem2.ModifyAttributeDisplay(lAttr) == null)
                        {
                            lSB3.Append(Indent());
                            lSB3.Append(lAttr.DisplayedName);
                            lSB3.Append(" = \"");
                            lSB3.Append(lValue);
                            lSB3.AppendLine("\"");
                        }
                    }
                }
                cDocument.LastSection.AddParagraph(lSB3.ToString());
                // If the added element is an insulator with a matching pair of spans, the pair is
                // summarised and none of its children are listed separately. Otherwise each child
                // is reported as added.
                if (!DescribeAddedSpans(pElem2))
                {
                    foreach (PPLElement lChild in pElem2.Children)
                        ShowDifferences(null, lChild);
                }
                cIndent -= 1;
            }
        }

        /// <summary>
        /// Returns true only for an insulator with exactly two span children whose non-geometry
        /// values match. For example, an insulator with one or three spans returns false.
        /// </summary>
        private bool DescribeAddedSpans(PPLElement pElem)
        {
            if (pElem is PPLInsulator)
            {
                List<PPLSpan> lSpans = new List<PPLSpan>();
                foreach (PPLElement lElem in pElem.Children)
                    if (lElem is PPLSpan)
                        lSpans.Add(lElem as PPLSpan);
                if ((lSpans.Count == 2) && (SpansSameExceptForGeometry(lSpans[0], lSpans[1])))
                {
                    ShowSpanPair(lSpans[0], lSpans[1]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called while the added insulator's indent is already raised, so these lines sit two
        /// levels under the Add Element line.
        /// </summary>
        private void ShowSpanPair(PPLSpan pSpan1, PPLSpan pSpan2)
        {
            StringBuilder lSB = new StringBuilder();
            cIndent += 1;
            foreach (PPLGridModel.Attribute lAttr in pSpan1.Object.cAttributes)
            {
                // Each attribute whose name contains Coord or SpanDistance is printed twice: the
                // first span's value as Front and the second span's as Back.
                if (lAttr.cAttrName.Contains("Coord") || lAttr.cAttrName.Contains("SpanDistance"))
                {
                    if (pSpan1.ModifyAttributeDisplay(lAttr) == null)
                    {
                        lSB.Append(Indent());
                        lSB.Append(lAttr.DisplayedName);
                        lSB.Append(" Front");
                        lSB.Append(" = \"");
                        string lValue = pSpan1.DisplayedValue(lAttr);
                        lSB.Append(lValue);
                        lSB.AppendLine("\"");
                        lSB.Append(Indent());
                        lSB.Append(lAttr.DisplayedName);
                        lSB.Append(" Back");
                        lSB.Append(" = \"");
                        lValue = pSpan2.DisplayedValue(lAttr);
                        lSB.Append(lValue);
                        lSB.AppendLine("\"");
                    }
                }
            }
            // Every other attribute is listed once, from the first span only.
            foreach (PPLGridModel.Attribute lAttr in pSpan1.Object.cAttributes)
            {
                if (!lAttr.cAttrName.Contains("Coord") && !lAttr.cAttrName.Contains("SpanDistance") && lAttr.cGroup == "Standard" && lAttr.cVisible && DisplayAttr(lAttr))
                {
                    string lValue = pSpan1.DisplayedValue(lAttr);
                    if (pSpan1.ModifyAttributeDisplay(lAttr) == null)
                    {
                        lSB.Append(Indent());
                        lSB.Append(lAttr.DisplayedName);
                        lSB.Append(" = \"");
                        lSB.Append(lValue);
                        lSB.AppendLine("\"");
                    }
                }
            }
            cDocument.LastSection.AddParagraph(lSB.ToString());
            cIndent -= 1;
        }

        /// <summary>
        /// Compares the displayed values of every attribute whose name contains neither Coord nor
        /// Len; the first difference returns false.
        /// </summary>
        private bool SpansSameExceptForGeometry(PPLSpan pSpan1, PPLSpan pSpan2)
        {
            foreach (PPLGridModel.Attribute lAttr in pSpan1.Object.cAttributes)
            {
                if (!lAttr.cAttrName.Contains("Coord") && !lAttr.cAttrName.Contains("Len") && pSpan1.DisplayedValue(lAttr) != pSpan2.DisplayedValue(lAttr))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each child on the first side is paired with an unclaimed child on the second side, or
        /// reported as removed when none is found. Second-side children still unclaimed afterwards
        /// are reported as added, after all first-side output.
        /// </summary>
        private void ProcessChildren(PPLElement pElem1, PPLElement pElem2)
        {
            // Holds the GUIDs of claimed new children, so a new child pairs with at most one old
            // one; a new child may share its old counterpart's GUID.
            HashSet<Guid> lAlreadyMatched = new HashSet<Guid>();
            foreach (PPLElement lChild1 in pElem1.Children)
            {
                PPLElement lChild2 = FindMatch(pElem2, lChild1, lAlreadyMatched);
                ShowDifferences(lChild1, lChild2);
                // The match is claimed only after its subtree is reported, and before the next
                // first-side child looks for a partner.
                if (lChild2 != null)
                    lAlreadyMatched.Add(lChild2.Guid);
            }
            foreach (PPLElement lChild2 in pElem2.Children)
            {
                if (!lAlreadyMatched.Contains(lChild2.Guid))
                    ShowDifferences(null, lChild2);
            }
        }

        /// <summary>
        /// Pass 0 requires every attribute to be equal. Pass 1 also accepts differences in
        /// attributes starting with Coord, so a moved element still pairs. The first pass with any
        /// candidate decides: one candidate is returned directly, and several go to BestMatch. Null
        /// means no partner.
        /// </summary>
        private PPLElement FindMatch(PPLElement pParent, PPLElement pElementToMatch, HashSet<Guid> pAlreadyMatched)
        {
            for (int lPass = 0; lPass < 2; lPass++)
            {
                List<PPLElement> lCandidates = new List<PPLElement>();
                foreach (PPLElement lChild in pParent.Children)
                {
                    if (!pAlreadyMatched.Contains(lChild.Guid))
                    {
                        if (Same(pElementToMatch, lChild, lPass == 0))
                        {
                            lCandidates.Add(lChild);
                        }
                    }
                }
                if (lCandidates.Count > 0)
                {
                    if (lCandidates.Count == 1)
                        return lCandidates[0];
                    else
                        return BestMatch(lCandidates, pElementToMatch);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the first candidate whose children equal the target's children position by
        /// position, first strictly and then allowing Coord differences. If none fits, the first
        /// candidate is returned.
        /// </summary>
        private PPLElement BestMatch(List<PPLElement> pCandidates, PPLElement pElementToMatch)
        {
            for (int lPass = 0; lPass < 2; lPass++)
            {
                foreach (PPLElement lChild in pCandidates)
                {
                    bool lGood = false;
                    // Counts must agree because the children are compared by index.
                    if (lChild.Children.Count == pElementToMatch.Children.Count)
                    {
                        lGood = true;
                        for (int i = 0; i < lChild.Children.Count; i++)
                        {
                            if (!Same(lChild.Children[i], pElementToMatch.Children[i], lPass == 0))
                                lGood = false;
                        }
                        if (lGood)
                            return lChild;
                    }
                }
            }
            return pCandidates[0];
        }

        /// <summary>
        /// Elements with different schema keys never match. Otherwise each attribute of the first
        /// element is compared as a string with the same-named value of the second; when pIdentical
        /// is false, only attributes whose names start with Coord may differ.
        /// </summary>
        private bool Same(PPLElement pElem1, PPLElement pElem2, bool pIdentical)
        {
            if (pElem1.GetSchemaKey() == pElem2.GetSchemaKey())
            {
                foreach (PPLGridModel.Attribute lAttr in pElem1.Object.cAttributes)
                {
                    string lValue1 = pElem1.GetValueAndConvertToString(lAttr.cAttrName), lValue2 = pElem2.GetValueAndConvertToString(lAttr.cAttrName);
                    if (lValue1 != lValue2)
                    {
                        if (pIdentical)
                            return false;
                        else if (!lAttr.cAttrName.StartsWith("Coord"))
                            return false;
                    }
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Null before CreateReport and after Reset.
        /// </summary>
        public override MigraDocCore.DocumentObjectModel.Document GetReport()
        {
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // This report is produced through CreateReport, AddPole and GetReport instead.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            cPPLMain = null;
            cDocument = null;
        }

    }
}
