/*
 * Models a lattice group: an element that holds nodes, beams and materials and has no geometry,
 * weight or wind area of its own. Weight, wind area, meshes and labels all come from its children.
 * Its Width, Depth and Height attributes are worked out from the bounding box of its descendant
 * nodes each time they are displayed, and editing one of them rescales the node coordinates on
 * that axis. The nested NodeBeamMaterialHelper walks the element tree to collect nodes, beams and
 * materials, finds nodes by name or by coordinates, and copies a node or beam to its symmetric
 * positions inside the enclosing lattice section without duplicating existing ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
	/// <summary>
	/// Lattice Group is a generic set of members - no distinquishing purely geometrical characteristics
	/// Here it is referred to as a lattice group.
	/// </summary>
	public class PPLLatticeGroup : OBRAVOElement
	{
		/// <summary>
		/// The group adds no area of its own, so the result is 0 when children are excluded.
		/// Otherwise the flag is passed down so each child includes its own subtree in the
		/// recursive sum.
		/// </summary>
		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			double retVal = 0;
			if (pIncludeChildren) //
			{
				foreach (OBRAVOElement child in Children)
				{
					retVal += child.ProjectedWindArea(pLAC, pIncludeChildren);

				} // end for each child
			} // end Include Children

			return retVal;
		}


		/// <summary>
		/// Sums the weight of the children
		/// </summary>
		/// <param name="pLAC"></param>
		/// <param name="pIncludeChildren"></param>
		/// <returns></returns>
		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			// Gives 0 when pIncludeChildren is false. Otherwise the flag is passed on, so each
			// child reports its whole subtree.
			double retVal = 0;
			if (pIncludeChildren)
			{
				foreach (OBRAVOElement child in Children)
				{
					retVal += child.ElementWeightInLbs(pLAC, pIncludeChildren);

				} // end for each child
			} // end Include Children

			return retVal;
		}

		/// <summary>
		/// Shows the new element form for this lattice group
		/// </summary>
		/// <param name="pParentWindow"></param>
		/// <param name="pCreate"></param>
		/// <returns></returns>
		public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
		{
			using (OBRAVONewElementForm lForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition(lForm, false);
				// The form gets this element through Tag. OK is returned only when the dialog
				// closes with OK and Tag then holds an OBRAVOLatticeGroup. Anything else in Tag
				// gives Cancel, even after OK.
				lForm.Tag = this;
				if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is OBRAVOLatticeGroup)
				{
					return DialogResult.OK;
				}
				else return DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PPLLatticeGroup(OBRAVOSchema pSchema)
			: base(pSchema)
		{
			// Only these element types may be placed under a group. Helper methods that search the
			// tree rely on nodes, beams and materials being found beneath it.
			LegalChildren_Add(typeof(OBRAVONode));
			LegalChildren_Add(typeof(OBRAVOBeam));
			LegalChildren_Add(typeof(OBRAVOMaterial));
			LegalChildren_Add(typeof(OBRAVONotes));
			LegalChildren_Add(typeof(OBRAVOLinkedURI));
		}

		/// <summary>
		/// The same key is returned by GetSchemaKey and used by BuildSchema to register the
		/// definition in pModel.cObjects. Changing it changes which schema entry instances resolve
		/// to.
		/// </summary>
		public static string SchemaKey = "LatticeGroup";

		/// <summary>
		/// Returns the SchemaKey
		/// </summary>
		/// <returns></returns>
		public override string GetSchemaKey() { return SchemaKey; }

		public override void Serialize(OBRAVOSerializer pSerializer)
		{
			base.Serialize(pSerializer);
			// The constraint runs only while storing. Loading goes through the base serializer
			// alone.
			if (pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING)
				ConstrainCoordinates(string.Empty);
		}

		public override AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
		{
			// In substitute mode, any attribute not flagged IncludeWhenSubstituting is shown
			// read-only, and the size and rendering checks below are skipped.
			if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting) return AttrModRO();

			switch (pAttribute.cAttrName)
			{
				case "Width":
					{
						// The stored value is overwritten with the live node extent on every
						// display, so it always follows the nodes. For example, nodes at X = -12
						// and X = 18 give a width of 30 inches. A zero extent (no nodes, or all
						// nodes at one X) is shown as not applicable.
						double lWidth = NodeBeamMaterialHelper.GetNodeEnvelope(this).X;
						SetValue(pAttribute.cAttrName, lWidth);
						if (lWidth == 0) return AttrModNA(null);
						break;
					}
				case "Depth":
					{
						double lDepth = NodeBeamMaterialHelper.GetNodeEnvelope(this).Y;
						SetValue(pAttribute.cAttrName, lDepth);
						if (lDepth == 0) return AttrModNA(null);
						break;
					}
				case "Height":
					{
						double lHeight = NodeBeamMaterialHelper.GetNodeEnvelope(this).Z;
						SetValue(pAttribute.cAttrName, lHeight);
						if (lHeight == 0) return AttrModNA(null);
						break;
					}
			}

			//Rendering attributes only apply when the rendering is overridden
			if (pAttribute.cAttrName.EndsWith("RenderDiam") || pAttribute.cAttrName.StartsWith("RenderLoad"))
			{
				if (!GetValueBoolean("OverrideRendering")) return AttrModNA(null);
			}
			// A null result means the attribute is displayed without change.
			return null;
		}

		public override bool EditComplete(OBRAVOGridModel.Attribute pAttributeEdited, OBRAVOMain pOBRAVOMain)
		{
			switch (pAttributeEdited.cAttrName)
			{
				case "Width":
					{
						// The new width is applied by rescaling only the X coordinates. NaN for
						// the other two axes tells SetNodeEnvelope to leave them untouched.
						// Displays are rebuilt because node positions have moved.
						double lWidth = GetValueDouble(pAttributeEdited.cAttrName);
						NodeBeamMaterialHelper.SetNodeEnvelope(this, lWidth, double.NaN, double.NaN);
						pOBRAVOMain.RebuildAllDisplays();
						return false;
					}
				case "Depth":
					{
						double lDepth = GetValueDouble(pAttributeEdited.cAttrName);
						NodeBeamMaterialHelper.SetNodeEnvelope(this, double.NaN, lDepth, double.NaN);
						pOBRAVOMain.RebuildAllDisplays();
						return false;
					}
				case "Height":
					{
						double lHeight = GetValueDouble(pAttributeEdited.cAttrName);
						NodeBeamMaterialHelper.SetNodeEnvelope(this, double.NaN, double.NaN, lHeight);
						pOBRAVOMain.RebuildAllDisplays();
						return false;
					}
				// Every path returns false, including the size edits.
				default:
					return false;
			}
		}

		/// <summary>
		/// Builds the schema of the lattice group
		/// </summary>
		/// <param name="pModel"></param>
		public static void BuildSchema(OBRAVOGridModel pModel)
		{
			// Registers the attribute definitions that ModifyAttributeDisplay and EditComplete
			// switch on by name, so the names here must match those case labels.
			OBRAVOGridModel.Object lObj = new OBRAVOGridModel.Object();
			lObj.cObjectName = SchemaKey;
			lObj.cLabelColor = System.Drawing.Color.Gold;

			//Desc
			OBRAVOGridModel.Attribute attr = lObj.AddAttrDef("Description", "Description of the group", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
			attr.DisplayedName = "Description";
			attr.cDefaultValue = "Group";

			//Name
			OBRAVOGridModel.Attribute lAttrName = lObj.AddAttrDef("Name", "Name of the group", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
			lAttrName.DisplayedName = "Name";
			lAttrName.cDefaultValue = "<tbd>";
			lAttrName.IsCoreAttribute = false;

			OBRAVOGridModel.Attribute lAttrWidth = lObj.AddAttrDef("Width", "Distance between min and max X", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			lAttrWidth.DisplayedName = "Width X (ft)";
			lAttrWidth.cSuperAttribute = true;
			// Sizes are stored in inches, the same units as node coordinates, so the envelope
			// values can be written straight into these attributes. The default of 0 is replaced
			// on the first display.
			lAttrWidth.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			lAttrWidth.cTrackingRate = 0.25;
			lAttrWidth.cDefaultValue = "0";
			lAttrWidth.cFormat = "0.00";
			lAttrWidth.IsCoreAttribute = false;

			OBRAVOGridModel.Attribute lAttrDepth = lObj.AddAttrDef("Depth", "Distance between min and max Y", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			lAttrDepth.DisplayedName = "Depth Y (ft)";
			lAttrDepth.cSuperAttribute = true;
			lAttrDepth.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			lAttrDepth.cTrackingRate = 0.25;
			lAttrDepth.cDefaultValue = "0";
			lAttrDepth.cFormat = "0.00";
			lAttrDepth.IsCoreAttribute = false;

			OBRAVOGridModel.Attribute lAttrHeight = lObj.AddAttrDef("Height", "Distance between min and max Z", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			lAttrHeight.DisplayedName = "Height Z (ft)";
			lAttrHeight.cSuperAttribute = true;
			lAttrHeight.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			lAttrHeight.cTrackingRate = 0.25;
			lAttrHeight.cDefaultValue = "0";
			lAttrHeight.cFormat = "0.00";
			lAttrHeight.IsCoreAttribute = false;

			string lGroupRendering = "Rendering";
		
			// This flag gates the node, beam and load rendering attributes below. While it is No,
			// ModifyAttributeDisplay marks them not applicable.
			OBRAVOGridModel.Attribute lAttrOverrideRendering = lObj.AddAttrDef("OverrideRendering", "Indicates if the rendering is controlled by this section", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
			lAttrOverrideRendering.cDefaultValue = "No";
			lAttrOverrideRendering.DisplayedName = "Override Rendering";
			lAttrOverrideRendering.cGroup = lGroupRendering;

			//Node
			OBRAVOGridModel.Attribute attrNodeDiameter = lObj.AddAttrDef("NodeRenderDiam", "Node render diameter", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
			attrNodeDiameter.DisplayedName = "Node Render (in)";
			attrNodeDiameter.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
			// The slider range for the render diameter is 1 to 30 inches. The default is 20 inches
			// for nodes and 12 inches for beams.
			attrNodeDiameter.cTrackerRangeMin = 1;
			attrNodeDiameter.cTrackerRangeMax = 30;
			attrNodeDiameter.cUnsigned = true;
			attrNodeDiameter.cTrackingRate = 0.25;
			attrNodeDiameter.cDefaultValue = "20";
			attrNodeDiameter.cFormat = "0.00";
			attrNodeDiameter.cGroup = lGroupRendering;

			//Beam
			OBRAVOGridModel.Attribute attrBeamDiameter = lObj.AddAttrDef("BeamRenderDiam", "Beam render diameter", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
			attrBeamDiameter.DisplayedName = "Beam Render (in)";
			attrBeamDiameter.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
			attrBeamDiameter.cTrackerRangeMin = 1;
			attrBeamDiameter.cTrackerRangeMax = 30;
			attrBeamDiameter.cUnsigned = true;
			attrBeamDiameter.cTrackingRate = 0.25;
			attrBeamDiameter.cDefaultValue = "12";
			attrBeamDiameter.cFormat = "0.00";
			attrBeamDiameter.cGroup = lGroupRendering;

			//Toggle for loads
			OBRAVOGridModel.Attribute attrRenderLoads = lObj.AddAttrDef("RenderLoads", "Render loads", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
			attrRenderLoads.DisplayedName = "Render Loads";
			attrRenderLoads.cDefaultValue = "Yes";
			attrRenderLoads.cGroup = lGroupRendering;

			// The definition becomes visible to instances only once it is added under SchemaKey.
			pModel.cObjects.Add(SchemaKey, lObj);
		}


		public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
		{
			string retVal = GetValueString("Name");
			// Falls back to the description only when Name is blank or whitespace. The default
			// Name "<tbd>" is not blank, so it is shown as is until cleared.
			if (retVal.Trim() == string.Empty) retVal = DescriptionString;
			return retVal;
		}

		/// <summary>
		/// Returns the image index of the lattice group icon
		/// </summary>
		/// <param name="pOBRAVOMain"></param>
		/// <param name="pMode"></param>
		/// <returns></returns>
		public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
		{
			// One icon for every display mode and version state, unlike poles, which vary the
			// index.
			return 81;
		}

		public override double GetRealWorldHeightFromButt()
		{
			// A group inside a lattice section reports that section's height from the butt.
			// Anywhere else it reports 0.
			if (Parent is OBRAVOLatticeSection) // let that guy do the work
			{
				return Parent.GetRealWorldHeightFromButt();
			}
			return 0;
		}

		public override bool FilterableByHeightOrAngle()
		{
			return true;
		}


		public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{

			// The group draws nothing itself. Every child receives the same pole tilt, offset and
			// setting depth, so children render in the pole's frame.
			foreach (OBRAVOElement child in Children)
			{
				child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}


		public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
			foreach (OBRAVOElement child in Children)
			{
				child.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}

		public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
		{
			// Null arguments return false before any field is written. Otherwise description and
			// type are filled in, yet the method still returns false.
			if (pElementInfo == null || pPoleLoadInfo == null)
				return false;

			pElementInfo.Description = this.DescriptionString; // because it gets filled somewhere else too
			pElementInfo.Type = this.GetSchemaKey();

			return false;
		}


		#region Atomic Swizzle Operations

		public class NodeBeamMaterialHelper
		{

			/// <summary>
			/// LATHE produces the eight images of a point under the square's reflections and
			/// quarter turns about the vertical axis. MIRROR_X negates X, MIRROR_Y negates Y, and
			/// MIRROR_DIAG negates both. Z is never changed.
			/// </summary>
			public enum LatheMode { LATHE, MIRROR_X, MIRROR_Y, MIRROR_DIAG };


			public static bool Lathe(OBRAVOElement pOriginal, LatheMode pMode, bool pSplitBeams)
			{
				// Only nodes and beams can be lathed. Any other element returns false and nothing
				// is changed.
				if (pOriginal is OBRAVONode) return LatheNode(pOriginal as OBRAVONode, pMode, pSplitBeams);
				if (pOriginal is OBRAVOBeam) return LatheBeam(pOriginal as OBRAVOBeam, pMode);
				return false;
			}

			public static bool LatheNode(OBRAVONode pOriginal, LatheMode pMode, bool pSplitBeams)
			{
				bool retVal = false;

				//Get a list of all nodes we already have - don't make new ones that are at the same coordinates
				List<OBRAVONode> lAllNodesInSection = new List<OBRAVONode>();
				// The deduplication pool is every node in the whole enclosing lattice section, not
				// just this node's parent, so a matching node in a sibling group also blocks
				// creation.
				GetNodes(GetLatticeSection(pOriginal), ref lAllNodesInSection);

				List<OBRAVONode> lJustCreatedNodes = new List<OBRAVONode>();

				// Tolerance is in inches and matches the 0.75 literal used by the LATHE branch and
				// LatheBeam.
				double lTolerance = 0.75; //in in

				if (pMode == LatheMode.LATHE)
				{
					//Lathe the point over the vertical axis (no mirrors)
					List<Point3D> lLathedLocations = new List<Point3D>();
					double cx = pOriginal.CoordinateX;
					double cy = pOriginal.CoordinateY;
					double cz = pOriginal.CoordinateZ;

					// Four sign combinations of (x, y) and four of the swapped (y, x). For
					// example, (10, 4, 50) also yields (-10, 4), (-10, -4), (10, -4), (4, 10),
					// (-4, 10), (-4, -10) and (4, -10), all at Z = 50.
					lLathedLocations.Add(new Point3D(cx, cy, cz));
					lLathedLocations.Add(new Point3D(-cx, cy, cz));
					lLathedLocations.Add(new Point3D(-cx, -cy, cz));
					lLathedLocations.Add(new Point3D(cx, -cy, cz));

					lLathedLocations.Add(new Point3D(cy, cx, cz));
					lLathedLocations.Add(new Point3D(-cy, cx, cz));
					lLathedLocations.Add(new Point3D(-cy, -cx, cz));
					lLathedLocations.Add(new Point3D(cy, -cx, cz));

					List<Point3D> lPointsIDontWant = new List<Point3D>();
					// Excludes images that land on the original itself, which happens when x or y
					// is 0 (since -0 equals 0) or when x equals y. The 0.01 comparison catches
					// rounding noise.
					lPointsIDontWant.Add(new Point3D(cx, cy, cz));

					//Some of the lathed locations will be the same as the starting point (x=0 or y=0 scenarios)
					foreach (Point3D pt in lLathedLocations)
					{

						bool lAddIt = true;
						//First - dont' add occurances of the the original member in the function
						foreach (Point3D comp in lPointsIDontWant)
						{
							if (Math.Abs(comp.X - pt.X) < 0.01 && Math.Abs(comp.Y - pt.Y) < 0.01 && Math.Abs(comp.Z - pt.Z) < 0.01)
							{
								lAddIt = false; break;
							}
						}

						//Create a new node and assert properties
						if (lAddIt)
						{
							// Each created node is added to the pool at once, so duplicate images
							// such as (x, y) and (y, x) when x equals y, or images matching an
							// existing node within 0.75 inches, create only one node.
							OBRAVONode newNode = FindNode(lAllNodesInSection, pt.X, pt.Y, pt.Z, 0.75);
							if (newNode == null)
							{
								// The shallow copy keeps the original's other properties and is
								// added under the original's parent, not necessarily the group.
								// Its name is then made unique so beams can refer to it.
								newNode = pOriginal.ShallowCopyElement() as OBRAVONode;
								newNode.CoordinateX = pt.X;
								newNode.CoordinateY = pt.Y;
								newNode.CoordinateZ = pt.Z;
								pOriginal.Parent.AddChild(newNode);
								newNode.MakeNodeNameUnique();

								lAllNodesInSection.Add(newNode);
								lJustCreatedNodes.Add(newNode);

								// True if at least one node was created. It stays false when every
								// image already had a node.
								retVal = true;
							}
						}
					}

				} // end lathe mode


				else if (pMode == LatheMode.MIRROR_X)
				{
					// A single mirrored image. If a node already sits within tolerance, nothing is
					// created and the result stays false.
					double lX = -pOriginal.CoordinateX;
					double lY = pOriginal.CoordinateY;
					double lZ = pOriginal.CoordinateZ;
					OBRAVONode existing = FindNode(lAllNodesInSection, lX, lY, lZ, lTolerance);

					if (existing == null)
					{
						OBRAVONode newNode = pOriginal.ShallowCopyElement() as OBRAVONode;
						newNode.CoordinateX = lX;
						newNode.CoordinateY = lY;
						newNode.CoordinateZ = lZ;
						pOriginal.Parent.AddChild(newNode);
						newNode.MakeNodeNameUnique();

						lAllNodesInSection.Add(newNode);
						lJustCreatedNodes.Add(newNode);

						retVal = true;
					}
				} // end mirror X mode

				else if (pMode == LatheMode.MIRROR_Y)
				{
					double lX = pOriginal.CoordinateX;
					double lY = -pOriginal.CoordinateY;
					double lZ = pOriginal.CoordinateZ;
					OBRAVONode existing = FindNode(lAllNodesInSection, lX, lY, lZ, lTolerance);

					if (existing == null)
					{
						OBRAVONode newNode = pOriginal.ShallowCopyElement() as OBRAVONode;
						newNode.CoordinateX = lX;
						newNode.CoordinateY = lY;
						newNode.CoordinateZ = lZ;
						pOriginal.Parent.AddChild(newNode);

						lAllNodesInSection.Add(newNode);
						lJustCreatedNodes.Add(newNode);
						newNode.MakeNodeNameUnique();

						retVal = true;
					}
				} // end mirror y mode

				else if (pMode == LatheMode.MIRROR_DIAG)
				{
					double lX = -pOriginal.CoordinateX;
					double lY = -pOriginal.CoordinateY;
					double lZ = pOriginal.CoordinateZ;
					OBRAVONode existing = FindNode(lAllNodesInSection, lX, lY, lZ, lTolerance);

					if (existing == null)
					{
						OBRAVONode newNode = pOriginal.ShallowCopyElement() as OBRAVONode;
						newNode.CoordinateX = lX;
						newNode.CoordinateY = lY;
						newNode.CoordinateZ = lZ;

						lAllNodesInSection.Add(newNode);
						pOriginal.Parent.AddChild(newNode);
						lJustCreatedNodes.Add(newNode);
						newNode.MakeNodeNameUnique();

						retVal = true;
					}
				} // end mirror diag mode

				// Split Beams
				if (pSplitBeams)
				{
					// For each beam with legal nodes, checks every node created in this call. The
					// list is collected once, so beam copies made while splitting are not
					// revisited.
					List<OBRAVOBeam> lAllBeamsInSection = new List<OBRAVOBeam>();

					GetBeams(GetLatticeSection(pOriginal), ref lAllBeamsInSection);

					foreach (OBRAVOBeam lBeam in lAllBeamsInSection)
					{
						if (lBeam.NodesLegal()) // ignore beams with no nodes - placeholders
						{
							foreach (OBRAVONode lNode in lJustCreatedNodes)
							{
								//One of the nodes in the beam could even be the node we were just swizzling
								if (!lBeam.ContainsNode(lNode))
								{
									// A large starting clearance, reduced by NearestPoint through
									// ref to the node's distance from the beam.
									double lClearance = 9.9999999E+7;
									lBeam.NearestPoint(lNode, ref lClearance);

									// A new node within 0.25 inches of a beam it is not attached
									// to splits that beam. For example, beam A–B passing 0.1
									// inches from new node N has its Node2 set to N and gains a
									// copy whose Node1 is N, so the original now ends at N and the
									// copy starts there.
									if (lClearance < 0.25)
									{
										//Split the beam, then switch the node and split the other one
										OBRAVOBeam lNewBeam = lBeam.CopyElement() as OBRAVOBeam; // allowing copy with one node connected
										lBeam.Parent.AddChild(lNewBeam);

										lBeam.SetValue("Node2", lNode.Name);
										lNewBeam.SetValue("Node1", lNode.Name);

										//Can only hit this node once - If you find it, be done 
										break;
									} // has to be close
								} // is not already attached
							} // each new interesting node
						} // don't hit beams with no nodes
					} // all beams
				} // end if split beams


				return retVal;
			}

			//Starts with Node1
			public static bool LatheBeam(OBRAVOBeam pOriginal, LatheMode pMode)
			{
				// Both end nodes must resolve, otherwise false is returned before any search. This
				// method never creates nodes, so the end positions must already exist, for example
				// from an earlier node lathe.
				if (!pOriginal.NodesLegal()) return false;

				OBRAVONode lNode1 = pOriginal.GetNode1();
				OBRAVONode lNode2 = pOriginal.GetNode2();

				if (lNode1 == null || lNode2 == null) return false;

				// Candidate beams must have this same length, within 0.01.
				double lSpanLength = lNode1.DistanceTo(lNode2);

				bool retVal = false;

				List<OBRAVONode> lAllNodesInSection = new List<OBRAVONode>();
				GetNodes(GetLatticeSection(pOriginal), ref lAllNodesInSection);

				//Avoid the same pair occurring more than once
				HashSet<string> lDoneList = new HashSet<string>();

				List<System.Windows.Media.Media3D.Point3D> lSomeLatheLocations = new List<System.Windows.Media.Media3D.Point3D>();

				double cx = lNode1.CoordinateX;
				double cy = lNode1.CoordinateY;
				double cz = lNode1.CoordinateZ;

				// The eight lathe images of Node1 followed by the eight of Node2, 16 points in
				// all, paired every way below (256 ordered pairs).
				lSomeLatheLocations.Add(new Point3D(cx, cy, cz));
				lSomeLatheLocations.Add(new Point3D(-cx, cy, cz));
				lSomeLatheLocations.Add(new Point3D(-cx, -cy, cz));
				lSomeLatheLocations.Add(new Point3D(cx, -cy, cz));

				lSomeLatheLocations.Add(new Point3D(cy, cx, cz));
				lSomeLatheLocations.Add(new Point3D(-cy, cx, cz));
				lSomeLatheLocations.Add(new Point3D(-cy, -cx, cz));
				lSomeLatheLocations.Add(new Point3D(cy, -cx, cz));

				cx = lNode2.CoordinateX;
				cy = lNode2.CoordinateY;
				cz = lNode2.CoordinateZ;

				lSomeLatheLocations.Add(new Point3D(cx, cy, cz));
				lSomeLatheLocations.Add(new Point3D(-cx, cy, cz));
				lSomeLatheLocations.Add(new Point3D(-cx, -cy, cz));
				lSomeLatheLocations.Add(new Point3D(cx, -cy, cz));

				lSomeLatheLocations.Add(new Point3D(cy, cx, cz));
				lSomeLatheLocations.Add(new Point3D(-cy, cx, cz));
				lSomeLatheLocations.Add(new Point3D(-cy, -cx, cz));
				lSomeLatheLocations.Add(new Point3D(cy, -cx, cz));

				foreach (Point3D lLatheStart in lSomeLatheLocations)
				{
					foreach (Point3D lLatheEnd in lSomeLatheLocations)
					{
						double lDeltaX = lLatheStart.X - lLatheEnd.X;
						double lDeltaY = lLatheStart.Y - lLatheEnd.Y;
						double lDeltaZ = lLatheStart.Z - lLatheEnd.Z;
						// A cheap per-axis rejection before the square root. Any axis gap larger
						// than the span cannot give the right length.
						if (Math.Abs(lDeltaX) > lSpanLength || Math.Abs(lDeltaY) > lSpanLength || Math.Abs(lDeltaZ) > lSpanLength) continue;

						//if in bounds
						double lDistance = Math.Sqrt(lDeltaX * lDeltaX + lDeltaY * lDeltaY + lDeltaZ * lDeltaZ);
						// Rejects coincident points (under 0.1) and pairs whose length differs
						// from the span. For example, for a span from (10, 0, 0) to (10, 0, 60),
						// the pair (0, 10, 0)–(0, 10, 60) passes, while (10, 0, 0)–(0, 10, 60), at
						// about 61.6, is skipped.
						if (lDistance < 0.1 || Math.Abs(lDistance - lSpanLength) > 0.01) continue;

						//We're looking for an existing pair somewhere where the proper start/end nodes are
						OBRAVONode lStartNode = FindNode(lAllNodesInSection, lLatheStart.X, lLatheStart.Y, lLatheStart.Z, 0.75);
						if (lStartNode == null) continue;
						OBRAVONode lEndNode = FindNode(lAllNodesInSection, lLatheEnd.X, lLatheEnd.Y, lLatheEnd.Z, 0.75);
						if (lEndNode == null) continue;


						string l1 = lStartNode.Name; string l2 = lEndNode.Name;
						// The key joins the two names in sorted order, so A–B and B–A count once.
						// Identical start and end nodes give null and are skipped.
						string lComp = l1 == l2 ? null : (string.Compare(l1, l2) < 0 ? l1 + l2 : l2 + l1);
						if (lComp == null || lDoneList.Contains(lComp)) continue;
						lDoneList.Add(lComp);

						bool lMatchedSomeBeam = false;

						List<OBRAVOBeam> tempList = new List<OBRAVOBeam>();

						// Beams are collected again for each pair, so a beam added earlier in this
						// call is found and not duplicated.
						GetBeams(GetLatticeSection(pOriginal), ref tempList);

						foreach (OBRAVOBeam lBeam in tempList)
						{
							// A beam matches if its Node1 and Node2 values equal the two node
							// names in either order.
							if (lBeam.GetValueString("Node1") == l1
									&& lBeam.GetValueString("Node2") == l2)
							{
								lMatchedSomeBeam = true; break;
							}
							else if (lBeam.GetValueString("Node2") == l1
									&& lBeam.GetValueString("Node1") == l2)
							{
								lMatchedSomeBeam = true; break;
							}
						}

						if (!lMatchedSomeBeam)
						{
							// The shallow copy keeps the original beam's other properties. Its
							// endpoints are set from the found nodes, and it is added under the
							// original's parent.
							OBRAVOBeam lNewBeam = pOriginal.ShallowCopyElement() as OBRAVOBeam;

							lNewBeam.SetValue("Node1", lStartNode.FullName);
							lNewBeam.SetValue("Node2", lEndNode.FullName);

							pOriginal.Parent.AddChild(lNewBeam);
							retVal = true;
						}

					} // end inner more legal
				} // end for point over a legal placement

				return retVal;
			}

			#region BindNodes2JunctionNodes

			/// <summary>
			/// This "binder" concept purpose was to avoid situations where arms or other attachments were appear to be
			/// dangling, unbound from the nodes and beams the pole is made of.
			/// </summary>
			/// <param name="pElem"></param>
			/// <param name="pBound"></param>
			public static void BindNodesToJunctionNodes(OBRAVOElement pElem, ref bool pBound)
			{
				// Only sets pBound to true, never back to false, so the caller must start it at
				// false. It becomes true if any junction node anywhere in the subtree snapped.
				if (pElem is OBRAVOJunctionNode && (pElem as OBRAVOJunctionNode).SnapNodeToJunction())
				{
					pBound = true;
				}

				foreach (OBRAVOElement atachment in pElem.Children)
				{
					BindNodesToJunctionNodes(atachment, ref pBound);
				}
			}

			#endregion


			/// <summary>
			/// Finds a node by name, optionally restricted to a named lattice section
			/// </summary>
			/// <param name="pElem"></param>
			/// <param name="pSectionName"></param>
			/// <param name="pNodeName"></param>
			public static OBRAVONode FindNode(OBRAVOElement pElem, string pSectionName, string pNodeName)
			{
				// A depth-first search that checks the element before its children and returns the
				// first match. A null section name accepts a node in any section. Otherwise the
				// node's enclosing lattice section must carry that Name.
				if (pElem is OBRAVONode && pElem.GetValueString("Name") == pNodeName)
				{
					if (pSectionName == null) return pElem as OBRAVONode;

					OBRAVOLatticeSection lLatticeSection = GetLatticeSection(pElem);

					//If the names do not match, keep looking - this node belongs to a different section
					if (lLatticeSection != null && lLatticeSection.GetValueString("Name") == pSectionName) return pElem as OBRAVONode;
				}

				foreach (OBRAVOElement child in pElem.Children)
				{
					OBRAVONode retVal = FindNode(child, pSectionName, pNodeName);
					if (retVal != null) return retVal;
				}

				return null;
			}

			public static void GetNodes(OBRAVOElement pElem, ref List<OBRAVONode> pList)
			{
				// Appends descendants in depth-first order, never pElem itself. The list is not
				// cleared, so callers pass a fresh one to avoid counting nodes twice.
				foreach (OBRAVOElement child in pElem.Children)
				{
					if (child is OBRAVONode) pList.Add(child as OBRAVONode);
					//Search in children too
					GetNodes(child, ref pList);
				}
			}

			/// <summary>
			/// Walk up to find the OBRAVOLatticeSection
			/// </summary>
			/// <param name="pElem"></param>
			/// <returns></returns>
			public static OBRAVOLatticeSection GetLatticeSection(OBRAVOElement pElem)
			{
				if (pElem == null) return null;
				// Checks the element itself first, then each ancestor in turn. Null is returned
				// when no lattice section is found before the root.
				if (pElem is OBRAVOLatticeSection) return pElem as OBRAVOLatticeSection;

				if (pElem.Parent == null) return null;
				return GetLatticeSection(pElem.Parent);
			}

			public static OBRAVONode FindNode(List<OBRAVONode> pList, double pX, double pY, double pZ, double pTollerance)
			{
				// Returns the first node in list order whose straight-line distance is within
				// tolerance. The per-axis checks only skip far nodes early. For example, with a
				// target of (10, 0, 0) and tolerance 0.75, a node at (10.5, 0.5, 0), about 0.71
				// away, matches, while (10.6, 0.6, 0), about 0.85 away, does not.
				foreach (OBRAVONode node in pList)
				{
					double lDeltaX = Math.Abs(pX - node.CoordinateX);
					if (lDeltaX > pTollerance) continue;
					double lDeltaY = Math.Abs(pY - node.CoordinateY);
					if (lDeltaY > pTollerance) continue;
					double lDeltaZ = Math.Abs(pZ - node.CoordinateZ);
					if (lDeltaZ > pTollerance) continue;

					double lDistance = Math.Sqrt(lDeltaX * lDeltaX + lDeltaY * lDeltaY + lDeltaZ * lDeltaZ);
					if (lDistance <= pTollerance) return node;
				}
				return null;
			}


			public static void GetBeams(OBRAVOElement pElem, ref List<OBRAVOBeam> pList)
			{
				foreach (OBRAVOElement child in pElem.Children)
				{
					if (child is OBRAVOBeam) pList.Add(child as OBRAVOBeam);
					//Search in children too
					GetBeams(child, ref pList);
				}
			}

			/// <summary>
			/// Collects every material below the element, depth first, without clearing the list.
			/// GetAllMaterials walks the tree the same way.
			/// </summary>
			public static void GetSectionMaterials(OBRAVOElement pElem, ref List<OBRAVOMaterial> pList)
			{
				foreach (OBRAVOElement child in pElem.Children)
				{
					if (child is OBRAVOMaterial) pList.Add(child as OBRAVOMaterial);
					GetSectionMaterials(child, ref pList);
				}
			}

			public static void GetAllMaterials(OBRAVOElement pElem, ref List<OBRAVOMaterial> pList)
			{
				foreach (OBRAVOElement child in pElem.Children)
				{
					if (child is OBRAVOMaterial) pList.Add(child as OBRAVOMaterial);
					GetAllMaterials(child, ref pList);
				}
			}

			/// <summary>
			/// Returns the extent of all nodes under the element
			/// </summary>
			/// <param name="pElem"></param>
			/// <returns></returns>
			public static Size3D GetNodeEnvelope(OBRAVOElement pElem)
			{
				// Gathers every node below the element and measures their combined extent.
				List<OBRAVONode> list = new List<OBRAVONode>();
				GetNodes(pElem, ref list);
				return GetNodeEnvelope(list);
			}

			public static Size3D GetNodeEnvelope(List<OBRAVONode> nodes)
			{
				// Extent is max minus min on each axis, rounded to three decimals. The large
				// opposite-signed start values are replaced by the first node's coordinates. An
				// empty list gives zeros instead of the negative sentinel difference.
				Size3D retVal = new Size3D();
				double minXRet = 9.99999999E+8;
				double maxXRet = -9.99999999E+8;
				double minYRet = 9.99999999E+8;
				double maxYRet = -9.99999999E+8;
				double minZRet = 9.99999999E+8;
				double maxZRet = -9.99999999E+8;
				int count = 0;

				foreach (OBRAVONode pNode in nodes)
				{
					count++;
					double pX = pNode.CoordinateX;
					if (pX < minXRet) minXRet = pX;
					if (pX > maxXRet) maxXRet = pX;

					double pY = pNode.CoordinateY;
					if (pY < minYRet) minYRet = pY;
					if (pY > maxYRet) maxYRet = pY;

					double pZ = pNode.CoordinateZ;
					if (pZ < minZRet) minZRet = pZ;
					if (pZ > maxZRet) maxZRet = pZ;
				}

				if (count > 0)
				{
					retVal.X = Math.Round(maxXRet - minXRet, 3);
					retVal.Y = Math.Round(maxYRet - minYRet, 3);
					retVal.Z = Math.Round(maxZRet - minZRet, 3);
				}
				else
				{
					retVal.X = 0;
					retVal.Y = 0;
					retVal.Z = 0;
				}
				return retVal;
			}

			public static void SetNodeEnvelope(OBRAVOElement pElem, double pX, double pY, double pZ)
			{
				try
				{
					List<OBRAVONode> nodes = new List<OBRAVONode>();
					GetNodes(pElem, ref nodes);

					// The current extent is measured once, before any axis is changed. Because
					// each axis is scaled independently, this stays valid for all three.
					Size3D currSize = GetNodeEnvelope(nodes);

					//scale factor = desired / current
					if (!double.IsNaN(pX))
					{
						string lAttr = "CoordinateX";
						// Coordinates are multiplied, so scaling is about the origin, not the
						// envelope's edge. For example, X from -12 to 18 (extent 30) set to 60
						// uses a factor of 2, giving -24 to 36.
						double scaleX = pX / currSize.X;
						foreach (OBRAVONode pNode in nodes)
						{
							double coord = pNode.GetValueDouble(lAttr);
							coord *= scaleX;
							pNode.SetValue(lAttr, coord);
						}
					}

					if (!double.IsNaN(pY))
					{
						string lAttr = "CoordinateY";
						double scaleY = pY / currSize.Y;
						foreach (OBRAVONode pNode in nodes)
						{
							double coord = pNode.GetValueDouble(lAttr);
							coord *= scaleY;
							pNode.SetValue(lAttr, coord);
						}
					}

					if (!double.IsNaN(pZ))
					{
						string lAttr = "CoordinateZ";
						double scaleZ = pZ / currSize.Z;
						foreach (OBRAVONode pNode in nodes)
						{
							double coord = pNode.GetValueDouble(lAttr);
							coord *= scaleZ;
							pNode.SetValue(lAttr, coord);
						}
					}
				}
				catch (Exception e)
				{
					// Any failure is logged and not rethrown, so coordinates already rescaled
					// before the failure keep their new values.
					OBRAVOMain.LogException(e);
				}
			}

		} // end atomics


		#endregion
	}
}
