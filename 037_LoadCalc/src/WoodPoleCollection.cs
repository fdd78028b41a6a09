/*
 * Defines wood and manufactured pole records and a keyed collection for each. Both record types
 * form their key as Path, a backtick and Name, and both collections store poles under that key.
 * Save writes a named block with a Count attribute, followed by each pole's own output. Restore
 * scans forward to that block, empties the dictionary and restores Count poles in a row, adding
 * each under its key.
 */
using System;
using System.Collections.Generic;

namespace LoadCalc
{
    public class WoodPole : Serializer
    {
        public String Name { get; set; }
        public Int32 MOR { get; set; }
        public Int32 MOE { get; set; }
        public Int32 Density { get; set; }
        public double FSR { get; set; }
        public double LenAglFt { get; set; }
        public String Aux { get; set; }
        public String Path { get; set; }


        /// <summary>
        /// Path "Class 2" with Name "40ft" gives "Class 2`40ft". A null Path or Name concatenates
        /// as empty, so a pole with neither gives "`". Unlike load case names, this key is not
        /// tokenized, so lookups must match spacing and case exactly.
        /// </summary>
        public String GetKeyPath()
        {
            return Path + "`" + Name;
        }
    }


    public class ManufacturedPole : Serializer
    {
        public String Name { get; set; }
        public double MomentCap { get; set; }
        public double LenAglFt { get; set; }
        public String Aux { get; set; }
        public String Path { get; set; }


        /// <summary>
        /// Uses the same key scheme as WoodPole.GetKeyPath. A wood pole and a manufactured pole may
        /// share a key because they live in separate collections.
        /// </summary>
        public String GetKeyPath()
        {
            return Path + "`" + Name;
        }
    }


    public class WoodPoleCollection : IEnumerable<WoodPole>
    {
        /// <summary>
        /// Keys come from GetKeyPath at insertion time. Changing a stored pole's Path or Name later
        /// leaves it filed under its old key.
        /// </summary>
        private Dictionary<String, WoodPole> cPoles = new Dictionary<string, WoodPole>();


        public Int32 Count
        {
            get { return cPoles.Count; }
        }


        public void Save(SerializationWriter pWriter)
        {

            pWriter.StartBlock("WoodPoles");
            pWriter.SetAttr("Count", cPoles.Count.ToString());

            foreach (KeyValuePair<String, WoodPole> lKeyVal in cPoles)
            {
                lKeyVal.Value.Save(pWriter);
            }

            pWriter.EndBlock();
        }

        public void Restore(SerializationReader pReader)
        {

            while ((pReader.State != SerializationReader.ReaderState.BlockStart) ||
                    (pReader.BlockName != "WoodPoles"))
            {
                pReader.Read();
            }

            cPoles.Clear();

            // A missing or unparsable Count reads as 0 and leaves the collection empty.
            Int32 lCount = pReader.GetAttrInt("Count");

            for (int i = 0; i < lCount; i++)
            {
                WoodPole lPole = new WoodPole();
                lPole.Restore(pReader);
                // Two restored poles with the same Path and Name make Dictionary.Add throw. The
                // poles restored before that point remain in the collection.
                cPoles.Add(lPole.GetKeyPath(), lPole);
            }
        }

        public void Add(WoodPole pPole)
        {
            cPoles.Add(pPole.GetKeyPath(), pPole);
        }

        public Boolean ContainsKey(String pKeyPath)
        {
            return this.cPoles.ContainsKey(pKeyPath);
        }

        public WoodPole Get(string pKeyPath)
        {
            return this.cPoles[pKeyPath];
        }

        public Boolean TryGet(string pKeyPath, out WoodPole pOut)
        {
            pOut = null;
            if (cPoles.ContainsKey(pKeyPath))
            {
                pOut = cPoles[pKeyPath];
            }
            // Values are never null, because Add dereferences the pole to build its key. A false
            // result therefore means only that the key is absent.
            return (pOut != null);
        }

        public void Clear()
        {
            cPoles.Clear();
        }

        #region IEnumerable
        public IEnumerator<WoodPole> GetEnumerator()
        {
            foreach (KeyValuePair<String, WoodPole> lKeyVal in this.cPoles)
            {
                yield return lKeyVal.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }



    public class ManufacturedPoleCollection : IEnumerable<ManufacturedPole>
    {
        private Dictionary<String, ManufacturedPole> cPoles = new Dictionary<string, ManufacturedPole>();


        public Int32 Count
        {
            get { return cPoles.Count; }
        }


        public void Save(SerializationWriter pWriter)
        {

            pWriter.StartBlock("ManufacturedPoles");
            pWriter.SetAttr("Count", cPoles.Count.ToString());

            foreach (var lKeyVal in cPoles)
            {
                lKeyVal.Value.Save(pWriter);
            }

            pWriter.EndBlock();
        }

        public void Restore(SerializationReader pReader)
        {

            // This is the same forward scan as WoodPoleCollection.Restore. When both collections
            // are restored from one reader, WoodPoles must come first, since the reader cannot
            // move back.
            while ((pReader.State != SerializationReader.ReaderState.BlockStart) ||
                    (pReader.BlockName != "ManufacturedPoles"))
            {
                pReader.Read();
            }

            cPoles.Clear();

            Int32 lCount = pReader.GetAttrInt("Count");

            for (int i = 0; i < lCount; i++)
            {
                ManufacturedPole lPole = new ManufacturedPole();
                lPole.Restore(pReader);
                cPoles.Add(lPole.GetKeyPath(), lPole);
            }
        }

        public void Add(ManufacturedPole pPole)
        {
            // Throws on a duplicate key path, as Dictionary.Add does, rather than replacing the
            // stored pole.
            cPoles.Add(pPole.GetKeyPath(), pPole);
        }

        public Boolean ContainsKey(String pKeyPath)
        {
            return this.cPoles.ContainsKey(pKeyPath);
        }

        public ManufacturedPole Get(string pKeyPath)
        {
            return this.cPoles[pKeyPath];
        }

        public Boolean TryGet(string pKeyPath, out ManufacturedPole pOut)
        {
            pOut = null;
            if (cPoles.ContainsKey(pKeyPath))
            {
                pOut = cPoles[pKeyPath];
            }
            return (pOut != null);
        }

        public void Clear()
        {
            cPoles.Clear();
        }

        #region IEnumerable
        public IEnumerator<ManufacturedPole> GetEnumerator()
        {
            foreach (KeyValuePair<String, ManufacturedPole> lKeyVal in this.cPoles)
            {
                yield return lKeyVal.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
