using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LanteRio;

namespace LanlaNex
{
    public partial class PPLMain
    {
        #region Types

        public enum PPLFolder
        {
            ApplicationData,
            ApplicationDataDockingStates,
            CommonApplicationData,
            MyDocuments,
            PPLPlugins,
            ProgramFiles,
            PRIVATE,
        }

        /// <summary>
        /// The first seven follow the order of the new-pole menus (menu ID minus 100).
        /// </summary>
        public enum POLE_TYPE
        {
            WOOD,
            STEEL,
            CONCRETE,
            COMPOSITE,
            SEGMENTED,
            MULTI_POLE,
            LATTICE,
            GENERIC,
            ANCHORS,
            CONCENTRIC_SET,
            ALL,
        }

        public enum GEO_LOCATION_MODE
        {
            GEO_LOCATION_START,
            GEO_LOCATION_STOP,
            GEO_LOCATION_GET,
            FIELD,
        }

        /// <summary>
        /// A plug-in that knows where the pole stands (GPS, a map) answers through this.
        /// </summary>
        public delegate void GeoLocationEventHandler(GEO_LOCATION_MODE pMode, LandbaseCoordinate pGeoLocation, out bool pUseGeoLocation, ref bool pEnabled, ref string pButtonText);
        public event GeoLocationEventHandler GeoLocationProvider;

        public class EditControlEventArgs : EventArgs
        {
            public enum OPERATION
            {
                ADD_TO_INVENTORY,
                AUTO_GUY,
                DELETE_FROM_INVENTORY,
                DRAG_CATALOG,
                DROP_CATALOG,
                EDIT_ATTRIBUTE,
                GANG_HEIGHT_EDIT,
                NEW_POLE_FROM_TEMPLATE,
                PREVIEW_POLE,
                STUB_POLE_AS_FILE,
                STUB_POLE_AS_VERSION,
                SUBSTITUTE_IN_INVENTORY,
                VERSION_POLE,
            }
        }

        #endregion

        #region Globals

        public static Form cSplashScreen = null;
        public static PPLElement gDraggingElement = null;
        public static string gDraggingElementSource = String.Empty;
        public static bool gHeadless = false;
        public static bool gPreventDoubleLoad = true;
        public static bool gRestart = false;
        public static bool gBulkEditInProgress = false;
        public static bool gSavingCatalog = false;
        public static volatile bool tRequestPoleInfoUpdate = false;
        public static int gCurrentSaveVersion = 0;
        public static int gExceptionLoggingLevel = 0;
        public static bool gAssertionLogging = false;
        public static bool gAllowManualTension = false;
        public static bool gAllowExcelReports = false;
        public static bool gAllowBulkEdit = true;
        public static bool gAllowSteelPoles = true;
        public static bool gAllowCompositePoles = true;
        public static bool gAllowConcretePoles = true;
        public static bool gAllowSegmentedPoles = true;
        public static bool gAllowStubPoleCreation = true;
        public static bool gAllowMultiPoleStructures = true;
        public static bool gAllowLatticeStructures = true;
        public static bool gAllowLegacy = true;
        public static bool gLegacyModeOnly = false;
        public static double gDefaultPoleSegmentLength = 36.0;
        public static bool gInvertMouseWheel = false;
        public static bool gInvertMouseIn3D_X = false;
        public static bool gInvertMouseIn3D_Y = false;
        public static bool gDecimalFeet = false;
        public static bool gAutoLatheNode = false;
        public static bool gAutoLatheBeam = false;
        public static bool gFlatStyle = false;
        public static bool gAssembliesShownInNewAndSubstToolStrip = false;
        public static bool gAutomaticCopyOnItemClick = false;
        public static bool gShowDamageAndDecayMarkersToolStripMenuItem = false;
        public static bool gShowAllAttrsInInfoTip = false;
        public static bool gExpandAllCategoriesInEdit = false;
        public static bool gRememberCategoryInEdit = false;
        public static bool cDemoPreventReportPrint = false;
        public static bool cDemoPreventPoleSave = false;
        public static byte ImageBackgroundColorA = 255;
        public static byte ImageBackgroundColorR = 255;
        public static byte ImageBackgroundColorG = 255;
        public static byte ImageBackgroundColorB = 255;

        public const double NinetyDegreesInRadians = Math.PI / 2;
        public const char CtrlE = (char)5;
        public const char CtrlF = (char)6;
        public const char CtrlU = (char)21;

        /// <summary>
        /// Major, minor and build of the version string, as one number: 5.0.3 gives 503.
        /// </summary>
        public static readonly int cVersionNumberOfThisInstallation = VersionNumberFromString(OCPVERSION.gVersion);
        public static string VersionIdentifier
        {
            get { return OCPVERSION.gVersion; }
        }

        public static bool Headless
        {
            get { return gHeadless; }
        }

        #endregion

        #region Fields

