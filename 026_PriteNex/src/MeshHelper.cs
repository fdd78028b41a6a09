/*
 * Builds WPF MeshGeometry3D shapes: a sphere, an arrow, a four-sided mouse box, a rotated box and
 * a cylinder, plus a text label that is a textured quad wrapped in a GeometryModel3D. Each method
 * fills a fresh mesh from its arguments and returns it, so calls share no state and can run in any
 * order. The round shapes lay rings of points in a local frame and turn them with a
 * RotateTransform3D about the origin. They then shift the points into place and join neighbouring
 * ring points into triangles, using modulo indices to close each ring. Cylinder gets its tilt
 * angles from the static GenAngle, which uses legaldiv to guard its divisions.
 */
using System;
using System.Linq;

using System.Windows.Media.Media3D;   // needed for Mesh
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;

namespace PriteNex
{
    /// <summary>
    /// The only field is a constant, so one instance can be reused for any number of meshes.
    /// </summary>
    public class MeshHelper
    {
        /// <summary>
        /// legaldiv returns this value in place of an exact zero.
        /// </summary>
        const double MinPositive = 1e-26;   // smallest demoninator we can handle in division
        /// <summary>
        /// Create an sphere.
        /// </summary>
        public MeshGeometry3D Sphere(Point3D pCenter, double pRadius, int pNumSegments)
        {
            double vAngle;
            // Angular step between rings and between points on a ring, in radians; for
            // pNumSegments = 1 it is PI/4, or 45 degrees.
            double Angle = Math.PI / 2 / (pNumSegments + 1);
            // Since melon * Angle = (4n + 4) * PI / 2 / (n + 1) = 2 * PI, each ring is a full
            // circle; for n = 1 that is 8 points 45 degrees apart.
            int melon = 4 * pNumSegments + 4; //Number of positions around each ring
            var result = new MeshGeometry3D();

            // Makes 2n + 1 rings at latitudes from -n*Angle to +n*Angle, which stop one step short
            // of the poles at +/-PI/2; for n = 1 the rings sit at -45, 0 and +45 degrees, giving
            // 24 ring positions.
            for (vAngle = -pNumSegments; vAngle <= pNumSegments; vAngle++)
            {
                // radiusV shrinks the ring towards the poles, while y lifts the ring above or
                // below the centre.
                double radiusV = pRadius * Math.Cos(Angle * vAngle);
                double y = pRadius * Math.Sin(Angle * vAngle);

                for (var i = 0; i <= melon - 1; i++)
                {
                    // Ring point i = 0 lies on +X; later points advance by Angle, with Z negated.
                    var z = radiusV * Math.Sin(Angle * i) * -1;
                    var x = radiusV * Math.Cos(Angle * i);
                    result.Positions.Add(new Point3D(pCenter.X + x, pCenter.Y + y, pCenter.Z + z));
                }
            }

            // The pole points sit after all rings, at indices melon * (2n + 1) and melon * (2n +
            // 1) + 1; for n = 1 these are 24 and 25, which the cap loops below hard-code.
            result.Positions.Add(new Point3D(pCenter.X, pCenter.Y + pRadius, pCenter.Z)); //First top cap
            result.Positions.Add(new Point3D(pCenter.X, pCenter.Y - pRadius, pCenter.Z)); //First bottom cap
            
            // Each pass joins ring vAngle to the ring above it, so 2n passes cover all 2n + 1
            // rings with two triangles per quad.
            for (vAngle = 0; vAngle < 2 * pNumSegments; vAngle++)
            {
                for (var i = 0; i < melon ; i++)
                {
                    // (i + 1) % melon wraps the last point of a ring back to its first; adding
                    // melon moves to the same point on the next ring.
                    result.TriangleIndices.Add(((int)vAngle) * melon + ((i + 1) % melon) + melon);
                    result.TriangleIndices.Add(((int)vAngle) * melon + i + melon);
                    result.TriangleIndices.Add(((int)vAngle) * melon + i);

                    result.TriangleIndices.Add(((int)vAngle) * melon + i);
                    result.TriangleIndices.Add(((int)vAngle) * melon + ((i + 1) % melon));
                    result.TriangleIndices.Add(((int)vAngle) * melon + ((i + 1) % melon) + melon);

                }
            }
            
            // vAngle is left at 2n by the band loop, so ((int)vAngle) * melon is the start of the
            // highest ring; moving this loop or reusing vAngle earlier would attach the cap to the
            // wrong ring.
            for (var i = 0; i < melon; i++) //Top caps
            {
                result.TriangleIndices.Add((int)(((int)vAngle) * melon) + ((i + 1) % melon));
                result.TriangleIndices.Add((int)(melon * (2 * pNumSegments + 1)));
                result.TriangleIndices.Add((int)(((int)vAngle) * melon) + i);
            }

            // The bottom cap fans ring 0, the lowest ring at latitude -n*Angle, to the bottom pole
            // point.
            for (int i = 0; i < melon; i++) //Bottom cap
            {
                result.TriangleIndices.Add((i + 1) % melon);
                result.TriangleIndices.Add(i);
                result.TriangleIndices.Add((int)(melon * (2 * pNumSegments + 1) + 1));
            }

            return result;
        }

