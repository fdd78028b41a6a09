using System;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    public class OBRAVOOverheadViewForm : DockContent
    {
        /// <summary>
        /// GetPersistString writes this into the saved layout, so a window keeps its layout only if
        /// the value stays the same between sessions.
        /// </summary>
        public Guid cGuid;
        public LanlaNex.PoleTopView poleTopView1;

        protected override string GetPersistString()
        {
            // DockPanel stores this string in the saved layout to match this window when the
            // layout is reloaded.
            return cGuid.ToString();
        }

        public OBRAVOOverheadViewForm(PPLMain pOBRAVOMain)
        {
            InitializeComponent();
            // This is set after InitializeComponent, because that is where poleTopView1 is
            // created.
            poleTopView1.cOBRAVOMain = pOBRAVOMain;
        }

        private void InitializeComponent()
        {
            this.poleTopView1 = new LanlaNex.PoleTopView();
            this.SuspendLayout();
            // 
            // poleTopView1
            // 
            this.poleTopView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.poleTopView1.Location = new System.Drawing.Point(0, 0);
            this.poleTopView1.Name = "poleTopView1";
            this.poleTopView1.Size = new System.Drawing.Size(292, 273);
            this.poleTopView1.TabIndex = 0;
            // 
            // OBRAVOOverheadViewForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.poleTopView1);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Name = "OBRAVOOverheadViewForm";
            this.TabText = "Top View";
            this.Text = "Top View";
            this.ResumeLayout(false);
        }
    }
}
