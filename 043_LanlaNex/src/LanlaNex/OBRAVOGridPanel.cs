/*
 * Shows elements as floating tool-window grids inside a scrolling user control. There is one grid
 * per grid key; each element is a column and each visible attribute that passes the grid's
 * category filter is a row. AddObjectToGrids creates a grid or extends one, choosing its filter
 * and building a typed cell for each attribute, and FilterChanged rebuilds one grid's rows and
 * cells when its filter changes. LayoutGrids then packs the grids into the client area without
 * overlap and spreads or centres them. Cell edits return through EditComplete, and AfterUndoRedo
 * rebinds cells to replacement elements by Guid or clears everything.
 */
#region REFERENCES
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using LanlaNex.GridControl;
using System.Drawing;

#endregion


namespace LanlaNex
{
    /// <summary>
    /// A panel to hold several element grids and arrange them in a reasonable layout.
    /// Each grid shows one kind of element; every element added becomes a column of that grid.
    /// </summary>
    public class PPLGridPanel : UserControl
    {

        public OBRAVOGridModel cModel;
        /// <summary>
        /// Copied into every cell this panel builds. It is dereferenced without a null check in
        /// AfterUndoRedo, and in EditComplete while cSignalOBRAVOMainWhenEditCompleted is true, so
        /// it must be set before either runs.
        /// </summary>
        public OBRAVOMain cOBRAVOMain;
        /// <summary>
        /// Passed unchanged to the constructor of every cell built in FilterChanged and
        /// AddObjectToGrids. The parameterless constructor sets it to true.
        /// </summary>
        public bool cSimpleEdit;



        /// <summary>
        /// Payload handed to EditCompleted handlers. It is filled only by EditComplete, and only
        /// when edits are not routed to cOBRAVOMain.
        /// </summary>
        public struct EditCompleteData
        {
            public Cell cCell;
            public List<OBRAVOElement> cElementsEdited;
            public OBRAVOGridModel.Attribute cAttributeEdited;
        }

        public int SIGNAL_LIST_HEIGHT = 70;
        /// <summary>
        /// Row-header width given to each new grid, and the starting term of the grid's
        /// cLayoutWidth sum.
        /// </summary>
        public int LABEL_COLUMN_WIDTH = 150;
        /// <summary>
        /// Width of every element column added by AddObjectToGrids. It is also passed to AddRow as
        /// the height of the extra thumbnail row for damage/decay elements.
        /// </summary>
        public int DEFAULT_COLUMN_WIDTH = 110;
        /// <summary>
        /// Height of each attribute row. cLayoutHeight is ALLEY plus the sum of row heights, so 10
        /// rows with ALLEY 10 give 10 + 10 × 17 = 180.
        /// </summary>
        public int ROW_HEIGHT = 17;

        // The size of the margin for the AutoScroll. We therefore get 2 x ALLEY pixels that end up being the usable space for scroll bars in the end.
        public int ALLEY = -1;

        /// <summary>
        /// Added to each grid's layout size in LayoutGrids so the placed rectangle covers the tool
        /// window's frame as well as its content.
        /// </summary>
        public int TOOL_WINDOW_BORDER_SIZE_Y = 26;
        public int TOOL_WINDOW_BORDER_SIZE_X = 26;

        /// <summary>
        /// The grids that are to be arrayed horizontally. Each contains OBRAVOGridControl
        /// </summary>
        public List<OBRAVOGridControl> cGrids = new List<OBRAVOGridControl>();

        /// <summary>
        /// The order in which the grids are to be arrayed.
        /// </summary>
        public List<int> cGridOrder = new List<int>();


        /// <summary>
        /// The positions in which the grids (controls) have been layed out.
        /// </summary>
        public List<Rectangle> cGridRects = new List<Rectangle>();

        // The elements shown in the grids.
        public OBRAVOElementCollection cElements = new OBRAVOElementCollection();

        /// <summary>
        /// When true, edits go to cOBRAVOMain and AfterUndoRedo rebinds cells. When false, edits
        /// are raised through EditCompleted and AfterUndoRedo does nothing.
        /// </summary>
        public bool cSignalOBRAVOMainWhenEditCompleted = true;


        /// <summary>
        /// Constructor per WinForms.
        /// </summary>
        public PPLGridPanel()
        {
            // Simple edit mode defaults to on, and it reaches every cell created later.
            cSimpleEdit = true;
            cModel = null;

            InitializeComponent();
        } 

        /// <summary>
        /// Constructor per WinForms.
        /// </summary>
        public PPLGridPanel(bool pSimpleEdit)
        {
            cSimpleEdit = pSimpleEdit;
            cModel = null;

            InitializeComponent();
        } // public OBRAVOGridPanel

        /// <summary>
        /// Remove all GridControls from this panel, clear other collections.
        /// </summary>
        public void Clear()
        {
            // cGridRects is left as is, but LayoutGrids clears it before placing anything.
            // Clearing cElements lets AddObjectToGrids record the same elements again after a
            // rebuild.
            cGrids.Clear();
            cGridOrder.Clear();
            Controls.Clear();
            cElements.Clear();
        } // public void Clear

