// Small working replacement of the outside finite-element solver OBRAVOFiniteElementSolver, which no registry serves: linear static analysis of 3D frame and truss elements, only the members 026 and 015 call.
using System;
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;

namespace OBRAVOFiniteElementSolver
{
    public enum SolverType { CHOLESKY_DECOMPOSITION, LU_DECOMPOSITION }
    public enum CONSTRAINT { FIXED, RELEASED }
    public enum Axis { X, Y, Z }
    public enum COORD_SYSTEM { GLOBAL }
    public enum MassFormulation { CONSISTENT_MASS_2 }

    public struct Point
    {
        public double X, Y, Z;
    }

    /// <summary>
    /// One state per degree of freedom, in the order DX, DY, DZ, RX, RY, RZ.
    /// </summary>
    public class Constraint
    {
        internal readonly CONSTRAINT[] cDofs;

        public Constraint(CONSTRAINT pDx, CONSTRAINT pDy, CONSTRAINT pDz, CONSTRAINT pRx, CONSTRAINT pRy, CONSTRAINT pRz)
        {
            cDofs = new[] { pDx, pDy, pDz, pRx, pRy, pRz };
        }

        public static Constraint Released
        {
            get
            {
                CONSTRAINT r = CONSTRAINT.RELEASED;
                return new Constraint(r, r, r, r, r, r);
            }
        }
    }

    public class AppliedLoad
    {
        public double Fx, Fy, Fz, Mx, My, Mz;

        public AppliedLoad(double pFx, double pFy, double pFz, double pMx, double pMy, double pMz)
        {
            Fx = pFx; Fy = pFy; Fz = pFz; Mx = pMx; My = pMy; Mz = pMz;
        }

        internal double[] ToArray()
        {
            return new[] { Fx, Fy, Fz, Mx, My, Mz };
        }
    }

    public class NodalLoad
    {
        internal AppliedLoad cLoad;

        public NodalLoad(AppliedLoad pLoad)
        {
            cLoad = pLoad;
        }
    }

    /// <summary>
    /// Force per unit length along the whole element, acting in the direction of a global axis.
    /// </summary>
    public class UniformLoad1D
    {
        internal double cMagnitude;
        internal Axis cDirection;

        public UniformLoad1D(double pMagnitude, Axis pDirection, COORD_SYSTEM pCoordinateSystem)
        {
            cMagnitude = pMagnitude;
            cDirection = pDirection;
        }
    }

    public class Displacement
    {
        public double DX, DY, DZ, RX, RY, RZ;

        internal double[] ToArray()
        {
            return new[] { DX, DY, DZ, RX, RY, RZ };
        }
    }

    public class Node
    {
        public string Label;
        public Constraint Constraints = Constraint.Released;
        public List<NodalLoad> Loads = new List<NodalLoad>();
        /// <summary>
        /// Prescribed motion of the FIXED degrees of freedom; the released ones are solved for.
        /// </summary>
        public Displacement Settlements;
        public readonly Point Location;

        internal int cIndex;
        internal double[] cDisplacement = new double[6];
        internal double[] cReaction = new double[6];

        public Node(double pX, double pY, double pZ)
        {
            Location = new Point { X = pX, Y = pY, Z = pZ };
        }

        /// <summary>
        /// What the supports put into the node, zero on released degrees of freedom.
        /// </summary>
        public AppliedLoad GetSupportReaction()
        {
            double[] r = cReaction;
            return new AppliedLoad(r[0], r[1], r[2], r[3], r[4], r[5]);
        }

        public Displacement GetNodalDisplacement()
        {
            double[] d = cDisplacement;
            return new Displacement { DX = d[0], DY = d[1], DZ = d[2], RX = d[3], RY = d[4], RZ = d[5] };
        }
    }

    public class Matrix
    {
        private readonly Matrix<double> cValues;

        internal Matrix(Matrix<double> pValues)
        {
            cValues = pValues;
        }

        public int RowCount { get { return cValues.RowCount; } }
        public int ColumnCount { get { return cValues.ColumnCount; } }
        public double this[int pRow, int pColumn] { get { return cValues[pRow, pColumn]; } }
    }

    public abstract class BeamBase
    {
        public abstract Matrix GetGlobalStifnessMatrix();
        public abstract Matrix GetGlobalMassMatrix();
    }

