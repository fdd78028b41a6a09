/*
 * Computes the remaining bending strength of a round pole whose cross-section has lost material to
 * slots, pie cuts, arcs, enclosed pockets and heart rot, and writes and reads its inputs through
 * the LanlaNex serializer. CalculatePoleStrength turns each recorded reduction into an area,
 * centroid offset, moment of inertia and pair of extreme-fiber distances via one of the private
 * PoleDecay routines, all measured on the radius taken from m_OrigGlCircum. It subtracts these
 * from a solid base circle, moves to the new centroid and divides by the farthest fiber to get a
 * section modulus, which it compares with the intact one. Callers fill the inputs and lists, call
 * CalculatePoleStrength, then read m_Remaining_Strength, m_Effective_Circumference and
 * m_ErrorMessages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

namespace PoleCalc
{
    [Serializable()]
    public class PoleStrengthCalculator
    {
        /// <summary>
        /// Element names written by Serialize and matched by name when reading back; renaming one
        /// means data stored under the earlier name is no longer recognised on load.
        /// </summary>
        const string groupNameSet = "PoleStrengthData";
        const string serGrpNamePoleCondition = "PoleCondition";
        const string serGrpNamePocketReductions = "PocketReductions";
        const string serGrpNamePocket = "Pocket";
        const string serGrpNamePieReductions = "PieReductions";
        const string serGrpNamePie = "Pie";
        const string serGrpNameSlotReductions = "SlotReductions";
        const string serGrpNameSlot = "Slot";
        const string serGrpNameArcReductions = "ArcReductions";
        const string serGrpNameReductions = "Reductions";
        const string serGrpNameArc = "Arc";

        /// <summary>
        /// Original ground-line circumference; CalculatePoleStrength divides it by 2π to get the
        /// radius every decay shape is measured on, and the intact circle of that radius is the
        /// baseline for remaining strength.
        /// </summary>
        public double m_OrigGlCircum = 0.0;
        /// <summary>
        /// When smaller than m_OrigGlCircum this shrinks the base circle used in the analysis; when
        /// larger it produces a validation message, which zeroes the results.
        /// </summary>
        public double m_ShellRot_Circum = 0.0;
        /// <summary>
        /// Sound shell thickness for heart rot; a heart-rot decay is added only when it differs
        /// from DefaultHeartRotShellThickness by more than 0.0001.
        /// </summary>
        public double m_Heart_Rot_Shell_Thickness = 0.0;
        /// <summary>
        /// Outputs of CalculatePoleStrength: strength as a percentage of the original section
        /// modulus (rounded on success) and the circumference of a solid pole with that modulus;
        /// both become 0 when any validation message is recorded.
        /// </summary>
        public double m_Remaining_Strength = 0.0;
        public double m_Effective_Circumference = 0.0;
        /// <summary>
        /// Each list feeds its own shape routine: exposed pockets go to the pie calculation, impact
        /// damages to the slot, trimmer damages to the arc and enclosed pockets to the pocket
        /// calculation.
        /// </summary>
        public List<PieReduction> m_Exposed_Pockets = new List<PieReduction>();
        public List<SlotReduction> m_Impact_Damages = new List<SlotReduction>();
        public List<ArcReduction> m_Trimmer_Damages = new List<ArcReduction>();
        public List<PocketReduction> m_Enclosed_Pockets = new List<PocketReduction>();

        /// <summary>
        /// Messages from the last CalculatePoleStrength call; any entry makes that call return
        /// false.
        /// </summary>
        public List<string> m_ErrorMessages = new List<string>();

        public PoleStrengthCalculator()
        {
        }

        /// <summary>
        /// Writes or reads this object depending on pSerializer.Mode, using one PoleStrengthData
        /// group holding a PoleCondition entry for the five scalar fields and, when any list has
        /// items, a Reductions entry with one child group per reduction kind.
        /// </summary>
        public void Serialize(LanlaNex.PPLSerializer pSerializer)
        {
            if (pSerializer.Mode == LanlaNex.PPLSerializer.SERIALIZE_MODE.STORING)
            {
                //---------------------------------------------
                //Serialize to XML
                //---------------------------------------------
                LanlaNex.PPLSerializerGroup lGroup = pSerializer.AddChildGroup(groupNameSet);

                // The scalar fields are exchanged under the same keys in the reading branch, so a
                // key renamed here must be renamed there as well for stored and loaded data to
                // match.
                LanlaNex.PPLSerializer lSubGroupPoleCondition = new LanlaNex.PPLSerializer(serGrpNamePoleCondition);
                lGroup.cSubItems.Add(lSubGroupPoleCondition);

                lSubGroupPoleCondition.Exchange("OrigGlCircum", ref this.m_OrigGlCircum);
                lSubGroupPoleCondition.Exchange("ShellRotCircum", ref this.m_ShellRot_Circum);
                lSubGroupPoleCondition.Exchange("HeartRotShellThickness", ref this.m_Heart_Rot_Shell_Thickness);
                lSubGroupPoleCondition.Exchange("EffectiveCircumference", ref this.m_Effective_Circumference);
                lSubGroupPoleCondition.Exchange("RemainingStrength", ref this.m_Remaining_Strength);

                // The Reductions entry is created by whichever non-empty list comes first, so it
                // is added at most once and left out entirely when all four lists are empty.
                LanlaNex.PPLSerializer lGroupDecay = null;
                
                if (m_Enclosed_Pockets.Count > 0)
                {
                    if (lGroupDecay == null) 
                    {
                        lGroupDecay = new LanlaNex.PPLSerializer(serGrpNameReductions); 
                        lGroup.cSubItems.Add(lGroupDecay);
                    }
                    
                    // Each reduction gets its own Pocket entry and writes itself into it, in list
                    // order.
                    LanlaNex.PPLSerializerGroup lGoupDecayPockedEnclosed = lGroupDecay.AddChildGroup(serGrpNamePocketReductions);
                    
                    foreach (PocketReduction lReduction in this.m_Enclosed_Pockets)
                    {
                        LanlaNex.PPLSerializer lSubGroupPocket = new LanlaNex.PPLSerializer(serGrpNamePocket);
                        lGoupDecayPockedEnclosed.cSubItems.Add(lSubGroupPocket);
                        lReduction.Serialize(lSubGroupPocket);
                    }
                }
                if (m_Exposed_Pockets.Count > 0)
                {
                    if (lGroupDecay == null)
                    {
                        lGroupDecay = new LanlaNex.PPLSerializer(serGrpNameReductions);
                        lGroup.cSubItems.Add(lGroupDecay);
                    }
                    
                    LanlaNex.PPLSerializerGroup lGrpDecayPocketExposed = lGroupDecay.AddChildGroup(serGrpNamePieReductions);
                    foreach (PieReduction lReduction in this.m_Exposed_Pockets)
                    {
                        LanlaNex.PPLSerializer lSubGroupPockets = new LanlaNex.PPLSerializer(serGrpNamePie);
                        lGrpDecayPocketExposed.cSubItems.Add(lSubGroupPockets);
                        lReduction.Serialize(lSubGroupPockets);
                    }
                }
                if (m_Impact_Damages.Count > 0)
                {
                    if (lGroupDecay == null)
                    {
                        lGroupDecay = new LanlaNex.PPLSerializer(serGrpNameReductions);
                        lGroup.cSubItems.Add(lGroupDecay);
                    }
                    LanlaNex.PPLSerializerGroup lGrpDecayImpact = lGroupDecay.AddChildGroup(serGrpNameSlotReductions);
                    foreach (SlotReduction lReduction in this.m_Impact_Damages)
                    {
                        LanlaNex.PPLSerializer lSubGroupSlot = new LanlaNex.PPLSerializer(serGrpNameSlot);
                        lGrpDecayImpact.cSubItems.Add(lSubGroupSlot);
                        lReduction.Serialize(lSubGroupSlot);
                    }
                }
                if (m_Trimmer_Damages.Count > 0)
                {
                    if (lGroupDecay == null)
                    {
                        lGroupDecay = new LanlaNex.PPLSerializer(serGrpNameReductions);
                        lGroup.cSubItems.Add(lGroupDecay);
                    }
                    LanlaNex.PPLSerializerGroup lGrpDecayTrimmer = lGroupDecay.AddChildGroup(serGrpNameArcReductions);
                    foreach (ArcReduction lReduction in this.m_Trimmer_Damages)
                    {
                        LanlaNex.PPLSerializer lSubGroupArc = new LanlaNex.PPLSerializer(serGrpNameArc);
                        lGrpDecayTrimmer.cSubItems.Add(lSubGroupArc);
                        lReduction.Serialize(lSubGroupArc);
                    }
                }
            }
            else
            {
                //---------------------------------------------
                //DeSerialize from XML
                //---------------------------------------------
                this.m_Enclosed_Pockets.Clear();
                // Together with the enclosed-pocket list, every list and the messages are emptied
                // first because loading appends; without this, reading twice into the same object
                // would duplicate each reduction.
                this.m_Exposed_Pockets.Clear();
                this.m_Impact_Damages.Clear();
                this.m_Trimmer_Damages.Clear();
                this.m_ErrorMessages.Clear();
                foreach (LanlaNex.PPLSerializerGroup lGroup in pSerializer.SubItems)
                {
                    // Only the group named PoleStrengthData is read; other groups at this level
                    // are skipped.
                    if (lGroup.cName == groupNameSet)
                    {
                        foreach (LanlaNex.PPLSerializer lSubGroup in lGroup.cSubItems)
                        {
                            // Child entries are matched by name, so their order in the stored data
                            // does not matter here.
                            if (lSubGroup.Name == serGrpNamePoleCondition)
                            {
                                lSubGroup.Exchange("OrigGlCircum", ref this.m_OrigGlCircum);
                                lSubGroup.Exchange("ShellRotCircum", ref this.m_ShellRot_Circum);
                                lSubGroup.Exchange("HeartRotShellThickness", ref this.m_Heart_Rot_Shell_Thickness);
                                lSubGroup.Exchange("EffectiveCircumference", ref this.m_Effective_Circumference);
                                lSubGroup.Exchange("RemainingStrength", ref this.m_Remaining_Strength);
                            }
                            else if (lSubGroup.Name == serGrpNameReductions)
                            {
                                // Each of the four reduction kinds is read from its named child
                                // group of Reductions, one new object per stored entry, appended
                                // in the order the entries appear.
                                foreach (LanlaNex.PPLSerializer bla in lSubGroup.GetChildGroup(serGrpNamePocketReductions).cSubItems)
                                {
                                    // New reductions start from zero arguments and take their
                                    // stored values through their own Serialize call on the entry.
                                    PocketReduction lDA = new PocketReduction(0, 0, 0);
                                    lDA.Serialize(bla);
                                    this.m_Enclosed_Pockets.Add(lDA);
                                }
                                foreach (LanlaNex.PPLSerializer bla in lSubGroup.GetChildGroup(serGrpNamePieReductions).cSubItems)
                                {
                                    PieReduction lDA = new PieReduction(0, 0, 0);
                                    lDA.Serialize(bla);
                                    this.m_Exposed_Pockets.Add(lDA);
                                }
                                foreach (LanlaNex.PPLSerializer bla in lSubGroup.GetChildGroup(serGrpNameSlotReductions).cSubItems)
                                {
                                    SlotReduction lDA = new SlotReduction(0, 0, 0);
                                    lDA.Serialize(bla);
                                    this.m_Impact_Damages.Add(lDA);
                                }
                                foreach (LanlaNex.PPLSerializer bla in lSubGroup.GetChildGroup(serGrpNameArcReductions).cSubItems)
                                {
                                    ArcReduction lDA = new ArcReduction(0, 0, 0);
                                    lDA.Serialize(bla);
                                    this.m_Trimmer_Damages.Add(lDA);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the location to a double and forwards to the numeric overload, which reassigns
        /// every output.
        /// </summary>
        private void PoleDecaySlot1(ReductionLocation pReductionLocation, double R, double W, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = 0;
            Y2 = 0;
            pErrorMessages = new List<string>();

            PoleDecaySlot1((double)pReductionLocation, R, W, D, out Area, out CG, out MOI, out Y1, out Y2, out pErrorMessages);
        }

        /// <summary>
        /// Section properties of a slot of width W and depth D in a circle of radius R: a circular
        /// segment outside the chord of width W plus a W-by-h rectangle inside it. Outputs are the
        /// removed area, its centroid offset along the location direction, its MOI about its own
        /// centroid, and the outermost intact fibers Y1/Y2, defaulting to ±R. Invalid input adds a
        /// message and returns zero area, CG and MOI.
        /// </summary>
        private void PoleDecaySlot1(double pLocation, double R, double W, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();

            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;

            // Width must lie strictly between 0 and 2R, otherwise c below would be zero or the
            // root of a negative number.
            if (W <= 0)
            {
                pErrorMessages.Add("Slot Width too small");
                return;
            }
            if (W >= 2*R)
            {
                pErrorMessages.Add("Slot Width too big");
                return;
            }

            double R2 = R * R;
            // c is the distance from the centre to the chord of width W and t = R − c the height
            // of the segment outside it; R = 10, W = 12 gives c = 8, t = 2.
            double c = Math.Sqrt(R2 - 0.25 * W * W);
            double t = R - c;
            // The depth must reach the chord (D ≥ t) so the rectangle is non-negative, and may not
            // pass the far side of the circle at R + c.
            if (D < t || D <= 0)
            {
                pErrorMessages.Add("Slot Depth too small");
                return;
            }
            if (D > R + c)
            {
                pErrorMessages.Add("Slot Depth too big");
                return;
            }
            // h is the depth of the rectangular part inside the chord; with R = 10, W = 12, D = 5
            // it is 3, so p = 36.
            double h = D - t;
            double alpha;
            double e,Ec,Em,L,MOIp,MOIs;
            double p = W * h;                //Rectangular Area
            // alpha is the segment's half-angle; Em first holds the triangle between chord and
            // centre, so Ec = alpha·R² − Em is the segment area. In the example alpha = atan(0.75)
            // ≈ 0.6435, Em = 48, Ec ≈ 16.35 and Area ≈ 52.35.
            alpha = Math.Atan(0.5 * W / c);

            Em = 0.5 * W * c;
            Ec = alpha * R2 - Em;               //Circular Area
            Area = Ec + p;

            double Y_c, Y_m;
            // For locations other than PlusLOL and MinusLOL the shape sits off-centre along the
            // location direction, so its centroid and MOI about that offset are computed; LOL
            // locations keep CG at zero.
            if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
            {
                // e and Em are reused as sin(alpha) and cos(alpha), and CG briefly holds alpha −
                // sin·cos, so Y_c = 2R·sin³/(3(alpha − sin·cos)) is the segment centroid and MOIp
                // works out to the segment MOI about that centroid (central-axis value minus
                // area·Y_c²).
                e = 0.5 * W / R;
                Em = c / R;
                L = e * e * e;
                CG = alpha - e * Em;
                Y_c = R * L / (1.5 * CG);        //CG of circular area
                MOIp = (CG + (2 * Em - L / (0.5625 * CG)) * L) * R2 * R2 * 0.25;   //MOI of the circular segment at LOL

                // The rectangle runs from the chord at c inward by h, giving centroid c − h/2 and
                // MOI p·h²/12; segment and rectangle are merged into one centroid and MOI with the
                // parallel-axis rule.
                Y_m = c - 0.5 * h;
                MOIs = p * h * h / 12.0;
                CG = (Ec * Y_c + p * Y_m) / (Ec + p);
                MOI = MOIp + Ec * (CG - Y_c) * (CG - Y_c) + (MOIs + p * (CG - Y_m) * (CG - Y_m));

                // At Plus90 the chord becomes the outermost intact fiber on the positive side, so
                // Y1 drops from R to c.
                if (pLocation == ReductionLocation.Plus90)
                {
                    Y1 = c;
                }
                else if (pLocation > ReductionLocation.MinusLOL)           //180°
                {
                    // Locations numerically above MinusLOL lie on the opposite side, so the
                    // centroid is mirrored; at Minus90 the chord limits the negative fiber
                    // instead.
                    CG = -CG;
                    if (pLocation == ReductionLocation.Minus90)            //-90°
                    {
                        Y2 = -c;
                    }
                }
            }

            // The MOI about the shape's symmetry axis (segment term plus rectangle p·W²/12) is
            // added for every location except Plus90 and Minus90; for LOL locations it is the only
            // MOI term.
            if (pLocation != ReductionLocation.Plus90 && pLocation != ReductionLocation.Minus90)
            {
                MOIp = 0.25 * alpha * R2 * R2 - (6*R2 + W*W) * W * c / 48.0;                  //MOI of segment about it's own CG (Weisstein,Eric W.)
                MOIs = p * W * W / 12.0;
                MOI = MOIp + MOIs + MOI;

                if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
                {
                    // The remaining locations are treated as rotated 45°: the centroid is
                    // projected by cos 45° and the two axis MOIs are averaged, so a CG of 5
                    // becomes about 3.54.
                    CG = 0.707106781186548 * CG;
                    MOI = 0.5 * MOI;

                    // Once alpha passes 45° the slot covers the 90° point, so the top fiber moves
                    // to the chord end at R·sin(45° + alpha), about 0.966R for alpha = 60°; the
                    // test at 135° does the same for the bottom fiber.
                    if (alpha > 0.7853981633974483)
                    {
                        Y1 = Math.Sin(0.7853981633974483 + alpha) * R;
                    }
                    if (alpha > 2.35619449019234)
                    {
                        Y2 = Math.Sin(0.7853981633974483 - alpha) * R;
                    }

                    // Opposite-side rotated locations swap and negate Y1 and Y2, with the
                    // parameter R reused as the temporary.
                    if (pLocation > ReductionLocation.MinusLOL)
                    {
                        R = -Y1;
                        Y1 = -Y2;
                        Y2 = R;
                    }
                }
            }
        }

        /// <summary>
        /// Converts the location to a double and forwards to the numeric overload.
        /// </summary>
        private void PoleDecayArc1(ReductionLocation pReductionLocation, double R, double L, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = 0;
            Y2 = 0;
            pErrorMessages = new List<string>();

            PoleDecayArc1((double)pReductionLocation, R, L, D, out Area, out CG, out MOI, out Y1, out Y2, out pErrorMessages);
        }

        /// <summary>
        /// Properties of an arc-shaped loss of length L along the circumference and depth D inward,
        /// modelled as a sector of radius R minus a sector of radius t = R − D over the same angle;
        /// outputs and error handling match the slot routine.
        /// </summary>
        private void PoleDecayArc1(double pLocation, double R, double L, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();
            double Circum = 2 * Math.PI * R;

            // Length must be positive and at most the full circumference, and depth positive and
            // at most R so the inner radius t is not negative.
            if (L <= 0)
            {
                pErrorMessages.Add("Arc Width too small");
                return;
            }
            if (L > Circum)
            {
                pErrorMessages.Add("Arc Width too big");
                return;
            }
            if (D <= 0)
            {
                pErrorMessages.Add("Arc Depth too small");
                return;
            }
            if (D > R)
            {
                pErrorMessages.Add("Arc Depth too big");
                return;
            }

            double R2 = R * R;
            double alpha, sina, cosa;
            double e,Ec,Em,MOIp,MOIs;
            double t = R - D;
            // alpha = L/(2R) is the half-angle; R = 10 with a quarter circumference L ≈ 15.71
            // gives alpha = π/4, and D = 2 (t = 8) then gives Ec ≈ 78.54, Ea ≈ 50.27 and Area ≈
            // 28.27.
            alpha = Math.PI * L/Circum;
            sina = Math.Sin(alpha);
            cosa = Math.Cos(alpha);
            Ec = alpha * R2;            
            double Ea = alpha * t * t;          //Area of extracted circular segmenbt

            Area = Ec - Ea;

            double Y_c, Y_m;
            if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
            {
                // Em and Y_m are the centroids of the outer and inner sectors,
                // 2·radius·sin(alpha)/(3·alpha); their area-weighted difference places the
                // remaining band.
                Em = R * sina / (1.5 * alpha);
                Y_m = t * sina / (1.5 * alpha);                //CG of extracted circ segment

                CG = (Ec * Em - Ea * Y_m) /Area;
                // e·radius⁴ is a sector's MOI about its own centroid ((alpha + sin·cos)/4 minus
                // the area·centroid² share); the band is outer minus inner, each moved to CG by
                // the parallel-axis rule.
                e = (alpha + (cosa - sina / (0.5625 * alpha)) * sina) * 0.25;
                MOIp = e * R2 * R2;                //MOI of the circular segment at LOL
                MOIs = e * t * t * t * t;           //MOI of extracted circular segment at LOL

                MOI = MOIp + Ec * (CG - Em) * (CG - Em) - (MOIs + Ea * (CG - Y_m) * (CG - Y_m));
                
                // At Plus90 the outermost intact fiber is the arc end at R·cos(alpha), unless the
                // inner face at t lies farther out.
                if (pLocation == ReductionLocation.Plus90)
                {
                    Y1 = R * cosa;
                    if (t > Y1)
                    {
                        Y1 = t;
                    }
                }
                else if (pLocation > ReductionLocation.MinusLOL)           //180°
                {
                    // Opposite-side locations mirror the centroid, and Minus90 applies the same
                    // arc-end or inner-face limit to the negative fiber.
                    CG = -CG;
                    if (pLocation == ReductionLocation.Minus90)            //-90°
                    {
                        Y2 = -R * cosa;
                        if (-t < Y2)
                        {
                            Y2 = -t;
                        }
                    }
                }
            }

            if (pLocation != ReductionLocation.Plus90 && pLocation != ReductionLocation.Minus90)
            {
                // (alpha − sin·cos)/4·radius⁴ is a sector's MOI about its symmetry axis, so outer
                // minus inner gives the band's term about that axis.
                e = (alpha - sina * cosa) * 0.25;
                MOIp = e * R2 * R2;                //MOI of the circular segment at LOL
                MOIs = e * t * t * t * t;           //MOI of extracted circular segment at LOL

                MOI = MOIp - MOIs + MOI;

                if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
                {
                    // Rotated locations project and average as in the slot routine, and a fiber
                    // moved by a wide arc is never taken inside the inner face at t.
                    CG = 0.707106781186548 * CG;
                    MOI = 0.5 * MOI;

                    if (alpha > 0.7853981633974483)
                    {
                        Y1 = Math.Sin(0.7853981633974483 + alpha)*R;
                        if (t > Y1)
                        {
                            Y1 = t;
                        }
                    }
                    if (alpha > 2.356194490192345)
                    {
                        Y2 = Math.Sin(0.7853981633974483 - alpha)*R;
                        if (-t < Y2)
                        {
                            Y2 = -t;
                        }
                    }

                    // Opposite-side rotated locations swap and negate the fibers, reusing alpha as
                    // the temporary since it is no longer needed.
                    if (pLocation > ReductionLocation.MinusLOL)
                    {
                        alpha = -Y1;
                        Y1 = -Y2;
                        Y2 = alpha;
                    }
                }
                else
                {
                    // At LOL locations an arc spanning more than half the circumference covers
                    // both ±90° points, so both fibers fall to R·sin(alpha) or the inner face t,
                    // whichever is farther out.
                    if (alpha > Math.PI * 0.5)
                    {
                        Y1 = R*sina;
                        if (t > Y1)
                        {
                            Y1 = t;
                        }
                        Y2 = -Y1;
                    }
                }
            }
        }

        /// <summary>
        /// Heart rot is a central circular void of radius r = R − T, T being the sound shell; it
        /// sits on the centre, so CG stays zero and the fibers stay ±R.
        /// </summary>
        private void PoleDecayHeart1(double R, double T, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();

            if (T <= 0)
            {
                pErrorMessages.Add("Heart Rot too small");
                return;
            }
            // T must be positive and leave r = R − T above 0.5.
            if (T >= R-0.5)
            {
                pErrorMessages.Add("Heart Rot too big");
                return;
            }

            // A solid disc: area π·r² and MOI π·r⁴/4; R = 10, T = 2 gives r = 8, Area ≈ 201.06 and
            // MOI ≈ 3217.
            double r = R - T;
            Area = Math.PI * r * r;
            MOI = 0.25 * Area * r * r;

            return;
        }

        /// <summary>
        /// Converts the location to a double and forwards to the numeric overload.
        /// </summary>
        private void PoleDecayPie1(ReductionLocation pReductionLocation, double R, double W, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = 0;
            Y2 = 0;
            pErrorMessages = new List<string>();

            PoleDecayPie1((double)pReductionLocation, R, W, D, out Area, out CG, out MOI, out Y1, out Y2, out pErrorMessages);
        }

        /// <summary>
        /// Like the slot routine, except that the part inside the chord is a triangle of base W and
        /// height h, so its area, centroid and MOI terms use triangle formulas.
        /// </summary>
        private void PoleDecayPie1(double pLocation, double R, double W, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();

            if (W <= 0)
            {
                pErrorMessages.Add("Pie Width too small");
                return;
            }
            // Unlike the slot, width may equal 2R and depth may be anywhere from 0 to 2R, so D can
            // fall below t and make h negative.
            if (W > 2 * R)
            {
                pErrorMessages.Add("Pie Width too big");
                return;
            }
            if (D < 0)
            {
                pErrorMessages.Add("Pie Depth too small");
                return;
            }

            double R2 = R * R;
            double c = Math.Sqrt(R2 - 0.25 * W * W);
            double t = R - c;
            if (D > 2 * R)
            {
                pErrorMessages.Add("Pie Depth too big");
                return;
            }

            double alpha = Math.PI * 0.5;       //W = 2 * R, constant angle Alpha = 90°
            double h;

            if (W < 2 * R)  //20-20-100 Horizontal Pie Cut
            {
                alpha = Math.Atan(0.5 * W / c);
                double e, Em, L;
                // Same segment area as the slot; the triangle adds p = W·h/2, so R = 10, W = 12, D
                // = 5 gives h = 3, p = 18 and Area ≈ 34.35.
                double Ec = alpha * R2 - 0.5 * W * c;   //Circle Area
                h = D - t;
                double p = 0.5 * W * h;                 //Rectangular Area
                Area = Ec + p;

                double Y_c, Y_m;
                if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
                {
                    e = 0.5 * W / R;
                    Em = c / R;
                    L = e * e * e;
                    CG = alpha - e * Em;
                    Y_c = R * L / (1.5 * CG);         //CG of circular area
                    double MOIc = (CG + (2 * Em - L / (0.5625 * CG)) * L) * R2 * R2 * 0.25;   //MOI of the circular segment at LOL

                    // The triangle's centroid lies a third of its height in from the chord, and
                    // its MOI about that centroid is p·h²/18, i.e. b·h³/36.
                    Y_m = c - h / 3.0;
                    double MOIs = p * h * h / 18.0;
                    CG = (Ec * Y_c + p * Y_m) / (Ec + p);
                    MOI = MOIc + Ec * (CG - Y_c) * (CG - Y_c) + (MOIs + p * (CG - Y_m) * (CG - Y_m));

                    if (pLocation == ReductionLocation.Plus90)
                    {
                        Y1 = c;             //Y1 is the distance between the pole CG and the most distant fiber
                        //Handles the situation where the Pie extends beyond the pole circumference
                        if (h < 0)
                        {
                            Y1 -= h;
                        }
                    }
                    else if (pLocation > ReductionLocation.MinusLOL)     //180°
                    {
                        CG = -CG;
                        if (pLocation == ReductionLocation.Minus90)      //-90°
                        {
                            Y2 = -c;        //Y2 is the distance between the pole CG and the most distant fiber
                            //Handles the situation where the Pie extends beyond the pole circumference
                            if (h < 0)
                            {
                                Y2 += h;
                            }
                        }
                    }
                }

                if (pLocation != ReductionLocation.Plus90 && pLocation != ReductionLocation.Minus90)
                {
                    double MOIc = 0.25 * alpha * R2 * R2 - (6 * R2 + W * W) * W * c / 48.0;                  //MOI of segment about it's own CG (Weisstein,Eric W.)
                    double MOIs = p * W * W / 24.0; //MOI of rectangular portion about it's own CG (Beer, Johnston)
                    MOI = MOIc + MOIs + MOI;

                    if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
                    {
                        CG = 0.707106781186548 * CG;
                        MOI = 0.5 * MOI;

                        // Rotated pies use the slot's fiber rule, but Y1 is not taken below (R −
                        // D)·cos 45°, the apex projected onto the vertical; Y2 is limited the same
                        // way on the negative side.
                        if (alpha > 0.7853981633974483)
                        {
                            Y1 = Math.Sin(0.7853981633974483 + alpha) * R;       //Y1 is the distance between the pole CG and the most distant fiber
                            L = (R - D) * 0.707106781186548;
                            if (L > Y1)
                            {
                                Y1 = L;
                            }
                        }
                        if (alpha > 2.356194490192345)
                        {
                            Y2 = Math.Sin(0.7853981633974483 - alpha) * R;       //Y2 is the distance between the pole CG and the most distant fiber
                            L = (D - R) * 0.707106781186548;
                            if (L < Y2)
                            {
                                Y2 = L;
                            }
                        }

                        // Opposite-side rotated pies swap and negate the fibers, reusing L as the
                        // temporary.
                        if (pLocation > ReductionLocation.MinusLOL)
                        {
                            L = -Y1;
                            Y1 = -Y2;
                            Y2 = L;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the location to a double and forwards to the numeric overload.
        /// </summary>
        private void PoleDecayPocket1(ReductionLocation pReductionLocation, double R, double T, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();

            PoleDecayPocket1((double)pReductionLocation, R, T, D, out Area, out CG, out MOI, out Y1, out Y2, out pErrorMessages);
        }

        /// <summary>
        /// An enclosed pocket is a circular void of diameter D − T lying just inside a surface
        /// shell of thickness T; the surface stays intact, so Y1 and Y2 are returned as ±R.
        /// </summary>
        private void PoleDecayPocket1(double pLocation, double R, double T, double D, out double Area, out double CG, out double MOI, out double Y1, out double Y2, out List<string> pErrorMessages)
        {
            Area = 0;
            CG = 0;
            MOI = 0;
            Y1 = R;
            Y2 = -R;
            pErrorMessages = new List<string>();

            if (T <= 0)
            {
                pErrorMessages.Add("Pocket Shell too small");
                return;
            }
            // Depth must exceed the shell so the void has a positive diameter, and may not exceed
            // the full diameter 2R.
            if (D <= T)
            {
                pErrorMessages.Add("Pocket Depth too small");
                return;
            }
            if (D > 2 * R)
            {
                pErrorMessages.Add("Pocket Depth too big");
                return;
            }

            // R = 10, T = 1, D = 5 gives r = 2, Area ≈ 12.57 and a centroid R − T − r = 7 from the
            // centre; rotated locations project it to about 4.95 and LOL locations keep it at
            // zero.
            double r = (D - T) * 0.5;
            Area = Math.PI * r * r;
            MOI = 0.25 * Area * r * r;

            if (pLocation != ReductionLocation.PlusLOL && pLocation != ReductionLocation.MinusLOL)
            {
                CG = R - T - r;
                if (pLocation != ReductionLocation.Plus90 && pLocation != ReductionLocation.Minus90)
                {
                    CG = 0.707106781186548 * CG;
                }

                if (pLocation > ReductionLocation.MinusLOL)
                {
                    CG = -CG;
                }
            }
            return;
        }

        /// <summary>
        /// The radius that m_ShellRot_Circum corresponds to; a heart-rot thickness within 0.0001 of
        /// it adds no heart-rot decay.
        /// </summary>
        public double DefaultHeartRotShellThickness => this.m_ShellRot_Circum / (Math.PI * 2);

        /// <summary>
        /// Calc the eff circum and remaining strength based on current values.  Results are put in m_[value]
        /// </summary>
        public bool CalculatePoleStrength()
        {

            // Results start as an undamaged pole (full circumference, 100 percent) and keep those
            // values when there are no reductions and no shell rot.
            this.m_ErrorMessages.Clear();               //Clear the list of issues

            this.m_Effective_Circumference = this.m_OrigGlCircum;
            this.m_Remaining_Strength = 100;

            // This message does not stop the calculation, but because it remains in
            // m_ErrorMessages the results are zeroed and false returned at the end.
            if (this.m_OrigGlCircum < this.m_ShellRot_Circum)            //based on calcs in SL sheet, the input shell rot circum has to be less than the orig gl circum
            {                                               //If it is not, create an error message
                this.m_ErrorMessages.Add("SR Circ This Cycle can't be > than Orig GL Circ");
            }

            // Every decay shape is computed on this original radius, even when shell rot shrinks
            // the base circle.
            double lOrigBRad = this.m_OrigGlCircum / (2 * Math.PI);             //Original ground line circum -> Ground Line radius .. based on Oringal Gl Circumference

            double MOI_Orig = Math.Pow(lOrigBRad, 2);
            double MOI = MOI_Orig * Math.PI;
            const double cLimitingMOIfactor = 0.7853981633974483;
            // limitingMOI = π·r²·r²/(4r) = π·r³/4, the section modulus of the intact original
            // circle; r = 10 gives about 785.4. MOI_Orig holds r² and MOI holds the area π·r².
            double limitingMOI = 0.25 * MOI * MOI_Orig / lOrigBRad;

            // One entry per reduction; a shape that fails validation still adds an entry with its
            // default values, and its message voids the results anyway.
            List<DECAY_PROPERTIES> DecayPropertiesList = new List<DECAY_PROPERTIES>();

            //---------------------
            //Retrive decays from lists created after inspection: 
            //---------------------
            foreach (SlotReduction lDa in this.m_Impact_Damages)
            {
                double lArea = 0;
                double lCG = 0;
                double lMomentOfInertia = 0;
                double lY1 = 0;
                double lY2 = 0;
                List<string> lErrors;
                // Messages from each shape routine are collected into m_ErrorMessages alongside
                // the properties.
                this.PoleDecaySlot1(lDa.SlotLocation, lOrigBRad, lDa.cSlotWidth, lDa.cSlotDepth, out lArea, out lCG, out lMomentOfInertia, out lY1, out lY2, out lErrors);
                this.m_ErrorMessages.AddRange(lErrors);
                DECAY_PROPERTIES lDecay = new DECAY_PROPERTIES(lArea, lCG, lMomentOfInertia, lY1, lY2);
                DecayPropertiesList.Add(lDecay);
            }
            foreach (PieReduction lDa in this.m_Exposed_Pockets)
            {
                double lArea = 0;
                double lCG = 0;
                double lMomentOfInertia = 0;
                double lY1 = 0;
                double lY2 = 0;
                List<string> lErrors;
                this.PoleDecayPie1(lDa.PieLocation, lOrigBRad, lDa.cPieWidth, lDa.cPieDepth, out lArea, out lCG, out lMomentOfInertia, out lY1, out lY2, out lErrors);
                this.m_ErrorMessages.AddRange(lErrors);
                DECAY_PROPERTIES lDecay = new DECAY_PROPERTIES(lArea, lCG, lMomentOfInertia, lY1, lY2);
                DecayPropertiesList.Add(lDecay);
            }
            foreach (ArcReduction lDa in this.m_Trimmer_Damages)
            {
                double lArea = 0;
                double lCG = 0;
                double lMomentOfInertia = 0;
                double lY1 = 0;
                double lY2 = 0;
                List<string> lErrors;
                this.PoleDecayArc1(lDa.ArcLocation, lOrigBRad, lDa.cArcLength, lDa.cArcDepth, out lArea, out lCG, out lMomentOfInertia, out lY1, out lY2, out lErrors);
                this.m_ErrorMessages.AddRange(lErrors);
                DECAY_PROPERTIES lDecay = new DECAY_PROPERTIES(lArea, lCG, lMomentOfInertia, lY1, lY2);
                DecayPropertiesList.Add(lDecay);
            }
            //If heart rot changed -> explicitly added as a reduction -> defined as a heart rot define
            if (this.m_Heart_Rot_Shell_Thickness < this.DefaultHeartRotShellThickness - 0.0001 || this.m_Heart_Rot_Shell_Thickness > this.DefaultHeartRotShellThickness + 0.0001)
            {
                // Heart rot is the one decay without a location; it is centred, so it adds area
                // and MOI but no centroid shift.
                double lHeartRotShellThickness= this.m_Heart_Rot_Shell_Thickness;
                double lArea = 0;
                double lCG = 0;
                double lMomentOfInertia = 0;
                double lY1 = 0;
                double lY2 = 0;
                List<string> lErrors;
                this.PoleDecayHeart1(lOrigBRad, lHeartRotShellThickness, out lArea, out lCG, out lMomentOfInertia, out lY1, out lY2, out lErrors);
                this.m_ErrorMessages.AddRange(lErrors);
                DECAY_PROPERTIES lLocalDecay = new DECAY_PROPERTIES(lArea, lCG, lMomentOfInertia, lY1, lY2);
                DecayPropertiesList.Add(lLocalDecay);
            }
            foreach (PocketReduction lDa in this.m_Enclosed_Pockets)
            {
                double lArea = 0;
                double lCG = 0;
                double lMomentOfInertia = 0;
                double lY1 = 0;
                double lY2 = 0;
                List<string> lErrors;
                this.PoleDecayPocket1(lDa.PocketLocation, lOrigBRad, lDa.cPocketShellThickness,lDa.cPocketTotalDepth, out lArea, out lCG, out lMomentOfInertia, out lY1, out lY2, out lErrors);
                this.m_ErrorMessages.AddRange(lErrors);
                DECAY_PROPERTIES lDecay = new DECAY_PROPERTIES(lArea, lCG, lMomentOfInertia, lY1, lY2);
                DecayPropertiesList.Add(lDecay);
            }

            //------
            //Analysis
            //------
            if (DecayPropertiesList.Count > 0)
            {
                // The base section is a solid circle: fibers at ±r, area π·r² and MOI π·r⁴/4
                // (cLimitingMOIfactor is π/4).
                double cOrigModulus_c_max = lOrigBRad;            //Y1.. Distance from CG to most remote fiber
                double cOrigModulus_c_min = -lOrigBRad;           //Y2.. Distance from CG to most remote fiber (This is always the same thering no decay at LOL)
                double cOrigModulus_A = Math.PI * Math.Pow(lOrigBRad, 2);
                double cOrigModulus_I = cLimitingMOIfactor * Math.Pow(lOrigBRad, 4);

                // When shell rot is smaller, the base circle shrinks to the shell-rot radius while
                // the decays keep the geometry computed on the original radius.
                if (this.m_ShellRot_Circum < this.m_OrigGlCircum)          //Shell rot radius is used if the shell rot circum has fallen below the OrigGlCircum
                {
                    cOrigModulus_c_max = this.m_ShellRot_Circum / (2 * Math.PI);
                    cOrigModulus_c_min = -cOrigModulus_c_max;

                    cOrigModulus_A = Math.PI * Math.Pow(cOrigModulus_c_max, 2);
                    cOrigModulus_I = cLimitingMOIfactor * Math.Pow(cOrigModulus_c_max, 4);
                }

                double TotDecayArea = 0.0;
                double TotDecayMoment = 0.0;

                // Sums area and first moment over all decays, and narrows the fibers to the
                // smallest Y1 and the largest (closest to zero) Y2 that any decay reports.
                foreach (DECAY_PROPERTIES czx in DecayPropertiesList)
                {
                    TotDecayArea += czx.cDecayArea;
                    TotDecayMoment += czx.cDecayArea * czx.cDecayCG;
                    if (czx.cDecayC1 < cOrigModulus_c_max)
                    {
                        cOrigModulus_c_max = czx.cDecayC1;
                    }
                    if (czx.cDecayC2 > cOrigModulus_c_min)
                    {
                        cOrigModulus_c_min = czx.cDecayC2;
                    }
                }

                // Removing material shifts the centroid the other way: base area 100 with one
                // decay of area 20 at CG 5 gives rem_A = 80 and rem_CG = −100/80 = −1.25.
                double rem_A = cOrigModulus_A - TotDecayArea;       //A = A_orig - A_decay
                double rem_CG = -(TotDecayMoment / rem_A);
                // Parallel-axis step moving the base circle's MOI from the pole centre to the new
                // centroid rem_CG.
                cOrigModulus_I = cOrigModulus_I + cOrigModulus_A * Math.Pow(rem_CG, 2);
                
                double dzCG = 0;
                // Each decay's own MOI plus its area times its squared distance to rem_CG is
                // subtracted, leaving the remaining section's MOI about its own centroid.
                foreach (DECAY_PROPERTIES czx in DecayPropertiesList)
                {
                    dzCG = dzCG + (czx.cDecayMOIatCG + czx.cDecayArea * Math.Pow(czx.cDecayCG - rem_CG, 2));
                }
                cOrigModulus_I = cOrigModulus_I - dzCG;

                // Fiber distances are re-measured from the shifted centroid, and the larger one
                // governs the section modulus.
                cOrigModulus_c_max = Math.Abs(cOrigModulus_c_max - rem_CG);
                cOrigModulus_c_min = Math.Abs(cOrigModulus_c_min - rem_CG);
                if (cOrigModulus_c_min > cOrigModulus_c_max)
                {
                    cOrigModulus_c_max = cOrigModulus_c_min;          //get the largest c
                }

                double newmod = cOrigModulus_I / cOrigModulus_c_max;
                // Strength is the remaining section modulus as a percentage of the intact
                // original, floored at 0; since a solid circle's modulus scales with radius cubed,
                // 72.9 percent gives a factor of 0.9, so a circumference of 50 becomes 45.
                this.m_Remaining_Strength = Math.Max(newmod / limitingMOI, 0.0) * 100.0;
                this.m_Effective_Circumference = this.m_OrigGlCircum * Math.Pow(this.m_Remaining_Strength / 100, 0.333333333333333);
            }
            else if (this.m_ShellRot_Circum < this.m_OrigGlCircum)     //If no disparities found, but the costraint for decay warrents redefinition of the radius and MOI conservation
            {                                                           //Take the smaller of the shell rot and the diparities.
                // With no reductions but shell rot, the section is just a smaller solid circle, so
                // strength is the cubed circumference ratio: 45/50 gives 0.9³ = 72.9 percent.
                this.m_Effective_Circumference = this.m_ShellRot_Circum;       //In this instance, the disparities adjust the radius... the mod remains un changed, so we can use eff circum^3/orig circum^3
                this.m_Remaining_Strength = Math.Pow((this.m_ShellRot_Circum / this.m_OrigGlCircum), 3) * 100;
            }

            // Any message from validation or a shape routine voids both results and returns false,
            // even though values were computed.
            if (this.m_ErrorMessages.Count > 0)
            {
                this.m_Effective_Circumference = 0;
                this.m_Remaining_Strength = 0;
                return (false);
            }

            // Rounding to a whole percent happens only on success, after the effective
            // circumference has already used the unrounded value.
            this.m_Remaining_Strength = Math.Round(this.m_Remaining_Strength);

            return (true);      //Yipee... we are done.
        }
    }
}
