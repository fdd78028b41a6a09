/*
 * Provides two fixed tables of wood species properties, ANSI and CSA, both filled once by the
 * static constructor. Each WoodPole row carries a display name, a short code, a table label, a
 * modulus of rupture, a modulus of elasticity, a density and an FSR ratio. Within each list every
 * code is distinct, but the same code can appear in both lists with different numbers: SP has MOR
 * 8000 in ANSI and 7800 in CSA.
 */
#region Using Directives

#endregion





using System.Collections.Generic;

namespace OCalcLE_Engine
{
    public static class PredefinedWoodPoles
    {


        /// <summary>
        /// As a struct, a row read from a list is a copy, so editing it does not change the list
        /// entry. The constructor stores its values without checks.
        /// </summary>
        public struct WoodPole
        {
            public string Name;
            public string Code;
            public string Table;
            public int MOR;
            public int MOE;
            public int Density;
            public double FSR;

            public WoodPole(string pName, string pCode, string pTable, int pMOR, int pMOE, int pDensity, double pFSR)
            {
                this.Name = pName;
                this.Code = pCode;
                this.Table = pTable;
                this.MOR = pMOR;
                this.MOE = pMOE;
                this.Density = pDensity;
                this.FSR = pFSR;
            }



        }

        /// <summary>
        /// Public fields rather than read-only ones, so any caller can replace or edit the shared
        /// lists. The Pole constructor's defaults (8000, 1.6e6, 0.3) match the ANSI SOUTHERN PINE
        /// row but are written there as literals rather than read from this list.
        /// </summary>
        public static List<WoodPole> ANSI;
        public static List<WoodPole> CSA;

        /// <summary>
        /// Each list is filled in a local and then assigned to its field in one step, so neither
        /// field ever holds a half-filled list.
        /// </summary>
        static PredefinedWoodPoles()
        {

            List<WoodPole> _ANSI = new List<WoodPole>();
            _ANSI.Add(new WoodPole("PONDEROSA PINE", "PP", "ANSI5", 6600, 1000000, 50, 0.5));
            _ANSI.Add(new WoodPole("WESTERN RED CEDAR", "WC", "ANSI5", 6000, 1000000, 50, 0.3));
            _ANSI.Add(new WoodPole("JACK PINE", "JP", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("LODGEPOLE PINE", "LP", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("RED PINE", "RP", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("REDWOOD", "RW", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("SITKA SPRUCE", "SS", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("WESTERN FIR", "WF", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("WHITE SPRUCE", "WS", "ANSI6", 6600, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("ALASKA YELLOW CEDAR", "YC", "ANSI7", 7400, 1600000, 60, 0.5));
            _ANSI.Add(new WoodPole("DOUGLAS FIR", "DF", "ANSI8", 8000, 1600000, 60, 0.3));
            _ANSI.Add(new WoodPole("OTHER", "UNK", "ANSI8", 8000, 1600000, 60, 0.3));
            _ANSI.Add(new WoodPole("SOUTHERN PINE", "SP", "ANSI8", 8000, 1600000, 60, 0.3));
            _ANSI.Add(new WoodPole("WESTERN LARCH", "WL", "ANSI9", 8400, 1900000, 60, 0.5));
            ANSI = _ANSI;

            List<WoodPole> _CSA = new List<WoodPole>();
            _CSA.Add(new WoodPole("LODGEPOLE PINE", "LP", "CSA10", 6600, 1190000, 60, 0.5));
            _CSA.Add(new WoodPole("YELLOW CEDAR", "YC", "CSA10", 6600, 1120000, 50, 0.5));
            _CSA.Add(new WoodPole("DOUGLAS FIR (Interior)", "DF", "CSA11", 6800, 2030000, 60, 0.5));
            _CSA.Add(new WoodPole("WESTERN HEMLOCK", "WH", "CSA11", 6800, 1390000, 60, 0.5));
            _CSA.Add(new WoodPole("OTHER", "UNK", "CSA12", 7800, 1520000, 60, 0.5));
            _CSA.Add(new WoodPole("SCOTS PINE", "SCP", "CSA12", 7800, 1520000, 60, 0.5));
            _CSA.Add(new WoodPole("SOUTHERN PINE", "SP", "CSA12", 7800, 1595000, 60, 0.3));
            _CSA.Add(new WoodPole("DOUGLAS FIR (Coastal)", "DFC", "CSA13", 8000, 2030000, 60, 0.3));
            _CSA.Add(new WoodPole("WESTERN LARCH", "WL", "CSA13", 8000, 1885000, 60, 0.5));
            _CSA.Add(new WoodPole("EASTERN WHITE CEDAR", "EWC", "CSA4", 3700, 1885000, 50, 0.5));
            _CSA.Add(new WoodPole("EASTERN WHITE PINE", "EWP", "CSA5", 4900, 1120000, 50, 0.5));
            _CSA.Add(new WoodPole("SPRUCE", "S", "CSA5", 4900, 1030000, 60, 0.5));
            _CSA.Add(new WoodPole("AMABILIS FIR", "AF", "CSA6", 5400, 1220000, 60, 0.5));
            _CSA.Add(new WoodPole("PONDEROSA PINE", "PP", "CSA7", 5600, 1190000, 50, 0.5));
            _CSA.Add(new WoodPole("WESTERN RED CEDAR", "WC", "CSA7", 5600, 1120000, 50, 0.3));
            _CSA.Add(new WoodPole("RED PINE", "RP", "CSA8", 6000, 1290000, 60, 0.5));
            _CSA.Add(new WoodPole("JACK PINE", "JP", "CSA9", 6400, 1885000, 60, 0.5));
            CSA = _CSA;
        }
    }
}
