/*
 * Holds one load case of a structural model, made of three gravity components and lists of node
 * loads, beam loads of several shapes and prescribed node motions, and writes it to XML and reads
 * it back. Each Add method appends a new item and gives it a 1-based id equal to the list count,
 * which the nested types' Index turns back into a 0-based list position. Writing nests one element
 * per item inside a LOAD_CASE element, one list after another. Reading walks the LOAD_CASE
 * children, creates each item through the same Add methods and lets the item parse its own
 * attributes. Items refer to nodes and beams by 1-based id, so the pNodes and pBeams lists passed
 * to the reader must already hold id N at position N-1. The uniform and point beam loads can
 * report their components in both beam-local and global axes by converting through their beam on
 * demand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace PriteNex
{
    /// <summary>
    /// a LoadCase is a collection of forces and boundary conditions
    /// </summary>
    public class LoadCase
    {
        /// <summary>
        /// Element name for a load case. The reader's loop stops on an end element with this name,
        /// so it must match what Serialize(XmlWriter) writes.
        /// </summary>
        public const string XmlKey = "LOAD_CASE";

        /// <summary>
        /// Optional. It is written as the Name attribute only when non-null, and it is read back as
        /// null when that attribute is absent.
        /// </summary>
        public string cLoadCaseName = null;
        public object Tag = null; // to allow application programs to hook to this object.

        /// <summary>
        /// Each list's positions are tied to its items' ids: an item added through the matching Add
        /// method gets id = Count after the add, so ids run 1, 2, 3 and Index = id - 1 is the
        /// position. Adding straight to a list skips that numbering and leaves the item's id at -1.
        /// </summary>
        public List<NodeLoad> cNodeLoads = new List<NodeLoad>();
        public List<BeamUniformLoad> cBeamUniformLoads = new List<BeamUniformLoad>();
        public List<BeamPointLoad> cBeamPointLoads = new List<BeamPointLoad>();
        public List<NodeSettling> cNodeSettlings = new List<NodeSettling>();
        public List<BeamThermalLoad> cBeamThermalLoads = new List<BeamThermalLoad>();
        public List<BeamTrapezoidalLoad> cBeamTrapezoidalLoads = new List<BeamTrapezoidalLoad>();
        public List<BeamTriangularLoad> cBeamTriangularLoads = new List<BeamTriangularLoad>();

        public double cGravitationalAccellerationX = 0.0;
        public double cGravitationalAccellerationY = 0.0;
        public double cGravitationalAccellerationZ = 0.0;

        /// <summary>
        /// The writer emits node loads, uniform, point, thermal, trapezoidal and triangular loads,
        /// then settlements. The reader dispatches on element name, so it does not depend on this
        /// order.
        /// </summary>
        public void Serialize(XmlWriter pWriter)
        {
            // Writes the case name, the gravity values and every load and settlement.
            // Each child element is written by its own Serialize, nested inside this LOAD_CASE
            // element.
            pWriter.WriteStartElement(XmlKey);
            if (cLoadCaseName != null)
            {
                pWriter.WriteAttributeString("Name", cLoadCaseName);
            }
            // Invariant culture keeps the decimal point as '.', so 9.81 is written as "9.81" and
            // not "9,81" under a comma-decimal locale. This matches the invariant parse in the
            // reader.
            pWriter.WriteAttributeString("Gx", cGravitationalAccellerationX.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Gy", cGravitationalAccellerationY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Gz", cGravitationalAccellerationZ.ToString(CultureInfo.InvariantCulture));
            foreach (NodeLoad myNodeLoad in cNodeLoads)
            {
                myNodeLoad.Serialize(pWriter);
            }
            foreach (BeamUniformLoad myBeamUniformLoad in cBeamUniformLoads)
            {
                myBeamUniformLoad.Serialize(pWriter);
            }
            foreach (BeamPointLoad myBeamPointLoad in cBeamPointLoads)
            {
                myBeamPointLoad.Serialize(pWriter);
            }
            foreach (BeamThermalLoad myBeamThermalLoad in cBeamThermalLoads)
            {
                myBeamThermalLoad.Serialize(pWriter);
            }
            foreach (BeamTrapezoidalLoad myBeamTrapezoidalLoad in cBeamTrapezoidalLoads)
            {
                myBeamTrapezoidalLoad.Serialize(pWriter);
            }
            foreach (BeamTriangularLoad myBeamTriangularLoad in cBeamTriangularLoads)
            {
                myBeamTriangularLoad.Serialize(pWriter);
            }
            foreach (NodeSettling myNodeSettling in cNodeSettlings)
            {
                myNodeSettling.Serialize(pWriter);
            }
            pWriter.WriteEndElement();
        }
        /// <summary>
        /// Expects the reader to sit on the LOAD_CASE start element, so that the attributes read
        /// here belong to it. On return the reader sits on the matching end element, or still on
        /// the start element if that element was empty, so the caller makes the next Read. Items
        /// are appended to the existing lists, so reading into a non-empty case adds to what is
        /// already there.
        /// </summary>
        public void Serialize(XmlReader pReader, List<Node> pNodes, List<Beam> pBeams)
        {
            // Null when absent, which matches a writer that left the attribute out.
            cLoadCaseName = pReader.GetAttribute("Name");
            // A present but non-numeric value throws FormatException.
            cGravitationalAccellerationX = Convert.ToDouble(pReader.GetAttribute("Gx"), CultureInfo.InvariantCulture);
            cGravitationalAccellerationY = Convert.ToDouble(pReader.GetAttribute("Gy"), CultureInfo.InvariantCulture);
            cGravitationalAccellerationZ = Convert.ToDouble(pReader.GetAttribute("Gz"), CultureInfo.InvariantCulture);
            // An empty element (<LOAD_CASE ... />) has no children and no separate end tag.
            // Entering the loop would read past it looking for an end element that never comes.
            if (pReader.IsEmptyElement != true)
            {
                // The loop runs until the end tag of this load case. An end tag with any other
                // name does not stop it, because both the node type and the name must match.
                while (pReader.NodeType != XmlNodeType.EndElement || 
                        pReader.Name != XmlKey)
                {
                    // Only start elements are dispatched. Text, whitespace, end elements and
                    // element names not in the switch are passed over by the Read at the bottom of
                    // the loop.
                    if (pReader.NodeType == XmlNodeType.Element)
                    {
                        switch(pReader.Name)
                        {
                            case NodeLoad.XmlKey:
                                // With null, the lookup returns an existing node load whose cNode
                                // is still null if there is one, and otherwise adds a new one. The
                                // Serialize call then sets cNode from the file and overwrites the
                                // count-based id with the file's Id. Passing null skips the step
                                // that links the node back to its load, so on this path only the
                                // load refers to the node.
                                NodeLoad myNodeLoad = FindOrAddNodeLoad(null);
                                myNodeLoad.Serialize(pReader, pNodes);
                                break;
                            case BeamUniformLoad.XmlKey:
                                // Each Add call appends first, and the element's Id attribute then
                                // replaces the count-based id. Index therefore matches list
                                // position only when the file's ids run 1..n in element order.
                                BeamUniformLoad myBeamUniformLoad = AddBeamUniformLoad();
                                myBeamUniformLoad.Serialize(pReader, pBeams);
                                break;
                            case BeamPointLoad.XmlKey:
                                BeamPointLoad myBeamPointLoad = AddBeamPointLoad();
                                myBeamPointLoad.Serialize(pReader, pBeams);
                                break;
                            case BeamThermalLoad.XmlKey:
                                BeamThermalLoad myBeamThermalLoad = AddBeamThermalLoad();
                                myBeamThermalLoad.Serialize(pReader, pBeams);
                                break;
                            case BeamTrapezoidalLoad.XmlKey:
                                BeamTrapezoidalLoad myBeamTrapezoidalLoad = AddBeamTrapezoidalLoad();
                                myBeamTrapezoidalLoad.Serialize(pReader, pBeams);
                                break;
                            case BeamTriangularLoad.XmlKey:
                                BeamTriangularLoad myBeamTriangularLoad = AddBeamTriangularLoad();
                                myBeamTriangularLoad.Serialize(pReader, pBeams);
                                break;
                            case NodeSettling.XmlKey:
                                NodeSettling myNodeSettling1 = AddNodeSettling();
                                myNodeSettling1.Serialize(pReader, pNodes);
                                break;
                        }
                    }
                    // Each child's Serialize reads only attributes and does not move the reader,
                    // so this single Read advances past every node. If the document ends before
                    // the LOAD_CASE end tag, Read returns false and a general Exception is thrown.
                    if (!pReader.Read())
                    {
                        throw new Exception("Unexpected end of XML");
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first node load whose cNode is the same reference as pNode, so repeated
        /// calls for one node return the same object and its values add up there. If none matches,
        /// a new load is appended with id = count, and when pNode is non-null both directions of
        /// the link are set. For example, with two loads already present, a new load for node A
        /// gets id 3 and A.cNodeLoad points to it.
        /// </summary>
        public NodeLoad FindOrAddNodeLoad(Node pNode)
        {
            foreach (NodeLoad myNodeLoad in cNodeLoads)
            {
                if (myNodeLoad.cNode == pNode)
                {
                    return myNodeLoad;
                }
            }
            NodeLoad myNewNodeLoad = new NodeLoad();
            cNodeLoads.Add(myNewNodeLoad);
            myNewNodeLoad.cNodeLoadId = cNodeLoads.Count;
            if (pNode != null)
            {
                myNewNodeLoad.cNode = pNode;
                pNode.cNodeLoad = myNewNodeLoad;
            }
            return myNewNodeLoad;
        }
        /// <summary>
        /// Appends a fresh uniform load and numbers it by list size: the first call on an empty
        /// case gives id 1 (Index 0). The caller must set cBeam before the load is written or
        /// converted, since both dereference it.
        /// </summary>
        public BeamUniformLoad AddBeamUniformLoad()
        {
            BeamUniformLoad myBeamUniformLoad = new BeamUniformLoad();
            cBeamUniformLoads.Add(myBeamUniformLoad);
            myBeamUniformLoad.cBeamUniformLoadId = cBeamUniformLoads.Count;
            return myBeamUniformLoad;
        }
        /// <summary>
        /// Uses the same numbering as the other Add methods. No lookup by beam is made, so several
        /// point loads can sit on one beam.
        /// </summary>
        public BeamPointLoad AddBeamPointLoad()
        {
            BeamPointLoad myBeamPointLoad = new BeamPointLoad();
            cBeamPointLoads.Add(myBeamPointLoad);
            myBeamPointLoad.cBeamPointLoadId = cBeamPointLoads.Count;
            return myBeamPointLoad;
        }
        /// <summary>
        /// Appends a new prescribed motion with id = list count. Its cNode starts null, which
        /// PrescribedMotionLegal reports as not legal until a node is assigned.
        /// </summary>
        public NodeSettling AddNodeSettling()
        {
            NodeSettling myNodeSettling = new NodeSettling();
            cNodeSettlings.Add(myNodeSettling);
            myNodeSettling.cNodeSettlingId = cNodeSettlings.Count;
            return myNodeSettling;
        }
        /// <summary>
        /// true only if every prescribed motion in this load case is legal
        /// </summary>
        public bool PrescribedMotionLegal
        {
            // Stops at the first settlement that fails. An empty list returns true.
            get
            {
                foreach (NodeSettling myNodeSettling in cNodeSettlings)
                {
                    if (!myNodeSettling.PrescribedMotionLegal)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Numbers the new load as the other Add methods do. All thermal values start at 0.0.
        /// </summary>
        public BeamThermalLoad AddBeamThermalLoad()
        {
            BeamThermalLoad myBeamThermalLoad = new BeamThermalLoad();
            cBeamThermalLoads.Add(myBeamThermalLoad);
            myBeamThermalLoad.cBeamThermalLoadId = cBeamThermalLoads.Count;
            return myBeamThermalLoad;
        }
        /// <summary>
        /// Appends a trapezoidal load with id = list count. Its coordinate space starts as
        /// BEAM_LOCAL and all its values start at 0.0.
        /// </summary>
        public BeamTrapezoidalLoad AddBeamTrapezoidalLoad()
        {
            BeamTrapezoidalLoad myBeamTrapezoidalLoad = new BeamTrapezoidalLoad();
            cBeamTrapezoidalLoads.Add(myBeamTrapezoidalLoad);
            myBeamTrapezoidalLoad.cBeamTrapezoidalLoadId = cBeamTrapezoidalLoads.Count;
            return myBeamTrapezoidalLoad;
        }
        /// <summary>
        /// Stores the count in cId, which is this type's id field.
        /// </summary>
        public BeamTriangularLoad AddBeamTriangularLoad()
        {
            BeamTriangularLoad myBeamTriangularLoad = new BeamTriangularLoad();
            cBeamTriangularLoads.Add(myBeamTriangularLoad);
            myBeamTriangularLoad.cId = cBeamTriangularLoads.Count;
            return myBeamTriangularLoad;
        }
        /// <summary>
        /// Three force and three moment components applied at one node, written as Fx, Fy, Fz, Mx,
        /// My and Mz.
        /// </summary>
        public class NodeLoad
        {
            public const string XmlKey = "NODE_LOAD";

            public string cNodeLoadName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            public Node cNode = null;
            public double cForceX = 0.0;
            public double cForceY = 0.0;
            public double cForceZ = 0.0;
            public double cMomentX = 0.0;
            public double cMomentY = 0.0;
            public double cMomentZ = 0.0;

            /// <summary>
            /// -1 marks a load that has not yet been numbered. Add and the reader replace it with a
            /// 1-based id.
            /// </summary>
            public int cNodeLoadId = -1;

            /// <summary>
            /// 0-based position in the owning cNodeLoads list, valid while ids stay 1..n in list
            /// order. An unnumbered load gives -2.
            /// </summary>
            public int Index
            {
                get { return cNodeLoadId - 1; }
            }
            /// <summary>
            /// cNode must be set, because its cNodeId is written as the Node reference. The reader
            /// resolves that id back to list position id - 1.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cNodeLoadId.ToString());
                if (cNodeLoadName != null)
                {
                    pWriter.WriteAttributeString("Name", cNodeLoadName);
                }
                pWriter.WriteAttributeString("Node", cNode.cNodeId.ToString());
                pWriter.WriteAttributeString("Fx", cForceX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Fy", cForceY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Fz", cForceZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Mx", cMomentX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("My", cMomentY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Mz", cMomentZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Node> pNodes)
            {
                // Convert.ToInt32 on a missing attribute gives 0.
                cNodeLoadId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cNodeLoadName = pReader.GetAttribute("Name");
                int myNodeId = Convert.ToInt32(pReader.GetAttribute("Node"));
                // Node ids are 1-based, so Node="4" picks pNodes[3]. A missing or zero Node
                // attribute becomes index -1, and the list indexer throws
                // ArgumentOutOfRangeException.
                cNode = pNodes[myNodeId - 1];
                cForceX = Convert.ToDouble(pReader.GetAttribute("Fx"), CultureInfo.InvariantCulture);
                cForceY = Convert.ToDouble(pReader.GetAttribute("Fy"), CultureInfo.InvariantCulture);
                cForceZ = Convert.ToDouble(pReader.GetAttribute("Fz"), CultureInfo.InvariantCulture);
                cMomentX = Convert.ToDouble(pReader.GetAttribute("Mx"), CultureInfo.InvariantCulture);
                cMomentY = Convert.ToDouble(pReader.GetAttribute("My"), CultureInfo.InvariantCulture);
                cMomentZ = Convert.ToDouble(pReader.GetAttribute("Mz"), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// A load spread along one beam, given as three components. The stored X, Y and Z are in
        /// the space named by cCoordinateSpace, and the _Global and _Local getters convert them on
        /// demand.
        /// </summary>
        public class BeamUniformLoad
        {
            public const string XmlKey = "UNIFORM_LOAD";

            public string cBeamUniformLoadName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            /// <summary>
            /// Tells which axes the stored X, Y and Z are in. It is written by enum name and read
            /// back by the text test in the reader.
            /// </summary>
            public enum COORDINATE_SPACE { BEAM_LOCAL, GLOBAL };
            /// <summary>
            /// New uniform loads default to beam-local axes.
            /// </summary>
            public COORDINATE_SPACE cCoordinateSpace = LoadCase.BeamUniformLoad.COORDINATE_SPACE.BEAM_LOCAL;
            public Beam cBeam = null;
            public double cBeamUniformLoadX = 0.0;
            public double cBeamUniformLoadY = 0.0;
            public double cBeamUniformLoadZ = 0.0;

            /// <summary>
            /// Set by AddBeamUniformLoad to the list count and overwritten by the Id attribute on
            /// read.
            /// </summary>
            public int cBeamUniformLoadId = -1;

            public int Index
            {
                get { return cBeamUniformLoadId - 1; }
            }
            // need to be able to access these values always. convert if need be
            public double cBeamUniformLoad_GlobalX
            {
                // Global values are returned as stored. Local values go through
                // cBeam.LocalToGlobal, which computes all three components and keeps one. Reading
                // X, Y and Z therefore runs the transform three times, and cBeam must be non-null
                // for a local load.
                get
                {
                    if(cCoordinateSpace == LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamUniformLoadX;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalX;
                    }
                }
            } 
            public double cBeamUniformLoad_GlobalY
            {
                get
                {
                    // Same pattern as the X getter, returning the Y output of the transform.
                    if (cCoordinateSpace == LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamUniformLoadY;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalY;
                    }
                }
            } 
            public double cBeamUniformLoad_GlobalZ
            {
                get
                {
                    // Same pattern again, returning the Z output of the transform.
                    if (cCoordinateSpace == LoadCase.BeamUniformLoad.COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamUniformLoadZ;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalZ;
                    }
                } 
            } 
            public double cBeamUniformLoad_LocalX
            {
                get 
                { 
                    // Works in the other direction: local values are returned as stored, and
                    // global values pass through cBeam.GlobalToLocal. A load already in the
                    // requested space does not need its beam.
                    if(cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamUniformLoadX;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalX;
                    }
                } 
            }
            public double cBeamUniformLoad_LocalY
            {
                get 
                { 
                    if(cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamUniformLoadY;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalY;
                    }
                } 
            }
            public double cBeamUniformLoad_LocalZ
            {
                get 
                {
                    if(cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamUniformLoadZ;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamUniformLoadX, cBeamUniformLoadY, cBeamUniformLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalZ;
                    }
                     
                } 
            }

            /// <summary>
            /// Coords is written as the enum name, BEAM_LOCAL or GLOBAL. The components are written
            /// as stored, without conversion, so Lx, Ly and Lz are in the space that Coords names.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cBeamUniformLoadId.ToString());
                if (cBeamUniformLoadName != null)
                {
                    pWriter.WriteAttributeString("Name", cBeamUniformLoadName);
                }
                pWriter.WriteAttributeString("Beam", cBeam.cBeamId.ToString());
                pWriter.WriteAttributeString("Coords", cCoordinateSpace.ToString());
                pWriter.WriteAttributeString("Lx", cBeamUniformLoadX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Ly", cBeamUniformLoadY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Lz", cBeamUniformLoadZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Beam> pBeams)
            {
                cBeamUniformLoadId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cBeamUniformLoadName = pReader.GetAttribute("Name");
                int myBeamId = Convert.ToInt32(pReader.GetAttribute("Beam"));
                cBeam = pBeams[myBeamId - 1];
                // After upper-casing, any Coords text containing GLOB gives GLOBAL, for example
                // "GLOBAL" or "global". Anything else gives BEAM_LOCAL, including a missing
                // attribute, which the ?? turns into empty text.
                if ((pReader.GetAttribute("Coords") ?? "").ToUpper().Contains("GLOB"))
                {
                    cCoordinateSpace = COORDINATE_SPACE.GLOBAL;
                }
                else
                {
                    cCoordinateSpace = COORDINATE_SPACE.BEAM_LOCAL;
                }
                // Missing components read as 0.0, and text that is not numeric in invariant format
                // throws FormatException.
                cBeamUniformLoadX = Convert.ToDouble(pReader.GetAttribute("Lx"), CultureInfo.InvariantCulture);
                cBeamUniformLoadY = Convert.ToDouble(pReader.GetAttribute("Ly"), CultureInfo.InvariantCulture);
                cBeamUniformLoadZ = Convert.ToDouble(pReader.GetAttribute("Lz"), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// A concentrated load on a beam at cLocation, with three components in the space that
        /// cCoordinateSpace names. Its getters convert the components as the uniform load's getters
        /// do.
        /// </summary>
        public class BeamPointLoad
        {
            public const string XmlKey = "BEAM_POINT_LOAD";

            public string cBeamPointLoadName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            public enum COORDINATE_SPACE { BEAM_LOCAL, GLOBAL };
            /// <summary>
            /// New point loads default to beam-local axes.
            /// </summary>
            public COORDINATE_SPACE cCoordinateSpace = COORDINATE_SPACE.BEAM_LOCAL;
            public Beam cBeam = null;
            public double cBeamPointLoadX = 0.0;
            public double cBeamPointLoadY = 0.0;
            public double cBeamPointLoadZ = 0.0;
            public double cLocation = 0.0;          // 0.0 to Length

            public int cBeamPointLoadId = -1;

            public int Index
            {
                get { return cBeamPointLoadId - 1; }
            }
            // need to be able to access these values always. convert if need be
            public double cBeamUniformLoad_GlobalX
            {
                // Returns the global X component of this point load. When the load is local, the
                // stored triple is converted through cBeam.LocalToGlobal.
                get
                {
                    if (cCoordinateSpace == COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamPointLoadX;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalX;
                    }
                }
            }
            public double cBeamPointLoad_GlobalY
            {
                get
                {
                    // Same pattern as the X getter, returning the Y output.
                    if (cCoordinateSpace == COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamPointLoadY;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalY;
                    }
                }
            }
            public double cBeamPointLoad_GlobalZ
            {
                get
                {
                    if (cCoordinateSpace == COORDINATE_SPACE.GLOBAL)
                    {
                        return cBeamPointLoadZ;
                    }
                    else
                    {
                        double myGlobalX;
                        double myGlobalY;
                        double myGlobalZ;
                        cBeam.LocalToGlobal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myGlobalX, out myGlobalY, out myGlobalZ);
                        return myGlobalZ;
                    }
                }
            }
            public double cBeamPointLoad_LocalX
            {
                get
                {
                    // Local getters return the stored values for a local load. Otherwise they map
                    // the stored global triple through cBeam.GlobalToLocal, so cBeam must be set.
                    if (cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamPointLoadX;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalX;
                    }
                }
            }
            public double cBeamPointLoad_LocalY
            {
                get
                {
                    if (cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamPointLoadY;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalY;
                    }
                }
            }
            public double cBeamPointLoad_LocalZ
            {
                get
                {
                    if (cCoordinateSpace == COORDINATE_SPACE.BEAM_LOCAL)
                    {
                        return cBeamPointLoadZ;
                    }
                    else
                    {
                        double myLocalX;
                        double myLocalY;
                        double myLocalZ;
                        cBeam.GlobalToLocal(cBeamPointLoadX, cBeamPointLoadY, cBeamPointLoadZ, out myLocalX, out myLocalY, out myLocalZ);
                        return myLocalZ;
                    }
                }
            }

            /// <summary>
            /// cBeam must be set, because its cBeamId is written as the Beam reference. The
            /// components are written in the stored space, as Coords records.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cBeamPointLoadId.ToString());
                if (cBeamPointLoadName != null)
                {
                    pWriter.WriteAttributeString("Name", cBeamPointLoadName);
                }
                pWriter.WriteAttributeString("Beam", cBeam.cBeamId.ToString());
                pWriter.WriteAttributeString("Coords", cCoordinateSpace.ToString());
                pWriter.WriteAttributeString("Lx", cBeamPointLoadX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Ly", cBeamPointLoadY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Lz", cBeamPointLoadZ.ToString(CultureInfo.InvariantCulture));
                // Location is written in addition to the three components. No range check against
                // the beam length is made here or in the reader.
                pWriter.WriteAttributeString("Location", cLocation.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Beam> pBeams)
            {
                cBeamPointLoadId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cBeamPointLoadName = pReader.GetAttribute("Name");
                int myBeamId = Convert.ToInt32(pReader.GetAttribute("Beam"));
                // Beam ids are 1-based, so Beam="1" is pBeams[0].
                cBeam = pBeams[myBeamId - 1];
                // Coords must be present here: GetAttribute returns null for a missing attribute,
                // and calling ToString on it throws NullReferenceException. A present value is
                // matched by the same GLOB test as for uniform loads.
                if(pReader.GetAttribute("Coords").ToString().ToUpper().Contains("GLOB"))
                {
                    cCoordinateSpace = COORDINATE_SPACE.GLOBAL;
                }
                else
                {
                    cCoordinateSpace = COORDINATE_SPACE.BEAM_LOCAL;
                }
                cBeamPointLoadX = Convert.ToDouble(pReader.GetAttribute("Lx"), CultureInfo.InvariantCulture);
                cBeamPointLoadY = Convert.ToDouble(pReader.GetAttribute("Ly"), CultureInfo.InvariantCulture);
                cBeamPointLoadZ = Convert.ToDouble(pReader.GetAttribute("Lz"), CultureInfo.InvariantCulture);
                cLocation = Convert.ToDouble(pReader.GetAttribute("Location"), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// node settling causes a beam to be stretched as it settles.
        /// </summary>
        public class NodeSettling
        {
            /// <summary>
            /// The element name differs from the class name. The reader's switch matches on this
            /// constant, so reading and writing stay in step as long as both use it.
            /// </summary>
            public const string XmlKey = "NODE_PRESCRIBED_MOTION";

            public string cNodeSettlingName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            /// <summary>
            /// Holds three Settling components, checked against cXconst, cYconst and cZconst, and
            /// three Racking components, checked against cXXconst, cYYconst and cZZconst.
            /// </summary>
            public Node cNode = null;
            public double cNodeSettlingX = 0.0;
            public double cNodeSettlingY = 0.0;
            public double cNodeSettlingZ = 0.0;
            public double cNodeRackingX = 0.0;
            public double cNodeRackingY = 0.0;
            public double cNodeRackingZ = 0.0;
            /// <summary>
            /// Set by AddNodeSettling to the list count and overwritten by the Id attribute on
            /// read. Index is this id minus one.
            /// </summary>
            public int cNodeSettlingId = -1;

            public int Index
            {
                get { return cNodeSettlingId - 1; }
            }
            /// <summary>
            /// returns false if there is no node, the node has no beams, or a motion
            /// is prescribed in a direction in which the node is not constrained
            /// </summary>
            public bool PrescribedMotionLegal
            {
                get
                {
                    // A settlement with no node cannot be checked and is reported as not legal.
                    if (cNode == null)
                    {
                        return false;
                    }

                    // A node with no attached beams also fails.
                    if (cNode.cBeams.Count < 1)
                    {
                        return false;
                    }

                    // Zero components pass whatever the constraint; a non-zero component needs its
                    // matching flag to be true. For example, Sy = -0.01 on a node whose cYconst is
                    // false returns false, while Sy = 0 on the same node passes this check.
                    if (cNodeSettlingX != 0 && cNode.cXconst != true)
                    {
                        return false;
                    }
                    if (cNodeSettlingY != 0 && cNode.cYconst != true)
                    {
                        return false;
                    }
                    if (cNodeSettlingZ != 0 && cNode.cZconst != true)
                    {
                        return false;
                    }
                    // Racking components are checked against the doubled-letter flags in the same
                    // way.
                    if (cNodeRackingX != 0 && cNode.cXXconst != true)
                    {
                        return false;
                    }
                    if (cNodeRackingY != 0 && cNode.cYYconst != true)
                    {
                        return false;
                    }
                    if (cNodeRackingZ != 0 && cNode.cZZconst != true)
                    {
                        return false;
                    }

                    return true;
                }
            }

            /// <summary>
            /// cNode must be non-null. Settling values go out as Sx, Sy and Sz, and Racking values
            /// as Rx, Ry and Rz.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cNodeSettlingId.ToString());
                if (cNodeSettlingName != null)
                {
                    pWriter.WriteAttributeString("Name", cNodeSettlingName);
                }
                pWriter.WriteAttributeString("Node", cNode.cNodeId.ToString());
                pWriter.WriteAttributeString("Sx", cNodeSettlingX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Sy", cNodeSettlingY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Sz", cNodeSettlingZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Rx", cNodeRackingX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Ry", cNodeRackingY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Rz", cNodeRackingZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Node> pNodes)
            {
                cNodeSettlingId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cNodeSettlingName = pReader.GetAttribute("Name");
                int myNodeId = Convert.ToInt32(pReader.GetAttribute("Node"));
                // Uses the same 1-based node id as node loads, so Node="1" is pNodes[0].
                cNode = pNodes[myNodeId - 1];
                cNodeSettlingX = Convert.ToDouble(pReader.GetAttribute("Sx"), CultureInfo.InvariantCulture);
                cNodeSettlingY = Convert.ToDouble(pReader.GetAttribute("Sy"), CultureInfo.InvariantCulture);
                cNodeSettlingZ = Convert.ToDouble(pReader.GetAttribute("Sz"), CultureInfo.InvariantCulture);
                cNodeRackingX = Convert.ToDouble(pReader.GetAttribute("Rx"), CultureInfo.InvariantCulture);
                cNodeRackingY = Convert.ToDouble(pReader.GetAttribute("Ry"), CultureInfo.InvariantCulture);
                cNodeRackingZ = Convert.ToDouble(pReader.GetAttribute("Rz"), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Thermal data for one beam: a coefficient, two values written as Dy and Dz, and the four
        /// values cTPy, cTNy, cTPz and cTNz. There is no coordinate space; every value is stored
        /// and written as given.
        /// </summary>
        public class BeamThermalLoad
        {
            public const string XmlKey = "BEAM_THERMAL_LOAD";

            public string cBeamThermalLoadName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            public Beam cBeam = null;
            public double cThermalCoefficient = 0.0;
            public double cDepthY = 0.0;
            public double cDepthZ = 0.0;
            public double cTPy = 0.0;
            public double cTNy = 0.0;
            public double cTPz = 0.0;
            public double cTNz = 0.0;

            public int cBeamThermalLoadId = -1;

            public int Index
            {
                get { return cBeamThermalLoadId - 1; }
            }
            /// <summary>
            /// The attributes mirror the fields one to one. Beam holds cBeam.cBeamId, so cBeam must
            /// be set.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cBeamThermalLoadId.ToString());
                if (cBeamThermalLoadName != null)
                {
                    pWriter.WriteAttributeString("Name", cBeamThermalLoadName);
                }
                pWriter.WriteAttributeString("Beam", cBeam.cBeamId.ToString());

                pWriter.WriteAttributeString("ThermalCoefficient", cThermalCoefficient.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Dy", cDepthY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("Dz", cDepthZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("TPy", cTPy.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("TNy", cTNy.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("TPz", cTPz.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("TNz", cTNz.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Beam> pBeams)
            {
                cBeamThermalLoadId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cBeamThermalLoadName = pReader.GetAttribute("Name");
                int myBeamId = Convert.ToInt32(pReader.GetAttribute("Beam"));
                // Beam ids are 1-based, so Beam="2" selects pBeams[1].
                cBeam = pBeams[myBeamId - 1];

                // Missing numeric attributes read as 0.0.
                cThermalCoefficient = Convert.ToDouble(pReader.GetAttribute("ThermalCoefficient"), CultureInfo.InvariantCulture);
                cDepthY = Convert.ToDouble(pReader.GetAttribute("Dy"), CultureInfo.InvariantCulture);
                cDepthZ = Convert.ToDouble(pReader.GetAttribute("Dz"), CultureInfo.InvariantCulture);
                cTPy = Convert.ToDouble(pReader.GetAttribute("TPy"), CultureInfo.InvariantCulture);
                cTNy = Convert.ToDouble(pReader.GetAttribute("TNy"), CultureInfo.InvariantCulture);
                cTPz = Convert.ToDouble(pReader.GetAttribute("TPz"), CultureInfo.InvariantCulture);
                cTNz = Convert.ToDouble(pReader.GetAttribute("TNz"), CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// For each of X, Y and Z it stores four values, written as Beg, End, BegLoad and EndLoad
        /// attributes. A single coordinate space applies to all twelve.
        /// </summary>
        public class BeamTrapezoidalLoad
        {
            public const string XmlKey = "BEAM_TRAPEZOIDAL_LOAD";

            public string cBeamTrapezoidalLoadName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            public enum COORDINATE_SPACE { BEAM_LOCAL, GLOBAL };
            public COORDINATE_SPACE cCoordinateSpace = LoadCase.BeamTrapezoidalLoad.COORDINATE_SPACE.BEAM_LOCAL;
            public Beam cBeam = null;
            public double cStartX = 0.0;
            public double cStopX = 0.0;
            public double cLstartX = 0.0;
            public double cLstopX = 0.0;
            public double cStartY = 0.0;
            public double cStopY = 0.0;
            public double cLstartY = 0.0;
            public double cLstopY = 0.0;
            public double cStartZ = 0.0;
            public double cStopZ = 0.0;
            public double cLstartZ = 0.0;
            public double cLstopZ = 0.0;

            /// <summary>
            /// Set by AddBeamTrapezoidalLoad to the list count and overwritten by the Id attribute
            /// on read.
            /// </summary>
            public int cBeamTrapezoidalLoadId = -1;

            public int Index
            {
                get { return cBeamTrapezoidalLoadId - 1; }
            }
            /// <summary>
            /// Writes twelve numeric attributes after Beam and Coords, grouped by axis in the order
            /// Beg, End, BegLoad, EndLoad.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cBeamTrapezoidalLoadId.ToString());
                if (cBeamTrapezoidalLoadName != null)
                {
                    pWriter.WriteAttributeString("Name", cBeamTrapezoidalLoadName);
                }
                pWriter.WriteAttributeString("Beam", cBeam.cBeamId.ToString());
                pWriter.WriteAttributeString("Coords", cCoordinateSpace.ToString());
                pWriter.WriteAttributeString("BegX", cStartX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndX", cStopX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadX", cLstartX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadX", cLstopX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegY", cStartY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndY", cStopY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadY", cLstartY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadY", cLstopY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegZ", cStartZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndZ", cStopZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadZ", cLstartZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadZ", cLstopZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Beam> pBeams)
            {
                cBeamTrapezoidalLoadId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cBeamTrapezoidalLoadName = pReader.GetAttribute("Name");
                int myBeamId = Convert.ToInt32(pReader.GetAttribute("Beam"));
                cBeam = pBeams[myBeamId - 1];
                // As in the point-load reader, Coords is required here, and a missing attribute
                // throws before any value is read.
                if (pReader.GetAttribute("Coords").ToString().ToUpper().Contains("GLOB"))
                {
                    cCoordinateSpace = COORDINATE_SPACE.GLOBAL;
                }
                else
                {
                    cCoordinateSpace = COORDINATE_SPACE.BEAM_LOCAL;
                }
                // Each value is looked up by name, so the attribute order in the file does not
                // matter. Absent values read as 0.0.
                cStartX = Convert.ToDouble(pReader.GetAttribute("BegX"), CultureInfo.InvariantCulture);
                cStopX = Convert.ToDouble(pReader.GetAttribute("EndX"), CultureInfo.InvariantCulture);
                cLstartX = Convert.ToDouble(pReader.GetAttribute("BegLoadX"), CultureInfo.InvariantCulture);
                cLstopX = Convert.ToDouble(pReader.GetAttribute("EndLoadX"), CultureInfo.InvariantCulture);
                cStartY = Convert.ToDouble(pReader.GetAttribute("BegY"), CultureInfo.InvariantCulture);
                cStopY = Convert.ToDouble(pReader.GetAttribute("EndY"), CultureInfo.InvariantCulture);
                cLstartY = Convert.ToDouble(pReader.GetAttribute("BegLoadY"), CultureInfo.InvariantCulture);
                cLstopY = Convert.ToDouble(pReader.GetAttribute("EndLoadY"), CultureInfo.InvariantCulture);
                cStartZ = Convert.ToDouble(pReader.GetAttribute("BegZ"), CultureInfo.InvariantCulture);
                cStopZ = Convert.ToDouble(pReader.GetAttribute("EndZ"), CultureInfo.InvariantCulture);
                cLstartZ = Convert.ToDouble(pReader.GetAttribute("BegLoadZ"), CultureInfo.InvariantCulture);
                cLstopZ = Convert.ToDouble(pReader.GetAttribute("EndLoadZ"), CultureInfo.InvariantCulture);
            }


        }
        /// <summary>
        /// Like the trapezoidal load with a middle value added, so it holds six values per axis and
        /// eighteen in all. This type uses cId and cName for its id and name.
        /// </summary>
        public class BeamTriangularLoad
        {
            public const string XmlKey = "BEAM_TRIANGULAR_LOAD";

            public string cName = null;
            public object Tag = null; // to allow application programs to hook to this object.

            public enum COORDINATE_SPACE { BEAM_LOCAL, GLOBAL };
            /// <summary>
            /// New triangular loads default to beam-local axes.
            /// </summary>
            public COORDINATE_SPACE cCoordinateSpace = LoadCase.BeamTriangularLoad.COORDINATE_SPACE.BEAM_LOCAL;
            public Beam cBeam = null;
            public double cStartX = 0.0;
            public double cMiddleX = 0.0;
            public double cStopX = 0.0;
            public double cLstartX = 0.0;
            public double cLmiddleX = 0.0;
            public double cLstopX = 0.0;
            public double cStartY = 0.0;
            public double cMiddleY = 0.0;
            public double cStopY = 0.0;
            public double cLstartY = 0.0;
            public double cLmiddleY = 0.0;
            public double cLstopY = 0.0;
            public double cStartZ = 0.0;
            public double cMiddleZ = 0.0;
            public double cStopZ = 0.0;
            public double cLstartZ = 0.0;
            public double cLmiddleZ = 0.0;
            public double cLstopZ = 0.0;

            /// <summary>
            /// Set by AddBeamTriangularLoad to the list count and overwritten by the Id attribute
            /// on read.
            /// </summary>
            public int cId = -1;

            public int Index
            {
                get { return cId - 1; }
            }

            /// <summary>
            /// Per axis the order is Beg, Mid, End, then BegLoad, MidLoad, EndLoad. The reader
            /// looks each one up by name, so the order matters only to whoever reads the file.
            /// </summary>
            public void Serialize(XmlWriter pWriter)
            {
                pWriter.WriteStartElement(XmlKey);
                pWriter.WriteAttributeString("Id", cId.ToString());
                if (cName != null)
                {
                    pWriter.WriteAttributeString("Name", cName);
                }
                pWriter.WriteAttributeString("Beam", cBeam.cBeamId.ToString());
                pWriter.WriteAttributeString("Coords", cCoordinateSpace.ToString());
                pWriter.WriteAttributeString("BegX", cStartX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidX", cMiddleX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndX", cStopX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadX", cLstartX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidLoadX", cLmiddleX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadX", cLstopX.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegY", cStartY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidY", cMiddleY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndY", cStopY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadY", cLstartY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidLoadY", cLmiddleY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadY", cLstopY.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegZ", cStartZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidZ", cMiddleZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndZ", cStopZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("BegLoadZ", cLstartZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("MidLoadZ", cLmiddleZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteAttributeString("EndLoadZ", cLstopZ.ToString(CultureInfo.InvariantCulture));
                pWriter.WriteEndElement();
            }
            public void Serialize(XmlReader pReader, List<Beam> pBeams)
            {
                cId = Convert.ToInt32(pReader.GetAttribute("Id"));
                cName = pReader.GetAttribute("Name");
                int myBeamId = Convert.ToInt32(pReader.GetAttribute("Beam"));
                // Uses the same 1-based beam lookup as the other beam loads, so a missing Beam
                // attribute throws ArgumentOutOfRangeException.
                cBeam = pBeams[myBeamId - 1];
                // Coords is required, as in the point and trapezoidal readers.
                if (pReader.GetAttribute("Coords").ToString().ToUpper().Contains("GLOB"))
                {
                    cCoordinateSpace = COORDINATE_SPACE.GLOBAL;
                }
                else
                {
                    cCoordinateSpace = COORDINATE_SPACE.BEAM_LOCAL;
                }
                // Each attribute defaults to 0.0 when absent. Text that is not a number in
                // invariant format throws FormatException.
                cStartX = Convert.ToDouble(pReader.GetAttribute("BegX"), CultureInfo.InvariantCulture);
                cMiddleX = Convert.ToDouble(pReader.GetAttribute("MidX"), CultureInfo.InvariantCulture);
                cStopX = Convert.ToDouble(pReader.GetAttribute("EndX"), CultureInfo.InvariantCulture);
                cLstartX = Convert.ToDouble(pReader.GetAttribute("BegLoadX"), CultureInfo.InvariantCulture);
                cLmiddleX = Convert.ToDouble(pReader.GetAttribute("MidLoadX"), CultureInfo.InvariantCulture);
                cLstopX = Convert.ToDouble(pReader.GetAttribute("EndLoadX"), CultureInfo.InvariantCulture);
                cStartY = Convert.ToDouble(pReader.GetAttribute("BegY"), CultureInfo.InvariantCulture);
                cMiddleY = Convert.ToDouble(pReader.GetAttribute("MidY"), CultureInfo.InvariantCulture);
                cStopY = Convert.ToDouble(pReader.GetAttribute("EndY"), CultureInfo.InvariantCulture);
                cLstartY = Convert.ToDouble(pReader.GetAttribute("BegLoadY"), CultureInfo.InvariantCulture);
                cLmiddleY = Convert.ToDouble(pReader.GetAttribute("MidLoadY"), CultureInfo.InvariantCulture);
                cLstopY = Convert.ToDouble(pReader.GetAttribute("EndLoadY"), CultureInfo.InvariantCulture);
                cStartZ = Convert.ToDouble(pReader.GetAttribute("BegZ"), CultureInfo.InvariantCulture);
                cMiddleZ = Convert.ToDouble(pReader.GetAttribute("MidZ"), CultureInfo.InvariantCulture);
                cStopZ = Convert.ToDouble(pReader.GetAttribute("EndZ"), CultureInfo.InvariantCulture);
                cLstartZ = Convert.ToDouble(pReader.GetAttribute("BegLoadZ"), CultureInfo.InvariantCulture);
                cLmiddleZ = Convert.ToDouble(pReader.GetAttribute("MidLoadZ"), CultureInfo.InvariantCulture);
                cLstopZ = Convert.ToDouble(pReader.GetAttribute("EndLoadZ"), CultureInfo.InvariantCulture);
            }

        }

    }
}
