using System;
using System.Collections.Generic;
using System.Linq;

namespace Repetrel
{
    /// <summary>
    /// Delaunay triangulation of points in the XY plane by Bowyer-Watson: each point in turn
    /// removes the triangles whose circumcircle holds it, and the hole is filled with triangles
    /// from its rim to the point. The work starts from a border rectangle far around the points
    /// (GenerateBorder), whose triangles are dropped at the end. Z rides along unchanged. Each
    /// point's AdjacentTriangles holds the triangles that use it.
    /// </summary>
    public class DelaunayTriangulator
    {
        List<Point3D> border = new List<Point3D>();
        HashSet<Triangle> borderTriangles = new HashSet<Triangle>();

        /// <summary>
        /// Sets up a rectangle that encloses the box with a wide margin, as two triangles, and
        /// returns its corners.
        /// </summary>
        public IEnumerable<Point3D> GenerateBorder(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            float margin = 100 * Math.Max(Math.Max(maxX - minX, maxY - minY), 1);
            float z = (minZ + maxZ) / 2;
            border = new List<Point3D>
            {
                new Point3D(minX - margin, minY - margin, z),
                new Point3D(maxX + margin, minY - margin, z),
                new Point3D(maxX + margin, maxY + margin, z),
                new Point3D(minX - margin, maxY + margin, z)
            };
            borderTriangles = new HashSet<Triangle>
            {
                NewTriangle(border[0], border[1], border[2]),
                NewTriangle(border[0], border[2], border[3])
            };
            return border;
        }

        /// <summary>
        /// The triangles of the points, the border's left out. GenerateBorder must have been
        /// called with bounds that hold every point. A point that repeats another one is left
        /// out.
        /// </summary>
        public List<Triangle> BowyerWatson(IEnumerable<Point3D> points)
        {
            foreach (Point3D p in points) p.AdjacentTriangles.Clear();
            HashSet<Triangle> triangulation = new HashSet<Triangle>(borderTriangles);
            foreach (Point3D p in points)
            {
                List<Triangle> bad = triangulation.Where(t => IsInCircumcircle(t, p)).ToList();
                if (bad.Count == 0) continue;
                // The rim of the hole: the edges that only one removed triangle has.
                Dictionary<Tuple<Point3D, Point3D>, int> edgeCount = new Dictionary<Tuple<Point3D, Point3D>, int>();
                List<Tuple<Point3D, Point3D>> edges = new List<Tuple<Point3D, Point3D>>();
                foreach (Triangle t in bad)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Point3D a = t.Vertices[i], b = t.Vertices[(i + 1) % 3];
                        Tuple<Point3D, Point3D> edge = Tuple.Create(b, a);
                        if (!edgeCount.ContainsKey(edge)) edge = Tuple.Create(a, b);
                        int n;
                        edgeCount.TryGetValue(edge, out n);
                        edgeCount[edge] = n + 1;
                        if (n == 0) edges.Add(edge);
                    }
                    triangulation.Remove(t);
                    foreach (Point3D v in t.Vertices) v.AdjacentTriangles.Remove(t);
                }
                foreach (Tuple<Point3D, Point3D> edge in edges)
                    if (edgeCount[edge] == 1)
                        triangulation.Add(NewTriangle(edge.Item1, edge.Item2, p));
            }
            foreach (Point3D corner in border)
                triangulation.ExceptWith(corner.AdjacentTriangles);
            return triangulation.ToList();
        }

        static Triangle NewTriangle(Point3D a, Point3D b, Point3D c)
        {
            Triangle t = new Triangle(a, b, c);
            a.AdjacentTriangles.Add(t);
            b.AdjacentTriangles.Add(t);
            c.AdjacentTriangles.Add(t);
            return t;
        }

        /// <summary>
        /// Whether p lies strictly inside the circle through the triangle's corners (in XY). A
        /// point on the circle, as the fourth corner of a square is, does not count.
        /// </summary>
        static bool IsInCircumcircle(Triangle t, Point3D p)
        {
            double ax = t.Vertices[0].X, ay = t.Vertices[0].Y;
            double bx = t.Vertices[1].X, by = t.Vertices[1].Y;
            double cx = t.Vertices[2].X, cy = t.Vertices[2].Y;
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (d == 0) return false;
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            double ux = (a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d;
            double uy = (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d;
            double r2 = (ax - ux) * (ax - ux) + (ay - uy) * (ay - uy);
            double d2 = (p.X - ux) * (p.X - ux) + (p.Y - uy) * (p.Y - uy);
            return d2 < r2 * (1 - 1e-9);
        }
    }
}
