// Part of the replacement for the Triangle.NET library: triangulation of one simple polygon by ear
// clipping, in place of the library's Delaunay mesher.
using System.Collections.Generic;
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace TriangleNet
{
    internal static class EarClipping
    {
        /// <summary>
        /// Repeated points (a closing point equal to the first included) and collinear points are
        /// dropped. The outline may run either way; triangles come out counter-clockwise. Should no
        /// ear be found (a self-crossing outline), a convex corner is cut anyway so the loop ends.
        /// </summary>
        internal static void Triangulate(List<Vertex> outline, ICollection<Triangle> triangles)
        {
            List<Vertex> ring = new List<Vertex>();
            foreach (Vertex v in outline)
            {
                if (ring.Count == 0 || !Same(ring[ring.Count - 1], v)) ring.Add(v);
            }
            while (ring.Count > 1 && Same(ring[0], ring[ring.Count - 1])) ring.RemoveAt(ring.Count - 1);
            if (ring.Count < 3) return;

            double area = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                Vertex a = ring[i], b = ring[(i + 1) % ring.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            if (area < 0) ring.Reverse();

            int n = ring.Count;
            int[] next = new int[n], prev = new int[n];
            for (int i = 0; i < n; i++)
            {
                next[i] = (i + 1) % n;
                prev[i] = (i + n - 1) % n;
            }

            int current = 0, remaining = n, failures = 0;
            while (remaining > 3)
            {
                int p = prev[current], q = next[current];
                double turn = Cross(ring[p], ring[current], ring[q]);
                if (turn == 0)
                {
                    // A collinear corner adds no area: drop it without a triangle.
                    Unlink(current, next, prev);
                    remaining--;
                    current = p;
                    failures = 0;
                    continue;
                }
                bool cut = turn > 0 && IsEar(ring, p, current, q, next);
                if (!cut && failures >= remaining)
                    cut = turn > 0 || failures >= 2 * remaining;
                if (cut)
                {
                    if (turn > 0) triangles.Add(new Triangle(ring[p], ring[current], ring[q]));
                    else triangles.Add(new Triangle(ring[q], ring[current], ring[p]));
                    Unlink(current, next, prev);
                    remaining--;
                    current = p;
                    failures = 0;
                }
                else
                {
                    current = q;
                    failures++;
                }
            }
            double lastTurn = Cross(ring[prev[current]], ring[current], ring[next[current]]);
            if (lastTurn > 0)
                triangles.Add(new Triangle(ring[prev[current]], ring[current], ring[next[current]]));
            else if (lastTurn < 0)
                triangles.Add(new Triangle(ring[next[current]], ring[current], ring[prev[current]]));
        }

        private static bool Same(Vertex a, Vertex b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        // Positive when a, b, c turn counter-clockwise.
        private static double Cross(Vertex a, Vertex b, Vertex c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static void Unlink(int i, int[] next, int[] prev)
        {
            next[prev[i]] = next[i];
            prev[next[i]] = prev[i];
        }

        // No other remaining point lies inside or on the triangle p, c, q.
        private static bool IsEar(List<Vertex> ring, int p, int c, int q, int[] next)
        {
            Vertex a = ring[p], b = ring[c], d = ring[q];
            for (int i = next[q]; i != p; i = next[i])
            {
                Vertex v = ring[i];
                if (Same(v, a) || Same(v, b) || Same(v, d)) continue;
                if (Cross(a, b, v) >= 0 && Cross(b, d, v) >= 0 && Cross(d, a, v) >= 0) return false;
            }
            return true;
        }
    }
}