    /// <summary>
    /// Two-node element with six degrees of freedom per node (DX, DY, DZ, RX, RY, RZ). Local x runs
    /// from node 0 to node 1, local y is horizontal (global Y for a vertical element) and z = x × y.
    /// </summary>
    public abstract class Beam1D : BeamBase
    {
        public Node[] Nodes;
        public string Label;
        public List<UniformLoad1D> Loads = new List<UniformLoad1D>();
        public double A, E, G, MassDensity;

        protected Beam1D(Node pStart, Node pEnd)
        {
            Nodes = new[] { pStart, pEnd };
        }

        protected abstract Matrix<double> LocalStiffness(double pL);
        protected abstract Matrix<double> LocalMass(double pL);
        /// <summary>
        /// False for a pin-ended element: its ends take no moment from a span load.
        /// </summary>
        protected virtual bool EndsTakeMoments { get { return true; } }

        double Length
        {
            get
            {
                double dx = Nodes[1].Location.X - Nodes[0].Location.X;
                double dy = Nodes[1].Location.Y - Nodes[0].Location.Y;
                double dz = Nodes[1].Location.Z - Nodes[0].Location.Z;
                return Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }

        /// <summary>
        /// Rows of each 3x3 block are the local axes in global terms, so local = T * global.
        /// </summary>
        Matrix<double> Transformation()
        {
            double l = Length;
            double lx = (Nodes[1].Location.X - Nodes[0].Location.X) / l;
            double my = (Nodes[1].Location.Y - Nodes[0].Location.Y) / l;
            double nz = (Nodes[1].Location.Z - Nodes[0].Location.Z) / l;
            double r = Math.Sqrt(lx * lx + my * my);
            double[,] lambda = r < 1e-9
                ? new double[,] { { 0, 0, nz }, { 0, 1, 0 }, { -nz, 0, 0 } }
                : new double[,] { { lx, my, nz }, { -my / r, lx / r, 0 }, { -lx * nz / r, -my * nz / r, r } };
            Matrix<double> t = Matrix<double>.Build.Dense(12, 12);
            for (int b = 0; b < 12; b += 3)
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        t[b + i, b + j] = lambda[i, j];
            return t;
        }

        internal int GlobalDof(int pLocalDof)
        {
            return Nodes[pLocalDof / 6].cIndex * 6 + pLocalDof % 6;
        }

        internal Matrix<double> GlobalStiffness()
        {
            Matrix<double> t = Transformation();
            return t.TransposeThisAndMultiply(LocalStiffness(Length) * t);
        }

        public override Matrix GetGlobalStifnessMatrix()
        {
            return new Matrix(GlobalStiffness());
        }

        public override Matrix GetGlobalMassMatrix()
        {
            Matrix<double> t = Transformation();
            return new Matrix(t.TransposeThisAndMultiply(LocalMass(Length) * t));
        }

        /// <summary>
        /// The sum of the uniform loads as local (qx, qy, qz) per unit length.
        /// </summary>
        Vector<double> LocalLoadIntensity()
        {
            Vector<double> q = Vector<double>.Build.Dense(3);
            foreach (UniformLoad1D lLoad in Loads)
            {
                q[(int)lLoad.cDirection] += lLoad.cMagnitude;
            }
            return Transformation().SubMatrix(0, 3, 0, 3) * q;
        }

        /// <summary>
        /// Nodal loads equivalent to the span loads (fixed-end forces with the sign turned):
        /// qL/2 at each end, and end moments qL²/12 when the ends take moments.
        /// </summary>
        Vector<double> LocalEquivalentLoads()
        {
            Vector<double> q = LocalLoadIntensity();
            double l = Length;
            double m = EndsTakeMoments ? l * l / 12.0 : 0.0;
            return Vector<double>.Build.DenseOfArray(new[] {
                q[0] * l / 2, q[1] * l / 2, q[2] * l / 2, 0, -q[2] * m, q[1] * m,
                q[0] * l / 2, q[1] * l / 2, q[2] * l / 2, 0, q[2] * m, -q[1] * m });
        }

        internal Vector<double> GlobalEquivalentLoads()
        {
            return Transformation().TransposeThisAndMultiply(LocalEquivalentLoads());
        }

        /// <summary>
        /// Local stress resultants at pX from node 0: what the part beyond pX puts on the part
        /// before it (axial force positive in tension). Node 0's end force is minus the value at 0;
        /// node 1's end force is the value at the length.
        /// </summary>
        public AppliedLoad GetInternalForceAt(double pX)
        {
            Matrix<double> t = Transformation();
            Vector<double> u = Vector<double>.Build.Dense(12, i => Nodes[i / 6].cDisplacement[i % 6]);
            Vector<double> f = LocalStiffness(Length) * (t * u) - LocalEquivalentLoads();
            Vector<double> q = LocalLoadIntensity();
            return new AppliedLoad(
                -(f[0] + q[0] * pX),
                -(f[1] + q[1] * pX),
                -(f[2] + q[2] * pX),
                -f[3],
                -(f[4] + pX * f[2] + q[2] * pX * pX / 2),
                -(f[5] - pX * f[1] - q[1] * pX * pX / 2));
        }

        /// <summary>
        /// Adds [diagonal off; off diagonal] on local degrees of freedom pI and pI + 6 (the axial
        /// and torsion terms).
        /// </summary>
        protected static void AddPair(Matrix<double> pM, int pI, double pDiagonal, double pOff)
        {
            pM[pI, pI] += pDiagonal; pM[pI + 6, pI + 6] += pDiagonal;
            pM[pI, pI + 6] += pOff; pM[pI + 6, pI] += pOff;
        }

        /// <summary>
        /// Adds a 4x4 bending block on the local degrees of freedom pDofs (translation 0,
        /// rotation 0, translation 1, rotation 1).
        /// </summary>
        protected static void AddBlock(Matrix<double> pM, int[] pDofs, double[,] pBlock)
        {
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    pM[pDofs[i], pDofs[j]] += pBlock[i, j];
        }
    }

