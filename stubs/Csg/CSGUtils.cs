// Replaces the outside library CSGLib (class CSGUtils) as src/ProjectComposer.ArrangeAndConvert.cs and
// src/ProjectComposer.RecipesAndSliceExport.cs call it: STL files are read (binary or ASCII), placed by a matrix,
// mirrored, split or combined by the BSP boolean in Bsp.cs, and written as binary STL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Csg;

namespace CSGLib
{
    public static class CSGUtils
    {
        /// <summary>
        /// The placement of a mesh as the program draws it: scaled, then rotated about X, Y and Z
        /// (degrees) around the centre of its own bounds min..max, then moved by offset.
        /// </summary>
        public static Matrix4x4 GetMatrix4X4(Vector3D min, Vector3D max, Vector3D offset, Vector3D rotation, Vector3D scale)
        {
            double cx = (min.X + max.X) / 2, cy = (min.Y + max.Y) / 2, cz = (min.Z + max.Z) / 2;
            Matrix4x4 m = Matrix4x4.Translation(cx + offset.X, cy + offset.Y, cz + offset.Z);
            m = Matrix4x4.Multiply(m, Matrix4x4.Rotation(2, rotation.Z));
            m = Matrix4x4.Multiply(m, Matrix4x4.Rotation(1, rotation.Y));
            m = Matrix4x4.Multiply(m, Matrix4x4.Rotation(0, rotation.X));
            m = Matrix4x4.Multiply(m, Matrix4x4.Scale(scale.X, scale.Y, scale.Z));
            return Matrix4x4.Multiply(m, Matrix4x4.Translation(-cx, -cy, -cz));
        }

        /// <summary>Writes the placed mesh. False when the input has no triangles.</summary>
        public static bool Transfom(string filename, Matrix4x4 matrix, string outputFilename)
        {
            List<Vec[]> tris = Load(filename, matrix);
            if (tris.Count == 0) return false;
            WriteStl(outputFilename, tris);
            return true;
        }

        /// <summary>
        /// Mirrors the placed mesh across the plane through the centre of its bounds that is
        /// normal to axis "X", "Y" or "Z", so it stays where it was. False for another axis.
        /// </summary>
        public static bool Mirror(string filename, Matrix4x4 matrix, string axis, string outputFilename)
        {
            int a = AxisIndex(axis);
            List<Vec[]> tris = Load(filename, matrix);
            if (a < 0 || tris.Count == 0) return false;
            Vec lo, hi;
            Bounds(tris, out lo, out hi);
            Vec c = (lo + hi) * 0.5;
            Matrix4x4 flip = Matrix4x4.Identity();
            flip.M[a * 5] = -1;
            flip.M[a * 4 + 3] = 2 * Coordinate(c, a);
            List<Vec[]> result = new List<Vec[]>();
            foreach (Vec[] t in tris)
                result.Add(new Vec[] { flip.Transform(t[0]), flip.Transform(t[2]), flip.Transform(t[1]) });
            WriteStl(outputFilename, result);
            return true;
        }

        /// <summary>
        /// Cuts the placed mesh in two along a plane. The plane is normal to transAxis and goes
        /// through the centre of the placed bounds moved by offset along that axis; then it is
        /// turned by angle degrees about rotateAxis through that point. The part behind the plane
        /// goes to outputFilename1, the part in front to outputFilename2; both are closed. False
        /// when an axis is not "X", "Y" or "Z" (rotateAxis is not read for angle 0) or when the
        /// plane misses the mesh.
        /// </summary>
        public static bool Split(string filename, Matrix4x4 matrix, string transAxis, double offset, string rotateAxis, double angle,
            string outputFilename1, string outputFilename2)
        {
            int a = AxisIndex(transAxis);
            int r = angle == 0 ? 0 : AxisIndex(rotateAxis);
            List<Vec[]> tris = Load(filename, matrix);
            if (a < 0 || r < 0 || tris.Count == 0) return false;
            Vec lo, hi;
            Bounds(tris, out lo, out hi);
            Vec axis = Unit(a);
            Vec p0 = (lo + hi) * 0.5 + axis * offset;
            Vec n = Matrix4x4.Rotation(r, angle).Transform(axis);

            // A box that fills the half-space behind the plane as far as the mesh reaches.
            double size = (hi - lo).Length() + Math.Abs(offset) + 1;
            Vec u = (Math.Abs(n.X) < 0.9 ? Unit(0) : Unit(1)).Cross(n).Unit();
            Vec v = n.Cross(u);
            Vec o = p0 - u * size - v * size - n * (2 * size);
            List<Poly> box = Box(o, u * (2 * size), v * (2 * size), n * (2 * size));

            List<Poly> mesh = ToPolys(tris);
            List<Poly> behind = BspNode.Intersect(mesh, box);
            List<Poly> inFront = BspNode.Subtract(mesh, box);
            if (behind.Count == 0 || inFront.Count == 0) return false;
            WriteStl(outputFilename1, BspNode.Triangles(behind));
            WriteStl(outputFilename2, BspNode.Triangles(inFront));
            return true;
        }

        public static bool Union(string filename1, Matrix4x4 matrix1, string filename2, Matrix4x4 matrix2, string outputFilename)
        {
            return Combine(filename1, matrix1, filename2, matrix2, outputFilename, BspNode.Union);
        }

        /// <summary>The first placed mesh minus the second.</summary>
        public static bool Subtract(string filename1, Matrix4x4 matrix1, string filename2, Matrix4x4 matrix2, string outputFilename)
        {
            return Combine(filename1, matrix1, filename2, matrix2, outputFilename, BspNode.Subtract);
        }

