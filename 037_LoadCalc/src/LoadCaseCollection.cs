/*
 * Holds load cases keyed by their name with all whitespace removed, so "Wind Load" and "WindLoad"
 * find the same case. Save writes a LoadCases block with a Count attribute, followed by each
 * case's own output. Restore scans the reader forward to that block, empties the collection, then
 * restores exactly Count cases in sequence and re-adds them under their tokenized names.
 */
using System;
using System.Collections.Generic;

namespace LoadCalc
{
    public class LoadCaseCollection : IEnumerable<LoadCase>
    {
        /// <summary>
        /// Keys are tokenized names. Values are never null, because Add reads the case's Name
        /// before storing it.
        /// </summary>
        private Dictionary<String, LoadCase> cLoadCases = new Dictionary<string, LoadCase>();


        public void Save(SerializationWriter pWriter)
        {

            pWriter.StartBlock("LoadCases");
            pWriter.SetAttr("Count", cLoadCases.Count.ToString());

            foreach (KeyValuePair<String, LoadCase> lKeyVal in cLoadCases)
	        {
		        lKeyVal.Value.Save(pWriter);
	        }

            pWriter.EndBlock();
        }

        public void Restore(SerializationReader pReader)
        {

            // Skips nodes until the reader stands on the start of a LoadCases block, which also
            // moves a fresh reader off its initial position. With the XML reader, running out of
            // input throws rather than looping.
            while ((pReader.State != SerializationReader.ReaderState.BlockStart) || 
                    (pReader.BlockName != "LoadCases" )) 
            {
                pReader.Read();
            }

            Clear();

            // A missing or unparsable Count reads as 0, so nothing is restored and the collection
            // stays empty after Clear.
            Int32 lCount = pReader.GetAttrInt("Count");

            for (int i = 0; i < lCount; i++)
            {
                LoadCase lLoadCase = new LoadCase();
                lLoadCase.Restore(pReader);
                Add(lLoadCase);
            }
        }

        public void Add(LoadCase pLoadCase)
        {
            // Dictionary.Add throws on a duplicate key, so two cases whose names differ only in
            // whitespace cannot both be added. The same holds during Restore.
            cLoadCases.Add(Tokenizer.Tokenize(pLoadCase.Name), pLoadCase);
        }

        public LoadCase Get(string pName)
        {
            pName = Tokenizer.Tokenize(pName);
            return this.cLoadCases[pName];
        }

        public Boolean TryGet(string pName, out LoadCase pOut)
        {
            // Tokenized like Add, so lookups match whatever spacing the caller uses. Comparison
            // stays case-sensitive.
            pName = Tokenizer.Tokenize(pName);
            pOut = null;
            if (cLoadCases.ContainsKey(pName))
            {
                pOut = cLoadCases[pName];
            }
            return (pOut != null);
        }

        public Boolean ContainsKey(String pName)
        {
            pName = Tokenizer.Tokenize(pName);
            return this.cLoadCases.ContainsKey(pName);
        }

        public void Clear()
        {
            cLoadCases.Clear();
        }

        #region IEnumerable
        public IEnumerator<LoadCase> GetEnumerator()
        {
            foreach (KeyValuePair<String, LoadCase> lKeyVal in this.cLoadCases)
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
