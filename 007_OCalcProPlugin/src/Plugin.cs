/*
 * Adds an "Export to STL" item to the host's first toolbar dropdown and, when it is clicked,
 * writes the triangles of the main structure and all of its descendant elements to an ASCII STL
 * file. AddToMenu stores the host reference that every later handler relies on. The menu item is
 * enabled only while a main structure exists, and this is rechecked each time the dropdown opens.
 * Any exception raised during the export is shown to the user in a message box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using LanlaNex;
using System.Windows.Media.Media3D;

namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        /// <summary>
        /// Set in AddToMenu; the click and dropdown handlers read it, so they only work after the
        /// plugin has been added to the menu.
        /// </summary>
        private PPLMain cPPLMain;
        private ToolStripMenuItem cShowOnGoogleEarthButton;

        public PLUGIN_TYPE Type
        {
            get { return PLUGIN_TYPE.FormPlugin; }
        }

        public string Name
        {
            get { return "Export to STL"; }
        }

        public string Description
        {
            get { return this.Name; }
        }

        public void AddForm(PPLMain pPPLMain)
        {
            throw new NotImplementedException(this.Name + " is not a docked plugin.");
        }

        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;
            
            cShowOnGoogleEarthButton = new ToolStripMenuItem(this.Name);

            int i = 0;
            // Only the first toolbar item is checked; if it is not a dropdown, the item still gets
            // its Click handler but is never placed on a menu.
            if (pToolStrip.Items[i] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton tsb = pToolStrip.Items[i] as ToolStripDropDownButton;
                // Inserting at Count - 1 places the item before the last existing entry, so the
                // dropdown must already hold at least one item. With [A, B, Last], the item goes
                // in first to give [A, B, Item, Last], then the separator gives [A, B, Item, Sep,
                // Last].
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, cShowOnGoogleEarthButton);
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, new ToolStripSeparator());

                tsb.DropDownOpened += new EventHandler(tsb_DropDownOpened);
            }

            cShowOnGoogleEarthButton.Click += new EventHandler(showOnGoogleEarth_Click);
        }

        private void showOnGoogleEarth_Click(object sender, EventArgs e)
        {
            try
            {
                ExportToSTL();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsb_DropDownOpened(object sender, EventArgs e)
        {
            bool b = false;
            if (cPPLMain != null)
            {
                // The export dereferences the main structure, so the item stays disabled when
                // there is none.
                b = cPPLMain.GetMainStructure() != null;
            }
            cShowOnGoogleEarthButton.Enabled = b;
        }

        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            return null;
        }

        private void ExportToSTL()
        {
            try
            {
                string fileName = PPLMain.MakeLegalFileName(cPPLMain.GetMainStructure().GetValueAndConvertToString("Pole Number"));

                // Export only proceeds when the structure sits under a ground line; otherwise it
                // returns silently, with no dialog and no file.
                PPLGroundLine g = cPPLMain.GetMainStructure().Parent as PPLGroundLine;
                if (g == null)
                    return;

                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.Filter = "STL File (.stl)|*.stl";
                dlgSaveFile.Title = "STL";

                string regKey = PPLMain.cRegistryBase + "Export";
                string lastSTLFolder = "LastSTL";

                PPLMain.PPLRegistry.RegistryKey nKeyStart = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(regKey);
                if (nKeyStart == null)
                {
                    nKeyStart = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regKey);
                }
                // Starts in the folder saved by the previous export, falling back to the user's
                // Personal folder.
                dlgSaveFile.InitialDirectory = nKeyStart.GetValue(lastSTLFolder, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
                
                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    nKeyStart = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(regKey);
                    // Remembers the chosen folder so the next export opens there.
                    nKeyStart.SetValue(lastSTLFolder, Path.GetDirectoryName(dlgSaveFile.FileName));

                    //Create a new file for writing
                    string strStlFileName = dlgSaveFile.FileName;
                        PPLMain.FileDelete(strStlFileName);//to avoid error if one is open...
                    using (StreamWriter sw = new StreamWriter(strStlFileName))
                    {
                        PPLElement mainStructure = cPPLMain.GetMainStructure();
                        // The solid is named after the main structure's schema key and closed with
                        // a bare endsolid once all facets are written.
                        sw.WriteLine("solid " + mainStructure.GetSchemaKey());

                        //gathering positions:
                        WriteSTL(mainStructure, sw);

                        sw.WriteLine("endsolid");
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Walks the element tree depth-first, emitting each element's own mesh triangles before
        /// recursing into its children.
        /// </summary>
        void WriteSTL(PPLElement pElem, StreamWriter pSw)
        {
            if (pElem.DisplayedGeometries.Count > 0)
            {
                foreach (System.Windows.Media.Media3D.GeometryModel3D geom in pElem.DisplayedGeometries)
                {
                    if (geom.Geometry is System.Windows.Media.Media3D.MeshGeometry3D)
                    {
                        System.Windows.Media.Media3D.MeshGeometry3D mesh = geom.Geometry as System.Windows.Media.Media3D.MeshGeometry3D;

                        // Every three consecutive triangle indices form one facet.
                        for (int i = 0; i < mesh.TriangleIndices.Count; i += 3)
                        {
                            // The facet normal is always written as zero and is not computed here.
                            pSw.WriteLine(" facet normal 0 0 0");
                            pSw.WriteLine("  outer loop");
                            // Swapping Y and Z mirrors the model, which reverses triangle
                            // orientation. Writing the indices (a, b, c) as c, b, a reverses it
                            // back, so facets keep the same facing relative to the model.
                            for (int j = 2; j >= 0; j--)
                            {
                                pSw.Write("    vertex ");
                                Point3D p = mesh.Positions[mesh.TriangleIndices[i + j]];
                                // InvariantCulture guarantees a '.' decimal separator, so 1.5
                                // never becomes "1,5" under another locale.
                                pSw.Write(p.X.ToString(CultureInfo.InvariantCulture)); pSw.Write(" ");
                                pSw.Write(p.Z.ToString(CultureInfo.InvariantCulture)); pSw.Write(" ");
                                pSw.WriteLine(p.Y.ToString(CultureInfo.InvariantCulture));
                            }
                            pSw.WriteLine("  endloop");
                            pSw.WriteLine(" endfacet");
                        }
                    }
                }
            }
            // Children are visited even when this element displays no geometry itself.
            foreach (PPLElement pChild in pElem.Children)
            {
                WriteSTL(pChild, pSw);
            }
        }
    }
}
