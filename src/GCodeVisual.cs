using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// The preview of an object's G-code: Build turns the editor's lines into moves (GCodeLine,
    /// one per straight move, arcs split into short moves), Paint3D draws the moves of the visible
    /// line range in OpenGL and picks the move under the mouse ray, Paint2D draws them on the bed
    /// view with GDI+. Work offsets set by "G54 X.. Y.. Z.." lines are added to the positions.
    /// </summary>
    public class GCodeVisual
    {
        public ActionObject parentObject;
        public Color[] HeadFilamentColors;
        public Color[] FeatureColors;
        public ObjectVisualizationSettingInfo dispInfo;
        public bool ghosted = false;
        public bool IsSelected = false;
        public bool SimulateMode = false;
        public bool pickNeedSelection = false;
        /// <summary>
        /// The editor rows that are selected; their moves are drawn highlighted.
        /// </summary>
        public int selectionStart = -1, selectionEnd = -1;
        /// <summary>
        /// The editor row of the move under the mouse ray, or -1.
        /// </summary>
        public int pickSelectedLine = -1;
        public Vector3 pickStartPoint, pickEndPoint;
        public int VisualFirstLineNumber = 0;
        public int VisualLastLineNumber = int.MaxValue;
        public GcodeRenderMode gcodeRenderMode = GcodeRenderMode.lines;
        public GCODEFILETYPE FileType = GCODEFILETYPE.NORMAL;
        public float xOffset, yOffset, zOffset, xScale = 1, yScale = 1, xRotaion, yRotaion, zRotaion;
        /// <summary>
        /// Object to bed, for the 2-D view.
        /// </summary>
        public Matrix4 TransMatrix = Matrix4.Identity;
        /// <summary>
        /// The bed extents of the moves Paint2D drew last.
        /// </summary>
        public float XMin, XMax, YMin, YMax;
        /// <summary>
        /// Lengths of the feed and rapid moves drawn by the last Paint3D.
        /// </summary>
        public double RegularMoveLength, RapidMoveLength;
        /// <summary>
        /// Lengths of all feed and rapid moves of the file.
        /// </summary>
        public double TotalRegularMoveLength, TotalRapidMoveLength;
        /// <summary>
        /// Arcs whose start and end lie at different distances from their centre.
        /// </summary>
        public List<string> g2g3Errors = new List<string>();
        public int LastLayer, LastfLine, LastToolNumber;
        public Point3D LastPosition = new Point3D();
        public Color LastColor = Color.White;
        /// <summary>
        /// The work offset set by the file's last G54 line.
        /// </summary>
        public float G54OffsetX, G54OffsetY, G54OffsetZ;
        public bool HasBounds = false;
        public Vector3 BoundsMin, BoundsMax;

        readonly List<GCodeLine> moves = new List<GCodeLine>();
        readonly List<bool> rapid = new List<bool>();
        readonly List<GcodeShortType> feature = new List<GcodeShortType>();
        const float ArcSegmentLength = 0.5f;
        const float ArcTolerance = 0.05f;

        public int MoveCount { get { return moves.Count; } }

        public void Clear()
        {
            foreach (GCodeLine line in moves)
                if (line.hasBuf) GL.DeleteBuffers(3, line.buf);
            moves.Clear();
            rapid.Clear();
            feature.Clear();
            HasBounds = false;
        }

        /// <summary>
        /// Turns the G-code lines into moves, with their layer, head and feature, and finds the
        /// bounds of the feed moves.
        /// </summary>
        public void Build(List<byte[]> lines)
        {
            moves.Clear();
            rapid.Clear();
            feature.Clear();
            g2g3Errors = new List<string>();
            TotalRegularMoveLength = TotalRapidMoveLength = 0;
            HasBounds = false;
            BoundsMin = new Vector3(float.MaxValue);
            BoundsMax = new Vector3(float.MinValue);
            G54OffsetX = G54OffsetY = G54OffsetZ = 0;

            List<LayerInfo> layers = parentObject != null ? parentObject.ListLayerInfos : new List<LayerInfo>();
            bool isNC = parentObject != null && parentObject.GcodeFileType == GCODEFILETYPE.NC;
            Vector3 pos = Vector3.Zero;
            bool relative = false;
            char head = '\0';
            GcodeShortType currentFeature = GcodeShortType.None;
            int layerIndex = 0;
            short layer = 0;
            int count = lines.Count;
            for (int row = 0; row < count; row++)
            {
                while (layerIndex < layers.Count && layers[layerIndex].StartLine <= row)
                {
                    layer = (short)layerIndex;
                    layerIndex++;
                }
                GCodeShort gs = new GCodeShort(lines[row]);
                if (gs.Type != GcodeShortType.None) currentFeature = gs.Type;
                if (gs.hasHeadNumber) head = gs.HeadIndex;
                switch (gs.compressedCommand)
                {
                    case 6: relative = false; continue;
                    case 7: relative = true; continue;
                    case 54:
                        if (gs.hasX) G54OffsetX = gs.x;
                        if (gs.hasY) G54OffsetY = gs.y;
                        if (gs.hasZ) G54OffsetZ = gs.z;
                        continue;
                }
                if (gs.IsCommentLine || !gs.IsMoveLine) continue;
                int cmd = gs.compressedCommand;
                if (cmd != 1 && cmd != 50 && cmd != 2 && cmd != 3) continue;
                if (!(gs.hasX || gs.hasY || gs.hasZ)) continue;

                Vector3 end = pos;
                if (gs.hasX) end.X = relative ? pos.X + gs.x : gs.x + G54OffsetX;
                if (gs.hasY) end.Y = relative ? pos.Y + gs.y : gs.y + G54OffsetY;
                if (gs.hasZ) end.Z = relative ? pos.Z + gs.z : gs.z + G54OffsetZ;
                bool isRapid = cmd == 50 || (!isNC && cmd == 1 && !gs.hasE);
                GcodeShortType lineFeature = isRapid ? GcodeShortType.Travel : currentFeature;

                if (cmd == 2 || cmd == 3)
                {
                    foreach (Vector3 p in ArcPoints(pos, end, gs, cmd == 2, row))
                    {
                        AddMove(pos, p, row, head, layer, isRapid, lineFeature, gs);
                        pos = p;
                    }
                }
                else
                {
                    AddMove(pos, end, row, head, layer, isRapid, lineFeature, gs);
                }
                pos = end;
            }
        }

        void AddMove(Vector3 from, Vector3 to, int row, char head, short layer, bool isRapid, GcodeShortType lineFeature, GCodeShort gs)
        {
            GCodeLine line = new GCodeLine();
            line.p1 = from;
            line.p2 = to;
            line.fline = row;
            line.toolNumber = head;
            line.layer = layer;
            line.dist = (to - from).Length;
            line.e = gs.hasE ? gs.e : 0;
            line.velocity = gs.hasF ? gs.f : 0;
            line.Path = !isRapid;
            moves.Add(line);
            rapid.Add(isRapid);
            feature.Add(lineFeature);
            if (isRapid)
                TotalRapidMoveLength += line.dist;
            else
            {
                TotalRegularMoveLength += line.dist;
                BoundsMin = Vector3.ComponentMin(BoundsMin, Vector3.ComponentMin(from, to));
                BoundsMax = Vector3.ComponentMax(BoundsMax, Vector3.ComponentMax(from, to));
                HasBounds = true;
            }
        }

        /// <summary>
        /// The points of a G2 (clockwise) or G3 arc after its start, ending at its end point. The
        /// centre is given by I and J from the start, or by the radius R (negative R takes the
        /// longer way). A start and end at the same point make a full circle.
        /// </summary>
        List<Vector3> ArcPoints(Vector3 start, Vector3 end, GCodeShort gs, bool clockwise, int row)
        {
            List<Vector3> points = new List<Vector3>();
            Vector2 s = start.Xy, e = end.Xy, c;
            if (gs.hasI || gs.hasJ)
            {
                c = new Vector2(start.X + (gs.hasI ? gs.i : 0), start.Y + (gs.hasJ ? gs.j : 0));
                float rs = (s - c).Length, re = (e - c).Length;
                if (Math.Abs(rs - re) > ArcTolerance)
                    g2g3Errors.Add(string.Format("Line {0}: arc radius {1:0.###} at the start but {2:0.###} at the end", row + 1, rs, re));
            }
            else if (gs.hasR)
            {
                float r = gs.r;
                Vector2 mid = (s + e) / 2, chord = e - s;
                float half = chord.Length / 2;
                if (half == 0 || Math.Abs(r) < half)
                {
                    g2g3Errors.Add(string.Format("Line {0}: arc radius {1:0.###} is too small for its end point", row + 1, r));
                    points.Add(end);
                    return points;
                }
                float h = (float)Math.Sqrt(r * r - half * half);
                Vector2 normal = new Vector2(-chord.Y, chord.X) / chord.Length;
                bool left = clockwise ^ (r < 0);
                c = mid + normal * (left ? -h : h);
            }
            else
            {
                points.Add(end);
                return points;
            }
            double a0 = Math.Atan2(s.Y - c.Y, s.X - c.X);
            double a1 = Math.Atan2(e.Y - c.Y, e.X - c.X);
            double sweep = a1 - a0;
            if (clockwise) { if (sweep >= 0) sweep -= 2 * Math.PI; }
            else { if (sweep <= 0) sweep += 2 * Math.PI; }
            float radius = (s - c).Length;
            int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(sweep) * radius / ArcSegmentLength));
            steps = Math.Min(steps, 720);
            for (int i = 1; i <= steps; i++)
            {
                if (i == steps) { points.Add(end); break; }
                double a = a0 + sweep * i / steps;
                float z = start.Z + (end.Z - start.Z) * i / steps;
                points.Add(new Vector3((float)(c.X + radius * Math.Cos(a)), (float)(c.Y + radius * Math.Sin(a)), z));
            }
            return points;
        }

        /// <summary>
        /// Builds the tube outlines of the feed moves, for the wireframe and solid modes.
        /// </summary>
        public void recalculateVBO(float lineWidth, float layerHeight, float filamentDiameter)
        {
            int method = gcodeRenderMode == GcodeRenderMode.lines ? 0 : 1;
            float diameter = lineWidth > 0 ? lineWidth : (layerHeight > 0 ? layerHeight : filamentDiameter);
            for (int i = 0; i < moves.Count; i++)
                moves[i].UpdateVBO(rapid[i] ? 0 : method, diameter);
        }

        Color MoveColor(int i)
        {
            if (rapid[i]) return Color.Gray;
            GCodeLine line = moves[i];
            if (FeatureColors != null && feature[i] != GcodeShortType.None && (int)feature[i] < FeatureColors.Length)
                return FeatureColors[(int)feature[i]];
            if (HeadFilamentColors != null && HeadFilamentColors.Length > 0)
                return HeadFilamentColors[Math.Max(0, (int)line.toolNumber) % HeadFilamentColors.Length];
            return parentObject != null ? parentObject.COLOR : Color.White;
        }

        bool InRange(int fline)
        {
            return fline >= VisualFirstLineNumber && fline <= VisualLastLineNumber;
        }

        /// <summary>
        /// Draws the moves of the visible rows in the current OpenGL context. The last position,
        /// layer and head reached are kept, the drawn lengths counted, and the move nearest the
        /// mouse ray (within the pick distance) picked.
        /// </summary>
        public void Paint3D()
        {
            RegularMoveLength = RapidMoveLength = 0;
            float pickDistance = dispInfo != null ? dispInfo.PickDistance : 1;
            bool pick = pickStartPoint != pickEndPoint;
            double bestPick = double.MaxValue;
            int alpha = ghosted ? 70 : 255;
            for (int i = 0; i < moves.Count; i++)
            {
                GCodeLine line = moves[i];
                if (!InRange(line.fline)) continue;
                if (rapid[i]) RapidMoveLength += line.dist; else RegularMoveLength += line.dist;
                bool selected = IsSelected && line.fline >= selectionStart && line.fline <= selectionEnd;
                Color color = selected ? Color.Yellow : MoveColor(i);
                GLUtils.SetGLMaterialColor(Color.FromArgb(alpha, color), true);
                if (rapid[i] || gcodeRenderMode == GcodeRenderMode.lines || !line.hasBuf)
                {
                    GL.LineWidth(rapid[i] ? 1f : 2f);
                    GL.Begin(PrimitiveType.Lines);
                    line.Draw(GcodeRenderMode.lines);
                    GL.End();
                }
                else
                {
                    line.Draw(gcodeRenderMode);
                }
                if (pick && !rapid[i])
                {
                    double d = ActionObject.get_distance3d_line2line(pickStartPoint, pickEndPoint, line.p1, line.p2);
                    if (d < pickDistance && d < bestPick)
                    {
                        bestPick = d;
                        pickSelectedLine = line.fline;
                    }
                }
                LastPosition = new Point3D(line.p2);
                LastLayer = line.layer;
                LastToolNumber = line.toolNumber;
                LastfLine = line.fline;
                LastColor = color;
            }
            GLUtils.SetShineOffToGL();
            if (pickSelectedLine >= 0 && parentObject != null)
            {
                parentObject.NowIsMouseOver = true;
                if (pickNeedSelection || (dispInfo != null && dispInfo.IsNeedSelection))
                    parentObject.IsSelelctedForSelection = true;
            }
        }

        /// <summary>
        /// Draws the feed moves of the visible rows on the bed view, through TransMatrix; bed Y
        /// grows upward while screen Y grows downward.
        /// </summary>
        public void Paint2D(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            XMin = YMin = float.MaxValue;
            XMax = YMax = float.MinValue;
            using (Pen pen = new Pen(Color.Black, 1))
            {
                for (int i = 0; i < moves.Count; i++)
                {
                    GCodeLine line = moves[i];
                    if (rapid[i] || !InRange(line.fline)) continue;
                    Vector3 a = Vector3.TransformPosition(line.p1, TransMatrix);
                    Vector3 b = Vector3.TransformPosition(line.p2, TransMatrix);
                    XMin = Math.Min(XMin, Math.Min(a.X, b.X)); XMax = Math.Max(XMax, Math.Max(a.X, b.X));
                    YMin = Math.Min(YMin, Math.Min(a.Y, b.Y)); YMax = Math.Max(YMax, Math.Max(a.Y, b.Y));
                    pen.Color = IsGray ? (IsInvert ? Color.White : Color.Black) : MoveColor(i);
                    g.DrawLine(pen, a.X * hRate + topleft.X, (bedHeight - a.Y) * vRate + topleft.Y,
                        b.X * hRate + topleft.X, (bedHeight - b.Y) * vRate + topleft.Y);
                }
            }
            if (XMin > XMax) XMin = XMax = YMin = YMax = 0;
        }
    }
}
