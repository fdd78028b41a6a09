/*
 * Saves a chosen guy brace, together with a copy of its anchor, as the default auto-guy XML file,
 * and reads that file back as a new anchor. It also attaches a default load case to a pole, read
 * from per-key XML files. All three build paths the same way: the application-data folder, then
 * cDefaultEnvironmentRootPath, then a name upper-cased with spaces removed, then ".xml".
 * SetDefaultAutoGuy and GetDefaultAutoGuy must agree on the name "AutoGuyDefault": the save passes
 * it to the serializer and the load scans for an element of that name. Each loaded element gets a
 * new Guid, so repeated loads never share an identity.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {
        /// <summary>
        /// Set the auto-guy to be the default when new structures are built.
        /// </summary>
        /// <param name="pOrigGuy"></param>
        public void SetDefaultAutoGuy(PPLGuyBrace pOrigGuy)
        {
            //  First cut the actual guy out of the anchor.
            PPLGuyBrace lGuySplit = (PPLGuyBrace)pOrigGuy.CopyElement();
            // The copy keeps only the guy itself: its children are dropped and its Parent link is
            // cleared, so it is detached from the original's parent.
            lGuySplit.Children.Clear();
            lGuySplit.Parent = null;

            //  Stop if the guy is just orphaned in space.
            if (pOrigGuy.Parent is PPLAnchor == false) return;

            //  Split the anchor.
            PPLAnchor lAnchorSplit = (PPLAnchor)pOrigGuy.Parent.CopyElement();
            // The anchor copy is emptied and then given the guy copy as its only child, with both
            // the child list and the Parent link set. The saved anchor therefore describes exactly
            // one anchor-and-guy pair.
            lAnchorSplit.Children.Clear();
            lAnchorSplit.Children.Add(lGuySplit);
            lGuySplit.Parent = lAnchorSplit;

            //  Save an auto-guy.
            const string cAppName = "AutoGuyDefault";
            // A failure to create the folder is only logged; a missing folder then shows up later
            // as a failed write and the error message.
            string lBasePath = GetFolderPath(PPLFolder.ApplicationData) + cDefaultEnvironmentRootPath;
            try
            {
                System.IO.Directory.CreateDirectory(lBasePath);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            // With cAppName "AutoGuyDefault" this gives the file name "AUTOGUYDEFAULT.xml", the
            // same name GetDefaultAutoGuy builds.
            lBasePath = lBasePath + cAppName.Trim().ToUpper().Replace(" ", "") + ".xml";

            // The anchor is serialized before any file work, so the element tree is complete when
            // the writer opens.
            PPLSerializer lSer = new PPLSerializer(cAppName);
            lAnchorSplit.Serialize(lSer);
            try
            {
                // Any earlier file is removed first; a failed delete is logged and the write still
                // goes ahead.
                FileDelete(lBasePath);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            try
            {
                using (XmlTextWriter lWriter = new XmlTextWriter(lBasePath, Encoding.UTF8))
                {
                    lWriter.Formatting = Formatting.Indented;

                    // The serialized anchor is nested inside a PPLAUTOGUY root element;
                    // GetDefaultAutoGuy skips past that root by scanning for the inner element.
                    lWriter.WriteStartDocument();
                    //  Write the root PPL tag.
                    lWriter.WriteStartElement("PPLAUTOGUY");

                    lSer.SaveToXMLstream(lWriter);

                    lWriter.WriteEndElement();
                    lWriter.WriteEndDocument();

                    lWriter.Close();
                }
            }
            catch
            {
                // Any failure while opening or writing the file shows this message and returns, so
                // the success message below appears only after a complete write.
                PPLMessageBox.Show("Error setting Auto-Guy \"" + lAnchorSplit.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + " / " + lGuySplit.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + "\" set as the default.", "Error: Default Auto-Guy Not Set");
                return;
            }
            PPLMessageBox.Show("Auto-Guy \"" + lAnchorSplit.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + " / " + lGuySplit.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + "\" set as the default.", "Default Auto-Guy");
        }

        /// <summary>
        /// Returns the saved default anchor with its guy, or null when the file is missing, the
        /// expected element is absent or deserialization throws, because every exception is
        /// swallowed.
        /// </summary>
        public PPLAnchor GetDefaultAutoGuy()
        {
            try
            {
                const string cAppName = "AutoGuyDefault";
                string lFile = GetFolderPath(PPLFolder.ApplicationData) + cDefaultEnvironmentRootPath + cAppName.Trim().ToUpper().Replace(" ", "") + ".xml";

                using (XmlTextReader lReader = new XmlTextReader(lFile))
                {
                    // A null resolver stops the reader from resolving external references such as
                    // DTDs while parsing.
                    lReader.XmlResolver = null;

                    //  Read until we find the "AutoGuyDefault" tag.
                    while (lReader.NodeType != XmlNodeType.Element || lReader.Name != "AutoGuyDefault")
                    {
                        if (!lReader.Read()) throw new Exception("AutoGuyDefault tag not found.");
                    }

                    PPLSerializer lSer = new PPLSerializer("");
                    lSer.LoadFromXMLstream(lReader);

                    PPLAnchor lAnchor = new PPLAnchor(cSchema);
                    lAnchor.Serialize(lSer);
                    // A new Guid keeps each retrieved anchor distinct from any earlier copy made
                    // from the same file.
                    lAnchor.Guid = Guid.NewGuid();
                    return lAnchor;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// If so configured and the given pole doesn't have a LoadCase applied, this routine will apply
        /// a default LoadCase.
        /// </summary>
        /// <param name="pPole"></param>
        public void ApplyDefaultEnvironmentIfRequired(PPLPole pPole)
        {
            // Poles inside a multi-pole structure are skipped first, and every pole is skipped
            // when cApplyDefaultEnvironmentIfRequired is off.
            if (pPole.Parent is PPLMultiPoleStructure) return;
            if (cApplyDefaultEnvironmentIfRequired == false) return;

            DebugAssert(pPole != null, "Assert Fails", "ApplyDefaultEnvironmentIfRequired", 1802);

            DebugAssert(pPole != null, "Assert Fails", "ApplyDefaultEnvironmentIfRequired", 1803);

            // Any existing environment child stops the routine, so this adds at most one default
            // and never replaces an existing load case.
            foreach (PPLElement lElement in pPole.Children)
            {
                if (lElement is PPLEnvironment) return;
            }
            DebugAssert(pPole != null, "Assert Fails", "ApplyDefaultEnvironmentIfRequired", 1811);

            DebugAssert(pPole != null, "Assert Fails", "ApplyDefaultEnvironmentIfRequired", 1812);
            string lKey = pPole.GetSchemaKey();
            //  No environment, let's try to to apply a default one.
            string lAppName = GetFolderPath(PPLFolder.ApplicationData) + cDefaultEnvironmentRootPath + lKey.Trim().ToUpper().Replace(" ", "") + ".xml";
            // Fallback order is the exact key file, then the same path with a STANDARDS.,
            // STANDARD. or ALTERNATE. segment collapsed to a dot, then a fixed Other.xml. For
            // example, a key "Wood Standards.Grade A" becomes WOODSTANDARDS.GRADEA.xml and then
            // falls back to WOOD.GRADEA.xml.
            if (System.IO.File.Exists(lAppName) == false)
            {
                //  Remove the LoadCase identifier to get a fallback loadcase.
                lAppName = lAppName.Replace("STANDARDS.", ".");
                lAppName = lAppName.Replace("STANDARD.", ".");
                lAppName = lAppName.Replace("ALTERNATE.", ".");
                if (System.IO.File.Exists(lAppName) == false)
                {
                    // This last fallback is built without cDefaultEnvironmentRootPath, from a
                    // fixed folder under application data.
                    lAppName = GetFolderPath(PPLFolder.ApplicationData) + @"\OsmosePPL\DefaultEnvironment\Other.xml";
                    if (System.IO.File.Exists(lAppName) == false)
                    {
                        // When no file exists at any of the three paths, the pole is left without
                        // a load case and the user is told how to set a default.
                        PPLMessageBox.Show("No default LoadCase for \"" + lKey + "\" selected.  This pole will be created with no LoadCase.\n\nTo perform analysis on the pole select a LoadCase from the catalog and add it to the pole.\n\nTo select a default LoadCase right click on the LoadCase in the catalog and set it to the default from the context menu.", "No default");
                        return;
                    }
                }
            }

            try
            { 
               using (XmlTextReader lReader = new XmlTextReader(lAppName) )
                {
                    lReader.XmlResolver = null;

                    //  Read until we find the "DefaultEnvironment" tag.
                    while (lReader.NodeType != XmlNodeType.Element || lReader.Name != "DefaultEnvironment")
                    {
                        // The reader moves forward until it sits on the DefaultEnvironment
                        // element, so LoadFromXMLstream starts from that element.
                        if (!lReader.Read()) throw new Exception("DefaultEnvironment tag not found.");
                    }

                    PPLSerializer lSer = new PPLSerializer("");
                    lSer.LoadFromXMLstream(lReader);

                    PPLEnvironment lEnvironment = new PPLEnvironment(cSchema);
                    lEnvironment.Serialize(lSer);

                    // A fresh Guid separates this copy from others made from the same file. The
                    // Solver value set next follows gLegacyModeOnly and overrides any Solver the
                    // file stored.
                    lEnvironment.Guid = Guid.NewGuid();

                    //  Set the solver preference according to the legacy mode setting.
                    if (gLegacyModeOnly)
                        lEnvironment.SetValue("Solver", "Legacy");
                    else lEnvironment.SetValue("Solver", "Advanced");

                    // The environment is attached only once it is fully built, with both the child
                    // list and the Parent link set.
                    pPole.Children.Add(lEnvironment);
                    lEnvironment.Parent = pPole;
                }
            }
            catch
            {
                // A parse failure is reported through DebugFail and leaves the pole without an
                // added environment.
                DebugFail("Error applying default LoadCase", "ApplyDefaultEnvironmentIfRequired", 1874);
            }
        }
    }
}
