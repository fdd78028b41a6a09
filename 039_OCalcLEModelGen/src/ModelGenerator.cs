/*
 * Keeps a set of LoadCalc schemas keyed by their SchemaID Guid, and turns a LoadCalc analysis into
 * a pole model in the host PPLMain. Three dictionaries share the same keys: the source file path,
 * the schema, and a PPL catalog folder decoded from the schema's cReferenceCatalog string.
 * BuildPoleModel restores an analysis, picks its schema and catalog by SchemaID, and builds a new
 * groundline holding a pole, an environment, insulators with spans, crossarms, anchors with guys,
 * and equipment. Most parts are copies of catalog templates found by Guid. Events fire as parts
 * are created so callers can adjust them, and the schema file list is saved to and restored from
 * the PPL registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OCalcLE_ModelGen
{
   public class ModelGenerator
   {
      #region Private member variables and Constructor
      /// <summary>
      /// Host application object. Its cSchema is used to create every new PPL element and catalog
      /// folder, and BuildPoleModel replaces its cCurrentGroundlineElement.
      /// </summary>
      private LanlaNex.PPLMain cPPLMain;
      /// <summary>
      /// Registry key under which SaveSchemasList writes NumSchemas and Schema0, Schema1 and so on,
      /// and from which RestoreSchemasList reads them back.
      /// </summary>
      public string cRegistryPath = "OCalcLE_Model_Gen";
      /// <summary>
      /// Set by the path-based BuildPoleModel to the file of the schema it used. It is reset to
      /// empty first, so it stays empty if that call throws before both lookups succeed. It is also
      /// empty for schemas registered through AddSchema.
      /// </summary>
      public string cLastUsedSchemaPath = string.Empty;
      /// <summary>
      /// File path per schema. AddSchema stores an empty string here, so such schemas have no path
      /// in GetSchemaPath, GetSchemaNameList or the saved registry list.
      /// </summary>
      private Dictionary<Guid, string> cSchemaPaths = new Dictionary<Guid, string>();
      private Dictionary<Guid, LoadCalc.Schema> cSchemas = new Dictionary<Guid, LoadCalc.Schema>();
      private Dictionary<Guid, LanlaNex.PPLCatalogFolder> cCatalogs = new Dictionary<Guid, LanlaNex.PPLCatalogFolder>();
      public ModelGenerator(LanlaNex.PPLMain pPPLMain)
      {
         cPPLMain = pPPLMain;
      }
      #endregion

      #region Schema Management
      /// <summary>
      /// Replaces any earlier entry with the same SchemaID in all three dictionaries, so re-adding
      /// a schema is allowed here, unlike in LoadSchema.
      /// </summary>
      public void AddSchema(LoadCalc.Schema pSchema)
      {
         if (cSchemas.ContainsKey(pSchema.SchemaID))
         {
            cSchemas.Remove(pSchema.SchemaID);
         }
         if (cSchemaPaths.ContainsKey(pSchema.SchemaID))
         {
            cSchemaPaths.Remove(pSchema.SchemaID);
         }
         if (cCatalogs.ContainsKey(pSchema.SchemaID))
         {
            cCatalogs.Remove(pSchema.SchemaID);
         }
         cSchemas.Add(pSchema.SchemaID, pSchema);
         cSchemaPaths.Add(pSchema.SchemaID, String.Empty);
         // The catalog is decoded after the schema and path entries are added. If decoding throws,
         // those two entries remain without a catalog, and BuildPoleModel for that schema then
         // stops at its catalog lookup.
         LanlaNex.PPLCatalogFolder lCatalogForSchema = StringToCatalog(pSchema.cReferenceCatalog);
         cCatalogs.Add(pSchema.SchemaID, lCatalogForSchema);
         // Also sets the cSchema field used by the build methods, although every BuildPoleModel
         // overload overwrites it at its start.
         cSchema = pSchema;
      }
      /// <summary>
      /// Restores a schema from an XML file and registers it with its path. A SchemaID that is
      /// already present throws, with a message naming the file it came from, and the existing
      /// entries are left as they are.
      /// </summary>
      public void LoadSchema(string pSchemaPath)
      {
         LoadCalc.Schema lNewSchema = new LoadCalc.Schema();
         using (System.Xml.XmlReader lReader = System.Xml.XmlReader.Create(pSchemaPath))
         {
            LoadCalc.SerializationReaderXml lSerializationReaderXml = new LoadCalc.SerializationReaderXml(lReader);
            lNewSchema.Restore(lSerializationReaderXml);
            if (cSchemaPaths.ContainsKey(lNewSchema.SchemaID))
            {
               string lErrorMsg = "A schema with the Guid " + lNewSchema.SchemaID.ToString() + " has already been loaded from " + cSchemaPaths[lNewSchema.SchemaID] + "\n\nLoading of " + pSchemaPath + " was skipped.";
               throw new Exception(lErrorMsg);
            }
            // The path and schema are stored before the catalog is decoded, so a failing catalog
            // leaves those two entries behind, as in AddSchema.
            cSchemaPaths.Add(lNewSchema.SchemaID, pSchemaPath);
            cSchemas.Add(lNewSchema.SchemaID, lNewSchema);
            LanlaNex.PPLCatalogFolder lCatalogForSchema = StringToCatalog(lNewSchema.cReferenceCatalog);
            cCatalogs.Add(lNewSchema.SchemaID, lCatalogForSchema);
         }
      }
      /// <summary>
      /// Writes the count and then one value per path, in dictionary enumeration order. Values left
      /// over from a longer earlier list are not removed, but RestoreSchemasList reads only
      /// NumSchemas of them.
      /// </summary>
      public void SaveSchemasList()
      {
         LanlaNex.PPLMain.PPLRegistry.SetValue(cRegistryPath, "NumSchemas", cSchemaPaths.Count);
         int lSchemaIndex = 0;
         foreach (KeyValuePair<Guid, string> lSchemaPathPair in cSchemaPaths)
         {
            LanlaNex.PPLMain.PPLRegistry.SetValue(cRegistryPath, "Schema" + lSchemaIndex.ToString(), lSchemaPathPair.Value);
            lSchemaIndex++;
         }
      }
      /// <summary>
      /// Clears every schema first, so the result holds only what the registry list names. With no
      /// stored count, the default of 0 leaves the set empty.
      /// </summary>
      public void RestoreSchemasList()
      {
         ClearSchemas();
         int lNumSchemas = LanlaNex.PPLMain.PPLRegistry.GetValueInt(cRegistryPath, "NumSchemas", 0);
         for (int lSchemaIndex = 0; lSchemaIndex < lNumSchemas; lSchemaIndex++)
         {
            // A missing value comes back as "NA", which File.Exists rejects. An empty path saved
            // for an AddSchema schema is rejected the same way.
            string lSchemaPath = LanlaNex.PPLMain.PPLRegistry.GetValueString(cRegistryPath, "Schema" + lSchemaIndex.ToString(), "NA");
            try
            {
               if (System.IO.File.Exists(lSchemaPath))
               {
                  // Any exception from loading, such as bad XML, a bad catalog or a duplicate
                  // SchemaID, is swallowed and that entry is skipped.
                  LoadSchema(lSchemaPath);
               }
            }
            catch { }
         }
      }
      /// <summary>
      /// True once at least one schema is held, whether it came from a file or from AddSchema.
      /// </summary>
      public bool SchemasLoaded
      {
         get
         {
            bool lReturn = cSchemas.Count > 0;
            return lReturn;
         }
      }
      /// <summary>
      /// Returns an empty string both for an unknown Guid and for a schema added through AddSchema,
      /// so callers cannot tell these cases apart by the result.
      /// </summary>
      public string GetSchemaPath(Guid pSchemaID)
      {
         string lPath;
         if (cSchemaPaths.TryGetValue(pSchemaID, out lPath))
         {
            return lPath;
         }
         return String.Empty;
      }
      /// <summary>
      /// Maps display name to file path. If any two schemas share a name, the whole map is rebuilt
      /// with names of the form Name(path). For example, two schemas called Std from a.xml and
      /// b.xml become Std(a.xml) and Std(b.xml). Two entries that share both name and path, such as
      /// two AddSchema schemas with empty paths, still collide, and that Add throws
      /// ArgumentException.
      /// </summary>
      public Dictionary<string, string> GetSchemaNameList()
      {
         Dictionary<string, string> lReturn = new Dictionary<string, string>();
         bool lDuplicateNames = false;
         foreach (KeyValuePair<Guid, LoadCalc.Schema> lSchemaEntry in cSchemas)
         {
            string lName = lSchemaEntry.Value.Name;
            // The first repeated name stops the loop, because the second pass rebuilds every entry
            // anyway.
            if (lReturn.ContainsKey(lName))
            {
               lDuplicateNames = true;
               break;
            }
            lReturn.Add(lName, cSchemaPaths[lSchemaEntry.Key]);
         }
         if (lDuplicateNames)
         {
            lReturn.Clear();
            foreach (KeyValuePair<Guid, LoadCalc.Schema> lSchemaEntry in cSchemas)
            {
               string lName = lSchemaEntry.Value.Name + "(" + cSchemaPaths[lSchemaEntry.Key] + ")";
               lReturn.Add(lName, cSchemaPaths[lSchemaEntry.Key]);
            }
         }
         return lReturn;
      }
      /// <summary>
      /// Decodes base64, then gunzips, then reads XML. The root element must be PPL and its first
      /// child element must be OCalcLE_Config, or an exception names what was found. PPLSerializer
      /// loads from that element, and its contents are then serialized into a new catalog folder
      /// built on the host's cSchema.
      /// </summary>
      public LanlaNex.PPLCatalogFolder StringToCatalog(string pString)
      {
         using (System.IO.MemoryStream lStream = new System.IO.MemoryStream(System.Convert.FromBase64String(pString)))
         {
            using (System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(lStream, System.IO.Compression.CompressionMode.Decompress))
            {
               LanlaNex.PPLSerializer lLoader = new LanlaNex.PPLSerializer("");
               using (System.Xml.XmlTextReader lReader = new System.Xml.XmlTextReader(gZipStream))
               {
                  // Without a resolver the reader does not fetch external entities or DTDs.
                  lReader.XmlResolver = null;
                  // Skips the declaration, whitespace and comments that come before the first
                  // element.
                  while (lReader.NodeType != System.Xml.XmlNodeType.Element)
                  {
                     if (!lReader.Read())
                     {
                        throw new Exception("Unexpected end of XML");
                     }
                  }
                  if (lReader.Name != "PPL")
                  {
                     throw new Exception("Expected \"PPL\" found \"" + lReader.Name + "\"");
                  }
                  // Moves past the PPL start tag, so the next loop looks for its first child
                  // element.
                  if (!lReader.Read())
                  {
                     throw new System.IO.EndOfStreamException("End of XML");
                  }
                  // Skips whitespace or comments between PPL and its first child.
                  while (lReader.NodeType != System.Xml.XmlNodeType.Element)
                  {
                     if (!lReader.Read())
                     {
                        throw new Exception("Unexpected end of XML");
                     }
                  }
                  if (lReader.Name != "OCalcLE_Config")
                  {
                     throw new Exception("Expected \"OCalcLE_Config\" found \"" + lReader.Name + "\"");
                  }
                  lLoader.LoadFromXMLstream(lReader);
                  lReader.Close();
               }
               {
                  // Runs after the reader is closed. Serialize takes the data the loader already
                  // holds, and Clear then empties the loader.
                  LanlaNex.PPLCatalogFolder lCatalog = new LanlaNex.PPLCatalogFolder(cPPLMain.cSchema);
                  lCatalog.Serialize(lLoader);
                  lLoader.Clear();
                  return lCatalog;
               }
            }
         }
      }
      /// <summary>
      /// Does not reset cSchema, the build fields or cLastUsedSchemaPath.
      /// </summary>
      public void ClearSchemas()
      {
         cSchemaPaths.Clear();
         cSchemas.Clear();
         cCatalogs.Clear();
      }
      #endregion

      #region Events
      /// <summary>
      /// Receives the new element and the template it was copied from. Anchors pass a null
      /// template, and the pole passes the result of GetPoleTemplate.
      /// </summary>
      public delegate void ElementCreatedEventHandler(LanlaNex.PPLElement pElement, LanlaNex.PPLElement pTemplate);
      public event ElementCreatedEventHandler ElementCreated;
      /// <summary>
      /// Raised once per insulator, after all of its spans have been attached.
      /// </summary>
      public delegate void SpanCreatedEventHandler(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis, LoadCalc.CollectedSpan pSpan, LanlaNex.PPLInsulator pInsulatorCreated);
      public event SpanCreatedEventHandler SpanCreated;
      /// <summary>
      /// Raised after ElementCreated for each equipment copy placed on the pole.
      /// </summary>
      public delegate void EquipmentCreatedEventHandler(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis, LoadCalc.CollectedEquipment pEquipment, LanlaNex.PPLElement pElementCreated);
      public event EquipmentCreatedEventHandler EquipmentCreated;
      /// <summary>
      /// Raised after the guy has been attached to its anchor.
      /// </summary>
      public delegate void GuyCreatedEventHandler(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis, LoadCalc.CollectedGuy pGuy, LanlaNex.PPLGuyBrace pGuyCreated);
      public event GuyCreatedEventHandler GuyCreated;
      /// <summary>
      /// Raised last, after crossarm angles are set and coordinates are constrained.
      /// </summary>
      public delegate void FinalizePoleEventHandler(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis, LanlaNex.PPLPole pPoleCreated);
      public event FinalizePoleEventHandler FinalizePole;

      #endregion

      #region Build Model
      /// <summary>
      /// The schema must already be loaded. The analysis format is chosen from the file extension,
      /// and the schema and catalog are found through the analysis SchemaID.
      /// </summary>
      public void BuildPoleModel(string pAnalysisPath)
      {
         cLastUsedSchemaPath = string.Empty;
         LoadCalc.Analysis lAnalysis = new LoadCalc.Analysis();
         // GetExtension keeps the dot, and ToUpper makes the check case-insensitive, so both
         // .lcanx and .LCANX choose the XML reader.
         string lExt = System.IO.Path.GetExtension(pAnalysisPath).ToUpper();
         if (lExt.Contains("LCANX"))
         {
            using (System.Xml.XmlReader lReader = System.Xml.XmlReader.Create(pAnalysisPath))
            {
               LoadCalc.SerializationReaderXml lSerializationReaderXml = new LoadCalc.SerializationReaderXml(lReader);
               lAnalysis.Restore(lSerializationReaderXml);
            }
         }
         else if (lExt.Contains("LCANB"))
         {
            string lString = System.IO.File.ReadAllText(pAnalysisPath);
            LoadCalc.SerializationReaderBase64String lSerializationReaderBase64String = new LoadCalc.SerializationReaderBase64String(lString);
            lAnalysis.Restore(lSerializationReaderBase64String);
         }
         else
         {
            throw new Exception("Invalid file extension " + lExt);
         }
         // Both lookups must succeed before cLastUsedSchemaPath is set, so a failed lookup leaves
         // it empty.
         if (!cSchemas.ContainsKey(lAnalysis.SchemaID))
         {
            throw new Exception("Could not locate schema " + lAnalysis.SchemaID.ToString());
         }
         LoadCalc.Schema lSchema = cSchemas[lAnalysis.SchemaID];
         if (!cCatalogs.ContainsKey(lAnalysis.SchemaID))
         {
            throw new Exception("Could not locate catalog " + lAnalysis.SchemaID.ToString());
         }
         LanlaNex.PPLCatalogFolder lRootElement = cCatalogs[lAnalysis.SchemaID];
         cLastUsedSchemaPath = cSchemaPaths[lAnalysis.SchemaID];
         BuildPoleModel(lSchema, lAnalysis, lRootElement);
      }
      #region Helper functions
      /// <summary>
      /// Null becomes an empty string, so a missing PoleID gives an empty pole number.
      /// </summary>
      private string SVal(object pInput)
      {
         if (pInput == null)
         {
            return string.Empty;
         }
         return pInput.ToString();
      }
      private double DVal(object pInput)
      {
         if (pInput == null)
         {
            return 0;
         }
         return Convert.ToDouble(pInput);
      }
      #endregion
      /// <summary>
      /// Decodes a fresh catalog from the schema on every call instead of using the cached one, and
      /// leaves cLastUsedSchemaPath untouched.
      /// </summary>
      public void BuildPoleModel(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis)
      {
         LanlaNex.PPLCatalogFolder lRootElement = StringToCatalog(pSchema.cReferenceCatalog);
         BuildPoleModel(pSchema, pAnalysis, lRootElement);
      }
      /// <summary>
      /// Build state shared with GetPoleTemplate, which reads cSchema, cAnalysis and cRootElement.
      /// Each BuildPoleModel call sets these fields first.
      /// </summary>
      LanlaNex.PPLPole cPole = null;
      LoadCalc.Schema cSchema;
      LoadCalc.Analysis cAnalysis;
      LanlaNex.PPLCatalogFolder cRootElement;
      /// <summary>
      /// Builds the pole in this order: pole, environment, spans, guys, equipment, then arm angles.
      /// Any lookup failure throws partway through, leaving whatever was already added in the new
      /// groundline.
      /// </summary>
      public void BuildPoleModel(LoadCalc.Schema pSchema, LoadCalc.Analysis pAnalysis, LanlaNex.PPLCatalogFolder pRootElement)
      {
         cPole = null;
         cSchema = pSchema;
         cAnalysis = pAnalysis;
         cRootElement = pRootElement;
         // If the host's save prompt does not succeed, the build stops before the current
         // groundline is replaced.
         if (!cPPLMain.TestAndPromptSave())
         {
            throw new Exception("PPLMain TestAndPromptSave failed");
         }
         // A new groundline replaces the host's current one and gets the analysis location. Null
         // values become 0.
         cPPLMain.cCurrentGroundlineElement = new LanlaNex.PPLGroundLine(cPPLMain.cSchema);
         cPPLMain.cCurrentGroundlineElement.cPoleLocation.Latitude = DVal(cAnalysis.Latitude);
         cPPLMain.cCurrentGroundlineElement.cPoleLocation.Longitude = DVal(cAnalysis.Longitude);
         cPPLMain.cCurrentGroundlineElement.cPoleLocation.Elevation = DVal(cAnalysis.Elevation);
         LanlaNex.PPLPole lPole = GetPoleTemplate();
         // The pole placed in the model is a copy, so the catalog template itself is never
         // changed.
         cPole = lPole.CopyElement() as LanlaNex.PPLPole;
         cPole.SetValue("Pole Number", SVal(cAnalysis.PoleID));
         cPPLMain.cCurrentGroundlineElement.AddChild(cPole);
         if (ElementCreated != null)
         {
            ElementCreated(cPole, lPole);
         }
         LoadCalc.LoadCase lLoadCase;
         // The environment key selects the load case. Its Aux text must parse as the Guid of the
         // catalog environment element.
         if (!cSchema.LoadCases.TryGet(cAnalysis.EnvironmentKey, out lLoadCase))
         {
            throw new Exception("Unable to find LoadCase " + cAnalysis.EnvironmentKey);
         }
         Guid lLoadCaseGuid;
         if (!Guid.TryParse(lLoadCase.Aux, out lLoadCaseGuid))
         {
            throw new Exception("Unable to parse LoadCaseGuid " + lLoadCase.Aux);
         }
         LanlaNex.PPLEnvironment lEnv = GetElementByGuid(lLoadCaseGuid, cRootElement) as LanlaNex.PPLEnvironment;
         // Removes any children copied from the template, so the pole starts with only the
         // environment before spans, guys and equipment are added.
         cPole.Children.Clear();
         cPole.AddChild(lEnv);
         LoadCalc.LoadCase.SpanTemplateCollection lSpanTemplateCollection;
         LoadCalc.LoadCase.SpanTemplate lThisSpanTemplate;
         // Vertical gap in inches between stacked insulators when a span group is mounted directly
         // on the pole.
         double lVerticalSpacing = 12;
         foreach (LoadCalc.CollectedSpan lThisSpan in cAnalysis.Spans)
         {
            // The type key is looked up in spans first and then in drops. The size key must then
            // exist in whichever collection matched.
            if (lLoadCase.AvaliableSpans.TryGet(lThisSpan.SpanTypeKey, out lSpanTemplateCollection))
            {
               if (!lSpanTemplateCollection.TryGet(lThisSpan.SpanSizeKey, out lThisSpanTemplate))
               {
                  throw new Exception("No span of type " + lThisSpan.SpanTypeKey + "." + lThisSpan.SpanSizeKey + " in schema");
               }
            }
            else if (lLoadCase.AvaliableDrops.TryGet(lThisSpan.SpanTypeKey, out lSpanTemplateCollection))
            {
               if (!lSpanTemplateCollection.TryGet(lThisSpan.SpanSizeKey, out lThisSpanTemplate))
               {
                  throw new Exception("No span of type " + lThisSpan.SpanTypeKey + "." + lThisSpan.SpanSizeKey + " in schema");
               }
            }
            else
            {
               throw new Exception("No span or drop of type " + lThisSpan.SpanTypeKey + " in schema");
            }
            Guid lSpanElemtGuid;
            // The template's Aux text must be a Guid naming a PPLSpan in the catalog tree.
            if (!Guid.TryParse(lThisSpanTemplate.Aux, out lSpanElemtGuid))
            {
               throw new Exception("Unable to parse SpanGuid " + lThisSpanTemplate.Aux);
            }
            LanlaNex.PPLElement lSpanElement = GetElementByGuid(lSpanElemtGuid, cRootElement);
            if (!(lSpanElement is LanlaNex.PPLSpan))
            {
               throw new Exception(lThisSpanTemplate.Aux + " is not a PPLSpan");
            }
            LanlaNex.PPLSpan lSpan = lSpanElement as LanlaNex.PPLSpan;
            LanlaNex.PPLElement lPoleOrCrossarm = null;
            // Default insulator whose type is set by the construction code below. A catalog
            // insulator matching the span's Insulator name replaces it.
            LanlaNex.PPLInsulator lInsulator = new LanlaNex.PPLInsulator(cPole.Schema);
            double lArmOffset = 0;
            // Arm constructions create a crossarm with Count 2 when the code name contains X2,
            // otherwise 1. For an arm 96 in long, ALLEY sets an offset of 48. COMM halves the
            // length to 48 and then sets an offset of 24.
            switch (lThisSpan.Construction)
            {
               case LoadCalc.CollectedSpan.ConstructionCode.CROSSARM_X1:
               case LoadCalc.CollectedSpan.ConstructionCode.CROSSARM_X2:
               case LoadCalc.CollectedSpan.ConstructionCode.COMM_ARM:
               case LoadCalc.CollectedSpan.ConstructionCode.ALLEY_ARM_X1:
               case LoadCalc.CollectedSpan.ConstructionCode.ALLEY_ARM_X2:
               case LoadCalc.CollectedSpan.ConstructionCode.EXTENSION:
                  {
                     string lConstCode = lThisSpan.Construction.ToString();
                     LanlaNex.PPLCrossArm lCrossArm = new LanlaNex.PPLCrossArm(cPole.Schema);
                     int lArmCount = 1;
                     if (lConstCode.Contains("X2"))
                     {
                        lArmCount = 2;
                     }
                     lCrossArm.SetValue("Count", lArmCount);
                     lPoleOrCrossarm = lCrossArm;
                     lArmOffset = 0;
                     if (lConstCode.Contains("ALLEY"))
                     {
                        lCrossArm.TypeString = "Offset";
                        lArmOffset = lCrossArm.LengthInInches / 2.0;
                     }
                     if (lConstCode.Contains("COMM"))
                     {
                        lCrossArm.TypeString = "Offset";
                        lCrossArm.LengthInInches = lCrossArm.LengthInInches / 2.0;
                        lArmOffset = lCrossArm.LengthInInches / 2.0;
                     }
                     else if (lConstCode.Contains("EXTEN"))
                     {
                        lCrossArm.TypeString = "Pole Extension";
                     }
                     // Heights from the analysis get cPole.SettingDepth added here and for every
                     // insulator, guy and equipment height below.
                     lCrossArm.CoordinateZ = lThisSpan.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
                     cPole.AddChild(lCrossArm);
                     lInsulator.TypeString = "Pin";
                  }
                  break;
               // Davit and on-pole spans mount straight on the pole. Davit insulators are given a
               // length of 24 inches.
               case LoadCalc.CollectedSpan.ConstructionCode.DAVIT:
                  lPoleOrCrossarm = cPole;
                  lInsulator.TypeString = "Davit";
                  lInsulator.LengthInInches = 24;
                  break;
               case LoadCalc.CollectedSpan.ConstructionCode.ON_POLE:
                  lPoleOrCrossarm = cPole;
                  lInsulator.TypeString = "Post";
                  break;
               default:
                  throw new Exception("Unknown construction code " + lThisSpan.Construction.ToString());
            }
            // Searches only the folders directly inside the span template's parent folder, one
            // level deep. The first insulator whose short display name equals the span's Insulator
            // text is copied. A match replaces the construction-based type and length.
            if (lThisSpan.Insulator != null && lThisSpan.Insulator != string.Empty)
            {
               bool lFound = false;
               if (lSpan.Parent is LanlaNex.PPLCatalogFolder)
               {
                  foreach (LanlaNex.PPLElement lSibGroup in lSpan.Parent.Children)
                  {
                     if (lSibGroup is LanlaNex.PPLCatalogFolder)
                     {
                        foreach (LanlaNex.PPLElement lSibling in lSibGroup.Children)
                        {
                           if (lSibling is LanlaNex.PPLInsulator)
                           {
                              if (lSibling.DisplayedName(LanlaNex.PPLElement.DISPLAY_NAME_MODE.DISP_NAME_SHORT) == lThisSpan.Insulator)
                              {
                                 lInsulator = lSibling.CopyElement() as LanlaNex.PPLInsulator;
                                 lFound = true;
                                 break;
                              }
                           }
                        }
                     }
                     if (lFound)
                     {
                        break;
                     }
                  }
               }
            }
            // One insulator is made for each unit in Count, and each insulator gets one span per
            // distance and bearing pair.
            for (int lSpanIndex = 0; lSpanIndex < lThisSpan.Count; lSpanIndex++)
            {
               if (lPoleOrCrossarm is LanlaNex.PPLPole)
               {
                  LanlaNex.PPLInsulator lNewInsulator = lInsulator.CopyElement() as LanlaNex.PPLInsulator;
                  // Stacks downward on the pole. For example, height 360 plus depth 72 at index 2
                  // gives 432 - 24 = 408.
                  lNewInsulator.CoordinateZ = lThisSpan.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth - (lVerticalSpacing * lSpanIndex);
                  foreach (LoadCalc.DistanceBearingPair lDBpair in lThisSpan.DistancesAndBearings)
                  {
                     LanlaNex.PPLSpan lNewSpan = lSpan.CopyElement() as LanlaNex.PPLSpan;
                     lNewSpan.CoordinateA = lDBpair.BearingRadians();
                     lNewSpan.SetValue("SpanDistanceInInches", lDBpair.DistanceInches());
                     lNewInsulator.AddChild(lNewSpan);
                     if (ElementCreated != null)
                     {
                        ElementCreated(lNewSpan, lSpan);
                     }
                  }
                  lPoleOrCrossarm.AddChild(lNewInsulator);
                  if (SpanCreated != null)
                  {
                     SpanCreated(cSchema, cAnalysis, lThisSpan, lNewInsulator);
                  }
               }
               else if (lPoleOrCrossarm is LanlaNex.PPLCrossArm)
               {
                  LanlaNex.PPLInsulator lNewInsulator = lInsulator.CopyElement() as LanlaNex.PPLInsulator;
                  // Spreads insulators along the arm with Delta, shifted by the ALLEY or COMM
                  // offset.
                  lNewInsulator.CoordinateX = lArmOffset + Delta(lSpanIndex, lThisSpan.Count, lPoleOrCrossarm.LengthInInches);
                  foreach (LoadCalc.DistanceBearingPair lDBpair in lThisSpan.DistancesAndBearings)
                  {
                     LanlaNex.PPLSpan lNewSpan = lSpan.CopyElement() as LanlaNex.PPLSpan;
                     lNewSpan.CoordinateA = lDBpair.BearingRadians();
                     lNewSpan.SetValue("SpanDistanceInInches", lDBpair.DistanceInches());
                     lNewInsulator.AddChild(lNewSpan);
                     if (ElementCreated != null)
                     {
                        ElementCreated(lNewSpan, lSpan);
                     }
                  }
                  lPoleOrCrossarm.AddChild(lNewInsulator);
                  if (SpanCreated != null)
                  {
                     SpanCreated(cSchema, cAnalysis, lThisSpan, lNewInsulator);
                  }
               }
               else
               {
                  throw new Exception("SpanParent type is illegal : " + lPoleOrCrossarm.GetSchemaKey());
               }
            }
         }
         // Each guy gets its own anchor on the pole, placed at the guy's bearing and ground
         // distance. The guy hangs under that anchor at its attachment height.
         foreach (LoadCalc.CollectedGuy lGuy in cAnalysis.Guys)
         {
            LanlaNex.PPLAnchor lAnchor = new LanlaNex.PPLAnchor(cPPLMain.cSchema);
            lAnchor.CoordinateA = lGuy.DistanceAndBearing.BearingRadians();
            lAnchor.CoordinateX = lGuy.DistanceAndBearing.DistanceInches();
            cPole.AddChild(lAnchor);
            if (ElementCreated != null)
            {
               ElementCreated(lAnchor, null);
            }
            LanlaNex.PPLGuyBrace lNewGuy = new LanlaNex.PPLGuyBrace(cPPLMain.cSchema);
            lNewGuy.CoordinateZ = lGuy.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
            // A guy type not listed here keeps the guy's default type. Pushbraces also get a
            // Diameter of 11.0.
            switch (lGuy.Type)
            {
               case LoadCalc.CollectedGuy.GuyType.DOWN:
                  lNewGuy.TypeString = "Down";
                  break;
               case LoadCalc.CollectedGuy.GuyType.SIDEWALK:
                  lNewGuy.TypeString = "Sidewalk";
                  break;
               case LoadCalc.CollectedGuy.GuyType.SPAN_HEAD:
                  lNewGuy.TypeString = "Span/Head";
                  break;
               case LoadCalc.CollectedGuy.GuyType.PUSHBRACE:
                  lNewGuy.TypeString = "Pushbrace";
                  lNewGuy.SetValue("Diameter", 11.0);
                  break;
            }
            lAnchor.AddChild(lNewGuy);
            if (GuyCreated != null)
            {
               GuyCreated(cSchema, cAnalysis, lGuy, lNewGuy);
            }
         }
         // Equipment is looked up by type key and then size key. The template's Aux Guid must name
         // a streetlight, transformer, generic equipment or riser. Only transformers receive the
         // Count, as Qty. The other kinds get one copy each.
         foreach (LoadCalc.CollectedEquipment lEquipment in cAnalysis.Equipment)
         {
            LoadCalc.LoadCase.EquipmentTemplateCollection lEquipTemplateCollection;
            if (!lLoadCase.AvailableEquipment.TryGet(lEquipment.EquipmentTypeKey, out lEquipTemplateCollection))
            {
               throw new Exception("No equipment of type " + lEquipment.EquipmentTypeKey + " in schema");
            }
            LoadCalc.LoadCase.EquipmentTemplate lThisEquipTemplate;
            if (!lEquipTemplateCollection.TryGet(lEquipment.EquipmentSizeKey, out lThisEquipTemplate))
            {
               throw new Exception("No equipment of type " + lEquipment.EquipmentTypeKey + "." + lEquipment.EquipmentSizeKey + " in schema");
            }
            Guid lEquipElementGuid;
            if (!Guid.TryParse(lThisEquipTemplate.Aux, out lEquipElementGuid))
            {
               throw new Exception("Unable to parse EquipmentGuid " + lThisEquipTemplate.Aux);
            }
            LanlaNex.PPLElement lEquipElement = GetElementByGuid(lEquipElementGuid, cRootElement);
            if (lEquipElement is LanlaNex.PPLStreetlight)
            {
               LanlaNex.PPLStreetlight lNewEquip = lEquipElement.CopyElement() as LanlaNex.PPLStreetlight;
               lNewEquip.CoordinateA = lEquipment.BearingRadians();
               lNewEquip.CoordinateZ = lEquipment.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
               cPole.AddChild(lNewEquip);
               if (ElementCreated != null)
               {
                  ElementCreated(lNewEquip, lEquipElement);
               }
               if (EquipmentCreated != null)
               {
                  EquipmentCreated(cSchema, cAnalysis, lEquipment, lNewEquip);
               }
            }
            else if (lEquipElement is LanlaNex.PPLTransformer)
            {
               LanlaNex.PPLTransformer lNewEquip = lEquipElement.CopyElement() as LanlaNex.PPLTransformer;
               lNewEquip.CoordinateA = lEquipment.BearingRadians();
               lNewEquip.CoordinateZ = lEquipment.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
               lNewEquip.SetValue("Qty", lEquipment.Count);
               cPole.AddChild(lNewEquip);
               if (ElementCreated != null)
               {
                  ElementCreated(lNewEquip, lEquipElement);
               }
               if (EquipmentCreated != null)
               {
                  EquipmentCreated(cSchema, cAnalysis, lEquipment, lNewEquip);
               }
            }
            else if (lEquipElement is LanlaNex.PPLGenericEquipment)
            {
               LanlaNex.PPLGenericEquipment lNewEquip = lEquipElement.CopyElement() as LanlaNex.PPLGenericEquipment;
               lNewEquip.CoordinateA = lEquipment.BearingRadians();
               lNewEquip.CoordinateZ = lEquipment.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
               cPole.AddChild(lNewEquip);
               if (ElementCreated != null)
               {
                  ElementCreated(lNewEquip, lEquipElement);
               }
               if (EquipmentCreated != null)
               {
                  EquipmentCreated(cSchema, cAnalysis, lEquipment, lNewEquip);
               }
            }
            else if (lEquipElement is LanlaNex.PPLRiser)
            {
               LanlaNex.PPLRiser lNewEquip = lEquipElement.CopyElement() as LanlaNex.PPLRiser;
               lNewEquip.CoordinateA = lEquipment.BearingRadians();
               lNewEquip.CoordinateZ = lEquipment.HeightSpecification.AbsHeightInches(cAnalysis) + cPole.SettingDepth;
               cPole.AddChild(lNewEquip);
               if (ElementCreated != null)
               {
                  ElementCreated(lNewEquip, lEquipElement);
               }
               if (EquipmentCreated != null)
               {
                  EquipmentCreated(cSchema, cAnalysis, lEquipment, lNewEquip);
               }
            }
            else
            {
               throw new Exception("Unexpected type in collected equipment " + lEquipElement.GetSchemaKey());
            }
         }
         //Compute the optimal arms angle.
         foreach (LanlaNex.PPLElement lChild in cPole.Children)
         {
            // Insulators mounted on the pole have their angle set by BisectSpanAngles.
            if (lChild is LanlaNex.PPLInsulator)
            {
               ((LanlaNex.PPLInsulator)lChild).BisectSpanAngles();
            }
            else if (lChild is LanlaNex.PPLCrossArm)
            {
               // Each crossarm is turned to lie across the average direction of its insulators.
               int lCount = 0;
               double lSumCos = 0;
               double lSumSin = 0;
               foreach (LanlaNex.PPLElement lCrossarmChild in lChild.Children)
               {
                  if (lCrossarmChild is LanlaNex.PPLInsulator)
                  {
                     LanlaNex.PPLInsulator lInsul = lCrossarmChild as LanlaNex.PPLInsulator;
                     lInsul.BisectSpanAngles();
                     double lAng = lInsul.GetRealWorldCoordinateA();
                     lSumCos += Math.Cos(lAng);
                     lSumSin += Math.Sin(lAng);
                     lCount++;
                  }
               }
               if (lCount > 0)
               {
                  // Averages unit vectors rather than raw angles, so 350° and 10° average to 0°
                  // and not 180°. Subtracting π/2 makes the arm perpendicular to that direction.
                  // For bearings 0 and π/2 the mean is π/4 and lAng is -π/4.
                  double lAng = Math.Atan2(lSumSin / lCount, lSumCos / lCount);
                  lAng -= (Math.PI / 2.0);
                  lChild.CoordinateA = lChild.CoordinateA + lAng;
                  foreach (LanlaNex.PPLElement lCrossarmChild in lChild.Children)
                  {
                     if (lCrossarmChild is LanlaNex.PPLInsulator)
                     {
                        // Subtracting lAng from each insulator cancels the arm's rotation in their
                        // own angles.
                        lCrossarmChild.CoordinateA = lCrossarmChild.CoordinateA - lAng;
                     }
                  }
               }
            }
         }
         // Runs once everything is placed, so the constraints apply to the whole tree.
         cPole.ConstrainCoordinatesIncludingChildren();
         if (FinalizePole != null)
         {
            FinalizePole(cSchema, cAnalysis, cPole);
         }
      }
      /// <summary>
      /// Gives the offset of an insulator from the arm center. Half of the arm length minus 6 is
      /// used as the outer position, then halved for each inner pair. With a 96 in arm the outer
      /// position is 45: three spans give 0, 45 and -45, while two spans are shifted to indices 1
      /// and 2 and give 45 and -45. Four spans give 45, -45, 22.5 and -22.5. Index 7 and above
      /// returns 0.
      /// </summary>
      private double Delta(int pSpanIndex, int pNumberOfSpans, double pCorssarmLength)
      {
         if (pNumberOfSpans % 2 == 0)
         {
            pSpanIndex++;
         }
         pCorssarmLength -= 6;
         pCorssarmLength /= 2.0;
         if (pSpanIndex == 0) { return 0.0; }
         if (pSpanIndex == 1) { return pCorssarmLength; }
         if (pSpanIndex == 2) { return -pCorssarmLength; }
         pCorssarmLength /= 2.0;
         if (pSpanIndex == 3) { return pCorssarmLength; }
         if (pSpanIndex == 4) { return -pCorssarmLength; }
         pCorssarmLength /= 2.0;
         if (pSpanIndex == 5) { return pCorssarmLength; }
         if (pSpanIndex == 6) { return -pCorssarmLength; }
         return 0.0;
      }
      /// <summary>
      /// Looks up the pole key among manufactured poles, then wood poles, and returns the catalog
      /// template found by the Aux Guid. Otherwise it parses the key and builds a new wood pole
      /// from its class, species and dimensions.
      /// </summary>
      private LanlaNex.PPLPole GetPoleTemplate()
      {
         LoadCalc.ManufacturedPole lManufacturedPole;
         if (cSchema.ManufacturedPoles.TryGet(cAnalysis.PoleKey, out lManufacturedPole))
         {
            return GetElementByGuid(lManufacturedPole.Aux, cRootElement) as LanlaNex.PPLPole;
         }
         LoadCalc.WoodPole lWoodPole;
         if (cSchema.WoodPoles.TryGet(cAnalysis.PoleKey, out lWoodPole))
         {
            return GetElementByGuid(lWoodPole.Aux, cRootElement) as LanlaNex.PPLPole;
         }
         LoadCalcEngine.LoadCalcEngine.WoodPoleKeyHelperAdvanced lKey = new LoadCalcEngine.LoadCalcEngine.WoodPoleKeyHelperAdvanced();
         lKey.ParseWoodPoleKey(cAnalysis.PoleKey, true);
         LanlaNex.PPLPole lPole = new LanlaNex.PPLWoodPole(cPPLMain.cSchema);
         lPole.SetValue("Class", lKey.Class);
         // Feet to inches. The bury depth is the total length minus the length above groundline.
         // For example, a 40 ft pole is 480 in, and 408 in above groundline leaves a bury depth of
         // 72.
         double lPoleLength = lKey.cDimensions.cLengthFt * 12.0;
         lPole.SetValue("LengthInInches", lPoleLength);
         lPole.SetValue("BuryDepthInInches", lPoleLength - cAnalysis.LengthAboveGroundlineIn);
         lPole.SetValue("Species", lKey.Species);
         lPole.SetValue("PoleMfgLength", lPoleLength);
         lPole.SetValue("Table No", lKey.cWoodPole.Table);
         lPole.SetValue("Modulus of Rupture", (double)lKey.cWoodPole.MOR);
         lPole.SetValue("Modulus of Elasticity", (double)lKey.cWoodPole.MOE);
         // 1728 is 12³, the number of cubic inches in a cubic foot.
         lPole.SetValue("Density", lKey.cWoodPole.Density / 1728.0);
         // Circumference divided by 2π gives the radius at the tip. The measured groundline radius
         // below is found the same way.
         lPole.SetValue("RadiusAtTipInInches", lKey.cDimensions.cCircumAtTipIn / (Math.PI * 2.0));
         lPole.SetValue("Circum6ft", lKey.cDimensions.cCircumAt6FtMarkIn);
         // A measured groundline circumference is applied only when it is positive. Otherwise the
         // parsed dimensions stand.
         if (cAnalysis.GroundlineCircumferenceIn > 0)
         {
            lPole.SetValue("GLCircumMethod", "Measured");
            lPole.SetValue("MeasuredRadiusGL", cAnalysis.GroundlineCircumferenceIn / (Math.PI * 2.0));
         }
         return lPole;
      }
      /// <summary>
      /// Text that does not parse as a Guid throws instead of returning null.
      /// </summary>
      private LanlaNex.PPLElement GetElementByGuid(string pGuidAsSrting, LanlaNex.PPLElement pElem)
      {
         Guid lGuid;
         if (!Guid.TryParse(pGuidAsSrting, out lGuid))
         {
            throw new Exception("Unable to parse Guid in GetElementByGuid");
         }
         return GetElementByGuid(lGuid, pElem);
      }
      /// <summary>
      /// Depth-first search in pre-order. It returns the first element whose Guid matches, or null
      /// when none in the tree does.
      /// </summary>
      private LanlaNex.PPLElement GetElementByGuid(Guid pGuid, LanlaNex.PPLElement pElem)
      {
         if (pElem.Guid == pGuid)
         {
            return pElem;
         }
         foreach (LanlaNex.PPLElement lChild in pElem.Children)
         {
            LanlaNex.PPLElement lReturn = GetElementByGuid(pGuid, lChild);
            if (lReturn != null)
            {
               return lReturn;
            }
         }
         return null;
      }
      #endregion
   }
}
