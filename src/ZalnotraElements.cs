/*
 * Concrete shape elements each rebuild the inherited Path from their own geometry in
 * ResamplePoints and then call UpdateRange; each shape also has its own DXF export, and a layer
 * type behaves like a group. Arcs, circles and ellipses are flattened to line segments at 0.05
 * flatness, so Path holds only points that later stages turn into moves. Each
 * SaveToDxfActionObject creates a new netDxf document with one entity carrying LineColor and
 * Visible, saves it over filename and returns true.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using OpenTK;
using netDxf.Entities;
using netDxf;
using netDxf.Tables;
using netDxf.Collections;
using Vector3 = netDxf.Vector3;
using Vector2 = netDxf.Vector2;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using OpenTK.Graphics.OpenGL;
using Point = TriangleNet.Geometry.Point;
using OpenTK.Graphics;

namespace Repetrel
{
    /// <summary>
    /// Layers inherit group bounds and, like groups, only forward profile settings to their
    /// children in UpdatePathPoints.
    /// </summary>
    public class ZalnotraLayerElement : ZalnotraGroupElement
    {
        /// <summary>
        /// Defers to the group's merge of child bounds.
        /// </summary>
        public override void UpdateRange()
        {
            base.UpdateRange();
        }
        public override void UpdatePathPoints(Point3D scale, Point3D offset, bool IsOffset = true)
        {
            foreach (ZalnotraElement element in ChildObjects)
            {
                element.ProfileDirectionType = ProfileDirectionType;
                element.ProfileDirectionVisible = ProfileDirectionVisible;
                element.LINENUM = LINENUM;
                element.LINESPACE = LINESPACE;
                element.ProfilePreview = ProfilePreview;
                element.ProfileOffsetOnly = ProfileOffsetOnly;
                element.ProfileOptionType = ProfileOptionType;
                element.ProfileFill = ProfileFill;
                element.UpdatePathPoints(scale, offset, IsOffset);
            }
        }
    }
    public class ZalnotraPointElement : ZalnotraElement
    {
        [CategoryAttribute("Shape Information")]
        [DisplayName("Position")]
        [TypeConverter(typeof(Point3DConverter))]
        public Point3D Position { get; set; }
        /// <summary>
        /// Draws a 2-unit cross centered on Position; StartFigure keeps the two strokes as separate
        /// figures, so no segment joins their ends. Offset is not applied.
        /// </summary>
        public override void ResamplePoints()
        {
            Path.Reset();
            Path.AddLine(new PointF((float)Position.X - 1, (float)Position.Y),
                new PointF((float)Position.X + 1, (float)Position.Y));
            Path.StartFigure();
            Path.AddLine(new PointF((float)Position.X, (float)Position.Y - 1),
                new PointF((float)Position.X, (float)Position.Y + 1));
            UpdateRange();
        }
        /// <summary>
        /// Exports the exact Position, including Z, rather than the drawn cross.
        /// </summary>
        public override bool SaveToDxfActionObject(string filename)
        {
            DxfDocument doc = new DxfDocument();
            netDxf.Entities.Point pt = new netDxf.Entities.Point();
            pt.Position = new Vector3((double)Position.X, (double)Position.Y, (double)Position.Z);
            pt.Color = new netDxf.AciColor(LineColor);
            pt.IsVisible = Visible;
            doc.AddEntity(pt);
            doc.Save(filename);
            return true;
        }
    }
    public class ZalnotraArcElement : ZalnotraElement
    {
        [CategoryAttribute("Shape Information")]
        [DisplayName("Center")]
        [TypeConverter(typeof(Point3DConverter))]
        public Point3D CenterPoint { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Radius")]
        public float Radius { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Start Angle")]
        public float startAngle { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("End Angle")]
        public float endAngle { get; set; }
        [Browsable(false)]
        public float sweepAngle { get; set; }
        /// <summary>
        /// The sweep runs from startAngle toward endAngle in the positive direction: start 30 and
        /// end 120 give 90, start 300 and end 30 give 360 - 270 = 90, and equal angles give a full
        /// 360.
        /// </summary>
        public override void ResamplePoints()
        {
            Path.Reset();
            // This local hides the sweepAngle property, which the method leaves unchanged.
            float sweepAngle = 0;
            if (startAngle < endAngle)
                sweepAngle = endAngle - startAngle;
            else
                sweepAngle = 360.0f - (startAngle - endAngle);

            // The bounding square is centered on CenterPoint with side 2 × Radius; Offset is not
            // added here.
            Path.AddArc(CenterPoint.X - Radius, CenterPoint.Y - Radius, Radius * 2, Radius * 2, startAngle, sweepAngle);
            Path.Flatten(null, 0.05f);
            UpdateRange();
        }
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            netDxf.Entities.Arc arcDXF = new netDxf.Entities.Arc();
            arcDXF.Center = new Vector3((double)CenterPoint.X, (double)CenterPoint.Y, (double)CenterPoint.Z);
            arcDXF.Radius = (double)Radius;
            arcDXF.StartAngle = (double)startAngle;
            arcDXF.EndAngle = (double)endAngle;
            arcDXF.Color = new netDxf.AciColor(LineColor);
            arcDXF.IsVisible = Visible;
            doc.AddEntity(arcDXF);
            doc.Save(filename);
            return true;
        }
    }
    public class ZalnotraCircleElement : ZalnotraElement
    {
        [CategoryAttribute("Shape Information")]
        [DisplayName("Center")]
        public Point3D CenterPoint { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Radius")]
        public float Radius { get; set; }
        public override void ResamplePoints()
        {
            Path.Reset();
            // Offset is added to the center here, while the DXF export writes CenterPoint alone.
            Path.AddEllipse(CenterPoint.X + Offset.X - Radius, CenterPoint.Y + Offset.Y - Radius, Radius * 2, Radius * 2);
            Path.Flatten(null, 0.05f);
            UpdateRange();
        }
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            netDxf.Entities.Circle circleDXF = new netDxf.Entities.Circle();
            circleDXF.Center = new Vector3((double)CenterPoint.X, (double)CenterPoint.Y, (double)CenterPoint.Z);
            circleDXF.Radius = (double)Radius;
            circleDXF.Color = new netDxf.AciColor(LineColor);
            circleDXF.IsVisible = Visible;
            doc.AddEntity(circleDXF);
            doc.Save(filename);
            return true;
        }
    }
    public class ZalnotraEllipseElement : ZalnotraElement
    {
        [CategoryAttribute("Shape Information")]
        [DisplayName("Center")]
        [TypeConverter(typeof(Point3DConverter))]
        public Point3D CenterPoint { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Major Axis")]
        public float MajorAxis { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Minor Axis")]
        public float MinorAxis { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Start Angle")]
        public float startAngle { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("End Angle")]
        public float endAngle { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Rotation")]
        public float Rotation { get; set; }
        public override void ResamplePoints()
        {
            Path.Reset();
            float sweepAngle = 0;
            // Two zero angles are taken as a full ellipse; endAngle is rewritten to 360 and keeps
            // that value afterwards.
            if (startAngle == endAngle && endAngle == 0) endAngle = 360.0f;
            if (startAngle < endAngle)
                sweepAngle = endAngle - startAngle;
            else
            {
                sweepAngle = 360.0f - (startAngle - endAngle);
            }
            // MajorAxis and MinorAxis serve as the full width and height of the unrotated box, so
            // 10 and 4 span x ±5 and y ±2 around the center before rotation.
            Path.AddArc(CenterPoint.X + Offset.X - MajorAxis / 2, CenterPoint.Y + Offset.Y - MinorAxis / 2, MajorAxis, MinorAxis, startAngle, sweepAngle);
            using (Matrix rotation = new Matrix())
            {
                // Rotation is in degrees about the offset center and is applied before flattening,
                // so the flattened points are already rotated.
                rotation.RotateAt(Rotation, new PointF(CenterPoint.X + Offset.X, CenterPoint.Y + Offset.Y));
                Path.Transform(rotation);
            }
            Path.Flatten(null, 0.05f);
            // Start and end come from the flattened, rotated path.
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();
        }
        /// <summary>
        /// Writes the stored axes, angles and rotation as they are, including an endAngle rewritten
        /// to 360 by ResamplePoints.
        /// </summary>
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            netDxf.Entities.Ellipse ellipse = new netDxf.Entities.Ellipse();
            ellipse.Center = new Vector3((double)CenterPoint.X, (double)CenterPoint.Y, (double)CenterPoint.Z);
            ellipse.MajorAxis = (double)MajorAxis;
            ellipse.MinorAxis = (double)MinorAxis;
            ellipse.StartAngle = (double)startAngle;
            ellipse.EndAngle = (double)endAngle;
            ellipse.Rotation = (double)Rotation;
            ellipse.Color = new netDxf.AciColor(LineColor);
            ellipse.IsVisible = Visible;
            doc.AddEntity(ellipse);
            doc.Save(filename);
            return true;
        }
    }
    public class ZalnotraLineElement : ZalnotraElement
    {
        /// <summary>
        /// A straight segment from startPoint to endPoint, so no flattening is needed.
        /// </summary>
        public override void ResamplePoints()
        {
            Path.Reset();
            Path.AddLine(startPoint.ToPointF(), endPoint.ToPointF());
            UpdateRange();
        }
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            // The endpoints are written as 2D, dropping Z.
            netDxf.Entities.Line polyline = new netDxf.Entities.Line(new Vector2((double)StartPoint.X, (double)StartPoint.Y),
                                                                        new Vector2((double)EndPoint.X, (double)EndPoint.Y));
            polyline.Color = new netDxf.AciColor(LineColor);
            polyline.IsVisible = Visible;
            doc.AddEntity(polyline);
            doc.Save(filename);
            return true;
        }
    }

    /// <summary>
    /// Shares the straight-line path of ZalnotraLineElement and differs only in exporting an MLine
    /// through the same two vertices.
    /// </summary>
    public class ZalnotraMLineElement : ZalnotraLineElement
    {

        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            List<Vector2> points = new List<Vector2>();
            points.Add(new Vector2((double)StartPoint.X, (double)StartPoint.Y));
            points.Add(new Vector2((double)EndPoint.X, (double)EndPoint.Y));
            netDxf.Entities.MLine polyline = new netDxf.Entities.MLine(points);
            polyline.Color = new netDxf.AciColor(LineColor);
            polyline.IsVisible = Visible;
            doc.AddEntity(polyline);
            doc.Save(filename);
            return true;
        }
    }
    public class ZalnotraPolylineElement : ZalnotraElement
    {
        [CategoryAttribute("Shape Information")]
        [DisplayName("Control Points")]
        [ReadOnly(true)]
        public List<Point3D> ControlPoints { get; set; }
        [CategoryAttribute("Shape Information")]
        [DisplayName("Closed")]
        [ReadOnly(true)]
        public bool IsClosed { get; set; }
        /// <summary>
        /// ControlPoints must be non-null and give at least one point, since the first and last
        /// path points are read afterwards.
        /// </summary>
        public override void ResamplePoints()
        {
            Path.Reset();
            List<PointF> controlPoints = new List<PointF>();
            foreach (Point3D point in ControlPoints)
            {
                controlPoints.Add(point.ToPointF());
            }
            // Closing needs more than two points, so a closed two-point polyline is drawn as an
            // open segment.
            if (IsClosed && controlPoints.Count > 2)
                Path.AddPolygon(controlPoints.ToArray());
            else Path.AddLines(controlPoints.ToArray());
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();
        }
        public void UpdateControls(GraphicsPath path)
        {
        }
        /// <summary>
        /// Keeps each control point's Z, unlike the line export.
        /// </summary>
        public override bool SaveToDxfActionObject(string filename)
        {
            netDxf.DxfDocument doc = new netDxf.DxfDocument();
            List<PolylineVertex> controlPoints = new List<PolylineVertex>();
            foreach (Point3D point in ControlPoints)
            {
                controlPoints.Add(new PolylineVertex(
                    (double)point.X,
                    (double)point.Y,
                    (double)point.Z));
            }
            netDxf.Entities.Polyline polyline = new netDxf.Entities.Polyline(controlPoints, IsClosed);
            polyline.Color = new netDxf.AciColor(LineColor);
            polyline.IsVisible = Visible;
            doc.AddEntity(polyline);
            doc.Save(filename);
            return true;
        }
    }
}
