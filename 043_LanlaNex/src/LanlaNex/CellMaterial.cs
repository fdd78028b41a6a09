using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Used to select Material from child elements for a pole.
    /// </summary>
    public class CellMaterial : Cell
    {
        /// <summary>
        /// CellMaterial constructor - intializes a CellMaterial with pSimpleEdit.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellMaterial(bool pSimpleEdit) : base(pSimpleEdit) { }

        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns true.</returns>
        public override bool UsesEditButton() { return true; }

        /// <summary>
        /// Paints the Material value from this attribute's tag.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the cell</param>
        /// <param name="pFont">Font used to display the Int32 value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Same layout as the other button cells: grey and no button when read-only, otherwise
            // a right-hand square button.
            bool vReadOnly = this.AttrIsReadOnly;

            // Call the base draw first...
            if (vReadOnly)
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen vPen = new Pen(Brushes.Brown, 1))
            {
                if (!vReadOnly)
                {
                    // Draw a clickable button to use for expanded editing
                    Rectangle vr = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);
                    // The text area loses one cell height of width to make room for the button.
                    pRect.Width -= pRect.Height;
                    vr.X = (int)pRect.Right;
                    ++vr.Y;
                    --vr.Height;
                    vr.Width = vr.Height;
                    ++vr.X;
                    ++vr.Y;
                    vr.Width -= 2;
                    vr.Height -= 2;

                    try
                    {
                        Corvus3DButton.Draw3DButton(vr, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                        vr.Inflate(-5, -5);
                        pG.FillEllipse(Brushes.DarkGreen, vr);
                    }
                    catch (System.Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }

                }

                if (cSelectedPrimary || cSelectedSlave)
                    pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                else
                    pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
            }
        }

        /// <summary>
        /// Spawns a popup menu for clicking to select the material.
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMain.DebugAssert(cElement != null, "Element not set", "Edit");

            // Create a popup menu..
            OBRAVOPopupMenu vMenu = new OBRAVOPopupMenu();

            // Always given the option to set it to the default
            if (CellValue != cAttributeDefintion.cDefaultValue)
                vMenu.AppendString(1, cAttributeDefintion.cDefaultValue);

            // We will store the command number (we start at 100) in a dictionary with the material name
            int vCmdCounter = 100;
            // Material commands are numbered upward from 100, so any choice above 99 other than
            // 999 maps back to a name here.
            Dictionary<int, string> vMaterialMenuCmd = new Dictionary<int, string>();

            // Go through our children and look for OBRAVOMaterial (should ones be a single one...)
            foreach (OBRAVOElement vrChild in cElement.Children)
            {
                if (vrChild is OBRAVOMaterial)
                {
                    string vName = (vrChild as OBRAVOMaterial).Name;
                    // Dictionary.Add throws if two children produce the same command number;
                    // numbers are unique because the counter rises once per material.
                    vMaterialMenuCmd.Add(vCmdCounter, vName);
                    // The leading '&' gives the menu item a keyboard accelerator from the name's
                    // first letter.
                    vMenu.AppendString(vCmdCounter, '&' + vName);
                    ++vCmdCounter;
                }
            }

            // Add add menu option
            vMenu.AppendString(999, "&Add Material");
            // Command 0 is Cancel and falls through to return false.
            vMenu.AppendSeparator();

            // Always put a cancel option at the end of the menu..
            vMenu.AppendString(0, "&Cancel");

            // Pop it at the right place
            Rectangle vScreenRect = pGrid.RectangleToScreen(pRect);
            Point loc = new Point(vScreenRect.X - 5, vScreenRect.Y - 5);
            int vChoice = vMenu.TrackPopupMenu(loc, pGrid);
            // 999 must be checked before the general "> 99" branch, because it would otherwise be
            // looked up as a material.
            if (vChoice == 999)
            {
               OBRAVOMaterial vNewMaterial = new OBRAVOMaterial(cOBRAVOMain.cSchema);
               // The new material starts out named after the attribute.
               vNewMaterial.Name = cAttributeDefintion.cAttrName;

               // Put it in the parent as the child
               cElement.Children.Add(vNewMaterial);

               // Edit it along with the substitute
               DialogResult vResult = vNewMaterial.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, true);
               // On cancel the new child is removed again and the edit ends without a change.
               if (vResult != DialogResult.OK)
               {
                   // Remove it
                   cElement.Children.Remove(vNewMaterial);
                   return false;
               }
               // Set our string...
               CellValue = vNewMaterial.Name;

               // Find where it is in the inventory tree
               TreeNode vNode = cOBRAVOMain.cInventory.FindTreeNode(cElement, cOBRAVOMain.cInventory.obravoTreeBase1.Nodes);
               // The tree is refreshed only when the parent element is found in the inventory
               // tree.
               if (vNode != null)
               {
                   // force the rebuild of the children of this node...
                   vNewMaterial.BuildTreeView(vNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, cOBRAVOMain);
                   vNode.Expand();
               }
               return true;
            }
            else if (vChoice > 99)
            {

                CellValue = vMaterialMenuCmd[vChoice];
                return true;
            }
            else if (vChoice == 1)
            {
                // Choosing the default entry stores the literal "<Default>", not cDefaultValue.
                CellValue = "<Default>";
                return true;
            }
            return false;
        }
    }
}