        public Form cParentForm = null;
        public PPLInventoryForm cInventory = null;
        public PPLCatalogManager cCatalogManager = null;
        public OBRAVO3DViewForm c3DView = null;
        public PPL2DViewForm c2DView = null;
        public OBRAVOOverheadViewForm cOverheadView = null;
        public OBRAVODepForm cDEP = null;
        public HeatMapForm cHeatMap = null;
        public OBRAVOPhotoMeasure cPhotoMeasure = null;
        public OBRAVOChartsForm cCharts = null;
        public PPLReportsForm cReports = null;
        public OBRAVOCapacityReport cCapReport = null;
        public PPLSchema cSchema = null;
        public PPLGroundLine cCurrentGroundlineElement = null;
        private PPLGroundLine cSavedGroundlineElement = null;
        private UndoRedoList cSavedUndoList = null;
        private UndoRedoList cSavedRedoList = null;
        private PoleLoadInfo cPoleLoadInfo = null;
        private MruStripMenuInline cMRU = null;
        private ImageList cIconImageList = new ImageList();
        private Thread tLoadThread = null;
        private Thread tCleanTempThread = null;
        private Form cCurrentToolForm = null;
        private bool cPersistToolFormSize = false;
        private bool cFormLoaded = false;
        private bool cDEPactive = false;
        private bool cUpdatingDockingState = false;
        private bool cSingleThreadedMode = false;
        private bool cIdleTimerLocked = false;
        private bool cUpdateLocked = false;
        private bool cViewerMode = false;
        private bool cBuildOBRAVOMainHasBeenRun = false;
        private bool cRunCheckForUpdateTimer = true;
        private bool cUserIsAbleToBecomeAdmin = true;
        private bool cUserIsAbleToBecomeRestricted = true;
        private bool cBatchReportInProgress = false;
        private bool cPrintComplete = false;
        private int cAutoSaveInterval = 0;
        private int cAutoSaveCountdown = 0;
        private int ReportingImageNum = 0;
        private object cBeforeEventParams = null;
        private List<Stream> cStreamCollection = null;
        private string cCurrentKey = String.Empty;
        private string cLoadedPolePathBatch = String.Empty;
        private readonly string cGalrovik = "GALROVIK";
        private readonly string cDefaultEnvironmentRootPath = @"\OsmosePPL\DefaultEnvironment\";
        public string femAuthKey = "UNKEYED";

        public const string CFSTR_FILEDESCRIPTORW = "FileGroupDescriptorW";
        public const string CFSTR_FILECONTENTS = "FileContents";
        public const string CFSTR_PERFORMEDDROPEFFECT = "Performed DropEffect";

        #endregion

        #region Properties

        /// <summary>
        /// False once the key check in BuildPPLMain (or a later registration check) has failed.
        /// </summary>
        public bool Loaded
        {
            get { return cLoaded; }
        }

        public bool ViewerMode
        {
            get { return cViewerMode; }
        }

        /// <summary>
        /// 7414 starts the program as the viewer.
        /// </summary>
        public void SetMode(int pMode)
        {
            cViewerMode = (pMode == 7414);
        }

        public bool SingleThreadedMode
        {
            get { return cSingleThreadedMode; }
            set { cSingleThreadedMode = value; }
        }

        public bool AutoSummary
        {
            get { return autoSummary.Checked; }
            set { autoSummary.Checked = value; }
        }

        public PoleLoadInfo CurrentPoleLoadInfo
        {
            get { return cPoleLoadInfo; }
            set { cPoleLoadInfo = value; }
        }

        /// <summary>
        /// The path of the pole being edited, shown in the status bar (the program's title
        /// follows it), and entered in the recent-files list.
        /// </summary>
        public string LoadedPolePath
        {
            get { return cLoadedPolePath; }
            set
            {
                cLoadedPolePath = value;
                toolStripStatusLabelFileName.Text = (value == String.Empty) ? "O-Calc® Pro" : value;
                if ((cMRU != null) && (value != String.Empty))
                {
                    cMRU.AddFile(value);
                }
            }
        }

        public string LoadedPolePathBatch
        {
            get { return cLoadedPolePathBatch; }
            set { cLoadedPolePathBatch = value; }
        }

        public string ReportingLoadedPolePath
        {
            get { return cReportingLoadedPolePath; }
            set { cReportingLoadedPolePath = value; }
        }

        public int VersionNumberOfThisInstallation
        {
            get { return cVersionNumberOfThisInstallation; }
        }

        public ImageList IconImageList
        {
            get { return cIconImageList; }
        }

        public Color MeasurementColor
        {
            get { return Color.FromArgb(GetRegistryValueInt("Measurement", "Color", Color.Yellow.ToArgb())); }
        }

        public double MeasurementFontSize
        {
            get
            {
                if (cMeasurementFontSize < 0)
                {
                    cMeasurementFontSize = GetRegistryValueDouble("Measurement", "FontSize", 10.0);
                }
                return cMeasurementFontSize;
            }
        }

        #endregion

        #region Diagnostics

        public static void DebugAssert(bool pCondition, string pMessage = "Assert Fails", string pMethod = "", int pLine = 0)
        {
            if (pCondition) return;
            System.Diagnostics.Debug.WriteLine("Assert: " + pMessage + " " + pMethod + " " + pLine.ToString());
            if (gAssertionLogging)
            {
                WriteLog("Assert: " + pMessage + " in " + pMethod + " line " + pLine.ToString() + Environment.NewLine + Environment.StackTrace);
            }
        }

        public static void DebugFail(string pMessage, string pMethod = "", int pLine = 0)
        {
            DebugAssert(false, pMessage, pMethod, pLine);
        }

