/*
 * Renders a copy of a WPF Viewport3D to an image file. The constructor reads a background colour
 * from the current user's registry, writing default values if the key is absent. It then clones
 * the viewport through a XAML round trip and moves semi-transparent diffuse-material models to the
 * end of their groups, so they are drawn after opaque ones. SaveToFile deletes any existing file,
 * gets a bitmap from GetBitmap and picks an encoder from the file extension. GetBitmap paints the
 * background, the viewport and an optional text label. Exceptions are swallowed throughout, and
 * failures surface only as a false or null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Xml;
using OBRAVOFiniteElementSolver;

namespace PriteNex
{
    public class Viewport3DtoBitmap
    {
        const string cRegistryBase = @"Software\OBRAVO\";

        private Viewport3D cViewport3D;
        /// <summary>
        /// Default opaque background channels, replaced by registry values in the constructor when
        /// they can be read.
        /// </summary>
        private byte ImageBackgroundColorR = 224;
        private byte ImageBackgroundColorG = 244;
        private byte ImageBackgroundColorB = 254;
        private byte ImageBackgroundColorA = 255;

        public Viewport3DtoBitmap(Viewport3D pViewport3D)
        {
            try
            {
                string SubKey = @"Software\OBRAVO\ReportBackground";
                // OpenSubKey returns null when the key does not exist, which selects the branch
                // that creates it.
                Microsoft.Win32.RegistryKey regKey1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SubKey);
                string name = "ReportImagesBackgroundColor";
                    
                if (regKey1 == null)
                {
                    regKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SubKey);
                    // Each channel is stored as a separate DWORD named with an A, R, G or B
                    // suffix, holding the current field defaults.
                    regKey1.SetValue(name + "A", ImageBackgroundColorA, Microsoft.Win32.RegistryValueKind.DWord);
                    regKey1.SetValue(name + "R", ImageBackgroundColorR, Microsoft.Win32.RegistryValueKind.DWord);
                    regKey1.SetValue(name + "G", ImageBackgroundColorG, Microsoft.Win32.RegistryValueKind.DWord);
                    regKey1.SetValue(name + "B", ImageBackgroundColorB, Microsoft.Win32.RegistryValueKind.DWord);
                }
                else
                {
                    try
                    {
                        // The cast keeps only the low byte, so a stored 300 becomes 44. Channels
                        // are read in the order A, R, G, B; if one read throws, the channels
                        // already read keep their new values and the rest keep their defaults.
                        ImageBackgroundColorA = (byte)Convert.ToInt32(regKey1.GetValue(name + "A", ImageBackgroundColorA));
                        ImageBackgroundColorR = (byte)Convert.ToInt32(regKey1.GetValue(name + "R", ImageBackgroundColorR));
                        ImageBackgroundColorG = (byte)Convert.ToInt32(regKey1.GetValue(name + "G", ImageBackgroundColorG));
                        ImageBackgroundColorB = (byte)Convert.ToInt32(regKey1.GetValue(name + "B", ImageBackgroundColorB));
                    }
                    catch { }
                }
            }
            catch { }
        
            // The rest of the constructor changes only the clone, never the caller's viewport.
            cViewport3D = Clone(pViewport3D);
            for (int i = 0; i < cViewport3D.Children.Count; i++)
            {
                ModelVisual3D el = cViewport3D.Children[i] as ModelVisual3D;
                // Only direct children of a top-level Model3DGroup are examined; nested groups are
                // left in their order.
                if (el.Content is Model3DGroup)
                {
                    List<Model3D> tkeep = new List<Model3D>();
                    Model3DGroup group = (Model3DGroup)(el.Content);
                    foreach (Model3D item in group.Children)
                    {
                        if (item is GeometryModel3D)
                        {
                            GeometryModel3D gm3d = item as GeometryModel3D;
                            if (gm3d.Material is DiffuseMaterial)
                            {                                
                                DiffuseMaterial dm = gm3d.Material as DiffuseMaterial;
                                // A model counts as transparent only when its diffuse material's
                                // brush opacity is below 1.
                                if (dm.Brush.Opacity < 1)
                                {
                                    tkeep.Add(item);
                                }
                            }
                        }
                    }
                    foreach (Model3D itk in tkeep)
                    {
                        group.Children.Remove(itk);
                    }

                    // Re-adds the removed transparent models at the end of the group, walking
                    // backwards from the last. Every removed model comes back.
                    for (int i1 = tkeep.Count - 1; i1 >= 0; i1--)
                    {
                        Model3D itemk1 = tkeep[i1] as Model3D;
                        // Adding from the last element reverses the transparent models' original
                        // relative order.
                        group.Children.Add(itemk1);
                    }
                }

            }
        }

        public Viewport3D Clone(Viewport3D source)
        {
            // The copy is not in any visual tree, so it has not been laid out and reports an
            // actual size of zero until Measure and Arrange run in GetBitmap.
            var s = XamlWriter.Save(source);
            var stringReader = new System.IO.StringReader(s);
            var xmlReader = XmlReader.Create(stringReader);
            var dest = (Viewport3D)XamlReader.Load(xmlReader);
            return dest;
        }


        private RenderTargetBitmap GetBitmap(string pLabel, System.Drawing.Size pSize, double pScale)
        {
            RenderTargetBitmap rtb = null;
            try
            {
                // The fallback to pSize is used when either actual dimension is below 10, as it is
                // for the unlaid-out clone.
                int w1 = (int)cViewport3D.ActualWidth;
                int h1 = (int)cViewport3D.ActualHeight;
                bool haveActualSize = false;
                if ((w1 < 10) || (h1 < 10))
                {
                    w1 = pSize.Width;
                    h1 = pSize.Height;
                    haveActualSize = true;
                }
                // Pixel size and DPI are both multiplied by pScale, so the device-independent size
                // stays w1 by h1. For example, 800 wide at scale 2 gives 1600 pixels at 192 dpi,
                // while rtb1.Width is still 800.
                RenderTargetBitmap rtb1 = new RenderTargetBitmap((int)(w1 * pScale), (int)(h1 * pScale), 96*pScale, 96 * pScale, System.Windows.Media.PixelFormats.Default);
                System.Windows.Forms.Application.DoEvents();

                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    Brush b1 = new SolidColorBrush(new System.Windows.Media.Color() { R = ImageBackgroundColorR, G = ImageBackgroundColorG, B = ImageBackgroundColorB, A = ImageBackgroundColorA });
                    dc.DrawRectangle(b1,
                                         new Pen(System.Windows.Media.Brushes.SteelBlue, 1),
                                         new Rect(0, 0, rtb1.Width, rtb1.Height));
                    dc.Close();
                    // Render calls add to the existing pixels, so this background must be drawn
                    // before the viewport.
                    rtb1.Render(visual);
                }


                if (haveActualSize)
                {
                    // Lays out the clone at the fallback size so that it renders at that size.
                    cViewport3D.Measure(new Size(w1, h1));
                    cViewport3D.Arrange(new Rect(0, 0, w1, h1)); 
                }

                rtb1.Render(cViewport3D);

                // A null label throws here, and the catch makes the method return null.
                if (pLabel.Length > 0)
                {
                    // RenderOpen replaces the visual's earlier rectangle, so only the text is
                    // drawn over the viewport, at 5,5 in 18-unit Helvetica.
                    using (DrawingContext dc = visual.RenderOpen())
                    {
                        dc.DrawText(new System.Windows.Media.FormattedText(pLabel,
                                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                System.Windows.FlowDirection.LeftToRight,
                                new System.Windows.Media.Typeface("Helvetica"),
                                18,
                                System.Windows.Media.Brushes.Black),
                                new System.Windows.Point(5, 5));
                        dc.Close();
                        rtb1.Render(visual);
                    }
                }
                    

                rtb = rtb1;
            }
            catch { }
            // Null when anything in the rendering failed.
            return rtb;
        }

        public void FileDelete(string pFilePath)
        {
            try
            {
                if (System.IO.File.Exists(pFilePath))
                {
                    // Setting the attributes to Normal clears any read-only flag so that the
                    // delete below is not refused for that reason.
                    System.IO.File.SetAttributes(pFilePath, System.IO.FileAttributes.Normal);
                }
            }
            catch
            {
            }
            try
            {
                if (System.IO.File.Exists(pFilePath))
                {
                    // Errors are ignored, so a file that cannot be deleted stays on disk without
                    // any report.
                    System.IO.File.Delete(pFilePath);
                }
            }
            catch
            {
                //Exceptions result when File is Open
            }

        }

        public bool SaveToFile(string pFname, string pLabel, System.Drawing.Size pSize, double pScale)
        {
            try
            {
                // The old file is removed before the extension is checked, so an unsupported
                // extension still leaves no file behind.
                FileDelete(pFname);
            }
            catch { }

            try
            {
                RenderTargetBitmap lBitmap = GetBitmap(pLabel, pSize, pScale);
                // Lowercasing lets extensions such as .PNG or .JPEG match.
                string FileExt = System.IO.Path.GetExtension(pFname).ToLower();
                BitmapEncoder encoder;
                if (FileExt == ".gif")
                {
                    encoder = new GifBitmapEncoder();
                }
                else if (FileExt == ".png")
                {
                    encoder = new PngBitmapEncoder();
                }
                else if (FileExt == ".bmp")
                {
                    encoder = new BmpBitmapEncoder();
                }
                else if ((FileExt == ".jpg") || (FileExt == ".jpeg"))
                {
                    encoder = new JpegBitmapEncoder();
                }
                else
                {
                    return false;
                }

                // A null bitmap from GetBitmap ends up in the catch below, which returns false.
                BitmapFrame lBitmapFrame = BitmapFrame.Create(lBitmap);
                encoder.Frames.Add(lBitmapFrame);
                using (Stream stm = File.Create(pFname))
                {
                    encoder.Save(stm);
                }
                lBitmap = null;
                // Forces a collection and waits for finalizers so the dropped bitmap's memory is
                // reclaimed before returning.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch
            {
            }
            return false;

        }
    }
}
