/*
 * Builds drawable point data for several shape kinds: spline, polyline, polyline with arc bulges,
 * four-corner solid, line-edged hatch, wipeout outline, single-line text and wrapped text. It also
 * provides an enum converter that shows Description attributes as text. Each shape's
 * resampleVertexs rebuilds two parallel inherited lists: m_vetexOrg holds the points and
 * m_vetexType holds a START, NORMAL or CLOSE marker for the point at the same index. setParam
 * stores every parameter, then calls resampleVertexs, normalizeVertexs, SetActionMatrix and
 * transMatrix in that order, while the property setters only rerun resampleVertexs. Save writes
 * the base data and then the shape's own fields, and Open reads them back in the same order after
 * base.Open.
 */
using OpenTK;
using Repetrel.utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace Repetrel.ZalnotraActionObject
{
    /// <summary>
    /// Smooth curve through its control vertices. The number of output points depends on how much
    /// the curve bends after flattening, not on how many control vertices there are.
    /// </summary>
    public class ZalnotraObjectModelSpline : ZalnotraObjectModel
    {


        // SPLINE
        [System.ComponentModel.DisplayName("Control Vertexs")]
        [System.ComponentModel.Category("Shape Information")]
        public List<ZalnotraVertex3> ControlVertexs
        {
            get
            {
                return this.m_controlVertexs;
            }
            set
            {
                // Stores the caller's list itself rather than a copy. Later edits to that list
                // show up only after something resamples again.
                this.m_controlVertexs = value;
                resampleVertexs();
            }
        }

        // IsClosed
        private bool m_isClosed;
        public bool Closed
        {
            get
            {
                return this.m_isClosed;
            }
            set
            {
                // Closed decides whether AddClosedCurve or AddCurve is used, so the points have to
                // be rebuilt whenever it changes.
                this.m_isClosed = value;
                resampleVertexs();
            }
        }

        List<ZalnotraVertex3> m_controlVertexs = new List<ZalnotraVertex3>();

        public ZalnotraObjectModelSpline()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.SPLINE;
        }

        /// <summary>
        /// Writes the backing fields directly instead of going through the properties, so
        /// resampleVertexs runs once rather than twice before the follow-up steps.
        /// </summary>
        public void setParam(List<ZalnotraVertex3> control, bool closed)
        {
            this.m_controlVertexs = control;
            this.m_isClosed = closed;

            this.resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            this.transMatrix();
        }

        /// <summary>
        /// Flattens the cardinal spline through the control points, closed when Closed is set,
        /// into line segments at a tolerance of 0.1. Each point's GDI+ path type is then mapped
        /// onto the program's start, close or normal vertex markers.
        /// </summary>
        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();

            // Only X and Y go into the GDI+ points. The Z of each control vertex is dropped, and
            // every output point gets Z = 0.
            PointF[] cPoints = new PointF[this.ControlVertexs.Count];

            int i = 0;
            foreach (ZalnotraVertex3 vertex in this.ControlVertexs)
            {
                cPoints[i].X = vertex.X;
                cPoints[i].Y = vertex.Y;
                ++i;
            }
            
            // 先用样条曲线求出路径点的集合。
            GraphicsPath path = new GraphicsPath();
            if (m_isClosed)
                path.AddClosedCurve(cPoints);
            else
                path.AddCurve(cPoints);
            // Translate(0, 0) leaves the identity matrix, so Flatten only swaps the curve for line
            // segments within 0.1 units of it and does not move them.
            Matrix mmMatrix = new Matrix();
            mmMatrix.Translate(0, 0);
            path.Flatten(mmMatrix, 0.1F);

            // i walks PathTypes in step with PathPoints, because entry i of each array describes
            // the same flattened point.
            i = 0;
            foreach (PointF p in path.PathPoints)
            {
                m_vetexOrg.Add(new Vector3(p.X, p.Y, 0));
                ZALNOTRA_VERTEX_TYPE type;
                // A path type of 0 becomes START, the three listed values become CLOSE, and any
                // other value becomes NORMAL.
                if (path.PathTypes[i] == 0)
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_START;
                else if (path.PathTypes[i] == 161 || path.PathTypes[i] == 129 || path.PathTypes[i] == 163)
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
                else
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;

                m_vetexType.Add(type);
                ++i;
            }
        }

        /// <summary>
        /// Stream layout after the base data: an Int32 count, then three floats (X, Y, Z) for each
        /// control vertex.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            writer.Write(ControlVertexs.Count);

            foreach(ZalnotraVertex3 vertex in ControlVertexs)
            {
                writer.Write(vertex.X);
                writer.Write(vertex.Y);
                writer.Write(vertex.Z);
            }

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            if (!base.Open(reader))
                return false;

            // Vertices are appended to the current list without clearing it first. No resample
            // runs here.
            int iCount = reader.ReadInt32();
            for (int i = 0; i < iCount; ++i )
            {
                m_controlVertexs.Add(new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
            }

            return true;
        }

    }

    /// <summary>
    /// Straight-segment path. Each control vertex becomes exactly one output point, shifted by
    /// m_offset, and closing adds a repeat of the first point.
    /// </summary>
    public class ZalnotraObjectModelPolyline : ZalnotraObjectModel
    {
        // vertexs
        public List<ZalnotraVertex3> m_controlVertexs = new List<ZalnotraVertex3>();
        [System.ComponentModel.DisplayName("Control Vertexs")]
        [System.ComponentModel.Category("Shape Information")]
        public List<ZalnotraVertex3> ControlVertexs
        {
            get
            {
                return this.m_controlVertexs;
            }
            set
            {
                this.m_controlVertexs = value;
                this.resampleVertexs();
            }
        }

        // IsClosed
        protected bool m_isClosed;
        [System.ComponentModel.DisplayName("IsClosed")]
        [System.ComponentModel.Category("Shape Information")]
        public bool Closed
        {
            get
            {
                return this.m_isClosed;
            }
            set
            {
                this.m_isClosed = value;
                this.resampleVertexs();
            }
        }


        public ZalnotraObjectModelPolyline()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.POLYLINE;
        }

        public void setParam(List<ZalnotraVertex3> control, bool closed)
        {
            // Sets the fields directly so the points are built once, then runs the follow-up steps
            // on them.
            this.m_controlVertexs = control;
            this.m_isClosed = closed;

            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();

            // Only the first control vertex is tagged START and the rest are NORMAL, so the whole
            // polyline forms one figure.
            bool isStart = true;
            int i = 0;
            foreach (ZalnotraVertex3 p in m_controlVertexs)
            {
                // Unlike the spline, Z is kept, and the inherited m_offset is added to every
                // coordinate. Example: vertex (1, 2, 0) with offset (10, 0, 0) becomes (11, 2, 0).
                m_vetexOrg.Add(new Vector3((float)p.X + this.m_offset.X, (float)p.Y + this.m_offset.Y,
                    (float)p.Z + this.m_offset.Z));

                // 设置每个点的类型
                if (isStart)
                {
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
                    isStart = false;
                }
                else
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);

                ++i;
            }

            // Closing appends a copy of the first output point, already offset, tagged CLOSE.
            // Three control vertices therefore give four points. With no control vertices,
            // m_vetexOrg[0] throws.
            if (m_isClosed)
            {
                m_vetexOrg.Add(m_vetexOrg[0]);
                m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE);
                ++i;
            }
        }

        /// <summary>
        /// Layout: base data, a Boolean for Closed, an Int32 count, then X, Y, Z floats for each
        /// vertex. LwPolyline writes its bulges straight after this.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            // isClosed
            writer.Write(this.m_isClosed);

            // control vertexs
            writer.Write(ControlVertexs.Count);

            foreach (ZalnotraVertex3 vertex in ControlVertexs)
            {
                writer.Write(vertex.X);
                writer.Write(vertex.Y);
                writer.Write(vertex.Z);
            }

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            if (!base.Open(reader))
                return false;

            // isClosed
            this.m_isClosed = reader.ReadBoolean();

            // Reads the count and vertex floats in the order Save wrote them, appending to the
            // existing list.
            int iCount = reader.ReadInt32();
            for (int i = 0; i < iCount; ++i)
            {
                m_controlVertexs.Add(new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
            }

            return true;
        }

    }

    /// <summary>
    /// Polyline whose segments can bow into circular arcs. The bulge stored for a vertex bends the
    /// segment from that vertex to the next one, and the flattened arc points are inserted between
    /// the two.
    /// </summary>
    public class ZalnotraObjectModelLwPolyline : ZalnotraObjectModelPolyline
    {
        /// <summary>
        /// Vertex Bulges
        /// </summary>
        private List<float> m_bulges = new List<float>();
        /// <summary>
        /// Needs at least one value per control vertex: resampleVertexs indexes it for every
        /// vertex, and Open reads exactly ControlVertexs.Count values. A bulge of 0 gives a
        /// straight segment.
        /// </summary>
        [System.ComponentModel.DisplayName("Bulges")]
        [System.ComponentModel.Category("Shape Information")]
        public List<float> Bulges
        {
            get
            {
                return this.m_bulges;
            }
            set
            {
                this.m_bulges = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraObjectModelLwPolyline()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.LWPOLYLINE;
        }

        /// <summary>
        /// Bulges are set before the vertices and resampling happens once at the end, so the two
        /// lists are only read together after both are in place.
        /// </summary>
        public void setParam(List<ZalnotraVertex3> control, List<float> bulges, bool closed)
        {
            this.m_bulges = bulges;
            this.m_isClosed = closed;
            this.m_controlVertexs = control;
            this.resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public override void resampleVertexs()
        {
            // Also clears m_vetex, which the Polyline base does not do. Control vertices keep
            // their Z, while arc points get Z = 0.
            m_vetex.Clear();
            m_vetexOrg.Clear();
            m_vetexType.Clear();

            bool isStart = true;
            // vertexLast and bulgeLast carry the previous vertex and its bulge. This lets the arc
            // for the segment (previous, current) be emitted before the current vertex is added.
            ZalnotraVertex3 vertexLast = null;
            float bulgeLast = 0f;
            int bulge_i = 0;
            int index = 0;

            foreach (ZalnotraVertex3 start in m_controlVertexs)
            {
                // last point
                if (vertexLast != null && bulgeLast != 0)
                {
                    // 圆心角
                    double a = 4 * Math.Atan(bulgeLast);
                    // 半弦长
                    double c = Math.Sqrt((vertexLast.X - start.X) * (vertexLast.X - start.X) + (vertexLast.Y - start.Y) * (vertexLast.Y - start.Y)) / 2;
                    // 半径
                    double bulge = Math.Abs(c / Math.Sin(a / 2));
                    // 圆心到弦的距离
                    double r = Math.Sqrt(bulge * bulge - c * c);

                    // 半弦所在直线斜率
                    double k = (start.Y - vertexLast.Y) / (start.X - vertexLast.X);
                    // Worked example for vertexLast (0,0), start (2,0) and bulge 1: a = 4·atan(1)
                    // = π, half chord c = 1, radius = |1 / sin(π/2)| = 1, centre-to-chord distance
                    // r = 0, and slope k = 0.
                    double i = 1;
                    // i is +1 when the chord runs toward +X and -1 otherwise. The offset i·r·(k,
                    // -1)/√(k²+1) is perpendicular to the chord direction (1, k). In the example r
                    // = 0, so the centre is the chord midpoint (1, 0).
                    if (vertexLast.X < start.X)
                        i = 1f;
                    else
                        i = -1f;

                    // 圆心
                    double x = (start.X + vertexLast.X) / 2 + i * r * k / Math.Sqrt(k * k + 1);
                    // For a vertical chord k is infinite. That makes k / Math.Sqrt(k*k + 1) in x
                    // NaN, while this y term shrinks to zero and leaves y at the chord midpoint.
                    double y = (start.Y + vertexLast.Y) / 2 - i * r * 1 / Math.Sqrt(k * k + 1);
                    // A vertical chord has an infinite slope: the centre is level with its
                    // midpoint, r to the right of an upward chord and to the left of a downward one.
                    if (double.IsInfinity(k))
                        x = (start.X + vertexLast.X) / 2 + r * Math.Sign(k);

                    // 圆上点到圆心直线斜率
                    double sin_angle = Math.Atan((vertexLast.Y - y) / (vertexLast.X - x));
                    // 对角
                    double b = (Math.PI - a) / 2;
                    // 起始角度： 圆上点到圆心直线和x轴之间的夹角
                    float start_angle = (float)(sin_angle * 180 / Math.PI);
                    // 扫过角度：跟绘图方向有关,
                    //              1. 顺时针绘制：弧不断变大
                    //              2. 逆时针绘制：弧不断变小
                    float sweep_angle = (float)(a * 180 / Math.PI);

                    // Atan only returns angles between -90 and 90 degrees, so a start point left
                    // of the centre needs 180 added. Example: last point (0,0) and centre (1,0)
                    // give Atan(0 / -1) = 0 degrees, then 0 < 1 adds 180, so start_angle = 180.
                    if (vertexLast.X < x)
                        start_angle += 180;
                    float sweep_angle_f;

                    if (sweep_angle < start_angle)
                        sweep_angle_f = -360 + (float)start_angle - (float)sweep_angle;
                    else
                        sweep_angle_f = (float)sweep_angle - (float)start_angle;
                    
                    // A new path per segment holds only this arc, so its flattened points can be
                    // copied out whole.
                    var path = new GraphicsPath();
                    Matrix mmMatrix = new Matrix();

                    // The arc's bounding square is centred on (x, y) with side 2·radius, and the
                    // sweep is the included angle a in degrees. GDI+ measures arc angles clockwise
                    // in its y-down frame. Example: square (0, -1, 2, 2), start 180, sweep 180.
                    path.AddArc((float)(x - bulge), (float)(y - bulge), (float)(bulge * 2), (float)(bulge * 2), start_angle, sweep_angle);
                    // A tolerance of 0.01 is ten times finer than the spline's 0.1. The fresh
                    // matrix is the identity, so flattening does not move the points.
                    path.Flatten(mmMatrix, 0.01F);

                    PointF[] ss = path.PathPoints;

                    // All arc points, including its two ends, are tagged NORMAL and added before
                    // the current vertex, so the arc's last point can coincide with the vertex
                    // added next.
                    foreach (PointF p in path.PathPoints)
                    {
                        m_vetexOrg.Add(new Vector3(p.X, p.Y, 0f));
                        m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
                    }
                }

                // The vertex itself goes in after any arc and keeps its own Z.
                m_vetexOrg.Add(new Vector3((float)start.X, (float)start.Y, (float)start.Z));
                if (isStart)
                {
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
                    isStart = false;
                }
                else
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);

                vertexLast = start;
                // Picks up this vertex's bulge for the next segment. Throws if Bulges has fewer
                // entries than ControlVertexs.
                bulgeLast = m_bulges[bulge_i];
                ++bulge_i;
                ++index;
            }

            // As in the Polyline base, closing appends a copy of the first output point tagged
            // CLOSE.
            if (m_isClosed)
            {
                m_vetexOrg.Add(m_vetexOrg[0]);
                m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE);
            }
        }


        /// <summary>
        /// base.Save writes the polyline layout. The bulges follow as one float each with no count
        /// of their own, so reading them back depends on the vertex count already in the stream.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            if (!base.Save(writer))
                return false;

            foreach (float value in this.Bulges)
                writer.Write(value);

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            if (!base.Open(reader))
                return false;

            // The number of bulges comes from the control vertices that base.Open has just read.
            int iCount = this.ControlVertexs.Count();
            for (int i = 0; i < iCount; ++i)
            {
                this.m_bulges.Add(reader.ReadSingle());
            }

            return true;
        }
    }

    /// <summary>
    /// Four-corner shape. Exactly the first four control vertices become one closed outline.
    /// </summary>
    public class ZalnotraObjectModelSolid : ZalnotraObjectModel
    {
        //vertexs
        public List<ZalnotraVertex3> m_controlVertexs = new List<ZalnotraVertex3>();

        [System.ComponentModel.DisplayName("Control Vertexs")]
        [System.ComponentModel.Category("Shape Information")]
        public List<ZalnotraVertex3> ControlVertexs
        {
            get
            {
                return this.m_controlVertexs;
            }
            set
            {
                this.m_controlVertexs = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraObjectModelSolid()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.SOLID;
        }

        public void setParam(List<ZalnotraVertex3> control)
        {
            this.m_controlVertexs = control;

            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();
            // Corners are taken in the order 0, 2, 3, 1. For corners listed as (0,0), (1,0),
            // (0,1), (1,1), the outline runs (0,0), (0,1), (1,1), (1,0), going round the square
            // rather than across it. Fewer than four control vertices throws.
            this.m_vetexOrg.Add(ControlVertexs[0].ToVector3());
            this.m_vetexOrg.Add(ControlVertexs[2].ToVector3());
            this.m_vetexOrg.Add(ControlVertexs[3].ToVector3());
            this.m_vetexOrg.Add(ControlVertexs[1].ToVector3());

            // Unlike the polylines, the last corner itself is tagged CLOSE, and the first point is
            // not repeated.
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE);
        }

        /// <summary>
        /// Same layout as the spline: base data, an Int32 count, then X, Y, Z floats for each
        /// vertex.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            writer.Write(ControlVertexs.Count);

            foreach (ZalnotraVertex3 vertex in ControlVertexs)
            {
                writer.Write(vertex.X);
                writer.Write(vertex.Y);
                writer.Write(vertex.Z);
            }

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            // Reads the count and the vertex floats in the order Save wrote them.
            base.Open(reader);
            int iCount = reader.ReadInt32();
            for (int i = 0; i < iCount; ++i)
            {
                m_controlVertexs.Add(new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
            }

            return true;
        }
    }

    /// <summary>
    /// Region bounded by a list of edges. Only edges of type Line reach the point list and the
    /// stream.
    /// </summary>
    public class ZalnotraObjectModelHatch : ZalnotraObjectModel
    {

        // AngleOfFill
        private float m_angleFill = 0f;
        [System.ComponentModel.DisplayName("Fill Angle")]
        [System.ComponentModel.Category("Shape Information")]
        public float AngleFill
        {
            get
            {
                return this.m_angleFill;
            }
            set
            {
                this.m_angleFill = value;
                this.resampleVertexs();
            }
        }

        // Pattern
        private string m_pattern = "";
        [System.ComponentModel.DisplayName("Start Angle")]
        [System.ComponentModel.Category("Shape Information")]
        public string Pattern
        {
            get
            {
                return this.m_pattern;
            }
            set
            {
                this.m_pattern = value;
                this.resampleVertexs();
            }
        }

        // edges
        private List<ZalnotraEdge> m_edges = new List<ZalnotraEdge>();
        [System.ComponentModel.DisplayName("Edges")]
        [System.ComponentModel.Category("Shape Information")]
        public List<ZalnotraEdge> Edges
        {
            get
            {
                return this.m_edges;
            }
            set
            {
                this.m_edges = value;
                this.resampleVertexs();
            }
        }

        /// <summary>
        /// Fields are set directly so resampleVertexs runs once before the follow-up steps.
        /// </summary>
        public void setParam(List<ZalnotraEdge> edges, string patten, float anglefill)
        {
            this.m_pattern = patten;
            this.m_angleFill = anglefill;
            this.m_edges = edges;
            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public ZalnotraObjectModelHatch()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.HATCH;
        }

        /// <summary>
        /// Only line edges produce vertices: a START at the start point and a NORMAL at the end
        /// point, both moved by the offset. Other edge types add nothing.
        /// </summary>
        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();

            int index = 0;
            foreach (ZalnotraEdge edge in Edges)
            {
                switch (edge.Type)
                {
                    case ZALNOTRA_HATCHEDGETYPE.Line:
                        // Each line edge becomes its own two-point figure, START then NORMAL, so
                        // consecutive edges are not joined in the point list. m_offset is added to
                        // both ends.
                        this.m_vetexOrg.Add(edge.Start.ToVector3() + this.m_offset);
                        this.m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
                        this.m_vetexOrg.Add(edge.End.ToVector3() + this.m_offset);
                        this.m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
                        break;
                    case ZALNOTRA_HATCHEDGETYPE.Spline:
                        break;
                    case ZALNOTRA_HATCHEDGETYPE.Arc:
                        break;
                    case ZALNOTRA_HATCHEDGETYPE.Ellipse:
                        break;
                    case ZALNOTRA_HATCHEDGETYPE.Polyline:
                        break;
                }

                ++index;
            }
        }



        /// <summary>
        /// Each edge writes its type as an Int32. Only line edges then write six floats (start X,
        /// Y, Z, then end X, Y, Z), so other types take up just the type field.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            writer.Write(Edges.Count);

            foreach (ZalnotraEdge edge in Edges)
            {
                writer.Write((int)edge.Type);
                switch (edge.Type)
                {
                    case ZALNOTRA_HATCHEDGETYPE.Line:
                        writer.Write(edge.Start.X);
                        writer.Write(edge.Start.Y);
                        writer.Write(edge.Start.Z);

                        writer.Write(edge.End.X);
                        writer.Write(edge.End.Y);
                        writer.Write(edge.End.Z);
                        break;
                    default:
                        break;
                }
            }

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            int iCount = reader.ReadInt32();
            for (int i = 0; i < iCount; ++i)
            {
                // Reads the layout Save wrote. Non-line types read no coordinates and are not
                // added to the edges, so the stream stays aligned while those edges are dropped.
                ZALNOTRA_HATCHEDGETYPE type = (ZALNOTRA_HATCHEDGETYPE)reader.ReadInt32();
                switch (type)
                {
                    case ZALNOTRA_HATCHEDGETYPE.Line:
                        ZalnotraEdge edge = new ZalnotraEdge();
                        edge.Type = type;
                        edge.Start = new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        edge.End = new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());

                        this.m_edges.Add(edge);
                        break;
                    default:
                        break;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Outline that is always closed, whatever its input, with every point flattened to Z = 0.
    /// </summary>
    public class ZalnotraObjectModelWipeOut : ZalnotraObjectModel
    {
        // vertexs
        private List<ZalnotraVertex3> m_controlVertex = new List<ZalnotraVertex3>();
        [System.ComponentModel.DisplayName("Control Vertexs")]
        [System.ComponentModel.Category("Shape Information")]
        public List<ZalnotraVertex3> ControlVertexs
        {
            get
            {
                return this.m_controlVertex;
            }
            set
            {
                this.m_controlVertex = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraObjectModelWipeOut()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.WIPEOUT;
        }

        public void setParam(List<ZalnotraVertex3> control)
        {
            this.m_controlVertex = control;
            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();

            int i = 0;
            bool isStart = true;

            foreach (ZalnotraVertex3 p in ControlVertexs)
            {
                // Z is discarded and no offset is applied here.
                m_vetexOrg.Add(new Vector3((float)p.X, (float)p.Y, 0f));
                if (isStart)
                {
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
                    isStart = false;
                }
                else
                    m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);

                ++i;
            }

            // Closing happens every time: the first point is repeated and tagged CLOSE. An empty
            // ControlVertexs makes m_vetexOrg[0] throw.
            m_vetexOrg.Add(m_vetexOrg[0]);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE);
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            // Layout: base data, an Int32 count, then X, Y, Z floats for each vertex.
            writer.Write(m_controlVertex.Count);

            foreach (ZalnotraVertex3 vertex in m_controlVertex)
            {
                writer.Write(vertex.X);
                writer.Write(vertex.Y);
                writer.Write(vertex.Z);
            }

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            int iCount = reader.ReadInt32();
            for (int i = 0; i < iCount; ++i)
            {
                m_controlVertex.Add(new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
            }

            return true;
        }
    }

    /// <summary>
    /// Single-line text turned into glyph outline points by GraphicsPath.AddString, then mirrored
    /// about the insertion point's Y and rotated about the insertion point.
    /// </summary>
    public class ZalnotraObjectModelText : ZalnotraObjectModel
    {
        public string m_text;
        // Text 
        [System.ComponentModel.DisplayName("Text")]
        [System.ComponentModel.Category("Shape Information")]
        public string Text
        {
            get
            {
                return this.m_text;
            }
            set
            {
                this.m_text = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraVertex3 m_position;
        // Position
        [System.ComponentModel.DisplayName("Position")]
        [System.ComponentModel.Category("Shape Information")]
        [TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Position
        {
            get
            {
                return this.m_position;
            }
            set
            {
                this.m_position = value;
                this.resampleVertexs();
            }
        }

        public ZALNOTRA_TEXT_ALIGN m_align;
        // Align
        [System.ComponentModel.DisplayName("Text Align")]
        [System.ComponentModel.Category("Shape Information")]
        [TypeConverter(typeof(EnumConverter))]
        public ZALNOTRA_TEXT_ALIGN Align
        {
            get
            {
                return this.m_align;
            }
            set
            {
                this.m_align = value;
                this.resampleVertexs();
            }
        }

        public ZALNOTRA_TEXT_VALIGN m_valign;
        // VAlign
        [System.ComponentModel.DisplayName("Text Vertical Align")]
        [System.ComponentModel.Category("Shape Information")]
        [TypeConverter(typeof(EnumConverter))]
        public ZALNOTRA_TEXT_VALIGN VAlign
        {
            get
            {
                return this.m_valign;
            }
            set
            {
                this.m_valign = value;
                this.resampleVertexs();
            }
        }

        public string m_fontfamily;
        // FontFamily
        [System.ComponentModel.DisplayName("Font Family")]
        [System.ComponentModel.Category("Shape Information")]
        public string FontFamily
        {
            get
            {
                return this.m_fontfamily;
            }
            set
            {
                this.m_fontfamily = value;
                this.resampleVertexs();
            }
        }

        public float m_fontsize;
        // FontSize
        [System.ComponentModel.DisplayName("Font Size")]
        [System.ComponentModel.Category("Shape Information")]
        public float FontSize
        {
            get
            {
                return this.m_fontsize;
            }
            set
            {
                this.m_fontsize = value;
                this.resampleVertexs();
            }
        }

        public FontStyle m_fontstyle;
        // FontStyle
        [System.ComponentModel.DisplayName("Font Style")]
        [System.ComponentModel.Category("Shape Information")]
        [TypeConverter(typeof(EnumConverter))]
        public FontStyle FontStyle
        {
            get
            {
                return this.m_fontstyle;
            }
            set
            {
                this.m_fontstyle = value;
                this.resampleVertexs();
            }
        }

        /// <summary>
        /// Angle in degrees, passed to Matrix.RotateAt about Position.
        /// </summary>
        public float m_rotation;
        // Rotation

        [System.ComponentModel.DisplayName("Rotation")]
        [System.ComponentModel.Category("Shape Information")]
        public float Rotation
        {
            get
            {
                return this.m_rotation;
            }
            set
            {
                this.m_rotation = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraObjectModelText()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.TEXT;
        }

        /// <summary>
        /// All eight fields are set before a single resample, since every property setter would
        /// otherwise rebuild the glyphs.
        /// </summary>
        public void setParam(string text, ZalnotraVertex3 position, ZALNOTRA_TEXT_ALIGN align,
            ZALNOTRA_TEXT_VALIGN valign, string fontfamily, float size,
            FontStyle style, float rotation)
        {
            this.m_text = text;
            this.m_position = position;
            this.m_align = align;
            this.m_valign = valign;
            this.m_fontfamily = fontfamily;
            this.m_fontsize = size;
            this.m_fontstyle = style;
            this.m_rotation = rotation;

            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        public override void resampleVertexs()
        {
            if (this.Type == ZALNOTRA_OBJECTTYPE.MTEXT)
            {
                ((ZalnotraObjectModelMText)this).resampleVertexs();
            }
            else
            {
                m_vetexOrg.Clear();
                m_vetexType.Clear();

                // new FontFamily throws ArgumentException when no installed family has that name.
                FontFamily family = new FontFamily(this.m_fontfamily);
                StringFormat sf = new StringFormat();

                // Maps horizontal alignment to StringFormat Near, Center or Far relative to the
                // insertion point. Any other value keeps the StringFormat default, Near.
                switch (this.m_align)
                {
                    case ZALNOTRA_TEXT_ALIGN.LEFT:
                        sf.Alignment = StringAlignment.Near;
                        break;
                    case ZALNOTRA_TEXT_ALIGN.CENTER:
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case ZALNOTRA_TEXT_ALIGN.RIGHT:
                        sf.Alignment = StringAlignment.Far;
                        break;
                    default:
                        break;
                }
                GraphicsPath path = new GraphicsPath();

                // The style enum is passed as an int, m_fontsize is the em size in path units, and
                // the layout origin is the insertion point.
                path.AddString(m_text, family, (int)m_fontstyle, m_fontsize, new PointF(m_position.X, m_position.Y), sf);
                // Appending to a fresh identity matrix gives a plain rotation by m_rotation
                // degrees about the insertion point.
                Matrix m = new Matrix();
                m.RotateAt(m_rotation, new PointF((float)m_position.X, m_position.Y), System.Drawing.Drawing2D.MatrixOrder.Append);

                // The mirror below is applied to this array first, and TransformPoints rotates the
                // mirrored result.
                PointF[] ret = path.PathPoints;
                for (int i = 0; i < ret.Length; ++i)
                {
                    // Reflects about the horizontal line through Position.Y, y' = 2·Y − y, so with
                    // Position.Y = 10 a point at y = 12 moves to 8 and the insertion point itself
                    // stays fixed.
                    ret[i].Y = (float)(-ret[i].Y + 2 * this.m_position.Y);
                }

                m.TransformPoints(ret);
                int index = 0;
                foreach (PointF p in ret)
                {
                    m_vetexOrg.Add(new Vector3(p.X, p.Y, 0f));
                    ZALNOTRA_VERTEX_TYPE type = ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;

                    // The transforms keep point order, so PathTypes[index] still describes
                    // ret[index]. A type of 0 becomes START, and the four listed values, 131
                    // included, become CLOSE.
                    if (path.PathTypes[index] == 0)
                        type = ZALNOTRA_VERTEX_TYPE.VERTEX_START;
                    else if (path.PathTypes[index] == 161 || path.PathTypes[index] == 129 || path.PathTypes[index] == 163)
                        type = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
                    else if(path.PathTypes[index] == 131)
                        type = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
                    else
                        type = ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;

                    m_vetexType.Add(type);
                    ++index;
                }
            }
        }

        /// <summary>
        /// The field order must match Open exactly: text and font family as length-prefixed
        /// strings, style as Int32, size, align as Int32, valign as Int32, position X, Y, Z, then
        /// rotation.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            writer.Write(m_text);
            writer.Write(m_fontfamily);
            writer.Write((int)m_fontstyle);
            writer.Write(m_fontsize);
            writer.Write((int)m_align);
            writer.Write((int)m_valign);
            writer.Write(m_position.X);
            writer.Write(m_position.Y);
            writer.Write(m_position.Z);
            writer.Write(m_rotation);

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            // Fields are assigned directly so no resample runs while they are only partly read.
            base.Open(reader);
            m_text = reader.ReadString();
            m_fontfamily = reader.ReadString();
            m_fontstyle = (FontStyle)reader.ReadInt32();
            m_fontsize = reader.ReadSingle();
            m_align = (ZALNOTRA_TEXT_ALIGN)reader.ReadInt32();
            m_valign = (ZALNOTRA_TEXT_VALIGN)reader.ReadInt32();
            m_position = new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            m_rotation = reader.ReadSingle();

            return true;
        }
    }

    /// <summary>
    /// Wrapped multi-line text. Its layout box is sized by Common.MeasureString using m_width, and
    /// the glyphs are laid into that box.
    /// </summary>
    public class ZalnotraObjectModelMText : ZalnotraObjectModelText
    {
        private float m_width;
        [System.ComponentModel.DisplayName("Text Width")]
        [System.ComponentModel.Category("Shape Information")]
        public float Width
        {
            get
            {
                return this.m_width;
            }
            set
            {
                this.m_width = value;
                this.resampleVertexs();
            }
        }

        public ZalnotraObjectModelMText()
        {
            this.Type = ZALNOTRA_OBJECTTYPE.MTEXT;
        }

        public void setParam(string text, ZalnotraVertex3 position, ZALNOTRA_TEXT_ALIGN align,
            ZALNOTRA_TEXT_VALIGN valign, string fontfamily, float size,
            FontStyle style, float width, float rotation)
        {
            // Every backslash in the incoming text becomes a line break before layout, so A\B is
            // stored as A, a line break, then B.
            this.m_text = text.Replace("\\", "\n");
            this.m_position = position;
            this.m_align = align;
            this.m_valign = valign;
            this.m_fontfamily = fontfamily;
            this.m_fontsize = size;
            this.m_fontstyle = style;
            this.m_rotation = rotation;
            this.m_width = width;

            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        /// <summary>
        /// The glyphs are always drawn in Arial. FontFamily is used only to measure the wrap box.
        /// The alignment is always Near.
        /// </summary>
        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            this.m_vetex.Clear();
            m_vetexType.Clear();

            SizeF size = new SizeF();

            FontFamily family = null;
            try
            {
                family = new FontFamily("Arial");
            }
            catch (InvalidCastException)
            {
                family = new FontFamily("Arial");
            }

            // 改为使用类来求解文本围满矩形框的大小
            Font cFont = new Font(this.FontFamily, this.FontSize, this.FontStyle);
            // Measured with the chosen family, size and style, with m_width as the wrap width. The
            // result sizes the layout rectangle anchored at Position.
            size = utils.Common.MeasureString(Text, cFont, m_width);
            // The rectangle's top-left corner is Position, and AddString wraps the lines within
            // its width.
            RectangleF newSize = new RectangleF((float)Position.X, (float)Position.Y,
                size.Width, size.Height);

            GraphicsPath path = new GraphicsPath();
            Matrix m = new Matrix();
            // As for single-line text, the rotation is about the insertion point, after the
            // mirroring below.
            m.RotateAt(m_rotation, new PointF((float)Position.X, (float)Position.Y), MatrixOrder.Append);

            StringFormat sf = new StringFormat();
            switch (this.m_align)
            {
                default:
                    sf.Alignment = StringAlignment.Near;
                    break;
            }

            // The glyphs are laid out inside newSize, so line breaks and wrapping come from the
            // rectangle and not from a single origin point.
            path.AddString(Text, family, (int)this.FontStyle, this.FontSize, newSize, sf);

            PointF[] ret = path.PathPoints;
            for (int i = 0; i < ret.Length; ++i)
            {
                // Same reflection as the single-line text, about newSize.Y, which equals
                // Position.Y. With Y = 0, a point at y = 5 moves to -5.
                ret[i].Y = (float)(-ret[i].Y + 2 * newSize.Y);
            }

            // Rotation comes after the mirror, about the unchanged insertion point.
            m.TransformPoints(ret);
            int index = 0;
            foreach (PointF p in ret)
            {
                m_vetexOrg.Add(new Vector3(p.X, p.Y, 0f));
                ZALNOTRA_VERTEX_TYPE type = ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;

                // PathTypes stays aligned with ret because the transforms keep point order. The
                // mapping to START and CLOSE is the same as in the single-line text.
                if (path.PathTypes[index] == 0)
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_START;
                else if (path.PathTypes[index] == 161 || path.PathTypes[index] == 129 || path.PathTypes[index] == 163)
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
                else if (path.PathTypes[index] == 131)
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
                else
                    type = ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;

                m_vetexType.Add(type);
                ++index;
            }
        }

        /// <summary>
        /// Width is appended after the whole single-line text layout, and Open reads it from that
        /// position.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);

            writer.Write(m_width);

            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            // base.Open is the text version, which assigns fields without resampling, and Width is
            // read from the end.
            base.Open(reader);
            m_width = reader.ReadSingle();

            return true;
        }
    }

    /// <summary>
    /// Enum converter for property editing. It shows a member's DescriptionAttribute text when one
    /// is present, otherwise its name, and parses either form back.
    /// </summary>
    class HyLineWeightConverter : System.ComponentModel.EnumConverter
    {
        private Type _enumType;
        public HyLineWeightConverter(Type type)
            : base(type)
        {
            this._enumType = type;
        }
        /// <summary>
        /// Only string is accepted as a target type.
        /// </summary>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Enum.GetName gives the member's name for value, and GetField then finds that member
            // so its attribute can be read.
            System.Reflection.FieldInfo fi = _enumType.GetField(Enum.GetName(_enumType, value));
            System.ComponentModel.DescriptionAttribute dna = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                fi, typeof(System.ComponentModel.DescriptionAttribute));
            if (dna != null)
                return dna.Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Only string input is accepted for parsing.
        /// </summary>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The text is matched against each member's Description first, so descriptions take
            // priority over names.
            foreach (System.Reflection.FieldInfo fi in _enumType.GetFields())
            {
                System.ComponentModel.DescriptionAttribute dna = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                    fi, typeof(System.ComponentModel.DescriptionAttribute));
                if (dna != null && (string)value == dna.Description)
                    return Enum.Parse(_enumType, fi.Name);
            }
            // Otherwise the text is parsed as a member name. Enum.Parse throws ArgumentException
            // when nothing matches.
            return Enum.Parse(_enumType, (string)value);
        }
    }

}