        public static bool Intersection(string filename1, Matrix4x4 matrix1, string filename2, Matrix4x4 matrix2, string outputFilename)
        {
            return Combine(filename1, matrix1, filename2, matrix2, outputFilename, BspNode.Intersect);
        }

        /// <summary>False, and no file written, when an input is empty or the result is.</summary>
        static bool Combine(string filename1, Matrix4x4 matrix1, string filename2, Matrix4x4 matrix2, string outputFilename,
            Func<IEnumerable<Poly>, IEnumerable<Poly>, List<Poly>> operation)
        {
            List<Vec[]> a = Load(filename1, matrix1), b = Load(filename2, matrix2);
            if (a.Count == 0 || b.Count == 0) return false;
            List<Poly> result = operation(ToPolys(a), ToPolys(b));
            if (result.Count == 0) return false;
            WriteStl(outputFilename, BspNode.Triangles(result));
            return true;
        }

        static int AxisIndex(string axis)
        {
            switch (axis == null ? "" : axis.Trim().ToUpperInvariant())
            {
                case "X": return 0;
                case "Y": return 1;
                case "Z": return 2;
                default: return -1;
            }
        }

        static Vec Unit(int axis)
        {
            return new Vec(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
        }

        static double Coordinate(Vec v, int axis)
        {
            return axis == 0 ? v.X : axis == 1 ? v.Y : v.Z;
        }

        static void Bounds(List<Vec[]> tris, out Vec lo, out Vec hi)
        {
            double x0 = double.MaxValue, y0 = double.MaxValue, z0 = double.MaxValue;
            double x1 = double.MinValue, y1 = double.MinValue, z1 = double.MinValue;
            foreach (Vec[] t in tris)
                foreach (Vec p in t)
                {
                    x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); z0 = Math.Min(z0, p.Z);
                    x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y); z1 = Math.Max(z1, p.Z);
                }
            lo = new Vec(x0, y0, z0);
            hi = new Vec(x1, y1, z1);
        }

        static List<Poly> ToPolys(List<Vec[]> tris)
        {
            List<Poly> polys = new List<Poly>();
            foreach (Vec[] t in tris)
            {
                Poly p = Poly.Triangle(t[0], t[1], t[2], null);
                if (p != null) polys.Add(p);
            }
            return polys;
        }

        /// <summary>The box spanned from corner o by edges e1, e2, e3, faces turned outward.</summary>
        static List<Poly> Box(Vec o, Vec e1, Vec e2, Vec e3)
        {
            Vec centre = o + (e1 + e2 + e3) * 0.5;
            Vec[] edges = { e1, e2, e3 };
            List<Poly> faces = new List<Poly>();
            for (int k = 0; k < 3; k++)
            {
                Vec a = edges[(k + 1) % 3], b = edges[(k + 2) % 3];
                for (int side = 0; side < 2; side++)
                {
                    Vec c = o + edges[k] * side;
                    List<Vec> v = new List<Vec> { c, c + a, c + a + b, c + b };
                    Vec n = a.Cross(b).Unit();
                    if (n.Dot(c - centre) < 0)
                    {
                        v.Reverse();
                        n = -n;
                    }
                    faces.Add(new Poly(v, n, n.Dot(c), null));
                }
            }
            return faces;
        }

        /// <summary>Reads the triangles of a binary or ASCII STL and places them by the matrix.</summary>
        static List<Vec[]> Load(string filename, Matrix4x4 matrix)
        {
            List<Vec[]> tris = new List<Vec[]>();
            if (!File.Exists(filename)) return tris;
            byte[] data = File.ReadAllBytes(filename);
            bool mirrors = matrix.Determinant3() < 0;
            List<Vec> points = new List<Vec>();
            if (data.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(data, 80) == data.Length)
            {
                uint count = BitConverter.ToUInt32(data, 80);
                for (int i = 0; i < count; i++)
                    for (int k = 0; k < 3; k++)
                    {
                        int at = 84 + i * 50 + 12 + k * 12;
                        points.Add(new Vec(BitConverter.ToSingle(data, at), BitConverter.ToSingle(data, at + 4), BitConverter.ToSingle(data, at + 8)));
                    }
            }
            else
            {
                foreach (string line in Encoding.ASCII.GetString(data).Split('\n'))
                {
                    string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length == 4 && w[0] == "vertex")
                        points.Add(new Vec(double.Parse(w[1], CultureInfo.InvariantCulture),
                            double.Parse(w[2], CultureInfo.InvariantCulture), double.Parse(w[3], CultureInfo.InvariantCulture)));
                }
            }
            for (int i = 0; i + 2 < points.Count; i += 3)
            {
                Vec a = matrix.Transform(points[i]), b = matrix.Transform(points[i + 1]), c = matrix.Transform(points[i + 2]);
                tris.Add(mirrors ? new[] { a, c, b } : new[] { a, b, c });
            }
            return tris;
        }

        static void WriteStl(string filename, List<Vec[]> tris)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(filename)))
            {
                w.Write(new byte[80]);
                w.Write((uint)tris.Count);
                foreach (Vec[] t in tris)
                {
                    Vec n = (t[1] - t[0]).Cross(t[2] - t[0]);
                    double len = n.Length();
                    if (len > 0) n = n * (1 / len);
                    foreach (Vec p in new[] { n, t[0], t[1], t[2] })
                    {
                        w.Write((float)p.X);
                        w.Write((float)p.Y);
                        w.Write((float)p.Z);
                    }
                    w.Write((ushort)0);
                }
            }
        }
    }
}