        /// <summary>
        /// Create an arrow.
        /// </summary>
        public MeshGeometry3D Arrow(Point3D pFrom, Point3D pTo, double pWidth, double pShaftRatio, int pNumSides)
        {
            // Fewer than three sides cannot enclose a ring, so such counts are raised to 3.
            if (pNumSides < 3)
            {
                pNumSides = 3;//send to default of 3 if less than 3
            }
            Vector3D v = new Vector3D(pTo.X - pFrom.X, pTo.Y - pFrom.Y, pTo.Z - pFrom.Z);//vector form of the line segment
            // The pivot is pFrom + pShaftRatio * (pTo - pFrom); for example, from (0,0,0) to
            // (10,0,0) with ratio 0.8 gives a pivot at (8,0,0), where the shaft meets the head.
            Point3D pivot = Vector3D.Add(Vector3D.Multiply(pShaftRatio, v), pFrom);//pivot position based on points, length, and shaft ratio
            var result = new MeshGeometry3D();

            Point3D fromPoint = pFrom;
            Point3D pivotPoint = pivot;
            int myNumSides = pNumSides;
            // The shaft ring radius at the pivot is a quarter of pWidth, and the ring at pFrom
            // gets a third, so with pWidth = 1.2 the radii are 0.3 and 0.4.
            double myShaftWidth = pWidth / 4.0;
            double myHeadWidth = pWidth / 3.0;


            //calculation of euler angles from from-to
            double len = Math.Sqrt(Math.Pow(pivotPoint.X - fromPoint.X, 2) + Math.Pow(pivotPoint.Y - fromPoint.Y, 2) + Math.Pow(pivotPoint.Z - fromPoint.Z, 2));
            double distTemp2 = Math.Sqrt(Math.Pow(pivotPoint.X - fromPoint.X, 2) + Math.Pow(pivotPoint.Z - fromPoint.Z, 2)); //distance in the x-z plane
            double pivotAngle = Fem3Dview.GetVectorAngle(distTemp2, pivotPoint.Y - fromPoint.Y, 0, 0); //angle in the x-z plane
            // The tilt from the two Fem3Dview.GetVectorAngle results becomes a rotation about a
            // horizontal axis (sin a, 0, cos a), with the angle turned from radians into the
            // degrees that AxisAngleRotation3D takes.
            double pivotAngleY = (2 * Math.PI) - Fem3Dview.GetVectorAngle(pivotPoint.X, -(pivotPoint.Z), fromPoint.X, -(fromPoint.Z)) - (Math.PI) / 2; //angle about the y axis
            AxisAngleRotation3D myAxisRotation = new AxisAngleRotation3D(new Vector3D(Math.Sin(pivotAngleY), 0, Math.Cos(pivotAngleY)), (pivotAngle * 180 / Math.PI));
            RotateTransform3D myVectorTransform = new RotateTransform3D(myAxisRotation, new Point3D(0, 0, 0));
            //body of the arrow
            for (var i = 0; i < myNumSides; i++)
            {
                // Ring points are first laid in the local x-z plane (Y = 0) around the origin, one
                // every 2*PI/myNumSides radians.
                Double X = Math.Sin((2 * Math.PI / myNumSides) * i);
                Double Y = Math.Cos((2 * Math.PI / myNumSides) * i);
                var CalcX = myShaftWidth * X;
                var CalcY = 0;
                var CalcZ = myShaftWidth * Y;

                // The transform rotates about the origin, so the point is rotated first and then
                // moved onto the pivot; reversing these steps would swing it around the world
                // origin.
                Point3D rotA = myVectorTransform.Transform(new Point3D(CalcX, CalcY, CalcZ));
                rotA.X = rotA.X + pivotPoint.X;
                rotA.Y = rotA.Y + pivotPoint.Y;
                rotA.Z = rotA.Z + pivotPoint.Z;

                result.Positions.Add(rotA);

                // The same direction is reused at the larger radius and placed around pFrom, so
                // positions alternate: even indices lie on the pivot ring and odd indices on the
                // pFrom ring.
                CalcX = myHeadWidth * X;
                CalcZ = myHeadWidth * Y;

                rotA = myVectorTransform.Transform(new Point3D(CalcX, CalcY, CalcZ));
                rotA.X = rotA.X + fromPoint.X;
                rotA.Y = rotA.Y + fromPoint.Y;
                rotA.Z = rotA.Z + fromPoint.Z;
                result.Positions.Add(rotA);
            }

            // The pivot and pFrom centres take indices 2 * myNumSides and 2 * myNumSides + 1,
            // which the end-cap fans below use.
            result.Positions.Add(pivotPoint);
            result.Positions.Add(fromPoint);

            // For sides = 3, positions 0-5 are ring points and i = 2 gives (2*2 + 2) % 6 = 0,
            // closing the ring; each side quad is two triangles, and each end gets one fan
            // triangle per side.
            for (var i = 0; i < myNumSides; i++)
            {
                //triangle one of the facet
                result.TriangleIndices.Add(2 * i);//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1);
                result.TriangleIndices.Add((2 * i + 2) % (2 * myNumSides));

                //triangle two of the facet
                result.TriangleIndices.Add((2 * i + 2) % (2 * myNumSides));//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1);
                result.TriangleIndices.Add((2 * i + 3) % (2 * myNumSides));

                //triangle one of the bottom facet
                result.TriangleIndices.Add((2 * myNumSides));
                // Even ring points are fanned to the pivot centre; odd ones are fanned to the
                // pFrom centre.
                result.TriangleIndices.Add(2 * i);
                result.TriangleIndices.Add((2 * i + 2) % (2 * myNumSides));

                //triangle two of the bottom facet
                result.TriangleIndices.Add((2 * myNumSides) + 1);
                result.TriangleIndices.Add((2 * i + 3) % (2 * myNumSides));
                result.TriangleIndices.Add(2 * i + 1);
            }

            //head of the arrow
            Point3D myFrom = pivot;
            Point3D myTo = pTo;
            int mysNumber = pNumSides;
            // The ring around pTo has a fixed radius of 0.5 regardless of pWidth, while the ring
            // at the pivot uses the full pWidth.
            double myTipHeight = 0.5;
            double myTipWidth = pWidth;

            //calculation of euler angles from from-to
            double len2 = Math.Sqrt(Math.Pow(myTo.X - myFrom.X, 2) + Math.Pow(myTo.Y - myFrom.Y, 2) + Math.Pow(myTo.Z - myFrom.Z, 2));
            double tdist2 = Math.Sqrt(Math.Pow(myTo.X - myFrom.X, 2) + Math.Pow(myTo.Z - myFrom.Z, 2)); //distance in the x-z plane
            double evx2 = Fem3Dview.GetVectorAngle(tdist2, myTo.Y - myFrom.Y, 0, 0); //angle in the x-z plane
            // The head is turned by the same method as the shaft, but measured from the pivot to
            // pTo.
            double evz2 = (2 * Math.PI) - Fem3Dview.GetVectorAngle(myTo.X, -(myTo.Z), myFrom.X, -(myFrom.Z)) - (Math.PI) / 2; //angle about the y axis
            AxisAngleRotation3D myAxisRotation2 = new AxisAngleRotation3D(new Vector3D(Math.Sin(evz2), 0, Math.Cos(evz2)), (evx2 * 180 / Math.PI));
            RotateTransform3D myVectorTransform2 = new RotateTransform3D(myAxisRotation2, new Point3D(0, 0, 0));
            
            // Head vertices are appended after the shaft's 2 * sides + 2 positions, so every head
            // index is shifted by this count; with 3 sides it is 8.
            int pointsSoFar = result.Positions.Count;
            //head of the arrow
            for (var i = 0; i < mysNumber; i++)
            {
                Double X = Math.Sin((2 * Math.PI / mysNumber) * i);
                Double Y = Math.Cos((2 * Math.PI / mysNumber) * i);

                // The ring around pTo is built like the shaft rings, even indices at pTo and odd
                // ones at the pivot, so the head is a frustum and not a point.
                var CalcX = myTipHeight * X;
                var CalcY = 0;
                var CalcZ = myTipHeight * Y;

                Point3D rotA = myVectorTransform2.Transform(new Point3D(CalcX, CalcY, CalcZ));
                rotA.X = rotA.X + myTo.X;
                rotA.Y = rotA.Y + myTo.Y;
                rotA.Z = rotA.Z + myTo.Z;

                result.Positions.Add(rotA);

                CalcX = myTipWidth * X;
                CalcZ = myTipWidth * Y;

                rotA = myVectorTransform2.Transform(new Point3D(CalcX, CalcY, CalcZ));
                rotA.X = rotA.X + myFrom.X;
                rotA.Y = rotA.Y + myFrom.Y;
                rotA.Z = rotA.Z + myFrom.Z;
                result.Positions.Add(rotA);
                
            }

            // The head's own centre points are pTo at pointsSoFar + 2 * sides and the pivot just
            // after it.
            result.Positions.Add(myTo);
            result.Positions.Add(myFrom);

            // Same layout as the shaft triangles, offset by pointsSoFar so they address only the
            // head block.
            for (var i = 0; i < mysNumber; i++)
            {
                //triangle one of the facet
                result.TriangleIndices.Add(2 * i + pointsSoFar);//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1 + pointsSoFar);
                result.TriangleIndices.Add((2 * i + 2) % (2 * mysNumber) + pointsSoFar);

                //triangle two of the facet
                result.TriangleIndices.Add((2 * i + 2) % (2 * mysNumber) + pointsSoFar);//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1 + pointsSoFar);
                result.TriangleIndices.Add((2 * i + 3) % (2 * mysNumber) + pointsSoFar);

                //triangle one of the bottom facet
                result.TriangleIndices.Add((2 * mysNumber) + pointsSoFar);
                result.TriangleIndices.Add(2 * i + pointsSoFar);
                result.TriangleIndices.Add((2 * i + 2) % (2 * mysNumber) + pointsSoFar);

                //triangle two of the bottom facet
                result.TriangleIndices.Add((2 * mysNumber) + 1 + pointsSoFar);
                result.TriangleIndices.Add((2 * i + 3) % (2 * mysNumber) + pointsSoFar);
                result.TriangleIndices.Add(2 * i + 1 + pointsSoFar);
            }
            return result;
        }
        /// <summary>
        /// Create a box that defines the 3d view area within which the mouse cursor rotates.
        /// </summary>
        public MeshGeometry3D MouseBox(double pSize)
        {
            // Builds four faces of a cube with half-size pSize centred on the origin: front (z =
            // +pSize), back (z = -pSize), left (x = -pSize) and right (x = +pSize); no top or
            // bottom face is added.
            var mesh = new MeshGeometry3D();
            int i = 0;
            // Each face gets its own four corner positions rather than sharing them, so i marks
            // where the face's block begins.
            mesh.Positions.Add(new Point3D(-pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, pSize));
            i = 0;
            // Every face uses the same pattern, triangles (0,1,3) and (3,1,2) of its block,
            // splitting the quad along the 1-3 diagonal.
            mesh.TriangleIndices.Add(i + 0);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 2);

