using System;
using Sketch.Sys;

namespace Jalterel.SketchCam.Shared
{
    /// <summary>
    /// A rotation as a unit quaternion, built from an angle in radians about an axis (the SketchCam renderer
    /// combines its pitch, yaw and roll with *) and turned into the renderer's world matrix with Matrix()
    /// (column vectors, as Mat4.Transform uses them).
    /// </summary>
    public class Quaternion
    {
        public double W { get; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>The rotation by angle (radians) about the axis (x, y, z), which need not be of unit length.</summary>
        public Quaternion(double angle, double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            double s = length == 0 ? 0 : Math.Sin(angle / 2) / length;
            W = Math.Cos(angle / 2);
            X = x * s;
            Y = y * s;
            Z = z * s;
        }

        private Quaternion(double w, double x, double y, double z, bool components)
        {
            W = w;
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>The rotation b, then a (Hamilton product).</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z,
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
                a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
                true);
        }

        /// <summary>The rotation matrix of this quaternion.</summary>
        public Mat4 Matrix()
        {
            var m = new Mat4();
            m[0, 0] = 1 - 2 * (Y * Y + Z * Z);
            m[0, 1] = 2 * (X * Y - W * Z);
            m[0, 2] = 2 * (X * Z + W * Y);
            m[1, 0] = 2 * (X * Y + W * Z);
            m[1, 1] = 1 - 2 * (X * X + Z * Z);
            m[1, 2] = 2 * (Y * Z - W * X);
            m[2, 0] = 2 * (X * Z - W * Y);
            m[2, 1] = 2 * (Y * Z + W * X);
            m[2, 2] = 1 - 2 * (X * X + Y * Y);
            return m;
        }
    }
}
