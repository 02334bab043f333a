/*
 * Loads a PLY mesh into plyMesh and draws it. LoadFile runs the base load first, parses the file's
 * bytes with ReadPly, then sets the XMin to ZMax bounds from the vertex positions. ReadPly reads
 * the header into elements and their properties, chooses an ASCII token reader or a binary reader
 * behind one read function, then walks every element in header order so that properties it does
 * not use are still consumed. AddPLYModeltoGL draws the triangles inside a pushed matrix that
 * applies offset, rotation and scale about the centre of gravity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using CodeFull.Graphics3D;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// A mesh from a PLY file, ASCII or binary little-endian: its vertex positions and its
    /// faces, polygons split into triangles. Other elements and properties are read past.
    /// </summary>
    [Serializable]
    public class PLYActionObject : ActionObject
    {
        /// <summary>
        /// Not written to XML; the mesh is rebuilt by loading the file.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public Mesh plyMesh = null;

        public PLYActionObject()
        {
            actionType = ActionType.PLYFile;
        }

        public override bool LoadFile(string filename, bool IsReload = false)
        {
            if (!base.LoadFile(filename, IsReload)) return false;
            Mesh mesh = ReadPly(File.ReadAllBytes(filename));
            // ReadPly returns null for files it cannot read, and the previous mesh is then kept.
            if (mesh == null) return false;
            plyMesh = mesh;
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            foreach (float[] v in mesh.Vertices)
            {
                min = Vector3.ComponentMin(min, new Vector3(v[0], v[1], v[2]));
                max = Vector3.ComponentMax(max, new Vector3(v[0], v[1], v[2]));
            }
            // With no vertices the bounds are left as they were, since min and max would still
            // hold the float extremes.
            if (mesh.Vertices.Count > 0)
            {
                XMin = min.X; YMin = min.Y; ZMin = min.Z;
                XMax = max.X; YMax = max.Y; ZMax = max.Z;
            }
            return true;
        }

        public override void ReloadFile()
        {
            // The file is parsed again before the base reload runs.
            LoadFile(FULLFILENAME, true);
            base.ReloadFile();
        }

        class PlyProperty
        {
            /// <summary>
            /// CountType is set only for list properties; scalar properties leave it null.
            /// </summary>
            public string Name, Type, CountType;
        }

        class PlyElement
        {
            public string Name;
            public int Count;
            public List<PlyProperty> Properties = new List<PlyProperty>();
        }

        /// <summary>
        /// The mesh of a PLY file's bytes; null when it is no PLY file or in a format other than
        /// ASCII and binary little-endian.
        /// </summary>
        static Mesh ReadPly(byte[] data)
        {
            int pos = 0;
            // Returns the text up to the next newline, trimmed so a CRLF's carriage return is
            // dropped, and moves pos past the newline; at the end pos stays at data.Length.
            Func<string> nextLine = () =>
            {
                int end = Array.IndexOf(data, (byte)'\n', pos);
                if (end < 0) end = data.Length;
                string text = Encoding.ASCII.GetString(data, pos, end - pos).Trim();
                pos = Math.Min(data.Length, end + 1);
                return text;
            };
            // The first line must be exactly "ply".
            if (nextLine() != "ply") return null;
            string format = null;
            List<PlyElement> elements = new List<PlyElement>();
            while (true)
            {
                // A header that runs out before end_header gives null.
                if (pos >= data.Length) return null;
                string[] words = nextLine().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0] == "comment" || words[0] == "obj_info") continue;
                if (words[0] == "end_header") break;
                if (words[0] == "format" && words.Length > 1) format = words[1];
                else if (words[0] == "element" && words.Length > 2)
                    elements.Add(new PlyElement { Name = words[1], Count = int.Parse(words[2], CultureInfo.InvariantCulture) });
                else if (words[0] == "property" && elements.Count > 0)
                {
                    // "property list uchar int vertex_indices" gives CountType uchar, Type int and
                    // Name vertex_indices; "property float x" gives Type float and Name x.
                    // Properties before any element are ignored.
                    PlyProperty property = words[1] == "list" && words.Length > 4
                        ? new PlyProperty { CountType = words[2], Type = words[3], Name = words[4] }
                        : new PlyProperty { Type = words[1], Name = words[words.Length - 1] };
                    elements[elements.Count - 1].Properties.Add(property);
                }
            }

            Func<string, double> read;
            if (format == "ascii")
            {
                // The body is split on whitespace and read token by token; the type argument is
                // ignored and every value is parsed as an invariant-culture double.
                string[] tokens = Encoding.ASCII.GetString(data, pos, data.Length - pos)
                    .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                int next = 0;
                read = type => double.Parse(tokens[next++], CultureInfo.InvariantCulture);
            }
            else if (format == "binary_little_endian" && BitConverter.IsLittleEndian)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(data, pos, data.Length - pos));
                read = type => ReadBinary(reader, type);
            }
            else return null;

            Mesh mesh = new Mesh();
            foreach (PlyElement element in elements)
            {
                // Every instance of every element reads all its properties in header order, even
                // unused ones, so the reader stays aligned with the data.
                for (int n = 0; n < element.Count; n++)
                {
                    float[] vertex = new float[3];
                    foreach (PlyProperty property in element.Properties)
                    {
                        if (property.CountType == null)
                        {
                            double value = read(property.Type);
                            // Only x, y and z are kept; other scalar properties are read and
                            // dropped, and a missing axis stays 0.
                            int axis = property.Name == "x" ? 0 : property.Name == "y" ? 1 : property.Name == "z" ? 2 : -1;
                            if (axis >= 0) vertex[axis] = (float)value;
                            continue;
                        }
                        int[] list = new int[(int)read(property.CountType)];
                        for (int i = 0; i < list.Length; i++) list[i] = (int)read(property.Type);
                        if (element.Name == "face" && (property.Name == "vertex_indices" || property.Name == "vertex_index"))
                        {
                            // Polygons are fanned from their first corner: a quad 0 1 2 3 gives
                            // triangles (0, 1, 2) and (0, 2, 3); lists with fewer than three
                            // indices add nothing.
                            for (int i = 2; i < list.Length; i++)
                            {
                                mesh.Indices.Add(list[0]);
                                mesh.Indices.Add(list[i - 1]);
                                mesh.Indices.Add(list[i]);
                            }
                        }
                    }
                    // Only the element named vertex adds positions, so indices refer to vertices
                    // in file order.
                    if (element.Name == "vertex") mesh.Vertices.Add(vertex);
                }
            }
            return mesh;
        }

        /// <summary>
        /// Accepts both the older and the sized PLY type names; any other type throws
        /// InvalidDataException, which leaves ReadPly through the exception.
        /// </summary>
        static double ReadBinary(BinaryReader reader, string type)
        {
            switch (type)
            {
                case "char": case "int8": return reader.ReadSByte();
                case "uchar": case "uint8": return reader.ReadByte();
                case "short": case "int16": return reader.ReadInt16();
                case "ushort": case "uint16": return reader.ReadUInt16();
                case "int": case "int32": return reader.ReadInt32();
                case "uint": case "uint32": return reader.ReadUInt32();
                case "float": case "float32": return reader.ReadSingle();
                case "double": case "float64": return reader.ReadDouble();
                default: throw new InvalidDataException("PLY property type " + type);
            }
        }

        /// <summary>
        /// Draws the placed mesh.
        /// </summary>
        public void AddPLYModeltoGL()
        {
            // Nothing is drawn while suppressed or before a mesh has loaded.
            if (supressed || plyMesh == null) return;
            Point3D c = CenterGravityObject();
            // OpenGL applies the last call first: vertices are moved so the centre of gravity sits
            // at the origin, scaled, rotated about X, then Y, then Z, and moved back to the centre
            // plus the offset.
            GL.PushMatrix();
            GL.Translate(c.X + xOffset, c.Y + yOffset, c.Z + zOffset);
            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            GL.Scale(scaleX, scaleY, scaleZ);
            GL.Translate(-c.X, -c.Y, -c.Z);
            Color color = ISSELECTED ? SelectedColor : COLOR;
            // A ghosted object takes its alpha from the opacity mode, otherwise from Alpha.
            GLUtils.SetGLMaterialColor(Color.FromArgb(GHOSTED ? OpacityModeConverter.OpacityValue(OpacityMode) : Alpha, color), false);
            GL.Begin(PrimitiveType.Triangles);
            // The i + 2 bound skips an incomplete trailing triple of indices.
            for (int i = 0; i + 2 < plyMesh.Indices.Count; i += 3)
            {
                Vector3 a = Corner(plyMesh.Indices[i]), b = Corner(plyMesh.Indices[i + 1]), d = Corner(plyMesh.Indices[i + 2]);
                // One flat normal per triangle, taken from its winding order.
                GL.Normal3(normal(a, b, d));
                GL.Vertex3(a);
                GL.Vertex3(b);
                GL.Vertex3(d);
            }
            GL.End();
            GLUtils.SetShineOffToGL();
            GL.PopMatrix();
        }

        Vector3 Corner(int index)
        {
            float[] v = plyMesh.Vertices[index];
            return new Vector3(v[0], v[1], v[2]);
        }
    }
}
