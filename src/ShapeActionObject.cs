/*
 * Turns a tree of imported shape elements into drawable and machinable paths. UpdatePathPoints
 * flattens group and layer nodes into a nearest-neighbour chained list, pushes this object's
 * profile settings and scale into each element, and rebuilds DrawShpesList from that list plus the
 * drill group. Add3DVectorsToGL and Add2DVectorsToGDI draw DrawShpesList and use the same pass for
 * mouse picking and rectangle selection, sharing HittedObject, OldSelectedSubElement and IsHitted
 * as per-pass state. GenerateGCode wraps the moves from GenerateMovesForGcode and the drill
 * elements in recipe, header and ending text, optionally repeated on a grid. A timer rebuilds the
 * tree view whenever IsUpdateTreeViewElements is set.
 */
using HyrelPrinterControls;
using Net3dBool;
using OpenTK;
using OpenTK.Audio.OpenAL;
using OpenTK.Graphics.OpenGL;
using PolygonCuttingEarInterface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Utils;

using System.Drawing.Imaging;


namespace Repetrel
{
    public class ShapeActionObject : ActionObject
    {
        /// <summary>
        /// The outline element under the pick ray in the current draw pass; set back to null at the
        /// end of any pass that found no hit.
        /// </summary>
        public ZalnotraElement HittedObject = null;
        /// <summary>
        /// Each draw pass starts by copying SelectedSubElement here, a picked outline may replace
        /// it, and the value is written back to SelectedSubElement only when it differs.
        /// </summary>
        public ZalnotraElement OldSelectedSubElement; // 저장된 subelement - HittedObject가 계속 변경됨으로 사용함 
        /// <summary>
        /// Root elements as loaded; Group and Layer entries hold further elements in ChildObjects.
        /// </summary>
        public List<ZalnotraElement> ShapesList = new List<ZalnotraElement>();
        /// <summary>
        /// Leaf elements only, flattened and chained by SortElementsByNearestneighbor; this order
        /// is the order of the G-code path moves.
        /// </summary>
        public List<ZalnotraElement> SortedShapesList = new List<ZalnotraElement>();
        /// <summary>
        /// Rebuilt by UpdatePathPoints as the sorted leaves followed by the drill children; both
        /// draw methods iterate only this list.
        /// </summary>
        public List<ZalnotraElement> DrawShpesList = new List<ZalnotraElement>();
        /// <summary>
        /// Drill elements kept out of the sort; they are drawn, get their own G-code per copy and
        /// appear as a separate "Drill Group" tree node.
        /// </summary>
        public ZalnotraGroupElement DrillGroup = new ZalnotraGroupElement();
        /// <summary>
        /// Polled by the timer; setting it makes the next tick rebuild the tree view once and clear
        /// the flag.
        /// </summary>
        public bool IsUpdateTreeViewElements = false;

        // 타이머
        public Timer timer = new Timer();

        /// <summary>
        /// The Windows Forms timer starts at construction, so every instance polls every 100 ms on
        /// the UI message loop from then on.
        /// </summary>
        public ShapeActionObject()
        {
            timer.Interval = 100;
            timer.Tick += Timer_Tick;
            timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (IsUpdateTreeViewElements)
            {
                IsUpdateTreeViewElements = false;
                UpdateTreeViewElement();
            }

        }

