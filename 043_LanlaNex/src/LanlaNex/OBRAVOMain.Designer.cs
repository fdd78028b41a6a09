namespace LanlaNex
{
    partial class PPLMain
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVOMain));
            this.idleTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.newPole = new System.Windows.Forms.ToolStripMenuItem();
            this.woodDistributionPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.steelDistributionPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.concreteDistributionPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compositePoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripSeparator();
            this.segmentedPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiPoleStructureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.latticeStructureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.fromExistingTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentlyLoadedPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFromCatalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useExistingFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadPole = new System.Windows.Forms.ToolStripMenuItem();
            this.savePole = new System.Windows.Forms.ToolStripMenuItem();
            this.savePoleAs = new System.Windows.Forms.ToolStripMenuItem();
            this.closePole = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem31 = new System.Windows.Forms.ToolStripSeparator();
            this.moreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadArchivedPoleFromHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.poleReviewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailPole = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultFileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toNewPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toNewVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPreviewedPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton_Edit = new System.Windows.Forms.ToolStripDropDownButton();
            this.elementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.heightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.referencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAngleReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAngleReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripSeparator();
            this.setElevationReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearElevationReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllReferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripSeparator();
            this.poleImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.removeAllImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCurrentImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllExceptCurrentImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unEmbedImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.printImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printAllImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripSeparator();
            this.currentImageAsPrimaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poleCoordinatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repositionPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.constrainAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.newVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.woodDistributionPoleToolStripVersionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.steelDistributionPoleVersionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.concreteDistributionPoleVersionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.moreStructureTypesVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.compositePoleToolStripVersionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.segmentedPoleNewVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.multiPoleStructureToolVersionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.latticeStructureVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StubPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asANewPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asAPoleVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripDropDownButton();
            this.batchPoleReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customPoleReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportBatchPoleInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.clearanceAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearancesAndViolationsEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.showClearanceRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearanceRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearanceRulesMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportClearanceRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importClearanceRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadCaseComparisonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.strengthReductionCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sagTensionCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tensionTableGeneratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.catalogMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageCatalogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.catalogMaintenanceModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.generalUserLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.restrictedUserLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.administrativeUserLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.viewColorLegendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripSeparator();
            this.miscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadPluginsAndReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installPluginsAndReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.calculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modulusOfElasticityCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aWGReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.concretePoleClassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.soilClassListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rulingSpanCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poleSectionEvaluationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forceSummaryOfSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillMomentTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bulkDataEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanTempFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadLatestInstallerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.photoMeasurementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cVTConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lensCalibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultMeasurementFontSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultMeasurementColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoCreateMeasurementLabelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaExplorerPDFformat = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaExplorerHTMLformat = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpReportingParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpForcesDetailReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpCatalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripSeparator();
            this.finiteElementModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMeshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeBeamSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNodeBeamModelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.themeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.darkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legacyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripSeparator();
            this.flatVisualStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripSeparator();
            this.dViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.birdsEyeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freeFlightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.save3DViewToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.save3DViewToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.print3DViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.setSavedImageSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.updateCapacitySummaryBut = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultDockingLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshAllViewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetAllFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.capacityDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.capacityMeterDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.capacityNumericDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.factorOfSafetyDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripSeparator();
            this.latticeStructureOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoLatheNode = new System.Windows.Forms.ToolStripMenuItem();
            this.autoLatheBeam = new System.Windows.Forms.ToolStripMenuItem();
            this.visualizationColorSchemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redGreenBlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redGreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullSpectrumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.infoTipsAndDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoTipsEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.componentLoadInfoTipsEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.catalogInfoTipsEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.heatMapSegmentTipsEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.heatMapMomentAndLoadDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllAttributesInInfoTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllCategoriesInEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showTBDItemStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsIn3DViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayCameraPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.perspectiveCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orthographicCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalLightSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.labelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelElementsIn3DViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureCursorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDamageAndDecayMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showCompassIn3DViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayWindDirectionArrowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayWindPressureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayHeightsRulerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.heightFilteringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.angleFilteringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.visualizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderDeflectionPathExageratedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderDeflectionGhostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exagerateGhostRadiusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showCapacityUtilizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripSeparator();
            this.renderSweepVisualizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sweepVisualization3DSurfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem29 = new System.Windows.Forms.ToolStripSeparator();
            this.animateSelectedObjectFlashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.show3DViewWhenPoleOpenedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.unitsConventionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metricToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalFeetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backwardCompatMode = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsVersion = new System.Windows.Forms.ToolStripComboBox();
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripSeparator();
            this.enableDisablePromptsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterAvailableReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripSeparator();
            this.miscOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayPoleSavedConfirmationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divideAddMenuItemsByCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showTextAndImagesInInventoryMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invertMouseWheelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invertMouseIn3DXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invertMouseIn3DYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.percentOfSpanTensionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savePoleHistoryArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSaveInetrval = new System.Windows.Forms.ToolStripComboBox();
            this.idleTimerIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assembliesShownInNewAndSubstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setHeightAfterAssemblyDropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doubleBufferImageMeasurementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enable3DHardwareAccelerationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.warnOnKeyboardDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.automaticCopyOnItemClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StubPoleOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stubCreateAsNewPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stubCreateAsVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stubAutoGuyStubPoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showErrorTabAutomaticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movePoleSegmentsTogetherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.managePluginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findmenuItem = new System.Windows.Forms.ToolStripButton();
            this.namedLayoutDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.namedDockingLayoutComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButtonHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.oCalcHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewInformationalVideosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oCalcProWIKIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem32 = new System.Windows.Forms.ToolStripSeparator();
            this.enterOrChangeProductKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.foldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userRootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allUsersRootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camerasAndCVTsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTempFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.catalogFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.catalogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expansionStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxActiveLoadCase = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelWorking = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusUserLevel = new System.Windows.Forms.ToolStripStatusLabel();
            this.structureTypeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.threadInteractionTimer = new System.Windows.Forms.Timer(this.components);
            this.deferredImageLoadTimer = new System.Windows.Forms.Timer(this.components);
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.checkForUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // idleTimer
            // 
            this.idleTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.previewDropDownButton,
            this.toolStripDropDownButton_Edit,
            this.toolsToolStripMenuItem,
            this.toolStripDropDownButton2,
            this.menuOptions,
            this.findmenuItem,
            this.namedLayoutDeleteButton,
            this.namedDockingLayoutComboBox,
            this.toolStripDropDownButtonHelp,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripComboBoxActiveLoadCase});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(804, 27);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newPole,
            this.loadPole,
            this.savePole,
            this.savePoleAs,
            this.closePole,
            this.toolStripMenuItem31,
            this.moreToolStripMenuItem,
            this.toolStripSeparator2,
            this.recentFileMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(38, 24);
            this.toolStripDropDownButton1.Text = "&File";
            this.toolStripDropDownButton1.DropDownOpened += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpened);
            // 
            // newPole
            // 
            this.newPole.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.woodDistributionPoleToolStripMenuItem,
            this.steelDistributionPoleToolStripMenuItem,
            this.concreteDistributionPoleToolStripMenuItem,
            this.compositePoleToolStripMenuItem,
            this.toolStripMenuItem19,
            this.segmentedPoleToolStripMenuItem,
            this.multiPoleStructureToolStripMenuItem,
            this.latticeStructureToolStripMenuItem,
            this.toolStripMenuItem8,
            this.fromExistingTemplateToolStripMenuItem});
            this.newPole.Name = "newPole";
            this.newPole.Size = new System.Drawing.Size(149, 22);
            this.newPole.Text = "&New Pole";
            this.newPole.DropDownOpened += new System.EventHandler(this.newPole_DropDownOpened);
            // 
            // woodDistributionPoleToolStripMenuItem
            // 
            this.woodDistributionPoleToolStripMenuItem.Name = "woodDistributionPoleToolStripMenuItem";
            this.woodDistributionPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.woodDistributionPoleToolStripMenuItem.Text = "&Wood Pole";
            this.woodDistributionPoleToolStripMenuItem.Click += new System.EventHandler(this.woodDistributionPoleToolStripMenuItem_Click);
            // 
            // steelDistributionPoleToolStripMenuItem
            // 
            this.steelDistributionPoleToolStripMenuItem.Name = "steelDistributionPoleToolStripMenuItem";
            this.steelDistributionPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.steelDistributionPoleToolStripMenuItem.Text = "&Steel Pole";
            this.steelDistributionPoleToolStripMenuItem.Click += new System.EventHandler(this.steelDistributionPoleToolStripMenuItem_Click);
            // 
            // concreteDistributionPoleToolStripMenuItem
            // 
            this.concreteDistributionPoleToolStripMenuItem.Name = "concreteDistributionPoleToolStripMenuItem";
            this.concreteDistributionPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.concreteDistributionPoleToolStripMenuItem.Text = "&Concrete Pole";
            this.concreteDistributionPoleToolStripMenuItem.Click += new System.EventHandler(this.concreteDistributionPoleToolStripMenuItem_Click);
            // 
            // compositePoleToolStripMenuItem
            // 
            this.compositePoleToolStripMenuItem.Name = "compositePoleToolStripMenuItem";
            this.compositePoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.compositePoleToolStripMenuItem.Text = "Com&posite Pole";
            this.compositePoleToolStripMenuItem.Click += new System.EventHandler(this.compositePoleToolStripMenuItem_Click);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(194, 6);
            // 
            // segmentedPoleToolStripMenuItem
            // 
            this.segmentedPoleToolStripMenuItem.Name = "segmentedPoleToolStripMenuItem";
            this.segmentedPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.segmentedPoleToolStripMenuItem.Text = "Se&gmented Pole";
            this.segmentedPoleToolStripMenuItem.Click += new System.EventHandler(this.segmentedPoleToolStripMenuItem_Click);
            // 
            // multiPoleStructureToolStripMenuItem
            // 
            this.multiPoleStructureToolStripMenuItem.Name = "multiPoleStructureToolStripMenuItem";
            this.multiPoleStructureToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.multiPoleStructureToolStripMenuItem.Text = "&Multi-Pole Structure";
            this.multiPoleStructureToolStripMenuItem.Click += new System.EventHandler(this.multiPoleStructureToolStripMenuItem_Click);
            // 
            // latticeStructureToolStripMenuItem
            // 
            this.latticeStructureToolStripMenuItem.Name = "latticeStructureToolStripMenuItem";
            this.latticeStructureToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.latticeStructureToolStripMenuItem.Text = "&Lattice Structure";
            this.latticeStructureToolStripMenuItem.Click += new System.EventHandler(this.latticeStructureToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(194, 6);
            // 
            // fromExistingTemplateToolStripMenuItem
            // 
            this.fromExistingTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentlyLoadedPoleToolStripMenuItem,
            this.selectFromCatalogToolStripMenuItem,
            this.useExistingFileToolStripMenuItem});
            this.fromExistingTemplateToolStripMenuItem.Name = "fromExistingTemplateToolStripMenuItem";
            this.fromExistingTemplateToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.fromExistingTemplateToolStripMenuItem.Text = "&From Existing Template";
            this.fromExistingTemplateToolStripMenuItem.DropDownOpened += new System.EventHandler(this.fromExistingTemplateToolStripMenuItem_DropDownOpened);
            // 
            // currentlyLoadedPoleToolStripMenuItem
            // 
            this.currentlyLoadedPoleToolStripMenuItem.Name = "currentlyLoadedPoleToolStripMenuItem";
            this.currentlyLoadedPoleToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.currentlyLoadedPoleToolStripMenuItem.Text = "Use Currently &Loaded Pole";
            this.currentlyLoadedPoleToolStripMenuItem.Click += new System.EventHandler(this.currentlyLoadedPoleToolStripMenuItem_Click);
            // 
            // selectFromCatalogToolStripMenuItem
            // 
            this.selectFromCatalogToolStripMenuItem.Name = "selectFromCatalogToolStripMenuItem";
            this.selectFromCatalogToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.selectFromCatalogToolStripMenuItem.Text = "Select From &Catalog...";
            this.selectFromCatalogToolStripMenuItem.Click += new System.EventHandler(this.selectFromCatalogToolStripMenuItem_Click);
            // 
            // useExistingFileToolStripMenuItem
            // 
            this.useExistingFileToolStripMenuItem.Name = "useExistingFileToolStripMenuItem";
            this.useExistingFileToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.useExistingFileToolStripMenuItem.Text = "From Existing Pole &File...";
            this.useExistingFileToolStripMenuItem.Click += new System.EventHandler(this.useExistingFileToolStripMenuItem_Click);
            // 
            // loadPole
            // 
            this.loadPole.Name = "loadPole";
            this.loadPole.Size = new System.Drawing.Size(149, 22);
            this.loadPole.Text = "&Open Pole...";
            this.loadPole.Click += new System.EventHandler(this.loadPole_Click);
            // 
            // savePole
            // 
            this.savePole.Name = "savePole";
            this.savePole.Size = new System.Drawing.Size(149, 22);
            this.savePole.Text = "&Save Pole";
            this.savePole.Click += new System.EventHandler(this.savePole_Click);
            // 
            // savePoleAs
            // 
            this.savePoleAs.Name = "savePoleAs";
            this.savePoleAs.Size = new System.Drawing.Size(149, 22);
            this.savePoleAs.Text = "Save Pole &As...";
            this.savePoleAs.Click += new System.EventHandler(this.savePoleAs_Click);
            // 
            // closePole
            // 
            this.closePole.Enabled = false;
            this.closePole.Name = "closePole";
            this.closePole.Size = new System.Drawing.Size(149, 22);
            this.closePole.Text = "&Close Pole";
            this.closePole.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem31
            // 
            this.toolStripMenuItem31.Name = "toolStripMenuItem31";
            this.toolStripMenuItem31.Size = new System.Drawing.Size(146, 6);
            // 
            // moreToolStripMenuItem
            // 
            this.moreToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.previewPoleToolStripMenuItem,
            this.loadArchivedPoleFromHistory,
            this.poleReviewerToolStripMenuItem,
            this.emailPole,
            this.setDefaultFileNameToolStripMenuItem});
            this.moreToolStripMenuItem.Name = "moreToolStripMenuItem";
            this.moreToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.moreToolStripMenuItem.Text = "&More Options";
            // 
            // previewPoleToolStripMenuItem
            // 
            this.previewPoleToolStripMenuItem.Name = "previewPoleToolStripMenuItem";
            this.previewPoleToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.previewPoleToolStripMenuItem.Text = "&Preview Pole...";
            this.previewPoleToolStripMenuItem.Click += new System.EventHandler(this.previewPoleToolStripMenuItem_Click);
            // 
            // loadArchivedPoleFromHistory
            // 
            this.loadArchivedPoleFromHistory.Name = "loadArchivedPoleFromHistory";
            this.loadArchivedPoleFromHistory.Size = new System.Drawing.Size(188, 22);
            this.loadArchivedPoleFromHistory.Text = "Open Arc&hived Pole...";
            this.loadArchivedPoleFromHistory.Click += new System.EventHandler(this.loadArchivedPoleFromHistory_Click);
            // 
            // poleReviewerToolStripMenuItem
            // 
            this.poleReviewerToolStripMenuItem.Name = "poleReviewerToolStripMenuItem";
            this.poleReviewerToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.poleReviewerToolStripMenuItem.Text = "Pole Re&viewer";
            this.poleReviewerToolStripMenuItem.Click += new System.EventHandler(this.poleReviewerToolStripMenuItem_Click);
            // 
            // emailPole
            // 
            this.emailPole.Name = "emailPole";
            this.emailPole.Size = new System.Drawing.Size(188, 22);
            this.emailPole.Text = "E-&Mail Pole To...";
            this.emailPole.Click += new System.EventHandler(this.eMailPoleToolStripMenuItem_Click);
            // 
            // setDefaultFileNameToolStripMenuItem
            // 
            this.setDefaultFileNameToolStripMenuItem.Name = "setDefaultFileNameToolStripMenuItem";
            this.setDefaultFileNameToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.setDefaultFileNameToolStripMenuItem.Text = "Set Default File Name";
            this.setDefaultFileNameToolStripMenuItem.Click += new System.EventHandler(this.setDefaultFileNameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(146, 6);
            // 
            // recentFileMenuItem
            // 
            this.recentFileMenuItem.Name = "recentFileMenuItem";
            this.recentFileMenuItem.Size = new System.Drawing.Size(149, 22);
            this.recentFileMenuItem.Text = "Recent Files";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(146, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            // 
            // previewDropDownButton
            // 
            this.previewDropDownButton.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.previewDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.previewDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toNewPoleToolStripMenuItem,
            this.toNewVersionToolStripMenuItem,
            this.openPreviewedPoleToolStripMenuItem,
            this.toolStripMenuItem16,
            this.closeToolStripMenuItem});
            this.previewDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.previewDropDownButton.Name = "previewDropDownButton";
            this.previewDropDownButton.Size = new System.Drawing.Size(61, 24);
            this.previewDropDownButton.Text = "&Preview";
            this.previewDropDownButton.DropDownOpened += new System.EventHandler(this.previewDropDownButton_DropDownOpened);
            // 
            // toNewPoleToolStripMenuItem
            // 
            this.toNewPoleToolStripMenuItem.Name = "toNewPoleToolStripMenuItem";
            this.toNewPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.toNewPoleToolStripMenuItem.Text = "Preview to &New Pole";
            this.toNewPoleToolStripMenuItem.Click += new System.EventHandler(this.previewToNewPoleToolStripMenuItem_Click);
            // 
            // toNewVersionToolStripMenuItem
            // 
            this.toNewVersionToolStripMenuItem.Name = "toNewVersionToolStripMenuItem";
            this.toNewVersionToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.toNewVersionToolStripMenuItem.Text = "Preview to New &Version";
            this.toNewVersionToolStripMenuItem.Click += new System.EventHandler(this.previewToNewVersionToolStripMenuItem_Click);
            // 
            // openPreviewedPoleToolStripMenuItem
            // 
            this.openPreviewedPoleToolStripMenuItem.Name = "openPreviewedPoleToolStripMenuItem";
            this.openPreviewedPoleToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.openPreviewedPoleToolStripMenuItem.Text = "&Open Previewed Pole";
            this.openPreviewedPoleToolStripMenuItem.Click += new System.EventHandler(this.openPreviewedPoleToolStripMenuItem_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(194, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.closeToolStripMenuItem.Text = "&Close Preview";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.previewCloseToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton_Edit
            // 
            this.toolStripDropDownButton_Edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementToolStripMenuItem,
            this.heightToolStripMenuItem,
            this.referencesToolStripMenuItem,
            this.toolStripMenuItem22,
            this.poleImagesToolStripMenuItem,
            this.poleCoordinatesToolStripMenuItem,
            this.repositionPoleToolStripMenuItem,
            this.constrainAllToolStripMenuItem,
            this.toolStripMenuItem14,
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripMenuItem15,
            this.newVersionToolStripMenuItem,
            this.StubPoleToolStripMenuItem});
            this.toolStripDropDownButton_Edit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton_Edit.Image")));
            this.toolStripDropDownButton_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_Edit.Name = "toolStripDropDownButton_Edit";
            this.toolStripDropDownButton_Edit.Size = new System.Drawing.Size(40, 24);
            this.toolStripDropDownButton_Edit.Text = "&Edit";
            this.toolStripDropDownButton_Edit.DropDownOpened += new System.EventHandler(this.toolStripDropDownButton_Edit_DropDownOpened);
            // 
            // elementToolStripMenuItem
            // 
            this.elementToolStripMenuItem.Enabled = false;
            this.elementToolStripMenuItem.Name = "elementToolStripMenuItem";
            this.elementToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.elementToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.elementToolStripMenuItem.Text = "&Element";
            this.elementToolStripMenuItem.Click += new System.EventHandler(this.elementToolStripMenuItem_Click);
            // 
            // heightToolStripMenuItem
            // 
            this.heightToolStripMenuItem.Name = "heightToolStripMenuItem";
            this.heightToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.heightToolStripMenuItem.Text = "&Height";
            this.heightToolStripMenuItem.Click += new System.EventHandler(this.heightToolStripMenuItem_Click);
            // 
            // referencesToolStripMenuItem
            // 
            this.referencesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setAngleReferenceToolStripMenuItem,
            this.clearAngleReferenceToolStripMenuItem,
            this.toolStripMenuItem33,
            this.setElevationReferenceToolStripMenuItem,
            this.clearElevationReferenceToolStripMenuItem,
            this.toolStripMenuItem34,
            this.clearAllReferencesToolStripMenuItem});
            this.referencesToolStripMenuItem.Name = "referencesToolStripMenuItem";
            this.referencesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.referencesToolStripMenuItem.Text = "Reference &Origin";
            // 
            // setAngleReferenceToolStripMenuItem
            // 
            this.setAngleReferenceToolStripMenuItem.Name = "setAngleReferenceToolStripMenuItem";
            this.setAngleReferenceToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.setAngleReferenceToolStripMenuItem.Text = "Set Origin &Angle";
            this.setAngleReferenceToolStripMenuItem.Click += new System.EventHandler(this.setAngleReferenceToolStripMenuItem_Click);
            // 
            // clearAngleReferenceToolStripMenuItem
            // 
            this.clearAngleReferenceToolStripMenuItem.Name = "clearAngleReferenceToolStripMenuItem";
            this.clearAngleReferenceToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.clearAngleReferenceToolStripMenuItem.Text = "&Clear Origin Angle";
            this.clearAngleReferenceToolStripMenuItem.Click += new System.EventHandler(this.clearAngleReferenceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem33
            // 
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            this.toolStripMenuItem33.Size = new System.Drawing.Size(189, 6);
            // 
            // setElevationReferenceToolStripMenuItem
            // 
            this.setElevationReferenceToolStripMenuItem.Name = "setElevationReferenceToolStripMenuItem";
            this.setElevationReferenceToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.setElevationReferenceToolStripMenuItem.Text = "Set Origin &Elevation";
            this.setElevationReferenceToolStripMenuItem.Click += new System.EventHandler(this.setElevationReferenceToolStripMenuItem_Click);
            // 
            // clearElevationReferenceToolStripMenuItem
            // 
            this.clearElevationReferenceToolStripMenuItem.Name = "clearElevationReferenceToolStripMenuItem";
            this.clearElevationReferenceToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.clearElevationReferenceToolStripMenuItem.Text = "C&lear Origin Elevation";
            this.clearElevationReferenceToolStripMenuItem.Click += new System.EventHandler(this.clearElevationReferenceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem34
            // 
            this.toolStripMenuItem34.Name = "toolStripMenuItem34";
            this.toolStripMenuItem34.Size = new System.Drawing.Size(189, 6);
            // 
            // clearAllReferencesToolStripMenuItem
            // 
            this.clearAllReferencesToolStripMenuItem.Name = "clearAllReferencesToolStripMenuItem";
            this.clearAllReferencesToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.clearAllReferencesToolStripMenuItem.Text = "Cle&ar Reference Origin";
            this.clearAllReferencesToolStripMenuItem.Click += new System.EventHandler(this.clearAllReferencesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Size = new System.Drawing.Size(190, 6);
            // 
            // poleImagesToolStripMenuItem
            // 
            this.poleImagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectImagesToolStripMenuItem,
            this.addImagesToolStripMenuItem,
            this.pasteImageToolStripMenuItem,
            this.toolStripMenuItem3,
            this.removeAllImagesToolStripMenuItem,
            this.removeCurrentImageToolStripMenuItem,
            this.removeAllExceptCurrentImageToolStripMenuItem,
            this.unEmbedImagesToolStripMenuItem,
            this.toolStripMenuItem5,
            this.printImageToolStripMenuItem,
            this.printAllImagesToolStripMenuItem,
            this.toolStripMenuItem25,
            this.currentImageAsPrimaryToolStripMenuItem,
            this.reloadImagesToolStripMenuItem});
            this.poleImagesToolStripMenuItem.Name = "poleImagesToolStripMenuItem";
            this.poleImagesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.poleImagesToolStripMenuItem.Text = "Pole &Images";
            this.poleImagesToolStripMenuItem.DropDownOpened += new System.EventHandler(this.poleImagesToolStripMenuItem_DropDownOpened);
            // 
            // selectImagesToolStripMenuItem
            // 
            this.selectImagesToolStripMenuItem.Name = "selectImagesToolStripMenuItem";
            this.selectImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.selectImagesToolStripMenuItem.Text = "Select &Images...";
            this.selectImagesToolStripMenuItem.Click += new System.EventHandler(this.selectImagesToolStripMenuItem_Click);
            // 
            // addImagesToolStripMenuItem
            // 
            this.addImagesToolStripMenuItem.Name = "addImagesToolStripMenuItem";
            this.addImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.addImagesToolStripMenuItem.Text = "&Add Images...";
            this.addImagesToolStripMenuItem.Click += new System.EventHandler(this.addImagesToolStripMenuItem_Click);
            // 
            // pasteImageToolStripMenuItem
            // 
            this.pasteImageToolStripMenuItem.Name = "pasteImageToolStripMenuItem";
            this.pasteImageToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.pasteImageToolStripMenuItem.Text = "&Paste Image";
            this.pasteImageToolStripMenuItem.Click += new System.EventHandler(this.pasteImageToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(247, 6);
            // 
            // removeAllImagesToolStripMenuItem
            // 
            this.removeAllImagesToolStripMenuItem.Name = "removeAllImagesToolStripMenuItem";
            this.removeAllImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.removeAllImagesToolStripMenuItem.Text = "&Remove All Images";
            this.removeAllImagesToolStripMenuItem.Click += new System.EventHandler(this.removeAllImagesToolStripMenuItem_Click);
            // 
            // removeCurrentImageToolStripMenuItem
            // 
            this.removeCurrentImageToolStripMenuItem.Name = "removeCurrentImageToolStripMenuItem";
            this.removeCurrentImageToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.removeCurrentImageToolStripMenuItem.Text = "Remo&ve Current Image";
            this.removeCurrentImageToolStripMenuItem.Click += new System.EventHandler(this.removeCurrentImageToolStripMenuItem_Click);
            // 
            // removeAllExceptCurrentImageToolStripMenuItem
            // 
            this.removeAllExceptCurrentImageToolStripMenuItem.Name = "removeAllExceptCurrentImageToolStripMenuItem";
            this.removeAllExceptCurrentImageToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.removeAllExceptCurrentImageToolStripMenuItem.Text = "Remove All &Except Current Image";
            this.removeAllExceptCurrentImageToolStripMenuItem.Click += new System.EventHandler(this.removeAllExceptCurrentImageToolStripMenuItem_Click);
            // 
            // unEmbedImagesToolStripMenuItem
            // 
            this.unEmbedImagesToolStripMenuItem.Name = "unEmbedImagesToolStripMenuItem";
            this.unEmbedImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.unEmbedImagesToolStripMenuItem.Text = "Un-Embed Images";
            this.unEmbedImagesToolStripMenuItem.Click += new System.EventHandler(this.unEmbedImagesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(247, 6);
            // 
            // printImageToolStripMenuItem
            // 
            this.printImageToolStripMenuItem.Name = "printImageToolStripMenuItem";
            this.printImageToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.printImageToolStripMenuItem.Text = "&Print Current Image";
            this.printImageToolStripMenuItem.Click += new System.EventHandler(this.printImageToolStripMenuItem_Click);
            // 
            // printAllImagesToolStripMenuItem
            // 
            this.printAllImagesToolStripMenuItem.Name = "printAllImagesToolStripMenuItem";
            this.printAllImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.printAllImagesToolStripMenuItem.Text = "Print A&ll Images";
            this.printAllImagesToolStripMenuItem.Click += new System.EventHandler(this.printAllImagesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem25
            // 
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            this.toolStripMenuItem25.Size = new System.Drawing.Size(247, 6);
            // 
            // currentImageAsPrimaryToolStripMenuItem
            // 
            this.currentImageAsPrimaryToolStripMenuItem.Name = "currentImageAsPrimaryToolStripMenuItem";
            this.currentImageAsPrimaryToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.currentImageAsPrimaryToolStripMenuItem.Text = "Current Image as Primary";
            this.currentImageAsPrimaryToolStripMenuItem.Click += new System.EventHandler(this.currentImageAsPrimaryToolStripMenuItem_Click);
            // 
            // reloadImagesToolStripMenuItem
            // 
            this.reloadImagesToolStripMenuItem.Name = "reloadImagesToolStripMenuItem";
            this.reloadImagesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.reloadImagesToolStripMenuItem.Text = "Re&load Images";
            this.reloadImagesToolStripMenuItem.Click += new System.EventHandler(this.reloadImagesToolStripMenuItem_Click);
            // 
            // poleCoordinatesToolStripMenuItem
            // 
            this.poleCoordinatesToolStripMenuItem.Name = "poleCoordinatesToolStripMenuItem";
            this.poleCoordinatesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.poleCoordinatesToolStripMenuItem.Text = "Pole &Coordinates";
            this.poleCoordinatesToolStripMenuItem.Click += new System.EventHandler(this.poleCoordinatesToolStripMenuItem_Click);
            // 
            // repositionPoleToolStripMenuItem
            // 
            this.repositionPoleToolStripMenuItem.Name = "repositionPoleToolStripMenuItem";
            this.repositionPoleToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.repositionPoleToolStripMenuItem.Text = "&Reposition Pole";
            this.repositionPoleToolStripMenuItem.Click += new System.EventHandler(this.repositionPoleToolStripMenuItem_Click);
            // 
            // constrainAllToolStripMenuItem
            // 
            this.constrainAllToolStripMenuItem.Name = "constrainAllToolStripMenuItem";
            this.constrainAllToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.constrainAllToolStripMenuItem.Text = "&Constrain All Elements";
            this.constrainAllToolStripMenuItem.Click += new System.EventHandler(this.constrainAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(190, 6);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(190, 6);
            // 
            // newVersionToolStripMenuItem
            // 
            this.newVersionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.woodDistributionPoleToolStripVersionMenuItem,
            this.steelDistributionPoleVersionMenuItem,
            this.concreteDistributionPoleVersionMenuItem,
            this.toolStripMenuItem18,
            this.moreStructureTypesVersion});
            this.newVersionToolStripMenuItem.Name = "newVersionToolStripMenuItem";
            this.newVersionToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.newVersionToolStripMenuItem.Text = "&New Version";
            this.newVersionToolStripMenuItem.DropDownOpened += new System.EventHandler(this.newVersionToolStripMenuItem_DropDownOpened);
            // 
            // woodDistributionPoleToolStripVersionMenuItem
            // 
            this.woodDistributionPoleToolStripVersionMenuItem.Name = "woodDistributionPoleToolStripVersionMenuItem";
            this.woodDistributionPoleToolStripVersionMenuItem.Size = new System.Drawing.Size(195, 22);
            this.woodDistributionPoleToolStripVersionMenuItem.Text = "&Wood Pole";
            this.woodDistributionPoleToolStripVersionMenuItem.Click += new System.EventHandler(this.woodDistributionVersionToolStripMenuItem_Click);
            // 
            // steelDistributionPoleVersionMenuItem
            // 
            this.steelDistributionPoleVersionMenuItem.Name = "steelDistributionPoleVersionMenuItem";
            this.steelDistributionPoleVersionMenuItem.Size = new System.Drawing.Size(195, 22);
            this.steelDistributionPoleVersionMenuItem.Text = "&Steel Pole";
            this.steelDistributionPoleVersionMenuItem.Click += new System.EventHandler(this.steelDistributionPoleVersionMenuItem_Click);
            // 
            // concreteDistributionPoleVersionMenuItem
            // 
            this.concreteDistributionPoleVersionMenuItem.Name = "concreteDistributionPoleVersionMenuItem";
            this.concreteDistributionPoleVersionMenuItem.Size = new System.Drawing.Size(195, 22);
            this.concreteDistributionPoleVersionMenuItem.Text = "&Concrete Pole";
            this.concreteDistributionPoleVersionMenuItem.Click += new System.EventHandler(this.concreteDistributionPoleVersionMenuItem_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(192, 6);
            // 
            // moreStructureTypesVersion
            // 
            this.moreStructureTypesVersion.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.compositePoleToolStripVersionMenuItem,
            this.segmentedPoleNewVersion,
            this.toolStripMenuItem17,
            this.multiPoleStructureToolVersionItem,
            this.latticeStructureVersionToolStripMenuItem});
            this.moreStructureTypesVersion.Name = "moreStructureTypesVersion";
            this.moreStructureTypesVersion.Size = new System.Drawing.Size(195, 22);
            this.moreStructureTypesVersion.Text = "&More Structure Types...";
            // 
            // compositePoleToolStripVersionMenuItem
            // 
            this.compositePoleToolStripVersionMenuItem.Name = "compositePoleToolStripVersionMenuItem";
            this.compositePoleToolStripVersionMenuItem.Size = new System.Drawing.Size(181, 22);
            this.compositePoleToolStripVersionMenuItem.Text = "Com&posite Pole";
            this.compositePoleToolStripVersionMenuItem.Click += new System.EventHandler(this.coppositePoleToolStripVersionMenuItem_Click);
            // 
            // segmentedPoleNewVersion
            // 
            this.segmentedPoleNewVersion.Name = "segmentedPoleNewVersion";
            this.segmentedPoleNewVersion.Size = new System.Drawing.Size(181, 22);
            this.segmentedPoleNewVersion.Text = "Se&gmented Pole";
            this.segmentedPoleNewVersion.Click += new System.EventHandler(this.segmentedPoleNewVersion_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(178, 6);
            // 
            // multiPoleStructureToolVersionItem
            // 
            this.multiPoleStructureToolVersionItem.Name = "multiPoleStructureToolVersionItem";
            this.multiPoleStructureToolVersionItem.Size = new System.Drawing.Size(181, 22);
            this.multiPoleStructureToolVersionItem.Text = "&Multi-Pole Structure";
            this.multiPoleStructureToolVersionItem.Click += new System.EventHandler(this.multiPoleStructureToolVersionItem_Click);
            // 
            // latticeStructureVersionToolStripMenuItem
            // 
            this.latticeStructureVersionToolStripMenuItem.Name = "latticeStructureVersionToolStripMenuItem";
            this.latticeStructureVersionToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.latticeStructureVersionToolStripMenuItem.Text = "&Lattice Structure";
            this.latticeStructureVersionToolStripMenuItem.Click += new System.EventHandler(this.latticeStructureVersionToolStripMenuItem_Click);
            // 
            // StubPoleToolStripMenuItem
            // 
            this.StubPoleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.asANewPoleToolStripMenuItem,
            this.asAPoleVersionToolStripMenuItem});
            this.StubPoleToolStripMenuItem.Name = "StubPoleToolStripMenuItem";
            this.StubPoleToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.StubPoleToolStripMenuItem.Text = "&Stub Pole";
            this.StubPoleToolStripMenuItem.DropDownOpened += new System.EventHandler(this.StubPoleToolStripMenuItem_DropDownOpened);
            // 
            // asANewPoleToolStripMenuItem
            // 
            this.asANewPoleToolStripMenuItem.Name = "asANewPoleToolStripMenuItem";
            this.asANewPoleToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.asANewPoleToolStripMenuItem.Text = "As a New Pole";
            this.asANewPoleToolStripMenuItem.Click += new System.EventHandler(this.asANewPoleToolStripMenuItem_Click);
            // 
            // asAPoleVersionToolStripMenuItem
            // 
            this.asAPoleVersionToolStripMenuItem.Name = "asAPoleVersionToolStripMenuItem";
            this.asAPoleVersionToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.asAPoleVersionToolStripMenuItem.Text = "As a Pole Version";
            this.asAPoleVersionToolStripMenuItem.Click += new System.EventHandler(this.asAPoleVersionToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchPoleReportToolStripMenuItem,
            this.customPoleReportsToolStripMenuItem,
            this.exportBatchPoleInfoToolStripMenuItem,
            this.toolStripMenuItem9,
            this.clearanceAnalysisToolStripMenuItem,
            this.loadCaseComparisonToolStripMenuItem,
            this.toolStripMenuItem6,
            this.strengthReductionCalculatorToolStripMenuItem,
            this.sagTensionCalculatorToolStripMenuItem,
            this.tensionTableGeneratorToolStripMenuItem,
            this.toolStripMenuItem11,
            this.catalogMaintenanceToolStripMenuItem,
            this.userLevel,
            this.toolStripMenuItem10,
            this.viewColorLegendToolStripMenuItem,
            this.toolStripMenuItem28,
            this.miscToolStripMenuItem,
            this.toolStripMenuItem24,
            this.finiteElementModelToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 24);
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.toolsToolStripMenuItem.DropDownOpened += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpened);
            // 
            // batchPoleReportToolStripMenuItem
            // 
            this.batchPoleReportToolStripMenuItem.Name = "batchPoleReportToolStripMenuItem";
            this.batchPoleReportToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.batchPoleReportToolStripMenuItem.Text = "&Batch Pole Report...";
            this.batchPoleReportToolStripMenuItem.Click += new System.EventHandler(this.batchPoleReportToolStripMenuItem_Click);
            // 
            // customPoleReportsToolStripMenuItem
            // 
            this.customPoleReportsToolStripMenuItem.Name = "customPoleReportsToolStripMenuItem";
            this.customPoleReportsToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.customPoleReportsToolStripMenuItem.Text = "&Custom Pole Reports...";
            this.customPoleReportsToolStripMenuItem.Click += new System.EventHandler(this.customPoleReportsToolStripMenuItem_Click);
            // 
            // exportBatchPoleInfoToolStripMenuItem
            // 
            this.exportBatchPoleInfoToolStripMenuItem.Name = "exportBatchPoleInfoToolStripMenuItem";
            this.exportBatchPoleInfoToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.exportBatchPoleInfoToolStripMenuItem.Text = "&Export Batch Pole Info...";
            this.exportBatchPoleInfoToolStripMenuItem.Click += new System.EventHandler(this.exportBatchPoleInfoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(239, 6);
            // 
            // clearanceAnalysisToolStripMenuItem
            // 
            this.clearanceAnalysisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearancesAndViolationsEditor,
            this.toolStripSeparator9,
            this.showClearanceRulesToolStripMenuItem,
            this.clearanceRulesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.clearanceRulesMaintenanceToolStripMenuItem});
            this.clearanceAnalysisToolStripMenuItem.Name = "clearanceAnalysisToolStripMenuItem";
            this.clearanceAnalysisToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.clearanceAnalysisToolStripMenuItem.Text = "Clearance Anal&ysis...";
            // 
            // ClearancesAndViolationsEditor
            // 
            this.ClearancesAndViolationsEditor.Name = "ClearancesAndViolationsEditor";
            this.ClearancesAndViolationsEditor.Size = new System.Drawing.Size(229, 22);
            this.ClearancesAndViolationsEditor.Text = "Clearances and &Violations";
            this.ClearancesAndViolationsEditor.Click += new System.EventHandler(this.clearancesAndViolationsToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(226, 6);
            // 
            // showClearanceRulesToolStripMenuItem
            // 
            this.showClearanceRulesToolStripMenuItem.Name = "showClearanceRulesToolStripMenuItem";
            this.showClearanceRulesToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.showClearanceRulesToolStripMenuItem.Text = "Show &Clearance Rules";
            this.showClearanceRulesToolStripMenuItem.Click += new System.EventHandler(this.showClearanceRulesToolStripMenuItem_Click);
            // 
            // clearanceRulesToolStripMenuItem
            // 
            this.clearanceRulesToolStripMenuItem.Name = "clearanceRulesToolStripMenuItem";
            this.clearanceRulesToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.clearanceRulesToolStripMenuItem.Text = "&Edit Clearance Rules";
            this.clearanceRulesToolStripMenuItem.Click += new System.EventHandler(this.clearanceRulesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(226, 6);
            // 
            // clearanceRulesMaintenanceToolStripMenuItem
            // 
            this.clearanceRulesMaintenanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportClearanceRulesToolStripMenuItem,
            this.importClearanceRulesToolStripMenuItem});
            this.clearanceRulesMaintenanceToolStripMenuItem.Name = "clearanceRulesMaintenanceToolStripMenuItem";
            this.clearanceRulesMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.clearanceRulesMaintenanceToolStripMenuItem.Text = "Clearance Rules &Maintenance";
            // 
            // exportClearanceRulesToolStripMenuItem
            // 
            this.exportClearanceRulesToolStripMenuItem.Name = "exportClearanceRulesToolStripMenuItem";
            this.exportClearanceRulesToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.exportClearanceRulesToolStripMenuItem.Text = "E&xport Clearance Rules";
            this.exportClearanceRulesToolStripMenuItem.Click += new System.EventHandler(this.exportClearanceRulesToolStripMenuItem_Click);
            // 
            // importClearanceRulesToolStripMenuItem
            // 
            this.importClearanceRulesToolStripMenuItem.Name = "importClearanceRulesToolStripMenuItem";
            this.importClearanceRulesToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.importClearanceRulesToolStripMenuItem.Text = "&Import Clearance Rules";
            this.importClearanceRulesToolStripMenuItem.Click += new System.EventHandler(this.importClearanceRulesToolStripMenuItem_Click);
            // 
            // loadCaseComparisonToolStripMenuItem
            // 
            this.loadCaseComparisonToolStripMenuItem.Name = "loadCaseComparisonToolStripMenuItem";
            this.loadCaseComparisonToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.loadCaseComparisonToolStripMenuItem.Text = "&LoadCase Comparison...";
            this.loadCaseComparisonToolStripMenuItem.Click += new System.EventHandler(this.loadCaseComparisonToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(239, 6);
            // 
            // strengthReductionCalculatorToolStripMenuItem
            // 
            this.strengthReductionCalculatorToolStripMenuItem.Name = "strengthReductionCalculatorToolStripMenuItem";
            this.strengthReductionCalculatorToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.strengthReductionCalculatorToolStripMenuItem.Text = "&Strength Reduction Calculator...";
            this.strengthReductionCalculatorToolStripMenuItem.Click += new System.EventHandler(this.strengthReductionCalculatorToolStripMenuItem_Click);
            // 
            // sagTensionCalculatorToolStripMenuItem
            // 
            this.sagTensionCalculatorToolStripMenuItem.Name = "sagTensionCalculatorToolStripMenuItem";
            this.sagTensionCalculatorToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.sagTensionCalculatorToolStripMenuItem.Text = "&Tension Calculator...";
            this.sagTensionCalculatorToolStripMenuItem.Click += new System.EventHandler(this.sagTensionCalculatorToolStripMenuItem_Click);
            // 
            // tensionTableGeneratorToolStripMenuItem
            // 
            this.tensionTableGeneratorToolStripMenuItem.Name = "tensionTableGeneratorToolStripMenuItem";
            this.tensionTableGeneratorToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.tensionTableGeneratorToolStripMenuItem.Text = "Tension Ta&ble Generator...";
            this.tensionTableGeneratorToolStripMenuItem.Click += new System.EventHandler(this.tensionTableGeneratorToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(239, 6);
            // 
            // catalogMaintenanceToolStripMenuItem
            // 
            this.catalogMaintenanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manageCatalogsToolStripMenuItem,
            this.catalogMaintenanceModeToolStripMenuItem});
            this.catalogMaintenanceToolStripMenuItem.Name = "catalogMaintenanceToolStripMenuItem";
            this.catalogMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.catalogMaintenanceToolStripMenuItem.Text = "Ca&talog Maintenance";
            this.catalogMaintenanceToolStripMenuItem.DropDownOpened += new System.EventHandler(this.catalogMaintenanceToolStripMenuItem_DropDownOpened);
            // 
            // manageCatalogsToolStripMenuItem
            // 
            this.manageCatalogsToolStripMenuItem.Name = "manageCatalogsToolStripMenuItem";
            this.manageCatalogsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.manageCatalogsToolStripMenuItem.Text = "Configure Catalogs";
            this.manageCatalogsToolStripMenuItem.Click += new System.EventHandler(this.manageCatalogsToolStripMenuItem_Click);
            // 
            // catalogMaintenanceModeToolStripMenuItem
            // 
            this.catalogMaintenanceModeToolStripMenuItem.Name = "catalogMaintenanceModeToolStripMenuItem";
            this.catalogMaintenanceModeToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.catalogMaintenanceModeToolStripMenuItem.Text = "Maintenance (Bulk Edit) Mode";
            this.catalogMaintenanceModeToolStripMenuItem.Click += new System.EventHandler(this.catalogMaintenanceModeToolStripMenuItem_Click);
            // 
            // userLevel
            // 
            this.userLevel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generalUserLevel,
            this.restrictedUserLevel,
            this.administrativeUserLevel});
            this.userLevel.Name = "userLevel";
            this.userLevel.Size = new System.Drawing.Size(242, 22);
            this.userLevel.Text = "User &Level";
            // 
            // generalUserLevel
            // 
            this.generalUserLevel.Name = "generalUserLevel";
            this.generalUserLevel.Size = new System.Drawing.Size(151, 22);
            this.generalUserLevel.Text = "&Limited";
            this.generalUserLevel.Click += new System.EventHandler(this.generalUserLevel_Click);
            // 
            // restrictedUserLevel
            // 
            this.restrictedUserLevel.Name = "restrictedUserLevel";
            this.restrictedUserLevel.Size = new System.Drawing.Size(151, 22);
            this.restrictedUserLevel.Text = "&Normal";
            this.restrictedUserLevel.Click += new System.EventHandler(this.restrictedUserLevel_Click);
            // 
            // administrativeUserLevel
            // 
            this.administrativeUserLevel.Name = "administrativeUserLevel";
            this.administrativeUserLevel.Size = new System.Drawing.Size(151, 22);
            this.administrativeUserLevel.Text = "&Administrative";
            this.administrativeUserLevel.Click += new System.EventHandler(this.administrativeUserLevel_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(239, 6);
            // 
            // viewColorLegendToolStripMenuItem
            // 
            this.viewColorLegendToolStripMenuItem.Name = "viewColorLegendToolStripMenuItem";
            this.viewColorLegendToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.viewColorLegendToolStripMenuItem.Text = "View &Color Legend";
            this.viewColorLegendToolStripMenuItem.Click += new System.EventHandler(this.viewColorLegendToolStripMenuItem_Click);
            // 
            // toolStripMenuItem28
            // 
            this.toolStripMenuItem28.Name = "toolStripMenuItem28";
            this.toolStripMenuItem28.Size = new System.Drawing.Size(239, 6);
            // 
            // miscToolStripMenuItem
            // 
            this.miscToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadPluginsAndReportsToolStripMenuItem,
            this.installPluginsAndReportsToolStripMenuItem,
            this.toolStripMenuItem12,
            this.calculatorToolStripMenuItem,
            this.modulusOfElasticityCalculatorToolStripMenuItem,
            this.aWGReferenceToolStripMenuItem,
            this.concretePoleClassToolStripMenuItem,
            this.soilClassListToolStripMenuItem,
            this.rulingSpanCalculatorToolStripMenuItem,
            this.poleSectionEvaluationToolStripMenuItem,
            this.forceSummaryOfSelectionToolStripMenuItem,
            this.fillMomentTableToolStripMenuItem,
            this.bulkDataEditorToolStripMenuItem,
            this.cleanTempFolderToolStripMenuItem,
            this.downloadLatestInstallerToolStripMenuItem,
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem,
            this.toolStripMenuItem7,
            this.photoMeasurementToolStripMenuItem,
            this.schemaExplorerToolStripMenuItem,
            this.dumpReportingParametersToolStripMenuItem,
            this.dumpForcesDetailReportToolStripMenuItem,
            this.dumpCatalogToolStripMenuItem});
            this.miscToolStripMenuItem.Name = "miscToolStripMenuItem";
            this.miscToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.miscToolStripMenuItem.Text = "&Misc...";
            this.miscToolStripMenuItem.DropDownOpened += new System.EventHandler(this.miscToolStripMenuItem_DropDownOpened);
            // 
            // downloadPluginsAndReportsToolStripMenuItem
            // 
            this.downloadPluginsAndReportsToolStripMenuItem.Name = "downloadPluginsAndReportsToolStripMenuItem";
            this.downloadPluginsAndReportsToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.downloadPluginsAndReportsToolStripMenuItem.Text = "Download Plugins and Reports";
            this.downloadPluginsAndReportsToolStripMenuItem.Click += new System.EventHandler(this.downloadPluginsAndReportsToolStripMenuItem_Click);
            // 
            // installPluginsAndReportsToolStripMenuItem
            // 
            this.installPluginsAndReportsToolStripMenuItem.Name = "installPluginsAndReportsToolStripMenuItem";
            this.installPluginsAndReportsToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.installPluginsAndReportsToolStripMenuItem.Text = "Install Plugins and Reports";
            this.installPluginsAndReportsToolStripMenuItem.Click += new System.EventHandler(this.installPluginsAndReportsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(277, 6);
            // 
            // calculatorToolStripMenuItem
            // 
            this.calculatorToolStripMenuItem.Name = "calculatorToolStripMenuItem";
            this.calculatorToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.calculatorToolStripMenuItem.Text = "&Calculator";
            this.calculatorToolStripMenuItem.Click += new System.EventHandler(this.calculatorToolStripMenuItem_Click);
            // 
            // modulusOfElasticityCalculatorToolStripMenuItem
            // 
            this.modulusOfElasticityCalculatorToolStripMenuItem.Name = "modulusOfElasticityCalculatorToolStripMenuItem";
            this.modulusOfElasticityCalculatorToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.modulusOfElasticityCalculatorToolStripMenuItem.Text = "&Modulus of Elasticity Calculator";
            this.modulusOfElasticityCalculatorToolStripMenuItem.Click += new System.EventHandler(this.modulusOfElasticityCalculatorToolStripMenuItem_Click);
            // 
            // aWGReferenceToolStripMenuItem
            // 
            this.aWGReferenceToolStripMenuItem.Name = "aWGReferenceToolStripMenuItem";
            this.aWGReferenceToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.aWGReferenceToolStripMenuItem.Text = "A&WG to Diameter Conversion";
            this.aWGReferenceToolStripMenuItem.Click += new System.EventHandler(this.aWGReferenceToolStripMenuItem_Click);
            // 
            // concretePoleClassToolStripMenuItem
            // 
            this.concretePoleClassToolStripMenuItem.Name = "concretePoleClassToolStripMenuItem";
            this.concretePoleClassToolStripMenuItem.ShowShortcutKeys = false;
            this.concretePoleClassToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.concretePoleClassToolStripMenuItem.Text = "Co&ncrete Pole Class List";
            this.concretePoleClassToolStripMenuItem.Click += new System.EventHandler(this.concretePoleClassToolStripMenuItem_Click);
            // 
            // soilClassListToolStripMenuItem
            // 
            this.soilClassListToolStripMenuItem.Name = "soilClassListToolStripMenuItem";
            this.soilClassListToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.soilClassListToolStripMenuItem.Text = "Soil Class List";
            this.soilClassListToolStripMenuItem.Click += new System.EventHandler(this.soilClassListToolStripMenuItem_Click);
            // 
            // rulingSpanCalculatorToolStripMenuItem
            // 
            this.rulingSpanCalculatorToolStripMenuItem.Name = "rulingSpanCalculatorToolStripMenuItem";
            this.rulingSpanCalculatorToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.rulingSpanCalculatorToolStripMenuItem.Text = "&Ruling Span Calculator";
            this.rulingSpanCalculatorToolStripMenuItem.Click += new System.EventHandler(this.rulingSpanCalculatorToolStripMenuItem_Click);
            // 
            // poleSectionEvaluationToolStripMenuItem
            // 
            this.poleSectionEvaluationToolStripMenuItem.Name = "poleSectionEvaluationToolStripMenuItem";
            this.poleSectionEvaluationToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.poleSectionEvaluationToolStripMenuItem.Text = "&Pole Section Evaluation";
            this.poleSectionEvaluationToolStripMenuItem.Click += new System.EventHandler(this.poleSectionEvaluationToolStripMenuItem_Click);
            // 
            // forceSummaryOfSelectionToolStripMenuItem
            // 
            this.forceSummaryOfSelectionToolStripMenuItem.Name = "forceSummaryOfSelectionToolStripMenuItem";
            this.forceSummaryOfSelectionToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.forceSummaryOfSelectionToolStripMenuItem.Text = "&Force Summary of Selection";
            this.forceSummaryOfSelectionToolStripMenuItem.Click += new System.EventHandler(this.forceSummaryOfSelectionToolStripMenuItem_Click);
            // 
            // fillMomentTableToolStripMenuItem
            // 
            this.fillMomentTableToolStripMenuItem.Name = "fillMomentTableToolStripMenuItem";
            this.fillMomentTableToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.fillMomentTableToolStripMenuItem.Text = "Fill Moment &Table";
            this.fillMomentTableToolStripMenuItem.Click += new System.EventHandler(this.fillMomentTableToolStripMenuItem_Click);
            // 
            // bulkDataEditorToolStripMenuItem
            // 
            this.bulkDataEditorToolStripMenuItem.Name = "bulkDataEditorToolStripMenuItem";
            this.bulkDataEditorToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.bulkDataEditorToolStripMenuItem.Text = "Bulk Data Editor";
            this.bulkDataEditorToolStripMenuItem.Click += new System.EventHandler(this.bulkDataEditorToolStripMenuItem_Click);
            // 
            // cleanTempFolderToolStripMenuItem
            // 
            this.cleanTempFolderToolStripMenuItem.Name = "cleanTempFolderToolStripMenuItem";
            this.cleanTempFolderToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.cleanTempFolderToolStripMenuItem.Text = "Clean Temp Folder";
            this.cleanTempFolderToolStripMenuItem.Click += new System.EventHandler(this.cleanTempFolderToolStripMenuItem_Click);
            // 
            // downloadLatestInstallerToolStripMenuItem
            // 
            this.downloadLatestInstallerToolStripMenuItem.Name = "downloadLatestInstallerToolStripMenuItem";
            this.downloadLatestInstallerToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.downloadLatestInstallerToolStripMenuItem.Text = "Download Latest Installer";
            this.downloadLatestInstallerToolStripMenuItem.Click += new System.EventHandler(this.downloadLatestInstallerToolStripMenuItem_Click);
            // 
            // downloadCameraAndCVTDefinitionsToolStripMenuItem
            // 
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem.Name = "downloadCameraAndCVTDefinitionsToolStripMenuItem";
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem.Text = "Download Camera and CVT Definitions";
            this.downloadCameraAndCVTDefinitionsToolStripMenuItem.Click += new System.EventHandler(this.downloadCameraAndCVTDefinitionsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(277, 6);
            // 
            // photoMeasurementToolStripMenuItem
            // 
            this.photoMeasurementToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cVTConfigurationToolStripMenuItem,
            this.lensCalibrationToolStripMenuItem,
            this.setDefaultMeasurementFontSizeToolStripMenuItem,
            this.setDefaultMeasurementColorToolStripMenuItem,
            this.autoCreateMeasurementLabelsToolStripMenuItem});
            this.photoMeasurementToolStripMenuItem.Name = "photoMeasurementToolStripMenuItem";
            this.photoMeasurementToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.photoMeasurementToolStripMenuItem.Text = "Photo Measurement";
            // 
            // cVTConfigurationToolStripMenuItem
            // 
            this.cVTConfigurationToolStripMenuItem.Name = "cVTConfigurationToolStripMenuItem";
            this.cVTConfigurationToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.cVTConfigurationToolStripMenuItem.Text = "C&VT Configuration";
            this.cVTConfigurationToolStripMenuItem.Click += new System.EventHandler(this.cVTConfigurationToolStripMenuItem_Click);
            // 
            // lensCalibrationToolStripMenuItem
            // 
            this.lensCalibrationToolStripMenuItem.Name = "lensCalibrationToolStripMenuItem";
            this.lensCalibrationToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.lensCalibrationToolStripMenuItem.Text = "Lens &Calibration";
            this.lensCalibrationToolStripMenuItem.Click += new System.EventHandler(this.lensCalibrationToolStripMenuItem_Click);
            // 
            // setDefaultMeasurementFontSizeToolStripMenuItem
            // 
            this.setDefaultMeasurementFontSizeToolStripMenuItem.Name = "setDefaultMeasurementFontSizeToolStripMenuItem";
            this.setDefaultMeasurementFontSizeToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.setDefaultMeasurementFontSizeToolStripMenuItem.Text = "Set Default Measurement Font Size";
            this.setDefaultMeasurementFontSizeToolStripMenuItem.Click += new System.EventHandler(this.setDefaultMeasurementFontSizeToolStripMenuItem_Click);
            // 
            // setDefaultMeasurementColorToolStripMenuItem
            // 
            this.setDefaultMeasurementColorToolStripMenuItem.Name = "setDefaultMeasurementColorToolStripMenuItem";
            this.setDefaultMeasurementColorToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.setDefaultMeasurementColorToolStripMenuItem.Text = "Set Default Measurement Color";
            this.setDefaultMeasurementColorToolStripMenuItem.Click += new System.EventHandler(this.setDefaultMeasurementColorToolStripMenuItem_Click);
            // 
            // autoCreateMeasurementLabelsToolStripMenuItem
            // 
            this.autoCreateMeasurementLabelsToolStripMenuItem.Name = "autoCreateMeasurementLabelsToolStripMenuItem";
            this.autoCreateMeasurementLabelsToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.autoCreateMeasurementLabelsToolStripMenuItem.Text = "Auto Create Measurement Labels";
            this.autoCreateMeasurementLabelsToolStripMenuItem.Click += new System.EventHandler(this.autoCreateMeasurementLabelsToolStripMenuItem_Click);
            // 
            // schemaExplorerToolStripMenuItem
            // 
            this.schemaExplorerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.schemaExplorerPDFformat,
            this.schemaExplorerHTMLformat});
            this.schemaExplorerToolStripMenuItem.Name = "schemaExplorerToolStripMenuItem";
            this.schemaExplorerToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.schemaExplorerToolStripMenuItem.Text = "&Schema Explorer";
            // 
            // schemaExplorerPDFformat
            // 
            this.schemaExplorerPDFformat.Name = "schemaExplorerPDFformat";
            this.schemaExplorerPDFformat.Size = new System.Drawing.Size(148, 22);
            this.schemaExplorerPDFformat.Text = "PDF Format";
            this.schemaExplorerPDFformat.Click += new System.EventHandler(this.schemaExplorerPFDFormat_Click);
            // 
            // schemaExplorerHTMLformat
            // 
            this.schemaExplorerHTMLformat.Name = "schemaExplorerHTMLformat";
            this.schemaExplorerHTMLformat.Size = new System.Drawing.Size(148, 22);
            this.schemaExplorerHTMLformat.Text = "HTML Format";
            this.schemaExplorerHTMLformat.Click += new System.EventHandler(this.schemaExplorerHTMLFormat_Click);
            // 
            // dumpReportingParametersToolStripMenuItem
            // 
            this.dumpReportingParametersToolStripMenuItem.Name = "dumpReportingParametersToolStripMenuItem";
            this.dumpReportingParametersToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.dumpReportingParametersToolStripMenuItem.Text = "Dump &Reporting Parameters";
            this.dumpReportingParametersToolStripMenuItem.Click += new System.EventHandler(this.dumpReportingParametersToolStripMenuItem_Click);
            // 
            // dumpForcesDetailReportToolStripMenuItem
            // 
            this.dumpForcesDetailReportToolStripMenuItem.Name = "dumpForcesDetailReportToolStripMenuItem";
            this.dumpForcesDetailReportToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.dumpForcesDetailReportToolStripMenuItem.Text = "Dump &Forces Detail Report";
            this.dumpForcesDetailReportToolStripMenuItem.Click += new System.EventHandler(this.dumpForcesDetailReportToolStripMenuItem_Click);
            // 
            // dumpCatalogToolStripMenuItem
            // 
            this.dumpCatalogToolStripMenuItem.Name = "dumpCatalogToolStripMenuItem";
            this.dumpCatalogToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.dumpCatalogToolStripMenuItem.Text = "Dump &Catalog";
            this.dumpCatalogToolStripMenuItem.Click += new System.EventHandler(this.dumpCatalogToolStripMenuItem_Click);
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            this.toolStripMenuItem24.Size = new System.Drawing.Size(239, 6);
            // 
            // finiteElementModelToolStripMenuItem
            // 
            this.finiteElementModelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewMeshToolStripMenuItem,
            this.nodeBeamSummaryToolStripMenuItem,
            this.createNodeBeamModelToolStripMenuItem});
            this.finiteElementModelToolStripMenuItem.Name = "finiteElementModelToolStripMenuItem";
            this.finiteElementModelToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.finiteElementModelToolStripMenuItem.Text = "&Finite Element Model";
            this.finiteElementModelToolStripMenuItem.DropDownOpened += new System.EventHandler(this.finiteElementModelToolStripMenuItem_DropDownOpened);
            // 
            // viewMeshToolStripMenuItem
            // 
            this.viewMeshToolStripMenuItem.Name = "viewMeshToolStripMenuItem";
            this.viewMeshToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.viewMeshToolStripMenuItem.Text = "View &Mesh";
            this.viewMeshToolStripMenuItem.Click += new System.EventHandler(this.viewMeshToolStripMenuItem_Click);
            // 
            // nodeBeamSummaryToolStripMenuItem
            // 
            this.nodeBeamSummaryToolStripMenuItem.Name = "nodeBeamSummaryToolStripMenuItem";
            this.nodeBeamSummaryToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.nodeBeamSummaryToolStripMenuItem.Text = "&Node Beam Summary";
            this.nodeBeamSummaryToolStripMenuItem.Click += new System.EventHandler(this.nodeBeamSummaryToolStripMenuItem_Click);
            // 
            // createNodeBeamModelToolStripMenuItem
            // 
            this.createNodeBeamModelToolStripMenuItem.Name = "createNodeBeamModelToolStripMenuItem";
            this.createNodeBeamModelToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.createNodeBeamModelToolStripMenuItem.Text = "&Create Node Beam Model";
            this.createNodeBeamModelToolStripMenuItem.Click += new System.EventHandler(this.createNodeBeamModelToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.themeToolStripMenuItem,
            this.toolStripMenuItem35,
            this.dViewToolStripMenuItem,
            this.save3DViewToToolStripMenuItem,
            this.toolStripMenuItem13,
            this.updateCapacitySummaryBut,
            this.defaultDockingLayoutToolStripMenuItem,
            this.refreshAllViewsToolStripMenuItem,
            this.resetAllFiltersToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(45, 24);
            this.toolStripDropDownButton2.Text = "&View";
            this.toolStripDropDownButton2.DropDownOpened += new System.EventHandler(this.toolStripDropDownButton2_DropDownOpened);
            // 
            // themeToolStripMenuItem
            // 
            this.themeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lightToolStripMenuItem,
            this.darkToolStripMenuItem,
            this.blueToolStripMenuItem,
            this.legacyToolStripMenuItem,
            this.toolStripMenuItem36,
            this.flatVisualStyleToolStripMenuItem});
            this.themeToolStripMenuItem.Name = "themeToolStripMenuItem";
            this.themeToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.themeToolStripMenuItem.Text = "Theme";
            // 
            // lightToolStripMenuItem
            // 
            this.lightToolStripMenuItem.Name = "lightToolStripMenuItem";
            this.lightToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.lightToolStripMenuItem.Text = "Light";
            this.lightToolStripMenuItem.Click += new System.EventHandler(this.themeToolStripMenuItem_Click);
            // 
            // darkToolStripMenuItem
            // 
            this.darkToolStripMenuItem.Name = "darkToolStripMenuItem";
            this.darkToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.darkToolStripMenuItem.Text = "Dark";
            this.darkToolStripMenuItem.Click += new System.EventHandler(this.themeToolStripMenuItem_Click);
            // 
            // blueToolStripMenuItem
            // 
            this.blueToolStripMenuItem.Checked = true;
            this.blueToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
            this.blueToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.blueToolStripMenuItem.Text = "Blue";
            this.blueToolStripMenuItem.Click += new System.EventHandler(this.themeToolStripMenuItem_Click);
            // 
            // legacyToolStripMenuItem
            // 
            this.legacyToolStripMenuItem.Name = "legacyToolStripMenuItem";
            this.legacyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.legacyToolStripMenuItem.Text = "Legacy";
            this.legacyToolStripMenuItem.Click += new System.EventHandler(this.themeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem36
            // 
            this.toolStripMenuItem36.Name = "toolStripMenuItem36";
            this.toolStripMenuItem36.Size = new System.Drawing.Size(152, 6);
            // 
            // flatVisualStyleToolStripMenuItem
            // 
            this.flatVisualStyleToolStripMenuItem.Checked = true;
            this.flatVisualStyleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.flatVisualStyleToolStripMenuItem.Name = "flatVisualStyleToolStripMenuItem";
            this.flatVisualStyleToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.flatVisualStyleToolStripMenuItem.Text = "&Flat Visual Style";
            this.flatVisualStyleToolStripMenuItem.Click += new System.EventHandler(this.flatVisualStyleToolStripMenuItem_Click);
            // 
            // toolStripMenuItem35
            // 
            this.toolStripMenuItem35.Name = "toolStripMenuItem35";
            this.toolStripMenuItem35.Size = new System.Drawing.Size(250, 6);
            // 
            // dViewToolStripMenuItem
            // 
            this.dViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.birdsEyeViewToolStripMenuItem,
            this.freeFlightToolStripMenuItem});
            this.dViewToolStripMenuItem.Name = "dViewToolStripMenuItem";
            this.dViewToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.dViewToolStripMenuItem.Text = "3&D View";
            this.dViewToolStripMenuItem.DropDownOpened += new System.EventHandler(this.dViewToolStripMenuItem_DropDownOpened);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.resetToolStripMenuItem.Text = "&Reset Camera Position";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // birdsEyeViewToolStripMenuItem
            // 
            this.birdsEyeViewToolStripMenuItem.Name = "birdsEyeViewToolStripMenuItem";
            this.birdsEyeViewToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.birdsEyeViewToolStripMenuItem.Text = "&Bird\'s Eye View";
            this.birdsEyeViewToolStripMenuItem.Click += new System.EventHandler(this.birdsEyeViewToolStripMenuItem_Click);
            // 
            // freeFlightToolStripMenuItem
            // 
            this.freeFlightToolStripMenuItem.Name = "freeFlightToolStripMenuItem";
            this.freeFlightToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.freeFlightToolStripMenuItem.Text = "&Free Flight";
            this.freeFlightToolStripMenuItem.Click += new System.EventHandler(this.freeFlightToolStripMenuItem_Click);
            // 
            // save3DViewToToolStripMenuItem
            // 
            this.save3DViewToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clipboardToolStripMenuItem,
            this.save3DViewToFileToolStripMenuItem,
            this.print3DViewToolStripMenuItem,
            this.toolStripMenuItem4,
            this.setSavedImageSizeToolStripMenuItem});
            this.save3DViewToToolStripMenuItem.Name = "save3DViewToToolStripMenuItem";
            this.save3DViewToToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.save3DViewToToolStripMenuItem.Text = "Save 3&D View to...";
            // 
            // clipboardToolStripMenuItem
            // 
            this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
            this.clipboardToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.clipboardToolStripMenuItem.Text = "C&lipboard";
            this.clipboardToolStripMenuItem.Click += new System.EventHandler(this.clipboardToolStripMenuItem_Click);
            // 
            // save3DViewToFileToolStripMenuItem
            // 
            this.save3DViewToFileToolStripMenuItem.Name = "save3DViewToFileToolStripMenuItem";
            this.save3DViewToFileToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.save3DViewToFileToolStripMenuItem.Text = "Image &File...";
            this.save3DViewToFileToolStripMenuItem.Click += new System.EventHandler(this.save3DViewToFileToolStripMenuItem_Click);
            // 
            // print3DViewToolStripMenuItem
            // 
            this.print3DViewToolStripMenuItem.Name = "print3DViewToolStripMenuItem";
            this.print3DViewToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.print3DViewToolStripMenuItem.Text = "&Print 3D View";
            this.print3DViewToolStripMenuItem.Click += new System.EventHandler(this.print3DViewToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(161, 6);
            // 
            // setSavedImageSizeToolStripMenuItem
            // 
            this.setSavedImageSizeToolStripMenuItem.Name = "setSavedImageSizeToolStripMenuItem";
            this.setSavedImageSizeToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.setSavedImageSizeToolStripMenuItem.Text = "Saved Image &Size";
            this.setSavedImageSizeToolStripMenuItem.Click += new System.EventHandler(this.setSavedImageSizeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(250, 6);
            // 
            // updateCapacitySummaryBut
            // 
            this.updateCapacitySummaryBut.Name = "updateCapacitySummaryBut";
            this.updateCapacitySummaryBut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Alt)));
            this.updateCapacitySummaryBut.Size = new System.Drawing.Size(253, 22);
            this.updateCapacitySummaryBut.Text = "&Update Capacity Summary";
            this.updateCapacitySummaryBut.Click += new System.EventHandler(this.updateCapacitySummaryBut_Click);
            // 
            // defaultDockingLayoutToolStripMenuItem
            // 
            this.defaultDockingLayoutToolStripMenuItem.Name = "defaultDockingLayoutToolStripMenuItem";
            this.defaultDockingLayoutToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.defaultDockingLayoutToolStripMenuItem.Text = "&Default Docking Layout";
            this.defaultDockingLayoutToolStripMenuItem.Click += new System.EventHandler(this.defaultDockingLayoutToolStripMenuItem_Click);
            // 
            // refreshAllViewsToolStripMenuItem
            // 
            this.refreshAllViewsToolStripMenuItem.Name = "refreshAllViewsToolStripMenuItem";
            this.refreshAllViewsToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.refreshAllViewsToolStripMenuItem.Text = "Re&fresh All Views";
            this.refreshAllViewsToolStripMenuItem.Click += new System.EventHandler(this.refreshAllViewsToolStripMenuItem_Click);
            // 
            // resetAllFiltersToolStripMenuItem
            // 
            this.resetAllFiltersToolStripMenuItem.Name = "resetAllFiltersToolStripMenuItem";
            this.resetAllFiltersToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.resetAllFiltersToolStripMenuItem.Text = "Reset All &Filters";
            this.resetAllFiltersToolStripMenuItem.Click += new System.EventHandler(this.resetAllFiltersToolStripMenuItem_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.capacityDisplayToolStripMenuItem,
            this.toolStripMenuItem21,
            this.latticeStructureOptionsToolStripMenuItem,
            this.visualizationColorSchemeToolStripMenuItem,
            this.toolStripSeparator5,
            this.infoTipsAndDataToolStripMenuItem,
            this.optionsIn3DViewToolStripMenuItem,
            this.toolStripSeparator8,
            this.unitsConventionToolStripMenuItem,
            this.backwardCompatMode,
            this.toolStripMenuItem26,
            this.enableDisablePromptsToolStripMenuItem,
            this.filterAvailableReportsToolStripMenuItem,
            this.toolStripMenuItem27,
            this.miscOptionsToolStripMenuItem,
            this.managePluginsToolStripMenuItem});
            this.menuOptions.Image = ((System.Drawing.Image)(resources.GetObject("menuOptions.Image")));
            this.menuOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuOptions.Name = "menuOptions";
            this.menuOptions.Size = new System.Drawing.Size(62, 24);
            this.menuOptions.Text = "&Options";
            this.menuOptions.DropDownOpened += new System.EventHandler(this.menuOptions_DropDownOpened);
            // 
            // capacityDisplayToolStripMenuItem
            // 
            this.capacityDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoSummary,
            this.capacityMeterDisplayToolStripMenuItem,
            this.capacityNumericDisplayToolStripMenuItem,
            this.factorOfSafetyDisplayToolStripMenuItem});
            this.capacityDisplayToolStripMenuItem.Name = "capacityDisplayToolStripMenuItem";
            this.capacityDisplayToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.capacityDisplayToolStripMenuItem.Text = "&Capacity Display";
            // 
            // autoSummary
            // 
            this.autoSummary.Checked = true;
            this.autoSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoSummary.Name = "autoSummary";
            this.autoSummary.Size = new System.Drawing.Size(210, 22);
            this.autoSummary.Text = "&Auto Capacity Summary";
            this.autoSummary.Click += new System.EventHandler(this.autoSummary_Click);
            // 
            // capacityMeterDisplayToolStripMenuItem
            // 
            this.capacityMeterDisplayToolStripMenuItem.Checked = true;
            this.capacityMeterDisplayToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.capacityMeterDisplayToolStripMenuItem.Name = "capacityMeterDisplayToolStripMenuItem";
            this.capacityMeterDisplayToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.capacityMeterDisplayToolStripMenuItem.Text = "Capacity &Meter Display";
            this.capacityMeterDisplayToolStripMenuItem.Click += new System.EventHandler(this.capacityMeterDisplayToolStripMenuItem_Click);
            // 
            // capacityNumericDisplayToolStripMenuItem
            // 
            this.capacityNumericDisplayToolStripMenuItem.Name = "capacityNumericDisplayToolStripMenuItem";
            this.capacityNumericDisplayToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.capacityNumericDisplayToolStripMenuItem.Text = "Capacity &Numeric Display";
            this.capacityNumericDisplayToolStripMenuItem.Click += new System.EventHandler(this.capacityNumericDisplayToolStripMenuItem_Click);
            // 
            // factorOfSafetyDisplayToolStripMenuItem
            // 
            this.factorOfSafetyDisplayToolStripMenuItem.Name = "factorOfSafetyDisplayToolStripMenuItem";
            this.factorOfSafetyDisplayToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.factorOfSafetyDisplayToolStripMenuItem.Text = "Factor of &Safety Display";
            this.factorOfSafetyDisplayToolStripMenuItem.Click += new System.EventHandler(this.factorOfSafetyDisplayToolStripMenuItem_Click);
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(231, 6);
            // 
            // latticeStructureOptionsToolStripMenuItem
            // 
            this.latticeStructureOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoLatheNode,
            this.autoLatheBeam});
            this.latticeStructureOptionsToolStripMenuItem.Name = "latticeStructureOptionsToolStripMenuItem";
            this.latticeStructureOptionsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.latticeStructureOptionsToolStripMenuItem.Text = "&Lattice Structure Options";
            // 
            // autoLatheNode
            // 
            this.autoLatheNode.Name = "autoLatheNode";
            this.autoLatheNode.Size = new System.Drawing.Size(232, 22);
            this.autoLatheNode.Text = "Auto-Lathe on &Node Creation";
            this.autoLatheNode.Click += new System.EventHandler(this.autoLatheNode_Click);
            // 
            // autoLatheBeam
            // 
            this.autoLatheBeam.Name = "autoLatheBeam";
            this.autoLatheBeam.Size = new System.Drawing.Size(232, 22);
            this.autoLatheBeam.Text = "Auto-Lathe on &Beam Creation";
            this.autoLatheBeam.Click += new System.EventHandler(this.autoLatheBeam_Click);
            // 
            // visualizationColorSchemeToolStripMenuItem
            // 
            this.visualizationColorSchemeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.redGreenBlueToolStripMenuItem,
            this.redGreenToolStripMenuItem,
            this.fullSpectrumToolStripMenuItem});
            this.visualizationColorSchemeToolStripMenuItem.Name = "visualizationColorSchemeToolStripMenuItem";
            this.visualizationColorSchemeToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.visualizationColorSchemeToolStripMenuItem.Text = "Visualization Color Sche&me";
            // 
            // redGreenBlueToolStripMenuItem
            // 
            this.redGreenBlueToolStripMenuItem.Checked = true;
            this.redGreenBlueToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.redGreenBlueToolStripMenuItem.Name = "redGreenBlueToolStripMenuItem";
            this.redGreenBlueToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.redGreenBlueToolStripMenuItem.Text = "Red Green Blue";
            this.redGreenBlueToolStripMenuItem.Click += new System.EventHandler(this.redGreeBlueToolStripMenuItem_Click);
            // 
            // redGreenToolStripMenuItem
            // 
            this.redGreenToolStripMenuItem.Name = "redGreenToolStripMenuItem";
            this.redGreenToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.redGreenToolStripMenuItem.Text = "Red Green";
            this.redGreenToolStripMenuItem.Click += new System.EventHandler(this.redGreenToolStripMenuItem_Click);
            // 
            // fullSpectrumToolStripMenuItem
            // 
            this.fullSpectrumToolStripMenuItem.Name = "fullSpectrumToolStripMenuItem";
            this.fullSpectrumToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.fullSpectrumToolStripMenuItem.Text = "Full Spectrum";
            this.fullSpectrumToolStripMenuItem.Click += new System.EventHandler(this.fullSpectrumToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(231, 6);
            // 
            // infoTipsAndDataToolStripMenuItem
            // 
            this.infoTipsAndDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoTipsEnabledToolStripMenuItem,
            this.componentLoadInfoTipsEnabledToolStripMenuItem,
            this.catalogInfoTipsEnabledToolStripMenuItem,
            this.heatMapSegmentTipsEnabledToolStripMenuItem,
            this.heatMapMomentAndLoadDetailsToolStripMenuItem,
            this.showAllAttributesInInfoTipsToolStripMenuItem,
            this.expandAllCategoriesInEditToolStripMenuItem,
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem,
            this.showTBDItemStatusToolStripMenuItem});
            this.infoTipsAndDataToolStripMenuItem.Name = "infoTipsAndDataToolStripMenuItem";
            this.infoTipsAndDataToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.infoTipsAndDataToolStripMenuItem.Text = "&InfoTips and Data";
            // 
            // infoTipsEnabledToolStripMenuItem
            // 
            this.infoTipsEnabledToolStripMenuItem.Checked = true;
            this.infoTipsEnabledToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.infoTipsEnabledToolStripMenuItem.Name = "infoTipsEnabledToolStripMenuItem";
            this.infoTipsEnabledToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.infoTipsEnabledToolStripMenuItem.Text = "&Inventory Info Tips Enabled";
            this.infoTipsEnabledToolStripMenuItem.Click += new System.EventHandler(this.infoTipsEnabledToolStripMenuItem_Click);
            // 
            // componentLoadInfoTipsEnabledToolStripMenuItem
            // 
            this.componentLoadInfoTipsEnabledToolStripMenuItem.Name = "componentLoadInfoTipsEnabledToolStripMenuItem";
            this.componentLoadInfoTipsEnabledToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.componentLoadInfoTipsEnabledToolStripMenuItem.Text = "Co&mponent Load Info Tips Enabled";
            this.componentLoadInfoTipsEnabledToolStripMenuItem.Click += new System.EventHandler(this.componentLoadInfoTipsEnabledToolStripMenuItem_Click);
            // 
            // catalogInfoTipsEnabledToolStripMenuItem
            // 
            this.catalogInfoTipsEnabledToolStripMenuItem.Checked = true;
            this.catalogInfoTipsEnabledToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.catalogInfoTipsEnabledToolStripMenuItem.Name = "catalogInfoTipsEnabledToolStripMenuItem";
            this.catalogInfoTipsEnabledToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.catalogInfoTipsEnabledToolStripMenuItem.Text = "&Catalog Info Tips Enabled";
            this.catalogInfoTipsEnabledToolStripMenuItem.Click += new System.EventHandler(this.catalogInfoTipsEnabledToolStripMenuItem_Click);
            // 
            // heatMapSegmentTipsEnabledToolStripMenuItem
            // 
            this.heatMapSegmentTipsEnabledToolStripMenuItem.Checked = true;
            this.heatMapSegmentTipsEnabledToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.heatMapSegmentTipsEnabledToolStripMenuItem.Name = "heatMapSegmentTipsEnabledToolStripMenuItem";
            this.heatMapSegmentTipsEnabledToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.heatMapSegmentTipsEnabledToolStripMenuItem.Text = "&Heat Map Segment Tips Enabled";
            this.heatMapSegmentTipsEnabledToolStripMenuItem.Click += new System.EventHandler(this.heatMapSegmentTipsEnabledToolStripMenuItem_Click);
            // 
            // heatMapMomentAndLoadDetailsToolStripMenuItem
            // 
            this.heatMapMomentAndLoadDetailsToolStripMenuItem.Name = "heatMapMomentAndLoadDetailsToolStripMenuItem";
            this.heatMapMomentAndLoadDetailsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.heatMapMomentAndLoadDetailsToolStripMenuItem.Text = "Heat Map Moment and Load &Details";
            this.heatMapMomentAndLoadDetailsToolStripMenuItem.Click += new System.EventHandler(this.heatMapMomentAndLoadDetailsToolStripMenuItem_Click);
            // 
            // showAllAttributesInInfoTipsToolStripMenuItem
            // 
            this.showAllAttributesInInfoTipsToolStripMenuItem.Name = "showAllAttributesInInfoTipsToolStripMenuItem";
            this.showAllAttributesInInfoTipsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.showAllAttributesInInfoTipsToolStripMenuItem.Text = "Show All Attributes in In&fo Tips";
            this.showAllAttributesInInfoTipsToolStripMenuItem.Click += new System.EventHandler(this.showAllAttributesInInfoTipsToolStripMenuItem_Click);
            // 
            // expandAllCategoriesInEditToolStripMenuItem
            // 
            this.expandAllCategoriesInEditToolStripMenuItem.Name = "expandAllCategoriesInEditToolStripMenuItem";
            this.expandAllCategoriesInEditToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.expandAllCategoriesInEditToolStripMenuItem.Text = "E&xpand All Attributes in Data Entry Panel";
            this.expandAllCategoriesInEditToolStripMenuItem.Click += new System.EventHandler(this.expandAllCategoriesInEditToolStripMenuItem_Click);
            // 
            // rememberAttributeFilterSettingsInDEPToolStripMenuItem
            // 
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.Checked = true;
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.Name = "rememberAttributeFilterSettingsInDEPToolStripMenuItem";
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.Text = "Remember Attribute Filter Settings in DEP";
            this.rememberAttributeFilterSettingsInDEPToolStripMenuItem.Click += new System.EventHandler(this.rememberAttributeFilterSettingsInDEPToolStripMenuItem_Click);
            // 
            // showTBDItemStatusToolStripMenuItem
            // 
            this.showTBDItemStatusToolStripMenuItem.Name = "showTBDItemStatusToolStripMenuItem";
            this.showTBDItemStatusToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.showTBDItemStatusToolStripMenuItem.Text = "Show &TBD Item Status";
            this.showTBDItemStatusToolStripMenuItem.Click += new System.EventHandler(this.showTBDItemStatusToolStripMenuItem_Click);
            // 
            // optionsIn3DViewToolStripMenuItem
            // 
            this.optionsIn3DViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cameraToolStripMenuItem,
            this.toolStripMenuItem1,
            this.labelsToolStripMenuItem,
            this.toolStripSeparator7,
            this.heightFilteringToolStripMenuItem,
            this.angleFilteringToolStripMenuItem,
            this.toolStripSeparator4,
            this.visualizationToolStripMenuItem,
            this.toolStripMenuItem29,
            this.animateSelectedObjectFlashToolStripMenuItem,
            this.show3DViewWhenPoleOpenedToolStripMenuItem});
            this.optionsIn3DViewToolStripMenuItem.Name = "optionsIn3DViewToolStripMenuItem";
            this.optionsIn3DViewToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.optionsIn3DViewToolStripMenuItem.Text = "O&ptions in 3D View";
            // 
            // cameraToolStripMenuItem
            // 
            this.cameraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayCameraPositionToolStripMenuItem,
            this.perspectiveCameraToolStripMenuItem,
            this.orthographicCameraToolStripMenuItem,
            this.additionalLightSourceToolStripMenuItem});
            this.cameraToolStripMenuItem.Name = "cameraToolStripMenuItem";
            this.cameraToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.cameraToolStripMenuItem.Text = "&Camera";
            // 
            // displayCameraPositionToolStripMenuItem
            // 
            this.displayCameraPositionToolStripMenuItem.Checked = true;
            this.displayCameraPositionToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayCameraPositionToolStripMenuItem.Name = "displayCameraPositionToolStripMenuItem";
            this.displayCameraPositionToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.displayCameraPositionToolStripMenuItem.Text = "Display &Camera Position";
            this.displayCameraPositionToolStripMenuItem.Click += new System.EventHandler(this.displayCameraPositionToolStripMenuItem_Click);
            // 
            // perspectiveCameraToolStripMenuItem
            // 
            this.perspectiveCameraToolStripMenuItem.Checked = true;
            this.perspectiveCameraToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.perspectiveCameraToolStripMenuItem.Name = "perspectiveCameraToolStripMenuItem";
            this.perspectiveCameraToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.perspectiveCameraToolStripMenuItem.Text = "&Perspective Camera";
            this.perspectiveCameraToolStripMenuItem.Click += new System.EventHandler(this.perspectiveCameraToolStripMenuItem_Click);
            // 
            // orthographicCameraToolStripMenuItem
            // 
            this.orthographicCameraToolStripMenuItem.Name = "orthographicCameraToolStripMenuItem";
            this.orthographicCameraToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.orthographicCameraToolStripMenuItem.Text = "&Orthographic Camera";
            this.orthographicCameraToolStripMenuItem.Click += new System.EventHandler(this.orthographicCameraToolStripMenuItem_Click);
            // 
            // additionalLightSourceToolStripMenuItem
            // 
            this.additionalLightSourceToolStripMenuItem.Name = "additionalLightSourceToolStripMenuItem";
            this.additionalLightSourceToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.additionalLightSourceToolStripMenuItem.Text = "Additional Light Source";
            this.additionalLightSourceToolStripMenuItem.Click += new System.EventHandler(this.additionalLightSourceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(250, 6);
            // 
            // labelsToolStripMenuItem
            // 
            this.labelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelElementsIn3DViewToolStripMenuItem,
            this.measureCursorToolStripMenuItem,
            this.showDamageAndDecayMarkersToolStripMenuItem,
            this.showCompassIn3DViewToolStripMenuItem,
            this.displayWindDirectionArrowToolStripMenuItem,
            this.displayWindPressureToolStripMenuItem,
            this.displayHeightsRulerToolStripMenuItem});
            this.labelsToolStripMenuItem.Name = "labelsToolStripMenuItem";
            this.labelsToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.labelsToolStripMenuItem.Text = "&Labels";
            // 
            // labelElementsIn3DViewToolStripMenuItem
            // 
            this.labelElementsIn3DViewToolStripMenuItem.Checked = true;
            this.labelElementsIn3DViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.labelElementsIn3DViewToolStripMenuItem.Name = "labelElementsIn3DViewToolStripMenuItem";
            this.labelElementsIn3DViewToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.labelElementsIn3DViewToolStripMenuItem.Text = "&Label Elements in 3D View";
            this.labelElementsIn3DViewToolStripMenuItem.Click += new System.EventHandler(this.labelElementsIn3DViewToolStripMenuItem_Click);
            // 
            // measureCursorToolStripMenuItem
            // 
            this.measureCursorToolStripMenuItem.Checked = true;
            this.measureCursorToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.measureCursorToolStripMenuItem.Name = "measureCursorToolStripMenuItem";
            this.measureCursorToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.measureCursorToolStripMenuItem.Text = "&Measure Cursor";
            this.measureCursorToolStripMenuItem.Click += new System.EventHandler(this.measureCursorToolStripMenuItem_Click);
            // 
            // showDamageAndDecayMarkersToolStripMenuItem
            // 
            this.showDamageAndDecayMarkersToolStripMenuItem.Checked = true;
            this.showDamageAndDecayMarkersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDamageAndDecayMarkersToolStripMenuItem.Name = "showDamageAndDecayMarkersToolStripMenuItem";
            this.showDamageAndDecayMarkersToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.showDamageAndDecayMarkersToolStripMenuItem.Text = "Show &Damage and Decay Markers";
            this.showDamageAndDecayMarkersToolStripMenuItem.Click += new System.EventHandler(this.showDamageAndDecayMarkersToolStripMenuItem_Click);
            // 
            // showCompassIn3DViewToolStripMenuItem
            // 
            this.showCompassIn3DViewToolStripMenuItem.Checked = true;
            this.showCompassIn3DViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showCompassIn3DViewToolStripMenuItem.Name = "showCompassIn3DViewToolStripMenuItem";
            this.showCompassIn3DViewToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.showCompassIn3DViewToolStripMenuItem.Text = "Show Co&mpass in 3D View";
            this.showCompassIn3DViewToolStripMenuItem.Click += new System.EventHandler(this.showCompassIn3DViewToolStripMenuItem_Click);
            // 
            // displayWindDirectionArrowToolStripMenuItem
            // 
            this.displayWindDirectionArrowToolStripMenuItem.Checked = true;
            this.displayWindDirectionArrowToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayWindDirectionArrowToolStripMenuItem.Name = "displayWindDirectionArrowToolStripMenuItem";
            this.displayWindDirectionArrowToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.displayWindDirectionArrowToolStripMenuItem.Text = "Display &Wind Direction Arrow";
            this.displayWindDirectionArrowToolStripMenuItem.Click += new System.EventHandler(this.displayWindDirectionArrowToolStripMenuItem_Click);
            // 
            // displayWindPressureToolStripMenuItem
            // 
            this.displayWindPressureToolStripMenuItem.Checked = true;
            this.displayWindPressureToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayWindPressureToolStripMenuItem.Name = "displayWindPressureToolStripMenuItem";
            this.displayWindPressureToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.displayWindPressureToolStripMenuItem.Text = "Display Wind &Pressure";
            this.displayWindPressureToolStripMenuItem.Click += new System.EventHandler(this.displayWindPressureToolStripMenuItem_Click);
            // 
            // displayHeightsRulerToolStripMenuItem
            // 
            this.displayHeightsRulerToolStripMenuItem.Name = "displayHeightsRulerToolStripMenuItem";
            this.displayHeightsRulerToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.displayHeightsRulerToolStripMenuItem.Text = "Display Heights / Ruler";
            this.displayHeightsRulerToolStripMenuItem.Click += new System.EventHandler(this.displayHeightsRulerToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(250, 6);
            // 
            // heightFilteringToolStripMenuItem
            // 
            this.heightFilteringToolStripMenuItem.Checked = true;
            this.heightFilteringToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.heightFilteringToolStripMenuItem.Name = "heightFilteringToolStripMenuItem";
            this.heightFilteringToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.heightFilteringToolStripMenuItem.Text = "&Height Filtering";
            this.heightFilteringToolStripMenuItem.Click += new System.EventHandler(this.heightFilteringToolStripMenuItem_Click);
            // 
            // angleFilteringToolStripMenuItem
            // 
            this.angleFilteringToolStripMenuItem.Checked = true;
            this.angleFilteringToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.angleFilteringToolStripMenuItem.Name = "angleFilteringToolStripMenuItem";
            this.angleFilteringToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.angleFilteringToolStripMenuItem.Text = "A&ngle Filtering";
            this.angleFilteringToolStripMenuItem.Click += new System.EventHandler(this.angleFilteringToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(250, 6);
            // 
            // visualizationToolStripMenuItem
            // 
            this.visualizationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renderDeflectionPathExageratedToolStripMenuItem,
            this.renderDeflectionGhostToolStripMenuItem,
            this.exagerateGhostRadiusToolStripMenuItem,
            this.showCapacityUtilizationToolStripMenuItem,
            this.toolStripMenuItem30,
            this.renderSweepVisualizationToolStripMenuItem,
            this.sweepVisualization3DSurfaceToolStripMenuItem});
            this.visualizationToolStripMenuItem.Name = "visualizationToolStripMenuItem";
            this.visualizationToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.visualizationToolStripMenuItem.Text = "&Visualization";
            // 
            // renderDeflectionPathExageratedToolStripMenuItem
            // 
            this.renderDeflectionPathExageratedToolStripMenuItem.Name = "renderDeflectionPathExageratedToolStripMenuItem";
            this.renderDeflectionPathExageratedToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.renderDeflectionPathExageratedToolStripMenuItem.Text = "Render Deflection &Path Bars";
            this.renderDeflectionPathExageratedToolStripMenuItem.Click += new System.EventHandler(this.renderDeflectionPathExageratedToolStripMenuItem_Click);
            // 
            // renderDeflectionGhostToolStripMenuItem
            // 
            this.renderDeflectionGhostToolStripMenuItem.Checked = true;
            this.renderDeflectionGhostToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.renderDeflectionGhostToolStripMenuItem.Name = "renderDeflectionGhostToolStripMenuItem";
            this.renderDeflectionGhostToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.renderDeflectionGhostToolStripMenuItem.Text = "Render Deflection &Ghost Pole";
            this.renderDeflectionGhostToolStripMenuItem.Click += new System.EventHandler(this.renderDeflectionGhostToolStripMenuItem_Click);
            // 
            // exagerateGhostRadiusToolStripMenuItem
            // 
            this.exagerateGhostRadiusToolStripMenuItem.Name = "exagerateGhostRadiusToolStripMenuItem";
            this.exagerateGhostRadiusToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.exagerateGhostRadiusToolStripMenuItem.Text = "E&xaggerate Ghost Radius";
            this.exagerateGhostRadiusToolStripMenuItem.Click += new System.EventHandler(this.exagerateGhostRadiusToolStripMenuItem_Click);
            // 
            // showCapacityUtilizationToolStripMenuItem
            // 
            this.showCapacityUtilizationToolStripMenuItem.Checked = true;
            this.showCapacityUtilizationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showCapacityUtilizationToolStripMenuItem.Name = "showCapacityUtilizationToolStripMenuItem";
            this.showCapacityUtilizationToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.showCapacityUtilizationToolStripMenuItem.Text = "Show Cap Util on Ghost";
            this.showCapacityUtilizationToolStripMenuItem.Click += new System.EventHandler(this.showCapacityUtilizationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem30
            // 
            this.toolStripMenuItem30.Name = "toolStripMenuItem30";
            this.toolStripMenuItem30.Size = new System.Drawing.Size(233, 6);
            // 
            // renderSweepVisualizationToolStripMenuItem
            // 
            this.renderSweepVisualizationToolStripMenuItem.Name = "renderSweepVisualizationToolStripMenuItem";
            this.renderSweepVisualizationToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.renderSweepVisualizationToolStripMenuItem.Text = "Render Sweep Visualization";
            this.renderSweepVisualizationToolStripMenuItem.Click += new System.EventHandler(this.renderSweepVisualizationToolStripMenuItem_Click);
            // 
            // sweepVisualization3DSurfaceToolStripMenuItem
            // 
            this.sweepVisualization3DSurfaceToolStripMenuItem.Name = "sweepVisualization3DSurfaceToolStripMenuItem";
            this.sweepVisualization3DSurfaceToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.sweepVisualization3DSurfaceToolStripMenuItem.Text = "Sweep Visualization 3D Surface";
            this.sweepVisualization3DSurfaceToolStripMenuItem.Click += new System.EventHandler(this.sweepVisualization3DSurfaceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem29
            // 
            this.toolStripMenuItem29.Name = "toolStripMenuItem29";
            this.toolStripMenuItem29.Size = new System.Drawing.Size(250, 6);
            // 
            // animateSelectedObjectFlashToolStripMenuItem
            // 
            this.animateSelectedObjectFlashToolStripMenuItem.Name = "animateSelectedObjectFlashToolStripMenuItem";
            this.animateSelectedObjectFlashToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.animateSelectedObjectFlashToolStripMenuItem.Text = "&Animate Selected Object (Flash)";
            this.animateSelectedObjectFlashToolStripMenuItem.Click += new System.EventHandler(this.animateSelectedObjectFlashToolStripMenuItem_Click);
            // 
            // show3DViewWhenPoleOpenedToolStripMenuItem
            // 
            this.show3DViewWhenPoleOpenedToolStripMenuItem.Checked = true;
            this.show3DViewWhenPoleOpenedToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.show3DViewWhenPoleOpenedToolStripMenuItem.Name = "show3DViewWhenPoleOpenedToolStripMenuItem";
            this.show3DViewWhenPoleOpenedToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.show3DViewWhenPoleOpenedToolStripMenuItem.Text = "Sho&w 3D View When Pole Opened";
            this.show3DViewWhenPoleOpenedToolStripMenuItem.Click += new System.EventHandler(this.show3DViewWhenPoleOpenedToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(231, 6);
            // 
            // unitsConventionToolStripMenuItem
            // 
            this.unitsConventionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.metricToolStripMenuItem,
            this.englishToolStripMenuItem,
            this.decimalFeetToolStripMenuItem});
            this.unitsConventionToolStripMenuItem.Name = "unitsConventionToolStripMenuItem";
            this.unitsConventionToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.unitsConventionToolStripMenuItem.Text = "&Units Convention";
            // 
            // metricToolStripMenuItem
            // 
            this.metricToolStripMenuItem.Name = "metricToolStripMenuItem";
            this.metricToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.metricToolStripMenuItem.Text = "&Metric";
            this.metricToolStripMenuItem.Click += new System.EventHandler(this.metricToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.englishToolStripMenuItem.Text = "&English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // decimalFeetToolStripMenuItem
            // 
            this.decimalFeetToolStripMenuItem.Name = "decimalFeetToolStripMenuItem";
            this.decimalFeetToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.decimalFeetToolStripMenuItem.Text = "Decimal &Feet";
            this.decimalFeetToolStripMenuItem.Click += new System.EventHandler(this.decimalFeetToolStripMenuItem_Click);
            // 
            // backwardCompatMode
            // 
            this.backwardCompatMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsVersion,
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem});
            this.backwardCompatMode.Name = "backwardCompatMode";
            this.backwardCompatMode.Size = new System.Drawing.Size(234, 22);
            this.backwardCompatMode.Text = "&Backward Compatibility Mode";
            this.backwardCompatMode.DropDownOpened += new System.EventHandler(this.backwardCompatMode_DropDownOpened);
            // 
            // saveAsVersion
            // 
            this.saveAsVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.saveAsVersion.Name = "saveAsVersion";
            this.saveAsVersion.Size = new System.Drawing.Size(121, 23);
            this.saveAsVersion.SelectedIndexChanged += new System.EventHandler(this.saveAsVersion_SelectedIndexChanged);
            // 
            // warnWhenOpeningMoreRecentFilesToolStripMenuItem
            // 
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.Checked = true;
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.Name = "warnWhenOpeningMoreRecentFilesToolStripMenuItem";
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.Size = new System.Drawing.Size(272, 22);
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.Text = "Warn when opening more recent files";
            this.warnWhenOpeningMoreRecentFilesToolStripMenuItem.Click += new System.EventHandler(this.warnWhenOpeningMoreRecentFilesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem26
            // 
            this.toolStripMenuItem26.Name = "toolStripMenuItem26";
            this.toolStripMenuItem26.Size = new System.Drawing.Size(231, 6);
            // 
            // enableDisablePromptsToolStripMenuItem
            // 
            this.enableDisablePromptsToolStripMenuItem.Name = "enableDisablePromptsToolStripMenuItem";
            this.enableDisablePromptsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.enableDisablePromptsToolStripMenuItem.Text = "Enable / Disable Prompts";
            // 
            // filterAvailableReportsToolStripMenuItem
            // 
            this.filterAvailableReportsToolStripMenuItem.Name = "filterAvailableReportsToolStripMenuItem";
            this.filterAvailableReportsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.filterAvailableReportsToolStripMenuItem.Text = "Manage Available &Reports";
            this.filterAvailableReportsToolStripMenuItem.Click += new System.EventHandler(this.filterAvailableReportsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem27
            // 
            this.toolStripMenuItem27.Name = "toolStripMenuItem27";
            this.toolStripMenuItem27.Size = new System.Drawing.Size(231, 6);
            // 
            // miscOptionsToolStripMenuItem
            // 
            this.miscOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayPoleSavedConfirmationToolStripMenuItem,
            this.divideAddMenuItemsByCategoryToolStripMenuItem,
            this.showTextAndImagesInInventoryMenuToolStripMenuItem,
            this.invertMouseWheelToolStripMenuItem,
            this.invertMouseIn3DXToolStripMenuItem,
            this.invertMouseIn3DYToolStripMenuItem,
            this.percentOfSpanTensionToolStripMenuItem,
            this.savePoleHistoryArchiveToolStripMenuItem,
            this.autoSaveInetrval,
            this.idleTimerIntervalToolStripMenuItem,
            this.assembliesShownInNewAndSubstToolStripMenuItem,
            this.setHeightAfterAssemblyDropToolStripMenuItem,
            this.doubleBufferImageMeasurementToolStripMenuItem,
            this.enable3DHardwareAccelerationToolStripMenuItem,
            this.warnOnKeyboardDeleteToolStripMenuItem,
            this.automaticCopyOnItemClickToolStripMenuItem,
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem,
            this.StubPoleOptionsToolStripMenuItem,
            this.showErrorTabAutomaticallyToolStripMenuItem,
            this.movePoleSegmentsTogetherToolStripMenuItem});
            this.miscOptionsToolStripMenuItem.Name = "miscOptionsToolStripMenuItem";
            this.miscOptionsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.miscOptionsToolStripMenuItem.Text = "&Misc Options";
            this.miscOptionsToolStripMenuItem.DropDownOpened += new System.EventHandler(this.miscOptionsToolStripMenuItem_DropDownOpened);
            // 
            // displayPoleSavedConfirmationToolStripMenuItem
            // 
            this.displayPoleSavedConfirmationToolStripMenuItem.Checked = true;
            this.displayPoleSavedConfirmationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayPoleSavedConfirmationToolStripMenuItem.Name = "displayPoleSavedConfirmationToolStripMenuItem";
            this.displayPoleSavedConfirmationToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.displayPoleSavedConfirmationToolStripMenuItem.Text = "Display \"Pole Saved\" Confirmation";
            this.displayPoleSavedConfirmationToolStripMenuItem.Click += new System.EventHandler(this.displayPoleSavedConfirmationToolStripMenuItem_Click);
            // 
            // divideAddMenuItemsByCategoryToolStripMenuItem
            // 
            this.divideAddMenuItemsByCategoryToolStripMenuItem.Checked = true;
            this.divideAddMenuItemsByCategoryToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.divideAddMenuItemsByCategoryToolStripMenuItem.Name = "divideAddMenuItemsByCategoryToolStripMenuItem";
            this.divideAddMenuItemsByCategoryToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.divideAddMenuItemsByCategoryToolStripMenuItem.Text = "Divide Add Menu Items by Category";
            this.divideAddMenuItemsByCategoryToolStripMenuItem.Click += new System.EventHandler(this.divideAddMenuItemsByCategoryToolStripMenuItem_Click);
            // 
            // showTextAndImagesInInventoryMenuToolStripMenuItem
            // 
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.Checked = true;
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.Name = "showTextAndImagesInInventoryMenuToolStripMenuItem";
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.Text = "Show &Text and Images in Inventory Menu";
            this.showTextAndImagesInInventoryMenuToolStripMenuItem.Click += new System.EventHandler(this.showTextAndImagesInInventoryMenuToolStripMenuItem_Click);
            // 
            // invertMouseWheelToolStripMenuItem
            // 
            this.invertMouseWheelToolStripMenuItem.Name = "invertMouseWheelToolStripMenuItem";
            this.invertMouseWheelToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.invertMouseWheelToolStripMenuItem.Text = "Invert Mouse Wheel";
            this.invertMouseWheelToolStripMenuItem.Click += new System.EventHandler(this.invertMouseWheelToolStripMenuItem_Click);
            // 
            // invertMouseIn3DXToolStripMenuItem
            // 
            this.invertMouseIn3DXToolStripMenuItem.Name = "invertMouseIn3DXToolStripMenuItem";
            this.invertMouseIn3DXToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.invertMouseIn3DXToolStripMenuItem.Text = "Invert Mouse in 3D X";
            this.invertMouseIn3DXToolStripMenuItem.Click += new System.EventHandler(this.invertMouseIn3DXToolStripMenuItem_Click);
            // 
            // invertMouseIn3DYToolStripMenuItem
            // 
            this.invertMouseIn3DYToolStripMenuItem.Name = "invertMouseIn3DYToolStripMenuItem";
            this.invertMouseIn3DYToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.invertMouseIn3DYToolStripMenuItem.Text = "Invert Mouse in 3D Y";
            this.invertMouseIn3DYToolStripMenuItem.Click += new System.EventHandler(this.invertMouseIn3DYToolStripMenuItem_Click);
            // 
            // percentOfSpanTensionToolStripMenuItem
            // 
            this.percentOfSpanTensionToolStripMenuItem.Name = "percentOfSpanTensionToolStripMenuItem";
            this.percentOfSpanTensionToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.percentOfSpanTensionToolStripMenuItem.Text = "&Percent of Span Rated Strength to Apply as Tension...";
            this.percentOfSpanTensionToolStripMenuItem.Click += new System.EventHandler(this.percentOfSpanTensionToolStripMenuItem_Click);
            // 
            // savePoleHistoryArchiveToolStripMenuItem
            // 
            this.savePoleHistoryArchiveToolStripMenuItem.Name = "savePoleHistoryArchiveToolStripMenuItem";
            this.savePoleHistoryArchiveToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.savePoleHistoryArchiveToolStripMenuItem.Text = "Save Pole History Archive";
            this.savePoleHistoryArchiveToolStripMenuItem.Click += new System.EventHandler(this.savePoleHistoryArchiveToolStripMenuItem_Click);
            // 
            // autoSaveInetrval
            // 
            this.autoSaveInetrval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoSaveInetrval.Items.AddRange(new object[] {
            "Auto Save: Never",
            "Auto Save: Every 5 Edits",
            "Auto Save: Every 10 Edits",
            "Auto Save: Every 15 Edits",
            "Auto Save: Every 20 Edits",
            "Auto Save: Every 25 Edits"});
            this.autoSaveInetrval.Name = "autoSaveInetrval";
            this.autoSaveInetrval.Size = new System.Drawing.Size(240, 23);
            this.autoSaveInetrval.SelectedIndexChanged += new System.EventHandler(this.autoSaveInetrval_SelectedIndexChanged);
            // 
            // idleTimerIntervalToolStripMenuItem
            // 
            this.idleTimerIntervalToolStripMenuItem.Name = "idleTimerIntervalToolStripMenuItem";
            this.idleTimerIntervalToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.idleTimerIntervalToolStripMenuItem.Text = "Idle Timer Interval...";
            this.idleTimerIntervalToolStripMenuItem.Click += new System.EventHandler(this.idleTimerIntervalToolStripMenuItem_Click);
            // 
            // assembliesShownInNewAndSubstToolStripMenuItem
            // 
            this.assembliesShownInNewAndSubstToolStripMenuItem.Checked = true;
            this.assembliesShownInNewAndSubstToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.assembliesShownInNewAndSubstToolStripMenuItem.Name = "assembliesShownInNewAndSubstToolStripMenuItem";
            this.assembliesShownInNewAndSubstToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.assembliesShownInNewAndSubstToolStripMenuItem.Text = "Assemblies Shown in New and Subst Trees";
            this.assembliesShownInNewAndSubstToolStripMenuItem.Click += new System.EventHandler(this.assembliesShownInNewAndSubstToolStripMenuItem_Click);
            // 
            // setHeightAfterAssemblyDropToolStripMenuItem
            // 
            this.setHeightAfterAssemblyDropToolStripMenuItem.Checked = true;
            this.setHeightAfterAssemblyDropToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setHeightAfterAssemblyDropToolStripMenuItem.Name = "setHeightAfterAssemblyDropToolStripMenuItem";
            this.setHeightAfterAssemblyDropToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.setHeightAfterAssemblyDropToolStripMenuItem.Text = "Set Height After Assembly Drop";
            this.setHeightAfterAssemblyDropToolStripMenuItem.Click += new System.EventHandler(this.setHeightAfterAssemblyDropToolStripMenuItem_Click);
            // 
            // doubleBufferImageMeasurementToolStripMenuItem
            // 
            this.doubleBufferImageMeasurementToolStripMenuItem.Checked = true;
            this.doubleBufferImageMeasurementToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.doubleBufferImageMeasurementToolStripMenuItem.Name = "doubleBufferImageMeasurementToolStripMenuItem";
            this.doubleBufferImageMeasurementToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.doubleBufferImageMeasurementToolStripMenuItem.Text = "Double Buffer in Image Measurement";
            this.doubleBufferImageMeasurementToolStripMenuItem.Click += new System.EventHandler(this.doubleBufferImageMeasurementToolStripMenuItem_Click);
            // 
            // enable3DHardwareAccelerationToolStripMenuItem
            // 
            this.enable3DHardwareAccelerationToolStripMenuItem.Checked = true;
            this.enable3DHardwareAccelerationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enable3DHardwareAccelerationToolStripMenuItem.Name = "enable3DHardwareAccelerationToolStripMenuItem";
            this.enable3DHardwareAccelerationToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.enable3DHardwareAccelerationToolStripMenuItem.Text = "Enable 3D Hardware Acceleration";
            this.enable3DHardwareAccelerationToolStripMenuItem.Click += new System.EventHandler(this.enable3DHardwareAccelerationToolStripMenuItem_Click);
            // 
            // warnOnKeyboardDeleteToolStripMenuItem
            // 
            this.warnOnKeyboardDeleteToolStripMenuItem.Checked = true;
            this.warnOnKeyboardDeleteToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.warnOnKeyboardDeleteToolStripMenuItem.Name = "warnOnKeyboardDeleteToolStripMenuItem";
            this.warnOnKeyboardDeleteToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.warnOnKeyboardDeleteToolStripMenuItem.Text = "Warn on Keyboard Delete";
            this.warnOnKeyboardDeleteToolStripMenuItem.Click += new System.EventHandler(this.warnOnKeyboardDeleteToolStripMenuItem_Click);
            // 
            // automaticCopyOnItemClickToolStripMenuItem
            // 
            this.automaticCopyOnItemClickToolStripMenuItem.Name = "automaticCopyOnItemClickToolStripMenuItem";
            this.automaticCopyOnItemClickToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.automaticCopyOnItemClickToolStripMenuItem.Text = "Automatic Copy to Clipboard on Item Click";
            this.automaticCopyOnItemClickToolStripMenuItem.Click += new System.EventHandler(this.automaticCopyOnItemClickToolStripMenuItem_Click);
            // 
            // enableViewSwitchOnFunctionKeysToolStripMenuItem
            // 
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.Checked = true;
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.Name = "enableViewSwitchOnFunctionKeysToolStripMenuItem";
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.Text = "Enable Shortcut and Function Keys";
            this.enableViewSwitchOnFunctionKeysToolStripMenuItem.Click += new System.EventHandler(this.enableViewSwitchOnFunctionKeysToolStripMenuItem_Click);
            // 
            // StubPoleOptionsToolStripMenuItem
            // 
            this.StubPoleOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stubCreateAsNewPoleToolStripMenuItem,
            this.stubCreateAsVersionToolStripMenuItem,
            this.stubAutoGuyStubPoleToolStripMenuItem});
            this.StubPoleOptionsToolStripMenuItem.Name = "StubPoleOptionsToolStripMenuItem";
            this.StubPoleOptionsToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.StubPoleOptionsToolStripMenuItem.Text = "Stub Pole Options ...";
            // 
            // stubCreateAsNewPoleToolStripMenuItem
            // 
            this.stubCreateAsNewPoleToolStripMenuItem.Checked = true;
            this.stubCreateAsNewPoleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.stubCreateAsNewPoleToolStripMenuItem.Name = "stubCreateAsNewPoleToolStripMenuItem";
            this.stubCreateAsNewPoleToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.stubCreateAsNewPoleToolStripMenuItem.Text = "Create as New Pole Enabled";
            this.stubCreateAsNewPoleToolStripMenuItem.Click += new System.EventHandler(this.qPCreateAsNewPoleToolStripMenuItem_Click);
            // 
            // stubCreateAsVersionToolStripMenuItem
            // 
            this.stubCreateAsVersionToolStripMenuItem.Checked = true;
            this.stubCreateAsVersionToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.stubCreateAsVersionToolStripMenuItem.Name = "stubCreateAsVersionToolStripMenuItem";
            this.stubCreateAsVersionToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.stubCreateAsVersionToolStripMenuItem.Text = "Create as Version Enabled";
            this.stubCreateAsVersionToolStripMenuItem.Click += new System.EventHandler(this.qPCreateAsVersionToolStripMenuItem_Click);
            // 
            // stubAutoGuyStubPoleToolStripMenuItem
            // 
            this.stubAutoGuyStubPoleToolStripMenuItem.Checked = true;
            this.stubAutoGuyStubPoleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.stubAutoGuyStubPoleToolStripMenuItem.Name = "stubAutoGuyStubPoleToolStripMenuItem";
            this.stubAutoGuyStubPoleToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.stubAutoGuyStubPoleToolStripMenuItem.Text = "Auto Guy Stub Pole Enabled";
            this.stubAutoGuyStubPoleToolStripMenuItem.Click += new System.EventHandler(this.qPAutoGuyStubPoleToolStripMenuItem_Click);
            // 
            // showErrorTabAutomaticallyToolStripMenuItem
            // 
            this.showErrorTabAutomaticallyToolStripMenuItem.Checked = true;
            this.showErrorTabAutomaticallyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showErrorTabAutomaticallyToolStripMenuItem.Name = "showErrorTabAutomaticallyToolStripMenuItem";
            this.showErrorTabAutomaticallyToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.showErrorTabAutomaticallyToolStripMenuItem.Text = "Show Error Tab Automatically";
            this.showErrorTabAutomaticallyToolStripMenuItem.Click += new System.EventHandler(this.showErrorTabAutomaticallyToolStripMenuItem_Click);
            // 
            // movePoleSegmentsTogetherToolStripMenuItem
            // 
            this.movePoleSegmentsTogetherToolStripMenuItem.Checked = true;
            this.movePoleSegmentsTogetherToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.movePoleSegmentsTogetherToolStripMenuItem.Name = "movePoleSegmentsTogetherToolStripMenuItem";
            this.movePoleSegmentsTogetherToolStripMenuItem.ShowShortcutKeys = false;
            this.movePoleSegmentsTogetherToolStripMenuItem.Size = new System.Drawing.Size(353, 22);
            this.movePoleSegmentsTogetherToolStripMenuItem.Text = "Move Pole Segments Together";
            this.movePoleSegmentsTogetherToolStripMenuItem.Click += new System.EventHandler(this.movePoleSegmentsTogetherToolStripMenuItem_Click);
            // 
            // managePluginsToolStripMenuItem
            // 
            this.managePluginsToolStripMenuItem.Name = "managePluginsToolStripMenuItem";
            this.managePluginsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.managePluginsToolStripMenuItem.Text = "Manage Plugins...";
            this.managePluginsToolStripMenuItem.Click += new System.EventHandler(this.managePluginsToolStripMenuItem_Click);
            // 
            // findmenuItem
            // 
            this.findmenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.findmenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.findmenuItem.Image = ((System.Drawing.Image)(resources.GetObject("findmenuItem.Image")));
            this.findmenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.findmenuItem.Name = "findmenuItem";
            this.findmenuItem.Size = new System.Drawing.Size(23, 24);
            this.findmenuItem.Text = "findMenuItem";
            this.findmenuItem.ToolTipText = "Find Menu Item ( ctrl+? )";
            this.findmenuItem.Click += new System.EventHandler(this.findmenuItem_Click);
            // 
            // namedLayoutDeleteButton
            // 
            this.namedLayoutDeleteButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.namedLayoutDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.namedLayoutDeleteButton.Enabled = false;
            this.namedLayoutDeleteButton.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.namedLayoutDeleteButton.ForeColor = System.Drawing.Color.DarkRed;
            this.namedLayoutDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("namedLayoutDeleteButton.Image")));
            this.namedLayoutDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.namedLayoutDeleteButton.Name = "namedLayoutDeleteButton";
            this.namedLayoutDeleteButton.Size = new System.Drawing.Size(23, 24);
            this.namedLayoutDeleteButton.Text = "X";
            this.namedLayoutDeleteButton.ToolTipText = "Delete named view";
            this.namedLayoutDeleteButton.Click += new System.EventHandler(this.namedLayoutDeleteButton_Click);
            // 
            // namedDockingLayoutComboBox
            // 
            this.namedDockingLayoutComboBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.namedDockingLayoutComboBox.Name = "namedDockingLayoutComboBox";
            this.namedDockingLayoutComboBox.Size = new System.Drawing.Size(121, 27);
            this.namedDockingLayoutComboBox.ToolTipText = "Named view";
            this.namedDockingLayoutComboBox.SelectedIndexChanged += new System.EventHandler(this.namedDockingLayoutComboBox_SelectedIndexChanged);
            this.namedDockingLayoutComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.namedDockingLayoutComboBox_KeyUp);
            // 
            // toolStripDropDownButtonHelp
            // 
            this.toolStripDropDownButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oCalcHelpToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.moreToolStripMenuItem1,
            this.toolStripMenuItem32,
            this.enterOrChangeProductKeyToolStripMenuItem,
            this.foldersToolStripMenuItem});
            this.toolStripDropDownButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonHelp.Image")));
            this.toolStripDropDownButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonHelp.Name = "toolStripDropDownButtonHelp";
            this.toolStripDropDownButtonHelp.Size = new System.Drawing.Size(45, 24);
            this.toolStripDropDownButtonHelp.Text = "&Help";
            // 
            // oCalcHelpToolStripMenuItem
            // 
            this.oCalcHelpToolStripMenuItem.Name = "oCalcHelpToolStripMenuItem";
            this.oCalcHelpToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.oCalcHelpToolStripMenuItem.Text = "O-Calc® Pro &Help";
            this.oCalcHelpToolStripMenuItem.Click += new System.EventHandler(this.oCalcHelpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            // 
            // moreToolStripMenuItem1
            // 
            this.moreToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.additionalDocumentsToolStripMenuItem,
            this.viewInformationalVideosToolStripMenuItem,
            this.oCalcProWIKIToolStripMenuItem});
            this.moreToolStripMenuItem1.Name = "moreToolStripMenuItem1";
            this.moreToolStripMenuItem1.Size = new System.Drawing.Size(226, 22);
            this.moreToolStripMenuItem1.Text = "&More Information";
            // 
            // additionalDocumentsToolStripMenuItem
            // 
            this.additionalDocumentsToolStripMenuItem.Name = "additionalDocumentsToolStripMenuItem";
            this.additionalDocumentsToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.additionalDocumentsToolStripMenuItem.Text = "Additional Documents";
            this.additionalDocumentsToolStripMenuItem.Click += new System.EventHandler(this.additionalDocumentsToolStripMenuItem_Click);
            // 
            // viewInformationalVideosToolStripMenuItem
            // 
            this.viewInformationalVideosToolStripMenuItem.Name = "viewInformationalVideosToolStripMenuItem";
            this.viewInformationalVideosToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.viewInformationalVideosToolStripMenuItem.Text = "View Informational Videos";
            this.viewInformationalVideosToolStripMenuItem.Click += new System.EventHandler(this.viewInformationalVideosToolStripMenuItem_Click);
            // 
            // oCalcProWIKIToolStripMenuItem
            // 
            this.oCalcProWIKIToolStripMenuItem.Name = "oCalcProWIKIToolStripMenuItem";
            this.oCalcProWIKIToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.oCalcProWIKIToolStripMenuItem.Text = "O-Calc Pro WIKI";
            this.oCalcProWIKIToolStripMenuItem.Click += new System.EventHandler(this.oCalcProWIKIToolStripMenuItem_Click);
            // 
            // toolStripMenuItem32
            // 
            this.toolStripMenuItem32.Name = "toolStripMenuItem32";
            this.toolStripMenuItem32.Size = new System.Drawing.Size(223, 6);
            // 
            // enterOrChangeProductKeyToolStripMenuItem
            // 
            this.enterOrChangeProductKeyToolStripMenuItem.Name = "enterOrChangeProductKeyToolStripMenuItem";
            this.enterOrChangeProductKeyToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.enterOrChangeProductKeyToolStripMenuItem.Text = "Enter or Change Product &Key";
            this.enterOrChangeProductKeyToolStripMenuItem.Click += new System.EventHandler(this.enterOrChangeProductKeyToolStripMenuItem_Click);
            // 
            // foldersToolStripMenuItem
            // 
            this.foldersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userRootToolStripMenuItem,
            this.allUsersRootToolStripMenuItem,
            this.camerasAndCVTsToolStripMenuItem,
            this.systemTempFolderToolStripMenuItem,
            this.registryToolStripMenuItem,
            this.reportsFolderToolStripMenuItem,
            this.catalogFoldersToolStripMenuItem});
            this.foldersToolStripMenuItem.Name = "foldersToolStripMenuItem";
            this.foldersToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.foldersToolStripMenuItem.Text = "Folders";
            // 
            // userRootToolStripMenuItem
            // 
            this.userRootToolStripMenuItem.Name = "userRootToolStripMenuItem";
            this.userRootToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.userRootToolStripMenuItem.Text = "User Root Folder";
            this.userRootToolStripMenuItem.Click += new System.EventHandler(this.userRootToolStripMenuItem_Click);
            // 
            // allUsersRootToolStripMenuItem
            // 
            this.allUsersRootToolStripMenuItem.Name = "allUsersRootToolStripMenuItem";
            this.allUsersRootToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.allUsersRootToolStripMenuItem.Text = "All Users Root Folder";
            this.allUsersRootToolStripMenuItem.Click += new System.EventHandler(this.allUsersRootToolStripMenuItem_Click);
            // 
            // camerasAndCVTsToolStripMenuItem
            // 
            this.camerasAndCVTsToolStripMenuItem.Name = "camerasAndCVTsToolStripMenuItem";
            this.camerasAndCVTsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.camerasAndCVTsToolStripMenuItem.Text = "Cameras and CVTs";
            this.camerasAndCVTsToolStripMenuItem.Click += new System.EventHandler(this.camerasAndCVTsToolStripMenuItem_Click);
            // 
            // systemTempFolderToolStripMenuItem
            // 
            this.systemTempFolderToolStripMenuItem.Name = "systemTempFolderToolStripMenuItem";
            this.systemTempFolderToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.systemTempFolderToolStripMenuItem.Text = "System Temp Folder";
            this.systemTempFolderToolStripMenuItem.Click += new System.EventHandler(this.systemTempFolderToolStripMenuItem_Click);
            // 
            // registryToolStripMenuItem
            // 
            this.registryToolStripMenuItem.Name = "registryToolStripMenuItem";
            this.registryToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.registryToolStripMenuItem.Text = "Registry Values";
            this.registryToolStripMenuItem.Click += new System.EventHandler(this.registryToolStripMenuItem_Click);
            // 
            // reportsFolderToolStripMenuItem
            // 
            this.reportsFolderToolStripMenuItem.Name = "reportsFolderToolStripMenuItem";
            this.reportsFolderToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.reportsFolderToolStripMenuItem.Text = "Reports Folder";
            this.reportsFolderToolStripMenuItem.Click += new System.EventHandler(this.reportsFolderToolStripMenuItem_Click);
            // 
            // catalogFoldersToolStripMenuItem
            // 
            this.catalogFoldersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.catalogsToolStripMenuItem,
            this.expansionStateToolStripMenuItem});
            this.catalogFoldersToolStripMenuItem.Name = "catalogFoldersToolStripMenuItem";
            this.catalogFoldersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.catalogFoldersToolStripMenuItem.Text = "Catalog Folders";
            // 
            // catalogsToolStripMenuItem
            // 
            this.catalogsToolStripMenuItem.Name = "catalogsToolStripMenuItem";
            this.catalogsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.catalogsToolStripMenuItem.Text = "Catalog File";
            // 
            // expansionStateToolStripMenuItem
            // 
            this.expansionStateToolStripMenuItem.Name = "expansionStateToolStripMenuItem";
            this.expansionStateToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.expansionStateToolStripMenuItem.Text = "Expansion State";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(61, 24);
            this.toolStripLabel1.Text = "LoadCase:";
            // 
            // toolStripComboBoxActiveLoadCase
            // 
            this.toolStripComboBoxActiveLoadCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxActiveLoadCase.Name = "toolStripComboBoxActiveLoadCase";
            this.toolStripComboBoxActiveLoadCase.Size = new System.Drawing.Size(260, 23);
            this.toolStripComboBoxActiveLoadCase.ToolTipText = "Currently Selected LoadCase";
            this.toolStripComboBoxActiveLoadCase.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxActiveLoadCase_SelectedIndexChanged);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Size = new System.Drawing.Size(164, 6);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelFileName,
            this.toolStripStatusLabelWorking,
            this.toolStripStatusUserLevel,
            this.structureTypeLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 491);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(804, 24);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelFileName
            // 
            this.toolStripStatusLabelFileName.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStripStatusLabelFileName.Name = "toolStripStatusLabelFileName";
            this.toolStripStatusLabelFileName.Size = new System.Drawing.Size(76, 19);
            this.toolStripStatusLabelFileName.Text = "O-Calc® Pro";
            // 
            // toolStripStatusLabelWorking
            // 
            this.toolStripStatusLabelWorking.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelWorking.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelWorking.Name = "toolStripStatusLabelWorking";
            this.toolStripStatusLabelWorking.Size = new System.Drawing.Size(43, 19);
            this.toolStripStatusLabelWorking.Text = "Ready";
            this.toolStripStatusLabelWorking.Click += new System.EventHandler(this.toolStripStatusLabelWorking_Click);
            // 
            // toolStripStatusUserLevel
            // 
            this.toolStripStatusUserLevel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStripStatusUserLevel.Name = "toolStripStatusUserLevel";
            this.toolStripStatusUserLevel.Size = new System.Drawing.Size(109, 19);
            this.toolStripStatusUserLevel.Text = "User Level : Normal";
            this.toolStripStatusUserLevel.Click += new System.EventHandler(this.toolStripStatusUserLevel_Click);
            // 
            // structureTypeLabel
            // 
            this.structureTypeLabel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.structureTypeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.structureTypeLabel.ForeColor = System.Drawing.Color.Maroon;
            this.structureTypeLabel.Name = "structureTypeLabel";
            this.structureTypeLabel.Size = new System.Drawing.Size(561, 19);
            this.structureTypeLabel.Spring = true;
            this.structureTypeLabel.Text = "- -";
            this.structureTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // threadInteractionTimer
            // 
            this.threadInteractionTimer.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // deferredImageLoadTimer
            // 
            this.deferredImageLoadTimer.Tick += new System.EventHandler(this.deferredImageLoadTimer_Tick);
            // 
            // dockPanel1
            // 
            this.dockPanel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.dockPanel1.DockBackColor = System.Drawing.SystemColors.ButtonShadow;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel1.Location = new System.Drawing.Point(12, 38);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(782, 446);
            this.dockPanel1.TabIndex = 0;
            this.dockPanel1.ActiveDocumentChanged += new System.EventHandler(this.dockPanel1_ActiveItemChanged);
            this.dockPanel1.ActiveContentChanged += new System.EventHandler(this.dockPanel1_ActiveItemChanged);
            this.dockPanel1.ActivePaneChanged += new System.EventHandler(this.dockPanel1_ActiveItemChanged);
            // 
            // checkForUpdateTimer
            // 
            this.checkForUpdateTimer.Tick += new System.EventHandler(this.checkForUpdateTimer_Tick);
            // 
            // OBRAVOMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dockPanel1);
            this.Name = "OBRAVOMain";
            this.Size = new System.Drawing.Size(804, 515);
            this.Load += new System.EventHandler(this.PPLMain_Load);
            this.Resize += new System.EventHandler(this.PPLMain_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer idleTimer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem newPole;
        private System.Windows.Forms.ToolStripMenuItem woodDistributionPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem steelDistributionPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem concreteDistributionPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compositePoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem segmentedPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiPoleStructureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem latticeStructureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem fromExistingTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currentlyLoadedPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectFromCatalogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useExistingFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadPole;
        private System.Windows.Forms.ToolStripMenuItem savePole;
        private System.Windows.Forms.ToolStripMenuItem savePoleAs;
        private System.Windows.Forms.ToolStripMenuItem closePole;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem31;
        private System.Windows.Forms.ToolStripMenuItem moreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadArchivedPoleFromHistory;
        private System.Windows.Forms.ToolStripMenuItem poleReviewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailPole;
        private System.Windows.Forms.ToolStripMenuItem setDefaultFileNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem recentFileMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton previewDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toNewPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toNewVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openPreviewedPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton_Edit;
        public System.Windows.Forms.ToolStripMenuItem elementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem heightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem referencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setAngleReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAngleReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem setElevationReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearElevationReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem clearAllReferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem poleImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem removeAllImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeCurrentImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeAllExceptCurrentImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unEmbedImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem printImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printAllImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem currentImageAsPrimaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poleCoordinatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repositionPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem constrainAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem newVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem woodDistributionPoleToolStripVersionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem steelDistributionPoleVersionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem concreteDistributionPoleVersionMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem moreStructureTypesVersion;
        private System.Windows.Forms.ToolStripMenuItem compositePoleToolStripVersionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem segmentedPoleNewVersion;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem multiPoleStructureToolVersionItem;
        private System.Windows.Forms.ToolStripMenuItem latticeStructureVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StubPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem asANewPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem asAPoleVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchPoleReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customPoleReportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportBatchPoleInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem clearanceAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearancesAndViolationsEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem showClearanceRulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearanceRulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem clearanceRulesMaintenanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportClearanceRulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importClearanceRulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadCaseComparisonToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem strengthReductionCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sagTensionCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tensionTableGeneratorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem catalogMaintenanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageCatalogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem catalogMaintenanceModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userLevel;
        private System.Windows.Forms.ToolStripMenuItem generalUserLevel;
        private System.Windows.Forms.ToolStripMenuItem restrictedUserLevel;
        private System.Windows.Forms.ToolStripMenuItem administrativeUserLevel;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem viewColorLegendToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem miscToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadPluginsAndReportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installPluginsAndReportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem calculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modulusOfElasticityCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aWGReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem concretePoleClassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem soilClassListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rulingSpanCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poleSectionEvaluationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forceSummaryOfSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fillMomentTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bulkDataEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cleanTempFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadLatestInstallerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadCameraAndCVTDefinitionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem photoMeasurementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cVTConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lensCalibrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDefaultMeasurementFontSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDefaultMeasurementColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoCreateMeasurementLabelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schemaExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schemaExplorerPDFformat;
        private System.Windows.Forms.ToolStripMenuItem schemaExplorerHTMLformat;
        private System.Windows.Forms.ToolStripMenuItem dumpReportingParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpForcesDetailReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpCatalogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem finiteElementModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMeshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nodeBeamSummaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createNodeBeamModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem themeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem darkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legacyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem36;
        private System.Windows.Forms.ToolStripMenuItem flatVisualStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem dViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem birdsEyeViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freeFlightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem save3DViewToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem save3DViewToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem print3DViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem setSavedImageSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem updateCapacitySummaryBut;
        private System.Windows.Forms.ToolStripMenuItem defaultDockingLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshAllViewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetAllFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton menuOptions;
        private System.Windows.Forms.ToolStripMenuItem capacityDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoSummary;
        private System.Windows.Forms.ToolStripMenuItem capacityMeterDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem capacityNumericDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem factorOfSafetyDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem latticeStructureOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoLatheNode;
        private System.Windows.Forms.ToolStripMenuItem autoLatheBeam;
        private System.Windows.Forms.ToolStripMenuItem visualizationColorSchemeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redGreenBlueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redGreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullSpectrumToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem infoTipsAndDataToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem infoTipsEnabledToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem componentLoadInfoTipsEnabledToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem catalogInfoTipsEnabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem heatMapSegmentTipsEnabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem heatMapMomentAndLoadDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllAttributesInInfoTipsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllCategoriesInEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rememberAttributeFilterSettingsInDEPToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem showTBDItemStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsIn3DViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayCameraPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem perspectiveCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orthographicCameraToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem additionalLightSourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem labelsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem labelElementsIn3DViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem measureCursorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDamageAndDecayMarkersToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem showCompassIn3DViewToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem displayWindDirectionArrowToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem displayWindPressureToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem displayHeightsRulerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem heightFilteringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem angleFilteringToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem visualizationToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem renderDeflectionPathExageratedToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem renderDeflectionGhostToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem exagerateGhostRadiusToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem showCapacityUtilizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem30;
        public System.Windows.Forms.ToolStripMenuItem renderSweepVisualizationToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem sweepVisualization3DSurfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem animateSelectedObjectFlashToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem show3DViewWhenPoleOpenedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem unitsConventionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem metricToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decimalFeetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backwardCompatMode;
        private System.Windows.Forms.ToolStripComboBox saveAsVersion;
        private System.Windows.Forms.ToolStripMenuItem warnWhenOpeningMoreRecentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem26;
        private System.Windows.Forms.ToolStripMenuItem enableDisablePromptsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterAvailableReportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem27;
        private System.Windows.Forms.ToolStripMenuItem miscOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayPoleSavedConfirmationToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem divideAddMenuItemsByCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showTextAndImagesInInventoryMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem invertMouseWheelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem invertMouseIn3DXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem invertMouseIn3DYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem percentOfSpanTensionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savePoleHistoryArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox autoSaveInetrval;
        private System.Windows.Forms.ToolStripMenuItem idleTimerIntervalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assembliesShownInNewAndSubstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setHeightAfterAssemblyDropToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doubleBufferImageMeasurementToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem enable3DHardwareAccelerationToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem warnOnKeyboardDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem automaticCopyOnItemClickToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableViewSwitchOnFunctionKeysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StubPoleOptionsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem stubCreateAsNewPoleToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem stubCreateAsVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stubAutoGuyStubPoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showErrorTabAutomaticallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem movePoleSegmentsTogetherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem managePluginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton findmenuItem;
        private System.Windows.Forms.ToolStripButton namedLayoutDeleteButton;
        private System.Windows.Forms.ToolStripComboBox namedDockingLayoutComboBox;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonHelp;
        private System.Windows.Forms.ToolStripMenuItem oCalcHelpToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moreToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem additionalDocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewInformationalVideosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oCalcProWIKIToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem32;
        private System.Windows.Forms.ToolStripMenuItem enterOrChangeProductKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem foldersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userRootToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allUsersRootToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem camerasAndCVTsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemTempFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem catalogFoldersToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem catalogsToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem expansionStateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        public System.Windows.Forms.ToolStripComboBox toolStripComboBoxActiveLoadCase;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem20;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem23;
        private System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFileName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelWorking;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusUserLevel;
        private System.Windows.Forms.ToolStripStatusLabel structureTypeLabel;
        private System.Windows.Forms.Timer threadInteractionTimer;
        private System.Windows.Forms.Timer deferredImageLoadTimer;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        private System.Windows.Forms.Timer checkForUpdateTimer;
    }
}
