/*
 * Loads a probe or path file into the G-code editor and rebuilds a height-coloured surface from it
 * for 3D and 2D display. RebuildPointCloudFromEditorText walks every editor line. Lines whose
 * parsed command code is 50 become path points in MainPoints, and lines handed to InsertPlot with
 * X, Y and Z become probe points in probePoint3Ds. RefreshPointCloudSurface then triangulates the
 * probe points into listMesh and paints textureBitmap. PrepareDrawObjectForGLBuffer must run after
 * that rebuild, because it subdivides listMesh and uploads vertex, normal, index, edge and texture
 * data to OpenGL. Add3DVectorsToGL draws probe points as coloured columns, or path points as
 * spheres joined by lines when there are no probe points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using OpenTK;
using System.ComponentModel;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using HyrelPrinterControls;
using Repetrel.GcodeClasses;
using System.Linq;
using System.Threading;
using System.Timers;
using Utils;


namespace Repetrel
{
    /// <summary>
    /// Holds two point sets: probePoint3Ds, the measured surface, and MainPoints, the path
    /// positions. When any probe point exists it decides the 3D drawing, and MainPoints is drawn
    /// only when there are none.
    /// </summary>
    [Serializable]
    public class PointCloudActionObject : ActionObject
    {
        /// <summary>
        /// List of mesh objects for point cloud surface rendering
        /// </summary>
        public List<MeshObj> listMesh = new List<MeshObj>();
        private List<Vector3> vecs = new List<Vector3>();

        // for mesh rendering
        protected int[] indices = null;
        /// <summary>
        /// OpenGL buffer names for the surface, in order: vertex positions, normals and the element
        /// index array.
        /// </summary>
        protected int[] bufs = null;
        /// <summary>
        /// Single OpenGL texture name holding the uploaded textureBitmap colours.
        /// </summary>
        protected int[] texture = null;
        /// <summary>
        /// OpenGL buffer names for the wireframe: edge vertex positions, then edge indices.
        /// </summary>
        protected int[] edgebufs = null;
        /// <summary>
        /// OpenGL buffer name holding the per-vertex texture coordinates.
        /// </summary>
        private int[] textureBufferId = null;

        /// <summary>
        /// Positions read from command-50 lines, in file order; Add3DVectorsToGL joins them with
        /// lines when there are no probe points.
        /// </summary>
        private List<Point3D> MainPoints = new List<Point3D>();
        /// <summary>
        /// Subdivision depth: SubDividMesh runs EdgeLevel - 1 passes, so 2 gives one pass and turns
        /// each triangle into four.
        /// </summary>
        private int EdgeLevel = 2;
        private int edgeLength = 1;
        /// <summary>
        /// True only after PrepareDrawObjectForGLBuffer has uploaded every buffer; Clear deletes GL
        /// objects only while it is true.
        /// </summary>
        protected bool hasBuf = false;

        /// <summary>
        /// True once two or more probe points have been inserted.
        /// </summary>
        public bool HasCloudPoints => (probePoint3Ds.Count > 1 ? true : false);
        public bool IsReady = false;
        public int ShaderProgramID = 0;
        /// <summary>
        /// Index in MainPoints where a new polyline starts in Add3DVectorsToGL; set from the line
        /// tagged "center point".
        /// </summary>
        public int CenterPointIndex = 0;
        /// <summary>
        /// One pixel per whole unit of X and Y extent, coloured by interpolated height; null when
        /// the extent is under one unit or before a surface is built.
        /// </summary>
        public Bitmap textureBitmap = null;
        StlObject PointStl = new StlObject();
        StlObject CubeStl = new StlObject();
        /// <summary>
        /// Loads the sphere mesh used for path points and the cube used for probe columns from
        /// embedded resources; the cube is moved half a unit up in Z once, before any drawing
        /// scales it.
        /// </summary>
        public PointCloudActionObject()
        {
            actionType = ActionType.PointCloud;
            GcodeFileType = GCODEFILETYPE.PCD;
            PointStl.LoadBytes(Repetrel.Properties.Resources.sphere);
            CubeStl.LoadBytes(Repetrel.Properties.Resources.unitcube);
            CubeStl.Shift(0.0f, 0.0f, 0.5f);
        }
        /// <summary>
        /// Shallow copy through reflection: only public instance properties that have a setter are
        /// copied, so fields such as listMesh, IsReady or ProbeMinZ start fresh in the clone, and
        /// reference-typed property values end up shared by both objects.
        /// </summary>
        public override ActionObject Clone()
        {
            PointCloudActionObject clonedObj = new PointCloudActionObject();
            foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                string propName = property.Name;
                var value = this.GetType().GetProperty(propName).GetValue(this, null);
                var info = clonedObj.GetType().GetProperty(propName);

                if (info != null && info.CanWrite)
                    clonedObj.GetType().GetProperty(propName).SetValue(clonedObj, value, null);
            }
            // Assigned directly because the reflection loop above reaches properties only.
            clonedObj.actionType = actionType;

            return clonedObj;
        }



        /// <summary>
        /// Resets the mesh and the bounds, then reads the file into GcodeEditor and rebuilds every
        /// point set from its lines; it returns true whatever the file held.
        /// </summary>
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            base.LoadFile(filename);
            fullFileName = filename;
            listMesh.Clear();
            // Sentinels: MaxValue for minimums and MinValue for maximums, so the first point
            // compared replaces both.
            XMin = float.MaxValue;
            XMax = float.MinValue;
            YMin = ZMin = XMin;
            YMax = ZMax = XMax;

            IsReady = false;

            GcodeEditor.ReadFile(filename, true);
            RebuildPointCloudFromEditorText();

            return true;
        }
        public override void ReloadFile()
        {
            // Re-reads the same file through LoadFile before the base reload runs.
            LoadFile(FULLFILENAME, true);
            base.ReloadFile();

        }
        /// <summary>
        /// Rebuilds MainPoints and probePoint3Ds from the editor's current lines, then the surface.
        /// IsReady stays false until RefreshPointCloudSurface finishes, so Add3DVectorsToGL draws
        /// nothing in between.
        /// </summary>
        public void RebuildPointCloudFromEditorText()
        {
            IsReady = false;

            MainPoints.Clear();

            // Once an "M30" line has been seen, this latches and every later line goes to
            // InsertPlot.
            bool hasM30Code = false;
            string m30Code = "";
            float z = 0.0f;
            float x = 0.0f;
            float y = 0.0f;
            // Probe points and their Z range start over, so a rebuild never keeps points from
            // earlier text.
            ResetProbePoint3Ds();
            foreach (var codeBytes in GcodeEditor.gcodeBytesList)
            {
                GCodeShort gshort = new GCodeShort(codeBytes);
                gshort.parse(PARSE_MODE.GCODE);
                // A missing axis keeps its previous value, starting from zero. For example, "X1
                // Y2" then "Z3" adds (1,2,0) and then (1,2,3).
                if (gshort.compressedCommand == 50)
                {
                    string line = System.Text.Encoding.ASCII.GetString(codeBytes);
                    // Records the index this point is about to take. The tag must not start the
                    // line, since IndexOf returning 0 fails the test.
                    if (line.IndexOf("center point") > 0)
                        CenterPointIndex = MainPoints.Count;
                    if (gshort.hasZ)
                        z = gshort.z;
                    if (gshort.hasX)
                        x = gshort.x;
                    if (gshort.hasY)
                        y = gshort.y;

                    MainPoints.Add(new Point3D(x, y, z));
                }
                // While the editor reports IsM30Code, lines are skipped until one starts with
                // "M30". When IsM30Code is false, every line, command-50 lines included, goes to
                // InsertPlot.
                if (GcodeEditor.IsM30Code && !hasM30Code)
                {
                    m30Code = System.Text.Encoding.ASCII.GetString(codeBytes);
                    if (m30Code.StartsWith("M30"))
                        hasM30Code = true;
                }
                else
                {
                    // False suppresses a redraw per line; RefreshPointCloudSurface requests a
                    // single redraw at its end.
                    InsertPlot(gshort.Text, false);
                    continue;


                }
            }

            // The probed points become the surface mesh and its height bitmap; this also marks
            // the object ready.
            RefreshPointCloudSurface(probePoint3Ds);
        }
        /// <summary>
        /// Rebuild the surface bitmap using RBF interpolation class
        /// </summary>
        /// <param name="points"></param>
        private void RefreshPointCloudSurface(List<Point3D> points)
        {
            IsReady = false;
            // Needs at least six probe points; with fewer, the object is marked ready and listMesh
            // and textureBitmap keep whatever they held.
            if (probePoint3Ds.Count <= 5)
            {
                IsReady = true;
                return;
            }


            // Bounds are recomputed from the points, overwriting what LoadFile set; each ternary
            // keeps the current bound unless the item exceeds it.
            XMin = YMin = ZMin = float.MaxValue;
            XMax = YMax = ZMax = float.MinValue;
            foreach (Point3D item in points)
            {
                XMin = XMin < item.X ? XMin : (float)item.X;
                YMin = YMin < item.Y ? YMin : (float)item.Y;
                ZMin = ZMin < item.Z ? ZMin : (float)item.Z;

                XMax = XMax > item.X ? XMax : (float)item.X;
                YMax = YMax > item.Y ? YMax : (float)item.Y;
                ZMax = ZMax > item.Z ? ZMax : (float)item.Z;

            }
            // All points on one X or one Y value leave no area to triangulate or paint, for
            // example every probe at Y = 5, so the object is marked ready without a mesh.
            if (XMax - XMin == 0 || YMax - YMin == 0)
            {
                IsReady = true;
                return;
            }

            // The border spans the full bounding box so BowyerWatson can insert every point inside
            // it.
            DelaunayTriangulator dt = new DelaunayTriangulator();
            dt.GenerateBorder(XMin, YMin, ZMin, XMax, YMax, ZMax);

            var triangles = dt.BowyerWatson(points);

            listMesh.Clear();



            foreach (Triangle tri in triangles)
            {
                MeshObj obj = new MeshObj();
                obj.p0 = new Vector3((float)tri.Vertices[0].X, (float)tri.Vertices[0].Y, (float)tri.Vertices[0].Z);
                obj.p1 = new Vector3((float)tri.Vertices[1].X, (float)tri.Vertices[1].Y, (float)tri.Vertices[1].Z);
                obj.p2 = new Vector3((float)tri.Vertices[2].X, (float)tri.Vertices[2].Y, (float)tri.Vertices[2].Z);
                obj.normal = normal(obj.p0, obj.p1, obj.p2);

                float angle = getMinAngleTriangle(obj);

                // Keeps only triangles whose three corners match probe points by X and Y, so
                // triangles that reach beyond the probed shape are dropped.
                if (IsValidateMesh(obj))
                {
                    listMesh.Add(obj);
                }

            }

            // hasBuf is cleared because the uploaded GL buffers were built from the previous mesh;
            // the redraw request is made only on this full path, not on the early returns.
            MakeRBFBitmap(points);
            IsReady = true;
            hasBuf = false;
            RequestRedraw3D?.Invoke();

        }
        /// <summary>
        /// Interpolate Z value using RBF interpolation
        /// </summary>
        /// <param name="points"></param>
        private void MakeRBFBitmap(List<Point3D> points)
        {
            // Every point feeds the interpolator; GetZ below evaluates the fitted surface at any
            // X, Y.
            RBFInterpolation rbf = new RBFInterpolation(points.Count, points);
            rbf.calculate();

            // Truncation gives one pixel per whole unit. For example, XMin 0 and XMax 10.7 give a
            // width of 10, and an extent under 1 gives 0 and no bitmap.
            int width = (int)(XMax - XMin);
            int height = (int)(YMax - YMin);

            // The old bitmap is released before it is replaced or set to null.
            if (textureBitmap != null)
                textureBitmap.Dispose();

            if (width == 0 || height == 0)
            {
                textureBitmap = null;
                return;
            }

            textureBitmap = new Bitmap(width, height);
            for (int yi = 0; yi < height; ++yi)
            {
                for (int xi = 0; xi < width; ++xi)
                {

                    // Pixel (xi, yi) samples the surface at (XMin + xi, YMin + yi), so bitmap row
                    // 0 holds the YMin edge.
                    double z = rbf.GetZ(XMin + xi, YMin + yi);
                    // Maps height to a hue value from 240 at ZMin down to 0 at ZMax. For example,
                    // ZMin 0, ZMax 2 and z 0.5 give (1 - 0.25) * 240 = 180.
                    z = (1 - (((z - ZMin) / (ZMax - ZMin)))) * 240;
                    int r, g, b;

                    RBFInterpolation.HsvToRgb(z, 1, 1, out r, out g, out b);
                    textureBitmap.SetPixel(xi, yi, Color.FromArgb(r, g, b));
                }
            }


        }
        /// <summary>
        /// obtain the minimum angle from the triangle that must be greater than zero. 
        /// if the angle is zero, there are points that are the same or on a straight line.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public float getMinAngleTriangle(MeshObj obj)
        {
            // Uses side lengths in the XY plane only and ignores Z: c = |p0p1|, a = |p1p2|, b =
            // |p2p0|.
            float A, B, C;
            float c = (float)Math.Sqrt((obj.p0.X - obj.p1.X) * (obj.p0.X - obj.p1.X) + (obj.p0.Y - obj.p1.Y) * (obj.p0.Y - obj.p1.Y));
            float a = (float)Math.Sqrt((obj.p1.X - obj.p2.X) * (obj.p1.X - obj.p2.X) + (obj.p1.Y - obj.p2.Y) * (obj.p1.Y - obj.p2.Y));
            float b = (float)Math.Sqrt((obj.p2.X - obj.p0.X) * (obj.p2.X - obj.p0.X) + (obj.p2.Y - obj.p0.Y) * (obj.p2.Y - obj.p0.Y));
            // Law of cosines: C is the angle at p1 and B the angle at p0. For example, with (0,0),
            // (1,0), (0,1), c = 1, a = √2 and b = 1, which gives C = 45 and B = 90.
            C = (float)(Math.Acos((c * c + a * a - b * b) / (2 * c * a)) * 180 / Math.PI);
            B = (float)(Math.Acos((c * c + b * b - a * a) / (2 * c * b)) * 180 / Math.PI);
            // The third angle, at p2, comes from the angle sum; in the example it is 45, so the
            // minimum returned is 45.
            A = 180 - B - C;
            float minAngle = A > B ? B : A;
            minAngle = minAngle < C ? minAngle : C;

            return minAngle;
        }
        /// <summary>
        /// Check all 3 points are on the probe points.
        /// Sometimes, the probed points do not form a perfect square, so there may exist some triangle that are beyond the boundary shape.
        /// </summary>
        /// <param name="mesh"></param>
        /// <returns></returns>
        public bool IsValidateMesh(MeshObj mesh)
        {
            // One flag per corner; each corner takes the Z of the first probe point with the same
            // X and Y.
            bool[] found = new bool[3];
            foreach (Point3D point in probePoint3Ds)
            {
                // The match is exact: a vertex narrowed to float matches only when its value,
                // widened back to double, equals the probe coordinate.
                if (found[0] == false && point.X == mesh.p0.X && point.Y == mesh.p0.Y)
                {
                    found[0] = true;
                    mesh.p0.Z = (float)point.Z; ;
                }
                if (found[1] == false && point.X == mesh.p1.X && point.Y == mesh.p1.Y)
                {
                    found[1] = true;
                    mesh.p1.Z = (float)point.Z;
                }

                if (found[2] == false && point.X == mesh.p2.X && point.Y == mesh.p2.Y)
                {
                    found[2] = true;
                    mesh.p2.Z = (float)point.Z;
                }
                // Stops scanning as soon as all three corners have been found.
                if (found[0] && found[1] && found[2])
                {
                    return true;
                }
            }
            if (!found[0] || !found[1] || !found[2])
                return false;
            return true;
        }


        #region Pior Code
        /// <summary>
        /// Releases every GL object from the last upload, then forces a full garbage collection and
        /// waits for finalizers. The GL calls need this object's GL context to be current on the
        /// calling thread.
        /// </summary>
        public void Clear()
        {
            if (hasBuf)
            {
                GL.DeleteBuffers(3, bufs);
                GL.DeleteBuffers(2, edgebufs);
                GL.DeleteTextures(1, texture);
                GL.DeleteBuffers(1, textureBufferId);

            }
            hasBuf = false;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Compiles the vertex and fragment shaders from resources and links them into a new
        /// program whose id is returned. No compile or link status is read here.
        /// </summary>
        public int CreateShaderProgram()
        {
            int program = OpenTK.Graphics.OpenGL.GL.CreateProgram();
            int s1 = OpenTK.Graphics.OpenGL.GL.CreateShader(OpenTK.Graphics.OpenGL.ShaderType.VertexShader);
            int s2 = OpenTK.Graphics.OpenGL.GL.CreateShader(OpenTK.Graphics.OpenGL.ShaderType.FragmentShader);

            GL.ShaderSource(s1, Repetrel.Properties.Resources.vertexShaderProgram);
            GL.ShaderSource(s2, Repetrel.Properties.Resources.fragShaderProgram);

            GL.CompileShader(s1);
            GL.CompileShader(s2);

            GL.AttachShader(program, s1);
            GL.AttachShader(program, s2);

            GL.LinkProgram(program);

            // The linked program keeps its executable, so the shader objects can be detached and
            // deleted straight after linking.
            GL.DetachShader(program, s1);
            GL.DetachShader(program, s2);

            GL.DeleteShader(s1);
            GL.DeleteShader(s2);

            return program;
        }



        /// <summary>
        /// Midpoint subdivision: the three corner triangles plus the inner triangle of edge
        /// midpoints. All four keep the source triangle's winding, and each gets a freshly computed
        /// normal.
        /// </summary>
        public List<MeshObj> SubDividMesh(MeshObj tri)
        {
            List<MeshObj> listQueue = new List<MeshObj>();

            Vector3 mid0 = new Vector3((tri.p0.X + tri.p1.X) / 2, (tri.p0.Y + tri.p1.Y) / 2, (tri.p0.Z + tri.p1.Z) / 2);
            Vector3 mid1 = new Vector3((tri.p1.X + tri.p2.X) / 2, (tri.p1.Y + tri.p2.Y) / 2, (tri.p1.Z + tri.p2.Z) / 2);
            Vector3 mid2 = new Vector3((tri.p2.X + tri.p0.X) / 2, (tri.p2.Y + tri.p0.Y) / 2, (tri.p2.Z + tri.p0.Z) / 2);

            MeshObj obj1 = new MeshObj();
            obj1.p0 = tri.p0;
            obj1.p1 = mid0;
            obj1.p2 = mid2;
            obj1.normal = normal(obj1.p0, obj1.p1, obj1.p2);
            listQueue.Add(obj1);

            MeshObj obj2 = new MeshObj();
            obj2.p0 = mid0;
            obj2.p1 = tri.p1;
            obj2.p2 = mid1;
            obj2.normal = normal(obj2.p0, obj2.p1, obj2.p2);
            listQueue.Add(obj2);

            MeshObj obj3 = new MeshObj();
            obj3.p0 = mid2;
            obj3.p1 = mid1;
            obj3.p2 = tri.p2;
            obj3.normal = normal(obj3.p0, obj3.p1, obj3.p2);
            listQueue.Add(obj3);

            MeshObj obj4 = new MeshObj();
            obj4.p0 = mid0;
            obj4.p1 = mid1;
            obj4.p2 = mid2;
            obj4.normal = normal(obj4.p0, obj4.p1, obj4.p2);
            listQueue.Add(obj4);

            return listQueue;

        }
        /// <summary>
        /// Applies the four-way split EdgeLevel - 1 times, so n triangles become n * 4^(EdgeLevel -
        /// 1). For example, 50 triangles become 200 at EdgeLevel 2.
        /// </summary>
        public List<MeshObj> SubDividMesh()
        {
            // With EdgeLevel below 2 the loop never runs and listMesh itself is returned, not a
            // copy.
            List<MeshObj> currentQueue = listMesh;
            for (int iLevel = 2; iLevel <= EdgeLevel; iLevel++)
            {

                List<MeshObj> nextQueue = new List<MeshObj>();
                foreach (var tri in currentQueue)
                {
                    nextQueue.AddRange(SubDividMesh(tri));
                }
                currentQueue = nextQueue;
            }

            return currentQueue;

        }

        /// <summary>
        /// Builds flat-shaded triangle arrays, wireframe arrays and the texture from the subdivided
        /// mesh and uploads them; it must follow a rebuild that produced textureBitmap.
        /// </summary>
        public void PrepareDrawObjectForGLBuffer(ObjectVisualizationSettingInfo dispInfo)
        {


            hasBuf = false;
            List<MeshObj> workingList = null;


            // No bitmap means fewer than six probe points or an extent under one unit, so nothing
            // is uploaded and hasBuf stays false.
            if (textureBitmap == null)
                return;

            workingList = SubDividMesh();



            int count = workingList.Count;
            // Nine floats per triangle: three vertices of three components each; texcoords need
            // two per vertex, so six per triangle.
            float[] vertices = new float[count * 3 * 3];
            if (this.indices != null)
                this.indices = null;
            this.indices = new int[count * 3 * 3];
            float[] normals = new float[count * 3 * 3];
            float[] texcoords = new float[count * 3 * 2];

            // Eighteen floats per triangle: three edges, each with two endpoints of three
            // coordinates; edge vertices are repeated so each segment is independent.
            int edgeCount = count * 18;
            float[] edgeVertices = new float[edgeCount];
            int[] edgeIndices = new int[2 * edgeCount];


            int index = 0;
            int jindex = 0;



            // Names left from a previous call are deleted before new ones are generated, so
            // repeated calls do not pile up GL objects.
            if (bufs != null)
            {
                GL.DeleteBuffers(3, bufs);
                GL.DeleteBuffers(2, edgebufs);
                GL.DeleteTextures(1, texture);
                GL.DeleteBuffers(1, textureBufferId);

                bufs = null;
            }
            float step = ((ZMax - ZMin) / 10);
            if (hasBuf == false || bufs == null)
            {
                bufs = new int[3];
                edgebufs = new int[2];
                texture = new int[1];
                textureBufferId = new int[1];


                // Generate buffer array name
                GL.GenBuffers(3, bufs);
                GL.GenBuffers(2, edgebufs);
                GL.GenBuffers(1, textureBufferId);

                int eindex = 0;
                int iv = 0;
                int colorIndex = -1;

                float width = (XMax - XMin);
                float height = (YMax - YMin);
                int ti = 0;



                for (int kindex = 0; kindex < workingList.Count; kindex++)
                {


                    vertices[index] = workingList[kindex].p0.X;
                    vertices[index + 1] = workingList[kindex].p0.Y;
                    vertices[index + 2] = workingList[kindex].p0.Z;
                    vertices[index + 3] = workingList[kindex].p1.X;
                    vertices[index + 4] = workingList[kindex].p1.Y;
                    vertices[index + 5] = workingList[kindex].p1.Z;
                    vertices[index + 6] = workingList[kindex].p2.X;
                    vertices[index + 7] = workingList[kindex].p2.Y;
                    vertices[index + 8] = workingList[kindex].p2.Z;

                    // Texture coordinates are the vertex's place in the bounding box. For example,
                    // XMin 0, width 20 and X 5 give u = 0.25. Midpoints stay inside their
                    // triangle, so values stay within 0 to 1.
                    texcoords[ti] = (float)(workingList[kindex].p0.X - XMin) / width;
                    texcoords[ti + 1] = (float)(workingList[kindex].p0.Y - YMin) / height;

                    texcoords[ti + 2] = (float)(workingList[kindex].p1.X - XMin) / width;
                    texcoords[ti + 3] = (float)(workingList[kindex].p1.Y - YMin) / height;

                    texcoords[ti + 4] = (float)(workingList[kindex].p2.X - XMin) / width;
                    texcoords[ti + 5] = (float)(workingList[kindex].p2.Y - YMin) / height;


                    // The same face normal is written for all three vertices, giving flat shading
                    // per triangle.
                    normals[index] = workingList[kindex].normal.X;
                    normals[index + 1] = workingList[kindex].normal.Y;
                    normals[index + 2] = workingList[kindex].normal.Z;

                    normals[index + 3] = workingList[kindex].normal.X;
                    normals[index + 4] = workingList[kindex].normal.Y;
                    normals[index + 5] = workingList[kindex].normal.Z;


                    normals[index + 6] = workingList[kindex].normal.X;
                    normals[index + 7] = workingList[kindex].normal.Y;
                    normals[index + 8] = workingList[kindex].normal.Z;



                    indices[index] = index;
                    indices[index + 1] = index + 1;
                    indices[index + 2] = index + 2;

                    indices[index + 3] = index + 3;
                    indices[index + 4] = index + 4;
                    indices[index + 5] = index + 5;

                    indices[index + 6] = index + 6;
                    indices[index + 7] = index + 7;
                    indices[index + 8] = index + 8;

                    // Edge indices simply count up, one per edge vertex, so entry k points to the
                    // k-th endpoint in edgeVertices.
                    edgeIndices[eindex++] = iv++;
                    edgeIndices[eindex++] = iv++;


                    edgeVertices[jindex] = workingList[kindex].p0.X;
                    edgeVertices[jindex + 1] = workingList[kindex].p0.Y;
                    edgeVertices[jindex + 2] = workingList[kindex].p0.Z;
                    edgeVertices[jindex + 3] = workingList[kindex].p1.X;
                    edgeVertices[jindex + 4] = workingList[kindex].p1.Y;
                    edgeVertices[jindex + 5] = workingList[kindex].p1.Z;

                    edgeIndices[eindex++] = iv++;
                    edgeIndices[eindex++] = iv++;

                    edgeVertices[jindex + 6] = workingList[kindex].p1.X;
                    edgeVertices[jindex + 7] = workingList[kindex].p1.Y;
                    edgeVertices[jindex + 8] = workingList[kindex].p1.Z;
                    edgeVertices[jindex + 9] = workingList[kindex].p2.X;
                    edgeVertices[jindex + 10] = workingList[kindex].p2.Y;
                    edgeVertices[jindex + 11] = workingList[kindex].p2.Z;

                    edgeIndices[eindex++] = iv++;
                    edgeIndices[eindex++] = iv++;

                    edgeVertices[jindex + 12] = workingList[kindex].p2.X;
                    edgeVertices[jindex + 13] = workingList[kindex].p2.Y;
                    edgeVertices[jindex + 14] = workingList[kindex].p2.Z;
                    edgeVertices[jindex + 15] = workingList[kindex].p0.X;
                    edgeVertices[jindex + 16] = workingList[kindex].p0.Y;
                    edgeVertices[jindex + 17] = workingList[kindex].p0.Z;

                    jindex += 18;


                    index += 9;
                    ti += 6;



                }





                GL.GenBuffers(3, bufs);
                GL.BindBuffer(BufferTarget.ArrayBuffer, bufs[0]);
                GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Length * 4), vertices, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ArrayBuffer, bufs[1]);
                GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(normals.Length * 4), normals, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, bufs[2]);
                GL.BufferData<int>(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Length * 4), indices, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);


                // load texturecoords
                GL.GenBuffers(1, out textureBufferId[0]);
                GL.BindBuffer(BufferTarget.ArrayBuffer, textureBufferId[0]);
                GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(texcoords.Length * 4), texcoords, BufferUsageHint.StaticDraw);
                GL.TexCoordPointer(2, TexCoordPointerType.Float, 2 * 4, IntPtr.Zero);
                GL.EnableClientState(ArrayCap.TextureCoordArray);
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);


                // Converts the bitmap to RGBA floats in row order, so the first row, YMin, lands
                // at texture coordinate v = 0, matching the texcoords above.
                float[] pix = LoadTexture(textureBitmap);
                GL.CreateTextures(TextureTarget.Texture2D, 1, out texture[0]);
                // Immutable storage with one mip level in 32-bit float RGBA, filled by the
                // sub-image upload below; these direct-state calls need OpenGL 4.5 or later.
                GL.TextureStorage2D(texture[0], 1, OpenTK.Graphics.OpenGL.SizedInternalFormat.Rgba32f, textureBitmap.Width, textureBitmap.Height);

                GL.BindTexture(TextureTarget.Texture2D, texture[0]);
                GL.TextureSubImage2D(texture[0], 0, 0, 0, textureBitmap.Width, textureBitmap.Height, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.Float, pix);



                // Edge data is uploaded last; edgeLength records the edge float count and hasBuf
                // marks the upload complete.
                GL.GenBuffers(2, edgebufs);
                GL.BindBuffer(BufferTarget.ArrayBuffer, edgebufs[0]);
                GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(4 * edgeCount), edgeVertices, BufferUsageHint.StaticDraw);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, edgebufs[1]);
                GL.BufferData<int>(BufferTarget.ElementArrayBuffer, (IntPtr)(edgeCount * 2 * 4), edgeIndices, BufferUsageHint.StaticDraw);



                edgeLength = edgeCount;
                hasBuf = true;



            }
        }
        /// <summary>
        /// Copies a bitmap into RGBA floats scaled 0 to 1, with alpha fixed at 1; it reads raw
        /// memory, so it needs unsafe code enabled.
        /// </summary>
        unsafe private float[] LoadTexture(Bitmap bmp)
        {
            float[] result;
            int width = bmp.Width, height = bmp.Height;


            result = new float[width * height * 4];
            int p = 0;


            System.Drawing.Imaging.BitmapData bmp_data = null;

            try
            {
                // Lock the bitmap's bits (only reading)
                bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // Get a pointer to the first pixel

                var ptr = (byte*)bmp_data.Scan0.ToPointer();

                // Rows are padded to a 4-byte stride. For example, a width of 10 gives 30 pixel
                // bytes, a stride of 32 and 2 bytes to skip per row.
                int padding = bmp_data.Stride - bmp_data.Width * 3;



                for (int y = 0; y < bmp_data.Height; y++)
                {
                    for (int x = 0; x < bmp_data.Width; x++)
                    {



                        // 24bpp GDI+ pixels are stored as blue, green, red in memory, so byte 2 is
                        // red.
                        result[p++] = ptr[2] / 255.0f;
                        result[p++] = ptr[1] / 255.0f;
                        result[p++] = ptr[0] / 255.0f;
                        result[p++] = 1;
                        ptr += 3;
                    }

                    ptr += padding;

                }






            }
            finally
            {
                // Make sure the bitmap is unlocked
                bmp.UnlockBits(bmp_data);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Draws nothing until IsReady. Transforms are applied to vertices in reverse order of the
        /// calls: scale, then X, Y and Z rotations, then translation.
        /// </summary>
        public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
        {
            if (!IsReady) return;

            GL.PushMatrix();

            GL.Translate(XOffset, YOffset, zOffset);
            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            GL.Scale(scaleX, scaleY, scaleZ);

            int index = 0;
            if (probePoint3Ds.Count > 0)
            {
                float range = ProbeMaxZ - ProbeMinZ;
                float xyScale = displayinfo.ProbeXYScaleLevel;
                float zScale = displayinfo.ProbeZScaleLevel;
                // With AutoFloor the floor is the lowest probe Z; otherwise it is the user's floor
                // level from the display settings.
                float floor = displayinfo.AutoFloor ? ProbeMinZ : displayinfo.ProbeZFloorLevel;


                for (int i = 0; i < probePoint3Ds.Count; i++)
                {
                    Point3D point = probePoint3Ds[i];
                    float zh = 1.0f;
                    // A floor below the data is ignored and heights start at ProbeMinZ. For
                    // example, with floor 3, ProbeMinZ 2, zScale 1 and Z 2.5, zh = -0.5 and the
                    // column is skipped.
                    if (ProbeMinZ > floor)
                        zh = (float)((point.Z - ProbeMinZ) * zScale);
                    else
                    {
                        zh = (float)((point.Z - floor) * zScale);
                    }

                    // Same hue scale as the bitmap, but over the probe Z range rather than the
                    // mesh bounds.
                    double zcolor = (1 - ((point.Z - ProbeMinZ) / (ProbeMaxZ - ProbeMinZ))) * 240;
                    int r, g, b;

                    RBFInterpolation.HsvToRgb(zcolor, 1, 1, out r, out g, out b);
                    // Zero or negative heights are not drawn; with AutoFloor that always skips the
                    // lowest point, whose zh is 0.
                    if (zh > 0)
                        CubeStl.Draw(System.Drawing.Color.FromArgb(r, g, b), new Vector3((float)point.X, (float)point.Y, (float)point.Z - ProbeMinZ), new Vector3(0, 0, 0), new Vector3(xyScale, xyScale, zh));

                }
            }
            else
            {
                Point3D btmPoint = Point3D.Empty;
                // Each point is drawn as a small cyan sphere and joined to the previous one. A new
                // polyline starts at index 0 and at CenterPointIndex; for example, with P0 to P4
                // and CenterPointIndex 3, P2 and P3 are not joined.
                foreach (Point3D point in MainPoints)
                {
                    PointStl.Draw(System.Drawing.Color.Cyan, point.ToVector3(), new Vector3(0, 0, 0), new Vector3(0.1f, 0.1f, 0.1f));

                    if (index == 0 || index == CenterPointIndex)
                    {
                        btmPoint = point;
                    }
                    else
                    {

                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(btmPoint.ToVector3());
                        GL.Vertex3(point.ToVector3());
                        GL.End();

                        btmPoint = point;
                    }

                    index++;


                }


            }



            GL.PopMatrix();
        }


        /// <summary>
        /// Draws listMesh edges in red using X and Y only, and each entry of vecs as a green circle
        /// 2 units across.
        /// </summary>
        public void DrawObject2D(Graphics g)
        {
            Pen lineP = new Pen(Color.Red, 1);
            Pen pointP = new Pen(Color.Green, 1);
            foreach (MeshObj mesh in listMesh)
            {
                g.DrawLine(lineP, new PointF(mesh.p0.X, mesh.p0.Y), new PointF(mesh.p1.X, mesh.p1.Y));
                g.DrawLine(lineP, new PointF(mesh.p1.X, mesh.p1.Y), new PointF(mesh.p2.X, mesh.p2.Y));
                g.DrawLine(lineP, new PointF(mesh.p2.X, mesh.p2.Y), new PointF(mesh.p0.X, mesh.p0.Y));
            }

            foreach (Vector3 p in vecs)
            {
                g.DrawEllipse(pointP, p.X - 1, p.Y - 1, 2, 2);
            }
        }
        /// <summary>
        /// Returns every editor line except those starting with "&gt;TO", each followed by a line
        /// break.
        /// </summary>
        public string GetGcodeString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte[] bline in GcodeEditor.gcodeBytesList)
            {
                if (System.Text.Encoding.ASCII.GetString(bline).StartsWith(">TO"))
                    continue;
                sb.AppendLine(System.Text.Encoding.ASCII.GetString(bline));
            }

            return sb.ToString();
        }
        /// <summary>
        /// reset all probe point cloud and Z min and max 
        /// to start over
        /// </summary>
        public void ResetProbePoint3Ds()
        {
            // Sentinel Z range, so the next InsertPlot sets both the minimum and the maximum to
            // its Z.
            probePoint3Ds.Clear();
            ProbeMinZ = float.MaxValue;
            ProbeMaxZ = float.MinValue;
        }
        /// <summary>
        /// insert probe line contianing coordinates to the point cloud.
        /// </summary>
        /// <param name="probe"></param>
        public void InsertPlot(string probe, bool IsInvalidate = true)
        {
            GCodeShort gs = new GCodeShort();
            gs.parsePointCloud(probe);
            // A line missing any of X, Y or Z is reported on the console and changes nothing.
            if (gs.hasX == false || gs.hasY == false || gs.hasZ == false)
            {
                Console.WriteLine("Invalid probe line");
                return;
            }

            // The running Z range is what Add3DVectorsToGL uses for column heights and colours.
            ProbeMinZ = ProbeMinZ < gs.z ? ProbeMinZ : (float)gs.z;
            ProbeMaxZ = ProbeMaxZ > gs.z ? ProbeMaxZ : (float)gs.z;

            probePoint3Ds.Add(new Point3D(gs.x, gs.y, gs.z));
            // A redraw is requested only when IsInvalidate is true and a handler is attached.
            if (RequestRedraw3D != null & IsInvalidate)
                RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Probe points in insertion order; each has all three coordinates and feeds the
        /// triangulation, the interpolation and the column drawing.
        /// </summary>
        private List<Point3D> probePoint3Ds = new List<Point3D>();
        public float ProbeMinZ = float.MaxValue;
        public float ProbeMaxZ = float.MinValue;


        private System.Timers.Timer processProbeTimer = new System.Timers.Timer();

    }

}
