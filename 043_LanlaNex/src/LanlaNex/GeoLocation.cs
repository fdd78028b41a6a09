using System;
using System.Globalization;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Shows and edits one coordinate (cCoordinate): latitude and longitude in decimal degrees,
    /// elevation in feet or meters as the units convention says. OK takes the typed values only
    /// when all three read as numbers and the latitude and longitude are in range.
    /// </summary>
    public class GeoLocation : Form
    {
        public LandbaseCoordinate cCoordinate = new LandbaseCoordinate();

        private TextBox textBoxLatitude = new TextBox();
        private TextBox textBoxLongitude = new TextBox();
        private TextBox textBoxElevation = new TextBox();

        public GeoLocation()
        {
            Text = "Location";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 130);

            // The unit in the elevation label is fixed when the form is built.
            string[] lLabels = { "Latitude (°):", "Longitude (°):", "Elevation (" + (IsMetric ? "m" : "ft") + "):" };
            TextBox[] lBoxes = { textBoxLatitude, textBoxLongitude, textBoxElevation };
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label() { Text = lLabels[i], Left = 10, Top = 13 + i * 28, Width = 95 });
                lBoxes[i].SetBounds(110, 10 + i * 28, 140, 20);
                Controls.Add(lBoxes[i]);
            }

            Button lOK = new Button() { Text = "OK", Left = 94, Top = 98, Width = 75 };
            Button lCancel = new Button() { Text = "Cancel", Left = 175, Top = 98, Width = 75, DialogResult = DialogResult.Cancel };
            lOK.Click += OK_Click;
            Controls.Add(lOK);
            Controls.Add(lCancel);
            AcceptButton = lOK;
            CancelButton = lCancel;
        }

        public GeoLocation(PPLMain pPPLMain)
            : this()
        {
        }

        private static bool IsMetric
        {
            get { return PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC; }
        }

        public string Latitude
        {
            // Six decimals of a degree, in the current culture's format, matching how OK parses
            // it.
            get { return cCoordinate.Latitude.ToString("0.000000"); }
        }

        public string Longitude
        {
            get { return cCoordinate.Longitude.ToString("0.000000"); }
        }

        /// <summary>
        /// The elevation is stored in meters and shown in feet unless the convention is metric.
        /// </summary>
        public string Elevation
        {
            // The box shows the same units the unit label names.
            get { return (IsMetric ? cCoordinate.Elevation : PPLGridModel.Attribute.MetersToFeet(cCoordinate.Elevation)).ToString("0.0"); }
        }

        /// <summary>
        /// Filled at load, so a cCoordinate assigned after construction but before showing is what
        /// appears.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            textBoxLatitude.Text = Latitude;
            textBoxLongitude.Text = Longitude;
            textBoxElevation.Text = Elevation;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            double lLatitude, lLongitude, lElevation;
            // Parsed in the current culture to match the text written at load; the checks stop at
            // the first failure, and the bounds are inclusive, so 90 and -180 pass.
            if (!double.TryParse(textBoxLatitude.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out lLatitude) || Math.Abs(lLatitude) > 90
                || !double.TryParse(textBoxLongitude.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out lLongitude) || Math.Abs(lLongitude) > 180
                || !double.TryParse(textBoxElevation.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out lElevation))
            {
                PPLMessageBox.Show("Enter the latitude (-90 to 90), longitude (-180 to 180) and elevation as numbers.", "Location");
                // DialogResult stays unset, so the form stays open and cCoordinate is untouched.
                return;
            }
            cCoordinate.Latitude = lLatitude;
            cCoordinate.Longitude = lLongitude;
            // Typed feet go back to meters so cCoordinate always holds meters.
            cCoordinate.Elevation = IsMetric ? lElevation : PPLGridModel.Attribute.FeetToMeters(lElevation);
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
