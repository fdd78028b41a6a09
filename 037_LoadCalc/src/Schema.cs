/*
 * Bundles a schema's load cases, wood poles, manufactured poles and a reference catalog string
 * into one serialized unit. SaveChildren writes the three collections and then a ReferenceCatalog
 * block, in that order. RestoreChildren must read them in the same order, because each restore
 * only scans forward for its block name.
 */
using System;

namespace LoadCalc
{
    public class Schema : Serializer
    {
        public LoadCaseCollection LoadCases = new LoadCaseCollection();
        public WoodPoleCollection WoodPoles = new WoodPoleCollection();
        public ManufacturedPoleCollection ManufacturedPoles = new ManufacturedPoleCollection();

        public Schema()
        {
            Name = String.Empty;
            StdWoodPoles = String.Empty;
            StdWoodPoles = "ANSI";
        }

        public String Name { get; set; }
        public DateTime Date { get; set; }
        public Guid SchemaID { get; set; }
        public String StdWoodPoles { get; set; }


        /// <summary>
        /// Written as the Base64 attribute. An empty value is omitted by the XML writer and reads
        /// back as empty.
        /// </summary>
        public String cReferenceCatalog = String.Empty;


        public override void SaveChildren(SerializationWriter pWriter)
        {
            LoadCases.Save(pWriter);
            WoodPoles.Save(pWriter);
            ManufacturedPoles.Save(pWriter);

            pWriter.StartBlock("ReferenceCatalog");
            pWriter.SetAttr("Base64", cReferenceCatalog);
            pWriter.EndBlock();
        }

        public override void RestoreChildren(SerializationReader pReader)
        {
            LoadCases.Restore(pReader);

            /* Handle copies after restore */
            foreach (LoadCase lLoadCase in LoadCases)
            {
                // A case naming another case in SameAs takes that case's available spans, drops,
                // equipment and guys. The name is tokenized by TryGet, and an unknown name leaves
                // the case unchanged. This is a single pass, so a case receives whatever the named
                // case holds at the moment it is visited.
                LoadCase lSame;
                if ((lLoadCase.SameAs != null) && (LoadCases.TryGet(lLoadCase.SameAs, out lSame)))
                {
                    lLoadCase.AvaliableSpans = lSame.AvaliableSpans;
                    lLoadCase.AvaliableDrops = lSame.AvaliableDrops;
                    lLoadCase.AvailableEquipment = lSame.AvailableEquipment;
                    lLoadCase.AvailableGuys = lSame.AvailableGuys;
                }
            }

            WoodPoles.Restore(pReader);
            ManufacturedPoles.Restore(pReader);

            // This is the same forward scan the collections use. If no ReferenceCatalog block
            // follows, the XML reader throws at end of input.
            while ((pReader.State != SerializationReader.ReaderState.BlockStart) ||
                    (pReader.BlockName != "ReferenceCatalog"))
            {
                pReader.Read();
            }
            cReferenceCatalog = pReader.GetAttr("Base64");
        }
    }
}
