/*
 * Plugs into the host as a menu-only tool that opens the inventory edit form on the current data.
 * AddToMenu must run first, because it stores the PPLMain that later handlers use and creates the
 * menu item. The item is placed only if the toolstrip entry at index 2 is a drop-down button, and
 * it is re-enabled each time that drop-down opens, only while a main structure exists. Clicking
 * the item opens the form modally, and any exception from doing so is shown in a message box.
 */
using System;
using System.Windows.Forms;
using LanlaNex;
using static LanlaNex.PPLClearance;
using InventoryEdit;

namespace OCalcProPlugin
{
    public class Plugin:PPLPluginInterface
    {
        private PPLMain cPPLMain;
        private ToolStripMenuItem cEditButton;

        public Plugin()
        {
        }

        public PLUGIN_TYPE Type
        {
            get
            {
                return PLUGIN_TYPE.MENU_ONLY;
            }
        }

        public String Name
        {
            get
            {
                return "Whole Inventory Edit";
            }
        }

        public String Description
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Docked placement is not supported, so this call always throws.
        /// </summary>
        public void AddForm(PPLMain pPPLMain)
        {
            throw new NotImplementedException(Name + " is not a docked plugin.");
        }

        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
            this.cPPLMain = pPPLMain;

            this.cEditButton = new ToolStripMenuItem(Name);
            // The host's toolstrip entry at index 2 is used. If that entry is not a drop-down
            // button, the item is never shown, although its Click handler is still wired.
            int index = 2;
            if (pToolStrip.Items[index] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton dropdown = pToolStrip.Items[index] as ToolStripDropDownButton;
                // Inserting the separator and then the item, both at index 0, leaves the item
                // first with the separator directly below it.
                dropdown.DropDownItems.Insert(0, new ToolStripSeparator());
                dropdown.DropDownItems.Insert(0, this.cEditButton);
                dropdown.DropDownOpened += new EventHandler(tsb_DropDownOpened);
            }
            this.cEditButton.Click += new EventHandler(Edit_Click);
        }

        private void Edit_Click(Object sender, EventArgs e)
        {
            try
            {
                this.DoInventoryEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This check runs on every opening, so the enabled state tracks whether a main structure
        /// is currently loaded.
        /// </summary>
        private void tsb_DropDownOpened(object sender, EventArgs e)
        {
            bool bEnable = false;
            if (this.cPPLMain != null)
            {
                bEnable = (this.cPPLMain.GetMainStructure() != null);
            }
            this.cEditButton.Enabled = bEnable;
        }

        public ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            return null;    // not applicable for this tool
        }

        private void DoInventoryEdit()
        {
            // The using block disposes the form once the modal dialog closes.
            using (InventoryEditForm form = new InventoryEditForm(this.cPPLMain))
            {
                cPPLMain.SetToolFormPosition(form);
                form.ShowDialog();
            }
        }
    }
}
