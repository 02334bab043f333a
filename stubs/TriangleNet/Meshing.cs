// Replaces IMesh of the Triangle.NET library (namespace TriangleNet.Meshing): the result of a
// triangulation, read through its triangles.
using System.Collections.Generic;
using TriangleNet.Topology;

namespace TriangleNet.Meshing
{
    public interface IMesh
    {
        ICollection<Triangle> Triangles { get; }
    }

    internal class Mesh : IMesh
    {
        public ICollection<Triangle> Triangles { get; } = new List<Triangle>();
    }
}
