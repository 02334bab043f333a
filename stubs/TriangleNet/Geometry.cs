// Replaces Point, Vertex and Polygon of the Triangle.NET library (namespace TriangleNet.Geometry):
// a polygon made of contours of vertices, triangulated by ear clipping.
using System;
using System.Collections.Generic;
using TriangleNet.Meshing;

namespace TriangleNet.Geometry
{
    public class Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class Vertex : Point
    {
        public Vertex(double x, double y) : base(x, y)
        {
        }
    }

    public class Polygon
    {
        private readonly List<List<Vertex>> contours = new List<List<Vertex>>();

        /// <summary>
        /// Adds a closed outline. The marker is not kept. Holes are not supported.
        /// </summary>
        public void AddContour(IEnumerable<Vertex> points, int marker, bool hole)
        {
            if (hole) throw new NotSupportedException("Contours that are holes are not supported.");
            contours.Add(new List<Vertex>(points));
        }

        /// <summary>
        /// Triangulates each contour on its own, as a simple polygon, by ear clipping.
        /// </summary>
        public IMesh Triangulate()
        {
            Mesh mesh = new Mesh();
            foreach (List<Vertex> contour in contours)
                EarClipping.Triangulate(contour, mesh.Triangles);
            return mesh;
        }
    }
}
