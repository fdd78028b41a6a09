/*
 * Rotates 3D points within the XZ plane by a stored angle and keeps Y unchanged. The sine and
 * cosine are cached by SetRotation, which the constructor calls, so the initial field values are
 * always replaced.
 */
using s = System;
using System.Windows.Media.Media3D;

namespace LanlaNex {
    public class PPL3DPointYaw {
        private double sinVal = s.Math.Sin(0.0);
        private double cosVal = s.Math.Cos(0.0);

        public PPL3DPointYaw(double pRotationRadians) {
            SetRotation(pRotationRadians);
        }

        public void SetRotation(double pRotationRadians) {
            sinVal = s.Math.Sin(pRotationRadians);
            cosVal = s.Math.Cos(pRotationRadians);
        }

        public Point3D RotatedPoint(Point3D pPoint) {
            return RotatedPoint(pPoint.X, pPoint.Y, pPoint.Z);
        }

        public Point3D RotatedPoint(double pX, double pY, double pZ) {
            // Positive angles turn +X toward +Z: at π/2, point (1, 0, 0) becomes (0, 0, 1).
            double lvalX = cosVal * pX - sinVal * pZ;
            double lvalZ = sinVal * pX + cosVal * pZ;
            double lvalY = pY;

            return new Point3D(lvalX, lvalY, lvalZ);
        }

    }
}
