/*
 * Extends a checked list box so the user can reorder its entries, and draws a small type icon at
 * the right edge of ReportTemplate entries. A left press on an entry records its index in
 * cFromIndex and starts a move drag. DragOver allows the drop only over an entry, and DragDrop
 * moves the dragged entry to the target index while keeping its check mark. A right press instead
 * offers a menu that moves the selected entry to the top. Clearing cReOrderAllowed turns off
 * dragging, dropping and the menu, but not the icons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LanlaNex
{
    public class ReorderCheckedListBox : CheckedListBox
    {
        /// <summary>
        /// Source of the type icons; while it is null, entries are drawn without an icon.
        /// </summary>
        public ImageList cImageList;
        /// <summary>
        /// cFromIndex is set on each non-right mouse press and read later by DragDrop; cToIndex
        /// holds the drop target only while DragDrop runs.
        /// </summary>
        int cFromIndex, cToIndex;
        public bool cReOrderAllowed = true;
        /// <summary>
        /// Constructor
        /// </summary>
        public ReorderCheckedListBox()
        {
            AllowDrop = true;
            MouseDown += new MouseEventHandler(ReorderCheckedListBox_MouseDown);
            DragOver += new DragEventHandler(ReorderCheckedListBox_DragOver);
            DragDrop += new DragEventHandler(ReorderCheckedListBox_DragDrop);
        }
        #region draw routines
        /// <summary>
        /// The icon is drawn after the base drawing, so it lands on top of whatever the base drew
        /// in that spot.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
            // Index can be -1, for example when the list is empty, so it is range-checked before
            // Items is read.
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Object o = Items[e.Index];
                if (((o as ReportTemplate) != null) && (cImageList != null))
                {
                    ReportTemplate reportTemplate = o as ReportTemplate;
                    Rectangle rect = e.Bounds;
                    // The first type in the chain that the template applies to picks the icon,
                    // with ALL tested first; a template matching none of them also keeps the
                    // default 96.
                    int ImageIndex = 96;
                    if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.ALL))
                        ImageIndex = 96;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.WOOD))
                        ImageIndex = 3;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.MULTI_POLE))
                        ImageIndex = 75;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.STEEL))
                        ImageIndex = 87;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.CONCRETE))
                        ImageIndex = 90;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.COMPOSITE))
                        ImageIndex = 93;
                    else if (reportTemplate.IsApplicableForType(OBRAVOMain.POLE_TYPE.LATTICE))
                        ImageIndex = 79;
                    // The icon's left edge is placed 20 pixels in from the entry's right edge, at
                    // the entry's top.
                    cImageList.Draw(e.Graphics, rect.Right - 20, rect.Top, ImageIndex);
                }
            }
        }
        #endregion
        #region Event Handlers

        private void ReorderCheckedListBox_DragDrop(object sender, DragEventArgs e)
        {
            if (cReOrderAllowed)
            {
                Point p = new Point(e.X, e.Y);
                // The drop point arrives in screen coordinates and is turned into client
                // coordinates, which IndexFromPoint expects.
                cToIndex = IndexFromPoint(PointToClient(p));
                // Nothing moves when the press or the drop was off an entry, or when both are the
                // same entry.
                if ((cFromIndex >= 0 && cFromIndex < Items.Count) && (cToIndex >= 0 && cToIndex < Items.Count)
                    && (cFromIndex != cToIndex))
                {
                    // The check state is read before removal and reapplied at the new index, so
                    // the mark travels with the entry.
                    Boolean checkState = GetItemChecked(cFromIndex);
                    Object o = Items[cFromIndex];
                    Items.RemoveAt(cFromIndex);
                    // Removing an earlier entry shifts the target up by one, so the entry lands
                    // just before the one it was dropped on. With A B C D E, dragging B (1) onto D
                    // (3) removes B, sets the target to 2 and gives A C B D E.
                    if (cFromIndex < cToIndex)
                        cToIndex--;
                    Items.Insert(cToIndex, o);
                    SetItemChecked(cToIndex, checkState);
                }
            }
        }
        protected override void WndProc(ref Message m)
        {
            // Messages with ids 0x201 to 0x203 are dropped when the cursor is not over an entry,
            // so they never reach the base control from the empty area.
            if (m.Msg > 0x200 && m.Msg < 0x204)
            {
                Point p = PointToClient(Cursor.Position);
                int index = IndexFromPoint(p);
                if (index < 0 || index >= Items.Count)
                    return;
            }
            base.WndProc(ref m);

        }
        private void ReorderCheckedListBox_DragOver(object sender, DragEventArgs e)
        {
            if (cReOrderAllowed)
            {
                Point p = new Point(e.X, e.Y);
                int index = IndexFromPoint(PointToClient(p));
                // Only a pointer over an existing entry shows the move effect; elsewhere the
                // effect is None and no drop happens there.
                if (index >= 0 && index < Items.Count)
                    e.Effect = DragDropEffects.Move;
                else
                {
                    Cursor.Tag = null;
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        private void ReorderCheckedListBox_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press acts on SelectedIndex, not on the entry under the pointer, and returns
            // without updating cFromIndex.
            if (cReOrderAllowed && e.Button == MouseButtons.Right)
            {
                if (SelectedIndex >= 0)
                {
                    OBRAVOPopupMenu obravoPopup = new OBRAVOPopupMenu();
                    obravoPopup.AppendString(100, "&Move To Top");
                    obravoPopup.AppendSeparator();
                    obravoPopup.AppendString(0, "&Cancel");
                    Point thePoint = Cursor.Position;
                    int result = obravoPopup.TrackPopupMenu(thePoint, this);
                    obravoPopup.DestroyMenu();
                    // Only id 100 (Move To Top) changes the list; Cancel or any other result
                    // leaves it as it is.
                    if (result == 100)
                    {
                        int selectedIndex = SelectedIndex;
                        Object o = Items[selectedIndex];
                        Boolean checkState = GetItemChecked(selectedIndex);
                        // Reinserting at 0 shifts every entry that was above it down by one; the
                        // check mark is carried over as in DragDrop.
                        Items.RemoveAt(selectedIndex);
                        Items.Insert(0, o);
                        SetItemChecked(0, checkState);
                    }
                }
                return;
            }
            // Presses off every entry, or at x of 18 or less, start no drag.
            cFromIndex = IndexFromPoint(e.X, e.Y);
            if ((cFromIndex >= 0 && cFromIndex < Items.Count) 
                && (e.X > 18) 
                && cReOrderAllowed)
                DoDragDrop(Items[cFromIndex], DragDropEffects.Move);

        }
        #endregion
    }
}
