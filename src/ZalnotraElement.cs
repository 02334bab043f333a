/*
 * Defines the base drawing element, which holds a 2D GraphicsPath, its bounds, profile settings
 * and machining parameters, plus a simple 3D bounds accumulator. Shape subclasses rebuild Path in
 * ResamplePoints and finish with UpdateRange. UpdatePathPoints then copies Path, scales and
 * translates the copy, and turns it into Moves3D and, when profile preview is on, offset move
 * lists; it also pushes the profile settings down through ChildObjects recursively.
 * SaveToGcodeActionObject depends on that order, because it reads Moves3D and OffsetMoves3D and
 * refuses to write when they are empty. GetPath rebuilds a polyline from Moves3D.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using OpenTK;
using TriangleNet.Geometry;
using TriangleNet.Meshing;
using Point = TriangleNet.Geometry.Point;
using System.Text;
using System.IO;
using System.ComponentModel;

namespace Repetrel
{
    /// <summary>
    /// Elements form a tree through ChildObjects and Parent; the X and Y bounds start at
    /// float.MaxValue/MinValue sentinels, so Width and Length read 0 until UpdateRange runs.
    /// </summary>
    [Serializable]
    public class ZalnotraElement
    {
        /// <summary>
        /// The constructor sets XMin and YMin to float.MaxValue and XMax and YMax to
        /// float.MinValue; the Z bounds stay 0 until UpdateRange sets ZMin to 0 and ZMax to ZValue.
        /// </summary>
        public float XMin;
        public float YMin;
        public float ZMin;
        public float XMax;
        public float YMax;
        public float ZMax;
        /// <summary>
        /// ReversePath and some subclasses' ResamplePoints update this through FromPointF from the
        /// path's first point instead of assigning a new object.
        /// </summary>
        public Point3D startPoint = new Point3D();
        [CategoryAttribute("Shape Information")]
        [DisplayName("Start Point")]
        [TypeConverter(typeof(Point3DConverter))]
        public Point3D StartPoint { get => startPoint; set => startPoint = value; }
        public Point3D endPoint = new Point3D();
        [CategoryAttribute("Shape Information")]
        [DisplayName("End Point")]
        [TypeConverter(typeof(Point3DConverter))]
        public Point3D EndPoint { get => endPoint; set => endPoint = value; }

        [CategoryAttribute("General Information")]
        [ReadOnly(true)]
        [DisplayName("Width")]
        public float Width
        {
            get
            {
                // Reports 0 while either bound is still a constructor sentinel; otherwise, for
                // example, XMin 2 and XMax 7.5 give 5.5.
                if (XMin == float.MaxValue || XMax == float.MinValue) return 0;
                return XMax - XMin;
            }
            // The empty setter lets a property grid or serializer assign Width without effect; the
            // getter always computes the value from the bounds.
            set { }
        }
        [CategoryAttribute("General Information")]
        [ReadOnly(true)]
        [DisplayName("Length")]
        public float Length
        {
            get
            {
                // Same sentinel check as Width, but over the Y bounds.
                if (YMin == float.MaxValue || YMax == float.MinValue) return 0;
                return YMax - YMin;
            }
            set { }
        }
        [CategoryAttribute("General Information")]
        [DisplayName("Visible")]
        public bool Visible { get; set; } = true;
        [CategoryAttribute("General Information")]
        [DisplayName("Locked")]
        public bool IsLocked { get; set; } = false;
        [CategoryAttribute("General Information")]
        [DisplayName("Supressed")]
        public bool Supressed { get; set; } = false;
        [Browsable(false)]
        public bool Selected { get; set; } = false;
        [CategoryAttribute("General Information")]
        [DisplayName("Name")]
        public string Name { get; set; }
        [CategoryAttribute("General Information")]
        [ReadOnly(true)]
        [DisplayName("Type")]
        public ZalnotraElementType ZalnotraShapeType { get; set; }
        [CategoryAttribute("General Information")]
        [DisplayName("Color")]
        public Color LineColor { get; set; }
        [CategoryAttribute("General Information")]
        [DisplayName("BackGroundColor ")]
        public Color BackGroundColor { get; set; }

        private float zValue = 0;

        [CategoryAttribute("Machining Paramaters")]
        [DisplayName("Z Value")]
        public float ZValue
        {
            get => zValue;
            set
            {
                zValue = value;
                // setValue writes the same field again; because it is virtual, a subclass override
                // sees each change by name.
                setValue("ZValue", value);
            }
        }

        float power = 0;
        [CategoryAttribute("Machining Paramaters")]
        [DisplayName("Power")]
        public float Power
        {
            get => power;
            set
            {
                power = value;
                // Routed through setValue by name, as ZValue is.
                setValue("Power", value);
            }
        }

        float speed = 0;
        [CategoryAttribute("Machining Paramaters")]
        [DisplayName("Speed")]
        public float Speed
        {
            get => speed;
            set
            {
                speed = value;
                setValue("Speed", value);
            }
        }

        private string material = "HIPS";
        [CategoryAttribute("Machining Paramaters")]
        [DisplayName("Material")]
        public string Material
        {
            get => material;
            set
            {
                material = value;
                // The default material is "HIPS"; changes go through setValue like the numeric
                // parameters.
                setValue("Material", value);
            }
        }

        public System.Windows.Forms.TreeNode TreeNode = null;
        [Browsable(false)]
        public string GcodeString { get; set; }
        /// <summary>
        /// Children receive this element's profile settings and the same scale and offset in
        /// UpdatePathPoints, and groups and layers build their bounds from them.
        /// </summary>
        public List<ZalnotraElement> ChildObjects = new List<ZalnotraElement>();
        [Browsable(false)]
        public bool Valid { get; set; }
        [Browsable(false)]
        public bool IsHittested { get; set; }
        [Browsable(false)]
        public PointF[] PathPoints { get; set; }
        /// <summary>
        /// Filled by GenerateTranglePlane with triangles at z = 0, and only when IsOutline is false
        /// during UpdatePathPoints.
        /// </summary>
        public List<Triangle> Triangles = new List<Triangle>();
        [Browsable(false)]
        public int Index { get; set; }
        [Browsable(false)]
        public ZalnotraElement Parent { get; set; }
        private Point3D offset = new Point3D();

        [Browsable(false)]
        public Point3D Offset { get => offset; set { offset = value; } }
        private ObjectRange range = new ObjectRange();
        [Browsable(false)]
        public ObjectRange Range { get => range; set => range = value; }
        /// <summary>
        /// When true (the default), UpdatePathPoints skips triangulation, so Triangles keeps
        /// whatever it last held.
        /// </summary>
        [Browsable(false)]
        public bool IsOutline = true;
        /// <summary>
        /// Untransformed source geometry; UpdatePathPoints works on a clone, so repeated calls with
        /// a new scale and offset never compound.
        /// </summary>
        public GraphicsPath Path = new GraphicsPath();
        /// <summary>
        /// Rebuilt from scratch on each UpdatePathPoints call; GetPath and the G-code export read
        /// it.
        /// </summary>
        [Browsable(false)]
        public List<BeginEndMove3D> Moves3D = new List<BeginEndMove3D>();
        /// <summary>
        /// One list of moves per offset pass, filled only when ProfilePreview is true and LINESPACE
        /// is nonzero.
        /// </summary>
        public List<List<BeginEndMove3D>> OffsetMoves3D = new List<List<BeginEndMove3D>>();
        /// <summary>
        /// Every InvertDirectionLines call in one UpdatePathPoints run writes into these two lists,
        /// so they accumulate entries for the outline and all offset passes.
        /// </summary>
        public List<Point3D> OffsetStartPoints = new List<Point3D>();
        public List<BeginEndMove3D> OffsetArrowLines = new List<BeginEndMove3D>();
        /// <summary>
        /// Required by SaveToGcodeActionObject, which returns false when this is null.
        /// </summary>
        public ActionObject actionObject = null;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Line Num")]
        public float LINENUM { get; set; } = 1;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Line Space")]
        public float LINESPACE { get; set; } = 0;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Direction")]
        public DirectionType ProfileDirectionType { get; set; } = DirectionType.Inside;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Options")]
        public ProfileOptionType ProfileOptionType { get; set; } = ProfileOptionType.Midset;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Fill")]
        public bool ProfileFill { get; set; } = false;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Offset Only")]
        public bool ProfileOffsetOnly { get; set; } = false;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Preview")]
        public bool ProfilePreview { get; set; } = false;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Direction Visible")]
        public bool ProfileDirectionVisible { get; set; } = false;
        [CategoryAttribute("Profile Information")]
        [DisplayName("Start Position")]
        public int ProfileStartPosition { get; set; } = 0;
        /// <summary>
        /// The sentinels let a group's Math.Min/Math.Max merge take the first child's bounds
        /// unchanged.
        /// </summary>
        public ZalnotraElement()
        {
            Moves3D = new List<BeginEndMove3D>();
            Visible = true;
            YMin = XMin = float.MaxValue;
            YMax = XMax = float.MinValue;
        }
        /// <summary>
        /// Applies a value by parameter name and ignores unknown names; the value must be boxed as
        /// the exact type, so passing a double for "ZValue" throws InvalidCastException. The
        /// numeric and material cases write backing fields directly, so the property setters that
        /// call this method do not recurse.
        /// </summary>
        public virtual void setValue(string param, Object value)
        {
            switch (param)
            {
                case "Visible":
                    Visible = (bool)value;
                    break;
                case "Selected":
                    Selected = (bool)value;
                    break;
                case "ZValue":
                    zValue = (float)value;
                    break;
                case "LineColoer":
                    LineColor = (Color)value;
                    break;

                case "Power":
                    power = (float)value;
                    break;
                case "Speed":
                    speed = (float)value;
                    break;
                case "Material":
                    material = (String)value;
                    break;
            }
        }
        /// <summary>
        /// X and Y come from Path.GetBounds, so the bounds reflect the untransformed Path rather
        /// than Moves3D; Z spans 0 to ZValue.
        /// </summary>
        public virtual void UpdateRange()
        {
            var bound = Path.GetBounds();
            XMin = bound.Left;
            XMax = bound.Right;
            YMin = bound.Top;
            YMax = bound.Bottom;
            ZMax = ZValue;
            ZMin = 0;
        }
        /// <summary>
        /// The base version only recomputes bounds; shape subclasses rebuild Path first.
        /// </summary>
        public virtual void ResamplePoints()
        {
            UpdateRange();
        }
        /// <summary>
        /// Requires a non-empty Path, since it indexes the first and last points after reversing.
        /// </summary>
        public void ReversePath()
        {
            Path.Reverse();
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
        }
        public void UpdateRectange()
        {

        }
        /// <summary>
        /// The offset parameter hides the private offset field here. Matrix calls prepend by
        /// default, so each point is scaled first and then translated: with scale (2, 2) and offset
        /// (10, 0), the point (2, 3) becomes (14, 6).
        /// </summary>
        public virtual void UpdatePathPoints(Point3D scale, Point3D offset, bool IsOffset = true)
        {
            // All four output lists are cleared before rebuilding, so moves from a previous scale
            // or offset never remain.
            OffsetStartPoints.Clear();
            OffsetArrowLines.Clear();
            OffsetMoves3D.Clear();
            Moves3D.Clear();
            GraphicsPath newPath = (GraphicsPath)Path.Clone();
            Matrix matrix = new Matrix();
            matrix.Translate(offset.X, offset.Y);
            matrix.Scale(scale.X, scale.Y);
            newPath.Transform(matrix);
            // Moves are generated at zValue from the transformed copy, never from Path itself.
            ActionObject.GenerateLinesFromPath(newPath, Moves3D, zValue);
            if (IsOutline == false)
            {
                GenerateTranglePlane(newPath);
            }
            if (IsOffset)
            {
                // Offset passes are generated only when preview is on and spacing is nonzero;
                // otherwise OffsetMoves3D stays empty after the Clear above.
                if (ProfilePreview == false || LINESPACE == 0) { }
                else
                    ActionObject.GenerateOffsetLinesFromPath(newPath, OffsetMoves3D, LINENUM, LINESPACE, ProfileOptionType, ProfileFill, zValue);
                // Direction handling runs on the outline first and then on each offset pass, and
                // all of these calls write into the same start-point and arrow lists.
                ActionObject.InvertDirectionLines(Moves3D, OffsetStartPoints, OffsetArrowLines, ProfileDirectionType, ProfileStartPosition);
                foreach (var offsetline in OffsetMoves3D)
                    ActionObject.InvertDirectionLines(offsetline, OffsetStartPoints, OffsetArrowLines, ProfileDirectionType, ProfileStartPosition);
            }
            // Only these eight profile settings are copied; each child keeps its own
            // ProfileStartPosition, ZValue and machining parameters, and recurses with the same
            // scale and offset.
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
        /// <summary>
        /// Triangulates the outline as one contour; Triangles is cleared first, so fewer than three
        /// points leaves it empty.
        /// </summary>
        public void GenerateTranglePlane(GraphicsPath path)
        {
            Polygon polygon = new Polygon();
            Triangles.Clear();
            List<Vertex> triangleVertices = new List<Vertex>();
            // Iterates Path.PointCount entries of the argument's points, which match in count when
            // the argument is a transformed clone of Path, as in UpdatePathPoints.
            for (int i = 0; i < Path.PointCount; i++)
            {
                triangleVertices.Add(new Vertex(path.PathPoints[i].X,
                    path.PathPoints[i].Y));
            }
            polygon.AddContour(triangleVertices, 0, false);
            IMesh mesh;
            // The early return comes after AddContour, so the polygon is built but never
            // triangulated.
            if (triangleVertices.Count < 3) return;
            mesh = polygon.Triangulate();
            // Mesh vertices are doubles; they are narrowed to float and placed at z = 0.
            foreach (var triangle in mesh.Triangles)
            {
                var vertex0 = triangle.GetVertex(0);
                var vertex1 = triangle.GetVertex(1);
                var vertex2 = triangle.GetVertex(2);
                Triangles.Add(
                    new Triangle(
                    new Point3D((float)vertex0.X, (float)vertex0.Y, 0),
                    new Point3D((float)vertex1.X, (float)vertex1.Y, 0),
                    new Point3D((float)vertex2.X, (float)vertex2.Y, 0)
                    )
                    );
            }
        }
        /// <summary>
        /// Base elements have no DXF form and report failure; shape subclasses override this.
        /// </summary>
        public virtual bool SaveToDxfActionObject(string filename)
        {
            return false;
        }
        /// <summary>
        /// Writes a G-code file and returns true. Returns false without writing when there is no
        /// actionObject, no outline moves, offset-only mode with no offset passes, or nothing to
        /// emit.
        /// </summary>
        public virtual bool SaveToGcodeActionObject(string filename, bool IsAttachHeader = true)
        {
            if (actionObject == null) return false;
            if ((Moves3D.Count == 0)) return false;
            if (ProfileOffsetOnly && OffsetMoves3D.Count == 0) return false;
            StringBuilder sb = new StringBuilder();
            // The pre-recipe, ending code, post-recipe and end marker are all skipped when
            // IsAttachHeader is false, leaving only the header, the clearance move, the G54 line
            // and the toolpath.
            if (IsAttachHeader)
                sb.Append(actionObject.ClearTextAndReadRecipe(actionObject.PRERECIPEFORGCODE));
            sb.Append(actionObject.CreateGcodeHeader());
            // Invariant culture keeps '.' as the decimal separator, so a clearance height of 5.5
            // prints as Z5.5 even under a locale that uses commas.
            sb.Append("\nG0 Z" + (actionObject.ZUPCLEAR + actionObject.zOffset).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n");
            // Offsets are rounded to two decimals, so an xOffset of 3.456 prints as X3.46.
            sb.AppendLine("G54 X" + actionObject.xOffset.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " Y" + actionObject.yOffset.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            OpenTK.Matrix4 transMatrix = actionObject.GetTransformMatrix(false);
            List<BeginEndMove3D> alllines = new List<BeginEndMove3D>();
            // Offset-only mode drops the outline and emits just the offset passes; otherwise the
            // outline comes first, followed by each offset pass in order.
            if (!ProfileOffsetOnly)
                alllines.AddRange(Moves3D);
            foreach (var offsetlines in OffsetMoves3D)
                alllines.AddRange(offsetlines);
            if (alllines.Count == 0) return false;
            sb.Append(actionObject.CreateGCodeFromLines(alllines, transMatrix));
            if (IsAttachHeader)
            {
                sb.Append(actionObject.CreateEndingGcode());
                sb.Append(actionObject.LastTextReadReceipe(actionObject.POSTRECIPEFORGCODE));
                sb.Append("\n;End of Gcode from dxf object " + filename + " <\n\n");
            }
            // Overwrites any existing file at filename.
            File.WriteAllText(filename, sb.ToString());
            return true;
        }
        /// <summary>
        /// The base implementation appends nothing to Sb and returns an empty string.
        /// </summary>
        public virtual string GenerateGcode(StringBuilder Sb, OpenTK.Matrix4 transMatrix)
        {
            return "";
        }
        /// <summary>
        /// Rebuilds a single connected polyline from Moves3D and returns null when there are no
        /// moves.
        /// </summary>
        public GraphicsPath GetPath()
        {
            GraphicsPath p = new GraphicsPath();
            List<PointF> points = new List<PointF>();
            // The first move's start is always added; later starts are compared against the
            // previous move's end.
            BeginEndMove3D last = new BeginEndMove3D();
            bool isFirst = true;
            foreach (var subline in Moves3D)
            {
                // Example: moves (0,0)-(1,0) and (1,0)-(1,1) yield (0,0), (1,0), (1,1); at a gap
                // the start point is still added, and AddLines then draws a segment across the
                // gap.
                if (isFirst || last.end.ToPointF() != subline.start.ToPointF())
                {
                    points.Add(subline.start.ToPointF());
                }
                points.Add(subline.end.ToPointF());
                last = subline;
                isFirst = false;
            }
            if (points.Count == 0) return null;
            p.AddLines(points.ToArray());
            return p;
        }
    }
    /// <summary>
    /// Axis-aligned 3D bounds accumulator; Reset seeds ±100000, so the first Merge adopts the other
    /// range's values whenever they lie inside that span.
    /// </summary>
    public class ObjectRange
    {
        public float MinX { get; set; }
        public float MinY { get; set; }
        public float MinZ { get; set; }
        public float MaxX { get; set; }
        public float MaxY { get; set; }
        public float MaxZ { get; set; }
        public ObjectRange()
        {
            Reset();
        }
        public void Reset()
        {
            MinX = 100000;
            MinY = 100000;
            MinZ = 100000;
            MaxX = -100000;
            MaxY = -100000;
            MaxZ = -100000;
        }
        /// <summary>
        /// Widens this range to cover other, axis by axis; merging two reset ranges leaves the
        /// sentinels in place.
        /// </summary>
        public void Merge(ObjectRange other)
        {
            MinX = (MinX < other.MinX) ? MinX : other.MinX;
            MinY = (MinY < other.MinY) ? MinY : other.MinY;
            MinZ = (MinZ < other.MinZ) ? MinZ : other.MinZ;
            MaxX = (MaxX > other.MaxX) ? MaxX : other.MaxX;
            MaxY = (MaxY > other.MaxY) ? MaxY : other.MaxY;
            MaxZ = (MaxZ > other.MaxZ) ? MaxZ : other.MaxZ;
        }
        /// <summary>
        /// Midpoint per axis: MinX 0 and MaxX 10 give X 5, and a reset range with no merges centers
        /// at the origin.
        /// </summary>
        public Point3D Center()
        {
            Point3D center = new Point3D();
            center.X = (MinX + MaxX) / 2;
            center.Y = (MinY + MaxY) / 2;
            center.Z = (MinZ + MaxZ) / 2;
            return center;
        }
    }

}
