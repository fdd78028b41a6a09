/*
 * Represents a folder node in a catalog tree that holds templates such as poles, spans and
 * environments, plus nested folders. Recursive walks over child folders spread the master or user
 * image index, reset change baselines and search for template types depth-first. Change tracking
 * compares a CRC baseline, taken after storing or on ResetHasChanged, against a freshly computed
 * CRC. Setting HasChanged to true zeroes that baseline, raises one of two static flags chosen by
 * image index, and repeats upward through parent folders. The 3D overrides call a debug assertion
 * with false.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    public class PPLCatalogFolder : OBRAVOElement
    {
        /// <summary>
        /// Shared by every folder; the HasChanged setter raises one of these, and nothing in this
        /// class lowers them again.
        /// </summary>
        public static bool gMasterCatalogHasChanged = false;
        public static bool gUserCatalogHasChanged = false;
        /// <summary>
        /// Baseline checksum compared by HasChanged; the setter zeroes it, so HasChanged then reads
        /// true unless GetCRC(true) itself returns 0.
        /// </summary>
        private int cCRC;

        public static string SchemaKey = "CatalogFolder";
        /// <summary>
        /// 12 marks a master folder and 1 a user folder; HasChanged treats any value other than 12
        /// as user.
        /// </summary>
        public int cImageIndex = 1;
        private string cName = "Catalog Folder";

        /// <summary>
        /// Only the element types registered here can be placed under a folder, and nested folders
        /// are among them.
        /// </summary>
        public PPLCatalogFolder(OBRAVOSchema pSchema) : base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVOCatalogFolder));
            LegalChildren_Add(typeof(OBRAVOWoodPole));
            LegalChildren_Add(typeof(OBRAVOSteelPole));
            LegalChildren_Add(typeof(OBRAVOConcretePole));
            LegalChildren_Add(typeof(OBRAVOCompositePole));
            LegalChildren_Add(typeof(OBRAVOSegmentedPole));
            LegalChildren_Add(typeof(OBRAVOSegment));
            LegalChildren_Add(typeof(OBRAVOAnchor));
            LegalChildren_Add(typeof(OBRAVOCrossArm));
            LegalChildren_Add(typeof(OBRAVOGuyBrace));
            LegalChildren_Add(typeof(OBRAVOInsulator));
            LegalChildren_Add(typeof(OBRAVOTransformer));
            LegalChildren_Add(typeof(OBRAVORiser));
            LegalChildren_Add(typeof(OBRAVOEnvironment));
            LegalChildren_Add(typeof(OBRAVOStreetlight));
            LegalChildren_Add(typeof(OBRAVOSpan));
            LegalChildren_Add(typeof(OBRAVOSpanBundle));
            LegalChildren_Add(typeof(OBRAVOTap));
            LegalChildren_Add(typeof(OBRAVOSpanAddition));
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVORestoration));
            LegalChildren_Add(typeof(OBRAVOWoodPoleDamageOrDecay));
            LegalChildren_Add(typeof(OBRAVOMultiPoleStructure));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
            LegalChildren_Add(typeof(OBRAVOLatticeGroup));
            LegalChildren_Add(typeof(OBRAVOLatticeSection));
            LegalChildren_Add(typeof(OBRAVOMaterial));
        }

        public override void AddMesh3D(
            Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset,
            double pPoleSettingDepth)
        {        
            // Only a debug assertion is raised; no geometry is added to pGroup.
            OBRAVOMain.DebugAssert(false, "Assert Fails", "AddMesh3D", 60);
        }

        public override void AddLabels3D(
            Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset,
            double pPoleSettingDepth)
        {
            OBRAVOMain.DebugAssert(false, "Assert Fails", "AddLabels3D", 61);
        }

        /// <summary>
        /// pCreate is not read; the dialog is shown in either case.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            // The using block disposes the form only after its text box has been read.
            using (OBRAVONewCatalogFolderForm newCatalogFolderForm = new OBRAVONewCatalogFolderForm())
            {
                pParentWindow.SetToolFormPosition(newCatalogFolderForm);
                DialogResult result = newCatalogFolderForm.ShowDialog();
                // Name is overwritten even when the user cancels, so a cancelled dialog still
                // changes it; for example "  Poles " becomes "Poles".
                Name = newCatalogFolderForm.folderNameTextBox.Text.Trim();

                // A name that is empty after trimming turns any result, OK included, into Cancel,
                // but the blank Name stays assigned.
                if (Name.Length < 1)
                {
                    OBRAVOMessageBox.Show("Blank name is not allowed", "Not Allowed");
                    result = DialogResult.Cancel;
                }

                return result;
            }
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        // CatalogFolder must implement this because...well....it doesn't have leaf nodes...
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return cImageIndex;
        }

        // Turn this bad boy yellow...or back to blue
        public void MakeMaster()
        {
            // Walks down through child folders only, so every descendant folder turns master while
            // non-folder children are left as they are.
            cImageIndex = 12;
            foreach( OBRAVOElement tOBRAVOElementA in Children )
            {
                if( tOBRAVOElementA is OBRAVOCatalogFolder )
                {
                    ((OBRAVOCatalogFolder)tOBRAVOElementA).MakeMaster();
                }
            }
        }

        public void MakeUser()
        {
            // Mirror of MakeMaster: resets this folder and all descendant folders to the user
            // index 1.
            cImageIndex = 1;
            foreach (OBRAVOElement tOBRAVOElementA in Children)
            {
                if (tOBRAVOElementA is OBRAVOCatalogFolder)
                {
                    ((OBRAVOCatalogFolder)tOBRAVOElementA).MakeUser();
                }
            }
        }

        public override OBRAVOElement CopyElement()
        {
            OBRAVOElement tOBRAVOElement = base.CopyElement();

            // base.CopyElement builds the copy, and Name is then set on it here.
            OBRAVOMain.DebugAssert(tOBRAVOElement is OBRAVOCatalogFolder, "Assert Fails", "CopyElement", 115);
            ((OBRAVOCatalogFolder)tOBRAVOElement).Name = Name;
            return tOBRAVOElement;
        }

        /// <summary>
        /// Folders have no coordinates, so this returns false and GetRealWorldCoordinateA below
        /// returns 0.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }

        /// <summary>
        /// Registers a grid-model object under SchemaKey with a blue label colour.
        /// </summary>
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            OBRAVOGridModel.Object LObject = new OBRAVOGridModel.Object();
            LObject.cObjectName = OBRAVOCatalogFolder.SchemaKey;
            LObject.cLabelColor = System.Drawing.Color.Blue;
            pModel.cObjects.Add(OBRAVOCatalogFolder.SchemaKey, LObject);
        }

        public string Name
        {
            get
            {
                return cName;
            }
            set
            {
                cName = value;
            }
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            return Name;
        }

        public override double GetRealWorldCoordinateA()
        {
            return 0;
        }

        public override void Serialize(OBRAVOSerializer pSerializer)
        {
            // Remember there are no standalone OBRAVOCatalogFolders to serialize, thus, no filenames to worry about here!
            pSerializer.Exchange("CatalogFolderName", ref cName);
            pSerializer.Exchange("CatalogImageIndex", ref cImageIndex);

            base.Serialize(pSerializer);

            // After storing, the baseline is retaken so HasChanged reads false until the folder's
            // content changes again.
            if (pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING)
            {
                cCRC = GetCRC(true);
            }
        }

        /// <summary>
        /// No check is made for an existing folder of the same name; FindFolder would then return
        /// the earlier one.
        /// </summary>
        public OBRAVOCatalogFolder                                 AddFolder(string pFolderName)
        {
            OBRAVOCatalogFolder                                    retVal;

            retVal = new OBRAVOCatalogFolder(Schema);

            retVal.Name = pFolderName;

            // Setting Parent lets HasChanged on the new folder reach this one and its ancestors.
            retVal.Parent = this;
            retVal.TreeNodeExpanded = false; // Register in the logbook...we want it to show up as 'new'
            Children.Add(retVal);
            
            return retVal;
        }

        /// <summary>
        /// Searches direct children only, with a case-sensitive string comparison, and returns the
        /// first match or null.
        /// </summary>
        public OBRAVOCatalogFolder FindFolder(string pFolderName)
        {
            foreach( OBRAVOElement tOBRAVOElementA in Children )
            {
                if( tOBRAVOElementA is OBRAVOCatalogFolder )
                {
                    OBRAVOCatalogFolder tOBRAVOCatalogFolderA = (OBRAVOCatalogFolder)tOBRAVOElementA;

                    if (tOBRAVOCatalogFolderA.Name == pFolderName)
                    {
                        return tOBRAVOCatalogFolderA;
                    }
                }
            }

            return null;
        }

        public bool ContainsPoleTemplates()
        {

            return TestContainsPoleTemplates(this);

        }
        /// <summary>
        /// Depth-first search that stops at the first OBRAVOPole at any depth; for example, Root
        /// &gt; Folder A &gt; pole returns true through the recursive call for Folder A.
        /// </summary>
        private bool TestContainsPoleTemplates(OBRAVOCatalogFolder pFolder)
        {
            foreach (OBRAVOElement tPPLELementB in pFolder.Children)
            {
                // A pole child is tested before any folder child, so a pole found at this level
                // ends the search without descending further.
                if (tPPLELementB is OBRAVOPole)
                {
                    return true;
                }

                if (tPPLELementB is OBRAVOCatalogFolder)
                {
                    OBRAVOCatalogFolder tOBRAVOCatalogFolderA = (OBRAVOCatalogFolder)tPPLELementB;

                    if (TestContainsPoleTemplates(tOBRAVOCatalogFolderA) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Public entry point; starts the recursive span search at this folder.
        /// </summary>
        public bool ContainsSpanTemplates()
        {

            return TestContainsSpanTemplates(this);

        }

        /// <summary>
        /// Same depth-first walk as the pole test, looking for OBRAVOSpan instead.
        /// </summary>
        private bool TestContainsSpanTemplates(OBRAVOCatalogFolder pFolder)
        {
            foreach (OBRAVOElement tPPLELementB in pFolder.Children)
            {
                if (tPPLELementB is OBRAVOSpan )
                {
                    return true;
                }

                if (tPPLELementB is OBRAVOCatalogFolder)
                {
                    OBRAVOCatalogFolder tOBRAVOCatalogFolderA = (OBRAVOCatalogFolder)tPPLELementB;

                    if (TestContainsSpanTemplates(tOBRAVOCatalogFolderA) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Public entry point; starts the recursive environment search at this folder.
        /// </summary>
        public bool ContainsLoadCaseTemplates()
        {

            return TestContainsLoadCaseTemplates(this);

        }

        /// <summary>
        /// Load-case templates are stored as OBRAVOEnvironment elements, so that is the type
        /// searched for here.
        /// </summary>
        private bool TestContainsLoadCaseTemplates (OBRAVOCatalogFolder pFolder)
        {
            foreach (OBRAVOElement tPPLELementB in pFolder.Children)
            {
                if (tPPLELementB is OBRAVOEnvironment )
                {
                    return true;
                }

                if (tPPLELementB is OBRAVOCatalogFolder)
                {
                    OBRAVOCatalogFolder tOBRAVOCatalogFolderA = (OBRAVOCatalogFolder)tPPLELementB;

                    if (TestContainsLoadCaseTemplates(tOBRAVOCatalogFolderA) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool HasChanged
        {
            get
            {
                // Each read recomputes GetCRC(true), so this getter costs a full checksum pass.
                return cCRC != GetCRC(true);
            }
            set
            {
                // Assigning false has no effect; only ResetHasChanged, or storing through
                // Serialize, clears the changed state.
                if ((value))
                {
                    
                    // Each folder picks the flag from its own image index, so a user folder under
                    // a master parent raises both flags as the change climbs the tree.
                    if (cImageIndex == 12)
                        gMasterCatalogHasChanged = true;
                    else
                        gUserCatalogHasChanged = true;

                    // A zeroed baseline makes the getter report a change; for example, with a
                    // stored CRC of 4711, HasChanged reads true afterwards unless GetCRC returns
                    // 0.
                    cCRC = 0;

                    // Propagate the change to any parent folders
                    if (Parent is OBRAVOCatalogFolder)
                    {
                        ((OBRAVOCatalogFolder)Parent).HasChanged = value;
                    }
                }
            }
        }

        public void     ResetHasChanged()
        {
            // Child folders get their baselines reset first, then this folder's own CRC is taken,
            // working bottom-up.
            foreach(OBRAVOElement tOBRAVOElementA in Children )
            {
                if( tOBRAVOElementA is OBRAVOCatalogFolder )
                {
                    ((OBRAVOCatalogFolder)tOBRAVOElementA).ResetHasChanged();
                }
            }
            cCRC = GetCRC(true);
        }

        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Execution continues after the assertion, so with pIncludeChildren the result is
            // still the sum of the children's areas.
            OBRAVOMain.DebugAssert(false, "Assert Fails", "ProjectedWindArea", 302);

            double retVal = 0;     // lb-sqft

            if (pIncludeChildren)
            {
                foreach (OBRAVOElement tOBRAVOElementA in Children)
                {
                    retVal += tOBRAVOElementA.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }

            return retVal;
        }

        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Both arguments must be non-null before anything is filled in.
            if (pElementInfo == null || pPoleLoadInfo == null) return false;

            pElementInfo.Description = this.DescriptionString;
            pElementInfo.Type =  GetSchemaKey();

            // Returns false on every path, even after Description and Type have been filled in.
            return false;

        }
    }
}
