/*
 * Shows a pole scene in 3D and turns mouse and keyboard gestures on it into selection, drag and
 * drop, camera rotation and coordinate edits. The WPF viewport is built in the constructor, but it
 * is only placed into the WinForms ElementHost by the first UpdateScene call, which also creates
 * the camera; every later call clears the viewport and rebuilds the lights and meshes from the
 * ground-line element given to SceneToRender. Hit tests run through callback methods that write
 * shared fields (cDragElement, cDragDropTarget, cDragEffect, cHitCoordinateZ), and each event
 * handler reads those fields right after VisualTreeHelper.HitTest returns. A press picks the
 * tracking mode, each move applies snapped steps, and the release rebuilds all displays once.
 * cOBRAVOMain must be assigned before a scene is set or the mouse handlers run, since most paths
 * use it without a null check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows;

namespace LanlaNex
{
    public partial class Pole3Dview : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance; when false, HitTestMeasure returns Continue
        /// at once and hovering never changes the cursor into a measurement readout.
        /// </summary>
        public static bool gUseMeasureCursor = true;
        /// <summary>
        /// Created in the constructor but attached to elementHost1 only at the end of the first
        /// UpdateScene; camera and mouse code cast its Camera to ProjectionCamera.
        /// </summary>
        public OBRAVOViewport3D cViewport3D;
        /// <summary>
        /// Owning main window, assigned from outside after construction; it supplies the inventory,
        /// menu check states, load info and the rebuild and undo calls used throughout.
        /// </summary>
        public OBRAVOMain cOBRAVOMain;
        /// <summary>
        /// Builds a cursor image that carries the height text computed in HitTestMeasure.
        /// </summary>
        private MeasureCursor cMeasureCursor = new MeasureCursor();
        /// <summary>
        /// Written by HitTestDragDrop on each callback; DragOver copies it into the drag event and
        /// Drop checks it before performing the drop.
        /// </summary>
        private System.Windows.DragDropEffects cDragEffect;
        /// <summary>
        /// Non-ground-line element under the drop point, set by HitTestDragDrop; the drag handlers
        /// null it both before and after each hit test so no stale target outlives one event.
        /// </summary>
        private OBRAVOElement cDragDropTarget;
        /// <summary>
        /// Scene point where the drop ray met the target mesh; its Y is the vertical value, since
        /// the cameras use (0, 1, 0) as their up direction.
        /// </summary>
        private System.Windows.Media.Media3D.Point3D cDropCoordinate;
        /// <summary>
        /// Y of the most recent mesh hit, written on mouse clicks (for every mesh, ground line
        /// included) and on drag hits over a valid target; exposed through HitCoordinateZ.
        /// </summary>
        private double cHitCoordinateZ;

        /// <summary>
        /// Element found under the cursor at mouse-down; non-null means a press on an element that
        /// may become a drag or a tracking operation.
        /// </summary>
        private OBRAVOElement cDragElement;
        /// <summary>
        /// Press position in viewport pixels; DoMouseMove starts a drag only after the cursor
        /// leaves a 5-pixel box around it.
        /// </summary>
        private System.Windows.Point cDragStartPositon = new System.Windows.Point(0, 0);

        /// <summary>
        /// Element whose coordinate is being changed by mouse tracking, set together with
        /// cTrackmode at mouse-down and cleared on release, wheel or button-up moves.
        /// </summary>
        private OBRAVOElement cTrackElement;
        /// <summary>
        /// Which coordinate the current drag edits; NONE means moves only update the measure cursor
        /// or start a drag.
        /// </summary>
        private TRACK_MODE cTrackmode;
        /// <summary>
        /// Last mouse position applied during tracking; DoMouseMove replaces it on every move so
        /// each step uses only the movement since the previous event.
        /// </summary>
        private System.Windows.Point cTrackPosition = new System.Windows.Point(0, 0);
        /// <summary>
        /// Sign multiplier, 1 or -1, for X and Y tracking so the Shift key can flip which way the
        /// value moves for the same mouse direction.
        /// </summary>
        private double cTrackDirection = 1;
        /// <summary>
        /// Set when any move changed a coordinate during the current press, so MouseUp rebuilds all
        /// displays once instead of on every step.
        /// </summary>
        private bool cTrackingOccurred;

        /// <summary>
        /// Root ground-line element that UpdateScene converts into meshes; while it is null,
        /// UpdateScene does nothing.
        /// </summary>
        private OBRAVOGroundLine cSceneToRender;
        /// <summary>
        /// False until the first UpdateScene finishes; decides between building a new camera and
        /// clearing old meshes, and whether CameraType replaces the camera at once.
        /// </summary>
        private bool cInitialized;
        /// <summary>
        /// Last render mode applied to the viewport's window; starting at true means the mode is
        /// changed only once the main window's menu check differs from it.
        /// </summary>
        private bool cUseHardwareAcceleration = true;

        /// <summary>
        /// Chooses which WPF camera class UpdateScene and CameraType create.
        /// </summary>
        public enum CAMERA_TYPE { PERSPECTIVE, ORTHOGRAPHIC };
        private CAMERA_TYPE cCameraType;

        /// <summary>
        /// X, Y and A follow horizontal mouse movement; Z follows vertical movement.
        /// </summary>
        private enum TRACK_MODE { NONE, X, Z, A, Y };

        /// <summary>
        /// Wires the viewport's WPF mouse and drag events to this control; the viewport is not
        /// shown yet, because elementHost1.Child stays null until the first UpdateScene.
        /// </summary>
        public Pole3Dview()
        {
            InitializeComponent();

            // The reset and projection buttons start hidden and are only shown later while the
            // compass is in bird's eye mode and the compass menu option is checked.
            this.resetCameraButton.Visible = false;
            this.projectionButtom.Visible = this.resetCameraButton.Visible;

            // Gives the compass a back reference so its own camera controls can reach this view.
            compass1.cParent = this;
            //
            cViewport3D = new OBRAVOViewport3D();
            cViewport3D.MouseDown += cViewport3D_MouseDown;
            cViewport3D.MouseMove += cViewport3D_MouseMove;
            cViewport3D.MouseUp += cViewport3D_MouseUp;
            cViewport3D.MouseWheel += cViewport3D_MouseWheel;
            cViewport3D.MouseLeave += cViewport3D_MouseLeave;

            elementHost1.BackColor = System.Drawing.Color.LightBlue;

            // Without AllowDrop, WPF does not raise DragEnter, DragOver or Drop on the viewport.
            cViewport3D.AllowDrop = true;
            cViewport3D.Drop += cViewport3D_Drop;
            cViewport3D.DragEnter += cViewport3D_DragEnter;
            cViewport3D.DragOver += cViewport3D_DragOver;
        }

        /// <summary>
        /// Shows or hides the "Preview Mode" banner placed across the top of the control.
        /// </summary>
        public bool PreviewWarningVisible
        {
            get
            {
                return previewWarningMessage.Visible;
            }
            set
            {
                previewWarningMessage.Visible = value;
            }
        }

        /// <summary>
        /// Leaving the viewport clears the flag that marks the inventory's current selection as
        /// coming from this view.
        /// </summary>
        private void cViewport3D_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (cOBRAVOMain != null && cOBRAVOMain.cInventory != null)
            {
                cOBRAVOMain.cInventory.cSelectionWasFrom3Dview = false;
            }
        }

        /// <summary>
        /// Removes every visual, lights included, which is why UpdateScene adds the lights again
        /// after clearing.
        /// </summary>
        public void ClearMeshes()
        {
            if (cViewport3D != null)
            {
                cViewport3D.Children.Clear();
            }
        }

        /// <summary>
        /// Vertical position of the last click or valid drag hit, in the scene's own units.
        /// </summary>
        public double HitCoordinateZ
        {
            get
            {
                return cHitCoordinateZ;
            }
        }

        /// <summary>
        /// Runs a point hit test under the cursor so HitTestDragDrop can pick a target and drop
        /// effect, then reports that effect to WPF. The target is cleared again afterwards, so only
        /// Drop, which repeats the hit test, acts on one.
        /// </summary>
        private void cViewport3D_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            cDragDropTarget = null;

            // Position relative to the viewport, the same space the point hit test uses.
            System.Windows.Point hitPoint = e.GetPosition(cViewport3D);
            System.Windows.Media.Media3D.Point3D p3d = new System.Windows.Media.Media3D.Point3D(hitPoint.X, hitPoint.Y, 0);
            System.Windows.Media.Media3D.Vector3D hitDirection = new System.Windows.Media.Media3D.Vector3D(hitPoint.X, hitPoint.Y, 10);

            PointHitTestParameters peramterPoints = new PointHitTestParameters(hitPoint);
            RayHitTestParameters parameterRay = new RayHitTestParameters(p3d, hitDirection);

            // WPF calls HitTestDragDrop for each 3D hit under the point until it returns Stop.
            VisualTreeHelper.HitTest(cViewport3D, null, new HitTestResultCallback(this.HitTestDragDrop), peramterPoints);

            // Marking the event handled keeps WPF from replacing this effect with its default.
            e.Effects = cDragEffect;
            e.Handled = true;
            cDragDropTarget = null;
        }

        /// <summary>
        /// Every drag starts with no effect; DragOver decides the allowed effect once the cursor is
        /// over a mesh.
        /// </summary>
        private void cViewport3D_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            e.Effects = System.Windows.DragDropEffects.None;
        }

        /// <summary>
        /// Repeats the DragOver hit test at the drop point and, when it found an element that
        /// accepts the dragged item, asks the inventory to perform the drop at the computed depth.
        /// </summary>
        private void cViewport3D_Drop(object sender, System.Windows.DragEventArgs e)
        {
            cDragDropTarget = null;

            System.Windows.Point hitPoint = e.GetPosition(cViewport3D);
            System.Windows.Media.Media3D.Point3D p3d = new System.Windows.Media.Media3D.Point3D(hitPoint.X, hitPoint.Y, 0);
            System.Windows.Media.Media3D.Vector3D hitDirection = new System.Windows.Media.Media3D.Vector3D(hitPoint.X, hitPoint.Y, 10);

            PointHitTestParameters peramterPoints = new PointHitTestParameters(hitPoint);
            RayHitTestParameters parameterRay = new RayHitTestParameters(p3d, hitDirection);

            VisualTreeHelper.HitTest(cViewport3D, null, new HitTestResultCallback(this.HitTestDragDrop), peramterPoints);
            // Both checks are needed: the callback leaves the target null when only the ground
            // line or nothing was hit, and the inventory may refuse the element with None.
            if (cDragEffect != System.Windows.DragDropEffects.None && cDragDropTarget != null)
            {
                // the z is the offset into the pole of the target (use the sideview Z not the topview Z).
                double pixelZPosition = 0;
                if (cDragDropTarget is OBRAVOPole)
                {
                    // For a pole the depth adds the setting depth to the hit height; for example a
                    // hit at Y 300 on a pole with SettingDepth 72 gives 372. Any other target gets
                    // 0.
                    pixelZPosition = cDropCoordinate.Y + (cDragDropTarget as OBRAVOPole).SettingDepth;
                }
                cOBRAVOMain.cInventory.PerformDrop(cDragDropTarget, pixelZPosition);
            }
            cDragDropTarget = null;
        }

        /// <summary>
        /// Callback for drag hit tests. The first ray hit on a mesh that belongs to an element
        /// other than the ground line sets the target, drop point, hit height and the inventory's
        /// drop effect, and stops the walk; ground-line and non-mesh hits return Continue so
        /// surfaces behind them are still tested.
        /// </summary>
        public System.Windows.Media.HitTestResultBehavior HitTestDragDrop(System.Windows.Media.HitTestResult rawresult)
        {
            // Reset on each call so a rejected hit never leaves the previous hit's target or
            // effect behind.
            cDragDropTarget = null;
            cDragEffect = System.Windows.DragDropEffects.None;

            System.Windows.Media.Media3D.RayHitTestResult rayResult = rawresult as System.Windows.Media.Media3D.RayHitTestResult;

            if (rayResult != null)
            {
                System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult rayMeshResult =
                    rayResult as System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult;

                if (rayMeshResult != null)
                {
                    System.Windows.Media.Media3D.GeometryModel3D gm = rayMeshResult.ModelHit as System.Windows.Media.Media3D.GeometryModel3D;
                    // Maps the WPF model that was hit back to the element tree under the current
                    // ground line; a null result means the mesh belongs to no element.
                    OBRAVOElement element = cOBRAVOMain.FindElementContainingHitGeometry(cOBRAVOMain.cCurrentGroundlineElement, gm);

                    if (element != null)
                    {
                        if (!(element is OBRAVOGroundLine))
                        {
                            cDragDropTarget = element;
                            cDropCoordinate = rayMeshResult.PointHit;
                            cHitCoordinateZ = cDropCoordinate.Y;
                            // Asks the inventory what drop effect this element allows for the item
                            // being dragged.
                            cDragEffect = (System.Windows.DragDropEffects)cOBRAVOMain.cInventory.GetDropEffect(element, true);
                            return System.Windows.Media.HitTestResultBehavior.Stop;
                        }
                    }
                }
            }
            cDragEffect = System.Windows.DragDropEffects.None;
            return System.Windows.Media.HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Callback for hover hit tests: on the first mesh hit belonging to an element other than
        /// the ground line, it shows the hit height as a cursor label, in metres with " M" or in
        /// feet with " ft" depending on the units convention, formatted to one decimal.
        /// </summary>
        public System.Windows.Media.HitTestResultBehavior HitTestMeasure(System.Windows.Media.HitTestResult rawresult)
        {
            if (gUseMeasureCursor)
            {
                System.Windows.Media.Media3D.RayHitTestResult rayResult = rawresult as System.Windows.Media.Media3D.RayHitTestResult;
                if (rayResult != null)
                {
                    System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult rayMeshResult =
                        rayResult as System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult;
                    if (rayMeshResult != null)
                    {
                        System.Windows.Media.Media3D.GeometryModel3D gm = rayMeshResult.ModelHit as System.Windows.Media.Media3D.GeometryModel3D;
                        OBRAVOElement element = cOBRAVOMain.FindElementContainingHitGeometry(cOBRAVOMain.cCurrentGroundlineElement, gm);

                        if (element != null)
                        {
                            if (!(element is OBRAVOGroundLine))
                            {
                                string measureText;
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    measureText = OBRAVOGridModel.Attribute.InchesToMeters(rayMeshResult.PointHit.Y).ToString("0.0") + " M";
                                }
                                else
                                {
                                    measureText = OBRAVOGridModel.Attribute.InchesToFeet(rayMeshResult.PointHit.Y).ToString("0.0") + " ft";
                                }

                                // Sets the WinForms cursor, not the WPF one, and stops so only the
                                // nearest qualifying hit is labelled.
                                Cursor.Current = cMeasureCursor.GetCursor(measureText);
                                return System.Windows.Media.HitTestResultBehavior.Stop;
                            }
                        }
                    }
                }
            }
            return System.Windows.Media.HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Callback for mouse-down hit tests. Records the hit height for any mesh, and for the
        /// first element other than the ground line selects it in the inventory (Shift extends the
        /// selection), marks the selection as made in this view, highlights it and stores it as
        /// cDragElement. Any exception stops the walk and leaves cDragElement as it was at the
        /// throw.
        /// </summary>
        public System.Windows.Media.HitTestResultBehavior HitTestMouseClick(System.Windows.Media.HitTestResult rawresult)
        {
            try
            {
                // Cleared on each callback so cDragElement is non-null after the hit test only
                // when a qualifying element was hit.
                cDragElement = null;

                System.Windows.Media.Media3D.RayHitTestResult rayResult = rawresult as System.Windows.Media.Media3D.RayHitTestResult;
                if (rayResult != null)
                {
                    System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult rayMeshResult =
                        rayResult as System.Windows.Media.Media3D.RayMeshGeometry3DHitTestResult;
                    if (rayMeshResult != null)
                    {
                        System.Windows.Media.Media3D.GeometryModel3D gm = rayMeshResult.ModelHit as System.Windows.Media.Media3D.GeometryModel3D;
                        cHitCoordinateZ = rayMeshResult.PointHit.Y;

                        OBRAVOElement element = cOBRAVOMain.FindElementContainingHitGeometry(cOBRAVOMain.cCurrentGroundlineElement, gm);
                        if (element != null)
                        {
                            if (!(element is OBRAVOGroundLine))
                            {
                                cDragElement = element;
                                // Shift held with other modifiers still counts, because only the
                                // Shift bit is tested.
                                bool extendedSelect = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                                cOBRAVOMain.cInventory.SelectElement(element, extendedSelect);
                                cOBRAVOMain.cInventory.cSelectionWasFrom3Dview = true;
                                cOBRAVOMain.HilightSelection();
                                return System.Windows.Media.HitTestResultBehavior.Stop;
                            }
                        }
                    }
                }

                return System.Windows.Media.HitTestResultBehavior.Continue;
            }
            catch
            {
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
        }

        /// <summary>
        /// Handles wheel events forwarded from the main window. The location is in main-window
        /// client coordinates, so it is converted to screen coordinates and compared with this
        /// control's bounds mapped to the screen; if it falls inside, any tracking or drag is
        /// cancelled and the wheel goes to the compass.
        /// </summary>
        public void ExternalMouseWheel(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if (this.RectangleToScreen(this.Bounds).Contains(cOBRAVOMain.PointToScreen(args.Location)))
            {
                cTrackmode = TRACK_MODE.NONE;
                cTrackElement = null;
                cDragElement = null;
                compass1.ExternalMouseWheel(sender, args);
            }
        }

        /// <summary>
        /// A wheel over the viewport cancels tracking and a pending drag before handing the event
        /// to the compass, so the element being tracked cannot keep changing while the view moves.
        /// </summary>
        private void cViewport3D_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs args)
        {
            cTrackmode = TRACK_MODE.NONE;
            cTrackElement = null;
            cDragElement = null;
            compass1.ExternalMouseWheel(sender, args);
        }

        /// <summary>
        /// Decides what a press starts. With nothing hit: Ctrl+right click opens the view's popup
        /// menu, and any other press starts trackball rotation through the compass. With an element
        /// hit: held letter keys pick a tracking mode, V/Z vertical, A angle, X/H/G along X and O/Y
        /// along Y for nodes only; with no key held, a right click opens the element's context menu
        /// and a left press may later become a drag.
        /// </summary>
        private void cViewport3D_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // Determine the pixel location of the mouse
            cTrackingOccurred = false;
            cDragElement = null;
            cTrackElement = null;
            cTrackmode = TRACK_MODE.NONE;

            // A middle-button press only resets state; nothing is selected and no tracking starts.
            if (args.MiddleButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                return;
            }

            System.Windows.Point hitPoint = args.GetPosition(cViewport3D);

            System.Windows.Media.Media3D.Point3D p3d = new System.Windows.Media.Media3D.Point3D(hitPoint.X, hitPoint.Y, 0);
            System.Windows.Media.Media3D.Vector3D hitDirection = new System.Windows.Media.Media3D.Vector3D(hitPoint.X, hitPoint.Y, 10);

            PointHitTestParameters peramterPoints = new PointHitTestParameters(hitPoint);
            RayHitTestParameters parameterRay = new RayHitTestParameters(p3d, hitDirection);

            // The callback sets cDragElement, which chooses the branch below.
            VisualTreeHelper.HitTest(cViewport3D, null, new HitTestResultCallback(this.HitTestMouseClick), peramterPoints);

            if (cDragElement == null)
            {
                // The Ctrl test uses equality, so Ctrl together with another modifier falls
                // through to camera rotation instead of the menu.
                if (Control.ModifierKeys == Keys.Control && args.RightButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    args.Handled = true;
                    OBRAVOPopupMenu popupMenu = new OBRAVOPopupMenu();
                    popupMenu.AppendString(100, "&Save 3D View to File");
                    popupMenu.AppendString(200, "&Copy 3D View to Clipboard");
                    popupMenu.AppendString(300, "&Print 3D View");
                    popupMenu.AppendSeparator();
                    popupMenu.AppendString(400, "Toggle &Bird's Eye View");
                    popupMenu.AppendString(500, "&Reset Camera Position");
                    popupMenu.AppendSeparator();
                    popupMenu.AppendString(0, "&Cancel");
                    System.Drawing.Point pnt = Cursor.Position;
                    // Returns the id of the chosen item; Cancel and closing the menu return 0,
                    // which matches no case below and does nothing.
                    int rc = popupMenu.TrackPopupMenu(pnt, this.ParentForm);
                    popupMenu.DestroyMenu();
                    switch (rc)
                    {
                        case 100:
                            cOBRAVOMain.save3DViewToFileToolStripMenuItem_Click(this, new EventArgs());
                            break;
                        case 200:
                            cOBRAVOMain.clipboardToolStripMenuItem_Click(this, new EventArgs());
                            break;
                        case 300:
                            cOBRAVOMain.print3DViewToolStripMenuItem_Click(this, new EventArgs());
                            break;
                        case 400:
                            cOBRAVOMain.birdsEyeViewToolStripMenuItem_Click(this, new EventArgs());
                            break;
                        case 500:
                            cOBRAVOMain.resetToolStripMenuItem_Click(this, new EventArgs());
                            break;
                    }
                    return;
                }
                else
                {
                    // A synthetic event with no button and a zero position starts the compass
                    // trackball; the StartTracking calls that follow tell it which button is
                    // really down.
                    compass1.TrackerBall_MouseDown(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));

                    // But we need to maintain left/right
                    if (args.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                    {
                        compass1.StartTrackingLeft();
                    }
                    else if (args.RightButton == System.Windows.Input.MouseButtonState.Pressed)
                    {
                        compass1.StartTrackingRight();
                    }

                    return;
                }
            }
            else
            {
                // Key checks run in order V/Z, then A, then X/H/G, then O/Y, so when keys from two
                // groups are held the earlier group wins.
                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.V) ||
                    System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Z))
                {
                    // Vertical moves are allowed for elements mounted directly on a pole, for guy
                    // braces and for nodes; any other element shows a No cursor and nothing is
                    // tracked.
                    if (cDragElement.Parent is OBRAVOPole
                        || cDragElement is OBRAVOGuyBrace
                        || cDragElement is OBRAVONode)
                    {
                        // When the main window refuses the edit, none of the branches return and
                        // the method simply ends with no tracking mode set.
                        if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, cDragElement, "CoordinateZ"))
                        {
                            cTrackmode = TRACK_MODE.Z;
                            cTrackElement = cDragElement;
                            cTrackPosition = hitPoint;
                            // The undo snapshot is taken once at the press, before any move
                            // changes the value, so one undo reverses the whole drag.
                            cOBRAVOMain.SnapForUndo("3D Tracking Z", cTrackElement);
                            cViewport3D.Cursor = System.Windows.Input.Cursors.ScrollNS;
                            return;
                        }
                    }
                    else
                    {
                        cViewport3D.Cursor = System.Windows.Input.Cursors.No;
                        return;
                    }
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.A))
                {
                    // Rotation is allowed for pole-mounted elements, insulators, generic
                    // equipment, and spans that are not inside a span bundle.
                    if (cDragElement.Parent is OBRAVOPole
                        || cDragElement is OBRAVOInsulator
                        || cDragElement is OBRAVOGenericEquipment
                        || (cDragElement is OBRAVOSpan && !(cDragElement.Parent is OBRAVOSpanBundle)))
                    {
                        if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, cDragElement, "CoordinateA"))
                        {
                            cTrackmode = TRACK_MODE.A;
                            cTrackElement = cDragElement;
                            cTrackPosition = hitPoint;
                            cOBRAVOMain.SnapForUndo("3D Tracking A", cTrackElement);
                            cViewport3D.Cursor = System.Windows.Input.Cursors.SizeWE;
                            return;
                        }
                    }
                    else
                    {
                        cViewport3D.Cursor = System.Windows.Input.Cursors.No;
                        return;
                    }
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.X)
                    || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.H)
                    || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.G))
                {
                    // Moves along X are allowed for elements mounted on a pole or a cross arm, and
                    // for nodes.
                    if (cDragElement.Parent is OBRAVOPole
                        || cDragElement.Parent is OBRAVOCrossArm
                        || cDragElement is OBRAVONode)
                    {
                        if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, cDragElement, "CoordinateX"))
                        {
                            // H or X lets LeftShift choose the direction: with Shift the value
                            // grows when the mouse moves left, without it the value grows when the
                            // mouse moves right. G alone always uses +1, so the value grows when
                            // the mouse moves left.
                            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.H) ||
                                System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.X))
                            {
                                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
                                {
                                    cTrackDirection = 1;
                                }
                                else
                                {
                                    cTrackDirection = -1;
                                }
                                cViewport3D.Cursor = System.Windows.Input.Cursors.ScrollW;
                            }
                            else
                            {
                                cTrackDirection = 1;
                                cViewport3D.Cursor = System.Windows.Input.Cursors.ScrollE;
                            }
                            cTrackmode = TRACK_MODE.X;
                            cTrackElement = cDragElement;
                            cTrackPosition = hitPoint;
                            cOBRAVOMain.SnapForUndo("3D Tracking X", cTrackElement);
                            return;
                        }
                    }
                    else
                    {
                        cViewport3D.Cursor = System.Windows.Input.Cursors.No;
                        return;
                    }
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.O)
                    || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Y))
                {
                    // Only nodes may change their Y coordinate from this view.
                    if (cDragElement is OBRAVONode)
                    {
                        if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, cDragElement, "CoordinateY"))
                        {
                            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.O) ||
                                System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Y))
                            {
                                // LeftShift gives +1, otherwise -1, with the same meaning for
                                // mouse direction as in the X branch.
                                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
                                {
                                    cTrackDirection = 1;
                                }
                                else
                                {
                                    cTrackDirection = -1;
                                }
                                cViewport3D.Cursor = System.Windows.Input.Cursors.ScrollW;
                            }
                            else
                            {
                                cTrackDirection = 1;
                                cViewport3D.Cursor = System.Windows.Input.Cursors.ScrollE;
                            }
                            cTrackmode = TRACK_MODE.Y;
                            cTrackElement = cDragElement;
                            cTrackPosition = hitPoint;
                            cOBRAVOMain.SnapForUndo("3D Tracking Y", cTrackElement);
                            return;
                        }
                    }
                    else
                    {
                        cViewport3D.Cursor = System.Windows.Input.Cursors.No;
                        return;
                    }
                }
                else
                {
                    // No tracking key is held, so the press only records where a possible drag
                    // began.
                    cDragStartPositon = hitPoint;
                    if (args.RightButton == System.Windows.Input.MouseButtonState.Pressed)
                    {
                        // After the context menu closes, the inventory buttons are refreshed, and
                        // cDragElement is cleared so the next mouse move cannot start a drag from
                        // this right click.
                        cOBRAVOMain.cInventory.DoMenu(cDragElement, OBRAVOInventoryForm.MENU_MODE.CONTEXT, this, Cursor.Position);
                        cOBRAVOMain.cInventory.UpdateButtons();
                        cDragElement = null;
                    }
                }
            }
        }

        /// <summary>
        /// Ends any tracking or pending drag and restores both cursors; the full display rebuild
        /// and idle timer kick happen only if a coordinate actually changed during the press.
        /// </summary>
        private void cViewport3D_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            cTrackmode = TRACK_MODE.NONE;
            cTrackElement = null;
            cDragElement = null;
            cViewport3D.Cursor = null;

            System.Windows.Forms.Cursor.Current = Cursors.Default;

            if (cTrackingOccurred)
            {
                cOBRAVOMain.RebuildAllDisplays();
                cOBRAVOMain.KickIdleTimer();
            }
            cTrackingOccurred = false;
        }

        /// <summary>
        /// Handles moves forwarded from the main window: if the cursor lies over this control, its
        /// position is converted into elementHost1 client coordinates, which the viewport docked
        /// inside the host shares, and handled like a native move. Only an exact Left button value
        /// counts as pressed.
        /// </summary>
        public void ExternalMouseMove(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if (this.RectangleToScreen(this.Bounds).Contains(cOBRAVOMain.PointToScreen(args.Location)))
            {
                bool leftPressed = (args.Button == System.Windows.Forms.MouseButtons.Left);
                System.Drawing.Point hostPoint = elementHost1.PointToClient(cOBRAVOMain.PointToScreen(args.Location));
                System.Windows.Point mousePosition = new System.Windows.Point(hostPoint.X, hostPoint.Y);
                DoMouseMove(leftPressed, mousePosition);
            }
        }

        /// <summary>
        /// Native viewport moves take their position straight from WPF relative to the viewport.
        /// </summary>
        private void cViewport3D_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bool leftPressed = (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed);
            System.Windows.Point mousePosition = e.GetPosition(cViewport3D);
            DoMouseMove(leftPressed, mousePosition);
        }

        /// <summary>
        /// Shared move logic. Releasing the left button cancels tracking and drags. With no element
        /// pressed and no tracking key held, it hover-tests for the measure cursor. While tracking,
        /// it turns the movement since the last event into a snapped step for the chosen
        /// coordinate. Otherwise, once a pressed element moves more than 5 pixels with no blocking
        /// key held, it starts a WinForms drag. Exceptions are logged rather than passed back to
        /// the input system.
        /// </summary>
        private void DoMouseMove(bool leftPressed, System.Windows.Point mouseposition)
        {
            try
            {
                if (!leftPressed)
                {
                    cTrackmode = TRACK_MODE.NONE;
                    cTrackElement = null;
                    cDragElement = null;
                }

                // Any held tracking key skips the hover test, so the measure cursor does not
                // replace the tracking cursor set at mouse-down.
                if (cDragElement == null
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.V)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.A)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.G)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.O)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.X)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Y)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Z)
                    && !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.H))
                {
                    cTrackmode = TRACK_MODE.NONE;
                    cTrackElement = null;
                    cDragElement = null;

                    System.Windows.Media.Media3D.Point3D p3d = new System.Windows.Media.Media3D.Point3D(mouseposition.X, mouseposition.Y, 0);
                    System.Windows.Media.Media3D.Vector3D hitDirection = new System.Windows.Media.Media3D.Vector3D(mouseposition.X, mouseposition.Y, 10);

                    PointHitTestParameters peramterPoints = new PointHitTestParameters(mouseposition);
                    RayHitTestParameters parameterRay = new RayHitTestParameters(p3d, hitDirection);

                    VisualTreeHelper.HitTest(cViewport3D, null, new HitTestResultCallback(this.HitTestMeasure), peramterPoints);
                }

                // cDragElement is cleared once tracking is active, so a tracking drag can never
                // also turn into a drag and drop.
                if (cTrackmode != TRACK_MODE.NONE && cTrackElement != null)
                {
                    cDragElement = null;
                    switch (cTrackmode)
                    {
                        case TRACK_MODE.X:
                            if (mouseposition.X != cTrackPosition.X)
                            {
                                // Moving left gives a positive distance. For example 4 px left
                                // with a 45 degree field of view gives 4 × 2.25 = 9; with
                                // direction -1 that is -9, which NormalizeTrackingDistInches snaps
                                // to -12 inches in imperial units.
                                double dragDistancePx = cTrackPosition.X - mouseposition.X;

                                string valueName = "CoordinateX";
                                // Elements whose data lacks the coordinate are left untouched, and
                                // cTrackingOccurred stays false for them.
                                if (cTrackElement.Data.ContainsKey(valueName))
                                {
                                    double newX = cTrackElement.GetValueDouble(valueName);
                                    newX += NormalizeTrackingDistInches(dragDistancePx * TrackerZoomDeltaAdjust() * cTrackDirection);
                                    cTrackElement.SetValue(valueName, newX);
                                    // The value is set first and then constrained, so the
                                    // element's own limits can clip the snapped step.
                                    cTrackElement.ConstrainCoordinates(valueName);
                                    cOBRAVOMain.TrackingHasChanged(cTrackElement, valueName);
                                    cTrackingOccurred = true;
                                }
                            }
                            break;
                        case TRACK_MODE.Y:
                            if (mouseposition.X != cTrackPosition.X)
                            {
                                double dragDistancePx = cTrackPosition.X - mouseposition.X;

                                string valueName = "CoordinateY";
                                // Checks that Y tracking is used only on nodes, matching the
                                // node-only rule at mouse-down.
                                OBRAVOMain.DebugAssert(cTrackElement is OBRAVONode, "Assert Fails", "DoMouseMove", 565);
                                if (cTrackElement.Data.ContainsKey(valueName))
                                {
                                    double newX = cTrackElement.GetValueDouble(valueName);
                                    newX += NormalizeTrackingDistInches(dragDistancePx * TrackerZoomDeltaAdjust() * cTrackDirection);
                                    cTrackElement.SetValue(valueName, newX);
                                    cTrackElement.ConstrainCoordinates(valueName);
                                    cOBRAVOMain.TrackingHasChanged(cTrackElement, valueName);
                                    cTrackingOccurred = true;
                                }
                            }
                            break;
                        case TRACK_MODE.Z:
                            if (mouseposition.Y != cTrackPosition.Y)
                            {
                                // Screen Y grows downward, so moving up gives a positive distance
                                // and raises the value. For example 2 px up with a 45 degree field
                                // of view gives 4.5, which NormalizeTrackingDistFeet raises to its
                                // minimum of 6 inches.
                                double dragDistancePx = cTrackPosition.Y - mouseposition.Y;

                                string valueName = "CoordinateZ";
                                if (cTrackElement.Data.ContainsKey(valueName))
                                {
                                    double newZ = cTrackElement.GetValueDouble(valueName);
                                    // No direction multiplier is used here; vertical tracking
                                    // always follows the mouse.
                                    newZ += NormalizeTrackingDistFeet(dragDistancePx * TrackerZoomDeltaAdjust());
                                    cTrackElement.SetValue(valueName, newZ);
                                    cTrackElement.ConstrainCoordinates(valueName);
                                    cOBRAVOMain.TrackingHasChanged(cTrackElement, valueName);
                                    cTrackingOccurred = true;
                                }
                            }
                            break;
                        case TRACK_MODE.A:
                            if (mouseposition.X != cTrackPosition.X)
                            {
                                // Each pixel counts as one degree before rounding, so a 3 px move
                                // to the left adds 3 degrees, converted to radians below; the zoom
                                // factor does not apply to angles.
                                double dragDistanceRad = NormalizeTrackingAngle(cTrackPosition.X - mouseposition.X);
                                dragDistanceRad *= LoadAnalysisConstants.DEGREES_TO_RADIANS;

                                string valueName = "CoordinateA";
                                if (cTrackElement.Data.ContainsKey(valueName))
                                {
                                    double newX = cTrackElement.GetValueDouble(valueName);
                                    newX += dragDistanceRad;

                                    // With Ctrl held, the children's absolute rotations are saved
                                    // before the angle changes and restored afterwards; without
                                    // Ctrl the new angle is simply set and constrained.
                                    if ((Control.ModifierKeys & Keys.Control) != 0)
                                    {
                                        cTrackElement.SaveAbsoluteChildRotations();
                                        cTrackElement.SetValue(valueName, newX);
                                        cTrackElement.ConstrainCoordinates(valueName);
                                        cTrackElement.RestoreAbsoluteChildRotations();
                                    }
                                    else
                                    {
                                        cTrackElement.SetValue(valueName, newX);
                                        cTrackElement.ConstrainCoordinates(valueName);
                                    }
                                    cOBRAVOMain.TrackingHasChanged(cTrackElement, valueName);
                                    cTrackingOccurred = true;
                                }
                            }
                            break;
                    }
                    // Updated even when the mouse moved only on the other axis, so each step
                    // measures from the latest event rather than from the press.
                    cTrackPosition = mouseposition;
                }
                else if (cDragElement != null)
                {
                    // check for drag operation min distance moved
                    if (Math.Abs(mouseposition.X - cDragStartPositon.X) > 5 || Math.Abs(mouseposition.Y - cDragStartPositon.Y) > 5)
                    {
                        // V, A, G, O and H block the drag. X, Y and Z are not in this list, but
                        // they already stop cDragElement from reaching this branch, because the
                        // hover branch above and the tracking set-up clear it.
                        if (!System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.V) &&
                            !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.A) &&
                            !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.G) &&
                            !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.O) &&
                            !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.H))
                        {
                            // cDragElement is cleared before DoDragDrop, which blocks until the
                            // drop ends, so moves arriving during the drag cannot start it a
                            // second time. The element travels in OBRAVOMain.gDraggingElement;
                            // the data object carries only its display name.
                            OBRAVOMain.gDraggingElement = cDragElement;
                            cDragElement = null;
                            this.DoDragDrop(OBRAVOMain.gDraggingElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY), System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Link);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Rounds to the nearest whole degree using Math.Round's default to-even rule, so 2.5
        /// becomes 2 and 3.5 becomes 4.
        /// </summary>
        private double NormalizeTrackingAngle(double pDegrees)
        {
            return Math.Round(pDegrees);
        }

        /// <summary>
        /// Snaps a signed length to fixed steps while keeping its sign. Imperial: under 3 inches
        /// becomes 3, under 9 becomes 6, under 17 becomes 12, and larger lengths drop to a whole
        /// multiple of 12, so 30 becomes 24. Metric works in centimetres with steps 2.5, 5 and 10,
        /// so 27 cm becomes 20 cm. An input of exactly 0 returns 0, because Math.Sign(0) is 0.
        /// </summary>
        private double NormalizeTrackingDistInches(double pInches)
        {
            int sign = Math.Sign(pInches);
            double mag = Math.Abs(pInches);

            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // value in Centimeters rounding to 2.5, 5 or 10 cm
                mag = OBRAVOGridModel.Attribute.InchesToCentimeters(mag);

                if (mag < 3)
                {
                    mag = 2.5;
                }
                else if (mag < 8)
                {
                    mag = 5;
                }
                else if (mag < 13)
                {
                    mag = 10;
                }
                else
                {
                    // The cast to int truncates, so the step rounds down to a whole 10 cm, never
                    // up.
                    mag = ((int)(mag / 10)) * 10;
                }
                mag = OBRAVOGridModel.Attribute.CentimetersToInches(mag);
            }
            else
            {
                // value in inches rounding to 3, 6 or 12
                if (mag < 3)
                {
                    mag = 3;
                }
                else if (mag < 9)
                {
                    mag = 6;
                }
                else if (mag < 17)
                {
                    mag = 12;
                }
                else
                {
                    mag = ((int)(mag / 12)) * 12;
                }
            }
            return mag * sign;
        }

        /// <summary>
        /// Same snapping as NormalizeTrackingDistInches but with a larger minimum step: 6 inches or
        /// 5 cm. Under 9 inches becomes 6, under 17 becomes 12, and more drops to a multiple of 12;
        /// metric uses 5, 10, then whole tens of centimetres. The input and result are in inches
        /// despite the method name, and 0 still returns 0.
        /// </summary>
        private double NormalizeTrackingDistFeet(double pInches)
        {
            int sign = Math.Sign(pInches);
            double mag = Math.Abs(pInches);

            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // value in Centimeters rounding to 5 or 10 cm
                mag = OBRAVOGridModel.Attribute.InchesToCentimeters(mag);

                if (mag < 8)
                {
                    mag = 5;
                }
                else if (mag < 13)
                {
                    mag = 10;
                }
                else
                {
                    mag = ((int)(mag / 10)) * 10;
                }
                mag = OBRAVOGridModel.Attribute.CentimetersToInches(mag);
            }
            else
            {
                // value in inches rounding to 6 or 12
                if (mag < 9)
                {
                    mag = 6;
                }
                else if (mag < 17)
                {
                    mag = 12;
                }
                else
                {
                    mag = ((int)(mag / 12)) * 12;
                }
            }
            return mag * sign;
        }

        /// <summary>
        /// Scales pixel movement by the current zoom so one pixel covers more distance when zoomed
        /// out. A perspective field of view of 45 gives 2.25, and an orthographic width of 2400
        /// gives 120, which makes orthographic steps much larger per pixel.
        /// </summary>
        private double TrackerZoomDeltaAdjust()
        {
            System.Windows.Media.Media3D.ProjectionCamera cam = (System.Windows.Media.Media3D.ProjectionCamera)cViewport3D.Camera;
            if (cam is System.Windows.Media.Media3D.PerspectiveCamera)
            {
                return (cam as System.Windows.Media.Media3D.PerspectiveCamera).FieldOfView / 20;
            }
            else
            {
                return (cam as System.Windows.Media.Media3D.OrthographicCamera).Width / 20;
            }
        }

        /// <summary>
        /// Clears any camera transform and places the camera at (2000, 0, 0). It then builds a look
        /// direction from the angle GetVectorAngle reports for that point and a distance of twice
        /// its horizontal radius, here 4000, with zero Y so the view stays level. The position is
        /// not changed again afterwards.
        /// </summary>
        public void NeutralCameraPosition()
        {
            try
            {
                System.Windows.Media.Media3D.ProjectionCamera cam = (System.Windows.Media.Media3D.ProjectionCamera)cViewport3D.Camera;
                cam.Transform = null;
                cam.Position = new System.Windows.Media.Media3D.Point3D(2000, 0, 0);
                System.Windows.Media.Media3D.Point3D camLocationPt = cam.Position;
                double angle = LoadComponent.GetVectorAngle(0, 0, camLocationPt.X, camLocationPt.Z);
                double distance = Math.Sqrt(Math.Pow(camLocationPt.X, 2) + Math.Pow(camLocationPt.Z, 2)) * 2;
                System.Windows.Media.Media3D.Point3D p3dNewPosition = new System.Windows.Media.Media3D.Point3D((Math.Sin(angle) * distance), -Math.Sin(0) * distance, -Math.Cos(angle) * distance);
                System.Windows.Media.Media3D.Vector3D lookAtVector = new System.Windows.Media.Media3D.Vector3D(p3dNewPosition.X, p3dNewPosition.Y, p3dNewPosition.Z);
                cam.LookDirection = lookAtVector;
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Leaves bird's eye mode and returns the camera to (2000, 500, 2000) with a 45 degree
        /// field of view, or a 2400 wide orthographic view, then lets the compass reset its own
        /// state and camera angles to zero. The look direction is left for the compass calls to
        /// set.
        /// </summary>
        public void ResetCameraPosition()
        {
            try
            {
                compass1.cBirdsEye = false;
                this.resetCameraButton.Visible = false;
                this.projectionButtom.Visible = this.resetCameraButton.Visible;
                System.Windows.Media.Media3D.ProjectionCamera cam = (System.Windows.Media.Media3D.ProjectionCamera)cViewport3D.Camera;
                double start = 2000;

                cam.Position = new System.Windows.Media.Media3D.Point3D(start, 500, start);
                if (cam is System.Windows.Media.Media3D.PerspectiveCamera)
                {
                    ((System.Windows.Media.Media3D.PerspectiveCamera)cam).FieldOfView = 45;
                }
                else
                {
                    ((System.Windows.Media.Media3D.OrthographicCamera)cam).Width = 2400;
                }
                compass1.ResetCameraPosition();
                compass1.SetCameraPosition(0, 0);
                this.resetCameraButton.Visible = false;
                this.projectionButtom.Visible = this.resetCameraButton.Visible;
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Asks the compass to turn the view by 10 degrees, passed in radians as about 0.1745.
        /// </summary>
        public void Spin()
        {
            try
            {
                double start = 10 * System.Math.PI / 180;
                compass1.Spin(start);
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Switches the compass into bird's eye mode and sets a 46 degree field of view, or a 1860
        /// wide orthographic view. For a perspective camera the compass is reset before the field
        /// of view is set; for an orthographic camera the width is set first.
        /// </summary>
        public void ShowBirdsEye()
        {
            try
            {
                compass1.cBirdsEye = true;
                System.Windows.Media.Media3D.ProjectionCamera cam = (System.Windows.Media.Media3D.ProjectionCamera)cViewport3D.Camera;
                if (cam is System.Windows.Media.Media3D.PerspectiveCamera)
                {
                    compass1.ResetCameraPosition();
                    compass1.SetCameraPosition(0, 0);
                    ((System.Windows.Media.Media3D.PerspectiveCamera)cam).FieldOfView = 46;
                }
                else
                {
                    ((System.Windows.Media.Media3D.OrthographicCamera)cam).Width = 1860;
                    compass1.ResetCameraPosition();
                    compass1.SetCameraPosition(0, 0);
                }
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Setting the scene rebuilds the view at once in screen mode, so cOBRAVOMain must already
        /// be assigned.
        /// </summary>
        public OBRAVOGroundLine SceneToRender
        {
            set
            {
                cSceneToRender = value;
                UpdateScene(false);
            }
        }
        /// <summary>
        /// Before the first UpdateScene this only records the choice. Afterwards it replaces the
        /// camera with a new one of the chosen type at (2000, 500, 2000) looking back toward the
        /// origin, where the 50 is a field of view for perspective and a width for orthographic,
        /// and then resets the camera, which overrides those values with 45 or 2400. Scene meshes
        /// are not rebuilt.
        /// </summary>
        public CAMERA_TYPE CameraType
        {
            get
            {
                return cCameraType;
            }
            set
            {
                cCameraType = value;

                if (this.cInitialized)
                {
                    // ResetCameraPosition turns bird's eye off, so the earlier state is kept here
                    // to restore it afterwards.
                    bool resetBirdsEye = compass1.cBirdsEye;
                    double start = 2000;

                    if (cCameraType == CAMERA_TYPE.PERSPECTIVE)
                    {
                        cViewport3D.Camera = new System.Windows.Media.Media3D.PerspectiveCamera(
                            new System.Windows.Media.Media3D.Point3D(start, 500, start),
                            new System.Windows.Media.Media3D.Vector3D(-start, 100, -start),
                            new System.Windows.Media.Media3D.Vector3D(0, 1, 0),
                            50);
                    }
                    else
                    {
                        cViewport3D.Camera = new System.Windows.Media.Media3D.OrthographicCamera(
                            new System.Windows.Media.Media3D.Point3D(start, 500, start),
                            new System.Windows.Media.Media3D.Vector3D(-start, 100, -start),
                            new System.Windows.Media.Media3D.Vector3D(0, 1, 0),
                            50);
                    }
                    this.ResetCameraPosition();
                    if (resetBirdsEye)
                    {
                        this.ShowBirdsEye();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every visual in the viewport from cSceneToRender. pPrintingOrSaving true gives
        /// the output version: deflection and sweep overlays are left out, the compass mesh gets
        /// transEnabled false, element labels and the reference-height text are skipped, and the
        /// deflection label is drawn. The order matters: the lights go in first, then meshes are
        /// added to one Model3DGroup that is attached last, and on the first call the viewport is
        /// placed into the host.
        /// </summary>
        public void UpdateScene(bool pPrintingOrSaving)
        {
            bool transEnabled = !pPrintingOrSaving;

            // With no scene assigned, nothing is cleared or built, not even the camera.
            if (cSceneToRender == null)
            {
                return;
            }
            // The static flag is reset on every call, so it only stays on while the current
            // environment's SimpleRendering value says so.
            OBRAVOElement.SimpleRendering = false;
            if (cOBRAVOMain != null && cOBRAVOMain.CurrentPoleLoadInfo != null && cOBRAVOMain.CurrentPoleLoadInfo.cLAC != null
                && cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cEnvironment != null)
            {
                OBRAVOElement.SimpleRendering = cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cEnvironment.GetValueBoolean("SimpleRendering");
            }
            try
            {
                if (cOBRAVOMain != null && cOBRAVOMain.CurrentPoleLoadInfo != null && cOBRAVOMain.CurrentPoleLoadInfo.cLAC != null
                    && cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cEnvironment != null)
                {
                    // Turns the percentage into a fraction of what remains: a value of 80 gives
                    // (100 - 80) / 100 = 0.2. A failure is logged and leaves the previous
                    // threshold in place.
                    OBRAVOSpan.gSpanCapacityThreshold = (100 - cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cEnvironment.GetValueDouble("Span Cap Thresh")) / 100;
                }
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }

            // Grey at half alpha (A 128, each colour channel 0x90), used as the ambient light
            // below.
            System.Windows.Media.Color darkPurple = new System.Windows.Media.Color();
            darkPurple.A = 128;
            darkPurple.R = 0x90;
            darkPurple.G = 0x90;
            darkPurple.B = 0x90;

            // On the first call, the camera is created and positioned, and there is nothing to
            // clear yet. On later calls the camera is kept, so the user's view survives the
            // rebuild, and only the visuals are cleared.
            if (cInitialized == false)
            {
                double start = 2000;

                if (cCameraType == CAMERA_TYPE.PERSPECTIVE)
                {
                    cViewport3D.Camera = new System.Windows.Media.Media3D.PerspectiveCamera(
                        new System.Windows.Media.Media3D.Point3D(start, 500, start),
                        new System.Windows.Media.Media3D.Vector3D(-start, 100, -start),
                        new System.Windows.Media.Media3D.Vector3D(0, 1, 0),
                        50);
                }
                else
                {
                    cViewport3D.Camera = new System.Windows.Media.Media3D.OrthographicCamera(
                        new System.Windows.Media.Media3D.Point3D(start, 500, start),
                        new System.Windows.Media.Media3D.Vector3D(-start, 100, -start),
                        new System.Windows.Media.Media3D.Vector3D(0, 1, 0),
                        50);
                }
                this.ResetCameraPosition();
            }
            else
            {
                ClearMeshes();
            }

            // The render mode is changed only when the menu check differs from the mode last
            // applied. It is set on the window source that hosts the viewport; when the viewport
            // has no source yet, the mode is not changed.
            if (cUseHardwareAcceleration != cOBRAVOMain.enable3DHardwareAccelerationToolStripMenuItem.Checked)
            {
                cUseHardwareAcceleration = cOBRAVOMain.enable3DHardwareAccelerationToolStripMenuItem.Checked;
                if (cUseHardwareAcceleration)
                {
                    try
                    {
                        System.Windows.Interop.HwndSource hwnd = PresentationSource.FromVisual(cViewport3D) as System.Windows.Interop.HwndSource;
                        if (hwnd != null)
                        {
                            hwnd.CompositionTarget.RenderMode = System.Windows.Interop.RenderMode.Default;
                        }
                    }
                    catch (Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }
                }
                else
                {
                    try
                    {
                        System.Windows.Interop.HwndSource hwnd = PresentationSource.FromVisual(cViewport3D) as System.Windows.Interop.HwndSource;
                        if (hwnd != null)
                        {
                            hwnd.CompositionTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                        }
                    }
                    catch (Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }
                }
            }

            // The main light comes from the +X, +Z side and slightly above, shining along (1,
            // -0.5, -1); the optional second light below uses the opposite horizontal direction so
            // the far side of the model is lit too.
            System.Windows.Media.Media3D.DirectionalLight light = new System.Windows.Media.Media3D.DirectionalLight(Colors.White, new System.Windows.Media.Media3D.Vector3D(1, -0.5, -1));
            System.Windows.Media.Media3D.ModelVisual3D modellight = new System.Windows.Media.Media3D.ModelVisual3D();
            modellight.Content = light;
            cViewport3D.Children.Add(modellight);

            // additional light source
            if (cOBRAVOMain.additionalLightSourceToolStripMenuItem.Checked)
            {
                System.Windows.Media.Media3D.DirectionalLight alight = new System.Windows.Media.Media3D.DirectionalLight(Colors.White, new System.Windows.Media.Media3D.Vector3D(-1, -0.5, 1));
                System.Windows.Media.Media3D.ModelVisual3D amodellight = new System.Windows.Media.Media3D.ModelVisual3D();
                amodellight.Content = alight;
                cViewport3D.Children.Add(amodellight);
            }

            System.Windows.Media.Media3D.AmbientLight ambient = new System.Windows.Media.Media3D.AmbientLight(darkPurple);
            System.Windows.Media.Media3D.ModelVisual3D model = new System.Windows.Media.Media3D.ModelVisual3D();
            model.Content = ambient;
            cViewport3D.Children.Add(model);

            // Every mesh built below goes into MainModel, which becomes one visual added after all
            // the builders have run.
            System.Windows.Media.Media3D.ModelVisual3D mV = new System.Windows.Media.Media3D.ModelVisual3D();
            System.Windows.Media.Media3D.Model3DGroup MainModel = new System.Windows.Media.Media3D.Model3DGroup();

            double offsetX = 0;
            double offsetY = 0;
            double offsetZ = 0;

            double primaryOffsetX = 0;
            double xOffset = 0;
            double zOffset = 0;

            // Only a single pole that is neither multi-pole nor lattice gives placement offsets;
            // other structures, or no structure, leave them all at zero. offsetX becomes 2π minus
            // the lean direction minus π/2, so a lean direction of 0 gives 3π/2. The same offsets
            // go to every builder so the meshes, labels and overlays line up.
            OBRAVOPole structure = cOBRAVOMain.GetMainStructure();
            if (structure != null && !(structure is OBRAVOMultiPoleStructure) && !(structure is OBRAVOLatticeStructure))
            {
                offsetX = (2 * Math.PI) - structure.GetValueDouble("LeanDirection") - (Math.PI / 2);
                offsetY = structure.GetValueDouble("LeanAmount");
                if (!(structure is OBRAVOSegmentedPole))
                {
                    // Segmented poles keep an xOffset of 0 even when they carry an Offset value.
                    xOffset = structure.GetValueDouble("Offset");
                }
                zOffset = structure.SettingDepth;
            }
            // Static flag: the node binding runs at most once per request and is then cleared, so
            // later rebuilds skip it until something sets the flag again. The zSameAsModel result
            // is not used here.
            if (OBRAVOJunctionNode.gRebindNodes)
            {
                bool zSameAsModel = false;
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.BindNodesToJunctionNodes(cSceneToRender, ref zSameAsModel);
                OBRAVOJunctionNode.gRebindNodes = false;
            }

            // Old element meshes are cleared before new ones are added to MainModel.
            cSceneToRender.ClearMesh3D();
            cSceneToRender.AddMesh3D(MainModel,
                offsetX, offsetY,
                primaryOffsetX, xOffset,
                zOffset);

            bool addWindArrow = false;
            bool addGuyArrow = false;
            double rad = 0;
            string windArrowText = string.Empty;
            string guyArrowText = string.Empty;
            string angleGuyArrowText = string.Empty;
            // The wind arrow appears only when the menu option is on, load-analysis constants
            // exist and the wind pressure is above 0.01.
            if (cOBRAVOMain != null && cOBRAVOMain.CurrentPoleLoadInfo != null && cOBRAVOMain.CurrentPoleLoadInfo.cLAC != null && cOBRAVOMain.displayWindDirectionArrowToolStripMenuItem.Checked && cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindPressure > 0.01)
            {
                addWindArrow = true;
                rad = cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindAngle;
                // These loops bring the angle into [0, 2π): -π/2 becomes 3π/2, which is 270
                // degrees. The loops on degrees that follow leave an already normalized value
                // unchanged.
                for (; rad < 0; rad += (2 * Math.PI))
                {
                }
                for (; (rad >= (2 * Math.PI)); rad -= (2 * Math.PI))
                {
                }
                double angleInDegrees = rad * 180 / Math.PI;
                for (; angleInDegrees < 0; angleInDegrees += 360)
                {
                }
                for (; angleInDegrees >= 360; angleInDegrees -= 360)
                {
                }
                // Example label: "GCU 270° " followed by the pressure, in pascals with one decimal
                // or in psf with two, when that menu option is on.
                windArrowText = "GCU " + System.Math.Round(angleInDegrees).ToString() + "° ";
                if (cOBRAVOMain.displayWindPressureToolStripMenuItem.Checked)
                {
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                        windArrowText += OBRAVOGridModel.Attribute.PoundsPerSquareFootToPascal(cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindPressure).ToString("0.0") + "Pa";
                    }
                    else
                    {
                        windArrowText += cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindPressure.ToString("0.00") + "psf";
                    }
                }

                // Marks that guys take part in the wind case; the override check that follows
                // replaces this text when wind is overridden.
                if (structure != null && structure.GuyVectors != null && structure.GuyVectors.Count > 0)
                {
                    guyArrowText = "with Guy Tension";
                }

                if (cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cOverrideWind)
                {
                    guyArrowText = "Override Wind";
                }
            }

            // The arrows run from radius 100 to radius 190. X = r·sin and Z = -r·cos, so an angle
            // of 0 points toward -Z and π/2 points toward +X: at π/2 the wind arrow spans (100,
            // 300, 0) to (190, 300, 0).
            double firstGuyArrowRadius = 100;
            double secondGuyArrowRadius = 190;

            double guyArrowRadian = 0;

            if (addWindArrow)
            {
                // The mesh helper gets only zOffset, so the arrows and their labels are placed
                // without the lean offsets.
                OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(0, 0, 0, 0, zOffset);
                MeshGeometry3D MainGeometry = meshHelper.Arrow(
                    new System.Windows.Media.Media3D.Point3D(firstGuyArrowRadius * Math.Sin(rad), 300, firstGuyArrowRadius * -Math.Cos(rad)),
                    new System.Windows.Media.Media3D.Point3D(secondGuyArrowRadius * Math.Sin(rad), 300, secondGuyArrowRadius * -Math.Cos(rad)),
                    8, .6, 3);
                System.Windows.Media.Media3D.DiffuseMaterial OrangeMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(
                System.Windows.Media.Brushes.Orange);
                GeometryModel3D MainGeometryModel = new GeometryModel3D(MainGeometry, OrangeMaterial);
                MainModel.Children.Add(MainGeometryModel);
                // The second, violet arrow at height 400 marks the worst angle with guys. It is
                // drawn only when wind is not overridden and that angle differs from the wind
                // angle by more than 5 degrees, so two nearly overlapping arrows are never drawn.
                if (!cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cOverrideWind
                    && (OBRAVOPole.AbsoluteAngleDifference(rad, cOBRAVOMain.CurrentPoleLoadInfo.worstAngle_MCU_WithGuys) > 5 * LoadAnalysisConstants.DEGREES_TO_RADIANS))
                {
                    addGuyArrow = true;
                    guyArrowRadian = cOBRAVOMain.CurrentPoleLoadInfo.worstAngle_MCU_WithGuys;
                    MeshGeometry3D MainGeometry2 = meshHelper.Arrow(
                        new System.Windows.Media.Media3D.Point3D(firstGuyArrowRadius * Math.Sin(guyArrowRadian), 400, firstGuyArrowRadius * -Math.Cos(guyArrowRadian)),
                        new System.Windows.Media.Media3D.Point3D(secondGuyArrowRadius * Math.Sin(guyArrowRadian), 400, secondGuyArrowRadius * -Math.Cos(guyArrowRadian)),
                        8, .6, 3);
                    System.Windows.Media.Media3D.DiffuseMaterial GreenMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(
                     System.Windows.Media.Brushes.Violet);
                    GeometryModel3D MainGeometryModel2 = new GeometryModel3D(MainGeometry2, GreenMaterial);
                    MainModel.Children.Add(MainGeometryModel2);
                    // Normalized after the arrow is built, so only the label text uses the [0, 2π)
                    // value; Sin and Cos already give the same arrow for any equivalent angle.
                    for (; guyArrowRadian < 0; guyArrowRadian += (2 * Math.PI))
                    {
                    }
                    for (; (guyArrowRadian >= (2 * Math.PI)); guyArrowRadian -= (2 * Math.PI))
                    {
                    }
                    double angleInDegrees = guyArrowRadian * 180 / Math.PI;
                    for (; angleInDegrees < 0; angleInDegrees += 360)
                    {
                    }
                    for (; angleInDegrees >= 360; angleInDegrees -= 360)
                    {
                    }
                    angleGuyArrowText = "MCU " + System.Math.Round(angleInDegrees).ToString() + "° ";
                    if (cOBRAVOMain.displayWindPressureToolStripMenuItem.Checked)
                    {
                        if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                        {
                            angleGuyArrowText += OBRAVOGridModel.Attribute.PoundsPerSquareFootToPascal(cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindPressure).ToString("0.0") + "Pa";
                        }
                        else
                        {
                            angleGuyArrowText += cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cWindPressure.ToString("0.00") + "psf";
                        }
                    }
                }
            }

            // For a structure whose Owner value equals this string, five to nine dog meshes are
            // added at random positions; the loop bound is drawn again on each pass, so the count
            // cannot reach ten.
            if (structure != null && structure.GetValueString("Owner") == "Dog Park")
            {
                System.Random rand = new System.Random();
                MakeEE.MakeEEdog dog = new MakeEE.MakeEEdog();
                for (int i = 0; i < rand.Next(5, 10); i++)
                {
                    dog.cRotateFlag = !dog.cRotateFlag;
                    MainModel.Children.Add(dog.DogGeom(
                        rand.Next(-700, 700),
                        rand.Next(-700, 700),
                        rand.Next(20, 40))
                        );
                }
            }

            // The compass mesh is always requested; whether it shows depends on the menu check and
            // on transEnabled passed through.
            cSceneToRender.AddCompassMesh3D(MainModel, cOBRAVOMain.showCompassIn3DViewToolStripMenuItem.Checked, PoleTopView.gReferenceAngleRad, transEnabled);

            {
                // The constants stay null when there is no load info; the transparent meshes are
                // still built with that null.
                LoadAnalysisConstants constants = null;
                if (cOBRAVOMain.CurrentPoleLoadInfo != null)
                {
                    constants = cOBRAVOMain.CurrentPoleLoadInfo.cLAC;
                }
                cSceneToRender.AddTransparentMesh3D(constants, MainModel,
                    offsetX,
                    offsetY,
                    primaryOffsetX, xOffset,
                    zOffset);
            }
            // Bar Chart
            cSceneToRender.cDeflectionLabel = false;

            // Deflection overlays are drawn only on screen, never for lattice structures, and only
            // when load info exists. The exaggerated bars take priority over the ghost pole; a
            // segmented pole needs segments; a multi-pole structure gets neither.
            OBRAVOPole bc3DStructure = cOBRAVOMain.GetMainStructure();
            if (cOBRAVOMain != null
                && transEnabled
                && !(bc3DStructure is OBRAVOLatticeStructure)
                && cOBRAVOMain.CurrentPoleLoadInfo != null)
            {
                bool addMaximumMCU = cOBRAVOMain.showCapacityUtilizationToolStripMenuItem.Checked;

                if (bc3DStructure is OBRAVOSegmentedPole)
                {
                    if ((bc3DStructure as OBRAVOSegmentedPole).HasSegments())
                    {
                        if (cOBRAVOMain.renderDeflectionPathExageratedToolStripMenuItem.Checked)
                        {
                            cSceneToRender.DeflectionPathBars(
                                MainModel,
                                cOBRAVOMain.CurrentPoleLoadInfo,
                                offsetX,
                                offsetY,
                                primaryOffsetX,
                                xOffset,
                                zOffset,
                                addMaximumMCU);
                        }
                        else if (cOBRAVOMain.renderDeflectionGhostToolStripMenuItem.Checked)
                        {
                            // The ghost pole radius passed on is 1, or 6 when the exaggerate
                            // option is on.
                            double ghostRadiusM = 1;
                            if (cOBRAVOMain.exagerateGhostRadiusToolStripMenuItem.Checked)
                            {
                                ghostRadiusM += 5;
                            }
                            cSceneToRender.DeflectionPathGhostPole(
                                MainModel,
                                cOBRAVOMain.CurrentPoleLoadInfo,
                                offsetX,
                                offsetY,
                                primaryOffsetX,
                                xOffset,
                                zOffset,
                                ghostRadiusM,
                                addMaximumMCU);
                        }
                    }
                }
                else if (!(bc3DStructure is OBRAVOMultiPoleStructure))
                {
                    if (cOBRAVOMain.renderDeflectionPathExageratedToolStripMenuItem.Checked)
                    {
                        cSceneToRender.DeflectionPathBars(
                            MainModel,
                            cOBRAVOMain.CurrentPoleLoadInfo,
                            offsetX,
                            offsetY,
                            primaryOffsetX,
                            xOffset,
                            zOffset,
                            addMaximumMCU);
                    }
                    else if (cOBRAVOMain.renderDeflectionGhostToolStripMenuItem.Checked)
                    {
                        double ghostRadiusM = 1;
                        if (cOBRAVOMain.exagerateGhostRadiusToolStripMenuItem.Checked)
                        {
                            ghostRadiusM += 5;
                        }
                        cSceneToRender.DeflectionPathGhostPole(
                            MainModel,
                            cOBRAVOMain.CurrentPoleLoadInfo,
                            offsetX,
                            offsetY,
                            primaryOffsetX,
                            xOffset,
                            zOffset,
                            ghostRadiusM,
                            addMaximumMCU);

                    }
                }
            }

            // Sweep visualization is drawn on screen for single-pole structures when either sweep
            // option is checked; only the 3D surface option turns on the surface. zOffset is not
            // passed to this builder.
            if (cOBRAVOMain != null
                && transEnabled
                && !(bc3DStructure is OBRAVOLatticeStructure)
                && !(bc3DStructure is OBRAVOMultiPoleStructure))
            {
                if (cOBRAVOMain.sweepVisualization3DSurfaceToolStripMenuItem.Checked || cOBRAVOMain.renderSweepVisualizationToolStripMenuItem.Checked)
                {
                    if (cOBRAVOMain.CurrentPoleLoadInfo != null)
                    {
                        bool addSurface = cOBRAVOMain.sweepVisualization3DSurfaceToolStripMenuItem.Checked;

                        cSceneToRender.SweepVisualization(
                            MainModel,
                            cOBRAVOMain.CurrentPoleLoadInfo,
                            offsetX,
                            offsetY,
                            primaryOffsetX,
                            xOffset,
                            addSurface);
                    }
                }
            }

            // Element labels are left out when printing or saving.
            if (cOBRAVOMain.labelElementsIn3DViewToolStripMenuItem.Checked
                && pPrintingOrSaving == false)
            {
                cSceneToRender.AddLabels3D(
                    MainModel,
                    offsetX, offsetY,
                    primaryOffsetX, xOffset,
                    zOffset);

            }
            // Both wind texts sit at the arrow midpoint, radius 145: the angle and pressure at
            // height 316 in size 17, and the guy note at 283 in size 12. The text direction
            // (cos(rad+π/2), 0, sin(rad+π/2)) equals (-sin rad, 0, cos rad), so the text runs
            // along the arrow's line, pointing back toward the pole.
            if (addWindArrow)
            {
                OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(0, 0, 0, 0, zOffset);
                MainModel.Children.Add(
                    meshHelper.TextLabel(
                        windArrowText,
                        System.Windows.Media.Brushes.SlateBlue,
                        true,
                        17,
                        new System.Windows.Media.Media3D.Point3D(((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * Math.Sin(rad), 316, ((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * -Math.Cos(rad)),
                        new System.Windows.Media.Media3D.Vector3D(Math.Cos(rad + (Math.PI / 2)), 0, Math.Sin(rad + (Math.PI / 2))),
                        new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                // Length above 1 just means some guy or override text was set; an empty string
                // adds no label.
                if (guyArrowText.Length > 1)
                {
                    MainModel.Children.Add(
                        meshHelper.TextLabel(
                            guyArrowText,
                            System.Windows.Media.Brushes.SlateBlue,
                            true,
                            12,
                            new System.Windows.Media.Media3D.Point3D(((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * Math.Sin(rad), 283, ((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * -Math.Cos(rad)),
                            new System.Windows.Media.Media3D.Vector3D(Math.Cos(rad + (Math.PI / 2)), 0, Math.Sin(rad + (Math.PI / 2))),
                            new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                }

                // The worst-angle labels follow the same layout along the violet arrow, 100 units
                // higher: the main text at 416 and the guy note at 383.
                if (addGuyArrow)
                {
                    MainModel.Children.Add(
                        meshHelper.TextLabel(
                            angleGuyArrowText,
                            System.Windows.Media.Brushes.SlateBlue,
                            true,
                            17,
                            new System.Windows.Media.Media3D.Point3D(((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * Math.Sin(guyArrowRadian), 416, ((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * -Math.Cos(guyArrowRadian)),
                            new System.Windows.Media.Media3D.Vector3D(Math.Cos(guyArrowRadian + (Math.PI / 2)), 0, Math.Sin(guyArrowRadian + (Math.PI / 2))),
                            new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                    if (guyArrowText.Length > 1)
                    {
                        MainModel.Children.Add(
                            meshHelper.TextLabel(
                                guyArrowText,
                                System.Windows.Media.Brushes.SlateBlue,
                                true,
                                12,
                                new System.Windows.Media.Media3D.Point3D(((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * Math.Sin(guyArrowRadian), 383, ((firstGuyArrowRadius + secondGuyArrowRadius) / 2) * -Math.Cos(guyArrowRadian)),
                                new System.Windows.Media.Media3D.Vector3D(Math.Cos(guyArrowRadian + (Math.PI / 2)), 0, Math.Sin(guyArrowRadian + (Math.PI / 2))),
                                new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                    }
                }
            }

            // The static reference height is shown as text such as "<<40ft>>" unless it is NaN or
            // the output is being printed or saved. Metric values use up to two decimals.
            if (!double.IsNaN(PoleSideView.gReferenceHeightIn)
                && !pPrintingOrSaving)
            {
                string heightLabel = "<<";
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    heightLabel += OBRAVOGridModel.Attribute.InchesToMeters(PoleSideView.gReferenceHeightIn).ToString("0.##");
                    heightLabel += " M";
                }
                else
                {
                    heightLabel += OBRAVOGridModel.Attribute.InchesToFeet(PoleSideView.gReferenceHeightIn).ToString("0.##");
                    heightLabel += "ft";
                }
                heightLabel += ">>";

                double fixedTextRadiusInches = 55;

                double HeightLineZOffset = PoleSideView.gReferenceHeightIn + zOffset;

                OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(0, 0, 0, 0, zOffset);
                // Four labels at π/2, π, 3π/2 and 2π, radius 55, at the reference height raised by
                // the setting depth, each facing a different way around the pole.
                for (double atAngleTextOrientation = Math.PI / 2; atAngleTextOrientation < 9 * Math.PI / 4; atAngleTextOrientation += Math.PI / 2)
                {
                    MainModel.Children.Add(
                        meshHelper.TextLabel(
                            heightLabel,
                            System.Windows.Media.Brushes.Orange,
                            true,
                            17,
                            new System.Windows.Media.Media3D.Point3D(fixedTextRadiusInches * Math.Sin(atAngleTextOrientation), HeightLineZOffset, fixedTextRadiusInches * -Math.Cos(atAngleTextOrientation)),
                            new System.Windows.Media.Media3D.Vector3D(Math.Cos(atAngleTextOrientation + (Math.PI / 2)), 0, Math.Sin(atAngleTextOrientation + (Math.PI / 2))),
                            new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                }
            }

            // The height ruler is drawn only for single poles. Despite its name, verticalInches
            // counts whole feet above ground and is rounded up to a multiple of 5: a length of 480
            // with a zOffset of 72 gives 408 / 12 = 34, rounded to 35, so labels read 5' to 35' at
            // Y = zOffset + feet × 12, set 24 units along +Z.
            if (cOBRAVOMain.displayHeightsRulerToolStripMenuItem.Checked)
            {
                if (structure != null && !(structure is OBRAVOMultiPoleStructure)&& !(structure is OBRAVOLatticeStructure))
                {
                    if((int)OBRAVOGridModel.Attribute.UnitsConvention == (int)OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                    {
                        OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(0, 0, 0, 0, zOffset);

                        int verticalInches = (int)System.Math.Ceiling((structure.LengthInInches - zOffset) / 12);
                        while (verticalInches % 5 != 0)
                        {
                            verticalInches++;
                        }

                        for (int i = 5; i <= verticalInches; i += 5)
                        {
                            MainModel.Children.Add(
                            meshHelper.TextLabel(
                                i.ToString() + "'",
                                System.Windows.Media.Brushes.SlateBlue,
                                true,
                                12,
                                new System.Windows.Media.Media3D.Point3D(0, zOffset + i * 12, 24),
                                new System.Windows.Media.Media3D.Vector3D(0, 0, 1),
                                new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                        }
                    }
                    else
                    {
                        OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(0, 0, 0, 0, zOffset);
                        // Metric uses 39 inches per metre for the count but places labels at
                        // 39.3701 inches per metre; the 408-inch example gives ceil(10.46) = 11
                        // labels, 1M to 11M.
                        int verticalMeters = (int)System.Math.Ceiling((structure.LengthInInches - zOffset) / 39);
                        for (int i = 1; i <= verticalMeters; i++)
                        {
                            MainModel.Children.Add(
                            meshHelper.TextLabel(
                                i.ToString()+"M",
                                System.Windows.Media.Brushes.SlateBlue,
                                true,
                                12,
                                new System.Windows.Media.Media3D.Point3D(0, zOffset + (i * 39.3701), 24),
                                new System.Windows.Media.Media3D.Vector3D(0, 0, 1),
                                new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
                        }
                    }
                }
            }

            // The deflection text is added only in print or save output, and only when a
            // deflection builder set the flag. Its mesh helper gets all the offsets, unlike the
            // arrow and ruler labels.
            if (cSceneToRender.cDeflectionLabel && !transEnabled)
            {
                OBRAVOMeshHelper meshHelper = new OBRAVOMeshHelper(offsetX, offsetY, primaryOffsetX, xOffset, zOffset);
                MainModel.Children.Add(
                    meshHelper.TextLabel(
                        cSceneToRender.cDeflectionLabelText,
                        System.Windows.Media.Brushes.DarkRed,
                        true,
                        8,
                        cSceneToRender.cDeflectionLabelPoint,
                        new System.Windows.Media.Media3D.Vector3D(Math.Cos(cSceneToRender.cDeflectionLabelAngle + (Math.PI / 2)), 0, Math.Sin(cSceneToRender.cDeflectionLabelAngle + (Math.PI / 2))),
                        new System.Windows.Media.Media3D.Vector3D(0, 1, 0), -1));
            }
            mV.Content = MainModel;
            cViewport3D.Children.Add(mV);

            // Attaching the viewport to the host only now means it first appears with a camera and
            // a full scene already in place.
            if (cInitialized == false)
            {
                this.elementHost1.BackColorTransparent = true;
                this.elementHost1.Child = cViewport3D;
                this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            cInitialized = true;
            // The filter indicator follows the static flag for any filtered element; it is written
            // only when its visibility has to change.
            if (pictureBoxFilterApplied.Visible != OBRAVOElement.FilterAppliedToAnyElement)
            {
                pictureBoxFilterApplied.Visible = OBRAVOElement.FilterAppliedToAnyElement;
            }

            // In bird's eye mode the compass visibility is left as it is; otherwise it follows the
            // menu option.
            if (!compass1.cBirdsEye)
            {
                compass1.Visible = cOBRAVOMain.showCompassIn3DViewToolStripMenuItem.Checked;
            }
            this.resetCameraButton.Visible = (compass1.cBirdsEye && cOBRAVOMain.showCompassIn3DViewToolStripMenuItem.Checked);
            this.projectionButtom.Visible = this.resetCameraButton.Visible;
        }

        /// <summary>
        /// Hides the compass in bird's eye mode. Otherwise it shows the compass according to the
        /// menu and feeds it the camera's bearing toward the origin, its height in feet or metres,
        /// and its field of view (0 for an orthographic camera), all cut down to whole numbers by
        /// the int casts. The overhead view, when present, is then told the compass changed.
        /// </summary>
        public void UpdateCompass()
        {
            if (compass1.cBirdsEye)
            {
                compass1.Visible = false;
            }
            else
            {
                compass1.Visible = cOBRAVOMain.showCompassIn3DViewToolStripMenuItem.Checked;
                System.Windows.Media.Media3D.ProjectionCamera cam = (System.Windows.Media.Media3D.ProjectionCamera)cViewport3D.Camera;
                System.Windows.Media.Media3D.Point3D camLocationPt = cam.Position;

                double fieldOfView = 0;
                if (cam is System.Windows.Media.Media3D.PerspectiveCamera)
                {
                    fieldOfView = (cam as System.Windows.Media.Media3D.PerspectiveCamera).FieldOfView;
                }

                double angle = LoadComponent.GetVectorAngle(camLocationPt.X, camLocationPt.Z, 0, 0);
                double heightVal = camLocationPt.Y;
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    heightVal = OBRAVOGridModel.Attribute.InchesToMeters(heightVal);
                }
                else
                {
                    heightVal = OBRAVOGridModel.Attribute.InchesToFeet(heightVal);
                }
                compass1.SetBearing((int)(angle * 180 / Math.PI), (int)heightVal, (int)fieldOfView);
                if (cOBRAVOMain.cOverheadView != null)
                {
                    cOBRAVOMain.cOverheadView.poleTopView1.CompassHasChanged();
                }
            }
            this.resetCameraButton.Visible = (compass1.cBirdsEye && cOBRAVOMain.showCompassIn3DViewToolStripMenuItem.Checked);
            this.projectionButtom.Visible = this.resetCameraButton.Visible;
        }

        /// <summary>
        /// In demo mode it shows a message and returns true, so the caller skips the operation.
        /// </summary>
        private bool DemoNotAllowed()
        {
            if (OBRAVOMain.cDemoPreventReportPrint)
            {
                OBRAVOMessageBox.Show("Operation not allowed in demo version.", "Demo");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Renders the viewport to a bitmap in the temp folder at scale 1 and, if that save
        /// succeeds, loads the file onto the WPF clipboard. Demo mode stops it before any file is
        /// written, and failures are only logged.
        /// </summary>
        public void SaveToClipboard(string pLabel, System.Drawing.Size pSize)
        {
            if (DemoNotAllowed())
            {
                return;
            }

            try
            {
                string filename = System.IO.Path.GetTempPath() + "temp_3d.bmp";
                OBRAVOViewport3DtoBitmap asBMP = new OBRAVOViewport3DtoBitmap(cViewport3D);
                if (asBMP.SaveToFile(filename, pLabel, pSize, 1))
                {
                    // Force all garbage collect loops to clean up and release any locked files/resources.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();

                    System.Windows.Clipboard.SetImage(new BitmapImage(new Uri(filename)));
                }
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Resets the camera in the same way as the popup menu reset.
        /// </summary>
        private void resetCameraButton_Click(object sender, EventArgs e)
        {
            ResetCameraPosition();
        }

        /// <summary>
        /// Going through the CameraType setter replaces the camera and resets its position, keeping
        /// bird's eye mode if it was on.
        /// </summary>
        private void projectionButtom_Click(object sender, EventArgs e)
        {
            if (CameraType == CAMERA_TYPE.PERSPECTIVE)
            {
                CameraType = CAMERA_TYPE.ORTHOGRAPHIC;
            }
            else
            {
                CameraType = CAMERA_TYPE.PERSPECTIVE;
            }
        }

        /// <summary>
        /// True gives the full 121 × 121 compass, and false a 91 × 20 strip. The height check skips
        /// resizing and repainting when the compass is already at the requested form.
        /// </summary>
        public bool DisplayCameraPosition
        {
            set
            {
                if (value)
                {
                    if (compass1.Size.Height != 121)
                    {
                        compass1.Size = new System.Drawing.Size(121, 121);
                        compass1.Invalidate();
                    }
                }
                else
                {
                    if (compass1.Size.Height != 20)
                    {
                        compass1.Size = new System.Drawing.Size(91, 20);
                        compass1.Invalidate();
                    }
                }
            }
        }
    }
}
