global using PPLRegistry = OCalcLE_ServerControl.OBRAVORegistry;
global using PPLPopupMenu = OCalcLE_Test.OBRAVOPopupMenu;
