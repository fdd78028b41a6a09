using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using PPL_CorvusImageViewer;
using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {
        #region File menu

        /// <summary>
        /// A new pole or version of one structure type: the type's own dialog fills it in first.
        /// A new pole takes its place from the location provider, when one answers.
        /// </summary>
        private void NewStructure(POLE_TYPE pType, bool pAsVersion)
        {
            // A version is added to the loaded pole, so only a new pole asks to save first, and it
            // stops if the user cancels. Viewer mode creates nothing.
            if (ViewerMode || (!pAsVersion && !TestAndPromptSave())) return;
            PPLPole lPole = MakePole(pType);
            // A cancelled type dialog leaves the loaded pole untouched.
            if ((lPole == null) || (lPole.CreateNewElementFromScratchOrSubstitute(this, true) != DialogResult.OK)) return;
            if (pAsVersion)
            {
                NewVersionFromTemplate(lPole);
                return;
            }
            NewPoleFromTemplate(lPole, false);
            // This runs after the new pole is in place, so the answer lands in the new pole's
            // location. With no answer the location stays as created.
            AskGeoLocationProvider(GEO_LOCATION_MODE.GEO_LOCATION_START, cCurrentGroundlineElement.cPoleLocation);
        }

        /// <summary>
        /// Asks the location plug-ins in turn; pLocation takes the answer of the first that says to
        /// use it.
        /// </summary>
        private bool AskGeoLocationProvider(GEO_LOCATION_MODE pMode, LandbaseCoordinate pLocation)
        {
            if (GeoLocationProvider == null) return false;
            // Each handler is called on its own so the first that sets lUse wins. Calling the
            // multicast delegate directly would keep only the last handler's out value.
            foreach (GeoLocationEventHandler lProvider in GeoLocationProvider.GetInvocationList())
            {
                // Each provider gets a fresh coordinate, so nothing written by one that declines
                // reaches pLocation or the next provider.
                LandbaseCoordinate lLocation = new LandbaseCoordinate();
                bool lUse;
                bool lEnabled = true;
                string lButtonText = String.Empty;
                lProvider(pMode, lLocation, out lUse, ref lEnabled, ref lButtonText);
                if (!lUse) continue;
                pLocation.Copy(lLocation);
                return true;
            }
            return false;
        }

        private void woodDistributionPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.WOOD, false);
        }

        private void steelDistributionPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.STEEL, false);
        }

        private void concreteDistributionPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.CONCRETE, false);
        }

        private void compositePoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.COMPOSITE, false);
        }

        private void segmentedPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.SEGMENTED, false);
        }

        private void multiPoleStructureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.MULTI_POLE, false);
        }

        private void latticeStructureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.LATTICE, false);
        }

        private void fromExistingTemplateToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            currentlyLoadedPoleToolStripMenuItem.Enabled = GetPole() != null;
            selectFromCatalogToolStripMenuItem.Enabled = IsCatalogLoaded(false);
        }

        private void eMailPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            using (GetValue lAddress = new GetValue("E-Mail Pole To", "Address"))
            {
                // The last address used is offered again from the registry.
                lAddress.Value = GetRegistryValueString("EMail", "Last", String.Empty);
                // An empty or all-blank address sends nothing and is not remembered.
                if ((lAddress.ShowDialog() != DialogResult.OK) || (lAddress.Value.Trim() == String.Empty)) return;
                SetRegistryValue("EMail", "Last", lAddress.Value.Trim());
                EmailPole(lAddress.Value.Trim());
            }
        }

        /// <summary>
        /// Writes a copy of the pole into an unsent message to pAddress and
        /// opens it in the mail program; nothing is sent from here.
        /// </summary>
        public void EmailPole(string pAddress)
        {
            if (GetPole() == null) return;
            try
            {
                // A fresh folder per message means the only .eml file found there afterwards is
                // this one.
                string lFolder = Path.Combine(Path.GetTempPath(), "PPLMail" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(lFolder);
                // A pole never saved is attached as Pole.pplx.
                string lName = (LoadedPolePath == String.Empty) ? "Pole.pplx" : Path.GetFileName(LoadedPolePath);
                string lPolePath = Path.Combine(lFolder, lName);
                // If the copy cannot be saved, no message is made.
                if (!DoSavePole(lPolePath, SaveAsVersion, cCurrentGroundlineElement.ContainsEmbeddedImages, true)) return;

                using (MailMessage lMail = new MailMessage())
                {
                    lMail.From = new MailAddress("pole@localhost", Environment.UserName);
                    lMail.To.Add(pAddress);
                    lMail.Subject = Path.GetFileNameWithoutExtension(lName);
                    lMail.Body = "Pole file " + lName + " is attached.";
                    // Mail programs that honour X-Unsent open the file as a draft to edit and
                    // send, not as a received message.
                    lMail.Headers.Add("X-Unsent", "1");
                    lMail.Attachments.Add(new Attachment(lPolePath));
                    using (SmtpClient lClient = new SmtpClient())
                    {
                        // The pickup directory makes SmtpClient write the message as an .eml file
                        // into the folder. No server is contacted.
                        lClient.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        lClient.PickupDirectoryLocation = lFolder;
                        lClient.Send(lMail);
                    }
                }
                string[] lMessages = Directory.GetFiles(lFolder, "*.eml");
                // The .eml file opens in whatever program the system has for that extension.
                if (lMessages.Length > 0) System.Diagnostics.Process.Start(lMessages[0]);
            }
            catch (Exception ex)
            {
                // This also catches an address that MailAddressCollection rejects as badly formed.
                PPLMessageBox.Show(ex, "E-Mail Pole");
            }
        }

        #endregion

        #region Edit menu

        /// <summary>
        /// The reference origin is taken from the one element selected.
        /// </summary>
        private PPLElement SelectedReferenceElement()
        {
            List<PPLElement> lSelected = cInventory.GetSelectedElements();
            // No selection or several elements selected gives a message and null, and callers then
            // change nothing.
            if ((lSelected == null) || (lSelected.Count != 1))
            {
                PPLMessageBox.Show("Select one element to take the reference origin from.", "Reference Origin");
                return null;
            }
            return lSelected[0];
        }

        private void setAngleReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLElement lElement = SelectedReferenceElement();
            if (lElement == null) return;
            // NaN, as set by the clear items, marks that no angle reference is in use.
            PoleTopView.gReferenceAngleRad = lElement.GetRealWorldCoordinateA();
            RebuildAllDisplays();
        }

        private void clearAngleReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PoleTopView.gReferenceAngleRad = Double.NaN;
            RebuildAllDisplays();
        }

        private void setElevationReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLElement lElement = SelectedReferenceElement();
            if (lElement == null) return;
            PoleSideView.gReferenceHeightIn = lElement.GetRealWorldHeightFromGL();
            RebuildAllDisplays();
        }

        private void clearElevationReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PoleSideView.gReferenceHeightIn = Double.NaN;
            RebuildAllDisplays();
        }

        private void clearAllReferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PoleTopView.gReferenceAngleRad = Double.NaN;
            PoleSideView.gReferenceHeightIn = Double.NaN;
            RebuildAllDisplays();
        }

        private void poleImagesToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            PPLPole lPole = GetPole();
            // A current image counts only when the photo in the measuring window is one of this
            // pole's images.
            bool lHasImages = (lPole != null) && (lPole.cImages.cImages.Count > 0);
            bool lHasCurrent = lHasImages && (CurrentPoleImage() != null);
            // Pasting needs a pole and an image on the clipboard.
            pasteImageToolStripMenuItem.Enabled = (lPole != null) && Clipboard.ContainsImage();
            removeAllImagesToolStripMenuItem.Enabled = lHasImages;
            unEmbedImagesToolStripMenuItem.Enabled = lHasImages && cCurrentGroundlineElement.ContainsEmbeddedImages;
            printAllImagesToolStripMenuItem.Enabled = lHasImages;
            reloadImagesToolStripMenuItem.Enabled = lHasImages;
            removeCurrentImageToolStripMenuItem.Enabled = lHasCurrent;
            removeAllExceptCurrentImageToolStripMenuItem.Enabled = lHasCurrent;
            printImageToolStripMenuItem.Enabled = lHasCurrent;
            currentImageAsPrimaryToolStripMenuItem.Enabled = lHasCurrent;
        }

        /// <summary>
        /// The pole's photo shown in the measuring window, or null.
        /// </summary>
        private PPLPole.PoleImageSet.PoleImage CurrentPoleImage()
        {
            PPLPole lPole = GetPole();
            if ((lPole == null) || (cPhotoMeasure == null)) return null;
            string lPath = cPhotoMeasure.corvusImageControl1.CurrentImagePath;
            // Matched by path; null when no measuring window is open or the photo shown belongs to
            // no image of the pole.
            return lPole.cImages.cImages.Find(i => i.cImagePath == lPath);
        }

        private void selectImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChoosePoleImages(false);
        }

        private void addImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChoosePoleImages(true);
        }

        /// <summary>
        /// The photos picked in the thumbnail browser go to the pole, after its own when pAppend.
        /// </summary>
        private void ChoosePoleImages(bool pAppend)
        {
            if (GetPole() == null) return;
            using (SelectImagesForm lForm = new SelectImagesForm())
            {
                SetToolFormPosition(lForm);
                lForm.ShowDialog();
                // Nothing changes when no thumbnail is left selected.
                if (lForm.corvusThumbnailListView1.SelectedItems.Count < 1) return;
                StringCollection lPaths = new StringCollection();
                foreach (ListViewItem lItem in lForm.corvusThumbnailListView1.SelectedItems)
                {
                    // An item's text is its file name within the browsed folder.
                    lPaths.Add(Path.Combine(lForm.cSelectedPath, lItem.Text));
                }
                AssociatePoleImages(lPaths, pAppend, true, true);
            }
        }

        private void removeAllImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PPLMessageBox.Show("Remove all images from the pole?", "Remove Images", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // The snapshot is taken before the change so Undo brings the images back.
            SnapForUndo("Pole Images", GetPole());
            cCurrentGroundlineElement.RemoveAllImages();
            // Reloading makes the measuring window drop the photos just removed.
            LoadImagesForMeasurement(GetPole());
        }

        private void removeCurrentImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole.PoleImageSet.PoleImage lCurrent = CurrentPoleImage();
            if (lCurrent == null) return;
            SnapForUndo("Pole Images", GetPole());
            GetPole().cImages.cImages.Remove(lCurrent);
            LoadImagesForMeasurement(GetPole());
        }

        private void removeAllExceptCurrentImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole.PoleImageSet.PoleImage lCurrent = CurrentPoleImage();
            if (lCurrent == null) return;
            SnapForUndo("Pole Images", GetPole());
            // Matched by reference, so only the shown image object is kept.
            GetPole().cImages.cImages.RemoveAll(i => i != lCurrent);
            LoadImagesForMeasurement(GetPole());
        }

        /// <summary>
        /// Embedded photos are written out as files in a chosen folder, and the pole links them
        /// from there.
        /// </summary>
        private void unEmbedImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            using (FolderBrowserDialog lFolder = new FolderBrowserDialog())
            {
                lFolder.Description = "Folder for the un-embedded images";
                // Starts in the pole file's folder, or in My Documents for a pole never saved.
                lFolder.SelectedPath = (LoadedPolePath == String.Empty) ? GetFolderPath(PPLFolder.MyDocuments) : Path.GetDirectoryName(LoadedPolePath);
                if (lFolder.ShowDialog() != DialogResult.OK) return;
                SnapForUndo("Un-Embed Images", GetPole());
                // The folder is passed ending in one backslash: C:\Photos becomes C:\Photos\, and
                // C:\ stays as it is.
                string lPath = lFolder.SelectedPath.EndsWith("\\") ? lFolder.SelectedPath : lFolder.SelectedPath + "\\";
                cCurrentGroundlineElement.UnEmbedImages(lPath);
                LoadImagesForMeasurement(GetPole());
            }
        }

        /// <summary>
        /// Prints the photo shown, with its measurement marks.
        /// </summary>
        private void PrintCurrentImage()
        {
            // The bitmap is disposed once the JPEG copy has been written and handed to the
            // printer.
            using (Bitmap lImage = cPhotoMeasure.corvusImageControl1.GetDecoratedImage(1))
            {
                if (lImage == null) return;
                // A new name for every print, so printing all images never writes two pages to the
                // same file.
                string lPath = Path.Combine(Path.GetTempPath(), "PPLTempImage" + Guid.NewGuid().ToString("N") + ".jpg");
                lImage.Save(lPath, ImageFormat.Jpeg);
                new ImagePrinter().Print(lPath);
            }
        }

        private void printImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentPoleImage() != null) PrintCurrentImage();
        }

        private void printAllImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cPhotoMeasure == null) return;
            CorvusImageControl lViewer = cPhotoMeasure.corvusImageControl1;
            List<CorvusImageData> lImages = lViewer.GetImagesList();
            // IndexOf gives -1 when nothing is shown, and then no image is restored afterwards.
            int lShown = lImages.IndexOf(lViewer.GetCurrentImageData());
            for (int i = 0; i < lImages.Count; i++)
            {
                // PrintCurrentImage prints whatever photo is shown, so each photo must be made
                // current first.
                lViewer.SetCurrentImage(i);
                PrintCurrentImage();
            }
            if (lShown >= 0) lViewer.SetCurrentImage(lShown);
        }

        /// <summary>
        /// The first of the pole's photos is its primary one.
        /// </summary>
        private void currentImageAsPrimaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole.PoleImageSet.PoleImage lCurrent = CurrentPoleImage();
            if (lCurrent == null) return;
            SnapForUndo("Pole Images", GetPole());
            // Remove then Insert moves the image to the front and keeps the others in their order.
            GetPole().cImages.cImages.Remove(lCurrent);
            GetPole().cImages.cImages.Insert(0, lCurrent);
            LoadImagesForMeasurement(GetPole());
        }

        private void reloadImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() != null) LoadImagesForMeasurement(GetPole());
        }

        /// <summary>
        /// Edits where the pole stands; a location plug-in may supply the position in the field
        /// while the pole has none.
        /// </summary>
        private void poleCoordinatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            using (GeoLocation lForm = new GeoLocation(this))
            {
                lForm.cCoordinate.Copy(cCurrentGroundlineElement.cPoleLocation);
                // A latitude and longitude of exactly 0 count as no location. Only then is a
                // plug-in asked, and its answer only prefills the dialog.
                if ((lForm.cCoordinate.Latitude == 0) && (lForm.cCoordinate.Longitude == 0))
                {
                    AskGeoLocationProvider(GEO_LOCATION_MODE.FIELD, lForm.cCoordinate);
                }
                SetToolFormPosition(lForm);
                if (lForm.ShowDialog() != DialogResult.OK) return;
                // The snapshot follows OK, so a cancelled dialog leaves no undo step.
                SnapForUndo("Pole Coordinates", GetPole());
                cCurrentGroundlineElement.cPoleLocation.Copy(lForm.cCoordinate);
                ForceReloadDEP();
            }
        }

        /// <summary>
        /// Moves the pole by a distance at an angle: the spans and span-head anchors keep their far
        /// ends, and the other anchors move with the pole unless the dialog says to leave them.
        /// </summary>
        private void repositionPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The main structure is moved, not just the pole GetPole returns.
            PPLPole lPole = GetMainStructure();
            if (lPole == null) return;
            using (PoleRepositionForm lForm = new PoleRepositionForm(this))
            {
                SetToolFormPosition(lForm);
                if (lForm.ShowDialog() != DialogResult.OK) return;
                LoadComponent lDelta = new LoadComponent();
                // The move is built as a horizontal vector: the angle given in degrees is used in
                // radians (90 becomes about 1.5708) and the distance is its length.
                lDelta.SetHorizontalForce(Attribute.DegreesToRadians(lForm.cAngle), lForm.cDistance, 1.0);
                SnapForUndo("Reposition Pole", lPole);
                // The dialog's second mode is passed as true.
                RepositionPole(lPole, lDelta, lForm.comboBoxMode.SelectedIndex == 1);
                ForceReloadDEP();
                RebuildAllDisplays();
                KickIdleTimer();
            }
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void woodDistributionVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.WOOD, true);
        }

        private void steelDistributionPoleVersionMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.STEEL, true);
        }

        private void concreteDistributionPoleVersionMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.CONCRETE, true);
        }

        private void coppositePoleToolStripVersionMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.COMPOSITE, true);
        }

        private void segmentedPoleNewVersion_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.SEGMENTED, true);
        }

        private void multiPoleStructureToolVersionItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.MULTI_POLE, true);
        }

        private void latticeStructureVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStructure(POLE_TYPE.LATTICE, true);
        }

        private void StubPoleToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // Each stub item is available only while its matching create option is checked.
            asANewPoleToolStripMenuItem.Enabled = stubCreateAsNewPoleToolStripMenuItem.Checked;
            asAPoleVersionToolStripMenuItem.Enabled = stubCreateAsVersionToolStripMenuItem.Checked;
        }

        private void asANewPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cInventory.StubPoleMenu(false);
        }

        private void asAPoleVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cInventory.StubPoleMenu(true);
        }

        #endregion

        #region Tools menu

        private void customPoleReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoCustomReports();
        }

        /// <summary>
        /// The pole's result under the active load case, calculated here when there is none yet.
        /// </summary>
        private PoleLoadInfo CalculatedPoleLoadInfo()
        {
            // Calculated here only when no result exists. It is checked again because the
            // calculation can fail and leave it null.
            if (CurrentPoleLoadInfo == null) UpdateCapacitySummaryBlocking();
            if (CurrentPoleLoadInfo == null) PPLMessageBox.Show("The pole could not be calculated under the active load case.", "No Result");
            return CurrentPoleLoadInfo;
        }

        private void clearancesAndViolationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole lPole = GetPole();
            if (lPole == null) return;
            // The check comes before the calculation, so a pole with no clearance elements is
            // never calculated.
            if (!HasClearanceElements(lPole))
            {
                PPLMessageBox.Show("No Clearance Elements are present on pole.", "No Clearance");
                return;
            }
            PoleLoadInfo lInfo = CalculatedPoleLoadInfo();
            if (lInfo == null) return;
            // The clearance elements are set up for the result's cLAC before the report reads
            // them.
            InitializeClearanceElements(lPole, lInfo.cLAC);
            Document lDoc = new Document();
            // The builder is disposed once the report is built; the document lives on for the
            // report form.
            using (ClearancesAndViolations lClearances = new ClearancesAndViolations(this, lInfo.cLAC))
            {
                lClearances.BuildReport(lDoc, true, true);
            }
            using (MigraDocReportForm lReportForm = new MigraDocReportForm(lDoc, "Clearances and Violations", this, null))
            {
                SetToolFormPosition(lReportForm);
                lReportForm.ShowDialog();
            }
        }

        private void showClearanceRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ClearanceRulesEditor lEditor = new ClearanceRulesEditor())
            {
                lEditor.cOBRAVOMain = this;
                lEditor.ShowReport();
            }
        }

        /// <summary>
        /// The editor saves the rules itself; the clearance elements follow the rules it leaves.
        /// </summary>
        private void clearanceRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ClearanceRulesEditor lEditor = new ClearanceRulesEditor())
            {
                lEditor.cOBRAVOMain = this;
                SetToolFormPosition(lEditor);
                lEditor.ShowDialog();
            }
            PPLClearance.ReloadClearanceGroups(cSchema.Model);
            RebuildAllDisplays();
            KickIdleTimer();
        }

        private void loadCaseComparisonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs a pole and at least one load case in the active load case list.
            if ((GetPole() == null) || (toolStripComboBoxActiveLoadCase.Items.Count < 1)) return;
            Document lDoc = new Document();
            using (PPLWorkingDialog lDialog = new PPLWorkingDialog(false, this))
            {
                lDialog.textBox1.Text = "Comparing load cases";
                // One progress step per load case.
                lDialog.progressBar1.Maximum = toolStripComboBoxActiveLoadCase.Items.Count;
                lDialog.progressBar1.Value = 0;
                lDialog.Show();
                // Lets the working dialog paint before the comparison keeps the UI thread busy.
                DoEvents(this);
                new LoadCaseComparison().CompareLoadCases(this, lDialog, lDoc);
                using (MigraDocReportForm lReportForm = new MigraDocReportForm(lDoc, "LoadCase Comparison", this, lDialog))
                {
                    SetToolFormPosition(lReportForm);
                    lReportForm.ShowDialog();
                }
            }
        }

        private void generalUserLevel_Click(object sender, EventArgs e)
        {
            SetUserLevel(10);
        }

        private void restrictedUserLevel_Click(object sender, EventArgs e)
        {
            if (cUserIsAbleToBecomeRestricted) SetUserLevel(50);
        }

        private void administrativeUserLevel_Click(object sender, EventArgs e)
        {
            if (cUserIsAbleToBecomeAdmin) SetUserLevel(100);
        }

        /// <summary>
        /// 10 is Limited, 50 Normal and 100 Administrative; the data entry grid unlocks attributes
        /// by it. The menu and the status strip show the level.
        /// </summary>
        public void SetUserLevel(int pLevel)
        {
            // Static, so every grid panel reads the same level.
            PPLGridPanel.cUserLevelCurrent = pLevel;
            // Levels between the named values fall into ranges: up to 10 is Limited, 11 to 99
            // Normal, 100 and over Administrative. For example, 0 shows Limited and 150 shows
            // Administrative.
            generalUserLevel.Checked = pLevel <= 10;
            restrictedUserLevel.Checked = (pLevel > 10) && (pLevel < 100);
            administrativeUserLevel.Checked = pLevel >= 100;
            // These items follow what the user may become, whatever the current level.
            restrictedUserLevel.Enabled = cUserIsAbleToBecomeRestricted;
            administrativeUserLevel.Enabled = cUserIsAbleToBecomeAdmin;
            toolStripStatusUserLevel.Text = "User Level : " + (generalUserLevel.Checked ? "Limited" : (administrativeUserLevel.Checked ? "Administrative" : "Normal"));
            toolStripStatusUserLevel.BackColor = generalUserLevel.Checked ? System.Drawing.Color.LightYellow : SystemColors.Control;
            // The data entry grid is reloaded so attribute locks follow the new level.
            ForceReloadDEP();
        }

        /// <summary>
        /// The colours of the capacity views from 0 to 100 percent of capacity, in the chosen
        /// visualization scheme.
        /// </summary>
        private void viewColorLegendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (Form lForm = new Form())
            {
                lForm.Text = "Color Legend";
                lForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                // The width is a 10 pixel margin, 341 columns of colour and another margin. The
                // bar runs from 10 to 40 and the labels sit at 45.
                lForm.ClientSize = new Size(360, 70);
                lForm.Paint += delegate (object s, PaintEventArgs p)
                {
                    // Column x shows x/340 of capacity: x = 170 is 0.5, or 50 percent.
                    for (int x = 0; x <= 340; x++)
                    {
                        using (Pen lPen = new Pen(GetColorFromPercentZeroToOne(x / 340.0)))
                            p.Graphics.DrawLine(lPen, 10 + x, 10, 10 + x, 40);
                    }
                    for (int lPercent = 0; lPercent <= 100; lPercent += 25)
                    {
                        // 340 pixels span 100 percent, so 3.4 pixels per percent. The label for 25
                        // percent starts at 10 + 85 - 10 = 85, shifted left to sit roughly under
                        // its mark.
                        p.Graphics.DrawString(lPercent + "%", lForm.Font, Brushes.Black, 10 + lPercent * 3.4f - 10, 45);
                    }
                };
                SetToolFormPosition(lForm);
                lForm.ShowDialog();
            }
        }

        private void calculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (CalculatorPanel lForm = new CalculatorPanel())
            {
                SetToolFormPosition(lForm);
                // An empty result is not copied, since Clipboard.SetText throws on an empty
                // string.
                if ((lForm.ShowDialog() == DialogResult.OK) && (lForm.cResult != String.Empty)) Clipboard.SetText(lForm.cResult);
            }
        }

        private void modulusOfElasticityCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MoeExplorer lForm = new MoeExplorer())
            {
                SetToolFormPosition(lForm);
                if (lForm.ShowDialog() == DialogResult.OK) Clipboard.SetText(lForm.cMOE.ToString());
            }
        }

        private void aWGReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool lMetric = Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC;
            StringBuilder lText = new StringBuilder();
            foreach (KeyValuePair<string, double> lRow in Cell.gAWG)
            {
                // Metric shows millimetres: inches times 0.0254 gives metres, times 1000 gives mm,
                // so 0.1 in shows as 2.54 mm.
                lText.AppendLine("AWG " + lRow.Key + "\t" + (lMetric ? (Attribute.InchesToMeters(lRow.Value) * 1000).ToString("0.00") + " mm" : lRow.Value.ToString("0.0000") + " in"));
            }
            PPLMessageBox.Show(lText.ToString(), "AWG to Diameter");
        }

        private void concretePoleClassToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ConcretePoleClass lForm = new ConcretePoleClass(null, this))
            {
                SetToolFormPosition(lForm);
                lForm.ShowDialog();
            }
        }

        /// <summary>
        /// The soil classes of the anchor schema, with what each stands for.
        /// </summary>
        private void soilClassListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // cEnumValues and cEnumValueDescription are read by the same index, so each value is
            // paired with the description at its position.
            Attribute lSoil = cSchema.FindObject(PPLAnchor.SchemaKey).GetAttrByName("SoilClass");
            StringBuilder lText = new StringBuilder();
            for (int i = 0; i < lSoil.cEnumValues.Count; i++)
            {
                // "Unset" is not a soil class and is left out.
                if (lSoil.cEnumValues[i] != "Unset") lText.AppendLine(lSoil.cEnumValues[i] + ":  " + lSoil.cEnumValueDescription[i]);
            }
            PPLMessageBox.Show(lText.ToString(), "Soil Classes");
        }

        /// <summary>
        /// The remaining section of the wood pole in each zone of damage and decay (the selected
        /// damage's zone only, when one is selected) under the active load case.
        /// </summary>
        private void poleSectionEvaluationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole lPole = GetPole();
            if (!(lPole is PPLWoodPole) || !HasDamageElements(lPole))
            {
                PPLMessageBox.Show("The pole section is evaluated for a wood pole with damage or decay.", "Pole Section Evaluation");
                return;
            }
            PoleLoadInfo lInfo = CalculatedPoleLoadInfo();
            if (lInfo == null) return;
            List<PPLElement> lSelected = cInventory.GetSelectedElements();
            // With one damage or decay selected, only the zones that contain it are evaluated.
            PPLWoodPoleDamageOrDecay lDamage = (lSelected.Count == 1) ? lSelected[0] as PPLWoodPoleDamageOrDecay : null;
            StringBuilder lText = new StringBuilder();
            foreach (PPLPole.PoleDamageDecayZone lZone in lPole.GetPoleDamagesAndDecayZones(lInfo.cLAC))
            {
                if ((lDamage != null) && !lZone.cDamagesInZone.Contains(lDamage)) continue;
                DamageDecayHelper.PoleSectionEvaluation lEvaluation = lPole.BuildPoleSection(lInfo, lZone.cZoneHeightBottomAGL, lZone.cDamagesInZone);
                lEvaluation.UpdateResults();
                lEvaluation.FindMinCapAngle();
                // Metric heights are shown in metres to two places, so 60 in shows as 1.52 m.
                // Otherwise feet and inches are used.
                lText.AppendLine("Section at " + ((Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.METRIC) ? Attribute.InchesToMeters(lZone.cZoneHeightBottomAGL).ToString("0.00") + " m" : FeetAndInches(lZone.cZoneHeightBottomAGL)) + " above ground");
                foreach (KeyValuePair<string, string> lResult in lEvaluation.GetDisplayedResults())
                {
                    lText.AppendLine("    " + lResult.Key + ": " + lResult.Value);
                }
            }
            PPLMessageBox.Show(lText.ToString(), "Pole Section Evaluation");
        }

        /// <summary>
        /// Where downloads come from: a registry setting, this machine unless set.
        /// </summary>
        private string DownloadServer
        {
            // Trailing slashes on the setting are trimmed and one is added back, so a server
            // entered with or without a slash gives the same path.
            get { return GetRegistryValueString("Updates", "Server", "http://127.0.0.1/").TrimEnd('/') + "/" + cProductName + "/"; }
        }

        private void downloadLatestInstallerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog lSave = new SaveFileDialog())
            {
                lSave.Filter = "Installer (.exe)|*.exe";
                lSave.Title = "Download Latest Installer";
                lSave.FileName = cProductName + "Setup.exe";
                if (lSave.ShowDialog() != DialogResult.OK) return;
                try
                {
                    using (WebClient lClient = new WebClient())
                    {
                        // An existing file of the chosen name is replaced. Failures are reported
                        // with their message only.
                        lClient.DownloadFile(DownloadServer + "Setup.exe", lSave.FileName);
                    }
                    PPLMessageBox.Show("The installer was saved as " + lSave.FileName + ".", "Download Latest Installer");
                }
                catch (Exception ex)
                {
                    PPLMessageBox.Show("Download failed: " + ex.Message, "Download Latest Installer");
                }
            }
        }

        /// <summary>
        /// The definitions come as a zip that is unpacked into the cameras and CVTs folder.
        /// </summary>
        private void downloadCameraAndCVTDefinitionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string lFolder = GetFolderPath(PPLFolder.CommonApplicationData) + "\\Galrovik\\";
            // A unique temporary name, so two downloads never share a file.
            string lZip = Path.Combine(Path.GetTempPath(), "PPLCameras" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                Directory.CreateDirectory(lFolder);
                using (WebClient lClient = new WebClient())
                {
                    lClient.DownloadFile(DownloadServer + "CameraDefinitions.zip", lZip);
                }
                using (ZipArchive lArchive = ZipFile.OpenRead(lZip))
                {
                    foreach (ZipArchiveEntry lEntry in lArchive.Entries)
                    {
                        // Entries with an empty Name are folders and are skipped. Files are
                        // flattened into the one folder by name and overwrite existing ones, so
                        // same-named files from different subfolders replace each other.
                        if (lEntry.Name != String.Empty) lEntry.ExtractToFile(Path.Combine(lFolder, lEntry.Name), true);
                    }
                }
                PPLMessageBox.Show("Camera and CVT definitions were updated in " + lFolder + ".", "Download Definitions");
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show("Download failed: " + ex.Message, "Download Definitions");
            }
            // Outside the try, so the temporary zip is removed after success or failure alike.
            FileDelete(lZip);
        }

        /// <summary>
        /// The CVT definitions are files in the cameras and CVTs folder.
        /// </summary>
        private void cVTConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(GetFolderPath(PPLFolder.CommonApplicationData) + "\\Galrovik\\");
        }

        /// <summary>
        /// The measuring window goes into calibration on the photo shown.
        /// </summary>
        private void lensCalibrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calibration needs a photo shown in an open measuring window.
            if ((cPhotoMeasure == null) || (cPhotoMeasure.corvusImageControl1.GetCurrentImageData() == null))
            {
                PPLMessageBox.Show("Load a pole image to calibrate.", "Lens Calibration");
                return;
            }
            cPhotoMeasure.corvusImageControl1.cMode = CorvusImageControl.MEASURE_MODE.CALIBRATE;
            cPhotoMeasure.Activate();
        }

        private void setDefaultMeasurementFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (GetValue lSize = new GetValue("Font Size", "Pt"))
            {
                lSize.Value = MeasurementFontSize.ToString();
                if (lSize.ShowDialog() != DialogResult.OK) return;
                double lValue;
                // Parsed in the current culture; zero, negative and unreadable values are refused
                // before anything is stored.
                if (!Double.TryParse(lSize.Value, out lValue) || (lValue <= 0))
                {
                    PPLMessageBox.Show("Enter the font size as a positive number.", "Font Size");
                    return;
                }
                SetRegistryValue("Measurement", "FontSize", lValue);
                cMeasurementFontSize = -1;
            }
        }

        private void setDefaultMeasurementColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ColorDialog lColor = new ColorDialog())
            {
                lColor.Color = MeasurementColor;
                if (lColor.ShowDialog() != DialogResult.OK) return;
                // Stored as a 32-bit ARGB value, alpha included.
                SetRegistryValue("Measurement", "Color", lColor.Color.ToArgb());
            }
        }

        private void autoCreateMeasurementLabelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            autoCreateMeasurementLabelsToolStripMenuItem.Checked = !autoCreateMeasurementLabelsToolStripMenuItem.Checked;
            // The new checked state is saved so it applies next time too.
            SaveCheckedState(autoCreateMeasurementLabelsToolStripMenuItem);
        }

        #endregion

        #region Start

        /// <summary>
        /// The inventory's and the catalogs' tool buttons show their text beside the image only
        /// while "Show Text and Images in Inventory Menu" is checked.
        /// </summary>
        public void UpdateInventoryAndCatalogMenu()
        {
            List<ToolStrip> lStrips = new List<ToolStrip>();
            // Either may still be null early in start-up; only strips that exist are restyled.
            if (cInventory != null) lStrips.Add(cInventory.toolStrip1);
            if (cCatalogManager != null)
            {
                foreach (PPLCatalogManager.CatalogDefinition lCatalog in cCatalogManager.cCatalogs)
                {
                    // Catalogs that are not open have no strip and are skipped.
                    if (lCatalog.cCatalog != null) lStrips.Add(lCatalog.cCatalog.toolStrip1);
                }
            }
            ToolStripItemDisplayStyle lStyle = showTextAndImagesInInventoryMenuToolStripMenuItem.Checked ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            foreach (ToolStrip lStrip in lStrips)
            {
                foreach (ToolStripItem lItem in lStrip.Items)
                {
                    // Only buttons and drop-down buttons change; separators, labels and other
                    // items keep their style.
                    if ((lItem is ToolStripButton) || (lItem is ToolStripDropDownButton)) lItem.DisplayStyle = lStyle;
                }
            }
        }

        /// <summary>
        /// Registration is decided by a rule this code does not hold, so no copy counts as
        /// registered here.
        /// </summary>
        private bool ProductIsRegistered(string pProductName, bool pPrompt, bool pSilentIfRegistered)
        {
            return false;
        }

        /// <summary>
        /// Acceptance of the licence agreement is recorded by a rule this code does not hold, so
        /// none counts as accepted here.
        /// </summary>
        private bool LicenseAccepted(string pProductName, bool pPrompt)
        {
            return false;
        }

        /// <summary>
        /// After registration: the user level menu and status show the level the user starts at.
        /// </summary>
        private void SetModeAndPermission(string pProductName)
        {
            // Reapplies the current level so the menu checks, enabled states and status text match
            // it.
            SetUserLevel(PPLGridPanel.cUserLevelCurrent);
        }

        #endregion
    }
}
