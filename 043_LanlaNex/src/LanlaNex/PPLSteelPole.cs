/*
 * Models a tapered, hollow steel pole for finite element load analysis, supplies its capacities at
 * a given height, and defines its schema, display rules and 3D mesh. BuildFiniteElementModel gets
 * node heights, then calls BuildNodesAndBeams, which builds a chain of nodes fixed at the butt and
 * joined by beams whose sections come from BuildMaterial. It then bridges crossarm nodes to the
 * pole, adds force summaries from the other children and bridges anchors to every collected node.
 * The moment, buckling and thickness tables are parsed lazily into cached sets by
 * BuildCachedValues and dropped by ClearCachedValues, so a table attribute edit shows up only
 * after ClearCachedValues runs. A Mount value of "Pedestal" changes the setting depth, structure
 * height, capacity lookups and mesh.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using PriteNex;

namespace LanlaNex {
	public class PPLSteelPole : PPLPole {
		
		/// <summary>
		/// Schema key returned by GetSchemaKey and passed to BuildSteelPoleSchema by
		/// BuildSchemaSteelPole.
		/// </summary>
		public static string SchemaKeySteelPole = "SteelPole";
		/// <summary>
		/// Parsed form of MomentCapacityTable. Null means not built yet, and BuildCachedValues
		/// fills it on the next capacity lookup.
		/// </summary>
		private TableDataPairEdit.DataPairSet cMomentCapacity;
		/// <summary>
		/// Parsed form of BucklingCapacityTable. It is built and cleared together with the other
		/// two cached tables.
		/// </summary>
		private TableDataPairEdit.DataPairSet cBucklingCapacity;
		/// <summary>
		/// Parsed form of ThicknessTable, which is read by ThicknessAtHeight and BuildMaterial.
		/// </summary>
		private TableDataPairEdit.DataPairSet cThickness;

		/// <summary>
		/// Used as the schema default and compared as an exact string in IsCapacityPopulated, so
		/// both uses must keep the same text.
		/// </summary>
		private const string DefaultMomentCapacityTable = "Moment;0,50000;";
		private const string DefaultBucklingCapacityTable = "Buckling;0,5000;";

		//========================================================
		public override bool BuildFiniteElementModel(FiniteElementBase pFEM, ref PPLEnvironment pEnvironment, ref LoadAnalysisConstants pLAC, StringCollection cErrors, bool pIncludeLoads, List<double> pAdditionalSplitPoints = null){
			StructureHeight();
			var pLoadCase = pFEM.cLoadCase;
			// Gravity is zeroed on the load case because BuildNodesAndBeams applies each segment's
			// weight itself as a downward node force. Leaving gravity on next to those loads would
			// count the weight again.
			pLoadCase.cGravitationalAccellerationX = pLoadCase.cGravitationalAccellerationY = 0;
			pLoadCase.cGravitationalAccellerationZ = 0;
			//
			var heights = this.NodeHeightsList(pAdditionalSplitPoints);
			//
			var cNodes = this.BuildNodesAndBeams(pFEM, pEnvironment, pLAC, heights);
			//
			var groupNodes = new List<Node>();
			foreach (var iter in cNodes) {
				groupNodes.Add(iter);
			}
			//
			var elemSettingDepth = this.SettingDepth;
			//
			foreach (PPLElement iter in Children) {
				if ( iter is PPLCrossArm ) {
					List<Node> xArmNodes;
					List<Node> secondNodes;
					List<Node> rightBraceNodes;
					List<Node> fourthNodes;
					(iter as PPLCrossArm).BuildFiniteElementModel( pFEM, pEnvironment, pLAC, cErrors, null, pIncludeLoads, out xArmNodes, out secondNodes, out rightBraceNodes, out fourthNodes );
					pFEM.BridgeNodeGroups( cNodes, xArmNodes );
					pFEM.BridgeNodeGroups( cNodes, rightBraceNodes );
					pFEM.BridgeNodeGroups( cNodes, secondNodes );
					pFEM.BridgeNodeGroups( cNodes, fourthNodes );
					foreach (var xArmNode in xArmNodes){
						groupNodes.Add(xArmNode);
					}
					foreach (var rightArmNode in rightBraceNodes) {
						groupNodes.Add(rightArmNode);
					}
					foreach (var secondNode in secondNodes) {
						groupNodes.Add(secondNode);
					}
					foreach (var fourthNode in fourthNodes) {
						groupNodes.Add(fourthNode);
					}
					// Crossarms use BuildForceSummary, while the other children use the
					// IncludingChildren variant.
					var armForces = iter.BuildForceSummary( pLAC, PPLElement.FORCE_SUMMARY_MODE.MAX_PRECISION );
					AddForcesToPole( pFEM, armForces, cNodes );
				}
				else if ( !(iter is PPLAnchor) && !(iter is PPLNotes) && !(iter is PPLLinkedURI) && !(iter is PPLClearance) ) {
					var fs = iter.BuildForceSummaryIncludingChildren( pLAC, PPLElement.FORCE_SUMMARY_MODE.MAX_PRECISION );
					AddForcesToPole( pFEM, fs, cNodes );
				}
			}
			//
			foreach (PPLElement iter in Children) {
				if ( iter is PPLAnchor ) {
					foreach (var node in (iter as PPLAnchor).BuildFiniteElementModel( pFEM, pEnvironment, pLAC, cErrors )) {
						pFEM.BridgeNodeToNodeGroup( groupNodes, node, 9.99999999999e+11 );
					}
				}
			}
			//
			ApplyLean( pFEM );
			//
			return cNodes.Count > 0 ;
		}
		//========================================================
		public override List<Node> BuildNodesAndBeams(FiniteElementBase pFEM, PPLEnvironment pEnvironment, LoadAnalysisConstants pLAC, List<double> heights) {
			var nodeList = new List<Node>();
			var expandedName = this.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
			var poleDensity = this.GetValueDouble("Density");
			Transform3DGroup leanRotMatrix = null;
			var lean = this.GetValueDouble("LeanAmount");
			// A lean of 0.01 or less is ignored, leaving leanRotMatrix null so that wind loads are
			// not rotated.
			if (Math.Abs(lean) > 0.01) {
				var direction = this.GetValueDouble("LeanDirection");
				leanRotMatrix = new Transform3DGroup();
				// LeanAmount is in radians and AxisAngleRotation3D takes degrees. For example,
				// 0.05 rad becomes about 2.865 degrees.
				var leanDegrees = lean * 180.0 / Math.PI;
				// The rotation axis lies in the horizontal plane at the LeanDirection angle and
				// passes through the origin.
				var aar = new AxisAngleRotation3D(new Vector3D(Math.Cos(direction), Math.Sin(direction), 0), leanDegrees);
				leanRotMatrix.Children.Add(new RotateTransform3D(aar, new Point3D(0,0,0)));
			}
			Node previousNode = null;
			var windForCalc = new WindForcCalculator(this, pLAC);
			// Each height makes one node on the vertical axis, named after the inventory name plus
			// the height.
			foreach (var height in heights) {
				Node node;
				nodeList.Add( node=pFEM.AddNode() );
				node.cCoordinateX = 0;
				node.cCoordinateY = 0;
				node.cCoordinateZ = height;
				node.cNodeName = expandedName + height.ToString();
				node.Tag = this;
				// The first node gets all six translations and rotations restrained, which makes
				// it a fixed base. Every later node starts a beam from the node before it.
				if ( previousNode is null ) {
					// * Fix butt end
					node.cXconst = true;
					node.cZconst = node.cYconst = true;
					node.cXXconst = node.cYYconst = node.cZZconst = true;
					//
				}else{
					// The beam section is taken at the lower end of the segment.
					var material = BuildMaterial(pFEM, previousNode.cCoordinateZ);
					var beam = pFEM.AddBeam();
					beam.cMaterial = material;
					beam.cNode1 = previousNode;
					beam.cNode2 = node;
					beam.Tag = this;
					beam.cBeamName = "Pole seg @ " + previousNode.cCoordinateZ.ToString("0.0");
					var radius1 = this.RadiusAtHeight(previousNode.cCoordinateZ);
					var radius2 = this.RadiusAtHeight(node.cCoordinateZ);
					var averageRadius = ( radius1 + radius2 ) / 2;
					var maxRadius = radius1 + radius2;
					var pieceLength = Math.Abs(previousNode.cCoordinateZ-node.cCoordinateZ);
					//
					var poleWeight = Math.PI * Math.Pow(averageRadius,2) * pieceLength * poleDensity;
					// Concrete poles keep the solid weight. Other poles subtract the hollow core.
					if( !(this is PPLConcretePole) ){
						// * This is assuming the material is hollow, since steel handoles are presumed to be hollow.
						double poleThickness = ThicknessAtHeight( node.cCoordinateZ );
						// The core is removed only when the wall is positive and thinner than the
						// radius. For example, radius 5 with wall 0.25 leaves a core of radius
						// 4.75, so the net area is π·(25−22.5625) = π·2.4375.
						if( poleThickness > 0 && poleThickness < averageRadius ) {
							// * So remove the material weight out of the inside of the pole.
							poleWeight -= Math.PI * Math.Pow(averageRadius-poleThickness,2) * pieceLength * poleDensity;
						}
					}
					// Wind and weight collect at the upper node of each segment, so the fixed butt
					// node gets no load from this loop.
					var nodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(node);
					// Wind is skipped when the pressure is effectively zero.
					if( Math.Abs(pLAC.cWindPressure ) > 0.00001 ) {
						var sinAngle = Math.Sin(pLAC.cWindAngle);
						var cosAngle = Math.Cos(pLAC.cWindAngle);
						var windForce = windForCalc.GetWindForce(previousNode.cCoordinateZ, node.cCoordinateZ);
						// A wind angle of 0 puts the whole force along −Y, and π/2 puts it along
						// +X.
						var windForceY = cosAngle * -windForce;
						var windForceX = sinAngle * windForce;
						var windForceZ = 0.0;
						//
						if( !(leanRotMatrix is null) ) {
							var pt = new Point3D(windForceX, windForceY, windForceZ);
							pt = leanRotMatrix.Transform(pt);
							windForceX = pt.X;
							windForceY = pt.Y;
							windForceZ = pt.Z;
						}
						nodeLoad.cForceY += windForceY;
						nodeLoad.cForceX += windForceX;
						nodeLoad.cForceZ += windForceZ;
					}
					// Adds to any vertical wind part because gravity was zeroed on the load case.
					nodeLoad.cForceZ -= poleWeight;
					//
				}
				previousNode = node;
				//
			}
			//
			return nodeList;
		}
		//========================================================
		// * This returns the wall thickness of the pole at a given height.
		// * The input parameter pHeight shall be in inches.
		// * Return value will be in inches.
		public double ThicknessAtHeight(double pHeight) {
			// Building the cache parses all three tables, not only thickness.
			if (cThickness is null) {
				BuildCachedValues();
			}
			return(this.cThickness.GetValueAtPositionInInches( pHeight ));
		}
		//========================================================
		public override PriteNex.Material BuildMaterial(FiniteElementBase pFEM, double pHeightAGL) {
			// Builds a hollow circular section at one height, and BuildNodesAndBeams asks for one
			// material per beam.
			double poleDensity = this.GetValueDouble("Density");
			double modulus = this.ModulusOfElasticity;
			//
			var m = pFEM.AddMaterial();
			//
			double avgRadius = this.RadiusAtHeight( pHeightAGL );
			// A negative radius is replaced by 0.01 so the section stays positive.
			if( avgRadius < 0 ) {
				avgRadius = 0.01;
			}
			if (cThickness is null) {
				BuildCachedValues();
			}
			// Despite its name, this variable holds the inner radius: outer radius minus wall
			// thickness. For example, radius 5 with wall 0.25 gives 4.75.
			double thickness = avgRadius - this.cThickness.GetValueAtPositionInInches( pHeightAGL);
			//
			if( thickness < 0 ) {
				// A wall thicker than the radius would give a negative inner radius, so it is
				// clamped to 0.001.
				thickness = 0.001;
			}
			if( thickness >= avgRadius ) {
				// A wall of zero or less would give an inner radius at or above the outer radius.
				// It is kept 0.01 below so the ring area stays positive.
				thickness = avgRadius - 0.01;
			}
			// Second moment of area of an annulus, π(R⁴−r⁴)/4. For R=5 and r=4.75: 625−509.07 =
			// 115.93, times π/4 ≈ 91.05.
			m.cMomentOfInertiaY = m.cMomentOfInertiaZ = Math.PI*(Math.Pow(avgRadius,4) - Math.Pow(thickness,4))/4;
			m.cMomentOfInertiaAxial = m.cMomentOfInertiaY / 2;
			m.cPoissonsRatio = this.PoissonsRatio;
			m.cThermCoef = this.ThermalCoefficient;
			//
			m.cDensity = poleDensity;
			m.cModulusOfElasticity = modulus;
			//
			m.cCrossSectionArea = Math.PI * Math.Pow(avgRadius,2) - Math.PI * Math.Pow(thickness,2);
			// Shear areas are taken as 90% of the cross-section area.
			m.cShearAreaY = m.cShearAreaZ = 9.0 * m.cCrossSectionArea / 10.0;
			// Shear modulus from the isotropic relation. With the schema defaults E=29,000,000 and
			// ν=0.4 it gives about 10,357,000.
			m.cShearModulus = m.cModulusOfElasticity / (2 * (m.cPoissonsRatio+1));
			// All capacity fields on the material are left at zero. Capacities come from the
			// tables through the capacity methods instead.
			m.cCapMomentY = 0.0;
			m.cCapMomentZ = 0.0;
			m.cCapMomentX = 0.0;
			m.cCapShearY = 0.0;
			m.cCapShearZ = 0.0;
			m.cCapCompression = 0.0;
			m.cCapTension = 0.0;

			return(m);
		}
		//========================================================
		public override bool OnPedestal {
			get {
				// The string comparison is exact, so any other Mount value, including "Embedded",
				// counts as not pedestal.
				return ( GetValueString("Mount") == "Pedestal");
			}
		}
		//========================================================
		public virtual double PedestalDepth {
			get { 
				return ( GetValueDouble("BuryDepthInInches"));
			}
		}
		//========================================================
		// * This is the depth of the pole below ground.
		public override double SettingDepth {
			// For a pedestal mount the depth is the negated DistToGrade. Otherwise it is the
			// stored bury depth.
			get { 
				if( OnPedestal == true ) {
					return(-GetValueDouble("DistToGrade"));
				}
				return (GetValueDouble("BuryDepthInInches"));
			}
			set
			{
				// The setter always writes BuryDepthInInches, which the getter reads back only
				// when the pole is not on a pedestal.
				SetValue("BuryDepthInInches",(double) value);
			}
		}
		//========================================================
		// * This finds the distance from the butt of the pole to the tip.
		public override double StructureHeight() {
			// Example: an embedded pole of length 480 with bury depth 72 gives 408, while a
			// pedestal with DistToGrade 24 gives 504.
			if( OnPedestal == true ) {
				double distToGrade = GetValueDouble("DistToGrade");
				return (LengthInInches + distToGrade);
			}else{
				return(LengthInInches - this.SettingDepth);
			}
		}
		//========================================================
		public override void ClearCachedValues(){
			// The next capacity or thickness lookup reparses all three tables from the current
			// attribute strings.
			cMomentCapacity = null;
			cBucklingCapacity = null;
			//       * Thickness is actually cached.
			cThickness = null;
			base.ClearCachedValues();
		}
		//========================================================
		private void BuildCachedValues() {
			// Each table is parsed only while its field is null, so repeated calls cost little
			// once the tables are built.
			if (cMomentCapacity is null) {
				this.cMomentCapacity = new TableDataPairEdit.DataPairSet();
				this.cMomentCapacity.ParseTokens(GetValueAndConvertToString("MomentCapacityTable"));
			}
			if (cBucklingCapacity is null) {
				cBucklingCapacity = new TableDataPairEdit.DataPairSet();
				cBucklingCapacity.ParseTokens(GetValueAndConvertToString("BucklingCapacityTable"));
			}
			if (cThickness is null) {
				cThickness = new TableDataPairEdit.DataPairSet();
				cThickness.ParseTokens(GetValueAndConvertToString("ThicknessTable"));
			}
		}
		//========================================================
		// * This is where pHeight is the height above the embedded depth, not base.
		public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL) {
			// Parses the tables if needed before looking up the moment table.
			BuildCachedValues();
			double height = pHeightAGL;
			double moment;
			if( this.OnPedestal == true ) {
				double pedestalDistToGrade = GetValueDouble("DistToGrade");
				// At or below the pedestal's DistToGrade the pedestal capacity is returned as
				// stored, with no safety factor, deduction or clamp.
				if( pHeightAGL <= pedestalDistToGrade ) {
					return(GetValueDouble("PedestalMomentCapacity"));
				}
				// Above the pedestal, the table is read by height measured from the pedestal top.
				height -= pedestalDistToGrade;
			}else{
				// An embedded pole's table is indexed from the butt, so the setting depth is
				// added. For example, 120 AGL with bury 72 reads the table at 192.
				height += SettingDepth;
			}
			moment = this.cMomentCapacity.GetValueAtPositionInInches( height );
			// The manufactured-structure factor is applied first, then the optional GO95
			// deduction, and the result is floored at zero.
			moment *= pLAC.ManufacturedStructureSF;
			if( pLAC.cApplyGO95ArmDeduction ) {
				moment -= pLAC.cGO95ArmMomentDeduction;
			}
			return(Math.Max(moment, 0));
		}
		//========================================================
		// * This is where pHeight is the height above the embedded depth, not base.
		public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL) {
			// Parses the tables if needed before looking up the buckling table.
			BuildCachedValues();
			double height = pHeightAGL;
			double bucklingReactionForce;
			if( this.OnPedestal == true ) {
				double pedestalDistToGrade = GetValueDouble("DistToGrade");
				if( pHeightAGL <= pedestalDistToGrade ) {
					// Mirrors the moment lookup, but the vertical capacity gets no safety factor,
					// only the optional deduction.
					return(GetValueDouble("PedestalBucklingCapacity"));
				}
				height -= pedestalDistToGrade;
			}else{
				height += SettingDepth;
			}
			bucklingReactionForce = this.cBucklingCapacity.GetValueAtPositionInInches( height );
			if( pLAC.cApplyGO95ArmDeduction ) {
				bucklingReactionForce -= pLAC.cGO95ArmVerticalDeduction;
			}
			return (Math.Max(bucklingReactionForce, 0));
		}
		//========================================================
		public double VerticalCapacityAtPosition(LoadAnalysisConstants pLAC, double pPoleRelativeHeight) {
			BuildCachedValues();
			// The position goes to the table as given, with no pedestal or setting-depth
			// adjustment.
			double bucklingReactionForce = this.cBucklingCapacity.GetValueAtPositionInInches( pPoleRelativeHeight );
			if( pLAC.cApplyGO95ArmDeduction ) {
				bucklingReactionForce -= pLAC.cGO95ArmVerticalDeduction;
			}
			return (Math.Max(bucklingReactionForce, 0));
		}
		//========================================================
		public override void GetPoleGroundlineDimensions(out double lowerRadius, out double lowerDistFromButt) {
			// On a pedestal, the groundline is taken at the butt with the base radius.
			if( this.OnPedestal ) {
				lowerRadius = this.GetValueDouble("RadiusAtBaseInInches");
				lowerDistFromButt = 0;
			}else{
				var radius1 = this.GetValueDouble("RadiusAtBaseInInches");
				var radius2 = this.GetValueDouble("RadiusAtTipInInches");
				var radiusDelta = radius1 - radius2;
				// Linear taper interpolation from base to tip radius at SettingDepth from the
				// butt. For example, base 9, tip 5, length 480 and depth 72 gives 5 + 408·4/480 =
				// 8.4.
				lowerRadius = radius2 + (LengthInInches - this.SettingDepth) * radiusDelta / LengthInInches;
				lowerDistFromButt = Math.Abs(this.SettingDepth);
			}
		}
		//========================================================
		public override int ImageIndex(PPLMain pPPLMain, PPLElement.DISPLAY_NAME_MODE pMode){
			// MODEL mode always returns the multi-pole structure icon.
			if( pMode == DISPLAY_NAME_MODE.MODEL ){
				return ( (int) PPLElement.PPLImagesLigth.deenergized_multi_pole_structure );
				
			}
			// With more than one version, the active version, a pole inside a multi-pole structure
			// and any other pole each get their own icon.
			if( VersionsCount > 1 ) {
				if( ActiveVersion == true ) {
					return((int) PPLElement.PPLImagesLigth.active_version);
				}
				if( this.Parent is PPLMultiPoleStructure ) {
					return( (int) PPLElement.PPLImagesLigth.deenergized_multi_pole_structure);
				}
				return( (int) PPLElement.PPLImagesLigth.green_dot);
			}
			return( (int) PPLElement.PPLImagesLigth.deenergized_multi_pole_structure);
		}
		//========================================================
		public override string SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE pMode){
			// INVENTORY mode names the pole by its Pole Number, and every other mode uses
			// CatalogName.
			if(pMode == DISPLAY_NAME_MODE.INVENTORY){
				return ( "PoleNum:"+ GetValueString("Pole Number"));
			}
			return ( GetValueString("CatalogName") );
		}
		//========================================================
		public override string GetSchemaKey() {
			return(PPLSteelPole.SchemaKeySteelPole);
		}
		//========================================================
		public static void BuildSchemaSteelPole(PPLGridModel pModel) {
			BuildSteelPoleSchema( pModel, SchemaKeySteelPole);
		}
		//========================================================
		public static void BuildSteelPoleSchema( PPLGridModel pModel, string pSchemaKey ) {
			// Starts from the generic pole schema, drops attributes that do not apply to steel,
			// and renames several inherited attributes in place.
			BuildBasePoleSchema( pModel, pSchemaKey );
			PPLGridModel.Object g = pModel.cObjects[pSchemaKey];
			PPLGridModel.Attribute a = null;
			g.RemoveAttr("GLCircumMethod");
			g.RemoveAttr("MeasuredRadiusGL");
			g.RemoveAttr("PoleMfgLength");
			g.RemoveAttr("ApplyEffectiveRadiusGL");
			g.RemoveAttr("StrengthRemainingGL");
			g.RemoveAttr("EffectiveRadiusGL");
			g.RemoveAttr("Modulus of Rupture");
			g.RemoveAttr("Table No");
			//
			a = g.SearchForAttrByName("PoissonsRatio");
			a.cDefaultValue = "0.4";
			//
			a = g.SearchForAttrByName("Species");
			// The inherited Species attribute becomes CatalogName, which SynthDisplayedName reads.
			a.cAttrName = "CatalogName";
			a.DisplayedName = "Catalog Name";
			a.cDefaultValue = "User Defined";
			a.cUserLevelRequiredForEdit = 10;
			//
			a = g.SearchForAttrByName("Modulus of Elasticity");
			a.cDefaultValue = (29000000).ToString();
			//
			a = g.SearchForAttrByName("LengthInInches");
			a.DisplayedName = "Length (ft)";
			//
			a = g.SearchForAttrByName("Circum6ft");
			// Circum6ft is renamed to RadiusAtBaseInInches. It is stored as a radius and shown as
			// a circumference.
			a.cAttrName = "RadiusAtBaseInInches";
			a.cAttrDescription = "Radius At Base";
			//
			a.DisplayedName = "Base Circum (in)";
			a.cDefaultValue = "9";
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS;
			a.ReadOnly = false;
			a.cVisible = true;
			//
			a = g.SearchForAttrByName("Species Code");
			a.cAttrName = "Pole Code";
			a.cAttrDescription = "Pole Code";
			a.cAttrType = PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED;
			a.ClearEnumValues();
			a.AddEnumValue("NESC C2-2007");
			a.AddEnumValue("GO 95");
			a.AddEnumValue("CSA C22.3 No. 1-10");
			a.cDefaultValue = "GO 95";
			//
			a =g.AddAttrDef(a, "Shape", "Cross section shape", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
			a.ClearEnumValues();
			a.AddEnumValue("Round");
			a.AddEnumValue("Polygonal");
			a.cDefaultValue = "Round";
			a = g.AddAttrDef(a, "Faces", "Number of polygon faces", PPLGridModel.Attribute.ATTR_TYPE.PLUSMINUS,  50);
			a.DisplayedName = "Polygon Faces";
			a.cTrackerRangeMin = 3;
			a.cTrackerRangeMax = 24;
			a.cDefaultValue = "12";
			// Keeps the Faces attribute so that Mount is added with it as the reference attribute
			// rather than the thickness table.
			PPLGridModel.Attribute lastAttr = a;
			//
			a = g.AddAttrDef("ThicknessTable", "The material thickness",PPLGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE, 10);
			a.cDefaultValue = ("Thick;0,0.25;");
			a.DisplayedName = "Thickness";
			// Flagged so ModifyAttributeDisplay leaves thickness editable in substitute mode.
			a.IncludeWhenSubstituting = true;
			//
			string group = "Installation";
			a = g.AddAttrDef(lastAttr, "Mount", "Mount type", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
			a.DisplayedName = "Mount Type";
			a.AddEnumValue("Embedded");
			a.AddEnumValue("Pedestal");
			// New steel poles default to a pedestal mount.
			a.cDefaultValue = "Pedestal";
			a.cGroup = group;
			a = g.AddAttrDef(a, "PedestalRadius", "Radius of pedestal mount ", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			a.DisplayedName = "Pedestal Circum (in)";
			a.cDefaultValue = "16.0";
			a.cFormat = "0.00";
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS;
			a.cGroup = group;
			a = g.AddAttrDef("PedestalMomentCapacity", "The pedestal moment capacity",PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
			a.cDefaultValue = (90000.0).ToString();
			a.cUnsigned = true;
			a.DisplayedName = "Ped Mom Cap (ft-lb)";
			a.cGroup = group;
			a = g.AddAttrDef("PedestalBucklingCapacity", "The pedestal buckling capacity",PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
			a.cDefaultValue = (9000.0).ToString();
			a.cUnsigned = true;
			a.DisplayedName = "Ped Vert Cap (lbs)";
			a.cGroup = group;
			a = g.AddAttrDef(a, "DistToGrade", "Distance to grade of pedastal mount ", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			a.DisplayedName = "Dist To Grade (ft)";
			a.cDefaultValue = "0.0";
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			a.cGroup = group;
			//
			group = "Capacity";
			a = g.AddAttrDef("MomentCapacityTable", "The moment capacity table", PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE, 10);
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
			a.cDefaultValue = DefaultMomentCapacityTable;
			a.DisplayedName = "Moment Cap (ft-lb)";
			a.cGroup = group;
			a = g.AddAttrDef("BucklingCapacityTable", "The buckling capacity table", PPLGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE, 10);
			a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
			a.cDefaultValue = DefaultBucklingCapacityTable;
			a.DisplayedName = "Tot Vert Cap (lbs)";
			a.cGroup = group;
			//
			foreach( PPLGridModel.Attribute attr in g.cAttributes ) {
				attr.cClassName = pSchemaKey;
			}
		}
		//========================================================
		public bool IsCapacityPopulated {
			get {
				// Returns false while either table still exactly equals its default string. Any
				// change to the text counts as populated.
				if( GetValueString("MomentCapacityTable") == DefaultMomentCapacityTable ) {
					return(false);
				}
				if( GetValueString("BucklingCapacityTable") == DefaultBucklingCapacityTable ) {
					return(false);
				}
				return (true);
			}
		}
		//========================================================
		public PPLSteelPole( PPLSchema pSchema ) : base(pSchema) {
			// Registers the child element types allowed under a steel pole.
			this.LegalChildren_Add(typeof(PPLCrossArm));
			this.LegalChildren_Add(typeof(PPLTransformer));
			this.LegalChildren_Add(typeof(PPLStreetlight));
			this.LegalChildren_Add(typeof(PPLInsulator));
			this.LegalChildren_Add(typeof(PPLJunctionNode));
			this.LegalChildren_Add(typeof(PPLCapacityAdjustment));
			this.LegalChildren_Add(typeof(PPLRiser));
			this.LegalChildren_Add(typeof(PPLGenericEquipment));
			this.LegalChildren_Add(typeof(PPLAnchor));
			this.LegalChildren_Add(typeof(PPLEnvironment));
			this.LegalChildren_Add(typeof(PPLNotes));
			this.LegalChildren_Add(typeof(PPLLinkedURI));
			this.LegalChildren_Add(typeof(PPLPoleInfoPoint));
		}
		//========================================================
		public override System.Windows.Forms.DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate){
			// The form is disposed when the using block ends, whatever the dialog result.
			using( var newElemForm = new PPLNewElementForm(pParentWindow, this, pCreate ) ){
				pParentWindow.SetToolFormPosition((System.Windows.Forms.Form) newElemForm, false);
				newElemForm.Tag = this;
				if( newElemForm.ShowDialog() == System.Windows.Forms.DialogResult.OK ){
					// Returns OK only when the dialog returns OK and its Tag is still a
					// PPLSteelPole afterwards. Every other outcome returns Cancel.
					if( newElemForm.Tag is PPLSteelPole ){
						return ( System.Windows.Forms.DialogResult.OK );
					}
				}
			}
			return ( System.Windows.Forms.DialogResult.Cancel );
		}
		//========================================================
		public override PPLElement.AttributeDisplayModification ModifyAttributeDisplay( PPLGridModel.Attribute pAttribute ){
			// A wind drag coefficient modification takes priority over every rule below.
			var windDragMod = this.WindDragCoefficientAttrMod( pAttribute );
			if ( windDragMod != null) {
				return windDragMod;
			}
			// AS/NZS 7000 attributes are shown as not applicable unless AS7000 is set.
			if( pAttribute.cGroup == "AS/NZS 7000" ) {
				if( !AS7000) {
					return AttrModNA();
				}
				// An effective length of zero or less is shown as "Full Length".
				if( pAttribute.cAttrName == "Effective Length" && GetValueDouble(pAttribute.cAttrName) <= 0) {
					return new PPLElement.AttributeDisplayModification { cDisplayedValue = "Full Length" } ;
				}
			}
			switch( pAttribute.cAttrName ) {
				case "Tiers":
					if( GetValueString("ThicknessType") != "Tiered") {
						return AttrModNA();
					}
					break;
				case "Faces":
					if( GetValueString("Shape") != "Polygonal") {
						return AttrModNA();
					}
					break;
				case "OverturnMoment":
					// An unset OverturnMoment shows "Auto" when SoilClass starts with "Class", and
					// "Unset" otherwise.
					if( GetValueDouble(pAttribute.cAttrName)<=0) {
						return new PPLElement.AttributeDisplayModification { cDisplayedValue = GetValueString("SoilClass").StartsWith("Class") ? 
																				"Auto" :
																				"Unset"};
					}
					break;
			}
			// In substitute mode, attributes not flagged IncludeWhenSubstituting become read-only.
			if( cSubstituteMode && ! pAttribute.IncludeWhenSubstituting ) {
				return AttrModRO();
			}
			return null;
		}
		//========================================================
		public override void AddMesh3D( 
		  Model3DGroup pGroup, 
		  double pPoleTiltDirection, 
		  double pPoleTiltAmountInRadians,
		  double pPoleOffsetDirection,
		  double pPoleOffset,
		  double pPoleSettingDepth )
		{ 
			// An inactive version is drawn only inside a multi-pole structure. When it returns
			// early, its children are not drawn either.
			if(ActiveVersion == false &&
				 ! (Parent is PPLMultiPoleStructure) ){
				return;
			}
			if( OnPedestal ) {
				double poleButtRadius = GetValueDouble("RadiusAtBaseInInches");
				double poleTipRadius = RadiusAtTipInInches;
				double poleLength = LengthInInches;
				double pedestalDistToGrade = GetValueDouble("DistToGrade");
				double pedestalDepth = this.PedestalDepth;
				// The pedestal cylinder spans its bury depth plus DistToGrade, and the pole shaft
				// is stacked on top of it at totDepth.
				double totDepth = pedestalDepth + pedestalDistToGrade;
				double pedestalRadius = GetValueDouble("PedestalRadius");
				//
				PPLMeshHelper model = new PPLMeshHelper( pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pedestalDepth );
				var cyl1 = model.Cylinder(16, pedestalRadius, pedestalRadius, totDepth, 0, 0,0);
				DiffuseMaterial material = new DiffuseMaterial(Brushes.Ivory);
				GeometryModel3D geometry = null;
				if( Highlighted ){
					geometry= new GeometryModel3D(cyl1, PPLElement.GetHighlightMaterial() );;
				}else {
					geometry= new GeometryModel3D(cyl1, material );;
				}
				DisplayedGeometries.Add( geometry );
				DisplayedMaterials.Add( material );
				pGroup.Children.Add( geometry );
				// * Append above
				int nbSideFaces = Math.Max( 16,GetValueInt("Faces") );
				if( GetValueString("Shape") != "Polygonal" ) {
					nbSideFaces = 16;
				}
				var cyl = model.Cylinder(nbSideFaces, poleTipRadius, poleButtRadius, poleLength, 0, totDepth,0);
				DiffuseMaterial mat = new DiffuseMaterial(Brushes.Silver);
				GeometryModel3D geom = null;
				if( Highlighted ){
					geom= new GeometryModel3D(cyl, PPLElement.GetHighlightMaterial() );;
				}else {
					geom= new GeometryModel3D(cyl, mat );;
				}
				DisplayedGeometries.Add( geom );
				DisplayedMaterials.Add( mat );
				pGroup.Children.Add( geom );
			} else {
				double poleButtRadius = GetValueDouble("RadiusAtBaseInInches");
				double poleTipRadius = this.RadiusAtTipInInches;
				double poleLength = this.LengthInInches;
				int nbSideFaces = Math.Max( 16,GetValueInt("Faces") );
				if( GetValueString("Shape") != "Polygonal" ) {
					nbSideFaces = 16;
				}
				// An embedded pole's shaft starts at the butt, offset by the supplied setting
				// depth.
				var model = new PPLMeshHelper( pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth );
				var cyl = model.Cylinder(nbSideFaces, poleTipRadius, poleButtRadius, poleLength, 0, 0,0);
				DiffuseMaterial material = new DiffuseMaterial(Brushes.Silver);
				GeometryModel3D geometry = null;
				if( Highlighted ){
					geometry= new GeometryModel3D(cyl, PPLElement.GetHighlightMaterial() );;
				}else {
					geometry= new GeometryModel3D(cyl, material );;
				}
				DisplayedGeometries.Add( geometry );
				DisplayedMaterials.Add( material );
				pGroup.Children.Add( geometry );
				//
			}
			// * Offset the child elements like guy wires, WLGs, Reactor, Step Bank, XArms, etc with the Pole when leaning.
			foreach( PPLElement childElement in Children ) {
				if( !(childElement is PPLNotes) && !(childElement is PPLLinkedURI)) {
					childElement.AddMesh3D( pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth );
				}
			}
			//
		}
		//========================================================
	}
}
