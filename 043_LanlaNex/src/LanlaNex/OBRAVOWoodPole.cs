/*
 * Models a wood pole for finite element analysis and supplies its section, capacity and schema
 * data. BuildFiniteElementModel zeroes gravity in the shared load case and has BuildNodesAndBeams
 * lay a vertical chain of nodes and beams with a fixed base and loads on each segment. It then
 * walks the children: crossarm nodes are bridged to the pole, insulators with a stalk material get
 * their own beam, and most other children become force summaries applied to the pole. Anchors are
 * modelled in a second pass. A NaN-marked cache holds the ground-line effective radius until
 * ClearCachedValues resets it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using PriteNex;
using s = System;
using System.Windows.Media.Media3D;

namespace LanlaNex {
    public class PPLWoodPole : OBRAVOPole {

        /// <summary>
        /// Key under which BuildSchemaWoodPole registers this pole's schema, and the value
        /// GetSchemaKey returns.
        /// </summary>
        public static string SchemaKeyWoodPole = "WoodPole";

        /// <summary>
        /// Height above ground up to which the effective ground-line radius applies.
        /// ApplyEffectiveRadiusGL resets it to 300 on each recompute, and a Restoration child then
        /// replaces it.
        /// </summary>
        double cTopOfEffectiveRadiusApplication = 300.0;
        /// <summary>
        /// NaN marks the cached radius as not yet read; ClearCachedValues puts NaN back to force a
        /// fresh read.
        /// </summary>
        double cEffectiveRadiusGL = double.NaN;
        bool cApplyEffectiveRadiusGL = false;
        /// <summary>
        /// Fixed vertical capacity that VerticalCapacityAtHeight returns when the load constants'
        /// buckling constant is 4 or less; it is asserted to be positive at that point.
        /// </summary>
        public double cVertCap;

        /// <summary>
        /// Constructs a wood pole, whose characteristics are determined by a wood pole schema.
        /// </summary>
        /// <param name="pSchema">The schema (a type of template) that drives the construction of this wood pole.</param>
        public PPLWoodPole(OBRAVOSchema pSchema)
            : base(pSchema) {
            //  Set up the legal children for any wood pole.
            LegalChildren_Add(typeof(OBRAVOCrossArm));
            LegalChildren_Add(typeof(OBRAVOTransformer));
            LegalChildren_Add(typeof(OBRAVOStreetlight));
            LegalChildren_Add(typeof(OBRAVOInsulator));
            LegalChildren_Add(typeof(OBRAVOJunctionNode));
            LegalChildren_Add(typeof(OBRAVORiser));
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVOAnchor));
            LegalChildren_Add(typeof(OBRAVORestoration));
            LegalChildren_Add(typeof(OBRAVOEnvironment));
            LegalChildren_Add(typeof(OBRAVOWoodPoleDamageOrDecay));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
            LegalChildren_Add(typeof(OBRAVOPoleInfoPoint));
        }


        public override bool BuildFiniteElementModel(
            FiniteElementBase pFEM,
            ref OBRAVOEnvironment pEnvironment,
            ref LoadAnalysisConstants pLAC,
            StringCollection cErrors,
            bool pIncludeLoads,
            List<double> pAdditionalSplitPoints = null) {

            double _ = StructureHeight();
            //  The self-weight of the pole is computed manually, because we wish to omit the loads due to the crossarms, transformers, etc.
            //  The gravity could be combined with the wind load on the pole, as cLoadcase.Finalize() will just add up all the loads
            //  at an individual node, but we need to keep it separate for inventory purposes. Thus, we locally disable gravity.
            PriteNex.LoadCase lLoadCase = pFEM.cLoadCase;
            // The load case is not restored afterwards, so its gravity stays zero for everything
            // built into pFEM from here on; the pole's own weight is subtracted segment by segment
            // in BuildNodesAndBeams instead.
            lLoadCase.cGravitationalAccellerationY = 0.0;
            lLoadCase.cGravitationalAccellerationX = 0.0;
            lLoadCase.cGravitationalAccellerationZ = 0.0;

            // BuildNodesAndBeams makes the node for the first entry of this list the fixed
            // support, so the order of the heights matters.
            List<double> lHeights = this.NodeHeightsList(pAdditionalSplitPoints);

            List<Node> lBaseNodes = BuildNodesAndBeams(pFEM, pEnvironment, pLAC, lHeights);
            // Gathers the pole and crossarm nodes so that the anchors, built in the second loop,
            // can bridge to any of them and not only to the pole chain.
            List<Node> lAllNodes = new List<Node>();

            foreach (Node lNode in lBaseNodes) {
                lAllNodes.Add(lNode);
            }

            // Insulator coordinates below have their Y lowered by this depth, so the force heights
            // set from them are measured from the ground line.
            double lPoleDepth = SettingDepth;

            foreach (OBRAVOElement lChild in Children) {
                // A crossarm returns four node groups. Each group is bridged to the pole chain and
                // added to lAllNodes, and the crossarm's force summary is also applied to the pole
                // nodes.
                if (lChild is OBRAVOCrossArm) {
                    List<Node> leftNodes, leftStubNodes, rightNodes, rightStubNodes;
                    (lChild as OBRAVOCrossArm).BuildFiniteElementModel(pFEM, pEnvironment, pLAC, cErrors, null, pIncludeLoads, out leftNodes,
                                            out leftStubNodes, out rightNodes, out rightStubNodes);
                    pFEM.BridgeNodeGroups(lBaseNodes, leftNodes);
                    pFEM.BridgeNodeGroups(lBaseNodes, rightNodes);
                    pFEM.BridgeNodeGroups(lBaseNodes, leftStubNodes);
                    pFEM.BridgeNodeGroups(lBaseNodes, rightStubNodes);

                    foreach (Node n in leftNodes) {
                        lAllNodes.Add(n);
                    }
                    foreach (Node n in rightNodes) {
                        lAllNodes.Add(n);
                    }
                    foreach (Node n in leftStubNodes) {
                        lAllNodes.Add(n);
                    }
                    foreach (Node n in rightStubNodes) {
                        lAllNodes.Add(n);
                    }

                    {
                        ForceSummary lForceSummary = lChild.BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                        AddForcesToPole(pFEM, lForceSummary, lBaseNodes);
                    }

                } else if (lChild is OBRAVOAnchor) {
                    // In this pass only the guy braces under an anchor contribute forces; the
                    // anchor's own geometry is modelled in the second loop.
                    foreach (OBRAVOElement lGrandKid in lChild.Children) {
                        if (lGrandKid is OBRAVOGuyBrace) {
                            ForceSummary lForces = (lGrandKid as OBRAVOGuyBrace).BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                            AddForcesToPole(pFEM, lForces, lBaseNodes);

                        }
                    }
                } else if (lChild is OBRAVONotes || lChild is OBRAVOWoodPoleDamageOrDecay || lChild is OBRAVOLinkedURI) {
                    //  Nothing to build to model
                } else if (lChild is OBRAVOInsulator) {
                    // Tip and stalk base are taken in real-world coordinates, with Y lowered by
                    // the setting depth before conversion to FEM coordinates.
                    OBRAVOInsulator lInsulator = (lChild as OBRAVOInsulator);
                    double lInsulatorCoordA = lInsulator.GetRealWorldCoordinateA();
                    Point3D lInsulatorTip = lInsulator.GetTipInRealWorldCoordinates();
                    lInsulatorTip.Y = lInsulatorTip.Y - lPoleDepth;
                    Point3D lInsulatorBase = lInsulator.GetStalkOriginInRealWorldCoordinates(lInsulatorCoordA, false);
                    lInsulatorBase.Y = lInsulatorBase.Y - lPoleDepth;

                    // With a stalk material, the insulator becomes its own beam from stalk base to
                    // tip, and its base node is bridged to the pole chain. Without one, its forces
                    // go straight onto the pole.
                    if (lInsulator.StalkMaterial() != null) {
                        PriteNex.Material lInsulatorMaterial = lInsulator.BuildMaterial(pFEM, null);
                        OBRAVOMain.DebugAssert(lInsulatorMaterial != null);
                        string lInsulatorId = lInsulator.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        Node lBaseNode = pFEM.AddNode(RealWorldCoordToFEM(lInsulatorBase), "Base of " + lInsulatorId);
                        Node lTipNode = pFEM.AddNode(RealWorldCoordToFEM(lInsulatorTip), "Tip of " + lInsulatorId);
                        Beam lInsulatorBeam = pFEM.AddBeam(lBaseNode, lTipNode, lInsulatorMaterial, lInsulatorId, lInsulator);
                        pFEM.BridgeNodeToNodeGroup(lBaseNodes, lBaseNode, 9.99999999999e+11);

                        ForceSummary lForce = lInsulator.BuildForceSummaryIncludingChildren(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                        // The force acts at the tip height, which has already been reduced by the
                        // setting depth.
                        lForce.cHeightOfForceApplicationAboveGLinInches = lForce.cHeightOfActualForceAboveGLinInches = lInsulatorTip.Y;

                        double lA = lForce.ForceAxisA;
                        double lB = lForce.ForceAxisB;
                        double lVert = lForce.ForceVertical;
                        double lAaxM = 0.0;
                        double lBaxM = 0.0;
                        double lTors = lForce.Torque;

                        double lThreshold = 0.0001;
                        // Only the translational components count toward the threshold. A summary
                        // with A, B and vertical all zero but a torque of 50 applies no load at
                        // all.
                        if (s.Math.Abs(lA) + s.Math.Abs(lB) + s.Math.Abs(lVert) > lThreshold) {
                            double lLocalElevation = lForce.cHeightOfForceApplicationAboveGLinInches;

                            Node lInsTipNode = lTipNode;
                            // FindOrAddNodeLoad returns the tip node's load entry, and the +=
                            // below adds to whatever that entry already holds.
                            PriteNex.LoadCase.NodeLoad lTipNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(lInsTipNode);

                            // A maps to -X, B to -Y and vertical to -Z. Moments are scaled by
                            // 12.0, and because both axis moments are set to zero, only the torque
                            // adds a moment.
                            lTipNodeLoad.cForceX += -lA;
                            lTipNodeLoad.cForceY += -lB;
                            lTipNodeLoad.cForceZ += -lVert;
                            lTipNodeLoad.cMomentX += -lAaxM * 12.0;
                            lTipNodeLoad.cMomentY += -lBaxM * 12.0;
                            lTipNodeLoad.cMomentZ += -lTors * 12.0;
                        }
                    } else {
                        //  Post insulator, or any insulator typed attribute under a setting that was directly
                        //  attached to the pole.
                        ForceSummary lForce = lInsulator.BuildForceSummaryIncludingChildren(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                        // Without a stalk beam, the height still comes from the shifted tip, and
                        // AddForcesToPole then applies the summary to the pole chain.
                        lForce.cHeightOfForceApplicationAboveGLinInches = lForce.cHeightOfActualForceAboveGLinInches = lInsulatorTip.Y;
                        AddForcesToPole(pFEM, lForce, lBaseNodes);
                    }

                } else {
                    // Every other child type, such as transformers, streetlights or generic
                    // equipment, is reduced to a force summary that includes its own children and
                    // is applied to the pole chain.
                    ForceSummary lForce = lChild.BuildForceSummaryIncludingChildren(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                    AddForcesToPole(pFEM, lForce, lBaseNodes);
                }
            }

            // This loop must run after the first one, so that lAllNodes already holds every pole
            // and crossarm node; each anchor node is bridged to that whole group.
            foreach (OBRAVOElement lChild in Children) {
                if (lChild is OBRAVOAnchor) {
                    List<Node> lAnchorNodes = (lChild as OBRAVOAnchor).BuildFiniteElementModel(pFEM, pEnvironment, pLAC, cErrors);
                    foreach (Node lBaseStubNode in lAnchorNodes) {
                        pFEM.BridgeNodeToNodeGroup(lAllNodes, lBaseStubNode, 9.99999999999e+11);
                    }
                }
            }

            //  Setup node-to-beam links for residual efficiency in finite element analysis.
            pFEM.BuildNodeToBeamLinks();

            ApplyLean(pFEM);
            // An empty height list builds no pole nodes, and the method then reports failure even
            // if children have added elements.
            return lBaseNodes.Count > 0;
        }

        /// <summary>
        /// Creates one node per height at X = Y = 0 along the FEM Z axis, plus one beam between
        /// each consecutive pair, and returns the nodes in height-list order. The loads for each
        /// segment go on its upper node.
        /// </summary>
        public override List<Node> BuildNodesAndBeams(FiniteElementBase pFEM, OBRAVOEnvironment pEnvironment, LoadAnalysisConstants pLAC, List<double> heights) {
            List<Node> leftNodes = new List<Node>();
            string lPoleId = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            double lDensity = GetValueDouble("Density");

            Transform3DGroup lTransformGroup = null;
            double lLeanAmount = GetValueDouble("LeanAmount");

            // LeanAmount is treated as radians and converted to degrees, because
            // AxisAngleRotation3D takes degrees. A magnitude of 0.01 or less leaves no transform.
            if (s.Math.Abs(lLeanAmount) > 0.01) {
                double lLeanDirection = GetValueDouble("LeanDirection");
                lTransformGroup = new Transform3DGroup();
                double lLeanAmountInDegrees = lLeanAmount * 180.0 / s.Math.PI;

                // The lean axis is horizontal and points along LeanDirection in the XY plane. The
                // rotation is centred on the origin, so a vector passed through it keeps its
                // length.
                AxisAngleRotation3D lLeanRotation = new AxisAngleRotation3D(
                    new Vector3D(s.Math.Cos(lLeanDirection), s.Math.Sin(lLeanDirection), 0.0),
                    lLeanAmountInDegrees);

                lTransformGroup.Children.Add(new RotateTransform3D(lLeanRotation, new Point3D(0.0, 0.0, 0.0)));
            }

            OBRAVOPole.WindForcCalculator wfc = new OBRAVOPole.WindForcCalculator(this, pLAC);

            Node lPrevious = null;

            foreach (double lHeight in heights) {
                Node lNode = pFEM.AddNode();
                leftNodes.Add(lNode);
                lNode.cCoordinateX = 0.0;
                lNode.cCoordinateY = 0.0;
                lNode.cCoordinateZ = lHeight;
                lNode.cNodeName = lPoleId + lHeight.ToString();
                lNode.Tag = this;

                // The first node is fixed in all three translations and all three rotations and
                // acts as the pole's support; no beam or load is created for it.
                if (lPrevious == null) {
                    lNode.cXconst = lNode.cYconst = lNode.cZconst = true;
                    lNode.cXXconst = lNode.cYYconst = lNode.cZZconst = true;
                } else {

                    // Each segment's section comes from the radius at its lower end, and every
                    // call adds a new material to pFEM.
                    PriteNex.Material lMaterial = BuildMaterial(pFEM, lPrevious.cCoordinateZ);
                    Beam lBeam = pFEM.AddBeam();
                    lBeam.cMaterial = lMaterial;
                    lBeam.cNode1 = lPrevious;
                    lBeam.cNode2 = lNode;
                    lBeam.Tag = this;
                    lBeam.cBeamName = "Pole seg @ " + lPrevious.cCoordinateZ.ToString("0.0");

                    double lLowerRad = RadiusAtHeight(lPrevious.cCoordinateZ);
                    double lUpperRad = RadiusAtHeight(lNode.cCoordinateZ);

                    // Weight treats the segment as a cylinder of the average radius. Lower 5 and
                    // upper 4 give 4.5, so a segment of length 120 weighs π × 20.25 × 120 ×
                    // density, about 7634 × density.
                    double lAverageRad = (lLowerRad + lUpperRad) / 2.0;
                    double lDepth = lLowerRad + lUpperRad;
                    double lLength = s.Math.Abs(lPrevious.cCoordinateZ - lNode.cCoordinateZ);
                    double lPoleWeight = s.Math.PI * s.Math.Pow(lAverageRad, 2) * lLength * lDensity;

                    // Wind and weight for the segment are both lumped onto its upper node.
                    PriteNex.LoadCase.NodeLoad lWindNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(lNode);

                    //  setup the lateral (wind) forces, first. Note that this is a relatively low number (and could be exactly
                    //  zero) in most cases.
                    if (s.Math.Abs(pLAC.cWindPressure) > 0.00001) {
                        double lSinOfLoadingAngle = s.Math.Sin(pLAC.cWindAngle);
                        double lCosOfLoadingAngle = s.Math.Cos(pLAC.cWindAngle);

                        double lForce = wfc.GetWindForce(lPrevious.cCoordinateZ, lNode.cCoordinateZ);

                        // An angle of 0 pushes along -Y; π/2 pushes along +X.
                        double lForceY = lCosOfLoadingAngle * -lForce;
                        double lForceX = lSinOfLoadingAngle * lForce;
                        double lForceZ = 0.0;

                        //	Orient the pole.
                        if (lTransformGroup != null) {
                            Point3D lRotatePoint = new Point3D(lForceX, lForceY, lForceZ);
                            Point3D lRotated = lTransformGroup.Transform(lRotatePoint);

                            lForceX = lRotated.X;
                            lForceY = lRotated.Y;
                            lForceZ = lRotated.Z;
                        }

                        lWindNodeLoad.cForceY += lForceY;
                        lWindNodeLoad.cForceX += lForceX;
                        lWindNodeLoad.cForceZ += lForceZ;
                    }

                    // Self-weight is applied whether or not there is wind. When the method is
                    // called from BuildFiniteElementModel, it is the pole's only gravity load,
                    // because the load case's gravity is zeroed there.
                    lWindNodeLoad.cForceZ -= lPoleWeight;
                }
                lPrevious = lNode;
            }

            return leftNodes;
        }

        /// <summary>
        /// Resetting the radius to NaN makes the next ApplyEffectiveRadiusGL or EffectiveRadiusGL
        /// call read the attributes again.
        /// </summary>
        public override void ClearCachedValues() {
            cApplyEffectiveRadiusGL = false;
            cEffectiveRadiusGL = double.NaN;
            base.ClearCachedValues();
        }


        /// <summary>
        /// Reads and caches the attributes only while the radius is NaN, then answers from the
        /// cache. Example: a Restoration child at CoordinateZ 360 with SettingDepth 72 sets the top
        /// to 288, so a height of 250 returns true and 300 returns false. With
        /// ApplyEffectiveRadiusGL off, the method returns false and the radius is set to 12.0.
        /// </summary>
        public override bool ApplyEffectiveRadiusGL(double pHeightAGL) {
            if (double.IsNaN(cEffectiveRadiusGL)) {
                cTopOfEffectiveRadiusApplication = 300;
                cApplyEffectiveRadiusGL = GetValueBoolean("ApplyEffectiveRadiusGL");
                if (cApplyEffectiveRadiusGL) {
                    cEffectiveRadiusGL = GetValueDouble("EffectiveRadiusGL");
                    foreach (OBRAVOElement lKid in Children) {
                        if (lKid is OBRAVORestoration) {
                            OBRAVORestoration lRestoration = (lKid as OBRAVORestoration);
                            // When there are several Restoration children, the last one in
                            // Children sets the top.
                            cTopOfEffectiveRadiusApplication = lRestoration.CoordinateZ - SettingDepth;
                        }
                    }
                } else {
                    cEffectiveRadiusGL = 12.0;
                }
            }
            return cApplyEffectiveRadiusGL && pHeightAGL <= cTopOfEffectiveRadiusApplication;
        }

        /// <summary>
        /// Shares the NaN-driven cache with ApplyEffectiveRadiusGL, which also recomputes the top
        /// of the application zone.
        /// </summary>
        public override double EffectiveRadiusGL {
            get {
                if (double.IsNaN(cEffectiveRadiusGL)) {
                    ApplyEffectiveRadiusGL(0.0);
                }
                // Reached only if the read inside ApplyEffectiveRadiusGL left NaN, meaning the
                // stored EffectiveRadiusGL value was itself NaN. This repeats the same read
                // without touching the application top.
                if (double.IsNaN(cEffectiveRadiusGL)) {
                    cApplyEffectiveRadiusGL = GetValueBoolean("ApplyEffectiveRadiusGL");
                    if (cApplyEffectiveRadiusGL) {
                        cEffectiveRadiusGL = GetValueDouble("EffectiveRadiusGL");
                    } else {
                        cEffectiveRadiusGL = 12.0;
                    }
                }
                return cEffectiveRadiusGL;
            }
        }

        /// <summary>
        /// Builds a solid circular section from the radius at the given height. Area is πr²,
        /// bending inertia is πr⁴/4 on both axes, axial inertia is half of that, the shear areas
        /// are 90% of the area, and shear modulus is E / (2(1 + ν)). For r = 5 the area is about
        /// 78.54 and the inertia about 490.87.
        /// </summary>
        public override PriteNex.Material BuildMaterial(FiniteElementBase pFEM, double pHeightAGL) {
            double lDensity = GetValueDouble("Density");
            double lModE = ModulusOfElasticity;

            double lRadius = RadiusAtHeight(pHeightAGL);

            PriteNex.Material lMaterial = pFEM.AddMaterial();
            lMaterial.cMomentOfInertiaY = lMaterial.cMomentOfInertiaZ = s.Math.PI * s.Math.Pow(lRadius, 4) / 4.0;
            lMaterial.cMomentOfInertiaAxial = lMaterial.cMomentOfInertiaY / 2.0;
            lMaterial.cPoissonsRatio = PoissonsRatio;
            lMaterial.cThermCoef = ThermalCoefficient;
            lMaterial.cDensity = lDensity;
            lMaterial.cModulusOfElasticity = lModE;
            lMaterial.cCrossSectionArea = (s.Math.PI * s.Math.Pow(lRadius, 2));
            lMaterial.cShearAreaY = lMaterial.cShearAreaZ = 9 * lMaterial.cCrossSectionArea / 10;
            lMaterial.cShearModulus = lMaterial.cModulusOfElasticity / (2 * (lMaterial.cPoissonsRatio + 1));

            // Every capacity field on this material is left at zero.
            lMaterial.cCapMomentY = 0.0;
            lMaterial.cCapMomentZ = 0.0;
            lMaterial.cCapMomentX = 0.0;
            lMaterial.cCapShearY = 0.0;
            lMaterial.cCapShearZ = 0.0;
            lMaterial.cCapCompression = 0.0;
            lMaterial.cCapTension = 0.0;

            return lMaterial;
        }


        public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL) {
            throw new s.NotImplementedException("BendingMomentCapacityAtHeight is TBD");
        }

        /// <summary>
        /// When the load constants' buckling constant exceeds 4, capacity is compression strength ×
        /// area at height × the pole safety factor from pLAC. Otherwise the method returns the
        /// stored cVertCap.
        /// </summary>
        public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL) {
            if (pLAC.BucklingConstant > 4.0) {
                double lSF = pLAC.GetPoleSF(this);
                double lRadius = RadiusAtHeight(pHeightAGL);
                double lAreaAtHeight = s.Math.PI * s.Math.Pow(lRadius, 2); // Square inches.

                double lCapacityAtHeight = GetValueDouble("Characteristic Compression Strength");
                // The height reduction applies only to poles at least 720 long, and only when the
                // environment's Apply FSR flag is set. lF is 0.3 for the three listed species and
                // 0.5 for any other species.
                if (LengthInInches >= 720.0 && pLAC.cEnvironment.GetValueBoolean("Apply FSR")) {
                    double lF = 0.5;
                    string lSpecies = GetValueString("Species");

                    if (lSpecies == "SOUTHERN PINE" || lSpecies == "DOUGLAS FIR" || lSpecies == "WESTERN RED CEDAR") {
                        lF = 0.3;
                    }

                    double lL = LengthInInches - BuryDepth;
                    double lL2 = lL / 2.0;

                    // Above mid-height the reduction stays at lF/2. Example: a free length of 600
                    // with lF 0.3 gives a factor of 0.925 at height 150 and 0.85 at height 300 or
                    // above.
                    if (pHeightAGL >= lL2) {
                        lCapacityAtHeight = lCapacityAtHeight * (1.0 - lF * (lL2 / lL));
                    } else {
                        lCapacityAtHeight = lCapacityAtHeight * (1.0 - lF * (pHeightAGL / lL));
                    }
                }

                return lCapacityAtHeight * lAreaAtHeight * lSF;
            } else {
                OBRAVOMain.DebugAssert(cVertCap > 0.0);
                return cVertCap;
            }
        }

        /// <summary>
        /// Height above ground: the pole length less the setting depth.
        /// </summary>
        public override double StructureHeight() {
            return LengthInInches - SettingDepth;
        }

        public override string GetSchemaKey() {
            return SchemaKeyWoodPole;
        }

        /// <summary>
        /// BuildBasePoleSchema must run first, because the wood pole object is then looked up by
        /// key in pModel.cObjects and extended with three attributes in the same group. The
        /// buckling constant defaults to 0.
        /// </summary>
        public static void BuildSchemaWoodPole(OBRAVOGridModel pModel) {
            OBRAVOPole.BuildBasePoleSchema(pModel, SchemaKeyWoodPole);
            OBRAVOGridModel.Object lObj = pModel.cObjects[SchemaKeyWoodPole];
            const string cGroup = "Phys. Consts";
            OBRAVOGridModel.Attribute lBuckling = lObj.AddAttrDef("BucklingConstant", "Column buckling constant", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lBuckling.cDefaultValue = "0";
            lBuckling.cFormat = "0.####";
            lBuckling.DisplayedName = "Buckling Constant";
            lBuckling.cGroup = cGroup;

            OBRAVOGridModel.Attribute lUseMCT = lObj.AddAttrDef("UseMomentCapacityTable", "Use the moment capacity table", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            lUseMCT.cDefaultValue = "No";
            lUseMCT.DisplayedName = "Override Moment Cap";
            lUseMCT.cGroup = cGroup;

            OBRAVOGridModel.Attribute lMCT = lObj.AddAttrDef("MomentCapacityTable", "The moment capacity table", OBRAVOGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE, 10);
            lMCT.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lMCT.cDefaultValue = "Moment;0,50000;";
            lMCT.DisplayedName = "Moment Cap (ft-lb)";
            lMCT.cGroup = cGroup;
        }
    }
}