        /// <summary>
        /// True once any outline segment in the current pass was within pick distance; reset at the
        /// start of both draw methods so only the first hit per pass is taken.
        /// </summary>
        protected bool IsHitted = false;
        /// <summary>
        /// Draws every element of DrawShpesList with OpenGL and, in the same loop, does ray
        /// picking, mouse-over detection and rectangle selection, then applies the resulting
        /// selection; it relies on pick and selection values in displayinfo being set before it
        /// runs.
        /// </summary>
        public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
        {
            // Always true, so a segment within pick distance always sets mouse-over, even when
            // ghosted or picking is off.
            bool IS_CHOKOGRAM = true;

            // Returns before PushMatrix, so no matrix needs popping on this path.
            if (supressed) return;
            Point3D cg = CenterGravityObject();
            GL.PushMatrix();
            // Moves the centre of gravity to itself plus the offsets; with the back-translation
            // below, the element rotates about its own centre. Because OpenGL applies the last
            // call first to vertices, X rotation happens first, then Y, then Z.
            GL.Translate(cg.X + XOffset, cg.Y + YOffset, cg.Z + zOffset);
            // Rotate 
            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            // Equalize
            GL.Translate(-cg.X, -cg.Y, -cg.Z);

            IsHitted = false;


            if (!GHOSTED && !SUPPRESSED)
            {
                // The eye ray is mapped through the inverse transform into object space, so hit
                // tests below can compare it with untransformed element coordinates. While ghosted
                // or suppressed, the previous pick points are kept.
                Matrix4 tm = GetInverseTransformMatrix(false);
                Vector4 start = new Vector4(displayinfo.EyeStartPoint, 1);
                Vector4 end = new Vector4(displayinfo.EyeEndPoint, 1);
                pickStartPoint = new Vector3(Vector4.Dot(tm.Column0, start), Vector4.Dot(tm.Column1, start), Vector4.Dot(tm.Column2, start));
                pickEndPoint = new Vector3(Vector4.Dot(tm.Column0, end), Vector4.Dot(tm.Column1, end), Vector4.Dot(tm.Column2, end));
            }




            // Later assignments win: base colour, then selected colour, then ghosted alpha, then
            // dark grey for offset-only.
            Color color = COLOR;
            if (ISSELECTED) color = SelectedColor;
            if (GHOSTED) color = System.Drawing.Color.FromArgb(OpacityModeConverter.OpacityValue(OpacityMode), color.R, color.G, color.B);
            if (ProfileOffsetOnly) color = Color.DarkGray;

            OldSelectedSubElement = SelectedSubElement;
            if (displayinfo != null) pickOnOff = displayinfo.PickOnOff;

            IsSelelctedForSelection = false;
            float startZ = float.MinValue;
            float endZ = float.MaxValue;
            // Clamps both layer numbers to the last layer, e.g. with 5 layers a FirstLayerNumber
            // of 7 uses index 4; with no layers the Z range is the whole float range and no
            // segment is filtered.
            if (ListLayerInfos.Count > 0)
            {
                int index = displayinfo.FirstLayerNumber < ListLayerInfos.Count ? displayinfo.FirstLayerNumber : ListLayerInfos.Count - 1;
                startZ = ListLayerInfos[index].LayerHeight;
                index = displayinfo.LastLayerNumber < ListLayerInfos.Count ? displayinfo.LastLayerNumber : ListLayerInfos.Count - 1;
                endZ = ListLayerInfos[index].LayerHeight;
            }
            NowIsMouseOver = false;
            foreach (ZalnotraElement shape in DrawShpesList)
            {
                // Per-element colour: its own offset-only flag gives dark grey, the selected
                // sub-element is green when this object is selected, and hover tinting uses last
                // pass's mouse-over result, so the highlight lags one frame.
                Color shapeColor = color;
                if (shape.ProfileOffsetOnly) shapeColor = Color.DarkGray;
                if (ISSELECTED && shape == SelectedSubElement) shapeColor = Color.Green;
                if (LastIsMouseOver && displayinfo.MouseButtons == MouseButtons.None)
                {
                    shapeColor = GetOverColor(shapeColor);
                }

                GLUtils.SetGLMaterialColor(shapeColor, true);

                // Outline elements are drawn as line segments and are the only ones that can be
                // picked as a sub-element.
                if (shape.IsOutline)
                {
                    GL.LineWidth(1);
                    GL.Begin(OpenTK.Graphics.OpenGL.BeginMode.Lines);

                    foreach (BeginEndMove3D beginEnd in shape.Moves3D)
                    {
                        // Only the start point's Z is compared with the visible layer range.
                        if (beginEnd.start.Z < startZ || beginEnd.start.Z > endZ) continue;

                        // Distance between the pick ray and the segment; under 1 unit counts as a
                        // hit.
                        double dist = get_distance3d_line2line(pickStartPoint, pickEndPoint, beginEnd.start.ToVector3(), beginEnd.end.ToVector3());
                        if (dist < 1)
                        {
                            if (!IsHitted && pickOnOff && !GHOSTED)
                            {
                                if (HittedObject == shape)
                                {
                                    HittedObject = shape;
                                }

                                IsHitted = true;
                                // Records the element as the pending sub-element and marks the
                                // whole object selected.
                                if (IsNeedPick)
                                {
                                    OldSelectedSubElement = shape;
                                    // 부분 선택, 전체참조 
                                    ISSELECTED = true;
                                }
                            }
                            NowIsMouseOver |= IS_CHOKOGRAM;
                        }
                        GL.Vertex3(beginEnd.start.ToVector3());
                        GL.Vertex3(beginEnd.end.ToVector3());

                        // Stops rectangle testing for the rest of the pass once any segment
                        // crosses the selection rectangle.
                        if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                        {
                            if (IsCrossRectAndLine(selectRect, beginEnd.start.ToPointF(), beginEnd.end.ToPointF()))
                            {
                                IsSelelctedForSelection = true;
                            }
                        }
                    }
                    GL.End();

                    // Offset passes and direction arrows are drawn after the outline's own lines.
                    if (shape.ProfilePreview) Draw3DOffsetLinesToGL(shape.OffsetMoves3D);

                    if (this.ProfileDirectionVisible && ProfilePreview) DrawDirectionToGL(shape.OffsetStartPoints, shape.OffsetArrowLines);
                }
                else
                {
                    {
                        // Filled elements are drawn as triangles; they can set mouse-over and
                        // rectangle selection but never become HittedObject or the picked
                        // sub-element.
                        GL.Begin(OpenTK.Graphics.OpenGL.BeginMode.Triangles);
                        Vector3 intersect = new Vector3();
                        bool CrossInRect = false;


                        foreach (Triangle t in shape.Triangles)
                        {
                            GL.Vertex3(t.Vertices[0].ToVector3());
                            GL.Vertex3(t.Vertices[1].ToVector3());
                            GL.Vertex3(t.Vertices[2].ToVector3());
                            // CrossInRect is per element, so each filled element stops edge
                            // testing after its first crossing edge.
                            if (!CrossInRect)
                            {
                                CrossInRect |= IsCrossRectAndLine(selectRect, t.Vertices[0].ToPointF(), t.Vertices[1].ToPointF());
                                CrossInRect |= IsCrossRectAndLine(selectRect, t.Vertices[1].ToPointF(), t.Vertices[2].ToPointF());
                                CrossInRect |= IsCrossRectAndLine(selectRect, t.Vertices[2].ToPointF(), t.Vertices[0].ToPointF());
                                IsSelelctedForSelection |= CrossInRect;
                            }
                            // Ray-triangle tests stop for all later triangles once anything in
                            // this pass set mouse-over.
                            if (!NowIsMouseOver && testRayThruTriangle(t.Vertices[0].ToVector3(), t.Vertices[1].ToVector3(), t.Vertices[2].ToVector3(), pickStartPoint, pickEndPoint, out intersect))
                            {
                                NowIsMouseOver = true;
                            }

                        }
                        GL.End();
                    }
                }
            }
            GLUtils.SetShineOffToGL();

            if (!IsHitted)
            {
                HittedObject = null;

            }
            LastIsMouseOver = NowIsMouseOver;
            // A left press while over this object, when no other object has taken the press yet,
            // selects it, syncs the sub-element with the tree view and sets PickObjectByMouse so
            // that later code seeing the flag skips this block.
            if (!displayinfo.PickObjectByMouse && NowIsMouseOver)
            {
                if (displayinfo.MouseButtons == MouseButtons.Left && displayinfo.MouseStatus == MouseStatus.Down)
                {
                    if (!ISSELECTED)
                    {
                        ISSELECTED = true;
                        SelectedObjectFromPick();
                    }
                    if (SelectedSubElement != OldSelectedSubElement)
                    {
                        SelectedSubElement = OldSelectedSubElement;
                        SelectTreeNodeFromElement(SelectedSubElement);
                    }
                    displayinfo.PickObjectByMouse = true;
                }
            }

            // Rectangle selection overrides any click result, deselecting objects the rectangle
            // missed, and releases the mouse pick.
            if (displayinfo.IsNeedSelection)
            {
                ISSELECTED = IsSelelctedForSelection;
                displayinfo.PickObjectByMouse = false;
            }

            if (ISSELECTED && SelectedSubElement != null)
            {
                // Marks where the selected sub-element's first move starts with a green circle of
                // radius 0.5 drawn with 40 segments.
                if (SelectedSubElement.Moves3D.Count > 0)
                    GLShape.DrawCircle(Color.FromArgb(255, 0, 255, 0), SelectedSubElement.Moves3D[0].start.X, SelectedSubElement.Moves3D[0].start.Y, 0.5f, 40);
                if (SelectedSubElement.ProfileDirectionVisible) DrawDirectionToGL(SelectedSubElement.OffsetStartPoints, SelectedSubElement.OffsetArrowLines);

            }
            // Repeat copies never draw a bounding box.
            if (!GHOSTED)
                if (ISSELECTED && displayinfo != null && displayinfo.BoundingBox && !IsRepeat)
                {
                    DrawBoundingBoxToGL();
                }

            // Matches the PushMatrix above.
            GL.PopMatrix();
        }
        /// <summary>
        /// Draws DrawShpesList into a GDI bed view. Each point is transformed, then mapped as
        /// x*hRate + topleft.X and (bedHeight - y)*vRate + topleft.Y, flipping Y; e.g. x 30, hRate
        /// 2, left 5 gives 65, and y 50, bedHeight 200, vRate 2, top 10 gives 310.
        /// </summary>
        public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            if (supressed) return;
            Color color = COLOR;
            if (ISSELECTED) color = SelectedColor;
            if (GHOSTED) color = Color.FromArgb(70, COLOR.R, COLOR.G, COLOR.B);
            IsHitted = false;
            Pen pen = new Pen(color, 0.1f);

