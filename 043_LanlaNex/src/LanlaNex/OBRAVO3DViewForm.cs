using System;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    public class OBRAVO3DViewForm : DockContent
    {
        public Guid cGuid;
        public LanlaNex.Pole3Dview pole3Dview1;

        protected override string GetPersistString()
        {
            // DockPanel stores this string in the saved layout to match this window when the
            // layout is reloaded.
            return cGuid.ToString();
        }

        public OBRAVO3DViewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The compass is hidden in bird's-eye view whatever the setting.
        /// </summary>
        public void ShowCompass(bool pShow)
        {
            pole3Dview1.compass1.Visible = pShow && !pole3Dview1.compass1.cBirdsEye;
        }

        public void ResetCameraPosition()
        {
            pole3Dview1.ResetCameraPosition();
        }

        public void NeutralCameraPosition()
        {
            pole3Dview1.NeutralCameraPosition();
            pole3Dview1.UpdateCompass();
        }

        public void ToggleBirdsEye()
        {
            if (pole3Dview1.compass1.cBirdsEye)
                pole3Dview1.ResetCameraPosition();
            else
                pole3Dview1.ShowBirdsEye();
            pole3Dview1.UpdateCompass();
        }

        /// <summary>
        /// Writes a picture of the 3D scene of pPole to pFileName for a report, labelled with
        /// pLabel: from the standard view, or from above when pBirdsEye, or from the camera as it
        /// stands when pKeepCameraPosition. The scene is rebuilt for printing (no selection or
        /// filter marks) and back for the screen afterwards.
        /// </summary>
        public bool SaveToFileForPrinting(PPLPole pPole, string pFileName, string pLabel, Size pSize, bool pBirdsEye, bool pKeepCameraPosition)
        {
            bool lSaved = false;
            try
            {
                pole3Dview1.UpdateScene(true);
                OBRAVOViewport3DtoBitmap lBitmap = new OBRAVOViewport3DtoBitmap(pole3Dview1.cViewport3D);
                if (!pKeepCameraPosition)
                {
                    if (pBirdsEye)
                        lBitmap.ShowBirdsEye(pPole);
                    else
                        lBitmap.ResetCameraPosition(pPole);
                }
                lSaved = lBitmap.SaveToFile(pFileName, pLabel, pSize, 1);
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
            finally
            {
                pole3Dview1.UpdateScene(false);
            }
            return lSaved;
        }

        private void InitializeComponent()
        {
            this.pole3Dview1 = new LanlaNex.Pole3Dview();
            this.SuspendLayout();
            // 
            // pole3Dview1
            // 
            this.pole3Dview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pole3Dview1.Location = new System.Drawing.Point(0, 0);
            this.pole3Dview1.Name = "pole3Dview1";
            this.pole3Dview1.Size = new System.Drawing.Size(292, 395);
            this.pole3Dview1.TabIndex = 0;
            // 
            // OBRAVO3DViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 395);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.pole3Dview1);
            this.Name = "OBRAVO3DViewForm";
            this.Text = "3D View";
            this.ResumeLayout(false);
        }
    }
}
