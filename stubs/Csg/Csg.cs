// Replaces the outside library Csg (namespace Csg): Vector3D and Matrix4x4 as
// src/ProjectComposer.ArrangeAndConvert.cs and src/ProjectComposer.RecipesAndSliceExport.cs use them. Vec is the internal point
// type of the BSP boolean in Bsp.cs.
using System;

namespace Csg
{
    /// <summary>A point or a triple of values (offset, rotation in degrees, scale).</summary>
    public class Vector3D
    {
        internal readonly double X, Y, Z;

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// A 4x4 transform in row-major order that maps column vectors: p' = M p.
    /// </summary>
    public class Matrix4x4
    {
        internal readonly double[] M = new double[16];

        internal static Matrix4x4 Identity()
        {
            Matrix4x4 r = new Matrix4x4();
            r.M[0] = r.M[5] = r.M[10] = r.M[15] = 1;
            return r;
        }

        internal static Matrix4x4 Translation(double x, double y, double z)
        {
            Matrix4x4 r = Identity();
            r.M[3] = x;
            r.M[7] = y;
            r.M[11] = z;
            return r;
        }

        internal static Matrix4x4 Scale(double x, double y, double z)
        {
            Matrix4x4 r = Identity();
            r.M[0] = x;
            r.M[5] = y;
            r.M[10] = z;
            return r;
        }

        /// <summary>Right-handed rotation by degrees about axis 0 (X), 1 (Y) or 2 (Z).</summary>
        internal static Matrix4x4 Rotation(int axis, double degrees)
        {
            double a = degrees * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a);
            Matrix4x4 r = Identity();
            int i = (axis + 1) % 3, j = (axis + 2) % 3;
            r.M[i * 4 + i] = c;
            r.M[i * 4 + j] = -s;
            r.M[j * 4 + i] = s;
            r.M[j * 4 + j] = c;
            return r;
        }

        internal static Matrix4x4 Multiply(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 r = new Matrix4x4();
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += a.M[row * 4 + k] * b.M[k * 4 + col];
                    r.M[row * 4 + col] = sum;
                }
            return r;
        }

        internal Vec Transform(Vec p)
        {
            return new Vec(
                M[0] * p.X + M[1] * p.Y + M[2] * p.Z + M[3],
                M[4] * p.X + M[5] * p.Y + M[6] * p.Z + M[7],
                M[8] * p.X + M[9] * p.Y + M[10] * p.Z + M[11]);
        }

        /// <summary>Determinant of the 3x3 part; below zero the transform mirrors.</summary>
        internal double Determinant3()
        {
            return M[0] * (M[5] * M[10] - M[6] * M[9])
                 - M[1] * (M[4] * M[10] - M[6] * M[8])
                 + M[2] * (M[4] * M[9] - M[5] * M[8]);
        }
    }

    internal struct Vec
    {
        public readonly double X, Y, Z;

        public Vec(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vec operator +(Vec a, Vec b) { return new Vec(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vec operator -(Vec a, Vec b) { return new Vec(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vec operator -(Vec a) { return new Vec(-a.X, -a.Y, -a.Z); }
        public static Vec operator *(Vec a, double t) { return new Vec(a.X * t, a.Y * t, a.Z * t); }
        public double Dot(Vec b) { return X * b.X + Y * b.Y + Z * b.Z; }
        public Vec Cross(Vec b) { return new Vec(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X); }
        public double Length() { return Math.Sqrt(Dot(this)); }
        public Vec Unit() { return this * (1.0 / Length()); }
        public Vec Lerp(Vec b, double t) { return this + (b - this) * t; }
    }
}
