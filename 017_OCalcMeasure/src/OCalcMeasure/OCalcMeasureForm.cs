/*
 * Lets the user measure heights, lengths, angles and conductor diameters on photographs, and lists
 * the results as labelled values. Images reach the embedded image control from the Select Images
 * dialog, from dropped JPEG files, or from base64 pictures pulled out of a .pplx file. On each
 * left mouse-up the form reads the control's mode and current measurement, builds a label from the
 * selected entry in the descriptions list, adds a name/value row to listView1, and attaches a text
 * decoration to the current image's data. Per-mode counters number the labels; Reset and Undo
 * change those counters. Save and Load write and read a line-per-value .odmt file of image paths
 * and decorations, while default font size, color, descriptions path and checkbox states are kept
 * under the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Collections.Specialized;
using Microsoft.Win32;

using PPL_CorvusImageViewer; 
using LanlaNex;

namespace OCalcMeasure
{
    public partial class OCalcMeasureForm : Form
    {
        /// <summary>
        /// View coordinates of the last mouse-down; the ARBITRARY branch of the mouse-up handler
        /// uses it as the line's first endpoint, so MouseDown must be wired before MouseUp fires.
        /// </summary>
        Point cAnchor = new Point(0, 0);
        /// <summary>
        /// Per-mode sequence numbers appended to labels. Each starts at 1 and advances on every
        /// recorded measurement of its mode, even when the description suppresses the number; Reset
        /// sets them back to 1 and Undo decrements one of them.
        /// </summary>
        int cHeightNumber = 1;
        int cArbitraryNumber = 1;
        int cAngleNumber = 1;
        int cCondNumber = 1;
        /// <summary>
        /// Source of the cExternalId strings given to new decorations, shared by all four
        /// measurement modes; Reset returns it to 1, so ids from before a reset can repeat.
        /// </summary>
        int nextDecId = 1;
        /// <summary>
        /// Cache of the default label color; null means the registry has not been read yet, and the
        /// cFontColor getter fills it on first use.
        /// </summary>
        Color? cMeasurementColor = null;
        /// <summary>
        /// -1 marks the default font size as not yet read; the cFontSize getter treats any value
        /// below 7 as unread.
        /// </summary>
        double cMeasurementFontSize = -1;
        bool cCalibrate = false;  // flag to indicate we are in the middle of calibrating

        /// <summary>
        /// One dialog instance reused by every Select Images click, so its folder and selection
        /// carry over from one opening to the next.
        /// </summary>
        SelectImagesForm cImages = new SelectImagesForm();
        /// <summary>
        /// Suffix for report file names in the temp folder; it grows by one per report and is not
        /// reset, so each report in a session gets a new file.
        /// </summary>
        int idx = 0;  // for temporary file naming

        /// <summary>
        /// Registry path under HKEY_CURRENT_USER; the helper methods append "Checked" or "Defaults"
        /// to it to form the subkeys they use.
        /// </summary>
        public static readonly string cRegistryBase = "Software\\Galrovik\\DMTdemo\\";
        
        public OCalcMeasureForm()
        {
            InitializeComponent();
            // Event wiring and control tweaks come after InitializeComponent because they
            // reference controls created there.
            corvusImageWrapper1.ActivateCorvusImageControl("SmartSchnauzer");
      
            corvusImageWrapper1.MouseDown += new MouseEventHandler(corvusImageWrapper1_MouseDown);
            corvusImageWrapper1.MouseUp += new MouseEventHandler(this.corvusImageControl_MouseUp);
            corvusImageWrapper1.DecorationEdit += new CorvusImageControl.DecorationEditEventHandler(this.corvusImageWrapper1_DecorationEdit);
            corvusImageWrapper1.panelModeButtons.Show();
            corvusImageWrapper1.cAutoSaveCalibration = true;
            corvusImageWrapper1.toolStripDropDownFile.Text = "&Tools";

            corvusImageWrapper1.DrawTaskDecorations = true;
            corvusImageWrapper1.thumbnailsListBox.SelectedIndexChanged += thumbnailsListBox_SelectedIndexChanged;
            this.corvusImageWrapper1.SetCurrentImageEvent += new EventHandler(this.corvusImageControl1_SetCurrentImageEvent);
            this.corvusImageWrapper1.GetPoleLengthByRuleEvent += new CorvusImageControl.GetPoleLengthByRuleDelegate(this.corvusImageWrapper1_GetPoleLengthByRuleEvent);
            
            copyDataToolStripMenuItem.Click += new EventHandler(copyDataToolStripMenuItem_Click);

            // Column widths come from listView1's client width: for example w = 249 gives the Name
            // column 166 and Value 83 by integer division, and the single Description column takes
            // all 249.
            int w = listView1.ClientRectangle.Width - 1;

            listView1.Columns.Add("Name", (w * 2) / 3);
            listView1.Columns.Add("Value", w / 3);

            listView2.Columns.Add("Description", w);

            // Descriptions load before the checked state is restored; the Auto-Next item starts
            // checked from the designer and keeps that state when the registry holds no value for
            // it.
            this.LoadDescriptions();
            this.RestoreCheckedState(autoNextDescriptionsToolStripMenuItem);

        }
        
        /// <summary>
        /// Answers the control's pole-length request with a fixed 450 inches (37.5 feet) whatever
        /// image is loaded.
        /// </summary>
        private void corvusImageWrapper1_GetPoleLengthByRuleEvent(out double pLengthInInches)
        {
            pLengthInInches = 450.0;
        }

        private void corvusImageWrapper1_DecorationEdit(CorvusImageData.Decoration dec)
        {
            // Popup command ids: 200 edit text, 201 font size, 202 color, 203 delete, and 0 for
            // Cancel, which returns before anything is repainted.
            PPLPopupMenu menu = new PPLPopupMenu();
            menu.AppendString(200, "&Edit Text");
            menu.AppendString(201, "Change Font &Size");
            menu.AppendString(202, "Change Co&lor");
            menu.AppendSeparator();
            menu.AppendString(203, "&Delete");
            menu.AppendSeparator();
            menu.AppendString(0, "&Cancel");
            Point ctr = Cursor.Position;
            int sel = menu.TrackPopupMenu(ctr, this);
            menu.DestroyMenu();
            if (sel == 0) return;

            if (sel == 200)
            {
                try
                {
                    // Cancelling the dialog returns without repainting; any exception from the
                    // dialog is shown and likewise ends the edit.
                    using (GetValue gv = new GetValue("Change Label Text", "Label"))
                    {
                        gv.Width = 375;
                        gv.Value = dec.cText;
                        if (gv.ShowDialog() != DialogResult.OK) return;
                        dec.cText = gv.Value;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
            else if (sel == 201)
            {
                try
                {
                    using (GetValue gv = new GetValue("Font Size", "Pt"))
                    {
                        gv.Value = dec.cFontSize.ToString();
                        if (gv.ShowDialog() != DialogResult.OK) return;
                        // The size is clamped to at least 7.25 pt, so entering 5 stores 7.25; text
                        // that is not a number throws a FormatException, which the catch below
                        // shows.
                        dec.cFontSize = Math.Max(7.25, Convert.ToDouble(gv.Value));
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
            else if (sel == 202)
            {
                using (ColorDialog cd = new ColorDialog())
                {
                    cd.Color = dec.cColor;
                    if (cd.ShowDialog() != DialogResult.OK) return;
                    dec.cColor = cd.Color;
                }
            }
            else if (sel == 203)
            {
                // The confirmation defaults to No (Button2), so pressing Enter keeps the label.
                if (MessageBox.Show("Do you wish to remove this label?", "Remove?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                corvusImageWrapper1.RemoveDecoration(dec);
            }
            // Reached only when one of the four commands was carried through; every early return
            // above skips the repaint.
            corvusImageWrapper1.Repaint();
        }

        void corvusImageWrapper1_MouseDown(object sender, MouseEventArgs e)
        {
            cAnchor = e.Location;
        }

        /// <summary>
        /// Fills listView2 from the text file whose path is stored under "DescriptionsPath": each
        /// line is trimmed and blank lines are skipped. When no path is set, the file is missing,
        /// or reading throws, the built-in set is used instead. If an exception comes after some
        /// lines were added, those lines stay and the built-in entries are appended after them.
        /// </summary>
        public void LoadDescriptions()
        {
            listView2.Items.Clear();

            bool loaded = false;
            string path = GetRegistryValueString("DescriptionsPath", "");
            if ((path != String.Empty) && (File.Exists(path)))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        string l = sr.ReadLine();
                        while (l != null)
                        {
                            l = l.Trim();
                            if (l != String.Empty)
                            {
                                listView2.Items.Add(l);
                            }
                            l = sr.ReadLine();
                        }
                    }

                    // The first entry is selected so that Description finds a selection before the
                    // first measurement.
                    listView2.SelectedIndices.Clear();
                    listView2.SelectedIndices.Add(0);
                    loaded = true;
                }
                catch
                {
                }
            }

            if (!loaded)
            {
                // Built-in set; "*" comes first, so with this set the first measurement asks for
                // free label text.
                listView2.Items.Add("*");
                listView2.Items.Add("Tip");
                listView2.Items.Add("Power");
                listView2.Items.Add("Comm");
                listView2.Items.Add("Equip");
                listView2.Items.Add("Misc");

                listView2.SelectedIndices.Clear();
                listView2.SelectedIndices.Add(0);
            }
        }

        /// <summary>
        /// Builds a label from the selected description entry. A trailing marker chooses the form:
        /// "Pole&gt;" with pLong "Height" gives "Pole Height ", "Pole&lt;" with pShort "Hgt" gives
        /// "Pole Hgt ", "Pole\" gives "Pole ", and plain "Pole" gives "Pole Height ". The trailing
        /// space lets the caller append the number as "Pole Height 3". With no selection, indexing
        /// throws, the catch falls through, and pLong comes back with pAddNum still true, producing
        /// "Height1".
        /// </summary>
        public string Description(string pLong, string pShort, out bool pAddNum)
        {
            // default values
            pAddNum = true;

            if (listView2.Items.Count > 0)
            {
                try
                {
                    // get the selected text
                    string desc = listView2.Items[listView2.SelectedIndices[0]].Text.Trim();
                    if (desc.Length > 0)
                    {
                        // "*" asks the user for the whole label and clears pAddNum so no number is
                        // added; Cancel returns pLong, which then also carries no number.
                        if (desc == "*")
                        {
                            // we use ourselves for the description, it is not appended to the number
                            using (GetValue gv = new GetValue("Label Text", "Label"))
                            {
                                pAddNum = false;
                                gv.Width = 300;
                                if (gv.ShowDialog() != DialogResult.OK) return pLong;
                                return gv.Value;
                            }
                        } 
                        else if (desc.EndsWith(">"))
                        {
                            // A bare ">" becomes " Height" and the Trim leaves "Height", so an
                            // empty prefix adds no leading space.
                            desc = desc.Substring(0, desc.Length - 1) + " " + pLong;
                            desc = desc.Trim();
                        }
                        else if (desc.EndsWith("<"))
                        {
                            desc = desc.Substring(0, desc.Length - 1) + " " + pShort;
                            desc = desc.Trim();
                        }
                        else if (desc.EndsWith("\\"))
                        {
                            desc = desc.Substring(0, desc.Length - 1);
                            desc = desc.Trim();
                        }
                        else
                        {
                            desc = desc + " " + pLong;
                            desc = desc.Trim();
                        }

                        desc += " ";

                        return desc;
                    }
                }
                catch
                {
                }
            }
            return pLong;
        }


        /// <summary>
        /// Puts rows on the clipboard as name, tab, value, one row per line, with feet and inch
        /// marks removed, so "12.50'" is copied as 12.50. Any exception, including a row that has
        /// only a name, ends the copy without setting the clipboard.
        /// </summary>
        void copyDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    ListViewItem l = listView1.Items[i];
                    sb.Append(l.SubItems[0].Text);
                    sb.Append("\t");
                    sb.AppendLine(l.SubItems[1].Text.Replace("'", "").Replace("\"", ""));
                }

                Clipboard.SetText(sb.ToString());
             }
            catch
            {
            }
        }

        void thumbnailsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching images clears the rows and counters only; decorations already attached to
            // the images stay on them.
            this.Reset();
        }

        private void corvusImageControl1_SetCurrentImageEvent(object sender, EventArgs e)
        {
            imagePathToolStripStatusLabel.Text = corvusImageWrapper1.CurrentImagePath;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Converts inches to feet with two decimals and a foot mark: 150 inches gives "12.50'".
        /// </summary>
        string SFeet(double pInches)
        {
            return (pInches / 12.0).ToString("0.00") + "'";
        }

        public Color cFontColor
        {
            get
            {
                // On first read the color comes from the "FontColor" registry value; its default
                // is DarkRed written as "#FF" plus uppercase hex R, G and B, which is "#FF8B0000".
                if (cMeasurementColor == null)
                {
                    Color bkDefault = Color.DarkRed;
                    string col2default = "#FF" + bkDefault.R.ToString("x2") +
                       bkDefault.G.ToString("x2") + bkDefault.B.ToString("x2"); col2default = col2default.ToUpper();
                    string sColor = GetRegistryValueString("FontColor", col2default);

                    ColorConverter cc = new ColorConverter();
                    Color c = (Color)cc.ConvertFromString(sColor);
                    cMeasurementColor = c;
                }
                return cMeasurementColor.Value;
            }
            set
            {
                // The new color is cached and persisted in the same "#FFRRGGBB" form; the alpha is
                // written as FF whatever the color's own alpha is.
                cMeasurementColor = value;
                {
                    Color bkColor = value;
                    string col2str = "#FF" + bkColor.R.ToString("x2") +
                      bkColor.G.ToString("x2") + bkColor.B.ToString("x2"); col2str = col2str.ToUpper();
                    SetRegistryValueString("FontColor", col2str);
                }
            }
        }

        public double cFontSize
        {
            get
            {
                // A stored value is at least 7.25, so after the first read this test fails and the
                // registry is not read again; the default text "11" yields 11 pt.
                if (cMeasurementFontSize < 7) 
                {
                    cMeasurementFontSize = Math.Max(7.25, Convert.ToDouble(GetRegistryValueString("FontSize", "11")));
                }

                return cMeasurementFontSize;
            }
            set
            {
                // Clamped before caching and saving, so setting 6 stores 7.25 in both places.
                cMeasurementFontSize = Math.Max(7.25, value);
                SetRegistryValueString("FontSize", cMeasurementFontSize.ToString());
            }
        }

        /// <summary>
        /// Turns a finished left-button gesture into a list row and an image label, depending on
        /// the control's current mode. Each branch gets a label from Description, appends and
        /// advances that mode's counter, adds a row, and adds a decoration in image coordinates
        /// using the default color and size and the next external id. Then, if Auto-Next is
        /// checked, the description selection moves down one entry.
        /// </summary>
        private void corvusImageControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // Creates the current image's decoration list if it has none so the branches
                    // below can add to it; with no current image the exception is ignored.
                    if (corvusImageWrapper1.GetCurrentImageData().cDecorations == null)
                    {
                        corvusImageWrapper1.GetCurrentImageData().cDecorations = new System.Collections.Generic.List<CorvusImageData.Decoration>();
                    }
                }
                catch
                {
                }

                // The first left mouse-up after leaving CALIBRATE mode only clears the flag and
                // returns, so it records no measurement and does not advance the description.
                if ((corvusImageWrapper1.cMode != CorvusImageControl.MEASURE_MODE.CALIBRATE) && (cCalibrate))
                {
                    // there is a "normal" mouse up when we select two spots to calibrate
                    cCalibrate = false;
                    return;
                }

                // A mouse-up in CALIBRATE mode records nothing but sets the flag, and execution
                // continues to the Auto-Next step below.
                if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.CALIBRATE)
                {
                    // things move so quick, we need a flag to indicate when we are calibrating
                    cCalibrate = true;
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.HEIGHT)
                {
                    bool addnum;
                    string desc = Description("Height", "Hgt", out addnum);
                    if (addnum) desc += cHeightNumber.ToString();
                    cHeightNumber++;
                    
                    // The row is added before the try, so if reading the measurement or building
                    // the decoration throws, the row remains with only its name.
                    ListViewItem l = listView1.Items.Add(desc);
                    try
                    {
                        l.SubItems.Add(this.SFeet(corvusImageWrapper1.cCurrentMeasurement));

                        CorvusImageData.Decoration dec = new CorvusImageData.Decoration(null);
                        dec.cColor = this.cFontColor;
                        dec.cFontSize = this.cFontSize;
                        dec.cExternalId = nextDecId.ToString(); ;
                        nextDecId++;
                        // A height label has one point, placed where the mouse was released.
                        dec.cPoints = new PointF[1];
                        dec.cPoints[0] = corvusImageWrapper1.ViewToImage(e.Location);
                        dec.cText = desc + "  " + SFeet(corvusImageWrapper1.cCurrentMeasurement);

                        corvusImageWrapper1.GetCurrentImageData().cDecorations.Add(dec);
                        corvusImageWrapper1.ReDraw();

                    }
                    catch
                    {
                    }
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.ARBITRARY)
                {
                    bool addnum;
                    string desc = Description("Arbitrary", "Arb", out addnum);
                    if (addnum) desc += cArbitraryNumber.ToString();
                    cArbitraryNumber++;
                    ListViewItem l = listView1.Items.Add(desc);
                    try
                    {
                        l.SubItems.Add(SFeet(corvusImageWrapper1.cCurrentMeasurement));

                        CorvusImageData.Decoration dec = new CorvusImageData.Decoration(null);

                        dec.cColor = this.cFontColor;
                        dec.cFontSize = this.cFontSize;
                        dec.cExternalId = nextDecId.ToString(); ;
                        nextDecId++;
                        // An arbitrary measurement stores two points: the mouse-down anchor and
                        // the release point, both converted from view to image coordinates.
                        dec.cPoints = new PointF[2];
                        dec.cPoints[0] = corvusImageWrapper1.ViewToImage(cAnchor);
                        dec.cPoints[1] = corvusImageWrapper1.ViewToImage(e.Location);
                        dec.cText = desc + "  " + SFeet(corvusImageWrapper1.cCurrentMeasurement);
                        corvusImageWrapper1.GetCurrentImageData().cDecorations.Add(dec);
                        corvusImageWrapper1.ReDraw();
  
                    }
                    catch
                    {
                    }
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.ANGLE)
                {
                    // Until the control reports that all three angle points are set, nothing is
                    // recorded and the angle counter does not move.
                    if (corvusImageWrapper1.cAngleComplete)
                    {
                        double a1 = corvusImageWrapper1.GenAngle(corvusImageWrapper1.cAngleStart, corvusImageWrapper1.cAngleCenter);
                        double a2 = corvusImageWrapper1.GenAngle(corvusImageWrapper1.cAngleCenter, corvusImageWrapper1.cAngleEnd);

                        // The difference of the two segment directions is converted to degrees,
                        // shifted by 180, and wrapped into [0, 360): for a1 = 0 and a2 = π/2 this
                        // gives 90 − 180 = −90, which becomes 270.0 Deg.
                        double d = ((a2 - a1) * 180.0) / Math.PI;
                        d += -180;
                        while (d >= (360)) { d += -360; };
                        while (d < 0) { d += 360; };

                        bool addnum;
                        string desc = Description("Angle", "Ang", out addnum);
                        if (addnum) desc += cAngleNumber.ToString();
                        cAngleNumber++;
                        ListViewItem l = listView1.Items.Add(desc);
                        l.SubItems.Add(d.ToString("0.0") + " Deg");

                        CorvusImageData.Decoration dec = new CorvusImageData.Decoration(null);

                        dec.cColor = this.cFontColor;
                        dec.cFontSize = this.cFontSize;
                        dec.cExternalId = nextDecId.ToString(); ;
                        nextDecId++;
                        dec.cPoints = new PointF[1];
                        dec.cPoints[0] = corvusImageWrapper1.ViewToImage(e.Location);
                        dec.cText = desc + "  " + d.ToString("0.0") + " Deg";
                        corvusImageWrapper1.GetCurrentImageData().cDecorations.Add(dec);
                        corvusImageWrapper1.ReDraw();

                    }
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.CONDUCTOR_DIAMETER)
                {
                    bool addnum;
                    string desc = Description("Cond Diam", "Dia", out addnum);
                    if (addnum) desc += cCondNumber.ToString();
                    cCondNumber++;
                    ListViewItem l = listView1.Items.Add(desc);
                    try
                    {
                        // Conductor diameter is shown in inches with two decimals and an inch
                        // mark, not converted to feet as heights and arbitrary lengths are.
                        l.SubItems.Add(corvusImageWrapper1.cCurrentMeasurement.ToString("0.00") + "\"");

                        CorvusImageData.Decoration dec = new CorvusImageData.Decoration(null);
                        dec.cColor = this.cFontColor;
                        dec.cFontSize = this.cFontSize;
                        dec.cExternalId = nextDecId.ToString(); ;
                        nextDecId++;
                        dec.cPoints = new PointF[1];
                        dec.cPoints[0] = corvusImageWrapper1.ViewToImage(e.Location);
                        dec.cText = desc + "  " + corvusImageWrapper1.cCurrentMeasurement.ToString("0.00") + "\"";
                        corvusImageWrapper1.GetCurrentImageData().cDecorations.Add(dec);
                        corvusImageWrapper1.ReDraw();


                    }
                    catch
                    {
                    }
                }

                // Runs after every left mouse-up that got past the calibration check, including
                // CALIBRATE mode and incomplete angles. On the last entry the selection stays put;
                // with no selection the indexing throws and is ignored.
                if (this.autoNextDescriptionsToolStripMenuItem.Checked)
                {
                    try
                    {
                        if (listView2.Items.Count > 0)
                        {
                            int selidx = listView2.SelectedIndices[0];
                            if (selidx < listView2.Items.Count - 1)
                            {
                                selidx++;
                                listView2.SelectedIndices.Clear();
                                listView2.SelectedIndices.Add(selidx);
                            }

                        }
                    }
                    catch
                    {
                    }
                }


            }
        }

        private void selectImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // first thing, reset current state
            corvusImageWrapper1.Reset();
            this.Reset();

            
                cImages.ShowDialog();
                if (cImages.corvusThumbnailListView1.SelectedItems.Count < 1)
                {
                    MessageBox.Show("No images selected.", "No Images");
                    return;
                }
                foreach (ListViewItem l in cImages.corvusThumbnailListView1.SelectedItems)
                {
                    CorvusImageData cid = new CorvusImageData();
                    cid.cImagePath = cImages.cSelectedPath;
                    // Each selected item's text is joined to the chosen folder with exactly one
                    // backslash between them.
                    if (!cid.cImagePath.EndsWith("\\")) cid.cImagePath += "\\";
                    cid.cImagePath += l.Text;
                    cid.LoadCalibrationPoints();

                    corvusImageWrapper1.AddImage(cid);
                }

                // Shows the first of the newly added images; the control was cleared above, so
                // that is index 0.
                this.corvusImageWrapper1.SetCurrentImage(0);

        }

        /// <summary>
        /// Clears the measurement rows and resets all counters and the decoration id. Decorations
        /// already on the images are kept; a failing redraw, for example with no image loaded, is
        /// ignored.
        /// </summary>
        private void Reset()
        {
            listView1.Items.Clear();

            cHeightNumber = 1;
            cArbitraryNumber = 1;
            cAngleNumber = 1;
            cCondNumber = 1;
            nextDecId = 1;

            try
            {
                corvusImageWrapper1.ReDraw();
            }
            catch
            {
            }
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Reset();
            // New also restores the plain window title, dropping any file name put there by Load
            // or Save.
            this.Text = "O-Calc Measure";
        }

        /// <summary>
        /// Removes the last row and decrements the counter of whichever mode is active now, which
        /// need not be the mode that produced that row. The image decoration added with that row
        /// stays in place and nextDecId is not rolled back.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                // remove the bottom item from the list view
                listView1.Items.RemoveAt(listView1.Items.Count - 1);

                // patch up the counter
                if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.HEIGHT)
                {
                    cHeightNumber--;

                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.ARBITRARY)
                {
                    cArbitraryNumber--;
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.ANGLE)
                {
                    cAngleNumber--;
                }
                else if (corvusImageWrapper1.cMode == CorvusImageControl.MEASURE_MODE.CONDUCTOR_DIAMETER)
                {
                    cCondNumber--;
                }

            }
        }

        private void toolStripDropDownButtonEdit_DropDownOpening(object sender, EventArgs e)
        {
            // Undo is offered only while at least one row exists.
            this.undoToolStripMenuItem.Enabled = listView1.Items.Count > 0;
        }

        /// <summary>
        /// Writes the image path, a blank line and one line per row, with cells separated by five
        /// spaces, to a numbered text file in the temp folder, then opens that file through the
        /// shell's Open verb, so the program registered for .txt shows it.
        /// </summary>
        private void printReportToolStripMenuItem_Click(object sender, EventArgs e) 
        {
            try
            {
                string path = Path.GetTempPath() + "\\Measurements" + idx.ToString() + ".txt";
                idx++;
                try
                {
                    // A leftover file with the same name is deleted first; a failure here is
                    // ignored, and the StreamWriter below replaces the contents anyway.
                    File.Delete(path);
                }
                catch
                {
                }
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.WriteLine(corvusImageWrapper1.CurrentImagePath);
                    sw.WriteLine("");

                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        ListViewItem l = listView1.Items[i];
                        for (int j = 0; j < l.SubItems.Count; j++)
                        {
                            sw.Write(l.SubItems[j].Text);
                            if (j < l.SubItems.Count - 1)
                            {
                                sw.Write("     ");
                            }
                        }
                        sw.WriteLine(" ");
                    }

                    sw.Close();
                }

                Process notepadProc = new Process();
                notepadProc.StartInfo.UseShellExecute = true;

                notepadProc.StartInfo.FileName = path;
                notepadProc.StartInfo.Verb = "Open";
                notepadProc.Start();


            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message);
            }

        }

        private void copyViewportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure of the control's clipboard copy is shown as a message.
                corvusImageWrapper1.CopyDBgraphicsToClipboard();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Applies the current default font size and color to every decoration on every image in
        /// the control's thumbnail list, then redraws; list entries that are not image data are
        /// skipped, and any exception stops the update silently.
        /// </summary>
        private void Rebuild()
        {
            // make sure we use our settings
            try
            {
                for (int i = 0; i < corvusImageWrapper1.thumbnailsListBox.Items.Count; i++)
                {
                    object o = corvusImageWrapper1.thumbnailsListBox.Items[i];
                    if (o is CorvusImageData)
                    {
                        CorvusImageData cid = (CorvusImageData)o;
                        if (cid.cDecorations != null)
                        {
                            foreach (CorvusImageData.Decoration dec in cid.cDecorations)
                            {
                                dec.cFontSize = this.cFontSize;
                                dec.cColor = this.cFontColor;
                            }
                        }
                    }
                }
                corvusImageWrapper1.ReDraw();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores a menu item's checked state as "Yes" or "No" under the "Checked" subkey, using
        /// the item's Name as the value name; CreateSubKey creates the key when it is missing.
        /// </summary>
        public void SaveCheckedState(ToolStripMenuItem pMenu)
        {
            string skeyroot = cRegistryBase + "Checked";
            string var = pMenu.Name;
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(skeyroot);

            if (myKey != null)
            {
                if (pMenu.Checked)
                {
                    myKey.SetValue(var, "Yes");
                }
                else
                {
                    myKey.SetValue(var, "No");
                }
            }
        }

        /// <summary>
        /// Same storage as the menu-item overload, keyed by the checkbox's Name, so a menu item and
        /// a checkbox with the same Name share one value.
        /// </summary>
        public void SaveCheckedState(CheckBox pCheckBox)
        {
            string skeyroot = cRegistryBase + "Checked";
            string var = pCheckBox.Name;
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(skeyroot);

            if (myKey != null)
            {
                if (pCheckBox.Checked)
                {
                    myKey.SetValue(var, "Yes");
                }
                else
                {
                    myKey.SetValue(var, "No");
                }
            }
        }

        /// <summary>
        /// Leaves the item unchanged when the key or value is missing; any stored text other than
        /// "Yes" unchecks it.
        /// </summary>
        public void RestoreCheckedState(ToolStripMenuItem pMenu)
        {
            string skeyroot = cRegistryBase + "Checked";
            string var = pMenu.Name;
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey(skeyroot);

            if (myKey != null)
            {
                object o = myKey.GetValue(var);
                if (o != null)
                {
                    pMenu.Checked = (o.ToString() == "Yes");
                }
            }
        }

        /// <summary>
        /// Reads the same "Checked" values as the menu-item overload, with the same rules for
        /// missing keys and non-"Yes" text.
        /// </summary>
        public void RestoreCheckedState(CheckBox pCheckBox)
        {
            string skeyroot = cRegistryBase + "Checked";
            string var = pCheckBox.Name;
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey(skeyroot);

            if (myKey != null)
            {
                object o = myKey.GetValue(var);
                if (o != null)
                {
                    pCheckBox.Checked = (o.ToString() == "Yes");
                }
            }
        }

        /// <summary>
        /// Writes a string under the "Defaults" subkey, creating that subkey first if needed.
        /// </summary>
        public void SetRegistryValueString(string var, string pValue)
        {
            string skeyroot = cRegistryBase + "Defaults";
            RegistryKey myKey = Registry.CurrentUser.CreateSubKey(skeyroot);

            if (myKey != null)
            {
                myKey.SetValue(var, pValue);
            }
        }

        /// <summary>
        /// Returns pDefault when the "Defaults" subkey or the named value is missing, otherwise the
        /// stored value as text.
        /// </summary>
        public string GetRegistryValueString(string var, string pDefault)
        {
            string skeyroot = cRegistryBase + "Defaults";
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey(skeyroot);

            if (myKey != null)
            {
                object o = myKey.GetValue(var, pDefault);
                if (o != null)
                {
                    return o.ToString();
                }
            }
            return pDefault;
        }

        private void copyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The decorated image is rendered with a factor of 2 and the bitmap is disposed
                // once the clipboard call returns.
                using (Bitmap bmp = corvusImageWrapper1.GetDecoratedImage(2f))
                {
                    Clipboard.SetImage(bmp);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error copying to clipboard\n\n" + ex.Message, "Clipboard Error");
            }
        }

        private void descriptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "Descriptions|*.txt";
            od.Title = "Descriptions";
            if (od.ShowDialog() != DialogResult.OK) return;

            // The path is saved before reloading, so the chosen set is also used on the next
            // start; Cancel changes nothing.
            this.SetRegistryValueString("DescriptionsPath", od.FileName);

            this.LoadDescriptions();
        }

        private void autoNextDescriptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item is toggled here by hand and the new state is written to the registry at
            // once.
            this.autoNextDescriptionsToolStripMenuItem.Checked = !this.autoNextDescriptionsToolStripMenuItem.Checked;
            this.SaveCheckedState(this.autoNextDescriptionsToolStripMenuItem);
        }
        
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SolroNix.AboutBox ab = new SolroNix.AboutBox();
            ab.AppTitle = "Standalone DMT Tool";
            ab.AppDescription = "Galrovik Standalone DMT Tool";
            ab.AppCopyright = "Copyright Galrovik Utilities Services.  2009-2016";
            ab.AppMoreInfo = "Galrovik(r) DMT Tool " + ab.AppVersion + Environment.NewLine + ab.AppCopyright + Environment.NewLine + Environment.NewLine +
                             "For information see: http://www.product-info.example" + Environment.NewLine + 
                             "For support contact: mailto:support@vendor.example" + Environment.NewLine +
                             "            or call: 1-800-555-0100 x1000" + Environment.NewLine +
                             Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                             "ZedGraph Class Library - A Flexible Line Graph/Bar Graph Library in C# - Copyright © 2004  Jordan Sample" + Environment.NewLine + Environment.NewLine + 
                             "DockPanel Suite - .Net Docking Library for Windows Forms - Copyright © Casey Example 2007" + Environment.NewLine + Environment.NewLine +
                             "MigraDoc Foundation (including PDFSharp) - Copyright © 2005-2009 empira Software GmbH, Cologne (Germany) under The MIT License";
            ab.AppDetailsButton = true;
            ab.ShowDialog(this);
        }

        /// <summary>
        /// The first .pplx in the dropped list is opened and ends the handler, so no JPEGs from the
        /// same drop are added. JPEG paths are stored as dropped, and thumbnail files are skipped.
        /// </summary>
        private void corvusImageWrapper1_DragDrop(object sender, DragEventArgs e)
        {
            // The file list is scanned in order; the JPEG test here matches DragEnter, so any drop
            // that DragEnter accepted produces at least one image or a .pplx load.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                StringCollection sc = new StringCollection();
                foreach (string s in files)
                {
                    // Extensions and the "_THUMB." marker are compared on an upper-cased copy, so
                    // the tests ignore case while the original path is used when opening.
                    string ss = s.ToUpper();
                    if (ss.EndsWith(".PPLX"))
                    {
                        this.OpenPPLX(s);
                        return;
                    }
                    else if ((ss.EndsWith(".JPG")) || (ss.EndsWith(".JPEG")))
                    {
                        if (!ss.Contains("_THUMB."))
                        {
                            sc.Add(s);
                        }
                    }
                }

                if (sc.Count > 0)
                {
                    // Measured before adding, so the first new image becomes current only when the
                    // control had no images; otherwise the current image stays as it was.
                    bool emptyMode = corvusImageWrapper1.GetImageCount() == 0;

                    foreach (string ss in sc)
                    {
                        CorvusImageData cid = new CorvusImageData();
                        cid.cImagePath = ss;
                        cid.LoadCalibrationPoints();

                        corvusImageWrapper1.AddImage(cid);
                    }

                    if (emptyMode) corvusImageWrapper1.SetCurrentImage(0);
                }
            }
        }

        /// <summary>
        /// Accepts a drag as a copy when at least one file is a .pplx or a JPEG whose name lacks
        /// "_THUMB.", using the same case-insensitive tests as the drop handler; otherwise the drop
        /// is refused.
        /// </summary>
        private void corvusImageWrapper1_DragEnter(object sender, DragEventArgs e)
        {
            bool goodImage = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string s in files)
                {
                    string ss = s.ToUpper();
                    if (ss.EndsWith(".PPLX"))
                    {
                        goodImage = true;
                        break;
                    }
                    else if ((ss.EndsWith(".JPG")) || (ss.EndsWith(".JPEG")))
                    {
                        if (!ss.Contains("_THUMB."))
                        {
                            goodImage = true;
                            break;
                        }
                    }
                }

            }
            if (goodImage)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void selectPPLXFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "O-Calc® Pro Pole Files (.pplx)|*.pplx";
            od.Title = "Select O-Calc® Pole File";
            od.Multiselect = false;

            // restore path
            string skeyroot = "Software\\PPL\\";
            string skeypoles = skeyroot + "Poles";
            string svalue = "MeasureLast";
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey(skeypoles);
            if (myKey == null)
            {
                myKey = Registry.CurrentUser.CreateSubKey(skeypoles);
            }
            od.InitialDirectory = myKey.GetValue(svalue, Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString()).ToString();
            if (od.ShowDialog() != DialogResult.OK) return;
            string fileName = od.FileName;

            OpenPPLX(fileName);

            // store path
            myKey = Registry.CurrentUser.CreateSubKey(skeypoles);
            myKey.SetValue(svalue, Path.GetDirectoryName(od.FileName));


        }

        /// <summary>
        /// Streams the file looking for VALUE elements with exactly two attributes and
        /// NAME="ImagePath". For each one it reads the path text, then the text of the next element
        /// as a flag. When the flag is "True", the next three elements' texts are written as
        /// base64-decoded files with one new name: IMAGE_&lt;guid&gt;.jpg,
        /// IMAGE_&lt;guid&gt;_thumb.jpg and IMAGE_&lt;guid&gt;.imcl in the temp folder. The image
        /// is then added to the control. Any exception stops the scan and is shown in a message
        /// box; images added before it stay loaded.
        /// </summary>
        private void OpenPPLX(string path)
        {
            try
            {
                string pp = Path.GetTempPath();
                if (!pp.EndsWith("\\")) pp += "\\";

                // this all looks like well formed XML, but we ignore much of it - be quick
                using (XmlTextReader dc = new XmlTextReader(path))
                {
                    // A null resolver stops the reader from fetching external resources such as
                    // DTDs referenced by the file.
                    dc.XmlResolver = null;
                    while (dc.Read())
                    {
                        if ( (dc.NodeType == XmlNodeType.Element) && (dc.Name == "VALUE") &&
                              (dc.AttributeCount == 2) && dc.GetAttribute("NAME") == "ImagePath")
                        {
                            dc.Read();
                            string imagepath = dc.Value;

                            dc.Read();
                            while (dc.NodeType != XmlNodeType.Element)
                            {
                                dc.Read();
                            }
                            dc.Read();
                            string imagedata = dc.Value;

                            if (imagedata == "True")
                            {
                               dc.Read();
                                while (dc.NodeType != XmlNodeType.Element)
                                {
                                    dc.Read();
                                }
                                dc.Read();
                                string picture = dc.Value;

                                string gu = "IMAGE_" + Guid.NewGuid().ToString("N");
                                // The path read from the file is replaced by the temp-file path,
                                // so a stored image is used only as embedded data.
                                imagepath = pp + gu + ".jpg";

                                if (picture.Length > 0)
                                {
                                    this.PutFileAsBase64(imagepath, picture);
                                }


                                dc.Read();
                                while (dc.NodeType != XmlNodeType.Element)
                                {
                                    dc.Read();
                                }
                                dc.Read();
                                string picture2 = dc.Value;

                                // These names follow the same pattern that ThumbName and IMCLname
                                // derive from an image path, and the "_thumb" suffix is the one
                                // the drag-and-drop filter skips.
                                string thumbpath = pp + gu + "_thumb.jpg";

                                if (picture2.Length > 0)
                                {
                                    this.PutFileAsBase64(thumbpath, picture2);
                                }

                                dc.Read();
                                while (dc.NodeType != XmlNodeType.Element)
                                {
                                    dc.Read();
                                }
                                dc.Read();
                                string picture3 = dc.Value;

                                string imclpath = pp + gu + ".imcl";

                                if (picture3.Length > 0)
                                {
                                    this.PutFileAsBase64(imclpath, picture3);
                                }

                                // Checked before adding, so only the first image added to an empty
                                // control becomes the current image.
                                bool emptyMode = corvusImageWrapper1.GetImageCount() == 0;

                                CorvusImageData cid = new CorvusImageData();
                                cid.cImagePath = imagepath;
                                cid.LoadCalibrationPoints();
                                corvusImageWrapper1.AddImage(cid);

                                if (emptyMode) corvusImageWrapper1.SetCurrentImage(0);
                           }

                            // skip the rest of the "ATTRIBUTES" element
                            while (dc.NodeType != XmlNodeType.EndElement || dc.Name != "ATTRIBUTES")
                            {
                                dc.Read();
                            }
                        }
                    }
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Clears attributes such as read-only, then deletes the file; a missing file and any
        /// failure in either step are ignored, so callers get no error from it.
        /// </summary>
        public static void FileDelete(string pFilePath)
        {
            // make sure the file is not protected somehow
            try
            {
                if (File.Exists(pFilePath))
                {
                    File.SetAttributes(pFilePath, FileAttributes.Normal);
                }
            }
            catch
            {
            }

            // now delete it
            try
            {
                if (File.Exists(pFilePath))
                {
                    File.Delete(pFilePath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces pImagePath with the bytes decoded from pData. Empty data leaves no file at that
        /// path. Text that is not valid base64 throws after FileMode.Create has already created the
        /// file, and the exception reaches the caller.
        /// </summary>
        private void PutFileAsBase64(string pImagePath, string pData)
        {
            // delete the original file
            try
            {
                FileDelete(pImagePath);
            }
            catch
            {
            }

            if (pData.Length == 0) 
            {
                return;
            }
            // create a new file
            using (FileStream fs = new System.IO.FileStream(pImagePath, System.IO.FileMode.Create))
            {
                byte[] b = Convert.FromBase64String(pData);
                fs.Write(b, 0, b.Length);

                fs.Flush();
                fs.Close();
                fs.Dispose();

                b = null;
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void defaultFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (GetValue gv = new GetValue("Font Size", "Pt"))
                {
                    gv.Value = cFontSize.ToString();
                    if (gv.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                    // The property setter clamps to at least 7.25 pt and saves to the registry.
                    // Labels that already exist keep their size; only later measurements use the
                    // new default.
                    cFontSize = Convert.ToDouble(gv.Value);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void defaultColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = cFontColor;
                if (cd.ShowDialog() != DialogResult.OK) return;
                // The setter caches and saves the color; labels that already exist keep their
                // color.
                cFontColor = cd.Color;
            }
        }

        private void resetDescriptionsSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty path fails the check in LoadDescriptions, so the built-in descriptions are
            // loaded.
            this.SetRegistryValueString("DescriptionsPath", String.Empty);
            this.LoadDescriptions();
        }

        /// <summary>
        /// Reads an .odmt file in the order Save writes it: image count, then for each image its
        /// path and decoration count, then for each decoration its point count, X and Y lines,
        /// text, "#AARRGGBB" color, font size and external id. Numbers are parsed with Convert
        /// under the current culture, matching how Save wrote them.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "O-Calc DMT|*.odmt";
            od.Title = "O-Calc DMT";

            // retrieve last folder accessed
            od.InitialDirectory = GetRegistryValueString("AnalysisPath", Environment.GetFolderPath(Environment.SpecialFolder.Personal)); 
            if (od.ShowDialog() != DialogResult.OK) return;
            SetRegistryValueString("AnalysisPath", Path.GetDirectoryName(od.FileName));

            // Rows and counters are cleared and the title updated before parsing. The control's
            // own images are not cleared, so loaded images are added after any already present.
            // The loaded decorations do not produce rows in listView1.
            this.Reset();
            this.Text = "O-Calc Measure - " + od.FileName;
            
            try
            {
                using (StreamReader sr = new StreamReader(od.FileName))
                {
                    List<CorvusImageData> l = new List<CorvusImageData>();
                    int imagecount = Convert.ToInt32(sr.ReadLine());
                    for (int i = 0; i < imagecount; i++)
                    {
                        CorvusImageData cid = new CorvusImageData();
                        l.Add(cid);
                        cid.cImagePath = sr.ReadLine();

                        int decorationcount = Convert.ToInt32(sr.ReadLine());
                        for (int j = 0; j < decorationcount; j++)
                        {
                            if (cid.cDecorations == null)
                            {
                                cid.cDecorations = new System.Collections.Generic.List<CorvusImageData.Decoration>();
                            }

                            CorvusImageData.Decoration dec = new CorvusImageData.Decoration(null);
                            cid.cDecorations.Add(dec);

                            int ptcount = Convert.ToInt32(sr.ReadLine());
                            dec.cPoints = new PointF[ptcount];
                            for (int k = 0; k < ptcount; k++)
                            {
                                dec.cPoints[k].X = (float)Convert.ToDouble(sr.ReadLine());
                                dec.cPoints[k].Y = (float)Convert.ToDouble(sr.ReadLine());
                            }

                            dec.cText = sr.ReadLine();
                            string colstr = sr.ReadLine();

                            ColorConverter cc = new ColorConverter();
                            dec.cColor = (Color)cc.ConvertFromString(colstr);

                            dec.cFontSize = Convert.ToDouble(sr.ReadLine());
                            dec.cExternalId = sr.ReadLine();

                        }
                    }

                    // Images reach the control only after the whole file parsed, so a parse error
                    // adds nothing.
                    foreach (CorvusImageData cid in l)
                    {
                        cid.LoadCalibrationPoints();
                        corvusImageWrapper1.AddImage(cid);
                    }

                    if (l.Count > 0)
                    {
                        corvusImageWrapper1.SetCurrentImage(0);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies an image and, independently, its thumbnail and calibration companion files; each
        /// copy fails silently, for example when the source is missing or the target already
        /// exists.
        /// </summary>
        private void TryCopy(string pImage, string pDest)
        {
            try
            {
                System.IO.File.Copy(pImage, pDest);
            }
            catch
            {
            }

            try
            {
                System.IO.File.Copy(this.ThumbName(pImage), this.ThumbName(pDest));
            }
            catch
            {
            }

            try
            {
                System.IO.File.Copy(this.IMCLname(pImage), this.IMCLname(pDest));
            }
            catch
            {
            }

        }

        /// <summary>
        /// Replaces everything from the last dot with "_thumb.jpg", so "dir\p.jpg" becomes
        /// "dir\p_thumb.jpg"; a path with no dot makes Substring throw, which TryCopy catches.
        /// </summary>
        private string ThumbName(string oldPath)
        {
            int idx = oldPath.LastIndexOf('.');
            return oldPath.Substring(0, idx) + "_thumb.jpg";
        }

        /// <summary>
        /// Same rule as ThumbName with ".imcl": "dir\p.jpg" becomes "dir\p.imcl".
        /// </summary>
        private string IMCLname(string oldPath)
        {
            int idx = oldPath.LastIndexOf('.');
            return oldPath.Substring(0, idx) + ".imcl";
        }

        /// <summary>
        /// Writes every image in the control and its decorations in the line layout that Load reads
        /// back. An image whose path does not already start with the save file's name is copied
        /// first, with its companion files, to that name plus a new GUID and ".jpg". The in-memory
        /// path is then changed to the copy, so saving again to the same file writes the paths
        /// without copying again.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.Filter = "O-Calc DMT|*.odmt";
            sd.Title = "O-Calc DMT";

            // retrieve last folder accessed
            sd.InitialDirectory = GetRegistryValueString("AnalysisPath", Environment.GetFolderPath(Environment.SpecialFolder.Personal)); 
            sd.OverwritePrompt = true;
            if (sd.ShowDialog() != DialogResult.OK) return;
            SetRegistryValueString("AnalysisPath", Path.GetDirectoryName(sd.FileName));

            this.Text = "O-Calc Measure - " + sd.FileName;

            try
            {
                using (StreamWriter sw = new StreamWriter(sd.FileName ))
                {
                    List<CorvusImageData> l = corvusImageWrapper1.GetImagesList();

                    sw.WriteLine(l.Count.ToString());
                    foreach (CorvusImageData cid in l)
                    {
                        if (!cid.cImagePath.StartsWith(sd.FileName))
                        {
                            // For a save to "x.odmt" the copy is named "x.odmt" followed by a GUID
                            // and ".jpg", in the same folder.
                            string nu = sd.FileName + System.Guid.NewGuid().ToString() + ".jpg";
                            this.TryCopy(cid.cImagePath, nu);
                            cid.cImagePath = nu;
                        }
                        sw.WriteLine(cid.cImagePath);
                        if (cid.cDecorations == null)
                        {
                            sw.WriteLine("0");
                        }
                        else
                        {
                            sw.WriteLine(cid.cDecorations.Count.ToString());

                            foreach (CorvusImageData.Decoration dec in cid.cDecorations)
                            {
                                sw.WriteLine(dec.cPoints.Length.ToString());
                                for (int j = 0; j < dec.cPoints.Length; j++)
                                {
                                    sw.WriteLine(dec.cPoints[j].X.ToString());
                                    sw.WriteLine(dec.cPoints[j].Y.ToString());
                                }

                                sw.WriteLine(dec.cText);
                                // Colors are written as "#FF" plus uppercase hex RGB, so any alpha
                                // is stored as FF, the same form the default-color registry value
                                // uses.
                                string skeycol = "#FF" + dec.cColor.R.ToString("x2") +
                                  dec.cColor.G.ToString("x2") + dec.cColor.B.ToString("x2"); skeycol = skeycol.ToUpper();
                                sw.WriteLine(skeycol);

                                sw.WriteLine(dec.cFontSize.ToString());
                                sw.WriteLine(dec.cExternalId);
                               
                            }
                        }
                    }
                }

                // The confirmation appears only after the writer has been closed; any exception
                // shows its message instead.
                MessageBox.Show("Saved to " + sd.FileName, "Saved");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

    }
} 
