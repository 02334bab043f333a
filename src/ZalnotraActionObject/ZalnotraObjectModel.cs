using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel.ZalnotraActionObject
{
    /// <summary>
    /// A drawn object of the document model: a point, a line, a curve or a text, kept as an
    /// outline of vertices. resampleVertexs builds the outline in drawing coordinates
    /// (m_vetexOrg, with a START, NORMAL or CLOSE mark each in m_vetexType; a CLOSE vertex ends a
    /// figure that runs back to its start). The machining placement then moves it: about its own
    /// centre (m_mch_translateOrg, set by normalizeVertexs) it is scaled, turned about X, Y and Z
    /// (degrees) and moved to m_mch_translate; m_vetex holds the placed outline. m_offset is
    /// the origin of the group the object is in, added where the outline is built.
    /// </summary>
    public class ZalnotraObjectModel : ZalnotraModel
    {
        protected List<Vector3> m_vetexOrg = new List<Vector3>();
        protected List<ZALNOTRA_VERTEX_TYPE> m_vetexType = new List<ZALNOTRA_VERTEX_TYPE>();
        protected List<Vector3> m_vetex = new List<Vector3>();
        protected Vector3 m_offset = Vector3.Zero;
        Matrix4 m_actionMatrix = Matrix4.Identity;

        /// <summary>
        /// How close (in drawing units) the eye ray must pass to hit the outline.
        /// </summary>
        public const float HitDistance = 1.0f;

        public ZalnotraObjectModel()
        {
            Type = ZALNOTRA_OBJECTTYPE.OBJECT;
        }

        /// <summary>
        /// Builds the outline from the object's shape; each kind has its own.
        /// </summary>
        public virtual void resampleVertexs()
        {
        }

        /// <summary>
        /// Rebuilds the outline from new shape parameters and places the object on it.
        /// </summary>
        protected void rebuildVertexs()
        {
            resampleVertexs();
            normalizeVertexs();
            SetActionMatrix();
            transMatrix();
        }

        /// <summary>
        /// Sets the outline to the arc ZalnotraRecord.Arc samples from start to end (degrees),
        /// shifted by m_offset. A closed outline leaves out the last point, the first again, and
        /// marks the one before it CLOSE, which draws that edge.
        /// </summary>
        protected void setArcVertexs(Vector3 center, Vector3 axis, float minor, float start, float end, bool closed)
        {
            m_vetexOrg.Clear();
            m_vetexType.Clear();
            List<Vector3> points = ZalnotraRecord.Arc(center + m_offset, axis, minor, start, end);
            if (closed) points.RemoveAt(points.Count - 1);
            for (int i = 0; i < points.Count; i++)
            {
                m_vetexOrg.Add(points[i]);
                m_vetexType.Add(i == 0 ? ZALNOTRA_VERTEX_TYPE.VERTEX_START
                    : closed && i == points.Count - 1 ? ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE : ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL);
            }
        }

        /// <summary>
        /// Takes the centre of the outline as the object's own centre and places the object
        /// there, so that the placement starts out changing nothing.
        /// </summary>
        public void normalizeVertexs()
        {
            m_mch_translateOrg = ZalnotraSpace3.GetCenterOfVectors(m_vetexOrg);
            m_mch_translate = new ZalnotraVertex3(m_mch_translateOrg.X, m_mch_translateOrg.Y, m_mch_translateOrg.Z);
        }

        public override void SetActionMatrix()
        {
            ZalnotraVertex3 org = m_mch_translateOrg ?? new ZalnotraVertex3();
            ZalnotraVertex3 to = m_mch_translate ?? org;
            ZalnotraVertex3 scale = m_mch_scale ?? new ZalnotraVertex3(1, 1, 1);
            ZalnotraVertex3 turn = m_mch_rotation ?? new ZalnotraVertex3();
            m_actionMatrix = Matrix4.CreateTranslation(-org.X, -org.Y, -org.Z)
                * Matrix4.CreateScale(scale.X, scale.Y, scale.Z)
                * Matrix4.CreateRotationX(MathHelper.DegreesToRadians(turn.X))
                * Matrix4.CreateRotationY(MathHelper.DegreesToRadians(turn.Y))
                * Matrix4.CreateRotationZ(MathHelper.DegreesToRadians(turn.Z))
                * Matrix4.CreateTranslation(to.X, to.Y, to.Z);
        }

        /// <summary>
        /// Places the outline by the matrix of the last SetActionMatrix.
        /// </summary>
        public override void transMatrix()
        {
            m_vetex.Clear();
            foreach (Vector3 v in m_vetexOrg)
                m_vetex.Add(Vector3.TransformPosition(v, m_actionMatrix));
        }

        /// <summary>
        /// The placed figures: the vertices of each figure in order, a closed one ending at its
        /// start again.
        /// </summary>
        List<List<Vector3>> Figures()
        {
            SetActionMatrix();
            transMatrix();
            List<List<Vector3>> figures = new List<List<Vector3>>();
            List<Vector3> figure = null;
            for (int i = 0; i < m_vetex.Count; i++)
            {
                ZALNOTRA_VERTEX_TYPE type = i < m_vetexType.Count ? m_vetexType[i] : ZALNOTRA_VERTEX_TYPE.VERTEX_NORMAL;
                if (figure == null || type == ZALNOTRA_VERTEX_TYPE.VERTEX_START)
                {
                    figure = new List<Vector3>();
                    figures.Add(figure);
                }
                figure.Add(m_vetex[i]);
                if (type == ZALNOTRA_VERTEX_TYPE.VERTEX_CLOSE)
                {
                    if (figure[0] != figure[figure.Count - 1]) figure.Add(figure[0]);
                    figure = null;
                }
            }
            return figures;
        }

        public void Draw3D(bool bHighlight)
        {
            if (!Visible) return;
            Color color = bHighlight || Selected || Hitted ? Color.Orange : Color;
            GLUtils.SetGLMaterialColor(Ghost ? Color.FromArgb(80, color) : color, true);
            foreach (List<Vector3> figure in Figures())
            {
                GL.Begin(figure.Count == 1 ? PrimitiveType.Points : PrimitiveType.LineStrip);
                foreach (Vector3 v in figure) GL.Vertex3(v);
                GL.End();
            }
            GLUtils.SetShineOffToGL();
        }

        /// <summary>
        /// Draws the outline on a view whose drawing origin is at ptc and whose Y runs up.
        /// </summary>
        public void Draw2D(Graphics g, PointF ptc, float scale, bool bHighlight)
        {
            if (!Visible) return;
            Color color = bHighlight || Selected || Hitted ? Color.Orange : Color;
            using (Pen pen = new Pen(Ghost ? Color.FromArgb(80, color) : color, 1))
            {
                foreach (List<Vector3> figure in Figures())
                {
                    PointF[] points = figure.ConvertAll(v => new PointF(ptc.X + v.X * scale, ptc.Y - v.Y * scale)).ToArray();
                    if (points.Length == 1)
                        g.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
                    else
                        g.DrawLines(pen, points);
                }
            }
        }

        /// <summary>
        /// Whether the eye ray passes within HitDistance of the placed outline; marks the object
        /// hit, and selected too when bSelect is set.
        /// </summary>
        public bool HitTest3D(Vector3 eye_start, Vector3 eye_end, bool bSelect)
        {
            bool hit = false;
            if (Visible)
            {
                foreach (List<Vector3> figure in Figures())
                {
                    for (int i = 0; i < figure.Count && !hit; i++)
                    {
                        Vector3 a = figure[i], b = figure[Math.Min(i + 1, figure.Count - 1)];
                        hit = ActionObject.get_distance3d_line2line(eye_start, eye_end, a, b) < HitDistance;
                    }
                    if (hit) break;
                }
            }
            Hitted = hit;
            if (hit && bSelect) Selected = true;
            return hit;
        }

        /// <summary>
        /// Sets the origin of the object's group and builds the outline again from it.
        /// </summary>
        public void changeOrigin(ZalnotraVertex3 origin)
        {
            m_offset = origin == null ? Vector3.Zero : origin.ToVector3();
            resampleVertexs();
        }

        /// <summary>
        /// The bounds of the placed outline; left as set up when there is none.
        /// </summary>
        public override void getSpace()
        {
            m_space.init();
            List<Vector3> all = new List<Vector3>();
            foreach (List<Vector3> figure in Figures()) all.AddRange(figure);
            if (all.Count == 0) return;
            Vector3 min = all[0], max = all[0];
            foreach (Vector3 v in all)
            {
                min = Vector3.ComponentMin(min, v);
                max = Vector3.ComponentMax(max, v);
            }
            m_space.X1 = min.X; m_space.Y1 = min.Y; m_space.Z1 = min.Z;
            m_space.X2 = max.X; m_space.Y2 = max.Y; m_space.Z2 = max.Z;
            m_space.Center = new ZalnotraVertex3((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
        }

        public override void Move(ZalnotraVertex3 diff)
        {
            m_mch_translate = (m_mch_translate ?? new ZalnotraVertex3()) + diff;
            SetActionMatrix();
            transMatrix();
        }

        /// <summary>
        /// Scales the object by zoom about its own centre, or about center when one is given.
        /// </summary>
        public override void Zoom(ZalnotraVertex3 zoom, ZalnotraVertex3 center = null)
        {
            m_mch_scale = ZalnotraVertex3.Dot(m_mch_scale ?? new ZalnotraVertex3(1, 1, 1), zoom);
            if (center != null)
                m_mch_translate = center + ZalnotraVertex3.Dot((m_mch_translate ?? new ZalnotraVertex3()) - center, zoom);
            SetActionMatrix();
            transMatrix();
        }

        /// <summary>
        /// One move per edge of the placed outline; edges of no length are left out.
        /// </summary>
        public override bool convertGCodeVertexs(List<BeginEndMove3D> lst)
        {
            foreach (List<Vector3> figure in Figures())
            {
                for (int i = 1; i < figure.Count; i++)
                {
                    if (figure[i] == figure[i - 1]) continue;
                    BeginEndMove3D move = new BeginEndMove3D();
                    move.start = new Point3D(figure[i - 1]);
                    move.end = new Point3D(figure[i]);
                    lst.Add(move);
                }
            }
            return true;
        }

        /// <summary>
        /// After the model record: the name, then the placement (own centre, place, rotation,
        /// scale) and the group origin, three floats each. Open reads the same.
        /// </summary>
        public override bool Save(BinaryWriter writer)
        {
            base.Save(writer);
            writer.Write(m_name);
            foreach (ZalnotraVertex3 v in new[] { m_mch_translateOrg, m_mch_translate, m_mch_rotation, m_mch_scale })
            {
                writer.Write(v.X);
                writer.Write(v.Y);
                writer.Write(v.Z);
            }
            writer.Write(m_offset.X);
            writer.Write(m_offset.Y);
            writer.Write(m_offset.Z);
            return true;
        }

        /// <summary>
        /// With bNew false the record is read and dropped.
        /// </summary>
        public override bool Open(BinaryReader reader, bool bNew = true)
        {
            base.Open(reader, bNew);
            string name = reader.ReadString();
            ZalnotraVertex3[] v = new ZalnotraVertex3[5];
            for (int i = 0; i < v.Length; i++)
                v[i] = new ZalnotraVertex3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
            if (bNew)
            {
                m_name = name;
                m_mch_translateOrg = v[0];
                m_mch_translate = v[1];
                m_mch_rotation = v[2];
                m_mch_scale = v[3];
                m_offset = v[4].ToVector3();
            }
            return true;
        }
    }
}
