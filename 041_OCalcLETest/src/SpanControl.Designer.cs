namespace OCalcLE_Test
{
    partial class SpanControl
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
            this.spanTypeAndSubtype = new System.Windows.Forms.Label();
            this.count = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.heightFt = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.measureFrom = new System.Windows.Forms.ComboBox();
            this.construction = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.pickBays = new System.Windows.Forms.Button();
            this.symbol = new System.Windows.Forms.Label();
            this.buttonDrop = new System.Windows.Forms.Button();
            this.ownerComboBox = new System.Windows.Forms.ComboBox();
            this.labelOwner = new System.Windows.Forms.Label();
            this.insulatorComboBox = new System.Windows.Forms.ComboBox();
            this.labelInsulator = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.count)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightFt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // spanTypeAndSubtype
            // 
            this.spanTypeAndSubtype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spanTypeAndSubtype.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spanTypeAndSubtype.Location = new System.Drawing.Point(36, 7);
            this.spanTypeAndSubtype.Name = "spanTypeAndSubtype";
            this.spanTypeAndSubtype.Size = new System.Drawing.Size(254, 20);
            this.spanTypeAndSubtype.TabIndex = 0;
            this.spanTypeAndSubtype.Text = "Span type and subtype";
            this.spanTypeAndSubtype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // count
            // 
            this.count.Location = new System.Drawing.Point(50, 30);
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
            this.count.TabIndex = 1;
            this.count.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.count.ValueChanged += new System.EventHandler(this.count_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Count:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 4;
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
            this.heightFt.Location = new System.Drawing.Point(50, 54);
            this.heightFt.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.heightFt.Name = "heightFt";
            this.heightFt.Size = new System.Drawing.Size(66, 20);
            this.heightFt.TabIndex = 3;
            this.heightFt.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.heightFt.ValueChanged += new System.EventHandler(this.heightFt_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(129, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Measure From:";
            // 
            // measureFrom
            // 
            this.measureFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.measureFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.measureFrom.FormattingEnabled = true;
            this.measureFrom.Items.AddRange(new object[] {
            "Groundline up",
            "Tip down"});
            this.measureFrom.Location = new System.Drawing.Point(210, 53);
            this.measureFrom.Name = "measureFrom";
            this.measureFrom.Size = new System.Drawing.Size(109, 21);
            this.measureFrom.TabIndex = 6;
            this.measureFrom.SelectedIndexChanged += new System.EventHandler(this.measureFrom_SelectedIndexChanged);
            // 
            // construction
            // 
            this.construction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.construction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.construction.FormattingEnabled = true;
            this.construction.Items.AddRange(new object[] {
            "On Pole",
            "Arm 1X",
            "Arm 2X",
            "Alley 1X",
            "Alley 2X",
            "Davit",
            "Extension"});
            this.construction.Location = new System.Drawing.Point(210, 29);
            this.construction.Name = "construction";
            this.construction.Size = new System.Drawing.Size(109, 21);
            this.construction.TabIndex = 8;
            this.construction.SelectedIndexChanged += new System.EventHandler(this.construction_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(136, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Construction:";
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(9, 102);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(234, 81);
            this.dataGridView1.TabIndex = 9;
            // 
            // pickBays
            // 
            this.pickBays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pickBays.Location = new System.Drawing.Point(249, 102);
            this.pickBays.Name = "pickBays";
            this.pickBays.Size = new System.Drawing.Size(70, 81);
            this.pickBays.TabIndex = 10;
            this.pickBays.Text = "+";
            this.pickBays.UseVisualStyleBackColor = true;
            this.pickBays.Click += new System.EventHandler(this.pickBays_Click);
            this.pickBays.Paint += new System.Windows.Forms.PaintEventHandler(this.pickBays_Paint);
            // 
            // symbol
            // 
            this.symbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.symbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.symbol.Location = new System.Drawing.Point(9, 7);
            this.symbol.Name = "symbol";
            this.symbol.Size = new System.Drawing.Size(23, 20);
            this.symbol.TabIndex = 11;
            this.symbol.Text = "S";
            this.symbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.symbol.Click += new System.EventHandler(this.symbol_Click);
            // 
            // buttonDrop
            // 
            this.buttonDrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDrop.Location = new System.Drawing.Point(296, 7);
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.Size = new System.Drawing.Size(22, 20);
            this.buttonDrop.TabIndex = 12;
            this.buttonDrop.Text = "▼";
            this.buttonDrop.UseVisualStyleBackColor = true;
            this.buttonDrop.Click += new System.EventHandler(this.buttonDrop_Click);
            // 
            // ownerComboBox
            // 
            this.ownerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ownerComboBox.FormattingEnabled = true;
            this.ownerComboBox.Location = new System.Drawing.Point(50, 77);
            this.ownerComboBox.Name = "ownerComboBox";
            this.ownerComboBox.Size = new System.Drawing.Size(109, 21);
            this.ownerComboBox.TabIndex = 14;
            this.ownerComboBox.SelectedIndexChanged += new System.EventHandler(this.ownerComboBox_SelectedIndexChanged);
            // 
            // labelOwner
            // 
            this.labelOwner.AutoSize = true;
            this.labelOwner.Location = new System.Drawing.Point(6, 80);
            this.labelOwner.Name = "labelOwner";
            this.labelOwner.Size = new System.Drawing.Size(41, 13);
            this.labelOwner.TabIndex = 13;
            this.labelOwner.Text = "Owner:";
            // 
            // insulatorComboBox
            // 
            this.insulatorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.insulatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.insulatorComboBox.FormattingEnabled = true;
            this.insulatorComboBox.Location = new System.Drawing.Point(210, 77);
            this.insulatorComboBox.Name = "insulatorComboBox";
            this.insulatorComboBox.Size = new System.Drawing.Size(109, 21);
            this.insulatorComboBox.TabIndex = 16;
            this.insulatorComboBox.SelectedIndexChanged += new System.EventHandler(this.insulatorComboBox_SelectedIndexChanged);
            // 
            // labelInsulator
            // 
            this.labelInsulator.AutoSize = true;
            this.labelInsulator.Location = new System.Drawing.Point(174, 80);
            this.labelInsulator.Name = "labelInsulator";
            this.labelInsulator.Size = new System.Drawing.Size(32, 13);
            this.labelInsulator.TabIndex = 15;
            this.labelInsulator.Text = "Insul:";
            // 
            // SpanControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.insulatorComboBox);
            this.Controls.Add(this.labelInsulator);
            this.Controls.Add(this.ownerComboBox);
            this.Controls.Add(this.labelOwner);
            this.Controls.Add(this.buttonDrop);
            this.Controls.Add(this.symbol);
            this.Controls.Add(this.pickBays);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.construction);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.measureFrom);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.heightFt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.count);
            this.Controls.Add(this.spanTypeAndSubtype);
            this.Name = "SpanControl";
            this.Size = new System.Drawing.Size(331, 188);
            this.Load += new System.EventHandler(this.SpanControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.count)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightFt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label spanTypeAndSubtype;
        private System.Windows.Forms.NumericUpDown count;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown heightFt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox measureFrom;
        private System.Windows.Forms.ComboBox construction;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button pickBays;
        private System.Windows.Forms.Label symbol;
        private System.Windows.Forms.Button buttonDrop;
        private System.Windows.Forms.ComboBox ownerComboBox;
        private System.Windows.Forms.Label labelOwner;
        private System.Windows.Forms.ComboBox insulatorComboBox;
        private System.Windows.Forms.Label labelInsulator;
    }
}
