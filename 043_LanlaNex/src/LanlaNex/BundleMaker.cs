using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Arranges the cables of a span bundle around its messenger: drag them in the viewer or
    /// pack them. Offsets are written to the spans as they move; the caller took an undo snapshot
    /// and drops it on Cancel. A cable taken out of the bundle goes to the bundle's parent and
    /// sets cInventoryHasChanged.
    /// </summary>
    public class BundleMaker : Form
    {
        public bool cInventoryHasChanged = false;
        private PPLMain cPPLMain;
        private PPLSpanBundle cBundle;
        private BundleViewer bundleViewer1;
        private FlowLayoutPanel panelButtons;
        private CheckBox checkBoxUnCollide, checkBoxLabels;
        private Label labelInfo;
        private Button buttonOK, buttonCancel;

        public BundleMaker(PPLMain pPPLMain, PPLSpanBundle pBundle)
        {
            cPPLMain = pPPLMain;
            cBundle = pBundle;
            InitializeComponent();
            bundleViewer1.cPPLMain = pPPLMain;
            bundleViewer1.ReportBundleBounds += bundleViewer1_ReportBundleBounds;
            bundleViewer1.ShowSpanInfo += bundleViewer1_ShowSpanInfo;
            bundleViewer1.SpanContextMenu += bundleViewer1_SpanContextMenu;
            LoadSpans();
            AddPackButton("Vertical", BundleViewer.PACKING_MODE.VERTICAL);
            AddPackButton("Around", BundleViewer.PACKING_MODE.AROUND);
            AddPackButton("Under", BundleViewer.PACKING_MODE.UNDER);
            AddPackButton("Auto Pack", BundleViewer.PACKING_MODE.AUTOPACK);
            AddPackButton("De-collide", BundleViewer.PACKING_MODE.DECOLLIDE);
        }

        private void LoadSpans()
        {
            // The messenger wrapper is recreated each time, and children that are not spans are
            // skipped.
            bundleViewer1.cMessenger = new BundleViewer.BundledSpan(cBundle);
            bundleViewer1.cSpans.Clear();
            foreach (PPLElement lChild in cBundle.Children)
            {
                if (lChild is PPLSpan) bundleViewer1.cSpans.Add(new BundleViewer.BundledSpan((PPLSpan)lChild));
            }
        }

        private void AddPackButton(string pText, BundleViewer.PACKING_MODE pMode)
        {
            Button b = new Button { Text = pText, Size = new Size(75, 24), UseVisualStyleBackColor = true };
            b.Click += (o, e) =>
            {
                bundleViewer1.Pack(pMode);
                // Packing moves the cables, so cached bundle values are cleared before the view is
                // reset.
                cBundle.ClearCachedValues();
                bundleViewer1.ResetView();
            };
            panelButtons.Controls.Add(b);
        }

        private void bundleViewer1_ReportBundleBounds(double pRadiusInches, double pWeightPerInch)
        {
            bool lMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            // Radius is doubled for diameter, and weight per inch times 12 gives per foot: radius
            // 0.5 in and 0.01 lbs/in show as "1.00 in, 0.120 lbs/ft".
            Text = "Bundle " + cBundle.DisplayedName() + ": diameter " + (lMetric
                ? String.Format("{0:F2} cm, {1:F3} kg/m", PPLGridModel.Attribute.InchesToCentimeters(pRadiusInches * 2), PPLGridModel.Attribute.PoundsPerInchToKilogramsPerMeter(pWeightPerInch))
                : String.Format("{0:F2} in, {1:F3} lbs/ft", pRadiusInches * 2, pWeightPerInch * 12));
        }

        private void bundleViewer1_ShowSpanInfo(BundleViewer.BundledSpan pSpan)
        {
            labelInfo.Text = pSpan.cSpanDesignation + "  (" + pSpan.Horizontal + ", " + pSpan.Vertical + ")";
        }

        private void bundleViewer1_SpanContextMenu(BundleViewer.BundledSpan pSpan)
        {
            // The messenger can't leave its own bundle, and a bundle without a parent has nowhere
            // to put the cable.
            if (pSpan == bundleViewer1.cMessenger || cBundle.Parent == null) return;
            PPLPopupMenu lMenu = new PPLPopupMenu();
            lMenu.AppendString(100, "&Remove \"" + pSpan.cSpanDesignation + "\" from Bundle");
            lMenu.AppendSeparator();
            lMenu.AppendString(0, "&Cancel");
            // 100 is the Remove command; any other choice leaves the bundle unchanged.
            int lChoice = lMenu.TrackPopupMenu(Cursor.Position, this);
            lMenu.DestroyMenu();
            if (lChoice != 100) return;
            // The span moves from the bundle to the bundle's parent, and its Parent is then set to
            // match.
            cBundle.Children.Remove(pSpan.cSpan);
            cBundle.Parent.AddChild(pSpan.cSpan);
            pSpan.cSpan.Parent = cBundle.Parent;
            cBundle.ClearCachedValues();
            cInventoryHasChanged = true;
            // The viewer's wrappers still hold the removed span, so the list is rebuilt from the
            // bundle's children.
            LoadSpans();
            bundleViewer1.Invalidate();
        }

        private void BundleMaker_Load(object sender, EventArgs e)
        {
            bundleViewer1.ResetView();
        }

        private void checkBoxUnCollide_CheckedChanged(object sender, EventArgs e)
        {
            bundleViewer1.cDynamicUnCollide = checkBoxUnCollide.Checked;
        }

        private void checkBoxLabels_CheckedChanged(object sender, EventArgs e)
        {
            bundleViewer1.cShowLabels = checkBoxLabels.Checked;
            bundleViewer1.Invalidate();
        }

        private void InitializeComponent()
        {
            this.bundleViewer1 = new BundleViewer();
            this.panelButtons = new FlowLayoutPanel();
            this.checkBoxUnCollide = new CheckBox();
            this.checkBoxLabels = new CheckBox();
            this.labelInfo = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Height = 32;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Controls.Add(this.checkBoxUnCollide);
            this.panelButtons.Controls.Add(this.checkBoxLabels);
            // 
            // checkBoxUnCollide
            // 
            this.checkBoxUnCollide.AutoSize = true;
            this.checkBoxUnCollide.Name = "checkBoxUnCollide";
            this.checkBoxUnCollide.Text = "De-collide while dragging";
            this.checkBoxUnCollide.CheckedChanged += new EventHandler(this.checkBoxUnCollide_CheckedChanged);
            // 
            // checkBoxLabels
            // 
            this.checkBoxLabels.AutoSize = true;
            this.checkBoxLabels.Name = "checkBoxLabels";
            this.checkBoxLabels.Text = "Labels";
            this.checkBoxLabels.CheckedChanged += new EventHandler(this.checkBoxLabels_CheckedChanged);
            // 
            // bundleViewer1
            // 
            this.bundleViewer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bundleViewer1.Location = new Point(0, 34);
            this.bundleViewer1.Name = "bundleViewer1";
            this.bundleViewer1.Size = new Size(560, 400);
            this.bundleViewer1.TabIndex = 0;
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new Point(6, 446);
            this.labelInfo.Name = "labelInfo";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(398, 440);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(479, 440);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BundleMaker
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(560, 472);
            this.Controls.Add(this.bundleViewer1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "BundleMaker";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Bundle";
            this.Load += new EventHandler(this.BundleMaker_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