    /// <summary>
    /// 3D frame element with shear deformation (shear areas Ay, Az; zero or unset leaves it out).
    /// </summary>
    public class FrameElement2Node : Beam1D
    {
        public double Ay, Az, J, Iy, Iz;
        public MassFormulation MassFormulationType;

        public FrameElement2Node(Node pStart, Node pEnd) : base(pStart, pEnd) { }

        /// <summary>
        /// Bending block for v/θz (pSign 1) or w/θy (pSign -1, as θy = -dw/dx).
        /// </summary>
        double[,] BendingStiffness(double pI, double pShearArea, double pL, double pSign)
        {
            double phi = pShearArea > 0 ? 12 * E * pI / (G * pShearArea * pL * pL) : 0;
            double k = E * pI / (1 + phi);
            double a = 12 * k / (pL * pL * pL), b = pSign * 6 * k / (pL * pL);
            double c = (4 + phi) * k / pL, d = (2 - phi) * k / pL;
            return new double[,] { { a, b, -a, b }, { b, c, -b, d }, { -a, -b, a, -b }, { b, d, -b, c } };
        }

        protected override Matrix<double> LocalStiffness(double pL)
        {
            Matrix<double> k = Matrix<double>.Build.Dense(12, 12);
            AddPair(k, 0, E * A / pL, -E * A / pL);
            AddPair(k, 3, G * J / pL, -G * J / pL);
            AddBlock(k, new[] { 1, 5, 7, 11 }, BendingStiffness(Iz, Ay, pL, 1));
            AddBlock(k, new[] { 2, 4, 8, 10 }, BendingStiffness(Iy, Az, pL, -1));
            return k;
        }

        /// <summary>
        /// Consistent mass: linear for axial and torsion, cubic for bending.
        /// </summary>
        protected override Matrix<double> LocalMass(double pL)
        {
            Matrix<double> m = Matrix<double>.Build.Dense(12, 12);
            double mass = MassDensity * A * pL;
            AddPair(m, 0, mass / 3, mass / 6);
            AddPair(m, 3, MassDensity * J * pL / 3, MassDensity * J * pL / 6);
            for (int s = 1; s >= -1; s -= 2)
            {
                double f = mass / 420, l = s * pL, l2 = pL * pL;
                double[,] block = {
                    { 156 * f, 22 * l * f, 54 * f, -13 * l * f },
                    { 22 * l * f, 4 * l2 * f, 13 * l * f, -3 * l2 * f },
                    { 54 * f, 13 * l * f, 156 * f, -22 * l * f },
                    { -13 * l * f, -3 * l2 * f, -22 * l * f, 4 * l2 * f } };
                AddBlock(m, s == 1 ? new[] { 1, 5, 7, 11 } : new[] { 2, 4, 8, 10 }, block);
            }
            return m;
        }
    }

