/*
 * Makes a separate copy of a 3D viewport, aims the copy's camera at a pole and writes the rendered
 * scene to an image file. The constructor clones the viewport through XAML and removes models
 * whose diffuse brush opacity is 0.525, so the source scene is never changed. Calling
 * ResetCameraPosition or ShowBirdsEye before SaveToFile aims the camera; without them the cloned
 * camera is rendered as it was copied. Both go through SetCameraPosition and SetCameraPanAndTilt,
 * which share the angle and elevation fields and the cloned camera. SaveToFile calls GetBitmap,
 * which renders a background, the viewport and an optional label into one RenderTargetBitmap, then
 * encodes it by file extension.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.IO;
using System.Xml;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Drawing.Drawing2D;

namespace LanlaNex
{
    /// <summary>
    /// Convert ViewPort3d to equivilant BitMap  
    /// </summary>
    class OBRAVOViewport3DtoBitmap
    {
        /// <summary>
        /// Private clone built in the constructor. Every camera change and render in this class
        /// acts on it, not on the caller's viewport.
        /// </summary>
        OBRAVOViewport3D cViewport3D = null;

        /// <summary>
        /// These angles are radians, except cCameraBirdseyeRotationAngle, which feeds
        /// AxisAngleRotation3D and is therefore degrees.
        /// </summary>
        double cCameraPanAngle = 0;
        double cTrackingAngle = 0;
        double cCameraBirdseyeRotationAngle = 0;

        /// <summary>
        /// Chooses the branch in SetCameraPanAndTilt. Only ShowBirdsEye sets it, and nothing clears
        /// it, so an instance stays in top-down mode after that call.
        /// </summary>
        bool cBirdsEye = false;

        /// <summary>
        /// Horizontal angle around the Y axis that SetCameraPosition uses to place the camera on
        /// its circle. ResetCameraPosition overwrites it.
        /// </summary>
        double cCameraAngle = OBRAVOMain.DegreesToRadians(30);
        double cCameraElevation = 500;
        double cCameraTiltAngle = OBRAVOMain.DegreesToRadians(30);    // 0 horizontal, positive = down

        /// <summary>
        /// cTrackingAngle and cTrackingElevation hold the last position chosen by
        /// SetCameraPosition.
        /// </summary>
        double cTrackingElevation = 500;

        public OBRAVOViewport3DtoBitmap(OBRAVOViewport3D pViewport3D)
        {


            // Working on a clone lets the model removal below run without changing the on-screen
            // viewport.
            cViewport3D = Clone(pViewport3D);

            // Removes semi-transparent models
            for (int i = 0; i < cViewport3D.Children.Count; i++)
            {
                // Each child is treated as a ModelVisual3D. The assert checks that the clone holds
                // new objects rather than references into pViewport3D.
                ModelVisual3D modelVisual3D = (cViewport3D.Children[i] as ModelVisual3D);
                OBRAVOMain.DebugAssert(modelVisual3D != pViewport3D.Children[i]);

                if ((modelVisual3D.Content as Model3DGroup) != null)
                {
                    // Removals are collected first and applied afterwards, because changing
                    // Children while the foreach enumerates it would throw.
                    List<Model3D> lRemove = new List<Model3D>();
                    Model3DGroup lMainGroup = (modelVisual3D.Content as Model3DGroup);

                    // Only direct GeometryModel3D children of each top-level group are checked;
                    // nested groups are left as they are.
                    foreach (Model3D lM3D in lMainGroup.Children)
                    {
                        if ((lM3D as GeometryModel3D) != null)
                        {
                            GeometryModel3D lGM3D = (lM3D as GeometryModel3D);
                            if ((lGM3D.Material as DiffuseMaterial) != null)
                            {
                                DiffuseMaterial lDiff = (lGM3D.Material as DiffuseMaterial);
                                // Matches only brushes whose opacity is exactly 0.525; a brush at
                                // 0.5, for example, is kept.
                                if (lDiff.Brush.Opacity < 1.0 && lDiff.Brush.Opacity == .525)
                                    lRemove.Add(lM3D);
                            }
                        }
                    }
                    foreach (Model3D lM3D in lRemove)
                    {
                        lMainGroup.Children.Remove(lM3D);
                    }
                }
            }
        }

        /// <summary>
        /// XamlWriter serialises the whole viewport and XamlReader rebuilds it, so the result has
        /// new camera, visual and model objects.
        /// </summary>
        public OBRAVOViewport3D Clone(OBRAVOViewport3D source)
        {
            return (OBRAVOViewport3D)(XamlReader.Load(XmlReader.Create(new StringReader(XamlWriter.Save(source)))));
        }
        
        
        /// <summary>
        /// Basically, calculates angle to show pole in exact middle of bitmap and zoom the shot.  
        /// </summary>
        public void ResetCameraPosition(OBRAVOPole pole)
        {
           
            // Any failure is logged, and the camera stays wherever the steps before the failure
            // put it.
            try
            {
                // This height is used when no pole is given. A pole shorter than 500 is treated as
                // 500, so the framing never zooms in below that size.
                double lPoleHeight = 660;
                if (pole != null)
                {
                    lPoleHeight = Math.Max(500, pole.StructureHeight());
                }

                ProjectionCamera lCamera = (ProjectionCamera)cViewport3D.Camera;

                double lPosY = 2000;

                // Fixed starting point. Only its horizontal distance from the Y axis (d) matters
                // below.
                lCamera.Position = new Point3D((lPosY), 500, (lPosY));

                cCameraAngle = 0.7863981633974483;
                cCameraTiltAngle = OBRAVOMain.DegreesToRadians(11.25);

                // For the default height of 660: d = √(2000²+2000²) ≈ 2828.4, and lYOffset =
                // sin(11.25°)·2828.4 ≈ 551.8, so cCameraElevation ≈ 330 + 551.8 = 881.8.
                double d = Math.Sqrt(Math.Pow(lCamera.Position.X, 2) + Math.Pow(lCamera.Position.Z, 2));

                double lYOffset = Math.Abs(Math.Sin(cCameraTiltAngle) * d);

                cCameraElevation = lPoleHeight / 2 + lYOffset;

                // Angle in degrees that the pole subtends at distance d: asin(660/2828.4) ≈ 13.5°,
                // giving a field of view of about 28.3° or an orthographic width of 1419. A pole
                // taller than d makes the Asin argument exceed 1, and the result is NaN.
                double rTan = Math.Abs(Math.Asin(lPoleHeight / d) * 180 / Math.PI);

                SetCameraPanAndTilt();

                // A camera that is not perspective is cast to OrthographicCamera, so any other
                // ProjectionCamera type throws and is logged.
                if (lCamera as PerspectiveCamera != null)
                {
                    (lCamera as PerspectiveCamera).FieldOfView = rTan * 2.1;
                }
                else
                {
                    (lCamera as OrthographicCamera).Width = lPoleHeight * 2.15;
                }

                // Pan and top-down rotation are zeroed before SetCameraPosition, so the final look
                // direction depends only on the reset angles.
                cCameraPanAngle = 0;
                cCameraBirdseyeRotationAngle = 0;
                SetCameraPosition(0, 0);

            }
            catch (Exception lException)
            {
                OBRAVOMain.LogException(lException); 
            }
        }


        private void SetCameraPanAndTilt()
        {
            // In top-down mode the camera sits 2000 above the origin. The 0.001 offsets keep the
            // look direction from lying exactly along the Y axis.
            if (cBirdsEye)
            {

                ProjectionCamera lCamera = (ProjectionCamera)cViewport3D.Camera;
                lCamera.Position = new Point3D(0, 2000, 0.001);
                lCamera.LookDirection = new Vector3D(0, -1, -0.001);

                // Rotates the camera about a vertical axis through its own position by
                // cCameraBirdseyeRotationAngle degrees, which spins the image without moving the
                // camera.
                Rotation3D r = new AxisAngleRotation3D(new Vector3D(0, 1, 0), cCameraBirdseyeRotationAngle);
                lCamera.Transform = new RotateTransform3D(r, lCamera.Position);

            }
            else
            {

                // Tilt is clamped to between -45° (looking up) and 60° (looking down), and pan to
                // ±45°.
                double lTiltMaximum = OBRAVOMain.DegreesToRadians(45);
                double lTiltMinimum = OBRAVOMain.DegreesToRadians(60);
                double lPanMax = OBRAVOMain.DegreesToRadians(45);

                if (cCameraTiltAngle > lTiltMinimum)
                {
                    cCameraTiltAngle = lTiltMinimum;
                }
                if (cCameraTiltAngle < -lTiltMaximum)
                {
                    cCameraTiltAngle = -lTiltMaximum;
                }
                if (cCameraPanAngle > lPanMax)
                {
                    cCameraPanAngle = lPanMax;
                }
                if (cCameraPanAngle < -lPanMax)
                {
                    cCameraPanAngle = -lPanMax;
                }


                ProjectionCamera lC = (ProjectionCamera)cViewport3D.Camera;

                // Any rotation left over from top-down mode is dropped, so the side view uses the
                // raw position.
                if (lC.Transform != null)
                {
                    lC.Transform = null;
                }

                Point3D m = lC.Position;

                double rCameraOriginalAngle = LoadComponent.GetVectorAngle(0, 0, m.X, m.Z);

                // r is twice the horizontal distance. It only scales the vector, since
                // LookDirection sets a direction. With tilt 11.25° the Y part is -sin(11.25°)·r,
                // which points the view downward.
                double r = Math.Sqrt(Math.Pow(m.X, 2) + Math.Pow(m.Z, 2)) * 2;

                Point3D p = new Point3D(Math.Sin(cCameraPanAngle + rCameraOriginalAngle) * r,
                    -Math.Sin(cCameraTiltAngle) * r,
                    -Math.Cos(cCameraPanAngle + rCameraOriginalAngle) * r);

                Vector3D v = new Vector3D(p.X, p.Y, p.Z);
                lC.LookDirection = v;
            }
        }


        /// <summary>
        /// Moves the camera around the Y axis at its current horizontal distance, adding angle to
        /// cCameraAngle and elev to cCameraElevation. With the reset values, d ≈ 2828.4 and the
        /// angle ≈ 0.7864 rad place the camera near (2002, 881.8, 1998), and then the look
        /// direction is refreshed.
        /// </summary>
        private void SetCameraPosition(double angle, double elev)
        {

            ProjectionCamera lC = (ProjectionCamera)cViewport3D.Camera;

            double d = Math.Sqrt(Math.Pow(lC.Position.X, 2) + Math.Pow(lC.Position.Z, 2));

            cTrackingAngle = cCameraAngle + angle;

            double ox = Math.Sin(cTrackingAngle) * d;
            double oz = Math.Cos(cTrackingAngle) * d;

            cTrackingElevation = cCameraElevation + elev;

            double oy = cTrackingElevation;

            lC.Position = new Point3D(ox, oy, oz);

            SetCameraPanAndTilt();
        }


        public void ShowBirdsEye(OBRAVOPole pole)
        {
            try
            {
                // Top-down mode is set first, so the SetCameraPanAndTilt calls inside
                // ResetCameraPosition already put the camera at (0, 2000, 0.001).
                cBirdsEye = true;

                ProjectionCamera lC = (ProjectionCamera)cViewport3D.Camera;

                if (lC as PerspectiveCamera != null)
                {
                    // Note: stock angles 

                    ResetCameraPosition(pole);

                    // The field of view of 46 is applied after the reset and replaces the
                    // pole-based value the reset computed.
                    SetCameraPosition(0, 0);

                    (lC as PerspectiveCamera).FieldOfView = 46;

                }
                else
                {
                    (lC as OrthographicCamera).Width = 1860;
                    ResetCameraPosition(pole);
                    SetCameraPosition(0, 0);
                }
            }
            catch (Exception lException)
            {
                OBRAVOMain.LogException(lException);
            }
        }


        /// <summary>
        /// This function will retrieve an image (as a RenderTargetBitmap) of any 3D viewport and return it.  
        /// A scale factor will be applied to the image size if the pScale parameter isn’t 1.0.  
        /// </summary>
        private RenderTargetBitmap GetBitmap(string pLabel, System.Drawing.Size pSize, double pScale)
        {
            // Stays null if any step throws, so callers get null on any failure.
            RenderTargetBitmap rValue = null;

            try
            {
                int lWidth = (int)cViewport3D.ActualWidth;
                int lHeight = (int)cViewport3D.ActualHeight;

                // if viewport not active during document creation
                bool lActive = false;         
                // A viewport that has not been laid out reports a small or zero ActualWidth. In
                // that case pSize is used, and lActive marks that a manual Measure and Arrange are
                // needed.
                if (lWidth < 10 || lHeight < 10)
                {
                    lWidth = pSize.Width;
                    lHeight = pSize.Height;
                    lActive = true;
                }
                // Pixel size and DPI scale together, so the size in DIPs is unchanged. For
                // example, 800×600 at scale 2 gives 1600×1200 pixels at 192 DPI, while
                // lRenderTarget.Width is still 800, so the background rectangle covers the whole
                // bitmap.
                var lRenderTarget = new RenderTargetBitmap((int)(lWidth * pScale), (int)(lHeight * pScale), 96 * pScale, 96 * pScale, PixelFormats.Default);

                OBRAVOMain.DoEvents(this);

                var lDrawingVisual = new DrawingVisual();

                using (var lDrawingContext = lDrawingVisual.RenderOpen())
                {
                    System.Windows.Media.Brush lBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(OBRAVOMain.ImageBackgroundColorA, OBRAVOMain.ImageBackgroundColorR, OBRAVOMain.ImageBackgroundColorG, OBRAVOMain.ImageBackgroundColorB));
                    // The background fill with a 1-pixel SteelBlue border is rendered first, so
                    // the 3D scene is drawn over it.
                    lDrawingContext.DrawRectangle(lBrush, new System.Windows.Media.Pen(System.Windows.Media.Brushes.SteelBlue, 1), new Rect(0, 0, lRenderTarget.Width, lRenderTarget.Height));
                    lDrawingContext.Close();
                    lRenderTarget.Render(lDrawingVisual);
                }

                OBRAVOMain.DebugAssert(cViewport3D.Children.Count > 1);

                if (lActive)
                {
                    // Measure and Arrange give the detached clone a size, so Render has something
                    // to draw.
                    cViewport3D.Measure(new System.Windows.Size(lWidth, lHeight));
                    cViewport3D.Arrange(new Rect(0, 0, lWidth, lHeight));
                }

                lRenderTarget.Render(cViewport3D);

                // The label is drawn last, at (5,5) in 18-point Helvetica. Reopening the same
                // DrawingVisual replaces its background content, and Render then adds the text on
                // top of the bitmap. A null label throws here and is logged.
                if (pLabel.Length > 0)
                {
                    using (DrawingContext dc = lDrawingVisual.RenderOpen())
                    {
                        dc.DrawText(new FormattedText(pLabel, System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Helvetica"), 18, System.Windows.Media.Brushes.Black), new Point(5, 5));
                        dc.Close();


                        lRenderTarget.Render(lDrawingVisual);
                    }
                }

                rValue = lRenderTarget;
            }
            catch (Exception lException)
            {
                OBRAVOMain.LogException(lException); 
            }
            return rValue;
        }

        /// <summary>
        /// Save image to an actual file
        /// </summary>
        public bool SaveToFile(string pFname, string pLabel, System.Drawing.Size pSize, double pScale)
        {
            try
            {
                // Any existing file is removed first; if that fails, the error is only logged and
                // saving continues.
                OBRAVOMain.FileDelete(pFname);
            }
            catch (Exception lException)
            {
                OBRAVOMain.LogException(lException); 
            }

            try
            {
                RenderTargetBitmap lBitmap = GetBitmap(pLabel, pSize, pScale);

                // The extension match ignores case. Any other extension returns false after the
                // old file has already been deleted.
                string lExtension = Path.GetExtension(pFname).ToLower();

                BitmapEncoder lEncoder;
                if (lExtension == ".gif")
                    lEncoder = new GifBitmapEncoder();
                else if (lExtension == ".png")
                    lEncoder = new PngBitmapEncoder();
                else if (lExtension == ".bmp")
                    lEncoder = new BmpBitmapEncoder();
                else if (lExtension == ".jpg" || lExtension == ".jpeg")
                    lEncoder = new JpegBitmapEncoder();
                else
                    return false;

                BitmapFrame lOutputFrame = BitmapFrame.Create(lBitmap);

                lEncoder.Frames.Add(lOutputFrame);

                using (Stream lFs = File.Create(pFname))
                {
                    lEncoder.Save(lFs);
                }

                lBitmap = null;

                // Forces a collection and waits for finalizers, so the render target is released
                // before returning.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();

                return true;
            }
            catch (Exception lException)
            {
                OBRAVOMain.LogException(lException);
            }
            return false;
        }
    }
}
