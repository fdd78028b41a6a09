// Stand-in for Accord.Math.Decompositions.GeneralizedEigenvalueDecomposition (Accord.NET is not served):
// the eigenvalues of the pencil A v = λ B v, found with MathNet.Numerics 5.0.0 through a shift and invert,
// so that a singular B gives infinite eigenvalues as Accord's QZ does (beta = 0).
using System.Numerics;
using MathNet.Numerics.LinearAlgebra;

namespace Accord.Math.Decompositions
{
    public class GeneralizedEigenvalueDecomposition
    {
        public double[] RealEigenvalues { get; }

        public GeneralizedEigenvalueDecomposition(double[,] a, double[,] b)
        {
            var A = Matrix<double>.Build.DenseOfArray(a);
            var B = Matrix<double>.Build.DenseOfArray(b);
            // With C = A - σB, every eigenvalue μ of C⁻¹B gives λ = σ + 1/μ; σ balances the two matrices.
            double bNorm = B.FrobeniusNorm();
            double sigma = bNorm == 0 ? 0 : -A.FrobeniusNorm() / bNorm - 1;
            var mu = (A - sigma * B).LU().Solve(B).Evd().EigenValues;
            RealEigenvalues = new double[mu.Count];
            for (int i = 0; i < mu.Count; i++)
                RealEigenvalues[i] = mu[i] == Complex.Zero ? double.PositiveInfinity : (sigma + 1 / mu[i]).Real;
        }
    }
}
