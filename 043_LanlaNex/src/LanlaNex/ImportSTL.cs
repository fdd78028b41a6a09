using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Imports a CAD shape from an STL file (binary or ASCII) as the "Points" of generic
    /// equipment with the Imported shape. After OK cSTL holds the shape as AddMesh3D reads it:
    /// Base64 of an Int32 vertex count, X, Y, Z doubles per vertex in inches, an Int32 index count
    /// and the Int32 triangle indices. Shared vertices are merged, the shape is centred on the
    /// equipment's origin, and a Z-up file is turned so its Z becomes the view's vertical Y.
    /// </summary>
    public partial class ImportSTL : Form
    {
        public string cSTL = string.Empty;

        // Inches in one file unit, in the order of comboBoxUnits.
        private static readonly double[] cInchesPerUnit = { 1, 12, PPLGridModel.Attribute.MillimetersToInches(1), PPLGridModel.Attribute.CentimetersToInches(1), PPLGridModel.Attribute.MetersToInches(1) };

        public ImportSTL()
        {
            InitializeComponent();
            comboBoxUnits.SelectedIndex = 0;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog lDialog = new OpenFileDialog())
            {
                lDialog.Filter = "STL CAD Files (.stl)|*.stl";
                lDialog.Title = "Import CAD Content";
                if (lDialog.ShowDialog() == DialogResult.OK)
                    textBoxFile.Text = lDialog.FileName;
            }
        }

        private void textBoxFile_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = File.Exists(textBoxFile.Text);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            cSTL = ReadSTL(textBoxFile.Text, cInchesPerUnit[comboBoxUnits.SelectedIndex], checkBoxZUp.Checked);
            DialogResult = DialogResult.OK;
            Close();
        }

        public static string ReadSTL(string pPath, double pInchesPerUnit, bool pZUp)
        {
            List<double[]> lCorners = new List<double[]>();
            byte[] lBytes = File.ReadAllBytes(pPath);
            // A binary file is an 80-byte header, a triangle count and 50 bytes per triangle.
            if (lBytes.Length >= 84 && lBytes.Length == 84 + 50 * (long)BitConverter.ToUInt32(lBytes, 80))
            {
                uint lCount = BitConverter.ToUInt32(lBytes, 80);
                for (int t = 0; t < lCount; t++)
                {
                    // Each triangle: a normal (skipped), three corners, a 2-byte attribute.
                    int lOffset = 84 + 50 * t + 12;
                    for (int c = 0; c < 3; c++, lOffset += 12)
                        lCorners.Add(new double[] { BitConverter.ToSingle(lBytes, lOffset), BitConverter.ToSingle(lBytes, lOffset + 4), BitConverter.ToSingle(lBytes, lOffset + 8) });
                }
            }
            else
            {
                foreach (string lLine in File.ReadAllLines(pPath))
                {
                    string[] lParts = lLine.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (lParts.Length == 4 && lParts[0] == "vertex")
                        lCorners.Add(new double[] { Double.Parse(lParts[1], CultureInfo.InvariantCulture), Double.Parse(lParts[2], CultureInfo.InvariantCulture), Double.Parse(lParts[3], CultureInfo.InvariantCulture) });
                }
            }
            if (lCorners.Count == 0 || lCorners.Count % 3 != 0)
                throw new Exception("No triangles found in " + pPath);

            double[] lMin = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] lMax = { double.MinValue, double.MinValue, double.MinValue };
            foreach (double[] lCorner in lCorners)
            {
                for (int i = 0; i < 3; i++)
                {
                    lMin[i] = Math.Min(lMin[i], lCorner[i]);
                    lMax[i] = Math.Max(lMax[i], lCorner[i]);
                }
            }

            List<double[]> lVertices = new List<double[]>();
            List<int> lIndices = new List<int>();
            Dictionary<string, int> lSeen = new Dictionary<string, int>();
            foreach (double[] lCorner in lCorners)
            {
                double x = (lCorner[0] - (lMin[0] + lMax[0]) / 2) * pInchesPerUnit;
                double y = (lCorner[1] - (lMin[1] + lMax[1]) / 2) * pInchesPerUnit;
                double z = (lCorner[2] - (lMin[2] + lMax[2]) / 2) * pInchesPerUnit;
                // A quarter turn about X, (x, y, z) to (x, z, -y), keeps the triangles' winding.
                double[] lVertex = pZUp ? new double[] { x, z, -y } : new double[] { x, y, z };
                string lKey = lVertex[0].ToString("R") + "," + lVertex[1].ToString("R") + "," + lVertex[2].ToString("R");
                int lIndex;
                if (!lSeen.TryGetValue(lKey, out lIndex))
                {
                    lIndex = lVertices.Count;
                    lSeen.Add(lKey, lIndex);
                    lVertices.Add(lVertex);
                }
                lIndices.Add(lIndex);
            }

            using (MemoryStream lStream = new MemoryStream())
            {
                using (BinaryWriter lWriter = new BinaryWriter(lStream))
                {
                    lWriter.Write(lVertices.Count);
                    foreach (double[] lVertex in lVertices)
                    {
                        lWriter.Write(lVertex[0]);
                        lWriter.Write(lVertex[1]);
                        lWriter.Write(lVertex[2]);
                    }
                    lWriter.Write(lIndices.Count);
                    foreach (int lIndex in lIndices)
                        lWriter.Write(lIndex);
                }
                return Convert.ToBase64String(lStream.ToArray());
            }
        }
    }
}
