using System;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using PdfSharpCore.Pdf;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
	public class PPLCompositePole : OBRAVOSteelPole
	{
		public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)

		{
			return base.BendingMomentCapacityAtHeight(pLAC, pHeightAGL);
		}

		public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
		{
			return base.VerticalCapacityAtHeight(pLAC, pHeightAGL);
		}

		#region Constructors

		#region Schema and Defaults

		public static string SchemaKeyCompositePole = "CompositePole";

		/// <summary>
		/// Returns the schema key of the Composite Pole
		/// </summary>
		/// <returns></returns>
		public override string GetSchemaKey() { return SchemaKeyCompositePole; }

		public static void BuildSchemaCompositePole(OBRAVOGridModel pModel)
		{
			// The steel pole schema is built under this key first, then trimmed and given new
			// defaults below. The order matters because the attributes must exist before they are
			// edited.
			OBRAVOSteelPole.BuildSteelPoleSchema(pModel, SchemaKeyCompositePole);

			OBRAVOGridModel.Object lCompositeObj = pModel.cObjects[SchemaKeyCompositePole];

			// The steel pole Thickness attribute group is removed from this schema.
			lCompositeObj.RemoveAttrGroup("Thickness");

			//Update default Attr for Shape and Faces - they are different for Composite Poles.  Can change them.
			OBRAVOGridModel.Attribute lAttrShape = lCompositeObj.SearchForAttrByName("Shape");
			OBRAVOGridModel.Attribute lAttrFaces = lCompositeObj.SearchForAttrByName("Faces");
			lAttrShape.cDefaultValue = "Polygonal";
			lAttrFaces.cDefaultValue = "4";

			//Want to clear the enums after Build Steel Pole is done, since GO 95 wasn't supported for steel poles.
			OBRAVOGridModel.Attribute lPoleCode = lCompositeObj.SearchForAttrByName("Pole Code");
			// Replaces the steel pole list of pole codes instead of appending to it, so this list
			// holds only NESC and GO 95, with GO 95 as the default.
			lPoleCode.ClearEnumValues();
			lPoleCode.AddEnumValue("NESC");
			lPoleCode.AddEnumValue("GO 95");
			lPoleCode.cDefaultValue = "GO 95";
		}

		#endregion

		public PPLCompositePole(OBRAVOSchema pSchema)
			: base(pSchema)
		{
			OBRAVOMain.DebugAssert(this != null);
			LegalChildren_Add(typeof(OBRAVOCrossArm));

			LegalChildren_Add(typeof(OBRAVOTransformer));
			LegalChildren_Add(typeof(OBRAVOStreetlight));
			LegalChildren_Add(typeof(OBRAVOInsulator));
			LegalChildren_Add(typeof(OBRAVOJunctionNode));
			LegalChildren_Add(typeof(OBRAVORiser));
			LegalChildren_Add(typeof(OBRAVOGenericEquipment));
			LegalChildren_Add(typeof(OBRAVOAnchor));
			LegalChildren_Add(typeof(OBRAVOEnvironment));

			LegalChildren_Add(typeof(OBRAVONotes));
			LegalChildren_Add(typeof(OBRAVOLinkedURI));
		}
		#endregion


		/// <summary>
		/// Returns the image index of the composite pole icon
		/// </summary>
		/// <param name="pOBRAVOMain"></param>
		/// <param name="pMode"></param>
		/// <returns></returns>
		public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
		{
			if (pMode == DISPLAY_NAME_MODE.SHOW_NUMBERS_ONLY) return 93;

			if (VersionsCount > 1)
			{ // add the version icon to the standard icon
				if (ActiveVersion) return 94;
				else
				{
					// A non-active version under a multi-pole structure uses the plain pole icon.
					if (Parent is OBRAVOMultiPoleStructure) // MultiElement Display Hack
						return 93;
					return 95;
				}
			}
			else return 93; // just a pole
		}

		/// <summary>
		/// Shows the new element form for this composite pole
		/// </summary>
		/// <param name="pParentWindow"></param>
		/// <param name="pCreate"></param>
		/// <returns></returns>
		public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
		{
			using (OBRAVONewElementForm lForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition(lForm, false);
				lForm.Tag = this;
				// Succeeds only if the form still tags this element type after closing; otherwise
				// it reports Cancel.
				if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is OBRAVOCompositePole)
				{
					return DialogResult.OK;
				}
				else return DialogResult.Cancel;
			}
		}


	} // OBRAVOCompositePole Class

} // end namespace
