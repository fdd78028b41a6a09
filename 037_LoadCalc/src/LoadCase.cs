/*
 * Holds one load case's analysis settings and its libraries of span, drop, equipment and guy
 * templates, and writes them to and reads them from a block-structured stream through
 * SerializationWriter and SerializationReader. LoadCase owns two SpanTemplateCollectionByType
 * indexes (built with "Span" and "Drop"), an EquipmentTemplateCollectionByType and a
 * GuyTemplateCollection; each index holds named groups, and each group holds templates. Save nests
 * blocks in a fixed order (LoadCase, then SpanTypes, DropTypes, EquipmentTypes, Guys), and each
 * collection's Restore scans forward to its own block name, so reads must run in that same order
 * against a single reader. Adds, lookups and containment checks all pass names through
 * Tokenizer.Tokenize, so a name matches a stored key only in its tokenized form. A span template
 * also interpolates tension from a sorted distance-to-tension table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LoadCalc
{
  public class LoadCase : Serializer
  {
    /// <summary>
    /// The keys set by the constructor double as the schema for Restore: only these keys are read
    /// back from a file, and every value is a string that stays empty until set.
    /// </summary>
    public Dictionary<string, string> AnalysisEnvironment;
    
    /// <summary>
    /// Span and drop groups share one collection type; the constructor string picks the block name
    /// each writes, "SpanTypes" or "DropTypes".
    /// </summary>
    public SpanTemplateCollectionByType AvaliableSpans;
    public SpanTemplateCollectionByType AvaliableDrops;
    public EquipmentTemplateCollectionByType AvailableEquipment;

    public GuyTemplateCollection AvailableGuys;

    /// <summary>
    /// Seeds every analysis key with an empty string so Restore knows which attributes to look for
    /// and IsGO95 finds a non-null value on a new case; SameAs starts empty, which Save treats as a
    /// case with its own components.
    /// </summary>
    public LoadCase()
    {
      // Standard Analysis Environment presets - new user case.
      AnalysisEnvironment = new Dictionary<string,string>();
      AnalysisEnvironment.Add("WindSpeedMPH", string.Empty);
      AnalysisEnvironment.Add("IceThicknessIn", string.Empty);
      AnalysisEnvironment.Add("IceDensityLbsIn3", string.Empty);

      AnalysisEnvironment.Add("StandardsBody", string.Empty);
      AnalysisEnvironment.Add("WindDistrict", string.Empty);
      AnalysisEnvironment.Add("WindCalculation", string.Empty);
      AnalysisEnvironment.Add("PoleStrengthFactor", string.Empty);
      AnalysisEnvironment.Add("PoleWindLoadFactor", string.Empty);
      AnalysisEnvironment.Add("VerticalLoadFactor", string.Empty);
      AnalysisEnvironment.Add("WireTensionLoadFactor", string.Empty);
      AnalysisEnvironment.Add("ConstructionGrade", string.Empty);
      AnalysisEnvironment.Add("AtCrossing", string.Empty);
      AnalysisEnvironment.Add("WindRuleToApply", string.Empty);
      AnalysisEnvironment.Add("SoilClass", string.Empty);
      AnalysisEnvironment.Add("ApplyFSR_Per_ANSI", string.Empty);
      AnalysisEnvironment.Add("PDelta", string.Empty);
      AnalysisEnvironment.Add("CrossarmAllowance", string.Empty);

      AvaliableSpans = new SpanTemplateCollectionByType("Span");
      AvaliableDrops = new SpanTemplateCollectionByType("Drop");
      AvailableEquipment = new EquipmentTemplateCollectionByType();

      AvailableGuys = new GuyTemplateCollection();

      // Misc stuff
      Name = string.Empty;
      Aux = string.Empty;
      SameAs = string.Empty;
    }

    public string Name { get; set; }
    public string Aux { get; set; }
    public string SameAs { get; set; }

    // Is the analysis environment set up for GO-95 calculations?
    public bool IsGO95()
    {
      // Returns true when the StandardsBody value contains "95" anywhere, e.g. "GO-95" gives true,
      // while the default empty string or a missing key gives false.
      string lTest;

      if (AnalysisEnvironment.TryGetValue("StandardsBody", out lTest)
        && (lTest.Contains("95")))
      {
        return true;
      }

      return false;
    }

    public SpanTemplate GetSpanOrDropTemplate(CollectedSpan pSpan)
    {
      // Spans are searched before drops, so when both hold a template for the same type and size
      // keys, the span one wins; when neither has it, an ArgumentException is thrown rather than
      // null returned.
      SpanTemplate lReturn;

      if (AvaliableSpans.TryGetTemplate(pSpan, out lReturn))
      {
        return lReturn;
      }

      if (AvaliableDrops.TryGetTemplate(pSpan, out lReturn))
      {
        return lReturn;
      }

      throw new ArgumentException("Unable to locate " + pSpan.ToString() + " in schema");
    }

    /// <summary>
    /// Writes one LoadCase block whose attributes are Name, Aux, every analysis key and SameAs,
    /// followed by four child blocks in the order spans, drops, equipment, guys, which Restore
    /// reads back in that same order.
    /// </summary>
    public override void Save(SerializationWriter pWriter)
    {
      // Header
      pWriter.StartBlock("LoadCase");
      pWriter.SetAttr("Name", Name);
      pWriter.SetAttr("Aux", Aux);

      SaveAttrs(pWriter);

      pWriter.SetAttr("SameAs", SameAs);

      // If we are "Same As" then we shouldn't save any of the components.
      if (SameAs != string.Empty)
      {
        // A non-empty SameAs writes each collection as an empty block with Count 0, so the blocks
        // Restore scans for are still present but no templates are stored for this case.
        AvaliableSpans.SaveBlank(pWriter);
        AvaliableDrops.SaveBlank(pWriter);
        AvailableEquipment.SaveBlank(pWriter);
        AvailableGuys.SaveBlank(pWriter);
      }
      else
      {
        AvaliableSpans.Save(pWriter);
        AvaliableDrops.Save(pWriter);
        AvailableEquipment.Save(pWriter);
        AvailableGuys.Save(pWriter);
      }

      pWriter.EndBlock();
    }

    /// <summary>
    /// Writes each analysis key as an attribute of whatever block is open, so it must run between
    /// StartBlock and EndBlock; Save calls it right after Name and Aux.
    /// </summary>
    public void SaveAttrs(SerializationWriter pWriter)
    {
      foreach (KeyValuePair<string, string> x in AnalysisEnvironment)
      {
        pWriter.SetAttr(x.Key, x.Value);
      }
    }

    public override void Restore(SerializationReader pReader)
    {
      // Get our name
      while (pReader.State != SerializationReader.ReaderState.BlockStart
        || pReader.BlockName != "LoadCase")
      {
        // Skips ahead until the reader sits on the start of a LoadCase block; the attributes read
        // next come from that block.
        pReader.Read();
      }

      Name = pReader.GetAttr("Name");
      Aux = pReader.GetAttr("Aux");

      // Restore each known analysis option from this file.
      List<string> lKeys = new List<string>();

      // The key names are copied out first because Clear empties the dictionary; the list then
      // drives which attributes are read, so a file attribute with any other name is ignored and a
      // null value becomes an empty string via SVal.
      foreach (KeyValuePair<string, string> k in AnalysisEnvironment)
      {
        lKeys.Add(k.Key);
      }

      AnalysisEnvironment.Clear();

      foreach (string key in lKeys)
      {
        AnalysisEnvironment.Add(key, SVal(pReader.GetAttr(key)));
      }

      SameAs = pReader.GetAttr("SameAs");

      // Subsequent data
      AvaliableSpans.Restore(pReader);
      // Each collection scans forward from the reader's current position, so these calls must stay
      // in the order Save wrote them: spans, drops, equipment, guys.
      AvaliableDrops.Restore(pReader);
      AvailableEquipment.Restore(pReader);
      AvailableGuys.Restore(pReader);
    }

    /// <summary>
    /// Turns a null attribute value into an empty string, so the analysis dictionary holds no null
    /// after Restore; any other object gives its ToString result.
    /// </summary>
    private string SVal (object pObject)
    {
      if (pObject == null)
      {
        return string.Empty;
      }

      return pObject.ToString();
    }

    /// <summary>
    /// Display symbol kept as the text "R,G,B,Character"; ToString and the string constructor use
    /// the same comma layout for the Symbol attribute.
    /// </summary>
    public class SymbolDef
    {
      public ColorDef Color = new ColorDef();

      public string Character = "S";

      public SymbolDef() { }
      
      public SymbolDef(string pDef)
      {
        try
        {
          // Fields are set one at a time and any exception is swallowed, so a bad or short string
          // keeps whatever was parsed before the failure: "10,20" sets R=10 and G=20, then fails
          // on the missing third item, leaving B=255 and Character "S"; a null string keeps all
          // defaults.
          string[] lList = pDef.Split(',');
          Color.R = Convert.ToInt32(lList[0]);
          Color.G = Convert.ToInt32(lList[1]);
          Color.B = Convert.ToInt32(lList[2]);
          Character = lList[3].Trim();
        } catch { }
      }

      public override string ToString()
      {
       // Produces the four parts the string constructor reads, e.g. the defaults give "0,0,255,S".
       return Color.R.ToString() + "," 
          + Color.G.ToString() + ","
          + Color.B.ToString() + ","
          + Character;
      }

      /// <summary>
      /// Defaults to 0,0,255, which a SymbolDef keeps for any colour part its definition string
      /// fails to supply.
      /// </summary>
      public class ColorDef
      {
        public int R = 0;
        public int G = 0;
        public int B = 255;
      }

    }

    /// <summary>
    /// Named group of span templates keyed by tokenized SizeKey in an ordered dictionary, together
    /// with a display symbol and the owner and insulator name lists for the group.
    /// </summary>
    public class SpanTemplateCollection : IEnumerable<SpanTemplate>
    {
      public string Name { get; set; }

      public SymbolDef Symbol = new SymbolDef("0,0,255,S");

      public List<string> AvailableOwners = new List<string>();

      public List<string> AvailableInsulators = new List<string>();

      private OrderedDictionary<string, SpanTemplate> cCollection = new OrderedDictionary<string,SpanTemplate>();

      public void Save(SerializationWriter pWriter)
      {
        // Writes a Spans block with Name, Symbol and Count, then the optional Owners and
        // Insulators attributes, then one child per template in stored order; Count tells Restore
        // how many templates to read.
        pWriter.StartBlock("Spans");
        pWriter.SetAttr("Name", Name);
        pWriter.SetAttr("Symbol", Symbol.ToString());
        pWriter.SetAttr("Count", cCollection.Count.ToString());

        // The attribute is written only when the list has entries; Restore treats a missing or
        // empty value as no names.
        if (AvailableOwners.Count > 0)
        {
          StringBuilder lBuilder = new StringBuilder();
          bool lFirst = true;

          foreach (string o in AvailableOwners)
          {
            // Joins the names with a backtick, e.g. ["A","B"] becomes "A`B"; Restore splits on the
            // same character.
            if (!lFirst){ lBuilder.Append("`"); }
            lFirst = false;
            lBuilder.Append(o);
          }

          pWriter.SetAttr("Owners", lBuilder.ToString());
        }

        if (AvailableInsulators.Count > 0)
        {
          StringBuilder lBuilder = new StringBuilder();
          bool lFirst = true;

          foreach (string o in AvailableInsulators)
          {
            if (!lFirst) { lBuilder.Append("`"); }
            lFirst = false;
            lBuilder.Append(o);
          }

          pWriter.SetAttr("Insulators", lBuilder.ToString());
        }


        foreach (KeyValuePair<string, SpanTemplate> k in cCollection)
        {
          k.Value.Save(pWriter);
        }

        pWriter.EndBlock();
      }

      public void Restore(SerializationReader pReader)
      {
        while (pReader.State != SerializationReader.ReaderState.BlockStart
          || pReader.BlockName != "Spans")
        {
          pReader.Read();
        }

        // Templates already held are dropped here, while names read from Owners and Insulators are
        // added to the existing lists.
        cCollection.Clear();

        Name = pReader.GetAttr("Name");
        // Parsed through SymbolDef, so a missing or malformed Symbol attribute falls back to
        // 0,0,255 and "S" for the parts that could not be read.
        Symbol = new SymbolDef(pReader.GetAttr("Symbol"));

        string lOwners = pReader.GetAttr("Owners");

        if (lOwners != null && lOwners.Length > 0)
        {
          AvailableOwners.AddRange(lOwners.Split('`'));
        }

        string lInsulators = pReader.GetAttr("Insulators");

        if (lInsulators != null && lInsulators.Length > 0)
        {
          AvailableInsulators.AddRange(lInsulators.Split('`'));
        }

        int lCount = pReader.GetAttrInt("Count");

        // Reads exactly Count templates; each SpanTemplate.Restore consumes from the same reader,
        // so the children must follow this block in the stream.
        for (int i = 0; i < lCount; i++)
        {
          SpanTemplate lTemp = new SpanTemplate();
          lTemp.Restore(pReader);
          Add(lTemp);
        }
      }

      public void Add(SpanTemplate pItem)
      {
        // Sets the back-reference before storing and keys the template by tokenized SizeKey; Get,
        // TryGet and ContainsKey tokenize their argument the same way, so a lookup by the raw size
        // name finds it.
        pItem.Parent = this;
        cCollection.Add(Tokenizer.Tokenize(pItem.SizeKey), pItem);
      }

      public SpanTemplate Get(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.GetAt(pName);
      }

      public bool TryGet(string pName, out SpanTemplate pOut)
      {
        pName = Tokenizer.Tokenize(pName);

        // Returns false both when the tokenized key is absent and when the stored value is null,
        // leaving pOut null either way.
        pOut = null;

        if (cCollection.ContainsKey(pName))
        {
          pOut = cCollection.GetAt(pName);
        }

        return (pOut != null);
      }

      public bool ContainsKey(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.ContainsKey(pName);
      }

      public void Clear()
      {
        cCollection.Clear();
      }

      public IEnumerator<SpanTemplate> GetEnumerator()
      {
        // Yields the templates in the dictionary's own order, without their keys.
        foreach (KeyValuePair<string, SpanTemplate> dp in cCollection)
        {
          yield return dp.Value;
        }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

    }

    /// <summary>
    /// Same layout as the span group but written as an Equipment block, with a default symbol of
    /// 0,255,0 and "E" and no insulator list.
    /// </summary>
    public class EquipmentTemplateCollection : IEnumerable<EquipmentTemplate>
    {
      public string Name { get; set; }

      public SymbolDef Symbol = new SymbolDef("0,255,0,E");

      public List<string> AvailableOwners = new List<string>();

      private OrderedDictionary<string, EquipmentTemplate> cCollection = new OrderedDictionary<string, EquipmentTemplate>();
      
      public void Save(SerializationWriter pWriter)
      {
        pWriter.StartBlock("Equipment");
        pWriter.SetAttr("Name", Name);
        pWriter.SetAttr("Symbol", Symbol.ToString());

        if (AvailableOwners.Count > 0)
        {
          StringBuilder lBuilder = new StringBuilder();
          bool lFirst = true;

          foreach (string o in AvailableOwners)
          {
            if (!lFirst) { lBuilder.Append("`"); }
            lFirst = false;
            lBuilder.Append(o);
          }

          pWriter.SetAttr("Owners", lBuilder.ToString());
        }

        pWriter.SetAttr("Count", cCollection.Count.ToString());

        foreach (KeyValuePair<string, EquipmentTemplate> k in cCollection)
        {
          k.Value.Save(pWriter);
        }

        pWriter.EndBlock();
      }

      public void Restore(SerializationReader pReader)
      {
        while (pReader.State != SerializationReader.ReaderState.BlockStart
          || pReader.BlockName != "Equipment")
        {
          pReader.Read();
        }

        cCollection.Clear();

        Name = pReader.GetAttr("Name");

        string lOwners = pReader.GetAttr("Owners");

        if (lOwners != null && lOwners.Length > 0)
        {
          AvailableOwners.AddRange(lOwners.Split('`'));
        }

        Symbol = new SymbolDef(pReader.GetAttr("Symbol"));

        int lCount = pReader.GetAttrInt("Count");

        for (int i = 0; i < lCount; i++)
        {
          // Each EquipmentTemplate reads its own data from the reader in turn; Add then keys it by
          // tokenized SizeKey and sets its Parent.
          EquipmentTemplate lTemp = new EquipmentTemplate();
          lTemp.Restore(pReader);
          Add(lTemp);
        }
      }

      public void Add(EquipmentTemplate pItem)
      {
        pItem.Parent = this;
        cCollection.Add(Tokenizer.Tokenize(pItem.SizeKey), pItem);
      }

      public EquipmentTemplate Get(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.GetAt(pName);
      }

      public bool TryGet(string pName, out EquipmentTemplate pOut)
      {
        pName = Tokenizer.Tokenize(pName);

        pOut = null;

        if (cCollection.ContainsKey(pName))
        {
          pOut = cCollection.GetAt(pName);
        }

        return (pOut != null);
      }

      public bool ContainsKey(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.ContainsKey(pName);
      }

      public void Clear()
      {
        cCollection.Clear();
      }

      public IEnumerator<EquipmentTemplate> GetEnumerator()
      {
        foreach (KeyValuePair<string, EquipmentTemplate> dp in cCollection)
        {
          yield return dp.Value;
        }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

    }

    /// <summary>
    /// Flat set of guy templates keyed by tokenized Key, written as a Guys block with a Count and
    /// one child per template.
    /// </summary>
    public class GuyTemplateCollection : IEnumerable<GuyTemplate>
    {
      private OrderedDictionary<string, GuyTemplate> cCollection = new OrderedDictionary<string, GuyTemplate>();
      
      public void Save(SerializationWriter pWriter)
      {
        pWriter.StartBlock("Guys");
        pWriter.SetAttr("Count", cCollection.Count.ToString());

        foreach (KeyValuePair<string, GuyTemplate> k in cCollection)
        {
          k.Value.Save(pWriter);
        }

        pWriter.EndBlock();
      }

      public void SaveBlank(SerializationWriter pWriter)
      {
        // Writes a Guys block with Count 0 and no children, used for a SameAs case; Restore then
        // clears the collection and reads nothing.
        pWriter.StartBlock("Guys");
        pWriter.SetAttr("Count", "0");
        pWriter.EndBlock();
      }

      public void Restore(SerializationReader pReader)
      {
        while (pReader.State != SerializationReader.ReaderState.BlockStart
          || pReader.BlockName != "Guys")
        {
          // If we can't find it, exit out.
          if (pReader.State == SerializationReader.ReaderState.Other
            && pReader.BlockName == "LoadCase")
          {
            // If the reader reaches a non-block-start state on a LoadCase block before any Guys
            // block appears, the scan stops and the method returns without clearing, so the
            // templates already held are kept.
            return;
          }

          pReader.Read();
        }

        cCollection.Clear();

        int lCount = pReader.GetAttrInt("Count");

        for (int i = 0; i < lCount; i++)
        {
          GuyTemplate lTemp = new GuyTemplate();
          lTemp.Restore(pReader);
          Add(lTemp);
        }
      }

      public int Count
      {
        get
        {
          return cCollection.Count;
        }
      }

      public void Add(GuyTemplate pItem)
      {
        pItem.Parent = this;
        // Keys by tokenized Key, not SizeKey as the span and equipment groups do, and sets Parent.
        cCollection.Add(Tokenizer.Tokenize(pItem.Key), pItem);
      }

      public GuyTemplate Get(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.GetAt(pName);
      }

      public bool TryGet(string pName, out GuyTemplate pOut)
      {
        pName = Tokenizer.Tokenize(pName);

        pOut = null;

        if (cCollection.ContainsKey(pName))
        {
          pOut = cCollection.GetAt(pName);
        }

        return (pOut != null);
      }

      public bool ContainsKey(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.ContainsKey(pName);
      }

      public void Clear()
      {
        cCollection.Clear();
      }

      public IEnumerator<GuyTemplate> GetEnumerator()
      {
        foreach (KeyValuePair<string, GuyTemplate> dp in cCollection)
        {
          yield return dp.Value;
        }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

    }

    /// <summary>
    /// Two-level index of span groups: the outer key is a tokenized group Name and each group holds
    /// templates by size; cKey is fixed at construction and becomes the block-name prefix.
    /// </summary>
    public class SpanTemplateCollectionByType : IEnumerable<SpanTemplateCollection>
    {
      private string cKey;

      private OrderedDictionary<string, SpanTemplateCollection> cCollection = new OrderedDictionary<string, SpanTemplateCollection>();

      public SpanTemplateCollectionByType(string pKey)
      {
        // Any other key throws ArgumentException, so only "SpanTypes" and "DropTypes" blocks can
        // be produced.
        if (pKey != "Span" && pKey != "Drop")
        {
          throw new ArgumentException("Invalid key (must be \"Span\" or \"Drop\" " + pKey);
        }

        cKey = pKey;
      }

      public bool TryGetTemplate(CollectedSpan pSpan, out SpanTemplate pResult)
      {
        pResult = null;

        SpanTemplateCollection lType;

        // Finds the group by the span's tokenized SpanTypeKey, then the template by SpanSizeKey,
        // which TryGet tokenizes; when either step misses, false comes back and pResult stays
        // null.
        if (cCollection.TryGetValue(Tokenizer.Tokenize(pSpan.SpanTypeKey), out lType)
          && lType.TryGet(pSpan.SpanSizeKey, out pResult))
        {
          return true;
        }

        return false;
      }

      public void Save(SerializationWriter pWriter)
      {
        pWriter.StartBlock(cKey + "Types");
        pWriter.SetAttr("Count", cCollection.Count.ToString());

        foreach (KeyValuePair<string, SpanTemplateCollection> k in cCollection)
        {
          k.Value.Save(pWriter);
        }

        pWriter.EndBlock();
      }

      public void SaveBlank(SerializationWriter pWriter)
      {
        pWriter.StartBlock(cKey + "Types");
        pWriter.SetAttr("Count", "0");
        pWriter.EndBlock();
      }

      public void Restore(SerializationReader pReader)
      {
        while (pReader.State != SerializationReader.ReaderState.BlockStart
          ||  (pReader.BlockName != (cKey + "Types") && pReader.BlockName != "EquipmentTypes"))
        {
          // The scan stops at this index's own block or at an EquipmentTypes block, whichever
          // comes first.
          pReader.Read();
        }

        if (pReader.BlockName != (cKey + "Types"))
        {
          // Stopping on EquipmentTypes means this block was not found; the method returns without
          // clearing and leaves the reader on that block start, so AvailableEquipment.Restore,
          // called next, stops there at once.
          return;
        }

        // Clearing waits until the right block is found, so a missing block leaves the existing
        // groups in place.
        Clear();

        int lCount = pReader.GetAttrInt("Count");

        for (int i = 0; i < lCount; i++)
        {
          SpanTemplateCollection lTemp = new SpanTemplateCollection();
          lTemp.Restore(pReader);
          Add(lTemp);
        }

      }

      public void Add(SpanTemplateCollection pItem)
      {
        // Keys the group by its tokenized Name, which SpanTemplateCollection.Restore reads from
        // the Spans block before this call.
        cCollection.Add(Tokenizer.Tokenize(pItem.Name), pItem);
      }

      public SpanTemplateCollection Get(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.GetAt(pName);
      }

      public bool TryGet(string pName, out SpanTemplateCollection pOut)
      {
        pName = Tokenizer.Tokenize(pName);

        pOut = null;

        if (cCollection.ContainsKey(pName))
        {
          pOut = cCollection.GetAt(pName);
        }

        return (pOut != null);
      }

      public bool ContainsKey(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.ContainsKey(pName);
      }

      public void Clear()
      {
        cCollection.Clear();
      }

      public int Count
      {
        get
        {
          return cCollection.Count;
        }
      }

      public IEnumerator<SpanTemplateCollection> GetEnumerator()
      {
        foreach (KeyValuePair<string, SpanTemplateCollection> dp in cCollection)
        {
          yield return dp.Value;
        }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }
    }

    /// <summary>
    /// Index of equipment groups keyed by tokenized group Name, written as one EquipmentTypes block
    /// carrying its own Name attribute and a Count.
    /// </summary>
    public class EquipmentTemplateCollectionByType : IEnumerable<EquipmentTemplateCollection>
    {
      public string Name { get; set; }

      private OrderedDictionary<string, EquipmentTemplateCollection> cCollection = new OrderedDictionary<string, EquipmentTemplateCollection>();

      public void Save(SerializationWriter pWriter)
      {
        pWriter.StartBlock("EquipmentTypes");
        pWriter.SetAttr("Name", Name);

        pWriter.SetAttr("Count", cCollection.Count.ToString());

        foreach (KeyValuePair<string, EquipmentTemplateCollection> k in cCollection)
        {
          k.Value.Save(pWriter);
        }

        pWriter.EndBlock();
      }

      public void SaveBlank(SerializationWriter pWriter)
      {
        pWriter.StartBlock("EquipmentTypes");
        // Unlike the span index, the blank form still writes Name, so Restore gets the name back
        // even when no groups are stored.
        pWriter.SetAttr("Name", Name);

        pWriter.SetAttr("Count", "0");

        pWriter.EndBlock();
      }

      public void Restore(SerializationReader pReader)
      {
        while (pReader.State != SerializationReader.ReaderState.BlockStart
          || pReader.BlockName != "EquipmentTypes")
        {
          // This scan has no early exit, so it keeps reading until an EquipmentTypes block starts.
          pReader.Read();
        }

        Clear();

        Name = pReader.GetAttr("Name");
        
        int lCount = pReader.GetAttrInt("Count");

        for (int i = 0; i < lCount; i++)
        {
          EquipmentTemplateCollection lTemp = new EquipmentTemplateCollection();
          lTemp.Restore(pReader);
          Add(lTemp);
        }

      }

      public void Add(EquipmentTemplateCollection pItem)
      {
        cCollection.Add(Tokenizer.Tokenize(pItem.Name), pItem);
      }

      public EquipmentTemplateCollection Get(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.GetAt(pName);
      }

      public bool TryGet(string pName, out EquipmentTemplateCollection pOut)
      {
        pName = Tokenizer.Tokenize(pName);

        pOut = null;

        if (cCollection.ContainsKey(pName))
        {
          pOut = cCollection.GetAt(pName);
        }

        return (pOut != null);
      }

      public bool ContainsKey(string pName)
      {
        pName = Tokenizer.Tokenize(pName);
        return cCollection.ContainsKey(pName);
      }

      public void Clear()
      {
        cCollection.Clear();
      }

      public int Count
      {
        get
        {
          return cCollection.Count;
        }
      }

      public IEnumerator<EquipmentTemplateCollection> GetEnumerator()
      {
        foreach (KeyValuePair<string, EquipmentTemplateCollection> dp in cCollection)
        {
          yield return dp.Value;
        }
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }
    }

    /// <summary>
    /// Span template holding size key, weight, cross-section and drag values plus a DefaultHeight
    /// and a TensionTable mapping distance to tension.
    /// </summary>
    public class SpanTemplate : Serializer
    {
      public SpanTemplateCollection Parent;

      
      public string SizeKey { get; set; }
      public string Description { get; set; }
      public double WeightPerLinearInchLbs { get; set; }
      public double CrossSectionIn { get; set; }
      public double WindDragCoefficient { get; set; }

      public string Aux { get; set; }
      
      /// <summary>
      /// SortedDictionary keeps keys ascending, which the interpolation below depends on, and its
      /// Add rejects a duplicate distance with an ArgumentException.
      /// </summary>
      public SortedDictionary<double, double> TensionTable = new SortedDictionary<double, double>();

      public HeightSpecification DefaultHeight = new HeightSpecification();

      public double GetTensionValueAtLengthInFeet(double pPosition)
      {
        // Search the tension table & return the value at a given length.
        double lLHReference = double.NaN;
        // Walks the table keeping the previous and current rows and stops at the first key at or
        // above pPosition; with {100:500, 200:800} and 150 it stops on 200 with 100 behind, slope
        // = (500-800)/(100-200) = 3 and the result is 3*(150-100)+500 = 650.
        double lLHValue = double.NaN;
        double lRHReference = double.NaN;
        double lRHValue = double.NaN;

        foreach (KeyValuePair<double, double> k in TensionTable)
        {
          lLHReference = lRHReference;
          lLHValue = lRHValue;

          lRHReference = k.Key;
          lRHValue = k.Value;

          if (lRHReference >= pPosition)
          {
            break;
          }
        }

        // An empty table leaves the right-hand reference NaN, which is reported by throwing.
        if (double.IsNaN(lRHReference))
        {
          throw new Exception(SizeKey + " " + Description + " tension table is empty");
        }

        // No left-hand row means the first key already reaches pPosition or the table has one row;
        // the first value comes back unchanged, e.g. 500 for position 50 in the table above.
        if (double.IsNaN(lLHReference))
        {
          // Return the only value we have.
          return lRHValue;
        }

        // Its between the two values - extrapolate a position.
        double lSlope = (lLHValue - lRHValue) / (lLHReference- lRHReference);
        // Past the last key the loop never breaks, so the last two rows set the line: 300 in the
        // table above gives 3*200+500 = 1100.
        double lReturn = lSlope * (pPosition - lLHReference) + lLHValue;


        // Negative results are clamped to zero, e.g. {100:500, 200:100} at 400 gives slope -4 and
        // -700, returned as 0.
        return Math.Max(0, lReturn);
      }

      public override void SaveChildren(SerializationWriter pWriter)
      {
        // Children are written as DefaultHeight, then a TensionTable block with one Tension block
        // per row in ascending distance; RestoreChildren reads them in that order.
        DefaultHeight.Save(pWriter);

        pWriter.StartBlock("TensionTable");
        pWriter.SetAttr("Count", TensionTable.Count.ToString());

        foreach (KeyValuePair<double, double> k in TensionTable)
        {
          pWriter.StartBlock("Tension");
          // Dist and Tens are written in the invariant culture, the format GetAttrDouble parses
          // back, so the round-trip holds under any culture.
          pWriter.SetAttr("Dist", k.Key.ToString(System.Globalization.CultureInfo.InvariantCulture));
          pWriter.SetAttr("Tens", k.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
          pWriter.EndBlock();
        }

        pWriter.EndBlock();
      }

      public override void RestoreChildren(SerializationReader pReader)
      {
        DefaultHeight.Restore(pReader);

        while (pReader.State != SerializationReader.ReaderState.BlockStart
          || pReader.BlockName != "TensionTable")
        {
          pReader.Read();
        }

        // The table is cleared only once the TensionTable block is found; rows then come from
        // exactly Count Tension blocks.
        TensionTable.Clear();

        int lCount = pReader.GetAttrInt("Count");

        for (int i = 0; i < lCount; i++)
        {
          while (pReader.State != SerializationReader.ReaderState.BlockStart
            || pReader.BlockName != "Tension")
          {
            pReader.Read();
          }

          double lKey = pReader.GetAttrDouble("Dist");
          double lTens = pReader.GetAttrDouble("Tens");

          TensionTable.Add(lKey, lTens);
          // Moves the reader off the current Tension block start so the next scan looks for the
          // following row.
          pReader.Read();
        }
      }
    }

    /// <summary>
    /// Equipment template whose only child block is DefaultHeight; Parent is set by
    /// EquipmentTemplateCollection.Add.
    /// </summary>
    public class EquipmentTemplate : Serializer
    {
      public EquipmentTemplateCollection Parent;

      public string SizeKey { get; set; }
      public string Description { get; set; }
      public double WeightPerUnitLbs { get; set; }
      public double OffestDistanceIn { get; set; }
      public double WindAreaIn2 { get; set; }
      public double WindDragCoefficient { get; set; }
      public string Aux { get; set; }

      public HeightSpecification DefaultHeight = new HeightSpecification();

      public override void SaveChildren(SerializationWriter pWriter)
      {
        DefaultHeight.Save(pWriter);
      }

      public override void RestoreChildren(SerializationReader pReader)
      {
        DefaultHeight.Restore(pReader);
      }
    }

    /// <summary>
    /// Guy template with key, diameter and capacity that overrides no save or restore step; Parent
    /// is set by GuyTemplateCollection.Add.
    /// </summary>
    public class GuyTemplate : Serializer
    {
      public GuyTemplateCollection Parent;

      public string Key { get; set; }
      public double Diameter { get; set; }
      public double Capacity { get; set; }

      public string Aux { get; set; }
    }
  }

}
