using System;
using System.Collections.Generic;
using System.Linq;
using PriteNex;


using ZedGraph;

namespace LanlaNex
{
    /// <summary>
    /// The Finite Element Method version of the Euler and Integration methods of PoleLoadInfo. 
    /// It uses and engine with the same loads but a different deformation to access the pole's 
    /// deflection for P-Delta calculations.
    /// </summary>
    public class PoleLoadInfoFEM : PoleLoadInfo
    {
        /// <summary>
        /// The Finite Element Analysis solver at a base wind angle. 
        /// </summary>
        public PriteNex.FiniteElementBase cCurrentEngine; //fea

        /// <summary>
        /// Provides access to the ForcesAtWindAngle dictionary's members. Also sets cPoleLoadInfo when 
        /// the set is called. Note that the dictionary must be populated prior to setting. Otherwise the 
        /// overall loads won't be the right load.
        /// </summary>
        public override ForcesAtWindAngles.BasicForces cForces //fea //eui
        {
            get
            {
                return cForcesBackingStore;
            }
            set
            {
                cForcesBackingStore = value;
                // The engine only switches when this angle has one. Otherwise the previous engine
                // stays current, and it can then belong to a different wind angle than the forces.
                if (cEngineAtWindAngles.ContainsKey(value.cWindAngle))
                {
                    cCurrentEngine = cEngineAtWindAngles[value.cWindAngle];
                }
            }
        }


        /// <summary>
        /// The key is a wind angle as found in cLAC.cWind"X".Angle and the value is 
        /// the FiniteElementBase engine for that wind angle.
        /// </summary>
        public SortedDictionary<double, PriteNex.FiniteElementBase> cEngineAtWindAngles = new SortedDictionary<double, FiniteElementBase>(); //fea

        /// <summary>
        /// The AmericanWoodPole implementation of the PoleLoadInfoFEM method.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double BendingStressPsiAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches) //fea
        {
            // Forces are ignored because the moment comes from the solved engine. The moment is
            // times 12 to get inch-pounds over a section modulus in cubic inches, which gives psi.
            return BendingMomentAtHeight(null, pHeightAboveGLinInches) * 12 / SectionModulus(pHeightAboveGLinInches);
        }//BendingStressPsiAtHeight

        /// <summary>
        /// Finite Element version of the BendingMomentAtHeight() method.
        /// </summary>
        /// <param name="pForce"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns>The magnitude of the bending moment.</returns>
        public override double BendingMomentAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches) //fea
        {
            return PoleBendingMomentAtHeight(pHeightAboveGLinInches).BendingMagnitude;
        }//Pole_P_Delta_BendingMomentAtHeight

        /// <summary>
        /// A bending component using the pre-deformation equilibrium calculation.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches)//fea
        {
            return PoleBendingMomentAtHeight(pHeightAboveGLinInches, true);
        }//PoleBendingMomentAtHeight

