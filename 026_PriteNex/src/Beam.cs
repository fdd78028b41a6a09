/*
 * Represents one member of a 3D frame model that runs between two Node objects, with a Material, a
 * roll angle about its own axis, a member type and an optional tension/compression mode. Geometry
 * comes from the node coordinates: Length and the direction cosines feed GetTransformationMatrix,
 * and LocalToGlobal and GlobalToLocal apply that matrix to convert vectors between the member's
 * axes and the model axes. Once results are stored in the two EndForces objects, IsInCompression,
 * IsInTension and the capacity ratios read them together with the material capacities. Serialize
 * writes and reads a BEAM element that refers to nodes and materials by id, so those must be
 * loaded first and indexed by id minus one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using OBRAVOFiniteElementSolver;

using System.Xml;

namespace PriteNex
{
    public class Beam
    {
        /// <summary>
        /// Element name written by Serialize(XmlWriter).
        /// </summary>
        public const string XmlKey = "BEAM";

        /// <summary>
        /// Ids are 1-based. Index subtracts one, and the reader resolves node and material ids with
        /// the same offset. The default -1 stays until an id is set or read.
        /// </summary>
        public int cBeamId = -1;
        public string cBeamName;
        public Material cMaterial;
        public Node cNode1;
        public Node cNode2;
        public object Tag; // user object
        public BEAM_TYPE cBeamType;
        /// <summary>
        /// Rotation of the cross-section axes about the member axis, used as alpha in
        /// GetTransformationMatrix. It is kept and written in radians.
        /// </summary>
        public double cRollInRadians;
        /// <summary>
        /// Written to XML only when it is not STANDARD.
        /// </summary>
        public TENSION_COMPRESSION_MODE cTensionCompressionMode;
        public bool cDroppedFromSolution;
        /// <summary>
        /// Results for the cNode1 end and the cNode2 end. IsInCompression and IsInTension read them
        /// without null checks, so both must be assigned before those properties are used.
        /// </summary>
        public EndForces cEndForces1;
        public EndForces cEndForces2;
        /// <summary>
        /// Zero-based position derived from the 1-based id; for example, id 3 gives 2.
        /// </summary>
        public int Index { get { return cBeamId - 1; } }

        /// <summary>
        /// Joins both node positions, for example "X:0,Y:0,Z:0 to X:10,Y:0,Z:0" in INCHES.
        /// </summary>
        public string PositionString(REPORT_UNITS pUnits)
        {
            return cNode1.PositionString(pUnits) + " to " + cNode2.PositionString(pUnits);
        }
        /// <summary>
        /// Mean of the two end heights; Z values of 0 and 120 give 60.
        /// </summary>
        public double HeightOfCenter
        {
            get
            {
                return (this.cNode1.cCoordinateZ + this.cNode2.cCoordinateZ) / 2.0;
            }
        }
        public double HeightMax
        {
            get
            {
                return Math.Max(this.cNode1.cCoordinateZ, this.cNode2.cCoordinateZ);
            }
        }
        /// <summary>
        /// If node 1 has any support, only end 1's mode decides. Otherwise, if node 2 is supported,
        /// only end 2 decides. A member with both nodes free counts only when both ends report
        /// COMPRESSION.
        /// </summary>
        public bool IsInCompression
        {
            get
            {
                bool aResult = false;
                if (this.cNode1.IsConstrained)
                {
                    if (this.cEndForces1.cMode == EndForces.MODE.COMPRESSION)
                    {
                        aResult = true;
                    }
                }
                else if (this.cNode2.IsConstrained)
                {
                    if (this.cEndForces2.cMode == EndForces.MODE.COMPRESSION)
                    {
                        aResult = true;
                    }
                }
                else
                {
                    if (
                        (this.cEndForces1.cMode == EndForces.MODE.COMPRESSION) &&
                        (this.cEndForces2.cMode == EndForces.MODE.COMPRESSION)
                    )
                    {
                        aResult = true;
                    }
                }
                return aResult;
            }
        }
        /// <summary>
        /// Uses the same end-selection rule as IsInCompression but looks for TENSION, so UNSET or
        /// NEUTRAL ends give false.
        /// </summary>
        public bool IsInTension
        {
            get
            {
                bool aResult = false;
                if (this.cNode1.IsConstrained)
                {
                    if (this.cEndForces1.cMode == EndForces.MODE.TENSION)
                    {
                        aResult = true;
                    }
                }
                else if (this.cNode2.IsConstrained)
                {
                    if (this.cEndForces2.cMode == EndForces.MODE.TENSION)
                    {
                        aResult = true;
                    }
                }
                else
                {
                    if (
                        (this.cEndForces1.cMode == EndForces.MODE.TENSION) &&
                        (this.cEndForces2.cMode == EndForces.MODE.TENSION)
                    )
                    {
                        aResult = true;
                    }
                }
                return aResult;
            }
        }
        public double PercentOfTensionCompressionCapacity()
        {
            double aResult = 0;
            return aResult;
        }
        /// <summary>
        /// Returns the largest ratio of |moment| to |capacity| over both ends and both bending
        /// axes, as a fraction where 1.0 means at capacity. Capacities that are NaN or zero are
        /// skipped, and a null material or a null end contributes 0. Example: Myy = 50 and Mzz =
        /// -30 at one end, with CapMomentY = 100 and CapMomentZ = 40, gives max(0.5, 0.75) = 0.75.
        /// </summary>
        public double PercentOfBendingCapacity()
        {
            double aResult = 0;
            if (this.cMaterial != null)
            {
                for (int aEnd = 0; aEnd < 2; aEnd++)
                {
                    // Pass 0 takes end 2 and pass 1 keeps end 1, so each end is visited once.
                    EndForces aEndForces = this.cEndForces1;
                    if (aEnd == 0)
                    {
                        aEndForces = this.cEndForces2;
                    }
                    if (aEndForces != null)
                    {
                        if (Double.IsNaN(this.cMaterial.cCapMomentY) == false &&
                            this.cMaterial.cCapMomentY != 0)
                        {
                            double aVal = Math.Abs(aEndForces.cMyy) / Math.Abs(this.cMaterial.cCapMomentY);
                            if (aVal > aResult)
                            {
                                aResult = aVal;
                            }
                        }
                        if (Double.IsNaN(this.cMaterial.cCapMomentZ) == false &&
                            this.cMaterial.cCapMomentZ != 0)
                        {
                            double aVal = Math.Abs(aEndForces.cMzz) / Math.Abs(this.cMaterial.cCapMomentZ);
                            if (aVal > aResult)
                            {
                                aResult = aVal;
                            }
                        }
                    }
                }
            }
            return aResult;
        }
        /// <summary>
        /// Passing true clamps the ratio to the range [0,1]; for example, 1.3 becomes 1.0 and -0.2
        /// becomes 0.
        /// </summary>
        public double PercentOfTotalCapacity(bool pConstrain0to1 = false)
        {
            double aResult = this.PercentOfTotalAllowableStress();
            if (pConstrain0to1)
            {
                return Math.Max(0, Math.Min(1.0, aResult));
            }
            else
            {
                return aResult;
            }
        }
        /// <summary>
        /// Adds the bending ratio and the axial ratio, each expressed as a fraction of capacity.
        /// </summary>
        public double PercentOfTotalAllowableStress()
        {
            double aMoment = this.PercentOfBendingCapacity();
            double aTenCom = this.PercentOfTensionCompressionCapacity();
            return aMoment + aTenCom;
        }
        /// <summary>
        /// Writes one BEAM element that refers to its nodes and material by id. Roll uses the
        /// invariant culture so it reads back identically on any locale. cNode1, cNode2 and
        /// cMaterial must be set.
        /// </summary>
        public void Serialize(XmlWriter pWriter)
        {
            pWriter.WriteStartElement(XmlKey);
            pWriter.WriteAttributeString("Id", this.cBeamId.ToString());
            if (this.cBeamName != null)
            {
                pWriter.WriteAttributeString("Name", this.cBeamName);
            }
            pWriter.WriteAttributeString("Node1", this.cNode1.cNodeId.ToString());
            pWriter.WriteAttributeString("Node2", this.cNode2.cNodeId.ToString());
            pWriter.WriteAttributeString("Roll", this.cRollInRadians.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Material", this.cMaterial.cMaterialId.ToString());
            // Writes the enum name FRAME or TRUSS; the reader only checks for "TRUS".
            pWriter.WriteAttributeString("Type", this.cBeamType.ToString());
            if (this.cTensionCompressionMode != TENSION_COMPRESSION_MODE.STANDARD)
            {
                pWriter.WriteAttributeString("Mode", this.cTensionCompressionMode.ToString());
            }

            pWriter.WriteEndElement();
        }
        /// <summary>
        /// Fills this beam from the current BEAM element and resolves ids as list positions (id -
        /// 1). pNodes and pMaterials must already hold their items in id order starting at 1. A
        /// missing numeric attribute converts to 0, so a missing Node1, Node2 or Material gives
        /// index -1 and throws.
        /// </summary>
        public void Serialize( XmlReader pReader, List<Node> pNodes, List<Material> pMaterials )
        {
            cBeamId = Convert.ToInt32(pReader.GetAttribute("Id"));
            cBeamName = pReader.GetAttribute("Name");
            // Mode is optional. Text containing "COMP" or "TENS" sets the matching mode, and any
            // other value leaves the current mode unchanged.
            if (pReader.GetAttribute("Mode") != null)
            {
                string aMode = pReader.GetAttribute("Mode").ToString();
                if (aMode.Contains("COMP"))
                {
                    this.cTensionCompressionMode = TENSION_COMPRESSION_MODE.COMPRESSION_ONLY;
                }
                else if (aMode.Contains("TENS"))
                {
                    this.cTensionCompressionMode = TENSION_COMPRESSION_MODE.TENSION_ONLY;
                }
            }
            // Type must be present because its value is dereferenced. Any value containing "TRUS",
            // in any case, makes a truss; every other value makes a frame.
            if (pReader.GetAttribute("Type").ToString().ToUpper().Contains("TRUS"))
            {
                this.cBeamType = BEAM_TYPE.TRUSS;
            }
            else
            {
                this.cBeamType = BEAM_TYPE.FRAME;
            }
            cNode1 = pNodes[Convert.ToInt32(pReader.GetAttribute("Node1")) - 1];
            cNode2 = pNodes[Convert.ToInt32(pReader.GetAttribute("Node2")) - 1];
            cMaterial = pMaterials[Convert.ToInt32(pReader.GetAttribute("Material")) - 1];
            cRollInRadians = Convert.ToDouble(pReader.GetAttribute("Roll"), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Straight-line distance between the node coordinates, or 0 when either node is missing;
        /// nodes (0,0,0) and (3,4,0) give 5.
        /// </summary>
        public double Length
        {
            get
            {
                if (cNode1 == null || cNode2 == null)
                {
                    return 0;
                }
                return Math.Sqrt(Math.Pow(cNode1.cCoordinateX - cNode2.cCoordinateX, 2.0) +
                    Math.Pow(cNode1.cCoordinateY - cNode2.cCoordinateY, 2.0) +
                    Math.Pow(cNode1.cCoordinateZ - cNode2.cCoordinateZ, 2.0));
            }
        }

        /// <summary>
        /// Builds the 3x3 rotation whose rows are the local x, y and z axes expressed in global
        /// coordinates. Row 1 holds the direction cosines from node 1 to node 2, and rows 2 and 3
        /// hold the cross-section axes turned by the roll angle. Throws when either node is unset.
        /// </summary>
        public TransformationMatrix GetTransformationMatrix()
        {
            TransformationMatrix aResult;
            // All nine entries are assigned up front because the struct is not created with new
            // and must be fully set before it is returned. The vertical branch then sets only its
            // non-zero terms.
            aResult.cT_1_1 = 0.0;
            aResult.cT_1_2 = 0.0;
            aResult.cT_1_3 = 0.0;

            aResult.cT_2_1 = 0.0;
            aResult.cT_2_2 = 0.0;
            aResult.cT_2_3 = 0.0;

            aResult.cT_3_1 = 0.0;
            aResult.cT_3_2 = 0.0;
            aResult.cT_3_3 = 0.0;

            if (cNode1 == null || cNode2 == null)
            {
                throw new Exception("Nodes not set in GetTransformationMatrix");
            }

            // lx = ( X2 - X1 ) / a
            // my = ( Y2 - Y1 ) / a
            // nz = ( Z2 - Z1 ) / a
            double aLx = (this.cNode2.cCoordinateX - this.cNode1.cCoordinateX) / this.Length;
            // If the two nodes coincide, Length is 0 and these cosines become NaN, which then
            // spreads through every entry of the matrix.
            double aMy = (this.cNode2.cCoordinateY - this.cNode1.cCoordinateY) / this.Length;
            double aNz = (this.cNode2.cCoordinateZ - this.cNode1.cCoordinateZ) / this.Length;

            double aR;
            double aCosAlpha = Math.Cos(this.cRollInRadians);
            double aSinAlpha = Math.Sin(this.cRollInRadians);

            // This is an exact test, reached only by a member with no X or Y offset, where R would
            // be 0 in the general formulas. Example: nz = 1 with roll 0 gives rows (0,0,1),
            // (0,1,0) and (-1,0,0). A member that is nearly but not exactly vertical takes the
            // general branch with a small R.
            if (Math.Abs(aNz) == 1.0)
            {
                // Vertical member, X right, Y up
                aResult.cT_1_3 = aNz;
                aResult.cT_2_1 = -aNz * aSinAlpha;
                aResult.cT_2_2 = aCosAlpha;
                aResult.cT_3_1 = -aNz * aCosAlpha;
                aResult.cT_3_2 = -aSinAlpha;
            }
            else
            {

                // R is the horizontal length of the unit axis vector, equal to sqrt(lx*lx +
                // my*my).
                aR = Math.Sqrt(1.0 - (aNz * aNz));
                aResult.cT_1_1 = aLx;
                aResult.cT_1_2 = aMy;
                aResult.cT_1_3 = aNz;

                // Example: a member along +X with roll 0 has lx = 1, my = nz = 0 and R = 1, so the
                // rows become (1,0,0), (0,1,0) and (0,0,1).
                aResult.cT_2_1 = (-aLx * aNz * aSinAlpha - aMy * aCosAlpha) / aR;
                aResult.cT_2_2 = (-aMy * aNz * aSinAlpha + aLx * aCosAlpha) / aR;
                aResult.cT_2_3 = aSinAlpha * aR;

                aResult.cT_3_1 = (-aLx * aNz * aCosAlpha + aMy * aSinAlpha) / aR;
                aResult.cT_3_2 = (-aMy * aNz * aCosAlpha - aLx * aSinAlpha) / aR;
                aResult.cT_3_3 = aCosAlpha * aR;
            }
            return aResult;
        }
        /// <summary>
        /// Multiplies by the transpose (the columns of T), which is the inverse because the rows
        /// are orthonormal, so local (1,0,0) maps to the member direction. The matrix is rebuilt on
        /// every call.
        /// </summary>
        public void LocalToGlobal(double pXin, double pYin, double pZin, out double pXout, out double pYout, out double pZout)
        {
            TransformationMatrix aTm = this.GetTransformationMatrix();
            pXout = pXin * aTm.cT_1_1 + pYin * aTm.cT_2_1 + pZin * aTm.cT_3_1;
            pYout = pXin * aTm.cT_1_2 + pYin * aTm.cT_2_2 + pZin * aTm.cT_3_2;
            pZout = pXin * aTm.cT_1_3 + pYin * aTm.cT_2_3 + pZin * aTm.cT_3_3;
        }
        /// <summary>
        /// Multiplies by the rows of T, projecting a global vector onto the local axes. In the
        /// vertical example with nz = 1, global (0,0,1) becomes local (1,0,0).
        /// </summary>
        public void GlobalToLocal(double pXin, double pYin, double pZin, out double pXout, out double pYout, out double pZout)
        {
            TransformationMatrix aTm = this.GetTransformationMatrix();
            pXout = pXin * aTm.cT_1_1 + pYin * aTm.cT_1_2 + pZin * aTm.cT_1_3;
            pYout = pXin * aTm.cT_2_1 + pYin * aTm.cT_2_2 + pZin * aTm.cT_2_3;
            pZout = pXin * aTm.cT_3_1 + pYin * aTm.cT_3_2 + pZin * aTm.cT_3_3;
        }
        public enum BEAM_TYPE { FRAME, TRUSS };
        public enum TENSION_COMPRESSION_MODE { STANDARD, COMPRESSION_ONLY, TENSION_ONLY };
        /// <summary>
        /// Row i holds local axis i, and each field is named cT_row_column.
        /// </summary>
        public struct TransformationMatrix
        {
            public double cT_1_1;
            public double cT_1_2;
            public double cT_1_3;
            public double cT_2_1;
            public double cT_2_2;
            public double cT_2_3;
            public double cT_3_1;
            public double cT_3_2;
            public double cT_3_3;
        }
        /// <summary>
        /// Internal forces at one beam end, plus a MODE that IsInCompression and IsInTension check.
        /// </summary>
        public class EndForces
        {
            public double cNx; // axial force
            public MODE cMode;
            public double cVy; // shear force in Y
            public double cVz; // shear force in Z
            public double cTxx; // twisting moment
            public double cMyy; // moment about Y axis
            public double cMzz; // moment about Z axis
            /// <summary>
            /// UNSET is the first value, so a new EndForces starts as UNSET.
            /// </summary>
            public enum MODE { UNSET, COMPRESSION, TENSION, NEUTRAL };

            /// <summary>
            /// Returns labelled strings in a fixed order, with labels padded to equal width. Forces
            /// and moments are formatted by the two helpers below.
            /// </summary>
            public Dictionary<string, string> Output(bool pMetric)
            {
                Dictionary<string, string> aOutput = new Dictionary<string, string>();
                aOutput.Add("Mode:", this.cMode.ToString());
                aOutput.Add("Nx  :", EndForces.FormatForce(this.cNx,pMetric));
                aOutput.Add("Vy  :", EndForces.FormatForce(this.cVy, pMetric));
                aOutput.Add("Vz  :", EndForces.FormatForce(this.cVz, pMetric));
                aOutput.Add("Txx :", EndForces.FormatMoment(this.cTxx, pMetric));
                aOutput.Add("Myy :", EndForces.FormatMoment(this.cMyy, pMetric));
                aOutput.Add("Mzz :", EndForces.FormatMoment(this.cMzz, pMetric));
                return aOutput;
            }

            /// <summary>
            /// Treats the input as pounds; metric output multiplies by 4.44822162, so 100 gives
            /// "444.8 (N)". Uses one decimal place and the current culture.
            /// </summary>
            public static string FormatForce(double pLbs,bool pMetric)
            {
                if (pMetric)
                {
                    return (pLbs * 4.44822162).ToString("0.0") + " (N)";
                }
                else
                {
                    return pLbs.ToString("0.0") + " (lbs)";
                }
            }
            /// <summary>
            /// Treats the input as ft-lb; metric output multiplies by 1.35582, so 10 gives "13.6
            /// (N-m)".
            /// </summary>
            public static string FormatMoment(double pFtLbs, bool pMetric)
            {
                if (pMetric)
                {
                    return (pFtLbs * 1.35582).ToString("0.0") + " (N-m)";
                }
                else
                {
                    return pFtLbs.ToString("0.0") + " (ft-lb)";
                }
            }
        }
    }
}