        /// <summary>
        /// Invoked after a model undo or redo operation. 
        /// Rebuild this object, or most of the grids, by telling it to use all the new Element objects.
        /// </summary>
        public void AfterUndoRedo()
        {
            // With no grids there are no cells to rebind.
            if (cGrids.Count == 0)
                return;

            // The replacement elements come from the current groundline element's list, so without
            // one there is nothing to match against.
            if (cOBRAVOMain.cCurrentGroundlineElement == null)
                return;

            // When edits are routed through the EditCompleted event, the cells keep their existing
            // element objects.
            if (!cSignalOBRAVOMainWhenEditCompleted)
                return;

            // The Cell objects have old, no longer valid, Element objects. We need to use the new ones from the current Model. 
            // The current selection set has the new objects in it. We iterate this list and find matching GUIDs in Cell objects and update their Element objects.
            // If any match is not found then we can't use the existing grids, we must destroy and create them all.

            OBRAVOElementCollection current_selections = cOBRAVOMain.cCurrentGroundlineElement.GetElementList();

            // Once one cell has no match, success turns false, and the checks at the top of each
            // loop stop all four levels of iteration.
            bool success = true;
            foreach (OBRAVOGridControl grid_control in cGrids)
            {
                if (!success)
                    break;

                foreach (Row row in grid_control.cRows)
                {
                    if (!success)
                        break;

                    foreach (Cell cell in row.cCells)
                    {
                        if (!success)
                            break;

                        // The scan does not stop at the first match. If two elements in the
                        // selection share a Guid, the cell ends up bound to the later one.
                        bool found = false;
                        foreach (OBRAVOElement element in current_selections)
                        {
                            if (cell.cElement.Guid == element.Guid)
                            {
                                found = true;
                                cell.cElement = element;
                            }
                        }

                        // A single cell whose Guid is missing from the selection is enough to
                        // discard every grid. Cells rebound before that point are thrown away by
                        // Clear as well.
                        if (!found)
                        {
                            // The old element is NOT in the current selections, so nuke it all.
                            success = false;
                        }
                    }
                }
            }

            // Every cell now points at a live element, so a repaint is enough and the layout stays
            // as it was.
            if (success)
            {
                RepaintAllGrids();
            }
            else
            {
                // Clear removes the grids, their controls and the element list, and Invalidate
                // repaints the empty panel. The grids are not rebuilt here.
                Clear();
                Invalidate();

            }

        } // public void AfterUndoRedo


        /// <summary>
        /// Invalidate (repaint) all attached gird objects - each of which is a panel.
        /// </summary>
        public void RepaintAllGrids()
        {
            // Invalidate(false) marks only each grid's own surface for repaint, not its child
            // controls.
            foreach (OBRAVOGridControl grid in cGrids)
                grid.Invalidate(false);
        } // public void RepaintAllGrids

        /// <summary>
        /// Set the scroll bars
        /// </summary>
        public void SetScrollBars()
        {

            // Applies to every grid the same scroll settings that LayoutGrids and FilterChanged
            // apply.
            for (int i = 0; i < cGrids.Count; ++i)
            {
                OBRAVOGridControl grid = cGrids[i];
                // The height includes the tool-window caption so the scrollable area covers the
                // title bar as well as the rows.
                Rectangle client_rect = new Rectangle(0, 0, grid.cLayoutWidth, grid.cLayoutHeight + SystemInformation.ToolWindowCaptionHeight);

                grid.AutoScroll = true;
                grid.AutoScrollMargin = new Size(1, 1);
                // The minimum scroll size is the layout size minus ALLEY. For example,
                // cLayoutWidth 490 with ALLEY 10 gives a minimum width of 480. If this runs before
                // the first AddObjectToGrids call, ALLEY is still -1 and the size grows by one
                // pixel instead.
                grid.AutoScrollMinSize = new Size(client_rect.Width - ALLEY, client_rect.Height - ALLEY);
                grid.VerticalScroll.SmallChange = 20;
                grid.HorizontalScroll.SmallChange = 40;
            }
        } // public void SetScrollBars


