using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// The clearance rules of this computer (ClearanceRules.xml): the structures, surfaces and
    /// foliage a line can pass over, the clearance groups PPLClearance elements belong to, and the
    /// rules giving the least clearance from a group to a surface, structure, foliage or another
    /// group. Distances are kept in inches and shown in feet or meters.
    /// </summary>
    public class Clearance
    {
        [XmlInclude(typeof(Structure)), XmlInclude(typeof(Surface)), XmlInclude(typeof(Foliage))]
        public class StructureSurface
        {
            public enum TYPE { Structure, Surface, Foliage }

            public string cName = string.Empty;
            public TYPE cType = TYPE.Surface;
            public bool cDefault = false;

            [XmlIgnore]
            public string Name { get { return cName; } set { cName = value; } }

            /// <summary>
            /// The one default surface lies wherever the ground profile names no other.
            /// </summary>
            [XmlIgnore]
            public bool Default { get { return cDefault; } set { cDefault = value; } }
        }

        public class Structure : StructureSurface { public Structure() { cType = TYPE.Structure; } }
        public class Surface : StructureSurface { public Surface() { cType = TYPE.Surface; } }
        public class Foliage : StructureSurface { public Foliage() { cType = TYPE.Foliage; } }

        public class ClearanceGroup
        {
            public string Name { get; set; } = string.Empty;
            public string Description { get; set; } = string.Empty;
        }

        public class Rule
        {
            public string Name { get; set; } = string.Empty;

            /// <summary>
            /// The clearance group whose lines the rule checks.
            /// </summary>
            public string Group { get; set; } = string.Empty;

            /// <summary>
            /// A structure, surface or foliage name, or another clearance group.
            /// </summary>
            public string Target { get; set; } = string.Empty;

            [XmlElement("MinimumClearanceInInches")]
            public double cMinimumInInches = 0;

            [XmlIgnore]
            public double MinimumClearance
            {
                get { return ReportingUnitsConversion.InchesAsFeetOrMeters(cMinimumInInches); }
                set { cMinimumInInches = value / ReportingUnitsConversion.InchesAsFeetOrMeters(1); }
            }
        }

        /// <summary>
        /// A structure, foliage or change of surface met along one direction from the pole
        /// (PPLGroundLine.SurfaceStructureVector): its name, distance from the pole and height
        /// above the pole's groundline (a structure's top, a surface's ground), in inches.
        /// </summary>
        public class SurfaceStructureInstance
        {
            public string cName = string.Empty;
            public double cDistanceInInches = 0;
            public double cHeightInInches = 0;

            public void Serialize(PPLSerializer pSerializer)
            {
                pSerializer.Exchange("Name", ref cName);
                pSerializer.Exchange("Distance", ref cDistanceInInches);
                pSerializer.Exchange("Height", ref cHeightInInches);
            }
        }

        public List<StructureSurface> cSurfaceDefinitions = new List<StructureSurface>();
        public List<ClearanceGroup> cClearanceGroups = new List<ClearanceGroup>();
        public List<Rule> cRules = new List<Rule>();

        [XmlIgnore]
        public Rule cCurrentRule = null;

        [XmlIgnore]
        public string cConfigPath = string.Empty;

        public static Rule NewRule()
        {
            Rule lRule = new Rule();
            if (PPLClearance.gClearance != null && PPLClearance.gClearance.cClearanceGroups.Count > 0)
                lRule.Group = PPLClearance.gClearance.cClearanceGroups[0].Name;
            return lRule;
        }

        /// <summary>
        /// Reads pPath, which becomes the place Save writes back to. Without that file the rules
        /// are empty and the four groups PPLClearance offers without rules stand.
        /// </summary>
        public void Load(string pPath)
        {
            cConfigPath = pPath;
            cSurfaceDefinitions.Clear();
            cClearanceGroups.Clear();
            cRules.Clear();
            cCurrentRule = null;
            if (!File.Exists(pPath))
            {
                foreach (string lGroup in new string[] { "Power Zone", "Comm Zone", "Power Guy", "Comm Guy" })
                    cClearanceGroups.Add(new ClearanceGroup() { Name = lGroup });
                return;
            }
            using (FileStream lStream = File.OpenRead(pPath))
            {
                Clearance lLoaded = (Clearance)new XmlSerializer(typeof(Clearance)).Deserialize(lStream);
                cSurfaceDefinitions.AddRange(lLoaded.cSurfaceDefinitions);
                cClearanceGroups.AddRange(lLoaded.cClearanceGroups);
                cRules.AddRange(lLoaded.cRules);
            }
        }

        public bool Save(string pPath)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(pPath)));
                using (FileStream lStream = File.Create(pPath))
                    new XmlSerializer(typeof(Clearance)).Serialize(lStream, this);
                return true;
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show("Unable to save the clearance rules to " + pPath + ": " + ex.Message, "Not Saved");
                return false;
            }
        }

        /// <summary>
        /// Lists the definitions, groups and rules into pParagraph, one per line.
        /// </summary>
        public void DumpToMigraDoc(MigraDocCore.DocumentObjectModel.Paragraph pParagraph)
        {
            foreach (StructureSurface.TYPE lType in Enum.GetValues(typeof(StructureSurface.TYPE)))
            {
                pParagraph.AddFormattedText(lType.ToString(), MigraDocCore.DocumentObjectModel.TextFormat.Bold);
                pParagraph.AddLineBreak();
                foreach (StructureSurface lDefinition in cSurfaceDefinitions)
                    if (lDefinition.cType == lType)
                    {
                        pParagraph.AddText(lDefinition.cName + (lDefinition.cDefault ? " (default)" : string.Empty));
                        pParagraph.AddLineBreak();
                    }
                pParagraph.AddLineBreak();
            }
            pParagraph.AddFormattedText("Clearance Groups", MigraDocCore.DocumentObjectModel.TextFormat.Bold);
            pParagraph.AddLineBreak();
            foreach (ClearanceGroup lGroup in cClearanceGroups)
            {
                pParagraph.AddText(lGroup.Name + (lGroup.Description != string.Empty ? ": " + lGroup.Description : string.Empty));
                pParagraph.AddLineBreak();
            }
            pParagraph.AddLineBreak();
            pParagraph.AddFormattedText("Rules", MigraDocCore.DocumentObjectModel.TextFormat.Bold);
            pParagraph.AddLineBreak();
            foreach (Rule lRule in cRules)
            {
                pParagraph.AddText(lRule.Name + ": " + lRule.Group + " to " + lRule.Target + ", at least "
                    + lRule.MinimumClearance.ToString("0.00") + " " + PPLElement.LabelFtOrM.Trim());
                pParagraph.AddLineBreak();
            }
        }
    }
}