        /// <summary>
        /// The largenst bending component of the pole with option to exclude guying.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <param name="pIncludeGuys"></param>
        /// <returns></returns>
        public override BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches, bool pIncludeGuys)//fea
        {
            BendingComponent bendingMaximum = new BendingComponent();
            foreach (Beam beam in cCurrentEngine.cBeams)
            {
                // Only beams tagged with this pole count. In a multi-pole engine, the beams of
                // other legs are skipped.
                if (beam.Tag is PPLPole && ((beam.Tag as PPLPole) == cPole))
                {
                    

                    // A height that falls exactly on a shared node matches two beams. Keeping the
                    // larger magnitude means the worse side of the node wins. If no beam matches,
                    // the result is a zero moment.
                    if ((pHeightAboveGLinInches >= beam.cNode1.cCoordinateZ) && (pHeightAboveGLinInches <= beam.cNode2.cCoordinateZ))
                    {
                        //Here is where interpolation occurs
                        double myy1 = 0;
                        double mzz1 = 0;
                        double myy2 = 0;
                        double mzz2 = 0;

                        PPLMain.DebugAssert(beam.cEndForces1 != null);
                        // Node 1's moments are given negated and Node 2's are not. The FEM
                        // end-force sign convention is opposite at the two ends. The division by
                        // 12 turns inch-pounds into foot-pounds.
                        myy1 = myy2 = -beam.cEndForces1.cMyy / 12;
                        mzz1 = mzz2 = beam.cEndForces1.cMzz / 12;

                        // If a beam has no far-end forces, both ends use node 1's values, so the
                        // moment is constant along that beam.
                        if (beam.cEndForces2 != null)
                        {
                            myy2 = beam.cEndForces2.cMyy / 12;
                            mzz2 = -beam.cEndForces2.cMzz / 12;
                        }

                        double beam_object_height = beam.cNode2.cCoordinateZ - beam.cNode1.cCoordinateZ;

                        PPLMain.DebugAssert(beam_object_height >= 0);
                        double _portion_above_node1_ = pHeightAboveGLinInches - beam.cNode1.cCoordinateZ;
                        PPLMain.DebugAssert(_portion_above_node1_ >= 0);
                        double _portion_below_node2_ = beam.cNode2.cCoordinateZ - pHeightAboveGLinInches;
                        PPLMain.DebugAssert(_portion_below_node2_ >= 0);

                        PPLMain.DebugAssert(_portion_below_node2_ + _portion_above_node1_ == beam_object_height);

                      BendingComponent _bendingMaximum_ = new BendingComponent();

                        // This is linear interpolation. Each end is weighted by the distance to
                        // the other end. For example, for a beam from 0 to 120 in, a height of 30
                        // in gives 3/4 of node 1 plus 1/4 of node 2.
                        _bendingMaximum_.cBendingLoadAxisA = myy1 * (_portion_below_node2_ / beam_object_height) + myy2 * (_portion_above_node1_ / beam_object_height);
                        _bendingMaximum_.cBendingLoadAxisB = mzz1 * (_portion_below_node2_ / beam_object_height) + mzz2 * (_portion_above_node1_ / beam_object_height);

                        if (_bendingMaximum_.BendingMagnitude > bendingMaximum.BendingMagnitude)
                        {
                            bendingMaximum = _bendingMaximum_;
                        }
                    }
                }
            }

            return bendingMaximum;
        }//PoleBendingMomentAtHeight

        /// <summary>
        /// Not used in the finite element method.
        /// </summary>
        /// <returns></returns>
        public override EulerBeam GetBeamForDeflectionReporting()//fea
        {
            return null;
        }//GetBeamForDeflectionReporting

        /// <summary>
        /// The deformed location of the beam at the tip. 
        /// </summary>
        /// <returns></returns>
        public override PoleLoadInfo.BeamNode BeamTip()//fea
        {
            PoleLoadInfo.BeamNode _tip_ = new PoleLoadInfo.BeamNode();

            //First find the top node.
            Node _last_pole_node_ = null;

            // This scan relies on the pole nodes coming first in cNodes. It stops at the first
            // node that is not a pole, so the last node of this pole is taken as the tip.
            foreach (PriteNex.Node node in cCurrentEngine.cNodes)
            {
                if (!(node.Tag is PPLPole))
                {
                    break;
                }
                if ((node.Tag as PPLPole) == cPole)
                {
                    _last_pole_node_ = node;
                }
            }

            PPLMain.DebugAssert(_last_pole_node_ != null);

            //Take the tip of the top beam which should be a cantilever element from the center of gravity.
            if (_last_pole_node_ != null && _last_pole_node_.cDisplacement != null)
            {
                PriteNex.Node beamTipNode = _last_pole_node_;
                _tip_.cX = beamTipNode.cCoordinateX + beamTipNode.cDisplacement.cDeltaX;
                _tip_.cY = beamTipNode.cCoordinateY + beamTipNode.cDisplacement.cDeltaY;
                _tip_.cZ = beamTipNode.cCoordinateZ + beamTipNode.cDisplacement.cDeltaZ;
            }

            return _tip_;
        }//BeamTip

        /// <summary>
        /// The deformation using beam elements. 
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent DeflectionAtHeight(double pHeightAboveGLinInches)//fea
        {
            PoleLoadInfo.LoadComponent loadComponent = new PoleLoadInfo.LoadComponent();

            //This means go as far down the beam list until you reach the end of pole beams.
            Beam aLastPoleBeam = null;
            // Pole beams are expected to be listed first, from bottom to top. The loop stops at
            // the first non-pole beam, at the beam that covers the height, or at once for a
            // negative height, which uses the lowest beam.
            foreach (Beam beam in cCurrentEngine.cBeams)
            {
                //When the pole beams come to an end, this one is the end.
                if (!(beam.Tag is PPLPole))
                {
                    break;
                }

                if ((beam.Tag as PPLPole) != cPole)
                {
                    continue;
                }

                aLastPoleBeam = beam;

                //Check for negative heights.
                if (pHeightAboveGLinInches < 0)
                {
                    break;
                }

                //It's the one you're looking for if the height overlaps the beam height region.
                if (aLastPoleBeam.cNode1.cCoordinateZ <= pHeightAboveGLinInches && aLastPoleBeam.cNode2.cCoordinateZ >= pHeightAboveGLinInches)
                {
                    break;
                }
            }

            if (aLastPoleBeam != null)
            {
                BeamNode _position_ = new BeamNode();

                // Above the top pole beam, the node 2 displacement is used directly, with no
                // extrapolation.
                if (pHeightAboveGLinInches > aLastPoleBeam.cNode2.cCoordinateZ)
                {
                    _position_.cX = aLastPoleBeam.cNode2.cDisplacement.cDeltaX;
                    // Y is negated here to match the sign flip in the interpolated branch below.
                    _position_.cY = -aLastPoleBeam.cNode2.cDisplacement.cDeltaY;
                }
                else
                {
                    // A zero-length beam would divide by zero below.
                    double _beam_length_ = aLastPoleBeam.cNode2.cCoordinateZ - aLastPoleBeam.cNode1.cCoordinateZ;
                    PPLMain.DebugAssert(_beam_length_ >= 0);
                    double _portion_above_node1_ = pHeightAboveGLinInches - aLastPoleBeam.cNode1.cCoordinateZ;
                    PPLMain.DebugAssert(_portion_above_node1_ >= 0);
                    double _portion_below_node2_ = aLastPoleBeam.cNode2.cCoordinateZ - pHeightAboveGLinInches;
                    PPLMain.DebugAssert(_portion_below_node2_ >= 0);

                    PPLMain.DebugAssert(_portion_below_node2_ + _portion_above_node1_ == _beam_length_);

                    double _node1_deltax_ = 0;
                    double _node1_deltay_ = 0;

                    //only supply if necessary.
                    if (aLastPoleBeam.cNode1.cDisplacement != null)
                    {
                        _node1_deltax_ = aLastPoleBeam.cNode1.cDisplacement.cDeltaX;
                        _node1_deltay_ = aLastPoleBeam.cNode1.cDisplacement.cDeltaY;
                    }

                    double _node2_deltax_ = 0;
                    double _node2_deltay_ = 0;

                    if (aLastPoleBeam.cNode2.cDisplacement != null)
                    {
                        _node2_deltax_ = aLastPoleBeam.cNode2.cDisplacement.cDeltaX;
                        _node2_deltay_ = aLastPoleBeam.cNode2.cDisplacement.cDeltaY;
                    }

                    _position_.cX = ((_portion_below_node2_ / _beam_length_) * _node1_deltax_) + ((_portion_above_node1_ / _beam_length_) * _node2_deltax_);
                    //Deflection is postiive in the positive direction, so although the 
                    //model deflects the L direction, it is in the W direction
                    //when deflection is reported.
                    _position_.cY = -((_portion_below_node2_ / _beam_length_) * _node1_deltay_ + ((_portion_above_node1_ / _beam_length_) * _node2_deltay_));
                }

                // Adding PI reverses the direction so that the reported horizontal load points
                // opposite the deflection vector. The unit factor keeps the magnitude as the
                // deflection itself.
                loadComponent.SetHorizontalForce(Math.PI + _position_.AngleOfDeflection, _position_.MagnitudeOfDeflection, 1.0);
            }

            return loadComponent;
        }//DeflectionAtHeight

        /// <summary>
        /// This routine should not occur in FEM analysis. Going to be used for EulerCurves and IntegrationCurves.
        /// </summary>
        /// <param name="pSegmentIndex"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent DeflectionAtIndex(int pSegmentIndex)//fea //eui
        {
            PPLMain.DebugAssert(false, "This should not be called");//fea //eui
            // This falls back to the deflection at ground level when called despite the assertion.
            return DeflectionAtHeight(0);
        }//DeflectionAtIndex

        /// <summary>
        /// A single wood pole uses the base class's non-FEM calculations for vertical load and
        /// buckling. Other poles use the engine's beam forces.
        /// </summary>
        private bool IsSingleWoodPole()//fea
        {
            return cPole is PPLWoodPole && !cPole.IsMultiPoleMember();//fea
        }//IsSingleWoodPole

        /// <summary>
        /// This acts like the TotalVerticalLoadAtHeight() found in PoleLoadInfo with the EulerCurve functions supplied.
        /// If you are calculating the buckling capacity with the same method a the EulerNationalElectricalSafetyCode,
        /// then its the same. Of the method changes to include P-Delta shears and non-linear effects of modulus of rupture, then it will not be exactly the same.
        /// 
        /// Nevertheless if pole history is used at all in the nonlinear step, then the PoleLoadInfo.DeflectionAtHeight( pHeight) must be used 
        /// in the calculation rather than the base case.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent VerticalLoadAtHeight(double pHeightAboveGLinInches)//fea
        {
            if (IsSingleWoodPole())
            {
                return base.VerticalLoadAtHeight(pHeightAboveGLinInches);
            }

            // The values from here down to the section moment do not feed the returned load. Only
            // the total vertical load reaches the result.
            double _height_inches_ = cLengthInInches;
            double _embed_depth_ = cBuryDepthInInches;

            //The total vertical load can be found with a single element entry as opposed to the entire structure.
            double _total_vertical_load_ = TotalVerticalLoad();

            //Find the compressional length, C, of the pole by finding total changes in vertical load and integrating.
            double _mu_ = 0;

            //Record changes in compression from bottom to top. 
            Beam _previous_pole_beam_ = null;

            // This loop assumes the pole beams lead the list in order from bottom to top, and that
            // each has cEndForces1 set.
            foreach (Beam beam in cCurrentEngine.cBeams)
            {
                if (!(beam.Tag is PPLPole))
                {
                    break;
                }

                if (_previous_pole_beam_ != null)
                {
                    // Each step adds the drop in axial force between consecutive pole beams,
                    // weighted by the square of the lower node's height in feet less one. For
                    // example, a drop of 200 lb at 25 ft adds 200 * 24^2 = 115200.
                    double _change_compression_ = ((Math.Abs(_previous_pole_beam_.cEndForces1.cNx) - Math.Abs(beam.cEndForces1.cNx)) * Math.Pow(beam.cNode1.cCoordinateZ / 12 - 1, 2));
                    _mu_ += _change_compression_;
                }

                _previous_pole_beam_ = beam;
            }

            // The compressional length in feet is the square root of the weighted sum over the
            // total load. For example, 115200 / 200 gives 576, and its root is 24 ft. A total load
            // of zero gives a non-finite result here.
            double _compressional_length_ = Math.Pow(_mu_ / _total_vertical_load_, .5);
            // h4 = (d2 - d1) / s /(h+4)
            double _h3_butt_ = (cPole as PPLVerticalElement).RadiusAtDistanceFromButt(cBuryDepthInInches) * 2;

            double _h3_top_ = (cPole as PPLVerticalElement).RadiusAtDistanceFromButt(cBuryDepthInInches + _compressional_length_ * 12) * 2;

            // The maximum diameter is placed between the top and butt diameters. The factor starts
            // at .7 and drops as the taper grows. For example, with a butt of 12 and a top of 8,
            // the factor is .7 - .15 * (1/3) = .65, which gives 8 + 4 * .65 = 10.6.
            double _maximum_diameter_ = _h3_top_ + (_h3_butt_ - _h3_top_) * (.7 - .15 * (1 - (_h3_top_ / _h3_butt_)));

            double _d5_ = (cPole as PPLVerticalElement).RadiusAtTipInInches * 2;
            double _s_ = (_h3_butt_ - _d5_) / ((cLengthInInches - cBuryDepthInInches) * 12);

            double _h4_ = ((_h3_butt_ - _maximum_diameter_) / _s_) / _compressional_length_;

            string _section_method_ = cLAC.cEnvironment.GetValueString("SectionHeightMethod");

            if (_section_method_ == "Percent BCH")
            {
                double _percent_bch_ = cLAC.cEnvironment.GetValueDouble("BucklingSectionPercentBCH");

                double _h3_percent_bch_ = BucklingColumnHeight();
            }


            double _effective_modulus_elasticity_at_height_ = cPole.ModulusOfElasticity;
            PPLMain.DebugAssert(!Double.IsNaN(_effective_modulus_elasticity_at_height_));

            //$18.4.6.2.a.3.(4)
            double _column_load_ = cLAC.ColumnEndConditionConstant  * Math.Pow(Math.PI, 2) * _effective_modulus_elasticity_at_height_ / Math.Pow(_compressional_length_ * 12, 2);

            double _SectionMoment_ = Math.PI * Math.Pow(_maximum_diameter_, 4) / 64;

            PoleLoadInfo.LoadComponent vertical_load = new PoleLoadInfo.LoadComponent(); //load type

            // Whatever the height, the result carries the pole's total axial load.
            vertical_load.SetForceVertical(_total_vertical_load_); //vertical load

            return vertical_load; //output
        }//VerticalLoadAtHeight

        /// <summary>
        /// The finite element method vertical load along the pole. If IsSingleWoodPole is true, the the base method is called. 
        /// </summary>
        /// <returns></returns>
        public override double TotalVerticalLoad() //fea
        {
            if (IsSingleWoodPole())
            {
                return base.TotalVerticalLoad();
            }

            double rTotalLoad = 0;
            Beam aPoleForceBeam = null;

            foreach (Beam aBeam in cCurrentEngine.cBeams)
            {
                // This uses reference equality on the tag. The first beam of this pole, which is
                // normally the bottom one, gives the axial force.
                if (aBeam.Tag == cPole)
                {
                    aPoleForceBeam = aBeam;
                    break;
                }
            }

            if (aPoleForceBeam != null && aPoleForceBeam.cEndForces1 != null)
            {
                // The absolute value is used so that compression reports as a positive load
                // whatever the sign convention of Nx.
                rTotalLoad = Math.Abs(aPoleForceBeam.cEndForces1.cNx);
            }

            return rTotalLoad;
        }//TotalVerticalLoad

        /// <summary>
        /// Finite element version of TotalVerticalLoad if IsSingleWoodPole() is false.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double TotalVerticalLoadAtHeight(double pHeightAboveGLinInches) //fea
        {
            if (IsSingleWoodPole())
            {
                return base.TotalVerticalLoadAtHeight(pHeightAboveGLinInches);
            }

            return TotalVerticalLoadAtHeightFEM(pHeightAboveGLinInches);
        }//TotalVerticalLoadAtHeight

        /// <summary>
        /// The actual finite element method.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public double TotalVerticalLoadAtHeightFEM(double pHeightAboveGLinInches)
        {
            // A negative height returns zero instead of searching the beams.
            if (0 > pHeightAboveGLinInches)
            {
                PPLMain.DebugAssert(false, "height too low"); //modified because it seemed the best method to return zero.
                return 0;
            }

            double rTotalLoad = 0;
            Beam aPoleForceBeam = null;

            foreach (Beam aBeam in cCurrentEngine.cBeams)
            {
                if (aBeam.Tag == cPole)
                {
                    aPoleForceBeam = aBeam;
                    // If no beam covers the height, the loop runs to the end, and the last beam of
                    // this pole is used.
                    if (aPoleForceBeam.cNode1.cCoordinateZ <= pHeightAboveGLinInches && aPoleForceBeam.cNode2.cCoordinateZ >= pHeightAboveGLinInches)
                    {
                        break;
                    }
                }
            }

            if (aPoleForceBeam != null && aPoleForceBeam.cEndForces1 != null)
            {
                //the force may differ from one end to the other, however I don't know which is longer, so generally a third 
                //spacial location will ave to determine the least value to the longest value.

                rTotalLoad = Math.Abs(aPoleForceBeam.cEndForces1.cNx);
            }

            return rTotalLoad;
        }//TotalVerticalLoadAtHeightFEM

        /// <summary>
        /// The same as the PoleLoadInfo method but allows for the possibility of multi pole groups.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double VerticalStressPsi(List<ForceSummary> pForces, double pHeightAboveGLinInches) //fea //eui
        {
            if (cPole.IsMultiPoleMember())
            {
                // For a multi-pole leg, stress is the FEM axial force at the height over the
                // section area, which gives psi.
                return TotalVerticalLoadAtHeightFEM(pHeightAboveGLinInches) / SectionArea(pHeightAboveGLinInches);
            }

            return base.VerticalStressPsi(pForces, pHeightAboveGLinInches);
        }//Pole_P_Delta_VerticalStressPsi

        /// <summary>
        /// Allows for different analyses to occur at wind angle other than the standard wind angles.
        /// </summary>
        /// <param name="pAngle"></param>
        /// <returns></returns>
        public override MCULoadSummary MaximumCapacityUtilizationAtWindAngle(double pAngle)//fea
        {
            // The wind angle and the engine are changed temporarily and then restored. Both must
            // be put back, or later calls would read another angle's results. An exception in
            // between leaves them changed.
            double orignalWindAngle = cLAC.cWindAngle;

            FiniteElementBase orignalFEAEngine = cCurrentEngine;

            cLAC.cWindAngle = pAngle;
            PPLMain.DebugAssert(cEngineAtWindAngles.ContainsKey(cLAC.cWindAngle));
            FiniteElementBase FEAEngine = cEngineAtWindAngles[cLAC.cWindAngle];
            cCurrentEngine = FEAEngine;

            MCULoadSummary load = MaximumCapacityUtilization();

            cLAC.cWindAngle = orignalWindAngle;
            cCurrentEngine = orignalFEAEngine;
            return load;
        }//MaximumCapacityUtilizationAt

        /// <summary>
        /// Returns the finite element method's set of chart heights for values above generated by integration and euler methods.
        /// </summary>
        /// <returns></returns>
        public override List<ChartHeight> GetChartHeights()//fea
        {
            List<ChartHeight> rList = new List<ChartHeight>();

            foreach (PriteNex.Node node in cCurrentEngine.cNodes)
            {
                if (node.Tag is PPLPole)
                {
                    double aHeight = node.cCoordinateZ;

                    bool nodeAlreadyFound = false;
                    foreach (ChartHeight ch in rList)
                    {
                        // Nodes within .75 in of a height already listed are treated as
                        // duplicates. This keeps one chart height per joint.
                        if (Math.Abs(ch.cHeight - aHeight) < .75)
                        {
                            nodeAlreadyFound = true;
                            break;
                        }
                    }


                    if (!nodeAlreadyFound)
                    {
                        ChartHeight aHeightPoint = new ChartHeight();
                        aHeightPoint.cElement = cStructure;
                        aHeightPoint.cHeight = aHeight;
                        rList.Add(aHeightPoint);
                    }
                }
            }


            foreach (PPLElement anElement in cPole.Children)
            {
                if (anElement is PPLRestoration)
                {
                    //add a height 1 inches before the element

                    ChartHeight aHeightPoint = new ChartHeight();
                    aHeightPoint.cElement = anElement;
                    // Heights 1 in below and above a restoration or segment tip show the step
                    // change in capacity on both sides of it.
                    aHeightPoint.cHeight = anElement.GetRealWorldHeightFromGL() - 1;
                    rList.Add(aHeightPoint);

                    //and one at the point of its existince
                    aHeightPoint = new ChartHeight();
                    aHeightPoint.cElement = anElement;
                    aHeightPoint.cHeight = anElement.GetRealWorldHeightFromGL() + 1;

                    rList.Add(aHeightPoint);
                }
                else if (anElement is PPLSegment)
                {
                    ChartHeight aHeightPoint = new ChartHeight();
                    aHeightPoint.cElement = anElement;
                    double hTip = (anElement as PPLSegment).TipHeight;
                    aHeightPoint.cHeight = hTip - 1;
                    rList.Add(aHeightPoint);

                    //and one at the point of its existince
                    aHeightPoint = new ChartHeight();
                    aHeightPoint.cElement = anElement;
                    aHeightPoint.cHeight = hTip + 1;

                    rList.Add(aHeightPoint);
                }
            }


            // The sort puts node heights and element heights into a single ascending list.
            rList.Sort();

            return rList;
        }//GetChartHeights

        /// <summary>
        /// Returns a column height that allows the finite element method to 
        /// match the simple method used by ASCE and IEEE 691. 
        /// </summary>
        /// <returns></returns>
        public override double BucklingColumnHeight() //fea //eui
        {

            // NaN means the value has not been computed yet. Once set, it is cached and returned
            // without recomputing. This includes the 300 default and the floor of 1.
            if (!Double.IsNaN(cBucklingColumnHeight))
            {
                return cBucklingColumnHeight;
            }

            if (!IsSingleWoodPole())
            {
                // Multi-pole legs and non-wood poles use a fixed column height of 300 in.
                return 300;
            }

            double heightOneFoot = 12;

            double LoadBelow = cPole.ElementWeightInLbs(cLAC, false) * cLAC.cVerticalOLF;
            // The weight is treated as a point load at the center of gravity. The moment is the
            // load times the height squared in feet, and this is a second moment rather than a
            // bending moment.
            double MomentBelow = LoadBelow * Math.Pow(cPole.HeightOfCogInIches / 12, 2); //in foot-lbs

            foreach (ForceSummary fs in cForces.cBasicForces)
            {
                if (fs.cElement is PPLPole) //pole weight has already been accounted for.
                {
                    continue;
                }
                if (fs.cHeightOfForceApplicationAboveGLinInches < heightOneFoot) //no loads under 12" above ground.
                {
                    continue;
                }

                PPLMain.DebugAssert(!Double.IsNaN(fs.cHeightOfActualForceAboveGLinInches));
                PPLMain.DebugAssert(!Double.IsNaN(fs.cHeightOfForceApplicationAboveGLinInches));

                // The square of the height weights higher loads more, which raises the mean column
                // height.
                double aMoment = fs.ForceVertical * Math.Pow(fs.cHeightOfActualForceAboveGLinInches / 12, 2); //ft-pounds
                MomentBelow += aMoment;//contribues to a greater buckling height...

                LoadBelow += fs.ForceVertical;
            }



            // A zero or negative net vertical load would make the root undefined, so the default
            // 300 in is used.
            if (LoadBelow <= 0)
            {
                cBucklingColumnHeight = 300;
                return cBucklingColumnHeight;
            }

            // The root mean square height in feet is the square root of the sum of load times
            // height squared over the load. For example, 1000 lb at 20 ft gives a root of 400000 /
            // 1000 = 20 ft. A negative sum is clamped to zero.
            double MeanHeight = Math.Pow(Math.Max(0, MomentBelow) / LoadBelow, .5);

            cBucklingColumnHeight = MeanHeight * 12; //because it's in feet at this point.

            // The column height is never less than 1 in.
            cBucklingColumnHeight = Math.Max(1, cBucklingColumnHeight);
            return cBucklingColumnHeight;
        }//BucklingColumnHeight

        /// <summary>
        /// Gives the finite element model's buckling load applied. 
        /// </summary>
        /// <param name="IncludeGuys"></param>
        /// <returns></returns>
        public override double Buckling_Load_Applied(bool IncludeGuys)
        {
            return Buckling_Load_For_Forces(cForces.cBasicForces, IncludeGuys);
        }//Buckling_Load_Applied

        /// <summary>
        /// Not the same as the lumped mass buckling load, but a possible load for alternative methods.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="IncludeGuys"></param>
        /// <returns></returns>
        public override double Buckling_Load_For_Forces(List<ForceSummary> pForces, bool IncludeGuys)
        {
            // Multi-pole legs and non-wood poles use the FEM total axial force as the buckling
            // load.
            if (!IsSingleWoodPole())
            {
                return TotalVerticalLoad();
            }

            double buckling_load = 0;
            double average_height_feet = 0;
            double FoverB = 0;
            double cubeHeight = 0;

            double pole_height_feet = cPole.PoleLengthAboveGroundline / 12;

            FoverB = cLAC.cVerticalOLF;

            average_height_feet = Center_Of_Gravity_Above_GL();


            // The factor cVerticalOLF is divided out here and then multiplied back on the next
            // line. The net term is weight times twice the fourth power of the center-of-gravity
            // height, over the square of the pole height.
            cubeHeight = Weight_Above_GL() / FoverB * Math.Pow(average_height_feet / pole_height_feet, 2);


            buckling_load = cubeHeight * average_height_feet * average_height_feet * FoverB * 2;


            foreach (ForceSummary fs in pForces)
            {
                PPLMain.DebugAssert(!Double.IsNaN(fs.cHeightOfActualForceAboveGLinInches));
                PPLMain.DebugAssert(!Double.IsNaN(fs.cHeightOfForceApplicationAboveGLinInches));
                if (IncludeGuys || !(fs.cElement is PPLGuyBrace))
                {
                    average_height_feet = fs.cHeightOfActualForceAboveGLinInches / 12;

                    // Each load is scaled by the square of its height relative to the pole height.
                    // Guy and brace loads are skipped unless IncludeGuys is set.
                    double cubeNewHeight = fs.ForceVertical / FoverB * Math.Pow(average_height_feet / pole_height_feet, 2);

                    buckling_load += cubeNewHeight * 2 * average_height_feet * average_height_feet * FoverB;
                }
            }


            // The summed moment terms are divided by the square of the column height in feet to
            // give the equivalent load at the column height. If either value is not positive, the
            // result is zero.
            if (buckling_load > 0 & BucklingColumnHeightInFeet > 0)
            {
                cubeHeight = buckling_load / Math.Pow(BucklingColumnHeightInFeet, 2);
            }
            else
            {
                cubeHeight = 0;
            }

            return cubeHeight;
        }//Buckling_Load_For_Forces
    }//PoleLoadInfoFEM

    /// <summary>
    /// If the pole being analyzed contains multipole members, then this class holds 
    /// multiple PoleLoadInfoFEMs in cLegInfos. Then PoleLoadInfoFEM is called and used as necessary. 
    /// </summary>
    public class PoleLoadInfoMultiPoleFEM : PoleLoadInfoFEM
    {
        /// <summary>
        /// Accesses the structure as a PPLMultiPoleStructure.
        /// </summary>
        private PPLMultiPoleStructure cMultiPole;//fea

        /// <summary>
        /// points to the leg being processed. This will starve errors from the mutli pole test methods. 
        /// </summary>
        private PPLPole cLegBeingProcessed;//fea

        /// <summary>
        /// The structure is positive when structures Element objects are displayed to the user. 
        /// </summary>
        public override PPLPole Structure//fea
        {
            get
            {
                // Reports the whole multi-pole structure rather than one leg.
                return cMultiPole;
            }
        }//Structure

        /// <summary>
        /// The leg being processed.
        /// </summary>
        public override PPLPole LegBeingProcessed
        {
            get
            {
                PPLMain.DebugAssert(cLegInfos.ContainsKey(cLegBeingProcessed));
                return cLegBeingProcessed;
            }
            set
            {
                // A leg that is not in cLegInfos is only caught by the debug assertion. Delegated
                // calls would then throw on lookup.
                PPLMain.DebugAssert(cLegInfos.ContainsKey(value));
                cLegBeingProcessed = value;
            }
        }//LegBeingProcessed //fea

        /// <summary>
        /// lists all the legs in the multipole structure.
        /// </summary>
        public List<PPLPole> cLegs = new List<PPLPole>();

        /// <summary>
        /// Record that new and crashy pole loads are supplied to each leg as it is explored. 
        /// Thus LegBeingProcessed gives you a pole load you can use and the PoleLoadInfoFEM supplies 
        /// the capacity tests.
        /// </summary>
        public Dictionary<PPLPole, PoleLoadInfoFEM> cLegInfos = new Dictionary<PPLPole, PoleLoadInfoFEM>();//fea

        /// <summary>
        /// Takes the multipole structure as a multipole structure and populates 
        /// </summary>
        /// <param name="pMultiPole"></param>
        /// <param name="pLAC"></param>
        public PoleLoadInfoMultiPoleFEM(PPLMultiPoleStructure pMultiPole, LoadAnalysisConstants pLAC)
        {
            cMultiPole = pMultiPole;
            cLAC = pLAC;

            //access all the legs and capture a pole load info for each leg.
            foreach (PPLElement aMultiPoleChild in pMultiPole.Children)//fea
            {
                if (aMultiPoleChild is PPLPole)//fea
                {
                    PPLPole leg = aMultiPoleChild as PPLPole;

                    //void the multiple pole error.
                    if (cLegBeingProcessed == null || leg.ActiveVersion)//fea
                    {
                        cLegBeingProcessed = leg;//fea
                    }

                    cLegs.Add(leg);//fea

                    PoleLoadInfo anInfo = leg.GetPoleLoadInfo(pLAC, true);//fea

                    // Each leg must yield an FEM info for its own pole. Otherwise the cast below
                    // stores null, and delegated calls fail.
                    PPLMain.DebugAssert(anInfo is PoleLoadInfoFEM); //this couldn't occur in R1, R2 or R3 either
                    PPLMain.DebugAssert(anInfo.cPole == leg);

                    cLegInfos.Add(leg, anInfo as PoleLoadInfoFEM);
                }
            }

        }//PoleLoadInfoMultiPoleFEM



        /// <summary>
        /// Uses the PoleLoadInfoFEMs found in cLegInfos to determine the capacities.
        /// </summary>
        private void PushEngines()//fea
        {
            foreach (KeyValuePair<PPLPole, PoleLoadInfoFEM> kvp in cLegInfos)
            {
                // Every leg shares the structure's current engine and angle map. This must run
                // before each delegated call so that the leg reads the results for the active wind
                // angle.
                kvp.Value.cCurrentEngine = cCurrentEngine;
                kvp.Value.cEngineAtWindAngles = cEngineAtWindAngles;
            }

        }//PushEngines

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double AllowableBendingStressPsiAtHeight(double pHeightAboveGLinInches)//fea //eui
        {
            // The leg is looked up first. The indexer throws if LegBeingProcessed is not a key.
            PoleLoadInfoFEM info =  cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.AllowableBendingStressPsiAtHeight(pHeightAboveGLinInches);//fea //eui

        }//AllowableBendingStressPsiAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double AllowableTotalStressPsiAtHeight(double pHeightAboveGLinInches)//fea //eui
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.AllowableTotalStressPsiAtHeight(pHeightAboveGLinInches);//fea //eui

        }//AllowableBendingStressPsiAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double BendingStressPsiAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches) //fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.BendingStressPsiAtHeight(pForces, pHeightAboveGLinInches);//fea //eui

        }//BendingStressPsiAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double BendingMomentAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches) //fea
        {
            // This routes through the override below, which delegates to the active leg.
            return PoleBendingMomentAtHeight(pHeightAboveGLinInches).BendingMagnitude;
        }//Pole_P_Delta_BendingMomentAtHeight


        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches)//fea
        {
            return PoleBendingMomentAtHeight(pHeightAboveGLinInches, true);
        }//PoleBendingMomentAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <param name="pIncludeGuys"></param>
        /// <returns></returns>
        public override BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches, bool pIncludeGuys)//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.PoleBendingMomentAtHeight(pHeightAboveGLinInches, pIncludeGuys);//fea //eui

        }//PoleBendingMomentAtHeight

        /// <summary>
        /// Not used in the finite element method.
        /// </summary>
        /// <returns></returns>
        public override EulerBeam GetBeamForDeflectionReporting()//fea
        {
            return null;
        }//GetBeamForDeflectionReporting

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override PoleLoadInfo.BeamNode BeamTip()//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.BeamTip();

        }//BeamTip

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent DeflectionAtHeight(double pHeightAboveGLinInches)//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.DeflectionAtHeight(pHeightAboveGLinInches);//fea

        }//DeflectionAtHeight

        /// <summary>
        /// This routine should not occur in FEM analysis. Going to be used for EulerCurves and IntegrationCurves.
        /// </summary>
        /// <param name="pSegmentIndex"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent DeflectionAtIndex(int pSegmentIndex)  //fea //eui
        {
            //fea there is only one leg at a time, so you can't get the beam
            PPLMain.DebugAssert(false, "This should not be called in FEM solvers");//fea //eui
            // This falls back to the deflection at ground level of the active leg.
            return DeflectionAtHeight(0);
        }//DeflectionAtIndex

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override PoleLoadInfo.LoadComponent VerticalLoadAtHeight(double pHeightAboveGLinInches)//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.VerticalLoadAtHeight(pHeightAboveGLinInches);//fea

        }//VerticalLoadAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override List<ChartHeight> GetChartHeights()//fea
        {
            //fea is pointer
            return cLegInfos[LegBeingProcessed].GetChartHeights();

        }//GetChartHeights

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double TotalVerticalLoad()//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            //fea is pointer
            return info.TotalVerticalLoad();//fea

        }//TotalVerticalLoad

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double TotalVerticalLoadAtHeight(double pHeightAboveGLinInches) //fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.TotalVerticalLoadAtHeight(pHeightAboveGLinInches);//fea

        }//TotalVerticalLoadAtHeight

        
        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="VerticalStressPsi"></param>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double VerticalStressPsi(List<ForceSummary> VerticalStressPsi, double pHeightAboveGLinInches) //fea //eui
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.VerticalStressPsi(VerticalStressPsi, pHeightAboveGLinInches);//fea //eui

        }//VerticalStressPsi

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pHeightAboveGLinInches"></param>
        /// <returns></returns>
        public override double BendingMomentCapacityAtHeight(double pHeightAboveGLinInches)//fea //eui
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.BendingMomentCapacityAtHeight(pHeightAboveGLinInches);//fea //eui

        }//BendingMomentCapacityAtHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pAngle"></param>
        /// <returns></returns>
        public override MCULoadSummary MaximumCapacityUtilizationAtWindAngle(double pAngle)//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.MaximumCapacityUtilizationAtWindAngle(pAngle);//fea

        }//MaximumCapacityUtilizationAt

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double BucklingColumnHeight()//fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.BucklingColumnHeight();//fea

        }//BucklingColumnHeight

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double Center_Of_Gravity_Above_GL()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            // The center of gravity and the weight come straight from the leg, in feet and in
            // pounds. The leg info is not consulted.
            return LegBeingProcessed.VerticalLoadHeightInInches(cLAC, false) / 12;//fea
        }//Center_Of_Gravity_Above_GL

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double Weight_Above_GL()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return LegBeingProcessed.ElementWeightInLbs(cLAC, false);//fea
        }//Weight_Above_GL

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double Buckling_Load_Capacity()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.Buckling_Load_Capacity();//fea

        }//Buckling_Load_Capacity

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double BucklingSectionDiameter()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.BucklingSectionDiameter();//fea

        }//BucklingSectionDiameter

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double CriticalVerticalLoad()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.CriticalVerticalLoad();//fea

        }//CriticalVerticalLoad

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override LoadSummary VerticalCapacityUtilization() //fea
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.VerticalCapacityUtilization();//fea //eui

        }//VerticalCapacityUtilization

       
        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="IncludeGuys"></param>
        /// <returns></returns>
        public override double Buckling_Load_Applied(bool IncludeGuys)
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            // A multi-pole structure takes its buckling load from the leg's FEM axial force, so
            // IncludeGuys and the given forces do not affect it.
            return info.TotalVerticalLoad();//fea

        }//Buckling_Load_Applied

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <param name="pForces"></param>
        /// <param name="IncludeGuys"></param>
        /// <returns></returns>
        public override double Buckling_Load_For_Forces(List<ForceSummary> pForces, bool IncludeGuys)
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            // The given forces and IncludeGuys are ignored, and the leg's FEM axial force is
            // returned.
            return info.TotalVerticalLoad();//fea

        }//Buckling_Load_For_Forces

        /// <summary>
        /// Just acts as a pointer to the number recorded in the FEM version.
        /// </summary>
        /// <returns></returns>
        public override double WorstWindAngleForVerticalLoad()
        {
            PoleLoadInfoFEM info = cLegInfos[LegBeingProcessed];//fea
            PushEngines();//fea
            return info.WorstWindAngleForVerticalLoad();//fea

        }//WorstWindAngleForVerticalLoad

      

    }//PoleLoadInfoMultiPoleFEM

}//namespace
