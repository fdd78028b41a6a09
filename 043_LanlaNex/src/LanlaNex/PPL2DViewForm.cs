/*
 * Shows a pole side-view control in a dockable panel, with two checkboxes that set its display
 * options. Each checkbox's state is kept in the current user's registry between sessions. The
 * constructor restores both checkboxes and copies their values into the view. Each change handler
 * copies the new value into the view, saves it and redraws. Resizing stretches the view below the
 * checkbox row and refits it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    public class PPL2DViewForm : DockContent
    {
        public Guid cGuid;
        private System.ComponentModel.IContainer components;
        public LanlaNex.PoleSideView poleSideView1;
        private CheckBox checkBoxAboveGLPortionOnly;
        private CheckBox checkBoxDraftingBreak;

        /// <summary>
        /// The docking library saves this string with a layout, so the saved panel entry is keyed
        /// by cGuid's value.
        /// </summary>
        protected override string GetPersistString()
        {
            return cGuid.ToString();
        }

        public PPL2DViewForm()
        {
            InitializeComponent();

            // This runs after InitializeComponent has wired the handlers. If a stored value
            // differs from the unchecked default, setting Checked fires the change handler, which
            // saves the state and redraws.
            RestoreCheckedState(checkBoxAboveGLPortionOnly);
            poleSideView1.cDisplayAboveGLPortionOnly = checkBoxAboveGLPortionOnly.Checked;

            RestoreCheckedState(checkBoxDraftingBreak);
            poleSideView1.cDraftWithPoleBreak = checkBoxDraftingBreak.Checked;
        }

        public void RebuildView()
        {
            this.poleSideView1.ZoomToFit();
            this.poleSideView1.Invalidate();
        }

        private void PPL2DViewForm_Resize(object sender, EventArgs e)
        {
            poleSideView1.Left   = this.ClientRectangle.X;
            // The view starts one pixel below the checkbox, and its height subtracts the same
            // offset so it fills the rest of the client area. For example, with the checkbox
            // bottom at 20 and a client height of 395, the view gets top 21 and height 374.
            poleSideView1.Top    = checkBoxAboveGLPortionOnly.Bottom + 1;
            poleSideView1.Width  = this.ClientRectangle.Width;
            poleSideView1.Height = this.ClientRectangle.Height - (checkBoxAboveGLPortionOnly.Bottom + 1);

            RebuildView();
        }

        private void checkBoxAboveGLPortionOnly_CheckedChanged(object sender, EventArgs e)
        {
            poleSideView1.cDisplayAboveGLPortionOnly = checkBoxAboveGLPortionOnly.Checked;
            SaveCheckedState(checkBoxAboveGLPortionOnly);

            RebuildView();
        }

        private void checkBoxDraftingBreak_CheckedChanged(object sender, EventArgs e)
        {
            poleSideView1.cDraftWithPoleBreak = checkBoxDraftingBreak.Checked;
            SaveCheckedState(checkBoxDraftingBreak);
            // The pole-break option changes the scene itself, so the scene is rebuilt before
            // refitting. The ground-line option only needs a refit and repaint.
            poleSideView1.RebuildScene();

            RebuildView();
        }

        /// <summary>
        /// Reads the value named after the checkbox plus "_Schematic". "Yes" checks the box and any
        /// other stored value unchecks it. A missing key or value leaves the box unchanged.
        /// </summary>
        public void RestoreCheckedState(CheckBox pCheckBox)
        {
            string lKeyStr;
            string lValueName;
            PPLMain.PPLRegistry.RegistryKey lRegKeyRead;
            object lReadValue;

            lKeyStr = PPLMain.cRegistryBase + "Checked";
            lValueName = pCheckBox.Name + "_Schematic";

            lRegKeyRead = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lKeyStr);
            if (lRegKeyRead != null)
            {
                lReadValue = lRegKeyRead.GetValue(lValueName);
                if (lReadValue != null)
                {
                    if (lReadValue.ToString() == "Yes")
                    {
                        pCheckBox.Checked = true;
                    }
                    else
                    {
                        pCheckBox.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes "Yes" or "No" under the same key and value name that RestoreCheckedState reads,
        /// creating the key if needed.
        /// </summary>
        public void SaveCheckedState(CheckBox pCheckBox)
        {
            string lKeyStr;
            string lValueName;
            PPLMain.PPLRegistry.RegistryKey lRegKeyWrite;

            lKeyStr = PPLMain.cRegistryBase + "Checked";
            lValueName = pCheckBox.Name + "_Schematic";

            lRegKeyWrite = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKeyStr);
            if (lRegKeyWrite != null)
            {
                if (pCheckBox.Checked == true)
                    lRegKeyWrite.SetValue(lValueName, "Yes");
                else
                    lRegKeyWrite.SetValue(lValueName, "No");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPL2DViewForm));
            this.checkBoxAboveGLPortionOnly = new System.Windows.Forms.CheckBox();
            this.poleSideView1 = new LanlaNex.PoleSideView();
            this.checkBoxDraftingBreak = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxAboveGLPortionOnly
            // 
            this.checkBoxAboveGLPortionOnly.AutoSize = true;
            this.checkBoxAboveGLPortionOnly.Location = new System.Drawing.Point(4, 3);
            this.checkBoxAboveGLPortionOnly.Name = "checkBoxAboveGLPortionOnly";
            this.checkBoxAboveGLPortionOnly.Size = new System.Drawing.Size(134, 17);
            this.checkBoxAboveGLPortionOnly.TabIndex = 1;
            this.checkBoxAboveGLPortionOnly.Text = "Above GL Portion Only";
            this.checkBoxAboveGLPortionOnly.UseVisualStyleBackColor = true;
            this.checkBoxAboveGLPortionOnly.CheckedChanged += new System.EventHandler(this.checkBoxAboveGLPortionOnly_CheckedChanged);
            // 
            // poleSideView1
            // 
            this.poleSideView1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.poleSideView1.Location = new System.Drawing.Point(13, 38);
            this.poleSideView1.Name = "poleSideView1";
            this.poleSideView1.Size = new System.Drawing.Size(267, 342);
            this.poleSideView1.TabIndex = 0;
            // 
            // checkBoxDraftingBreak
            // 
            this.checkBoxDraftingBreak.AutoSize = true;
            this.checkBoxDraftingBreak.Location = new System.Drawing.Point(144, 3);
            this.checkBoxDraftingBreak.Name = "checkBoxDraftingBreak";
            this.checkBoxDraftingBreak.Size = new System.Drawing.Size(104, 17);
            this.checkBoxDraftingBreak.TabIndex = 2;
            this.checkBoxDraftingBreak.Text = "Draft Pole Break";
            this.checkBoxDraftingBreak.UseVisualStyleBackColor = true;
            this.checkBoxDraftingBreak.CheckedChanged += new System.EventHandler(this.checkBoxDraftingBreak_CheckedChanged);
            // 
            // PPL2DViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(295, 395);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.checkBoxDraftingBreak);
            this.Controls.Add(this.checkBoxAboveGLPortionOnly);
            this.Controls.Add(this.poleSideView1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PPL2DViewForm";
            this.Text = "PPL2DViewForm";
            this.Resize += new System.EventHandler(this.PPL2DViewForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