            OldSelectedSubElement = SelectedSubElement;
            // The matrix excludes scale; scale is passed separately into each element's
            // UpdatePathPoints.
            TransMatrix = GetTransformMatrixWithoutScale(xOffset, yOffset, zOffset, true);

            foreach (ZalnotraElement shape in DrawShpesList)
            {
                if (shape.IsOutline)
                {
                    foreach (BeginEndMove3D beginEnd in shape.Moves3D)
                    {
                        Point3D start, end;
                        // Uses the pick points from the last OpenGL pass with a wider threshold of
                        // 2 units.
                        if (!IsHitted && pickOnOff)
                        {
                            double dist = get_distance3d_line2line(pickStartPoint, pickEndPoint, beginEnd.start.ToVector3(), beginEnd.end.ToVector3());
                            if (dist < 2)
                            {
                                if (HittedObject == shape)
                                {
                                    HittedObject = shape;
                                }
                                IsHitted = true;
                                if (IsNeedPick) OldSelectedSubElement = shape;
                            }
                        }
                        // Green for the hit or pending element, otherwise dark grey for
                        // offset-only, otherwise the object colour; gray mode then overrides all
                        // with black, or white when inverted.
                        if (HittedObject == shape || OldSelectedSubElement == shape) pen.Color = Color.Green;
                        else if (shape.ProfileOffsetOnly) pen.Color = Color.DarkGray;
                        else pen.Color = color;
                        if (IsGray)
                        {
                            pen.Color = IsInvert ? Color.White : Color.Black;

                        }
                        start = beginEnd.start.TransForm(TransMatrix);
                        start.X = start.X * hRate + topleft.X;
                        start.Y = (bedHeight - start.Y) * vRate + topleft.Y;
                        end = beginEnd.end.TransForm(TransMatrix);
                        end.X = end.X * hRate + topleft.X;
                        end.Y = (bedHeight - end.Y) * vRate + topleft.Y;
                        g.DrawLine(pen, start.X, start.Y, end.X, end.Y);
                    }
                    if (shape.ProfilePreview)
                        Draw2DOffsetLinesToGDI(shape.OffsetMoves3D, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    if (shape.ProfilePreview && shape.ProfileDirectionVisible) DrawDirectionToGDI(shape.OffsetStartPoints, shape.OffsetArrowLines, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray);

                }
                else
                {
                    // Builds one polygon from the segments in order; each segment adds both ends,
                    // so shared corners appear twice.
                    List<PointF> lines = new List<PointF>();
                    foreach (BeginEndMove3D beginEnd in shape.Moves3D)
                    {
                        Point3D start = beginEnd.start.TransForm(TransMatrix);
                        start.X = start.X * hRate + topleft.X;
                        start.Y = (bedHeight - start.Y) * vRate + topleft.Y;
                        Point3D end = beginEnd.end.TransForm(TransMatrix);
                        end.X = end.X * hRate + topleft.X;
                        end.Y = (bedHeight - end.Y) * vRate + topleft.Y;
                        lines.Add(start.ToPointF());
                        lines.Add(end.ToPointF());
                    }
                    g.FillPolygon(new SolidBrush(color), lines.ToArray());
                }

            }

            if (!IsHitted)
            {
                HittedObject = null;

            }
            // Unlike the OpenGL pass, the picked sub-element is applied here without a mouse
            // press, whenever the pass changed it.
            if (SelectedSubElement != OldSelectedSubElement)
            {
                SelectedSubElement = OldSelectedSubElement;
                SelectTreeNodeFromElement(SelectedSubElement);
                SelectedObjectFromPick();
            }
            // Gray output skips the bounding box.
            if (!IsGray)
                if (ISSELECTED && displayinfo != null && displayinfo.BoundingBox)
                {
                    DrawBoundingBoxToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate);
                }

        }
        /// <summary>
        /// Depth-first flattening: Group and Layer nodes are replaced by their leaves in list
        /// order, empty ones add nothing, and each leaf widens XMin/XMax/YMin/YMax. Callers must
        /// reset those bounds first, as SortElementsByNearestneighbor does.
        /// </summary>
        protected List<ZalnotraElement> ConvertLinearListFromTreeObjects(List<ZalnotraElement> treeObjects)
        {
            List<ZalnotraElement> ret = new List<ZalnotraElement>();
            foreach (ZalnotraElement shapeObject in treeObjects)
            {
                if (shapeObject.ZalnotraShapeType == ZalnotraElementType.Group || shapeObject.ZalnotraShapeType == ZalnotraElementType.Layer)
                {
                    List<ZalnotraElement> childlist = ConvertLinearListFromTreeObjects(shapeObject.ChildObjects);
                    if (childlist.Count > 0)
                    {
                        ret.AddRange(childlist);
                    }
                }
                else
                {
                    ret.Add(shapeObject);

                    XMin = Math.Min(XMin, shapeObject.XMin);
                    XMax = Math.Max(XMax, shapeObject.XMax);
                    YMin = Math.Min(YMin, shapeObject.YMin);
                    YMax = Math.Max(YMax, shapeObject.YMax);
                }
            }

            return ret;
        }
        /// <summary>
        /// Greedy chaining: after fixing position i, the rest of the list is sorted by distance
        /// from element i's end point, so element i+1 is the nearest remaining one. The first
        /// flattened element stays first. The comparer may reverse element paths while sorting, so
        /// directions change too.
        /// </summary>
        public void SortElementsByNearestneighbor()
        {
            // Extreme starting values let the first leaf set the bounds; ZMin is forced to 0 and
            // ZMax is left as it was.
            XMin = YMin = float.MaxValue;
            XMax = YMax = float.MinValue;
            ZMin = 0;

            SortedShapesList.Clear();

            SortedShapesList = ConvertLinearListFromTreeObjects(ShapesList);

            SortAlgrithm sa = new SortAlgrithm();
            for (int i = 0; i < SortedShapesList.Count; i++)
            {
                // Taken after the earlier sorts, so it reflects any reversal already made to
                // element i.
                sa.ptBase = SortedShapesList[i].EndPoint.ToPointF();
                SortedShapesList.Sort(i + 1, SortedShapesList.Count - i - 1, sa);
            }
        }
        /// <summary>
        /// Adds one node per element labelled with its type, skips Group and Layer entries with no
        /// children, links node and element both ways through Tag and TreeNode, and recurses into
        /// children.
        /// </summary>
        protected void UpdateTreeNodeELement(List<ZalnotraElement> element, TreeNodeCollection Nodes)
        {
            foreach (ZalnotraElement shape in element)
            {
                if (shape.ZalnotraShapeType == ZalnotraElementType.Group || shape.ZalnotraShapeType == ZalnotraElementType.Layer)
                {
                    if (shape.ChildObjects.Count == 0) { continue; }
                }
                TreeNode node = Nodes.Add(shape.ZalnotraShapeType.ToString());
                node.Tag = shape;
                shape.TreeNode = node;
                UpdateTreeNodeELement(shape.ChildObjects, node.Nodes);

            }
        }
        /// <summary>
        /// Needs the Root node to exist, so it runs after the element tree is built; the group gets
        /// Index 10000 and is reset to unselected each time.
        /// </summary>
        protected void UpdateDrillTreeNodeElement()
        {
            if (DrillGroup.ChildObjects.Count > 0)
            {
                DrillGroup.ZalnotraShapeType = ZalnotraElementType.Group;
                DrillGroup.Selected = false;
                DrillGroup.Index = 10000;
                DrillGroup.Name = "Drill Group";
                TreeNode node = treeViewElements.Nodes[0].Nodes.Add(DrillGroup.Name);
                node.Tag = DrillGroup;
                DrillGroup.TreeNode = node;
                foreach (ZalnotraElement shape in DrillGroup.ChildObjects)
                {
                    TreeNode childnode = node.Nodes.Add(shape.Name);
                    childnode.Tag = shape;
                    shape.TreeNode = childnode;
                }

            }
        }
        /// <summary>
        /// Returns true only for the listed property names, telling the caller these changes need
        /// UpdatePathPoints.
        /// </summary>
        public override bool IsUpdatePathPoints(string PropertyName, object OldValue, object NewValue)
        {
            bool IsUpdate = false;
            if (OldValue == NewValue) return false;
            switch (PropertyName)
            {
                case "Line Num":
                case "Line Space":
                case "Options":
                case "Direction":
                case "Diameter":
                case "X-Scale":
                case "Y-Scale":
                    IsUpdate = true;
                    break;
            }
            return IsUpdate;
        }
        /// <summary>
        /// Sorting must come first because it recomputes the bounds used below. Each equalization
        /// term is (max + min)*(1 - scale)/2; e.g. X from 0 to 100 at scaleX 0.5 gives 25, the
        /// shift that puts the scaled centre 25 back at 50.
        /// </summary>
        public override void UpdatePathPoints(bool IsOffset = true)
        {
            SortElementsByNearestneighbor();
            Moves3D.Clear();
            OffsetArrowLines.Clear();
            OffsetStartPoints.Clear();
            OffsetElements.Clear();
            // Blocks until a full collection and pending finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            float xOffsetPt = (XMax + XMin) * (1 - scaleX) / 2;
            float yOffsetPt = (YMax + YMin) * (1 - scaleY) / 2;
            float zOffsetPt = (ZMax + ZMin) * (1 - scaleZ) / 2;
            Point3D Scale = new Point3D(scaleX, scaleY, scaleZ);
            Point3D EqualizationPt = new Point3D(xOffsetPt, yOffsetPt, zOffsetPt);
            foreach (ZalnotraElement shape in SortedShapesList)
            {
                shape.Moves3D.Clear();
                shape.OffsetMoves3D.Clear();
                shape.OffsetArrowLines.Clear();
                shape.OffsetStartPoints.Clear();
                // Every element gets this object's profile settings before building its own paths,
                // so per-element values set earlier are overwritten.
                shape.ProfileDirectionType = this.ProfileDirectionType;
                shape.ProfileDirectionVisible = this.ProfileDirectionVisible;
                shape.ProfileFill = this.ProfileFill;
                shape.LINENUM = this.LINENUM;
                shape.LINESPACE = this.LINESPACE;
                shape.ProfilePreview = this.ProfilePreview;
                shape.ProfileOffsetOnly = this.ProfileOffsetOnly;
                shape.ProfileOptionType = this.ProfileOptionType;
                shape.UpdatePathPoints(Scale, EqualizationPt, IsOffset);
            }
            // Drawing order is the sorted leaves first, then each drill element once its paths are
            // rebuilt.
            DrawShpesList.Clear();
            DrawShpesList.AddRange(SortedShapesList);
            foreach (ZalnotraElement shape in DrillGroup.ChildObjects)
            {
                shape.Moves3D.Clear();
                shape.OffsetMoves3D.Clear();
                shape.OffsetArrowLines.Clear();
                shape.OffsetStartPoints.Clear();
                shape.ProfileDirectionType = this.ProfileDirectionType;
                shape.ProfileDirectionVisible = this.ProfileDirectionVisible;
                shape.ProfileFill = this.ProfileFill;
                shape.LINENUM = this.LINENUM;
                shape.LINESPACE = this.LINESPACE;
                shape.ProfilePreview = this.ProfilePreview;
                shape.ProfileOffsetOnly = this.ProfileOffsetOnly;
                shape.ProfileOptionType = this.ProfileOptionType;
                shape.UpdatePathPoints(Scale, EqualizationPt, IsOffset);
                DrawShpesList.Add(shape);
            }
        }

