using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// A triangle mesh from an ASCII or binary STL file. The mesh keeps its file coordinates;
    /// the object's offsets, scale and rotation place it on the bed (GetTransformMatrix), and
    /// the placed triangles are what is written out for the slicer.
    /// </summary>
    [Serializable]
    public class STLActionObject : ActionObject
    {
        /// <summary>
        /// The facets in file coordinates.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public List<STLTriangle> stlTriangleList = new List<STLTriangle>();

        /// <summary>
        /// Set when the host draws this object in a pass of its own after the others, so that the
        /// pass over the tree leaves it out.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool IsAfterRendering = false;

        /// <summary>
        /// Corners closer than this (mm) make a triangle too small to write out.
        /// </summary>
        public const float MinTriangleEdge = 1e-4f;

        public STLActionObject()
        {
            actionType = ActionType.STLFile;
        }

        /// <summary>
        /// Whether the placed object reaches outside the bed (0 to bedWidth, bedDepth and
        /// bedHeight).
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool outside
        {
            get
            {
                Rect3D r = GetRect(true);
                const float tolerance = 1e-3f;
                return r.LeftFrontTop.X < -tolerance || r.LeftFrontTop.Y < -tolerance || r.LeftFrontTop.Z < -tolerance
                    || r.RightBackBottom.X > bedWidth + tolerance || r.RightBackBottom.Y > bedDepth + tolerance
                    || r.RightBackBottom.Z > bedHeight + tolerance;
            }
        }

        public override bool LoadFile(string filename, bool IsReload = false)
        {
            if (!base.LoadFile(filename, IsReload)) return false;
            return LoadMesh(MeshFileName(filename));
        }

        public override void ReloadFile()
        {
            LoadMesh(MeshFileName(FULLFILENAME));
            base.ReloadFile();
        }

        /// <summary>
        /// The STL file that holds the mesh of the object's file.
        /// </summary>
        protected virtual string MeshFileName(string filename)
        {
            return filename;
        }

        /// <summary>
        /// Reads the facets of an STL file (ASCII or binary) and takes their bounds.
        /// </summary>
        protected bool LoadMesh(string stlFile)
        {
            StlObject stl = new StlObject();
            if (!stl.LoadFile(stlFile)) return false;
            stlTriangleList = new List<STLTriangle>(stl.TriangleCount);
            for (int i = 0; i < stl.TriangleCount; i++)
            {
                stlTriangleList.Add(new STLTriangle
                {
                    normal = stl.Normals[i],
                    p1 = stl.Vertices[3 * i],
                    p2 = stl.Vertices[3 * i + 1],
                    p3 = stl.Vertices[3 * i + 2]
                });
            }
            UpdateBoundingBox();
            return true;
        }

        /// <summary>
        /// Takes XMin to ZMax from the facets (file coordinates).
        /// </summary>
        public void UpdateBoundingBox()
        {
            if (stlTriangleList == null || stlTriangleList.Count == 0) return;
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            foreach (STLTriangle t in stlTriangleList)
            {
                min = Vector3.ComponentMin(min, Vector3.ComponentMin(t.p1, Vector3.ComponentMin(t.p2, t.p3)));
                max = Vector3.ComponentMax(max, Vector3.ComponentMax(t.p1, Vector3.ComponentMax(t.p2, t.p3)));
            }
            XMin = min.X; YMin = min.Y; ZMin = min.Z;
            XMax = max.X; YMax = max.Y; ZMax = max.Z;
        }

        /// <summary>
        /// Puts the placed object in the middle of the bed, standing on it.
        /// </summary>
        public void Center()
        {
            UpdateBoundingBox();
            Rect3D r = GetRect(true);
            xOffset += bedWidth / 2 - r.Center.X;
            yOffset += bedDepth / 2 - r.Center.Y;
            zOffset -= r.MinZ;
        }

        /// <summary>
        /// Takes the current placement for TransformPoint.
        /// </summary>
        public void UpdateMatrix()
        {
            TransMatrix = GetTransformMatrix(true);
        }

        /// <summary>
        /// A point of the mesh placed on the bed, by the matrix of the last UpdateMatrix.
        /// </summary>
        public void TransformPoint(ref Vector3 p, out float x, out float y, out float z)
        {
            Vector3 q = Vector3.TransformPosition(p, TransMatrix);
            x = q.X;
            y = q.Y;
            z = q.Z;
        }

        /// <summary>
        /// Whether all three coordinates are finite numbers.
        /// </summary>
        public bool AssertVector3NotNaN(Vector3 v)
        {
            return !(float.IsNaN(v.X) || float.IsNaN(v.Y) || float.IsNaN(v.Z)
                || float.IsInfinity(v.X) || float.IsInfinity(v.Y) || float.IsInfinity(v.Z));
        }

        /// <summary>
        /// Whether two corners are at least MinTriangleEdge apart.
        /// </summary>
        public bool AssertMinDistance(Vector3 a, Vector3 b)
        {
            return (a - b).Length >= MinTriangleEdge;
        }

        /// <summary>
        /// Writes the placed mesh into the folder as a binary STL named after the object's file
        /// (with "_placed" added where that would be the source file itself). Triangles that
        /// come out degenerate are left out.
        /// </summary>
        public void ProcessStlFileandWriteToFile(string dir)
        {
            string name = Path.GetFileNameWithoutExtension(string.IsNullOrEmpty(FULLFILENAME) ? TEXT : FULLFILENAME);
            string file = Path.Combine(dir, name + ".stl");
            if (string.Equals(Path.GetFullPath(file), string.IsNullOrEmpty(FULLFILENAME) ? "" : Path.GetFullPath(FULLFILENAME), StringComparison.OrdinalIgnoreCase))
                file = Path.Combine(dir, name + "_placed.stl");
            UpdateMatrix();
            STLTriangle[] work = new STLTriangle[stlTriangleList.Count];
            int count = 0;
            foreach (STLTriangle t in stlTriangleList)
            {
                STLTriangle placed = new STLTriangle();
                TransformPoint(ref t.p1, out placed.p1.X, out placed.p1.Y, out placed.p1.Z);
                TransformPoint(ref t.p2, out placed.p2.X, out placed.p2.Y, out placed.p2.Z);
                TransformPoint(ref t.p3, out placed.p3.X, out placed.p3.Y, out placed.p3.Z);
                placed.normal = Vector3.Normalize(Vector3.Cross(placed.p2 - placed.p1, placed.p3 - placed.p1));
                if (AssertVector3NotNaN(placed.normal) && AssertVector3NotNaN(placed.p1) && AssertVector3NotNaN(placed.p2)
                    && AssertVector3NotNaN(placed.p3) && AssertMinDistance(placed.p1, placed.p2)
                    && AssertMinDistance(placed.p1, placed.p3) && AssertMinDistance(placed.p2, placed.p3))
                    work[count++] = placed;
            }
            SaveStlToCompositionFile(this, file, count, work);
        }

        /// <summary>
        /// Writes the first count triangles as a binary STL file; the header names the source
        /// object.
        /// </summary>
        public void SaveStlToCompositionFile(STLActionObject source, string fileName, int count, STLTriangle[] triangles)
        {
            byte[] header = new byte[80];
            byte[] name = Encoding.ASCII.GetBytes("binary STL of " + (source == null ? "" : source.TEXT));
            Array.Copy(name, header, Math.Min(header.Length, name.Length));
            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(header);
                writer.Write((uint)count);
                for (int i = 0; i < count; i++)
                {
                    STLTriangle t = triangles[i];
                    foreach (Vector3 v in new[] { t.normal, t.p1, t.p2, t.p3 })
                    {
                        writer.Write(v.X);
                        writer.Write(v.Y);
                        writer.Write(v.Z);
                    }
                    writer.Write((ushort)0);
                }
            }
        }

        #region drawing
        public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
        {
            DrawMesh(XOffset, YOffset, GHOSTED, !IsRepeat);
        }

        /// <summary>
        /// Draws the placed mesh; in simulation mode see-through and without picking.
        /// </summary>
        public void Add3DVectorsToGL(bool simulationMode)
        {
            DrawMesh(xOffset, yOffset, GHOSTED || simulationMode, !simulationMode);
        }

        void DrawMesh(float XOffset, float YOffset, bool seeThrough, bool pick)
        {
            if (supressed || stlTriangleList == null) return;
            Point3D c = CenterGravityObject();
            GL.PushMatrix();
            GL.Translate(c.X + XOffset, c.Y + YOffset, c.Z + zOffset);
            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            GL.Scale(scaleX, scaleY, scaleZ);
            GL.Translate(-c.X, -c.Y, -c.Z);

            if (pick) PickByMouse(XOffset, YOffset);
            Color color = ISSELECTED ? SelectedColor : COLOR;
            if (NowIsMouseOver) color = GetOverColor(color);
            int alpha = seeThrough ? OpacityModeConverter.OpacityValue(OpacityMode) : Alpha;
            if (ShowFaces)
            {
                GLUtils.SetGLMaterialColor(Color.FromArgb(alpha, color), false);
                GL.Begin(PrimitiveType.Triangles);
                foreach (STLTriangle t in stlTriangleList)
                {
                    GL.Normal3(t.normal);
                    GL.Vertex3(t.p1);
                    GL.Vertex3(t.p2);
                    GL.Vertex3(t.p3);
                }
                GL.End();
            }
            if (ShowEdges)
            {
                GLUtils.SetGLMaterialColor(Color.FromArgb(alpha, EdgeColor), false);
                GL.Begin(PrimitiveType.Lines);
                foreach (STLTriangle t in stlTriangleList)
                {
                    GL.Vertex3(t.p1); GL.Vertex3(t.p2);
                    GL.Vertex3(t.p2); GL.Vertex3(t.p3);
                    GL.Vertex3(t.p3); GL.Vertex3(t.p1);
                }
                GL.End();
            }
            GLUtils.SetShineOffToGL();
            if (displayinfo != null && displayinfo.BoundingBox && ISSELECTED && !seeThrough)
                DrawBoundingBoxToGL();
            GL.PopMatrix();
        }

        /// <summary>
        /// Tests the eye ray against the facets; a left click on the object selects it.
        /// </summary>
        void PickByMouse(float XOffset, float YOffset)
        {
            LastIsMouseOver = NowIsMouseOver;
            NowIsMouseOver = false;
            if (displayinfo == null || GHOSTED) return;
            Matrix4 inverse = Matrix4.Invert(GetTransformMatrix(XOffset, YOffset));
            Vector3 start = Vector3.TransformPosition(displayinfo.EyeStartPoint, inverse);
            Vector3 end = Vector3.TransformPosition(displayinfo.EyeEndPoint, inverse);
            Vector3 hit;
            foreach (STLTriangle t in stlTriangleList)
            {
                if (testRayThruTriangle(t.p1, t.p2, t.p3, start, end, out hit))
                {
                    NowIsMouseOver = true;
                    break;
                }
            }
            if (NowIsMouseOver && !displayinfo.PickObjectByMouse
                && displayinfo.MouseButtons == MouseButtons.Left && displayinfo.MouseStatus == MouseStatus.MouseDown)
            {
                if (!ISSELECTED)
                {
                    ISSELECTED = true;
                    SelectedObjectFromPick();
                }
                displayinfo.PickObjectByMouse = true;
            }
        }
        #endregion
    }
}
