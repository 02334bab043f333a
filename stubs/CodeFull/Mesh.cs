// Replaces Mesh of the CodeFull toolkit (namespace CodeFull.Graphics3D): a triangle mesh, which
// the program keeps for a PLY object (PLYActionObject.plyMesh, ProjectComposer.OpenFiles.cs and ProjectComposer.Delegates.cs).
// Here it only holds the mesh; PLYActionObject reads the PLY file into it.
using System.Collections.Generic;

namespace CodeFull.Graphics3D
{
    public class Mesh
    {
        /// <summary>
        /// The corners, x, y and z each.
        /// </summary>
        public List<float[]> Vertices { get; } = new List<float[]>();

        /// <summary>
        /// Three indices into Vertices per triangle.
        /// </summary>
        public List<int> Indices { get; } = new List<int>();

        public int TriangleCount { get { return Indices.Count / 3; } }
    }
}
