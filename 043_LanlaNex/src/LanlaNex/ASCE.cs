/*
 * Looks up terrain factors in a fixed table keyed by a height limit and an exposure letter. The
 * TerrainFactorTable constructor fills the rows through AddRow in ascending height order.
 * GetTerrainFactor scans them in that same order and returns the B, C or D column of the first row
 * whose limit is above the requested height. The row list is private and is filled only by the
 * constructor, so the table does not change after construction.
 */
using System;
using System.Collections.Generic;

namespace LanlaNex
{
    public class ASCE
    {
        public ASCE()
        {
        }

        /// <summary>
        /// Lookup table of height-limited rows, each holding one value per exposure letter B, C and
        /// D.
        /// </summary>
        public class TerrainFactorTable
        {
            #region "Members"
            /// <summary>
            /// Rows are kept in insertion order, and lookups rely on that order being ascending by
            /// cHeight because the first matching row wins.
            /// </summary>
            private List<TerFact> cTerRows = new List<TerFact>();
            #endregion

            #region "Constructors"

            //------------------------------------------------------------------------------
            // Name: TerrainFactorTable - CONSTRUCTOR
            //------------------------------------------------------------------------------
            public TerrainFactorTable()
            {
                // Rows must stay sorted by height. A row added out of order would be shadowed by
                // an earlier row with a larger limit for every height below both limits.
                AddRow(33, 0.72, 1.00, 1.18);
                AddRow(40, 0.75, 1.03, 1.21);
                AddRow(50, 0.79, 1.06, 1.23);
                AddRow(60, 0.82, 1.09, 1.26);
                AddRow(70, 0.85, 1.11, 1.28);
                AddRow(80, 0.88, 1.14, 1.29);
                AddRow(90, 0.91, 1.16, 1.31);
                AddRow(100, 0.93, 1.17, 1.32);
                AddRow(120, 0.96, 1.20, 1.35);
                AddRow(140, 0.99, 1.23, 1.37);
                AddRow(160, 1.02, 1.26, 1.39);
                AddRow(180, 1.05, 1.28, 1.40);
                // This row catches every height from 180 up to just below 999. A height of 999 or
                // more matches no row.
                AddRow(999, 1.08, 1.30, 1.42);
            }

            #endregion

            #region "Public Functions"

            //------------------------------------------------------
            // Name: GetTerrainFactor
            //------------------------------------------------------
            public double GetTerrainFactor(double pHeight, string pExposure)
            {
                // Returns from the first row whose limit exceeds pHeight. For example, a height of
                // 33 is not below 33, so it takes the 40 row and exposure C gives 1.03. A height
                // of 10 gives 0.72 for B.
                foreach(TerFact fact in cTerRows)
                {
                    if (pHeight < fact.cHeight)
                    {
                        // The comparison is exact, so lowercase letters do not match "B" or "C".
                        switch (pExposure)
                        {
                            case "B":
                                return fact.cB;
                            case "C":
                                return fact.cC;
                            default:
                                // Any exposure other than exactly "B" or "C", null included, lands
                                // here. This branch checks for "D" and then returns the D column.
                                OBRAVOMain.DebugAssert(pExposure == "D", "Assert Fails", "GetTerrainFactor", 44);
                                return fact.cD;
                        }
                    }
                }
                // Reached only when pHeight is not below any limit, which with the rows above
                // means 999 or more, or NaN.
                throw new System.Exception("Unable to match ASCE terrain factor");
            }

            #endregion

            #region "Private Functions"

            //------------------------------------------------------
            // Name: AddRow
            //------------------------------------------------------
            private void AddRow(double h, double b, double c, double d)
            {
                TerFact fact = new TerFact();
                fact.cHeight = h;
                fact.cB = b;
                fact.cC = c;
                fact.cD = d;
                cTerRows.Add(fact);
            }

            #endregion

            #region "Sub Classes"
            /// <summary>
            /// One table row: cHeight is the exclusive upper height limit of the row, and cB, cC,
            /// cD are the values returned for exposures B, C and D.
            /// </summary>
            public class TerFact
            {
                #region "Public Members"
                public double cHeight;
                public double cB;
                public double cC;
                public double cD;
                #endregion
            }

            #endregion
        }
    }
}
