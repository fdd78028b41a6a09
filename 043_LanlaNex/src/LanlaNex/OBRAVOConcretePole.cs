/*
 * Defines a concrete pole that reuses the steel pole's capacity, material and height behaviour and
 * changes only its schema defaults, tree icon and allowed child elements. BuildSchemaConcretePole
 * first builds a full steel pole schema under the "ConcretePole" key and then edits that entry in
 * place. The edits remove the Thickness group, replace the pole code list, retype Class and change
 * several defaults. Each capacity and material call goes straight to the steel pole base.
 */
using System;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    public class PPLConcretePole : OBRAVOSteelPole
    {
        public static String SchemaKeyConcretePole = "ConcretePole";

        public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
              // Passes the call to the steel pole bending capacity calculation unchanged.
              return base.BendingMomentCapacityAtHeight(pLAC, pHeightAGL);
        }

        public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            // Passes the call to the steel pole vertical capacity calculation unchanged.
            return base.VerticalCapacityAtHeight(pLAC, pHeightAGL);
        }

        //
        // used to calc bend moment in pole and fiber stress of OBRAVOSteelPole.
        //
        public override double StructureHeight()
        {
            // Height above ground is the full length minus the embedded part. For example, a
            // length of 480 set 72 deep gives 408.
            return LengthInInches - SettingDepth;
        }

        //
        // Needed to create the FiniteElementModel to simulate the behavior of the pole.
        //
        public override PriteNex.Material BuildMaterial(PriteNex.FiniteElementBase pFEM, double pHeightAGL)
        {
            // The finite element material is built exactly as for the steel pole.
            return base.BuildMaterial(pFEM, pHeightAGL);
        }

        public override String GetSchemaKey()
        {
            return SchemaKeyConcretePole;
        }

        public static void BuildSchemaConcretePole(OBRAVOGridModel pModel)
        {
            // This call must come first, because it creates the entry under the concrete key that
            // the lookup on the next line reads and edits.
            OBRAVOSteelPole.BuildSteelPoleSchema(pModel, SchemaKeyConcretePole);

            OBRAVOGridModel.Object aModel = pModel.cObjects[SchemaKeyConcretePole];

            aModel.RemoveAttrGroup("Thickness");

            aModel.SearchForAttrByName("PoissonsRatio").cDefaultValue = "0.2";

            // SearchForAttrByName results are used here without a null check, so the steel pole
            // schema must already define every attribute named in this method.
            OBRAVOGridModel.Attribute aPoleCode = aModel.SearchForAttrByName("Pole Code");
            aPoleCode.ClearEnumValues();
            aPoleCode.AddEnumValue("NESC");
            aPoleCode.AddEnumValue("GO 95");
            aPoleCode.cDefaultValue = "GO 95";

            OBRAVOGridModel.Attribute aClass = aModel.SearchForAttrByName("Class");
            aClass.cAttrType = OBRAVOGridModel.Attribute.ATTR_TYPE.CONCRETE_POLE_CLASS;
            aClass.cDefaultValue = "Unset";

            // The default is stored as text, formatted by ToString with the current culture.
            aModel.SearchForAttrByName("Modulus of Elasticity").cDefaultValue = (4.35e6).ToString();

            aModel.SearchForAttrByName("Mount").cDefaultValue = "Embedded";

            OBRAVOGridModel.Attribute aClassCP = aModel.SearchForAttrByName("Class");
            aClassCP.cAttrType = OBRAVOGridModel.Attribute.ATTR_TYPE.CONCRETE_POLE_CLASS;
            aClassCP.cDefaultValue = "Unset";

            OBRAVOGridModel.Attribute aTorque = aModel.AddAttrDef("Torque", "Maximum allowable torque", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            aTorque.cDefaultValue = "600";
            aTorque.DisplayedName = "Ultimate Torque (ft-lbs)";
            aTorque.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            aTorque.cFormat = "0.00###E+0";
        }

        public override Int32 ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            // COUNT mode always gets image 90. Otherwise, with two or more versions, the active
            // one gets 91, one under a multi-pole structure gets 90 and any other gets 92. A pole
            // with a single version gets 90.
            if (pMode == DISPLAY_NAME_MODE.COUNT)
            {
                // Alt image
                return 90;
            }

            // Show select image, and plural image, and single image.
            if (VersionsCount > 1)
            {
                if (ActiveVersion)
                {
                    return 91; // select version
                }
                else if (Parent is OBRAVOMultiPoleStructure)
                {
                    return 90; // single; multi-pole
                }
                else
                {
                    return 92; // plural version, not selected, not multi-pole.
                }
            }

            return 90; // single; not multi-pole.
        }

        public PPLConcretePole(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            OBRAVOMain.DebugAssert(this != null);
            // The types added here are the only child element types this pole accepts.
            LegalChildren_Add(typeof(OBRAVOCrossArm));
            LegalChildren_Add(typeof(OBRAVOTransformer));
            LegalChildren_Add(typeof(OBRAVOStreetlight));
            LegalChildren_Add(typeof(OBRAVOInsulator));
            LegalChildren_Add(typeof(OBRAVOJunctionNode));
            LegalChildren_Add(typeof(OBRAVORiser));
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVOAnchor));
            LegalChildren_Add(typeof(OBRAVOEnvironment));
            LegalChildren_Add(typeof(OBRAVONotes)); // OBRAVONotes and derived classes are legal for this object.
            LegalChildren_Add(typeof(OBRAVOLinkedURI)); // OBRAVOLinkedURI and derived classes are legal for this object.
        }
    }
}
