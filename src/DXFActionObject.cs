/*
 * Turns a DXF drawing loaded with netDxf into this program's tree of shape elements, and writes
 * drilling or boring G-code for its round holes. LoadFile walks each layer that has references,
 * and each layer becomes a group holding one group per non-empty block. processDxfChildInfo sends
 * every block entity, by its type name, to a builder that copies the geometry into a matching
 * element, resamples it and attaches it to its parent. Circles reached this way do not join the
 * tree; they collect in DrillGroup, one drill element per diameter. processDxfCircleInfo and
 * CheckForExistingHoleSizeandCreateIfnew keep a separate toolList of DrillActionGroup objects
 * keyed by diameter, with CurrentDrillActionGroup and CurrentHoleSize as the shared cursor, and
 * the two G-code generators read that list. After loading, OptimizeDxf merges touching line
 * segments into polylines.
 */
using netDxf;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Tables;
using PolygonCuttingEarInterface;
using PTCModuleLib;
using Repetrel.utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// A serializable ShapeActionObject for DXF input, holding both the imported element tree and
    /// the per-diameter drill groups used for G-code.
    /// </summary>
    [Serializable()]
    public class DXFActionObject : ShapeActionObject
    {
        /// <summary>
        /// The drill group that processDxfCircleInfo adds hole centres to; null until the first
        /// circle, and set only by CheckForExistingHoleSizeandCreateIfnew.
        /// </summary>
        public DrillActionGroup CurrentDrillActionGroup;
        /// <summary>
        /// Diameter of CurrentDrillActionGroup, compared by exact float equality to decide whether
        /// a circle needs a different group.
        /// </summary>
        public float CurrentHoleSize = 0;
        /// <summary>
        /// Tool number for the next new drill group; it starts at 1 and grows only when a new
        /// diameter is seen, so numbers follow the order in which sizes first appear.
        /// </summary>
        public int NextToolNumber = 1;
        /// <summary>
        /// One DrillActionGroup per distinct diameter, in creation order; sortDrillPath and both
        /// G-code generators walk it in that order.
        /// </summary>
        public List<DrillActionGroup> toolList = new List<DrillActionGroup>();
        public int dxfListIndex = 0;
        /// <summary>
        /// Sets the DXF defaults on top of the base constructor; ZUPCLEAR starts at 0, and the
        /// generators later copy it into each drill group as its clearance value.
        /// </summary>
        public DXFActionObject() : base()
        {
            actionType = ActionType.DXFFile;
            CBProfileStatus = 2;
            COLOR = Color.Yellow;
            GcodeFileType = GCODEFILETYPE.NC;
            ZUPCLEAR = 0;
        }

        // this processes a layer
        public bool processDxfLayerInfo(DxfDocument dxf, Layer WorkLayer, int index)
        {
            // creat a container for this layer
            ZalnotraElement LayerGroup = new ZalnotraElement();
            // The layer group takes its name, colour and index from LoadFile, but reaches
            // ShapesList only if at least one block under it yields content.
            LayerGroup.Selected = false;
            LayerGroup.Name = WorkLayer.Name;
            LayerGroup.LineColor = WorkLayer.Color.ToColor();
            LayerGroup.Index = index;


            int counter = 0; // count the number of objects
            // GetReferences yields every object that uses this layer; only those whose runtime
            // class name, upper-cased, is BLOCK go on, so any other referencing object is skipped
            // here.
            foreach (DxfObject go in dxf.Layers.GetReferences(WorkLayer.Name))
            {
                if (go.GetType().Name.ToString().ToUpper() != "BLOCK")
                {
                    continue;
                }

                Block WorkBlock = (Block)go;
                // Blocks with no entities are skipped before dispatch, since they could add
                // nothing and would only cost a recursion.
                if (WorkBlock.Entities.Count == 0) { continue; }
                if (WorkBlock.Name.StartsWith("*D")) { continue; } //Exclude anonmous blocks like *D399024

                // see if we have any children who need this parent
                if (processDxfChildInfo(LayerGroup, go, counter) == true)
                {
                    // counter counts the blocks that were accepted and is also the index handed to
                    // the next one, so indexes stay contiguous over the kept blocks only.
                    counter++;
                }
            }

            if (counter > 0)
            {
                // if we have eny children who can be added, then add the group to the shapps list
                ShapesList.Add(LayerGroup);
                return true;
            }
            else
                return false;
        }
        //this process a block
        public bool processDxfBlockInfo(Block WorkBlock, int index, ZalnotraElement parent = null)
        {
            // make a new group for this block
            ZalnotraElement ElementGroup = new ZalnotraElement();
            // Each block becomes a Group whose Offset is the block origin; the child builders copy
            // entity coordinates unchanged and do not add this offset.
            ElementGroup.ZalnotraShapeType = ZalnotraElementType.Group;

            ElementGroup.Selected = false;
            ElementGroup.Index = index;
            ElementGroup.Name = WorkBlock.Name;
            ElementGroup.Offset = new Point3D((float)WorkBlock.Origin.X,
                                              (float)WorkBlock.Origin.Y,
                                              (float)WorkBlock.Origin.Z);
            int counter = 0;

            // Every entity is dispatched with this group as parent; a nested block comes back here
            // through processDxfChildInfo and nests one level deeper.
            foreach (DxfObject go in WorkBlock.Entities)
            {
                // see if we have a child object

                if (processDxfChildInfo(ElementGroup, go, counter) == true)
                {
                    // As in the layer loop, only accepted entities advance the index, so a skipped
                    // entity does not leave a gap.
                    counter++;
                }
            }

            // When a child was accepted, the group joins its parent and widens the parent's Range;
            // with a null parent AddToDxfObjectsToWorkingFontObjectList adds nothing, yet true is
            // still returned.
            if (counter > 0)
            {
                // we have added a child object so we can return
                AddToDxfObjectsToWorkingFontObjectList(ElementGroup, parent);

                return true;
            }
            else
                return false;
        }
        // this process a child element of a block of a dxf file
        public bool processDxfChildInfo(ZalnotraElement parent, DxfObject obj, int index)
        {
            // Matching is on the runtime class name upper-cased, so only the exact netDxf classes
            // listed below are recognised; any other class name falls through to the final else.
            string typeName = obj.GetType().Name.ToUpper();
            bool returnValue = true;
            {
                if (typeName == "BLOCK")
                {
                    returnValue = processDxfBlockInfo((Block)obj, index, parent);
                }
                else if (typeName == "POINT")
                {
                    returnValue = processDxfPointInfo((netDxf.Entities.Point)obj, index, parent);
                }
                else if (typeName == "CIRCLE")
                {
                    // Circles are routed to the drill pool without the parent, so they never
                    // appear under a block group; they collect in DrillGroup grouped by diameter.
                    returnValue = processDxfDrillInfo((Circle)obj, index);
                }
                else if (typeName == "ARC")
                {
                    returnValue = processDxfArcInfo((Arc)obj, index, parent);
                }
                else if (typeName == "ELLIPSE")
                {
                    returnValue = processDxfEllipseInfo((Ellipse)obj, index, parent);
                }
                else if (typeName == "LINE")
                {
                    returnValue = processDxfLineInfo((Line)obj, index, parent);
                }
                else if (typeName == "MLINE")
                {
                    returnValue = processDxfMLineInfo((MLine)obj, index, parent);
                }
                else if (typeName == "POLYLINE")
                {
                    returnValue = processDxfPolylineInfo((Polyline)obj, index, parent);
                }
                else if (typeName == "LWPOLYLINE")
                {
                    returnValue = processDxfLwPolylineInfo((LwPolyline)obj, index, parent);
                }
                else if (typeName == "SPLINE")
                {
                    returnValue = processDxfSplineInfo((Spline)obj, index, parent);
                }
                // TEXT
                else if (typeName == "TEXT")
                {
                    returnValue = processDxfTextInfo((Text)obj, index, parent);
                }
                // MTEXT
                else if (typeName == "MTEXT")
                {
                    returnValue = processDxfMTextInfo((MText)obj, index, parent);
                }
                // OTHER
                else if (typeName == "SOLID") { }
                else if (typeName == "HATCH") { }
                else if (typeName == "WIPEOUT") { }
                else
                    returnValue = false;
            }
            // SOLID, HATCH and WIPEOUT leave returnValue true without building anything, so a
            // block holding only these still counts as having content; any type not listed returns
            // false and does not advance the caller's index.
            return returnValue;
        }

        // this is the point of a drill
        public bool processDxfPointInfo(netDxf.Entities.Point obj, int index, ZalnotraElement parent = null)
        {
            // Like the other builders, this copies the entity's colour and visibility, links the
            // element back to this object, calls ResamplePoints only once every attribute is set,
            // and attaches the element to parent only when one is given.
            ZalnotraPointElement dxfElement = new ZalnotraPointElement();

            dxfElement.ZalnotraShapeType = ZalnotraElementType.Point;
            dxfElement.actionObject = this;
            dxfElement.Name = ZalnotraElementType.Point.ToString();
            dxfElement.LineColor = obj.Color.ToColor();
            dxfElement.Parent = parent;
            dxfElement.Visible = obj.IsVisible;

            dxfElement.Index = index;
            // apply the point attributes
            dxfElement.Position = new Point3D((float)obj.Position.X,
                                              (float)obj.Position.Y,
                                              (float)obj.Position.Z);


            // generate this points toolpath
            dxfElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfElement);

            // end of processDxfPointInfo
            return true;
        }

        // this is a section of an arc
        public bool processDxfArcInfo(Arc obj, int index, ZalnotraElement parent = null)
        {
            // Centre, angles and radius are copied from the netDxf arc as given, with the centre
            // keeping its Z.
            ZalnotraArcElement dxfArcElement = new ZalnotraArcElement();
            dxfArcElement.actionObject = this;
            dxfArcElement.ZalnotraShapeType = ZalnotraElementType.Arc;
            dxfArcElement.Name = ZalnotraElementType.Arc.ToString();
            dxfArcElement.LineColor = obj.Color.ToColor();
            dxfArcElement.Visible = obj.IsVisible;
            dxfArcElement.Parent = parent;
            dxfArcElement.Index = index;
            // apply the arc attributes

            dxfArcElement.CenterPoint = new Point3D((float)obj.Center.X,
                                                    (float)obj.Center.Y,
                                                    (float)obj.Center.Z);
            dxfArcElement.startAngle = (float)obj.StartAngle;
            dxfArcElement.endAngle = (float)obj.EndAngle;
            dxfArcElement.Radius = (float)obj.Radius;
            // A zero radius only raises a message box; the arc is still resampled, attached and
            // reported as built.
            if (dxfArcElement.Radius == 0)
            {
                MessageBox.Show("Sam screwed up the radius, it is a zero");
            }
            // generate this arcs toolpath
            dxfArcElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfArcElement);

            // end of processDxfArcInfo
            return true;
        }

        // this create a drill element for each hole data element
        public bool processDxfDrillInfo(Circle obj, int index)
        {
            // Looks for an existing drill element for this diameter in DrillGroup; a new diameter
            // gets its own element, a repeated one just gains another centre.
            HyrelDrillElement targetDxfCircleElement = null;
            // The foreach casts every DrillGroup child to HyrelDrillElement, so the group must
            // hold only those; the diameter test is exact float equality, so 5.0 and 5.0001 become
            // two tools.
            foreach (HyrelDrillElement dxfCircleElement in DrillGroup.ChildObjects)
            {
                if (dxfCircleElement.Diameter == (float)(obj.Radius * 2))
                {
                    targetDxfCircleElement = dxfCircleElement;
                    break;
                }
            }
            if (targetDxfCircleElement == null)
            {
                HyrelDrillElement dxfCircleElement = new HyrelDrillElement();

                dxfCircleElement.actionObject = this;
                dxfCircleElement.ZalnotraShapeType = ZalnotraElementType.Drill;

                dxfCircleElement.Diameter = (float)(obj.Radius * 2);
                // ToolNumber is the child count before adding, so the first size gets 0 and the
                // second 1; with radius 3 the first name reads 0_6.00, with the decimal separator
                // of the current culture.
                dxfCircleElement.ToolNumber = DrillGroup.ChildObjects.Count;

                dxfCircleElement.Name = dxfCircleElement.ToolNumber + "_" + dxfCircleElement.Diameter.ToString("0.00");

                dxfCircleElement.drillCenters.Add(new PointF((float)obj.Center.X, (float)obj.Center.Y));
                // Resampling after each added centre keeps the element's points in step with its
                // drillCenters list.
                dxfCircleElement.ResamplePoints();

                DrillGroup.ChildObjects.Add(dxfCircleElement);
            }
            else
            {
                targetDxfCircleElement.drillCenters.Add(new PointF((float)obj.Center.X, (float)obj.Center.Y));
                targetDxfCircleElement.ResamplePoints();
            }
            // Always returns true, so a circle always counts as content of the block that holds
            // it.
            return true;
        }

        // this is a circle
        public bool processDxfCircleInfo(Circle obj, int index, ZalnotraElement parent = null)
        {
            // Builds a drawable circle element and also records its centre in the toolList drill
            // group for its diameter, so a hole is both drawn and drilled.
            ZalnotraCircleElement dxfCircleElement = new ZalnotraCircleElement();

            dxfCircleElement.ZalnotraShapeType = ZalnotraElementType.Circle;
            dxfCircleElement.actionObject = this;
            dxfCircleElement.Name = ZalnotraElementType.Circle.ToString();
            dxfCircleElement.LineColor = obj.Color.ToColor();
            dxfCircleElement.Visible = obj.IsVisible;
            dxfCircleElement.Parent = parent;

            dxfCircleElement.Index = index;
            // apply the circle attributes
            dxfCircleElement.CenterPoint = new Point3D((float)obj.Center.X,
                                                      (float)obj.Center.Y,
                                                      0);

            dxfCircleElement.Radius = (float)obj.Radius;
            PointF point = new PointF(0, 0);
            PointF center = new PointF((float)obj.Center.X, (float)obj.Center.Y);
            point.Y = (float)(center.Y + (obj.Radius * Math.Sin(0)));
            point.X = (float)(center.X + (obj.Radius * Math.Cos(0)));

            // The hole size is the diameter, 2 × radius; groups are matched by exact equality of
            // this float.
            float holeSizeToCheck = (float)(obj.Radius * 2);

            // first hole so create new element to add it to, maybe?
            if (CurrentDrillActionGroup == null)
            {
                // With no current group yet, this sets both CurrentDrillActionGroup and
                // CurrentHoleSize, so the size test just below then finds them equal and does
                // nothing more.
                CheckForExistingHoleSizeandCreateIfnew(holeSizeToCheck);
            }
            // this hole belongs to a new drill group so start a new one
            if (holeSizeToCheck != CurrentHoleSize)
            {
                // Example with sizes 5, 5, 8, 5 in that order: the first 5 creates tool 1, the
                // second matches, 8 creates tool 2, and the last 5 finds the tool 1 group in
                // toolList and switches back to it instead of making a third.
                CheckForExistingHoleSizeandCreateIfnew(holeSizeToCheck);
            }
            // add this hole to the drill group
            if (CurrentDrillActionGroup != null)
            {
                // The centre goes into the current group's drillCenters, which the G-code
                // generators later turn into drill moves for that tool.
                CurrentDrillActionGroup.drillCenters.Add(new PointF(
                    (float)dxfCircleElement.CenterPoint.X,
                    (float)center.Y));
            }


            // generate this circles toolpath
            dxfCircleElement.ResamplePoints();
            // Unlike processDxfDrillInfo, this path also keeps the circle as a drawable child of
            // parent.
            if (parent != null)
                parent.ChildObjects.Add(dxfCircleElement);

            // end of processDxfCircleInfo
            return true;
        }

        // this is a section of an Ellipse
        public bool processDxfEllipseInfo(Ellipse obj, int index, ZalnotraElement parent = null)
        {
            ZalnotraEllipseElement dxfEllipseElement = new ZalnotraEllipseElement();
            dxfEllipseElement.ZalnotraShapeType = ZalnotraElementType.Ellipse;
            dxfEllipseElement.actionObject = this;
            dxfEllipseElement.Name = ZalnotraElementType.Ellipse.ToString();
            dxfEllipseElement.LineColor = obj.Color.ToColor();
            dxfEllipseElement.Visible = obj.IsVisible;
            dxfEllipseElement.Parent = parent;
            dxfEllipseElement.Index = index;
            // apply the Ellipse attributes

            dxfEllipseElement.CenterPoint = new Point3D((float)obj.Center.X,
                                                       (float)obj.Center.Y,
                                                       0);
            // Axis lengths and angles are copied as given, while the centre's Z was set to 0
            // above, so the ellipse is placed in the XY plane.
            dxfEllipseElement.MajorAxis = (float)obj.MajorAxis;
            dxfEllipseElement.MinorAxis = (float)obj.MinorAxis;
            dxfEllipseElement.startAngle = (float)obj.StartAngle;
            dxfEllipseElement.endAngle = (float)obj.EndAngle;
            // generate this Ellipses toolpath
            dxfEllipseElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfEllipseElement);

            // end of processDxfEllipseInfo
            return true;
        }

        // this is a section of an line
        public bool processDxfLineInfo(Line obj, int index, ZalnotraElement parent = null)
        {
            // Both line endpoints keep their Z, unlike the ellipse and MLine paths, so a sloped
            // line stays sloped.
            ZalnotraLineElement dxfLineElement = new ZalnotraLineElement();
            dxfLineElement.ZalnotraShapeType = ZalnotraElementType.Line;
            dxfLineElement.actionObject = this;
            dxfLineElement.Name = ZalnotraElementType.Line.ToString();
            dxfLineElement.LineColor = obj.Color.ToColor();
            dxfLineElement.Visible = obj.IsVisible;
            dxfLineElement.Parent = parent;
            dxfLineElement.Index = index;
            // apply the line attributes

            dxfLineElement.StartPoint = new Point3D((float)obj.StartPoint.X,
                                                   (float)obj.StartPoint.Y,
                                                   (float)obj.StartPoint.Z);
            dxfLineElement.EndPoint = new Point3D((float)obj.EndPoint.X,
                                                 (float)obj.EndPoint.Y,
                                                 (float)obj.EndPoint.Z);
            // generate toolpath for this line
            dxfLineElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfLineElement);

            // end of processDxfLineInfo***********
            return true;
        }

        // this is a section of an mlineinfo
        public bool processDxfMLineInfo(MLine obj, int index, ZalnotraElement parent = null)
        {
            // Each segment, from one vertex to the next, becomes a line element of its own.
            for (int v = 1; v < obj.Vertexes.Count; v++)
            {
                // Every segment element repeats the whole MLine's colour, visibility and index, so
                // all segments of one MLine share one index; true is returned only when there are
                // at least two vertexes, that is at least one segment.
                ZalnotraMLineElement dxfMLineElement = new ZalnotraMLineElement();
                dxfMLineElement.ZalnotraShapeType = ZalnotraElementType.MLine;
                dxfMLineElement.Name = ZalnotraElementType.MLine.ToString();
                dxfMLineElement.actionObject = this;
                dxfMLineElement.LineColor = obj.Color.ToColor();
                dxfMLineElement.Visible = obj.IsVisible;
                dxfMLineElement.Parent = parent;
                dxfMLineElement.Index = index;
                // apply the line attributes
                dxfMLineElement.StartPoint = new Point3D((float)obj.Vertexes[v - 1].Location.X,
                                                      (float)obj.Vertexes[v - 1].Location.Y,
                                                      0);
                // Both ends take only X and Y from the vertex locations; Z is fixed at 0.
                dxfMLineElement.EndPoint = new Point3D((float)obj.Vertexes[v].Location.X,
                                                    (float)obj.Vertexes[v].Location.Y,
                                                    0f);
                // generate toolpath for this line
                dxfMLineElement.ResamplePoints();

                // put this object into the parents control object list
                if (parent != null)
                    parent.ChildObjects.Add(dxfMLineElement);
            }

            // end of processDxfLineInfo**************
            return obj.Vertexes.Count > 1;
        }

        // this is a section of an polyline
        public bool processDxfPolylineInfo(Polyline obj, int index, ZalnotraElement parent = null)
        {
            // Copies the polyline's closed flag and vertex positions into one polyline element.
            ZalnotraPolylineElement dxfPolylineElement = new ZalnotraPolylineElement();
            dxfPolylineElement.ZalnotraShapeType = ZalnotraElementType.PolyLine;
            dxfPolylineElement.Name = ZalnotraElementType.PolyLine.ToString();
            dxfPolylineElement.actionObject = this;
            dxfPolylineElement.LineColor = obj.Color.ToColor();
            dxfPolylineElement.Visible = obj.IsVisible;
            dxfPolylineElement.Parent = parent;

            dxfPolylineElement.Index = index;
            // apply the line attributes
            dxfPolylineElement.ControlPoints = new List<Point3D>();

            dxfPolylineElement.IsClosed = obj.IsClosed;

            int counter = 0;
            // Each vertex position becomes a control point with its Z kept; unlike the LwPolyline
            // builder there is no minimum vertex count, and true is returned whatever the count.
            foreach (PolylineVertex pv in obj.Vertexes)
            {
                dxfPolylineElement.ControlPoints.Add(new Point3D((float)pv.Position.X,
                                                                (float)pv.Position.Y,
                                                                (float)pv.Position.Z));
            }
            // generate toolpath for this polyline
            dxfPolylineElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfPolylineElement);

            // end of processDxfPolylineInfo
            return true;
        }

        // this is a section of an Lwpolyline
        public bool processDxfLwPolylineInfo(LwPolyline obj, int index, ZalnotraElement parent = null)
        {
            // stop a single vertexes path from being generated
            if (obj.Vertexes.Count < 2)
                return false;
            else
            {
                // Reached only with two or more vertexes, so the element always has at least one
                // segment.
                HyrelLwPolylineElement dxfLwPolylineElement = new HyrelLwPolylineElement();
                dxfLwPolylineElement.ZalnotraShapeType = ZalnotraElementType.LwPolyline;
                dxfLwPolylineElement.Name = ZalnotraElementType.LwPolyline.ToString();
                dxfLwPolylineElement.actionObject = this;
                dxfLwPolylineElement.LineColor = obj.Color.ToColor();
                dxfLwPolylineElement.Visible = obj.IsVisible;

                dxfLwPolylineElement.Parent = parent;
                dxfLwPolylineElement.Index = index;
                // apply the line attributes
                dxfLwPolylineElement.IsClosed = obj.IsClosed;
                dxfLwPolylineElement.ControlPoints = new List<Point3D>();
                // Bulges runs parallel to ControlPoints: entry k is the bulge of vertex k, so the
                // two lists must stay the same length and in the same order.
                dxfLwPolylineElement.Bulges = new List<float>();

                int counter = 0;
                // Every vertex gets Z = 0, since only X and Y are read from each position.
                foreach (LwPolylineVertex lwp in obj.Vertexes)
                {
                    dxfLwPolylineElement.ControlPoints.Add(new Point3D((float)lwp.Position.X,
                                                                       (float)lwp.Position.Y, 0));
                    dxfLwPolylineElement.Bulges.Add((float)lwp.Bulge);
                }

                // generate toolpath for this lwpolyline
                dxfLwPolylineElement.ResamplePoints();

                // put this object into the parents control object list
                if (parent != null)
                    parent.ChildObjects.Add(dxfLwPolylineElement);

                // end of processDxfLwPolylineInfo
                return true;
            }
        }

        // this is a section of an Spline
        public bool processDxfSplineInfo(Spline obj, int index, ZalnotraElement parent = null)
        {
            HyrelSplineElement dxfSplineElement = new HyrelSplineElement();
            // Every spline is tagged BezierSpline whatever its degree; of the spline's own data
            // only degree, closed flag and control-point positions are copied.
            dxfSplineElement.ZalnotraShapeType = ZalnotraElementType.BezierSpline;
            dxfSplineElement.Name = ZalnotraElementType.BezierSpline.ToString();
            dxfSplineElement.actionObject = this;
            dxfSplineElement.LineColor = obj.Color.ToColor();
            dxfSplineElement.Visible = obj.IsVisible;

            dxfSplineElement.Parent = parent;

            dxfSplineElement.Index = index;
            // apply the spline attributes
            dxfSplineElement.Degree = obj.Degree;
            // Control points are OpenTK.Vector3 here rather than Point3D, and they keep their Z.
            dxfSplineElement.ControlPoints = new List<OpenTK.Vector3>();

            dxfSplineElement.IsClosed = obj.IsClosed;

            int counter = 0;
            foreach (SplineVertex sv in obj.ControlPoints)
            {
                dxfSplineElement.ControlPoints.Add(new OpenTK.Vector3((float)sv.Position.X,
                                                                     (float)sv.Position.Y,
                                                                     (float)sv.Position.Z));
            }

            // generate toolpath for this spline
            dxfSplineElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfSplineElement);


            // end of processDxfSplineInfo
            return true;
        }

        // this is enough text to fill a text box
        public bool processDxfTextInfo(Text obj, int index, ZalnotraElement parent = null)
        {
            HyrelTextElement dxfTextElement = new HyrelTextElement();
            dxfTextElement.ZalnotraShapeType = ZalnotraElementType.Text;
            dxfTextElement.Name = ZalnotraElementType.Text.ToString();
            dxfTextElement.actionObject = this;
            dxfTextElement.LineColor = obj.Color.ToColor();
            dxfTextElement.Visible = obj.IsVisible;
            dxfTextElement.Parent = parent;

            dxfTextElement.Index = index;

            // RichText keeps the raw DXF string while Text holds the same string with its
            // formatting codes removed, so both forms stay available to the element.
            dxfTextElement.RichText = obj.Value;

            // no rich text in dxf needed to remove special free format codes
            dxfTextElement.Text = RichTextStripper.StripRichTextFormat(obj.Value);

            // Font is the family name of the text style, and FontSize takes the DXF text height
            // unchanged.
            dxfTextElement.Font = obj.Style.FontFamilyName;

            dxfTextElement.FontSize = (float)obj.Height;

            dxfTextElement.Position = new Point3D((float)obj.Position.X,
                                                 (float)obj.Position.Y,
                                                 (float)obj.Position.Z);
            dxfTextElement.Rotation = (float)obj.Rotation;

            // Only Regular, Italic and Bold are mapped; any other style value leaves FontStyle as
            // the element already had it.
            switch (obj.Style.FontStyle)
            {
                case netDxf.Tables.FontStyle.Regular:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Regular;
                    break;
                case netDxf.Tables.FontStyle.Italic:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Italic;
                    break;
                case netDxf.Tables.FontStyle.Bold:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Bold;
                    break;
            }

            // The nine corner and middle alignments map horizontally Left to Near, Center to
            // Center, Right to Far, and vertically Top, Middle to Center, Bottom; any other
            // alignment leaves Align and VAlign untouched. VAlign holds the integer value of the
            // WinForms VerticalAlignment.
            switch (obj.Alignment)
            {
                case TextAlignment.TopLeft:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case TextAlignment.MiddleLeft:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case TextAlignment.BottomLeft:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
                case TextAlignment.TopCenter:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case TextAlignment.MiddleCenter:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case TextAlignment.BottomCenter:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
                case TextAlignment.TopRight:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case TextAlignment.MiddleRight:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case TextAlignment.BottomRight:
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
            }

            // generate the text for this text element
            dxfTextElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfTextElement);

            // end of processDxfTextInfo
            return true;
        }

        // this is a multi-line text block
        public bool processDxfMTextInfo(MText obj, int index, ZalnotraElement parent = null)
        {
            // Same mapping as the single-line text builder, plus the rectangle width that wraps
            // multi-line text.
            HyrelMTextElement dxfTextElement = new HyrelMTextElement();
            dxfTextElement.ZalnotraShapeType = ZalnotraElementType.MText;
            dxfTextElement.Name = ZalnotraElementType.MText.ToString();
            dxfTextElement.actionObject = this;
            dxfTextElement.LineColor = obj.Color.ToColor();
            dxfTextElement.Visible = obj.IsVisible;
            dxfTextElement.Parent = parent;

            dxfTextElement.Index = index;

            dxfTextElement.RichText = obj.Value;

            // no rich text in dxf needed to remove special free format codes
            dxfTextElement.Text = RichTextStripper.StripRichTextFormat(obj.Value);

            dxfTextElement.Font = obj.Style.FontFamilyName;

            dxfTextElement.FontSize = (float)obj.Height;

            dxfTextElement.Position = new Point3D((float)obj.Position.X,
                                                 (float)obj.Position.Y,
                                                 (float)obj.Position.Z);
            dxfTextElement.Rotation = (float)obj.Rotation;

            // Width carries the MText reference rectangle width, which the single-line text
            // element does not get.
            dxfTextElement.Width = (float)obj.RectangleWidth;
            // Attachment points map the same way as text alignment: left, center, right to Near,
            // Center, Far, and top, middle, bottom to Top, Center, Bottom.
            switch (obj.AttachmentPoint)
            {
                case MTextAttachmentPoint.TopLeft: //, ///< Top left.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case MTextAttachmentPoint.TopCenter: //, ///< Top center.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case MTextAttachmentPoint.TopRight: //, ///< Top right.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Top;
                    break;
                case MTextAttachmentPoint.MiddleLeft: //, ///< Middle left.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case MTextAttachmentPoint.MiddleCenter: //, ///< Middle center.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case MTextAttachmentPoint.MiddleRight: //, ///< Middle right.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
                    break;
                case MTextAttachmentPoint.BottomLeft: //, ///< Bottom left.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Near;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
                case MTextAttachmentPoint.BottomCenter: //, ///< Bottom center.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Center;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
                case MTextAttachmentPoint.BottomRight: /////< Bottom right.
                    dxfTextElement.Align = System.Drawing.StringAlignment.Far;
                    dxfTextElement.VAlign = (int)System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
                    break;
            }
            // As for single-line text, only Regular, Italic and Bold change FontStyle.
            switch (obj.Style.FontStyle)
            {
                case netDxf.Tables.FontStyle.Regular:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Regular;
                    break;
                case netDxf.Tables.FontStyle.Italic:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Italic;
                    break;
                case netDxf.Tables.FontStyle.Bold:
                    dxfTextElement.FontStyle = System.Drawing.FontStyle.Bold;
                    break;
            }
            // generate the text for this text element
            dxfTextElement.ResamplePoints();

            // put this object into the parents control object list
            if (parent != null)
                parent.ChildObjects.Add(dxfTextElement);

            // end of processDxfMTextInfo
            return true;
        }

        #region object functions and structures

        public override ActionObject Clone()
        {
            // The copy is built through reflection: each public instance property with a setter
            // gets the value the source's getter returns, assigned as is with no deep copy made
            // here. Public fields such as toolList, NextToolNumber and the current drill group are
            // not properties, so the clone starts with its own defaults for them.
            DXFActionObject copvo = new DXFActionObject();
            foreach (PropertyInfo prop in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string propName = prop.Name;
                var val = this.GetType().GetProperty(propName).GetValue(this, null);
                PropertyInfo p = copvo.GetType().GetProperty(propName);
                if (p != null && p.CanWrite)
                    copvo.GetType().GetProperty(propName).SetValue(copvo, val);
            }
            // actionType is set after the loop so that it matches the source whether or not the
            // property loop reached it.
            copvo.actionType = this.actionType;
            return copvo;
        }

        #endregion object functions and structures

        #region I/Os

        //Returns true if file name is set correctly, false otherwise
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            // Runs the base loader first, then clears both shape lists so that reloading does not
            // keep elements from the previous file.
            base.LoadFile(filename);

            // load the dxf file
            ShapesList.Clear();

            SortedShapesList.Clear();
            GC.Collect(); //To be sure that we have released resource files
            GC.WaitForPendingFinalizers();


            DxfDocument dxf = null;
            try
            {
                // A load that throws and a load that returns null both show the same message and
                // return false before the extents or the tree are touched.
                dxf = DxfDocument.Load(filename);
            }
            catch
            {
                MessageBox.Show("This .dxf version is not supported.");
                return false;
            }
            if (dxf == null)
            {
                MessageBox.Show("This .dxf version is not supported.");
                return false;
            }

            int dxfRootCounter = 0;

            //  after loading dxf file
            XMin = YMin = float.MaxValue;
            // Minimums start at float.MaxValue and maximums at float.MinValue, so the first value
            // given to ConvertAndCheckX or ConvertAndCheckY becomes both; the Z extents are pinned
            // to 0.
            XMax = YMax = float.MinValue;
            ZMin = ZMax = 0;

            // step through the layers of this dxf file
            foreach (Layer layer in dxf.Layers)
            {
                // skip layers that are empty
                if (dxf.Layers.GetReferences(layer.Name).Count == 0)
                {
                    continue;
                }

                // dxfRootCounter advances only for layers that have references, so layer indexes
                // stay contiguous over the layers processed, even when processDxfLayerInfo adds
                // nothing for one of them.
                processDxfLayerInfo(dxf, layer, dxfRootCounter);
                dxfRootCounter++;
            }

            // Merging runs once after every layer is read; it joins only elements that sit in the
            // same ChildObjects list and recurses into Group and Layer elements.
            OptimizeDxf(ShapesList);

            IsUpdateTreeViewElements = true;
            UpdatePathPoints();

            return true;
        } // end of dxf load

        /// <summary>
        /// Walks one list of elements and replaces each run of end-to-end Line or MLine segments
        /// with a single polyline, recursing into Group and Layer children; the list passed in is
        /// changed in place.
        /// </summary>
        public void OptimizeDxf(List<ZalnotraElement> listDxfs)
        {
            for (int i = 0; i < listDxfs.Count; i++)
            {
                ZalnotraElement dxf1 = listDxfs[i];
                // Groups and layers are not merged themselves; their children are optimised as a
                // separate list.
                if (dxf1.ZalnotraShapeType == ZalnotraElementType.Group)
                {
                    OptimizeDxf(dxf1.ChildObjects);
                    continue;
                }
                else if (dxf1.ZalnotraShapeType == ZalnotraElementType.Layer)
                {
                    OptimizeDxf(dxf1.ChildObjects);
                    continue;
                }
                else if (dxf1.ZalnotraShapeType == ZalnotraElementType.Line
                    || dxf1.ZalnotraShapeType == ZalnotraElementType.MLine)
                {
                    // A Line or MLine at position i seeds a chain holding its two ends; a is the
                    // chain's first point and b its last, and both move as segments join.
                    ZalnotraPolylineElement dxf = new ZalnotraPolylineElement();
                    dxf.ZalnotraShapeType = ZalnotraElementType.PolyLine;
                    dxf.actionObject = this;

                    List<Point3D> listPoints = new List<Point3D>();
                    listPoints.Add(dxf1.startPoint);
                    listPoints.Add(dxf1.endPoint);
                    dxf.IsClosed = false;

                    Point3D a = dxf1.startPoint;
                    Point3D b = dxf1.endPoint;
                    for (int j = i + 1; j < listDxfs.Count; j++)
                    {
                        Point3D c = new Point3D();
                        var IsEqual = false;
                        var IsAdded = false;
                        var IsClosedShape = false;
                        // Only other Line and MLine elements can join; a polyline made earlier in
                        // this pass is a PolyLine and is passed over, so a finished chain is not
                        // merged again.
                        if (listDxfs[j].ZalnotraShapeType != ZalnotraElementType.Line
                        && listDxfs[j].ZalnotraShapeType != ZalnotraElementType.MLine)
                        {
                            continue;
                        }
                        //Closed shape
                        if (a.IsEqual(listDxfs[j].startPoint)
                            && b.IsEqual(listDxfs[j].endPoint))
                        {
                            // A segment linking the chain's two ends, in either direction, closes
                            // the loop: the chain is marked closed, that segment is removed and
                            // the scan stops.
                            IsClosedShape = true;
                        }
                        else if (a.IsEqual(listDxfs[j].endPoint)
                            && b.IsEqual(listDxfs[j].startPoint))
                        {
                            IsClosedShape = true;
                        }
                        else if (a.IsEqual(listDxfs[j].startPoint))
                        {
                            // A segment touching the front end a gives its far end to the front of
                            // the chain (IsEqual true means prepend); one touching the back end b
                            // gives its far end to the back.
                            c = listDxfs[j].endPoint;
                            IsEqual = true;
                            IsAdded = true;
                        }
                        else if (a.IsEqual(listDxfs[j].endPoint))
                        {
                            c = listDxfs[j].startPoint;
                            IsEqual = true;
                            IsAdded = true;
                        }
                        else if (b.IsEqual(listDxfs[j].startPoint))
                        {
                            c = listDxfs[j].endPoint;
                            IsEqual = false;
                            IsAdded = true;
                        }
                        else if (b.IsEqual(listDxfs[j].endPoint))
                        {
                            c = listDxfs[j].startPoint;
                            IsEqual = false;
                            IsAdded = true;
                        }


                        if (IsClosedShape)
                        {
                            dxf.IsClosed = true;
                            listDxfs.RemoveAt(j);
                            break;
                        }

                        if (IsAdded)
                        {
                            // Points are only prepended or appended, so the list always runs in
                            // order along the chain from a to b.
                            if (IsEqual)
                                listPoints.Insert(0, c);
                            else
                                listPoints.Add(c);

                            a = listPoints[0];
                            b = listPoints[listPoints.Count - 1];
                            listDxfs.RemoveAt(j);
                            // Setting j back to i restarts the scan at i + 1 after the loop's
                            // increment, because the chain's ends have moved and a segment passed
                            // over earlier may touch them now.
                            j = i;
                        }
                    }
                    // The seed at i is swapped in place for the finished polyline; removals were
                    // all at indexes above i, so i still points at it. Example: (0,0)-(1,0),
                    // (1,0)-(1,1), (0,0)-(1,1) give points (0,0), (1,0), (1,1): the second segment
                    // joins at b, then the third links a to b and marks the chain closed.
                    listDxfs.RemoveAt(i);
                    dxf.ControlPoints = listPoints;
                    dxf.ResamplePoints();

                    listDxfs.Insert(i, dxf);
                }
            }
        }

        /// <summary>
        /// Widens the parent's Range to take in the element's Range before adding it as a child;
        /// with a null parent nothing happens. Example: parent X range 0..10 and element X range
        /// -2..5 leave the parent at -2..10, with Y handled the same way.
        /// </summary>
        public void AddToDxfObjectsToWorkingFontObjectList(ZalnotraElement element, ZalnotraElement parent)
        {
            if (parent == null) return;
            //X
            if (element.Range.MinX < parent.Range.MinX)
                parent.Range.MinX = element.Range.MinX;
            if (element.Range.MinY < parent.Range.MinY)
                parent.Range.MinY = element.Range.MinY;
            if (element.Range.MaxX > parent.Range.MaxX)
                parent.Range.MaxX = element.Range.MaxX;
            if (element.Range.MaxY > parent.Range.MaxY)
                parent.Range.MaxY = element.Range.MaxY;
            parent.ChildObjects.Add(element);
        }

        // converts an X value and updates the X extents
        public void ConvertAndCheckX(string xString, out double x1)
        {
            // X
            x1 = Convert.ToDouble(xString, CultureInfo.InvariantCulture);

            // round to 3 decimal places
            x1 = Math.Round(x1, 3, MidpointRounding.ToEven);

            // check max and min values
            if (x1 > XMax)
                XMax = (float)x1;

            // Parsing is culture-invariant; a null string gives 0 and non-numeric text throws
            // FormatException. Rounding is to 3 places with the midpoint going to even, so
            // 12.34567 becomes 12.346. The max and min checks are separate ifs, which together
            // with the reset in LoadFile lets the first value set both XMax and XMin.
            if (x1 < XMin)
                XMin = (float)x1;
        }

        // converts a Y value and updates the Y extents
        public void ConvertAndCheckY(string yString, out double y1)
        {
            // Y
            y1 = Convert.ToDouble(yString, CultureInfo.InvariantCulture);

            // round to 3 decimal places

            y1 = Math.Round(y1, 3, MidpointRounding.ToEven);

            // check max and min values
            if (y1 > YMax)
                YMax = (float)y1;

            // Same rules as ConvertAndCheckX: invariant parse, 3-place rounding, and separate
            // checks so the first Y value sets both YMax and YMin.
            if (y1 < YMin)
                YMin = (float)y1;


        }

        #endregion I/Os

        #region Drill Functions


        /// <summary>
        /// Makes CurrentDrillActionGroup the group whose diameter equals the given size exactly,
        /// creating and numbering a new group when none matches; CurrentHoleSize always ends equal
        /// to the given size.
        /// </summary>
        public void CheckForExistingHoleSizeandCreateIfnew(float HoleDiameterToCheckFor)
        {
            // check each drill group to see if it already contains this value
            foreach (DrillActionGroup PreDrillActionGroup in toolList)
            {
                // we already have an drill element with the value in it
                if (PreDrillActionGroup.diameter == HoleDiameterToCheckFor)
                {
                    // An existing group is reused without using up a tool number.
                    CurrentDrillActionGroup = PreDrillActionGroup;
                    CurrentHoleSize = HoleDiameterToCheckFor;
                    return;
                }
            }

            // must be new so create an drillgroup for it.
            DrillActionGroup NewDrillGroup = new DrillActionGroup();
            // A new group takes NextToolNumber, which then increases by one. Example: sizes 3, 6,
            // 3 give tool 1 for size 3 and tool 2 for size 6, and the second 3 reuses tool 1.
            CurrentHoleSize = NewDrillGroup.diameter = HoleDiameterToCheckFor;
            toolList.Add(NewDrillGroup);


            CurrentDrillActionGroup = NewDrillGroup;
            CurrentDrillActionGroup.toolNumber = NextToolNumber;
            NextToolNumber++;
        }

        #region G83 Routines




        /// <summary>
        /// Asks each drill group to sort its own hole centres; the order of groups in toolList, and
        /// so the tool order, stays as sizes were first seen.
        /// </summary>
        public void sortDrillPath()
        {
            foreach (DrillActionGroup PreDrillActionGroup in toolList)
            {
                PreDrillActionGroup.sortDrillCenters();
            }
        }


        public void generateBoringGCodeFromDxfCircles(bool G13Code)
        {
            // Moves the editor caret to its last line and shows it before the generated text is
            // appended there.
            GcodeEditor.GotoLastLine();
            GcodeEditor.ShowCaret(true);

            // Each group is told whether the head is a boring head, which is passed on to its G13
            // generator.
            bool needsSecondRoutPointDefined = this.HeadTypeIndex == HeadType.Boring;

            StringBuilder endOfFile = new StringBuilder();

            // adjust the percentage value from a number to a percentage
            float percentOverlapFormating = (100 - this.OverLap); if (percentOverlapFormating > 100) percentOverlapFormating = 100;
            // OverLap becomes the factor (100 - OverLap) / 100, capped at 1. Example: OverLap 30
            // gives 0.7, and OverLap -20 gives 120, capped to 100, so 1.0.
            percentOverlapFormating /= 100f;

            StringBuilder gcode = new StringBuilder();
            gcode.AppendLine(";Autogenerated G13code");
            gcode.AppendLine(";Autogenerated G13code ");
            gcode.AppendLine(";Tool Diameter=" + this.toolDiameter.ToString());
            gcode.AppendLine(";Rough Percent=" + this.OverLap.ToString());
            gcode.AppendLine(";");
            // The header stops the spindle, moves to the tool change position written with
            // invariant decimals, pauses with M0 for the operator to load the tool, then restarts
            // the spindle with S taken from LASERPOWER.
            gcode.AppendLine("M5 T" + GetHeadAddress() + ";stop motor spinning");
            gcode.AppendLine("G0 X" + this.ToolChangeLocationX.ToString(CultureInfo.InvariantCulture) + " Y" + this.ToolChangeLocationY.ToString(CultureInfo.InvariantCulture) + " Z" + this.ToolChangeLocationZ.ToString(CultureInfo.InvariantCulture) + "H0 ");
            gcode.AppendLine("M0 ;load" + this.toolDiameter.ToString() + "mm and press START");
            gcode.AppendLine("M3 T" + GetHeadAddress() + " S" + this.LASERPOWER + ";start motor spinning");
            gcode.AppendLine(";");
            if (this.Coolant) gcode.AppendLine("M7;turn on coolant");

            // loop through each drill to add it to the the output gcode
            foreach (DrillActionGroup drillElement in toolList)
            {

                // Program settings are copied into every group before any test, so even skipped
                // groups carry the current values.
                drillElement.zDepth = this.ZDOWN;
                drillElement.Zclear = this.ZUPCLEAR;
                drillElement.OVERLAP = this.OVERLAP;
                drillElement.RPM = this.LASERPOWER;
                drillElement.feedrate = this.feedrate;


                // Rough cut diameter is the hole diameter less the tool diameter times the factor.
                // Example: hole 10, tool 2, OverLap 30 gives 10 - 2 × 0.7 = 8.6.
                drillElement.roughCutDiamter = drillElement.diameter - (this.ToolDiameter * percentOverlapFormating);
                drillElement.ToolDiameter = this.ToolDiameter;
                // A tool wider than the hole cannot bore it, so that group is left out of the
                // output.
                if (this.ToolDiameter > drillElement.diameter)
                {
                    continue;
                }
                // The rough diameter is kept just above the tool. Example: OverLap 0 gives factor
                // 1, so hole 10 with tool 6 gives 4, which is raised to 6.01.
                if (toolDiameter > drillElement.roughCutDiamter)
                {
                    drillElement.roughCutDiamter = toolDiameter + 0.01f;
                }

                // Groups whose length is below 1 are skipped and write no G-code.
                if (drillElement.length < 1)
                {
                    continue;
                }

                // Each kept group adds its own G13 block with the head address and the object's X,
                // Y and Z offsets.
                gcode.AppendLine(drillElement.generateG13GCode(GetHeadAddress(), xOffset, yOffset, zOffset, needsSecondRoutPointDefined));
            }


            gcode.AppendLine("M5 T10 ;TurnMotorOff all motors");
            if (this.Coolant) gcode.AppendLine("M9;turn off coolant");

            gcode.AppendLine(endOfFile.ToString());

            GcodeEditor.AddLastText(gcode.ToString());
        }

        public void generateG83DrillingGCodeFromDxfCircles(bool G83Code)
        {
            // Each group is told whether the head is a drill head, which is passed on to its
            // generator.
            bool needsSecondRoutPointDefined = this.HeadTypeIndex == HeadType.Drill;

            StringBuilder gcode = new StringBuilder();

            // The header records the full file name and the recipe name as comment lines; lines
            // end with a bare newline character here, not with AppendLine.
            gcode.Append(";Start of Auto Generater Gcode \n");
            gcode.Append(";File Name\n");
            gcode.Append(";" + this.FULLFILENAME + "\n");
            gcode.Append(";RecipeName\n");
            gcode.Append(";" + this.PRERECIPEFORGCODE + "\n;\n");


            // Every group gets the current depth, clearance, Z step, spindle value, Z feed rate,
            // tool change position and coolant flag, since the generator reads them from the group
            // rather than from this object.
            foreach (DrillActionGroup drillElement in toolList)
            {
                // update the drill element with settings form program
                drillElement.zDepth = this.ZDOWN;
                drillElement.Zclear = this.ZUPCLEAR;
                drillElement.ZIncrement = this.ZStep;
                drillElement.RPM = this.LASERPOWER;
                drillElement.zFeedRate = this.feedrate;
                drillElement.ToolChangeLocationXY = new PointF(this.ToolChangeLocationX, ToolChangeLocationY);
                drillElement.ToolChangeLocationZ = this.ToolChangeLocationZ;

                drillElement.Coolant = this.Coolant;

                // G83Code picks the G83 peck cycle generator; otherwise the group's plain
                // generateGCode is used. Unlike the boring path, no group is skipped here.
                if (G83Code)
                {
                    gcode.Append(drillElement.generateG83GCode(GetHeadAddress(), xOffset, yOffset, zOffset, needsSecondRoutPointDefined));
                }
                else
                {
                    gcode.Append(drillElement.generateGCode(GetHeadAddress(), xOffset, yOffset, zOffset, needsSecondRoutPointDefined));
                }
            }


            // The footer stops all motors and turns coolant off only when it was on.
            gcode.Append("M5 T10 ;TurnMotorOff all motors\n");
            if (this.Coolant) gcode.Append("M9;turn off coolant\n");

            GcodeEditor.AddLastText(gcode.ToString());
        }

        // show the streamed gcode
        public void ShowDialog()
        {
            // Opens the ear-cutting form with the points of the generated moves: the first move's
            // start and then every move's end, each marked with a cross.
            frmCuttingEars cutterEars = new frmCuttingEars();

            cutterEars.rdoSelect.Checked = true;

            // moves[0] is read directly, so an empty move list throws ArgumentOutOfRangeException
            // before the form is shown.
            List<BeginEndMove3D> moves = GenerateMovesForGcode();
            // Coordinates are cast to int before becoming PointF, which cuts off fractions toward
            // zero: (12.7, -3.9) becomes (12, -3).
            cutterEars.m_alSelectedPts.Add(new PointF((int)(moves[0].start.X), (int)moves[0].start.Y));
            cutterEars.DrawCross((int)moves[0].start.X, (int)moves[0].start.Y);
            int i = 0;
            foreach (BeginEndMove3D mv in moves)
            {
                i++;
                cutterEars.m_alSelectedPts.Add(new PointF((int)(mv.end.X), (int)mv.end.Y));
                cutterEars.DrawCross((int)(mv.end.X), (int)mv.end.Y);
            }

            // The form is shown first, then its cut handler is called directly with null sender
            // and arguments, running the cut on the points just added.
            cutterEars.Show();
            cutterEars.btnCut_Click(null, null);
        }

        #endregion Drill Functions

        #endregion
    }   // this closes the dxfObject
}
