/*
 * Models a brace attached to a crossarm, holding the arm and a material flag. It names itself
 * after its parent element and writes a fixed schema key into element info.
 */
using static LanlaNex.ReportItems;
using System;


namespace LanlaNex
{
    public class PPLCrossarmBrace:PPLElement
    {
        public PPLCrossArm cCrossArm;
        public bool cHasMaterial;

        /// <summary>
        /// The base constructor receives null; the crossarm and material flag are kept only in
        /// these fields.
        /// </summary>
        public PPLCrossarmBrace(PPLCrossArm pCrossArm, bool pHasMaterial):base(null)
        {
            cCrossArm = pCrossArm;
            cHasMaterial = pHasMaterial;
        }

        public override String SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE pMode)
        {
            // Uses the parent's name in the same mode, so a parent shown as "Arm 1" gives "Brace -
            // Arm 1".
            return "Brace - " + Parent.DisplayedName(pMode);
        }

        public override String GetSchemaKey()
        {
            return "Crossarm Brace";
        }

        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // If either argument is null, nothing is written.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            pElementInfo.Description = DescriptionString;
            // Type reuses the schema key, so it always reads "Crossarm Brace".
            pElementInfo.Type = GetSchemaKey();

            return false;
        }

        public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
        }

        public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
        }
    }
}
