/*
 * Holds a beam-and-node frame model (materials, nodes, beams and one load case) and does the
 * shared work around an abstract per-cycle solver: license gating, model building, bridging of
 * node groups, validation, XML round-tripping, a fixed-width text report, and an iterative solve
 * for tension-only and compression-only members. Derived classes supply GetCapabilities and
 * SolveCycle. Solve calls SolveCycle repeatedly, moving violating beams onto a near-zero-stiffness
 * material until no new violators appear, then puts their materials back. The Add methods append
 * to the public lists and number each item from the list count. WriteReport sets the stream and
 * column width that its private formatting helpers read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media.Media3D;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

namespace PriteNex
{
    /// <summary>
    /// Derived classes supply the actual stiffness solve through SolveCycle. Everything else here
    /// works on the public model lists, which callers may also edit directly.
    /// </summary>
    public abstract class FiniteElementBase
    {
        #region Capabilities
        /// <summary>
        /// Choice of equation solver. Solve hands it unchanged to every SolveCycle call.
        /// </summary>
        public enum Algorithm
        {
            CholeskyDecomposition,
            ConjugateGradient
        }
        /// <summary>
        /// Flags a derived solver returns from GetCapabilities, one for each kind of load or effect
        /// it can handle.
        /// </summary>
        public struct Capabilities
        {
            public bool PointLoadAtNode;
            public bool HeavingRackingAtNode;
            public bool PointLoadOnBeam;
            public bool DistributedLoadOnBeam;
            public bool TrapezoidalLoadOnBeam;
            public bool TriangularLoadOnBeam;
            public bool InherentGravityOnElements;
        }

        public abstract Capabilities GetCapabilities();

        #endregion
        #region Solve

        /// <summary>
        /// Runs one solve of the current model. Solve calls it again after each round of member
        /// dropping, so it must work from the beams' current cMaterial each time. Returning false
        /// makes Solve stop and report failure.
        /// </summary>
        public abstract bool SolveCycle(Algorithm pAlgorithm);

        #endregion

        public List<Material> cMaterials = new List<Material>();
        public List<Node> cNodes = new List<Node>();
        public List<Beam> cBeams = new List<Beam>();
        /// <summary>
        /// Replaced with a new LoadCase when a model is read from XML, so do not keep references to
        /// the old instance across that call.
        /// </summary>
        public LoadCase cLoadCase = new LoadCase();
        public bool cSheerDeformation = true;

        public bool cGeometricStiffness;
        public bool cInternalForce;

        public double cExagStatic = 1.0;
        public double cInternalForceIncr = 1.0;

        /// <summary>
        /// Starts as NaN until a solve stores a value.
        /// </summary>
        public double cEquilibrumErrorRMS = double.NaN;
        /// <summary>
        /// Set only by the constructor. Solve returns false at once while this is false.
        /// </summary>
        private bool cActivated;

        /// <summary>
        /// Shared by every instance. Only BridgeNodeGroups reads it, as its exclusive upper bound
        /// on bridge length.
        /// </summary>
        public static double gMaxNodeBridgeDistance = 72.5;

        #region Constructors

        /// <summary>
        /// The key "UNKEYED" builds an inactive model that can be edited, validated and serialized
        /// but not solved. Any other key must pass the hash check below, or the constructor shows a
        /// message box and throws, so no instance is returned.
        /// </summary>
        public FiniteElementBase(string pAuthorizationKey)
        {
            cActivated = false;
            // Compared before any Substring call, so this key needs no particular length.
            if (pAuthorizationKey == "UNKEYED")
            {
                cActivated = false;
                return;
            }
            // Everything after the first 16 characters is hashed with MD5 over its UTF-8 bytes.
            // Keys shorter than 16 characters make Substring throw ArgumentOutOfRangeException.
            MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
            byte[] kb = Encoding.UTF8.GetBytes(pAuthorizationKey.Substring(16));
            byte[] kh = hasher.ComputeHash(kb);

            // The first 16 characters are read as 8 hexadecimal byte pairs. A non-hex pair makes
            // Convert throw FormatException before any comparison is made.
            string akh = pAuthorizationKey.Substring(0, 16);
            byte[] ba = new byte[akh.Length / 2];
            for (int i = 0; i < ba.Length; i++)
            {
                ba[i] = Convert.ToByte(System.Convert.ToInt32(akh.Substring(i * 2, 2), 16));
            }

            // All 8 parsed bytes must equal the first 8 bytes of the hash. The first mismatch
            // throws.
            for (int i = 0; i < 8; i++)
            {
                if (kh[i] != ba[i])
                {
                    cActivated = false;
                    System.Windows.Forms.MessageBox.Show("This copy of OBRAVO_FiniteElement library not licensed for development.");
                    throw new NotSupportedException("This copy of OBRAVO_FiniteElement library not licensed for development.");
                }
            }

            cActivated = true;

        }

        #endregion
        #region Bridge Node to Node

        /// <summary>
        /// Adds at most one beam, from the nearest node in pMain to pNode, and only if the host
        /// node already has a beam whose material can be copied. Candidates must be strictly
        /// farther than 1.0 and strictly nearer than pMaxDist. Nothing is added if pMain is empty,
        /// if no candidate qualifies, or if the nearest host has no beam in cBeams.
        /// </summary>
        public void BridgeNodeToNodeGroup(List<Node> pMain, Node pNode, double pMaxDist = 9.99999999999e+11)
        {
            // Running best distance. It starts huge so the first qualifying node always wins.
            double dmin = 9.99999999999e+11;
            Node hostNode = null;

            foreach (Node hn in pMain)
            {
                // Each single-axis gap is a lower bound on the 3D distance, so a node whose gap on
                // any axis already reaches dmin cannot be nearer. It is skipped before the square
                // root is taken.
                double dz = Math.Abs(hn.cCoordinateZ - pNode.cCoordinateZ);
                if (dz >= dmin)
                {
                    continue;
                }

                double dy = Math.Abs(hn.cCoordinateY - pNode.cCoordinateY);
                if (dy >= dmin)
                {
                    continue;
                }

                double dx = Math.Abs(hn.cCoordinateX - pNode.cCoordinateX);
                if (dx >= dmin)
                {
                    continue;
                }

                // Example: gaps 3, 4 and 0 give d = 5, which is kept if 1.0 < d < pMaxDist and d
                // beats the current dmin.
                double d = Math.Sqrt(dx * dx + dy * dy + dz * dz);

                if (d >= pMaxDist)
                {
                    continue;
                }

                if (d >= dmin)
                {
                    continue;
                }

                // Nodes within 1.0 of pNode are treated as coincident rather than as bridge
                // targets. This also keeps pNode itself out if it is in pMain.
                if (d <= 1.0)
                {
                    continue;
                }

                dmin = d;
                hostNode = hn;

            }

            // The new beam copies the material of the first beam in cBeams that touches the host,
            // at either end. Only one beam is added, because of the break.
            if (hostNode != null)
            {
                foreach (Beam hb in this.cBeams)
                {
                    if ((hb.cNode1 == hostNode) || (hb.cNode2 == hostNode))
                    {
                        Beam b = AddBeam();
                        b.cMaterial = hb.cMaterial;
                        b.cBeamName = "BR";
                        b.cNode1 = hostNode;
                        b.cNode2 = pNode;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the single closest pair between the two groups and joins them with one beam named
        /// "Bdg". Distances must lie strictly between 1.0 and gMaxNodeBridgeDistance. Either list
        /// being empty, no pair in range, or a host node with no existing beam leaves the model
        /// unchanged.
        /// </summary>
        public void BridgeNodeGroups(List<Node> pMain, List<Node> pAttachment)
        {
            if (pMain.Count == 0)
            {
                return;
            }
            if (pAttachment.Count == 0)
            {
                return;
            }

            double mdMax = gMaxNodeBridgeDistance;
            double dmin = 9.99999999999e+11;
            Node hostNode = null;
            Node attachmentNode = null;

            // Checks every pair, so the cost grows with pMain.Count times pAttachment.Count. The
            // per-axis early-outs below skip the square root for pairs that cannot beat the
            // current best.
            foreach (Node hn in pMain)
            {
                foreach (Node an in pAttachment)
                {
                    double dz = Math.Abs(hn.cCoordinateZ - an.cCoordinateZ);
                    if (dz >= dmin)
                    {
                        continue;
                    }

                    double dy = Math.Abs(hn.cCoordinateY - an.cCoordinateY);
                    if (dy >= dmin)
                    {
                        continue;
                    }

                    double dx = Math.Abs(hn.cCoordinateX - an.cCoordinateX);
                    if (dx >= dmin)
                    {
                        continue;
                    }

                    double d = Math.Sqrt(dx * dx + dy * dy + dz * dz);

                    // With the default bound of 72.5, a pair 72.5 apart is rejected and a pair
                    // 72.4 apart is accepted.
                    if (d >= mdMax)
                    {
                        continue;
                    }

                    if (d >= dmin)
                    {
                        continue;
                    }

                    if (d <= 1.0)
                    {
                        continue;
                    }

                    dmin = d;
                    hostNode = hn;
                    attachmentNode = an;
                }
            }

            // Both nodes are assigned together, so checking both is equivalent to checking one. It
            // stays null-safe either way.
            if (
                 (hostNode != null)
                 &&
                 (attachmentNode != null)
                )
            {
                // The material comes from the first existing beam on the host node. If the host is
                // not yet connected, no bridge is made.
                foreach (Beam hb in this.cBeams)
                {
                    if ((hb.cNode1 == hostNode) || (hb.cNode2 == hostNode))
                    {
                        Beam b = AddBeam();
                        b.cMaterial = hb.cMaterial;
                        b.cBeamName = "Bdg";
                        b.cNode1 = hostNode;
                        b.cNode2 = attachmentNode;
                        break;
                    }
                }

            }
        }

        #endregion
        #region VALIDATE

        /// <summary>
        /// Counts nodes whose IsConstrained is true. Each node counts once, however many of its
        /// directions are fixed.
        /// </summary>
        public int ConstrainedNodesCount
        {
            get
            {
                int count = 0;
                foreach (Node n in cNodes)
                {
                    if (n.IsConstrained)
                    {
                        count = count + 1;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Rebuilds every node's cBeams from cBeams. AllNodesAreIncludedInStructure and
        /// StructureIsContiguous read those lists, so call this after adding or rewiring beams. A
        /// beam with a null node makes this throw, so check AllBeamsAreTerminated first.
        /// </summary>
        public void BuildNodeToBeamLinks()
        {
            // Clearing first stops links from an earlier call from being counted twice.
            foreach (Node n in cNodes)
            {
                n.cBeams.Clear();
            }
            foreach (Beam b in cBeams)
            {
                b.cNode1.cBeams.Add(b);
                b.cNode2.cBeams.Add(b);
            }
        }


        /// <summary>
        /// False if any beam lacks either end node. True for an empty beam list.
        /// </summary>
        public bool AllBeamsAreTerminated
        {
            get
            {
                foreach (Beam b in cBeams)
                {
                    if (b.cNode1 == null)
                    {
                        return false;
                    }
                    if (b.cNode2 == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True only if every node appears in at least one beam's link list as filled by
        /// BuildNodeToBeamLinks. True for an empty node list.
        /// </summary>
        public bool AllNodesAreIncludedInStructure
        {
            get
            {
                foreach (Node n in this.cNodes)
                {
                    if (n.cBeams.Count < 1)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Clear length is the beam length minus both node radii, and it must be at least 0.01.
        /// Example: length 10 with radii 4.5 and 5.5 gives 0, so the model is rejected.
        /// </summary>
        public bool AllBeamsAreLegalLength
        {
            get
            {
                foreach (Beam b in cBeams)
                {
                    // A missing end node only skips that node's radius subtraction. What Length
                    // does without nodes is decided by Beam.
                    double d = b.Length;
                    if (b.cNode1 != null)
                    {
                        d = d - b.cNode1.cNodeRadius;
                    }
                    if (b.cNode2 != null)
                    {
                        d = d - b.cNode2.cNodeRadius;
                    }
                    if (d < 0.01)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool PrescribedMotionLegal
        {
            get
            {
                return cLoadCase.PrescribedMotionLegal;
            }
        }

        /// <summary>
        /// Each of the six directions (three translations, three rotations) must be fixed at some
        /// node, though not necessarily all at the same node. A model with no nodes returns false.
        /// </summary>
        public bool AllDegreesOfFreedomConstrined
        {
            get
            {
                int countX = 0;
                int countY = 0;
                int countZ = 0;
                int countXX = 0;
                int countYY = 0;
                int countZZ = 0;
                foreach (Node n in cNodes)
                {
                    if (n.cXconst) countX++;
                    if (n.cYconst) countY++;
                    if (n.cZconst) countZ++;
                    if (n.cXXconst) countXX++;
                    if (n.cYYconst) countYY++;
                    if (n.cZZconst) countZZ++;
                }

                if (countX == 0) return false;
                if (countY == 0) return false;
                if (countZ == 0) return false;
                if (countXX == 0) return false;
                if (countYY == 0) return false;
                if (countZZ == 0) return false;

                return true;
            }
        }

        /// <summary>
        /// Starts a depth-first walk from the first node over the node-to-beam links and compares
        /// how many nodes were reached with the node count. It returns false when there are no
        /// nodes. It also returns false if a beam links to a node that is not in cNodes but
        /// reachable, since the counts then differ.
        /// </summary>
        public bool StructureIsContiguous
        {
            get
            {
                if (cNodes.Count == 0)
                {
                    return false;
                }

                HashSet<Node> traversedNodes = new HashSet<Node>();
                TraverseStructure(cNodes[0], ref traversedNodes);

                return (traversedNodes.Count == this.cNodes.Count);
            }
        }

        /// <summary>
        /// Recursive depth-first walk. It visits both ends of every beam on the node, including the
        /// node itself, which the Contains check stops at once. Recursion depth can grow with the
        /// length of a chain of beams.
        /// </summary>
        private void TraverseStructure(Node pNode, ref HashSet<Node> pTraversedNodes)
        {
            if (pTraversedNodes.Contains(pNode))
            {
                return;
            }
            else
            {
                pTraversedNodes.Add(pNode);
                foreach (Beam b in pNode.cBeams)
                {
                    TraverseStructure(b.cNode1, ref pTraversedNodes);
                    TraverseStructure(b.cNode2, ref pTraversedNodes);
                }
            }
        }

        #endregion
        #region WriteReport

        /// <summary>
        /// Writes a full-width line of 136 dashes, which separates the report sections.
        /// </summary>
        public static void WriteDivider(StreamWriter pSw)
        {
            for (int i = 0; i < 136; i++)
            {
                pSw.Write("-");
            }
            pSw.WriteLine();
        }

        /// <summary>
        /// Padding uses the non-breaking space character (code 160) rather than an ordinary space.
        /// </summary>
        String hardSpace = new string((char)160, 1);

        /// <summary>
        /// Falls back to s2 when s1 is null or empty. The report uses it so a settlement without
        /// its own name shows the node's name.
        /// </summary>
        private string StringOr(string s1, string s2)
        {
            if (s1 == null)
            {
                return s2;
            }
            if (s1 == string.Empty)
            {
                return s2;
            }
            return s1;
        }

        private string FormatBool(bool pValue)
        {
            if (pValue)
            {
                return "Yes";
            }
            return "No";
        }

        /// <summary>
        /// Column pitch in characters. WriteReport sets it to 5 for the constraint table and back
        /// to 10 afterwards. These two fields are shared state, valid only while WriteReport runs.
        /// </summary>
        int cFormatColumnWidth = 10;
        StreamWriter cFormatOutputStreamWriter;
        /// <summary>
        /// Writes one report row: value k is placed at column 1 + k * cFormatColumnWidth, and the
        /// row ends with a newline. Example: with width 10 the values start at columns 1, 11, 21
        /// and so on.
        /// </summary>
        private void FormatOutput(params object[] pParams)
        {
            int currentCol = 1;
            int targetCol = 1;
            foreach (object p in pParams)
            {
                WriteOutput(p, targetCol, ref currentCol);
                targetCol += cFormatColumnWidth;
            }
            cFormatOutputStreamWriter.WriteLine();
        }

        /// <summary>
        /// Pads with hard spaces up to the target column, then writes the value and one trailing
        /// hard space, advancing pCurrentCol by everything written. A value longer than its column
        /// pushes the next value right, because padding only ever moves forward.
        /// </summary>
        private void WriteOutput(object pObject, int pTargetCol, ref int pCurrentCol)
        {
            // A null value writes nothing and leaves the column unchanged. The next value's
            // padding then covers the empty slot.
            if (pObject == null)
            {
                return;
            }
            while (pCurrentCol < pTargetCol)
            {
                cFormatOutputStreamWriter.Write(hardSpace);
                pCurrentCol++;
            }
            string s = string.Empty;
            // Only boxed doubles get precision trimming. Integers, strings and other types print
            // through ToString at full length.
            if (pObject.GetType() == typeof(double))
            {
                double d = (double)pObject;
                Double d1 = (Double)d;
                int p = (cFormatColumnWidth - 1);
                int l = cFormatColumnWidth;
                // Tries general format with falling precision until the text is narrower than the
                // column, starting at G(width-2). Example: width 10 and 123456.789012 give
                // "123456.79" from G8, which is 9 characters, so the loop ends at once.
                while (l >= cFormatColumnWidth)
                {
                    p--;
                    string f = "G" + p.ToString();
                    s = d1.ToString(f);
                    l = s.Length;
                }
            }
            else
            {
                s = pObject.ToString();
            }
            cFormatOutputStreamWriter.Write(s);
            pCurrentCol += s.Length;

            // The trailing hard space keeps two adjacent values apart even when the first one
            // overruns its column.
            cFormatOutputStreamWriter.Write(hardSpace);
            pCurrentCol++;

        }



        /// <summary>
        /// Writes the plain-text report in this order: nodes, constraints, settlements and rackings
        /// if any, materials, beams, reactions, final nodal loads, then near-end and far-end beam
        /// forces. Every beam must have both nodes and a material, or the beam table throws. The
        /// caller owns pSw and must flush or close it.
        /// </summary>
        public void WriteReport(StreamWriter pSw)
        {
            LoadCase h = this.cLoadCase;
            // FormatOutput and WriteOutput write through this field, so it must be set before the
            // first table row.
            cFormatOutputStreamWriter = pSw;

            WriteDivider(pSw);
            pSw.Write("Number of Nodes: ");
            pSw.WriteLine(this.cNodes.Count.ToString());
            pSw.WriteLine();
            FormatOutput("Node", "X", "Y", "Z", "Radius", "Name");
            FormatOutput("ID", "(in)", "(in)", "(in)", "(in)");
            WriteDivider(pSw);
            foreach (Node n in this.cNodes)
            {
                FormatOutput(n.cNodeId, n.cCoordinateX, n.cCoordinateY, n.cCoordinateZ, n.cNodeRadius, n.cNodeName);
            }
            pSw.WriteLine();
            pSw.WriteLine();

            WriteDivider(pSw);
            pSw.Write("Number of Constraints: ");
            pSw.WriteLine(this.ConstrainedNodesCount.ToString());
            pSw.WriteLine();
            // The constraint table has eight narrow columns of Yes and No values, so the column
            // pitch shrinks to 5 for it.
            cFormatColumnWidth = 5;
            FormatOutput("Node", "X", "Y", "Z", "XX", "YY", "ZZ", "Name");

            WriteDivider(pSw);
            foreach (Node n in cNodes)
            {
                if (n.IsConstrained)
                {
                    FormatOutput(
                        n.cNodeId,
                        FormatBool(n.cXconst),
                        FormatBool(n.cYconst),
                        FormatBool(n.cZconst),
                        FormatBool(n.cXXconst),
                        FormatBool(n.cYYconst),
                        FormatBool(n.cZZconst),
                        n.cNodeName
                        );
                }
            }
            // Restores the default pitch. Every later table assumes width 10.
            cFormatColumnWidth = 10;
            pSw.WriteLine();
            pSw.WriteLine();

            // The settlement and racking section is written only when the load case has at least
            // one settling entry. One entry supplies both a displacement row and a rotation row.
            if (h.cNodeSettlings.Count > 0)
            {
                WriteDivider(pSw);
                pSw.Write("Number of Node Settle / Rack motions: ");
                pSw.WriteLine(h.cNodeSettlings.Count.ToString());
                pSw.WriteLine();
                FormatOutput("Settle", "Node", "Disp X", "Disp Y", "Disp Z", "Name");
                FormatOutput("Id", "Id", "(in)", "(in)", "(in)");
                WriteDivider(pSw);
                foreach (LoadCase.NodeSettling setl in h.cNodeSettlings)
                {
                    FormatOutput(
                        setl.cNodeSettlingId,
                        setl.cNode.cNodeId,
                        setl.cNodeSettlingX,
                        setl.cNodeSettlingY,
                        setl.cNodeSettlingZ,
                        StringOr(setl.cNodeSettlingName, setl.cNode.cNodeName));
                }
                pSw.WriteLine();
                FormatOutput("Rack", "Node", "Rot X", "Rot Y", "Rot Z", "Name");
                FormatOutput("Id", "Id", "(deg)", "(deg)", "(deg)");
                WriteDivider(pSw);
                foreach (LoadCase.NodeSettling rack in h.cNodeSettlings)
                {
                    // Rackings are converted from radians to degrees for printing. Example: π/2
                    // prints as 90.
                    double d1 = (rack.cNodeRackingX * 180) / Math.PI;
                    double d2 = (rack.cNodeRackingY * 180) / Math.PI;
                    double d3 = (rack.cNodeRackingZ * 180) / Math.PI;
                    FormatOutput(
                        rack.cNodeSettlingId,
                        rack.cNode.cNodeId,
                        d1,
                        d2,
                        d3,
                        StringOr(rack.cNodeSettlingName, rack.cNode.cNodeName));
                }
                pSw.WriteLine();
                pSw.WriteLine();
            }

            WriteDivider(pSw);
            pSw.Write("Number of Materials: ");
            pSw.WriteLine(this.cMaterials.Count.ToString());
            pSw.WriteLine();
            FormatOutput("Material", "Area", "Shear", "Shear", "MOI X", "MOI Y", "MOI Z", "Name");
            FormatOutput("Id", "in^2", "in^2", "in^2", "in^4", "in^4", "in^4");
            WriteDivider(pSw);
            foreach (Material m in this.cMaterials)
            {
                FormatOutput(
                    m.cMaterialId,
                    m.cCrossSectionArea,
                    m.cShearAreaY,
                    m.cShearAreaZ,
                    m.cMomentOfInertiaAxial,
                    m.cMomentOfInertiaY,
                    m.cMomentOfInertiaZ,
                    m.cMaterialName);
            }

            pSw.WriteLine();

            FormatOutput("Material", "Elastic", "Shear", "Density", "Poisson", "Thermal", "Name");
            FormatOutput("Id", "Modulus", "Modulus", "lbs/in^3", "Ratio", "Coefficient");
            FormatOutput(" ", "PSI", "PSI", " ", " ", "(in/in)/f°");
            WriteDivider(pSw);
            foreach (Material m in this.cMaterials)
            {
                FormatOutput(
                    m.cMaterialId,
                    m.cModulusOfElasticity,
                    m.cShearModulus,
                    m.cDensity,
                    m.cPoissonsRatio,
                    m.cThermCoef,
                    m.cMaterialName);
            }
            pSw.WriteLine();

            FormatOutput("Material", "Moment", "Moment", "Torque", "Tension", "Buckling", "Name");
            FormatOutput("Id", "Cap Y", "Cap Z", "Capacity", "Capacity", "Capacity");
            FormatOutput(" ", "ft-lbs", "ft-lbs", "ft-lbs ", "lbs", "lbs");
            WriteDivider(pSw);
            foreach (Material m in this.cMaterials)
            {
                FormatOutput(
                    m.cMaterialId,
                    m.cCapMomentY,
                    m.cCapMomentZ,
                    m.cCapMomentX,
                    m.cCapTension,
                    m.cCapCompression,
                    m.cMaterialName);
            }
            pSw.WriteLine();
            pSw.WriteLine();

            WriteDivider(pSw);
            pSw.Write("Number of Beams: ");
            pSw.WriteLine(this.cBeams.Count.ToString());
            FormatOutput("Beam", "Start", "End", "Material", "Name");
            WriteDivider(pSw);
            foreach (Beam b in cBeams)
            {
                FormatOutput(
                    b.cBeamId,
                    b.cNode1.cNodeId,
                    b.cNode2.cNodeId,
                    b.cMaterial.cMaterialId,
                    b.cBeamName);
            }
            pSw.WriteLine();
            pSw.WriteLine();


            WriteDivider(pSw);
            // Counts only nodes that carry a reaction object. The count is written straight after
            // the title on the same line.
            pSw.Write("Nodal Reaction Loads");
            int reactionNodeCount = 0;
            foreach (Node node in this.cNodes)
            {
                if (node.cReaction != null) reactionNodeCount++;
            }
            pSw.WriteLine(reactionNodeCount.ToString());
            FormatOutput("Node", "Force X", "Force Y", "Force Z", "Name");
            FormatOutput("Id", "(lbs)", "(lbs)", "(lbs)");
            WriteDivider(pSw);
            foreach (Node node in this.cNodes)
            {
                if (node.cReaction != null)
                {
                    FormatOutput(
                        node.cNodeId,
                        node.cReaction.cFx,
                        node.cReaction.cFy,
                        node.cReaction.cFz,
                        node.cNodeName);
                }
            }
            pSw.WriteLine();
            pSw.WriteLine();

            WriteDivider(pSw);
            pSw.Write("Nodal Reaction Moments");
            pSw.WriteLine();
            FormatOutput("Node", "Moment X", "Moment Y", "Moment Z", "Name");
            FormatOutput("Id", "(in-lbs)", "(in-lbs)", "(in-lbs)");
            WriteDivider(pSw);
            foreach (Node node in this.cNodes)
            {
                if (node.cReaction != null)
                {
                    FormatOutput(
                        node.cNodeId,
                        node.cReaction.cMxx,
                        node.cReaction.cMyy,
                        node.cReaction.cMzz,
                        node.cNodeName);
                }
            }
            pSw.WriteLine();
            pSw.WriteLine();

            WriteDivider(pSw);
            pSw.Write("Nodal Final Loads");
            pSw.WriteLine();
            FormatOutput("Node", "Force X", "Force Y", "Force Z", "Name");
            FormatOutput("Id", "(lbs)", "(lbs)", "(lbs)");
            WriteDivider(pSw);
            foreach (Node node in this.cNodes)
            {
                if (node.cEquivalentLoad != null)
                {
                    FormatOutput(
                        node.cNodeId,
                        node.cEquivalentLoad.cFx,
                        node.cEquivalentLoad.cFy,
                        node.cEquivalentLoad.cFz,
                        node.cNodeName);
                }
            }
            pSw.WriteLine();
            pSw.WriteLine();

            WriteDivider(pSw);
            pSw.Write("Nodal Final Moments");
            pSw.WriteLine();
            FormatOutput("Node", "Moment X", "Moment Y", "Moment Z", "Name");
            FormatOutput("Id", "(in-lbs)", "(in-lbs)", "(in-lbs)");
            WriteDivider(pSw);
            foreach (Node node in this.cNodes)
            {
                if (node.cEquivalentLoad != null)
                {
                    FormatOutput(
                     node.cNodeId,
                     node.cEquivalentLoad.cMxx,
                     node.cEquivalentLoad.cMyy,
                     node.cEquivalentLoad.cMzz,
                     node.cNodeName);
                }
            }
            pSw.WriteLine();
            pSw.WriteLine();
            // Pass 0 prints the cEndForces1 tables under "Near" and pass 1 prints cEndForces2
            // under "Far". Beams without end forces for that end are left out.
            for (int pass = 0; pass < 2; pass++)
            {
                string title = "Near";
                if (pass > 0)
                {
                    title = "Far";
                }

                WriteDivider(pSw);
                pSw.Write("Beam " + title + " End Loads");
                pSw.WriteLine();
                FormatOutput("Node", "N X", "Mode", "V Y", "V Z", "Name");
                FormatOutput("Id", "(lbs)");
                WriteDivider(pSw);
                foreach (Beam b in this.cBeams)
                {
                    // The end-force mode is printed as a short word in the third column of the
                    // load table.
                    Beam.EndForces ef = null;
                    if (pass == 0)
                    {
                        ef = b.cEndForces1;
                    }
                    else
                    {
                        ef = b.cEndForces2;
                    }
                    if (ef != null)
                    {
                        string f = string.Empty;
                        switch (ef.cMode)
                        {
                            case Beam.EndForces.MODE.COMPRESSION: f = "Comprsn"; break;
                            case Beam.EndForces.MODE.NEUTRAL: f = "Neutral"; break;
                            case Beam.EndForces.MODE.TENSION: f = "Tension"; break;
                            case Beam.EndForces.MODE.UNSET: f = "Unset"; break;
                        }
                        FormatOutput(
                            b.cBeamId,
                            ef.cNx,
                            f,
                            ef.cVy,
                            ef.cVz,
                            b.cBeamName);
                    }
                }
                pSw.WriteLine();
                pSw.WriteLine();

                WriteDivider(pSw);
                pSw.Write("Beam " + title + " End Moments");
                pSw.WriteLine();
                FormatOutput("Node", "Moment Y", "Moment Z", "Torque", "Name");
                FormatOutput("Id", "(in-lbs)", "(in-lbs)", "(in-lbs)");
                WriteDivider(pSw);
                foreach (Beam b in this.cBeams)
                {
                    Beam.EndForces ef = null;
                    if (pass == 0)
                    {
                        ef = b.cEndForces1;
                    }
                    else
                    {
                        ef = b.cEndForces2;
                    }
                    if (ef != null)
                    {
                        FormatOutput(
                            b.cBeamId,
                            ef.cMyy,
                            ef.cMzz,
                            ef.cTxx,
                            b.cBeamName);
                    }
                }
                pSw.WriteLine();
                pSw.WriteLine();
            }

        }

        #endregion
        #region Activate Deactivate Serialize

        /// <summary>
        /// Writes materials, nodes and beams in separate wrapper elements, then the load case, all
        /// inside FINITE_ELEMENT_MODEL. This order matches what the reader needs: beams are
        /// resolved against materials and nodes already read, and the load case against nodes and
        /// beams.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter pWriter)
        {
            pWriter.WriteStartElement("FINITE_ELEMENT_MODEL");

            pWriter.WriteStartElement("MATERIALS");
            foreach (Material m in this.cMaterials)
            {
                m.Serialize(pWriter);
            }
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("NODES");
            foreach (Node n in this.cNodes)
            {
                n.Serialize(pWriter);
            }
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("BEAMS");
            foreach (Beam b in this.cBeams)
            {
                b.Serialize(pWriter);
            }
            pWriter.WriteEndElement();

            this.cLoadCase.Serialize(pWriter);

            pWriter.WriteEndElement();
        }

        /// <summary>
        /// Replaces the whole model with what the reader holds. It reacts only to MATERIAL, NODE,
        /// BEAM and LOAD_CASE start elements and reads to the end of the input. Each item goes
        /// through the Add methods, so IDs are given in reading order.
        /// </summary>
        public void Serialize(System.Xml.XmlReader pReader)
        {
            // Clearing and a fresh LoadCase make the read replace the model rather than add to it.
            cMaterials.Clear();
            cNodes.Clear();
            cBeams.Clear();
            this.cLoadCase = new LoadCase();

            while (pReader.Read())
            {
                if (pReader.NodeType == XmlNodeType.Element)
                {
                    switch (pReader.Name)
                    {
                        case "MATERIAL":
                            {
                                Material m = this.AddMaterial();
                                m.Serialize(pReader);
                            }
                            break;
                        case "NODE":
                            {
                                Node n = this.AddNode();
                                n.Serialize(pReader);
                            }
                            break;
                        case "BEAM":
                            {
                                Beam b = this.AddBeam();
                                // Beams look up their nodes and material in the lists built so
                                // far, so in the XML those elements must come before the beams.
                                b.Serialize(pReader, cNodes, cMaterials);
                            }
                            break;
                        case "LOAD_CASE":
                            {
                                this.cLoadCase.Serialize(pReader, cNodes, cBeams);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Created on first use and reused for every dropped beam in this model's life.
        /// </summary>
        private Material cDropMaterial;

        /// <summary>
        /// Lazily adds a material of near-zero stiffness through AddMaterial, so once created it
        /// stays in cMaterials and appears in later reports and serialization. Shear modulus
        /// follows E / (2(1 + ν)): 1.0e-4 / 2.6 is about 3.85e-5.
        /// </summary>
        private Material DropMaterial
        {
            get
            {
                if (this.cDropMaterial == null)
                {
                    cDropMaterial = AddMaterial();
                    cDropMaterial.cCrossSectionArea = 1.0e-4;
                    cDropMaterial.cShearAreaY = 1.0e-4;
                    cDropMaterial.cShearAreaZ = 1.0e-4;
                    cDropMaterial.cMomentOfInertiaAxial = 1.0e-4;
                    cDropMaterial.cMomentOfInertiaY = 1.0e-4;
                    cDropMaterial.cMomentOfInertiaZ = 1.0e-4;
                    cDropMaterial.cModulusOfElasticity = 1.0e-4;
                    cDropMaterial.cDensity = 1.0e-4;
                    cDropMaterial.cPoissonsRatio = 0.3;
                    cDropMaterial.cShearModulus = cDropMaterial.cModulusOfElasticity / (2.0 * (cDropMaterial.cPoissonsRatio + 1));
                }
                return cDropMaterial;
            }
        }

        /// <summary>
        /// Returns false if the model is inactive, if any SolveCycle fails, or if anything throws.
        /// Otherwise it repeats SolveCycle until no beam that is still in play breaks its
        /// tension-only or compression-only rule. Dropped beams keep their original material at the
        /// end, carry fresh end forces, and have cDroppedFromSolution set.
        /// </summary>
        public bool Solve(Algorithm pAlgorithm)
        {
            if (!cActivated)
            {
                return false;
            }
            try
            {
                bool converged = false;
                Dictionary<Beam, Material> droppedBeams = new Dictionary<Beam, Material>();
                // Each round either finds no new violators and finishes, or drops at least the
                // worst one, whose key always matches itself. Each beam can be dropped at most
                // once.
                while (!converged)
                {
                    converged = true;
                    if (!SolveCycle(pAlgorithm))
                    {
                        return false;
                    }

                    // Each entry pairs a violating beam with the larger of its two absolute axial
                    // end forces.
                    List<KeyValuePair<double, Beam>> violators = new List<KeyValuePair<double, Beam>>();
                    foreach (Beam b in cBeams)
                    {
                        // Beams left in the default mode take either sign of axial force and are
                        // never candidates.
                        if (b.cTensionCompressionMode == default(Beam.TENSION_COMPRESSION_MODE))
                        {
                            continue;
                        }
                        if (droppedBeams.ContainsKey(b))
                        {
                            continue;
                        }
                        if (b.cTensionCompressionMode == Beam.TENSION_COMPRESSION_MODE.TENSION_ONLY)
                        {
                            if (b.IsInCompression)
                            {
                                // A tension-only member found in compression is a violator. Beams
                                // in any other non-default mode are checked for tension below.
                                violators.Add(new KeyValuePair<double, Beam>(Math.Max(Math.Abs(b.cEndForces1.cNx), Math.Abs(b.cEndForces2.cNx)), b));
                            }
                        }
                        else if (b.IsInTension)
                        {
                            violators.Add(new KeyValuePair<double, Beam>(Math.Max(Math.Abs(b.cEndForces1.cNx), Math.Abs(b.cEndForces2.cNx)), b));
                        }
                    }

                    // Picks the violator with the largest axial force. On a tie the first one
                    // found is kept, because the comparison is strict.
                    if (violators.Count > 0)
                    {
                        Beam worstBeam = null;
                        double worstForce = 0.0;
                        foreach (KeyValuePair<double, Beam> v in violators)
                        {
                            if ((worstBeam == null) || (v.Key > worstForce))
                            {
                                worstBeam = v.Value;
                                worstForce = v.Key;
                            }
                        }

                        // Drops every violator whose first node has the same Tag as the worst
                        // beam's first node, which always includes the worst beam itself. Their
                        // original materials are recorded for restoring. Any violator at all
                        // forces another cycle.
                        foreach (KeyValuePair<double, Beam> v in violators)
                        {
                            if (v.Value.cNode1.Tag == worstBeam.cNode1.Tag)
                            {
                                droppedBeams.Add(v.Value, v.Value.cMaterial);
                                v.Value.cMaterial = DropMaterial;
                            }
                            converged = false;
                        }
                    }
                }

                // Runs only after convergence. It puts back each dropped beam's real material and
                // replaces its solved forces with empty end forces marked with the mode the member
                // was limited to.
                foreach (KeyValuePair<Beam, Material> d in droppedBeams)
                {
                    d.Key.cMaterial = d.Value;
                    d.Key.cEndForces1 = new Beam.EndForces();
                    d.Key.cEndForces2 = new Beam.EndForces();
                    d.Key.cDroppedFromSolution = true;
                    if (d.Key.cTensionCompressionMode == Beam.TENSION_COMPRESSION_MODE.TENSION_ONLY)
                    {
                        d.Key.cEndForces1.cMode = Beam.EndForces.MODE.TENSION;
                        d.Key.cEndForces2.cMode = Beam.EndForces.MODE.TENSION;
                    }
                    else
                    {
                        d.Key.cEndForces1.cMode = Beam.EndForces.MODE.COMPRESSION;
                        d.Key.cEndForces2.cMode = Beam.EndForces.MODE.COMPRESSION;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from a solve cycle or from the drop logic is reported as false.
                // Dropped beams keep DropMaterial in that case, because the restoring loop never
                // ran.
                return false;
            }
        }


        #endregion

        #region Model Construction

        /// <summary>
        /// Appends a new material and numbers it from the list count after adding, so IDs start at
        /// 1. If items are ever removed from the list, later IDs can repeat.
        /// </summary>
        public Material AddMaterial()
        {
            Material m = new Material();
            this.cMaterials.Add(m);
            m.cMaterialId = this.cMaterials.Count;
            return m;
        }

        /// <summary>
        /// Same numbering scheme as AddMaterial: the first node gets ID 1.
        /// </summary>
        public Node AddNode()
        {
            Node n = new Node();
            this.cNodes.Add(n);
            n.cNodeId = this.cNodes.Count;
            return n;
        }

        /// <summary>
        /// Copies the point's X, Y and Z into the node. The point itself is not kept.
        /// </summary>
        public Node AddNode(Point3D pPoint)
        {
            Node n = AddNode();
            n.cCoordinateX = pPoint.X;
            n.cCoordinateY = pPoint.Y;
            n.cCoordinateZ = pPoint.Z;
            return n;
        }

        public Node AddNode(Point3D pPoint, string pName)
        {
            Node n = AddNode(pPoint);
            n.cNodeName = pName;
            return n;

        }

        /// <summary>
        /// Appends an unconnected beam with no material. Callers must set both nodes and a material
        /// before validation, reporting or solving.
        /// </summary>
        public Beam AddBeam()
        {
            Beam b = new Beam();
            this.cBeams.Add(b);
            b.cBeamId = this.cBeams.Count;
            return b;
        }

        /// <summary>
        /// The node-to-beam lists are not updated here. Call BuildNodeToBeamLinks before the checks
        /// that walk the structure.
        /// </summary>
        public Beam AddBeam(Node pNode1, Node pNode2)
        {
            Beam b = AddBeam();
            b.cNode1 = pNode1;
            b.cNode2 = pNode2;
            return b;
        }

        public Beam AddBeam(Node pNode1, Node pNode2, Material pMaterial)
        {
            Beam b = AddBeam(pNode1, pNode2);
            b.cMaterial = pMaterial;
            return b;
        }

        /// <summary>
        /// The Tag is stored as given. Solve compares node Tags, not beam Tags, when it groups
        /// beams to drop.
        /// </summary>
        public Beam AddBeam(Node pNode1, Node pNode2, Material pMaterial, string pName, object pTag = null)
        {
            Beam b = AddBeam(pNode1, pNode2, pMaterial);
            b.cBeamName = pName;
            b.Tag = pTag;
            return b;
        }

        #endregion
    }
}
