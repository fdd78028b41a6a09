/*
 * Builds a nested popup menu from backtick-separated paths. Each Add call splits off the first
 * segment, reuses or creates a child node with its own submenu, and recurses with the rest of the
 * path. The last segment becomes a string item carrying the index. The root's cPopupMenu must be
 * set before Add.
 */
using System.Collections.Generic;
using System.Linq;

namespace OCalcLE_Test
{
    public class PoleMenuNode
    {
        public string cText = string.Empty;
        public Dictionary<string, PoleMenuNode> cChildren = new Dictionary<string, PoleMenuNode>();
        public int cIndex = -1;
        public OBRAVOPopupMenu cPopupMenu;

        public void Add(string pPath, int pIndex)
        {
            // For example, "A`B`C" with index 5 makes submenu A, then submenu B inside it, then
            // item "C" with id 5.
            if (pPath.Contains('`'))//Is this a child node
            {
                string parent = pPath.Substring(0, pPath.IndexOf('`'));
                if (cChildren.ContainsKey(parent))
                {
                    cChildren[parent].Add(pPath.Substring(pPath.IndexOf('`') + 1), pIndex);
                }
                else
                {
                    PoleMenuNode parentNode = new PoleMenuNode();
                    parentNode.cText = parent;
                    parentNode.cPopupMenu = new OBRAVOPopupMenu();
                    cPopupMenu.AppendPopupMenu(parentNode.cPopupMenu, parentNode.cText);
                    // Children are keyed by their text, so later paths starting with the same
                    // segment reuse this submenu.
                    cChildren.Add(parentNode.cText, parentNode);
                    parentNode.Add(pPath.Substring(pPath.IndexOf('`') + 1), pIndex);  
                }  
            }
            else
            {                
                cPopupMenu.AppendString(pIndex, pPath);
            }
        }
    }
}
