global using OBRAVOLinkedURI = LanlaNex.PPLLinkedURI;

using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// What a URI met by the program (a QR code, a link) points at.
    /// </summary>
    public enum URI_TYPE { FILE, WEB }

    /// <summary>
    /// A link from an element to a file or web address, stored with the structure. It carries no
    /// load, weight or geometry; the grid edits its URI through CellURI.
    /// </summary>
    public class PPLLinkedURI : PPLElement
    {
        public static string SchemaKey = "LinkedURI";

        public PPLLinkedURI(PPLSchema pSchema)
            : base(pSchema)
        {
        }

        public override string GetSchemaKey()
        {
            return PPLLinkedURI.SchemaKey;
        }

        public static void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object lObj = new PPLGridModel.Object();
            lObj.cObjectName = PPLLinkedURI.SchemaKey;
            lObj.cLabelColor = System.Drawing.Color.LightSteelBlue;

            PPLGridModel.Attribute lAttr = lObj.AddAttrDef("Description", "Description of the link", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cDefaultValue = "Link";

            lAttr = lObj.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cExtensibleEnumSet = "Owners";
            lAttr.cDefaultValue = "<Undefined>";
            lAttr.IncludeWhenSubstituting = false;

            // CellURI shows "Unset" while the value equals this default and "Link" otherwise.
            lAttr = lObj.AddAttrDef("URI", "File path or web address", PPLGridModel.Attribute.ATTR_TYPE.URI, 10);
            lAttr.DisplayedName = "URI";
            lAttr.cDefaultValue = "";
            lAttr.IncludeWhenSubstituting = false;

            // The texts are the ones PPLLinkedURIHelper (042) converts to and from its Viewer_val.
            lAttr = lObj.AddAttrDef("Viewer", "Show the content in the built in viewer or an external program", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            lAttr.AddEnumValue("Built in");
            lAttr.AddEnumValue("External");
            lAttr.cDefaultValue = "External";

            pModel.cObjects.Add(PPLLinkedURI.SchemaKey, lObj);
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            using (PPLNewElementForm lForm = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lForm, false);
                lForm.Tag = this;
                if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is PPLLinkedURI)
                    return DialogResult.OK;
                return DialogResult.Cancel;
            }
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            return DescriptionString;
        }

        /// <summary>
        /// A link has no place on the pole; like a note it sorts below the hardware.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            return -2;
        }
    }
}
