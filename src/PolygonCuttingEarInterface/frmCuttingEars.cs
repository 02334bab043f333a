// Replaces the program's own PolygonCuttingEarInterface.frmCuttingEars, which no file held: the
// window that shows the points of a polygon and cuts the polygon into triangles by ear clipping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PolygonCuttingEarInterface
{
    /// <summary>
    /// m_alSelectedPts holds the polygon's corners in order, as Point or PointF, in drawing units;
    /// DrawCross marks a point. While rdoSelect is checked, a click on the drawing adds a corner
    /// there. Cut splits the polygon into triangles by cutting off ears (corners whose triangle
    /// with its two neighbours holds no other corner) and draws them. The drawing is scaled to fit
    /// the window, with Y upwards.
    /// </summary>
    public class frmCuttingEars : Form
    {
        public ArrayList m_alSelectedPts = new ArrayList();
        public RadioButton rdoSelect = new RadioButton();

        private readonly Button btnCut = new Button();
        private readonly Panel pnlDrawing = new Panel();
        private readonly List<PointF> crosses = new List<PointF>();
        private readonly List<PointF[]> triangles = new List<PointF[]>();

        public frmCuttingEars()
        {
            Text = "Cutting Ears";
            ClientSize = new Size(600, 500);

            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 32;
            rdoSelect.Text = "Select points";
            rdoSelect.AutoSize = true;
            btnCut.Text = "Cut";
            btnCut.Click += btnCut_Click;
            bar.Controls.Add(rdoSelect);
            bar.Controls.Add(btnCut);

            pnlDrawing.Dock = DockStyle.Fill;
            pnlDrawing.BackColor = Color.White;
            pnlDrawing.Paint += pnlDrawing_Paint;
            pnlDrawing.MouseClick += pnlDrawing_MouseClick;
            pnlDrawing.Resize += (s, e) => pnlDrawing.Invalidate();

            Controls.Add(pnlDrawing);
            Controls.Add(bar);
        }

        /// <summary>
        /// Marks the point (in drawing units) with a cross.
        /// </summary>
        public void DrawCross(int x, int y)
        {
            crosses.Add(new PointF(x, y));
            pnlDrawing.Invalidate();
        }

        /// <summary>
        /// Cuts the polygon of m_alSelectedPts into triangles and draws them. A last point equal to
        /// the first only closes the outline and is left out; fewer than three corners give no
        /// triangle.
        /// </summary>
        public void btnCut_Click(object sender, EventArgs e)
        {
            triangles.Clear();
            List<PointF> polygon = m_alSelectedPts.Cast<object>().Select(ToPointF).ToList();
            if (polygon.Count > 1 && polygon[0] == polygon[polygon.Count - 1])
                polygon.RemoveAt(polygon.Count - 1);
            triangles.AddRange(CutEars(polygon));
            pnlDrawing.Invalidate();
        }

        private static PointF ToPointF(object point)
        {
            if (point is PointF pf) return pf;
            Point p = (Point)point;
            return new PointF(p.X, p.Y);
        }

        /// <summary>
        /// Ear clipping: walks the corners counter-clockwise and cuts off the first ear it meets,
        /// until three corners are left. Corners in a straight line are dropped. A polygon that
        /// crosses itself can run out of ears; the part left over then stays uncut.
        /// </summary>
        private static List<PointF[]> CutEars(List<PointF> polygon)
        {
            List<PointF[]> result = new List<PointF[]>();
            List<PointF> corners = new List<PointF>(polygon);
            if (Repetrel.ActionObject.SignedArea(corners) < 0) corners.Reverse();

            while (corners.Count > 3)
            {
                bool cut = false;
                for (int i = 0; i < corners.Count; i++)
                {
                    PointF prev = corners[(i + corners.Count - 1) % corners.Count];
                    PointF corner = corners[i];
                    PointF next = corners[(i + 1) % corners.Count];
                    double turn = Cross(prev, corner, next);
                    if (turn == 0)
                    {
                        corners.RemoveAt(i);
                        cut = true;
                        break;
                    }
                    if (turn < 0) continue;
                    bool empty = true;
                    for (int k = 0; k < corners.Count && empty; k++)
                    {
                        PointF p = corners[k];
                        if (p == prev || p == corner || p == next) continue;
                        empty = !Inside(p, prev, corner, next);
                    }
                    if (!empty) continue;
                    result.Add(new[] { prev, corner, next });
                    corners.RemoveAt(i);
                    cut = true;
                    break;
                }
                if (!cut) return result;
            }
            if (corners.Count == 3 && Cross(corners[0], corners[1], corners[2]) != 0)
                result.Add(corners.ToArray());
            return result;
        }

        /// <summary>
        /// Positive when a, b, c turn left (counter-clockwise).
        /// </summary>
        private static double Cross(PointF a, PointF b, PointF c)
        {
            return ((double)b.X - a.X) * ((double)c.Y - a.Y) - ((double)b.Y - a.Y) * ((double)c.X - a.X);
        }

        /// <summary>
        /// True when p lies in the counter-clockwise triangle a, b, c or on its edges.
        /// </summary>
        private static bool Inside(PointF p, PointF a, PointF b, PointF c)
        {
            return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
        }

        /// <summary>
        /// The scale and offset that fit every point and cross into the drawing, with a margin.
        /// </summary>
        private void GetView(out float scale, out float left, out float bottom)
        {
            List<PointF> all = m_alSelectedPts.Cast<object>().Select(ToPointF).Concat(crosses).ToList();
            scale = 1; left = 0; bottom = 0;
            if (all.Count == 0) return;
            left = all.Min(p => p.X);
            bottom = all.Min(p => p.Y);
            float width = Math.Max(all.Max(p => p.X) - left, 1);
            float height = Math.Max(all.Max(p => p.Y) - bottom, 1);
            const float margin = 20;
            scale = Math.Max(Math.Min((pnlDrawing.Width - 2 * margin) / width, (pnlDrawing.Height - 2 * margin) / height), 0.001f);
            left -= margin / scale;
            bottom -= margin / scale;
        }

        private PointF ToScreen(PointF p, float scale, float left, float bottom)
        {
            return new PointF((p.X - left) * scale, pnlDrawing.Height - (p.Y - bottom) * scale);
        }

        private void pnlDrawing_Paint(object sender, PaintEventArgs e)
        {
            GetView(out float scale, out float left, out float bottom);
            foreach (PointF[] triangle in triangles)
            {
                PointF[] screen = triangle.Select(p => ToScreen(p, scale, left, bottom)).ToArray();
                e.Graphics.FillPolygon(Brushes.LightSkyBlue, screen);
                e.Graphics.DrawPolygon(Pens.SteelBlue, screen);
            }
            List<PointF> outline = m_alSelectedPts.Cast<object>().Select(p => ToScreen(ToPointF(p), scale, left, bottom)).ToList();
            if (outline.Count > 1)
                e.Graphics.DrawPolygon(Pens.Black, outline.ToArray());
            foreach (PointF cross in crosses)
            {
                PointF c = ToScreen(cross, scale, left, bottom);
                e.Graphics.DrawLine(Pens.Red, c.X - 4, c.Y - 4, c.X + 4, c.Y + 4);
                e.Graphics.DrawLine(Pens.Red, c.X - 4, c.Y + 4, c.X + 4, c.Y - 4);
            }
        }

        private void pnlDrawing_MouseClick(object sender, MouseEventArgs e)
        {
            if (!rdoSelect.Checked) return;
            GetView(out float scale, out float left, out float bottom);
            int x = (int)Math.Round(e.X / scale + left);
            int y = (int)Math.Round((pnlDrawing.Height - e.Y) / scale + bottom);
            m_alSelectedPts.Add(new Point(x, y));
            DrawCross(x, y);
            triangles.Clear();
        }
    }
}
