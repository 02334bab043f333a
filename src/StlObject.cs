/*
 * Loads a triangle mesh from STL bytes, in either the binary layout or the ASCII facet text, into
 * flat lists of vertices and per-triangle normals, and draws it with immediate-mode OpenGL.
 * LoadFile passes the file bytes to LoadBytes, which decodes binary records itself or hands the
 * text to LoadModel. Both paths clear the mesh, add triangles through AddTriangle and finish with
 * UpdateBounds, so Min and Max match Vertices after any load or Shift. Draw pairs normal i with
 * vertices 3i to 3i+2, so the two lists must keep that ratio.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// A triangle mesh read from an ASCII or binary STL file (or its bytes), that draws itself
    /// in OpenGL.
    /// </summary>
    public class StlObject
    {
        /// <summary>
        /// Three vertices per triangle.
        /// </summary>
        public List<Vector3> Vertices = new List<Vector3>();
        /// <summary>
        /// One normal per triangle.
        /// </summary>
        public List<Vector3> Normals = new List<Vector3>();
        /// <summary>
        /// Corners of the axis-aligned box around all vertices; both are zero when the mesh is
        /// empty.
        /// </summary>
        public Vector3 Min, Max;

        /// <summary>
        /// Counts normals because each triangle adds exactly one normal and three vertices.
        /// </summary>
        public int TriangleCount { get { return Normals.Count; } }
        public float Width { get { return Max.X - Min.X; } }
        public float Depth { get { return Max.Y - Min.Y; } }
        public float Height { get { return Max.Z - Min.Z; } }

        public bool LoadFile(string filename)
        {
            // A missing file gives false before anything is read, so the current mesh stays as it
            // was.
            if (!File.Exists(filename)) return false;
            return LoadBytes(File.ReadAllBytes(filename));
        }

        /// <summary>
        /// Reads binary STL when the length fits its triangle count, ASCII STL otherwise.
        /// </summary>
        public bool LoadBytes(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 84)
            {
                // Binary STL has an 80-byte header, a 32-bit triangle count, then 50 bytes per
                // triangle: the normal and three vertices as 12 bytes each, plus 2 attribute bytes
                // that are skipped. For a count of 2 the length must be exactly 184.
                uint count = BitConverter.ToUInt32(data, 80);
                // The long multiplication keeps a huge count from overflowing, and any length
                // mismatch falls through to the ASCII reader.
                if (data.Length == 84 + 50L * count)
                {
                    Clear();
                    for (int i = 0; i < count; i++)
                    {
                        int at = 84 + 50 * i;
                        Vector3 n = ReadVector(data, at);
                        AddTriangle(n, ReadVector(data, at + 12), ReadVector(data, at + 24), ReadVector(data, at + 36));
                    }
                    UpdateBounds();
                    return true;
                }
            }
            // Data that does not match the binary size rule is read as ASCII text.
            return LoadModel(Encoding.ASCII.GetString(data));
        }

        static Vector3 ReadVector(byte[] data, int at)
        {
            return new Vector3(BitConverter.ToSingle(data, at), BitConverter.ToSingle(data, at + 4), BitConverter.ToSingle(data, at + 8));
        }

        /// <summary>
        /// Reads the text of an ASCII STL file; false when it holds no facet.
        /// </summary>
        public bool LoadModel(string text)
        {
            Clear();
            Vector3 normal = Vector3.Zero;
            List<Vector3> corners = new List<Vector3>(3);
            // Trimming each line also removes the carriage return of CRLF text, so the keywords
            // compare exactly.
            foreach (string raw in text.Split('\n'))
            {
                string[] words = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                // A "facet normal nx ny nz" line sets the normal and starts a new corner list;
                // float.Parse throws on a word that is not an invariant-culture number.
                if (words[0] == "facet" && words.Length >= 5)
                {
                    normal = ParseVector(words, 2);
                    corners.Clear();
                }
                else if (words[0] == "vertex" && words.Length >= 4)
                {
                    corners.Add(ParseVector(words, 1));
                }
                else if (words[0] == "endfacet" && corners.Count == 3)
                {
                    AddTriangle(normal, corners[0], corners[1], corners[2]);
                }
            }
            UpdateBounds();
            return TriangleCount > 0;
        }

        static Vector3 ParseVector(string[] words, int at)
        {
            return new Vector3(float.Parse(words[at], CultureInfo.InvariantCulture), float.Parse(words[at + 1], CultureInfo.InvariantCulture), float.Parse(words[at + 2], CultureInfo.InvariantCulture));
        }

        void Clear()
        {
            Vertices.Clear();
            Normals.Clear();
            Min = Max = Vector3.Zero;
        }

        void AddTriangle(Vector3 normal, Vector3 a, Vector3 b, Vector3 c)
        {
            // A zero or near-zero normal is replaced by the cross product of the edges, pointing
            // by the right-hand rule for the order a, b, c; a degenerate triangle keeps the zero
            // vector.
            if (normal.LengthSquared < 1e-12f)
            {
                normal = Vector3.Cross(b - a, c - a);
                if (normal.LengthSquared > 0) normal.Normalize();
            }
            Normals.Add(normal);
            Vertices.Add(a);
            Vertices.Add(b);
            Vertices.Add(c);
        }

        void UpdateBounds()
        {
            if (Vertices.Count == 0) { Min = Max = Vector3.Zero; return; }
            // Starting from the extreme float values lets the first vertex set both corners.
            Min = new Vector3(float.MaxValue);
            Max = new Vector3(float.MinValue);
            foreach (Vector3 v in Vertices)
            {
                Min = Vector3.ComponentMin(Min, v);
                Max = Vector3.ComponentMax(Max, v);
            }
        }

        /// <summary>
        /// Moves every vertex.
        /// </summary>
        public void Shift(float dx, float dy, float dz)
        {
            Vector3 d = new Vector3(dx, dy, dz);
            for (int i = 0; i < Vertices.Count; i++) Vertices[i] += d;
            UpdateBounds();
        }

        /// <summary>
        /// Draws the mesh scaled, turned about X, Y and Z (degrees) and moved to translate.
        /// </summary>
        public void Draw(Color color, Vector3 translate, Vector3 rotate, Vector3 scale)
        {
            // Push and pop keep the caller's matrix. The calls compose so that each vertex is
            // scaled first, then turned about X, then Y, then Z, and finally moved by translate.
            GL.PushMatrix();
            GL.Translate(translate);
            GL.Rotate(rotate.Z, Vector3.UnitZ);
            GL.Rotate(rotate.Y, Vector3.UnitY);
            GL.Rotate(rotate.X, Vector3.UnitX);
            GL.Scale(scale);
            GLUtils.SetGLMaterialColor(color, false);
            GL.Begin(PrimitiveType.Triangles);
            for (int i = 0; i < Normals.Count; i++)
            {
                GL.Normal3(Normals[i]);
                GL.Vertex3(Vertices[3 * i]);
                GL.Vertex3(Vertices[3 * i + 1]);
                GL.Vertex3(Vertices[3 * i + 2]);
            }
            GL.End();
            GLUtils.SetShineOffToGL();
            GL.PopMatrix();
        }

        /// <summary>
        /// Draws the mesh scaled by size in all directions at translate.
        /// </summary>
        public void Draw(Color color, Vector3 translate, float size)
        {
            Draw(color, translate, Vector3.Zero, new Vector3(size, size, size));
        }
    }
}