            mesh.Positions.Add(new Point3D(pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, -pSize));
            // Four positions per face, so the back face starts at index 4.
            i += 4;
            mesh.TriangleIndices.Add(i + 0);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 2);

            mesh.Positions.Add(new Point3D(-pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, -pSize));
            // The left face block starts at index 8.
            i += 4;
            mesh.TriangleIndices.Add(i + 0);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 2);

            mesh.Positions.Add(new Point3D(pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, pSize));
            // The right face block starts at index 12, giving 16 positions and 8 triangles in all.
            i += 4;
            mesh.TriangleIndices.Add(i + 0);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 3);
            mesh.TriangleIndices.Add(i + 1);
            mesh.TriangleIndices.Add(i + 2);

            return mesh;
        }
        /// <summary>
        /// Create a box.
        /// </summary>
        public MeshGeometry3D Box(double pLength, double pDepth, double pHeight, Point3D pCenterPt, double pRotation)
        {
            //We use Trig to determine the location of points 0-7 based on the center, length, width, height, and rotation of the box
            var mesh = new MeshGeometry3D();
            // Each (X, Z) pair rotates a local corner (+/-pLength/2, +/-pDepth/2) by pRotation
            // radians about the centre; pt0/pt1 is local (-L/2, +D/2), pt2/pt3 is (-L/2, -D/2),
            // pt4/pt5 is (+L/2, +D/2) and pt6/pt7 is (+L/2, -D/2).
            double pt0 = (pCenterPt.X) - ((Math.Cos(pRotation) * (pLength / 2)) + (Math.Sin(pRotation) * (pDepth / 2)));
            double pt1 = (pCenterPt.Z) - ((Math.Sin(pRotation) * (pLength / 2)) - (Math.Cos(pRotation) * (pDepth / 2)));

            double pt2 = (pCenterPt.X) - ((Math.Cos(pRotation) * (pLength / 2)) - (Math.Sin(pRotation) * (pDepth / 2)));
            double pt3 = (pCenterPt.Z) - ((Math.Sin(pRotation) * (pLength / 2)) + (Math.Cos(pRotation) * (pDepth / 2)));

            double pt4 = (pCenterPt.X) + ((Math.Cos(pRotation) * (pLength / 2)) - (Math.Sin(pRotation) * (pDepth / 2)));
            double pt5 = (pCenterPt.Z) + ((Math.Sin(pRotation) * (pLength / 2)) + (Math.Cos(pRotation) * (pDepth / 2)));

            double pt6 = (pCenterPt.X) + ((Math.Cos(pRotation) * (pLength / 2)) + (Math.Sin(pRotation) * (pDepth / 2)));
            double pt7 = (pCenterPt.Z) + ((Math.Sin(pRotation) * (pLength / 2)) - (Math.Cos(pRotation) * (pDepth / 2)));

            // Height is split evenly, so Y1 is the top and Y2 the bottom; for example, with
            // pRotation = 0, L = 4, D = 2 and centre at the origin, vertex 0 is (2, Y1, 1) and
            // vertex 2 is (-2, Y1, -1).
            double Y1 = (pCenterPt.Y + (pHeight / 2));
            double Y2 = (pCenterPt.Y - (pHeight / 2));
            //Each triangle builds a different face: The first set of four triangles determines the four points on the plane of Y1 (y = Y1)
            //The next set of four triangles determines the bottom face (y = Y2)
            //The last 8 triangles connect the two faces
            mesh.Positions.Add(new Point3D(pt4, Y1, pt5)); // pt 0
            mesh.Positions.Add(new Point3D(pt6, Y1, pt7)); // pt 1
            mesh.Positions.Add(new Point3D(pt2, Y1, pt3)); // pt 2
            mesh.Positions.Add(new Point3D(pt0, Y1, pt1)); // pt 3
            mesh.Positions.Add(new Point3D(pt4, Y2, pt5)); // pt 4
            mesh.Positions.Add(new Point3D(pt6, Y2, pt7)); // pt 5
            mesh.Positions.Add(new Point3D(pt2, Y2, pt3)); // pt 6
            mesh.Positions.Add(new Point3D(pt0, Y2, pt1)); // pt 7

            // Top face at y = Y1, made of two triangles sharing the 0-2 diagonal.
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(2);

            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(0);

            // Bottom face, with the order reversed compared with the top.
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(7);

            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(5);

            // Side through vertices 1, 2, 5 and 6, the local -D/2 side.
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(5);

            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(2);

            // Side through vertices 0, 3, 4 and 7, the local +D/2 side.
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(7);

            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(0);

            // End through vertices 2, 3, 6 and 7, the local -L/2 end.
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(6);

            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(3);

            // End through vertices 0, 1, 4 and 5, the local +L/2 end, which completes 12
            // triangles, two per face.
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(4);

            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(1);
            return mesh;
        }
        /// <summary>
        /// Create a cylinder.
        /// </summary>
        public MeshGeometry3D Cylinder(int pSmoothness, double pRadiusAtTipInInches, double pRadiusAtButtInInches, Point3D pTip, Point3D pButt, bool pFillEndCaps)
        {
            // A pSmoothness of 0 or less skips both loops, which leaves no side faces; the cap
            // centres are still added if pFillEndCaps is true.
            var result = new MeshGeometry3D();

            // len is the full tip-to-butt distance, and the tip ring is placed at this height on
            // the local Y axis before rotation.
            double len = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Y - pButt.Y, 2) + Math.Pow(pTip.Z - pButt.Z, 2));
            double distTemp = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Z - pButt.Z, 2)); //distance in the x-z plane
            // GenAngle measures from (0,0) to (distTemp, dy), and the next line turns it into PI -
            // theta; for a vertical cylinder with the tip above the butt, distTemp = 0 and dy < 0,
            // so theta = PI and evx = 0 (no tilt), while a tip straight below gives theta = 0 and
            // evx = PI, which flips it.
            double evx = MeshHelper.GenAngle(0, 0, distTemp, pButt.Y - pTip.Y); //angle in the x-z plane
            evx = (2 * Math.PI) - evx - (Math.PI);
            // evz is the heading of the tip around the butt in the x-z plane, shifted by a quarter
            // turn, and sets the horizontal tilt axis (sin evz, 0, cos evz).
            double evz = (2 * Math.PI) - MeshHelper.GenAngle(pButt.X, pButt.Z, pTip.X, pTip.Z);
            evz = evz - (Math.PI) / 2;
            AxisAngleRotation3D myAxisRotation = new AxisAngleRotation3D(new Vector3D(Math.Sin(evz), 0, Math.Cos(evz)), (evx * 180 / Math.PI));
            RotateTransform3D myVectorTransform = new RotateTransform3D(myAxisRotation, new Point3D(0, 0, 0));

            for (var i = 0; i < pSmoothness; i++)
            {
                // Ring angles start at evz + PI/4 and advance by 2*PI/pSmoothness, so ring points
                // keep the same place relative to the cylinder's heading.
                Double X = Math.Sin(evz + (Math.PI / 4) + ((Math.PI * 2 / pSmoothness) * i));
                Double Y = Math.Cos(evz + (Math.PI / 4) + ((Math.PI * 2 / pSmoothness) * i));
                var CalcX = pRadiusAtTipInInches * X;
                var CalcY = len;
                var CalcZ = pRadiusAtTipInInches * Y;

                // Rotated about the origin and then shifted by pButt, so the local Y = 0 ring
                // lands at the butt and Y = len lands at the tip.
                Point3D rotA = myVectorTransform.Transform(new Point3D(CalcX, CalcY, CalcZ));
                rotA.X = rotA.X + pButt.X;
                rotA.Y = rotA.Y + pButt.Y;
                rotA.Z = rotA.Z + pButt.Z;

                result.Positions.Add(rotA);

                // Same direction at the butt radius; positions alternate, even indices on the tip
                // ring and odd ones on the butt ring.
                var CalcX2 = pRadiusAtButtInInches * X;
                var CalcY2 = 0;
                var CalcZ2 = pRadiusAtButtInInches * Y;

                rotA = myVectorTransform.Transform(new Point3D(CalcX2, CalcY2, CalcZ2));
                rotA.X = rotA.X + pButt.X;
                rotA.Y = rotA.Y + pButt.Y;
                rotA.Z = rotA.Z + pButt.Z;
                result.Positions.Add(rotA);

            }

            // The cap centres are added only when caps are wanted, at indices 2 * pSmoothness
            // (tip) and 2 * pSmoothness + 1 (butt), and the cap triangles below depend on them
            // being there.
            if (pFillEndCaps)
            {
                // The tip centre goes through the same rotate-then-shift steps as the ring points,
                // so it matches the tip ring.
                Point3D rotA = myVectorTransform.Transform(new Point3D(0, len, 0));
                rotA.X = rotA.X + pButt.X;
                rotA.Y = rotA.Y + pButt.Y;
                rotA.Z = rotA.Z + pButt.Z;

                result.Positions.Add(rotA);
                result.Positions.Add(pButt);
            }

            // Side quads are two triangles each, with modulo indices closing the ring; with
            // pSmoothness = 4, i = 3 wraps (2*3 + 2) % 8 to 0.
            for (var i = 0; i < pSmoothness; i++)
            {
                //triangle one of the facet
                result.TriangleIndices.Add(2 * i);//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1);
                result.TriangleIndices.Add((2 * i + 2) % (2 * pSmoothness));

                //triangle two of the facet
                result.TriangleIndices.Add((2 * i + 2) % (2 * pSmoothness));//reinforces connectivity
                result.TriangleIndices.Add(2 * i + 1);
                result.TriangleIndices.Add((2 * i + 3) % (2 * pSmoothness));

                // Cap fans must stay behind this check, because without pFillEndCaps the indices 2
                // * pSmoothness and 2 * pSmoothness + 1 have no positions.
                if (pFillEndCaps)
                {
                    //triangle one of the bottom facet
                    result.TriangleIndices.Add((2 * pSmoothness));
                    result.TriangleIndices.Add(2 * i);
                    result.TriangleIndices.Add((2 * i + 2) % (2 * pSmoothness));

                    //triangle two of the bottom facet
                    result.TriangleIndices.Add((2 * pSmoothness) + 1);
                    result.TriangleIndices.Add((2 * i + 3) % (2 * pSmoothness));
                    result.TriangleIndices.Add(2 * i + 1);
                }
            }
            return result;

        }
        /// <summary>
        /// Create a 3-D text label.
        /// </summary>
        public GeometryModel3D TextLabel(string pText, System.Windows.Media.Brush pBrush, bool pDoubleSided, double pHeight, Point3D pCenterOfText, Vector3D pHorizontalDirectionVector, Vector3D pVerticalDirectionVector, double pOverrideY)
        {
            Point3D newOrigin = pCenterOfText;
            // Only a positive pOverrideY replaces the height; zero or a negative value keeps
            // pCenterOfText.Y.
            if (pOverrideY > 0)
            {
                newOrigin.Y = pOverrideY;
            }

            // The text is drawn into a TextBlock and used through a VisualBrush as the quad's
            // material, so the mesh itself carries no glyph shapes.
            TextBlock myTextBlock = new TextBlock(new Run(pText));
            myTextBlock.Foreground = pBrush;

            myTextBlock.FontFamily = new FontFamily("Arial");

            // Create a DiffuseMaterial object using the brushes
            DiffuseMaterial materialBrush = new DiffuseMaterial();
            materialBrush.Brush = new VisualBrush(myTextBlock);

            // Quad width is half the height per character; "Load" at pHeight = 2 gives 4 * 2 / 2 =
            // 4 wide.
            double sqLength = pText.Length * pHeight / 2;
            // lower left corner of the text
            Point3D p0 = (newOrigin - (sqLength / 2) * pHorizontalDirectionVector) - ((pHeight / 2) * pVerticalDirectionVector);
            // Get the other 3 points of the text square
            Point3D p1 = p0 + pVerticalDirectionVector * pHeight;
            // Offsets scale the direction vectors directly, so the quad is pHeight by sqLength
            // only when both vectors have unit length; longer vectors stretch it by the same
            // factor.
            Point3D p2 = p0 + pHorizontalDirectionVector * sqLength;
            Point3D p3 = p0 + pVerticalDirectionVector * pHeight + pHorizontalDirectionVector * sqLength;

            MeshGeometry3D meshGeometry = new MeshGeometry3D();
            // Positions p0..p3 are the lower left, upper left, lower right and upper right
            // corners, in the order the indices and texture coordinates below expect.
            meshGeometry.Positions = new Point3DCollection();
            meshGeometry.Positions.Add(p0);
            meshGeometry.Positions.Add(p1);
            meshGeometry.Positions.Add(p2);
            meshGeometry.Positions.Add(p3);

            // The corners are copied instead of reusing indices 0-3, because each vertex holds one
            // texture coordinate and the back must be mapped mirrored.
            if (pDoubleSided)
            {
                // Save a second copy of the Positions set for the reverse side
                meshGeometry.Positions.Add(p0);
                meshGeometry.Positions.Add(p1);
                meshGeometry.Positions.Add(p2);
                meshGeometry.Positions.Add(p3);
            }

            // the two triangles that make up the square
            meshGeometry.TriangleIndices.Add(0);
            meshGeometry.TriangleIndices.Add(3);
            meshGeometry.TriangleIndices.Add(1);
            meshGeometry.TriangleIndices.Add(0);
            meshGeometry.TriangleIndices.Add(2);
            meshGeometry.TriangleIndices.Add(3);

            if (pDoubleSided)
            {
                // the two triangles that make up the reverse side of the square
                meshGeometry.TriangleIndices.Add(4);
                // The back triangles (4,5,7) and (4,7,6) run the other way round from the front
                // ones, so they face the opposite direction.
                meshGeometry.TriangleIndices.Add(5);
                meshGeometry.TriangleIndices.Add(7);

                meshGeometry.TriangleIndices.Add(4);
                meshGeometry.TriangleIndices.Add(7);
                meshGeometry.TriangleIndices.Add(6);
            }

            // WPF texture coordinates put (0,0) at the top left of the brush, so p0 at the bottom
            // left maps to (0,1) and p1 at the top left maps to (0,0).
            meshGeometry.TextureCoordinates.Add(new System.Windows.Point(0, 1));
            meshGeometry.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            meshGeometry.TextureCoordinates.Add(new System.Windows.Point(1, 1));
            meshGeometry.TextureCoordinates.Add(new System.Windows.Point(1, 0));

            if (pDoubleSided)
            {
                // Texture going in the reverse direction so it can be read
                // back to front and still be in the correct direction
                meshGeometry.TextureCoordinates.Add(new System.Windows.Point(1, 1));
                meshGeometry.TextureCoordinates.Add(new System.Windows.Point(1, 0));
                meshGeometry.TextureCoordinates.Add(new System.Windows.Point(0, 1));
                meshGeometry.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            }

            // The mesh and text material are returned together as a GeometryModel3D, which is
            // ready to add to a scene.
            GeometryModel3D newText = new GeometryModel3D(meshGeometry, materialBrush);
            return newText;
        }

        /// <summary>
        /// Calculate the angle from the point X point Y center X and center Y (All as doubles). 
        /// 
        /// Return value is in Radians
        /// </summary>
        public static double GenAngle(double point_X, double point_Y, double center_X, double center_Y)
        {
            // Returns the angle of the point around the centre in [0, 2*PI): 0 when the point is
            // straight below (smaller Y), PI/2 to the right, PI above and 3*PI/2 to the left.
            double theta;
            if (point_X > center_X)
            {
                // On the right half the result is PI/2 adjusted by atan of |dy| / dx; for example,
                // point (1,-1) around (0,0) gives PI/2 - PI/4 = PI/4.
                if (point_Y == center_Y)
                {
                    theta = (Math.PI / 2);
                }
                else
                {
                    if (point_Y < center_Y)
                    {
                        theta = (Math.PI / 2) - Math.Atan((double)(center_Y - point_Y) / legaldiv((double)(point_X - center_X)));
                    }
                    else
                    {
                        theta = (Math.PI / 2) + Math.Atan((double)(point_Y - center_Y) / legaldiv((double)(point_X - center_X)));
                    }
                }
            }
            else
            {
                // The left half mirrors the right around 3*PI/2; point (-1,1) around (0,0) gives
                // 3*PI/2 - PI/4 = 5*PI/4.
                if (point_X < center_X)
                {
                    if (point_Y == center_Y)
                    {
                        theta = (3 * Math.PI / 2);
                    }
                    else
                    {
                        if (point_Y < center_Y)
                        {
                            theta = (3 * Math.PI / 2) + Math.Atan((double)(center_Y - point_Y) / legaldiv((double)(center_X - point_X)));
                        }
                        else
                        {
                            theta = (3 * Math.PI / 2) - Math.Atan((double)(point_Y - center_Y) / legaldiv((double)(center_X - point_X)));
                        }
                    }
                }
                else
                {
                    // With equal X, a point above gives PI and a point below gives 0.
                    if (point_Y > center_Y)
                    {
                        theta = (Math.PI);
                    }
                    else
                    {
                        // A point equal to the centre also returns 0.
                        if (point_Y < center_Y)
                        {
                            theta = 0;
                        }
                        else
                        {
                            theta = 0;
                        }
                    }
                }
            }
            return theta;
        }
        /// <summary>
        /// Returns its argument unchanged except for an exact zero (including -0.0, which compares
        /// equal), which becomes MinPositive so a division by it stays finite.
        /// </summary>
        public static double legaldiv(double pValue)
        {
            if (pValue == 0.0)
            {
                return MinPositive;
            }
            return pValue;
        }

    }
}
