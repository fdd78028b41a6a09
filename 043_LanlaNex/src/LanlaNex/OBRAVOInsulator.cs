/*
 * Models an insulator or other span-holding fitting on a pole, crossarm or node, covering its
 * schema, snapping to the parent, 3D geometry, load contribution and report row.
 * ConstrainCoordinates leads to SnapToParent, which picks a snap routine by parent kind and Type
 * and clamps CoordinateX, CoordinateZ and sometimes CoordinateA to the parent's shape.
 * GetStalkOriginInRealWorldCoordinates turns local coordinates, Side and Type into a real-world
 * base point; the private GetTipInRealWorldCoordinates extends it by the unit's length in a
 * type-specific direction, and PitchAndCrab tilts the result. BuildForceSummary, AddMesh3D and
 * FillElementInfo all build on that base-and-tip pair, and an insulator with Side "Both" on a
 * two-arm crossarm uses both joist origins. The Type and Side strings steer the branches
 * throughout, so a new Type value must be handled in each of these switches.
 */
using System;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Span-holding element whose children may be spans, span bundles, equipment, materials, notes
    /// and linked URIs, as registered in the constructor.
    /// </summary>
    public class PPLInsulator : OBRAVOElement
    {
        /// <summary>
        /// Key returned by GetSchemaKey; it is a public static field, so assigning it elsewhere
        /// changes the key for every instance.
        /// </summary>
        public static string SchemaKey = "Insulator";

        //---------------------------------------------------
        // Construction / Modification
        //---------------------------------------------------

        public PriteNex.Material BuildMaterial(PriteNex.FiniteElementBase pFEM, PriteNex.Material pDefault)
        {
            DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            OBRAVOMaterial stalk = StalkMaterial();
            // StalkMaterial returns null both for the "<Default>" setting and when no child
            // material carries the chosen name, so in either case the caller's default is returned
            // and nothing is added to pFEM.
            if (stalk != null)
            {
                // Every call that finds a named stalk asks pFEM for a new material and fills it
                // from the child material, so repeated calls add repeated entries to the model.
                PriteNex.Material material = pFEM.AddMaterial();
                stalk.PopulateMaterial(material);
                return material;
            }
            else
            {
                return pDefault;
            }
        }

        /// <summary>
        /// Resolves the StalkMaterial attribute to one of this element's own OBRAVOMaterial
        /// children; ConstrainCoordinates resets the attribute to "&lt;Default&gt;" whenever no
        /// material children exist, keeping the name and the children in step.
        /// </summary>
        public OBRAVOMaterial StalkMaterial()
        {
            string stalkName = GetValueString("StalkMaterial");
            // "<Default>" is the schema default for StalkMaterial and means no child material
            // should be used.
            if(stalkName == "<Default>")
            {
                return null;
            }
            else
            {
                // Only direct children are searched, and the first material whose Name equals the
                // stored string exactly is returned; a name that matches nothing falls through to
                // null.
                foreach (OBRAVOElement child in this.Children)
                {
                    if (child is OBRAVOMaterial)
                    {
                        OBRAVOMaterial material = child as OBRAVOMaterial;
                        if (material.Name == stalkName)
                        {
                            return material;
                        }
                    }
                }
            }
            return null;
        }

        //---------------------------------------------------
        // Computation
        //---------------------------------------------------
        public override ForceSummary BuildForceSummaryIncludingChildren(LanlaNex.LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            // Starts from this insulator's own summary (weight, wind and offset bending) and then
            // folds in each child's full subtree.
            ForceSummary returnValue = BuildForceSummary(pLAC, pMode);
            foreach (LanlaNex.PPLElement child in Children)
            {
                if (child is OBRAVOSpan)
                {
                    // The span's own subtree total is built first so its horizontal tension is
                    // available to derive the extra moment caused by a vertical offset.
                    ForceSummary childSummary = child.BuildForceSummaryIncludingChildren(pLAC, pMode);
                    OBRAVOSpan  span = child as OBRAVOSpan;
                    // A zero VerticalOffset skips the extra moment entirely, leaving the span
                    // summary as the span built it.
                    double offset = span.GetValueDouble("VerticalOffset");
                    if (offset != 0.0)
                    {
                        // The offset is stored in inches and divided by 12 to give feet; for
                        // example 500 lbs of horizontal tension with a 6 in offset gives 500 × 0.5
                        // = 250 ft-lbs of bending.
                        double tensionForceLbs = childSummary.cTensionLoadComponent.ForceHorizontalMagnitude * (offset / 12.0);
                        // The bending is applied in the span's real-world rotation; AddBending
                        // gets 1.0 as its third argument, where BuildForceSummary passes the
                        // applied vertical overload factor to SetBending.
                        double rotationAngle = span.GetRealWorldCoordinateA();
                        childSummary.cOffsetBendingLoadComponent.AddBending(rotationAngle, tensionForceLbs, 1.0);
                    }
                    // The offset moment is carried inside the span's summary, so it is combined
                    // into the insulator total together with the span's tension and wind.
                    returnValue.Combine(childSummary);
                }
                else
                {
                    // Children other than spans, such as bundles or equipment, are combined
                    // exactly as they report themselves, with no offset adjustment.
                    returnValue.Combine(child.BuildForceSummaryIncludingChildren(pLAC, pMode));
                }
            }
            return returnValue;
        }

        public override ForceSummary BuildForceSummary(LanlaNex.LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            // The base summary supplies the gravity and wind components that the double-arm and
            // offset-bending steps below scale and read.
            ForceSummary returnValue = base.BuildForceSummary(pLAC, pMode);
            double rot = GetRealWorldCoordinateA();
            System.Windows.Media.Media3D.Point3D stalkStart = GetStalkOriginInRealWorldCoordinates(rot, false);
            // On a two-arm crossarm with Side "Both" one element stands for a pair of insulators,
            // so vertical gravity and both wind axes are doubled and the force origin is taken
            // halfway between the two joists.
            if (DoubleArmSecondInsulator())
            {
                returnValue.cGravityLoadComponent.cForceVertical *= 2.0;
                returnValue.cWindLoadComponent.cForceAxisA *=2.0;
                returnValue.cWindLoadComponent.cForceAxisB *=2.0;
                System.Windows.Media.Media3D.Point3D otherJoist = GetStalkOriginInRealWorldCoordinates(rot, true);
                // Averaging the first-pass and second-pass origins puts the combined load at the
                // midpoint between the arms; each axis is averaged separately.
                stalkStart.X = (stalkStart.X+ otherJoist.X) / 2.0;
                stalkStart.Y = (stalkStart.Y+ otherJoist.Y) / 2.0;
                stalkStart.Z = (stalkStart.Z+ otherJoist.Z) / 2.0;
            }
            // The tip is computed from the possibly averaged origin, so the offset bending below
            // reflects the pair's centre rather than either joist.
            System.Windows.Media.Media3D.Point3D tip = GetTipInRealWorldCoordinates(stalkStart,rot);

            // GetForceHeightFromButt is measured from the butt, so subtracting BuryDepth gives the
            // height above the ground line in inches.
            returnValue.cHeightOfForceApplicationAboveGLinInches = GetForceHeightFromButt() - BuryDepth;
            // The actual force height starts equal to the application height and is then shifted
            // by half the unit length for types that stand up or hang down.
            returnValue.cHeightOfActualForceAboveGLinInches = returnValue.cHeightOfForceApplicationAboveGLinInches;

            // Pin and Post raise the actual force height by half the length (an 8 in pin adds 4
            // in); Underhung lowers it by half; every other type keeps the application height.
            switch(GetValueAndConvertToString("Type"))
            {
                case "Pin":
                case "Post":
                    returnValue.cHeightOfActualForceAboveGLinInches +=  LengthInInches*0.5;
                    break;
                case "Underhung":
                    returnValue.cHeightOfActualForceAboveGLinInches -=  LengthInInches*0.5;
                    break;
            }

            // The angle is that of the tip's horizontal position (X, −Z) about the pole axis, so
            // the moment acts in the direction the tip sits away from the centre.
            double angle = LoadComponent.GetVectorAngle(tip.X,-tip.Z, 0.0, 0.0);
            // Horizontal distance of the tip from the pole axis in inches, divided by 12 for feet,
            // times vertical weight; a tip at X=6, Z=8 is 10 in out, so 30 lbs gives 10/12 × 30 =
            // 25 ft-lbs.
            double bendingForceLbs = Math.Sqrt(Math.Pow(tip.X,2.0) + Math.Pow(tip.Z,2.0)) / 12.0 * returnValue.cGravityLoadComponent.cForceVertical;
            double olf = pLAC.GetAppliedVerticalOLF();
            // SetBending replaces any offset bending already in the base summary rather than
            // adding to it, and the vertical overload factor comes from the load analysis
            // constants.
            returnValue.cOffsetBendingLoadComponent.SetBending(angle, bendingForceLbs, olf);

            // Both height fields feed moment arms in reports, so a NaN here would spread into
            // every moment computed from this summary.
            OBRAVOMain.DebugAssert(!(double.IsNaN(returnValue.cHeightOfActualForceAboveGLinInches)), "Assert Fails", "BuildForceSummary", 133);
            OBRAVOMain.DebugAssert(!(double.IsNaN(returnValue.cHeightOfForceApplicationAboveGLinInches)), "Assert Fails", "BuildForceSummary", 134);

            return returnValue;

        }

        public override double ProjectedWindArea(LanlaNex.LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Wind area in square inches is length times width, with an 8 in by 3 in unit giving
            // 24; children add their own areas when pIncludeChildren is set.
            double returnValue = LengthInInches*WidthInInches;
            if(pIncludeChildren)
            {
                foreach(LanlaNex.PPLElement child in this.Children)
                {
                    returnValue+= child.ProjectedWindArea(pLAC,pIncludeChildren);
                }
            }
            return returnValue;
        }

        public override double ElementWeightInLbs(LanlaNex.LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Weight comes straight from the "Weight" attribute in pounds; child weights are added
            // recursively only when pIncludeChildren is true.
            double returnValue = this.GetValueDouble("Weight");
            if(pIncludeChildren)
            {
                foreach(LanlaNex.PPLElement child in this.Children)
                {
                    returnValue+= child.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return returnValue;
        }

        public bool LineEndClamped
        {
            get
            {
                // Any EndFitting value other than exactly "Free" counts as clamped, so only "Free"
                // lets EquilizeTensions average the span tensions.
                return (this.GetValueString("EndFitting") != "Free");
            }
        }

        /// <summary>
        /// For a free line-end fitting, replaces every child span's precomputed tension with one
        /// distance-weighted average, so the line can slide through the insulator; spans must
        /// already have cPrecomputedTension set before this is called.
        /// </summary>
        public void EquilizeTensions()
        {
            try
            {
                // A clamped fitting holds each span at its own tension, so nothing is changed.
                if (!LineEndClamped)
                {
                    int childCount = 0;
                    double totalDistance = 0;
                    double tensionXDistance = 0;
                    foreach (OBRAVOElement child in this.Children)
                    {
                        if (child is OBRAVOSpan)
                        {
                            if (child is OBRAVOSpan)
                            {
                                childCount++;
                                // Tensions are read from each span's cached value, which must be
                                // computed earlier; a NaN here would make the weighted average NaN
                                // for every span.
                                OBRAVOMain.DebugAssert(!double.IsNaN((child as OBRAVOSpan).cPrecomputedTension), "Span tension was not precomputed", "EquilizeTensions", 192);
                                double childTension = (child as OBRAVOSpan).cPrecomputedTension;
                                double distanceToNext = child.GetValueDouble("SpanDistanceInInches");
                                // Each span's tension is weighted by its SpanDistanceInInches, so
                                // longer spans pull the shared tension toward their own value.
                                tensionXDistance += childTension * distanceToNext;
                                totalDistance += distanceToNext;
                            }
                        }
                    }
                    // With no spans, or spans whose distances sum to zero, the average is
                    // undefined and all tensions are left as they are.
                    if (childCount > 0 && totalDistance > 0)
                    {
                        // Example: 1000 lbs over 1200 in and 600 lbs over 2400 in give (1,200,000
                        // + 1,440,000) / 3600 ≈ 733.3 lbs, which every span then receives.
                        double equalTension = tensionXDistance / totalDistance;
                        foreach (OBRAVOElement child in this.Children)
                        {
                            if (child is OBRAVOSpan)
                            {
                                if (child is OBRAVOSpan)
                                {
                                    (child as OBRAVOSpan).cPrecomputedTension = equalTension;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception excep)
            {
                // Any exception during averaging is logged and swallowed, so callers continue with
                // whatever tensions were set before the failure.
                OBRAVOMain.LogException(excep);
            }
        }

        /// <summary>
        /// True when some other insulator under the same pole or crossarm occupies the same place
        /// by CanMergeWith; insulators on any other parent never merge.
        /// </summary>
        public bool CanMerge()
        {
            if (Parent is OBRAVOPole || Parent is OBRAVOCrossArm)
            {
                foreach (OBRAVOElement element in Parent.Children)
                {
                    if (element != this && element is OBRAVOInsulator)
                    {
                        if (CanMergeWith(element as OBRAVOInsulator))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Two insulators match only when both hang from the same kind of parent, sit at the same
        /// real-world height and rotation, and share the same Type; crossarm insulators must also
        /// share CoordinateX.
        /// </summary>
        public bool CanMergeWith(OBRAVOInsulator elem)
        {
            if ((this.Parent is OBRAVOPole && elem.Parent is OBRAVOPole) ||
                (this.Parent is OBRAVOCrossArm && elem.Parent is OBRAVOCrossArm))
            {
                // Heights and rotations are compared with exact floating-point equality, so values
                // that differ by any rounding are treated as distinct positions.
                if (elem.GetRealWorldHeightFromGL() == this.GetRealWorldHeightFromGL() &&
                    elem.GetRealWorldCoordinateA() == this.GetRealWorldCoordinateA() &&
                    elem.GetValueString("Type") == this.GetValueString("Type"))
                {
                    // On a pole, height, rotation and type are enough; CoordinateX is not compared
                    // because pole snapping sets it from the pole radius.
                    if (this.Parent is OBRAVOPole)
                    {
                        return true;
                    }
                    else if (elem.GetValueDouble("CoordinateX") == this.GetValueDouble("CoordinateX"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Absorbs every matching sibling into this insulator, one at a time, until CanMerge finds
        /// none left; a parent that is not a pole or crossarm makes CanMerge false, so the loop
        /// does nothing.
        /// </summary>
        public void Merge()
        {
            while (CanMerge())
            {
                foreach (OBRAVOElement element in Parent.Children)
                {
                    if (element != this && element is OBRAVOInsulator)
                    {
                        if (CanMergeWith(element as OBRAVOInsulator))
                        {
                            OBRAVOInsulator merge = element as OBRAVOInsulator;
                            // The merged sibling's children, such as its spans, are re-parented
                            // under this insulator through AddChild before the sibling is removed.
                            foreach (OBRAVOElement child in merge.Children)
                            {
                                this.AddChild(child);
                            }
                            OBRAVOMain.DebugAssert(merge.Parent.Children.Contains(merge), "Assert Fails", "Merge", 281);
                            // The sibling is removed from the shared parent's child list and its
                            // Parent cleared, so it drops out of the model.
                            merge.Parent.Children.Remove(merge);
                            OBRAVOMain.DebugAssert(!merge.Parent.Children.Contains(merge), "Assert Fails", "Merge", 283);
                            merge.Parent = null;
                            // Parent.Children has just changed, so the scan stops here and the
                            // while loop restarts it from the beginning with a fresh CanMerge
                            // check.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the insulator to face the average real-world direction of its spans, adjusted by
        /// type, side and parent, then rewrites each span's CoordinateA relative to the new
        /// insulator rotation so the spans keep their real-world directions.
        /// </summary>
        public void BisectSpanAngles()
        {
            Dictionary<OBRAVOElement, double> spanAngles = new Dictionary<OBRAVOElement, double>();
            double totalSpanAngle = 0;
            int count = 0;
            foreach (OBRAVOElement child in Children)
            {
                if (child is OBRAVOSpan)
                {
                    // Each span's real-world angle is captured before anything is rotated, because
                    // the final loop rebases spans on these stored values.
                    double angle = child.GetRealWorldCoordinateA();
                    totalSpanAngle += angle;
                    count++;
                    spanAngles.Add(child, angle);
                }
            }
            if (count > 0)
            {
                // Plain arithmetic mean of the angles; with no spans count stays zero and the
                // method leaves all rotations untouched.
                double avgAngle = totalSpanAngle / count;
                string type = this.TypeString;
                // Suspension and Deadend units off a crossarm are turned half a turn from the
                // mean, while other types off a crossarm turn a quarter turn only when two or more
                // spans are attached.
                if (type == "Suspension" || type == "Deadend")
                {
                    if ((Parent is OBRAVOCrossArm) == false)
                    {
                        avgAngle -= Math.PI;
                    }
                }
                else if ((Parent is OBRAVOCrossArm) == false)
                {
                    if (count > 1)
                    {
                        avgAngle -= Math.PI / 2.0;
                    }
                }

                // With exactly two spans off a crossarm, a gap wider than π means the plain mean
                // points away from the spans, so half a turn is added to bring it back between
                // them.
                if (!(Parent is OBRAVOCrossArm) && (spanAngles.Count == 2))
                {
                    List<double> angleOptions = new List<double>();
                    foreach (KeyValuePair<OBRAVOElement, double> elemAngle in spanAngles)
                    {
                        angleOptions.Add(elemAngle.Value);
                    }
                    // Example: spans at 0.5 and 5.5 rad average 3.0; as a pin with two spans that
                    // becomes 3.0 − π/2 ≈ 1.43; the travel of 5.0 exceeds π, so π is added, giving
                    // about 4.57.
                    double travel1 = Math.Max(angleOptions[0], angleOptions[1]) - Math.Min(angleOptions[0], angleOptions[1]);
                    if (travel1 > Math.PI)
                    {
                        avgAngle += Math.PI;
                    }
                }

                // A Deadend directly on a pole always gets another half turn, and its Side is not
                // consulted.
                if (Parent is OBRAVOPole && type == "Deadend")
                {
                    avgAngle += Math.PI;
                }
                else
                {
                    string val = GetValueString("Side");
                    // "Field" and "Back" sides add half a turn so the unit faces the opposite way
                    // from the default.
                    if (val == "Field" || val == "Back")
                    {
                        // This should be flipped.
                        avgAngle += Math.PI;
                    }
                    else  if (val == "Inline")
                    {
                        // Inline units off a crossarm turn half a turn for Suspension or Deadend
                        // and a quarter turn for every other type; on a crossarm Inline changes
                        // nothing.
                        if (!(Parent is OBRAVOCrossArm))
                        {
                          type = this.TypeString;
                            if (type == "Suspension" || type == "Deadend")
                            {
                                avgAngle += Math.PI;
                            }
                            else
                            {
                                avgAngle += Math.PI / 2.0;
                            }
                        }
                    }
                }

                // CoordinateA is stored relative to the parent, so the parent's real-world
                // rotation is subtracted from the target real-world angle.
                double parentRot = Parent.GetRealWorldCoordinateA();
                this.CoordinateA = (avgAngle - parentRot);

                // rot is read after CoordinateA has been assigned, and each span's new CoordinateA
                // is its captured real-world angle minus rot.
                double rot = GetRealWorldCoordinateA();

                foreach (KeyValuePair<OBRAVOElement, double> elemAngle in spanAngles)
                {
                    elemAngle.Key.CoordinateA = (elemAngle.Value - rot);
                }
            }
        }

        //---------------------------------------------------
        // Constructor
        //---------------------------------------------------
        public PPLInsulator(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            // Registers the six child types this element accepts; any type not added here is
            // refused as a child.
            LegalChildren_Add(typeof(OBRAVOSpan));
            LegalChildren_Add(typeof(OBRAVOSpanBundle));
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVOMaterial));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }

        //---------------------------------------------------
        // Identification
        //---------------------------------------------------
        public override string GetSchemaKey()
        {
            // Returns the static SchemaKey, so all instances share it.
            return SchemaKey;
        }

        //---------------------------------------------------
        // Rendering
        //---------------------------------------------------
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            // Picks an image-list index from the Type string; Davit and Extension share one index,
            // and unknown types fall back to the same index as Pin.
            string type = GetValueAndConvertToString("Type");
            switch (type)
            {
                case "Pin":
                    return 5;
                case "Post":
                    return 41;
                case "Davit":
                case "Extension":
                    return 19;
                case "Spool":
                    return 16;
                case "Underhung":
                    return 15;
                case "Suspension":
                    return 18;
                case "Deadend":
                    return 39;
                case "J-Hook":
                    return 29;
                case "Bolt":
                    return 17;
                default:
                    return 5;
            }
        }

        public override System.Windows.Forms.DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            // The form is disposed when the using block ends, whatever the dialog result.
            using (OBRAVONewElementForm form = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(form, false);
                form.Tag = this;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The form may replace its Tag; OK is reported only when the dialog closed
                    // with OK and the Tag still holds an insulator, and every other outcome is
                    // reported as Cancel.
                    if (form.Tag is OBRAVOInsulator)
                    {
                        return System.Windows.Forms.DialogResult.OK;
                    }
                }
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }

        public override void PostCreateFromOriginal(OBRAVOMain pParentWindow)
        {
            // Moves a newly created copy so it does not sit on top of a sibling insulator; without
            // a parent there is nothing to compare against, so it returns at once.
            if (this.Parent == null)
            {
                return;
            }
            if (Parent is OBRAVOPole)
            {
                // Up to six nudges are tried; after the sixth the insulator stays where the last
                // nudge and clamp left it, even if still overlapping.
                bool overlap = true;
                double zOffset = 12.0;
                int counter = 0;
                while (overlap && (counter < 6))
                {
                    overlap = false;
                    foreach (OBRAVOElement element in Parent.Children)
                    {
                        if ((element != this) && (element is OBRAVOInsulator))
                        {
                            double existingHeightFromButt = element.GetRealWorldHeightFromButt();
                            double mineHeightFromButt = GetRealWorldHeightFromButt();
                            // Siblings closer than 12 in by real-world height from the butt count
                            // as overlapping, and the first overlap found triggers one nudge and a
                            // fresh scan.
                            if (Math.Abs(existingHeightFromButt - mineHeightFromButt) < 12)
                            {
                                overlap = true;
                                this.CoordinateZ += zOffset;
                                // The step alternates direction and grows by 1.25 each time: +12,
                                // −15, +18.75, −23.44 and so on, so the net position swings around
                                // the start at 12, −3, 15.75, −7.69.
                                zOffset = -(zOffset * 1.25);
                                // Each nudge is passed through ConstrainCoordinates, which may
                                // clamp Z back to the pole's legal range and undo part of the
                                // move.
                                this.ConstrainCoordinates(string.Empty);
                                counter++;
                                break;
                            }
                            else if (mineHeightFromButt < 0.0)
                            {
                                // Reached only when the sibling checked does not overlap and this
                                // insulator's real-world height from the butt is below zero;
                                // CoordinateZ is then set to 100 in, and the loop continues
                                // without counting a nudge.
                                double height = 100.0;
                                this.CoordinateZ = height;
                            }
                        }
                    }
                }
            }
            else if (Parent is OBRAVOCrossArm)
            {
                // On a crossarm, spacing is checked along the arm through CoordinateX instead of
                // height, with the same 12 in threshold and alternating growing steps.
                string attrName = "CoordinateX";
                bool overlap = true;
                double zOffset = 12.0;
                int counter = 0;
                while (overlap && (counter < 6))
                {
                    overlap = false;
                    foreach (OBRAVOElement element in Parent.Children)
                    {
                        if ((element != this) && (element is OBRAVOInsulator))
                        {
                            double existing = element.GetValueDouble(attrName);
                            double mine = this.GetValueDouble(attrName);
                            if (Math.Abs(existing - mine) < 12)
                            {
                                overlap = true;
                                // The shift is written to CoordinateX even though the step
                                // variable is named for Z, and ConstrainCoordinates then keeps it
                                // within the arm's legal length.
                                this.SetValue(attrName, this.GetValueDouble(attrName) + zOffset);
                                zOffset = -(zOffset * 1.25);
                                this.ConstrainCoordinates(string.Empty);
                                counter++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        //---------------------------------------------------
        // Schema
        //---------------------------------------------------
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            // Defines the attribute schema shared by all insulators; each AddAttrDef call fixes
            // the attribute's name, help text, editor type and a number that ranks or groups it.
            OBRAVOGridModel.Object thisSchema = new OBRAVOGridModel.Object();
            thisSchema.cObjectName = OBRAVOInsulator.SchemaKey;
            thisSchema.cLabelColor = System.Drawing.Color.LightGreen;
            // Registered under SchemaKey, so calling this twice on one model would add a duplicate
            // key to cObjects.
            pModel.cObjects.Add(OBRAVOInsulator.SchemaKey, thisSchema);

            OBRAVOGridModel.Attribute attrDesc = thisSchema.AddAttrDef("Description", "Description of the insulator.", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            attrDesc.cDefaultValue = "Insulator";
            attrDesc.DisplayedName = "Description";

            OBRAVOGridModel.Attribute attrOwner = thisSchema.AddAttrDef("Owner", "Owner", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            attrOwner.cExtensibleEnumSet = "Owners";
            // "<Undefined>" is the value SynthDisplayedName treats as no owner, leaving the owner
            // out of the label.
            attrOwner.cDefaultValue = "<Undefined>";
            attrOwner.IncludeWhenSubstituting = false;

            // These ten Type values are the strings the switches across this class branch on;
            // "Pin" is the default and also what most type fallbacks behave like.
            OBRAVOGridModel.Attribute typeAttr = thisSchema.AddAttrDef("Type", "The span connector type.  This may be a style of insulator, j-hook, or other hardware used to attach spans to the pole.", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            typeAttr.AddEnumValue("Pin");
            typeAttr.AddEnumValue("Post");
            typeAttr.AddEnumValue("Davit");
            typeAttr.AddEnumValue("Spool");
            typeAttr.AddEnumValue("Underhung");
            typeAttr.AddEnumValue("Suspension");
            typeAttr.AddEnumValue("Deadend");
            typeAttr.AddEnumValue("J-Hook");
            typeAttr.AddEnumValue("Bolt");
            typeAttr.AddEnumValue("Extension");
            typeAttr.cDefaultValue = "Pin";
            typeAttr.DisplayedName = "Type";

            OBRAVOGridModel.Attribute attrZCoord = thisSchema.AddAttrDef("CoordinateZ", "The Z coordinate relative to the parent.  This value is frequently set by SnapToParent", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            attrZCoord.cDefaultValue = "300.00";
            attrZCoord.cFormat = "0.00";
            // Install height is stored as inches from the butt but shown as height above ground,
            // so BuryDepth-style conversions happen in display code, not in the stored value.
            attrZCoord.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            attrZCoord.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            attrZCoord.DisplayedName = "Install Height (ft)";
            attrZCoord.cTrackingRate = 0.25;

            // CoordinateA is kept in radians relative to the parent and shown in degrees;
            // BisectSpanAngles and SnapToCrossArmFace rewrite it.
            OBRAVOGridModel.Attribute attrRotate = thisSchema.AddAttrDef("CoordinateA", "The rotation of the insulator / span holder relative to its parent.  If the orientation is non-zero the stalk with lean alone this axis", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrRotate.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            attrRotate.cDefaultValue = "0.00";
            attrRotate.cFormat = "0.00";
            attrRotate.DisplayedName = "Rotation (°)";
            attrRotate.IncludeWhenSubstituting = false;           

            // The Side enum has no "Curb", yet geometry code also checks for "Curb", so such a
            // value would only come from outside this list.
            OBRAVOGridModel.Attribute attrVert = thisSchema.AddAttrDef("Side", "The span connector pole side (for insulators on a pole only).", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            attrVert.AddEnumValue("Street");
            attrVert.AddEnumValue("Field");
            attrVert.AddEnumValue("Inline");
            attrVert.AddEnumValue("Front");
            attrVert.AddEnumValue("Back");
            attrVert.AddEnumValue("Both");
            attrVert.AddEnumValue("Split");
            // "Inline" is the default side, which is the case BisectSpanAngles and the origin code
            // fall through to.
            attrVert.cDefaultValue = "Inline";
            attrVert.DisplayedName = "Side";
            attrVert.IncludeWhenSubstituting = false;

                OBRAVOGridModel.Attribute attrXTrack = thisSchema.AddAttrDef("CoordinateX", "Distance from the center of the parent.  In the case of a crossarm this is the position along the arm.  In the case of poles this is typically set by SnapToParent", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
                // The horizontal offset editor ranges from −144 to +144 in; snapping to a pole or
                // crossarm clamps it further to the parent's radius or arm length.
                attrXTrack.cTrackerRangeMax = 144;
                attrXTrack.cTrackerRangeMin = -144;
                attrXTrack.cTrackingRate = 0.25;
                attrXTrack.DisplayedName = "Horizontal Offset (in)";
                attrXTrack.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                attrXTrack.cDefaultValue = "0.00";
                attrXTrack.cFormat = "0.00";

            string strGroup = "Properties";            
            // LengthInInches drives stalk length, tip distance, force height and wind area.
            OBRAVOGridModel.Attribute attrLen = thisSchema.AddAttrDef("LengthInInches", "The total length of the insulator structure", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            attrLen.cDefaultValue = "8.00";
            attrLen.cFormat = "0.00";
            attrLen.DisplayedName = "Unit Length (in)";
            attrLen.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrLen.cGroup = strGroup;

            OBRAVOGridModel.Attribute attrLineDavit = thisSchema.AddAttrDef("DavitAngle", "Davit angle in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            // The default is written with the invariant culture so the stored string parses the
            // same way under any regional number format.
            attrLineDavit.cDefaultValue = (1.1868238913561442).ToString(System.Globalization.CultureInfo.InvariantCulture); // 68 Degrees
            attrLineDavit.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrLineDavit.DisplayedName = "Davit Angle (°)";
            attrLineDavit.cFormat = "0.0";
            attrLineDavit.cTrackerRangeMin = -Math.PI / 2.0;
            attrLineDavit.cTrackerRangeMax = Math.PI / 2.0;
            // Davit angle, tilt and crab share a ±π/2 range and the same step.
            attrLineDavit.cTrackingRate = Math.PI / 15.0;
            attrLineDavit.IsCoreAttribute = false;

            // Pitch and Crab are read by PitchAndCrab to tilt the tip about the base after the
            // type-specific tip is found.
            OBRAVOGridModel.Attribute attrPitch = thisSchema.AddAttrDef("Pitch", "Pitch in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrPitch.cDefaultValue = "0.0";
            attrPitch.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrPitch.DisplayedName = "Tilt (°)";
            attrPitch.cFormat = "0.0";
            attrPitch.cTrackerRangeMin = -Math.PI / 2.0;
            attrPitch.cTrackerRangeMax = Math.PI / 2.0;
            attrPitch.cTrackingRate = Math.PI / 15.0;
            attrPitch.cGroup = strGroup;
            attrPitch.IsCoreAttribute = false;

            OBRAVOGridModel.Attribute attrCrab = thisSchema.AddAttrDef("Crab", "Crab angle in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrCrab.cDefaultValue = "0.0";
            attrCrab.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrCrab.DisplayedName = "Crab Angle (°)";
            attrCrab.cFormat = "0.0";
            attrCrab.cTrackerRangeMin = -Math.PI / 2.0;
            attrCrab.cTrackerRangeMax = Math.PI / 2.0;
            attrCrab.cTrackingRate = Math.PI / 15.0;
            attrCrab.cGroup = strGroup;
            attrCrab.IsCoreAttribute = false;
            
            // Width feeds wind area, gap-to-pole, bell and stalk diameters, and the spool, J-hook
            // and bolt tip offset of half the width plus one inch.
            OBRAVOGridModel.Attribute attrWidth = thisSchema.AddAttrDef("WidthInInches", "The effective width for wind area of the insulator structure", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrWidth.cDefaultValue = "3.00";
            attrWidth.cFormat = "0.00";
            attrWidth.DisplayedName = "Unit Width (in)";
            attrWidth.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrWidth.cGroup = strGroup;

            OBRAVOGridModel.Attribute attrWeight = thisSchema.AddAttrDef("Weight", "Weight of the insulator / span holder in pounds", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            // Read by ElementWeightInLbs, so it is the insulator's own weight before children are
            // added.
            attrWeight.cDefaultValue = "8.99";
            attrWeight.cFormat = "0.00";
            attrWeight.DisplayedName = "Unit Weight (lbs)";
            attrWeight.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            attrWeight.cGroup = strGroup;

            // "<Default>" makes BellCount fall back to each type's own bell count, because it does
            // not parse as an integer.
            OBRAVOGridModel.Attribute attrShedCount = thisSchema.AddAttrDef("Sheds", "Number of sheds", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            attrShedCount.AddEnumValue("<Default>");
            attrShedCount.AddEnumValue("1");
            attrShedCount.AddEnumValue("2");
            attrShedCount.AddEnumValue("3");
            attrShedCount.AddEnumValue("4");
            attrShedCount.AddEnumValue("5");
            attrShedCount.AddEnumValue("6");
            attrShedCount.AddEnumValue("7");
            attrShedCount.AddEnumValue("8");
            attrShedCount.cDefaultValue = "<Default>";
            attrShedCount.DisplayedName = "Shed Count";
            attrShedCount.cGroup = strGroup;

            // A default of 0 for the drag coefficient; the display of this attribute is adjusted
            // first by WindDragCoefficientAttrMod in ModifyAttributeDisplay.
            OBRAVOGridModel.Attribute attrInsColint = thisSchema.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            attrInsColint.cDefaultValue = "0";
            attrInsColint.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            attrInsColint.DisplayedName = "Wind Drag Coef.";
            attrInsColint.cUnsigned = true;
            attrInsColint.cFormat = "0.0###";
            attrInsColint.cGroup = strGroup;

            // "Free" is the only value that lets EquilizeTensions average the span tensions.
            OBRAVOGridModel.Attribute attrC = thisSchema.AddAttrDef("EndFitting", "Line End Fitting", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            attrC.DisplayedName = "Line End Fitting";
            attrC.AddEnumValue("Clamped");
            attrC.AddEnumValue("Free");
            attrC.cDefaultValue = "Clamped";
            attrC.cGroup = strGroup;

            string matlGrp = "Material";
            // Holds the name of one child OBRAVOMaterial, resolved by StalkMaterial; "<Default>"
            // means no material child.
            OBRAVOGridModel.Attribute attrMaterial = thisSchema.AddAttrDef("StalkMaterial", "Stalk Material", OBRAVOGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 10);
            attrMaterial.DisplayedName = "Stalk Material";
            attrMaterial.cDefaultValue = "<Default>";
            attrMaterial.cGroup = matlGrp;

        }

        //---------------------------------------------------
        // User Interface
        //---------------------------------------------------

        public override string SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            // Builds a tree label from type, size, owner and position; in inventory mode a pole
            // insulator shows its height above ground and a crossarm insulator its offset along
            // the arm.
            string type = this.TypeString;
            string size = string.Empty;
            string height = string.Empty;
            string owner = GetValueString("Owner");
            // The variable named height first collects the owner, prefixed with a space, and then
            // has the height or offset text appended to it.
            if (owner != "<Undefined>")
            {
                height = " " + owner;
            }
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                if (this.Parent is OBRAVOPole)
                {
                    double heightFromGL = GetRealWorldHeightFromGL();
                    // The units convention decides between feet-and-inches and meters for pole
                    // heights, and between inches and centimeters for crossarm offsets.
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                    {
                        height += " H:" + OBRAVOMain.FeetAndInches(heightFromGL);
                    }
                    else
                    {
                        height += " H:" + (OBRAVOGridModel.Attribute.InchesToMeters(heightFromGL)).ToString("0.##") + "m";
                    }
                }
                else if (this.Parent is OBRAVOCrossArm)
                {
                    double xOffset = CoordinateX;
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                    {
                        height += " O:" + xOffset.ToString("0.##") + "\"";
                    }
                    else
                    {
                        height += " O:" + (OBRAVOGridModel.Attribute.InchesToCentimeters(xOffset)).ToString("0.#") + "cm";
                    }
                }
            }
            // Size is the unit length, formatted with up to two decimals in inches or one decimal
            // in centimeters.
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
            {
                size = this.LengthInInches.ToString("0.##") + "\"";
            }
            else
            {
                size = OBRAVOGridModel.Attribute.InchesToCentimeters(LengthInInches).ToString("0.#") + "cm";
            }
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                // In inventory mode an empty suffix is replaced by the size, so types that do not
                // print the size still show it.
                if (height == string.Empty)
                {
                    height = size;
                }
            }
            // Example: a Pin 8 in long on a crossarm at offset 24, English units, no owner,
            // inventory mode gives "Pin 8\" O:24\""; types outside these five return only the type
            // and suffix.
            if (type == "Pin" || type == "Post" || type == "Underhung" || type == "Davit" || type == "Extension")
            {
                return type + " " + size + height;
            }
            return type + height;
        }

        public override OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE PhotoMeasureTask(OBRAVOGridModel.Attribute pAttribute)
        {
            // For the Type attribute, Pin, Underhung, and Post when not on a pole get no
            // photo-measure task; every other case keeps the attribute's own task type.
            if (pAttribute.cAttrName == "Type")
            {
                string type = this.GetValueAndConvertToString("Type");
                if (type == "Pin" || (type == "Post" && !(Parent is OBRAVOPole) || type == "Underhung"))
                {
                    return OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.NONE;
                }
            }
            return pAttribute.cPhotoMeasureTaskType;
        }


        /// <summary>
        /// Used by ConstrainCoordinates to decide whether a non-default StalkMaterial can still
        /// refer to anything.
        /// </summary>
        private bool HasMaterials()
        {
            foreach (OBRAVOElement child in this.Children)
            {
                if (child is OBRAVOMaterial)
                {
                    return true;
                }
            }
            return false;
        }

        public override OBRAVOElement.AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            // The drag-coefficient modifier takes priority over all per-attribute rules below
            // whenever it returns something.
            if (WindDragCoefficientAttrMod(pAttribute) != null)
            {
                return WindDragCoefficientAttrMod(pAttribute);
            }
            switch(pAttribute.cAttrName)
            {
                // A null return leaves the attribute displayed as the schema defines it; AttrModNA
                // is returned for the cases below that set a different display.
                case "CoordinateX":
                    if (Parent is OBRAVOCrossArm)
                    {
                        string strParType = Parent.TypeString;
                        string strType = this.TypeString;
                        // On a gull-type arm only Bolt keeps a normal CoordinateX; on a standoff
                        // arm every type gets AttrModNA; other crossarm types fall through to the
                        // normal display.
                        if (strParType.Contains("Gull"))
                        {
                            if (strType.Contains("Bolt"))
                            {
                                return null;
                            }
                            return AttrModNA();
                        }
                        else if (strParType.StartsWith("Stand"))
                        {
                           return AttrModNA();
                        }
                    }
                    else if (Parent is OBRAVOPole)
                    {
                        string strType = TypeString;
                        // Inside this pole branch the Post test can never hold, so only Pin keeps
                        // the normal CoordinateX display and every other type gets AttrModNA.
                        if (strType == "Pin" || (strType == "Post" && !(Parent is OBRAVOPole)))
                        {
                            return null;
                        }
                        else
                        {
                           return AttrModNA();
                        }
                    }
                    break;
                case "CoordinateZ":
                    // On a pole, the side-mounted types listed here keep the normal install
                    // height; Pin on a pole falls through to AttrModNA because pole snapping puts
                    // it at the tip.
                    if (Parent is OBRAVOPole)
                    {
                        string strType = TypeString;
                        switch (strType)
                        {
                            case "J-Hook":
                            case "Davit":
                            case "Extension":
                            case "Spool":
                            case "Bolt":
                            case "Suspension":
                            case "Deadend":
                            case "Post":
                                return null;
                        }
                    }
                    if (Parent is OBRAVOCrossArm)
                    {
                        string strType = TypeString;
                        if (strType == "Suspension")
                        {
                            return AttrModNA();
                        }
                        // Extensions, and anything on a "Pole Extension" arm, show CoordinateZ in
                        // feet or meters rather than the schema's height-above-ground form.
                        if ((strType == "Extension") || (Parent.TypeString == "Pole Extension"))
                        {
                            return new AttributeDisplayModification() { cDisplayedUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS };
                        }
                    }
                    return AttrModNA();
                // DavitAngle is replaced by AttrModNA for Extension and left normal for all other
                // types.
                case "DavitAngle":
                    string type = TypeString;
                    if (type == "Extension")
                    {
                       return AttrModNA();
                    }
                    else
                    {
                        return null;
                    }
                // The shed count keeps its normal display only for Suspension, Deadend, Underhung
                // and Post, the types whose meshes read BellCount.
                case "Sheds":
                    string sheds = TypeString;
                    if ((sheds == "Suspension") || (sheds == "Deadend") || (sheds == "Underhung") || (sheds =="Post"))
                    {
                        return null;
                    }
                    else
                    {
                       return AttrModNA();
                    }
                // On a pole, Side stays normal for the side-mounted types; Pin, Underhung and
                // Deadend fall through to AttrModNA.
                case "Side":
                    if(Parent is OBRAVOPole)
                    {
                        string strType = TypeString;
                        switch (strType)
                        {
                            case "J-Hook":
                            case "Davit":
                            case "Extension":
                            case "Spool":
                            case "Bolt":
                            case "Suspension":
                            case "Post":
                                return null;
                        }
                    }
                    else if (Parent is OBRAVOCrossArm)
                    {
                        string strType = TypeString;
                        // On a double crossarm a Pin, Post or Underhung with a side other than
                        // Front, Back, Both or Split is shown as "Front" without changing the
                        // stored value.
                        int crossArmCnt = Parent.GetValueInt("Count");
                        if (strType == "Suspension")
                        {
                            return null;
                        }
                        else if (Parent.TypeString == "Pole Extension")
                        {
                            return null;
                        }
                        else if (crossArmCnt > 1)
                        {
                            if ((strType == "Pin") || (strType == "Post") || (strType == "Underhung"))
                            {
                                string strSide = GetValueString("Side");
                                if ((strSide != "Front") && (strSide != "Back") && (strSide != "Both") && (strSide != "Split"))
                                {
                                    return new AttributeDisplayModification() { cDisplayedValue = "Front" };
                                }
                                else
                                {
                                    return null;
                                }
                            }
                        }
                    }
                    return AttrModNA();
                // Spools, J-hooks and bolts have no meaningful unit length, so their length gets
                // AttrModNA while every other type keeps the normal display.
                case "LengthInInches":
                    string elemType = this.TypeString;
                    if ((elemType == "Spool") || (elemType == "J-Hook") || (elemType == "Bolt"))
                    {
                       return AttrModNA();
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns true or false for each enum value offered for Type or Side under the current
        /// parent; any attribute or case not matched below returns false.
        /// </summary>
        public override bool FilterEnumValue(OBRAVOGridModel.Attribute pAttribute, string pValue)
        {
            switch (pAttribute.cAttrName)
            {
                case "Type":
                    // Under a pole, only Underhung and Extension return true for Type; every other
                    // Type value breaks out and returns false.
                    if (Parent is OBRAVOPole)
                    {
                        if (pValue == "Underhung")
                        {
                            return true;
                        }
                        else if (pValue == "Extension")
                        {
                            return true;
                        }
                    }
                    else if (Parent is OBRAVOCrossArm)
                    {
                        // Under a "Pole Extension" arm, Underhung and Extension return true; under
                        // any other crossarm, Davit, Spool and J-Hook return true and the other
                        // seven values return false.
                        if (Parent.TypeString == "Pole Extension")
                        {
                            if ((pValue == "Underhung") || (pValue == "Extension"))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if ((pValue == "Pin") || (pValue == "Post") || (pValue == "Bolt"))
                            {
                                return false;
                            }
                            else if ((pValue == "Underhung") || (pValue == "Suspension") || (pValue == "Deadend"))
                            {
                                return false;
                            }
                            else if (pValue == "Extension")
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case "Side":
                    if (Parent is OBRAVOPole)
                    {
                        // Under a pole, Curb, Field, Street and Inline return false for Side, and
                        // Front, Back, Both and Split return true.
                        if ((pValue == "Curb") || (pValue == "Field") || (pValue == "Street"))
                        {
                            return false;
                        }
                        else if (pValue == "Inline")
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else if (Parent is OBRAVOCrossArm)
                    {
                        string strType = TypeString;
                        int crossArmCnt = Parent.GetValueInt("Count");
                        // On a double crossarm a Pin, Post or Underhung returns false only for
                        // Front, Back, Both and Split; other types fall through to the Suspension
                        // and Deadend check.
                        if (crossArmCnt > 1)
                        {
                            if ((strType == "Pin") || (strType == "Post") || (strType == "Underhung"))
                            {
                                if ((pValue == "Front") || (pValue == "Back") || (pValue == "Both") || (pValue == "Split"))
                                {
                                    return false;
                                }
                                return true;
                            }
                        }
                        // Suspension and Deadend on a crossarm return false only for Front and
                        // Back; any other type on a single arm breaks out and returns false.
                        if ((strType == "Suspension") || (strType == "Deadend"))
                        {
                            if ((pValue == "Front") || (pValue == "Back"))
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        //---------------------------------------------------
        // Graphics
        //---------------------------------------------------
        public bool SnapToPoleTip()
        {
            // Places a top-mounted insulator at the pole tip: X is clamped to within the tip
            // radius and Z is set to the total pole length; returns true when anything changed.
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToPoleTip", 1002);
            if (!(Parent is OBRAVOPole))
            {
                throw new Exception("Cannot snap insulator to pole tip.  Parent is not a OBRAVOPole");
            }
            OBRAVOPole pole = (OBRAVOPole)Parent;
            double tip = pole.TotalLength;
            double poleRadius = pole.RadiusAtDistanceFromButt(tip);
            double xOffset = this.CoordinateX;
            // Example: a tip radius of 4 in turns an X of 6 into 4 and an X of −6 into −4; values
            // already inside ±4 are left alone.
            if (xOffset > poleRadius)
            {
                this.CoordinateX = poleRadius;
                returnValue = true;
            }
            if (xOffset < -poleRadius)
            {
                this.CoordinateX = -poleRadius;
                returnValue = true;
            }
            // Z
            if (this.CoordinateZ != tip)
            {
                // Z is measured from the butt, so TotalLength is the very top of the pole.
                this.CoordinateZ = tip;
                returnValue = true;
            }
            return returnValue;
        }


        /// <summary>
        /// Places a side-mounted insulator on the pole surface: Z is clamped between 18 in above
        /// the setting depth and the tip, then X is set to the pole radius at that height.
        /// </summary>
        private bool SnapToPoleSide()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToPoleSide", 1036);
            if (!(Parent is OBRAVOPole))
            {
                throw new Exception("Cannot snap insulator to pole.  Parent is not a OBRAVOPole");
            }
            OBRAVOPole pole = (OBRAVOPole)Parent;
            double tip = pole.TotalLength;
            // Example: a 72 in setting depth gives a lowest Z of 90 in, so a Z of 50 becomes 90;
            // on a 480 in pole a Z of 500 becomes 480.
            double bury = pole.SettingDepth + 18.0;
            double zCoord = this.CoordinateZ;
            if (zCoord > tip)
            {
                this.CoordinateZ = tip;
                returnValue = true;
            }
            else if (zCoord < bury)
            {
                this.CoordinateZ = bury;
                returnValue = true;
            }
            // The radius is read at the clamped Z, so on a tapered pole the X offset tracks the
            // surface at the insulator's final height.
            double poleRadius = pole.RadiusAtDistanceFromButt(CoordinateZ);
            if (CoordinateX != poleRadius)
            {
                CoordinateX = poleRadius;
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Clamps CoordinateX to the crossarm's usable length and returns true when it had to move;
        /// Z and rotation are not touched.
        /// </summary>
        private bool SnapToLegalCrossArmLength()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToLegalCrossArmLength", 1071);
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm length.  Parent is not a OBRAVOCrossArm");
            }
            OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
            double xValue = this.CoordinateX;
            bool isOffsetX = xarm.TypeString == "Offset";
            double xArmNeg = -xarm.LengthInInches / 2.0;
            double xArmPos = xarm.LengthInInches / 2.0;
            // An "Offset" arm runs from −5 in to its full length rather than being centred; a 96
            // in arm gives −5 to 96 instead of −48 to 48.
            if (isOffsetX)
            {
                xArmPos *= 2.0;
                xArmNeg = -5.0;
            }
            // The arm's LateralOffset shifts both ends; with an offset of 10, a centred 96 in arm
            // allows −38 to 58.
            double offset = xarm.LateralOffset;
            xArmPos += offset;
            xArmNeg += offset;
            if (xValue > xArmPos)
            {
                CoordinateX = xArmPos;
                returnValue = true;
            }
            else if (xValue < xArmNeg)
            {
                this.CoordinateX = xArmNeg;
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Puts the insulator at a gull arm's tip: Z is the arm height less half its depth, and X
        /// is the full length for "Half" arms or plus or minus half the length otherwise.
        /// </summary>
        private bool SnapToGullArmTip()
        {
            bool returnValue = false;
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm.  Parent is not a OBRAVOCrossArm");
            }
            OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
            double zValue = xarm.HeightInInches - xarm.DepthInInches / 2.0;
            if (CoordinateZ != zValue)
            {
                CoordinateZ = zValue;
                returnValue = true;
            }
            double xValue = CoordinateX;
            string type = xarm.TypeString;
            OBRAVOMain.DebugAssert(type.EndsWith("Gull"), "Assert Fails", "SnapToGullArmTip", 1129);
            double xLen = xarm.LengthInInches;
            // "Half" gull arms extend to one side only, so the tip sits at +length regardless of
            // the current X sign.
            if (type.StartsWith("Half"))
            {
                if (xValue != xLen)
                {
                    CoordinateX = xLen;
                    returnValue = true;
                }
            }
            else
            {
                // On a full gull arm, X snaps to whichever end matches its current sign; an X of
                // exactly zero goes to the positive end.
                xLen = xLen / 2.0;
                if (Math.Abs(xValue) != xLen)
                {
                    if (xValue < 0.0)
                    {
                        CoordinateX = -xLen;
                    }
                    else
                    {
                        CoordinateX = xLen;
                    }
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Puts Pin and Post units on the top face, half the arm height above its centre, and then
        /// clamps X along the arm; gull arms use the tip routine instead.
        /// </summary>
        private bool SnapToCrossArmTop()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToCrossArmTop", 1164);
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm.  Parent is not a OBRAVOCrossArm");
            }
            OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
            if (xarm.TypeString.EndsWith("Gull"))
            {
                return this.SnapToGullArmTip();
            }
            // The top face is half the arm's height above the arm's centre line.
            double zValue = xarm.HeightInInches / 2.0;
            if (this.CoordinateZ != zValue)
            {
                this.CoordinateZ = zValue;
                returnValue = true;
            }
            if (this.SnapToLegalCrossArmLength())
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Puts Underhung units at minus half the arm height, under the arm, and then clamps X
        /// along it; gull arms again use the tip routine.
        /// </summary>
        private bool SnapToCrossArmBottom()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToCrossArmBottom", 1196);
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm.  Parent is not a OBRAVOCrossArm");
            }
            OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
            if (xarm.TypeString.EndsWith("Gull"))
            {
                return this.SnapToGullArmTip();
            }
            double zValue = xarm.HeightInInches / 2.0;
            if (this.CoordinateZ != zValue)
            {
                this.CoordinateZ = -zValue;
                returnValue = true;
            }
            if (this.SnapToLegalCrossArmLength())
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Keeps side-mounted hardware on a crossarm used as an extension within plus or minus half
        /// the arm height; X and rotation are left free.
        /// </summary>
        private bool SnapToPoleExtension()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToPoleExtension", 1228);
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm.  Parent is not a OBRAVOCrossArm");
            }
            OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
            double max;
            double min;
            max = min = xarm.HeightInInches / 2.0;
            max = xarm.HeightInInches / 2.0;
            min = -(xarm.HeightInInches / 2.0);
            double current = this.CoordinateZ;
            // Clamp example: with a 20 in height the range is −10 to 10, so a Z of 14 becomes 10
            // and a Z of −3 stays.
            double newValue = Math.Min(max,Math.Max(min,current));
            if(current != newValue)
            {
                this.CoordinateZ = newValue;
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// The default crossarm placement, used for Suspension, Deadend and unlisted types: Z goes
        /// to the arm centre, rotation resets to zero for types other than Suspension and Deadend,
        /// and X is clamped along the arm.
        /// </summary>
        public bool SnapToCrossArmFace()
        {
            bool returnValue = false;
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToCrossArmFace", 1258);
            if (!(Parent is OBRAVOCrossArm))
            {
                throw new Exception("Cannot snap insulator to crossarm.  Parent is not a OBRAVOCrossArm");
            }
            double zValue = 0.0;
            if (CoordinateZ != zValue)
            {
                CoordinateZ = -zValue;
                returnValue = true;
            }
            string type = this.TypeString;
            // Suspension and Deadend keep their rotation so the direction set by BisectSpanAngles
            // survives a snap.
            if (type != "Suspension" && type != "Deadend")
            {
                double aValue = 0.0;
                if (CoordinateA != aValue)
                {
                    CoordinateA = aValue;
                    returnValue = true;
                }
            }
            if (this.SnapToLegalCrossArmLength())
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Chooses the snap routine from parent kind and Type and returns whether any coordinate
        /// moved; insulators in a catalog folder, on a node or with no parent are never moved.
        /// </summary>
        public bool SnapToParent()
        {
            if (this.Parent == null)
            {
                return false;
            }
            if (this.Parent is OBRAVOCatalogFolder)
            {
                return false;
            }
            string type = this.TypeString;
            // On a pole, side-mounted types snap to the surface, while Pin, Underhung and any
            // unlisted type go to the tip.
            if (this.Parent is OBRAVOPole)
            {
                switch (type)
                {
                    case "J-Hook":
                    case "Davit":
                    case "Extension":
                    case "Spool":
                    case "Bolt":
                    case "Suspension":
                    case "Deadend":
                    case "Post":
                        return SnapToPoleSide();
                    default:
                        return SnapToPoleTip();
                }
            }
            else if (this.Parent is OBRAVOCrossArm)
            {
                // On a crossarm, side hardware is clamped vertically, Pin and Post sit on top,
                // Underhung sits below, Extension is left unsnapped and the rest snap to the face.
                switch (type)
                {
                    case "J-Hook":
                    case "Davit":
                    case "Spool":
                    case "Bolt":
                        return SnapToPoleExtension();
                    case "Pin":
                    case "Post":
                        return SnapToCrossArmTop();
                    case "Underhung":
                        return SnapToCrossArmBottom();
                    case "Extension":
                        return false;
                    default:
                        return SnapToCrossArmFace();
                }
            }
            else
            {
                // Node parents and any other parent both leave coordinates as they are.
                if (this.Parent is OBRAVONode)
                {
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keeps StalkMaterial consistent with the children and then snaps to the parent; returns
        /// whether the snap moved anything.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            // Without any material children a named stalk could not be resolved, so the attribute
            // is reset to "<Default>".
            if (HasMaterials() == false)
            {
                if (this.GetValueString("StalkMaterial") != "<Default>")
                {
                    this.SetValue("StalkMaterial", "<Default>");
                }
            }
            // The snap helpers throw when the parent is not the kind they expect; any exception
            // here is swallowed and reported as no change.
            try
            {
                return this.SnapToParent();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True for an insulator on a crossarm with Count 2 and Side "Both"; such an element stands
        /// for one insulator on each arm, and callers handle both joist positions.
        /// </summary>
        private bool DoubleArmSecondInsulator()
        {
            return (this.Parent is OBRAVOCrossArm && this.Parent.GetValueInt("Count") == 2 && this.GetValueString("Side") == "Both");
        }

        /// <summary>
        /// Returns the stalk base in real-world inches with Y vertical from the butt; pSecondPass
        /// asks for the second joist's position on a double crossarm and is ignored for other
        /// parents.
        /// </summary>
        public System.Windows.Media.Media3D.Point3D GetStalkOriginInRealWorldCoordinates(double rot, bool pSecondPass)
        {
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "GetStalkOriginInRealWorldCoordinates", 1382);
            // On a pole, rot is turned by the Side and Type so that X, the distance from the pole
            // centre, points toward the chosen side.
            if (Parent is OBRAVOPole)
            {
                string type = this.TypeString;
                string side = GetValueString("Side");
                //calculate base coordinate;
                switch (type)
                {
                    case "Pin":
                    case "Post":
                    case "Davit":
                    case "Extension":
                    case "Spool":
                    case "J-Hook":
                    case "Bolt":
                        // Street turns a quarter turn one way, Curb or Field a quarter turn the
                        // other way, and every other side, including Inline, a half turn.
                        if (side == "Street")
                        {
                            rot -= Math.PI / 2.0;
                        }
                        else if (side == "Curb" || side == "Field")
                        {
                            rot += Math.PI / 2.0;
                        }
                        else
                        {
                            rot += Math.PI;
                        }
                        break;
                    case "Suspension":
                        // Suspension turns half a turn unless Side is Street, Deadend always turns
                        // half a turn, and Underhung or unlisted types keep rot unchanged.
                        if (side != "Street")
                        {
                            rot += Math.PI;
                        }
                        break;
                    case "Deadend":
                        rot += Math.PI;
                        break;
                }
                double x2r;
                double y2r;
                double z2r;
                
                double sin = Math.Sin(rot);
                double cos = Math.Cos(rot);
                double value = this.CoordinateX;
                // Example: rot 0 with Side Inline becomes π; an X of 5 then gives x = −sin π × 5 ≈
                // 0 and z = cos π × 5 = −5.
                x2r = -sin * value;
                z2r = cos * value;
                // On a pole, the stored CoordinateZ is already a height from the butt, so it
                // becomes Y directly.
                y2r = this.CoordinateZ;
                return new Point3D(x2r, y2r, z2r);
            }
            else if (Parent is OBRAVOCrossArm)
            {
                string type = TypeString;
                OBRAVOCrossArm xarm = (OBRAVOCrossArm)Parent;
                string xarmType = xarm.TypeString;
                // Standoff arms place every insulator at the standoff's second point, ignoring
                // this element's own coordinates and Side.
                if (xarmType.StartsWith("Stand"))
                {
                    Point3D a;
                    Point3D b;
                    xarm.StandoffCoordinates(out a, out b);
                    return b;
                }
                else if ((xarmType == "Pole Extension") && (type != "Pin") && (type != "Post"))
                {
                    double rotOffset = 0.0;
                    string side = GetValueString("Side");
                    switch (type)
                    {
                        case "Davit":
                        case "Extension":
                        case "Spool":
                        case "J-Hook":
                        case "Bolt":
                            if (side == "Street")
                            {
                                rotOffset -= Math.PI / 2.0;
                            }
                            else if (side == "Curb" || side == "Field")
                            {
                                rotOffset += Math.PI / 2.0;
                            }
                            else
                            {
                                rotOffset += Math.PI;
                            }
                            break;
                        case "Suspension":
                            if (GetValueString("Side") != "Street")
                            {
                                rotOffset += Math.PI;
                            }
                            break;
                        case "Deadend":
                            rotOffset += Math.PI;
                            break;
                    }
                    double rotation = rot + rotOffset;
                    double sin = Math.Sin(rotation);
                    double cos = Math.Cos(rotation);
                    double value = this.CoordinateX;
                    double x2r = -sin * value;
                    double z2r = cos * value;
                    // CoordinateZ here is relative to the extension arm, which is why the arm's
                    // real-world height is added.
                    double y2r = this.CoordinateZ + xarm.GetRealWorldHeightFromButt();
                    return new Point3D(x2r, y2r, z2r);
                }
                // Vertical offset starts at half the arm height (top face), is negated for
                // Underhung, is zero for Suspension, Deadend and Extension, and is replaced for
                // gull arms.
                double storedRad = xarm.HeightInInches;
                double lVerticalOffset = (storedRad / 2.0);
                string strType = TypeString;
                if (strType == "Underhung")
                {
                    lVerticalOffset = -lVerticalOffset;
                }
                else if (strType == "Suspension" || strType == "Deadend" || strType == "Extension")
                {
                    lVerticalOffset = 0.0;
                }
                // Gull arms override every type's offset with the arm height less half its depth,
                // matching SnapToGullArmTip.
                if (xarm.TypeString.EndsWith("Gull"))
                {
                    lVerticalOffset = storedRad - xarm.DepthInInches / 2.0;
                }
                string strSide = GetValueString("Side");
                int crossArmCnt = xarm.GetValueInt("Count");
                // The along-arm offset becomes the point's X; the arm's distance from the pole
                // becomes its Z.
                double z1r = CoordinateX;
                double rotLocal = CoordinateA;

                // normalize rotation to [0, 2pi)
                while(rotLocal < 0) rotLocal += 2.0 * Math.PI;
                while(rotLocal >= 2.0 * Math.PI) rotLocal -= 2.0 * Math.PI;

                // For a normal arm, the distance from the pole is the negated crossarm
                // CoordinateX; on a multi-pole structure it is the pole radius plus half the arm
                // depth.
                double x1r = -xarm.CoordinateX;
                if (xarm.Parent is OBRAVOMultiPoleStructure)
                {
                    // Get depth; this is the "real" radius.
                    double len = xarm.DepthInInches;
                    x1r = xarm.CurrentPoleRadius + len / 2.0;
                }

                // On a double crossarm the joist sign is chosen from this insulator's own rotation
                // and side, so each insulator lands on the front or back arm.
                if (crossArmCnt == 2)
                {
                    // A local rotation between π/2 and 3π/2 puts the insulator on the opposite
                    // arm, so the distance from the pole changes sign.
                    if (rotLocal > Math.PI / 2 && rotLocal < 1.5 * Math.PI)
                    {
                        // if on the front crossarm, then positive distance becomes 
                        //negative distance into the pole to cross-over the other crossarm.
                        x1r *= -1;
                    }

                    // For Deadend/Suspension insulators, we can use the
                    // crossarm to determine which side of the insulator
                    // should be in the pole window and which should be
                    // loaded --- but we don't need this if this is being
                    // called the second time around for a double-joist
                    // insulator.
                    if (strType != "Deadend")
                    {  
                        // Back side, or the second pass of a Both insulator, flips Pin, Post and
                        // Underhung to the other joist; Split sets the distance to zero, halfway
                        // between the arms.
                        if (strSide == "Back" || (pSecondPass && strSide == "Both"))
                        {
                            if ((strType == "Pin") || (strType == "Post") || (strType == "Underhung"))
                            {
                                x1r *= -1;
                            }
                        }
                        else if (strSide == "Split")
                        {
                            // halfway point between the two
                            x1r = (x1r + (x1r * -1)) / 2;
                        }
                    }
                    else if (pSecondPass)
                    {
                        // Only the 2nd joist is flipped
                        x1r *= -1;
                    }

                }
                // HorizontalOffset on the crossarm shifts the distance from the pole after any
                // joist flip.
                x1r -= xarm.GetValueDouble("HorizontalOffset");
                double y1r = lVerticalOffset;
                // The point is built in the arm's own frame with the along-arm offset as X, then
                // rolled by the arm's tilt, raised to the arm's height and yawed by the arm's
                // real-world rotation.
                Point3D point = new Point3D(z1r, y1r, x1r);
                OBRAVO3DPointRoll pointRoll = new OBRAVO3DPointRoll(xarm.GetValueDouble("Tilt"));
                point = pointRoll.RotatedPoint(point);
                // The arm's real-world height from the butt is added after the roll so tilt turns
                // the point about the arm's own centre line.
                point.Y += xarm.GetRealWorldHeightFromButt();
                if (strType == "Extension")
                {
                    // Extensions on a crossarm add their own CoordinateZ on top of the arm height.
                    point.Y += CoordinateZ;
                }
                // The general crossarm path takes its yaw from the crossarm's real-world rotation
                // rather than from the rot argument.
                OBRAVO3DPointYaw pointYaw = new OBRAVO3DPointYaw(xarm.GetRealWorldCoordinateA());
                return pointYaw.RotatedPoint(point);
            }
            else if (Parent is OBRAVONode)
            {
                // On a node, the node's viewport coordinate is used directly as the base.
                OBRAVONode node = Parent as OBRAVONode;
                return node.GetViewportCoordinate();
            }
            else
            {
                // Any other parent throws; ConstrainCoordinates catches this, but direct callers
                // such as BuildForceSummary do not.
                throw new Exception("Unexpected parent type for insulator.");
            }
        }

        /// <summary>
        /// Height from the butt is the Y of the first-pass stalk base, so on a double arm it is the
        /// first joist, not the midpoint used in force summaries.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            double rot = GetRealWorldCoordinateA();
            return GetStalkOriginInRealWorldCoordinates(rot, false).Y;
        }

        /// <summary>
        /// Public tip lookup that averages the two joist bases for a double-arm "Both" insulator,
        /// the same way BuildForceSummary does.
        /// </summary>
        public System.Windows.Media.Media3D.Point3D GetTipInRealWorldCoordinates()
        {
            double rot = GetRealWorldCoordinateA();
            System.Windows.Media.Media3D.Point3D first = GetStalkOriginInRealWorldCoordinates(rot, false);
            if (DoubleArmSecondInsulator())
            {
                System.Windows.Media.Media3D.Point3D second = GetStalkOriginInRealWorldCoordinates(rot, true);
                first.X = (first.X + second.X) / 2.0;
                first.Y = (first.Y + second.Y) / 2.0;
                first.Z = (first.Z + second.Z) / 2.0;
            }
            return GetTipInRealWorldCoordinates(first, rot);
        }
        /// <summary>
        /// Extends baseCoordinate by the unit's length or width in a direction chosen by parent
        /// kind, Type and Side; types that set pitch then pass through PitchAndCrab, the rest
        /// return the raw tip.
        /// </summary>
        private System.Windows.Media.Media3D.Point3D GetTipInRealWorldCoordinates(System.Windows.Media.Media3D.Point3D baseCoordinate, double angle)
        {
            bool pitch = false;
            System.Windows.Media.Media3D.Point3D tip = new System.Windows.Media.Media3D.Point3D(baseCoordinate.X, baseCoordinate.Y, baseCoordinate.Z);

            string type = TypeString;
            string tipSide = GetValueString("Side");
            // Curb or Field marks the far side, which makes PitchAndCrab negate pitch and crab.
            bool isFarSide = (tipSide == "Curb" || tipSide == "Field");
            double orig = angle;
            // rotateZeroSet becomes PitchAndCrab's pTop: when true, crab turns the tip in the X-Y
            // plane, otherwise in the X-Z plane.
            bool rotateZeroSet = true;
            if (Parent is OBRAVOPole)
            {
                switch (type)
                {
                    case "Post":
                        // A Post within half an inch of the parent's length counts as tip-mounted
                        // and stands straight up; otherwise it is side-mounted and points outward.
                        if (Math.Abs(CoordinateZ - Parent.LengthInInches) < .5)
                        {
                            rotateZeroSet = false;
                            pitch = true;
                            double len = this.LengthInInches;
                            tip.Y += Math.Abs(len);
                        }
                        else
                        {
                            rotateZeroSet = false;
                            pitch = true;
                            if (tipSide == "Street")
                            {
                                angle += Math.PI / 2.0;
                            }
                            else if (tipSide == "Curb" || tipSide == "Field")
                            {
                                angle -= Math.PI / 2.0;
                            }
                            double len = this.LengthInInches;
                            double componentAngle = Math.PI / 2.0;
                            // With the component angle fixed at π/2 the post lies horizontal:
                            // xComp equals the length and yComp is cos(π/2) times it, effectively
                            // zero.
                            double xComp = Math.Abs(Math.Sin(componentAngle) * len);
                            double yComp = Math.Abs(Math.Cos(componentAngle) * len);
                            // Horizontal direction convention: X grows with sin(angle) and Z
                            // shrinks with cos(angle), matching the x = −sin, z = cos base
                            // convention only after the side turns above.
                            tip.X += Math.Sin(angle) * xComp;
                            tip.Z -= Math.Cos(angle) * xComp;
                            tip.Y += Math.Abs(yComp);
                        }
                        break;
                    case "Extension":
                    case "Davit":
                        rotateZeroSet = false;
                        pitch = true;
                        if (tipSide == "Street")
                        {
                            angle += Math.PI / 2.0;
                        }
                        else if (tipSide == "Curb" || tipSide == "Field")
                        {
                            angle -= Math.PI / 2.0;
                        }
                        // Example: a 60 in davit at π/6 reaches sin × 60 = 30 in outward and cos ×
                        // 60 ≈ 52 in upward from the base.
                        double davit = this.LengthInInches;
                        double davitRadians = this.GetValueDouble("DavitAngle");
                        double davitXComp = Math.Abs(Math.Sin(davitRadians) * davit);
                        double davitYComp = Math.Abs(Math.Cos(davitRadians) * davit);
                        tip.X += Math.Sin(angle) * davitXComp;
                        tip.Z -= Math.Cos(angle) * davitXComp;
                        tip.Y += Math.Abs(davitYComp);
                        break;
                    // Suspension on a pole points horizontally along the rotation, reversed for
                    // Street; it keeps rotateZeroSet true, so its crab turns in the vertical
                    // plane.
                    case "Suspension":
                        pitch = true;
                        if (tipSide == "Street")
                        {
                            angle += Math.PI;
                        }
                        double suspension = this.LengthInInches;
                        tip.X += Math.Sin(angle) * suspension;
                        tip.Z -= Math.Cos(angle) * suspension;
                        break;
                    // Deadend on a pole always points along the rotation with no side adjustment.
                    case "Deadend":
                        rotateZeroSet = false;
                        pitch = true;
                        double deadend = this.LengthInInches;
                        tip.X += Math.Sin(angle) * deadend;
                        tip.Z -= Math.Cos(angle) * deadend;
                        break;
                    case "Spool":
                    case "J-Hook":
                    case "Bolt":
                        if (tipSide == "Street")
                        {
                            angle += Math.PI / 2.0;
                        }
                        else if (tipSide == "Curb" || tipSide == "Field")
                        {
                            angle -= Math.PI / 2.0;
                        }
                        // Spools, J-hooks and bolts sit half the width plus one inch out; a 3 in
                        // wide spool reaches 2.5 in, and these types skip pitch and crab.
                        double xCompJSpool = this.WidthInInches / 2.0 + 1.0;
                        tip.X += Math.Sin(angle) * xCompJSpool;
                        tip.Z -= Math.Cos(angle) * xCompJSpool;
                        break;
                    default:  // Pin
                        rotateZeroSet = false;
                        pitch = true;
                        // Pin and any unlisted type on a pole stand straight up by their length.
                        double length = this.LengthInInches;
                        tip.Y += Math.Abs(length);
                        break;
                }
            }
            else if (Parent is OBRAVOCrossArm || Parent is OBRAVONode)
            {
                // Crossarm and node parents share these rules; nodes reach them because their base
                // comes from the node's viewport coordinate.
                switch (type)
                {
                    case "Davit":
                        rotateZeroSet = false;
                        pitch = true;
                        if (tipSide == "Street")
                        {
                            angle += Math.PI / 2.0;
                        }
                        else if (tipSide == "Curb" || tipSide == "Field")
                        {
                            angle -= Math.PI / 2.0;
                        }
                        double davit = this.LengthInInches;
                        double davitRadians = this.GetValueDouble("DavitAngle");
                        double davitXComp = Math.Abs(Math.Sin(davitRadians) * davit);
                        double davitYComp = Math.Abs(Math.Cos(davitRadians) * davit);
                        tip.X += Math.Sin(angle) * davitXComp;
                        tip.Z -= Math.Cos(angle) * davitXComp;
                        tip.Y += Math.Abs(davitYComp);
                        break;
                    // A crossarm Extension always points a quarter turn from the rotation, with no
                    // side check and no pitch or crab.
                    case "Extension":
                        double ext = this.LengthInInches;
                        angle += Math.PI / 2.0;
                        tip.X += Math.Sin(angle) * ext;
                        tip.Z -= Math.Cos(angle) * ext;
                        break;
                    case "Spool":
                    case "J-Hook":
                    case "Bolt":
                        if (tipSide == "Street")
                        {
                            angle += Math.PI / 2.0;
                        }
                        else if (tipSide == "Curb" || tipSide == "Field")
                        {
                            angle -= Math.PI / 2.0;
                        }
                        double xCompJSpool = this.WidthInInches / 2.0 + 1.0;
                        tip.X += Math.Sin(angle) * xCompJSpool;
                        tip.Z -= Math.Cos(angle) * xCompJSpool;
                        break;
                    // Underhung hangs straight down by its length; Pin and Post stand straight up.
                    case "Underhung":
                        pitch = true;
                        double length = this.LengthInInches;
                        tip.Y -= Math.Abs(length);
                        break;
                    case "Pin":
                    case "Post":
                        pitch = true;
                        double length1 = this.LengthInInches;
                        tip.Y += Math.Abs(length1);
                        break;
                    // Suspension and Deadend on a crossarm point along the rotation and then have
                    // Y reset to the arm's height from the butt, so the tip stays level with the
                    // arm whatever offset the base had.
                    case "Suspension":
                        rotateZeroSet = false;
                        pitch = true;
                        if (GetValueString("Side") == "Back")
                        {
                            angle += Math.PI;
                        }
                        else
                        {
                            angle -= 0;
                        }
                        double suspension = this.LengthInInches;
                        tip.X += Math.Sin(angle) * suspension;
                        tip.Z -= Math.Cos(angle) * suspension;
                        tip.Y = Parent.GetRealWorldHeightFromButt();
                        break;
                    case "Deadend":
                        pitch = true;
                        rotateZeroSet = false;
                        double deadend = this.LengthInInches;
                        tip.X += Math.Sin(angle) * deadend;
                        tip.Z -= Math.Cos(angle) * deadend;
                        tip.Y = Parent.GetRealWorldHeightFromButt();
                        break;
                    // The default is reached only for a Type string outside the ten handled above;
                    // it points sideways, a quarter turn toward the sign of CoordinateX.
                    default:  // Pin
                        pitch = true;
                        if (CoordinateX > 0.0)
                        {
                            rotateZeroSet = false;
                            angle += Math.PI / 2.0;
                        }
                        else
                        {
                            angle -= Math.PI / 2.0;
                        }
                        double length2 = this.LengthInInches;
                        tip.X += Math.Sin(angle) * length2;
                        tip.Z -= Math.Cos(angle) * length2;
                        break;
                }
            }
            // Pitch and crab always pivot about the base, using the rotation as it was before the
            // side and type turns.
            if (pitch)
            {
                return PitchAndCrab(baseCoordinate, tip, orig, isFarSide, rotateZeroSet);
            }
            return tip;
        }

        /// <summary>
        /// Standard counterclockwise rotation of the pair by pAngle radians; rotating (1, 0) by π/2
        /// gives (0, 1).
        /// </summary>
        private void Rotate(ref double pX, ref double pY, double pAngle)
        {
            double s = Math.Sin(pAngle);
            double c = Math.Cos(pAngle);
            double nX = c * pX - s * pY;
            double nY = s * pX + c * pY;
            pX = nX;
            pY = nY;
        }

        /// <summary>
        /// Tilts the tip about the base: the offset is un-yawed by pRotationAxis into the
        /// insulator's frame, pitched in the Z-Y plane, crabbed in X-Y (pTop) or X-Z, then yawed
        /// back.
        /// </summary>
        private System.Windows.Media.Media3D.Point3D PitchAndCrab(System.Windows.Media.Media3D.Point3D baseCoordinate, System.Windows.Media.Media3D.Point3D tipCoordinate, double pRotationAxis, bool pCurb, bool pTop)
        {

            double pitch = GetValueDouble("Pitch");
            double crab = GetValueDouble("Crab");

            // On the far side, pitch and crab are negated so positive values tilt the same way
            // relative to the street side.
            if (pCurb)
            {
                pitch = -pitch;
                crab = -crab;
            }

            // Working with the offset from the base makes every rotation pivot on the base point.
            double tipX = tipCoordinate.X - baseCoordinate.X;
            double tipY = tipCoordinate.Y - baseCoordinate.Y;
            double tipZ = tipCoordinate.Z - baseCoordinate.Z;

            Rotate(ref tipX, ref tipZ, -pRotationAxis);
            // With pitch and crab both zero, only the two opposite yaws remain and cancel, so the
            // tip returns unchanged apart from rounding.
            Rotate(ref tipZ, ref tipY, -pitch);
            if (pTop)
            {
                Rotate(ref tipX, ref tipY, -crab);
            }
            else
            {
                Rotate(ref tipX, ref tipZ, -crab);
            }
            Rotate(ref tipX, ref tipZ, pRotationAxis);

            tipCoordinate.X = baseCoordinate.X + tipX;
            tipCoordinate.Y = baseCoordinate.Y + tipY;
            tipCoordinate.Z = baseCoordinate.Z + tipZ;

            return tipCoordinate;
        }

        /// <summary>
        /// Reads the Sheds attribute as a bell count; "&lt;Default&gt;" or any other non-integer
        /// text yields pDefault, while an integer, even zero or negative, is returned as parsed.
        /// </summary>
        public int BellCount(int pDefault)
        {
            string countStr = GetValueString("Sheds");
            int returnValue = pDefault;
            // TryParse sets returnValue to 0 on failure, so pDefault is returned explicitly rather
            // than returnValue.
            if (Int32.TryParse(countStr, out returnValue))
            {
                return returnValue;
            }
            return pDefault;
        }

        /// <summary>
        /// Flat colour per Type for the simple sphere rendering; unlisted types share Pin's blue.
        /// </summary>
        private System.Windows.Media.Brush SimpleRenderColor
        {
            get
            {
                string type = TypeString;
                switch (type)
                {
                    case "Pin":
                        return System.Windows.Media.Brushes.Blue;
                    case "Post":
                        return System.Windows.Media.Brushes.Aquamarine;
                    case "Davit":
                        return System.Windows.Media.Brushes.Orange;
                    case "Spool":
                        return System.Windows.Media.Brushes.Salmon;
                    case "Underhung":
                        return System.Windows.Media.Brushes.LightGreen;
                    case "Suspension":
                        return System.Windows.Media.Brushes.Tan;
                    case "Deadend":
                        return System.Windows.Media.Brushes.Red;
                    case "J-Hook":
                        return System.Windows.Media.Brushes.Gray;
                    case "Bolt":
                        return System.Windows.Media.Brushes.Green;
                    case "Extension":
                        return System.Windows.Media.Brushes.Brown;
                    default:
                        return System.Windows.Media.Brushes.Blue;
                }
            }
        }

        /// <summary>
        /// Draws the insulator as meshes into pGroup and then asks each child to draw; a second
        /// pass draws the other joist only for a double-arm "Both" insulator.
        /// </summary>
        public override void AddMesh3D( System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
                return;
            // Pass 0 always runs; pass 1 runs only for a double-arm "Both" insulator and uses the
            // second-joist origin.
            for (int pass = 0; pass < 2; ++pass)
            {
                if ((pass > 0) && (!this.DoubleArmSecondInsulator()))
                {
                    break;
                }
                double rot = GetRealWorldCoordinateA();
                //build staringPoint + solve unit vector;
                Point3D baseCoordinate = GetStalkOriginInRealWorldCoordinates(rot, (pass > 0));
                Point3D tip = GetTipInRealWorldCoordinates(baseCoordinate, rot);

                OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                // Simple rendering draws a 7 in sphere at the tip in the type's colour; the break
                // leaves the pass loop, so the second joist is not drawn in this mode.
                if (OBRAVOElement.SimpleRendering == true)
                {
                    double radius = 7;
                    System.Windows.Media.Media3D.DiffuseMaterial blueMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(SimpleRenderColor);
                    System.Windows.Media.Media3D.MeshGeometry3D circleMesh = meshHelper.Sphere(tip, radius, 3);
                    System.Windows.Media.Media3D.GeometryModel3D circleModel = null;
                    if (this.Highlighted == true)
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, OBRAVOElement.GetHighlightMaterial());
                    }
                    else
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, blueMaterial);
                    }
                    DisplayedGeometries.Add(circleModel);
                    DisplayedMaterials.Add(blueMaterial);
                    pGroup.Children.Add(circleModel);
                    //each child gets a chance
                    foreach (OBRAVOElement child in Children)
                    {
                        child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                    }
                    break;
                }

                string type = TypeString;
                // Length and width are floored at half an inch so bell and stalk sizes never
                // collapse to zero.
                double length = Math.Max(LengthInInches, 0.50);
                double width = Math.Max(WidthInInches, 0.50);
                bool davit = false;
                // Bell and stalk diameters are a third of the width, and stalkRadius is half the
                // width plus that third: a 3 in width gives 1 in and 2.5 in.
                double bellDiameter = width / 3.0;
                double bellLengthFactor = 0.75;
                double stalkDiameter = width / 3.0;
                double stalkRadius = (width / 2.0) + stalkDiameter;
                int numBells = 1;
                int numDarts = 11;
                System.Windows.Media.Brush backingColor = System.Windows.Media.Brushes.LightGreen;
                // A Post uses BellCount(2); with two bells the stalk factor is 0.9 / 3 = 0.3, so
                // the stalk covers 30% and the two bells 35% each.
                if (type == "Post")
                {
                    numBells = BellCount(2);
                    backingColor = System.Windows.Media.Brushes.Blue;
                    if (numBells > 1)
                    {
                        bellLengthFactor = (.90 / (numBells + 1));
                    }
                }
                if (Parent is OBRAVOPole)
                {
                    switch (type)
                    {
                        case "Extension":
                            numBells = 0;
                            bellLengthFactor = 1.0;
                            break;
                        case "Davit":
                            // A davit's stalk stops two widths short of the tip: 60 in long and 3
                            // in wide gives (60 − 6) / 60 = 0.9.
                            bellLengthFactor = (length - (width * 2.0)) / length;
                            backingColor = System.Windows.Media.Brushes.DarkMagenta;
                            break;
                        case "Spool":
                            numBells = 2;
                            bellLengthFactor = 1.0;
                            backingColor = System.Windows.Media.Brushes.Goldenrod;
                            break;
                        case "Suspension":
                            numBells = BellCount(4);
                            // Suspension and Deadend split the whole line into bells: four bells
                            // give a stalk factor of 0.25 and each bell then covers a quarter of
                            // the remaining 75%.
                            bellLengthFactor = 1.0 / (double)numBells;
                            backingColor = System.Windows.Media.Brushes.IndianRed;
                            break;
                        case "Deadend":
                            numBells = BellCount(3);
                            bellLengthFactor = 1.0 / (double)numBells;
                            backingColor = System.Windows.Media.Brushes.SlateBlue;
                            break;
                    }
                }
                else
                {
                    OBRAVOMain.DebugAssert(Parent is OBRAVOCrossArm || Parent is OBRAVONode, "Unexpected parent type for insulator", "AddMesh3D", 2009);
                    switch (type)
                    {
                        case "Extension":
                            numBells = 0;
                            bellLengthFactor = 1.0;
                            break;
                        case "Davit":
                            bellLengthFactor = (length - (width * 2.0)) / length;
                            backingColor = System.Windows.Media.Brushes.DarkMagenta;
                            break;
                        case "Spool":
                            numBells = 2;
                            bellLengthFactor = 1.0;
                            backingColor = System.Windows.Media.Brushes.Goldenrod;
                            break;
                        // Only a crossarm Underhung sets davit, which swaps the two radii passed
                        // to Cylinder for its bells.
                        case "Underhung":
                            numBells = BellCount(2);
                            bellLengthFactor = 1.0 / ((double)numBells + 1.0);
                            // Underhung divides by bell count plus one, so the default two bells
                            // give a stalk of one third.
                            davit = true;
                            backingColor = System.Windows.Media.Brushes.DarkOrange;
                            break;
                        case "Suspension":
                            numBells = BellCount(4);
                            bellLengthFactor = 1.0 / (double)numBells;
                            backingColor = System.Windows.Media.Brushes.IndianRed;
                            break;
                        case "Deadend":
                            numBells = BellCount(3);
                            bellLengthFactor = 1.0 / (double)numBells;
                            backingColor = System.Windows.Media.Brushes.SlateBlue;
                            break;
                    }
                }
                // J-hooks and bolts are single cylinders from base to tip and skip the stalk and
                // bells; the break ends the pass loop after drawing children, so a second joist
                // pass is not drawn for them.
                if (type == "J-Hook")
                {
                    System.Windows.Media.Media3D.MeshGeometry3D circleMesh = meshHelper.Cylinder(4, width * 1.5, width * 1.5, baseCoordinate, tip, true, true);
                    System.Windows.Media.Media3D.DiffuseMaterial blueMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(System.Windows.Media.Brushes.Gray);
                    System.Windows.Media.Media3D.GeometryModel3D circleModel = null;
                    if (this.Highlighted == true)
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, OBRAVOElement.GetHighlightMaterial());
                    }
                    else
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, blueMaterial);
                    }
                    DisplayedGeometries.Add(circleModel);
                    DisplayedMaterials.Add(blueMaterial);
                    pGroup.Children.Add(circleModel);
                    //each child gets a chance
                    foreach (OBRAVOElement child in Children)
                    {
                        child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                    }
                    break;
                }
                if (type == "Bolt")
                {
                    System.Windows.Media.Media3D.MeshGeometry3D circleMesh = meshHelper.Cylinder(6, width / 1.5, width / 1.5, baseCoordinate, tip, true, true);
                    System.Windows.Media.Media3D.DiffuseMaterial blueMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(System.Windows.Media.Brushes.Silver);
                    System.Windows.Media.Media3D.GeometryModel3D circleModel = null;
                    if (this.Highlighted == true)
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, OBRAVOElement.GetHighlightMaterial());
                    }
                    else
                    {
                        circleModel = new System.Windows.Media.Media3D.GeometryModel3D(circleMesh, blueMaterial);
                    }
                    DisplayedGeometries.Add(circleModel);
                    DisplayedMaterials.Add(blueMaterial);
                    pGroup.Children.Add(circleModel);
                    //each child gets a chance
                    foreach (OBRAVOElement child in Children)
                    {
                        child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                    }
                    break;
                }


                // the stalk runs from the base along the base-to-tip vector for bellLengthFactor of its length.
                System.Windows.Media.Media3D.Vector3D normal = new System.Windows.Media.Media3D.Vector3D(tip.X - baseCoordinate.X, tip.Y - baseCoordinate.Y, tip.Z - baseCoordinate.Z);
                // postTip is the end of the stalk; with a factor of 1.0, as for Spool or
                // Extension, it coincides with the tip.
                System.Windows.Media.Media3D.Point3D postTip = Vector3D.Add(Vector3D.Multiply(bellLengthFactor, normal), baseCoordinate);
                // Spools get no stalk cylinder; every other type draws a beige stalk from postTip
                // back to the base.
                if (type != "Spool")
                {
                    System.Windows.Media.Media3D.MeshGeometry3D cylinderMesh = meshHelper.Cylinder(11, bellDiameter, bellDiameter, postTip, baseCoordinate, true, true);
                    System.Windows.Media.Media3D.DiffuseMaterial blueMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(System.Windows.Media.Brushes.Beige);
                    System.Windows.Media.Media3D.GeometryModel3D cylinderModel = null;
                    if (this.Highlighted == true)
                    {
                        cylinderModel = new System.Windows.Media.Media3D.GeometryModel3D(cylinderMesh, OBRAVOElement.GetHighlightMaterial());
                    }
                    else
                    {
                        cylinderModel = new System.Windows.Media.Media3D.GeometryModel3D(cylinderMesh, blueMaterial);
                    }
                    DisplayedGeometries.Add(cylinderModel);
                    DisplayedMaterials.Add(blueMaterial);
                    pGroup.Children.Add(cylinderModel);
                }
                // The remaining span from postTip to tip is split into numBells equal segments;
                // with zero bells, as for Extension, the loop below does not run.
                normal = new System.Windows.Media.Media3D.Vector3D(tip.X - postTip.X, tip.Y - postTip.Y, tip.Z - postTip.Z);
                System.Windows.Media.Media3D.Point3D priorPointOne = postTip;
                System.Windows.Media.Media3D.Point3D pointOne = Vector3D.Add(Vector3D.Divide(normal, (double)numBells), postTip);
                for (int cnt = 0; cnt < numBells; ++cnt)
                {
                    // For a Spool both segments start at the tip: the first runs up by stalkRadius
                    // and the second down by stalkRadius, giving two stacked drums.
                    if (type == "Spool")
                    {
                        pointOne = priorPointOne;
                        priorPointOne.Y += stalkRadius * ((cnt == 0) ? 1.0 : -1.0);
                    }
                    System.Windows.Media.Media3D.MeshGeometry3D meshOne = null;
                    // Davit here means a crossarm Underhung; the radii are swapped relative to
                    // other bell types.
                    if (davit == true)
                    {
                        meshOne = meshHelper.Cylinder(numDarts, stalkRadius, stalkDiameter, pointOne, priorPointOne, true, true);
                    }
                    else
                    {
                        meshOne = meshHelper.Cylinder(numDarts, stalkDiameter, stalkRadius, pointOne, priorPointOne, true, true);
                    }
                    System.Windows.Media.Media3D.DiffuseMaterial backingMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(backingColor);
                    System.Windows.Media.Media3D.GeometryModel3D modelOne = null;
                    if (this.Highlighted == true)
                    {
                        modelOne = new System.Windows.Media.Media3D.GeometryModel3D(meshOne, OBRAVOElement.GetHighlightMaterial());
                    }
                    else
                    {
                        modelOne = new System.Windows.Media.Media3D.GeometryModel3D(meshOne, backingMaterial);
                    }
                    DisplayedGeometries.Add(modelOne);
                    DisplayedMaterials.Add(backingMaterial);
                    pGroup.Children.Add(modelOne);
                    // The end of this bell becomes the start of the next, so bells are laid end to
                    // end toward the tip.
                    priorPointOne = pointOne;
                    pointOne = Vector3D.Add(Vector3D.Divide(normal, (double)numBells), priorPointOne);
                }
                //each child gets a chance
                foreach (OBRAVOElement child in Children)
                {
                    // Children draw inside the pass loop, so on a double-arm insulator each
                    // child's AddMesh3D runs once per pass.
                    child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                }
            }
        }

        /// <summary>
        /// Draws no labels itself and only forwards to children, and only when the element passes
        /// FilterShow.
        /// </summary>
        public override void AddLabels3D( System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
                return;
            foreach (OBRAVOElement child in Children)
            {
                child.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Fills one report row from this insulator's geometry, attributes and the pole's load
        /// results; returns false without changes when either argument is null.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            // Dedicated attributes
            SetAS7000info(pElementInfo);
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = TypeString;
            pElementInfo.Owner = GetValueString("Owner");
            // Attach height is the stalk base height from the butt minus the pole's bury depth,
            // converted to feet or meters.
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            // Pole-mounted insulators report zero offset; other parents report CoordinateX in
            // inches or centimeters.
            if (Parent is OBRAVOPole)
            {
                pElementInfo.Offset = 0;
            }
            else
            {
                pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(CoordinateX);
            }

            // Gap to pole
            Point3D stalkOrigin = GetStalkOriginInRealWorldCoordinates(GetRealWorldCoordinateA(), false);
            double poleRadius = GetPole().RadiusAtDistanceFromButt(GetRealWorldHeightFromButt());
            double elementRadius = WidthInInches / 2;
            // Gap is the horizontal distance from the pole axis to the stalk base minus the pole
            // radius there; a base 10 in out on a 5 in radius gives 5, and a 3 in wide Pin or Post
            // then subtracts 1.5 for 3.5.
            double gapToPole = Math.Sqrt(Math.Pow(stalkOrigin.X, 2) + Math.Pow(stalkOrigin.Z, 2)) - poleRadius;
            if (pElementInfo.SubType == "Pin" || pElementInfo.SubType == "Post")
            {
                gapToPole -= elementRadius;
            }
            pElementInfo.GapToPole = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(gapToPole);

            // Angles
            double offsetAngle = LoadComponent.GetVectorAngle(stalkOrigin.X, -stalkOrigin.Z, 0, 0) * 180 / Math.PI;
            // The offset angle is the stalk base's direction about the pole axis in degrees,
            // computed with the same vector-angle helper used for offset bending.
            pElementInfo.OffsetAngle = offsetAngle;
            pElementInfo.RotateAngle = CoordinateA * 180 / Math.PI;
            pElementInfo.InclineAngle = 0;

            // Dimensions
            pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));
            pElementInfo.UnitHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(LengthInInches);
            pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(WidthInInches);
            pElementInfo.UnitDiameter = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(WidthInInches);
            pElementInfo.UnitLength = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(LengthInInches);
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

            // Stresses
            double olf = 0.0;
            // olf is set here but not read by the lines below.
            olf = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;

            // Only the force summaries the pole load info attributes to this element feed the
            // stress and moment fields.
            List<ForceSummary> forces = pPoleLoadInfo.GetForceSummariesForElement(this);

            // Vertical Load
            pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(forces, 0.0));
            // Vertical stress and load use += so they add to whatever the row already held.
            pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(forces));
            pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            // Moments
            foreach (ForceSummary anio in forces)
            {
                // Offset bending is already a moment, while gravity, tension and wind are forces
                // multiplied by the actual force height in feet to become moments.
                double offsetBendingMoment = pPoleLoadInfo.ResolveToReportingAngle(anio.cOffsetBendingLoadComponent);
                double gravityMoment = pPoleLoadInfo.ResolveToReportingAngle(anio.cGravityLoadComponent) * anio.cHeightOfActualForceAboveGLinInches / 12.0;
                double tensionMoment = pPoleLoadInfo.ResolveToReportingAngle(anio.cTensionLoadComponent) * anio.cHeightOfActualForceAboveGLinInches / 12.0;
                double windMoment = pPoleLoadInfo.ResolveToReportingAngle(anio.cWindLoadComponent) * anio.cHeightOfActualForceAboveGLinInches / 12.0;

                // Each moment kind is converted to foot-pounds or newton-meters and summed across
                // all of this element's force summaries, and MomentSumAtGL adds all four together.
                pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(gravityMoment);
                pElementInfo.MomentFromOffset += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(offsetBendingMoment);
                pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionMoment);
                pElementInfo.MomentFromWind += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(windMoment);
                pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionMoment + offsetBendingMoment + gravityMoment + windMoment);

                // Shear
                double load = pPoleLoadInfo.ResolveToReportingAngle(anio);
                // Shear is each summary's total load resolved to the reporting angle, summed over
                // the summaries.
                pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(load);
            }

            // Pole capacity
            double poleAppliedMoment = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);

            // Share of the pole's governing applied moment taken by this element, as a percentage;
            // 250 of 5000 gives 5%.
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / poleAppliedMoment);

            // Stress
            double poleCapacityStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));

            // Share of the allowable bending stress at ground level taken by this element's total
            // stress, as a percentage.
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / poleCapacityStress);

            // Bending moment
            double bendingMomentCapacityAtGL = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0.0));

            // Share of the pole's bending moment capacity at ground level used by this element's
            // summed moment, as a percentage.
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / bendingMomentCapacityAtGL);

            // Returning true tells the caller the row was filled.
            return true;
        }

    }
}
