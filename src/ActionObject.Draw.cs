/*
 * Renders an action object three ways: as immediate-mode lines and points in the OpenGL view, as
 * 2-D drawings on a GDI+ bed view, and as geometry tests that relate mouse positions or rays to
 * edges and triangles for picking. All the GDI+ drawing goes through ToScreen, which applies
 * TransMatrix and then maps bed millimetres to pixels with y flipped, so every 2-D method takes
 * the same topleft, bedHeight and rate arguments. Each OpenGL method sets a material colour first
 * and calls SetShineOffToGL after End. The bitmap helpers work pixel by pixel, and updateBitmap
 * feeds a gamma and contrast lookup into rotateScaleBitmap to build DrawBitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// Drawing, picking and the bitmap helpers of an action object.
    /// </summary>
    public partial class ActionObject
    {
        #region OpenGL
        /// <summary>
        /// The edges of the object's bounds, in the current (object) coordinates.
        /// </summary>
        public void DrawBoundingBoxToGL()
        {
            // Two-element arrays let the loop index pick either face of the box on each axis.
            float[] xs = { XMin, XMax }, ys = { YMin, YMax }, zs = { ZMin, ZMax };
            GLUtils.SetGLMaterialColor(SelectedColor, true);
            GL.LineWidth(1f);
            GL.Begin(PrimitiveType.Lines);
            // Each of the four (i, j) pairs emits one edge parallel to each axis, giving all
            // twelve edges once; for example i=0, j=1 on the first statement draws the X edge at
            // YMin, ZMax.
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 2; j++)
                {
                    GL.Vertex3(XMin, ys[i], zs[j]); GL.Vertex3(XMax, ys[i], zs[j]);
                    GL.Vertex3(xs[i], YMin, zs[j]); GL.Vertex3(xs[i], YMax, zs[j]);
                    GL.Vertex3(xs[i], ys[j], ZMin); GL.Vertex3(xs[i], ys[j], ZMax);
                }
            GL.End();
            GLUtils.SetShineOffToGL();
        }

        /// <summary>
        /// All segments of every inner list go into one Lines batch, each BeginEndMove3D as an
        /// independent segment, in the coordinates given with no transform applied here.
        /// </summary>
        public void Draw3DOffsetLinesToGL(List<List<BeginEndMove3D>> offsetLines)
        {
            GLUtils.SetGLMaterialColor(Color.LimeGreen, true);
            GL.Begin(PrimitiveType.Lines);
            foreach (List<BeginEndMove3D> lines in offsetLines)
                foreach (BeginEndMove3D line in lines)
                {
                    GL.Vertex3(line.start.ToVector3());
                    GL.Vertex3(line.end.ToVector3());
                }
            GL.End();
            GLUtils.SetShineOffToGL();
        }

        /// <summary>
        /// Marks where each profile starts and which way it runs.
        /// </summary>
        public void DrawDirectionToGL(List<Point3D> startPoints, List<BeginEndMove3D> arrowLines)
        {
            GLUtils.SetGLMaterialColor(Color.Red, true);
            GL.PointSize(6f);
            GL.Begin(PrimitiveType.Points);
            foreach (Point3D p in startPoints) GL.Vertex3(p.ToVector3());
            GL.End();
            // A second Begin is needed because one batch holds one primitive type; the arrow
            // segments are drawn with the same red material as the points.
            GL.Begin(PrimitiveType.Lines);
            foreach (BeginEndMove3D line in arrowLines)
            {
                GL.Vertex3(line.start.ToVector3());
                GL.Vertex3(line.end.ToVector3());
            }
            GL.End();
            GLUtils.SetShineOffToGL();
        }
        #endregion

        #region GDI+
        /// <summary>
        /// Worked example: a transformed point (10, 20) with bedHeight 200, hRate 2, vRate 2 and
        /// topleft (5, 5) lands at (10*2+5, (200-20)*2+5) = (25, 365); y is flipped so the back of
        /// the bed is at the top of the image.
        /// </summary>
        PointF ToScreen(Point3D p, PointF topleft, float bedHeight, float hRate, float vRate)
        {
            Point3D b = p.TransForm(TransMatrix);
            return new PointF(b.X * hRate + topleft.X, (bedHeight - b.Y) * vRate + topleft.Y);
        }

        /// <summary>
        /// The placed object's bounds as a dashed rectangle on the bed view.
        /// </summary>
        public void DrawBoundingBoxToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate)
        {
            Rect3D r = GetRect(true);
            // The rect's corners can come in either order, so Min and Max sort them before the
            // rectangle is built.
            float left = Math.Min(r.LeftFrontTop.X, r.RightBackBottom.X), right = Math.Max(r.LeftFrontTop.X, r.RightBackBottom.X);
            float front = Math.Min(r.LeftFrontTop.Y, r.RightBackBottom.Y), back = Math.Max(r.LeftFrontTop.Y, r.RightBackBottom.Y);
            // The rectangle's top edge is the back (largest y) because of the y flip in ToScreen;
            // its height is (back - front) scaled by vRate.
            using (Pen pen = new Pen(SelectedColor, 1) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(pen, left * hRate + topleft.X, (bedHeight - back) * vRate + topleft.Y, (right - left) * hRate, (back - front) * vRate);
        }

        public void Draw2DOffsetLinesToGDI(List<List<BeginEndMove3D>> offsetLines, Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            // Grey mode draws black, or white when IsInvert is set; otherwise lime green, matching
            // the 3-D offset lines.
            Color color = IsGray ? (IsInvert ? Color.White : Color.Black) : Color.LimeGreen;
            using (Pen pen = new Pen(color, 0.1f))
                foreach (List<BeginEndMove3D> lines in offsetLines)
                    foreach (BeginEndMove3D line in lines)
                        g.DrawLine(pen, ToScreen(line.start, topleft, bedHeight, hRate, vRate), ToScreen(line.end, topleft, bedHeight, hRate, vRate));
        }

        public void DrawDirectionToGDI(List<Point3D> startPoints, List<BeginEndMove3D> arrowLines, Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray)
        {
            Color color = IsGray ? Color.Black : Color.Red;
            using (Pen pen = new Pen(color, 1))
            using (Brush brush = new SolidBrush(color))
            {
                foreach (Point3D p in startPoints)
                {
                    PointF s = ToScreen(p, topleft, bedHeight, hRate, vRate);
                    // Subtracting 2 centres the 4-pixel circle on the start point.
                    g.FillEllipse(brush, s.X - 2, s.Y - 2, 4, 4);
                }
                foreach (BeginEndMove3D line in arrowLines)
                    g.DrawLine(pen, ToScreen(line.start, topleft, bedHeight, hRate, vRate), ToScreen(line.end, topleft, bedHeight, hRate, vRate));
            }
        }
        #endregion

        #region picking and selection
        /// <summary>
        /// Tells the host that the mouse picked this object, so that its tree node gets selected.
        /// </summary>
        public void SelectedObjectFromPick()
        {
            // The event carries the tree node, so nothing is raised while the object has no node.
            if (treeNode != null) selectedActionObjectPickEvent?.Invoke(treeNode);
        }

        /// <summary>
        /// Selects the element's node in the object's element tree.
        /// </summary>
        public void SelectTreeNodeFromElement(ZalnotraElement element)
        {
            // Only a node that belongs to this object's own element tree view is selected;
            // elements without a node or from another tree are ignored.
            if (element != null && element.TreeNode != null && element.TreeNode.TreeView == treeViewElements)
                treeViewElements.SelectedNode = element.TreeNode;
        }

        /// <summary>
        /// A lighter colour for an object under the mouse.
        /// </summary>
        public Color GetOverColor(Color color)
        {
            // Each colour channel moves halfway to 255 with integer division and alpha is kept;
            // for example (0, 128, 255) becomes (127, 191, 255).
            return Color.FromArgb(color.A, (color.R + 255) / 2, (color.G + 255) / 2, (color.B + 255) / 2);
        }

        /// <summary>
        /// True when the segment from p1 to p2 has a point inside the rectangle.
        /// </summary>
        public static bool IsCrossRectAndLine(RectangleF rect, PointF p1, PointF p2)
        {
            // An endpoint inside means a hit; RectangleF.Contains excludes the right and bottom
            // edges.
            if (rect.Contains(p1) || rect.Contains(p2)) return true;
            PointF[] corners = { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) };
            // With both ends outside, the segment can only touch the rectangle by crossing one of
            // its four edges; the % 4 wraps the last corner back to the first.
            for (int i = 0; i < 4; i++)
                if (SegmentsCross(p1, p2, corners[i], corners[(i + 1) % 4])) return true;
            return false;
        }

        /// <summary>
        /// The segments cross when a and b fall on different sides of cd and c and d fall on
        /// different sides of ab; a zero cross product counts as the non-positive side.
        /// </summary>
        static bool SegmentsCross(PointF a, PointF b, PointF c, PointF d)
        {
            double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            return ((d1 > 0) != (d2 > 0)) && ((d3 > 0) != (d4 > 0));
        }

        /// <summary>
        /// The z part of (a - o) x (b - o), computed in double; for o=(0,0), a=(1,0), b=(0,1) it is
        /// 1, and the sign tells which side of line o-a the point b lies on.
        /// </summary>
        static double Cross(PointF o, PointF a, PointF b)
        {
            return (double)(a.X - o.X) * (b.Y - o.Y) - (double)(a.Y - o.Y) * (b.X - o.X);
        }

        /// <summary>
        /// The shortest distance between the line through p1 and p2 (the mouse ray) and the
        /// segment from p3 to p4.
        /// </summary>
        public static double get_distance3d_line2line(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
        {
            // u runs along the mouse line, v along the segment, and w from the segment start to
            // the line start.
            Vector3 u = p2 - p1, v = p4 - p3, w = p1 - p3;
            double a = Vector3.Dot(u, u), b = Vector3.Dot(u, v), c = Vector3.Dot(v, v);
            double d = Vector3.Dot(u, w), e = Vector3.Dot(v, w);
            // den = |u|^2 |v|^2 - (u.v)^2, which is zero when the two directions are parallel.
            double den = a * c - b * b;
            double t;
            // A zero-length segment uses p3; a parallel one projects p1 onto it; otherwise t is
            // the parameter on the segment of the closest pair between the two infinite lines.
            if (c < 1e-12) t = 0;
            else if (den < 1e-12) t = e / c;
            else t = (a * e - b * d) / den;
            // Squared distance to the line is convex along the segment, so clamping t to [0, 1]
            // still gives the nearest segment point; example: line along x through the origin,
            // segment (0,1,1) to (0,1,3) gives t = -0.5, clamped to 0, and the distance is
            // sqrt(2).
            t = Math.Max(0, Math.Min(1, t));
            Vector3 q = p3 + v * (float)t;
            if (a < 1e-12) return (q - p1).Length;
            // s is not clamped, so the mouse line extends without limit in both directions.
            double s = Vector3.Dot(q - p1, u) / a;
            Vector3 r = p1 + u * (float)s;
            return (q - r).Length;
        }

        /// <summary>
        /// Möller–Trumbore: whether the ray from rayStart through rayEnd meets the triangle p1 p2
        /// p3 ahead of rayStart, and where.
        /// </summary>
        public bool testRayThruTriangle(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 rayStart, Vector3 rayEnd, out Vector3 intersect)
        {
            intersect = Vector3.Zero;
            Vector3 dir = rayEnd - rayStart;
            Vector3 e1 = p2 - p1, e2 = p3 - p1;
            Vector3 h = Vector3.Cross(dir, e2);
            float a = Vector3.Dot(e1, h);
            // A near-zero a means the ray runs parallel to the triangle's plane; the sign of a is
            // not checked, so either face can be hit.
            if (Math.Abs(a) < 1e-9f) return false;
            float f = 1 / a;
            Vector3 s = rayStart - p1;
            float u = f * Vector3.Dot(s, h);
            // u and v are barycentric coordinates; a point is inside only when u >= 0, v >= 0 and
            // u + v <= 1.
            if (u < 0 || u > 1) return false;
            Vector3 q = Vector3.Cross(s, e1);
            float v = f * Vector3.Dot(dir, q);
            if (v < 0 || u + v > 1) return false;
            // t is measured in multiples of dir, so t = 1 is at rayEnd; only hits behind rayStart
            // are rejected, and hits beyond rayEnd still count.
            float t = f * Vector3.Dot(e2, q);
            if (t < 0) return false;
            intersect = rayStart + dir * t;
            return true;
        }

        public float calculateDistanceBetweenPoints(PointF a, PointF b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        /// <summary>
        /// The unit normal of the triangle p0 p1 p2, by the right-hand rule.
        /// </summary>
        public Vector3 normal(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            Vector3 n = Vector3.Cross(p1 - p0, p2 - p0);
            // Collinear points give a zero cross product, which is returned as is rather than
            // normalised into NaN.
            return n.LengthSquared > 0 ? n.Normalized() : n;
        }
        #endregion

        #region bitmaps
        /// <summary>
        /// A grey copy of the image, by luminance.
        /// </summary>
        public Bitmap MakeGrayscale(Bitmap original)
        {
            Bitmap grey = new Bitmap(original.Width, original.Height);
            for (int y = 0; y < original.Height; y++)
                for (int x = 0; x < original.Width; x++)
                {
                    Color c = original.GetPixel(x, y);
                    // Luma weights 0.299, 0.587, 0.114; for example pure red (255, 0, 0) gives
                    // round(76.245) = 76. Alpha is kept.
                    int luma = (int)Math.Round(.299 * c.R + .587 * c.G + .114 * c.B);
                    grey.SetPixel(x, y, Color.FromArgb(c.A, luma, luma, luma));
                }
            return grey;
        }

        /// <summary>
        /// Inverts the image in place.
        /// </summary>
        public void InvertGreyScale(Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    // Each channel becomes 255 minus itself with alpha kept, so running this twice
                    // restores the image.
                    image.SetPixel(x, y, Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
                }
        }

        /// <summary>
        /// The image turned by angle degrees about its centre and scaled, on a canvas just large
        /// enough to hold it.
        /// </summary>
        public Bitmap rotateScaleBitmap(Bitmap image, float angle, float sx, float sy)
        {
            double rad = angle * Math.PI / 180;
            // Sizes use absolute scales so that a negative (mirroring) scale still gives a
            // positive canvas.
            float w = image.Width * Math.Abs(sx), h = image.Height * Math.Abs(sy);
            float cos = (float)Math.Abs(Math.Cos(rad)), sin = (float)Math.Abs(Math.Sin(rad));
            // The rotated box of a w by h image is w|cos|+h|sin| wide and w|sin|+h|cos| high; a
            // 100 by 50 image at 90 degrees gives 50 by 100. Max(1, ...) keeps a zero scale from
            // asking for an empty bitmap.
            int newW = Math.Max(1, (int)Math.Ceiling(w * cos + h * sin));
            int newH = Math.Max(1, (int)Math.Ceiling(w * sin + h * cos));
            Bitmap result = new Bitmap(newW, newH);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                // GDI+ prepends each transform, so the image is drawn centred on the origin, then
                // scaled, then rotated, then moved to the canvas centre; the negated angle turns
                // positive angles counter-clockwise on screen.
                g.TranslateTransform(newW / 2f, newH / 2f);
                g.RotateTransform(-angle);
                g.ScaleTransform(sx, sy);
                g.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            }
            return result;
        }

        /// <summary>
        /// bitmapBeforeAdjust keeps the unadjusted source; bitmapAfterAdjust is the last result
        /// written to workingBitMap, used to tell whether workingBitMap has since been replaced.
        /// </summary>
        private Bitmap bitmapBeforeAdjust, bitmapAfterAdjust;

        /// <summary>
        /// Applies GammaLevel and ContrastLevel to the loaded image (each time from the image as
        /// loaded) and makes the rotated and scaled DrawBitmap from it.
        /// </summary>
        public void updateBitmap()
        {
            if (workingBitMap == null) return;
            // If workingBitMap is not the bitmap this method last produced, a new image was loaded
            // and becomes the source; otherwise adjustments restart from the saved source so
            // repeated calls do not compound.
            if (bitmapBeforeAdjust == null || !ReferenceEquals(workingBitMap, bitmapAfterAdjust))
                bitmapBeforeAdjust = workingBitMap;
            // GammaLevel is in hundredths, so 100 means no change; zero or negative falls back to
            // 1.
            float gamma = GammaLevel > 0 ? GammaLevel / 100f : 1f;
            // ContrastLevel is clamped to -100..100, giving a factor of 0 (all mid-grey) to 2; 0
            // leaves contrast unchanged.
            float contrast = (100f + Math.Max(-100, Math.Min(100, ContrastLevel))) / 100f;
            byte[] table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // Example: GammaLevel 200 and ContrastLevel 0 map input 64 to sqrt(64/255) =
                // 0.501, giving 128.
                double v = Math.Pow(i / 255.0, 1 / gamma);
                v = (v - 0.5) * contrast + 0.5;
                // Contrast above 1 can push values outside 0..1, so the result is clamped before
                // the byte cast.
                table[i] = (byte)Math.Max(0, Math.Min(255, Math.Round(v * 255)));
            }
            Bitmap adjusted = new Bitmap(bitmapBeforeAdjust.Width, bitmapBeforeAdjust.Height);
            for (int y = 0; y < adjusted.Height; y++)
                for (int x = 0; x < adjusted.Width; x++)
                {
                    Color c = bitmapBeforeAdjust.GetPixel(x, y);
                    adjusted.SetPixel(x, y, Color.FromArgb(c.A, table[c.R], table[c.G], table[c.B]));
                }
            workingBitMap = bitmapAfterAdjust = adjusted;
            // DrawBitmap is rebuilt from the adjusted image with the object's current Z rotation
            // and X, Y scale.
            DrawBitmap = rotateScaleBitmap(workingBitMap, rotationZ, scaleX, scaleY);
        }
        #endregion
    }
}
