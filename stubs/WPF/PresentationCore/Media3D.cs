// Run-time stand-in of WPF's 3D scene types (System.Windows.Media.Media3D) for Mono, which has no WPF:
// the points, vectors and transforms do their maths for real; cameras, lights, materials, meshes and
// models are plain holders of what the program puts into them. Nothing here renders.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Media.Media3D
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public void Offset(double offsetX, double offsetY, double offsetZ) { X += offsetX; Y += offsetY; Z += offsetZ; }
        public static Point3D operator +(Point3D point, Vector3D vector) => new Point3D(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        public static Point3D operator -(Point3D point, Vector3D vector) => new Point3D(point.X - vector.X, point.Y - vector.Y, point.Z - vector.Z);
        public static Vector3D operator -(Point3D point1, Point3D point2) => new Vector3D(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        /// <summary>
        /// This always writes invariant numbers joined by commas. WPF formats in the current
        /// culture and switches the separator to ";" where the decimal mark is a comma.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
    }

    public struct Vector3D
    {
        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public void Normalize() { double l = Length; X /= l; Y /= l; Z /= l; }
        public static Point3D Add(Vector3D vector, Point3D point) => point + vector;
        public static Vector3D Divide(Vector3D vector, double scalar) => vector * (1 / scalar);
        public static Vector3D Multiply(double scalar, Vector3D vector) => vector * scalar;
        public static Vector3D operator +(Vector3D vector1, Vector3D vector2) => new Vector3D(vector1.X + vector2.X, vector1.Y + vector2.Y, vector1.Z + vector2.Z);
        public static Vector3D operator *(Vector3D vector, double scalar) => new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        public static Vector3D operator *(double scalar, Vector3D vector) => vector * scalar;
        public static Vector3D CrossProduct(Vector3D a, Vector3D b) => new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
    }

    public struct Size3D
    {
        public Size3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public sealed class Point3DCollection : Collection<Point3D>
    {
        public new void Add(Point3D value) => base.Add(value);
        public new int IndexOf(Point3D value) => base.IndexOf(value);
        public new int Count => base.Count;
        public new Point3D this[int index] { get => base[index]; set => base[index] = value; }
    }

    public abstract class Transform3D
    {
        /// <summary>Maps a point (translation applied) or a vector (translation left out).</summary>
        internal abstract Vector3D Map(Vector3D value, bool isPoint);
        public Point3D Transform(Point3D point) { Vector3D v = Map(new Vector3D(point.X, point.Y, point.Z), true); return new Point3D(v.X, v.Y, v.Z); }
        public Vector3D Transform(Vector3D vector) => Map(vector, false);
    }

    public sealed class TranslateTransform3D : Transform3D
    {
        public TranslateTransform3D() { }
        public TranslateTransform3D(double offsetX, double offsetY, double offsetZ) { OffsetX = offsetX; OffsetY = offsetY; OffsetZ = offsetZ; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }
        internal override Vector3D Map(Vector3D value, bool isPoint) => isPoint ? new Vector3D(value.X + OffsetX, value.Y + OffsetY, value.Z + OffsetZ) : value;
    }

    public abstract class Rotation3D
    {
        internal abstract Vector3D Rotate(Vector3D value);
    }

    public sealed class AxisAngleRotation3D : Rotation3D
    {
        public AxisAngleRotation3D() { Axis = new Vector3D(0, 1, 0); }
        public AxisAngleRotation3D(Vector3D axis, double angle) { Axis = axis; Angle = angle; }
        public Vector3D Axis { get; set; }
        /// <summary>Degrees, counterclockwise about the axis (right-hand rule).</summary>
        public double Angle { get; set; }
        internal override Vector3D Rotate(Vector3D v)
        {
            // Rodrigues: v cos + (k x v) sin + k (k . v)(1 - cos), k the unit axis.
            Vector3D k = Axis;
            if (k.Length == 0) return v;
            k.Normalize();
            double a = Angle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            double dot = k.X * v.X + k.Y * v.Y + k.Z * v.Z;
            return v * c + Vector3D.CrossProduct(k, v) * s + k * (dot * (1 - c));
        }
    }

    public sealed class RotateTransform3D : Transform3D
    {
        public RotateTransform3D() { }
        public RotateTransform3D(Rotation3D rotation) { Rotation = rotation; }
        public RotateTransform3D(Rotation3D rotation, Point3D center) { Rotation = rotation; CenterX = center.X; CenterY = center.Y; CenterZ = center.Z; }
        public Rotation3D Rotation { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double CenterZ { get; set; }
        internal override Vector3D Map(Vector3D value, bool isPoint)
        {
            if (Rotation == null) return value;
            if (!isPoint) return Rotation.Rotate(value);
            Vector3D center = new Vector3D(CenterX, CenterY, CenterZ);
            Vector3D r = Rotation.Rotate(new Vector3D(value.X - CenterX, value.Y - CenterY, value.Z - CenterZ));
            return r + center;
        }
    }

    public sealed class Transform3DCollection : Collection<Transform3D>
    {
        public new void Add(Transform3D value) => base.Add(value);
    }

    /// <summary>Applies its children in order, the first child first.</summary>
    public sealed class Transform3DGroup : Transform3D
    {
        public Transform3DCollection Children { get; set; } = new Transform3DCollection();
        internal override Vector3D Map(Vector3D value, bool isPoint)
        {
            foreach (Transform3D t in Children) value = t.Map(value, isPoint);
            return value;
        }
    }

    public abstract class Camera
    {
        public Transform3D Transform { get; set; }
    }

    public abstract class ProjectionCamera : Camera
    {
        public Point3D Position { get; set; }
        public Vector3D LookDirection { get; set; } = new Vector3D(0, 0, -1);
        public Vector3D UpDirection { get; set; } = new Vector3D(0, 1, 0);
    }

    public sealed class PerspectiveCamera : ProjectionCamera
    {
        public PerspectiveCamera() { }
        public PerspectiveCamera(Point3D position, Vector3D lookDirection, Vector3D upDirection, double fieldOfView)
        { Position = position; LookDirection = lookDirection; UpDirection = upDirection; FieldOfView = fieldOfView; }
        public double FieldOfView { get; set; } = 45;
    }

    public sealed class OrthographicCamera : ProjectionCamera
    {
        public OrthographicCamera() { }
        public OrthographicCamera(Point3D position, Vector3D lookDirection, Vector3D upDirection, double width)
        { Position = position; LookDirection = lookDirection; UpDirection = upDirection; Width = width; }
        public double Width { get; set; } = 2;
    }

    public abstract class Model3D { }

    public sealed class Model3DCollection : Collection<Model3D>
    {
        public new void Add(Model3D value) => base.Add(value);
        public new bool Remove(Model3D value) => base.Remove(value);
        public new Enumerator GetEnumerator() => new Enumerator(this);

        /// <summary>
        /// Unlike WPF's enumerator, this one does not check for changes: adding or removing a model
        /// while looping goes unnoticed here, where WPF throws.
        /// </summary>
        public struct Enumerator : IEnumerator<Model3D>
        {
            private readonly Model3DCollection list;
            private int index;
            internal Enumerator(Model3DCollection list) { this.list = list; index = -1; }
            public Model3D Current => list[index];
            object System.Collections.IEnumerator.Current => Current;
            public bool MoveNext() => ++index < list.Count;
            public void Reset() => index = -1;
            public void Dispose() { }
        }
    }

    public sealed class Model3DGroup : Model3D
    {
        public Model3DCollection Children { get; set; } = new Model3DCollection();
    }

    public abstract class Geometry3D { }

    public sealed class MeshGeometry3D : Geometry3D
    {
        public Point3DCollection Positions { get; set; } = new Point3DCollection();
        public Int32Collection TriangleIndices { get; set; } = new Int32Collection();
        public PointCollection TextureCoordinates { get; set; } = new PointCollection();
    }

    public abstract class Material { }

    public sealed class DiffuseMaterial : Material
    {
        public DiffuseMaterial() { }
        public DiffuseMaterial(Brush brush) { Brush = brush; }
        public Brush Brush { get; set; }
    }

    public sealed class GeometryModel3D : Model3D
    {
        public GeometryModel3D() { }
        public GeometryModel3D(Geometry3D geometry, Material material) { Geometry = geometry; Material = material; }
        public Geometry3D Geometry { get; set; }
        public Material Material { get; set; }
    }

    public abstract class Light : Model3D
    {
        public Color Color { get; set; }
    }

    public sealed class AmbientLight : Light
    {
        public AmbientLight() { }
        public AmbientLight(Color ambientColor) { Color = ambientColor; }
    }

    public sealed class DirectionalLight : Light
    {
        public DirectionalLight() { }
        public DirectionalLight(Color diffuseColor, Vector3D direction) { Color = diffuseColor; Direction = direction; }
        public Vector3D Direction { get; set; }
    }

    public abstract class Visual3D { }

    public class ModelVisual3D : Visual3D
    {
        public Model3D Content { get; set; }
    }

    public sealed class Visual3DCollection : Collection<Visual3D>
    {
        public new void Add(Visual3D value) => base.Add(value);
        public new void Clear() => base.Clear();
        public new int Count => base.Count;
        public new Visual3D this[int index] { get => base[index]; set => base[index] = value; }
    }

    public sealed class RayHitTestParameters : HitTestParameters
    {
        /// <summary>
        /// The origin and direction are dropped here, while WPF keeps them for the hit test, so
        /// nothing can be hit-tested through this stub.
        /// </summary>
        public RayHitTestParameters(Point3D origin, Vector3D direction) { }
    }

    public abstract class RayHitTestResult : HitTestResult
    {
        public abstract Point3D PointHit { get; }
        public abstract Model3D ModelHit { get; }
    }

    public abstract class RayMeshGeometry3DHitTestResult : RayHitTestResult { }
}
