/*
 * Hosts a WPF Viewport3D inside a WinForms user control through an ElementHost and draws a finite
 * element model in it. The model is drawn as undeformed beams and nodes, displaced beams colored
 * by how much of their capacity is used, and arrows for uniform loads, node forces and node
 * moments. DisplayModel rebuilds every visual on each call; the first call also creates the
 * perspective camera and attaches the viewport to the host. The mouse handlers share button flags
 * and anchor points: left drag orbits the camera and right drag pans and tilts it, or in birds-eye
 * mode rotates and slides it. The camera angle, elevation, pan, tilt and birds-eye rotation fields
 * are turned into a position and LookDirection by SetCameraPosition, MoveCamera and
 * SetCameraAngle, and each of these ends in SetCameraPanAndTilt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Input;

namespace PriteNex
{
    public class Fem3Dview : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fixed step of a quarter degree, in radians, applied per mouse-move event during an
        /// orbit-mode right drag, however far the pointer moved.
        /// </summary>
        private const double cPanTiltRate = Math.PI / 720;
        public bool cDisplayNodeMoments;
        public bool cDisplayUniformLoads;
        public System.Windows.Controls.Viewport3D cViewport3D;
        private System.Windows.Forms.Integration.ElementHost cElementHost;
        bool cRightDown;
        /// <summary>
        /// Last seen pointer position in whole pixels, taken from GetPosition(null); each drag step
        /// measures movement from here and then moves the anchor.
        /// </summary>
        Point cRightAnchor;
        bool cLeftDown;
        Point cLeftAnchor;
        /// <summary>
        /// Becomes true at the end of the first DisplayModel call, which decides whether a camera
        /// is created and the viewport attached, or the old visuals are cleared.
        /// </summary>
        bool cInitialized = false;
        /// <summary>
        /// Lowest view-space Y (model Z) among all nodes, recomputed by DisplayModel and read by
        /// ResetCameraPosition.
        /// </summary>
        double cStructureFloor;
        /// <summary>
        /// Horizontal turn of the look direction in radians, kept within plus or minus PI/4 by
        /// SetCameraPanAndTilt.
        /// </summary>
        double cCameraPanAngle = 0;
        public bool cBirdsEye = false;
        /// <summary>
        /// Passed as the angle of an AxisAngleRotation3D, which WPF reads in degrees.
        /// </summary>
        public double cCameraBirdseyeRotationAngle;
        private System.ComponentModel.IContainer components = null;

        //These variables are public so that they can be saved and loaded from the file without having them mess up the opertional look of this program
        public bool cDisplayOriginal = true;
        /// <summary>
        /// Beam cylinders are built with half of this as their radius.
        /// </summary>
        public double cOriginalDiameter = 4;
        public bool cDisplayNodes = true;
        public double cNodeDiameter = 12;
        public bool cDisplayDisplaced = true;
        public double cDisplacedDiameter = 4;
        /// <summary>
        /// Scales node displacements in GetFinalPoint: a deltaX of 0.2 with a factor of 50 shifts
        /// the drawn node by 10.
        /// </summary>
        public double cExageration = 1;
        public bool cDisplayNodeLoads = true;
        /// <summary>
        /// Replaced by DisplayModel with the roof minus the floor; 660 only applies until then.
        /// </summary>
        double cStructureHeight = 660;
        /// <summary>
        /// Despite its name this holds a quarter turn, PI/2.
        /// </summary>
        private const double PI2 = Math.PI / 2;
        /// <summary>
        /// Orbit angle in radians around the vertical axis: the camera sits at x = sin(angle)*d and
        /// z = cos(angle)*d, where d is its horizontal distance from that axis.
        /// </summary>
        public double cCameraAngle = PI2 / 3;
        /// <summary>
        /// View-space Y of the camera in orbit mode, set by ResetCameraPosition and shifted by
        /// MoveCamera.
        /// </summary>
        public double cCameraElevation = 500;
        /// <summary>
        /// Downward tilt of the look direction in radians, clamped to the range -PI/4 to PI/3 by
        /// SetCameraPanAndTilt.
        /// </summary>
        double cCameraTiltAngle = PI2 / 3;

        public Fem3Dview()
        {
            InitializeComponent();

            // In the designer no WPF objects are created, so cViewport3D and cElementHost stay
            // null there.
            if (!this.DesignMode)
            {
                this.cViewport3D = new Viewport3D();

                this.cElementHost = new System.Windows.Forms.Integration.ElementHost();
                this.cElementHost.BackColor = System.Drawing.Color.LightBlue;
                this.cElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
                this.cElementHost.TabIndex = 0;
                // The viewport is attached only on the first DisplayModel call, after it has a
                // camera and content.
                this.cElementHost.Child = null;

                this.Controls.Add(this.cElementHost);

                cViewport3D.MouseDown += new MouseButtonEventHandler(this.cViewport3D_MouseDown);
                cViewport3D.MouseUp += new MouseButtonEventHandler(this.cViewport3D_MouseUp);
                cViewport3D.MouseMove += new System.Windows.Input.MouseEventHandler(this.cViewport3D_MouseMove);
                cViewport3D.MouseLeave += new System.Windows.Input.MouseEventHandler(this.cViewport3D_MouseLeave);
                cViewport3D.MouseEnter += new System.Windows.Input.MouseEventHandler(cViewport3D_MouseEnter);
            }
        }
        private void cViewport3D_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            cViewport3D.Focus();
        }
        /// <summary>
        /// Ends both drags, so a button released outside the viewport does not leave a drag running
        /// when the pointer comes back.
        /// </summary>
        private void cViewport3D_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            cLeftDown = false;
            cRightDown = false;
        }
        private void cViewport3D_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The right button is tested first, so when both buttons are down only a right drag
            // starts.
            if (e.RightButton == MouseButtonState.Pressed)
            {
                cRightDown = true;
                cRightAnchor = new Point((int)e.GetPosition(null).X, (int)e.GetPosition(null).Y);
            }
            else if (e.LeftButton == MouseButtonState.Pressed)
            {
                cLeftDown = true;
                cLeftAnchor = new Point((int)e.GetPosition(null).X, (int)e.GetPosition(null).Y);
            }
        }
        /// <summary>
        /// Any button release ends both drags.
        /// </summary>
        private void cViewport3D_MouseUp(object sender, MouseButtonEventArgs e)
        {
            cLeftDown = false;
            cRightDown = false;
        }

        private void cViewport3D_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (cElementHost != null) { cElementHost.Focus(); }
            // Any exception is swallowed, including the failed cast when the viewport has no
            // ProjectionCamera yet, so a stray move event cannot break the UI.
            try
            {
                if (cViewport3D == null) return;
                // An anchor whose X holds -99999 only records the current position on this move,
                // so the first step after that does not jump.
                if (cLeftAnchor.X == -99999)
                {
                    cLeftAnchor = new Point((int)e.GetPosition(null).X, (int)e.GetPosition(null).Y);
                }
                else if (cRightAnchor.X == -99999)
                {
                    cRightAnchor = new Point((int)e.GetPosition(null).X, (int)e.GetPosition(null).Y);
                }
                else
                {
                    System.Windows.Point p = e.GetPosition(null);
                    int cXCur = (int)p.X;
                    int cYCur = (int)e.GetPosition(null).Y;
                    if (cLeftDown)
                    {

                        if (cBirdsEye)
                        {

                            double cXDif = cLeftAnchor.X - cXCur;
                            double cYDif = cLeftAnchor.Y - cYCur;
                            // Only horizontal movement counts here: a 15 pixel move to the left
                            // adds 15*PI/15, about 3.14, to the rotation, which the rotation reads
                            // as degrees.
                            cXDif *= System.Math.PI; cXDif /= 15;
                            cLeftAnchor.X = cXCur;
                            cCameraBirdseyeRotationAngle += cXDif;
                            ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
                            AxisAngleRotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), cCameraBirdseyeRotationAngle);
                            // The rotation turns about the vertical axis through the camera
                            // itself, so the view spins in place rather than orbiting.
                            TempCam.Transform = new RotateTransform3D(rotation, TempCam.Position);
                        }
                        else
                        {
                            // Half the horizontal pixel movement is read as degrees and converted
                            // to radians: 10 pixels gives 5 degrees, about 0.087 rad of orbit.
                            // Each pixel of vertical movement changes the elevation by one unit,
                            // and moving up raises the camera.
                            double cXDif = (cLeftAnchor.X - cXCur) / 2.0;
                            double cYDif = cLeftAnchor.Y - cYCur;
                            cLeftAnchor.X = cXCur;
                            cLeftAnchor.Y = cYCur;
                            cXDif *= System.Math.PI; cXDif /= 180;
                            MoveCamera(cXDif, cYDif);
                        }
                    }
                    if (cRightDown)
                    {
                        if (cBirdsEye)
                        {
                            // The camera slides opposite to the drag, two units per pixel: a 10
                            // pixel drag to the right moves it -20 in X, and vertical pointer
                            // movement maps to Z.
                            double cXDif = cXCur - cRightAnchor.X;
                            double cYDif = cYCur - cRightAnchor.Y;

                            cRightAnchor.X = cXCur;
                            cRightAnchor.Y = cYCur;
                            ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
                            TempCam.Position = new Point3D(TempCam.Position.X - (cXDif * 2), TempCam.Position.Y, TempCam.Position.Z - (cYDif * 2));
                        }
                        else
                        {
                            // Only the direction of movement matters, not its size: each event
                            // changes tilt and pan by one cPanTiltRate step. Moving up raises the
                            // tilt, which looks further down, and moving left lowers the pan.
                            if (cYCur < cRightAnchor.Y)
                            {
                                cCameraTiltAngle += cPanTiltRate;
                            }
                            else if (cYCur > cRightAnchor.Y)
                            {
                                cCameraTiltAngle -= cPanTiltRate;
                            }
                            if (cXCur < cRightAnchor.X)
                            {
                                cCameraPanAngle -= cPanTiltRate;
                            }
                            else if (cXCur > cRightAnchor.X)
                            {
                                cCameraPanAngle += cPanTiltRate;
                            }
                            SetCameraPanAndTilt();
                            cRightAnchor.X = cXCur;
                            cRightAnchor.Y = cYCur;

                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Nothing in this control subscribes this method; its caller passes in WinForms wheel
        /// arguments. Wheel events are ignored while the pointer is outside the control's client
        /// area.
        /// </summary>
        public void MouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (!(cViewport3D.Camera is PerspectiveCamera)) return;
                if (Math.Abs(e.Delta) != 0)
                {
                    if (cViewport3D == null) return;
                    if (!this.ClientRectangle.Contains(this.PointToClient(System.Windows.Forms.Cursor.Position))) return;
                    // Wheel up widens the field of view, which zooms out. It steps by 1 degree
                    // above 3 and by 0.25 at or below 3, so 3 becomes 3.25.
                    if (e.Delta > 0)
                    {
                        PerspectiveCamera uu = (PerspectiveCamera)cViewport3D.Camera;
                        if (uu.FieldOfView > 3)
                            uu.FieldOfView += 1;
                        else
                            uu.FieldOfView += 0.25;
                    }
                    else if (e.Delta < 0)
                    {
                        PerspectiveCamera uu = (PerspectiveCamera)cViewport3D.Camera;
                        if (uu.FieldOfView >= 3)
                            uu.FieldOfView -= 1;
                        else if (uu.FieldOfView > 1)
                            uu.FieldOfView -= 0.25;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// All three scale factors are 1, so the point mappings below only reorder axes: model X to
        /// view X, model Z to the vertical view Y, and model Y to view Z.
        /// </summary>
        const double modX = (double)(1);
        const double modY = (double)(1);
        const double modZ = (double)(1);
        /// <summary>
        /// Takes the midpoint of the beam's undeformed end nodes in view axes: nodes (0,0,0) and
        /// (10,4,6) give (5,3,2).
        /// </summary>
        public Point3D GetCenterPoint(Beam pBeam)
        {
            return new Point3D(Fem3Dview.modX * ((double)(pBeam.cNode1.cCoordinateX + pBeam.cNode2.cCoordinateX)) / 2.0, Fem3Dview.modY * ((double)(pBeam.cNode1.cCoordinateZ + pBeam.cNode2.cCoordinateZ)) / 2.0, Fem3Dview.modZ * ((double)(pBeam.cNode1.cCoordinateY + pBeam.cNode2.cCoordinateY)) / 2.0);
        }
        public Point3D GetOriginalPoint(Node pNode)
        {
            return new Point3D(Fem3Dview.modX * pNode.cCoordinateX, Fem3Dview.modY * pNode.cCoordinateZ, Fem3Dview.modZ * pNode.cCoordinateY);
        }
        /// <summary>
        /// Adds the exaggerated displacement to each coordinate; X 100 with deltaX 0.2 and
        /// exaggeration 50 gives 110. A node with no displacement is drawn at its original point.
        /// </summary>
        public Point3D GetFinalPoint(Node pNode)
        {
            if (pNode.cDisplacement != null) //pnode.cdisplacement will not be null in this case for unresctrained nodes
            {
                return new Point3D(Fem3Dview.modX * (pNode.cCoordinateX + pNode.cDisplacement.cDeltaX * cExageration), Fem3Dview.modY * (pNode.cCoordinateZ + pNode.cDisplacement.cDeltaZ * cExageration), Fem3Dview.modZ * (pNode.cCoordinateY + pNode.cDisplacement.cDeltaY * cExageration));
            }
            else //for all remaining restrained nodes
            {
                return GetOriginalPoint(pNode);
            }
        }
        public void DisplayModel(FiniteElementBase pFem, bool pResetCamera)
        {
            // These start values are replaced by the node loop below; with no nodes they remain,
            // and the stored height comes out negative.
            double cfloor = 9999999999.0;
            double croof = -9999999999.0;
            // Semi-transparent mid gray used for the ambient light.
            System.Windows.Media.Color ambientColor = new System.Windows.Media.Color();
            ambientColor.A = (byte)128;
            ambientColor.R = (byte)144;
            ambientColor.G = (byte)144;
            ambientColor.B = (byte)144;

            if (cInitialized == false)
            {
                int cX = 2000;
                // The first camera sits at (2000, 500, 2000) looking back toward the vertical
                // axis, with +Y up and a 50 degree field of view. ResetCameraPosition here still
                // sees the floor and height from before the node scan below; a reset requested
                // through pResetCamera uses the fresh values.
                this.cViewport3D.Camera = new PerspectiveCamera(new System.Windows.Media.Media3D.Point3D(cX, 500f, cX), new System.Windows.Media.Media3D.Vector3D(-cX, 100f, -cX), new System.Windows.Media.Media3D.Vector3D(0f, 1f, 0f), 50f);
                ResetCameraPosition();
            }
            else
            {
                // Removes every child, lights included, which is why both lights are added again
                // below and do not pile up.
                ClearMeshes();
            }
            DirectionalLight directionalLight1 = new DirectionalLight(Colors.White, new Vector3D(1f, -0.5f, -1f));
            ModelVisual3D modelVisual3D1 = new ModelVisual3D();
            modelVisual3D1.Content = directionalLight1;

            cViewport3D.Children.Add(modelVisual3D1);

            AmbientLight ambientLight1 = new AmbientLight(ambientColor);
            ModelVisual3D modelVisual3D2 = new ModelVisual3D();
            modelVisual3D2.Content = ambientLight1;

            cViewport3D.Children.Add(modelVisual3D2);

            ModelVisual3D visual3D = new ModelVisual3D();
            Model3DGroup model3DGroup1 = new Model3DGroup();
            MeshHelper mh = new MeshHelper();

            System.Windows.Media.SolidColorBrush b = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            DiffuseMaterial DM = new DiffuseMaterial(b);

            // A large mesh with a transparent material is added ahead of all model geometry.
            MeshGeometry3D mg = mh.MouseBox(12000);
            GeometryModel3D gm = new GeometryModel3D(mg, DM);

            model3DGroup1.Children.Add(gm);

            // The floor and roof use view Y, the vertical axis, which is model Z.
            foreach (Node pnod in pFem.cNodes)
            {
                Point3D pp = GetOriginalPoint(pnod);
                if (pp.Y > croof)
                {
                    croof = pp.Y;
                }
                if (pp.Y < cfloor)
                {
                    cfloor = pp.Y;
                }
            }
            cStructureFloor = cfloor;
            cStructureHeight = croof - cfloor;

            if (cDisplayOriginal)
            {
                DiffuseMaterial material1 = new DiffuseMaterial(System.Windows.Media.Brushes.Blue);

                foreach (Beam pbeam in pFem.cBeams)
                {
                    double radius = cOriginalDiameter / 2;
                    MeshGeometry3D mesh = mh.Cylinder(3, radius, radius, GetOriginalPoint(pbeam.cNode1), GetOriginalPoint(pbeam.cNode2), false);
                    GeometryModel3D geometryModel3D1 = new GeometryModel3D(mesh, material1);

                    model3DGroup1.Children.Add(geometryModel3D1);
                }


                // Node spheres are nested under cDisplayOriginal, so turning the original view off
                // hides them too.
                if (cDisplayNodes)
                {
                    DiffuseMaterial material2 = new DiffuseMaterial(System.Windows.Media.Brushes.Gray);
                    foreach (Node pNode in pFem.cNodes)
                    {
                        MeshGeometry3D mesh = mh.Sphere(GetOriginalPoint(pNode), cNodeDiameter, 5);
                        GeometryModel3D geometryModel3D2 = new GeometryModel3D(mesh, material2);
                        model3DGroup1.Children.Add(geometryModel3D2);
                    }
                }
            }
            if (cDisplayDisplaced)
            {
                foreach (Beam pbeam in pFem.cBeams)
                {
                    double beamRemainingCapacity;
                    // Tension-only beams use PercentOfTensionCompressionCapacity as given, while
                    // other beams clamp their stress ratio to the range 0 to 1. Either way, the
                    // percent below is rounded and clamped to 0..100, so 0.736 becomes 74.
                    if (pbeam.cTensionCompressionMode == Beam.TENSION_COMPRESSION_MODE.TENSION_ONLY)
                    {
                        double cTension = pbeam.cMaterial.cCapTension;
                        beamRemainingCapacity = pbeam.PercentOfTensionCompressionCapacity();
                    }
                    else
                    {
                        beamRemainingCapacity = (System.Math.Max(0, System.Math.Min(1, pbeam.PercentOfTotalAllowableStress())));
                    }
                    int ColoringPercent = (int)(System.Math.Max(0, System.Math.Min(100, System.Math.Round(beamRemainingCapacity * 100))));
                    System.Drawing.Color ptempColor = Colorizer.GetColorFromPercentZeroToHundred(ColoringPercent);
                    // Colorizer returns a GDI color, which is copied channel by channel into a WPF
                    // color for the brush.
                    System.Windows.Media.Color mycolor = System.Windows.Media.Color.FromArgb(ptempColor.A, ptempColor.R, ptempColor.G, ptempColor.B);
                    System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(mycolor);

                    DiffuseMaterial material1 = new DiffuseMaterial(brush);
                    double radius = cDisplacedDiameter / 2;
                    MeshGeometry3D mesh = mh.Cylinder(3, radius, radius, GetFinalPoint(pbeam.cNode1), GetFinalPoint(pbeam.cNode2), false);
                    GeometryModel3D geometryModel3D1 = new GeometryModel3D(mesh, material1);

                    model3DGroup1.Children.Add(geometryModel3D1);
                }
            }

            // Each arrow starts at the beam midpoint and points along the load, with a fixed
            // length of 45 whatever the magnitude. A global load of (0,0,-3) becomes view (0,-3,0)
            // with t = 3 and ends 45 below the midpoint. Loads with a magnitude of 0.001 or less
            // are skipped, which also avoids dividing by zero.
            if (cDisplayUniformLoads && pFem.cLoadCase.cBeamUniformLoads.Count > 0)
            {
                DiffuseMaterial material1 = new DiffuseMaterial(System.Windows.Media.Brushes.YellowGreen);
                foreach (LoadCase.BeamUniformLoad uniformLoad in pFem.cLoadCase.cBeamUniformLoads)
                {
                    Point3D cPoint;
                    Point3D cPoint2;
                    double t;
                    cPoint = GetCenterPoint(uniformLoad.cBeam);
                    cPoint2 = new Point3D(uniformLoad.cBeamUniformLoad_GlobalX, uniformLoad.cBeamUniformLoad_GlobalZ, uniformLoad.cBeamUniformLoad_GlobalY);
                    t = Math.Sqrt(Math.Pow(cPoint2.X, 2) + Math.Pow(cPoint2.Y, 2) + Math.Pow(cPoint2.Z, 2));
                    if (t > 0.001)
                    {
                        cPoint2.X = cPoint.X + (cPoint2.X / t) * 45;
                        cPoint2.Y = cPoint.Y + (cPoint2.Y / t) * 45;
                        cPoint2.Z = cPoint.Z + (cPoint2.Z / t) * 45;
                        MeshGeometry3D mesh = mh.Arrow(cPoint, cPoint2, 4, 0.65, 3);
                        GeometryModel3D geometryModel3D1 = new GeometryModel3D(mesh, material1);

                        model3DGroup1.Children.Add(geometryModel3D1);
                    }
                }
            }

            // Force arrows start at the undeformed node point and have a fixed length of 70;
            // forces with a magnitude of 0.1 or less draw nothing.
            if (cDisplayNodeLoads && pFem.cLoadCase.cNodeLoads.Count > 0)
            {
                DiffuseMaterial material1 = new DiffuseMaterial(System.Windows.Media.Brushes.ForestGreen);
                foreach (LoadCase.NodeLoad nodl in pFem.cLoadCase.cNodeLoads)
                {
                    Point3D cPoint;
                    Point3D cPoint2;
                    double t;
                    cPoint = GetOriginalPoint(nodl.cNode);
                    cPoint2 = new Point3D(nodl.cForceX, nodl.cForceZ, nodl.cForceY);
                    t = Math.Sqrt(Math.Pow(cPoint2.X, 2) + Math.Pow(cPoint2.Y, 2) + Math.Pow(cPoint2.Z, 2));
                    if (t > 0.1)
                    {
                        cPoint2.X = cPoint.X + cPoint2.X / t * 70;
                        cPoint2.Y = cPoint.Y + cPoint2.Y / t * 70;
                        cPoint2.Z = cPoint.Z + cPoint2.Z / t * 70;

                        MeshGeometry3D mesh = mh.Arrow(cPoint, cPoint2, 6, 0.6, 3);
                        GeometryModel3D geometryModel3D1 = new GeometryModel3D(mesh, material1);

                        model3DGroup1.Children.Add(geometryModel3D1);
                    }
                }
            }

            // Moment arrows are drawn only when there are node loads, use the moment components of
            // the same records, and have a fixed length of 50. Their start is moved 7 along view Z
            // (model Y) so they do not sit exactly on the force arrow.
            if (cDisplayNodeMoments && pFem.cLoadCase.cNodeLoads.Count > 0)
            {
                DiffuseMaterial material1 = new DiffuseMaterial(System.Windows.Media.Brushes.Turquoise);
                foreach (LoadCase.NodeLoad nodl in pFem.cLoadCase.cNodeLoads)
                {
                    Point3D cPoint;
                    Point3D cPoint2;
                    double t;
                    cPoint = GetOriginalPoint(nodl.cNode);
                    cPoint.Z -= 7;
                    cPoint2 = new Point3D(nodl.cMomentX, nodl.cMomentZ, nodl.cMomentY);
                    t = Math.Sqrt(Math.Pow(cPoint2.X, 2) + Math.Pow(cPoint2.Y, 2) + Math.Pow(cPoint2.Z, 2));
                    if (t > 0.1)
                    {
                        cPoint2.X = cPoint.X + cPoint2.X / t * 50;
                        cPoint2.Y = cPoint.Y + cPoint2.Y / t * 50;
                        cPoint2.Z = cPoint.Z + cPoint2.Z / t * 50;

                        MeshGeometry3D mesh = mh.Arrow(cPoint, cPoint2, 6, 0.6, 3);
                        GeometryModel3D geometryModel3D1 = new GeometryModel3D(mesh, material1);

                        model3DGroup1.Children.Add(geometryModel3D1);
                    }
                }
            }

            // All geometry goes into one group under a single visual, added after the two light
            // visuals.
            visual3D.Content = model3DGroup1;

            cViewport3D.Children.Add(visual3D);


            if (!cInitialized)
            {
                cElementHost.Child = cViewport3D;
                cElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            }

            cInitialized = true;
            if (pResetCamera)
            {
                ResetCameraPosition();
            }
        }

        /// <summary>
        /// Puts the camera level on the +X axis without changing the stored angle fields.
        /// GetVectorAngle(0,0,2000,0) returns 3PI/2 and the distance doubles to 4000, so the look
        /// direction is about (-4000, 0, 0): straight back toward the origin.
        /// </summary>
        public void NeutralCameraPosition()
        {
            try
            {
                ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
                TempCam.Transform = null;
                TempCam.Position = new Point3D(2000, 0, 0);
                var pos = TempCam.Position;
                double cA = GetVectorAngle(0, 0, pos.X, pos.Z);

                double cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(pos.Z, 2)) * 2;
                var pLookLoc = new Point3D(System.Math.Sin(cA) * cDistance, -Math.Sin(0) * cDistance, -Math.Cos(cA) * cDistance);
                var look = new Vector3D(pLookLoc.X, pLookLoc.Y, pLookLoc.Z);
                TempCam.LookDirection = look;
            }
            catch { }
        }
        /// <summary>
        /// Exceptions are swallowed, so a call before any camera exists does nothing.
        /// </summary>
        public void ResetCameraPosition()
        {
            try
            {
                ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
                cCameraAngle = 0.7863981633974483;
                cCameraTiltAngle = Math.PI / 16;
                var pos = TempCam.Position;
                // Worked example for the first camera at (2000, _, 2000): the distance is about
                // 2828.4 and sin(PI/16) of it about 551.8. With a floor of 0 and a height of 660,
                // the elevation becomes 330 + 551.8 = 881.8.
                double cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(TempCam.Position.Z, 2));
                double cDis = Math.Abs(Math.Sin(cCameraTiltAngle) * cDistance);
                cCameraElevation = cStructureFloor + (cStructureHeight / 2) + cDis;
                // Sizes the view to the structure: asin(660/2828.4) is about 13.5 degrees, and
                // multiplying by 1.8 gives a field of view of about 24.3 degrees.
                double cAngle = Math.Abs(Math.Asin(cStructureHeight / cDistance) * 180 / Math.PI);
                if (TempCam is PerspectiveCamera)
                    (TempCam as PerspectiveCamera).FieldOfView = cAngle * 1.8;
                cCameraPanAngle = 0;
                cCameraBirdseyeRotationAngle = 0;
                // Angle 0 places the camera on the +Z side at the new elevation and also
                // overwrites the cCameraAngle set above with 0.
                SetCameraPosition(0);
            }
            catch { }
        }

        /// <summary>
        /// Keeps the camera's horizontal distance from the vertical axis and swings it to an
        /// absolute angle. Angle 0 gives (0, elevation, d) and PI/2 gives (d, elevation, 0).
        /// </summary>
        public void SetCameraPosition(double angle)
        {
            ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;

            double cDistance;
            var pos = TempCam.Position;
            cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(TempCam.Position.Z, 2));

            cCameraAngle = angle;
            double cNewX = Math.Sin(cCameraAngle) * cDistance;
            double cNewZ = Math.Cos(cCameraAngle) * cDistance;

            double cNewY = cCameraElevation;

            TempCam.Position = new Point3D(cNewX, cNewY, cNewZ);
            SetCameraPanAndTilt();
        }
        /// <summary>
        /// Same placement as SetCameraPosition but relative: the angle and elevation deltas are
        /// added to the stored fields, so repeated drags accumulate.
        /// </summary>
        public void MoveCamera(double angle, double pDeltaElevation)
        {
            ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
            double cDistance;
            var pos = TempCam.Position;
            cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(TempCam.Position.Z, 2));

            cCameraAngle += angle;
            double cNewX = Math.Sin(cCameraAngle) * cDistance;
            double cNewZ = Math.Cos(cCameraAngle) * cDistance;
            cCameraElevation += pDeltaElevation;
            double cNewY = cCameraElevation;

            TempCam.Position = new Point3D(cNewX, cNewY, cNewZ);
            SetCameraPanAndTilt();
        }
        /// <summary>
        /// In orbit mode this uses x = -sin(angle)*d, so PI/2 lands at (-d, y, 0), the mirror of
        /// SetCameraPosition, and leaves cCameraAngle unchanged. In birds-eye mode the angle goes
        /// straight into a rotation that reads it as degrees.
        /// </summary>
        public void SetCameraAngle(double angle)
        { // this turns us in a circle around the center of the structure, maintaining the elevation.  
            ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
            if (cBirdsEye)
            {
                cCameraBirdseyeRotationAngle = angle;
                AxisAngleRotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), cCameraBirdseyeRotationAngle);
                TempCam.Transform = new RotateTransform3D(rotation, TempCam.Position);
            }
            else
            {
                double cDistance;
                var pos = TempCam.Position;
                cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(TempCam.Position.Z, 2));

                double cNewX = -Math.Sin(angle) * cDistance;
                double cNewZ = Math.Cos(angle) * cDistance;

                double cNewY = TempCam.Position.Y;
                TempCam.Position = new Point3D(cNewX, cNewY, cNewZ);
                SetCameraPanAndTilt();
            }

        }

        public void SetCameraPanAndTilt()
        {
            if (cBirdsEye)
            {
                // The tiny Z offsets keep the downward look direction from being exactly parallel
                // to the (0,1,0) up direction given to the camera in DisplayModel.
                ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;
                TempCam.Position = new Point3D(0, 2000, 0.001);
                TempCam.LookDirection = new Vector3D(0, -1, -0.001);
                AxisAngleRotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), cCameraBirdseyeRotationAngle);
                TempCam.Transform = new RotateTransform3D(rotation, TempCam.Position);
            }
            else
            {
                double cMaxPan = Math.PI / 4;
                double cMaxTilt = Math.PI / 3;
                if (cCameraTiltAngle > cMaxTilt) cCameraTiltAngle = cMaxTilt;
                // The lower tilt limit reuses cMaxPan, so tilt ranges from -PI/4 to PI/3.
                if (cCameraTiltAngle < -cMaxPan) cCameraTiltAngle = -cMaxPan;
                if (cCameraPanAngle > cMaxPan) cCameraPanAngle = cMaxPan;
                if (cCameraPanAngle < -cMaxPan) cCameraPanAngle = -cMaxPan;
                ProjectionCamera TempCam = (ProjectionCamera)cViewport3D.Camera;

                // Drops any birds-eye rotation left on the camera before the orbit look direction
                // is set.
                if (TempCam.Transform != null)
                {
                    TempCam.Transform = null;
                }
                var pos = TempCam.Position;
                // Bearing of the camera from the vertical axis. At (0, y, d) it is 0, and with no
                // pan or tilt the look direction comes out as (0, 0, -2d), back toward the axis.
                // Positive tilt makes its Y negative, so the camera looks down.
                double cA = GetVectorAngle(0, 0, pos.X, pos.Z);
                double cDistance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(pos.Z, 2)) * 2;
                var pLookLoc = new Point3D(System.Math.Sin(cCameraPanAngle + cA) * cDistance, -Math.Sin(cCameraTiltAngle) * cDistance, (-Math.Cos(cCameraPanAngle + cA) * cDistance));
                var look = new Vector3D(pLookLoc.X, pLookLoc.Y, pLookLoc.Z);
                TempCam.LookDirection = look;
            }

        }

        /// <summary>
        /// Swaps an exact zero for a tiny number so a division gives a huge finite result instead
        /// of infinity; every other value passes through unchanged.
        /// </summary>
        public static double legaldiv(double pValue)
        {
            if (pValue == 0)
            {
                return 0.00000000000000000000000001;
            }
            else
            {
                return pValue;
            }

        }
        /// <summary>
        /// Returns atan2(dx, -dy) folded into [0, 2PI), where dx = point_X - center_X and dy =
        /// -point_Y - center_Y, after the flip below. The result is 0 when dx is 0 and dy is
        /// negative, PI/2 when dx is positive and dy is 0, and PI when dx is 0 and dy is positive.
        /// For example, (0,0,2000,0) gives 3PI/2, and identical points give 0. In each branch that
        /// divides, the divisor is already nonzero.
        /// </summary>
        public static double GetVectorAngle(double point_X, double point_Y, double center_X, double center_Y)
        { // 0 to 2*pi

            double cAngle = 0;
            point_Y = -point_Y;
            if (point_X > center_X)
            {
                if (point_Y == center_Y)
                {
                    cAngle = PI2;
                }
                else if (point_Y < center_Y)
                {
                    cAngle = PI2 - System.Math.Atan((double)(center_Y - point_Y) / legaldiv(point_X - center_X));
                }
                else
                {
                    cAngle = PI2 + System.Math.Atan((point_Y - center_Y) / legaldiv(point_X - center_X));
                }
            }
            else if (point_X < center_X)
            {
                if (point_Y == center_Y)
                {
                    cAngle = -PI2 + 2 * Math.PI;
                }
                else if (point_Y < center_Y)
                {
                    cAngle = -PI2 + 2 * Math.PI + System.Math.Atan((center_Y - point_Y) / legaldiv(center_X - point_X));
                }
                else
                {
                    cAngle = -PI2 + 2 * Math.PI - System.Math.Atan((point_Y - center_Y) / legaldiv(center_X - point_X));
                }
            }
            else if (point_Y > center_Y)
            {
                cAngle = Math.PI;
            }
            else if (point_Y < center_Y)
            {
                cAngle = 0;
            }
            else
            {
                cAngle = 0;
            }
            while (cAngle < 0) // i do this simply because i don't want to be lazy and get this exactly right
            {
                cAngle += (2 * Math.PI);
            }
            while (cAngle >= 2 * Math.PI)
            {
                cAngle -= (2 * Math.PI);
            }
            return cAngle;

        }
        /// <summary>
        /// Removes lights as well as meshes, so a caller that clears has to rebuild the scene
        /// through DisplayModel.
        /// </summary>
        public void ClearMeshes()
        {
            if (cViewport3D != null)
            {
                cViewport3D.Children.Clear();

            }
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code creates it, so normally only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With AutoScaleMode None the control keeps its pixel size regardless of font or DPI
        /// scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "Fem3Dview";
            this.Size = new System.Drawing.Size(365, 398);
            this.ResumeLayout(false);
        }
    }
}
