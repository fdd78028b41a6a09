/*
 * Supplies the host with a field location from the system geo-coordinate watcher: AddToMenu stores
 * the host, starts the watcher and subscribes to the host's GeoLocationProvider event, whose
 * handler copies the watcher's latest position into the given coordinate.
 */
using LanlaNex;
using System.Device.Location;
using static LanlaNex.PPLClearance;
using static LanlaNex.PPLMain;

namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        private PPLMain cPPLMain;
        public PLUGIN_TYPE Type => PLUGIN_TYPE.EXTERNAL;

        public string Name => "Location_Services_Plugin";

        public string Description => Name;

        GeoCoordinateWatcher watcher = new GeoCoordinateWatcher();

        public void AddForm(PPLMain pPPLMain)
        { throw new System.NotImplementedException(Name + " is not a docked plugin."); }
        public void AddToMenu(PPLMain pPPLMain, System.Windows.Forms.ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;
            // Waits up to three seconds without prompting for permission; if the watcher does not
            // start, its position stays unknown and the handler reports no location.
            watcher.TryStart(false, System.TimeSpan.FromSeconds(3));
            cPPLMain.GeoLocationProvider += new GeoLocationEventHandler(cPPLMain_GeoLocationProvider);
        }

        public ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain) { return null; }

        /// <summary>
        /// pEnabled and pButtonText are left unchanged.
        /// </summary>
        private void cPPLMain_GeoLocationProvider(GEO_LOCATION_MODE pMode, LandbaseCoordinate pGeoLocation, out bool pUseGeoLocation, ref bool pEnabled, ref string pButtonText)
        {
            if (pMode == GEO_LOCATION_MODE.FIELD)
            {
                pGeoLocation.Latitude = watcher.Position.Location.Latitude;
                pGeoLocation.Longitude = watcher.Position.Location.Longitude;
                pGeoLocation.Elevation = watcher.Position.Location.Altitude;
                // Coordinates are copied even without a fix, so callers must check this flag
                // before using them.
                pUseGeoLocation = !watcher.Position.Location.IsUnknown;
            }
            else
                pUseGeoLocation = false;
        }
    }
}