        /// <summary>
        /// User changed filter in the OBRAVOGridControl. Update view.
        /// </summary>
        /// <param name="pGridControl"></param>
        public void FilterChanged(OBRAVOGridControl pGridControl)
        {
			// Get kls from first element in grid control.
            List<OBRAVOElement> element_list = new List<OBRAVOElement>();
            // Column j's element is read from the first row's cell j. element_list[0] is read
            // below, so the grid needs at least one row and one column when this runs.
            if (pGridControl.cRows.Count > 0)
            {
                foreach (Cell cell in pGridControl.cRows[0].cCells)
                {
                    element_list.Add(cell.cElement);
                }
            }
			// The custom filter is looked up with the first column's schema key, so every column
			// is treated as sharing that schema.
			GridControl.PPLGridFilters.Filter filter = OBRAVOGridControl.GetCustomGridFilter(element_list[0].GetSchemaKey(), pGridControl.cFilter);
            // With no custom filter, the name must match an attribute group. Otherwise "<  All  >"
            // keeps filter null, and any other name falls back to "Standard" and its custom
            // filter, if one exists.
            if (filter == null)
            {
                bool found = false;
                foreach (OBRAVOGridModel.Attribute attr in pGridControl.cReferenceObject.cAttributes)
                {
                    if (attr.cGroup == pGridControl.cFilter)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    if (pGridControl.cFilter == "<  All  >")
                    {
                        filter = null;
                    }
                    else
                    {
                        pGridControl.cFilter = "Standard";
                        filter = OBRAVOGridControl.GetCustomGridFilter(element_list[0].GetSchemaKey(), pGridControl.cFilter);
                    }
                }
            }
            // Rows are rebuilt in the reference object's attribute order. The cell loop below
            // walks each element's attributes in that same order.
            pGridControl.cRows.Clear();
            for (Int32 i = 0; i < pGridControl.cReferenceObject.cAttributes.Count; ++i)
            {
                // Row visibility is judged with HideGridAttribute of the first column's element
                // only.
                if  (pGridControl.cReferenceObject.cAttributes[i].cVisible &&
                        (!element_list[0].HideGridAttribute(pGridControl.cReferenceObject.cAttributes[i].cAttrName)))
                {
                    // A row is kept if its group or alternate group equals the filter, if the
                    // custom filter lists its attribute name, or if the filter is the grid's
                    // all-filter.
                    if ( pGridControl.cReferenceObject.cAttributes[i].cGroup == pGridControl.cFilter ||
                        pGridControl.cReferenceObject.cAttributes[i].cGroupAlt == pGridControl.cFilter ||
                        ((filter != null && filter.cAttrs.Contains(pGridControl.cReferenceObject.cAttributes[i].cAttrName))) ||
                        pGridControl.cFilter == pGridControl.cAllFilter)
                    {
                        pGridControl.AddRow(ROW_HEIGHT, pGridControl.cReferenceObject.cAttributes[i]);
                    }
                }
            }
            // Only the height is recomputed, because the columns, and therefore the width, are
            // unchanged.
            pGridControl.cLayoutHeight = ALLEY;
            foreach (Row row in pGridControl.cRows)
            {
                pGridControl.cLayoutHeight += row.RowHeight;
            }
            // For each column, a counts the attributes that pass the same tests used to build the
            // rows, so the k-th passing attribute lands in row k. With attributes A (Standard), B
            // (hidden) and C (Standard) under filter "Standard", A goes to row 0 and C to row 1.
            // This holds only if each element's attribute list and HideGridAttribute results line
            // up with those of the reference object and the first element.
            for (Int32 j = 0; j < pGridControl.cColumnDefinitions.Count; ++j)
            {
                OBRAVOElement element = element_list[j];
                Int32 a = -1;

                for (Int32 i = 0; i < element.Object.cAttributes.Count; ++i)
                {
                    OBRAVOGridModel.Attribute attr = element.Object.cAttributes[i];
                    if (attr.cVisible &&
                        (!element.HideGridAttribute(attr.cAttrName)))
                    {
                        if ((attr.cGroup == pGridControl.cFilter) || 
                            (attr.cGroupAlt == pGridControl.cFilter) ||
                            pGridControl.cFilter == pGridControl.cAllFilter ||
                            ((filter != null && filter.cAttrs.Contains(attr.cAttrName))))
                        {
                            a += 1;
                            // The cell class follows the attribute type. The same switch is in
                            // AddObjectToGrids, where STRING becomes CellNote when cRTF is set, so
                            // a new type must be added to both.
                            switch (attr.cAttrType)
                            {
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.INTEGER:
                                    pGridControl.cRows[a].cCells[j] = new CellNumeric(OBRAVOGridTextEdit.MODE.INTEGER, cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT:
                                    pGridControl.cRows[a].cCells[j] = new CellNumeric(OBRAVOGridTextEdit.MODE.FLOAT, cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.STRING:
                                    pGridControl.cRows[a].cCells[j] = new CellString(cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED:
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.CONDUCTOR_DIAMETER:
                                    // The list cell takes its choices, their descriptions and the
                                    // dynamic flag from the column element's own attribute, not
                                    // from the reference object.
                                    CellList cell = new CellList(cSimpleEdit);
                                    cell.cEnumValues = element.Object.cAttributes[i].cEnumValues;
                                    cell.cEnumValueDescription = element.Object.cAttributes[i].cEnumValueDescription;
                                    cell.cEnumValueIsDynamic = element.Object.cAttributes[i].cEnumValueIsDynamic;

                                    pGridControl.cRows[a].cCells[j] = cell;

                                   break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX:
                                    pGridControl.cRows[a].cCells[j] = new CellTracker(CellTracker.TrackerMode.X, cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ:
                                    pGridControl.cRows[a].cCells[j] = new CellTracker(CellTracker.TrackerMode.Z, cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA:
                                    pGridControl.cRows[a].cCells[j] = new CellTracker(CellTracker.TrackerMode.A, cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.PLUSMINUS:
                                    // The tracker range is cast to int, so fractional limits are
                                    // truncated; 2.9 becomes 2.
                                    pGridControl.cRows[a].cCells[j] = new CellPlusMinus((int)attr.cTrackerRangeMin, (int)attr.cTrackerRangeMax, cSimpleEdit);
                                break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN:
                                    pGridControl.cRows[a].cCells[j] = new CellYesNo(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.COLOR:
                                    pGridControl.cRows[a].cCells[j] = new CellColor(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.SETTING_DEPTH:
                                    pGridControl.cRows[a].cCells[j] = new CellSettingDepth(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME:
                                    pGridControl.cRows[a].cCells[j] = new CellMaterial(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.CONCRETE_POLE_CLASS:
                                    pGridControl.cRows[a].cCells[j] = new CellConcrete(cSimpleEdit);
                                    break;
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.URI:
                                    pGridControl.cRows[a].cCells[j] = new CellURI(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.SHAPE_DEFINITION:
                                    pGridControl.cRows[a].cCells[j] = new CellSTL(cSimpleEdit);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.TENSION_TABLE:
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.SAG_TABLE:
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE:
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE:
                                case OBRAVOGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE:
                                    pGridControl.cRows[a].cCells[j] = new CellTable(cSimpleEdit, attr.cAttrType);
                                    break;

                                case OBRAVOGridModel.Attribute.ATTR_TYPE.DATE:
                                    pGridControl.cRows[a].cCells[j] = new CellDate(cSimpleEdit);
                                    break;

                                // Any attribute type not listed above is edited as plain text.
                                default:
                                    pGridControl.cRows[a].cCells[j] = new CellString(cSimpleEdit);
                                    break;
                            }
                            // Each new cell is bound to its column's element and attribute and to
                            // the main object; edits and undo rebinding work through these
                            // references.
                            pGridControl.cRows[a].cCells[j].cElement = element;
                            pGridControl.cRows[a].cCells[j].cAttributeDefintion = attr;
                            pGridControl.cRows[a].cCells[j].cOBRAVOMain = cOBRAVOMain;
                        }
                    }
                }
            }

            // The same scroll setup as SetScrollBars, using the new height. Only this grid is
            // repainted; the panel layout is not redone.
            Rectangle client_rect = new Rectangle(0, 0, pGridControl.cLayoutWidth, pGridControl.cLayoutHeight + SystemInformation.ToolWindowCaptionHeight);

            pGridControl.AutoScroll = true;
            pGridControl.AutoScrollMargin = new Size(1, 1);
            pGridControl.AutoScrollMinSize = new Size(client_rect.Width - ALLEY, client_rect.Height - ALLEY);
            pGridControl.VerticalScroll.SmallChange = 20;
            pGridControl.HorizontalScroll.SmallChange = 40;
            pGridControl.Invalidate();

        } // public void FilterChanged

        /// <summary>
        /// Add an element object as column in a grid panel.
        /// </summary>
        /// <param name="pElement"></param>
        public void AddObjectToGrids(OBRAVOElement pElement)
        {

            // The AutoScroll Margin is zero in these grid control.
            if (ALLEY < 0)
            {
                // ALLEY is fixed once, on the first call: 2 by default, or 10 when the reported OS
                // major version is above 5. Every later layout width and height includes it.
                ALLEY = 2;
                try
                {
                    if (Environment.OSVersion.Version.Major > 5)
                    {
                        ALLEY = 10;
                    }
                }
                catch (Exception ex)
                {
                    // If reading the OS version throws, the failure is logged and ALLEY stays 2.
                    OBRAVOMain.LogException(ex);
                }
            }

            // Add to selections.
            if (!cElements.Contains(pElement))
                cElements.Add(pElement);

            // Grids are shared by grid key, so two elements with the same key become two columns
            // of one grid. The duplicate check above applies only to cElements; a column is added
            // on every call.
            int index_of_grid_to_adjust = -1;
            // do we know this sign?
            for (Int32 i = 0; i < cGrids.Count; ++i)
            {
                if (cGrids[i].cObjectGridKey == pElement.GetGridKey())
                {
                    index_of_grid_to_adjust = i;
                    break;
                }
            }
            // No grid has this key yet, so one is built with rows taken from this element's
            // object. That object becomes the reference for every later column.
            if (index_of_grid_to_adjust < 0)
            {


                OBRAVOGridModel.Object obj = pElement.Object;
                Int32 number_rows = 0;

                for (Int32 i = 0; i < obj.cAttributes.Count; ++i)
                {
                    if ((obj.cAttributes[i].cVisible) && (!pElement.HideGridAttribute(obj.cAttributes[i].cAttrName)))
                    {
                        if (obj.cAttributes[i].cGroup == "Standard")
                        {
                            number_rows += 1;
                        }
                    }
                }

                // Add all rows except those to do with the 7000. 
                OBRAVOGridControl grid_control = new OBRAVOGridControl(this);
                // TopLevel false lets the tool-window-styled grid be hosted inside this panel's
                // Controls, which a top-level window cannot be.
                grid_control.Font = Font;
                grid_control.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                grid_control.TopLevel = false;
                grid_control.cTitleBarColor = obj.cLabelColor;
                grid_control.MinimizeBox = false;
                grid_control.MaximizeBox = false;
                // The caption text is left empty and the control box is off. The title is given
                // through cTitleBarText and cTitleBarColor instead.
                grid_control.Text = string.Empty;
                grid_control.ControlBox = false;
                grid_control.cTitleBarText = pElement.GetGridKey();  // "Label of the object"
                grid_control.BackColor = Color.LightBlue;
                grid_control.cColumnHeaderShown = false;
                grid_control.cRowHeaderShown = true;
                grid_control.RowHeaderWidth = LABEL_COLUMN_WIDTH;
                grid_control.cReferenceObject = obj;
                grid_control.cObjectGridKey = pElement.GetGridKey();
                // The new grid is always last, so its index and its cGridOrder entry are both
                // cGrids.Count - 1.
                cGrids.Add(grid_control);
                index_of_grid_to_adjust = cGrids.Count - 1;
                cGridOrder.Add(cGrids.Count - 1);
                // Ids count up from 12000 by grid count, so the first grid gets 12001 and the
                // third gets 12003.
                grid_control.cControlId = 12000 + cGrids.Count;
                // Only a pole can set as7000; every other element leaves it false.
                bool as7000 = false;
                if (pElement is OBRAVOPole)
                    as7000 = (pElement as OBRAVOPole).AS7000;

                // When categories are remembered, the start filter is read from the store under
                // "Selected_" plus the schema key, with "Standard" as the default. A pole outside
                // a multi-pole structure cannot start on "Multi Pole".
                if (OBRAVOMain.gRememberCategoryInEdit)
                {
                    // Default Filter is the value Saved to the DB. 
                    grid_control.cFilter = GridControl.PPLGridFilters.GetValue("Selected_" + pElement.GetSchemaKey(), "Standard");
                    if ((pElement is OBRAVOPole) && (!(pElement.Parent is OBRAVOMultiPoleStructure)) && (grid_control.cFilter == "Multi Pole"))
                    {
                        grid_control.cFilter = "Standard";
                    }
                }


                // The same fallback as in FilterChanged: an unknown category becomes "Standard",
                // and the literal "<  All  >" keeps filter null.
                GridControl.PPLGridFilters.Filter filter = OBRAVOGridControl.GetCustomGridFilter(pElement.GetSchemaKey(), grid_control.cFilter);
                if (filter == null)
                {
                    bool found = false;
                    foreach (OBRAVOGridModel.Attribute attr in grid_control.cReferenceObject.cAttributes)
                    {
                        if (attr.cGroup == grid_control.cFilter)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (grid_control.cFilter == "<  All  >")
                        {
                            filter = null;
                        }
                        else
                        {
                            grid_control.cFilter = "Standard";
                            filter = OBRAVOGridControl.GetCustomGridFilter(pElement.GetSchemaKey(), grid_control.cFilter);
                        }
                    }
                }

                // One pass over the attributes builds both the list of categories offered by the
                // grid and the rows shown under the current filter.
                for (Int32 i = 0; i < obj.cAttributes.Count; ++i)
                {
                    // Each group is offered once, and only from visible attributes. Attributes
                    // hidden by HideGridAttribute still contribute their group.
                    if ((!grid_control.cFilters.Contains(obj.cAttributes[i].cGroup)) && (obj.cAttributes[i].cVisible))
                    {
                        // For poles and cross arms, "Brace" is offered only outside a multi-pole
                        // structure and "Multi Pole" only inside one. Spans in a bundle skip the
                        // groups of attributes in the overlash hide list.
                        if ((pElement is OBRAVOPole) || (pElement is OBRAVOCrossArm))
                        {
                            if (pElement.Parent is OBRAVOMultiPoleStructure)
                            {
                                if (obj.cAttributes[i].cGroup != "Brace")
                                {
                                    grid_control.cFilters.Add(obj.cAttributes[i].cGroup);
                                }
                            }
                            else
                            {
                                if (obj.cAttributes[i].cGroup != "Multi Pole")
                                {
                                    grid_control.cFilters.Add(obj.cAttributes[i].cGroup);
                                }
                            }
                        }
                        else if ((pElement is OBRAVOSpan) && (pElement.Parent is OBRAVOSpanBundle))
                        {
                            if (!OBRAVOSpan.cOverlashedAttrsToHide.Contains(obj.cAttributes[i].cAttrName))
                                grid_control.cFilters.Add(obj.cAttributes[i].cGroup);
                        }
                        else
                        {
                            // For all other elements, groups whose name contains "7000" are
                            // offered only in catalog maintenance mode.
                            string filter_label = obj.cAttributes[i].cGroup;
                            if (Cell.gCatalogMaintenanceMode)
                            {
                                grid_control.cFilters.Add(filter_label);
                            }
                            else
                            if (as7000)
                            {
                                // Always show the 7000 filters if that is what the object is.
                                grid_control.cFilters.Add(filter_label);
                            }
                            else if (!filter_label.Contains("7000"))
                            {
                                // This object is NOT a 7000. But the filter containis 7000. So, no.
                                grid_control.cFilters.Add(filter_label);
                            }
                        }
                    }
                    // When all categories are expanded in edit, every visible, unhidden attribute
                    // becomes a row whatever the filter.
                    if (obj.cAttributes[i].cVisible)
                    {
                        if  (!pElement.HideGridAttribute(obj.cAttributes[i].cAttrName))
                         {
                            if (obj.cAttributes[i].cGroup == grid_control.cFilter ||
                            obj.cAttributes[i].cGroupAlt == grid_control.cFilter ||
                            grid_control.cFilter == grid_control.cAllFilter ||
                            ((filter != null && filter.cAttrs.Contains(obj.cAttributes[i].cAttrName))) ||
                            OBRAVOMain.gExpandAllCategoriesInEdit
                            )
                            {
                                grid_control.AddRow(ROW_HEIGHT, obj.cAttributes[i]);
                            }
                        }

                    }
                }
                // The all-filter is offered only when there are at least two categories. With
                // expand-all on, the filter switches to it so the selection matches the rows just
                // added. With one category the filter stays, but expand-all has still added every
                // row.
                if (grid_control.cFilters.Count > 1)
                {
                    grid_control.cFilters.Add(grid_control.cAllFilter);
                    if(OBRAVOMain.gExpandAllCategoriesInEdit)
                        grid_control.cFilter = grid_control.cAllFilter;
                }


                // Damage and decay elements get one extra row after all attribute rows, using a
                // synthetic Thumbnail attribute. Its height is DEFAULT_COLUMN_WIDTH, so 110 pixels
                // instead of ROW_HEIGHT. Its cell is filled in further down.
                if (pElement is OBRAVOWoodPoleDamageOrDecay)
                {
                    OBRAVOGridModel.Attribute attr_thu = new OBRAVOGridModel.Attribute("Thumbnail", "Thumbnail", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, false);
                    attr_thu.cClassName = "DamageDecayThumbnail";
                    grid_control.AddRow(DEFAULT_COLUMN_WIDTH, attr_thu);
                }

                // Resize according to the number of stuffs.
                grid_control.cLayoutHeight = ALLEY;
                // The layout height is ALLEY plus every row height, thumbnail row included. With
                // ALLEY 10, four 17-pixel rows and one thumbnail row, that is 10 + 68 + 110 = 188.
                foreach (Row row in grid_control.cRows)
                {
                    grid_control.cLayoutHeight += row.RowHeight;
                }
                // The grid is shown and attached here, but it is only positioned when LayoutGrids
                // runs.
                grid_control.Show();
                Controls.Add(grid_control);
            }

            // Use this new column to add a column in the grid control.

            if ((index_of_grid_to_adjust > -1) && (index_of_grid_to_adjust < cGrids.Count))
            {
                // From here on the new or existing grid gets a column for this element. The filter
                // fallback is repeated using this element's schema key.
                OBRAVOGridControl grid = cGrids[index_of_grid_to_adjust];
                GridControl.PPLGridFilters.Filter filter = OBRAVOGridControl.GetCustomGridFilter(pElement.GetSchemaKey(), grid.cFilter);
                if (filter == null)
                {
                    bool found = false;
                    foreach (OBRAVOGridModel.Attribute attr in grid.cReferenceObject.cAttributes)
                    {
                        if (attr.cGroup== grid.cFilter )
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (grid.cFilter == "<  All  >")
                        {
                            filter = null;
                        }
                        else
                        {
                            grid.cFilter = "Standard";
                            filter = OBRAVOGridControl.GetCustomGridFilter(pElement.GetSchemaKey(), grid.cFilter);
                        }
                    }
                }
                // The new column is always last, so b is cColumnDefinitions.Count - 1 for every
                // cell set below.
                grid.AddColumn(DEFAULT_COLUMN_WIDTH, "");
                {
                    // Row indices follow the same tests used when the grid's rows were built,
                    // expand-all included. This element's attributes are therefore assumed to
                    // align with the reference object's.
                    Int32 a = -1;

                    for (Int32 i = 0; i < pElement.Object.cAttributes.Count; ++i)
                    {
                        OBRAVOGridModel.Attribute attr = pElement.Object.cAttributes[i];
                        if (attr.cVisible && (!pElement.HideGridAttribute(attr.cAttrName)))
                        {
                            // These conditions must match the row-building test above; if one
                            // changes and the other does not, cells land in the wrong rows or
                            // beyond cRows.
                            if (attr.cGroup == grid.cFilter || attr.cGroupAlt == grid.cFilter ||grid.cFilter == grid.cAllFilter || OBRAVOMain.gExpandAllCategoriesInEdit || 
                                (filter != null && filter.cAttrs.Contains(attr.cAttrName)))
                            {
                                a += 1;
                                Int32 b = grid.cColumnDefinitions.Count - 1;
                                switch (attr.cAttrType)
                                {
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.INTEGER:
                                        grid.cRows[a].cCells[b] = new CellNumeric(OBRAVOGridTextEdit.MODE.INTEGER, cSimpleEdit);
                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT:
                                        grid.cRows[a].cCells[b] = new CellNumeric(OBRAVOGridTextEdit.MODE.FLOAT, cSimpleEdit);
                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.STRING:
                                        // Rich-text string attributes get a note cell; other
                                        // strings get a plain text cell.
                                        if (attr.cRTF)
                                        {
                                            grid.cRows[a].cCells[b] = new CellNote(cSimpleEdit);
                                        }
                                        else
                                        {
                                            grid.cRows[a].cCells[b] = new CellString(cSimpleEdit);
                                        }
                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED:
								    case OBRAVOGridModel.Attribute.ATTR_TYPE.CONDUCTOR_DIAMETER:
                                        CellList cell = new CellList(cSimpleEdit);
                                        cell.cEnumValues = pElement.Object.cAttributes[i].cEnumValues;
                                        cell.cEnumValueDescription = pElement.Object.cAttributes[i].cEnumValueDescription;
                                        cell.cEnumValueIsDynamic = pElement.Object.cAttributes[i].cEnumValueIsDynamic;

                                        grid.cRows[a].cCells[b] = cell;

                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX:
                                        grid.cRows[a].cCells[b] = new CellTracker(CellTracker.TrackerMode.X, cSimpleEdit);
                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ:
                                        grid.cRows[a].cCells[b] = new CellTracker(CellTracker.TrackerMode.Z, cSimpleEdit);
                                        break;
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA:
                                        grid.cRows[a].cCells[b] = new CellTracker(CellTracker.TrackerMode.A, cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.PLUSMINUS:
                                        grid.cRows[a].cCells[b] = new CellPlusMinus((int)attr.cTrackerRangeMin, (int)attr.cTrackerRangeMax, cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN:
                                        grid.cRows[a].cCells[b] = new CellYesNo(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.COLOR:
                                        grid.cRows[a].cCells[b] = new CellColor(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.SETTING_DEPTH:
                                        grid.cRows[a].cCells[b] = new CellSettingDepth(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME:
                                        grid.cRows[a].cCells[b] = new CellMaterial(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.CONCRETE_POLE_CLASS:
                                        grid.cRows[a].cCells[b] = new CellConcrete(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.URI:
                                        grid.cRows[a].cCells[b] = new CellURI(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.SHAPE_DEFINITION:
                                        grid.cRows[a].cCells[b] = new CellSTL(cSimpleEdit);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.TENSION_TABLE:
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.SAG_TABLE:
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE:
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE:
                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE:
                                        grid.cRows[a].cCells[b] = new CellTable(cSimpleEdit, attr.cAttrType);
                                        break;

                                    case OBRAVOGridModel.Attribute.ATTR_TYPE.DATE:
                                        grid.cRows[a].cCells[b] = new CellDate(cSimpleEdit);
                                        break;


                                    default:
                                        grid.cRows[a].cCells[b] = new CellString(cSimpleEdit);
                                        break;
                                }
                                grid.cRows[a].cCells[b].cElement = pElement;
                                grid.cRows[a].cCells[b].cAttributeDefintion = attr;
                                grid.cRows[a].cCells[b].cOBRAVOMain = cOBRAVOMain;
                            }
                        }
                    }

                    // The thumbnail cell goes in the row after the last attribute row, which is
                    // the extra row added when the grid was created. A new synthetic attribute is
                    // made for each column.
                    if (pElement is OBRAVOWoodPoleDamageOrDecay)
                    {
                        a += 1;
                        Int32 b = grid.cColumnDefinitions.Count - 1;
                        grid.cRows[a].cCells[b] = new CellDamageThumbnail(pElement as OBRAVOWoodPoleDamageOrDecay);
                        grid.cRows[a].cCells[b].cElement = pElement;
                        OBRAVOGridModel.Attribute attr_thu = new OBRAVOGridModel.Attribute("Thumbnail", "Thumbnail", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, false);
                        attr_thu.cClassName = "DamageDecayThumbnail";
                        grid.cRows[a].cCells[b].cAttributeDefintion = attr_thu;
                        grid.cRows[a].cCells[b].cOBRAVOMain = cOBRAVOMain;
                    }

                    // Resize according to the number of stuffs.
                    grid.cLayoutWidth = grid.RowHeaderWidth + ALLEY;
                    foreach (Column column in grid.cColumnDefinitions)
                    {
                        grid.cLayoutWidth += column.ColumnWidth;
                    }
                }
            }
        } // public void AddObjectToGrids(OBRAVOElement pElement)


        /// <summary>
        /// Layout the grids based on their sizes and the client size.
        /// Allow for the scroll bar sizes. That's what the hugely wonderful +40 is all about.
        /// </summary>
        public void LayoutGrids()
        {
            // Layout is skipped while hidden or when the client area is under 5 pixels in either
            // direction. The rectangles from the last layout are kept in that case.
            if (!Visible)
                return;

            if (ClientRectangle.Width < 5)
                return;

            if (ClientRectangle.Height < 5)
                return;

            // Rectangles are rebuilt from scratch, and index g of cGridRects always belongs to
            // cGrids[g].
            cGridRects.Clear();

            if (cGrids.Count <= 0)
                return;

            // Placement is retried until every grid has a rectangle. After a failed pass the
            // search area grows by 25% in each direction, so 600×400 becomes 750×500 and then
            // 937×625.
            Rectangle expanded_client_rect = ClientRectangle;
            bool bFirstTime = false;
            while (cGrids.Count != cGridRects.Count)
            {
                if (bFirstTime)
                {
                    // This happens when the width is equal to the width of the largest grid; or the height is equal to the height of the tallest grid.
                    expanded_client_rect.Width = (int)((double)expanded_client_rect.Width * 1.25);
                    expanded_client_rect.Height = (int)((double)expanded_client_rect.Height * 1.25);
                }
                // From now on, each later pass of the while loop starts by enlarging the search
                // area.
                bFirstTime = true;
                cGridRects.Clear();
                for (Int32 g = 0; g < cGrids.Count; ++g)
                {
                    OBRAVOGridControl grid = cGrids[g];
                    // Each grid's size is its content layout plus the caption height and the
                    // window borders. Its scroll settings are refreshed at the same time.
                    Rectangle client_rect = new Rectangle(0, 0, grid.cLayoutWidth, grid.cLayoutHeight + SystemInformation.ToolWindowCaptionHeight);


                    grid.AutoScroll = true;
                    grid.AutoScrollMargin = new Size(1, 1);
                    grid.AutoScrollMinSize = new Size(client_rect.Width - ALLEY, client_rect.Height - ALLEY);
                    grid.VerticalScroll.SmallChange = 20;
                    grid.HorizontalScroll.SmallChange = 40;

                    client_rect.Width += TOOL_WINDOW_BORDER_SIZE_X;
                    client_rect.Height += TOOL_WINDOW_BORDER_SIZE_Y;

                    // A grid taller than the search area is cut to 5 pixels less than the area's
                    // height and widened by 18 pixels to leave room for its vertical scroll bar.
                    if (client_rect.Height > expanded_client_rect.Height)
                    {
                        client_rect.Height = expanded_client_rect.Height - 5;
                        client_rect.Width += 18; // Sigh, we loose some width for the scroll bar.
                    }

                    // The test uses >= so that a grid exactly as wide as the area is also cut, to
                    // 5 pixels less than the area's width.
                    if (client_rect.Width >= expanded_client_rect.Width)
                    {
                        // would prefer "if              grid.cLayoutWidth >= expanded_client_rect.Width",
                        // But there are too many calculations, cell spacings and rounding down issues to calculate the ACTUAL width on-screen.
                        client_rect.Width = expanded_client_rect.Width - 5;
                    }

                    // Positions are scanned top to bottom in 5-pixel steps and left to right in
                    // 3-pixel steps, and the first position clear of every grid already placed is
                    // taken. Grids are placed in cGrids order.
                    bool placed_grid = false;
                    Int32 x;
                    Int32 y;
                    Int32 tx_step = 3;
                    Int32 ty_step = 5;
                    Rectangle candidate_grid_client_rect = new Rectangle(0, 0, 0, 0);
                    for (y = expanded_client_rect.Top; y < expanded_client_rect.Bottom; y += ty_step)
                    {
                        candidate_grid_client_rect.Y = y;
                        candidate_grid_client_rect.Height = client_rect.Height;
                        // Once the candidate's bottom passes the area, no lower row can fit, so
                        // this grid stays unplaced in this pass. cGridRects then falls short of
                        // cGrids.Count and the while loop enlarges the area.
                        if (candidate_grid_client_rect.Bottom > expanded_client_rect.Bottom)
                            break;

                        for (x = expanded_client_rect.Left; x < expanded_client_rect.Right; x += tx_step)
                        {
                            candidate_grid_client_rect.X = x;
                            candidate_grid_client_rect.Width = client_rect.Width;
                            if (candidate_grid_client_rect.Right > expanded_client_rect.Right)
                                break;

                            // If any placed grid is overlapped by the candidate then try the next position.

                            bool ok = true;
                            // TestRectsIntersect treats touching edges as overlap, so placed grids
                            // are always at least one pixel apart.
                            for (int i = 0; i < cGridRects.Count; ++i)
                            {
                                Rectangle placed_grid_rect = cGridRects[i];

                                if (TestRectsIntersect(placed_grid_rect, candidate_grid_client_rect))
                                {
                                    ok = false;
                                    break;
                                }
                            }

                            if (ok)
                            {
                                placed_grid = true;
                                cGridRects.Add(candidate_grid_client_rect);
                                break;
                            }

                        }
                        if (placed_grid)
                            break;
                    }
                } // End for each grid

            } // while()...


            // Test is one of the array axes is close to collapsed - i.e. 
            Int32 x_max = 0;
            // x_max and y_max track the right and bottom edges, but a rectangle replaces the
            // current maximum only when it extends more than 40 pixels past it. For right edges
            // 300 and then 330, x_max stays 300.
            Int32 y_max = 0;

            Int32 allow_for_scrollbar_gap = 40;

            Int32 y_test = -1;

            // This stays true only while no rectangle's Top is greater than the largest Top seen
            // before it. One grid, or grids all placed at the same Top, keep it true.
            bool layout_is_stacked = true;
            foreach (Rectangle rect in cGridRects)
            {
                if (rect.Top > y_test)
                {
                    if (y_test != -1)
                        layout_is_stacked = false;

                    y_test = rect.Top;
                }

                if (x_max < rect.Right - allow_for_scrollbar_gap)
                    x_max = rect.Right;

                if (y_max < rect.Bottom - allow_for_scrollbar_gap)
                    y_max = rect.Bottom;

            }


            // Horiz Spread.
            double x_stretch = System.Math.Max(1.0, (double)ClientRectangle.Width / (double)x_max);
            // When the client width is under 1.5 times x_max, or the check above stayed true, X
            // positions are scaled and widths are left alone. With width 500 and x_max 400, the
            // stretch is 1.25 and a grid at X 200 moves to 250.
            if (x_stretch < (1.5) || layout_is_stacked)
            {
                for (Int32 i = 0; i < cGridRects.Count; ++i)
                {
                    Rectangle rect = cGridRects[i];
                    rect.X = (int)((double)rect.X * x_stretch);
                    cGridRects[i] = rect;
                }
            }
            else
            {
                // Otherwise the whole group is shifted to centre it. With width 900 and x_max 400,
                // each X gains (900 - 400) / 2 = 250.
                for (Int32 i = 0; i < cGridRects.Count; ++i)
                {
                    Rectangle rect = cGridRects[i];
                    rect.X += (int)(((double)ClientRectangle.Width - (double)x_max) / 2.0);
                    cGridRects[i] = rect;
                }

            }

            // Vert Spread.
            double y_stretch = System.Math.Max(1.0, (double)ClientRectangle.Height / (double)y_max);
            // Vertical placement uses the same rule with the client height and y_max.
            if (y_stretch < (1.5) || layout_is_stacked)
            {
                for (Int32 i = 0; i < cGridRects.Count; ++i)
                {
                    Rectangle rect = cGridRects[i];
                    rect.Y = (int)((double)rect.Y * y_stretch);
                    cGridRects[i] = rect;
                }
            }
            else
            {
                for (Int32 i = 0; i < cGridRects.Count; ++i)
                {
                    Rectangle rect = cGridRects[i];
                    rect.Y += (int)(((double)ClientRectangle.Height - (double)y_max) / 2.0);
                    cGridRects[i] = rect;
                }

            }

            // Bounds are applied in cGrids order, using the matching rectangle for each grid, and
            // each grid is then marked as laid out.
            for (Int32 g = 0; g < cGrids.Count; ++g)
            {
                OBRAVOGridControl grid = cGrids[g];
                Rectangle client_rect = cGridRects[g];
                grid.SetBounds(client_rect.Left, client_rect.Top, client_rect.Width, client_rect.Height);
                grid.LayoutComplete = true;
            }

        } // public void LayoutGrids

        /// <summary>
        /// Rectangle.Right and Bottom are exclusive, yet the tests use strict comparisons.
        /// Rectangles that share an edge therefore count as intersecting: one ending at Right 100
        /// and one starting at Left 100 overlap here.
        /// </summary>
        private bool TestRectsIntersect(Rectangle pR1, Rectangle pR2)
        {
            if (pR1.Right < pR2.Left)
            {
                return false;
            }

            if (pR1.Bottom < pR2.Top)
            {
                return false;
            }

            if (pR1.Left > pR2.Right)
            {
                return false;
            }

            if (pR1.Top > pR2.Bottom)
            {
                return false;
            }

            return true;
        } // private bool TestRectsIntersect

        /// <summary>
        /// Relayout runs on every resize unless the first grid is docked to fill; only that first
        /// grid is checked.
        /// </summary>
        private void CorvusGridPanel_SizeChanged(object sender, EventArgs e)
        {
            if (cGrids.Count > 0)
            {
                if (cGrids[0].Dock == DockStyle.Fill)
                    return;

                LayoutGrids();
                Invalidate();
            }

        } // private void CorvusGridPanel_SizeChanged

        /// <summary>
        /// A value change in a sub-grid has signalled a change to the value and now the change needs to be
        /// written to the data model.
        /// </summary>
        public event EditCompleteEventHandler EditCompleted;

        public void EditComplete(Cell pCell, List<OBRAVOElement> pElementsEdited, OBRAVOGridModel.Attribute pAttributeEdited)
        {
            // With the flag set, edits go straight to cOBRAVOMain and EditCompleted is not
            // raised. Otherwise the event receives the cell, elements and attribute, and with no
            // subscriber nothing is reported.
            if (cSignalOBRAVOMainWhenEditCompleted)
            {
                cOBRAVOMain.EditComplete(pElementsEdited, pAttributeEdited);
            }
            else
            {
                if (EditCompleted != null)
                {
                    EditCompleteData ecd = new EditCompleteData();
                    ecd.cCell = pCell;
                    ecd.cElementsEdited = pElementsEdited;
                    ecd.cAttributeEdited = pAttributeEdited;
                    // Signal the EditCompleted event...
                    EditCompleted(this, ecd);
                }
            }
        } // public void EditComplete

        /// <summary>
        /// Handlers receive this panel as sender and a copy of the struct, whose list and attribute
        /// still refer to the caller's objects.
        /// </summary>
        public delegate void EditCompleteEventHandler(object sender, EditCompleteData pECD);

        public static Int32 cUserLevelCurrent = 50;

        /// <summary>
        /// The designer container is disposed first, when one exists, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // protected override void Dispose

        private IContainer components;

        /// <summary>
        /// Design Time Method.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CorvusGridPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.None;
            AutoScroll = true;
            Name = "CorvusGridPanel";
            Size = new System.Drawing.Size(657, 351);
            SizeChanged += new EventHandler(CorvusGridPanel_SizeChanged);
            ResumeLayout(false);

        } // private void InitializeComponent

    }//public class PPLGridPanel : UserControl
}//namespace LanlaNex
