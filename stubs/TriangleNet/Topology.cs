// Replaces Triangle of the Triangle.NET library (namespace TriangleNet.Topology): one triangle of
// a mesh, its three vertices counter-clockwise.
using TriangleNet.Geometry;

namespace TriangleNet.Topology
{
    public class Triangle
    {
        private readonly Vertex[] vertices;

        internal Triangle(Vertex a, Vertex b, Vertex c)
        {
            vertices = new[] { a, b, c };
        }

        public Vertex GetVertex(int index)
        {
            return vertices[index];
        }
    }
}
