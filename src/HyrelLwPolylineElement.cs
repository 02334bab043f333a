using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Repetrel
{
    /// <summary>
    /// Polyline made of control points joined by straight segments or by arcs, each arc defined by
    /// the bulge stored with the segment's start vertex.
    /// </summary>
    public class HyrelLwPolylineElement : ZalnotraElement
    {
        /// <summary>
        /// 2D vertex points
        /// </summary>
        [System.ComponentModel.DisplayName("Control Points")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(Point3DConverter))]
        public List<Point3D> ControlPoints { get; set; }

        /// <summary>
        /// One bulge per control point, indexed in step with ControlPoints; ResamplePoints and
        /// SaveToDxfActionObject both index Bulges[i] for every vertex, so a shorter list throws.
        /// </summary>
        [System.ComponentModel.DisplayName("Bubles")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Shape Information")]
        public List<float> Bulges { get; set; }
        [System.ComponentModel.DisplayName("Closed")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Shape Information")]
        public bool IsClosed { get; set; }

        /// <summary>
        /// Resample points
        /// </summary>
        public override void ResamplePoints()
        {
            // Path, Moves3D and the point list are rebuilt from scratch on every call, so repeated
            // resampling does not pile up outlines.
            Path.Reset();
            List<PointF> pl = new List<PointF>();
            Moves3D.Clear();
            Point3D oldp = new Point3D();
            float bulge = 0;
            int i = 0;
            foreach (Point3D p in this.IsClosed && Bulges.LastOrDefault() != 0 ? ControlPoints.Concat(ControlPoints.Take(1)) : ControlPoints)
            {
                if (i == 0)
                {
                    pl.Add(p.ToPointF());
                    oldp = p;
                }
                else
                {
                    // The bulge in effect is the one read from the previous vertex, so it shapes
                    // the segment from oldp to p; the last vertex's bulge is only used by the
                    // closing segment of a closed shape.
                    if (bulge != 0)
                    {
                        #region calculate an arch bwteen two poits and add the arch to pl list
                        // Bulge is tan(angle/4), so the included arc angle is 4*atan(bulge); a
                        // bulge of 1 gives 4*45° = 180°, a half circle.
                        double at = 4 * Math.Atan(bulge); //center angle
                        //get the center of the circle
                        double cd = Math.Sqrt((oldp.X - p.X) * (oldp.X - p.X) + (oldp.Y - p.Y) * (oldp.Y - p.Y)) / 2.0;
                        // Radius from half-chord and half-angle: a half circle with a chord of 2
                        // has cd 1 and sin(90°) 1, so r is 1.
                        double r = Math.Abs(cd / Math.Sin(at / 2));
                        // Distance from the chord midpoint to the center; at 180° this is zero and
                        // the center sits on the chord.
                        double d = Math.Sqrt(r * r - cd * cd);
                        // The center lies on the perpendicular to the chord through its midpoint,
                        // offset by d to the side given by the bulge sign and size.
                        double side = (Math.Abs(bulge) > 1) == (bulge > 0) ? 1 : -1;
                        double centerX = (p.X + oldp.X) / 2f + side * d * (p.Y - oldp.Y) / (2 * cd);
                        double centerY = (p.Y + oldp.Y) / 2f - side * d * (p.X - oldp.X) / (2 * cd);
                        //我们需要计算出旋转方向(顺时针or逆时针)和起止角度
                        // 接近1.0的正比例因子表示凸起，远离1.0的比例因子表示顶点之间的锐角
                        // 负因子表示弆形角度。
                        /**
                            * b < 0
                            *     100 AutoCAD command line: polyline
                            *    101 Specify start point: 1,1
                            *    102 Specify next point or [Arc/Close/Halfwidth/Length/Undo/Width]: a
                            *    103 Specify endpoint of arc or
                            *    [Angle/CEnter/Direction/Halfwidth/Line/Radius/Second pt/Undo/Width]: 2,1
                            *    104 Specify endpoint of arc or
                            *    [Angle/CEnter/Direction/Halfwidth/Line/Radius/Second pt/Undo/Width]: 3,1
                            * b > 0
                            * AutoCAD command line:
                            *   1 Command: pline
                            *   2 Specify start point: 1,1
                            *   3 Specify next point or [Arc/Close/Halfwidth/Length/Undo/Width]: a
                            *   4 Specify endpoint of arc or
                            *     [Angle/CEnter/Direction/Halfwidth/Line/Radius/Second pt/Undo/Width]: 2,1
                            *   5 Specify endpoint of arc or
                            *     [Angle/CEnter/Direction/Halfwidth/Line/Radius/Second pt/Undo/Width]: 3,1
                            * */
                        // the end point position relevelant to the center cross X positive axie
                        // X- = arctan（Y/X）+ 180; X+and Y+ = arctan( Y/ X )）; X+ and Y- =  arctan（Y/X）+ 360
                        // the arc turn angle follow the diection sequence, clockwise is negative, counterclockwise is postive
                        double fromA = Math.Atan((oldp.Y - centerY) / (float)(oldp.X - centerX));
                        // sweA is computed but not used below.
                        double sweA = (Math.PI - at) / 2;// keep sweAngle in radius, then conver it into a double;
                        float startAngle = (float)(fromA * 180 / Math.PI); // conver it into degree
                        float sweepAngle = (float)(at * 180 / Math.PI); // conver it into degree
                        //setup the start degree
                        if (oldp.X < centerX) startAngle = startAngle + 180;
                        //setup the relative sweep angle
                        float a = 0;
                        // The relative sweep a is worked out here but AddArc below is given
                        // sweepAngle, not a.
                        if (sweepAngle < startAngle)
                        {
                            a = (float)-360 + (float)startAngle - (float)sweepAngle;
                        }
                        else
                        {
                            a = (float)sweepAngle - (float)startAngle;
                        }
                        //create a temporary arc path and flatten its points for late comers.
                        System.Drawing.Drawing2D.GraphicsPath g1 = new System.Drawing.Drawing2D.GraphicsPath();
                        g1.AddArc((float)(centerX - r), (float)(centerY - r), (float)(r * 2), (float)(r * 2), startAngle, sweepAngle);
                        // Flatten the arc to line segments within 0.05 units so the display path
                        // holds only straight lines.
                        g1.Flatten(null, 0.05f);
                        pl.AddRange(g1.PathPoints);
                        #endregion
                    }
                    else
                    {
                        pl.Add(p.ToPointF());
                    }
                    oldp = p;
                }
                // Read after the segment is built, so this vertex's bulge applies to the next
                // segment.
                bulge = Bulges[i % ControlPoints.Count];
                i++;
            }
            Path.AddLines(pl.ToArray());
            if (this.IsClosed)
                Path.CloseAllFigures();
            // Start and end points come from the flattened path; an empty ControlPoints leaves the
            // path empty and indexing PathPoints fails.
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();

        }

        /// <summary>
        /// Writes the polyline as one LwPolyline with each vertex carrying its own bulge, so arcs
        /// stay arcs in the file instead of flattened points.
        /// </summary>
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument dDoc = new netDxf.DxfDocument();
            List<netDxf.Entities.LwPolylineVertex> v = new List<netDxf.Entities.LwPolylineVertex>();
            int i = 0;
            foreach (Point3D p in ControlPoints)
            {
                v.Add(new netDxf.Entities.LwPolylineVertex((double)p.X, (double)p.Y, (double)Bulges[i])); // with bulge point
                i++;
            }
            netDxf.Entities.LwPolyline lwp = new netDxf.Entities.LwPolyline(v);
            lwp.Color = new netDxf.AciColor(this.LineColor);
            lwp.IsVisible = this.Visible;
            lwp.IsClosed = this.IsClosed;
            dDoc.AddEntity(lwp);
            dDoc.Save(filename);
            return true;
        }
    }
}
