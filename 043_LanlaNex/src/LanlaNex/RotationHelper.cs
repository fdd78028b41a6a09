/*
 * Rotates FE nodes or Point3D values in place, within the XY or XZ plane, by a fixed angle. The
 * constructor caches the sine and cosine of both the angle and its negation. Forward methods use
 * the first pair and Inv methods the second, so an Inv call undoes the matching forward call.
 * Example: angle π/2 turns (1, 0) in XY into (0, 1), and InvRotateXY returns it to (1, 0).
 */
using System.Windows;
using fe = PriteNex;
using s = System;
using media = System.Windows.Media.Media3D;

namespace LanlaNex {
    public class RotationHelper {
        double cAngle;
        double cSin;
        double cCos;
        double cSinI;
        double cCosI;

        public RotationHelper(double pAngle) {
            cAngle = pAngle;
            cSin = s.Math.Sin(pAngle);
            cCos = s.Math.Cos(pAngle);
            cSinI = s.Math.Sin(-pAngle);
            cCosI = s.Math.Cos(-pAngle);
        }

        public void RotateXY(fe.Node pNode) {
            // Both coordinates are copied first because the second assignment still needs the X
            // value from before the rotation.
            double x = pNode.cCoordinateX;
            double y = pNode.cCoordinateY;

            pNode.cCoordinateX = cCos * x - cSin * y;
            pNode.cCoordinateY = cCos * y + cSin * x;
        }

        public void InvRotateXZ(fe.Node pNode) {
            double x = pNode.cCoordinateX;
            double z = pNode.cCoordinateZ;

            pNode.cCoordinateX = cCosI * x - cSinI * z;
            pNode.cCoordinateZ = cCosI * z + cSinI * x;
        }

        /// <summary>
        /// Positive angles turn +X toward +Z and leave Y untouched.
        /// </summary>
        public void RotateXZ(fe.Node pNode) {
            double x = pNode.cCoordinateX;
            double z = pNode.cCoordinateZ;

            pNode.cCoordinateX = cCos * x - cSin * z;
            pNode.cCoordinateZ = cCos * z + cSin * x;
        }

        public void InvRotateXY(fe.Node pNode) {
            double x = pNode.cCoordinateX;
            double y = pNode.cCoordinateY;

            pNode.cCoordinateX = cCosI * x - cSinI * y;
            pNode.cCoordinateY = cCosI * y + cSinI * x;
        }

        #region rotation variations on 3d system (y-> x, x->z, z->-y)

        /// <summary>
        /// Point3D is a struct, so these overloads take it by ref to change the caller's value
        /// rather than a copy.
        /// </summary>
        public void RotateXY(ref media.Point3D pPoint) {
            double x = pPoint.X;
            double y = pPoint.Y;

            pPoint.X = cCos * x - cSin * y;
            pPoint.Y = cCos * y + cSin * x;
        }

        public void InvRotateXY(ref media.Point3D pPoint) {
            double x = pPoint.X;
            double y = pPoint.Y;

            pPoint.X = cCosI * x - cSinI * y;
            pPoint.Y = cCosI * y + cSinI * x;
        }

        public void RotateXZ(ref media.Point3D pPoint) {
            double x = pPoint.X;
            double z = pPoint.Z;

            pPoint.X = cCos * x - cSin * z;
            pPoint.Z = cCos * z + cSin * x;
        }

        public void InvRotateXZ(ref media.Point3D pPoint) {
            double x = pPoint.X;
            double z = pPoint.Z;

            pPoint.X = cCosI * x - cSinI * z;
            pPoint.Z = cCosI * z + cSinI * x;
        }
        #endregion
    }
}
