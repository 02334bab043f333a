// Replaces the outside library Net3dBool (Solid, Point3d, Color3f, BooleanModeller) as
// src/ProjectComposer.NodesAndViews.cs, ProjectComposer.OpenFiles.cs and ProjectComposer.SettingsAndEditorMenus.cs use it. The boolean itself is the BSP boolean in
// stubs/Csg/Bsp.cs.
using System.Collections.Generic;
using Csg;

namespace Net3dBool
{
    public class Point3d
    {
        public double x, y, z;

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>A colour with red, green and blue from 0 to 1.</summary>
    public class Color3f
    {
        internal readonly double r, g, b;

        public Color3f(double r, double g, double b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    /// <summary>
    /// A closed triangle mesh: every three indices name the corners of one triangle,
    /// counter-clockwise seen from outside, and each vertex has a colour.
    /// </summary>
    public class Solid
    {
        readonly Point3d[] vertices;
        readonly int[] indices;
        readonly Color3f[] colors;

        public Solid(Point3d[] vertices, int[] indices, Color3f[] colors)
        {
            this.vertices = (Point3d[])vertices.Clone();
            this.indices = (int[])indices.Clone();
            this.colors = (Color3f[])colors.Clone();
        }

        public Point3d[] getVertices()
        {
            return vertices;
        }

        public int[] getIndices()
        {
            return indices;
        }

        public Color3f[] getColors()
        {
            return colors;
        }

        /// <summary>The triangles as polygons tagged with the colour of their first corner.</summary>
        internal List<Poly> ToPolys()
        {
            List<Poly> polys = new List<Poly>();
            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                Poly p = Poly.Triangle(ToVec(vertices[indices[i]]), ToVec(vertices[indices[i + 1]]),
                    ToVec(vertices[indices[i + 2]]), colors[indices[i]]);
                if (p != null) polys.Add(p);
            }
            return polys;
        }

        /// <summary>A solid with three vertices of its own for every triangle of the polygons.</summary>
        internal static Solid FromPolys(List<Poly> polys)
        {
            List<Point3d> v = new List<Point3d>();
            List<Color3f> c = new List<Color3f>();
            foreach (Poly p in polys)
                for (int i = 1; i + 1 < p.V.Count; i++)
                    foreach (Vec q in new[] { p.V[0], p.V[i], p.V[i + 1] })
                    {
                        v.Add(new Point3d(q.X, q.Y, q.Z));
                        c.Add((Color3f)p.Tag);
                    }
            int[] idx = new int[v.Count];
            for (int i = 0; i < idx.Length; i++) idx[i] = i;
            return new Solid(v.ToArray(), idx, c.ToArray());
        }

        static Vec ToVec(Point3d p)
        {
            return new Vec(p.x, p.y, p.z);
        }
    }

    /// <summary>Boolean operations between two closed solids; the results keep the face colours.</summary>
    public class BooleanModeller
    {
        readonly Solid solid1, solid2;

        public BooleanModeller(Solid solid1, Solid solid2)
        {
            this.solid1 = solid1;
            this.solid2 = solid2;
        }

        public Solid getUnion()
        {
            return Solid.FromPolys(BspNode.Union(solid1.ToPolys(), solid2.ToPolys()));
        }

        /// <summary>The first solid minus the second.</summary>
        public Solid getDifference()
        {
            return Solid.FromPolys(BspNode.Subtract(solid1.ToPolys(), solid2.ToPolys()));
        }
    }
}
