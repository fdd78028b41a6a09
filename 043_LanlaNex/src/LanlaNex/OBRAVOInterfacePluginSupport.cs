/*
 * Declares the plug-in contract: a kind, a name, a description, and hooks that receive the main
 * form, with one also receiving a tool strip and one returning a clearance sag provider.
 */
using System;
using System.Windows.Forms;

namespace LanlaNex
{
    public enum PLUGIN_TYPE
    {
        DOCKED_TAB,
        MENU_ITEM,
        BOTH_DOCKED_AND_MENU,
        CLEARANCE_SAG_PROVIDER,
        // The plug-in parts' own names; each of them works through AddToMenu.
        PROCEDURE_CALL = MENU_ITEM, MENU_ONLY = MENU_ITEM, PPLMenuOnly = MENU_ITEM, INJECTED = MENU_ITEM, FormPlugin = MENU_ITEM, FormBefore = MENU_ITEM,
        /// <summary>
        /// All these aliases equal MENU_ITEM, so a switch cannot list them as separate cases.
        /// </summary>
        DATA_TRANSLATION = MENU_ITEM, EXTERNAL = MENU_ITEM, Tools = MENU_ITEM, TOOL = MENU_ITEM, MODULE = MENU_ITEM
    };


    public interface PPLPluginInterface
    {
        PLUGIN_TYPE Type { get; }

        String Name { get; }

        String Description { get; }

        void AddForm(OBRAVOMain pMain);

        void AddToMenu(OBRAVOMain pMain, ToolStrip pToolStrip);

        PPLClearance.ClearanceSagProvider GetClearanceSagProvider(OBRAVOMain pMain);
    }
}
