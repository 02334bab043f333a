/*
 * Turns one SVG file into a tree of Zalnotra shapes and writes g-code from them. LoadFile walks
 * the top-level elements and takes a height from an optional "z" attribute. It records a LayerInfo
 * at each change of height and hands each element to processSvgElement. That method recurses
 * through groups and sends each supported shape to a process*Info method. Each of those builds the
 * matching element at the current z and attaches it to its parent group or to ShapesList.
 * generateGCode writes a layered print program when layers were found, and the base move output
 * otherwise. The boring and drilling generators write per-group programs from toolList.
 */
using HyrelSilcer;
using Svg;
using Svg.Transforms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// Loads one SVG file into Zalnotra shapes. A custom "z" attribute on top-level groups gives the
    /// layer height. The class writes layered print, boring and drilling g-code.
    /// </summary>
    public class SvgActionObject : ShapeActionObject
    {
        public DrillActionGroup CurrentDrillActionGroup;
        public SvgDocument m_svgDoc = null;
        /// <summary>
        /// When true, LoadFile leaves ZMax as it is and stops reading at the second change of z
        /// value, so one parse records at most one LayerInfo.
        /// </summary>
        public bool SingleForceLayer = false;
        /// <summary>
        /// Set by LoadFile when any top-level element with children carries a "z" attribute; it
        /// selects the layered branch of generateGCode.
        /// </summary>
        public bool HasLayer = false;
        /// <summary>
        /// The drill groups walked by the boring and drilling generators; each generator overwrites
        /// the groups' depth, clearance, speed and feed settings from this object before writing
        /// them.
        /// </summary>
        public List<DrillActionGroup> toolList = new List<DrillActionGroup>();
        public SvgActionObject()
        {
            actionType = ActionType.SVG;
            COLOR = System.Drawing.Color.Yellow;
        }
        /// <summary>
        /// Copies public instance properties by name through reflection. They are listed from the
        /// runtime type, which may be a subclass, but the clone is always a plain SvgActionObject,
        /// so a property the clone lacks or cannot write is skipped. Public fields such as
        /// toolList, HasLayer and SingleForceLayer are not properties and are not carried over.
        /// </summary>
        public override ActionObject Clone()
        {
            SvgActionObject clone = new SvgActionObject();
            // Clone the shared props from the base. 
            foreach (PropertyInfo item in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string strProperty = item.Name;
                object propVal = GetType().GetProperty(strProperty).GetValue(this, null);
                PropertyInfo objectProperty = clone.GetType().GetProperty(strProperty);
                if (objectProperty != null && objectProperty.CanWrite)
                    clone.GetType().GetProperty(strProperty).SetValue(clone, propVal);
            }
            // Set after the loop so the clone keeps the source's action type, for example
            // SVGFolder from a folder object, instead of the SVG value its constructor assigned.
            clone.actionType = this.actionType;
            return clone;
        }
        /// <summary>
        /// Replaces all shapes and layer data with the file's contents and returns true. It shows a
        /// message and returns false if the file is missing or anything in the parse throws; a
        /// throw can leave the lists already cleared and partly refilled.
        /// </summary>
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            // The base loader runs before the existence check, so it runs for a missing file too.
            base.LoadFile(filename, IsReload);
            if (!File.Exists(filename))
            {
                MessageBox.Show("The file does not exists!", "try again", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            try
            {
                SvgDocument Svgdoc = SvgDocument.Open(filename);
                float Zvalue = 0;
                HasLayer = false;
                int layeID = 0;
                ShapesList.Clear();
                SortedShapesList.Clear();
                XMin = YMin = float.MaxValue;
                XMax = YMax = float.MinValue;
                // Keeping ZMax under SingleForceLayer matters to SvgFolderActionObject, which sets
                // ZMax to the whole folder's height before any of its files is parsed through
                // here.
                ZMin = 0;
                if (!SingleForceLayer)
                    ZMax = 0;
                ListLayerInfos.Clear();
                // LastZvalue starts at 0, so elements at height 0 never open a layer; the first
                // LayerInfo appears at the first nonzero z.
                float LastZvalue = 0;
                int layerIndex = 0;
                foreach (SvgElement item in Svgdoc.Children)
                {
                    // Only top-level elements with children can change the height. One whose
                    // custom attributes lack "z" keeps the previous height, and one with no custom
                    // attributes resets it to 0. A bad number makes float.Parse throw, which the
                    // catch below turns into a false return.
                    if (item.Children.Count > 0)
                    {
                        if (item.CustomAttributes != null && item.CustomAttributes.Count > 0)
                        {
                            if (item.CustomAttributes.ContainsKey("z"))
                            {
                                string svgelement = item.CustomAttributes["z"];
                                // The attribute is scaled by 1,000,000, so "0.0002" becomes 200.
                                // float.Parse uses the invariant culture, so the separator is a dot.
                                Zvalue = (float.Parse(svgelement, System.Globalization.CultureInfo.InvariantCulture) * 1000000);
                                HasLayer = true;
                            }
                        }
                        else
                        {
                            Zvalue = 0;
                        }
                    }
                    string type = item.GetType().ToString();
                    // Make a new ListLayerInfo
                    if (LastZvalue != Zvalue)
                    {
                        // The break comes before the element is processed, so the element that
                        // would open the second layer and everything after it are left out.
                        if (SingleForceLayer && layerIndex > 0)
                        {
                            break;
                        }

                        LayerInfo listLayerInfo = new LayerInfo();
                        listLayerInfo.LayerHeight = Zvalue;
                        listLayerInfo.LayerStep = Zvalue - LastZvalue;
                        listLayerInfo.Index = layerIndex;
                        listLayerInfo.LayerID = layerIndex;
                        ListLayerInfos.Add(listLayerInfo);
                        LastZvalue = Zvalue;
                        layerIndex++;
                    }
                    // layeID is never changed, so every top-level element gets index 0 whatever
                    // its position.
                    processSvgElement(item, null, layeID, Zvalue);
                }
                IsUpdateTreeViewElements = true;
                UpdatePathPoints(false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// This function takes the group element, creates a new class
        /// and sets the attributes to the element. Then it iterates
        /// over the children of the element and converts the SVG to
        /// our internal format.
        /// </summary>
        public void processGroupElement(SvgElement elem, ZalnotraElement parent, int ID, float zValue)
        {
            ZalnotraGroupElement group = new ZalnotraGroupElement(); // Creating the new class
            group.ZalnotraShapeType = ZalnotraElementType.Group;
            group.Parent = parent;
            group.Selected = false;
            group.Index = ID;
            group.Name = elem.ToString();
            group.actionObject = this;
            group.ZValue = zValue;
            // Children are indexed by position within the group, counting unsupported elements
            // too, so the stored indices can have gaps.
            int ind = 0;
            foreach (SvgElement child in elem.Children)
            { // iterate over the children.

                processSvgElement(child, group, ind, zValue);
                ind++;
            }
            group.UpdateRange();
            // The group is kept only if at least one descendant produced a shape; a group whose
            // children were all unsupported or empty groups is dropped.
            if (group.ChildObjects.Count > 0)
            {
                if (parent != null)
                    parent.ChildObjects.Add(group);
                else
                    ShapesList.Add(group);
            }
        }
        /// <summary>
        /// Processes the individual elements to their respective Class methods
        /// Any new element can be added into this class with the help of Zalnotra Element Types.
        /// </summary>
        public void processSvgElement(SvgElement elem, ZalnotraElement parent, int index, float zValue = 0)
        {
            // The type test is exact, so a subclass of SvgGroup or SvgSwitch is not treated as a
            // group, while an SvgSwitch is handled like a group with all its children processed.
            if (typeof(SvgGroup) == elem.GetType() || typeof(SvgSwitch) == elem.GetType())
            { // Checks to see weather the element is a group element
                if (elem.Children.Count > 0)
                { // if it is a group element and it has at least one child in it. 
                    processGroupElement(elem, parent, index, zValue);
                }
            }
            else
            {
                if (elem.Stroke != null)
                {
                    string col = elem.Stroke.ToString();
                }

                string type = elem.GetType().ToString();
                // Dispatch is on the exact runtime type name; any other element type, including a
                // subclass of a listed one, is skipped without a shape or a message.
                switch (type)
                {
                    case "Svg.SvgLine":
                        processLineInfo((SvgLine)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgRectangle":
                        processRectangleInfo((SvgRectangle)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgPath":
                        processPathInfo((SvgPath)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgEllipse":
                        processEllipseInfo((SvgEllipse)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgCircle":
                        processCircleInfo((SvgCircle)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgText":
                        processTextInfo((SvgText)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgPolygon":
                        processPolygonInfo((SvgPolygon)elem, parent, index, zValue);
                        break;
                    case "Svg.SvgPolyline":
                        processPolylineInfo((SvgPolyline)elem, parent, index, zValue);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Makes a polyline element, not marked closed, whose control points are the GraphicsPath
        /// points at zValue, Bézier control points included.
        /// </summary>
        public bool processPathInfo(SvgPath item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraPolylineElement polyObj = new ZalnotraPolylineElement();
            polyObj.ZalnotraShapeType = ZalnotraElementType.PolyLine;
            polyObj.Parent = parent;
            polyObj.Index = index;
            polyObj.ZValue = zValue;
            polyObj.actionObject = this;
            System.Drawing.Drawing2D.GraphicsPath pathPoints = ((SvgVisualElement)item).Path(SvgRenderer.FromNull());
            // Only the first entry of Transforms is applied, and only when the collection is not
            // empty.
            if (item.Transforms != null && item.Transforms.Count > 0)
            {
                pathPoints.Transform(item.Transforms[0].Matrix);
            }
            polyObj.Path = new GraphicsPath(pathPoints.PathPoints, pathPoints.PathTypes);
            polyObj.ControlPoints = new List<Point3D>();
            foreach (PointF item1 in polyObj.Path.PathPoints)
            {
                polyObj.ControlPoints.Add(new Point3D(item1.X, item1.Y, zValue));
            }
            polyObj.UpdateRange();
            if (parent != null)
                parent.ChildObjects.Add(polyObj);
            else
                ShapesList.Add(polyObj);
            return true;
        }
        /// <summary>
        /// Builds a line from the element's start and end coordinates at zValue; element transforms
        /// are not read.
        /// </summary>
        public bool processLineInfo(SvgLine item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraLineElement line = new ZalnotraLineElement();
            line.ZalnotraShapeType = ZalnotraElementType.Line;
            line.Name = ZalnotraElementType.Line.ToString();
            line.actionObject = this;
            line.Visible = true;
            line.Parent = parent;
            line.Index = index;
            line.ZValue = zValue;
            line.StartPoint = new Point3D(item.StartX, item.StartY, zValue);
            line.EndPoint = new Point3D(item.EndX, item.EndY, zValue);
            line.ResamplePoints();
            if (parent != null)
                parent.ChildObjects.Add(line);
            else
                ShapesList.Add(line);
            return true;
        }
        /// <summary>
        /// Builds a closed polyline typed Rectangle from position and size; corner radii are not
        /// read. AddRectangle gives four corners starting top-left, so x 10, y 20, width 30, height
        /// 5 yields control points (10,20), (40,20), (40,25) and (10,25).
        /// </summary>
        public bool processRectangleInfo(SvgRectangle item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraPolylineElement polylineObject = new ZalnotraPolylineElement();
            polylineObject.ZalnotraShapeType = ZalnotraElementType.Rectangle;
            polylineObject.actionObject = this;
            polylineObject.Parent = parent;
            polylineObject.Index = index;
            polylineObject.ZValue = zValue;
            // This adds to the Path the element already holds, whereas the polygon and polyline
            // methods assign a new one.
            polylineObject.Path.AddRectangle(new RectangleF(item.Location.X, item.Location.Y, item.Width, item.Height));
            if (item.Transforms != null)
            {
                polylineObject.Path.Transform(item.Transforms[0].Matrix);
            }
            polylineObject.ControlPoints = new List<Point3D>();
            polylineObject.IsClosed = true;
            foreach (PointF item1 in polylineObject.Path.PathPoints)
            {
                polylineObject.ControlPoints.Add(new Point3D(item1.X, item1.Y, zValue));
            }
            polylineObject.UpdateRange();
            if (parent != null)
                parent.ChildObjects.Add(polylineObject);
            else
                ShapesList.Add(polylineObject);
            return true;
        }
        /// <summary>
        /// Stores diameters, not radii: RadiusX 5 and RadiusY 3 give MajorAxis 10 and MinorAxis 6.
        /// MajorAxis takes the X diameter even when the Y radius is larger, the sweep is a full 0
        /// to 360, and element transforms are not read.
        /// </summary>
        public bool processEllipseInfo(SvgEllipse item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraEllipseElement ellipse = new ZalnotraEllipseElement();
            ellipse.ZalnotraShapeType = ZalnotraElementType.Ellipse;
            ellipse.actionObject = this;
            ellipse.Parent = parent;
            ellipse.CenterPoint = new Point3D(item.CenterX, item.CenterY, zValue);
            ellipse.MajorAxis = item.RadiusX * 2;
            ellipse.MinorAxis = item.RadiusY * 2;
            ellipse.ZValue = zValue;
            ellipse.startAngle = 0f;
            ellipse.endAngle = 360f;
            ellipse.Index = index;
            ellipse.ResamplePoints();
            ellipse.UpdateRange();
            if (parent != null)
                parent.ChildObjects.Add(ellipse);
            else
                ShapesList.Add(ellipse);
            return true;
        }
        /// <summary>
        /// Copies center and radius straight from the element at zValue; element transforms are not
        /// read.
        /// </summary>
        public bool processCircleInfo(SvgCircle item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraCircleElement circle = new ZalnotraCircleElement();
            circle.ZalnotraShapeType = ZalnotraElementType.Circle;
            circle.actionObject = this;
            circle.Parent = parent;
            circle.Index = index;
            circle.CenterPoint = new Point3D(item.CenterX, item.CenterY, zValue);
            circle.Radius = item.Radius;
            circle.ZValue = zValue;
            circle.ResamplePoints();
            circle.UpdateRange();
            if (parent != null)
                parent.ChildObjects.Add(circle);
            else
                ShapesList.Add(circle);
            return true;
        }
        /// <summary>
        /// Takes the library's path for the polygon and applies its first transform. Every path
        /// point is kept as a control point at zValue, and the shape is marked closed.
        /// </summary>
        public bool processPolygonInfo(SvgPolygon item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraPolylineElement polyObj = new ZalnotraPolylineElement();
            polyObj.ZalnotraShapeType = ZalnotraElementType.PolyLine;
            polyObj.actionObject = this;
            polyObj.Parent = parent;
            polyObj.ZValue = zValue;
            polyObj.Path = ((SvgVisualElement)item).Path(SvgRenderer.FromNull());
            polyObj.Index = index;
            if (item.Transforms != null)
            {
                polyObj.Path.Transform(item.Transforms[0].Matrix);
            }
            polyObj.ControlPoints = new List<Point3D>();
            polyObj.IsClosed = true;
            foreach (PointF item1 in polyObj.Path.PathPoints)
            {
                polyObj.ControlPoints.Add(new Point3D(item1.X, item1.Y, zValue));
            }
            polyObj.UpdateRange();
            if (parent != null)
                parent.ChildObjects.Add(polyObj);
            else
                ShapesList.Add(polyObj);
            return true;
        }
        /// <summary>
        /// Built the same way as a polygon, IsClosed true included, and typed PolyLine.
        /// </summary>
        public bool processPolylineInfo(SvgPolyline item, ZalnotraElement parent, int index, float zValue = 0)
        {
            ZalnotraPolylineElement polyObj = new ZalnotraPolylineElement();
            polyObj.ZalnotraShapeType = ZalnotraElementType.PolyLine;
            polyObj.actionObject = this;
            polyObj.Parent = parent;
            polyObj.ZValue = zValue;
            polyObj.Path = ((SvgVisualElement)item).Path(SvgRenderer.FromNull());
            polyObj.Index = index;
            if (item.Transforms != null)
            {
                polyObj.Path.Transform(item.Transforms[0].Matrix);
            }
            polyObj.ControlPoints = new List<Point3D>();
            polyObj.IsClosed = true;
            foreach (PointF item1 in polyObj.Path.PathPoints)
            {
                polyObj.ControlPoints.Add(new Point3D(item1.X, item1.Y, zValue));
            }
            polyObj.UpdateRange();

            if (parent != null)
                parent.ChildObjects.Add(polyObj);
            else
                ShapesList.Add(polyObj);

            return true;
        }

        /// <summary>
        /// Keeps text, font and size from the element but fixes alignment to near, vertical
        /// alignment to 0 and style to regular. The outline comes from the element's path with its
        /// first transform applied, then mirrored top to bottom.
        /// </summary>
        public bool processTextInfo(SvgText item, ZalnotraElement parent, int index, float zValue = 0)
        {
            HyrelTextElement textObj = new HyrelTextElement();
            textObj.ZalnotraShapeType = ZalnotraElementType.Text;
            textObj.actionObject = this;
            textObj.Text = item.Text;
            textObj.Font = item.Font;
            textObj.Index = index;
            textObj.ZValue = zValue;
            textObj.Align = StringAlignment.Near;
            textObj.VAlign = 0;
            textObj.RichText = item.Text;
            textObj.FontSize = (float)item.FontSize;
            textObj.FontStyle = FontStyle.Regular;
            textObj.Parent = parent;
            GraphicsPath pathPoints = ((SvgVisualElement)item).Path(SvgRenderer.FromNull());
            if (item.Transforms != null)
            {
                pathPoints.Transform(item.Transforms[0].Matrix);
            }
            PointF[] points = pathPoints.PathPoints;
            var bounds = pathPoints.GetBounds();
            List<PointF> transformedPts = new List<PointF>();
            foreach (var pt in points)
            {
                // Reflects y about the middle of the bounds, y' = 2*bounds.Y + bounds.Height - y.
                // With bounds.Y 10 and height 20, y 10 becomes 30, y 30 becomes 10 and y 15
                // becomes 25, while x is unchanged.
                float y = (bounds.Y - pt.Y) + (bounds.Y + bounds.Height);
                float x = pt.X;
                transformedPts.Add(new PointF(x, y));
            }
            textObj.Path = new GraphicsPath(transformedPts.ToArray(), pathPoints.PathTypes);

            textObj.UpdateRange();

            if (parent != null)
                parent.ChildObjects.Add(textObj);
            else
                ShapesList.Add(textObj);

            return true;
        }
        
        /// <summary>
        /// Calls ClearTextAndReadRecipe with the pre-g-code recipe, then passes CreateGcodeHeader's
        /// text to the editor. None of the generators below call it, so a caller wanting recipe and
        /// header runs it first.
        /// </summary>
        public void ReadRecipeAndHeader()
        {
            this.ClearTextAndReadRecipe(PRERECIPEFORGCODE);
            GcodeEditor.AddLastText(CreateGcodeHeader());
        }
        /// <summary>
        /// Appends the program, then the ending code, the post recipe and a closing comment naming
        /// the file. With layers it writes its own print moves; without them it hands
        /// GenerateMovesForGcode's moves to CreateGCodeFromLines with the same matrix.
        /// </summary>
        public void generateGCode(bool GenerateOffsetsOnly, bool Generate4thAxisVectorTracking)
        {
            StringBuilder gcode = new StringBuilder();
            // Every move's start and end pass through this matrix before being written. It is
            // the matrix without scale, because the moves already hold the scale.
            OpenTK.Matrix4 transfo = GetTransformMatrixWithoutScale(xOffset, yOffset, zOffset, true);
            if (HasLayer)
            {
                gcode.Append(Properties.Resources.gcodeHeaderLayerString);
                float LastZ = 0;
                int LayerCount = 0;
                Point3D LastEndPoint = new Point3D();
                bool FirstLine = true;
                float relativeE = .2f;
                // Iterate over the layers from bottom to top. 
                foreach (ZalnotraElement zalnotraElement in this.SortedShapesList)
                {
                    // write the gcode of this element.
                    foreach (BeginEndMove3D move in zalnotraElement.Moves3D)
                    {
                        Point3D Start = move.start.TransForm(transfo);
                        Point3D end = move.end.TransForm(transfo);
                        // A layer is announced only when a move starts above the highest Z written
                        // so far. LastZ starts at 0, so moves at or below 0 never announce one,
                        // and a move that drops below LastZ is written without any Z change. Each
                        // announcement raises Z, travels to the move's start, and numbers the
                        // layer from 0.
                        if (LastZ < Start.Z)
                        {
                            LastZ = Start.Z;
                            gcode.AppendLine(string.Format("; Filament gcode;announce new layer <{0}>", LayerCount));
                            gcode.AppendLine(";---");
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "M756 S{0}", LastZ));
                            gcode.AppendLine("M790 ;execute any new layer actions");
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 Z{0} F{1} ; move to next layer ({2})", LastZ, FEEDRATE, LayerCount));
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 X{0} Y{1}", Start.X, Start.Y));
                            gcode.AppendLine(string.Format("G1 F{0}", FEEDRATE));
                            LayerCount++;
                        }

                        // Moves are chained when the previous end and this start share exactly the
                        // same X and Y; then only the extruding move to the end is written,
                        // otherwise a travel to the start comes first. FirstLine forces that
                        // travel for the first move. Each segment extrudes E0.1 whatever its
                        // length.
                        if (!FirstLine && (LastEndPoint.X == Start.X && LastEndPoint.Y == Start.Y))
                        {
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 X{0} Y{1} E{2}", end.X, end.Y, .1));
                            relativeE += .01f;
                        }
                        else
                        {
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 X{0} Y{1}", Start.X, Start.Y));
                            gcode.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "G1 X{0} Y{1} E0.1", end.X, end.Y));
                        }
                        LastEndPoint = end;
                        FirstLine = false;
                    }
                }
            }
            else
            {
                List<BeginEndMove3D> lineMoves = GenerateMovesForGcode();
                gcode.Append(CreateGCodeFromLines(lineMoves, transfo));
            }
            gcode.Append(CreateEndingGcode());
            GcodeEditor.AddLastText(gcode.ToString());
            LastTextReadReceipe(POSTRECIPEFORGCODE);
            GcodeEditor.AddLastText("\n;End of Gcode from SVG object " + FULLFILENAME + " <\n\n");
        }

        /// <summary>
        /// Moves the editor to its last line, then writes a header, a motor stop, travel to the
        /// tool change point and a pause for loading. It then starts the motor at LASERPOWER and
        /// turns on optional coolant. One generateG13GCode block follows for each eligible group,
        /// then a stop of all motors and coolant off.
        /// </summary>
        public void GenerateBoringGCodeFromCircles(bool G13Code)
        {
            GcodeEditor.GotoLastLine();


            // True only when the head type is ToolChange; passed on to each group's generator.
            bool UT15Cnc = (this.HeadTypeIndex == HeadType.ToolChange);
            StringBuilder moreStuff = new StringBuilder();
            // roughPerc is (100 - OverLap) / 100, capped at 1: OverLap 20 gives 0.8, OverLap -10
            // gives 1.
            float roughPerc = 100.0f - OverLap;
            if (roughPerc > 100) roughPerc = 100;
            roughPerc /= 100.0f;
            StringBuilder gcode = new StringBuilder();
            gcode.AppendLine(";Autogenerated G13code");
            gcode.AppendLine(";Autogenerated G13code ");
            gcode.AppendLine(";Tool Diameter=" + toolDiameter.ToString());
            gcode.AppendLine(";Rough Percent=" + OverLap.ToString());
            gcode.AppendLine(";");
            gcode.AppendLine(@"M5 T" + GetHeadAddress() + ";stop motor spinning");
            gcode.AppendLine(@"G0 X" + ToolChangeLocationX.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Y" + ToolChangeLocationY.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Z" + ToolChangeLocationZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "H0 ");
            gcode.AppendLine(@"M0 ;load" + toolDiameter + "mm and press START");
            gcode.AppendLine(@"M3 T" + GetHeadAddress() + " S" + LASERPOWER + ";start motor spinning");
            gcode.AppendLine(";");
            if (Coolant) gcode.AppendLine("M7;turn on coolant");
            foreach (DrillActionGroup dah in toolList)
            {
                dah.zDepth = ZDOWN;
                dah.Zclear = ZUPCLEAR;
                dah.OVERLAP = OVERLAP;
                dah.RPM = LASERPOWER;
                dah.feedrate = feedrate;
                // Example with ToolDiameter and toolDiameter both 3 and roughPerc 0.8: a hole of
                // 10 gets a rough cut of 10 - 2.4 = 7.6, and a hole of 4 gets 1.6, which the check
                // below raises to 3.01.
                dah.roughCutDiamter = dah.diameter - ((float)ToolDiameter * roughPerc);
                dah.ToolDiameter = ToolDiameter;

                // The settings above are written before these checks, so a skipped group still
                // carries them. A group is skipped when the tool is wider than its hole or its
                // length is under 1.
                if (ToolDiameter > dah.diameter)
                    continue;
                if (toolDiameter > dah.roughCutDiamter)
                {
                    dah.roughCutDiamter = toolDiameter + 0.01f;
                }
                if (dah.length < 1.0f)
                    continue;

                gcode.AppendLine(dah.generateG13GCode(GetHeadAddress(), xOffset, yOffset, zOffset, UT15Cnc));
            }
            gcode.AppendLine("M5 T10 ;TurnMotorOff all motors");
            if (Coolant) gcode.AppendLine("M9;turn off coolant");
            gcode.AppendLine(moreStuff.ToString());
            GcodeEditor.AddLastText(gcode.ToString());
        }

        /// <summary>
        /// Writes a block for every group in toolList, with no size or length filter, after a
        /// header naming the file and the pre recipe. G83Code picks generateG83GCode or
        /// generateGCode for each group. No tool change, pause or coolant-on line is written here;
        /// Coolant is handed to each group instead.
        /// </summary>
        public void GenerateG83DrillingGCodeFromCircles(bool G83Code)
        {
            bool UT15Cnc = (this.HeadTypeIndex == HeadType.ToolChange);
            StringBuilder gcode = new StringBuilder();
            gcode.Append(";Start of Auto Generater Gcode \n");
            gcode.Append(";File Name\n");
            gcode.Append(";" + FULLFILENAME + "\n");
            gcode.Append(";RecipeName\n");
            gcode.Append(";" + PRERECIPEFORGCODE + "\n");
            gcode.Append(";\n");
            foreach (DrillActionGroup dah in toolList)
            {
                // sets here override the User settings. done like this
                // to keep each part cleanly separated. 
                dah.zDepth = ZDOWN;
                dah.Zclear = ZUPCLEAR;
                dah.ZIncrement = ZStep; // zincrement is only relevant for G83
                dah.RPM = LASERPOWER;
                dah.zFeedRate = feedrate;
                dah.ToolChangeLocationXY = new PointF(ToolChangeLocationX, ToolChangeLocationY);
                dah.ToolChangeLocationZ = ToolChangeLocationZ;
                dah.Coolant = Coolant;

                if (G83Code)
                {
                    gcode.Append(dah.generateG83GCode(GetHeadAddress(), xOffset, yOffset, zOffset, UT15Cnc));
                }
                else
                {
                    gcode.Append(dah.generateGCode(GetHeadAddress(), xOffset, yOffset, zOffset, UT15Cnc));
                }
            }
            gcode.Append("M5 T10 ;TurnMotorOff all motors\n");
            if (Coolant) gcode.Append("M9;turn off coolant\n");
            GcodeEditor.AddLastText(gcode.ToString());
        }
    }
}
