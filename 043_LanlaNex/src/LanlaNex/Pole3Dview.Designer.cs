using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows;

namespace LanlaNex
{
    partial class Pole3Dview
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Pole3Dview));
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.compass1 = new LanlaNex.Compass();
            this.previewWarningMessage = new System.Windows.Forms.Label();
            this.projectionButtom = new System.Windows.Forms.Button();
            this.resetCameraButton = new System.Windows.Forms.Button();
            this.pictureBoxFilterApplied = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFilterApplied)).BeginInit();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost1.BackColor = System.Drawing.Color.LightBlue;
            this.elementHost1.BackColorTransparent = true;
            this.elementHost1.Location = new System.Drawing.Point(27, 37);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(426, 298);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // compass1
            // 
            this.compass1.BackColor = System.Drawing.Color.Transparent;
            this.compass1.Location = new System.Drawing.Point(3, 3);
            this.compass1.Name = "compass1";
            this.compass1.Size = new System.Drawing.Size(121, 121);
            this.compass1.TabIndex = 2;
            // 
            // previewWarningMessage
            // 
            this.previewWarningMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.previewWarningMessage.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.previewWarningMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewWarningMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewWarningMessage.Location = new System.Drawing.Point(132, 5);
            this.previewWarningMessage.Name = "previewWarningMessage";
            this.previewWarningMessage.Size = new System.Drawing.Size(268, 19);
            this.previewWarningMessage.TabIndex = 4;
            this.previewWarningMessage.Text = "Preview Mode";
            this.previewWarningMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // projectionButtom
            // 
            this.projectionButtom.BackColor = System.Drawing.Color.White;
            this.projectionButtom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("projectionButtom.BackgroundImage")));
            this.projectionButtom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.projectionButtom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.projectionButtom.Location = new System.Drawing.Point(3, 4);
            this.projectionButtom.Name = "projectionButtom";
            this.projectionButtom.Size = new System.Drawing.Size(27, 20);
            this.projectionButtom.TabIndex = 6;
            this.projectionButtom.UseVisualStyleBackColor = false;
            this.projectionButtom.Click += new System.EventHandler(this.projectionButtom_Click);
            // 
            // resetCameraButton
            // 
            this.resetCameraButton.BackColor = System.Drawing.Color.White;
            this.resetCameraButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resetCameraButton.BackgroundImage")));
            this.resetCameraButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.resetCameraButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resetCameraButton.Location = new System.Drawing.Point(32, 4);
            this.resetCameraButton.Name = "resetCameraButton";
            this.resetCameraButton.Size = new System.Drawing.Size(27, 20);
            this.resetCameraButton.TabIndex = 5;
            this.resetCameraButton.UseVisualStyleBackColor = false;
            this.resetCameraButton.Click += new System.EventHandler(this.resetCameraButton_Click);
            // 
            // pictureBoxFilterApplied
            // 
            this.pictureBoxFilterApplied.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxFilterApplied.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxFilterApplied.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFilterApplied.Image")));
            this.pictureBoxFilterApplied.Location = new System.Drawing.Point(428, 5);
            this.pictureBoxFilterApplied.Name = "pictureBoxFilterApplied";
            this.pictureBoxFilterApplied.Size = new System.Drawing.Size(44, 19);
            this.pictureBoxFilterApplied.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxFilterApplied.TabIndex = 3;
            this.pictureBoxFilterApplied.TabStop = false;
            this.pictureBoxFilterApplied.Visible = false;
            // 
            // Pole3Dview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.Controls.Add(this.projectionButtom);
            this.Controls.Add(this.resetCameraButton);
            this.Controls.Add(this.previewWarningMessage);
            this.Controls.Add(this.pictureBoxFilterApplied);
            this.Controls.Add(this.compass1);
            this.Controls.Add(this.elementHost1);
            this.Name = "Pole3Dview";
            this.Size = new System.Drawing.Size(478, 377);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFilterApplied)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Integration.ElementHost elementHost1;
        public System.Windows.Forms.PictureBox pictureBoxFilterApplied;
        public Compass compass1;
        private System.Windows.Forms.Label previewWarningMessage;
        private System.Windows.Forms.Button resetCameraButton;
        private System.Windows.Forms.Button projectionButtom;
        private System.Windows.Forms.Timer timer1;

    }
}
