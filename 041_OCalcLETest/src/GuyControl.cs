/*
 * A collapsible row that edits one CollectedGuy in place. On Load it copies the guy's type, wire
 * diameter, bearing, lead length and height specification into the controls. From then on each
 * control's change handler writes its value straight back into the same object, so edits apply at
 * once with no confirm step. The combo boxes map to enums by index, and clicking the symbol label
 * hands the guy to the owning OCalcLE_Control for its context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LoadCalc;
using LoadCalcEngine;

namespace OCalcLE_Test
{
    public class GuyControl : UserControl
    {
        /// <summary>
        /// Shared with the caller and changed directly by the handlers below.
        /// </summary>
        private CollectedGuy cGuy;
        private Analysis cAnalysis;
        private OCalcLE_Control cOCalcLE_Control;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown leadLengthFt;
        private System.Windows.Forms.ComboBox measureFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown heightFt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown diameter;
        private System.Windows.Forms.ComboBox guyType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown angleDegrees;
        private System.Windows.Forms.Label symbol;
        private System.Windows.Forms.Button buttonDrop;

        /// <summary>
        /// Starts true to match the designer height of 93 and the ▼ caption.
        /// </summary>
        private bool cExpanded = true;

        public GuyControl( CollectedGuy pGuy, Analysis pAnalysis, OCalcLE_Control pOCalcLE_Control )
        {
            cOCalcLE_Control = pOCalcLE_Control;
            cGuy = pGuy;
            cAnalysis = pAnalysis;
            InitializeComponent();
        }

        private void GuyControl_Load( object sender, EventArgs e )
        {
            // The casts assume the combo items are listed in enum value order; reordering either
            // breaks the mapping. Setting controls here can raise their change handlers, which
            // write the shown values back into cGuy.
            guyType.SelectedIndex = (int) cGuy.Type;
            OCalcLE_Control.MakeLegalNumericUpDownValue( diameter, cGuy.WireDiameterIn );
            OCalcLE_Control.MakeLegalNumericUpDownValue( angleDegrees, cGuy.DistanceAndBearing.BearingDeg );
            OCalcLE_Control.MakeLegalNumericUpDownValue( leadLengthFt, cGuy.DistanceAndBearing.DistanceFt );
            OCalcLE_Control.MakeLegalNumericUpDownValue( heightFt, cGuy.HeightSpecification.DistanceInFeet );
            measureFrom.SelectedIndex = (int)cGuy.HeightSpecification.Type;
        }

        /// <summary>
        /// Delegates to the height specification with the analysis, so the result follows the
        /// current measurement type and distance.
        /// </summary>
        public double AbsHeight()
        {
            return cGuy.HeightSpecification.AbsHeightInches( cAnalysis );
        }

        private void guyType_SelectedIndexChanged( object sender, EventArgs e )
        {
            cGuy.Type = (CollectedGuy.GuyType)guyType.SelectedIndex;
        }

        private void diameter_ValueChanged( object sender, EventArgs e )
        {
            cGuy.WireDiameterIn = (double)diameter.Value;
        }

        private void angleDegrees_ValueChanged( object sender, EventArgs e )
        {
            cGuy.DistanceAndBearing.BearingDeg = (double)angleDegrees.Value;
        }

        private void leadLengthFt_ValueChanged( object sender, EventArgs e )
        {
            cGuy.DistanceAndBearing.DistanceFt = (double)leadLengthFt.Value;
        }

        private void heightFt_ValueChanged( object sender, EventArgs e )
        {
            cGuy.HeightSpecification.DistanceInFeet = (double)heightFt.Value;
        }

        /// <summary>
        /// Index 0 and 1 are cast to the measurement type enum, so they must match its order.
        /// </summary>
        private void measureFrom_SelectedIndexChanged( object sender, EventArgs e )
        {
            cGuy.HeightSpecification.Type = (HeightSpecification.MeasurementType)measureFrom.SelectedIndex;
        }

        private void buttonDrop_Click( object sender, EventArgs e ) {
            cExpanded = !cExpanded;
            if ( cExpanded ) {
                buttonDrop.Text = "▼";
            } else {
                buttonDrop.Text = "▲";
            }
            AdjustHeight();
        }
        /// <summary>
        /// 93 shows all three rows; 38 keeps only the top row (type, diameter and toggle), whose
        /// controls end near y 28.
        /// </summary>
        public void AdjustHeight() {
            if ( cExpanded ) {
                this.Height = 93;
            } else {
                this.Height = 38;
            }
        }

        /// <summary>
        /// The owner receives the guy object itself, not a copy made here.
        /// </summary>
        private void symbol_Click( object sender, EventArgs e ) {
            cOCalcLE_Control.CollctedItemContextMenu( cGuy );
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.leadLengthFt = new System.Windows.Forms.NumericUpDown();
            this.measureFrom = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.heightFt = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.diameter = new System.Windows.Forms.NumericUpDown();
            this.guyType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.angleDegrees = new System.Windows.Forms.NumericUpDown();
            this.symbol = new System.Windows.Forms.Label();
            this.buttonDrop = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)( this.leadLengthFt ) ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.heightFt ) ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.diameter ) ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.angleDegrees ) ).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 139, 40 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 66, 13 );
            this.label1.TabIndex = 23;
            this.label1.Text = "Lead length:";
            // 
            // leadLengthFt
            // 
            this.leadLengthFt.DecimalPlaces = 1;
            this.leadLengthFt.Increment = new decimal( new int[] {
            5,
            0,
            0,
            65536} );
            this.leadLengthFt.Location = new System.Drawing.Point( 211, 38 );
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
            this.leadLengthFt.TabIndex = 22;
            this.leadLengthFt.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.leadLengthFt.ValueChanged += new System.EventHandler( this.leadLengthFt_ValueChanged );
            // 
            // measureFrom
            // 
            this.measureFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.measureFrom.FormattingEnabled = true;
            this.measureFrom.Items.AddRange( new object[] {
            "Groundline Up",
            "Tip Down"} );
            this.measureFrom.Location = new System.Drawing.Point( 211, 62 );
            this.measureFrom.Name = "measureFrom";
            this.measureFrom.Size = new System.Drawing.Size( 109, 21 );
            this.measureFrom.TabIndex = 21;
            this.measureFrom.SelectedIndexChanged += new System.EventHandler( this.measureFrom_SelectedIndexChanged );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 128, 65 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 77, 13 );
            this.label4.TabIndex = 20;
            this.label4.Text = "Measure From:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 7, 65 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 41, 13 );
            this.label3.TabIndex = 19;
            this.label3.Text = "Height:";
            // 
            // heightFt
            // 
            this.heightFt.DecimalPlaces = 2;
            this.heightFt.Increment = new decimal( new int[] {
            25,
            0,
            0,
            131072} );
            this.heightFt.Location = new System.Drawing.Point( 51, 63 );
            this.heightFt.Maximum = new decimal( new int[] {
            200,
            0,
            0,
            0} );
            this.heightFt.Name = "heightFt";
            this.heightFt.Size = new System.Drawing.Size( 66, 20 );
            this.heightFt.TabIndex = 18;
            this.heightFt.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.heightFt.ValueChanged += new System.EventHandler( this.heightFt_ValueChanged );
            // 
            // label2
            // 
            this.label2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 184, 10 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 34, 13 );
            this.label2.TabIndex = 17;
            this.label2.Text = "Diam:";
            // 
            // diameter
            // 
            this.diameter.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.diameter.DecimalPlaces = 3;
            this.diameter.Increment = new decimal( new int[] {
            125,
            0,
            0,
            196608} );
            this.diameter.Location = new System.Drawing.Point( 224, 8 );
            this.diameter.Maximum = new decimal( new int[] {
            2,
            0,
            0,
            0} );
            this.diameter.Minimum = new decimal( new int[] {
            125,
            0,
            0,
            196608} );
            this.diameter.Name = "diameter";
            this.diameter.Size = new System.Drawing.Size( 66, 20 );
            this.diameter.TabIndex = 16;
            this.diameter.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.diameter.ValueChanged += new System.EventHandler( this.diameter_ValueChanged );
            // 
            // guyType
            // 
            this.guyType.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.guyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.guyType.FormattingEnabled = true;
            this.guyType.Items.AddRange( new object[] {
            "Down Guy",
            "Sidewalk Guy",
            "Span / Head Guy",
            "Pushbrace"} );
            this.guyType.Location = new System.Drawing.Point( 39, 7 );
            this.guyType.Name = "guyType";
            this.guyType.Size = new System.Drawing.Size( 139, 21 );
            this.guyType.TabIndex = 24;
            this.guyType.SelectedIndexChanged += new System.EventHandler( this.guyType_SelectedIndexChanged );
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 7, 40 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 37, 13 );
            this.label5.TabIndex = 26;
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
            this.angleDegrees.Location = new System.Drawing.Point( 51, 38 );
            this.angleDegrees.Maximum = new decimal( new int[] {
            360,
            0,
            0,
            0} );
            this.angleDegrees.Name = "angleDegrees";
            this.angleDegrees.Size = new System.Drawing.Size( 66, 20 );
            this.angleDegrees.TabIndex = 25;
            this.angleDegrees.ValueChanged += new System.EventHandler( this.angleDegrees_ValueChanged );
            // 
            // symbol
            // 
            this.symbol.BackColor = System.Drawing.Color.Gainsboro;
            this.symbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.symbol.Location = new System.Drawing.Point( 10, 8 );
            this.symbol.Name = "symbol";
            this.symbol.Size = new System.Drawing.Size( 23, 20 );
            this.symbol.TabIndex = 27;
            this.symbol.Text = "G";
            this.symbol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.symbol.Click += new System.EventHandler( this.symbol_Click );
            // 
            // buttonDrop
            // 
            this.buttonDrop.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonDrop.Location = new System.Drawing.Point( 296, 8 );
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.Size = new System.Drawing.Size( 22, 20 );
            this.buttonDrop.TabIndex = 28;
            this.buttonDrop.Text = "▼";
            this.buttonDrop.UseVisualStyleBackColor = true;
            this.buttonDrop.Click += new System.EventHandler( this.buttonDrop_Click );
            // 
            // GuyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add( this.buttonDrop );
            this.Controls.Add( this.symbol );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.angleDegrees );
            this.Controls.Add( this.guyType );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.leadLengthFt );
            this.Controls.Add( this.measureFrom );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.heightFt );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.diameter );
            this.Name = "GuyControl";
            this.Size = new System.Drawing.Size( 327, 93 );
            this.Load += new System.EventHandler( this.GuyControl_Load );
            ( (System.ComponentModel.ISupportInitialize)( this.leadLengthFt ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.heightFt ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.diameter ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.angleDegrees ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
    }
}
