/*
 * Turns a list of 3D control points into a flattened 2D GDI+ curve for display, and writes the
 * points to a DXF spline. ResamplePoints drops Z, chooses a drawing method by point count,
 * flattens the result into Path, and updates the start point, end point and range.
 * SaveToDxfActionObject passes the points with Z to a netDxf Spline.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using OpenTK;
using System.ComponentModel;

namespace Repetrel
{
    public class HyrelSplineElement : ZalnotraElement
    {
        /// <summary>
        /// 2D vertex points
        /// </summary>
        [System.ComponentModel.DisplayName("Control Points")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(Point3DConverter))]
        public List<Vector3> ControlPoints { get; set; }

        /// <summary>
        /// degree
        /// </summary>
        public int Degree = 0;

        [System.ComponentModel.DisplayName("Closed")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Shape Information")]
        public bool IsClosed { get; set; }

        /// <summary>
        /// Resample points
        /// </summary>
        public override void ResamplePoints()
        {
            Moves3D.Clear();
            // Only X and Y are copied; Z plays no part in the on-screen path.
            PointF[] a = new PointF[ControlPoints.Count];
            int i = 0;
            foreach (Vector3 p in ControlPoints)
            {
                a[i].X = p.X;
                a[i].Y = p.Y;
                i++;
            }
            Path.Reset();
            // Zero or one point goes to AddLines. Two points, or four and more, go to AddCurve,
            // which passes through every point.
            if (a.Length < 2) Path.AddLines(a);
            else
            if (a.Length == 3)
            {
                //GDI+ splie display does not take 3 points spine, not sure what other rhino or autocad are using, following code is trying to adjust its behavior.
                PointF pc1 = new PointF();
                PointF pc2 = new PointF();
                // Three points become one cubic Bezier from the first point to the last, pulled
                // toward the middle point by the two chord midpoints. (0,0), (2,4), (4,0) give
                // controls (1,2) and (3,2), so the curve does not reach (2,4).
                pc1.X = (a[0].X + a[1].X) / 2;
                pc1.Y = (a[0].Y + a[1].Y) / 2;
                pc2.X = (a[2].X + a[1].X) / 2;
                pc2.Y = (a[2].Y + a[1].Y) / 2;
                Path.AddBezier(a[0], pc1, pc2, a[2]);
            }
            else
            {
                Path.AddCurve(a);
            }
            // Flattening to 0.01 units leaves only line segments, so PathPoints are the vertices
            // that are drawn.
            Path.Flatten(null, 0.01f); //turn spine into lines
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();
        }
        public override bool SaveToDxfActionObject(string filename)
        {
            //GDI+ Curve implmentation is different from dxf implemenetation
            netDxf.DxfDocument dDoc = new netDxf.DxfDocument();
            List<netDxf.Vector3> v = new List<netDxf.Vector3>();

            foreach (Vector3 p in ControlPoints)
                v.Add(new netDxf.Vector3((double)p.X, (double)p.Y, (double)p.Z));
            // The control points go to netDxf unchanged, Z included, without the three-point
            // Bezier adjustment used on screen.
            netDxf.Entities.Spline lwp = new netDxf.Entities.Spline(v);
            lwp.Color = new netDxf.AciColor(this.LineColor);
            lwp.IsVisible = this.Visible;
            dDoc.AddEntity(lwp);
            dDoc.Save(filename);

            return true;
        }
    }


}
