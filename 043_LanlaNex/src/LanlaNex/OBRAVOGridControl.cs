/*
 * Shows attribute values of one or more elements in a custom-painted grid inside a tool window
 * hosted by an OBRAVOGridPanel. Each row is one attribute and each column one element, so a cell
 * is one attribute value of one element. Paint, mouse and key handlers all do nothing until
 * LayoutComplete is set. Each handler rebuilds cell rectangles from the same running sums of row
 * heights and column widths, starting below the caption band and column header. Clicks and keys
 * set primary and slave selection flags on cells, and EditCurrentSelection edits the primary cell
 * and copies the result to the slave cells in its row before notifying the parent panel. A filter
 * combo in the title band opens a menu that switches filters or opens the custom filter editor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using static LanlaNex.PPLGridModel;
using PriteNex;
using LanlaNex.GridControl;
using System.Drawing.Design;

namespace LanlaNex
{
	/// <summary>
	/// A non-top-level Form, so it can sit as a child window inside its panel and still use the
	/// sizable tool-window frame and AutoScroll set in InitializeComponent.
	/// </summary>
	public class PPLGridControl : System.Windows.Forms.Form
	{
        /// <summary>
        /// Cache of custom filter sets keyed by element schema key, shared by every grid control in
        /// the process. GetCustomGridFilterSet fills it, so each key's filters are loaded from
        /// storage only once.
        /// </summary>
        static Dictionary<string, OBRAVOGridFilters> gCustomFilters = new Dictionary<string, OBRAVOGridFilters>();

        /// <summary>
        /// Width in pixels of the filter combo in the title band. Paint and MouseDown both derive
        /// the combo's position from it, so the drawn box and the click zone move together.
        /// </summary>
        const int cFilterComboWidth = 90;

        /// <summary>
        /// Column definitions, one per element shown. Each row's cCells is kept index-aligned with
        /// this list by AddColumn and AddRow, and the paint and hit-test loops look up a cell's
        /// width by its position in the row.
        /// </summary>
        public List<Column> cColumnDefinitions = new List<Column>();
        /// <summary>
        /// Rows in display order, each tied to one attribute definition.
        /// </summary>
        public List<Row> cRows = new List<Row>();

        public bool cColumnHeaderShown = true;
        public bool cRowHeaderShown = true;

        /// <summary>
        /// Unscaled row header width. The RowHeaderWidth property multiplies it by cWidthMult,
        /// which Paint recomputes on every repaint.
        /// </summary>
        int cColumnHeaderHeight = 20;
        int cRowHeaderWidth = 65;
        /// <summary>
        /// Horizontal stretch factor, never below 1.0. Paint sets it from the client width and
        /// cLayoutWidth and copies it into every column definition.
        /// </summary>
        double cWidthMult = 1.0f;

        /// <summary>
        /// Filter names offered in the title-band menu. It starts with the default cFilter, and the
        /// combo is only drawn and clickable once it holds more than one name.
        /// </summary>
        public System.Collections.Specialized.StringCollection cFilters = new StringCollection();
        /// <summary>
        /// This string is not visible. 
        /// It's just used to clearly show that no filtering is happening.
        /// </summary>
        public string cAllFilter = "<  All  >";
        /// <summary>
        /// Name of the active filter. It is drawn in the combo, replaced by menu choices, and saved
        /// per schema key with OBRAVOGridFilters.SetValue.
        /// </summary>
        public string cFilter = "Standard";

        /// <summary>
        /// Fill colour of the caption band. Paint also uses its brightness to pick black or white
        /// text.
        /// </summary>
        public System.Drawing.Color cTitleBarColor = System.Drawing.Color.Blue;
        public string cTitleBarText = string.Empty;

        /// <summary>
        /// Written as the first line of the whole-grid clipboard text that a left click in the
        /// title band produces.
        /// </summary>
        public string cObjectGridKey = string.Empty;
        
        bool cLayoutComplete;
        /// <summary>
        /// Gate for painting and input. While false, the Paint, mouse, double-click, key and size
        /// handlers return at once. Setting it true forces a repaint, so the grid appears once the
        /// caller has finished adding rows and columns.
        /// </summary>
        public bool LayoutComplete { get { return cLayoutComplete; } 
            set {
                cLayoutComplete = value;
                if(cLayoutComplete)
                    Invalidate();
            } 
        }
        public int cControlId;

        public int ColumnHeaderHeight { get { return cColumnHeaderHeight; } 
            set { cColumnHeaderHeight = value; }
        }
        /// <summary>
        /// Returns the stored width scaled by cWidthMult and truncated. Example: 65 with a
        /// multiplier of 1.5 gives 97. The setter stores the unscaled width.
        /// </summary>
        public int RowHeaderWidth { get { return (int)((double)cRowHeaderWidth * cWidthMult); } 
            set { cRowHeaderWidth = value; }
        }
        public int cLayoutHeight;
        /// <summary>
        /// Baseline layout width. When the client area is wider than this, Paint stretches the row
        /// header and columns to fill it.
        /// </summary>
        public int cLayoutWidth;

        /// <summary>
        /// Set on mouse down and cleared on the matching mouse up. Mouse capture is kept while any
        /// of the three is true.
        /// </summary>
        bool cLeftDown;
        bool cRightDown;
        bool cMiddleDown;

        /// <summary>
        /// Document-space point of the last mouse down that did not start cell tracking.
        /// </summary>
        System.Drawing.Point cAnchor;

        /// <summary>
        /// Reached through the parent panel, so it needs the panel passed to the constructor.
        /// </summary>
        OBRAVOMain cOBRAVOMain { get { return cParentPanel.cOBRAVOMain; } }

        public OBRAVOGridModel.Object cReferenceObject;
        OBRAVOGridPanel cParentPanel;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Walks every cell of every row and returns true at the first cell whose element is the
        /// given one. Null cells are skipped. Returns false when the grid is empty.
        /// </summary>
        public bool ContainsElement(OBRAVOElement pElem)
        {
            foreach (var row in cRows)
            {
                // Every cell of each row is checked, since each column holds its own element.
                foreach (var cell in row.cCells)
                {
                    if (cell != null && cell.cElement == pElem)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The default filter is added to cFilters before InitializeComponent runs, so the list is
        /// never empty. Style flags turn on double-buffered user painting, and TopLevel is cleared
        /// so the form can be parented inside the panel.
        /// </summary>
        public PPLGridControl(OBRAVOGridPanel pParentPanel)
		{ 
            cParentPanel = pParentPanel;

            cFilters.Add(cFilter);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint,             true);
            SetStyle(ControlStyles.AllPaintingInWmPaint,  true);
            SetStyle(ControlStyles.ContainerControl,      false);
            SetStyle(ControlStyles.UserMouse,             true);
            TopLevel = false;

            // Every input and paint handler is attached in code here, apart from SizeChanged,
            // which InitializeComponent wires.
            Load += new System.EventHandler(this.CorvusGridControl_Load);
            MouseUp += new System.Windows.Forms.MouseEventHandler(this.CorvusGridControl_MouseUp);
            Paint += new System.Windows.Forms.PaintEventHandler(this.CorvusGridControl_Paint);
            Leave += new System.EventHandler(CorvusGridControl_Leave);
            MouseDown += new System.Windows.Forms.MouseEventHandler(this.CorvusGridControl_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(this.CorvusGridControl_MouseMove);
            KeyDown += new System.Windows.Forms.KeyEventHandler(this.CorvusGridControl_KeyDown);
            MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OBRAVOGridControl_MouseDoubleClick);
            Scroll += new System.Windows.Forms.ScrollEventHandler(this.OBRAVOGridControl_Scroll);
            MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OBRAVOGridControl_MouseWheel);
        }

        /// <summary>
        /// Wheel and scroll both change AutoScrollPosition, which Paint reads to offset the grid,
        /// so the whole control and its children are repainted.
        /// </summary>
        private void OBRAVOGridControl_MouseWheel(object sender, MouseEventArgs e)
        {
            Invalidate(true);
        }

        private void OBRAVOGridControl_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate(true);
        }

		/// <summary>
		/// Finds the first primary-selected cell in row order and edits it. A null key event comes
		/// from a click, double click or Space, and a key event comes from typing. The edit is
		/// refused if the first cell met has a main object in viewer mode, and a read-only primary
		/// cell shows the cell's reason in a message box. After a successful edit, slave-selected
		/// cells in the same row take the new value, and the parent panel receives the edited cell,
		/// the list of edited elements and the attribute.
		/// </summary>
		public void EditCurrentSelection(KeyEventArgs e)
        {
            foreach (var row in cRows)
            {
                foreach (var cell in row.cCells)
                {
                    // This is tested on each cell before the selection test, so the first cell
                    // visited with a main object in viewer mode ends the whole edit.
                    if (cell.cOBRAVOMain != null && cell.cOBRAVOMain.ViewerMode)
                        return;

                    if(cell.cSelectedPrimary)
                    { 
                        if(cell.AttrIsReadOnly)
                        {
                            OBRAVOMessageBox.Show("This value cannot be changed because " + cell.ExplainReadOnly, "Not Allowed");
                            return;
                        }

                        // GetCellRectangle works in document coordinates. Adding
                        // AutoScrollPosition, which is zero or negative while scrolled, moves the
                        // rectangle to where the cell is drawn on screen, so the edit control
                        // lands over the visible cell.
                        Rectangle rect = GetCellRectangle(cell);
                        rect.X += AutoScrollPosition.X;
                        rect.Y += AutoScrollPosition.Y;

                        // The cell's own editor decides whether the value changed. The copying and
                        // notification below only happen on true.
                        if (cell.Edit(this, rect, e))
                        {
                            // When the edited value was marked independent, each slave gets it
                            // with an "IND=" prefix, so slaves keep the same independent state.
                            bool wasIndependent = cell.cValueWasIndependent;
                            var editedElementList = new List<OBRAVOElement>();
                            // The primary cell's element goes first, followed by each slave's
                            // element in column order.
                            editedElementList.Add(cell.cElement);
                            foreach (var editCell in row.cCells)
                            {
                                if (editCell.cSelectedSlave)
                                {
                                    editedElementList.Add(editCell.cElement);
                                    // The global flag is raised only around each slave assignment,
                                    // so code reacting to value changes can tell a bulk copy from
                                    // a direct edit.
                                    OBRAVOMain.gBulkEditInProgress = true;
                                    if(wasIndependent)
                                        editCell.CellValue = "IND=" + cell.CellValue;
                                    else
                                        editCell.CellValue = cell.CellValue;
                                    OBRAVOMain.gBulkEditInProgress = false;
                                }
                            }
                            // The panel is told once for the whole edit, with every element that
                            // changed.
                            cParentPanel.EditComplete(cell, editedElementList, cell.cAttributeDefintion);
                        }

                        // Repaints and stops after the first primary cell whether or not the edit
                        // changed anything, so at most one cell is ever edited per call.
                        Invalidate();
                        return;
                    }
                }
            }
        }

		/// <summary>
		/// Draws in two coordinate spaces. The column header, row headers and cells are drawn under
		/// a translation by AutoScrollPosition, so they use document coordinates and scroll
		/// together. The transform is then restored and the title band and filter combo are drawn
		/// in client coordinates, so they stay pinned at the top. Any exception is reported through
		/// DebugFail rather than raised.
		/// </summary>
		void CorvusGridControl_Paint(object sender, PaintEventArgs e)
        {
            if (!cLayoutComplete)
                return;

            Graphics dc = e.Graphics;
            try
            {
                Rectangle rect = ClientRectangle;

                // Identity matrix plus a translation by the scroll offset. Example: scrolled 40
                // pixels down, AutoScrollPosition.Y is -40, so a cell at document Y 100 is drawn
                // at client Y 60.
                Matrix saveTransform = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
                try
                {
                    Matrix origDCForm = dc.Transform;
                    dc.Transform = saveTransform;

                    Rectangle clientRect = ClientRectangle;

                    // Stretches the layout to fill a wider window. Example: client width 600 and
                    // cLayoutWidth 400 give 1.5. The multiplier goes back to 1.0 when the window
                    // is no wider than the layout, so columns never shrink below their set widths.
                    if (clientRect.Width > cLayoutWidth)
                        cWidthMult = (double)clientRect.Width / (double)cLayoutWidth;
                    else
                        cWidthMult = 1.0;

                    // Column widths read below come from ColumnWidth, so each column must receive
                    // the new multiplier before any widths are summed.
                    for(int i = 0; i < cColumnDefinitions.Count; ++i)
                    {
                        cColumnDefinitions[i].cWidthMult = cWidthMult;
                    }

                    Font font = this.Font;
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

                    Brush rowBrush = Brushes.LightBlue;
                    Brush lockedBrush = Brushes.LightSlateGray;
                    Pen rowPen = Pens.Gray;
                    Brush textBrush = Brushes.Black;

                    // The grid starts below a band one tool-window caption tall, which is where
                    // the title text and filter combo are drawn afterwards.
                    int top = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;

                    int left = 0;

                    if (cColumnHeaderShown)
                    {
                        left = 0;
                        // Fills the corner above the row headers, so the column labels line up
                        // with the cell columns.
                        if (cRowHeaderShown)
                        {
                            rect = new Rectangle(left, top, RowHeaderWidth, ColumnHeaderHeight);
                            dc.FillRectangle(rowBrush, rect);
                            dc.DrawRectangle(rowPen, rect);
                            left += RowHeaderWidth;
                        }
                        foreach (var columnDef in cColumnDefinitions)
                        {
                            rect = new Rectangle(left, top, columnDef.ColumnWidth, ColumnHeaderHeight);
                            dc.FillRectangle(rowBrush, rect);
                            dc.DrawRectangle(rowPen, rect);
                            dc.DrawString(columnDef.cColumnLabel, font, textBrush, rect, stringFormat);
                            left += columnDef.ColumnWidth;
                        }
                        // Rows start under the header only when it is shown. The hit-tests in
                        // MouseDown, MouseUp and GetCellRectangle use the same offset.
                        top += ColumnHeaderHeight;
                    }

                    foreach (var row in cRows)
                    {
                        int rowHeight = row.RowHeight;

                        left = 0;
                        if (cRowHeaderShown)
                        {
                            // Uses the attribute's displayed name unless the row has cells, in
                            // which case the first cell's element may rewrite the name for its
                            // attribute.
                            string label = row.cAttributeDefintion.DisplayedName;
                            if(row.cCells != null && row.cCells.Count > 0)
                            {
                                label = row.cCells[0].cElement.ModifyAttributeName(row.cAttributeDefintion);
                            }
                            rect = new Rectangle(left, top, RowHeaderWidth, row.RowHeight);
                            // Rows whose attribute needs a higher user level than the current one
                            // get a slate fill, marking them as locked.
                            if (OBRAVOGridPanel.cUserLevelCurrent < row.cAttributeDefintion.cUserLevelRequiredForEdit)
                                dc.FillRectangle(lockedBrush, rect);
                            else
                                dc.FillRectangle(rowBrush, rect);
                            dc.DrawRectangle(rowPen, rect);
                            dc.DrawString(label, font, textBrush, rect, stringFormat);
                            left += RowHeaderWidth;
                        }

                        // Cells are assumed to be in column order, so the running index picks the
                        // width of the column each cell belongs to.
                        int columnIndex = 0;
                        foreach (var cell in row.cCells)
                        {
                            int columnWidth = cColumnDefinitions[columnIndex].ColumnWidth;

                            rect = new Rectangle(left, top, columnWidth, row.RowHeight);

                            // A failing cell is reported and skipped, so one bad value does not
                            // stop the rest of the grid from painting.
                            try
                            {
                                cell.Draw(e.Graphics, rect, font);
                            }
                            catch
                            {
                                OBRAVOMain.DebugFail("Error drawing cell", "CorvusGridControl_Paint", 323);
                            }

                            // The primary cell gets two nested blue outlines, each inset one
                            // pixel. Slave cells get a light blue outer and blue inner outline,
                            // and unselected cells a single gray border.
                            if (cell.cSelectedPrimary)
                            {
                                for(int i = 0; i < 2; ++i)
                                {
                                    e.Graphics.DrawRectangle(System.Drawing.Pens.Blue, rect);
                                    ++rect.X;
                                    ++rect.Y;
                                    rect.Width -= 2;
                                    rect.Height -= 2;
                                }
                            }
                            else if (cell.cSelectedSlave)
                            {
                                for (int i = 0; i < 2; ++i)
                                {
                                    if (i == 0)
                                        e.Graphics.DrawRectangle(System.Drawing.Pens.LightBlue, rect);
                                    else
                                        e.Graphics.DrawRectangle(System.Drawing.Pens.Blue, rect);
                                    ++rect.X;
                                    ++rect.Y;
                                    rect.Width -= 2;
                                    rect.Height -= 2;
                                }
                            }                            
                            else
                            {
                                e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, rect);
                            }

                            left += columnWidth;
                            ++columnIndex;
                        }

                        top += row.RowHeight;
                    }

                    // Restores the transform saved before scrolling was applied, so the title band
                    // is drawn at the top of the client area regardless of scroll position.
                    dc.Transform = origDCForm;

                    rect = ClientRectangle;
                    rect.Height = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;

                    e.Graphics.FillRectangle(new SolidBrush(cTitleBarColor), rect);
                    rect.X += 10;
                    rect.Width -= 15;
                    // The original Font was only referenced. This new Tahoma font is the one
                    // disposed at the end.
                    font = new Font("Tahoma", 8.0f);

                    StringFormat stringFormat2 = new StringFormat();
                    stringFormat2.Alignment = StringAlignment.Near;
                    stringFormat2.LineAlignment = StringAlignment.Center;

                    // Picks readable text from the band's perceived brightness, using 0.3, 0.59
                    // and 0.11 weights on red, green and blue. Example: pure blue (0, 0, 255)
                    // scores about 28, below 140, so the text is drawn in white.
                    if (0.3 * cTitleBarColor.R + 0.59 * cTitleBarColor.G + 0.11 * cTitleBarColor.B > 140)
                        e.Graphics.DrawString(cTitleBarText, font, Brushes.Black, rect, stringFormat2);
                    else
                        e.Graphics.DrawString(cTitleBarText, font, Brushes.White, rect, stringFormat2);

                    // Combo geometry, with W the client width: after the earlier X+10 and Width-15
                    // the band's right edge is W-5. The box starts at W-109, is 90 wide, and after
                    // inflating by -2 runs from W-107 to W-21. The drop-down button fills the
                    // remaining space from W-21 to W-7.
                    if (cFilters.Count > 1)
                    {
                        Rectangle backup = rect;

                        rect.X = rect.Right - cFilterComboWidth - 14;
                        rect.Width = 90;
                        rect.Inflate(-2, -2);
                        e.Graphics.FillRectangle(Brushes.White, rect);
                        Rectangle rectText = new Rectangle(rect.X + 3, rect.Y, rect.Width - 6, rect.Height);
                        e.Graphics.DrawString(cFilter, font, Brushes.Black, rectText, stringFormat2);
                        rect.X = rect.Right;
                        rect.Width = backup.Right - rect.X;
                        rect.Width -= 2;

                        try
                        {
                            // A failure drawing the button is logged and painting goes on, so the
                            // rest of the band still appears.
                            ControlPaint.DrawComboButton(e.Graphics, rect, ButtonState.Flat);
                        }
                        catch (Exception ex)
                        {
                            OBRAVOMain.LogException(ex);
                        }
                    }

                    font.Dispose();
                    stringFormat2.Dispose();
                    stringFormat.Dispose();                
                }
                finally
                {
                    if (saveTransform != null) ((IDisposable)saveTransform).Dispose();
                }
            }
            catch (Exception ex)
            {
                OBRAVOMain.DebugFail("Error drawing grid:" + ex.Message, "CorvusGridControl_Paint", 421);
            }
        }

        /// <summary>
        /// Only forwards movement, converted to document coordinates, to a cell that started
        /// tracking on mouse down. Otherwise it does nothing.
        /// </summary>
        void CorvusGridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs eargs)
        {
            if (!cLayoutComplete)
                return;

            Point docLocation = new Point(eargs.X - this.AutoScrollPosition.X, eargs.Y - this.AutoScrollPosition.Y);

            if(cTrackingCell != null)
            {
                cTrackingCell.CellMouseMove(sender, docLocation);
                return;
            }
        }

        /// <summary>
        /// Returns the cached set for the schema key, or creates one, loads its filters and caches
        /// it. Later calls with the same key get the same object.
        /// </summary>
        public static OBRAVOGridFilters GetCustomGridFilterSet(string pElementSchemaKey)
        {
            OBRAVOGridFilters filters;
            if (gCustomFilters.TryGetValue(pElementSchemaKey, out filters))
                return filters;

            filters = new OBRAVOGridFilters(pElementSchemaKey);
            filters.LoadFilters();
            gCustomFilters.Add(pElementSchemaKey, filters);

            return filters;
        }

        /// <summary>
        /// Returns the first custom filter in the key's set whose name matches exactly, or null if
        /// none does.
        /// </summary>
        public static OBRAVOGridFilters.Filter GetCustomGridFilter(string pElementSchemaKey, string pFilterName)
        {
            OBRAVOGridFilters filters = GetCustomGridFilterSet(pElementSchemaKey);
            if (filters != null)
            {
                foreach (OBRAVOGridFilters.Filter customFilter in filters.cCustomFilters)
                {
                    if (customFilter.cName == pFilterName)
                    {
                        return customFilter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Cell being dragged. It is set by MouseDown when a tracker cell reports it is tracking,
        /// fed by MouseMove, and cleared by MouseUp, and while set it replaces normal button
        /// handling.
        /// </summary>
        CellTracker cTrackingCell;

        /// <summary>
        /// A press inside the caption band either opens the filter menu or, for a left button
        /// elsewhere in the band, copies the grid to the clipboard and starts a window drag. A
        /// press below the band is converted to document coordinates and checked against each cell
        /// for tracking cells and extensible-list buttons. If no tracking started, the button is
        /// recorded and the mouse is captured.
        /// </summary>
        void CorvusGridControl_MouseDown(object sender, MouseEventArgs eargs)
        {
            if (!cLayoutComplete)
                return;

            // Takes keyboard focus, so arrow keys and typing reach CorvusGridControl_KeyDown after
            // a click.
            this.Focus();

            if(eargs.Y < System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight)
            {
                if (cFilters.Count > 1)
                {
                    Rectangle rect = new Rectangle(); 
                    rect = ClientRectangle; 
                    rect.Height = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight; 

                    // Rebuilds the combo's click zone in client coordinates. With W the client
                    // width, the box after inflating ends at W-16. The zone starts 20 pixels left
                    // of that edge, at W-36, and is the inflated height plus 20 wide, so it covers
                    // the button and the end of the box.
                    rect.X = rect.Right - cFilterComboWidth - 14; 
                    rect.Width = cFilterComboWidth; 
                    rect.Inflate(-2, -2); 

                    rect.X = rect.Right; 
                    rect.Width = rect.Height; 
                    rect.X -= 20;
                    rect.Width += 20; 

                    if (rect.Contains(eargs.Location))
                    { 
                        OBRAVOPopupMenu popupMenu = new OBRAVOPopupMenu();

                        // The schema key comes from the panel's first element. It selects the
                        // custom filter set and names the saved-selection value.
                        string elementSchemaKey = cParentPanel.cElements.GetAtIndex(0).GetSchemaKey();
                        OBRAVOGridFilters customGridFilters = GetCustomGridFilterSet(elementSchemaKey);
                        if(customGridFilters.cCustomFilters.Count > 0)
                        {
                            // Custom filters get ids from 1000 upward, keyed by their index in the
                            // list. Filters without attributes are left out, but the index is
                            // kept, so id - 1000 still points at the right entry.
                            for (int i = 0; i < customGridFilters.cCustomFilters.Count; ++i)
                            {
                                if (customGridFilters.cCustomFilters[i].cAttrs.Count > 0)
                                    popupMenu.AppendString(1000 + i, customGridFilters.cCustomFilters[i].cName);
                            }
                            popupMenu.AppendSeparator();
                        }

                        // Plain filters get ids from 100 upward in cFilters order. 9999 opens the
                        // custom filter editor and 0 cancels.
                        for (int i = 0; i < cFilters.Count; ++i)
                        {
                            popupMenu.AppendString(100 + i, cFilters[i]);
                        }
                        popupMenu.AppendSeparator();
                        popupMenu.AppendString(9999, "Custom &Filters");

                        popupMenu.AppendSeparator();
                        popupMenu.AppendString(0, "&Cancel");

                        Point clickPoint = eargs.Location;
                        // The click point is nudged before being turned into screen coordinates
                        // and shifted again, so the menu opens near the combo rather than exactly
                        // at the cursor.
                        clickPoint.Y -= 21;
                        clickPoint.X -= 3;
                        Point screenPoint = PointToScreen(clickPoint);
                        screenPoint.X -= 50;
                        screenPoint.Y -= 10;
                        int id = popupMenu.TrackPopupMenu(screenPoint, this);

                        popupMenu.DestroyMenu();

                        if(id == 9999)
                        {
                            // The editor receives the custom set and cFilters. The panel is told
                            // about a filter change only when the dialog closes with OK.
                            using (CustomFilterEditor customFilterEditor = new CustomFilterEditor(customGridFilters, cFilters, this.cOBRAVOMain))
                            {
                                cOBRAVOMain.SetToolFormPosition(customFilterEditor);
                                if (customFilterEditor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    cParentPanel.FilterChanged(this);
                                }
                            }
                        }
                        else if (id >= 1000)
                        {
                            // A choice is applied only when it differs from the active filter. It
                            // is then saved per schema key and the panel is asked to refilter.
                            string selectedFilter = customGridFilters.cCustomFilters[id - 1000].cName;
                            if (cFilter != selectedFilter)
                            {
                                cFilter = selectedFilter;
                                OBRAVOGridFilters.SetValue("Selected_" + elementSchemaKey, cFilter);
                                cParentPanel.FilterChanged(this);
                            }
                        }
                        else if (id >= 100 && cFilter != cFilters[id - 100])
                        {
                            cFilter = cFilters[id - 100];
                            OBRAVOGridFilters.SetValue("Selected_" + elementSchemaKey, cFilter);
                            cParentPanel.FilterChanged(this);
                        }
                    }
                    else
                    {
                        if (eargs.Button == MouseButtons.Left)
                        {
                            Rectangle titleRect = new Rectangle();
                            titleRect = ClientRectangle;
                            rect.Height = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;
                            rect.Width -= cFilterComboWidth;

                            if (titleRect.Contains(eargs.Location))
                            {
                                // Clipboard text is the object grid key, then one line per row of
                                // the attribute name followed by each cell value after a comma,
                                // for example "Height:,10,12".
                                StringBuilder sb = new StringBuilder();
                                sb.Append(cObjectGridKey);
                                foreach(var row in cRows)
                                {
                                    sb.AppendLine();
                                    sb.Append(row.cAttributeDefintion.DisplayedName);
                                    sb.Append(":");
                                    foreach(var c in row.cCells)
                                    {
                                        sb.Append(",");
                                        sb.Append(c.CellValue);
                                    }
                                }
                                cOBRAVOMain.SetClipboardText(sb.ToString());
                            }
                            // Releasing capture and sending a non-client left-button-down with a
                            // caption hit code makes Windows start dragging the window, as if the
                            // caption itself were pressed.
                            WinFuncs.ReleaseCapture();
                            WinFuncs.SendMessage(Handle, WinFuncs.WM_NCLBUTTONDOWN, WinFuncs.HT_CAPTION, 0);
                        }
                    }
                }                
                return;
            }
            // Converts from client to document coordinates by removing the scroll offset, to match
            // the unscrolled rectangles built below.
            Point point = new Point(eargs.X - AutoScrollPosition.X, eargs.Y - AutoScrollPosition.Y);

            if (eargs.Button == MouseButtons.Left)
            {
                int top = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;
                if(cColumnHeaderShown)
                    top += ColumnHeaderHeight;

                foreach (var row in cRows)
                {
                    int rowHeight = row.RowHeight;

                    int left = 0;
                    if(cRowHeaderShown)
                    {
                        left += RowHeaderWidth;
                    }

                    int columnIndex = 0;
                    foreach (var cell in row.cCells)
                    {
                        int columnWidth = cColumnDefinitions[columnIndex].ColumnWidth;

                        Rectangle rect = new Rectangle(left, top, columnWidth, row.RowHeight);

                        left += columnWidth;

                        if (rect.Contains(point))
                        {
                            // Only cells of exactly the CellTracker type, with a writable
                            // attribute, can start a drag. Capture is taken first so the drag
                            // keeps getting mouse input outside the control, and it is released at
                            // once if the cell declines to track.
                            if (cell.GetType() == typeof(CellTracker) && !cell.cAttributeDefintion.ReadOnly)
                            {
                                WinFuncs.SetCapture(this.Handle);
                                cTrackingCell = cell as CellTracker;
                                cTrackingCell.CellMouseDown(this, point);
                                if (!cTrackingCell.IsTracking())
                                {
                                    WinFuncs.ReleaseCapture();
                                    cTrackingCell = null;
                                }
                                if (cTrackingCell != null)
                                    return;
                            }

                            // A string cell's list button is the square at its right edge, as wide
                            // as the row is high.
                            if (cell.GetType() == typeof(CellString))
                            {
                                Rectangle buttonRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                                buttonRect.X = buttonRect.Right - buttonRect.Height;
                                buttonRect.Width = buttonRect.Height;

                                if (buttonRect.Contains(point))
                                {
                                    if (cell.AttrIsExtensibleEnum)
                                    {
                                        CellString cellString = cell as CellString;
                                        // After a successful pick, every other selected cell in
                                        // the row, primary or slave, takes the new value with the
                                        // bulk-edit flag raised for each assignment.
                                        if (cellString.PickFromExtensibleList(this, rect))
                                        {
                                            string newValue = cell.CellValue;

                                            foreach (var c in row.cCells)
                                            {
                                                if (c != cell && (c.cSelectedSlave || c.cSelectedPrimary))
                                                {
                                                    OBRAVOMain.gBulkEditInProgress = true;
                                                    c.CellValue = newValue;
                                                    OBRAVOMain.gBulkEditInProgress = false;
                                                }
                                            }
                                            Invalidate();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    top += row.RowHeight;
                }
            }

            // When tracking started, the method has already returned, so this records only
            // ordinary presses for later mouse ups.
            if (cTrackingCell == null)
            {
                cAnchor = point;
                if (eargs.Button == MouseButtons.Left)
                    cLeftDown = true;
                if (eargs.Button == MouseButtons.Right)
                    cRightDown = true;
                if (eargs.Button == MouseButtons.Middle)
                    cMiddleDown = true;

                if (cLeftDown || cMiddleDown || cRightDown)
                    WinFuncs.SetCapture(this.Handle);
            }
        }

        /// <summary>
        /// Ends tracking, hit-tests the released point, and acts on it. A left release on a row
        /// header copies that row, and on a cell copies its value, runs edit or plus-minus buttons,
        /// and updates the selection. A right release on a row header offers the alias menu. Any
        /// pending edit runs last, after capture handling.
        /// </summary>
        void CorvusGridControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs eargs)
        {
            if (!cLayoutComplete)
                return;
            
            WinFuncs.ReleaseCapture();

            bool edit = false;

            // Same document-space conversion as MouseDown, so the rectangles built here line up
            // with the drawn cells.
            Point p = new Point(eargs.X - AutoScrollPosition.X, eargs.Y - AutoScrollPosition.Y);

            if (eargs.Button == MouseButtons.Left)
            {
                if (cTrackingCell != null)
                {
                    // A drag in progress takes the whole release: the cell finishes tracking and
                    // no selection or edit happens.
                    cTrackingCell.CellMouseUp(this);
                    WinFuncs.ReleaseCapture();
                    cTrackingCell = null;
                    return;
                }

                // Set once a cell is hit, so the row loop stops after the row containing the
                // click.
                bool hit = false;
                int top = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;
                if(cColumnHeaderShown)
                    top += ColumnHeaderHeight;

                foreach (var row in cRows)
                {

                    int rowHeight = row.RowHeight;

                    int left = 0;
                    if(cRowHeaderShown)
                    {
                        Rectangle rowHeaderRect = new Rectangle(left, top, RowHeaderWidth, row.RowHeight);
                        if (rowHeaderRect.Contains(p))
                        {
                            // Row header release copies "Name:" followed by each cell value after
                            // a comma.
                            StringBuilder sb = new StringBuilder();
                            sb.Append(row.cAttributeDefintion.DisplayedName);
                            sb.Append(":");
                            foreach (var c in row.cCells)
                            {
                                sb.Append(",");
                                sb.Append(c.CellValue);
                            }
                            cOBRAVOMain.SetClipboardText(sb.ToString());
                        }

                        left += RowHeaderWidth;
                    }

                    int columnIndex = 0;
                    foreach (var cell in row.cCells)
                    {
                        int columnWidth = cColumnDefinitions[columnIndex].ColumnWidth;

                        Rectangle rect = new Rectangle(left, top, columnWidth, row.RowHeight);
                        
                        if (rect.Contains(p))
                        {
                            cOBRAVOMain.SetClipboardText(cell.CellValue);

                            // Buttons only react without modifier keys, and only on a cell that
                            // was already selected, so the first click on a cell selects it rather
                            // than editing it.
                            if (System.Windows.Forms.Control.ModifierKeys == Keys.None)
                            {
                                if (cell.cSelectedPrimary || cell.cSelectedSlave)
                                {
                                    if (cell.UsesEditButton())
                                    {
                                        // Edit button: the right-edge square as wide as the row is
                                        // high, inset 2 pixels on each side. Example: a 100 by 20
                                        // cell at X 0 gives a button from X 82 that is 16 by 16.
                                        Rectangle buttonRect = rect;
                                        buttonRect.X = buttonRect.Right - buttonRect.Height;
                                        buttonRect.Width = buttonRect.Height;
                                        buttonRect.X += 2;
                                        buttonRect.Y += 2;
                                        buttonRect.Width -= 4;
                                        buttonRect.Height -= 4;

                                        if (buttonRect.Contains(p))
                                        {
                                            if (cell as CellSettingDepth != null)
                                            {
                                                Rectangle cellRect = GetCellRectangle(cell);

                                                rect.X = (rect.X + AutoScrollPosition.X);
                                                rect.Y = (rect.Y + AutoScrollPosition.Y);
                                                // A depth-setting cell first shows its helper at the
                                                // cell's document-space rectangle. A false result
                                                // ends the click without editing.
                                                if (!(cell as CellSettingDepth).ShowSetDepthHelper(this, cellRect, null))
                                                    return;
                                            }
                                            EditCurrentSelection(null);
                                            return;
                                        }
                                    }
                                    else if (cell as CellPlusMinus != null)
                                    {
                                        // Two buttons at the right end. Pass 0 is the rightmost
                                        // square and decrements, and pass 1 is the square to its
                                        // left and increments. Example: a 100 by 20 cell gives a
                                        // decrement button from X 82 and an increment button from
                                        // X 62, each 16 wide.
                                        for (int i = 0; i < 2; ++i)
                                        {
                                            Rectangle buttonRect = rect;
                                            if (i > 0)
                                                buttonRect.Width -= buttonRect.Height;

                                            buttonRect.X = buttonRect.Right - buttonRect.Height;
                                            buttonRect.Width = buttonRect.Height;
                                            buttonRect.X += 2;
                                            buttonRect.Y += 2;
                                            buttonRect.Width -= 4;
                                            buttonRect.Height -= 4;

                                            if (buttonRect.Contains(p))
                                            {
                                                if (i > 0)
                                                {
                                                    (cell as CellPlusMinus).IncrementValue();
                                                    Invalidate();
                                                }
                                                else
                                                {
                                                    (cell as CellPlusMinus).DecrementValue();
                                                    Invalidate();
                                                }
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            // Control-click extends the selection within this row: the other
                            // selected cells become slaves and the clicked cell becomes primary
                            // below. With nothing else selected in the row, the whole selection is
                            // reset first.
                            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                            {
                                bool any = false;
                                foreach (Cell dCell in row.cCells)
                                {
                                    if (dCell != cell && (dCell.cSelectedSlave || dCell.cSelectedPrimary))
                                    {
                                        dCell.cSelectedSlave = true;
                                        dCell.cSelectedPrimary = false;
                                        any = true;
                                    }
                                }
                                if (any == false)
                                    SelectionReset();
                            }
                            else
                                SelectionReset();

                            cell.cSelectedPrimary = true;
                            cell.cSelectedSlave = false;
                            // Shift-click makes every other cell in the clicked row a slave, so
                            // one edit fills the whole row.
                            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                            {
                                foreach (Cell dCell in row.cCells)
                                {
                                    if (dCell != cell)
                                    {
                                        dCell.cSelectedSlave = true;
                                        dCell.cSelectedPrimary = false;
                                    }
                                }
                            }

                            Invalidate();
                            hit = true;

                            // For these exact cell types, a release on the edit button sets the
                            // flag that runs EditCurrentSelection after capture is handled.
                            if (cell.GetType() == typeof(CellList) ||
                                cell.GetType() == typeof(CellYesNo) ||
                                cell.GetType() == typeof(CellDate) ||
                                cell.GetType() == typeof(CellNote) ||
                                cell.GetType() == typeof(CellColor) ||
                                cell.GetType() == typeof(CellTable) ||
                                cell.GetType() == typeof(CellMaterial))
                            {
                                Rectangle buttonRect = rect;
                                buttonRect.X = buttonRect.Right - buttonRect.Height;
                                buttonRect.Width = buttonRect.Height;
                                buttonRect.X += 2;
                                buttonRect.Y += 2;
                                buttonRect.Width -= 4;
                                buttonRect.Height -= 4;

                                edit = buttonRect.Contains(p);
                            }
                            else if (cell.GetType() == typeof(CellPlusMinus))
                            {
                                for (int i = 0; i < 2; ++i)
                                {
                                    Rectangle buttonRect = rect;
                                    if (i > 0)
                                        buttonRect.Width -= buttonRect.Height;

                                    buttonRect.X = buttonRect.Right - buttonRect.Height;
                                    buttonRect.Width = buttonRect.Height;
                                    buttonRect.X += 2;
                                    buttonRect.Y += 2;
                                    buttonRect.Width -= 4;
                                    buttonRect.Height -= 4;

                                    if (buttonRect.Contains(p))
                                    {
                                        if (i > 0)
                                        {
                                            (cell as CellPlusMinus).IncrementValue();
                                            Invalidate();
                                        }
                                        else
                                        {
                                            (cell as CellPlusMinus).DecrementValue();
                                            Invalidate();
                                        }
                                    }
                                }
                            }
                        }

                        left += columnWidth;

                        ++columnIndex;
                    }
                    if (hit)
                        break;

                    top += row.RowHeight;
                }

                cLeftDown = false;
            }
            if (eargs.Button == MouseButtons.Right)
            {
                cRightDown = false;

                // The alias menu needs user level 50 or more, visible row headers, and the
                // registry setting AllowUserSetAliases, which counts as on when missing.
                if (OBRAVOGridPanel.cUserLevelCurrent >= 50 && cRowHeaderShown)
                {
                    Rectangle rowHeaderRect = new Rectangle(0, 0, 1, 1);

                    int top = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;
                    if(cColumnHeaderShown)
                        top += ColumnHeaderHeight;

                    foreach (var row in cRows)
                    {
                        rowHeaderRect.X = 0;
                        rowHeaderRect.Width = RowHeaderWidth;
                        rowHeaderRect.Y = top;
                        rowHeaderRect.Height = row.RowHeight;

                        // The next row's top is advanced before the hit test, which is fine
                        // because the rectangle was already set from the old value.
                        top += row.RowHeight;

                        if (rowHeaderRect.Contains(p.X, p.Y))
                        {
                            if (cOBRAVOMain.GetRegistryValueBool("Control", "AllowUserSetAliases", true))
                            {
                                OBRAVOPopupMenu popupMenu = new OBRAVOPopupMenu();
                                popupMenu.AppendString(101, "&Set Attribute Alias");
                                popupMenu.AppendString(102, "C&lear Alias");
                                popupMenu.AppendSeparator();
                                popupMenu.AppendString(0, "&Cancel");

                                Point p2 = System.Windows.Forms.Cursor.Position;
                                p2.Y -= 2;
                                p2.X -= 3;

                                int id = popupMenu.TrackPopupMenu(p2, this);

                                popupMenu.DestroyMenu();

                                if (id == 101)
                                {
                                    using (AliasForm aliasForm = new AliasForm())
                                    {
                                        aliasForm.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X - 60, System.Windows.Forms.Cursor.Position.Y - 40);
                                        aliasForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                                        if (aliasForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                        {
                                            // The alias is trimmed before it is set. Clear Alias
                                            // sets an empty string, and the grid repaints so the
                                            // row header shows the change.
                                            row.cAttributeDefintion.SetAlias(aliasForm.textBox1.Text.Trim());
                                            Invalidate();
                                        }
                                    }
                                }
                                else if (id == 102)
                                {
                                    row.cAttributeDefintion.SetAlias(string.Empty);
                                    Invalidate();
                                }
                            }
                        }
                    }
                }
            }

            if (eargs.Button == MouseButtons.Middle)
                cMiddleDown = false;

            // Capture is released once no button is recorded as down. It was already released at
            // the top of the method.
            if (cLeftDown == false && cMiddleDown == false && cRightDown == false)
                WinFuncs.ReleaseCapture();

            if (edit)
                EditCurrentSelection(null);
        }

		private void CorvusGridControl_Load(object sender, System.EventArgs e)
        {
            cLeftDown = false;
            cRightDown = false;
            cMiddleDown = false;
        }

		/// <summary>
		/// Treats arrow keys as input keys, so they reach KeyDown for moving the selection instead
		/// of being used to move focus between controls.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys result = (keyData & Keys.KeyCode);
			if(result == Keys.Left || result == Keys.Right || result ==  Keys.Up || result == Keys.Down)
				return true;
			else
				return base.IsInputKey(keyData);								
		}

        /// <summary>
        /// Double click edits whatever cell the preceding clicks selected.
        /// </summary>
        private void OBRAVOGridControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!cLayoutComplete)
                return;

            EditCurrentSelection(null);
        }

		/// <summary>
		/// Alt combinations are ignored. Space opens the editor, and letters without Control,
		/// digits, keypad digits and the listed punctuation keys start an edit with the key passed
		/// on. Arrow keys move the primary selection, clamped at the grid's edges, and any other
		/// key does nothing.
		/// </summary>
		private void CorvusGridControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!cLayoutComplete)
                return;

            if (e.Alt == true)
            {
                return;
            }

            if(e.KeyCode == Keys.Space)
            {
                EditCurrentSelection(null);
                return;
            }

            const int a_key = 65;
            const int z_key = 90;

            if ((((int)e.KeyCode >= a_key && (int)e.KeyCode <= z_key) && e.Modifiers != Keys.Control) || 
                    ((int)e.KeyCode >= (int)Keys.D0 && (int)e.KeyCode <= (int)Keys.D9) ||
                    ((int)e.KeyCode >= (int)Keys.NumPad0 && (int)e.KeyCode <= (int)Keys.NumPad9) ||
                    e.KeyCode == Keys.Decimal || e.KeyValue == 190 ||
                    e.KeyCode == Keys.Subtract || e.KeyValue == 189)
            {
                EditCurrentSelection(e);
                return;
            }

            // Searches column by column for the primary cell. The key is handled at the first one
            // found and the method then returns.
            for(int i = 0; i < cColumnDefinitions.Count; ++i)
            {
                for(int j = 0; j < cRows.Count; ++j)
                { 
                    Cell cell = cRows[j].cCells[i];
                    if(cell.cSelectedPrimary)
                    {
                        switch(e.KeyCode)
                        {
                            case Keys.Right:
                                // Shift with Right or Left turns the current cell into a slave, so
                                // the selection grows along the row. Without Shift the selection
                                // is reset and only the new cell is selected.
                                if(e.Shift == true)
                                {
                                    cell.cSelectedSlave = true;
                                    cell.cSelectedPrimary = false;
                                }
                                else
                                    SelectionReset();

                                // At the last column the index stays put and the same cell becomes
                                // primary again.
                                if(i < cColumnDefinitions.Count - 1)
                                    ++i;
                            
                                cell = cRows[j].cCells[i];
                                cell.cSelectedPrimary = true;

                                Invalidate();

                                return;

                            case Keys.Left:
                                if(e.Shift == true)
                                {
                                    cell.cSelectedSlave = true;
                                    cell.cSelectedPrimary = false;
                                }
                                else
                                    SelectionReset();

                                if(i > 0)
                                    --i;

                                cell = cRows[j].cCells[i];
                                cell.cSelectedPrimary = true;

                                Invalidate();
                                return;

                            // Up and Down always reset the selection, because slave cells are kept
                            // within one row.
                            case Keys.Up:
                                SelectionReset();

                                if(j > 0)
                                    --j;

                                cell = cRows[j].cCells[i];
                                cell.cSelectedPrimary = true;

                                Invalidate();
                                return;

                            case Keys.Down:
                                SelectionReset();
                                if(j < cRows.Count - 1)
                                    ++j;

                                cell = cRows[j].cCells[i];
                                cell.cSelectedPrimary = true;

                                Invalidate();
                                return;

                            default:
                                return;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Leaving the control clears the selection, so no stale outline is left on a grid that has
		/// lost focus.
		/// </summary>
		private void CorvusGridControl_Leave(object sender, System.EventArgs e)
		{
			SelectionReset();
			Invalidate();
		}

		/// <summary>
		/// Clears both flags on every cell. It does not repaint, so callers invalidate themselves.
		/// </summary>
		public void SelectionReset()
		{
            foreach(var row in cRows)
			{
                foreach(var cell in row.cCells)
				{
                    cell.cSelectedPrimary = false;
                    cell.cSelectedSlave = false;
                }
			}
		}

		/// <summary>
		/// Selects the first cell found in row order as primary, and repaints only when one exists.
		/// </summary>
		public void SetFocusOnCell()
		{
			SelectionReset();
            foreach (var row in cRows)
			{
                foreach (var cell in row.cCells)
				{
                    cell.cSelectedPrimary = true;
                    this.Invalidate();
                    return;
				}
			} 
        }

		/// <summary>
		/// Marks the first cell as primary and every cell, the first included, as a slave. No
		/// repaint is triggered.
		/// </summary>
		public void SelectAll()
		{
            bool first = true;
            foreach(var row in cRows)
			{ 
                foreach(var cell in row.cCells)
				{
                    cell.cSelectedPrimary = first;
                    cell.cSelectedSlave = true;
                    first = false;
                }
			}
        }
		
        /// <summary>
        /// Appends a null placeholder to each existing row, so every row keeps one cell per column.
        /// Returns the new column's index.
        /// </summary>
        public int AddColumn(int pColumnWidth, string pColumnLabel)
        {
            Column columnDef = new Column();
            columnDef.ColumnWidth = pColumnWidth;
            columnDef.cColumnLabel = pColumnLabel;

            cColumnDefinitions.Add(columnDef);
            foreach(var row in cRows)
            {
                row.cCells.Add(null);
            }

            return cColumnDefinitions.Count - 1;
        }

        /// <summary>
        /// Creates the row with one null placeholder per existing column, so callers can set cells
        /// by column index. Returns the new row's index.
        /// </summary>
        public int AddRow(int pRowHeight, OBRAVOGridModel.Attribute pAttributeDefintion)
        {
            Row row = new Row();
            row.RowHeight = pRowHeight;
            row.cAttributeDefintion = pAttributeDefintion;

            for(int i = 0; i < cColumnDefinitions.Count; ++i)
            {
                row.cCells.Add(null);
            }

            cRows.Add(row);

            return cRows.Count - 1;
        }

        /// <summary>
        /// Rebuilds the layout used by the hit-tests and returns the cell's rectangle in document
        /// coordinates, without the scroll offset. Cells are matched by reference. An unknown cell
        /// gets a fixed 100 by 20 rectangle at the origin.
        /// </summary>
        public Rectangle GetCellRectangle(Cell pCell)
        {
            int top = System.Windows.Forms.SystemInformation.ToolWindowCaptionHeight;
            if(cColumnHeaderShown)
                top += ColumnHeaderHeight;

            foreach(var row in cRows)
            {

                int rowHeight = row.RowHeight;

                int left = 0;
                if(cRowHeaderShown)
                {
                    left += RowHeaderWidth;
                }

                int columnIndex = 0;
                Cell cell;

                foreach (Cell cell2 in row.cCells)
                {
                    cell = cell2;
                    int columnWidth = cColumnDefinitions[columnIndex].ColumnWidth;

                    if(cell == pCell)
                        return new Rectangle(left, top, columnWidth, row.RowHeight);

                    left += columnWidth;
                    ++columnIndex;
                }

                top += row.RowHeight;
            }
            return new Rectangle(0, 0, 100, 20);
        }

        /// <summary>
        /// A resize can change cWidthMult, so the grid is repainted to stretch or restore its
        /// columns.
        /// </summary>
        private void OBRAVOGridControl_SizeChanged(object sender, EventArgs e)
        {
            if (!cLayoutComplete)
                return;

            Invalidate();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only on an explicit dispose. The base
			// Form cleans up the rest.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// OBRAVOGridControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(1, 1);
			this.AutoScrollMinSize = new System.Drawing.Size(30, 30);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OBRAVOGridControl";
			this.ShowIcon = false;
			this.SizeChanged += new System.EventHandler(this.OBRAVOGridControl_SizeChanged);
			this.ResumeLayout(false);

        }
		#endregion
	}
}
