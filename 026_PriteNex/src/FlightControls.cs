using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace PriteNex
{
    /// <summary>
    /// Dialog that flies the camera of a 3D view: forward and back along the look direction, turns
    /// about the vertical (Y) axis, climbs and descends.
    /// </summary>
    public class FlightControls : Form
    {
        private System.ComponentModel.IContainer components = null;

        const double cStep = 24.0; // model units per click
        /// <summary>
        /// Degrees turned per click.
        /// </summary>
        const double cTurnDegrees = 5.0;

        private System.Windows.Controls.Viewport3D cViewport3D;

        public FlightControls(System.Windows.Controls.Viewport3D pViewport3D)
        {
            cViewport3D = pViewport3D;

            InitializeComponent();
        }

        private ProjectionCamera Camera
        {
            // Null for any other camera type; every move then does nothing.
            get { return cViewport3D.Camera as ProjectionCamera; }
        }

        /// <summary>
        /// Levels the camera where it stands: no transform, Y up, looking horizontally.
        /// </summary>
        public void ResetCamera()
        {
            ProjectionCamera lCamera = Camera;
            if (lCamera == null) return;
            // Clears the transform so that Position and LookDirection alone place the camera.
            lCamera.Transform = null;
            lCamera.UpDirection = new Vector3D(0, 1, 0);
            Vector3D lLook = lCamera.LookDirection;
            lLook.Y = 0;
            // When the camera looks straight up or down there is no horizontal part left. The old
            // direction is then kept, since a zero vector has no heading.
            if (lLook.Length > 0) lCamera.LookDirection = lLook;
        }

        private void Fly(double pForward, double pUp)
        {
            ProjectionCamera lCamera = Camera;
            if (lCamera == null) return;
            Vector3D lLook = lCamera.LookDirection;
            // Normalized so that a step is always cStep units. With a look of (0,0,-10), Forward
            // moves 24 units, not 240.
            lLook.Normalize();
            // Forward follows the look direction, including any pitch, while climbing runs along
            // world Y rather than the camera's up direction.
            lCamera.Position += lLook * pForward + new Vector3D(0, pUp, 0);
        }

        /// <summary>
        /// A positive angle turns left (counterclockwise seen from above).
        /// </summary>
        private void Turn(double pDegrees)
        {
            ProjectionCamera lCamera = Camera;
            if (lCamera == null) return;
            RotateTransform3D lRotate = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), pDegrees));
            // Only the look direction turns; Position and UpDirection stay as they are.
            lCamera.LookDirection = lRotate.Transform(lCamera.LookDirection);
        }

        private void forwardButton_Click(object sender, EventArgs e) { Fly(cStep, 0); }
        private void backButton_Click(object sender, EventArgs e) { Fly(-cStep, 0); }
        private void leftButton_Click(object sender, EventArgs e) { Turn(cTurnDegrees); }
        private void rightButton_Click(object sender, EventArgs e) { Turn(-cTurnDegrees); }
        private void upButton_Click(object sender, EventArgs e) { Fly(0, cStep); }
        private void downButton_Click(object sender, EventArgs e) { Fly(0, -cStep); }
        /// <summary>
        /// Close is needed as well as the button's DialogResult, because DialogResult alone closes
        /// the form only when it is shown modally.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e) { this.Close(); }

        private System.Windows.Forms.Button forwardButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button leftButton;
        private System.Windows.Forms.Button rightButton;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button closeButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.forwardButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.leftButton = new System.Windows.Forms.Button();
            this.rightButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // forwardButton
            // 
            this.forwardButton.Location = new System.Drawing.Point(93, 12);
            this.forwardButton.Name = "forwardButton";
            this.forwardButton.Size = new System.Drawing.Size(75, 23);
            this.forwardButton.TabIndex = 0;
            this.forwardButton.Text = "Forward";
            this.forwardButton.Click += new System.EventHandler(this.forwardButton_Click);
            // 
            // backButton
            // 
            this.backButton.Location = new System.Drawing.Point(93, 70);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(75, 23);
            this.backButton.TabIndex = 1;
            this.backButton.Text = "Back";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // leftButton
            // 
            this.leftButton.Location = new System.Drawing.Point(12, 41);
            this.leftButton.Name = "leftButton";
            this.leftButton.Size = new System.Drawing.Size(75, 23);
            this.leftButton.TabIndex = 2;
            this.leftButton.Text = "Left";
            this.leftButton.Click += new System.EventHandler(this.leftButton_Click);
            // 
            // rightButton
            // 
            this.rightButton.Location = new System.Drawing.Point(174, 41);
            this.rightButton.Name = "rightButton";
            this.rightButton.Size = new System.Drawing.Size(75, 23);
            this.rightButton.TabIndex = 3;
            this.rightButton.Text = "Right";
            this.rightButton.Click += new System.EventHandler(this.rightButton_Click);
            // 
            // upButton
            // 
            this.upButton.Location = new System.Drawing.Point(12, 12);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(75, 23);
            this.upButton.TabIndex = 4;
            this.upButton.Text = "Up";
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.Location = new System.Drawing.Point(12, 70);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(75, 23);
            this.downButton.TabIndex = 5;
            this.downButton.Text = "Down";
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(174, 105);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // FlightControls
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(261, 140);
            this.Controls.Add(this.forwardButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.leftButton);
            this.Controls.Add(this.rightButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlightControls";
            this.ShowInTaskbar = false;
            this.Text = "Free Flight";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
