using System;
using System.Windows.Forms;
using LanlaNex;
using static LanlaNex.PPLClearance;

namespace OCalcProPlugin
{
    public class Plugin : LanlaNex.PPLPluginInterface
    {
        private PPLMain cPPLMain;

        #region PPL calls
        public PLUGIN_TYPE Type
        {
		    // This indicates if it is a docked plugin or not.
		    // 1 = not a docked plugin. Cannot indicate a window by itself
		    // 2 = a docked plugin. It can indicate to place in one or multiple places.
		    get { return PLUGIN_TYPE.PROCEDURE_CALL; }
	    }

        public string Name
        {
		    // This will be the Name of the plugin as it appears to the user.
		    // It will default to the filename if not supplied.
		    get { return "WorkingDataStore Demo"; }
	    }

        public string Description
        {
		    // This will be the Descirption of the plugin as it appears to the user.
		    // It will default to the filename if not supplied.
		    get { return this.Name; }
	    }

        public void AddForm(PPLMain pPPLMain)
        {
		    // Called when the plugin Type is not 1. This will only be called once prior to creating the Menu or ToolBar
		    // Call pPPLMain.RegisterForm to register your form for use in other areas.
		    throw new System.NotImplementedException(this.Name + " not a docked plugin.");
        }

        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
		    // Add your plugin to the menu and/or Toolbar.
		    // This is where you make your menu manipulations
		    gClickHandler = new MenuItemClickHandler();
            gClickHandler.cPPLMain = pPPLMain;

            ToolStripMenuItem cToolMenuItem = new ToolStripMenuItem(this.Name);
            // Only the fourth toolbar item is tried. If it is not a drop-down button the menu item
            // is never shown, but its click handler is still attached.
            int dropdown_index = 3;

            if (pToolStrip.Items[dropdown_index] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton cDropDownButton = (pToolStrip.Items[dropdown_index] as ToolStripDropDownButton);

                // Both inserts go at index 0, so the item lands on top with the separator below
                // it, before any existing entries.
                cDropDownButton.DropDownItems.Insert(0, new ToolStripSeparator());
                cDropDownButton.DropDownItems.Insert(0, cToolMenuItem);
            }
            cToolMenuItem.Click += gClickHandler.button_Click;
        }

        public ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
		    // Where you can provide clearance Sag functionality so that the cables move
		    // towards their get clearance.
		    return null;
		}
        #endregion

        #region Plugin Methods
        /// <summary>
        /// Static, so the latest AddToMenu call replaces the handler held here; menu items created
        /// earlier keep their own handler.
        /// </summary>
        private static MenuItemClickHandler gClickHandler;
        #endregion
    }

    public class MenuItemClickHandler
    {
        public PPLMain cPPLMain;

        public void button_Click(System.Object sender, EventArgs e)
        {
            PPLElement plist = cPPLMain.GetMainStructure();
            if (plist == null)
                return;

            PPLPopupMenu cMenu = new PPLPopupMenu();

            cMenu.AppendString(200, "Write Data");
            cMenu.AppendString(300, "Read Data");
            cMenu.AppendSeparator();
            cMenu.AppendString(0, "&Cancel");     // Add Cancel

            System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
            // Returns the id of the chosen entry: 200 writes, 300 reads, and 0 (Cancel, or closing
            // the menu) does nothing.
            int rslt = cMenu.TrackPopupMenu(p, cPPLMain);
            // Release the native menu before any message box opens, whichever entry was picked.
            cMenu.DestroyMenu();

            // A write is always followed by a full read-back, so "OK" means every element returned
            // both exact strings.
            if (rslt == 200) 
            {
                // User is setting 
                this.SetWorkingStore(plist);

                if (this.TestWorkingStore(plist))
                {
                    PPLMessageBox.Show("Written and tested, OK");
                }
                else
                {
                    PPLMessageBox.Show("Failed");
                }
            } 
            else if (rslt == 300) 
            {
                // User is testing the current settings 
                if (this.TestWorkingStore(plist))
                {
                    PPLMessageBox.Show("Tested, OK");
                }
                else
                {
                    PPLMessageBox.Show("Failed");

                }
            }
        }

        /// <summary>
        /// Both keys must match these exact strings, and they must be the same ones SetWorkingStore
        /// writes or every test reports failure.
        /// </summary>
        private bool TestWorkingStore(PPLElement pElem)
        {
            // Look for the string
            if (pElem.ReadWorkingDataStore("Alpha") != "This is the alpha data")
                return false;

            // Look for the string
            if (pElem.ReadWorkingDataStore("Beta") != "This is the beta data")
                return false;

            // Descends depth-first and stops at the first element whose keys differ, so one bad
            // element fails the whole tree. An element with no children ends the recursion.
            foreach (PPLElement cChild in pElem.Children)
            {
                if (!this.TestWorkingStore(cChild))
                    return false;
            }

            return true;
        }

        private void SetWorkingStore(PPLElement pElem)
        {
            pElem.WriteWorkingDataStore("Alpha", "This is the alpha data");
            pElem.WriteWorkingDataStore("Beta", "This is the beta data");

            foreach (PPLElement cChild in pElem.Children)
            {
                this.SetWorkingStore(cChild);
            }
        }
    }
}
