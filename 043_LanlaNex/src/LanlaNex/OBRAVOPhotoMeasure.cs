using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    /// <summary>
    /// The docked window for measuring on the pole's photos, hosting the image viewer. A photo
    /// whose file is gone is reported when it is shown, unless ReportImageMissing is off (during
    /// batch reports).
    /// </summary>
    public class OBRAVOPhotoMeasure : DockContent
    {
        public Guid cGuid;
        public PPLMain cPPLMain;
        public PPLMain cOBRAVOMain;
        public bool ReportImageMissing = true;
        public PPL_CorvusImageViewer.CorvusImageControl corvusImageControl1;

        protected override string GetPersistString()
        {
            // DockPanel stores this string in the saved layout to match this window when the
            // layout is reloaded.
            return cGuid.ToString();
        }

        public OBRAVOPhotoMeasure()
        {
            InitializeComponent();
            corvusImageControl1.ActivateCorvusImageControl("O-Calc Pro");
            // The handler runs on every image change, so a missing file is reported each time its
            // photo is shown, not just once.
            corvusImageControl1.SetCurrentImageEvent += corvusImageControl1_SetCurrentImageEvent;
        }

        public void Reset()
        {
            corvusImageControl1.Reset();
        }

        public void EnableToolStrip(bool pEnable)
        {
            corvusImageControl1.toolStrip1.Enabled = pEnable;
        }

        private void corvusImageControl1_SetCurrentImageEvent(object sender, EventArgs e)
        {
            PPL_CorvusImageViewer.CorvusImageData lData = corvusImageControl1.GetCurrentImageData();
            // Only photos backed by a file are checked. Embedded images and entries with no path
            // have nothing on disk to look for. Turning ReportImageMissing off skips the check
            // altogether.
            if (!ReportImageMissing || lData == null || lData.cEmbeddedImage || lData.cImagePath == string.Empty)
                return;
            if (!File.Exists(lData.cImagePath))
                PPLMessageBox.Show("The image file " + lData.cImagePath + " was not found.", "Measure");
        }

        private void InitializeComponent()
        {
            this.corvusImageControl1 = new PPL_CorvusImageViewer.CorvusImageControl();
            this.SuspendLayout();
            // 
            // corvusImageControl1
            // 
            this.corvusImageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.corvusImageControl1.Location = new System.Drawing.Point(0, 0);
            this.corvusImageControl1.Name = "corvusImageControl1";
            this.corvusImageControl1.Size = new System.Drawing.Size(484, 395);
            this.corvusImageControl1.TabIndex = 0;
            // 
            // OBRAVOPhotoMeasure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(484, 395);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.corvusImageControl1);
            this.Name = "OBRAVOPhotoMeasure";
            this.Text = "Measure";
            this.ResumeLayout(false);
        }
    }
}