        /// <summary>
        /// Collects, in sorted order, each element's main moves unless it or this object is
        /// offset-only, followed by each non-empty offset pass; drill elements are not included.
        /// </summary>
        public List<BeginEndMove3D> GenerateMovesForGcode()
        {
            List<BeginEndMove3D> list = new List<BeginEndMove3D>();
            foreach (ZalnotraElement shape in SortedShapesList)
            {
                if (!shape.ProfileOffsetOnly && !ProfileOffsetOnly)
                {
                    list.AddRange(shape.Moves3D);
                }
                foreach (List<BeginEndMove3D> offset in shape.OffsetMoves3D)
                {
                    if (offset.Count > 0)
                        list.AddRange(offset);
                }
            }

            return list;
        }
        public override void GenerateGCodeWithoutHeader(StringBuilder SB)
        {
            // Starts with a rapid move to the clearance height, written with invariant culture so
            // the decimal separator is always a dot.
            SB.Append("\nG0 Z" + (ZUPCLEAR + zOffset).ToString(CultureInfo.InvariantCulture) + "\n");
            Matrix4 tf = GetTransformMatrixWithoutScale(xOffset, yOffset, zOffset, true);

            List<BeginEndMove3D> list = new List<BeginEndMove3D>();
            // In drill-only mode the list stays empty, so repeat copies below also emit no path
            // moves.
            if (!CBGenerateONLYDrillCode)
            {
                list = GenerateMovesForGcode();
                SB.Append(CreateGCodeFromLines(list, tf));
            }
            // Drills use GetTransformMatrix while path moves use the matrix without scale.
            tf = GetTransformMatrix(xOffset, yOffset);

            foreach (ZalnotraElement drill in DrillGroup.ChildObjects)
            {
                drill.GenerateGcode(SB, tf);
            }

            // Copies are made only when preview repeat is on, the grid has more than one cell and
            // at least one repeat offset is non-zero.
            bool repeatedVisible = true;
            if (!RepeatePreview) repeatedVisible = false;
            if (RepeatXNum == 1 && RepeatYNum == 1) repeatedVisible = false;
            if (RepeatXOffset == 0 && RepeatYOffset == 0) repeatedVisible = false;

            if (repeatedVisible)
            {
                // Rows by columns, skipping cell (0,0) already emitted above; e.g. RepeatXNum 3
                // and RepeatYNum 2 give 5 extra copies, and cell i=2, j=1 is shifted by
                // 2*RepeatXOffset and 1*RepeatYOffset.
                int gcodeNumber = 0;
                for (int j = 0; j < RepeatYNum; j++)
                {
                    for (int i = 0; i < RepeatXNum; i++)
                    {
                        if (j == 0 && i == 0) continue; // 본래 작업은 수행하지 않는다, 0번쨰임...

                        tf = GetTransformMatrixWithoutScale(xOffset + i * RepeatXOffset, yOffset + j * RepeatYOffset, zOffset, true);
                        if (!CBGenerateONLYDrillCode)
                        {
                            SB.Append(CreateGCodeFromLines(list, tf));
                        }
                        tf = GetTransformMatrix(xOffset + i * RepeatXOffset, yOffset + j * RepeatYOffset);
                        foreach (ZalnotraElement drill in DrillGroup.ChildObjects)
                        {
                            drill.GenerateGcode(SB, tf);
                        }

                        gcodeNumber++;
                    }

                }

            }
        }
        /// <summary>
        /// Output order is pre-recipe, header, body, ending code, post-recipe, then an end marker
        /// with the file name; the result replaces the editor's whole text.
        /// </summary>
        public override void GenerateGCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ClearTextAndReadRecipe(PRERECIPEFORGCODE));


            sb.Append(CreateGcodeHeader());

            GenerateGCodeWithoutHeader(sb);
            sb.Append(CreateEndingGcode());
            sb.Append(LastTextReadReceipe(POSTRECIPEFORGCODE));
            sb.Append("\n;End of Gcode from dxf object " + fullFileName + " <\n\n");
            GcodeEditor.Text = sb.ToString();
        }

        /// <summary>
        /// Rebuilds from scratch: a single Root node holds the element tree, followed by the drill
        /// group node.
        /// </summary>
        public void UpdateTreeViewElement()
        {
            treeViewElements.Nodes.Clear();
            treeViewElements.Nodes.Add("Root");
            UpdateTreeNodeELement(ShapesList, treeViewElements.Nodes[0].Nodes);
            UpdateDrillTreeNodeElement();
        }

        public override void ReloadFile()
        {
            // Reloads from the stored file name before the base reload runs.
            LoadFile(FULLFILENAME,false);
            base.ReloadFile();
        }
    }

    /// <summary>
    /// Orders elements by how close their nearer endpoint is to ptBase, using squared distances.
    /// </summary>
    public class SortAlgrithm : IComparer<ZalnotraElement>
    {

        // 계산의 기준이 되는 좌표
        public PointF ptBase = new PointF();

        /// <summary>
        /// Null elements compare equal. As a side effect, an element whose end is nearer than its
        /// start gets ReversePath, and its key is the end's distance; e.g. with ptBase (0,0), start
        /// (3,4) gives 25 and end (1,0) gives 1, so the element is reversed and keyed by 1.
        /// </summary>
        public int Compare(ZalnotraElement x, ZalnotraElement y)

        {
            if (x == null || y == null)
            {
                return 0;
            }

            // 자승값을 이용함으로 루트(제곱근) 계산 피함
            float x1 = (x.StartPoint.X - ptBase.X) * (x.StartPoint.X - ptBase.X) + (x.StartPoint.Y - ptBase.Y) * (x.StartPoint.Y - ptBase.Y);
            float y1 = (x.EndPoint.X - ptBase.X) * (x.EndPoint.X - ptBase.X) + (x.EndPoint.Y - ptBase.Y) * (x.EndPoint.Y - ptBase.Y);
            float longer = x1;
            if (x1 > y1)
            {
                x.ReversePath();
                longer = y1;
            }

            float x2 = (y.StartPoint.X - ptBase.X) * (y.StartPoint.X - ptBase.X) + (y.StartPoint.Y - ptBase.Y) * (y.StartPoint.Y - ptBase.Y);
            float y2 = (y.EndPoint.X - ptBase.X) * (y.EndPoint.X - ptBase.X) + (y.EndPoint.Y - ptBase.Y) * (y.EndPoint.Y - ptBase.Y);
            float longer2 = x2;
            if (x2 > y2)
            {
                y.ReversePath();
                longer2 = y2;
            }
            return longer.CompareTo(longer2);
        }
    }
}