    /// <summary>
    /// Pin-ended axial element; it gives its nodes no rotational stiffness.
    /// </summary>
    public class TrussElement2Node : Beam1D
    {
        public TrussElement2Node(Node pStart, Node pEnd) : base(pStart, pEnd) { }

        protected override bool EndsTakeMoments { get { return false; } }

        protected override Matrix<double> LocalStiffness(double pL)
        {
            Matrix<double> k = Matrix<double>.Build.Dense(12, 12);
            AddPair(k, 0, E * A / pL, -E * A / pL);
            return k;
        }

        protected override Matrix<double> LocalMass(double pL)
        {
            Matrix<double> m = Matrix<double>.Build.Dense(12, 12);
            double mass = MassDensity * A * pL;
            for (int i = 0; i < 3; i++)
                AddPair(m, i, mass / 3, mass / 6);
            return m;
        }
    }

    public class OBRAVOFiniteElementModel
    {
        public List<Node> Nodes = new List<Node>();
        public List<Beam1D> Elements = new List<Beam1D>();

        public OBRAVOFiniteElementModel(int pModelKey) { }

        /// <summary>
        /// Assembles K u = F, holds the FIXED degrees of freedom at their settlement (or zero),
        /// solves for the released ones that any element stiffens, and keeps displacements and
        /// support reactions (K u - F) on the nodes. Throws when the structure is a mechanism.
        /// </summary>
        public void Solve(SolverType pSolverType)
        {
            int n = Nodes.Count * 6;
            for (int i = 0; i < Nodes.Count; i++)
                Nodes[i].cIndex = i;

            Matrix<double> k = Matrix<double>.Build.Dense(n, n);
            Vector<double> f = Vector<double>.Build.Dense(n);
            foreach (Beam1D lElement in Elements)
            {
                Matrix<double> ke = lElement.GlobalStiffness();
                Vector<double> fe = lElement.GlobalEquivalentLoads();
                for (int i = 0; i < 12; i++)
                {
                    f[lElement.GlobalDof(i)] += fe[i];
                    for (int j = 0; j < 12; j++)
                        k[lElement.GlobalDof(i), lElement.GlobalDof(j)] += ke[i, j];
                }
            }

            Vector<double> u = Vector<double>.Build.Dense(n);
            List<int> free = new List<int>();
            foreach (Node lNode in Nodes)
            {
                foreach (NodalLoad lLoad in lNode.Loads)
                {
                    double[] p = lLoad.cLoad.ToArray();
                    for (int d = 0; d < 6; d++)
                        f[lNode.cIndex * 6 + d] += p[d];
                }
                double[] s = lNode.Settlements == null ? new double[6] : lNode.Settlements.ToArray();
                for (int d = 0; d < 6; d++)
                {
                    int g = lNode.cIndex * 6 + d;
                    if (lNode.Constraints.cDofs[d] == CONSTRAINT.FIXED)
                        u[g] = s[d];
                    else if (k[g, g] != 0)
                        free.Add(g);
                }
            }

            if (free.Count > 0)
            {
                Vector<double> rhs = f - k * u;
                Matrix<double> kff = Matrix<double>.Build.Dense(free.Count, free.Count, (i, j) => k[free[i], free[j]]);
                Vector<double> b = Vector<double>.Build.Dense(free.Count, i => rhs[free[i]]);
                Vector<double> uf = pSolverType == SolverType.CHOLESKY_DECOMPOSITION
                    ? kff.Cholesky().Solve(b)
                    : kff.LU().Solve(b);
                for (int i = 0; i < free.Count; i++)
                    u[free[i]] = uf[i];
            }

            Vector<double> r = k * u - f;
            foreach (Node lNode in Nodes)
            {
                for (int d = 0; d < 6; d++)
                {
                    int g = lNode.cIndex * 6 + d;
                    lNode.cDisplacement[d] = u[g];
                    lNode.cReaction[d] = lNode.Constraints.cDofs[d] == CONSTRAINT.FIXED ? r[g] : 0;
                }
            }
        }
    }
}
