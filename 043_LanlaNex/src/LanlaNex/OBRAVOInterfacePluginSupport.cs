using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Selects which of AddForm, AddToMenu or GetClearanceSagProvider the host uses for a plug-in.
    /// </summary>
    public enum PLUGIN_TYPE
    {
        DOCKED_TAB,
        MENU_ITEM,
        /// <summary>
        /// Implementations of this type supply both AddForm and AddToMenu.
        /// </summary>
        BOTH_DOCKED_AND_MENU,
        CLEARANCE_SAG_PROVIDER
    };


    public interface PPLPluginInterface
    {
        PLUGIN_TYPE Type { get; }

        String Name { get; }

        String Description { get; }

        void AddForm(OBRAVOMain pMain);

        void AddToMenu(OBRAVOMain pMain, ToolStrip pToolStrip);

        OBRAVOClearance.ClearanceSagProvider GetClearanceSagProvider(OBRAVOMain pMain);
    }
}
