/*
 * Drives the program's modal dialogs from tests. Each test queues a driver with Modal.Drive, then
 * calls the handler or method that opens the dialog, and that dialog's own message loop runs the
 * timer that fills it in and closes it. A failure inside a driver is held in one static slot, and
 * Modal.Check rethrows it once the opening call returns, so Check follows each driven call.
 * Modal.SaveAs and Modal.Click build on Drive to answer file dialogs and press private buttons.
 * Each test loads a pole, opens one kind of dialog, and then checks what the pole, the written
 * files or the registry hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LanlaNex;
using Tests.Elements;
using Xunit;
using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace Tests.Windows
{
    // The caller's ShowDialog runs as the program runs it; a timer drives the dialog as a user would.
    internal static class Modal
    {
        /// <summary>
        /// Holds the last failure from any driver, or the timeout. It is shared by every Drive
        /// call, so an error stays here until Check reads and clears it.
        /// </summary>
        static Exception sError;

        // Drives the first visible form of type T; one still open after 10 s is closed, so no test hangs.
        public static void Drive<T>(Action<T> pDrive, Func<T, bool> pWhich = null) where T : Form
        {
            // The timer polls every 50 ms. A Windows Forms timer ticks only while a message loop
            // runs, and here that is the loop of the dialog the caller opens after Drive returns.
            Timer lTimer = new Timer { Interval = 50 };
            // The 10 s deadline counts from when the driver is queued, not from when the dialog
            // appears, so the opening call must reach its dialog within that time.
            DateTime lEnd = DateTime.Now.AddSeconds(10);
            lTimer.Tick += (s, e) =>
            {
                // Takes the first open form that is of type T, is visible and is accepted by
                // pWhich. The main window and hidden forms fail these checks and are passed over.
                foreach (Form f in Application.OpenForms)
                {
                    if (!(f is T) || !f.Visible || (pWhich != null && !pWhich((T)f))) continue;
                    // The timer is disposed before driving, so no later tick can drive the same
                    // form again while pDrive opens nested dialogs of its own. A single Drive
                    // therefore acts on at most one form.
                    lTimer.Dispose();
                    // A driver that throws has its error kept and its form closed. The caller's
                    // ShowDialog then returns, and Check can report the failure instead of the
                    // test waiting forever.
                    try { pDrive((T)f); }
                    catch (Exception ex) { sError = ex; f.Close(); }
                    return;
                }
                // No form has matched yet, so the timer keeps polling until the deadline passes.
                if (DateTime.Now < lEnd) return;
                lTimer.Dispose();
                // Once the deadline passes, the timer stops and a TimeoutException naming T is
                // recorded for Check to throw.
                sError = new TimeoutException(typeof(T).Name + " never showed or never closed");
                // The open forms are copied into a list first, because closing a form removes it
                // from Application.OpenForms while that collection is being walked. Only modal
                // forms are closed, and closing them ends the ShowDialog calls that would
                // otherwise block the test.
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (f.Modal) f.Close();
            };
            lTimer.Start();
        }

        /// <summary>
        /// Called after the opening call returns. It clears the slot before throwing, so one
        /// failure is wrapped as "Driving the dialog" and is not reported again by a later test.
        /// </summary>
        public static void Check()
        {
            Exception lError = sError;
            sError = null;
            if (lError != null) throw new Exception("Driving the dialog", lError);
        }

        // Mono's file dialog is a form titled as the dialog: the name goes in its name box
        // (pButton "Open" for an open dialog).
        public static void SaveAs(string pTitle, string pPath, string pButton = "Save")
        {
            // Drive<Form> matches any form type, so the file dialog is found by its title alone.
            // The name box is told apart from the other combo boxes by being visible, enabled and
            // wider than 200 pixels. The button is matched by its caption with the mnemonic
            // ampersand removed, so "&Save" matches "Save".
            Drive<Form>(f =>
            {
                foreach (Control c in f.Controls) if (c is ComboBox && c.Visible && c.Enabled && c.Width > 200) c.Text = pPath;
                foreach (Control c in f.Controls) if (c is Button && c.Text.Replace("&", "") == pButton) ((Button)c).PerformClick();
            }, f => f.Text == pTitle);
        }

        /// <summary>
        /// Presses a button held in a private field of pOwner, found by its field name.
        /// PerformClick raises Click as a user's click would, so the button's own handler runs.
        /// </summary>
        public static void Click(object pOwner, string pButton)
        {
            BehindTheCheck.Field<Button>(pOwner, pButton).PerformClick();
        }
    }

    /// <summary>
    /// The WinForms collection keeps these tests from running alongside each other. This matters
    /// because Modal's error slot, the unit convention and Application.OpenForms are all shared
    /// static state.
    /// </summary>
    [Collection("WinForms")]
    public class DialogsTests
    {
        // A load case without wind or ice asks for both; 90 mph gives 0.00256 * 90^2 = 20.736 psf.
        [Fact]
        public void WindAndIceAreAskedForALoadCaseWithoutThem() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            // The unit convention is process-wide, so it is set here rather than assumed. In
            // English units the entries are taken as the comment above reckons them.
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            PPLEnvironment lEnvironment = lMain.GetPole().GetEnvironments()[0];
            // A value of -1 marks wind and ice as not given, which is the load case that
            // PopulateWindIce asks about.
            lEnvironment.SetValue("Wind Speed", -1.0);
            lEnvironment.SetValue("Radial Ice", -1.0);
            // Both drivers are queued before the call. Each timer waits for its own dialog type,
            // so the order in which PopulateWindIce opens the two dialogs does not matter.
            Modal.Drive<WindEnter>(f => { f.comboBox1.SelectedIndex = 0; f.textBox1.Text = "90"; Modal.Click(f, "buttonOK"); });
            Modal.Drive<IceEnter>(f => { f.textBox1.Text = "0.5"; Modal.Click(f, "buttonOK"); });
            lMain.PopulateWindIce(lEnvironment);
            Modal.Check();
            Assert.Equal(90.0, lEnvironment.GetValueDouble("Wind Speed"), 6);
            Assert.Equal(20.736, lEnvironment.GetValueDouble("Horiz Wind Pres"), 6);
            Assert.Equal(0.5, lEnvironment.GetValueDouble("Radial Ice"), 6);
            lMain.ParentForm.Dispose();
        });

        // The inventory query selects the elements of a kind whose attribute passes the test.
        [Fact]
        public void InventoryQuerySelectsTheMatchingElements() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            PPLElement lArm = lMain.GetPole().Children.Find(c => c is PPLCrossArm);
            Modal.Drive<InventoryQuery>(f =>
            {
                // The kind box lists schema keys, so the cross-arm's key selects its kind. The
                // expected selection is the arm alone, so the loaded pole must hold no other
                // element of that kind with CoordinateZ above zero.
                BehindTheCheck.Field<ComboBox>(f, "comboBoxKind").SelectedItem = lArm.GetSchemaKey();
                BehindTheCheck.Field<ComboBox>(f, "comboBoxAttribute").SelectedItem = "CoordinateZ";
                BehindTheCheck.Field<ComboBox>(f, "comboBoxOperator").SelectedItem = ">";
                BehindTheCheck.Field<TextBox>(f, "textBoxValue").Text = "0";
                Modal.Click(f, "buttonSelect");
            });
            // The toolbar handler is private, so it is invoked by reflection with a null sender.
            // It opens the query dialog that the driver above answers.
            BehindTheCheck.Call(lMain.cInventory, "toolStripButtonInventoryQuery_Click", null, EventArgs.Empty);
            Modal.Check();
            Assert.Equal(new List<PPLElement> { lArm }, lMain.cInventory.GetSelectedElements());
            lMain.ParentForm.Dispose();
        });

        // The detailed forces command previews its report while the working dialog waits behind it.
        [Fact]
        public void ReportPreviewShowsTheForcesSummary() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            string lPreview = null;
            bool lWorkingHidden = false;
            // Both values are read inside the driver because that is the moment the report form
            // and the working dialog are open together. Closing the form afterwards lets the menu
            // command return.
            Modal.Drive<MigraDocReportForm>(f =>
            {
                MigraDocReportControl lControl = BehindTheCheck.Field<MigraDocReportControl>(f, "migraDocReportControl1");
                lPreview = BehindTheCheck.Field<RichTextBox>(lControl, "richTextBoxPreview").Text;
                // lWorkingHidden takes the visibility of the last working dialog found. If none is
                // open it stays false and the assertion below fails, so the test also requires a
                // working dialog to exist.
                foreach (Form o in Application.OpenForms) if (o is PPLWorkingDialog) lWorkingHidden = !o.Visible;
                f.Close();
            });
            BehindTheCheck.Call(lMain, "dumpForcesDetailReportToolStripMenuItem_Click", null, EventArgs.Empty);
            Modal.Check();
            Assert.Contains("Forces Summary", lPreview);
            Assert.True(lWorkingHidden);
            lMain.ParentForm.Dispose();
        });

        // The photos picked in the thumbnail browser join the pole and the measuring window.
        [Fact]
        public void PickedImagesJoinThePole() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            // Two 40 by 30 PNGs are written to a fixed temp folder, and the browser is expected to
            // list exactly these two.
            string lFolder = Path.Combine(Path.GetTempPath(), "h4_images");
            Directory.CreateDirectory(lFolder);
            using (System.Drawing.Bitmap lBitmap = new System.Drawing.Bitmap(40, 30))
            {
                lBitmap.Save(Path.Combine(lFolder, "a.png"), System.Drawing.Imaging.ImageFormat.Png);
                lBitmap.Save(Path.Combine(lFolder, "b.png"), System.Drawing.Imaging.ImageFormat.Png);
            }
            Modal.Drive<SelectImagesForm>(f =>
            {
                // LoadFolder is called directly to point the browser at the temp folder, instead
                // of browsing to it.
                BehindTheCheck.Call(f, "LoadFolder", lFolder);
                Assert.Equal(2, f.corvusThumbnailListView1.Items.Count);
                // Only the second thumbnail is selected, so the pole should end with b.png as its
                // single image.
                f.corvusThumbnailListView1.Items[1].Selected = true;
                Modal.Click(f, "buttonOK");
            });
            // ChoosePoleImages is private and is invoked by reflection. It opens the
            // SelectImagesForm that the driver above waits for.
            BehindTheCheck.Call(lMain, "ChoosePoleImages", false);
            Modal.Check();
            PPLPole.PoleImageSet.PoleImage lImage = Assert.Single(lMain.GetPole().cImages.cImages);
            Assert.Equal(Path.Combine(lFolder, "b.png"), lImage.cImagePath);
            // The measuring window shows it.
            Assert.Equal(lImage.cImagePath, lMain.cPhotoMeasure.corvusImageControl1.GetCurrentImageData().cImagePath);
            lMain.ParentForm.Dispose();
        });
        // The strength calculator adds a damage through the reduction entry; on OK the pole takes it,
        // and the next Update Capacity Summary sees its effective radius until it is cleared.
        [Fact]
        public void StrengthReductionEntryAddsADamageToThePole() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            lMain.SingleThreadedMode = true;
            // The baseline is the worst groundline percent with guys before any damage is added.
            // Both later checks compare against it.
            double lBefore = lMain.CurrentPoleLoadInfo.worstPercent_GCU_WithGuys;
            Modal.Drive<PPLStrengthReductionForm>(f =>
            {
                // The entry dialog opens only when buttonAddReduction is pressed below, inside the
                // calculator's modal loop. Its driver is therefore queued from within the outer
                // driver, just before that click.
                Modal.Drive<OBRAVOStrengthReductionAttributeEntry>(a =>
                {
                    BehindTheCheck.Field<ComboBox>(a, "comboBoxType").SelectedIndex = 0;
                    BehindTheCheck.Field<TextBox>(a, "textBoxLocation").Text = "90";
                    BehindTheCheck.Field<TextBox>(a, "textBoxSize").Text = "2";
                    BehindTheCheck.Field<TextBox>(a, "textBoxDepth").Text = "3";
                    Modal.Click(a, "buttonOK");
                });
                Modal.Click(f, "buttonAddReduction");
                // A single row in the list shows the damage reached the calculator before it is
                // applied to the pole.
                Assert.Equal(1, BehindTheCheck.Field<ListView>(f, "listViewReductions").Items.Count);
                // Apply, answered Yes.
                f.DialogResult = DialogResult.OK;
            });
            BehindTheCheck.Call(lMain, "strengthReductionCalculatorToolStripMenuItem_Click", null, EventArgs.Empty);
            Modal.Check();
            PoleCalc.SlotReduction lSlot = Assert.Single(lMain.GetPole().StrengthData.m_Impact_Damages);
            // 90 degrees is pi/2 radians, kept to 6 places (1.570796); width and depth in inches as entered.
            Assert.Equal(1.570796, lSlot.SlotLocation, 10);
            Assert.Equal(2.0, lSlot.cSlotWidth, 10);
            Assert.Equal(3.0, lSlot.cSlotDepth, 10);
            Assert.True(lMain.GetPole().GetValueBoolean("ApplyEffectiveRadiusGL"));
            // The groundline capacity goes as r³: 8.64 % at 5.332 in becomes 10.53 % at 4.990 in.
            BehindTheCheck.Call(lMain, "updateCapacitySummaryBut_Click", null, EventArgs.Empty);
            // The pole's radius divided by its effective radius is the factor by which the radius
            // shrank. Capacity goes as r³, so cubing this factor scales the percent used: a
            // smaller effective radius gives a larger percent.
            double lRatio = lMain.GetPole().RadiusGL / lMain.GetPole().GetValueDouble("EffectiveRadiusGL");
            Assert.Equal(lBefore * Math.Pow(lRatio, 3), lMain.CurrentPoleLoadInfo.worstPercent_GCU_WithGuys, 10);
            // Clear, answered Yes: the pole's own radius again.
            Modal.Drive<PPLStrengthReductionForm>(f => f.DialogResult = DialogResult.Abort);
            BehindTheCheck.Call(lMain, "strengthReductionCalculatorToolStripMenuItem_Click", null, EventArgs.Empty);
            Modal.Check();
            BehindTheCheck.Call(lMain, "updateCapacitySummaryBut_Click", null, EventArgs.Empty);
            Assert.Equal(lBefore, lMain.CurrentPoleLoadInfo.worstPercent_GCU_WithGuys, 10);
            lMain.ParentForm.Dispose();
        });

        // A group of the side view is moved to the height entered in feet and inches: 30' 6" = 366 in.
        [Fact]
        public void GangedHeightEditMovesTheGroup() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            // The side view is docked and shown, and pending events are pumped, so the view lays
            // out its groups before cGroupDisplays is searched.
            lMain.c2DView.Show(lMain.DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            Application.DoEvents();
            PoleSideView lView = lMain.c2DView.poleSideView1;
            PPLElement lArm = lMain.GetPole().Children.Find(c => c is PPLCrossArm);
            PoleSideView.GroupDisplay lGroup = lView.cGroupDisplays.Find(g => g.cElements.Contains(lArm));
            Assert.NotNull(lGroup);
            // cActualHeightFromButt is measured from the butt. Subtracting the bury depth gives
            // the height above ground, which is the value the form opens with, as the first
            // assertion in the driver checks.
            double lGroupHeight = lGroup.cActualHeightFromButt - lMain.GetPole().GetValueDouble("BuryDepthInInches");
            double lArmZ = lArm.CoordinateZ;
            Modal.Drive<GangedHeightEditForm>(f =>
            {
                Assert.Equal(lGroupHeight, f.cNewHeight, 6);
                BehindTheCheck.Field<TextBox>(f, "textBoxHeight").Text = "30' 6\"";
                Modal.Click(f, "buttonOK");
            });
            lView.DoGangedHeightEdit(lGroup);
            Modal.Check();
            // The arm moves by the same amount as its group: 366 in minus the old group height.
            // For example, a group at 360 in lifts the arm by 6 in.
            Assert.Equal(lArmZ + 366.0 - lGroupHeight, lArm.CoordinateZ, 6);
            lMain.ParentForm.Dispose();
        });

        // The bulk editor writes an edited cell to its element.
        [Fact]
        public void BulkEditWritesTheEditedValue() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            lMain.SetUserLevel(100);
            PPLElement lArm = lMain.GetPole().Children.Find(c => c is PPLCrossArm);
            Modal.Drive<BulkEditForm>(f =>
            {
                TabControl lTabs = BehindTheCheck.Field<TabControl>(f, "tabControl1");
                // The tab pages are keyed by schema key, so the cross-arm's tab is taken by that
                // key. The first control on the tab is the BulkEditControl that holds the grid.
                lTabs.SelectedTab = lTabs.TabPages[lArm.GetSchemaKey()];
                DataGridView lGrid = ((BulkEditControl)lTabs.SelectedTab.Controls[0]).dataGridView1;
                // Row 0 is taken to be the arm. BeginEdit(true) creates the editing control, its
                // text is set as if typed, and EndEdit commits the value before the form closes.
                lGrid.CurrentCell = lGrid.Rows[0].Cells["CoordinateZ"];
                lGrid.BeginEdit(true);
                lGrid.EditingControl.Text = "300";
                lGrid.EndEdit();
                f.Close();
            });
            BehindTheCheck.Call(lMain, "bulkDataEditorToolStripMenuItem_Click", null, EventArgs.Empty);
            Modal.Check();
            Assert.Equal(300.0, lArm.CoordinateZ, 6);
            lMain.ParentForm.Dispose();
        });

        // The link editor hands back the address as typed, trimmed.
        [Fact]
        public void EditUriHandsBackTheTrimmedAddress() => BehindTheCheck.OnSta(() =>
        {
            // Here the test opens the dialog itself. The driver is queued after construction but
            // before ShowDialog, whose loop runs the timer.
            using (EditURI lForm = new EditURI("http://old.example"))
            {
                // Spaces are typed before and after the address so that the assertion below shows
                // OK trims them.
                Modal.Drive<EditURI>(f => { BehindTheCheck.Field<TextBox>(f, "textBoxURI").Text = "  file:///tmp/a.pdf "; Modal.Click(f, "buttonOK"); });
                Assert.Equal(DialogResult.OK, lForm.ShowDialog());
                Modal.Check();
                Assert.Equal("file:///tmp/a.pdf", lForm.cURI);
            }
        });
            // Packing a bundle vertically stacks each cable under the one before, touching it, and
        // writes the offsets back (inches, downward negative).
        [Fact]
        public void BundleMakerPacksTheCablesUnderTheMessenger() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            PPLElement lInsulator = lMain.GetPole().Children.Find(c => c is PPLCrossArm).Children[0];
            // A bundle of diameter 0.5 in, the messenger, is hung on the cross-arm's first child.
            // Two cables of diameter 1 in each are added under it.
            PPLSpanBundle lBundle = new PPLSpanBundle(lMain.cSchema);
            lBundle.SetValue("ConductorDiameter", 0.5);
            lInsulator.AddChild(lBundle);
            List<PPLSpan> lCables = new List<PPLSpan>();
            for (int i = 0; i < 2; i++)
            {
                PPLSpan lCable = new PPLSpan(lMain.cSchema);
                lCable.SetValue("ConductorDiameter", 1.0);
                lBundle.AddChild(lCable);
                lCables.Add(lCable);
            }
            // As the inventory's "Edit Bundle" opens it.
            lMain.SnapForUndo("BundleGeometry", lBundle);
            using (BundleMaker lDialog = new BundleMaker(lMain, lBundle))
            {
                Modal.Drive<BundleMaker>(f =>
                {
                    // The layout buttons sit in panelButtons and are told apart by caption. Only
                    // the one captioned Vertical is pressed, before OK.
                    foreach (Control b in BehindTheCheck.Field<FlowLayoutPanel>(f, "panelButtons").Controls)
                        if (b.Text == "Vertical") ((Button)b).PerformClick();
                    Modal.Click(f, "buttonOK");
                });
                Assert.Equal(DialogResult.OK, lDialog.ShowDialog());
                Modal.Check();
                // After a pack and OK, the dialog's inventory-changed flag stays false.
                Assert.False(lDialog.cInventoryHasChanged);
            }
            // Messenger radius 0.25, cable radius 0.5: centres 0.25 + 0.5 = 0.75 and 0.75 + 1 = 1.75 below.
            Assert.Equal(0.0, lCables[0].GetValueDouble("HorizontalOffset"), 6);
            Assert.Equal(-0.75, lCables[0].GetValueDouble("VerticalOffset"), 6);
            Assert.Equal(-1.75, lCables[1].GetValueDouble("VerticalOffset"), 6);
            lMain.ParentForm.Dispose();
        });

        // The pole reviewer loads the poles of its folder in turn; closed, it is no longer active.
        [Fact]
        public void PoleReviewerStepsThroughTheFolder() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            string lFolder = Path.Combine(Path.GetTempPath(), "h4_review");
            // The folder is emptied first, so the reviewer's list holds only the two poles saved
            // here.
            if (Directory.Exists(lFolder)) Directory.Delete(lFolder, true);
            Directory.CreateDirectory(lFolder);
            double lLength = lMain.GetPole().GetValueDouble("LengthInInches");
            lMain.SavePole(Path.Combine(lFolder, "a.pplx"));
            // The second file differs only by 120 in of length, so the pole's length shows which
            // file is loaded.
            lMain.GetPole().SetValue("LengthInInches", lLength + 120.0);
            lMain.SavePole(Path.Combine(lFolder, "b.pplx"));
            // The reviewer takes its folder from this registry value.
            lMain.SetRegistryValue("PoleReviewer", "Folder", lFolder);

            // The reviewer is modeless. The handler returns while it is still open, so the test
            // finds it among the open forms instead of driving it.
            BehindTheCheck.Call(lMain, "poleReviewerToolStripMenuItem_Click", null, EventArgs.Empty);
            PoleReviewer lReviewer = null;
            foreach (Form f in Application.OpenForms) if (f is PoleReviewer) lReviewer = (PoleReviewer)f;
            Assert.NotNull(lReviewer);
            Assert.True(PoleReviewer.gPoleReviewerActive);
            ListBox lList = BehindTheCheck.Field<ListBox>(lReviewer, "listBoxPoles");
            Assert.Equal(new object[] { "a.pplx", "b.pplx" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<object>(lList.Items)));
            // Selecting the first row loads a.pplx into the main window. Next then moves to b.pplx
            // and loads it, and the two lengths tell the files apart.
            lList.SelectedIndex = 0;
            Assert.Equal(lLength, lMain.GetPole().GetValueDouble("LengthInInches"), 6);
            Modal.Click(lReviewer, "buttonNext");
            Assert.Equal(lLength + 120.0, lMain.GetPole().GetValueDouble("LengthInInches"), 6);
            Assert.Equal(Path.Combine(lFolder, "b.pplx"), lMain.LoadedPolePath);
            // Closing the reviewer must clear the static active flag, which is shared by the whole
            // process.
            lReviewer.Close();
            Assert.False(PoleReviewer.gPoleReviewerActive);
            lMain.ParentForm.Dispose();
        });
            // The custom report writes one row per element of the chosen kind with the ticked attributes.
        [Fact]
        public void CustomReportWritesTheTickedAttributes() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            PPLElement lArm = lMain.GetPole().Children.Find(c => c is PPLCrossArm);
            // A known height of 400 in is set so the exported value can be predicted.
            lArm.SetValue("CoordinateZ", 400.0);
            string lFile = Path.Combine(Path.GetTempPath(), "h4_custom.csv");
            // The file is deleted first, so the assertion reads only this run's export.
            File.Delete(lFile);
            Modal.Drive<PPLExcelReportsForm>(f =>
            {
                BehindTheCheck.Field<ComboBox>(f, "comboBoxKind").SelectedItem = lArm.GetSchemaKey();
                CheckedListBox lAttributes = BehindTheCheck.Field<CheckedListBox>(f, "checkedListBoxAttributes");
                // Only CoordinateZ is ticked and every other attribute is unticked, so the file
                // holds two columns: the element's name and that value.
                for (int i = 0; i < lAttributes.Items.Count; i++) lAttributes.SetItemChecked(i, (string)lAttributes.Items[i] == "CoordinateZ");
                // The save dialog opens during the Export click below, inside this form's modal
                // loop. Its driver is therefore queued before the click.
                Modal.SaveAs("Save Custom Report", lFile);
                Modal.Click(f, "buttonExport");
                f.Close();
            });
            lMain.DoCustomReports();
            Modal.Check();
            // The expected row uses the same CSV quoting (CsvField) and the same value-to-string
            // conversion as the export. The comparison therefore does not depend on the name's
            // characters or the unit format.
            Assert.Equal(new[] { "Element,CoordinateZ", PPLExcelReportsForm.CsvField(lArm.DisplayedName()) + "," + lArm.GetValueAndConvertToString("CoordinateZ") }, File.ReadAllLines(lFile));
            lMain.ParentForm.Dispose();
        });
            // Manage Available Reports: a cleared box filters every report of that name out of batch
        // reporting (the flag is kept by name in the registry; put back after).
        [Fact]
        public void FilterReportsSetsTheFilteredFlag() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            // The reports load as from the program's Reports folder (the test host has no entry
            // assembly to find it by).
            string lReports = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../044_SolroNix/bin/Debug/Reports");
            // The list is replaced, so only the reports loaded here are offered in the dialog.
            lMain.cReports.cAvailableReports = new List<ReportTemplate>();
            foreach (string lFile in Directory.GetFiles(lReports, "*.pplrpt"))
                BehindTheCheck.Call(lMain.cReports, "LoadReport", Path.GetFullPath(lFile));
            string lName = null;
            try
            {
                Modal.Drive<FilterReports>(f =>
                {
                    CheckedListBox lList = BehindTheCheck.Field<CheckedListBox>(f, "checkedListBoxReports");
                    Assert.True(lList.Items.Count > 1);
                    lName = (string)lList.Items[0];
                    // Every report except the first stays ticked, so only the first name ends up
                    // filtered.
                    for (int i = 0; i < lList.Items.Count; i++) lList.SetItemChecked(i, i != 0);
                    Modal.Click(f, "buttonOK");
                });
                BehindTheCheck.Call(lMain, "filterAvailableReportsToolStripMenuItem_Click", null, EventArgs.Empty);
                Modal.Check();
                foreach (ReportTemplate lReport in lMain.cReports.cAvailableReports)
                    Assert.Equal(lReport.Name == lName, lReport.Filtered);
            }
            finally
            {
                // This runs in finally, so the flags kept in the registry are restored even when
                // an assertion fails.
                foreach (ReportTemplate lReport in lMain.cReports.cAvailableReports)
                    if (lReport.Filtered) lReport.Filtered = false;
                lMain.ParentForm.Dispose();
            }
        });
            // Each catalog is loaded from a file written as SaveCatalog writes it: the master catalog
        // holds a folder of pEntries, the others are empty.
        static void LoadCatalogs(PPLMain pMain, params PPLElement[] pEntries)
        {
            foreach (PPLCatalogManager.CatalogDefinition lDefinition in pMain.cCatalogManager.cCatalogs)
            {
                // Every catalog gets an empty root folder. Only the master catalog also gets a
                // subfolder holding the entries.
                PPLCatalogFolder lRoot = new PPLCatalogFolder(pMain.cSchema);
                if (lDefinition.cCatalog.cCatalogType == PPLCatalogForm.CATALOG_TYPE.MASTER)
                {
                    PPLCatalogFolder lFolder = new PPLCatalogFolder(pMain.cSchema);
                    lRoot.AddChild(lFolder);
                    foreach (PPLElement lEntry in pEntries) lFolder.AddChild(lEntry);
                }
                // Each catalog type writes its own temp file, named after the type, so the
                // catalogs do not overwrite one another.
                string lPath = Path.Combine(Path.GetTempPath(), "h4_" + lDefinition.cCatalog.cCatalogType + ".xml");
                PPLSerializer lSerializer = new PPLSerializer("PPLCatalog");
                lRoot.Serialize(lSerializer);
                // The serialized root is written inside a PPL document element, in UTF-8.
                using (XmlTextWriter lWriter = new XmlTextWriter(lPath, System.Text.Encoding.UTF8))
                {
                    lWriter.WriteStartDocument();
                    lWriter.WriteStartElement("PPL");
                    lSerializer.SaveToXMLstream(lWriter);
                    lWriter.WriteEndElement();
                    lWriter.WriteEndDocument();
                }
                lDefinition.cCatalog.cCatalogPath = lPath;
                // The expansion-state file sits beside the catalog file.
                lDefinition.cCatalog.cExpansionStatePath = lPath + ".expansion";
                // The catalog is loaded from the file just written, so it holds what was read back
                // rather than the objects passed in.
                lDefinition.LoadCatalog(true);
            }
        }

        /// <summary>
        /// Searches depth-first, checking each node before its children. It returns the first node
        /// whose Tag passes pTag, or null when no node in the tree does.
        /// </summary>
        static TreeNode FindNode(TreeNodeCollection pNodes, Predicate<object> pTag)
        {
            foreach (TreeNode lNode in pNodes)
            {
                if (pTag(lNode.Tag)) return lNode;
                TreeNode lFound = FindNode(lNode.Nodes, pTag);
                if (lFound != null) return lFound;
            }
            return null;
        }

        // A new pole from the catalog is a copy of the picked pole; a load case added from the
        // catalog takes the picked one's values.
        [Fact]
        public void CatalogPicksGiveThePoleAndTheLoadCase() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            PPLWoodPole lTemplate = new PPLWoodPole(lMain.cSchema);
            lTemplate.SetValue("LengthInInches", 600.0);
            PPLEnvironment lLoadCase = new PPLEnvironment(lMain.cSchema);
            lLoadCase.SetValue("Horiz Wind Pres", 9.0);
            LoadCatalogs(lMain, lTemplate, lLoadCase);
            // This confirms the written catalogs were read before any dialog uses them.
            Assert.True(lMain.IsCatalogLoaded(false));

            Modal.Drive<PoleTemplateSelect>(f =>
            {
                TreeView lTree = BehindTheCheck.Field<TreeView>(f, "treeViewCatalog");
                // The first node tagged with a pole is the 600 in template from the master
                // catalog's folder.
                lTree.SelectedNode = FindNode(lTree.Nodes, t => t is PPLPole);
                Modal.Click(f, "buttonOK");
            });
            BehindTheCheck.Call(lMain, "selectFromCatalogToolStripMenuItem_Click", null, EventArgs.Empty);
            Modal.Check();
            Assert.Equal(600.0, lMain.GetPole().GetValueDouble("LengthInInches"), 6);
            // An empty path shows the new pole is not tied to any file yet.
            Assert.Equal(string.Empty, lMain.LoadedPolePath);

            PPLEnvironment lNew = new PPLEnvironment(lMain.cSchema);
            Modal.Drive<PPLFilteredCatalogDialog>(f =>
            {
                TreeView lTree = BehindTheCheck.Field<TreeView>(f, "treeView1");
                // The filtered dialog, opened for an environment, lists no poles.
                Assert.Null(FindNode(lTree.Nodes, t => t is PPLPole));
                lTree.SelectedNode = FindNode(lTree.Nodes, t => t is PPLEnvironment);
                Modal.Click(f, "buttonOK");
            });
            // Called on a fresh environment. An OK result means the picked load case's values were
            // taken into it, as the wind pressure shows.
            Assert.Equal(DialogResult.OK, lNew.CreateNewElementFromScratchOrSubstitute(lMain, false));
            Modal.Check();
            Assert.Equal(9.0, lNew.GetValueDouble("Horiz Wind Pres"), 6);
            lMain.ParentForm.Dispose();
        });
            // Save As writes the pole where the user says (photos linked, the first file type) and the
        // recent-files menu lists it first.
        [Fact]
        public void SaveAsWritesThePoleAndListsItInRecentFiles() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            // The recent-files list as BuildPPLMain makes it after the key check, on a key of its own.
            string lMruKey = PPLMain.cRegistryBase + "MRU_WindowsTests";
            // MruItemClicked is private, so it is bound by reflection into the handler the list
            // calls when an item is clicked.
            MethodInfo lClicked = typeof(PPLMain).GetMethod("MruItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            MruStripMenuInline lMRU = new MruStripMenuInline(BehindTheCheck.Field<ToolStripDropDownButton>(lMain, "toolStripDropDownButton1"), BehindTheCheck.Field<ToolStripMenuItem>(lMain, "recentFileMenuItem"),
                (MruStripMenuInline.ClickedHandler)Delegate.CreateDelegate(typeof(MruStripMenuInline.ClickedHandler), lMain, lClicked), lMruKey, 4);
            // The new list replaces the private cMRU field, so DoSave adds the saved file to it.
            typeof(PPLMain).GetField("cMRU", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lMain, lMRU);

            string lFile = Path.Combine(Path.GetTempPath(), "h4_saved.pplx");
            File.Delete(lFile);
            double lLength = lMain.GetPole().GetValueDouble("LengthInInches");
            // This answers the Save Pole As dialog with lFile when DoSave opens it.
            Modal.SaveAs("Save Pole As", lFile);
            lMain.DoSave(true, false);
            Modal.Check();
            Assert.Equal(lFile, lMain.LoadedPolePath);
            ToolStripItemCollection lFileMenu = BehindTheCheck.Field<ToolStripDropDownButton>(lMain, "toolStripDropDownButton1").DropDownItems;
            // The first recent item sits right after recentFileMenuItem and is captioned "&1 "
            // followed by the path.
            Assert.Equal("&1 " + lFile, lFileMenu[lFileMenu.IndexOf(BehindTheCheck.Field<ToolStripMenuItem>(lMain, "recentFileMenuItem")) + 1].Text);
            // The length is changed in memory and the file is reloaded. Getting the old length
            // back shows the save wrote the pole.
            lMain.GetPole().SetValue("LengthInInches", lLength + 60.0);
            lMain.LoadPoleFromFile(lFile, false, false);
            Assert.Equal(lLength, lMain.GetPole().GetValueDouble("LengthInInches"), 6);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(lMruKey, false);
            lMain.ParentForm.Dispose();
        });
            // A grid entry "MOE=" picks the modulus from the species explorer; an expression that does
        // not evaluate goes to the evaluator to be put right.
        [Fact]
        public void GridEntryOpensTheMoeExplorerAndTheEvaluator() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            PPLPole lPole = lMain.GetPole();
            // The cell is set up as the grid would set it up: the element, the main window, and
            // the attribute definition found by name.
            CellNumeric lCell = new CellNumeric(PPLGridTextEdit.MODE.FLOAT, false);
            lCell.cElement = lPole;
            lCell.cOBRAVOMain = lMain;
            lCell.cAttributeDefintion = lPole.Object.cAttributes.Find(a => a.cAttrName == "Modulus of Elasticity");

            Modal.Drive<MoeExplorer>(f =>
            {
                DataGridView lGrid = BehindTheCheck.Field<DataGridView>(f, "dataGridView1");
                // Row 1, the second species, is the one picked.
                lGrid.CurrentCell = lGrid.Rows[1].Cells[0];
                Modal.Click(f, "buttonOK");
            });
            // Setting the cell to a "MOE=" entry opens the species explorer, which the driver
            // answers.
            lCell.CellValue = "MOE=0";
            Modal.Check();
            // The second species row's elasticity, psi, rounded as listed.
            Assert.Equal(Math.Round(Convert.ToDouble(new PPLSpeciesDataTable().Rows[1]["Elasticity"])), lPole.GetValueDouble("Modulus of Elasticity"), 6);

            Modal.Drive<ExpressionEvaluationForm>(f =>
            {
                // The evaluator shows the text that failed, without its leading "=".
                Assert.Equal("1500000+", f.cResult);
                BehindTheCheck.Field<TextBox>(f, "textBoxExpression").Text = "1500000+2*50000";
                Modal.Click(f, "buttonOK");
            });
            // "=1500000+" does not evaluate. The corrected expression gives 1500000 + 2 * 50000 =
            // 1600000, and that is what the pole stores.
            lCell.CellValue = "=1500000+";
            Modal.Check();
            Assert.Equal(1600000.0, lPole.GetValueDouble("Modulus of Elasticity"), 6);
            lMain.ParentForm.Dispose();
        });
            // The span's sag and tension, as the inventory opens it: the explorer takes the span's
        // length (1200 in = 100 ft); closed without Apply the caller gets Cancel and the span is
        // as it was. (Apply asks the mode from a pop-up menu, which a test cannot answer.)
        [Fact]
        public void SagTensionOpensOnTheSpan() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            PPLSpan lSpan = (PPLSpan)lMain.GetPole().Children.Find(c => c is PPLCrossArm).Children[0].Children[0];
            lSpan.SetValue("SpanDistanceInInches", 1200.0);
            // The tension is kept so the test can show the span is unchanged after closing without
            // Apply.
            double lTension = lSpan.GetValueDouble("Tension");
            using (LanteRio.LanteRioForm lForm = new LanteRio.LanteRioForm(lSpan, lMain.CurrentPoleLoadInfo.cLAC, lMain, false))
            {
                Modal.Drive<LanteRio.LanteRioForm>(f =>
                {
                    LanteRio.PPLCatenaryExplorer lExplorer = BehindTheCheck.Field<LanteRio.PPLCatenaryExplorer>(f, "obravoCatenaryExplorer1");
                    Assert.Equal(100.0, lExplorer.cCatenarySpan.SpanLengthFt, 6);
                    // Wire at the minimum temperature is tighter, so its tension exceeds the
                    // nominal one.
                    Assert.True(lExplorer.cCatenarySpan.MinTempTensionLbs > lExplorer.cCatenarySpan.NomTempTensionLbs);
                    f.Close();
                });
                Assert.NotEqual(DialogResult.OK, lForm.ShowDialog());
                Modal.Check();
            }
            Assert.Equal(lTension, lSpan.GetValueDouble("Tension"));
            lMain.ParentForm.Dispose();
        });
            // In the catalog: a folder renamed takes the trimmed name; the catalog query selects the
        // catalog's entries that pass.
        [Fact]
        public void CatalogFolderRenameAndQuery() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            // Two poles of 420 in and 600 in are used, so the query's threshold of 500 in
            // separates them.
            PPLWoodPole lShort = new PPLWoodPole(lMain.cSchema), lTall = new PPLWoodPole(lMain.cSchema);
            lShort.SetValue("LengthInInches", 420.0);
            lTall.SetValue("LengthInInches", 600.0);
            LoadCatalogs(lMain, lShort, lTall);
            PPLCatalogForm lCatalog = lMain.cCatalogManager.cCatalogs.Find(c => c.cCatalog.cCatalogType == PPLCatalogForm.CATALOG_TYPE.MASTER).cCatalog;
            lCatalog.Show(lMain.DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            Application.DoEvents();

            TreeNode lFolderNode = FindNode(lCatalog.pplTreeBase1.Nodes, t => t is PPLCatalogFolder);
            PPLCatalogFolder lFolder = (PPLCatalogFolder)lFolderNode.Tag;
            // Spaces around the typed name show that the rename trims it.
            Modal.Drive<PPLNewCatalogFolderForm>(f => { f.folderNameTextBox.Text = "  Wood Poles "; Modal.Click(f, "buttonOK"); });
            // RenameFolder is private and is invoked by reflection. It opens the new-folder form
            // that the driver fills in.
            BehindTheCheck.Call(lCatalog, "RenameFolder", lFolder, lFolderNode);
            Modal.Check();
            Assert.Equal("Wood Poles", lFolder.Name);
            Assert.True(lFolder.HasChanged);

            Modal.Drive<InventoryQuery>(f =>
            {
                BehindTheCheck.Field<ComboBox>(f, "comboBoxKind").SelectedItem = lTall.GetSchemaKey();
                BehindTheCheck.Field<ComboBox>(f, "comboBoxAttribute").SelectedItem = "LengthInInches";
                BehindTheCheck.Field<ComboBox>(f, "comboBoxOperator").SelectedItem = ">=";
                BehindTheCheck.Field<TextBox>(f, "textBoxValue").Text = "500";
                Modal.Click(f, "buttonSelect");
            });
            // The catalog's own query handler opens the same InventoryQuery dialog, but selects
            // among the catalog's entries.
            BehindTheCheck.Call(lCatalog, "toolStripButtonInventoryQuery_Click", null, EventArgs.Empty);
            Modal.Check();
            // The catalog holds copies read back from its file: the one of 600 in is picked.
            PPLElement lPicked = Assert.Single(lCatalog.GetSelectedElements());
            Assert.Equal(600.0, lPicked.GetValueDouble("LengthInInches"));
            lMain.ParentForm.Dispose();
        });

        // A span's tension table (its tension type Table) in its grid cell, as the grid panel makes it.
        static CellTable TensionTableCell(PPLMain pMain, string pTable)
        {
            // The span used is the first child of the cross-arm's first child. Its tension type is
            // set to Table so that the table attribute is the one in use.
            PPLSpan lSpan = (PPLSpan)pMain.GetPole().Children.Find(c => c is PPLCrossArm).Children[0].Children[0];
            lSpan.SetValue("Tension Type", "Table");
            // The table string is "Table;" followed by position,value pairs, each ended by ";",
            // with positions in inches.
            lSpan.SetValue("TensionTable", pTable);
            CellTable lCell = new CellTable(false, Attribute.ATTR_TYPE.TENSION_TABLE);
            lCell.cElement = lSpan;
            lCell.cOBRAVOMain = pMain;
            lCell.cAttributeDefintion = lSpan.Object.cAttributes.Find(a => a.cAttrName == "TensionTable");
            return lCell;
        }

        /// <summary>
        /// Clicks a private menu item of the editor, found by its field name.
        /// </summary>
        static void Menu(Form f, string pItem) => BehindTheCheck.Field<ToolStripMenuItem>(f, pItem).PerformClick();

        // The table editor under a culture that writes "100,5": the pairs stored with "." show as
        // they are (1206 in = 100.5 ft), Export writes them with "." and Import reads them back,
        // and Save stores them as they came.
        [Fact]
        public void TableEditorKeepsFractionsUnderACommaCulture() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            // The positions 1206 and 2400 in show as 100.5 and 200 ft, and the value 1000.5 keeps
            // its fraction.
            CellTable lCell = TensionTableCell(lMain, "Table;1206,1000.5;2400,2000;");
            string lFile = Path.Combine(Path.GetTempPath(), "pair_table.csv");
            File.Delete(lFile);
            // The German culture writes the decimal separator as a comma. That is the case in
            // which a "." in stored pairs or in files could be misread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            List<double> lImported = new List<double>();
            Modal.Drive<TableDataPairEdit>(f =>
            {
                Assert.Equal(100.5, f.cDataPairSet.cDataValues[0].Position);
                Assert.Equal(1000.5, f.cDataPairSet.cDataValues[0].ValueAtPosition);
                Modal.SaveAs("Export To", lFile);
                Menu(f, "exportToolStripMenuItem");
                // This driver is queued after the export has returned, and its title filter keeps
                // it from taking the editor itself.
                Modal.SaveAs("Select Data Sourse", lFile, "Open");
                Menu(f, "importToolStripMenuItem");
                // The pairs are read right after the import and are still in stored inches, so the
                // list below holds 1206 and 2400, not feet.
                foreach (TableDataPairEdit.DataPairSet.TableValuePair p in f.cDataPairSet.cDataValues) lImported.AddRange(new[] { p.cPosition, p.cValueAtPosition });
                Menu(f, "saveToolStripMenuItem");
            });
            // Edit opens the table editor modally, and its result is checked as the saved flag.
            bool lSaved = lCell.Edit(null, System.Drawing.Rectangle.Empty, null);
            Modal.Check();
            Assert.True(lSaved);
            Assert.Equal(new[] { "100.5,1000.5", "200,2000" }, File.ReadAllLines(lFile));
            Assert.Equal(new List<double> { 1206, 1000.5, 2400, 2000 }, lImported);
            Assert.Equal("Table;1206,1000.5;2400,2000;", lCell.CellValue);
            lMain.ParentForm.Dispose();
        });

        // An import that cannot read its file (held open by another program) keeps the table and
        // tells the user.
        [Fact]
        public void TableImportThatCannotReadKeepsTheTable() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            Attribute.UnitsConvention = Attribute.UNITS_CONVENTION.ENGLISH;
            CellTable lCell = TensionTableCell(lMain, "Table;1200,1000;2400,2000;");
            string lFile = Path.Combine(Path.GetTempPath(), "pair_locked.csv");
            File.WriteAllText(lFile, "300,3000" + Environment.NewLine);
            // Reset clears earlier messages, so the single message asserted below belongs to this
            // import.
            PPLMessageBox.Reset();
            // FileShare.None holds the file with no sharing, so the import's read fails until this
            // stream is disposed.
            using (new FileStream(lFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Modal.Drive<TableDataPairEdit>(f =>
                {
                    Modal.SaveAs("Select Data Sourse", lFile, "Open");
                    Menu(f, "importToolStripMenuItem");
                    Menu(f, "saveToolStripMenuItem");
                });
                // Save is still pressed after the failed import, and Edit reports a save.
                bool lSaved = lCell.Edit(null, System.Drawing.Rectangle.Empty, null);
                Modal.Check();
                Assert.True(lSaved);
            }
            // The stored table is the same as before the import, and the pair 300,3000 is absent.
            Assert.Equal("Table;1200,1000;2400,2000;", lCell.CellValue);
            Assert.StartsWith("Error importing table", (string)Assert.Single(PPLMessageBox.cMessages));
            lMain.ParentForm.Dispose();
        });
    }
}
