namespace OCalcLE_Test
{
    partial class EquipmentControl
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
            this.measureFrom = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.heightFt = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.count = new System.Windows.Forms.NumericUpDown();
            this.equipmentTypeAndSubtype = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.angle = new System.Windows.Forms.NumericUpDown();
            this.symbol = new System.Windows.Forms.Label();
            this.buttonDrop = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.heightFt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angle)).BeginInit();
            this.SuspendLayout();
            // 
            // measureFrom
            // 
            this.measureFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.measureFrom.FormattingEnabled = true;
            this.measureFrom.Items.AddRange(new object[] {
            "Groundline Up",
            "Tip Down"});
            this.measureFrom.Location = new System.Drawing.Point(210, 54);
            this.measureFrom.Name = "measureFrom";
            this.measureFrom.Size = new System.Drawing.Size(109, 21);
            this.measureFrom.TabIndex = 13;
            this.measureFrom.SelectedIndexChanged += new System.EventHandler(this.measureFrom_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(127, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Measure From:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Height:";
            // 
            // heightFt
            // 
            this.heightFt.DecimalPlaces = 2;
            this.heightFt.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.heightFt.Location = new System.Drawing.Point(50, 55);
            this.heightFt.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.heightFt.Name = "heightFt";
            this.heightFt.Size = new System.Drawing.Size(66, 20);
            this.heightFt.TabIndex = 10;
            this.heightFt.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.heightFt.ValueChanged += new System.EventHandler(this.heightFt_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Count:";
            // 
            // count
            // 
            this.count.Location = new System.Drawing.Point(50, 31);
            this.count.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.count.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.count.Name = "count";
            this.count.Size = new System.Drawing.Size(66, 20);
            this.count.TabIndex = 8;
            this.count.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.count.ValueChanged += new System.EventHandler(this.count_ValueChanged);
            // 
            // equipmentTypeAndSubtype
            // 
            this.equipmentTypeAndSubtype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.equipmentTypeAndSubtype.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.equipmentTypeAndSubtype.Location = new System.Drawing.Point(38, 8);
            this.equipmentTypeAndSubtype.Name = "equipmentTypeAndSubtype";
            this.equipmentTypeAndSubtype.Size = new System.Drawing.Size(252, 20);
            this.equipmentTypeAndSubtype.TabIndex = 7;
            this.equipmentTypeAndSubtype.Text = "Equipment type and subtype";
            this.equipmentTypeAndSubtype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Angle:";
            // 
            // angle
            // 
            this.angle.DecimalPlaces = 1;
            this.angle.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.angle.Location = new System.Drawing.Point(210, 31);
            this.angle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.angle.Name = "angle";
            this.angle.Size = new System.Drawing.Size(66, 20);
            this.angle.TabIndex = 14;
            this.angle.ValueChanged += new System.EventHandler(this.angle_ValueChanged);
            // 
            // symbol
            // 
            this.symbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.symbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.symbol.Location = new System.Drawing.Point(9, 8);
            this.symbol.Name = "symbol";
            this.symbol.Size = new System.Drawing.Size(23, 20);
            this.symbol.TabIndex = 16;
            this.symbol.Text = "S";
            this.symbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.symbol.Click += new System.EventHandler(this.symbol_Click);
            // 
            // buttonDrop
            // 
            this.buttonDrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDrop.Location = new System.Drawing.Point(296, 8);
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.Size = new System.Drawing.Size(22, 20);
            this.buttonDrop.TabIndex = 17;
            this.buttonDrop.Text = "▼";
            this.buttonDrop.UseVisualStyleBackColor = true;
            this.buttonDrop.Click += new System.EventHandler(this.buttonDrop_Click);
            // 
            // EquipmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonDrop);
            this.Controls.Add(this.symbol);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.angle);
            this.Controls.Add(this.measureFrom);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.heightFt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.count);
            this.Controls.Add(this.equipmentTypeAndSubtype);
            this.Name = "EquipmentControl";
            this.Size = new System.Drawing.Size(329, 84);
            this.Load += new System.EventHandler(this.EquipmentControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.heightFt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox measureFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown heightFt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown count;
        private System.Windows.Forms.Label equipmentTypeAndSubtype;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown angle;
        private System.Windows.Forms.Label symbol;
        private System.Windows.Forms.Button buttonDrop;
    }
}
