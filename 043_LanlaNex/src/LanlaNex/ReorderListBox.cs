/*
 * Extends a plain list box with the same drag-to-reorder and Move To Top menu as the checked
 * variant, and also keeps cSelectedFiles as a list parallel to Items, so that entry i belongs to
 * the file at index i. Every move removes and inserts at the same positions in both lists, so the
 * pairing survives. SelectedIndexChanged is raised after each non-right press, once any drag it
 * started has ended.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace LanlaNex
{
    public class ReorderListBox : ListBox
    {
        int cFromIndex, cToIndex;
        /// <summary>
        /// Must hold a file for every entry at the same index; the move code indexes it by list box
        /// position and throws if it is shorter.
        /// </summary>
        public List<FileInfo> cSelectedFiles = new List<FileInfo>();
        public bool cReOrderAllowed = true;
        /// <summary>
        /// Constructor
        /// </summary>
        public ReorderListBox()
        {
            AllowDrop = true;
            MouseDown += new MouseEventHandler(ReorderListBox_MouseDown);
            DragOver += new DragEventHandler(ReorderListBox_DragOver);
            DragDrop += new DragEventHandler(ReorderListBox_DragDrop);
        }
        #region Event Handlers
        private void ReorderListBox_DragDrop(object sender, DragEventArgs e)
        {
            if (cReOrderAllowed)
            {
                Point p = new Point(e.X, e.Y);
                cToIndex = IndexFromPoint(PointToClient(p));
                // Moves only when both ends are real entries and differ; a downward move
                // decrements the target, so the entry lands just before the one it was dropped on.
                if ((cFromIndex >= 0 && cFromIndex < Items.Count) && (cToIndex >= 0 && cToIndex < Items.Count)
                    && (cFromIndex != cToIndex))
                {
                    Object o = Items[cFromIndex];
                    FileInfo fi = cSelectedFiles[cFromIndex];
                    Items.RemoveAt(cFromIndex);
                    cSelectedFiles.RemoveAt(cFromIndex);
                    if (cFromIndex < cToIndex)
                        cToIndex--;
                    Items.Insert(cToIndex, o);
                    cSelectedFiles.Insert(cToIndex, fi);
                }
            }
        }
        protected override void WndProc(ref Message m)
        {
            // As in the checked list box, messages 0x201 to 0x203 are swallowed when the cursor is
            // off every entry.
            if (m.Msg > 0x200 && m.Msg < 0x204)
            {
                Point p = PointToClient(Cursor.Position);
                int index = IndexFromPoint(p);
                if (index < 0 || index >= Items.Count)
                    return;
            }
            base.WndProc(ref m);

        }
        private void ReorderListBox_DragOver(object sender, DragEventArgs e)
        {
            if (cReOrderAllowed)
            {
                Point p = new Point(e.X, e.Y);
                int index = IndexFromPoint(PointToClient(p));
                if (index >= 0 && index < Items.Count)
                    e.Effect = DragDropEffects.Move;
                else
                {
                    Cursor.Tag = null;
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        private void ReorderListBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Moves the selected entry and its file to the top in step, then returns before the
            // explicit SelectedIndexChanged call below.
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
                    if (result == 100)
                    {
                        int selectedIndex = SelectedIndex;
                        Object o = Items[selectedIndex];
                        FileInfo fi = cSelectedFiles[selectedIndex];
                        Items.RemoveAt(selectedIndex);
                        cSelectedFiles.RemoveAt(selectedIndex);
                        Items.Insert(0, o);
                        cSelectedFiles.Insert(0, fi);
                    }
                }
                return;
            }
            cFromIndex = IndexFromPoint(e.X, e.Y);
            if ((cFromIndex >= 0 && cFromIndex < Items.Count) && (e.X > 18) && cReOrderAllowed)
                DoDragDrop(Items[cFromIndex], DragDropEffects.Move);
            // Raised on every non-right press, even when no drag started, so listeners read the
            // selection after any move.
            OnSelectedIndexChanged(new EventArgs());

        }
        #endregion
    }
}
