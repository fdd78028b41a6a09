/*
 * A lattice node element in the element tree: it holds a point position in inches, finds its names
 * from its ancestors, adds up the wind area and weight of its children, and draws itself as a
 * sphere. BuildSchema registers the attributes that the X/Y/Z, Name, merge and rendering
 * properties read back through GetValue and SetValue. The naming methods climb to the enclosing
 * PPLLatticeSection and compare names against every node that section returns.
 * SetPositionToJunctionNode records a junction and writes model coordinates back to local ones.
 * AddMesh3D uses that junction state to pick the sphere colour and places the sphere with
 * GetViewportCoordinate, which adds the section height and rotates by the structure's line of
 * lead.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Media.Media3D;
using ZedGraph;
using PPL_CorvusImageViewer;
using System.Windows.Forms;
using static LanlaNex.ReportItems;


namespace LanlaNex
  {
  /// <summary>
  /// A point inside a lattice section that can carry constraints, insulators, loads, notes and
  /// links as children, and that contributes no wind area or weight of its own.
  /// </summary>
  public class PPLNode : PPLElement
    {
    /// <summary>
    /// The object name under which BuildSchema registers the node attributes; GetSchemaKey returns
    /// it.
    /// </summary>
    public static string SchemaKey = "Node";

    public PriteNex.Node cFEM_NodeCached = null;

    /// <summary>
    /// The default Name given by the schema; MakeNodeNameUnique treats a node still holding exactly
    /// this string as unnamed and uses the "Nd" prefix for it.
    /// </summary>
    private const string cDefaultNodeName = "<tbd>";
    /// <summary>
    /// Set by SetPositionToJunctionNode and cleared by ResetJunction; when it is non-null,
    /// IsJunctionNode is true and AddMesh3D draws the sphere red.
    /// </summary>
    private PPLJunctionNode cJunction = null;

    /// <summary>
    /// Get a list of nodes that create forces
    /// </summary>
    public List<PPLElement> GetFroceGeneratingChildren()
      {
      // Only direct PPLInsulator children count; the method returns null instead of an empty list
      // when there are none, so callers must check for null.
      List<PPLElement> lNodes = null;
      foreach (PPLElement lChild in Children)
        {
        if (lChild is PPLInsulator)
          {
          if (lNodes == null)
            lNodes = new List<PPLElement>();
          lNodes.Add(lChild);
          }
        }
      return lNodes;
      }

    /// <summary>
    /// The node itself adds 0; with pIncludeChildren set, each child's area is added, and each
    /// child is passed the same flag so it can recurse. With the flag false the result is always
    /// 0.0.
    /// </summary>
    public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
      {
      // we have no wind area: things that we connect to do,however, but nothing we can calculate yet...
      double lArea = 0.0;
      if (pIncludeChildren)
        {
        // but maybe some children do have wind area...
        foreach (PPLElement lChild in this.Children)
          {
          lArea +=   lChild.ProjectedWindArea(pLAC, pIncludeChildren);
          }
        }
      return lArea;
      }

    /// <returns>Must return 0.0 if pIncludeChildren = false;</returns>
    public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
    {
        // we have no wind area: things that we connect to do,however, but nothing we can calculate yet...
        double lArea = 0.0;
        // This sums the children's weights, and returns 0 when
        // pIncludeChildren is false.
        if (pIncludeChildren)
        {
            // but maybe some children do have weight...
            foreach (PPLElement lChild in this.Children)
            {
                // The local named lArea holds pounds here; the children's weights are summed in
                // the same way as the wind area above.
                lArea += lChild.ElementWeightInLbs(pLAC, pIncludeChildren);
            }
        }
        return lArea;
    }


    /// <returns>Return OK if the user has completed the dialog.  Caller should then update the schema with the appropriate issue lists.  Cancel if the user pressed cancel.</returns>
    public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
      {
      // Tag starts as this node and the form may replace it; only an OK result that still leaves a
      // PPLNode in Tag renames the node and returns OK. Every other outcome returns Cancel. The
      // form is disposed by the using block on each path.
      using (PPLNewElementForm lForm = new PPLNewElementForm(pParentWindow, this, pCreate))
        {
        pParentWindow.SetToolFormPosition(lForm, false);
        lForm.Tag = this;
        if (lForm.ShowDialog() == DialogResult.OK)
          {
          if (lForm.Tag is PPLNode )
            {
            MakeNodeNameUnique();
            return DialogResult.OK;
            }
          else
            {
            return DialogResult.Cancel;
            }
          }
        return DialogResult.Cancel;
        }
      }

    /// <summary>
    /// A copy made from an original starts with the original's name, so it is renamed to avoid a
    /// duplicate inside its lattice section.
    /// </summary>
    public override void PostCreateFromOriginal(PPLMain pParentWindow)
      {
      MakeNodeNameUnique();
      }

    public override string GetSchemaKey()
      {
      return PPLNode.SchemaKey;
      }

    /// <summary>
    /// Registers the five child types a node may hold: constraints, insulators, loads, notes and
    /// linked URIs.
    /// </summary>
    public PPLNode(PPLSchema pSchema) : base(pSchema)
      {
      LegalChildren_Add(typeof(PPLNodeConstraint));
      LegalChildren_Add(typeof(PPLInsulator));
      LegalChildren_Add(typeof(PPLNodeLoad));
      LegalChildren_Add(typeof(PPLNotes));
      LegalChildren_Add(typeof(PPLLinkedURI));
      }


    
    /// <summary>
    /// The base class reads or writes the attributes first; only when loading is
    /// ConstrainCoordinates then called. In this class that override returns false without changing
    /// anything.
    /// </summary>
    public override void Serialize(PPLSerializer pSerializer)
      {
      base.Serialize(pSerializer);

      // fix up the mess from x,y,z -> coord x, coord y, coord z
      if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
        {
        ConstrainCoordinates(string.Empty);
        }
      }

    public override bool HideGridAttribute(string pAttrName)
      {
      return false;
      }

    /// <summary>
    /// Render-diameter and render-load attributes are shown as not applicable while
    /// OverrideRendering is No, so the node follows an ancestor's setting. Returning null leaves
    /// the display of every other attribute unchanged.
    /// </summary>
    public override PPLElement.AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
      {
      // some special handling:
      //    if the rendering diameters are to be determined by some parent item (i.e., the node is render by the structure or section) then do so
      if (pAttribute.cAttrName.EndsWith("RenderDiam") || pAttribute.cAttrName.StartsWith("RenderLoad"))
        {
        if (GetValueBoolean("OverrideRendering") == false)
          {
          return AttrModNA();
          }
        }
      return null;
      }


    /// <summary>
    /// Each get builds a new Point3D, so changing the returned value does not move the node; the
    /// setter writes the three coordinates one by one.
    /// </summary>
    public Point3D Location
      {
      get { return new Point3D(X,Y,Z); }
      set
        {
        X = value.X;
        Y = value.Y;
        Z = value.Z;
        }
      }

    /// <summary>
    /// Straight-line distance in stored units (inches); for example, nodes at (0,0,0) and (3,4,0)
    /// are 5 apart.
    /// </summary>
    public double DistanceTo(PPLNode pOtherNode)
      {
      double lDeltaX = X - pOtherNode.X;
      double lDeltaY = Y - pOtherNode.Y;
      double lDeltaZ = Z - pOtherNode.Z;

      return Math.Sqrt(lDeltaX*lDeltaX + lDeltaY*lDeltaY + lDeltaZ*lDeltaZ);
      }

    /// <summary>
    /// X, Y and Z are aliases for CoordinateX, CoordinateY and CoordinateZ, which the schema stores
    /// in inches.
    /// </summary>
    public double X 
      {
      get { return this.CoordinateX; }
      set { this.CoordinateX = value; }
      }
    public double Y
      {
      get { return this.CoordinateY; }
      set {  this.CoordinateY = value; }
      }
    public double Z
      {
      get { return this.CoordinateZ; }
      set { this.CoordinateZ = value; }
      }

    /// <summary>
    /// Create the portion of the schema that pertains to the Node
    /// </summary>
    public static void BuildSchema(PPLGridModel pModel)
      {
      // Builds the grid definition for the "Node" object; the attribute names given here are the
      // strings the properties below read back.
      PPLGridModel.Object lObj = new PPLGridModel.Object();
      lObj.cObjectName = PPLNode.SchemaKey;
      lObj.cLabelColor = Color.Crimson;

      PPLGridModel.Attribute lDescr = lObj.AddAttrDef("Description", "Description of the node",
                                                      PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
      lDescr.DisplayedName = "Description";
      lDescr.cDefaultValue = "Node";

      PPLGridModel.Attribute lName = lObj.AddAttrDef("Name", "Name of the node",
                                                      PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
      lName.DisplayedName = "Name";
      lName.cDefaultValue = cDefaultNodeName;

      // Coordinates are stored in inches but shown in feet or meters; X and Y are measured from
      // the center and Z from the section.
      PPLGridModel.Attribute lX = lObj.AddAttrDef("CoordinateX", "Node X relative to center",
        PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
      lX.DisplayedName = "X Coord (ft)";
      lX.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
      lX.cTrackingRate = 0.25;
      lX.cDefaultValue = "0";
      lX.cFormat = "0.00";


      PPLGridModel.Attribute lY = lObj.AddAttrDef("CoordinateY", "Node Y relative to center",
          PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
      lY.DisplayedName = "Y Coord (ft)";
      lY.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
      lY.cTrackingRate = 0.25;
      lY.cDefaultValue = "0";
      lY.cFormat = "0.00";

      PPLGridModel.Attribute lZ = lObj.AddAttrDef("CoordinateZ", "Node Z relative to section",
        PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
      lZ.DisplayedName = "Z Coord (ft)";
      lZ.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
      lZ.cTrackingRate = 0.25;
      lZ.cDefaultValue = "0";
      lZ.cFormat = "0.00";

      string lParameterAttributeGroup = "Parameters";
      PPLGridModel.Attribute lNodeRadius = lObj.AddAttrDef("NodeRadius", "Node radius (plate size)",
                                                      PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
      lNodeRadius.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
      lNodeRadius.cDefaultValue = "0";
      lNodeRadius.DisplayedName = "Node Radius (in)";
      lNodeRadius.cUnsigned = true;
      lNodeRadius.cFormat = "0.00";
      lNodeRadius.cGroup = lParameterAttributeGroup;
      

      // Shear strength is stored and shown in pounds or kilograms and defaults to 45000 lbs.
      PPLGridModel.Attribute lShearStrength = lObj.AddAttrDef("ShearStrength", "The shear strength of the node", 
                                                      PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
      lShearStrength.DisplayedName = "Shear Strength (lbs)";
      lShearStrength.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
      lShearStrength.cDefaultValue = "45000";
      lShearStrength.cFormat = "0";
      lShearStrength.cGroup = lParameterAttributeGroup;


      string lMergeNodesGroup = "Merge Nodes";
      PPLGridModel.Attribute lMergable = lObj.AddAttrDef("MergeNode", "Indicates if the node is to be merged with proximal nodes",
                                                      PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
      lMergable.cDefaultValue = "Yes";
      lMergable.DisplayedName = "Merge Nodes";
      lMergable.cGroup = lMergeNodesGroup;

      // The attribute name is spelled "MergeTollerance" and must match the string read by the
      // MergeTollerance property. It defaults to 2 inches.
      PPLGridModel.Attribute lMergeTol = lObj.AddAttrDef("MergeTollerance", "Max distance node is to be merged with proximal nodes",
                                                      PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
      lMergeTol.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
      lMergeTol.cDefaultValue = "2";
      lMergeTol.DisplayedName = "Merge Tollerance (in)";
      lMergeTol.cUnsigned = true;
      lMergeTol.cFormat = "0.000";
      lMergeTol.cGroup = lMergeNodesGroup;

      string lRenderingHeader = "Rendering";
      // Both ModifyAttributeDisplay and RenderDiam read this flag to decide whether this element's
      // NodeRenderDiam applies.
      PPLGridModel.Attribute lOverrideRendering = lObj.AddAttrDef("OverrideRendering", "Indicates if the rendering is controlled by this section",
                                                      PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
      lOverrideRendering.cDefaultValue = "No";
      lOverrideRendering.DisplayedName = "Override Rendering";
      lOverrideRendering.cGroup = lRenderingHeader;

      // The tracker limits the render diameter to 1 to 30 inches, with a default of 20; RenderDiam
      // also enforces a floor of 1 when it reads the value.
      PPLGridModel.Attribute lRenderDiam = lObj.AddAttrDef("NodeRenderDiam", "Node render diameter",
        PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
      lRenderDiam.DisplayedName = "Node Render (in)";
      lRenderDiam.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
      lRenderDiam.cTrackerRangeMin = 1;
      lRenderDiam.cTrackerRangeMax = 30;
      lRenderDiam.cUnsigned = true;
      lRenderDiam.cTrackingRate = 0.25;
      lRenderDiam.cDefaultValue = "20";
      lRenderDiam.cFormat = "0.00";
      lRenderDiam.cGroup = lRenderingHeader;
      pModel.cObjects.Add(PPLNode.SchemaKey, lObj);
      }

    /// <summary>
    /// The path to the node, constructed as 'latticegroup.sectionstatusname'
    /// </summary>
    public string Path
      {
      // Walks up from the parent and stops at the first PPLLatticeStructure, or at the root. Each
      // group or section with a non-empty name is put in front with a trailing dot, so the result
      // ends in "." and leaves out the node's own name. For example, section "S1" inside group "G"
      // gives "G.S1.".
      get
        {
        string lPath = string.Empty;
        PPLElement lParent = Parent;
        while (lParent != null)
          {
          if (lParent is PPLLatticeStructure) break;
          if (lParent is PPLLatticeGroup || lParent is PPLLatticeSection)
            {
            string lName = lParent.GetValueString("Name").Trim();
            if (lName != string.Empty)
              lPath = lName + "." + lPath;
            }
          lParent = lParent.Parent;
          }
        return lPath;
        }
      } 



    /// <summary>
    /// Uses the Name, or the description when the name is blank, followed by coordinates converted
    /// from inches with two decimals, the unit label and flags. For example, "Nd3" at (120,0,240)
    /// in feet mode shows "Nd3  10.00,0.00,20.00" plus the label.
    /// </summary>
    public override string SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE pMode)
      {
      string lCoords = ReportingUnitsConversion.InchesAsFeetOrMeters(CoordinateX).ToString("0.00") + "," + ReportingUnitsConversion.InchesAsFeetOrMeters(CoordinateY).ToString("0.00")
          + "," + ReportingUnitsConversion.InchesAsFeetOrMeters(CoordinateZ).ToString("0.00");
      
      string lName = GetValueString("Name");
      if (lName.Trim() == string.Empty) lName = DescriptionString;
      string lMisc = string.Empty;
      if (IsConstrained)
        lMisc += " (Constrained)";
      if (IsLoaded)
        lMisc += " (Loaded)";
      return lName + "  " + lCoords + " " + PPLElement.LabelFtOrM + lMisc;

      }

    /// <summary>
    /// Climbs to the enclosing lattice section, asserting and returning false if none exists. Then
    /// it compares Name with == (case-sensitive) against every other node that section returns.
    /// </summary>
    public bool IsNameUnique()
      {
      PPLElement lParent = this;
      while (!(lParent is PPLLatticeSection))
        {
        lParent = lParent.Parent;
        if (lParent == null)
          {
          PPLMain.DebugAssert(false, "Lattice section not found");
          return false;
          }
        }
      List<PPLNode> lNodes = (lParent as PPLLatticeSection).GetAllNodes();

      foreach (PPLNode lNode in lNodes)
        {
        if (lNode != this)
          {
          if (lNode.Name == Name)
            return false;
          }
        }
      return true;
      }

    public void MakeNodeNameUnique()
      {
      PPLElement lParent = this;
      while (!(lParent is PPLLatticeSection))
        {
        lParent = lParent.Parent;
        if (lParent == null)
          {
          PPLMain.DebugAssert(false, "Lattice section not found");
          return;
          }
        }
      List<PPLNode> lNodes = (lParent as PPLLatticeSection).GetAllNodes();

      // Collects the names of every other node in the section; this node is left out so its own
      // name does not count as a clash.
      StringCollection lNames = new StringCollection();
      foreach (PPLNode lNode in lNodes)
        {
        if (lNode != this)
          {
          lNames.Add(lNode.Name);
          }
        }

      string lPrefix = "Nd";
      // A node whose name is not the placeholder keeps that name (trimmed) if no other node uses
      // it. On a clash, trailing digits are stripped to reuse the stem: "Leg12" becomes "Leg", and
      // an all-digit name such as "42" falls back to "Nd".
      if (this.Name != cDefaultNodeName)          // already was given a name? If so, it has a prefix...
        {
        lPrefix = this.Name.Trim();             // the only way this is matched is that the user has renamed this node...
        if (!lNames.Contains(lPrefix))
          return;       // if it does not match, we want to keep the name we are given
        try
          {
          while ((lPrefix.Length > 0) && char.IsDigit(lPrefix[lPrefix.Length - 1]))
            {
            lPrefix = lPrefix.Substring(0, lPrefix.Length - 1);
            }
          }
        catch
          {
          lPrefix = string.Empty;
          }
        if (lPrefix.Length < 1)
          lPrefix = "Nd";
        }

      // Numbering starts at the count of other nodes plus one and counts upward until free. With
      // other nodes Nd1, Nd2 and Nd4, it tries Nd4 (taken) and then settles on Nd5.
      int lIndex = lNames.Count + 1;
      string lNewName = lPrefix + lIndex.ToString();
      while (lNames.Contains(lNewName))
        {
        lIndex++;
        lNewName = lPrefix + lIndex.ToString();
        }

      this.Name = lNewName;
      }

    /// <summary>
    /// Only a direct lattice-group parent is added in front, e.g. group "G" and node "Nd1" give
    /// "G.Nd1"; a node under a section returns just its Name, unlike Path.
    /// </summary>
    public string FullName
      {
      get
        {
        if (Parent is PPLLatticeGroup)          // its full name includes the group
          {
          return Parent.GetValueString("Name") + "." + Name;
          }
        else
          {
          return Name;
          }
        }
      }

    public string Name 
      {
      get { return this.GetValueString("Name"); }
      set { this.SetValue("Name", value); }
      }

    public bool IsMergableNode
      {
      get { return GetValueBoolean("MergeNode"); }
      }
      
    public double MergeTollerance
      {
      get 
        {
        // A negative stored tolerance is read as 0.
        return Math.Max(0.0, GetValueDouble("MergeTollerance"));
        }
      }

    /// <summary>
    /// True as soon as any direct child is a PPLNodeConstraint; grandchildren are not checked.
    /// IsLoaded works the same way for PPLNodeLoad.
    /// </summary>
    public bool IsConstrained
      {
      get
        {
        foreach (PPLElement lChild in Children)
          {
          if (lChild is PPLNodeConstraint)
            return true;
          }
        return false;
        }
      }

    public bool IsLoaded
      {
      get
        {
        foreach (PPLElement lChild in Children)
          {
          if (lChild is PPLNodeLoad)
            return true;
          }
        return false;
        }
      }

    public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
      {
      return 83;   
      }

    /// <summary>
    /// Node Z is local to its section, so the nearest enclosing section's Z is added. For example,
    /// 24 in a section at 360 gives 384 inches; without a section the node Z is returned alone.
    /// </summary>
    public override double GetRealWorldHeightFromButt()
      {
      double lZ = CoordinateZ;

      PPLLatticeSection lSection = this.GetLatticeSection(this);
      if (lSection != null)
        {
        lZ += lSection.CoordinateZ;
        }

      return lZ;
      }

    /// <summary>
    /// Checks pElem itself first, then recurses up the parents; it returns null when it reaches the
    /// root without finding a section.
    /// </summary>
    public PPLLatticeSection GetLatticeSection(PPLElement pElem)
      {
      if (pElem is PPLLatticeSection) return (pElem as PPLLatticeSection);
      if (pElem.Parent == null) return null;
      return GetLatticeSection(pElem.Parent);
      }



    /// <summary>
    /// Makes no adjustment to coordinates and reports that nothing changed.
    /// </summary>
    public override bool ConstrainCoordinates(string pPrimaryAttribute)
      {
      return false;
      }

    public override bool FilterableByHeightOrAngle()
      {
      return true;
      }

    /// <summary>
    /// The location of the node in the pole's coordinate system
    /// </summary>
    public Point3D GetViewportCoordinate()
      {
      // Height comes from GetRealWorldHeightFromButt and becomes the viewport Y; X and Y are
      // rotated by the line-of-lead angle, which is passed straight to Math.Sin and so is used as
      // radians.
      double lX = CoordinateX;
      double lY = CoordinateY;
      double lZ = GetRealWorldHeightFromButt();

      double lLOL = 0.0;
      PPLPole lPole = GetPole();
      // The structure's line of lead is read only when a pole is found; otherwise the angle stays
      // 0 and the result is (X, height, -Y).
      if (lPole != null)
        {
        PPLPole lStructure = this.GetMainStructure();
        lLOL = lStructure.GetValueDouble("LineOfLead"); // we are only concerned with structure LOL
        }
      double lSin = Math.Sin(lLOL);
      double lCos = Math.Cos(lLOL);

      // For example, with a line of lead of π/2, sin is 1 and cos is 0, so the display X becomes Y
      // and the display Z becomes X.
      double lDisplayX = lCos * lX + lSin * lY;
      double lDisplayZ = lSin * lX - lCos * lY;

      return new Point3D(lDisplayX, lZ, lDisplayZ);
      }

    public void ResetJunction()
      {
      this.cJunction = null;
      }

    public bool IsJunctionNode()
      {
      return cJunction != null;
      }

    /// <summary>
    /// Records the junction even when the position does not change. Model X becomes CoordinateX,
    /// model Y minus the section Z becomes CoordinateZ, and negated model Z becomes CoordinateY.
    /// For example, (12,400,-6) with a section at 360 gives X 12, Z 40, Y 6. It returns true only
    /// if a coordinate changed.
    /// </summary>
    public bool SetPositionToJunctionNode(PPLJunctionNode pJunction, Point3D value)
      {
      this.cJunction = pJunction;
      // coords are in model coords, convert them to local coords

      double lGroundZ = 0.0;
      PPLLatticeSection lSection = this.GetLatticeSection(this);
      if (lSection != null)
        {
        lGroundZ = lSection.CoordinateZ;
        }

      if ((CoordinateX != value.X) ||
          (CoordinateZ != (value.Y - lGroundZ)) ||
          (CoordinateY != (-value.Z))
        )
        {
        CoordinateX = value.X;
        CoordinateZ = value.Y - lGroundZ;
        CoordinateY = -value.Z;
        return true;
        }
      return false;
      }

    private double RenderDiam
      {
      get
        {
        // Walks up from this node: the first element whose OverrideRendering is true supplies its
        // NodeRenderDiam, and a lattice structure supplies its own regardless of the flag. Either
        // value is raised to at least 1.0; if neither is found, the result is 18.
        PPLElement lElem = this;
        while (lElem != null) 
        {
          bool lOkToUse = false;
          if (lElem.TryGetValueBoolean("OverrideRendering", out lOkToUse))
            {
            if (lOkToUse)
              return Math.Max(1.0, lElem.GetValueDouble("NodeRenderDiam"));
            }
          if (lElem is PPLLatticeStructure)
            return Math.Max(1.0, lElem.GetValueDouble("NodeRenderDiam"));
          lElem = lElem.Parent;
          }
        return 18.0;             // our default
        }
      }

    /// <summary>
    /// Generates the geometry to render
    /// </summary>
    public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
      {
      // When FilterShow is false, the node and all its children are skipped; when only
      // FilterAppliedToThisElement is true, the sphere is skipped but the children are still
      // drawn.
      FilterAppliedToThisElementReset();
      if (!FilterShow)
        return;
      if (!FilterAppliedToThisElement(FILTER_TYPE.ANY))
        {
        PPLMeshHelper lMeshHelper = new PPLMeshHelper(0, 0, pPoleOffsetDirection, pPoleOffset, 0);
        DiffuseMaterial lMaterial;
        double lDiam;
        // Junction nodes are drawn red and others blue; both use half the render diameter as the
        // sphere radius, so a diameter of 20 gives a radius of 10 inches.
        if (this.cJunction != null)
          {
          lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Red);
          lDiam = this.RenderDiam / 2.0;
          }
        else
          {
          lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Blue);
          lDiam = this.RenderDiam / 2.0;
          }
        MeshGeometry3D lMesh = lMeshHelper.Sphere(this.GetViewportCoordinate(), lDiam, 3);

        GeometryModel3D lGeometry = null;
        // A highlighted node is drawn with the highlight material, but the normal material is
        // still added to DisplayedMaterials alongside the geometry.
        if (this.Highlighted)
          {
          lGeometry = new GeometryModel3D(lMesh, GetHighlightMaterial());
          }
        else
          {
          lGeometry = new GeometryModel3D(lMesh, lMaterial);
          }
        DisplayedGeometries.Add(lGeometry);
        DisplayedMaterials.Add(lMaterial);
        pGroup.Children.Add(lGeometry);
        }

      // add children
      foreach (PPLElement lElem in Children)
        {
        lElem.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }
      }

    /// <summary>
    /// The node draws no label of its own; it only forwards to its children, and it does so only
    /// while FilterShow is set.
    /// </summary>
    public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
      {
      if (!FilterShow)
        return;

      // add children labels...
      foreach (PPLElement lElem in Children)
        {
        lElem.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }
      }

    public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
      {
      // Fills in the description and type only when both arguments are non-null; the method
      // returns false in every case.
      if (pElementInfo != null && pPoleLoadInfo != null)
        {
        pElementInfo.Description = this.DescriptionString;
        pElementInfo.Type = GetSchemaKey();
        return false;
        }
      return false;
      }

    }
  }
