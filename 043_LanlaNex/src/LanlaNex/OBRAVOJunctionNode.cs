/*
 * Models an element that sits on a pole, a crossarm or a node. It registers its attributes in the
 * grid model, keeps its coordinates inside the parent's legal range, computes its 3D stalk origin
 * and tip, draws itself as a short cylinder and fills a load-report row. Edits go through
 * EditComplete to SnapNodeToJunction, which unbinds the nodes it bound before, finds the node
 * named by the Node attribute on the main structure and moves that node to this element's tip.
 * ConstrainCoordinates routes to SnapToParent, which picks a snap routine from the parent type and
 * the Side value. Height, report and mesh code all start from
 * GetStalkOriginInRealWorldCoordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ZedGraph;
using PPL_CorvusImageViewer;
using System.Windows.Media.Media3D;


namespace LanlaNex
{
	// ====================================================================================================================================================
	public class PPLJunctionNode : OBRAVOElement
	{
		/// <summary>
		/// Key under which BuildSchema registers the object definition in the grid model; the
		/// schema lookups in this class go through this name.
		/// </summary>
		public static string SchemaKey = "NodeJunction" ;

		/// <summary>
		/// Nodes that SnapNodeToJunction bound to this element on its last successful run. They are
		/// kept so the next run can call ResetJunction on each before binding again. The list holds
		/// at most one node, because a successful bind adds one entry and returns at once.
		/// </summary>
		private List<OBRAVONode> cCurrentJunctions = new List<OBRAVONode>() ;
		/// <summary>
		/// Shared by all instances: set to true by the constructor and by EditComplete whenever a
		/// snap moved a node. This class never clears it.
		/// </summary>
		public static bool gRebindNodes = false ;
		
		// --------------------------------------------
		public PPLJunctionNode (OBRAVOSchema pSchema)
			: base (pSchema)
		{
			// Flag the node bindings as stale as soon as a new element of this kind exists, before
			// any of its attributes are edited.
			gRebindNodes = true ;

            // Only notes and linked URIs may be added beneath this element; other child types are
            // not registered as legal.
            this.LegalChildren_Add (typeof (OBRAVONotes)) ;
            this.LegalChildren_Add (typeof (OBRAVOLinkedURI)) ;
		}
		// ---------------------------------------------
		public override string GetSchemaKey ()
		{
			return OBRAVOJunctionNode.SchemaKey ;
		}

		// ---------------------------------------------
		public override int ImageIndex (OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
		{
			return 17 ;
		}
		// ---------------------------------------------
		// ---------------------------------------------
		public override DialogResult CreateNewElementFromScratchOrSubstitute (OBRAVOMain pParentWindow, bool pCreate)
		{
			// The using block disposes the dialog on every return path, including Cancel.
			using (OBRAVONewElementForm lForm = new OBRAVONewElementForm (pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition (lForm, false) ;
				// The form gets this element through Tag. The result is checked against Tag again
				// after the dialog closes.
				lForm.Tag = this ;
				// OK is reported only when the dialog returns OK and its Tag then holds an
				// OBRAVOJunctionNode. Any other outcome, including a replaced Tag, is reported as
				// Cancel.
				if (lForm.ShowDialog () == DialogResult.OK  &&  lForm.Tag is OBRAVOJunctionNode) {
					return DialogResult.OK ;
				}
				return DialogResult.Cancel ;
			}
		}
		// ---------------------------------------------
        public override void PostCreateFromOriginal(OBRAVOMain pParentWindow)
        {
            // Without a parent there are no siblings to keep clear of, so the element keeps the
            // coordinates it was created with.
            if (Parent == null) {
                return;
            }

            if (Parent is OBRAVOPole) {
                // Junctions on poles need a vertical offset such that there is space between the components.

                bool lRepeat = true;
                // The step alternates in sign and grows by 1.25 each time, so repeated moves
                // search above and below the start. Without clamping, Z would shift by +12, then
                // -15, +18.75, -23.44 and so on, giving cumulative offsets of +12, -3, +15.75 and
                // -7.69 inches.
                double lVertOffsetInInches = 12.0;
                int lLocalCount = 0;
                while (lRepeat) {
                    lRepeat = false;
                    // The scan restarts from the first sibling after each move, because a move can
                    // create a new overlap with a sibling that was already checked.
                    foreach (OBRAVOElement child in Parent.Children) {
                        if (child != this && child is OBRAVOJunctionNode) {
                            double lCoord1 = child.GetRealWorldHeightFromButt();
                            double lCoord2 = this.GetRealWorldHeightFromButt();

                            // Heights are compared in real-world inches from the butt, so two
                            // siblings count as overlapping whenever they are less than a foot
                            // apart.
                            if (Math.Abs(lCoord1 - lCoord2) < 12.0) {       // 12 inches...  just a little bit of space between components.
                                lRepeat = true;
                                this.CoordinateZ += lVertOffsetInInches;
                                lVertOffsetInInches = -(lVertOffsetInInches * 1.25);

                                // need to reconstrain in order to avoid overlapping another element position...
                                this.ConstrainCoordinates(String.Empty);
                                lLocalCount++;
                                break;
                            }
                            // b) the junction would be below zero...
                            if (lCoord2 < 0.0) {
                                // Only reached for a sibling of this kind that does not overlap. A
                                // real-world height below the butt is replaced by a fixed 100
                                // inches.
                                double lNewZ = 100.0;       // Height above the butt.
                                this.CoordinateZ = lNewZ;
                            }
                        }
                    }

                    // Don't persist forever...
                    if (lLocalCount >= 6) {
                        break;
                    }
                }
            }
            // Junctions on crossarms need a horizontal offset such that there is space between the components.
            else if (Parent is OBRAVOCrossArm) {
                // On a crossarm the spacing is done along the arm, using the raw CoordinateX
                // attribute of each sibling rather than real-world coordinates.
                string lAttrName = "CoordinateX";
                bool lRepeat = true;
                double lHorizOffsetInInches = 12.0;
                int lLocalCount = 0;
                // Same alternating, growing search as on a pole: offsets of +12, -15, +18.75 and
                // so on, capped at six moves by the loop condition.
                while (lRepeat && lLocalCount < 6) {        // Don't persist forever...
                    lRepeat = false;
                    foreach (OBRAVOElement child in Parent.Children) {
                        if (child != this && child is OBRAVOJunctionNode) {
                            double lCoord1 = child.GetValueDouble(lAttrName);
                            double lCoord2 = this.GetValueDouble(lAttrName);

                            if (Math.Abs(lCoord1 - lCoord2) < 12.0) {       // 12 inches...  just a little bit of space between components.
                                lRepeat = true;

                                // The new X is read from the attribute again, so it builds on
                                // whatever the previous ConstrainCoordinates call left there.
                                this.SetValue(lAttrName, this.GetValueDouble(lAttrName) + lHorizOffsetInInches);
                                lHorizOffsetInInches = -(lHorizOffsetInInches * 1.25);

                                // need to reconstrain in order to avoid overlapping another element position...
                                ConstrainCoordinates(String.Empty);
                                lLocalCount++;
                                break;
                            }
                        }
                    }
                }
            }
        }

		// --------------------------------------------
		public static void BuildSchema (OBRAVOGridModel pModel)
		{           
            //===== JUNCTION NODE ===========================================================================================================================
			OBRAVOGridModel.Object lObject = new OBRAVOGridModel.Object() ;
			// The object is keyed by SchemaKey, so adding it twice to the same model's dictionary
			// would throw.
			lObject.cObjectName = OBRAVOJunctionNode.SchemaKey ;
			lObject.cLabelColor = Color.LightGreen ;
			pModel.cObjects.Add (OBRAVOJunctionNode.SchemaKey, lObject) ;
			
			OBRAVOGridModel.Attribute lAttribute ;

            // Each AddAttrDef returns the new attribute, and the lines that follow set its
            // defaults, format, units and display options.
            lAttribute = lObject.AddAttrDef ("Description", "Description of the insulator.", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10) ;
			lAttribute.cDefaultValue = "Junction" ;
			lAttribute.DisplayedName = "Description" ;

			lAttribute = lObject.AddAttrDef ("Owner", "Owner", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10) ;
			lAttribute.cExtensibleEnumSet = "Owners" ;
			lAttribute.cDefaultValue = "<Undefined>" ;
			// Owner, Node, CoordinateA and Side are excluded from substitution;
			// ModifyAttributeDisplay shows these as read-only while in substitute mode.
			lAttribute.IncludeWhenSubstituting = false ;
			
            lAttribute = lObject.AddAttrDef ("Node", "Node", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10) ;
			// The default "<node>" is the same text SnapNodeToJunction treats as no node chosen,
			// so a new element binds nothing until this value is changed.
			lAttribute.cDefaultValue = "<node>" ;
			lAttribute.IncludeWhenSubstituting = false ;
			
			lAttribute = lObject.AddAttrDef( "CoordinateZ", "The Z coordinate relative to the parent.  This value is frequently set by SnapToParent", 
											OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10) ;
			lAttribute.cDefaultValue = "300.00" ;
            lAttribute.cFormat = "0.00" ;
			// Z is stored as inches from the pole butt but shown as height above ground in feet or
			// meters. The conversion between the two is left to the display-units setting.
			lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS ;
			lAttribute.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND ;
			lAttribute.DisplayedName = "Install Height (ft)" ;
			lAttribute.cTrackingRate = 0.25 ;
			
			lAttribute = lObject.AddAttrDef( "CoordinateA", "The rotation of the insulator / span holder relative to its parent.  "
											+ "If the orientation is non-zero the stalk with lean alone this axis",
											OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10) ;
			// Rotation is stored in radians and shown in degrees. FillElementInfo does the same
			// radians-to-degrees conversion for the report.
			lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES ;
			lAttribute.cDefaultValue = "0.00" ;
            lAttribute.cFormat = "0.00" ;
			lAttribute.DisplayedName = "Rotation (°)" ;
			lAttribute.IncludeWhenSubstituting = false ;
			
			lAttribute = lObject.AddAttrDef( "Side", "The junction position.", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10) ;
			// Not every value listed here is accepted for every parent: FilterEnumValue tests
			// pole-mounted values against its own set of names.
			lAttribute.AddEnumValue( "Tip")  ;
			lAttribute.AddEnumValue( "Street")  ;
			lAttribute.AddEnumValue( "Field")  ;
			lAttribute.AddEnumValue( "Inline")  ;
			lAttribute.AddEnumValue( "Front")  ;
			lAttribute.AddEnumValue( "Back")  ;
			lAttribute.AddEnumValue( "Both")  ;
			lAttribute.cDefaultValue = "Inline" ;
			lAttribute.DisplayedName = "Position" ;
			lAttribute.IncludeWhenSubstituting = false ;
			
			lAttribute = lObject.AddAttrDef("CoordinateX", "Distance from the center of the parent.  In the case of a crossarm this is the position along the arm.  "
											+ "In the case of poles this is typically set by SnapToParent", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10) ;
			// The tracker limits X to plus or minus 144 inches, which is twelve feet either side
			// of the parent's center.
			lAttribute.cTrackerRangeMax = 144.0 ;
			lAttribute.cTrackerRangeMin = -144.0 ;
			lAttribute.cTrackingRate = 0.25 ;
			lAttribute.DisplayedName = "Horizontal Offset (in)" ;
			lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS ;
			lAttribute.cDefaultValue = "0.00" ;
            lAttribute.cFormat = "0.00" ;
			
			// WidthInInches feeds the wind area, the cylinder diameter in the 3D view and the tip
			// offset computed in GetTipInRealWorldCoordinates.
			lAttribute = lObject.AddAttrDef("WidthInInches", "The effective width for wind area of the junction bolt", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10) ;
			lAttribute.cDefaultValue = "3.00" ;
            lAttribute.cFormat = "0.00" ;
			lAttribute.DisplayedName = "Unit Width (in)" ;
			lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS ;
			lAttribute = lObject.AddAttrDef("Weight", "Weight of the junction in pounds", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10) ;
			lAttribute.cDefaultValue = "1.00" ;
            lAttribute.cFormat = "0.00" ;
			lAttribute.DisplayedName = "Unit Weight (lbs)" ;
			lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS ;
		}

        // --------------------------------------------
		public override bool EditComplete (OBRAVOGridModel.Attribute pAttributeEdited, OBRAVOMain pOBRAVOMain)
		{
			// Any attribute edit triggers a full unbind and rebind, whichever attribute was
			// changed.
			bool lChanged = SnapNodeToJunction() ;
			
			if( lChanged)
				gRebindNodes = true ;			
				
			// Returns true only when a node was moved to this element, and that is also when the
			// shared rebind flag is set.
			return lChanged ;
		 }
		
		// --------------------------------------------
		public bool SnapNodeToJunction()
		{
			// Undo links from previous binding, if any...
			foreach (OBRAVONode lJunction in this.cCurrentJunctions)
			{
				// Each node bound on the last run is released first, so a changed or cleared Node
				// attribute leaves no stale binding behind.
				lJunction.ResetJunction() ;
			}
			this.cCurrentJunctions.Clear() ;
			
			// Now, get the main structure...
			OBRAVOPole lPole = this.GetMainStructure() ;
			// Node lookup needs the main structure. Without one, the method clears the old
			// bindings and returns false.
			if (lPole != null)
			{
				// Find the node...
				OBRAVONode lTargetNode = null ;
				string lNodeStrId = GetValueString ("Node") ;
				// A value with exactly one dot, such as "G1.N4", is split into a group name and a
				// node name, and both are trimmed. Any other count of dots sends the whole trimmed
				// text as the node name with no group.
				if (lNodeStrId != "<node>")
				{
					string[] lStrNode = lNodeStrId.Split ('.') ;
					if (lStrNode.Length == 2) {
						lTargetNode = OBRAVOLatticeGroup.NodeBeamMaterialHelper.FindNode (lPole, lStrNode [0].Trim (), lStrNode [1].Trim ()) ;
					}
					else {
						lTargetNode = OBRAVOLatticeGroup.NodeBeamMaterialHelper.FindNode (lPole, null, lNodeStrId.Trim ()) ;
					}
				}
				
				// If the node was found...
				if (lTargetNode != null)
				{
					// The node goes to the tip, not the stalk origin. The tip is the origin pushed
					// outward by half the width plus an inch.
					Point3D lTargetPosition = this.GetTipInRealWorldCoordinates () ;

                    // Adjust for the burial depth of the pole...
					if (this.Parent is OBRAVOPole) {
						// Subtracting the setting depth turns a height measured from the butt into
						// one measured from ground level. It is done only for a pole parent, or
						// for a crossarm on a pole that is not a multi-pole structure.
						lTargetPosition.Y -= ((OBRAVOPole)this.Parent).SettingDepth ;
					}
                    else if (this.Parent is OBRAVOCrossArm && this.Parent.Parent is OBRAVOPole && !(this.Parent.Parent is OBRAVOMultiPoleStructure))
                    {
						lTargetPosition.Y -= ((OBRAVOPole)this.Parent.Parent).SettingDepth ;
					}
					
					// correct for lateral offset...
					if (this.IsMultiPoleMember()) {
						if (this.Parent is OBRAVOPole  ||  this.Parent is OBRAVOCrossArm) {
							// For members of a multi-pole structure, the parent's Offset attribute
							// is added to X, which places the target in the shared frame of the
							// whole structure.
							lTargetPosition.X += this.Parent.GetValueDouble ("Offset") ;
						}
					}
					
					// Bind the node to this junction...
					if (lTargetNode.SetPositionToJunctionNode (this, lTargetPosition)) 
					{					
						// and record it...
						this.cCurrentJunctions.Add (lTargetNode) ;          
						// The node is recorded only when SetPositionToJunctionNode reports
						// success, so a failed bind is not reset on the next run.
						return true ;
					}
				}
			}
			
			// No adjustment made...
			return false ;
		}

		// --------------------------------------------
		public override string SynthDisplayedName (DISPLAY_NAME_MODE pMode)
		{
			// The tree shows the Description attribute as the name, whatever the display mode is.
			return GetValueString ("Description") ;
		}
		
		// --------------------------------------------
        public override OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE PhotoMeasureTask (OBRAVOGridModel.Attribute pAttribute)
        {
            // For all but pole mounted junctions, we don't want to show photo measure button...
            if (!(this.Parent is OBRAVOPole))
                return OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.NONE ;
            else
			    return pAttribute.cPhotoMeasureTaskType ;
        }
		
		// --------------------------------------------
		public override OBRAVOElement.AttributeDisplayModification ModifyAttributeDisplay (OBRAVOGridModel.Attribute pAttribute)
		{
			// In substitute mode, attributes excluded from substitution are shown read-only before
			// any per-attribute rule is applied.
			if (this.cSubstituteMode  &&  !pAttribute.IncludeWhenSubstituting) {
				return this.AttrModRO () ;
            }

            // A null return means the attribute is displayed as its schema defines it.
            switch (pAttribute.cAttrName)
            {
                // On a crossarm, X is the position along the arm, so it is shown unchanged.
                case "CoordinateX":
				    if (this.Parent is OBRAVOCrossArm)
					    return null;
                    if (this.Parent is OBRAVOPole)
                    {
                        // On a pole with Side "Tip", X is marked not applicable.
                        if (this.GetValueString("Side") == "Tip")
                            return AttrModNA (null) ;
                    }
                    break;

                case "CoordinateZ":
                    if (this.Parent is OBRAVOCrossArm)
                    {
                        if (this.GetValueString("Type") == "Suspension") 
                            return AttrModNA (null) ;
                        else if (this.Parent.TypeString == "Pole Extension") {
                            return new OBRAVOElement.AttributeDisplayModification() {
                                cDisplayedUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS
                            } ;
                        }
                        else
                            return AttrModNA (null) ;
                    }
                    break;
            }
            return null;
		}

		// ---------------------------------------------
		public override bool FilterEnumValue (OBRAVOGridModel.Attribute pAttribute, string pValue)
		{
			switch (pAttribute.cAttrName)
			{
				case "Side":
				if (this.Parent is OBRAVOPole) {
				// Only for a pole parent: the method returns true for any Side value other than
				// these five names, and false for everything else.
				if (pValue != "Tip"  &&  pValue != "Curb"  &&  pValue != "Field"  &&  pValue != "Street"  &&  pValue != "Inline")
					return true ;
				}
				break;
			}
			
			return false ;
		}

        // ---------------------------------------------
        // parent is pole and side == "Tip"
        public bool SnapToPoleTip ()
        {
            // Ensures the element sits at the top of the pole: Z equals the full pole length and X
            // stays within the tip radius. Returns true if either coordinate moved.
            bool lChanged = false ;
            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOPole))
                throw new System.Exception ("Cannot snap junction to pole tip.  Parent is not a OBRAVOPole") ;
            
			// Position the junction at pole tip...
			OBRAVOPole lPole = (OBRAVOPole)this.Parent ;
			double lPoleLen = lPole.TotalLength ;
			// The radius is taken at a distance equal to the total length, which is the radius at
			// the tip.
			double lRadiusAtTip = lPole.RadiusAtDistanceFromButt (lPoleLen) ;
			
			// Adjust coordinate X to maintain radial alignment with added junction ...
			double lCoordX = this.CoordinateX ;
			// X is clamped to plus or minus the tip radius. For example, with a radius of 4, an X
			// of 6 becomes 4, an X of -6 becomes -4, and 2 is left alone.
			if (lCoordX > lRadiusAtTip) {
				this.CoordinateX = lRadiusAtTip ;
				lChanged = true ;
			}
			if (lCoordX < -lRadiusAtTip) {
				this.CoordinateX = -lRadiusAtTip ;
				lChanged = true ;
			}
			
			// Adjust coordinate Z to match pole's length...
			if (this.CoordinateZ != lPoleLen) {
				this.CoordinateZ = lPoleLen ;
				lChanged = true ;
			}
			
            return lChanged ;
        }
		
        // ---------------------------------------------
        // parent is pole and side != "Tip"
        private bool SnapToPoleSide ()
        {
            // Places the element down the side of the pole: Z is clamped to the legal band and X
            // is set to the pole radius at that height. Returns true if anything changed.
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOPole))
                throw new System.Exception ("Cannot snap junction to pole.  Parent is not a OBRAVOPole") ;
            
			// Position the junction on the pole...
			OBRAVOPole lPole = (OBRAVOPole)this.Parent ;
			double lPoleLen = lPole.TotalLength ;
			// The lowest legal height is 18 inches above the setting depth, measured from the
			// butt. With a setting depth of 72 inches, any Z below 90 becomes 90.
			double lOutOfGround = lPole.SettingDepth + 18.0 ;
            // Adjust coordinate Z to be legal given out of ground setting and pole length...
			double lCoordZ = this.CoordinateZ ;
			if (lCoordZ > lPoleLen) {
				this.CoordinateZ = lPoleLen ;
				lChanged = true ;
			}
			else if (lCoordZ < lOutOfGround) {
				this.CoordinateZ = lOutOfGround ;
				lChanged = true ;
			}
			
			// Adjust coordinate X to maintain radial alignment with added junction ...
			double lRadiusAtCoordZ = lPole.RadiusAtDistanceFromButt (this.CoordinateZ) ;
			// X is set to the radius at the final Z, not just clamped. This puts the element on
			// the pole surface, and X changes whenever the taper gives a new radius.
			if( this.CoordinateX != lRadiusAtCoordZ)
			{
				this.CoordinateX = lRadiusAtCoordZ ;
				lChanged = true ;
			}
			
            return lChanged ;
        }
		
        // ---------------------------------------------
        private bool SnapToLegalCrossArmLength ()
        {
            // Clamps X to the span of the parent crossarm, shifted by the arm's lateral offset.
            // Returns true if X moved.
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm length.  Parent is not a OBRAVOCrossArm") ;
            
			// Position the junction within crossarm limits...
			OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;
			
			// Adjust coordinate X to within crossarm limits ...
			double lMinX, lMaxX ;
			double lCoordX = this.CoordinateX ;
			
			// A centered arm spans half its length each way: a 96-inch arm allows -48 to 48. An
			// "Offset" arm runs from -5 to twice the half length, so the same arm allows -5 to 96.
			bool lOffset = lCrossArm.TypeString == "Offset";
            // default is CenterArm, full length...
			lMinX = -lCrossArm.LengthInInches/2.0 ;
			lMaxX = lCrossArm.LengthInInches/2.0 ;

            if (lOffset){
                lMinX = -5.0 ;
                lMaxX *= 2.0 ;
            }

			// Lateral offset of this crossarm...
			double lOffsetX = lCrossArm.LateralOffset ;
			// Both limits are shifted by the arm's lateral offset. With an offset of 10, the
			// 96-inch centered arm allows -38 to 58.
			lMinX += lOffsetX ;
			lMaxX += lOffsetX ;
			
			if (lCoordX > lMaxX) {
				this.CoordinateX = lMaxX ;
				lChanged = true ;
			}
			else if (lCoordX < lMinX) {
				this.CoordinateX = lMinX ;
				lChanged = true ;
			}
			
            return lChanged ;
        }

        // ---------------------------------------------
        private bool SnapToGullArmTip ()
        {
            // Fixes the element at the end of a gull arm: Z is set to the arm height minus half
            // its depth, and X is set to the arm's end. Returns true if either coordinate moved.
            bool lChanged = false ;

            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm.  Parent is not a OBRAVOCrossArm") ;
            
            OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;

            // Adjust coordinate Z...
            double lCoordZ = lCrossArm.HeightInInches - lCrossArm.DepthInInches / 2.0 ;
            if (this.CoordinateZ != lCoordZ) {
                this.CoordinateZ = lCoordZ ;
                lChanged = true ;
            }
            
            // Adjust coordinate X...
            double lCoordX = this.CoordinateX ;
            string lType = lCrossArm.TypeString ;
            OBRAVOMain.DebugAssert (lType.EndsWith ("Gull")) ;
            
            double lLength = lCrossArm.LengthInInches ;
            // A "Half" gull arm has one end, at X equal to the full length.
            if (lType.StartsWith ("Half")) 
            {
                if (lCoordX != lLength) {
                    this.CoordinateX = lLength ;
                    lChanged = true ;
                }
            }
            else {
                // A full gull arm has two ends, at plus and minus half the length, and the side
                // follows the current sign of X. For a 60-inch arm, an X of -12 becomes -30, while
                // 0 or any positive X becomes 30.
                lLength /= 2.0 ;
                if (Math.Abs (lCoordX) != lLength) {
				    if (lCoordX < 0.0)
					    this.CoordinateX = -lLength ;
				    else
					    this.CoordinateX = lLength ;
				    lChanged = true ;
			    }
            }
            
            return lChanged;    
        }

        // ---------------------------------------------
        private bool SnapToCrossArmTop ()
        {
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm.  Parent is not a OBRAVOCrossArm") ;
            
			// Position the junction on the crossarm...
			OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;
            
            // Gull arms...
            if (lCrossArm.TypeString.EndsWith ("Gull")) {                
                // Gull arms override the top-of-arm height and the length clamp entirely.
                return SnapToGullArmTip() ;
            }

            // Standard crossarm...
            double lDefaultZ = lCrossArm.HeightInInches / 2.0 ;

			// Adjust coordinate Z appropriately ...
			double lCoordZ = this.CoordinateZ ;
			if (lCoordZ != lDefaultZ) {
				this.CoordinateZ = lDefaultZ ;
				lChanged = true ;
			}
			
            // Remaining part common to position on top or bottom of crossarm...
            if (this.SnapToLegalCrossArmLength ())
                lChanged = true ;
            
            return lChanged;
        }
		
        // ---------------------------------------------
        private bool SnapToCrossArmBottom ()
        {
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm.  Parent is not a OBRAVOCrossArm") ;
            
			// Position the junction on the crossarm...
			OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;
            
            // Gull arms...
            if (lCrossArm.TypeString.EndsWith ("Gull")) {
                // Gull arms are handled the same way whichever face was asked for.
                return SnapToGullArmTip() ;
            }

			// Adjust coordinate Z appropriately ...
			double lDefaultZ = lCrossArm.HeightInInches / 2.0 ;
			double lCoordZ = this.CoordinateZ ;
			if (lCoordZ != lDefaultZ) {
				this.CoordinateZ = -lDefaultZ ;
				lChanged = true ;
			}
			
            // Remaining part common to position on top or bottom of crossarm...
            if (this.SnapToLegalCrossArmLength ()) {
                lChanged = true ;
            }
            
            return lChanged ;
        }
        
        // ---------------------------------------------
        private bool SnapToPoleExtension ()
        {
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm.  Parent is not a OBRAVOCrossArm") ;
            
			// Position the junction on the crossarm...
			OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;

			// Extension can be mounted anywhere along its length...
            double lMaxZ, lMinZ, lCoordZ, lNewZ ;
			lMaxZ = lMinZ = lCrossArm.HeightInInches / 2.0 ;
			lMinZ = -lMinZ ;

			// Adjust coordinate Z to reside within limits ...
			lCoordZ = this.CoordinateZ ;
			lNewZ = Math.Min (lMaxZ, Math.Max (lMinZ, lCoordZ)) ;
			if (lCoordZ != lNewZ) {
				this.CoordinateZ = lNewZ ;
				lChanged = true ;
			}
			
            return lChanged ;
        }
        
        // ---------------------------------------------
        public bool SnapToCrossArmFace ()
        {
            // Places the element at Z 0 with a rotation of 0 relative to the arm, then clamps X
            // along the arm. Any one of the three changes makes the result true.
            bool lChanged = false ;

            OBRAVOMain.DebugAssert (this.Parent != null) ;
            if (!(this.Parent is OBRAVOCrossArm))
                throw new System.Exception ("Cannot snap junction to crossarm.  Parent is not a OBRAVOCrossArm") ;
            
			// Position the junction on the crossarm...
			OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)this.Parent ;
            
			// Adjust coordinate Z appropriately ...
			double lProposedZ ;
			lProposedZ = 0.0 ;
			double lCoordZ = this.CoordinateZ ;
			if (lCoordZ != lProposedZ) {
				this.CoordinateZ = -lProposedZ ;
				lChanged = true ;
			}
			
			// Adjust coordinate A, as may have changed flipping between top and bottom...
			double lCoordA = this.CoordinateA ;
			double lCrossArmA = 0.0 ;
			if (lCoordA != lCrossArmA) {
				this.CoordinateA = lCrossArmA ;
				lChanged = true ;
			}
            
            // Remaining part common to position on top or bottom of crossarm...
            if (this.SnapToLegalCrossArmLength ()){
                lChanged = true ;
            }
            
            return lChanged ;
         }

        // ---------------------------------------------
        public bool SnapToParent ()
        {
            bool lChanged ;
            
			lChanged = false ;
			
			// No parent or a catalog-folder parent means there is nothing to constrain, so nothing
			// changes.
			if (this.Parent == null)
				return lChanged ;
            
            if (this.Parent is OBRAVOCatalogFolder)
                return lChanged ;

            // Handle constraints based on type of parent...
            string lSide = this.GetValueString ("Side") ;
            if (this.Parent is OBRAVOPole) {
                // Insulators on the pole tip get treated differently than down the side of the pole...
                if (lSide == "Tip") {
                    return SnapToPoleTip () ;
                }
                else {
                    return SnapToPoleSide () ;
                }
            } 
            else if (this.Parent is OBRAVOCrossArm) {
                // On a crossarm, Side values other than "Top" and "Bottom" go to
                // SnapToCrossArmFace. A parent of any other type leaves the coordinates unchanged.
                switch (lSide) {
                    case "Top":
                        return SnapToCrossArmBottom () ;
                    
                    case "Bottom":
                        return SnapToCrossArmTop () ;

                    default:
                        return SnapToCrossArmFace () ;
                }
            }
            return lChanged ;
        }

        // ---------------------------------------------
        public override bool ConstrainCoordinates (string pPrimaryAttribute)
        {
            // Deal with errors, as sometimes rapidly changing coordinates via tracker (especially Z,
            // can inadvertently fool us into doing a re-sort of the list while we are adjusting coordinates)...
            try {
                // The snap routines throw when the parent type does not match. Any exception here
                // is absorbed and reported as no change, so callers never see it.
                return this.SnapToParent () ;
            }
            catch {
            }
            return false ;
        }

        // ---------------------------------------------
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Just for starters...  isnt really a wind area calculation...
            double lWindArea;
            // The wind area is taken as twice the width; for a 3-inch width the element alone
            // contributes 6. Children add their own areas when asked.
            lWindArea = this.WidthInInches * 2;
            
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement lChild in this.Children)
                {
                    lWindArea += lChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lWindArea;
		}
		
		// ---------------------------------------------
		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
			// The Weight attribute plus, when requested, each child's weight added recursively.
			double lWeightInLbs = GetValueDouble("Weight");
			
			if (pIncludeChildren) {
				foreach (OBRAVOElement lChild in this.Children) {
					lWeightInLbs += lChild.ElementWeightInLbs (pLAC, pIncludeChildren);
                }
			}
			
			return lWeightInLbs;
		}
		
        // ---------------------------------------------
        public Point3D GetStalkOriginInRealWorldCoordinates (double rot, bool pSecondPass)
        {
            OBRAVOMain.DebugAssert (Parent != null) ;

            // For a pole parent the origin is found by turning CoordinateX around the pole axis. Y
            // is the raw Z coordinate, measured from the butt.
            if (this.Parent is OBRAVOPole)
            {
                string lSide = GetValueString("Side");

                // Street turns the angle back a quarter turn, Curb and Field turn it forward a
                // quarter turn, and every other Side value turns it a half turn.
                if( lSide == "Street") 
                    rot -= Math.PI/2.0 ;
                else if( lSide == "Curb" || lSide == "Field") 
                    rot += Math.PI/2.0 ;
                else
                    rot += Math.PI ;
                
                double lRotX = Math.Sin(rot) ;
                double lRotZ = Math.Cos(rot) ;

                double c = CoordinateX;
                // With rot 0 and Side "Inline", rot becomes pi, giving X 0 and Z equal to
                // -CoordinateX. With "Street", rot is -pi/2, giving X equal to CoordinateX and Z
                // 0.
                double rX = -lRotX * c;
                double rZ = lRotZ * c;
                double h = CoordinateZ;
                return new Point3D(rX, h, rZ);
            }

            if (Parent is OBRAVOCrossArm) 
            {
                OBRAVOCrossArm lCrossArm = (OBRAVOCrossArm)Parent ;

                double lAdjRotation = rot ;
                
				string lCrossArmType = lCrossArm.GetValueString ("Type") ;
				// On arm types whose name starts with "Stand", the arm's own standoff geometry
				// supplies the stalk origin, and the element's coordinates are not used.
				if (lCrossArmType.StartsWith ("Stand")) {
					Point3D lStandoffOrigin, lStalkOrigin ;
					lCrossArm.StandoffCoordinates (out lStandoffOrigin, out lStalkOrigin) ;
					return lStalkOrigin ;
				}
				else if (lCrossArmType == "Pole Extension") 
				{
					string lSide = GetValueString("Side");
					
					if( lSide == "Street") 
						lAdjRotation -= Math.PI/2.0 ;
					else if( lSide == "Curb" || lSide == "Field") 
						lAdjRotation += Math.PI/2.0 ;
					else
						lAdjRotation += Math.PI ;
					
					double lRotX = Math.Sin(lAdjRotation) ;
					double lRotZ = Math.Cos(lAdjRotation) ;

					double lPosX = CoordinateX;
					double lX = -lRotX * lPosX;
					double lZ = lRotZ * lPosX;
					// A pole extension uses the same side rotation as a pole. Its height is the
					// element's Z plus the extension's real-world height from the butt.
					double lCoordZ = CoordinateZ + lCrossArm.GetRealWorldHeightFromButt();
					return new Point3D (lX, lCoordZ, lZ);
				}
                
                // On other arms the stalk sits at half the arm height, or at arm height minus half
                // the depth for gull arms, matching the snap routines.
                double lArmZ = lCrossArm.HeightInInches / 2 ;
                if (lCrossArm.TypeString.EndsWith ("Gull")) 
                {
                    lArmZ = lCrossArm.HeightInInches - lCrossArm.DepthInInches/2 ;
                }
                
                string lDepth = GetValueString("Side");
                
                double lRotation = CoordinateA ;
                int lArmCount = lCrossArm.GetValueInt ("Count") ;
                
                double lCoordX = CoordinateX ;
                // The radial position starts as the negated CoordinateX of the crossarm.
                double lRadialZ = -lCrossArm.CoordinateX ;

                // For double arms the radial position flips when the element rotation lies
                // strictly between pi/2 and 3pi/2. It flips again for Side "Back", so the two
                // flips cancel when both apply.
                if (lArmCount == 2) {
                    if (lRotation > Math.PI / 2.0 && lRotation < Math.PI * 1.5)
						lRadialZ *= -1.0 ;

                    if (lDepth == "Back")
                        lRadialZ *= -1.0 ;
                }
                                
				Point3D lStalkOriginOnArm = new Point3D (lCoordX, lArmZ, lRadialZ) ;
				
				// Order matters: the point is rolled by the arm's Tilt in arm space first, then
				// raised by the arm's height, then yawed by the arm's real-world rotation. Raising
				// it before rolling would tilt it around the wrong pivot.
				OBRAVO3DPointRoll lRoller = new OBRAVO3DPointRoll (lCrossArm.GetValueDouble("Tilt")) ;
				lStalkOriginOnArm = lRoller.RotatedPoint (lStalkOriginOnArm) ;


				double lBeforeYawY = lCrossArm.GetRealWorldHeightFromButt() ;
				lStalkOriginOnArm.Y += lBeforeYawY ;

				double lArmRotation = lCrossArm.GetRealWorldCoordinateA () ;
				OBRAVO3DPointYaw lYaw = new OBRAVO3DPointYaw (lArmRotation) ;
				
				Point3D lStalkOriginAfterYaw = lYaw.RotatedPoint (lStalkOriginOnArm) ;
				return lStalkOriginAfterYaw ;
            }

			// On a node parent, the node's viewport coordinate is used as it stands. Any other
			// parent type throws.
			if (this.Parent is OBRAVONode)
				return (Parent as OBRAVONode).GetViewportCoordinate () ;

			throw new System.Exception ("Unexpected parent type for junction.") ;
        }

		public override double GetRealWorldHeightFromButt() 
		{ 
			// Height is the Y of the stalk origin at the element's own real-world rotation, so
			// snap changes to Z or to the arm feed straight into it.
			return GetStalkOriginInRealWorldCoordinates (this.GetRealWorldCoordinateA(), false).Y;
		}

        // ---------------------------------------------
        public Point3D GetTipInRealWorldCoordinates ()
        {
            // The angle here is relative to the main structure's LineOfLead. This overload is the
            // one SnapNodeToJunction uses to place the bound node.
            double lAngle = GetRealWorldCoordinateA () - GetMainStructure().GetValueDouble ("LineOfLead") ;
            Point3D lBaseCoordinate = GetStalkOriginInRealWorldCoordinates (lAngle, false) ;
            return GetTipInRealWorldCoordinates (lBaseCoordinate, lAngle) ;
        }

        private Point3D GetTipInRealWorldCoordinates (Point3D baseCoordinate, double angle)
        {
            Point3D lRetVal = new Point3D(baseCoordinate.X, baseCoordinate.Y, baseCoordinate.Z);

            string lDepth = GetValueString("Side");

            // Side adds a quarter turn forward for Street and a quarter turn back for Curb or
            // Field. Other values keep the angle as given.
            if (lDepth == "Street") 
				angle += Math.PI / 2.0;
			else if (lDepth == "Curb"  ||  lDepth == "Field")
				angle -= Math.PI / 2.0;

            if (Parent is OBRAVOPole)
            {
				// The tip sits half the width plus one inch from the origin; a width of 3 gives
				// 2.5 inches. With angle 0 it moves only in -Z. Parents other than poles and
				// crossarms get the origin back unchanged.
				double lOffset = WidthInInches / 2.0 + 1.0 ;
				lRetVal.X += Math.Sin (angle) * lOffset ;
				lRetVal.Z -= Math.Cos (angle) * lOffset ;
			}
			else if (Parent is OBRAVOCrossArm)
			{
				double lOffset = WidthInInches / 2.0 + 1.0 ;
				lRetVal.X += Math.Sin (angle) * lOffset ;
				lRetVal.Z -= Math.Cos (angle) * lOffset ;
			}
            return lRetVal ;
        }

        // --------------------------------------------
        private void Rotate (ref double pX, ref double pY, double pAngle)
        {
            double lSin = Math.Sin (pAngle) ;
            double lCos = Math.Cos (pAngle) ;
            
            double lX = lCos * pX - lSin * pY ;
            double lY = lSin * pX + lCos * pY ;

            pX = lX ;
            pY = lY ;
        }

        // --------------------------------------------
        public override void AddMesh3D (Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
			// Hidden elements add nothing, and neither do their children, because the child loop
			// is skipped as well.
			if (!FilterShow)
				return;
			
			// The mesh uses the element's own real-world rotation, without the LineOfLead
			// subtraction that the public tip method applies.
			double lAngle = GetRealWorldCoordinateA();
			Point3D lBaseCoordinate = GetStalkOriginInRealWorldCoordinates(lAngle, false) ;

            Point3D lHighCoordinate = GetTipInRealWorldCoordinates(lBaseCoordinate, lAngle);
			
			double lRealWidth = GetValueDouble("WidthInInches");
			// Hack to make insulators a bit more visible in the 3d view...
			lRealWidth = Math.Max (1.5, lRealWidth) ;
			
            OBRAVOMeshHelper lMeshHelper = new OBRAVOMeshHelper (pPoleTiltDirection, pPoleTiltAmountInRadians, 
										pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            // Position mesh points at global origin, with unit measurement in inches...
            int lSegments = 6 ;
            // A six-sided cylinder capped at both ends is drawn from the stalk origin to the tip,
            // so its length is half the width plus one inch.
            MeshGeometry3D lInsMeshGeometry = lMeshHelper.Cylinder (lSegments, lRealWidth, lRealWidth, lBaseCoordinate, lHighCoordinate, true /* cap top */, true /* cap bottom */) ;

			DiffuseMaterial lInsulatorMaterial = new DiffuseMaterial (System.Windows.Media.Brushes.Silver) ;

			GeometryModel3D lInsModel ;
			// Highlighting changes only the material attached to the model. The plain silver
			// material is still recorded in DisplayedMaterials either way.
			if( Highlighted)
                lInsModel = new GeometryModel3D( lInsMeshGeometry, GetHighlightMaterial()) ;
            else
                lInsModel = new GeometryModel3D( lInsMeshGeometry, lInsulatorMaterial) ;    

			// The model is recorded in this element's display lists as well as added to the
			// caller's group.
			DisplayedGeometries.Add (lInsModel) ;
			DisplayedMaterials.Add (lInsulatorMaterial) ;
            pGroup.Children.Add (lInsModel) ;
			
			// Add mesh for children...
			foreach (OBRAVOElement lChild in this.Children) {
				lChild.AddMesh3D (pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth) ;
			}
			
			return ;
		}
		
		// --------------------------------------------
		public override void AddLabels3D (Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, 
				double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{		
			// Labels come only from children. This element adds none of its own, and hidden
			// elements skip their children too.
			if (!FilterShow)
				return;
			
			foreach (OBRAVOElement lChild in this.Children) {
				lChild.AddLabels3D (pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth) ;
			}
			
			return ;
		}
		
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
			// Minimum Meaningful Values              
            pElementInfo.Description = this.DescriptionString;
            pElementInfo.Type = this.GetSchemaKey();
			pElementInfo.SubType = "";
			pElementInfo.Owner = GetValueString("Owner");
            // Attach height is the real-world height from the butt minus the bury depth taken from
            // the load info, converted from inches to feet or meters.
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(this.GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.CoordinateX);

            Point3D lJunctionOrigin = GetStalkOriginInRealWorldCoordinates (GetRealWorldCoordinateA(), false) ;
            double poleRadiusAtAttach = GetPole().RadiusAtDistanceFromButt(GetRealWorldHeightFromButt());
            // The gap is the horizontal distance from the pole axis to the stalk origin, minus the
            // pole radius at that height. An origin at X 3 and Z 4 is 5 inches out, so a radius of
            // 4 leaves a 1-inch gap.
            double gapToPole = Math.Sqrt(Math.Pow(lJunctionOrigin.X, 2) + Math.Pow(lJunctionOrigin.Z, 2)) - poleRadiusAtAttach;
            pElementInfo.GapToPole = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(gapToPole);

            // The offset angle comes from the origin's X and negated Z, converted from radians to
            // degrees.
            double lOffsetAngle = LoadComponent.GetVectorAngle(lJunctionOrigin.X, -lJunctionOrigin.Z, 0, 0) * 180.0 / Math.PI;
            pElementInfo.OffsetAngle = lOffsetAngle;
            pElementInfo.RotateAngle = (CoordinateA * 180.0) / Math.PI;
            pElementInfo.InclineAngle = 0;

            pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));
            pElementInfo.UnitHeight = 0.0;
            pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.WidthInInches);
            pElementInfo.UnitDiameter = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.WidthInInches);
            pElementInfo.UnitLength = 0.0;
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor() ;

            double lLoadAngle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
            List<ForceSummary> lForceSummaries = pPoleLoadInfo.GetForceSummariesForElement (this);

            // Vertical stress and load are added to whatever the report item already holds, while
            // bending stress replaces it. Total stress is then recomputed from both.
            pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(lForceSummaries, 0.0));
            pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(lForceSummaries));
			pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa (pPoleLoadInfo.ResolveToReportingAngle (pPoleLoadInfo.ComponentBendingStressPsiAtGL (this))) ;
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;
			
			foreach (ForceSummary lForceSummary in lForceSummaries) 
			{
				double lMoment = pPoleLoadInfo.ResolveToReportingAngle (lForceSummary.cOffsetBendingLoadComponent);
				// Gravity, tension and wind components are multiplied by the force height above
				// ground in inches divided by 12, which gives foot-pounds. The offset bending
				// component is used as it comes.
				double lGravityMoment = pPoleLoadInfo.ResolveToReportingAngle (lForceSummary.cGravityLoadComponent) * lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;
				double lTensionMoment = pPoleLoadInfo.ResolveToReportingAngle (lForceSummary.cTensionLoadComponent) * lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;
				double lWindMoment = pPoleLoadInfo.ResolveToReportingAngle (lForceSummary.cWindLoadComponent) * lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;

				pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (lGravityMoment) ;
				pElementInfo.MomentFromOffset  += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (lMoment) ;
				pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (lTensionMoment) ;
				pElementInfo.MomentFromWind    += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (lWindMoment) ;
				
				// The sum at ground level adds all four moments of each force summary after
				// converting each one to reporting units.
				pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (lTensionMoment + lMoment + lGravityMoment + lWindMoment) ;
				
				double lShear = pPoleLoadInfo.ResolveToReportingAngle (lForceSummary) ;
				pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons (lShear) ;
			}
			
			// Construct percent as double...
			double lAppliedMomentAtGL = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (pPoleLoadInfo.MaximumCapacityUtilization().cMoment) ;
			// Percent of the applied moment compares this element's moment sum with the moment at
			// the pole's maximum capacity utilization.
			pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / lAppliedMomentAtGL) ;
            
            double lCapacityAtGL = ReportItems.ReportingUnitsConversion.PsiOrKpa (pPoleLoadInfo.AllowableBendingStressPsiAtHeight (0.0)) ;
			// The two capacity percentages use the allowable bending stress and the bending moment
			// capacity, both taken at height 0, the ground line.
			pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / lCapacityAtGL) ;

			double lCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters (pPoleLoadInfo.BendingMomentCapacityAtHeight (0.0)) ;
			pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / lCapacity) ;
            
            return true;
        }
    }
}
