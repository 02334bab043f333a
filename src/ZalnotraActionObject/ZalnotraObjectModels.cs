/*
 * Defines shapes (point, line, multiline, circle, arc and ellipse) that each turn their parameters
 * into a sampled outline in the inherited m_vetexOrg and m_vetexType lists, and that store those
 * parameters in a binary stream. Every property setter calls resampleVertexs at once, while
 * setParam assigns all fields and then calls rebuildVertexs. Each resample clears both lists and
 * marks the first point of a figure VERTEX_START, later points VERTEX_NORMAL and, in a closed
 * figure, the last one VERTEX_CLOSE. Save writes the base record and then the shape's fields, and
 * Open reads them back in the same order, with vertices handled by ZalnotraRecord.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using OpenTK;

namespace Repetrel.ZalnotraActionObject
{
    /// <summary>
    /// Reading and writing of the vertices of the object kinds below.
    /// </summary>
    static class ZalnotraRecord
    {
        /// <summary>
        /// A vertex is three floats in X, Y, Z order, the order ReadVertex expects.
        /// </summary>
        public static void Write(BinaryWriter writer, ZalnotraVertex3 v)
        {
            writer.Write(v.X);
            writer.Write(v.Y);
            writer.Write(v.Z);
        }

        public static ZalnotraVertex3 ReadVertex(BinaryReader reader)
        {
            return new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        /// <summary>
        /// The points of an arc of an ellipse about center, from start to end degrees of its
        /// parameter: axis is the end of the major axis from the centre, minor the share of it
        /// the minor axis has. One point per 5 degrees at least.
        /// </summary>
        public static List<Vector3> Arc(Vector3 center, Vector3 axis, float minor, float start, float end)
        {
            // The minor axis is the major axis turned 90 degrees counter-clockwise in XY and
            // scaled by minor, so minor 1 gives a circle of radius |axis|.
            Vector3 minorAxis = new Vector3(-axis.Y, axis.X, 0) * minor;
            float sweep = end - start;
            // Sweeping 0 to 12 degrees gives ceil(12/5) = 3 steps and four points at 0, 4, 8 and
            // 12. A full turn gives 72 steps and 73 points, the last repeating the first. A zero
            // sweep still gives one step and two equal points.
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / 5));
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i <= steps; i++)
            {
                // A negative sweep walks the parameter clockwise.
                double t = MathHelper.DegreesToRadians(start + sweep * i / steps);
                points.Add(center + axis * (float)Math.Cos(t) + minorAxis * (float)Math.Sin(t));
            }
            return points;
        }
    }

    /// <summary>
    /// A single point at Position, shifted by the shared offset.
    /// </summary>
    public class ZalnotraObjectModelPoint : ZalnotraObjectModel
    {
        private ZalnotraVertex3 m_position = new ZalnotraVertex3();
        [DisplayName("Position"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Position
        {
            get { return m_position; }
            // Setting the property resamples at once; setParam takes the rebuildVertexs route
            // instead.
            set { m_position = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelPoint()
        {
            Type = ZALNOTRA_OBJECTTYPE.POINT;
        }

        public void setParam(ZalnotraVertex3 position)
        {
            m_position = position;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();
            // m_offset is added only to the sampled point, so the stored Position stays unshifted.
            m_vetexOrg.Add(m_position.ToVector3() + m_offset);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            ZalnotraRecord.Write(writer, m_position);
            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_position = ZalnotraRecord.ReadVertex(reader);
            return true;
        }
    }

    /// <summary>
    /// A straight segment sampled as two points: Start marked VERTEX_START and End marked
    /// VERTEX_NORMAL.
    /// </summary>
    public class ZalnotraObjectModelLine : ZalnotraObjectModel
    {
        private ZalnotraVertex3 m_start = new ZalnotraVertex3();
        private ZalnotraVertex3 m_end = new ZalnotraVertex3();
        [DisplayName("Start"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Start
        {
            get { return m_start; }
            set { m_start = value; resampleVertexs(); }
        }
        [DisplayName("End"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 End
        {
            get { return m_end; }
            set { m_end = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelLine()
        {
            Type = ZALNOTRA_OBJECTTYPE.LINE;
        }

        public void setParam(ZalnotraVertex3 start, ZalnotraVertex3 end)
        {
            m_start = start;
            m_end = end;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();
            m_vetexOrg.Add(m_start.ToVector3() + m_offset);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_START);
            m_vetexOrg.Add(m_end.ToVector3() + m_offset);
            m_vetexType.Add(ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            ZalnotraRecord.Write(writer, m_start);
            ZalnotraRecord.Write(writer, m_end);
            return true;
        }

        /// <summary>
        /// Fields are read after the base record, in the order Save wrote them.
        /// </summary>
        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_start = ZalnotraRecord.ReadVertex(reader);
            m_end = ZalnotraRecord.ReadVertex(reader);
            return true;
        }
    }

    /// <summary>
    /// A multiline: two lines that run Scale apart, one on each side of the path through the
    /// vertices, mitred at the corners. With Scale 0 it is the path alone.
    /// </summary>
    public class ZalnotraObjectModelMLine : ZalnotraObjectModel
    {
        private List<ZalnotraVertex3> m_controlVertexs = new List<ZalnotraVertex3>();
        [DisplayName("Control Vertexs"), Category("Shape Information")]
        public List<ZalnotraVertex3> ControlVertexs
        {
            get { return m_controlVertexs; }
            // Assigning a new list resamples, but changing items of the returned list in place
            // does not.
            set { m_controlVertexs = value; resampleVertexs(); }
        }
        private bool m_isClosed;
        [DisplayName("IsClosed"), Category("Shape Information")]
        public bool Closed
        {
            get { return m_isClosed; }
            set { m_isClosed = value; resampleVertexs(); }
        }
        private float m_scale;
        [DisplayName("Scale"), Category("Shape Information")]
        public float Scale
        {
            get { return m_scale; }
            set { m_scale = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelMLine()
        {
            Type = ZALNOTRA_OBJECTTYPE.MLINE;
        }

        public void setParam(List<ZalnotraVertex3> control, bool closed, float scale)
        {
            m_controlVertexs = control;
            m_isClosed = closed;
            m_scale = scale;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();
            // A zero Scale gives one figure on the path itself. Otherwise there are two separate
            // figures at half the Scale to each side, for Scale 2 offsets of +1 and -1, and each
            // begins with its own VERTEX_START.
            if (m_scale == 0)
                AddFigure(0);
            else
            {
                AddFigure(m_scale / 2);
                AddFigure(-m_scale / 2);
            }
        }

        /// <summary>
        /// The path moved sideways (to the left of its direction) by distance.
        /// </summary>
        void AddFigure(float distance)
        {
            int n = m_controlVertexs.Count;
            for (int i = 0; i < n; i++)
            {
                Vector3 p = m_controlVertexs[i].ToVector3();
                // On an open path the first point has no incoming segment and the last has no
                // outgoing one; a closed path wraps through the modulo indices.
                bool hasPrev = i > 0 || m_isClosed, hasNext = i < n - 1 || m_isClosed;
                Vector3 dirIn = hasPrev ? Side(m_controlVertexs[(i + n - 1) % n].ToVector3(), p) : Vector3.Zero;
                Vector3 dirOut = hasNext ? Side(p, m_controlVertexs[(i + 1) % n].ToVector3()) : Vector3.Zero;
                // The sum of the two segments' side normals gives the mitre direction. At the
                // corner of (0,0), (1,0), (1,1) they are (0,1) and (-1,0), so the direction is
                // (-0.71, 0.71).
                Vector3 miter = dirIn + dirOut;
                // When the normals cancel, as at a full U-turn or beside zero-length segments, the
                // mitre stays zero and the point is not moved.
                if (miter.LengthSquared > 1e-12f)
                {
                    miter.Normalize();
                    // Dividing by the cosine between the mitre and a segment normal keeps both
                    // offset lines at the full distance. In the example the cosine is 0.71, the
                    // mitre becomes (-1, 1), and a distance of 1 puts the point at (0, 1), where y
                    // = 1 and x = 0 meet. The 0.1 floor caps the stretch at ten times on sharp
                    // turns.
                    float cos = Vector3.Dot(miter, hasPrev ? dirIn : dirOut);
                    miter /= Math.Max(cos, 0.1f);
                }
                m_vetexOrg.Add(p + miter * distance + m_offset);
                m_vetexType.Add(i == 0 ? ZALNOTRA_VERTEX_TYPE.VERTEX_START : ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
            }
            // A closed figure marks its last point VERTEX_CLOSE rather than repeating the first
            // point.
            if (m_isClosed && n > 0)
                m_vetexType[m_vetexType.Count - 1] = ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE;
        }

        /// <summary>
        /// The unit normal to the left of the segment a to b, in XY.
        /// </summary>
        static Vector3 Side(Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            // Z is ignored: the normal is (-dy, dx, 0), and points that coincide in XY give zero.
            Vector3 side = new Vector3(-d.Y, d.X, 0);
            return side.LengthSquared > 1e-12f ? side.Normalized() : Vector3.Zero;
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            // The record is the closed flag, the scale, the vertex count, then that many vertices.
            writer.Write(m_isClosed);
            writer.Write(m_scale);
            writer.Write(m_controlVertexs.Count);
            foreach (ZalnotraVertex3 v in m_controlVertexs)
                ZalnotraRecord.Write(writer, v);
            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_isClosed = reader.ReadBoolean();
            m_scale = reader.ReadSingle();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                m_controlVertexs.Add(ZalnotraRecord.ReadVertex(reader));
            return true;
        }
    }

    public class ZalnotraObjectModelCircle : ZalnotraObjectModel
    {
        private ZalnotraVertex3 m_center = new ZalnotraVertex3();
        private float m_radius;
        [DisplayName("Center"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Center
        {
            get { return m_center; }
            set { m_center = value; resampleVertexs(); }
        }
        [DisplayName("Radius"), Category("Shape Information")]
        public float Radius
        {
            get { return m_radius; }
            set { m_radius = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelCircle()
        {
            Type = ZALNOTRA_OBJECTTYPE.CIRCLE;
        }

        public void setParam(ZalnotraVertex3 center, float radius)
        {
            m_center = center;
            m_radius = radius;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            // A circle is the arc routine with an axis of length Radius along +X, ratio 1 and a
            // full 0 to 360 sweep, marked closed.
            setArcVertexs(m_center.ToVector3(), new Vector3(m_radius, 0, 0), 1, 0, 360, true);
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            ZalnotraRecord.Write(writer, m_center);
            writer.Write(m_radius);
            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_center = ZalnotraRecord.ReadVertex(reader);
            m_radius = reader.ReadSingle();
            return true;
        }
    }

    /// <summary>
    /// An arc of a circle, counter-clockwise from StartAngle to EndAngle (degrees from +X).
    /// </summary>
    public class ZalnotraObjectModelArc : ZalnotraObjectModel
    {
        private ZalnotraVertex3 m_center = new ZalnotraVertex3();
        private float m_radius;
        private float m_startAngle;
        private float m_endAngle;
        [DisplayName("Center"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Center
        {
            get { return m_center; }
            set { m_center = value; resampleVertexs(); }
        }
        [DisplayName("Radius"), Category("Shape Information")]
        public float Radius
        {
            get { return m_radius; }
            set { m_radius = value; resampleVertexs(); }
        }
        [DisplayName("Start Angle"), Category("Shape Information")]
        public float StartAngle
        {
            get { return m_startAngle; }
            set { m_startAngle = value; resampleVertexs(); }
        }
        [DisplayName("End Angle"), Category("Shape Information")]
        public float EndAngle
        {
            get { return m_endAngle; }
            set { m_endAngle = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelArc()
        {
            Type = ZALNOTRA_OBJECTTYPE.ARC;
        }

        public void setParam(ZalnotraVertex3 center, float radius, float startAngle, float endAngle)
        {
            m_center = center;
            m_radius = radius;
            m_startAngle = startAngle;
            m_endAngle = endAngle;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            // The end is raised by whole turns until it lies past the start, so the arc always
            // runs counter-clockwise. Start 300 with end 30 becomes 300 to 390, a 90-degree sweep.
            // Equal angles give a full turn that is still passed as an open arc.
            float end = m_endAngle;
            while (end <= m_startAngle) end += 360;
            setArcVertexs(m_center.ToVector3(), new Vector3(m_radius, 0, 0), 1, m_startAngle, end, false);
        }

        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            ZalnotraRecord.Write(writer, m_center);
            writer.Write(m_radius);
            writer.Write(m_startAngle);
            writer.Write(m_endAngle);
            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_center = ZalnotraRecord.ReadVertex(reader);
            m_radius = reader.ReadSingle();
            m_startAngle = reader.ReadSingle();
            m_endAngle = reader.ReadSingle();
            return true;
        }
    }

    /// <summary>
    /// An ellipse or an arc of one: EndMajorAxis is the end of the major axis seen from the
    /// centre, MinorRate the minor axis as a share of the major one, and StartAngle to EndAngle
    /// (degrees) the part of it drawn; 0 to 360 is the whole ellipse.
    /// </summary>
    public class ZalnotraObjectModelEllipse : ZalnotraObjectModel
    {
        private ZalnotraVertex3 m_center = new ZalnotraVertex3();
        /// <summary>
        /// The defaults make a unit circle about the origin: an axis of length 1 along +X, minor
        /// rate 1 and a full 0 to 360 sweep.
        /// </summary>
        private ZalnotraVertex3 m_endMajorAxis = new ZalnotraVertex3(1, 0, 0);
        private float m_minorRate = 1;
        private float m_startAngle;
        private float m_endAngle = 360;
        [DisplayName("Center"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 Center
        {
            get { return m_center; }
            set { m_center = value; resampleVertexs(); }
        }
        [DisplayName("Major Axis"), Category("Shape Information"), TypeConverter(typeof(HyVetex3Converter))]
        public ZalnotraVertex3 EndMajorAxis
        {
            get { return m_endMajorAxis; }
            set { m_endMajorAxis = value; resampleVertexs(); }
        }
        [DisplayName("Minor Rate"), Category("Shape Information")]
        public float MinorRate
        {
            get { return m_minorRate; }
            set { m_minorRate = value; resampleVertexs(); }
        }
        [DisplayName("Start Angle"), Category("Shape Information")]
        public float StartAngle
        {
            get { return m_startAngle; }
            set { m_startAngle = value; resampleVertexs(); }
        }
        [DisplayName("End Angle"), Category("Shape Information")]
        public float EndAngle
        {
            get { return m_endAngle; }
            set { m_endAngle = value; resampleVertexs(); }
        }

        public ZalnotraObjectModelEllipse()
        {
            Type = ZALNOTRA_OBJECTTYPE.ELLIPSE;
        }

        public void setParam(ZalnotraVertex3 center, ZalnotraVertex3 endMajorAxis, float minorRate, float startAngle, float endAngle)
        {
            m_center = center;
            m_endMajorAxis = endMajorAxis;
            m_minorRate = minorRate;
            m_startAngle = startAngle;
            m_endAngle = endAngle;
            rebuildVertexs();
        }

        public override void resampleVertexs()
        {
            // The end is raised as for the arc. The closed flag is set only when the sweep reaches
            // 360, as with the default 0 to 360 or with equal start and end angles.
            float end = m_endAngle;
            while (end <= m_startAngle) end += 360;
            // The whole ellipse is a closed outline.
            setArcVertexs(m_center.ToVector3(), m_endMajorAxis.ToVector3(), m_minorRate, m_startAngle, end, end - m_startAngle >= 360);
        }

        public override bool Save(BinaryWriter writer)
        {
            // Centre, axis, rate, start and end follow the base record in this order, the layout
            // Open reads.
            base.Save(writer);
            ZalnotraRecord.Write(writer, m_center);
            ZalnotraRecord.Write(writer, m_endMajorAxis);
            writer.Write(m_minorRate);
            writer.Write(m_startAngle);
            writer.Write(m_endAngle);
            return true;
        }

        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader);
            m_center = ZalnotraRecord.ReadVertex(reader);
            m_endMajorAxis = ZalnotraRecord.ReadVertex(reader);
            m_minorRate = reader.ReadSingle();
            m_startAngle = reader.ReadSingle();
            m_endAngle = reader.ReadSingle();
            return true;
        }
    }
}
