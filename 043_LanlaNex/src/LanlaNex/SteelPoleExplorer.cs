/*
 * Lets the user try out an n-sided polygon. Four text boxes feed face count, start angle, radius
 * and thickness into cNGon, and each edit re-runs ShowNGon and repaints the drawing panel.
 * ShowNGon parses every box, reports failures in the status box, shows the apothem, and plots the
 * radius for each whole degree from 0 to 359. The panel paints by handing its client rectangle to
 * cNGon.Render, so the plot and the drawing read the same shared object.
 */
namespace LanlaNex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using System.Drawing.Drawing2D;
    using ZedGraph;

    public partial class SteelPoleExplorer : Form
    {
        public NGon cNGon = new NGon();

        public SteelPoleExplorer()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent, so the default texts set there
            // cause no redraw; the explicit ShowNGon call below draws the first plot.
            numberOfFaces.TextChanged += new EventHandler(input_TextChanged);
            initialAngle.TextChanged += new EventHandler(input_TextChanged);
            radiusInches.TextChanged += new EventHandler(input_TextChanged);
            thicknessInches.TextChanged += new EventHandler(input_TextChanged);
            ShowNGon();
        }
        private void input_TextChanged(object sender, EventArgs e)
        {
            ShowNGon();
            // The model and plot are updated first and the panel is invalidated after, so its next
            // paint reads the new values.
            panel1.Invalidate();
        }
        public void ShowNGon()
        {
            String errorStr = String.Empty;
            // Clears the status at the start of every pass; it is filled again below only if some
            // field failed.
            status.Text = errorStr.Trim();
            // Each field is parsed in its own try, so one bad entry does not stop the others; a
            // field that fails to convert leaves its property at its previous value.
            try
            {
                cNGon.FacesCount = Convert.ToInt32(numberOfFaces.Text);
            }
            catch (Exception ex)
            {
                errorStr += "Faces : ";
                errorStr += ex.Message;
                errorStr += Environment.NewLine;
            }
            try
            {
                // Degrees are entered and radians stored: 90 becomes 90 × π / 180 ≈ 1.5708.
                cNGon.AngleInRadians = Convert.ToDouble(initialAngle.Text) * Math.PI / 180.0;
            }
            catch (Exception ex)
            {
                errorStr += "Angle : ";
                errorStr += ex.Message;
                errorStr += Environment.NewLine;
            }
            try
            {
                cNGon.RadiusInInches = Convert.ToDouble(radiusInches.Text);
            }
            catch (Exception ex)
            {
                errorStr += "Radius : ";
                errorStr += ex.Message;
                errorStr += Environment.NewLine;
            }
            try
            {
                cNGon.ThicknessInInches = Convert.ToDouble(thicknessInches.Text);
            }
            catch (Exception ex)
            {
                errorStr += "Thickness : ";
                errorStr += ex.Message;
                errorStr += Environment.NewLine;
            }
            // Messages are joined by newlines and Trim drops the trailing one, so a single bad
            // face count shows as "Faces : " followed by the exception text.
            if (errorStr != String.Empty)
            {
                status.Text = errorStr.Trim();
            }
            apothemInInches.Text = cNGon.Apothem.ToString("0.00");
            GraphPane myPane = zedGraphControl1.GraphPane;
            // Clearing first keeps repeated calls from stacking curves.
            myPane.CurveList.Clear();
            myPane.Title.Text = "Radius vs Load Angle";
            myPane.XAxis.Title.Text = "Angle in Degrees";
            PointPairList list = new PointPairList();
            // One point per whole degree; the degree is the X value and is converted to radians
            // only for RadiusAtAngle.
            for (int i = 0; i < 360; ++i)
            {
                double angle = i * Math.PI / 180.0;
                list.Add(i, cNGon.RadiusAtAngle(angle));
            }
            LineItem myCurve = myPane.AddCurve("Radius", list, Color.Blue, SymbolType.None);
            myCurve.Line.Width = 1.0F;
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0F);
            myPane.Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 45.0F);
            myPane.YAxis.Type = AxisType.Linear;
            myPane.YAxis.Scale.MinAuto = true;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.Color = Color.Black;
            myPane.YAxis.MajorGrid.Color = Color.Black;
            myPane.XAxis.Type = AxisType.Linear;
            myPane.XAxis.Scale.Min = 0;
            myPane.XAxis.Scale.Max = 360;
            myPane.XAxis.Scale.MajorStep = 45;
            myPane.XAxis.Scale.MinorStep = 5;
            // Enable the Anti-Aliasing (and text and figure) feature
            this.zedGraphControl1.MasterPane.IsAntiAlias = true;
            // Resize the current graph, layout the graphs, and redraw the Graph Panel.
            zedGraphControl1.AxisChange();
            // Force a redraw
            zedGraphControl1.Invalidate();
        }
        #region Event Handlers
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The background is refilled with the panel colour before Render draws on top of it.
            e.Graphics.FillRectangle(new SolidBrush(panel1.BackColor), panel1.ClientRectangle);
            cNGon.Render(panel1.ClientRectangle, e);
        }
        #endregion
    }
}
