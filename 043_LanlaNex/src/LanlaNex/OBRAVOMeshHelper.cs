/*
 * Builds WPF MeshGeometry3D shapes for a pole scene: tori, spheres, boxes, cylinders, arrows,
 * tapered poles, sagging spans and arms, and flat text labels. One Transform3DGroup is built in
 * the constructor from the pole's setting depth, tilt and offset, and most builders pass their
 * vertices through it. Several builders feed others: the Box overloads funnel into the full Box,
 * SpanEnvelope calls SplitLine and OpenEndedCylinder, and CatenaryTipped and DripLoopOnSpan end in
 * CatenaryRaw. Each builder fills Positions first and then adds TriangleIndices that refer to
 * those positions by index, so the order of the Add calls sets the index layout. The nested
 * PPLObjectRotation class applies optional center rotations, an offset and a yaw about the pole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using ZedGraph;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    /// <summary>
    /// Each instance holds one fixed pole transform and produces independent meshes on request.
    /// Nothing is cached between calls, so the same instance can build any number of meshes.
    /// </summary>
    public class PPLMeshHelper
    {
        /// <summary>
        /// Set once in the constructor and read by most builders. Tetrahedron, Arrow, MouseBox and
        /// CatenaryRaw do not apply it to their positions, and TextLabel applies it only to the
        /// label center.
        /// </summary>
        private Transform3DGroup cPoleTansformationGroup;

        /// <summary>
        /// WPF applies the children of a Transform3DGroup in the order they were added. A point is
        /// therefore first lowered by the setting depth, then tilted about the origin, then shifted
        /// by the offset. Tilt and offset angles are radians measured from +Z toward +X, as the
        /// sin/cos pairs below show.
        /// </summary>
        public PPLMeshHelper(double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            cPoleTansformationGroup = new Transform3DGroup();
            // This comes first so the tilt pivots about the point that was at setting depth. For
            // example, with a depth of 6 the model origin moves to y = -6 before any rotation.
            cPoleTansformationGroup.Children.Add(new TranslateTransform3D(0, -pPoleSettingDepth, 0));

            // A zero tilt adds no rotation child, so an untilted pole costs only translations.
            if (pPoleTiltAmountInRadians != 0)
            {
                // The axis lies in the XZ plane, at (sin d, 0, cos d). WPF wants degrees, so for
                // example 0.1 rad becomes about 5.73 degrees. A direction of 0 gives the axis (0,
                // 0, 1).
                AxisAngleRotation3D skewByPole = new AxisAngleRotation3D(new Vector3D(Math.Sin(pPoleTiltDirection), 0, Math.Cos(pPoleTiltDirection)), pPoleTiltAmountInRadians * 180 / Math.PI);
                cPoleTansformationGroup.Children.Add(new RotateTransform3D(skewByPole, new Point3D(0, 0, 0)));
            }

            // The offset is a horizontal move along (sin d, 0, cos d). For example, a direction of
            // π/2 with an offset of 3 moves points by (3, 0, 0).
            if (pPoleOffset != 0)
            {
                double ox = Math.Sin(pPoleOffsetDirection);
                double oy = Math.Cos(pPoleOffsetDirection);
                cPoleTansformationGroup.Children.Add(new TranslateTransform3D(ox * pPoleOffset, 0, oy * pPoleOffset));
            }
        }

        /// <summary>
        /// Lets callers place single points exactly as the mesh builders place vertices.
        /// </summary>
        public Point3D Transform(Point3D pPoint)
        {
            return cPoleTansformationGroup.Transform(pPoint);
        }

        /// <summary>
        /// Builds a grid of (rings+1) by (sides+1) vertices, repeating the first row and column so
        /// the texture seam closes without wrap-around indices. Each grid cell then becomes two
        /// triangles. For example, sides 4 and rings 3 give 20 positions and 24 triangles.
        /// </summary>
        public MeshGeometry3D Toroid(int sides, int rings, double pAngleInRadians, Point3D pCenter, double radius, double ringRadius, bool horizontal)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            // The extra step repeats angle 0 at 2π, so the last column sits on top of the first.
            int horSteps = sides + 1;
            int verSteps = rings + 1;

            double ringTheta = 0;
            double sideTheta = 0;

            // A full turn is divided evenly. For example, rings = 4 gives RingStep = π/2, placing
            // rings at 0, 90, 180, 270 and 360 degrees.
            double RingStep = (Math.PI * 2) / rings;
            double SideStep = (Math.PI * 2) / sides;

            for (int i = 0; i < verSteps; i++)
            {
                ringTheta = RingStep * i;
                for (int j = 0; j < horSteps; j++)
                {
                    sideTheta = SideStep * j;
                    // Horizontal: the main circle lies in the X-Y plane and the tube circle bulges
                    // along Z. The x/z pair is then mixed by pAngleInRadians before the center is
                    // added.
                    if (horizontal)
                    {
                        double xOffset = Math.Cos(ringTheta) * (radius + ringRadius * Math.Cos(sideTheta));
                        double y = Math.Sin(ringTheta) * (radius + ringRadius * Math.Cos(sideTheta));
                        double z = ringRadius * Math.Sin(sideTheta);
                        // The x/z pair is mixed by the given angle. With an angle of 0, x stays
                        // the same and z becomes -z.
                        double rotatedXOffset = Math.Cos(pAngleInRadians) * xOffset + Math.Sin(pAngleInRadians) * z;
                        double rotatedZOffset = Math.Sin(pAngleInRadians) * xOffset - Math.Cos(pAngleInRadians) * z;
                        xOffset = pCenter.X + rotatedXOffset;
                        y = pCenter.Y + y;
                        z = pCenter.Z + rotatedZOffset;
                        mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(xOffset, y, z)));
                    }
                    else
                    {
                        // Non-horizontal: the main circle lies in Y-Z and the tube circle bulges
                        // along X. The variable names swap roles here, so read them by position in
                        // the Point3D below.
                        double y = Math.Cos(ringTheta) * (radius + ringRadius * Math.Cos(sideTheta));
                        double z = Math.Sin(ringTheta) * (radius + ringRadius * Math.Cos(sideTheta));
                        double xOffset = ringRadius * Math.Sin(sideTheta);
                        double rotatedXOffset = Math.Cos(pAngleInRadians) * y + Math.Sin(pAngleInRadians) * z;
                        double rotatedZOffset = Math.Sin(pAngleInRadians) * y - Math.Cos(pAngleInRadians) * z;
                        y = pCenter.X + rotatedXOffset;
                        xOffset = pCenter.Y + xOffset;
                        z = pCenter.Z + rotatedZOffset;
                        // The first coordinate takes the rotated ring value plus pCenter.X. The
                        // second takes the tube offset plus pCenter.Y.
                        mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(y, xOffset, z)));
                    }
                }
            }

            // Grid cell (k, l) uses row stride horSteps, so its corners are l + k·horSteps, the
            // next column, and the same two one row up.
            for (int k = 0; k < rings; k++)
            {
                for (int l = 0; l < sides; l++)
                {
                    // Indices are stored as short. Example with horSteps 5, k 1, l 2: v0 = 7, v1 =
                    // 8, v2 = 12, v3 = 13, giving the triangles 7-12-8 and 8-12-13.
                    short v0 = (short)(l + k * horSteps);
                    short v1 = (short)((l + 1) + k * horSteps);
                    short v2 = (short)(l + (k + 1) * horSteps);
                    short v3 = (short)((l + 1) + (k + 1) * horSteps);
                    mesh.TriangleIndices.Add(v0);
                    mesh.TriangleIndices.Add(v2);
                    mesh.TriangleIndices.Add(v1);
                    mesh.TriangleIndices.Add(v1);
                    mesh.TriangleIndices.Add(v2);
                    mesh.TriangleIndices.Add(v3);
                }
            }

            return mesh;
        }

        /// <summary>
        /// Makes a four-vertex pointer: two base corners at ±pBaseWidth on local X, a tip pLength
        /// along local Z, and a raised apex at (0, w, w). The rotation is given the angle plus π
        /// before the pole transform is applied.
        /// </summary>
        public MeshGeometry3D CompassPoint(double pAngleInRadians, double pElevation, double pStartOffset, double pLength, double pBaseWidth)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            // The added π turns the pointer half a turn relative to pAngleInRadians. pStartOffset
            // and pElevation go into the rotation object together with that angle.
            OBRAVOObjectRotation pr = new OBRAVOObjectRotation(pStartOffset, pAngleInRadians + Math.PI, pElevation);

            // Index order matters for the triangles below: 0 and 2 are the base corners, 1 is the
            // tip and 3 is the apex.
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(-pBaseWidth, 0, 0))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(0, 0, pLength))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(pBaseWidth, 0, 0))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(0, pBaseWidth, pBaseWidth))));

            // Three faces share the apex vertex 3: 0-1-3, 1-2-3 and 2-0-3. No triangle 0-1-2 is
            // added.
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(3);

            return mesh;
        }

        /// <summary>
        /// Builds a UV sphere from 2n+1 latitude rings of 4n+4 points, plus a separate pole vertex
        /// at each end. Bands join neighboring rings, and fans close the top and bottom. For
        /// example, n = 2 gives 5 rings of 12 points and 62 positions.
        /// </summary>
        public MeshGeometry3D Sphere(Point3D pCenter, double pRadius, int pNumSegments)
        {
            int k;
            // 'angle' is the angle between each ring (degrees in radians)
            double angle = (Math.PI / 2) / (pNumSegments + 1);
            // With angle = (π/2)/(n+1), 4n+4 steps of that angle make exactly 2π, so each ring
            // closes on itself. For n = 2 that is 12 steps of 30 degrees.
            int numPointsPerRing = (pNumSegments * 4) + 4;

            MeshGeometry3D result = new MeshGeometry3D();

            // k runs from -n to n, so the latitudes stay strictly between the poles. For n = 2
            // they are -60, -30, 0, 30 and 60 degrees. Ring index k+n starts at position
            // (k+n)·numPointsPerRing.
            for (k = -pNumSegments; k <= pNumSegments; k++)
            {
                double crossSection = pRadius * Math.Cos(angle * k);
                double y = pRadius * Math.Sin(angle * k);

                for (int i = 0; i <= numPointsPerRing - 1; i++)
                {
                    double z = crossSection * Math.Sin(angle * i);
                    // Negating z reverses the direction each ring is traced around Y. The band and
                    // cap windings below are written for that direction.
                    z *= -1;
                    double x = crossSection * Math.Cos(angle * i);

                    result.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenter.X + x, pCenter.Y + y, pCenter.Z + z)));
                }
            }

            // Top pole at index (2n+1)·numPointsPerRing and bottom pole one after it. For n = 2
            // these are 60 and 61.
            result.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenter.X, pCenter.Y + pRadius, pCenter.Z)));
            result.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenter.X, pCenter.Y - pRadius, pCenter.Z)));

            // Band k joins ring k to ring k+1. The modulo wraps the last point back to the ring's
            // first, so no seam vertex is needed.
            for (k = 0; k < (2 * pNumSegments); k++)
            {
                for (int j = 0; j < numPointsPerRing; j++)
                {
                    result.TriangleIndices.Add(((k * numPointsPerRing) + (j + 1) % numPointsPerRing) + numPointsPerRing);
                    result.TriangleIndices.Add((k * numPointsPerRing) + j + numPointsPerRing);
                    result.TriangleIndices.Add((k * numPointsPerRing) + j);

                    result.TriangleIndices.Add((k * numPointsPerRing) + j);
                    result.TriangleIndices.Add((k * numPointsPerRing) + (j + 1) % numPointsPerRing);
                    result.TriangleIndices.Add(((k * numPointsPerRing) + (j + 1) % numPointsPerRing) + numPointsPerRing);
                }
            }

            // k still holds 2n from the loop above, so k·numPointsPerRing is the start of the
            // highest ring. That ring is fanned to the top pole. Reusing k here depends on the
            // loop leaving it at exactly 2n.
            for (int i = 0; i < numPointsPerRing; i++)
            {
                result.TriangleIndices.Add((k * numPointsPerRing) + (i + 1) % numPointsPerRing);
                result.TriangleIndices.Add(numPointsPerRing * ((2 * pNumSegments) + 1));
                result.TriangleIndices.Add((k * numPointsPerRing) + i);
            }

            // Ring 0 (latitude -n) is fanned to the bottom pole at (2n+1)·numPointsPerRing + 1.
            for (int i = 0; i < numPointsPerRing; i++)
            {
                result.TriangleIndices.Add(i);
                result.TriangleIndices.Add((i + 1) % numPointsPerRing);
                result.TriangleIndices.Add((numPointsPerRing * ((2 * pNumSegments) + 1)) + 1);
            }

            return result;
        }

        /// <summary>
        /// Builds a four-vertex solid with one vertex straight up at pRadius and three vertices
        /// spaced 120 degrees apart around Y at a fixed downward elevation. Positions are offset by
        /// pCenter only and are not passed through the pole transform.
        /// </summary>
        public MeshGeometry3D Tetrahedron(Point3D pCenter, double pRadius)
        {
            Point3D[] vertices = new Point3D[4];
            double Pi = 3.141592653589793;
            double AngleOne = -19.471220333;

            double radius = pRadius;

            // The elevation constant is in degrees and is turned into radians here. incRad is 120
            // degrees expressed in radians.
            double AngleZRad = Pi * AngleOne / 180.0f;
            double incRad = Pi * 120.0f / 180.0f;

            // Point3D is a struct, so the array already holds zeroed points. The fields are then
            // set in place.
            vertices[0].X = 0;
            vertices[0].Z = 0;
            vertices[0].Y = radius;

            double rotY = 0;

            // Each base vertex lies at horizontal distance r·cos(elevation) and height
            // r·sin(elevation). rotY advances by 120 degrees, giving 0, 120 and 240.
            for (int i = 1; i < 4; i++)
            {
                vertices[i].X = radius * Math.Cos(rotY) * Math.Cos(AngleZRad);
                vertices[i].Z = radius * Math.Sin(rotY) * Math.Cos(AngleZRad);
                vertices[i].Y = radius * Math.Sin(AngleZRad);
                rotY += incRad;
            }

            MeshGeometry3D result = new MeshGeometry3D();

            // The center is added after the shape is built, so the radius is measured from
            // pCenter.
            for (int i = 0; i < 4; i++)
            {
                vertices[i].X += pCenter.X;
                vertices[i].Y += pCenter.Y;
                vertices[i].Z += pCenter.Z;
                result.Positions.Add(vertices[i]);
            }

            // The first three triangles each include the top vertex 0. The last one, 1-2-3, closes
            // the base.
            result.TriangleIndices.Add(2);
            result.TriangleIndices.Add(1);
            result.TriangleIndices.Add(0);

            result.TriangleIndices.Add(3);
            result.TriangleIndices.Add(2);
            result.TriangleIndices.Add(0);

            result.TriangleIndices.Add(1);
            result.TriangleIndices.Add(3);
            result.TriangleIndices.Add(0);

            result.TriangleIndices.Add(1);
            result.TriangleIndices.Add(2);
            result.TriangleIndices.Add(3);

            return result;
        }

        /// <summary>
        /// Builds two tapered tubes in one mesh: a shaft from pFrom to Mid and a head from Mid to
        /// pTo. Each has ring vertices interleaved end/start and two cap centers. The head's
        /// indices are offset by the shaft's position count. Positions are not passed through the
        /// pole transform.
        /// </summary>
        public MeshGeometry3D Arrow(Point3D pFrom, Point3D pTo, double pWidth, double pShaftRatio, int pNumSides)
        {
            // Fewer than three sides cannot enclose a tube, so the count is raised to 3.
            if (pNumSides < 3)
                pNumSides = 3;

            Vector3D vect = new Vector3D(pTo.X - pFrom.X, pTo.Y - pFrom.Y, pTo.Z - pFrom.Z);
            // Mid is the point pShaftRatio of the way along the arrow. For example, a ratio of
            // 0.75 from (0,0,0) to (0,100,0) gives Mid (0,75,0).
            Point3D Mid = Vector3D.Add(Vector3D.Multiply(pShaftRatio, vect), pFrom);

            MeshGeometry3D result = new MeshGeometry3D();

            Point3D start = pFrom;
            Point3D end = Mid;
            int numSides = pNumSides;
            // The shaft's ring at the Mid end uses width/4 and its ring at pFrom uses width/3. For
            // example, a width of 12 gives 3 and 4.
            double radius = pWidth / 4.0f;
            double headRadius = pWidth / 3.0f;

            double LN = Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2) + Math.Pow(end.Z - start.Z, 2));
            // angleFi comes from the horizontal and vertical parts of the segment and sets the
            // rotation amount. angleSi comes from the plan positions and sets a horizontal
            // rotation axis. angleFi is treated as radians when converted to degrees below.
            double angleFi = LoadComponent.GetVectorAngle(Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Z - start.Z, 2)), (end.Y - start.Y), 0.0, 0.0);
            double angleSi = (Math.PI * 2.0f) - LoadComponent.GetVectorAngle(end.X, -end.Z, start.X, -start.Z) - (Math.PI / 2.0f);

            // The rings are drawn flat in the XZ plane around the local Y axis. This rotation tips
            // them to lie across the segment's direction, about an axis in the XZ plane.
            RotateTransform3D rotate1 = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(Math.Sin(angleSi), 0, Math.Cos(angleSi)), angleFi * 180.0f / (Math.PI)), new Point3D(0, 0, 0));

            // Per side i, index 2i is on the ring at end and 2i+1 is on the ring at start. Both
            // get the same sin/cos, so they line up along the tube.
            for (int i = 0; i < numSides; i++)
            {
                double sini = Math.Sin((Math.PI * 2.0f / numSides) * i);
                double cosi = Math.Cos((Math.PI * 2.0f / numSides) * i);

                double x = radius * sini;
                double y = 0.0f;
                double z = radius * cosi;

                Point3D point = rotate1.Transform(new Point3D(x, y, z));

                point.X += end.X;
                point.Y += end.Y;
                point.Z += end.Z;
                result.Positions.Add(point);

                x = headRadius * sini;
                y = 0.0f;
                z = headRadius * cosi;

                point = rotate1.Transform(new Point3D(x, y, z));

                point.X += start.X;
                point.Y += start.Y;
                point.Z += start.Z;
                result.Positions.Add(point);
            }

            // Cap centers sit at 2·numSides for end and 2·numSides+1 for start, right after the
            // ring vertices.
            result.Positions.Add(end);
            result.Positions.Add(start);

            // Each side adds two wall triangles and one triangle on each cap. The modulo
            // 2·numSides wraps the last side to the first pair.
            for (int i = 0; i < numSides; i++)
            {
                result.TriangleIndices.Add(2 * i);
                result.TriangleIndices.Add((2 * i) + 1);
                // Example with numSides 3: at i = 2 the wall triangles are 4-5-0 and 0-5-1, and
                // the caps use centers 6 and 7.
                result.TriangleIndices.Add(((2 * i) + 2) % (2 * numSides));

                result.TriangleIndices.Add(((2 * i) + 2) % (2 * numSides));
                result.TriangleIndices.Add((2 * i) + 1);
                result.TriangleIndices.Add(((2 * i) + 3) % (2 * numSides));

                result.TriangleIndices.Add(2 * numSides);
                result.TriangleIndices.Add(2 * i);
                result.TriangleIndices.Add(((2 * i) + 2) % (2 * numSides));

                result.TriangleIndices.Add((2 * numSides) + 1);
                result.TriangleIndices.Add(((2 * i) + 3) % (2 * numSides));
                result.TriangleIndices.Add((2 * i) + 1);
            }

            // The head is built the same way, but its ring at Mid has radius pWidth and its ring
            // at pTo has a fixed radius of 0.5. It narrows toward pTo.
            Point3D start2 = Mid;
            Point3D end2 = pTo;
            int numSides2 = pNumSides;
            double radius2 = 0.5f;
            double headRadius2 = pWidth;

            double LN2 = Math.Sqrt(Math.Pow(end2.X - start2.X, 2) + Math.Pow(end2.Y - start2.Y, 2) + Math.Pow(end2.Z - start2.Z, 2));
            double angleFi2 = LoadComponent.GetVectorAngle(Math.Sqrt(Math.Pow(end2.X - start2.X, 2) + Math.Pow(end2.Z - start2.Z, 2)), (end2.Y - start2.Y), 0.0, 0.0);
            double angleSi2 = (Math.PI * 2.0f) - LoadComponent.GetVectorAngle(end2.X, -end2.Z, start2.X, -start2.Z) - (Math.PI / 2.0f);

            RotateTransform3D rotate2 = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(Math.Sin(angleSi2), 0, Math.Cos(angleSi2)), angleFi2 * 180.0f / (Math.PI)), new Point3D(0, 0, 0));
            // count1 equals the shaft's position count, 2·numSides+2. Adding it to each head index
            // points into the head's vertices instead of the shaft's.
            int count1 = result.Positions.Count;
            for (int i = 0; i < numSides2; i++)
            {
                double sini = Math.Sin((Math.PI * 2.0f / numSides2) * i);
                double cosi = Math.Cos((Math.PI * 2.0f / numSides2) * i);

                double x = radius2 * sini;
                double y = 0.0f;
                double z = radius2 * cosi;

                Point3D point = rotate2.Transform(new Point3D(x, y, z));

                point.X += end2.X;
                point.Y += end2.Y;
                point.Z += end2.Z;
                result.Positions.Add(point);

                x = headRadius2 * sini;
                y = 0.0f;
                z = headRadius2 * cosi;

                point = rotate2.Transform(new Point3D(x, y, z));

                point.X += start2.X;
                point.Y += start2.Y;
                point.Z += start2.Z;
                result.Positions.Add(point);
            }

            result.Positions.Add(end2);
            result.Positions.Add(start2);

            for (int i = 0; i < numSides2; i++)
            {
                result.TriangleIndices.Add((2 * i) + count1);
                result.TriangleIndices.Add((2 * i) + 1 + count1);
                result.TriangleIndices.Add((((2 * i) + 2) % (2 * numSides2)) + count1);

                result.TriangleIndices.Add((((2 * i) + 2) % (2 * numSides2)) + count1);
                result.TriangleIndices.Add((2 * i) + 1 + count1);
                result.TriangleIndices.Add((((2 * i) + 3) % (2 * numSides2)) + count1);

                result.TriangleIndices.Add((2 * numSides2) + count1);
                result.TriangleIndices.Add((2 * i) + count1);
                result.TriangleIndices.Add((((2 * i) + 2) % (2 * numSides2)) + count1);

                result.TriangleIndices.Add((2 * numSides2) + 1 + count1);
                result.TriangleIndices.Add((((2 * i) + 3) % (2 * numSides2)) + count1);
                result.TriangleIndices.Add((2 * i) + 1 + count1);
            }

            return result;
        }

        /// <summary>
        /// Four square faces of half-size pSize around the origin, at z = +s, z = -s, x = -s and x
        /// = +s. No top or bottom face is built. Each face has its own four vertices, so corners
        /// are not shared. Positions are not passed through the pole transform.
        /// </summary>
        public MeshGeometry3D MouseBox(double pSize)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            int nPos = 0;

            // Each face lists its corners in a loop and adds the triangles (0,1,3) and (3,1,2)
            // relative to nPos. For example, pSize 1 gives a 2-unit box with 16 positions and 8
            // triangles.
            mesh.Positions.Add(new Point3D(-pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, pSize));
            nPos = 0;

            mesh.TriangleIndices.Add(nPos);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 3);

            mesh.TriangleIndices.Add(nPos + 3);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 2);

            mesh.Positions.Add(new Point3D(pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, -pSize));
            nPos = 4;

            mesh.TriangleIndices.Add(nPos);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 3);

            mesh.TriangleIndices.Add(nPos + 3);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 2);

            mesh.Positions.Add(new Point3D(-pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(-pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, pSize));
            mesh.Positions.Add(new Point3D(-pSize, -pSize, -pSize));
            nPos = 8;

            mesh.TriangleIndices.Add(nPos);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 3);

            mesh.TriangleIndices.Add(nPos + 3);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 2);

            mesh.Positions.Add(new Point3D(pSize, pSize, pSize));
            mesh.Positions.Add(new Point3D(pSize, pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, -pSize));
            mesh.Positions.Add(new Point3D(pSize, -pSize, pSize));
            nPos = 12;

            mesh.TriangleIndices.Add(nPos);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 3);

            mesh.TriangleIndices.Add(nPos + 3);
            mesh.TriangleIndices.Add(nPos + 1);
            mesh.TriangleIndices.Add(nPos + 2);

            return mesh;
        }

        /// <summary>
        /// Closes both top and bottom, uses the centered length, and passes zero pitch, roll and
        /// yaw through the next overload.
        /// </summary>
        public MeshGeometry3D Box(double pLength, double pDepth, double pHeight, double pHorizontalOffset, double pRotation, double pVerticalOffset)
        {
            return Box(pLength, pDepth, pHeight, pHorizontalOffset, pRotation, pVerticalOffset, true, true, false);
        }

        /// <summary>
        /// Adds zero pitch, roll and yaw, and the optional lateral offset keeps its default of 0.
        /// </summary>
        public MeshGeometry3D Box(double pLength, double pDepth, double pHeight, double pHorizontalOffset, double pRotation, double pVerticalOffset, bool pCloseTop, bool pCloseBotttom, bool pOffsetStyle)
        {
            return Box(pLength, pDepth, pHeight, pHorizontalOffset, pRotation, pVerticalOffset, 0, 0, 0, pCloseTop, pCloseBotttom, pOffsetStyle);
        }

        /// <summary>
        /// Same corner and face layout as the full Box. The difference is that origin is added
        /// after the pole transform, so the origin shift itself is neither tilted nor lowered.
        /// </summary>
        public MeshGeometry3D BoxTranslated(Point3D origin, double pLength, double pDepth, double pHeight, double pHorizontalOffset, double pRotation, double pVerticalOffset, double pPitch, double pRoll, double pYaw, bool pCloseTop, bool pCloseBotttom, bool pOffsetStyle)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            double half_length = pLength / 2.0;
            double half_depth = pDepth / 2.0;
            double neg_half_length = (-pLength / 2.0);
            double neg_half_depth = (-pDepth / 2.0);

            double half_height = pHeight / 2.0;
            double neg_half_height = -(pHeight / 2.0);

            // Offset style runs local X from a fixed -10 out to the full pLength instead of
            // ±pLength/2. For example, a length of 40 spans -10..40 instead of -20..20.
            if (pOffsetStyle)
            {
                half_length = pLength;
                neg_half_length = -10;
            }

            // The six values go to OBRAVOObjectRotation in this order: horizontal offset,
            // rotation, vertical offset, pitch, roll, yaw.
            OBRAVOObjectRotation pr = new OBRAVOObjectRotation(pHorizontalOffset, pRotation, pVerticalOffset, pPitch, pRoll, pYaw);
            Point3D p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, half_height, half_depth)));
            // Each corner goes through the object rotation, then the pole transform, then gets
            // origin added. Changing this order would tilt the origin offset too.
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, half_height, neg_half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, half_height, neg_half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, half_height, half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, neg_half_height, half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, neg_half_height, neg_half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, neg_half_height, neg_half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);

            p = cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, neg_half_height, half_depth)));
            p.X += origin.X;
            p.Y += origin.Y;
            p.Z += origin.Z;

            mesh.Positions.Add(p);
        
            // Vertices 0-3 are the top corners (+y) and 4-7 are the bottom corners in the same
            // plan order: (+L,+D), (+L,-D), (-L,-D), (-L,+D). The faces below refer to that
            // layout.
            if (pCloseTop)
            {
                // top of box
                mesh.TriangleIndices.Add(0);
                mesh.TriangleIndices.Add(1);
                mesh.TriangleIndices.Add(2);
                mesh.TriangleIndices.Add(2);
                mesh.TriangleIndices.Add(3);
                mesh.TriangleIndices.Add(0);
            }

            if (pCloseBotttom)
            {
                // botom of box
                mesh.TriangleIndices.Add(5);
                mesh.TriangleIndices.Add(4);
                mesh.TriangleIndices.Add(7);
                mesh.TriangleIndices.Add(7);
                mesh.TriangleIndices.Add(6);
                mesh.TriangleIndices.Add(5);
            }

            // front of box
            mesh.TriangleIndices.Add(2);
            // The front uses the -depth corners 1, 2, 5 and 6. The back, left and right faces
            // likewise use the four corners at +depth, -length and +length.
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(2);
            // back of box
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(0);
            // left side of box
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(3);
            // right side of box
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(1);

            return mesh;
        }

        /// <summary>
        /// Builds a box in the frame given by OBRAVOObjectRotation, then applies the pole
        /// transform. Length runs along local X, height along Y and depth along Z.
        /// </summary>
        public MeshGeometry3D Box(double pLength, double pDepth, double pHeight, double pHorizontalOffset, double pRotation, double pVerticalOffset, double pPitch, double pRoll, double pYaw, bool pCloseTop, bool pCloseBotttom, bool pOffsetStyle, double pLateralOffset = 0.0) 
        {
            // Length is split around local X unless offset style is set. Depth and height are
            // always centered.
            MeshGeometry3D mesh = new MeshGeometry3D();

            double half_length = pLength / 2.0;
            double half_depth = pDepth / 2.0;
            double neg_half_length = (-pLength / 2.0);
            double neg_half_depth = (-pDepth / 2.0);

            double half_height = pHeight / 2.0;
            double neg_half_height = -(pHeight / 2.0);

            // In offset style local X spans from a fixed -5 to pLength. Compare the -10 used by
            // BoxTranslated.
            if (pOffsetStyle)
            {
                half_length = pLength;
                neg_half_length = -5;
            }

            // The lateral offset slides both X extents by the same amount. For example, -20..20
            // with an offset of 3 becomes -17..23.
            half_length += pLateralOffset;
            neg_half_length += pLateralOffset;

            OBRAVOObjectRotation pr = new OBRAVOObjectRotation(pHorizontalOffset, pRotation, pVerticalOffset, pPitch, pRoll, pYaw);
            // Each corner goes through the object rotation first and then the pole transform.
            // Index order must stay 0-3 top and 4-7 bottom to match the face table.
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, half_height, half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, half_height, neg_half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, half_height, neg_half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, half_height, half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, neg_half_height, half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(half_length, neg_half_height, neg_half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, neg_half_height, neg_half_depth))));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pr.ConvertCoordinate(new Point3D(neg_half_length, neg_half_height, half_depth))));

            // Top and bottom can be left open through the flags. The four side faces are always
            // added.
            if (pCloseTop)
            {
                // top of box
                mesh.TriangleIndices.Add(0);
                mesh.TriangleIndices.Add(1);
                mesh.TriangleIndices.Add(2);
                mesh.TriangleIndices.Add(2);
                mesh.TriangleIndices.Add(3);
                mesh.TriangleIndices.Add(0);
            }
            
            if (pCloseBotttom)
            {
                // botom of box
                mesh.TriangleIndices.Add(5);
                mesh.TriangleIndices.Add(4);
                mesh.TriangleIndices.Add(7);
                mesh.TriangleIndices.Add(7);
                mesh.TriangleIndices.Add(6);
                mesh.TriangleIndices.Add(5);
            }

            // front of box
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(2);
            // back of box
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(0);
            // left side of box
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(6);
            mesh.TriangleIndices.Add(7);
            mesh.TriangleIndices.Add(3);
            // right side of box
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(4);
            mesh.TriangleIndices.Add(5);
            mesh.TriangleIndices.Add(1);

            return mesh;
        }

        /// <summary>
        /// Builds a box around an absolute center, rotated by pRotation (radians) about the
        /// vertical, with no object rotation. Its corners follow the same 0-3 top, 4-7 bottom order
        /// as the other Box overloads, so the face table is the same.
        /// </summary>
        public MeshGeometry3D Box(double pLength, double pDepth, double pHeight, Point3D pCenterPt, double pRotation)
        {
            // The "*Pt" are scratch Point3Ds that I use to help position things.
            Point3D bltPt, tltPt, brbPt, trbPt;
            // Corners are the center plus or minus half-length along (cos r, sin r) and plus or
            // minus half-depth along (sin r, -cos r) in X/Z. For example, L 10, D 4, r 0 at the
            // origin gives brb (5,2), trb (5,-2), tlt (-5,-2) and blt (-5,2).
            bltPt = new Point3D();
            bltPt.X = pCenterPt.X - ((Math.Cos(pRotation) * (pLength / 2.0f)) + (Math.Sin(pRotation) * (pDepth / 2.0f)));
            bltPt.Z = pCenterPt.Z - ((Math.Sin(pRotation) * (pLength / 2.0f)) - (Math.Cos(pRotation) * (pDepth / 2.0f)));

            tltPt = new Point3D();
            tltPt.X = pCenterPt.X - ((Math.Cos(pRotation) * (pLength / 2.0f)) - (Math.Sin(pRotation) * (pDepth / 2.0f)));
            tltPt.Z = pCenterPt.Z - ((Math.Sin(pRotation) * (pLength / 2.0f)) + (Math.Cos(pRotation) * (pDepth / 2.0f)));

            brbPt = new Point3D();
            brbPt.X = pCenterPt.X + ((Math.Cos(pRotation) * (pLength / 2.0f)) - (Math.Sin(pRotation) * (pDepth / 2.0f)));
            brbPt.Z = pCenterPt.Z + ((Math.Sin(pRotation) * (pLength / 2.0f)) + (Math.Cos(pRotation) * (pDepth / 2.0f)));

            trbPt = new Point3D();
            trbPt.X = pCenterPt.X + ((Math.Cos(pRotation) * (pLength / 2.0f)) + (Math.Sin(pRotation) * (pDepth / 2.0f)));
            trbPt.Z = pCenterPt.Z + ((Math.Sin(pRotation) * (pLength / 2.0f)) - (Math.Cos(pRotation) * (pDepth / 2.0f)));

            // Both values are absolute Y levels, the center height plus or minus half the height,
            // not offsets.
            double HalfHeight = pCenterPt.Y + pHeight / 2;
            double InverseHalfHeight = pCenterPt.Y - pHeight / 2;

            MeshGeometry3D cube = new MeshGeometry3D();
            // Order brb, trb, tlt, blt matches (+L,+D), (+L,-D), (-L,-D), (-L,+D) when r = 0,
            // which is the layout the face indices expect.
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(brbPt.X, HalfHeight, brbPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(trbPt.X, HalfHeight, trbPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(tltPt.X, HalfHeight, tltPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(bltPt.X, HalfHeight, bltPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(brbPt.X, InverseHalfHeight, brbPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(trbPt.X, InverseHalfHeight, trbPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(tltPt.X, InverseHalfHeight, tltPt.Z)));
            cube.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(bltPt.X, InverseHalfHeight, bltPt.Z)));

            // top of box
            cube.TriangleIndices.Add(0);
            cube.TriangleIndices.Add(1);
            cube.TriangleIndices.Add(2);
            cube.TriangleIndices.Add(2);
            cube.TriangleIndices.Add(3);
            cube.TriangleIndices.Add(0);
            // botom of box
            cube.TriangleIndices.Add(5);
            cube.TriangleIndices.Add(4);
            cube.TriangleIndices.Add(7);
            cube.TriangleIndices.Add(7);
            cube.TriangleIndices.Add(6);
            cube.TriangleIndices.Add(5);
            // front of box
            cube.TriangleIndices.Add(2);
            cube.TriangleIndices.Add(1);
            cube.TriangleIndices.Add(5);
            cube.TriangleIndices.Add(5);
            cube.TriangleIndices.Add(6);
            cube.TriangleIndices.Add(2);
            // back of box
            cube.TriangleIndices.Add(0);
            cube.TriangleIndices.Add(3);
            cube.TriangleIndices.Add(7);
            cube.TriangleIndices.Add(7);
            cube.TriangleIndices.Add(4);
            cube.TriangleIndices.Add(0);
            // left side of box
            cube.TriangleIndices.Add(3);
            cube.TriangleIndices.Add(2);
            cube.TriangleIndices.Add(6);
            cube.TriangleIndices.Add(6);
            cube.TriangleIndices.Add(7);
            cube.TriangleIndices.Add(3);
            // right side of box
            cube.TriangleIndices.Add(1);
            cube.TriangleIndices.Add(0);
            cube.TriangleIndices.Add(4);
            cube.TriangleIndices.Add(4);
            cube.TriangleIndices.Add(5);
            cube.TriangleIndices.Add(1);

            return cube;
        }

        /// <summary>
        /// Builds an open tube along the line between the two supports. Its radius is zero at both
        /// supports and close to pRadiusAtMaxSagInInches at midspan. The line is cut into 11
        /// sections of 10/110 each, and each section is added to one shared mesh by
        /// OpenEndedCylinder.
        /// </summary>
        public MeshGeometry3D SpanEnvelope(int pSmoothness, double pRadiusAtSupportInInches, double pRadiusAtMaxSagInInches, Point3D pNearSupport, Point3D pFarSupport)
        {
            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = Math.Cosh(0);

            int cycles = 110;

            int delta = 10;

            double standardRange = Math.Cosh(Math.PI);

            MeshGeometry3D mesh = new MeshGeometry3D();
            // j takes the values 0, 10, ..., 100. That is 11 sections, and the last one ends at
            // j+10 = 110, the far support.
            for (int j = 0; j < cycles; j += delta)
            {
                // The argument runs from -π at j = 0 to +π at j = 110. Dividing by cosh(π), about
                // 11.59, scales the ends to 1.
                double midPointHyperbolicCosine = Math.Cosh((j - cycles / 2.0) * Math.PI / ((double)cycles / 2.0));
                double endPointHyperbolicCosine = Math.Cosh((j + delta - cycles / 2.0) * Math.PI / ((double)cycles / 2.0));

                midPointHyperbolicCosine /= standardRange;
                endPointHyperbolicCosine /= standardRange;

                // The radius is R·(1 - scaled cosh). At j = 0 it is R·(1-1) = 0. At j = 50 the
                // argument is about -0.286, cosh/cosh(π) is about 0.090, and the radius is about
                // 0.91·R.
                double midPointRadius = pRadiusAtMaxSagInInches * (1 - midPointHyperbolicCosine);
                double endPointRadius = pRadiusAtMaxSagInInches * (1 - endPointHyperbolicCosine);

                // The end point uses j + 10, which must stay in step with delta, or the sections
                // will leave gaps or overlap.
                Point3D p1 = this.SplitLine(pNearSupport, pFarSupport, j, cycles);
                Point3D p2 = this.SplitLine(pNearSupport, pFarSupport, j + 10, cycles);

                // Each section is appended to the same mesh. Its tip end is at p1 with the mid
                // radius and its butt end is at p2 with the end radius.
                this.OpenEndedCylinder(mesh, pSmoothness, midPointRadius, endPointRadius, p1, p2);
            }
            return mesh;
        }

        /// <summary>
        /// Linear interpolation per coordinate. A portion of 0 returns p1, and a portion equal to
        /// total returns p2.
        /// </summary>
        private Point3D SplitLine(Point3D p1, Point3D p2, double portion, double total)
        {
            return new Point3D(SplitCoord(p1.X, p2.X, portion, total), SplitCoord(p1.Y, p2.Y, portion, total), SplitCoord(p1.Z, p2.Z, portion, total));
        }

        /// <summary>
        /// For example, p1 0, p2 110, portion 10, total 110 gives 10.
        /// </summary>
        private double SplitCoord(double p1, double p2, double portion, double total)
        {
            double delta = p2 - p1;
            return p1 + delta * portion / total;
        }

        /// <summary>
        /// Appends a side-only tube (no caps) to an existing mesh and returns that same mesh
        /// instance, so many sections can share one mesh. Vertices are built along local +Y from
        /// the butt (y = 0) to the tip (y = len), rotated onto the tip-butt direction, moved to
        /// pButt, then passed through the pole transform.
        /// </summary>
        public MeshGeometry3D OpenEndedCylinder(MeshGeometry3D mesh, int pSmoothness, double pRadiusAtTipInInches, double pRadiusAtButtInInches, Point3D pTip, Point3D pButt)
        {
            // New triangle indices are offset by the existing vertex count so they point at this
            // call's vertices and not at earlier sections.
            int baseOffset = mesh.Positions.Count;

            // len is the full 3D distance. The next value is only the plan (XZ) distance, which is
            // used for the tilt angle.
            double len = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Y - pButt.Y, 2) + Math.Pow(pTip.Z - pButt.Z, 2));

            double pLengthInInches = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Z - pButt.Z, 2));
            double thetaX = (Math.PI * 2) - Geo.GenAngle(0, 0, pLengthInInches, pButt.Y - pTip.Y);
            thetaX -= Math.PI;

            double thetaZ = (Math.PI * 2) - Geo.GenAngle(pButt.X, pButt.Z, pTip.X, pTip.Z);
            thetaZ -= Math.PI / 2;

            // Tilts local +Y by thetaX (converted to degrees) about a horizontal axis set by
            // thetaZ, so the ring pairs line up along the segment.
            RotateTransform3D rotationXOnPlaneZ = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(Math.Sin(thetaZ), 0, Math.Cos(thetaZ)), thetaX * 180 / Math.PI), new Point3D(0, 0, 0));

            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                // The ring phase starts at thetaZ + π/4 and steps 2π/pSmoothness. The same xs/zs
                // are used for both ends so the wall quads are not twisted.
                double xs = Math.Sin(thetaZ + Math.PI / 4 + (Math.PI * 2.0f) / pSmoothness * cntr);
                double zs = Math.Cos(thetaZ + Math.PI / 4 + (Math.PI * 2.0f) / pSmoothness * cntr);

                double x = pRadiusAtTipInInches * xs;
                double y = len;
                double z = pRadiusAtTipInInches * zs;

                // Vertex 2·cntr is on the tip ring and 2·cntr+1 is on the butt ring. The index
                // math below depends on this interleaving.
                Point3D p = rotationXOnPlaneZ.Transform(new Point3D(x, y, z));
                p.X += pButt.X;
                p.Y += pButt.Y;
                p.Z += pButt.Z;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(p));

                x = pRadiusAtButtInInches * xs;
                y = 0;
                z = pRadiusAtButtInInches * zs;

                p = rotationXOnPlaneZ.Transform(new Point3D(x, y, z));
                p.X += pButt.X;
                p.Y += pButt.Y;
                p.Z += pButt.Z;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(p));
            }

            // Two wall triangles per side. The modulo 2·pSmoothness wraps the last side to pair 0.
            // For example, with 4 sides the last side uses the local indices 6, 7, 0 and 1.
            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                mesh.TriangleIndices.Add((2 * cntr) + baseOffset);
                mesh.TriangleIndices.Add((2 * cntr) + 1 + baseOffset);
                mesh.TriangleIndices.Add((((2 * cntr) + 2) % (2 * pSmoothness)) + baseOffset);

                mesh.TriangleIndices.Add((((2 * cntr) + 2) % (2 * pSmoothness)) + baseOffset);
                mesh.TriangleIndices.Add((2 * cntr) + 1 + baseOffset);
                mesh.TriangleIndices.Add((((2 * cntr) + 3) % (2 * pSmoothness)) + baseOffset);
            }

            return mesh;
        }

        /// <summary>
        /// Same ring construction as OpenEndedCylinder but into a new mesh, with optional flat end
        /// caps. The cap centers are added after the rings. For example, smoothness 8 gives 16 ring
        /// vertices, the tip center at 16, the butt center at 17, and 32 triangles when both caps
        /// are closed.
        /// </summary>
        public MeshGeometry3D Cylinder(int pSmoothness, double pRadiusAtTipInInches, double pRadiusAtButtInInches, Point3D pTip, Point3D pButt, bool pCloseTip = true, bool pCloseButt = true)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            double len = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Y - pButt.Y, 2) + Math.Pow(pTip.Z - pButt.Z, 2));

            double pLengthInInches = Math.Sqrt(Math.Pow(pTip.X - pButt.X, 2) + Math.Pow(pTip.Z - pButt.Z, 2));
            double thetaX = (Math.PI * 2) - Geo.GenAngle(0, 0, pLengthInInches, pButt.Y - pTip.Y);
            thetaX -= Math.PI;

            double thetaZ = (Math.PI * 2) - Geo.GenAngle(pButt.X, pButt.Z, pTip.X, pTip.Z);
            thetaZ -= Math.PI / 2;

            RotateTransform3D rotationXOnPlaneZ = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(Math.Sin(thetaZ), 0, Math.Cos(thetaZ)), thetaX * 180 / Math.PI), new Point3D(0, 0, 0));

            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                double xs = Math.Sin(thetaZ + Math.PI / 4 + (Math.PI * 2.0f) / pSmoothness * cntr);
                double zs = Math.Cos(thetaZ + Math.PI / 4 + (Math.PI * 2.0f) / pSmoothness * cntr);

                double x = pRadiusAtTipInInches * xs;
                double y = len;
                double z = pRadiusAtTipInInches * zs;

                Point3D p = rotationXOnPlaneZ.Transform(new Point3D(x, y, z));
                p.X += pButt.X;
                p.Y += pButt.Y;
                p.Z += pButt.Z;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(p));

                x = pRadiusAtButtInInches * xs;
                y = 0;
                z = pRadiusAtButtInInches * zs;

                p = rotationXOnPlaneZ.Transform(new Point3D(x, y, z));
                p.X += pButt.X;
                p.Y += pButt.Y;
                p.Z += pButt.Z;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(p));
            }

            // The tip center goes through the same tilt as the rings, so it lies on the tube axis
            // at distance len from the butt.
            Point3D topPoint = rotationXOnPlaneZ.Transform(new Point3D(0, len, 0));
            topPoint.X += pButt.X;
            topPoint.Y += pButt.Y;
            topPoint.Z += pButt.Z;

            // The butt center needs no rotation, since it is the rotation pivot moved to pButt.
            mesh.Positions.Add(cPoleTansformationGroup.Transform(topPoint));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(pButt));

            // Each side adds two wall triangles plus one fan triangle per closed cap. The caps
            // reuse the even (tip) and odd (butt) ring indices.
            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                mesh.TriangleIndices.Add(2 * cntr);
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));

                mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add((2 * cntr + 3) % (2 * pSmoothness));

                // The tip fan joins center 2n to the tip-ring vertices 2·cntr and 2·cntr+2.
                if (pCloseTip)
                {
                    mesh.TriangleIndices.Add((2 * pSmoothness));
                    mesh.TriangleIndices.Add(2 * cntr);
                    mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));
                }

                if (pCloseButt)
                {
                    mesh.TriangleIndices.Add((2 * pSmoothness) + 1);
                    mesh.TriangleIndices.Add((2 * cntr + 3) % (2 * pSmoothness));
                    mesh.TriangleIndices.Add((2 * cntr) + 1);
                }
            }

            return mesh;
        }

        /// <summary>
        /// Vertical tube standing on (X, Y, Z) and rising pLengthInInches along +Y, with both caps
        /// always closed. The ring phase starts at -π/4, so 4 sides give corners at -45, 45, 135
        /// and 225 degrees.
        /// </summary>
        public MeshGeometry3D Cylinder(int pSmoothness, double pRadiusAtTipInInches, double pRadiusAtButtInInches, double pLengthInInches, double pCenterOfBaseX, double pCenterOfBaseY, double pCenterOfBaseZ)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                double x = 0;
                double z = 0;

                // The vertex order, index layout and cap centers are the same as in the other
                // Cylinder overload, with even indices at the top ring and odd indices at the base
                // ring.
                double xs = Math.Sin((Math.PI * 2.0f) / pSmoothness * cntr - (Math.PI / 4));
                double zs = Math.Cos((Math.PI * 2.0f) / pSmoothness * cntr - (Math.PI / 4));

                x = pRadiusAtTipInInches * xs;
                z = pRadiusAtTipInInches * zs;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX + x, pCenterOfBaseY + pLengthInInches, pCenterOfBaseZ + z)));
                x = pRadiusAtButtInInches * xs;
                z = pRadiusAtButtInInches * zs;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX + x, pCenterOfBaseY, pCenterOfBaseZ + z)));
            }

            // The cap centers are index 2n at the top and 2n+1 at the base.
            mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX, pCenterOfBaseY + pLengthInInches, pCenterOfBaseZ)));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX, pCenterOfBaseY, pCenterOfBaseZ)));

            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                mesh.TriangleIndices.Add(2 * cntr);
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));

                mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add((2 * cntr + 3) % (2 * pSmoothness));

                mesh.TriangleIndices.Add((2 * pSmoothness));
                mesh.TriangleIndices.Add(2 * cntr);
                mesh.TriangleIndices.Add((2 * cntr + 2) % (2 * pSmoothness));

                mesh.TriangleIndices.Add((2 * pSmoothness) + 1);
                mesh.TriangleIndices.Add((2 * cntr + 3) % (2 * pSmoothness));
                mesh.TriangleIndices.Add((2 * cntr) + 1);
            }

            return mesh;
        }

        /// <summary>
        /// Vertical tube wall over an arc only, from pStartAngle sweeping pSweepAngle, with top and
        /// bottom fans to the axis. The flat sides at the two ends of the arc get no triangles. It
        /// uses n+1 ring pairs because the arc does not wrap.
        /// </summary>
        public MeshGeometry3D PartialCylinder(int pSmoothness, double pRadiusAtTipInInches, double pRadiusAtButtInInches, double pLengthInInches, double pCenterOfBaseX, double pCenterOfBaseY, double pCenterOfBaseZ, double pStartAngle, double pSweepAngle)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            // Runs n+1 times so both arc ends get vertices. For example, n = 4 gives 10 ring
            // vertices, with cap centers at 10 and 11.
            for (int cntr = 0; cntr <= pSmoothness; cntr++)
            {
                double x = 0;
                double z = 0;

                // The angle is 2π - start + sweep·cntr/n. With start π/2, sweep π and n 4 the
                // angles are 3π/2, 7π/4, 2π, 9π/4 and 5π/2.
                double angle = ((Math.PI * 2) - (pStartAngle - (pSweepAngle / pSmoothness) * cntr));

                double xs = Math.Sin(angle);
                double zs = Math.Cos(angle);


                x = pRadiusAtTipInInches * xs;
                z = pRadiusAtTipInInches * zs;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX + x, pCenterOfBaseY + pLengthInInches, pCenterOfBaseZ + z)));
                x = pRadiusAtButtInInches * xs;
                z = pRadiusAtButtInInches * zs;
                mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX + x, pCenterOfBaseY, pCenterOfBaseZ + z)));
            }

            // The centers follow the n+1 pairs, so they sit at 2n+2 (top) and 2n+3 (base), not at
            // 2n and 2n+1 as in the full Cylinder.
            mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX, pCenterOfBaseY + pLengthInInches, pCenterOfBaseZ)));
            mesh.Positions.Add(cPoleTansformationGroup.Transform(new Point3D(pCenterOfBaseX, pCenterOfBaseY, pCenterOfBaseZ)));

            // The indices need no modulo because the last pair is at 2n, 2n+1 and the loop stops
            // one short of it.
            for (int cntr = 0; cntr < pSmoothness; cntr++)
            {
                mesh.TriangleIndices.Add(2 * cntr);
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add(2 * cntr + 2);

                mesh.TriangleIndices.Add(2 * cntr + 2);
                mesh.TriangleIndices.Add((2 * cntr) + 1);
                mesh.TriangleIndices.Add(2 * cntr + 3);

                mesh.TriangleIndices.Add((2 * pSmoothness) + 2);
                mesh.TriangleIndices.Add(2 * cntr);
                mesh.TriangleIndices.Add(2 * cntr + 2);

                mesh.TriangleIndices.Add((2 * pSmoothness) + 3);
                mesh.TriangleIndices.Add(2 * cntr + 3);
                mesh.TriangleIndices.Add((2 * cntr) + 1);
            }

            return mesh;
        }

        /// <summary>
        /// Builds a tapered tube through a list of points, working from the last point back to the
        /// first. The radius grows from pRadiusTip at the last point to pRadiusBase at the first.
        /// Vertex 0 is the last point itself, and a flat fan at that end closes the tube. Each ring
        /// is tilted to follow the local direction of the list.
        /// </summary>
        public MeshGeometry3D GhostPole(List<Point3D> pPoints, int pSmoothness, double pRadiusBase, double pRadiusTip)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            // An empty list fails here, since index -1 is out of range for List.
            Point3D a = cPoleTansformationGroup.Transform(pPoints[pPoints.Count - 1]);

            mesh.Positions.Add(a);

            // For example, a base of 10, a tip of 4 and 3 points give a delta of 3, so the radii
            // are 4, 7 and 10. With a single point the division is by zero, but only one ring is
            // built and the delta is never used.
            double deltaRadius = (pRadiusBase - pRadiusTip) / (pPoints.Count - 1);

            double myRadius = pRadiusTip;
            // The ring for point i starts at index 1 + (Count-1-i)·pSmoothness, because vertex 0
            // comes first and the rings follow in reverse list order.
            for (int i = pPoints.Count - 1; i > -1; i--)
            {
                for (int cntr = 0; cntr < pSmoothness; cntr++)
                {
                    double xs = Math.Sin((Math.PI * 2.0f) / pSmoothness * cntr);
                    double zs = Math.Cos((Math.PI * 2.0f) / pSmoothness * cntr);

                    double x = myRadius * xs;
                    double y = 0;
                    double z = myRadius * zs;

                    Point3D b = pPoints[i];
                    // Each ring's direction comes from the previous list point to this one.
                    // Math.Max keeps i = 0 from reading index -1, so at the first point both are
                    // the same point.
                    Point3D b2 = pPoints[Math.Max(0, i - 1)];

                    double LN = Math.Sqrt(Math.Pow(b.X - b2.X, 2) + Math.Pow(b.Y - b2.Y, 2) + Math.Pow(b.Z - b2.Z, 2));
                    double angleFi = LoadComponent.GetVectorAngle(Math.Sqrt(Math.Pow(b.X - b2.X, 2) + Math.Pow(b.Z - b2.Z, 2)), (b.Y - b2.Y), 0.0, 0.0);
                    double angleSi = (Math.PI * 2.0f) - LoadComponent.GetVectorAngle(b.X, -b.Z, b2.X, -b2.Z) - (Math.PI / 2.0f);

                    RotateTransform3D rotate1 = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(Math.Sin(angleSi), 0, Math.Cos(angleSi)), angleFi * 180.0f / (Math.PI)), new Point3D(0, 0, 0));

                    // Apply rotation about this point's core before we do anything else
                    Point3D p = rotate1.Transform(new Point3D(x, y, z));
                    p.X += b.X;
                    p.Y += b.Y;
                    p.Z += b.Z;

                    p = cPoleTansformationGroup.Transform(p);
                    
                    mesh.Positions.Add(p);
                }
                
                // The radius is increased after the ring is placed, so the first ring processed
                // (the last point) keeps the tip radius.
                myRadius += deltaRadius;

                // The first ring has no earlier ring to join. The else branch fans it to vertex 0
                // instead.
                if (i < pPoints.Count - 1)
                {
                    // baseIdx is the start of the ring built in the previous pass, and baseIdx +
                    // pSmoothness is the ring just built. For example, with Count 3 and 6 sides,
                    // at i = 1 ring 1..6 is joined to ring 7..12.
                    int baseIdx = (((pPoints.Count - 2 - i) * pSmoothness) + 1);
                    for (int pt = 0; pt < pSmoothness; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                        mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        if (pt == pSmoothness - 1)
                        {
                            mesh.TriangleIndices.Add(baseIdx + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx);
                            mesh.TriangleIndices.Add(baseIdx + (pSmoothness - 1));
                        }
                        else
                        {
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness + 1);
                            mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        }
                    }
                }
                else
                {
                    // k wraps the last ring vertex back to the first. Ring vertices start at 1
                    // because 0 is the fan center.
                    for (int j = 0; j < pSmoothness; j++)
                    {
                        int k = ((j + 1) >= (pSmoothness)) ? 0 : j + 1;

                        mesh.TriangleIndices.Add(j + 1);
                        mesh.TriangleIndices.Add(k + 1);
                        mesh.TriangleIndices.Add(0);
                    }
                }
            }

            return mesh;
        }

        /// <summary>
        /// Builds a tube that sags between two points. The plan distance is cut into pSegments
        /// steps, the drop is largest at midspan, and elevation changes in a straight line from
        /// start to end. Rings are built along local +Z, yawed toward the end point and
        /// pole-transformed, and then get the start's X and Z added.
        /// </summary>
        public MeshGeometry3D StreetlightArm(int pSmoothness, int pSegments, Point3D pStart, Point3D pEnd, double pMidspanDeflection, double pArmDiameter)
        {
            double pStartElevation = pStart.Y;
            double pEndElevation = pEnd.Y;
            // Only the plan (XZ) distance counts, so two points one above the other have a length
            // of zero and are rejected.
            double pLength = Math.Sqrt(Math.Pow(pStart.X - pEnd.X, 2) + Math.Pow(pStart.Z - pEnd.Z, 2));

            if (pLength == 0)
                throw new Exception("Invalid streetlight arm with length of zero.");

            MeshGeometry3D mesh = new MeshGeometry3D();

            // Geo.GenAngle's result from start to end plan positions sets the yaw. It turns local
            // +Z (the arm axis) toward the end.
            OBRAVO3DPointYaw rot = new OBRAVO3DPointYaw(Geo.GenAngle(pStart.X, pStart.Z, pEnd.X, pEnd.Z));

            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = topAngle - bottomAngle;

            int step = 0;
            // cpt runs from -L/2 to +L/2. The 0.001 margin keeps the last ring at +L/2 when
            // repeated addition falls just above it. For example, L 100 with 4 segments gives
            // rings at -50, -25, 0, 25 and 50.
            for (double cpt = -pLength / 2; cpt <= pLength / 2 + 0.001; cpt += pLength / pSegments)
            {
                // The drop is (1 - (cosh(πt) - 1)/(cosh π - 1)) × deflection, with t = cpt/(L/2).
                // It is 0 at t = ±1 and the full deflection at t = 0. At t = -0.5 it is about 0.86
                // × deflection.
                double angle = Math.Cosh((cpt / (pLength / 2)) * Math.PI);
                double c_d = ((angle - bottomAngle) / deltaAngle);
                c_d = (1 - c_d) * pMidspanDeflection;

                double pStartingY = pStartElevation - c_d;
                double zOffset = 0;

                // This is the straight-line part of the elevation change: zero at step 0 and the
                // full start-minus-end difference at step pSegments.
                double deltaY = (pStartElevation - pEndElevation) * ((double)step / (double)pSegments);

                for (int segmentPoint = 0; segmentPoint < pSmoothness; segmentPoint++)
                {
                    double sinTheta = Math.Sin((Math.PI * 2.0f) / pSmoothness * segmentPoint);
                    double cosTheta = Math.Cos((Math.PI * 2.0f) / pSmoothness * segmentPoint);

                    double x = sinTheta * (pArmDiameter / 2f);
                    double y = cosTheta * (pArmDiameter / 2f);
                    
                    x += zOffset;
                    y += pStartingY;
                    y -= deltaY;

                    // Local Z runs from 0 at the start to L at the end, so the yaw turns the arm
                    // axis toward the end point.
                    double z = cpt + pLength / 2.0f;

                    // Y is already absolute, since it was built from pStartElevation, so only X
                    // and Z get the start position added. The pole transform is applied before
                    // that addition.
                    Point3D point = cPoleTansformationGroup.Transform(rot.RotatedPoint(x, y, z));
                    point.X += pStart.X;
                    point.Z += pStart.Z;
                    
                    mesh.Positions.Add(point);
                }

                // Starting at the second ring, each new ring is joined to the one before. baseIdx
                // is the previous ring's first vertex and baseIdx + pSmoothness is the current
                // ring's first.
                if (step > 0)
                {
                    int baseIdx = (step - 1) * pSmoothness;
                    for (int pt = 0; pt < pSmoothness; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                        mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        if (pt == pSmoothness - 1)
                        {
                            mesh.TriangleIndices.Add(baseIdx + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx);
                            mesh.TriangleIndices.Add(baseIdx + (pSmoothness - 1));
                        }
                        else
                        {
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness + 1);
                            mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        }
                    }
                }

                step++;
            }

            return mesh;
        }


        /// <summary>
        /// Same sag and elevation profile as StreetlightArm, but with a fixed four-sided cross
        /// section whose diameter tapers from start to end. Both ends are closed with two
        /// triangles.
        /// </summary>
        public MeshGeometry3D GullArm(int pSegments, Point3D pStart, Point3D pEnd, double pMidspanDeflection, double pArmStartDiameter, double pArmEndDiameter)
        {
            // Four sides with a 45-degree phase give corners at 45, 135, 225 and 315 degrees, so
            // the flat sides line up with the local X and Y axes.
            int smoothness = 4;

            double pStartElevation = pStart.Y;
            double pEndElevation = pEnd.Y;
            double pLength = Math.Sqrt(Math.Pow(pStart.X - pEnd.X, 2) + Math.Pow(pStart.Z - pEnd.Z, 2));

            if (pLength == 0)
                throw new Exception("Invalid gull amd with length of zero.");

            MeshGeometry3D mesh = new MeshGeometry3D();

            OBRAVO3DPointYaw rot = new OBRAVO3DPointYaw(Geo.GenAngle(pStart.X, pStart.Z, pEnd.X, pEnd.Z));

            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = topAngle - bottomAngle;

            int step = 0;
            int targetStep = pSegments;
            for (double cpt = -pLength / 2; cpt <= pLength / 2 + 0.001; cpt += pLength / pSegments)
            {
                double angle = Math.Cosh((cpt / (pLength / 2)) * Math.PI);
                double c_d = ((angle - bottomAngle) / deltaAngle);
                c_d = (1 - c_d) * pMidspanDeflection;

                double pStartingY = pStartElevation - c_d;
                double zOffset = 0;

                double deltaY = (pStartElevation - pEndElevation) * ((double)step / (double)pSegments);

                for (int segmentPoint = 0; segmentPoint < smoothness; segmentPoint++)
                {
                    // The phase term (4π)/(4·4) equals π/4.
                    double sinTheta = Math.Sin((Math.PI * 2.0f) / (smoothness) * segmentPoint + (Math.PI * 4.0f) / (smoothness * 4.0f));
                    double cosTheta = Math.Cos((Math.PI * 2.0f) / (smoothness) * segmentPoint + (Math.PI * 4.0f) / (smoothness * 4.0f));

                    // The diameter moves linearly from start at step 0 to end at step pSegments.
                    // For example, start 6, end 2, 4 segments and step 1 give (2 + 18)/4 = 5.
                    double tempd = (pArmEndDiameter * step + (pArmStartDiameter * (targetStep - step))) / targetStep;

                    double x = sinTheta * (tempd / 2f);
                    double y = cosTheta * (tempd / 2f);

                    x += zOffset;
                    y += pStartingY;
                    y -= deltaY;

                    double z = cpt + pLength / 2.0f;

                    Point3D point = cPoleTansformationGroup.Transform(rot.RotatedPoint(x, y, z));
                    point.X += pStart.X;
                    point.Z += pStart.Z;

                    mesh.Positions.Add(point);
                }

                if (step > 0)
                {
                    int baseIdx = (step - 1) * smoothness;
                    for (int pt = 0; pt < smoothness; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx + pt + smoothness);
                        mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        if (pt == smoothness - 1)
                        {
                            mesh.TriangleIndices.Add(baseIdx + smoothness);
                            mesh.TriangleIndices.Add(baseIdx);
                            mesh.TriangleIndices.Add(baseIdx + (smoothness - 1));
                        }
                        else
                        {
                            mesh.TriangleIndices.Add(baseIdx + pt + smoothness);
                            mesh.TriangleIndices.Add(baseIdx + pt + smoothness + 1);
                            mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        }
                    }
                }
                else
                {
                    // The first ring, indices 0-3, is closed with two triangles instead of being
                    // joined to an earlier ring.
                    mesh.TriangleIndices.Add(0);
                    mesh.TriangleIndices.Add(1);
                    mesh.TriangleIndices.Add(2);

                    mesh.TriangleIndices.Add(0);
                    mesh.TriangleIndices.Add(2);
                    mesh.TriangleIndices.Add(3);
                }
                step++;
            }

            // The last four positions are the final ring. They are closed with the reverse winding
            // of the first cap so it faces outward at the other end.
            int numPoints = mesh.Positions.Count;

            mesh.TriangleIndices.Add(numPoints - 4);
            mesh.TriangleIndices.Add(numPoints - 2);
            mesh.TriangleIndices.Add(numPoints - 3);

            mesh.TriangleIndices.Add(numPoints - 4);
            mesh.TriangleIndices.Add(numPoints - 1);
            mesh.TriangleIndices.Add(numPoints - 2);


            return mesh;
        }

        /// <summary>
        /// Moves both span ends through the pole transform. The end then keeps its transformed X/Z
        /// but is lowered or raised by the same amount as the start, not by its own amount.
        /// Example: start Y 300 becomes 296, so an end at Y 280 becomes 276. CatenaryRaw then
        /// builds the mesh without further pole transforms.
        /// </summary>
        public MeshGeometry3D CatenaryTipped(int pSmoothness, int pSegments, Point3D pStartUnTipped, Point3D pEndUnTipped, double pMidspanDeflection, double pConductorDiameter)
        {
            Point3D pStart = cPoleTansformationGroup.Transform(pStartUnTipped);
            Point3D pEnd = cPoleTansformationGroup.Transform(pEndUnTipped);

            // pStartUnTipped.Y - pStart.Y is the vertical change the transform gave the start. The
            // same change is applied to the end's original Y.
            pEnd.Y = pEndUnTipped.Y - (pStartUnTipped.Y - pStart.Y);

            return CatenaryRaw(pSmoothness, pSegments, pStart, pEnd, pMidspanDeflection, pConductorDiameter);
        }

        /// <summary>
        /// Same sag tube as StreetlightArm but with no pole transform on its positions, so callers
        /// pass points that are already placed. CatenaryTipped and DripLoopOnSpan both end here.
        /// </summary>
        public MeshGeometry3D CatenaryRaw(int pSmoothness, int pSegments, Point3D pStart, Point3D pEnd, double pMidspanDeflection, double pConductorDiameter)
        {
            double pStartElevation = pStart.Y;
            double pEndElevation = pEnd.Y;
            double pLength = Math.Sqrt(Math.Pow(pStart.X - pEnd.X, 2) + Math.Pow(pStart.Z - pEnd.Z, 2));

            if (pLength == 0)
                throw new Exception("Invalid span with length of zero.");

            MeshGeometry3D mesh = new MeshGeometry3D();

            OBRAVO3DPointYaw rot = new OBRAVO3DPointYaw(Geo.GenAngle(pStart.X, pStart.Z, pEnd.X, pEnd.Z));

            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = topAngle - bottomAngle;

            int step = 0;
            for (double cpt = -pLength / 2; cpt <= pLength / 2 + 0.001; cpt += pLength / pSegments)
            {
                double angle = Math.Cosh((cpt / (pLength / 2)) * Math.PI);
                double c_d = ((angle - bottomAngle) / deltaAngle);
                c_d = (1 - c_d) * pMidspanDeflection;

                double pStartingY = pStartElevation - c_d;
                double zOffset = 0;

                double deltaY = (pStartElevation - pEndElevation) * ((double)step / (double)pSegments);

                for (int segmentPoint = 0; segmentPoint < pSmoothness; segmentPoint++)
                {
                    double sinTheta = Math.Sin((Math.PI * 2.0f) / pSmoothness * segmentPoint);
                    double cosTheta = Math.Cos((Math.PI * 2.0f) / pSmoothness * segmentPoint);

                    double x = sinTheta * (pConductorDiameter / 2f);
                    double y = cosTheta * (pConductorDiameter / 2f);

                    x += zOffset;
                    y += pStartingY;
                    y -= deltaY;

                    double z = cpt + pLength / 2.0f;

                    // With no pole transform, only the yaw and the start's X/Z offset place each
                    // vertex.
                    Point3D point = rot.RotatedPoint(x, y, z);
                    point.X += pStart.X;
                    point.Z += pStart.Z;

                    mesh.Positions.Add(point);
                }

                if (step > 0)
                {
                    int baseIdx = (step - 1) * pSmoothness;
                    for (int pt = 0; pt < pSmoothness; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                        mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        if (pt == pSmoothness - 1)
                        {
                            mesh.TriangleIndices.Add(baseIdx + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx);
                            mesh.TriangleIndices.Add(baseIdx + (pSmoothness - 1));
                        }
                        else
                        {
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness + 1);
                            mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        }
                    }
                }

                step++;
            }
            return mesh;
        }

        /// <summary>
        /// Builds a short nine-sided closed tube hung just below a span at pJunctionOffset from its
        /// start, using the same sag profile as CatenaryRaw. It has only two rings, at the offset
        /// and at the offset plus pJunctionLength, with fan caps on both.
        /// </summary>
        public MeshGeometry3D JunctionBoxOnSpan(int pSmoothness, int pSegments, Point3D pStartUnTipped, Point3D pEndUnTipped, double pMidspanDeflection, double pConductorDiameter, double pJunctionOffset, double pJunctionLength, double pJunctionDiameter)
        {
            Point3D pStart = cPoleTansformationGroup.Transform(pStartUnTipped);
            Point3D pEnd = cPoleTansformationGroup.Transform(pEndUnTipped);

            pEnd.Y = pEndUnTipped.Y - (pStartUnTipped.Y - pStart.Y);

            double pStartElevation = pStart.Y;
            double pEndElevation = pEnd.Y;
            double pLength = Math.Sqrt(Math.Pow(pStart.X - pEnd.X, 2) + Math.Pow(pStart.Z - pEnd.Z, 2));

            if (pLength == 0)
                throw new Exception("Invalid span with length of zero.");

            // The slope between the span ends times the distance to the box's middle. For example,
            // a drop of 20 over 200 with offset 20 and length 10 gives -20/200 × 25 = -2.5.
            double junctionBoxVerticalCompensation = (pEnd.Y - pStart.Y) / pLength * (pJunctionOffset + pJunctionLength / 2.0f);

            MeshGeometry3D mesh = new MeshGeometry3D();

            OBRAVO3DPointYaw rot = new OBRAVO3DPointYaw(Geo.GenAngle(pStart.X, pStart.Z, pEnd.X, pEnd.Z));

            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = topAngle - bottomAngle;

            // The sine of the slope angle from the support to midspan, using twice the deflection
            // over the length. It is used below to tilt each ring against the span.
            double angleOfSlopeAverage = Math.Sin(Math.Atan(pMidspanDeflection / (pLength / 2.0f)));

            int step = 0;
            for (step = 0; step < 2; step++)
            {
                // The side count is overridden to 9, whatever pSmoothness was passed in, so the
                // index math below assumes 18 positions.
                pSmoothness = 9;
                double cpt = -pLength / 2.0f + pJunctionOffset;
                if (step > 0)
                    cpt += pJunctionLength;

                double angle = Math.Cosh((cpt / (pLength / 2)) * Math.PI);
                double c_d = ((angle - bottomAngle) / deltaAngle);
                c_d = (1 - c_d) * pMidspanDeflection;

                double pStartingY = pStartElevation - c_d;
                double zOffset = 0;

                // With step 0 or 1 this is zero for the first ring and one pSegments-th of the
                // start-to-end drop for the second.
                double deltaY = (pStartElevation - pEndElevation) * ((double)step / (double)pSegments);

                for (int segmentPoint = 0; segmentPoint < pSmoothness; segmentPoint++)
                {
                    double sinTheta = Math.Sin((Math.PI * 2.0f) / pSmoothness * segmentPoint);
                    double cosTheta = Math.Cos((Math.PI * 2.0f) / pSmoothness * segmentPoint);

                    double x = sinTheta * (pJunctionDiameter / 2f);
                    double y = cosTheta * (pJunctionDiameter / 2f);
                    // Ring points further down (lower y) get a larger Z shift, (r - y) × sine. The
                    // top point (y = r) is not shifted, so the ring leans with the sag.
                    double yangleCorrection = ((pJunctionDiameter / 2.0f) - y) * angleOfSlopeAverage;

                    x += zOffset;
                    y += pStartingY;
                    y -= deltaY;
                    // Drops the ring so its top edge touches the bottom of the conductor: half the
                    // box diameter plus half the conductor diameter.
                    y -= (pJunctionDiameter / 2.0f) + (pConductorDiameter / 2f);
                    y += junctionBoxVerticalCompensation;

                    double z = cpt + pLength / 2.0f;

                    z -= yangleCorrection;

                    Point3D point = rot.RotatedPoint(x, y, z);
                    point.X += pStart.X;
                    point.Z += pStart.Z;

                    mesh.Positions.Add(point);
                }

                // The first ring (indices 0-8) gets a fan from its vertex 0: 7 triangles for 9
                // sides.
                if (step == 0)
                {
                    int baseIdx = mesh.Positions.Count - pSmoothness;
                    for (int pt = 1; pt < pSmoothness - 1; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx);
                        mesh.TriangleIndices.Add(baseIdx + (pt + 0));
                        mesh.TriangleIndices.Add(baseIdx + (pt + 1));
                    }
                }
                else
                {
                    // The second ring's fan is wound in reverse so the two caps face opposite
                    // ways.
                    int baseIdx = mesh.Positions.Count - pSmoothness;
                    for (int pt = 1; pt < pSmoothness - 1; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + (pt + 1));
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx);
                    }

                    // baseIdx goes back to 0 so the wall joins ring 0 (0-8) to ring 1 (9-17).
                    baseIdx = mesh.Positions.Count - (pSmoothness * 2);
                    for (int pt = 0; pt < pSmoothness; pt++)
                    {
                        mesh.TriangleIndices.Add(baseIdx + pt);
                        mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                        mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        if (pt == pSmoothness - 1)
                        {
                            mesh.TriangleIndices.Add(baseIdx + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx);
                            mesh.TriangleIndices.Add(baseIdx + (pSmoothness - 1));
                        }
                        else
                        {
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness);
                            mesh.TriangleIndices.Add(baseIdx + pt + pSmoothness + 1);
                            mesh.TriangleIndices.Add(baseIdx + pt + 1);
                        }
                    }
                }
            }

            return mesh;
        }

        /// <summary>
        /// Finds two points on the span's sag curve at pDripLoopOffset and pDripLoopOffset +
        /// pDripLoopLength from the first support. It then hangs a separate nine-sided,
        /// eight-segment sag tube between them, using pDripLoopHeight as its deflection.
        /// </summary>
        public MeshGeometry3D DripLoopOnSpan(Point3D pSpanStartUnTipped, Point3D pSpanEndUnTipped, int pSpanSegments, double pMidspanDeflection, double pConductorDiameter, double pDripLoopOffset, double pDripLoopLength, double pDripLoopHeight)
        {
            Point3D pStart = cPoleTansformationGroup.Transform(pSpanStartUnTipped);
            Point3D pEnd = cPoleTansformationGroup.Transform(pSpanEndUnTipped);

            pEnd.Y = pSpanEndUnTipped.Y - (pSpanStartUnTipped.Y - pStart.Y);

            double pStartElevation = pStart.Y;
            double pEndElevation = pEnd.Y;
            double pLength = Math.Sqrt(Math.Pow(pStart.X - pEnd.X, 2) + Math.Pow(pStart.Z - pEnd.Z, 2));

            if (pLength == 0)
                throw new Exception("Invalid span with length of zero.");

            double junctionBoxVerticalCompensation = (pEnd.Y - pStart.Y) / pLength * (pDripLoopLength / 2.0f);

            MeshGeometry3D mesh = new MeshGeometry3D();

            OBRAVO3DPointYaw rot = new OBRAVO3DPointYaw(Geo.GenAngle(pStart.X, pStart.Z, pEnd.X, pEnd.Z));

            double topAngle = Math.Cosh(Math.PI);
            double bottomAngle = Math.Cosh(0);
            double deltaAngle = topAngle - bottomAngle;

            double angleOfSlopeAverage = Math.Sin(Math.Atan(pMidspanDeflection / (pLength / 2.0f)));
            Point3D[] p = new Point3D[2];

            int step = 0;
            for (step = 0; step < 2; step++)
            {
                // Both points use the same sag formula as CatenaryRaw, measured from the span's
                // first support.
                double cpt = -pLength / 2.0f + pDripLoopOffset;
                if (step > 0)
                    cpt += pDripLoopLength;

                double angle = Math.Cosh((cpt / (pLength / 2)) * Math.PI);
                double c_d = ((angle - bottomAngle) / deltaAngle);
                c_d = (1 - c_d) * pMidspanDeflection;

                double pStartingY = pStartElevation - c_d;
                double zOffset = 0;

                double deltaY = (pStartElevation - pEndElevation) * ((double)step / (double)pSpanSegments);

                // Only the centerline point is placed here, with no ring. Its height is the start
                // elevation minus the sag at that position.
                Point3D point = rot.RotatedPoint(zOffset, pStartingY, cpt + pLength / 2.0f);
                point.X += pStart.X;
                point.Z += pStart.Z;

                if (step == 0)
                {
                    p[0].X = point.X;
                    p[0].Y = point.Y;
                    p[0].Z = point.Z;
                }
                else
                {
                    p[1].X = point.X;
                    p[1].Y = point.Y;
                    p[1].Z = point.Z;
                }
            }

            // CatenaryRaw adds no pole transform, which fits here because the end points came from
            // the already transformed span ends.
            return CatenaryRaw(9, 8, p[0], p[1], pDripLoopHeight, pConductorDiameter);
        }

        /// <summary>
        /// Builds a flat rectangle textured with the text, centered on the pole-transformed point
        /// and spanned by the two direction vectors. With pDoubleSided a second copy is added with
        /// reversed winding and mirrored U, so the text reads correctly from behind.
        /// </summary>
        public GeometryModel3D TextLabel(string pText, System.Windows.Media.Brush pBrush, bool pDoubleSided, double pHeight, Point3D pCenterOfText, Vector3D pHorizontalDirectionVector, Vector3D pVerticalDirectionVector, double pOverrideY)
        {
            Point3D centerOfText = this.cPoleTansformationGroup.Transform(pCenterOfText);
            // Only values above 0 replace Y. A value of 0 or below keeps the transformed height.
            if (pOverrideY > 0)
                centerOfText.Y = pOverrideY;

            System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock(new System.Windows.Documents.Run(pText));
            tb.Foreground = pBrush;
            tb.FontFamily = new System.Windows.Media.FontFamily("Arial");

            DiffuseMaterial brush = new DiffuseMaterial();
            brush.Brush = new System.Windows.Media.VisualBrush(tb);

            // The width estimate is half the height per character. For example, "ABCD" at height
            // 10 gives width 20.
            double textWidth = pText.Length * pHeight / 2.0f;

            // p1 is bottom-left, p2 top-left, p3 bottom-right and p4 top-right, relative to the
            // direction vectors. The vectors are used as given, so their length scales the quad.
            Point3D p1 = centerOfText - ((textWidth / 2.0f) * pHorizontalDirectionVector) - ((pHeight / 2.0f) * pVerticalDirectionVector);
            Point3D p2 = p1 + (pVerticalDirectionVector * 1.0f * pHeight);
            Point3D p3 = p1 + (pHorizontalDirectionVector * textWidth);
            Point3D p4 = p1 + (pVerticalDirectionVector * 1.0f * pHeight) + (pHorizontalDirectionVector * textWidth);

            MeshGeometry3D textMesh = new MeshGeometry3D();
            textMesh.Positions = new Point3DCollection();

            textMesh.Positions.Add(p1);
            textMesh.Positions.Add(p2);
            textMesh.Positions.Add(p3);
            textMesh.Positions.Add(p4);

            if (pDoubleSided)
            {
                textMesh.Positions.Add(p1);
                textMesh.Positions.Add(p2);
                textMesh.Positions.Add(p3);
                textMesh.Positions.Add(p4);
            }

            // The front triangles are p1-p4-p2 and p1-p3-p4.
            textMesh.TriangleIndices.Add(0);
            textMesh.TriangleIndices.Add(3);
            textMesh.TriangleIndices.Add(1);

            textMesh.TriangleIndices.Add(0);
            textMesh.TriangleIndices.Add(2);
            textMesh.TriangleIndices.Add(3);

            // Back triangles p1-p2-p4 and p1-p4-p3 reverse the winding of the front ones, on the
            // duplicate vertices 4-7.
            if (pDoubleSided)
            {
                textMesh.TriangleIndices.Add(4);
                textMesh.TriangleIndices.Add(5);
                textMesh.TriangleIndices.Add(7);

                textMesh.TriangleIndices.Add(4);
                textMesh.TriangleIndices.Add(7);
                textMesh.TriangleIndices.Add(6);
            }

            // V = 1 is the bottom of the brush image, so p1 (bottom-left) takes (0,1) and p2
            // (top-left) takes (0,0).
            textMesh.TextureCoordinates.Add(new System.Windows.Point(0, 1));
            textMesh.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            textMesh.TextureCoordinates.Add(new System.Windows.Point(1, 1));
            textMesh.TextureCoordinates.Add(new System.Windows.Point(1, 0));

            if (pDoubleSided)
            {
                // U is mirrored for the back copy (p1 → 1, p3 → 0), so seen from behind the text
                // is not reversed.
                textMesh.TextureCoordinates.Add(new System.Windows.Point(1, 1));
                textMesh.TextureCoordinates.Add(new System.Windows.Point(1, 0));
                textMesh.TextureCoordinates.Add(new System.Windows.Point(0, 1));
                textMesh.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            }

            return new GeometryModel3D(textMesh, brush);
        }

        /// <summary>
        /// Places a point in a fitting's own frame and then around the pole. It applies the
        /// optional roll, pitch and yaw about the fitting center, then the horizontal (Z) and
        /// vertical (Y) offsets, then a yaw about the pole axis.
        /// </summary>
        public class PPLObjectRotation
        {
            /// <summary>
            /// The three center rotations stay null when their angle is zero. ConvertCoordinate
            /// skips null ones, so only the pole yaw is always present.
            /// </summary>
            private OBRAVO3DPointPitch pitchAboutCenter;
            private OBRAVO3DPointRoll rollAboutCenter;
            private OBRAVO3DPointYaw yawAboutPole;
            private OBRAVO3DPointYaw yawAboutCenter;
            private double cHorizontalOffset;
            private double cVerticalOffset;

            /// <summary>
            /// Sets only the offsets and the pole yaw. The center rotations stay null and are
            /// skipped.
            /// </summary>
            public PPLObjectRotation(double pHorizontalOffset, double pRotation, double pVerticalOffset)
            {
                yawAboutPole = new OBRAVO3DPointYaw(pRotation);
                cHorizontalOffset = pHorizontalOffset;
                cVerticalOffset = pVerticalOffset;
            }

            /// <summary>
            /// The roll argument comes before pitch in this parameter list, and each center
            /// rotation is created only for a nonzero angle.
            /// </summary>
            public PPLObjectRotation(double pHorizontalOffset, double pYawAboutPole, double pVerticalOffset, double pRollAboutCenter, double pPitchAboutCenter, double pYawAboutCenter)
            {
                if (pRollAboutCenter != 0)
                    rollAboutCenter = new OBRAVO3DPointRoll(pRollAboutCenter);

                yawAboutPole = new OBRAVO3DPointYaw(pYawAboutPole);

                if (pPitchAboutCenter != 0)
                    pitchAboutCenter = new OBRAVO3DPointPitch(pPitchAboutCenter);

                if (pYawAboutCenter != 0)
                    yawAboutCenter = new OBRAVO3DPointYaw(pYawAboutCenter);

                cHorizontalOffset = pHorizontalOffset;
                cVerticalOffset = pVerticalOffset;
            }

            /// <summary>
            /// The order of steps matters. Center rotations act before the offset moves the point
            /// away from the origin, so they turn the fitting in place. The pole yaw comes last, so
            /// it swings the whole offset fitting around the pole axis.
            /// </summary>
            public Point3D ConvertCoordinate(Point3D pPoint)
            {
                Point3D p = new Point3D(pPoint.X, pPoint.Y, pPoint.Z);

                // Roll is applied first, then pitch, then yaw about the center.
                if (rollAboutCenter != null)
                    p = rollAboutCenter.RotatedPoint(p);

                if (pitchAboutCenter != null)
                    p = pitchAboutCenter.RotatedPoint(p);

                if (yawAboutCenter != null)
                    p = yawAboutCenter.RotatedPoint(p);

                // The horizontal offset is along local Z, before the pole yaw decides its final
                // direction.
                p.Z += cHorizontalOffset;
                p.Y += cVerticalOffset;

                // Turns the offset point around the pole axis.
                p = yawAboutPole.RotatedPoint(p);

                return p;
            }
        }
    }
}