        /// <summary>
        /// Level 0 keeps exceptions to the debug output; any higher level also writes them to
        /// OsmosePPL\Exceptions.log in the user's application data.
        /// </summary>
        public static void LogException(Exception pException)
        {
            System.Diagnostics.Debug.WriteLine(pException.ToString());
            if (gExceptionLoggingLevel > 0)
            {
                WriteLog(pException.ToString());
            }
        }

        private static void WriteLog(string pText)
        {
            try
            {
                string lPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OsmosePPL");
                Directory.CreateDirectory(lPath);
                File.AppendAllText(Path.Combine(lPath, "Exceptions.log"), DateTime.Now.ToString("s") + " " + pText + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the message loop run, so a control repaints while a long job works on the UI
        /// thread.
        /// </summary>
        public static void DoEvents(object pCaller = null)
        {
            Application.DoEvents();
        }

        #endregion

        #region Units and versions

        public static double DegreesToRadians(double pDegrees)
        {
            return PPLGridModel.Attribute.DegreesToRadians(pDegrees);
        }

        private static readonly Regex cFeetInchesYards = new Regex(
            @"(?<num>\d+(\.\d+)?(\s+\d+/\d+)?|\d+/\d+|\.\d+)\s*(?<unit>yds?|yards?|y|ft|feet|'|in|inches|""|)",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// True when the text is a length written with a unit mark: 5' 6", 30 1/2", 2 yd, 12ft.
        /// </summary>
        public static bool IsFeetInchesYards(string pText)
        {
            if (String.IsNullOrWhiteSpace(pText)) return false;
            string lText = pText.Trim();
            return Regex.IsMatch(lText, @"^[\d\s./]*\d\s*(yds?|yards?|y|ft|feet|'|in|inches|"")(\s*[\d\s./]*\d\s*(in|inches|""|))?$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Sums each number times its unit; a bare number after a feet or yards part is inches,
        /// so 5' 6 is 66. Throws FormatException for any other text.
        /// </summary>
        public static double ParseFeetInchesYardsToInches(string pText)
        {
            if (!IsFeetInchesYards(pText)) throw new FormatException("Not a feet, inches or yards value: " + pText);
            double lInches = 0;
            foreach (Match lMatch in cFeetInchesYards.Matches(pText))
            {
                double lValue = 0;
                foreach (string lPart in lMatch.Groups["num"].Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (lPart.Contains("/"))
                    {
                        string[] lFraction = lPart.Split('/');
                        lValue += Double.Parse(lFraction[0], System.Globalization.CultureInfo.InvariantCulture) / Double.Parse(lFraction[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        lValue += Double.Parse(lPart, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                string lUnit = lMatch.Groups["unit"].Value.ToLower();
                if (lUnit.StartsWith("y")) lInches += lValue * 36;
                else if ((lUnit == "'") || lUnit.StartsWith("f")) lInches += lValue * 12;
                else lInches += lValue;
            }
            return lInches;
        }

        public static double ParseFeetInchesYardsToFeet(string pText)
        {
            return ParseFeetInchesYardsToInches(pText) / 12.0;
        }

        /// <summary>
        /// The colour of a fraction of capacity in the user's visualization scheme (026's
        /// Colorizer, which works in percent).
        /// </summary>
        public static Color GetColorFromPercentZeroToOne(double pPercent)
        {
            return PriteNex.Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(pPercent * 100));
        }

        private static int VersionNumberFromString(string pVersion)
        {
            string[] lParts = pVersion.Split('.');
            return Convert.ToInt32(lParts[0]) * 100 + Convert.ToInt32(lParts[1]) * 10 + Convert.ToInt32(lParts[2]);
        }

        #endregion

        #region Structure

        /// <summary>
        /// The structure being edited: the version under the groundline marked active, else the
        /// first one; null with no pole loaded.
        /// </summary>
        public PPLPole GetMainStructure()
        {
            if (cCurrentGroundlineElement == null) return null;
            PPLPole lFirst = null;
            foreach (PPLElement lChild in cCurrentGroundlineElement.Children)
            {
                PPLPole lPole = lChild as PPLPole;
                if (lPole == null) continue;
                if (lPole.ActiveVersion) return lPole;
                if (lFirst == null) lFirst = lPole;
            }
            return lFirst;
        }

        /// <summary>
        /// The pole being edited: the main structure, or in a multi-pole structure its active leg
        /// (else its first), null while it has no leg.
        /// </summary>
        public PPLPole GetPole()
        {
            PPLMultiPoleStructure lMulti = GetMainStructure() as PPLMultiPoleStructure;
            if (lMulti == null) return GetMainStructure();
            return lMulti.GetActiveLeg() ?? lMulti.Legs.Find(l => true);
        }

        /// <summary>
        /// Makes pPole the one active version; the others stay in the file, inactive.
        /// </summary>
        public void SetActiveVersion(PPLPole pPole)
        {
            if ((cCurrentGroundlineElement == null) || (pPole == null)) return;
            foreach (PPLElement lChild in cCurrentGroundlineElement.Children)
            {
                if (lChild is PPLPole)
                {
                    ((PPLPole)lChild).ActiveVersion = (lChild == pPole);
                }
            }
            CurrentPoleLoadInfo = null;
            if (!cUpdateLocked)
            {
                FillEnvironmentCombo();
                RebuildAllDisplays();
                KickIdleTimer();
            }
        }

        public PPLPole MakePole(POLE_TYPE pType)
        {
            switch (pType)
            {
                case POLE_TYPE.WOOD: return new PPLWoodPole(cSchema);
                case POLE_TYPE.STEEL: return new PPLSteelPole(cSchema);
                case POLE_TYPE.CONCRETE: return new PPLConcretePole(cSchema);
                case POLE_TYPE.COMPOSITE: return new PPLCompositePole(cSchema);
                case POLE_TYPE.SEGMENTED: return new PPLSegmentedPole(cSchema);
                case POLE_TYPE.MULTI_POLE: return new PPLMultiPoleStructure(cSchema);
                case POLE_TYPE.LATTICE: return new PPLLatticeStructure(cSchema);
                default:
                    DebugFail("Unexpected pole type", "MakePole");
                    return null;
            }
        }

        public bool HasDamageElements(PPLElement pElem)
        {
            if (pElem == null) return false;
            if (pElem is PPLWoodPoleDamageOrDecay) return true;
            foreach (PPLElement lChild in pElem.Children)
            {
                if (HasDamageElements(lChild)) return true;
            }
            return false;
        }

        public bool HasClearanceElements(PPLElement pElem)
        {
            if (pElem == null) return false;
            if (pElem is PPLClearance) return true;
            foreach (PPLElement lChild in pElem.Children)
            {
                if (HasClearanceElements(lChild)) return true;
            }
            return false;
        }

        /// <summary>
        /// Gives every clearance under pElem its sags for the load case.
        /// </summary>
        public void InitializeClearanceElements(PPLElement pElem, LoadAnalysisConstants pLAC)
        {
            if (pElem == null) return;
            if (pElem is PPLClearance) ((PPLClearance)pElem).SetSags(pLAC);
            foreach (PPLElement lChild in pElem.Children)
            {
                InitializeClearanceElements(lChild, pLAC);
            }
        }

        #endregion

        #region Calculation

        /// <summary>
        /// Asks for the capacity of the pole under the current load case. The worker thread
        /// computes it; in single-threaded mode it is computed here.
        /// </summary>
        public void UpdateCapacitySummary()
        {
            if (cSingleThreadedMode)
            {
                UpdateCapacitySummaryBlocking();
                return;
            }
            if (cCapReport != null) cCapReport.SignalCalculating();
            tRequestPoleInfoUpdate = true;
        }

        public void UpdateCapacitySummaryAndKillTimer()
        {
            idleTimer.Stop();
            UpdateCapacitySummary();
        }

        public void UpdateCapacitySummaryBlocking()
        {
            CurrentPoleLoadInfo = ComputePoleLoadInfo();
            UpdateCapacitySummaryView();
        }

        /// <summary>
        /// Shows CurrentPoleLoadInfo in the capacity panel, the views and the reports pane.
        /// </summary>
        public void UpdateCapacitySummaryView()
        {
            if (cCapReport == null) return;
            if (CurrentPoleLoadInfo == null)
            {
                cCapReport.SignalRecalculationNeeded();
            }
            else
            {
                cCapReport.ShowPoleCapacityUtilization(CurrentPoleLoadInfo);
                cCapReport.Ready();
            }
            Rebuild3DDisplay();
            DoRebuildDisplays();
            if (cReports != null) cReports.SetAvailableReports(CurrentPoleLoadInfo);
        }

        private PoleLoadInfo ComputePoleLoadInfo()
        {
            PPLPole lPole = GetMainStructure();
            PPLEnvironment lEnvironment = null;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { lEnvironment = toolStripComboBoxActiveLoadCase.SelectedItem as PPLEnvironment; }));
            }
            else
            {
                lEnvironment = toolStripComboBoxActiveLoadCase.SelectedItem as PPLEnvironment;
            }
            if ((lPole == null) || (lEnvironment == null)) return null;
            lock (cCurrentGroundlineElement)
            {
                return lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnvironment));
            }
        }

        /// <summary>
        /// The worker: computes the pole each time tRequestPoleInfoUpdate is raised, until
        /// KillWorkerThreads. The interaction timer shows the result on the UI thread.
        /// </summary>
        private void CalculatePoleInfoThread()
        {
            while (tThreadRunning)
            {
                if (tRequestPoleInfoUpdate)
                {
                    tRequestPoleInfoUpdate = false;
                    try
                    {
                        CurrentPoleLoadInfo = ComputePoleLoadInfo();
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Removes the editor's temporary images left from earlier runs (older than a day).
        /// </summary>
        private void CleanTempThread()
        {
            try
            {
                foreach (string lFile in Directory.GetFiles(Path.GetTempPath(), "PPLTempImage*.*"))
                {
                    if (!tThreadRunning) return;
                    if (File.GetLastWriteTime(lFile) < DateTime.Now.AddDays(-1))
                    {
                        FileDelete(lFile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public void KillWorkerThreads()
        {
            tThreadRunning = false;
            foreach (Thread lThread in new Thread[] { tLoadThread, tCleanTempThread })
            {
                if ((lThread != null) && !lThread.Join(2000))
                {
                    lThread.Abort();
                }
            }
            tLoadThread = null;
            tCleanTempThread = null;
        }

        /// <summary>
        /// The schematic and the heat map follow the structure and its last result.
        /// </summary>
        public void DoRebuildDisplays()
        {
            if (cInventory == null) return;
            c2DView.poleSideView1.SceneToRender = cCurrentGroundlineElement;
            c2DView.poleSideView1.Invalidate();
            cOverheadView.Invalidate(true);
            cHeatMap.ShowHeatMap(CurrentPoleLoadInfo);
        }

        public void RebuildInventory()
        {
            if ((cInventory == null) || (cCurrentGroundlineElement == null)) return;
            cInventory.SaveExpansionState();
            cInventory.obravoTreeBase1.Nodes.Clear();
            cCurrentGroundlineElement.BuildTreeView(cInventory.obravoTreeBase1.Nodes, PPLElement.DISPLAY_NAME_MODE.INVENTORY, this);
            cInventory.RestoreExpansionState();
        }

        #endregion

        #region New poles

        /// <summary>
        /// Closes the current pole and opens a copy of pTemplate as a new, unsaved pole.
        /// </summary>
        public void NewPoleFromTemplate(PPLPole pTemplate, bool pPromptSave = true)
        {
            if (!AllowEditOperation(EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE)) return;
            if (pPromptSave && !TestAndPromptSave()) return;
            PPLPole lPole = pTemplate.CopyElement() as PPLPole;
            DoClosePole();
            if (cCurrentGroundlineElement == null) cCurrentGroundlineElement = new PPLGroundLine(cSchema);
            lPole.ActiveVersion = true;
            cCurrentGroundlineElement.AddChild(lPole);
            LoadedPolePath = String.Empty;
            PoleCreatedOrVersioned();
        }

        /// <summary>
        /// Adds a copy of pTemplate to the loaded pole as its new active version.
        /// </summary>
        public void NewVersionFromTemplate(PPLPole pTemplate)
        {
            if (!AllowEditOperation(EditControlEventArgs.OPERATION.VERSION_POLE)) return;
            if (cCurrentGroundlineElement == null) return;
            SnapForUndo("New Version", cCurrentGroundlineElement);
            PPLPole lPole = pTemplate.CopyElement() as PPLPole;
            cCurrentGroundlineElement.AddChild(lPole);
            LockUpdate(true);
            SetActiveVersion(lPole);
            LockUpdate(false);
            PoleCreatedOrVersioned();
        }

        public void CreateNewPole(POLE_TYPE pType)
        {
            PPLPole lPole = MakePole(pType);
            if (lPole != null) NewPoleFromTemplate(lPole, false);
        }

        /// <summary>
        /// After a pole or version is made: the pole may be saved and closed, the inventory,
        /// load cases and views show it, and it is calculated.
        /// </summary>
        public void PoleCreatedOrVersioned()
        {
            closePole.Enabled = true;
            savePole.Enabled = closePole.Enabled;
            savePoleAs.Enabled = closePole.Enabled;
            emailPole.Enabled = closePole.Enabled;
            PPLPole lPole = GetMainStructure();
            if (lPole != null) ApplyDefaultEnvironmentIfRequired(lPole);
            RebuildInventory();
            FillEnvironmentCombo();
            RebuildAllDisplays();
            if (c3DView != null) c3DView.ResetCameraPosition();
            CurrentPoleLoadInfo = null;
            KickIdleTimer();
        }

        /// <summary>
        /// Saves to pFileName, or to the loaded file; a pole never saved asks for a name.
        /// </summary>
        public void SavePole(string pFileName)
        {
            if (pFileName == String.Empty) pFileName = LoadedPolePath;
            if (pFileName == String.Empty)
            {
                DoSave(false, false);
                return;
            }
            DoSavePole(pFileName, SaveAsVersion, cCurrentGroundlineElement.ContainsEmbeddedImages, false);
        }

        public void SetPoleImagesWithoutLoad(StringCollection pImagePaths)
        {
            PPLPole lPole = GetPole();
            if (lPole == null) return;
            lPole.cImages.Clear();
            foreach (string lPath in pImagePaths)
            {
                lPole.cImages.AddImagePath(lPath);
            }
        }

        /// <summary>
        /// Shows the pole's photos, with their measurement marks, in the measuring window.
        /// </summary>
        public void LoadImagesForMeasurement(PPLPole pPole)
        {
            if (cPhotoMeasure == null) return;
            cPhotoMeasure.Reset();
            foreach (PPLPole.PoleImageSet.PoleImage lImage in pPole.cImages.cImages)
            {
                PPL_CorvusImageViewer.CorvusImageData lData = new PPL_CorvusImageViewer.CorvusImageData();
                lData.cImagePath = lImage.cImagePath;
                lData.cEmbeddedImage = lImage.cEmbedded;
                if (lImage.cDecorations != null)
                {
                    lData.cDecorations = new List<PPL_CorvusImageViewer.CorvusImageData.Decoration>();
                    foreach (PPLPole.PoleImageSet.PoleImage.Decoration lMark in lImage.cDecorations)
                    {
                        PPL_CorvusImageViewer.CorvusImageData.Decoration lDecoration = new PPL_CorvusImageViewer.CorvusImageData.Decoration();
                        lDecoration.cColor = MeasurementColor;
                        lDecoration.cFontSize = MeasurementFontSize;
                        lDecoration.cExternalId = lMark.cId;
                        lDecoration.cText = lMark.cText;
                        lDecoration.cPoints = lMark.IsLine()
                            ? new PointF[] { new PointF((float)lMark.cPoint1_X, (float)lMark.cPoint1_Y), new PointF((float)lMark.cPoint2_X, (float)lMark.cPoint2_Y) }
                            : new PointF[] { new PointF((float)lMark.cPoint1_X, (float)lMark.cPoint1_Y) };
                        lData.cDecorations.Add(lDecoration);
                    }
                }
                lData.LoadCalibrationPoints();
                cPhotoMeasure.corvusImageControl1.AddImage(lData);
            }
        }

        /// <summary>
        /// Gives the pole the photos in pImagePaths, after the ones it has when pAppend (else in
        /// their place), and shows them for measuring when pLoadForMeasurement.
        /// </summary>
        public void AssociatePoleImages(StringCollection pImagePaths, bool pAppend, bool pLoadForMeasurement, bool pSnapForUndo)
        {
            PPLPole lPole = GetPole();
            if (lPole == null) return;
            if (pSnapForUndo) SnapForUndo("Pole Images", lPole);
            if (!pAppend) lPole.cImages.Clear();
            foreach (string lPath in pImagePaths)
            {
                lPole.cImages.AddImagePath(lPath);
            }
            if (pLoadForMeasurement) LoadImagesForMeasurement(lPole);
        }

        private static readonly string[] cImageExtensions = { ".JPG", ".JPEG", ".PNG", ".BMP", ".GIF", ".TIF", ".TIFF" };

        /// <summary>
        /// Photo files dropped on the measuring window join the loaded pole, unless the window is
        /// read-only (the viewer).
        /// </summary>
        private void corvusImageControl1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if ((GetPole() == null) || cPhotoMeasure.corvusImageControl1.ReadOnly) return;
            string[] lFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            if ((lFiles != null) && Array.TrueForAll(lFiles, f => Array.IndexOf(cImageExtensions, Path.GetExtension(f).ToUpper()) >= 0))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void corvusImageControl1_DragDrop(object sender, DragEventArgs e)
        {
            string[] lFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            if ((lFiles == null) || (e.Effect == DragDropEffects.None)) return;
            StringCollection lPaths = new StringCollection();
            lPaths.AddRange(lFiles);
            AssociatePoleImages(lPaths, GetPole().cImages.cImages.Count > 0, true, true);
        }

        #endregion

        #region Notifications

        public delegate void BeforeSubstitutionEventHandler(PPLElement pTarget, ref bool pVeto);
        public event BeforeSubstitutionEventHandler BeforeSubstitution;

        public void RaiseBeforeSubstitutionEvent(PPLElement pTarget, ref bool pVeto)
        {
            if (BeforeSubstitution != null) BeforeSubstitution(pTarget, ref pVeto);
        }

        /// <summary>
        /// A grid edit is done: the same follow-up as any other completed edit.
        /// </summary>
        public void EditComplete(List<PPLElement> pElementsEdited, PPLGridModel.Attribute pAttributeEdited)
        {
            SignalEditCompleted((pElementsEdited.Count > 0) ? pElementsEdited[0] : null, pAttributeEdited.cAttrName);
        }

        public void ShowErrors(StringCollection pErrors)
        {
            if (cReports != null) cReports.ShowErrors(this, pErrors, showErrorTabAutomaticallyToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Opens a linked file or address with the program the system gives it.
        /// </summary>
        public void ShowURI(PPLElement pURI)
        {
            if (pURI == null) return;
            try
            {
                System.Diagnostics.Process.Start(pURI.GetValueString("URI"));
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show(ex, "Linked Content");
            }
        }

        /// <summary>
        /// The settings, layouts and default load cases live in OsmosePPL under the user's
        /// application data; it is made on the first start.
        /// </summary>
        private void TestEnvironment()
        {
            try
            {
                Directory.CreateDirectory(GetFolderPath(PPLFolder.ApplicationData) + @"\OsmosePPL");
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// A recent file that is gone leaves the list; any other is opened once the current pole
        /// may be closed.
        /// </summary>
        private void MruItemClicked(int pNumber, string pFileName)
        {
            if (!File.Exists(pFileName))
            {
                PPLMessageBox.Show(pFileName + " was not found.", "Recent Files");
                cMRU.RemoveFile(pNumber);
                return;
            }
            if (TestAndPromptSave())
            {
                LoadPoleFromFile(pFileName, true, true);
            }
        }

        /// <summary>
        /// The 3D view's filter mark: a click clears every filter.
        /// </summary>
        private void pictureBoxFilterApplied_Click(object sender, EventArgs e)
        {
            cInventory.Filtered = false;
            c2DView.poleSideView1.ResetFilter();
            cOverheadView.poleTopView1.ResetFilter();
            Rebuild3DDisplay();
        }

        /// <summary>
        /// Wheel and moves over the main control go on to the 3D view, which acts on them only
        /// when the pointer is over it.
        /// </summary>
        private void OBRAVOMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (c3DView != null) c3DView.pole3Dview1.ExternalMouseWheel(sender, e);
        }

        private void OBRAVOMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (c3DView != null) c3DView.pole3Dview1.ExternalMouseMove(sender, e);
        }

        #endregion

        #region Load cases

        public void SelectLoadCase(PPLEnvironment pEnvironment)
        {
            int lIndex = toolStripComboBoxActiveLoadCase.Items.IndexOf(pEnvironment);
            if ((lIndex > -1) && (toolStripComboBoxActiveLoadCase.SelectedIndex != lIndex))
            {
                toolStripComboBoxActiveLoadCase.SelectedIndex = lIndex;
            }
        }

        public bool IsCurrentLoadCase(PPLEnvironment pEnvironment)
        {
            return (pEnvironment != null) && (toolStripComboBoxActiveLoadCase.SelectedItem == pEnvironment);
        }

        public string CurrentLoadCaseDescription()
        {
            PPLEnvironment lEnvironment = toolStripComboBoxActiveLoadCase.SelectedItem as PPLEnvironment;
            if (lEnvironment == null) return String.Empty;
            return lEnvironment.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
        }

        #endregion

        #region Editing

        /// <summary>
        /// The viewer shows poles; only the full program edits them. pTarget is the element, or the
        /// element type when one is added.
        /// </summary>
        public bool AllowEditOperation(EditControlEventArgs.OPERATION pOperation, object pTarget = null, object pAttribute = null)
        {
            return !cViewerMode;
        }

        /// <summary>
        /// Holds the displays while a batch job switches versions and load cases; releasing
        /// rebuilds them once.
        /// </summary>
        public void LockUpdate(bool pLock)
        {
            bool lWasLocked = cUpdateLocked;
            cUpdateLocked = pLock;
            if (lWasLocked && !pLock)
            {
                FillEnvironmentCombo();
                RebuildAllDisplays();
            }
        }

        /// <summary>
        /// Restarts the idle timer, whose tick recalculates the pole once the user pauses.
        /// While a blocking recalculation holds the timer, only pForce restarts it.
        /// </summary>
        public void KickIdleTimer(bool pForce = false)
        {
            if (cIdleTimerLocked && !pForce) return;
            idleTimer.Stop();
            idleTimer.Interval = cIdleTimerInterval;
            idleTimer.Enabled = true;
            idleTimer.Start();
        }

        /// <summary>
        /// Keeps a copy of the whole structure before a change, so Undo can bring it back.
        /// Repeated edits of one value on one element make one step.
        /// </summary>
        public string SnapForUndo(string pDescription, PPLElement pElement)
        {
            if (cCurrentGroundlineElement == null) return null;
            string lValueName = pDescription + (pElement == null ? String.Empty : pElement.GetHashCode().ToString());
            if ((lValueName == cUndoLastSnappedValueName) && (cUndoList.Count > 0)) return null;
            cUndoLastSnappedValueName = lValueName;
            cUndoList.Push(pDescription, SnapshotStructure());
            cRedoList.Clear();
            SetUndoRedoMenuEnabled();
            return pDescription;
        }

        /// <summary>
        /// Brings the last snapshot back when the change it was taken for is cancelled, without
        /// putting the cancelled state on the redo stack.
        /// </summary>
        public void UndoSkipRedo(string pDescription = null)
        {
            if (cUndoList.Count == 0) return;
            if ((pDescription != null) && (cUndoList.Peek().Key != pDescription)) return;
            string lDescription;
            RestoreStructure(cUndoList.Pop(out lDescription));
        }

        public void Undo()
        {
            if (cUndoList.Count == 0) return;
            string lDescription;
            MemoryStream lSnapshot = cUndoList.Pop(out lDescription);
            cRedoList.Push(lDescription, SnapshotStructure());
            RestoreStructure(lSnapshot);
        }

        public void Redo()
        {
            if (cRedoList.Count == 0) return;
            string lDescription;
            MemoryStream lSnapshot = cRedoList.Pop(out lDescription);
            cUndoList.Push(lDescription, SnapshotStructure());
            RestoreStructure(lSnapshot);
        }

        private MemoryStream SnapshotStructure()
        {
            MemoryStream lStream = new MemoryStream();
            SaveElementToStream(cCurrentGroundlineElement, lStream);
            lStream.Position = 0;
            return lStream;
        }

        private void RestoreStructure(MemoryStream pSnapshot)
        {
            pSnapshot.Position = 0;
            PPLGroundLine lGroundLine = RestoreElementFromStream(pSnapshot) as PPLGroundLine;
            if (lGroundLine == null) return;
            cUndoLastSnappedValueName = String.Empty;
            cCurrentGroundlineElement = lGroundLine;
            CurrentPoleLoadInfo = null;
            if (cInventory != null)
            {
                cInventory.obravoTreeBase1.Nodes.Clear();
                cCurrentGroundlineElement.BuildTreeView(cInventory.obravoTreeBase1.Nodes, PPLElement.DISPLAY_NAME_MODE.INVENTORY, this);
            }
            FillEnvironmentCombo();
            RebuildAllDisplays();
            SetUndoRedoMenuEnabled();
            KickIdleTimer();
        }

        public void SetUndoRedoMenuEnabled()
        {
            undoToolStripMenuItem.Enabled = cUndoList.Count > 0;
            redoToolStripMenuItem.Enabled = cRedoList.Count > 0;
        }

        /// <summary>
        /// An edit has been made through a dialog or the inventory: the displays follow it and
        /// the pole is recalculated once the user pauses.
        /// </summary>
        public void SignalEditCompleted(PPLElement pElement, string pValueName)
        {
            cUndoLastSnappedValueName = String.Empty;
            CurrentPoleLoadInfo = null;
            RebuildAllDisplays();
            KickIdleTimer();
        }

        public void ValueAboutToChange(PPLElement pElement, string pValueName, bool pSnapForUndo, object pNewValue)
        {
            if (pSnapForUndo) SnapForUndo(pValueName, pElement);
        }

        public void ValueHasChanged(PPLElement pElement, bool pRebuild)
        {
            CurrentPoleLoadInfo = null;
            if (pRebuild) RebuildAllDisplays();
            KickIdleTimer();
        }

        /// <summary>
        /// A drag in the 3D view moves one value of an element; the views update as it moves and
        /// the calculation waits for the pause.
        /// </summary>
        public void TrackingHasChanged(PPLElement pElement, string pValueName)
        {
            SnapForUndo(pValueName, pElement);
            CurrentPoleLoadInfo = null;
            DoRebuildDisplays();
            KickIdleTimer();
        }

        public void SetClipboardText(string pText)
        {
            cClipboardValue = pText;
            if (!String.IsNullOrEmpty(pText))
            {
                Clipboard.SetText(pText);
            }
        }

        #endregion

        #region Files

        /// <summary>
        /// Asks to save a changed pole first. False when the user cancels, so the caller stops.
        /// </summary>
        public bool TestAndPromptSave()
        {
            DialogResult lResult;
            return TestAndPromptSave(out lResult);
        }

        public bool TestAndPromptSave(out DialogResult pResult)
        {
            pResult = DialogResult.No;
            if (Headless || cViewerMode || (cUndoList.Count == 0) || (GetMainStructure() == null)) return true;
            pResult = PPLMessageBox.Show("Save changes to the current pole?", "Save Pole", MessageBoxButtons.YesNoCancel);
            if (pResult == DialogResult.Cancel) return false;
            if (pResult == DialogResult.Yes) DoSave(false, false);
            return true;
        }

        /// <summary>
        /// Replaces {POLE}, {POLEPATH}, {POLEFOLDER}, {POLENAME} and {TEMP} in a plug-in's command
        /// line with the loaded pole's file.
        /// </summary>
        public string ReplaceTokens(string pCommand)
        {
            string lPath = LoadedPolePath;
            string lResult = pCommand;
            lResult = lResult.Replace("{POLEPATH}", lPath);
            lResult = lResult.Replace("{POLE}", lPath);
            lResult = lResult.Replace("{POLEFOLDER}", lPath == String.Empty ? String.Empty : Path.GetDirectoryName(lPath));
            lResult = lResult.Replace("{POLENAME}", lPath == String.Empty ? String.Empty : Path.GetFileNameWithoutExtension(lPath));
            lResult = lResult.Replace("{TEMP}", Path.GetTempPath());
            return lResult;
        }

        /// <summary>
        /// Size in pixels of the 3D view images in reports, from the registry (default 800 by
        /// 600).
        /// </summary>
        public Size Get3DImageSize()
        {
            return new Size(GetRegistryValueInt("Reporting", "ImageWidth", 800), GetRegistryValueInt("Reporting", "ImageHeight", 600));
        }

        public static string MakeLegalID(string pSource)
        {
            StringBuilder lBuilder = new StringBuilder();
            foreach (char lChar in pSource)
            {
                if (Char.IsLetterOrDigit(lChar)) lBuilder.Append(lChar);
            }
            return lBuilder.ToString();
        }

        /// <summary>
        /// Five bits a character, most significant first, over the 32 letters and digits that
        /// cannot be misread (no I, O, 0 or 1).
        /// </summary>
        public static string ToBase32String(byte[] pBytes)
        {
            const string lAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            StringBuilder lBuilder = new StringBuilder();
            int lBuffer = 0;
            int lBits = 0;
            foreach (byte lByte in pBytes)
            {
                lBuffer = (lBuffer << 8) | lByte;
                lBits += 8;
                while (lBits >= 5)
                {
                    lBuilder.Append(lAlphabet[(lBuffer >> (lBits - 5)) & 31]);
                    lBits -= 5;
                }
            }
            if (lBits > 0) lBuilder.Append(lAlphabet[(lBuffer << (5 - lBits)) & 31]);
            return lBuilder.ToString();
        }

        /// <summary>
        /// One image for each icon index of the element tree (blank until art is supplied).
        /// </summary>
        private void BuildImageList()
        {
            cIconImageList = new ImageList();
            foreach (object lIndex in Enum.GetValues(typeof(PPLIconPaths.ICON_INDEX)))
            {
                cIconImageList.Images.Add(new Bitmap(16, 16));
            }
        }

        public void HideSplashScreen()
        {
            if ((cSplashScreen != null) && !cSplashScreen.IsDisposed)
            {
                cSplashScreen.Visible = false;
            }
        }

        public static string GetDomainName()
        {
            return Environment.UserDomainName;
        }

        /// <summary>
        /// The status bar text: whether the summary follows edits on its own.
        /// </summary>
        public string GetState()
        {
            return autoSummary.Checked ? "Auto Summary" : "Manual Summary";
        }

        #endregion
    }
}
