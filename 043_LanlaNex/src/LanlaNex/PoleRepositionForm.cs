/*
 * A dialog that asks for a pole offset, given as an angle in degrees and a distance, plus a
 * guy-anchor mode. Callers set cDistance in inches before showing it so Load can display it in
 * feet or meters. When OK succeeds, cAngle and cDistance hold the parsed degrees and inches, and
 * the form closes with DialogResult.OK. The mode index is read from and written to the same
 * PPLRegistry key. The Lat Lon button fills both boxes from the bearing and distance between the
 * main pole's stored coordinate and one picked in GeoLocation, and Ctrl-key shortcuts in the text
 * boxes open calculator and converter forms whose results replace the box text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;

namespace LanlaNex
{
    public class PoleRepositionForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Result angle in degrees, written only when OK parsing succeeds.
        /// </summary>
        public double   cAngle = 0;
        /// <summary>
        /// These flags are set by the A= and ~ prefixes in button1_Click. Nothing in this form
        /// resets them to false.
        /// </summary>
        bool            cAbsoluteAngle = true;
        bool            cAngleInvert = false;
        /// <summary>
        /// Distance in inches. Load reads it as an input, and OK or the Lat Lon button writes it as
        /// a result.
        /// </summary>
        public double   cDistance = 0;
        public OBRAVOMain  cOBRAVOMain = null;

        /// <summary>
        /// pOBRAVOMain defaults to null, but Load and the lat/lon button cast and call into it,
        /// so pass it for any dialog that is shown.
        /// </summary>
        public PoleRepositionForm(OBRAVOMain pOBRAVOMain = null)
        {
            cOBRAVOMain = pOBRAVOMain;
            InitializeComponent();
        }

        /// <summary>
        /// Angle box shortcuts: CtrlE opens the expression evaluator and CtrlF the calculator
        /// panel, each placed from textBoxLength's screen rectangle. An OK result replaces the
        /// angle text, and setting Handled keeps the control character out of the box.
        /// </summary>
        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            if (e.KeyChar == OBRAVOMain.CtrlE)
            {

                // Calculator
                using (ExpressionEvaluationForm lForm = new ExpressionEvaluationForm())
                {
                    System.Drawing.Rectangle lRectangle = textBoxLength.RectangleToScreen(textBoxLength.ClientRectangle);
                    lForm.Location = new System.Drawing.Point(lRectangle.X - 5, lRectangle.Y - 5);
                    if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        textBoxAngle.Text = lForm.cResult;
                    }
                }

                e.Handled = true;

            }
            else if (e.KeyChar == OBRAVOMain.CtrlF)
            {
                using (CalculatorPanel lForm = new CalculatorPanel())
                {
                    System.Drawing.Rectangle lRectangle = textBoxLength.RectangleToScreen(textBoxLength.ClientRectangle);
                    lForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    lForm.Location = new System.Drawing.Point(lRectangle.X - 15, lRectangle.Y - 55);
                    if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        textBoxAngle.Text = lForm.cResult;
                    }
                }

                e.Handled = true;
            }
        }


        /// <summary>
        /// Offset box shortcuts: CtrlU opens the units converter, whose value is rounded to 4
        /// decimals, and CtrlE or CtrlF open the same calculators as the angle box. Results go to
        /// textBoxLength.
        /// </summary>
        private void textBox2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            // Units Converter
            if (e.KeyChar == OBRAVOMain.CtrlU)
            {
                using (UnitsConverter.UnitsConverterForm lForm = new UnitsConverter.UnitsConverterForm())
                {
                    System.Drawing.Rectangle lRectangle = textBoxLength.RectangleToScreen(textBoxLength.ClientRectangle);
                    lForm.Location = new System.Drawing.Point(lRectangle.X - 5, lRectangle.Y - 5);
                    if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        textBoxLength.Text = Math.Round(lForm.cReturnValue, 4).ToString();
                    }
                }

                e.Handled = true;
            }

            // Calculator
            if (e.KeyChar == OBRAVOMain.CtrlE)
            {

                // Calculator
                using (ExpressionEvaluationForm lForm = new ExpressionEvaluationForm())
                {
                    System.Drawing.Rectangle lRectangle = textBoxLength.RectangleToScreen(textBoxLength.ClientRectangle);
                    lForm.Location = new System.Drawing.Point(lRectangle.X - 15, lRectangle.Y - 55);
                    if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        textBoxLength.Text = lForm.cResult;
                    }
                }

                e.Handled = true;

            }
            else if (e.KeyChar == OBRAVOMain.CtrlF)
            {
                using (CalculatorPanel lForm = new CalculatorPanel())
                {
                    System.Drawing.Rectangle lRectangle = textBoxLength.RectangleToScreen(textBoxLength.ClientRectangle);
                    lForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    lForm.Location = new System.Drawing.Point(lRectangle.X - 5, lRectangle.Y - 5);
                    if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        textBoxLength.Text = lForm.cResult;
                    }
                }

                e.Handled = true;
            }
        }


        private void PoleRepositionForm_Load(object sender, EventArgs e)
        {

            // Load user preference values
            string lKey1 = OBRAVOMain.cRegistryBase + "RepositionPole_Guys_Mode";

            string lValue1 = "Mode";
            // A missing key gives mode 0. A stored value that cannot convert, or lies outside the
            // two items, throws and also falls back to 0. Setting SelectedIndex raises
            // SelectedIndexChanged, which writes the value back to the key.
            OBRAVOMain.PPLRegistry.RegistryKey lRegistry = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(@lKey1);
            try
            {
                if (lRegistry != null)
                    comboBoxMode.SelectedIndex = Convert.ToInt32(lRegistry.GetValue(lValue1, 0));
                else
                    comboBoxMode.SelectedIndex = 0;
            }
            catch
            {
                comboBoxMode.SelectedIndex = 0;
            }

            // The angle always starts at 0; only the distance is prefilled.
            textBoxAngle.Text = "0";

            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                label3.Text = "Meters";
                // cDistance is in inches; for example, 1200 inches shows as 30.5 meters or 100.0
                // feet.
                textBoxLength.Text = OBRAVOGridModel.Attribute.InchesToMeters(cDistance).ToString("0.0");
            }
            else
            {
                textBoxLength.Text = OBRAVOGridModel.Attribute.InchesToFeet(cDistance).ToString("0.0");

            }

            // Lat Lon stays hidden unless the main structure's ground line has both a nonzero
            // latitude and a nonzero longitude.
            button3.Enabled = false;
            button3.Visible = false;

            OBRAVOPole lStructure = (cOBRAVOMain as OBRAVOMain).GetMainStructure();
            if (lStructure != null && lStructure.Parent as OBRAVOGroundLine != null)
            {
                LandbaseCoordinate lMainCoordinate = new LandbaseCoordinate();
                lMainCoordinate.Copy((lStructure.Parent as OBRAVOGroundLine).cPoleLocation);

                if (lMainCoordinate.Latitude != 0 && lMainCoordinate.Longitude != 0)
                {
                    button3.Enabled = true;
                    button3.Visible = true;
                }
            }
        }


        private void button1_Click(object sender, EventArgs e)
        {

            try
            {
                // Angle syntax: in either mode, a leading A (any case) followed by = keeps the
                // text after the =, and a following ~ is stripped and sets cAngleInvert, so
                // "A=~30" gives cAngle 30 with both flags true. Text not starting with A sets
                // cAbsoluteAngle only in mode 0; mode 1 leaves it as it was.
                string lAngleText = textBoxAngle.Text.Trim();
                if (comboBoxMode.SelectedIndex == 0)
                {
                    if (lAngleText.ToUpper().StartsWith("A"))
                    {
                        if (lAngleText.Contains("="))
                        {
                            cAbsoluteAngle = true;
                            lAngleText = lAngleText.Substring(lAngleText.IndexOf('=') + 1).Trim();
                        }
                        // The ~ check runs even without =, so "A30" is left as it is and fails the
                        // conversion below.
                        if (lAngleText.Trim().StartsWith("~"))
                        {
                            lAngleText = lAngleText.Trim().Substring(1).Trim();
                            cAngleInvert = true;
                        }
                    }
                    else
                        cAbsoluteAngle = true;
                } 
                else
                {
                    if (lAngleText.ToUpper().StartsWith("A"))
                    {
                        if (lAngleText.Contains("="))
                        {
                            cAbsoluteAngle = true;
                            lAngleText = lAngleText.Substring(lAngleText.IndexOf('=') + 1).Trim();
                        }
                        if (lAngleText.Trim().StartsWith("~"))
                        {
                            lAngleText = lAngleText.Trim().Substring(1).Trim();
                            cAngleInvert = true;
                        }
                    }
                }

                // Conversion uses the current culture. A failure shows the message and returns,
                // leaving the dialog open.
                cAngle = Convert.ToDouble(lAngleText);

            }
            catch (Exception lException)
            {
                OBRAVOMessageBox.Show("Angle : " + lException.Message, " - Angle Error");
                return;
            }

            try
            {
                // Metric text is read as plain meters. Otherwise, feet-inches-yards notation is
                // converted to feet and rounded to 4 places, and a plain number is read as feet,
                // so "12.5" becomes 150 inches.
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {

                    double lMeters = Convert.ToDouble(textBoxLength.Text);

                    cDistance = OBRAVOGridModel.Attribute.MetersToInches(lMeters);
                }
                else
                {

                    double lTemp = 0;
                    if (OBRAVOMain.IsFeetInchesYards(textBoxLength.Text))
                    {
                        lTemp = Math.Round(OBRAVOMain.ParseFeetInchesYardsToFeet(textBoxLength.Text), 4);
                    }
                    else
                    {
                        lTemp = Convert.ToDouble(textBoxLength.Text);
                    }

                    cDistance = OBRAVOGridModel.Attribute.FeetToInches(lTemp);
                }
            }
            catch (Exception lException)
            {
                // On a bad distance the dialog stays open, and cAngle already holds the new angle.
                OBRAVOMessageBox.Show("Distance : " + lException.Message + ".", "Distance Error");
                return;
            }

            // Reached only when both the angle and the distance parse.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Stores the selected index under the key Load reads, so the next dialog opens in the same
        /// mode.
        /// </summary>
        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string lKey1 = OBRAVOMain.cRegistryBase + "RepositionPole_Guys_Mode";
            string lValue1 = "Mode";

            OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(@lKey1);
            OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKey1).SetValue(lValue1, comboBoxMode.SelectedIndex);
        }


        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // Relocate pole based on lat lon 
                OBRAVOPole lStructure = (cOBRAVOMain as OBRAVOMain).GetMainStructure();
                // Repeats Load's check that the main structure sits on a ground line before
                // reading its coordinate.
                if (lStructure != null && lStructure.Parent as OBRAVOGroundLine != null)
                {
                    LandbaseCoordinate lMainCoordinate = new LandbaseCoordinate();
                    lMainCoordinate.Copy((lStructure.Parent as OBRAVOGroundLine).cPoleLocation);

                    using (GeoLocation lForm = new GeoLocation(cOBRAVOMain))
                    {
                        // GeoLocation starts from a copy of the pole coordinate, so
                        // lMainCoordinate stays the fixed origin for the bearing and the distance.
                        lForm.cCoordinate.Copy(lMainCoordinate);
                        cOBRAVOMain.SetToolFormPosition(lForm);
                        if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The bearing keeps at most two decimals. cDistance is set here at
                            // full precision, but OK parses the one-decimal text again: 30.5 m is
                            // about 1200.79 inches, shown as 100.1 feet, and OK then yields about
                            // 1201.2 inches.
                            textBoxAngle.Text = lMainCoordinate.BearingInDegreesTo(lForm.cCoordinate).ToString("0.##");
                            cDistance = OBRAVOGridModel.Attribute.MetersToInches(lMainCoordinate.DistanceInMetersTo(lForm.cCoordinate));

                            string lText;

                            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                            {
                                lText = OBRAVOGridModel.Attribute.InchesToMeters(cDistance).ToString("0.0");
                            }
                            else // english
                            {
                                lText = OBRAVOGridModel.Attribute.InchesToFeet(cDistance).ToString("0.0");
                            }
                            textBoxLength.Text = lText;

                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // Errors are shown to the user, and the text boxes keep whatever was already
                // written to them.
                OBRAVOMessageBox.Show(lException.Message, "Error");
            }
        }


        /// <summary>
        /// InitializeComponent does not assign it, so Dispose passes straight to the base form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter run button1_Click's parsing, and CancelButton makes Escape
        /// cancel. The combo box offers two modes: index 0 is Move Guy Anchors and index 1 is Leave
        /// Guy Anchors.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxAngle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxLength = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(53, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Angle:";
            // 
            // textBoxAngle
            // 
            this.textBoxAngle.Location = new System.Drawing.Point(99, 33);
            this.textBoxAngle.Name = "textBoxAngle";
            this.textBoxAngle.Size = new System.Drawing.Size(58, 20);
            this.textBoxAngle.TabIndex = 1;
            this.textBoxAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Degrees";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(163, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Feet";
            // 
            // textBoxLength
            // 
            this.textBoxLength.Location = new System.Drawing.Point(99, 59);
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.Size = new System.Drawing.Size(58, 20);
            this.textBoxLength.TabIndex = 4;
            this.textBoxLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(52, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Offset:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(134, 89);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(69, 40);
            this.button1.TabIndex = 6;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(209, 89);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(77, 40);
            this.button2.TabIndex = 7;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(56, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Guys:";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            "Move Guy Anchors",
            "Leave Guy Anchors"});
            this.comboBoxMode.Location = new System.Drawing.Point(99, 6);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(184, 21);
            this.comboBoxMode.TabIndex = 9;
            this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 89);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(77, 40);
            this.button3.TabIndex = 10;
            this.button3.Text = "Lat Lon";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // PoleRepositionForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(295, 136);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.comboBoxMode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxLength);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAngle);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PoleRepositionForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Reposition Pole";
            this.Load += new System.EventHandler(this.PoleRepositionForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Public, so a caller can preset or read the two boxes and the mode directly.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxAngle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBoxLength;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox comboBoxMode;
        private System.Windows.Forms.Button button3;
    }

}
