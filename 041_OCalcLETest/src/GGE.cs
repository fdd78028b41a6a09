/*
 * A small fixed-size dialog that asks for an angle in degrees and a length, which the caller reads
 * from the public angleDegrees and leadLengthFt up-downs after it closes. Ok and Cancel set
 * DialogResult before closing, so the caller can tell which was pressed. HideLength or HeightMode,
 * called before showing, cut it down to a single field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OCalcLE_Test {
    public class GGE : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.NumericUpDown angleDegrees;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.NumericUpDown leadLengthFt;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;

        public GGE() {
            InitializeComponent();
        }
        /// <summary>
        /// Angle-only mode hides the length row and moves the angle row up 10 pixels; the move is
        /// relative, so every call shifts it again.
        /// </summary>
        public void HideLength() {
            this.Text = "Angle";
            leadLengthFt.Visible = false;
            label1.Visible = false;
            angleDegrees.Top -= 10;
            label5.Top -= 10;
        }
        /// <summary>
        /// Height mode reuses the length up-down and its label for the height (still limited to 1
        /// to 1000), hides the angle row and moves the reused row down 10 pixels.
        /// </summary>
        public void HeightMode() {
            this.Text = "Height";
            label1.Text = "Height:";
            angleDegrees.Visible = false;
            label5.Visible = false;
            leadLengthFt.Top += 10;
            label1.Top += 10;
        }

        private void buttonCancel_Click( object sender, EventArgs e ) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOk_Click( object sender, EventArgs e ) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GGE ) );
            this.label5 = new System.Windows.Forms.Label();
            this.angleDegrees = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.leadLengthFt = new System.Windows.Forms.NumericUpDown();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)( this.angleDegrees ) ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.leadLengthFt ) ).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 23, 35 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 37, 13 );
            this.label5.TabIndex = 30;
            this.label5.Text = "Angle:";
            // 
            // angleDegrees
            // 
            this.angleDegrees.DecimalPlaces = 1;
            this.angleDegrees.Increment = new decimal( new int[] {
            5,
            0,
            0,
            65536} );
            this.angleDegrees.Location = new System.Drawing.Point( 67, 33 );
            this.angleDegrees.Maximum = new decimal( new int[] {
            360,
            0,
            0,
            0} );
            this.angleDegrees.Name = "angleDegrees";
            this.angleDegrees.Size = new System.Drawing.Size( 66, 20 );
            this.angleDegrees.TabIndex = 29;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 15, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 43, 13 );
            this.label1.TabIndex = 28;
            this.label1.Text = "Length:";
            // 
            // leadLengthFt
            // 
            this.leadLengthFt.DecimalPlaces = 1;
            this.leadLengthFt.Increment = new decimal( new int[] {
            5,
            0,
            0,
            65536} );
            this.leadLengthFt.Location = new System.Drawing.Point( 67, 7 );
            this.leadLengthFt.Maximum = new decimal( new int[] {
            1000,
            0,
            0,
            0} );
            this.leadLengthFt.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.leadLengthFt.Name = "leadLengthFt";
            this.leadLengthFt.Size = new System.Drawing.Size( 87, 20 );
            this.leadLengthFt.TabIndex = 27;
            this.leadLengthFt.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancel.Location = new System.Drawing.Point( 67, 66 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 57, 28 );
            this.buttonCancel.TabIndex = 32;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonOk.Location = new System.Drawing.Point( 130, 66 );
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size( 57, 28 );
            this.buttonOk.TabIndex = 31;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler( this.buttonOk_Click );
            // 
            // GGE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 190, 97 );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonOk );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.angleDegrees );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.leadLengthFt );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "GGE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GGE";
            ( (System.ComponentModel.ISupportInitialize)( this.angleDegrees ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.leadLengthFt ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

    }
}
