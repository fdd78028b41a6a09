using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Units = LanlaNex.PPLGridModel.Attribute;

namespace UnitsConverter
{
    /// <summary>
    /// Converts a value between two units of one kind. After OK the caller reads the converted
    /// value from cReturnValue.
    /// </summary>
    public partial class UnitsConverterForm : Form
    {
        public double cReturnValue = 0;

        // For each kind, every unit with the size of one of it in the kind's first unit; the
        // factors come from the grid's own conversions. Temperature has offsets and is handled
        // apart.
        private static readonly Dictionary<string, Dictionary<string, double>> cUnits = new Dictionary<string, Dictionary<string, double>>
        {
            { "Length", new Dictionary<string, double> { { "in", 1 }, { "ft", Units.FeetToInches(1) }, { "yd", Units.FeetToInches(3) }, { "mi", Units.FeetToInches(5280) },
                { "mm", Units.MillimetersToInches(1) }, { "cm", Units.CentimetersToInches(1) }, { "m", Units.MetersToInches(1) }, { "km", Units.MetersToInches(1000) } } },
            { "Force", new Dictionary<string, double> { { "lbs", 1 }, { "kips", 1000 }, { "N", Units.NewtonsToPounds(1) }, { "kN", Units.NewtonsToPounds(1000) }, { "kgf", Units.KilogramsToPounds(1) } } },
            { "Mass", new Dictionary<string, double> { { "lbs", 1 }, { "kg", Units.KilogramsToPounds(1) }, { "short ton", 2000 }, { "tonne", Units.KilogramsToPounds(1000) } } },
            { "Pressure", new Dictionary<string, double> { { "psi", 1 }, { "psf", 1.0 / 144.0 }, { "Pa", Units.KilopascalToPSI(0.001) }, { "kPa", Units.KilopascalToPSI(1) }, { "MPa", Units.KilopascalToPSI(1000) } } },
            { "Speed", new Dictionary<string, double> { { "mph", 1 }, { "km/h", 1 / Units.MilesPerHourToKilometersPerHour(1) }, { "m/s", 3.6 / Units.MilesPerHourToKilometersPerHour(1) } } },
            { "Moment", new Dictionary<string, double> { { "ft-lbs", 1 }, { "in-lbs", 1.0 / 12.0 }, { "N-m", Units.NewtonMetersToFootPounds(1) }, { "kN-m", Units.NewtonMetersToFootPounds(1000) } } },
            { "Weight per Length", new Dictionary<string, double> { { "lbs/ft", 1 }, { "lbs/in", 12 }, { "kg/m", Units.PoundsPerInchToPoundsPerFoot(Units.KilogramsPerMeterToPoundsPerInch(1)) } } },
            { "Angle", new Dictionary<string, double> { { "deg", 1 }, { "rad", Units.RadiansToDegrees(1) } } },
            { "Temperature", new Dictionary<string, double> { { "°F", 1 }, { "°C", 1 } } },
        };

        public UnitsConverterForm()
        {
            InitializeComponent();
            foreach (string lKind in cUnits.Keys)
                comboBoxKind.Items.Add(lKind);
            // Setting the index raises SelectedIndexChanged, which fills both unit lists.
            comboBoxKind.SelectedIndex = 0;
        }

        /// <summary>
        /// pValue in pFrom expressed in pTo, both units of pKind.
        /// </summary>
        public static double Convert(string pKind, double pValue, string pFrom, string pTo)
        {
            // Temperature needs offsets, so it converts through Fahrenheit; its table entries of 1
            // only list the units for the combo boxes.
            if (pKind == "Temperature")
            {
                double lFahrenheit = (pFrom == "°C") ? Units.CelsiusToFahrenheit(pValue) : pValue;
                return (pTo == "°C") ? Units.FahrenheitToCelsius(lFahrenheit) : lFahrenheit;
            }
            // Both factors are sizes in the kind's first unit. For example, 2 yd to ft is 2 *
            // FeetToInches(3) / FeetToInches(1) = 6. An unknown kind or unit throws
            // KeyNotFoundException.
            return pValue * cUnits[pKind][pFrom] / cUnits[pKind][pTo];
        }

        private void comboBoxKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxFrom.Items.Clear();
            comboBoxTo.Items.Clear();
            foreach (string lUnit in cUnits[comboBoxKind.Text].Keys)
            {
                comboBoxFrom.Items.Add(lUnit);
                comboBoxTo.Items.Add(lUnit);
            }
            comboBoxFrom.SelectedIndex = 0;
            // Index 1 requires at least two units in every kind; each table has two or more.
            comboBoxTo.SelectedIndex = 1;
        }

        private void Changed(object sender, EventArgs e)
        {
            double lValue;
            // On bad input cReturnValue keeps the last valid result, so OK is disabled to stop the
            // caller from reading a stale value.
            if (comboBoxFrom.SelectedIndex < 0 || comboBoxTo.SelectedIndex < 0 || !double.TryParse(textBoxValue.Text, out lValue))
            {
                labelResult.Text = "=";
                buttonOK.Enabled = false;
                return;
            }
            cReturnValue = Convert(comboBoxKind.Text, lValue, comboBoxFrom.Text, comboBoxTo.Text);
            // G6 only shortens the display; cReturnValue keeps full precision.
            labelResult.Text = "= " + cReturnValue.ToString("G6") + " " + comboBoxTo.Text;
            buttonOK.Enabled = true;
        }
    }
}
