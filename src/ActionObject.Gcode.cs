using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using OpenTK;

namespace Repetrel
{
    /// <summary>
    /// G-code writing and the path geometry (outlines, offset passes, profile direction) of an
    /// action object.
    /// </summary>
    public partial class ActionObject
    {
        static string F(float v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }

        static string ReadRecipe(string recipeFile)
        {
            if (string.IsNullOrEmpty(recipeFile) || !File.Exists(recipeFile)) return "";
            string text = File.ReadAllText(recipeFile);
            return text.EndsWith("\n") ? text : text + "\n";
        }

        #region G-code text
        /// <summary>
        /// Empties the editor and puts the pre-recipe file's text in it; returns that text (empty
        /// when there is no such file).
        /// </summary>
        public string ClearTextAndReadRecipe(string recipeFile)
        {
            string recipe = ReadRecipe(recipeFile);
            GcodeEditor.Text = recipe;
            return recipe;
        }

        /// <summary>
        /// Adds the post-recipe file's text to the end of the editor; returns that text.
        /// </summary>
        public string LastTextReadReceipe(string recipeFile)
        {
            string recipe = ReadRecipe(recipeFile);
            if (recipe.Length > 0) GcodeEditor.AddLastText(recipe);
            return recipe;
        }

        /// <summary>
        /// Names the object, sets millimetres and absolute positioning and selects its head.
        /// </summary>
        public string CreateGcodeHeader()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(";Gcode from " + (TEXT ?? "") + " (" + actionType + ")\n");
            sb.Append("G21 ;units in mm\n");
            sb.Append("G90 ;absolute positioning\n");
            sb.Append("T" + GetHeadAddress() + " ;select head\n");
            return sb.ToString();
        }

        /// <summary>
        /// Lifts the tool clear of the work.
        /// </summary>
        public string CreateEndingGcode()
        {
            return "G0 Z" + F(ZUPCLEAR + zOffset) + " ;lift clear of the work\n";
        }

        /// <summary>
        /// The moves as G-code, each point taken through the matrix: a move that does not start
        /// where the last ended lifts to ZUPCLEAR, travels, and goes down to ZDOWN above the
        /// move's own height before it feeds along.
        /// </summary>
        public string CreateGCodeFromLines(List<BeginEndMove3D> lines, Matrix4 matrix)
        {
            StringBuilder sb = new StringBuilder();
            Vector3 last = new Vector3(float.NaN);
            string feed = " F" + FEEDRATE;
            foreach (BeginEndMove3D line in lines)
            {
                Vector3 s = Vector3.TransformPosition(line.start.ToVector3(), matrix);
                Vector3 e = Vector3.TransformPosition(line.end.ToVector3(), matrix);
                if (float.IsNaN(last.X) || (s - last).Length > 0.001f)
                {
                    sb.Append("G0 Z" + F(ZUPCLEAR + zOffset) + "\n");
                    sb.Append("G0 X" + F(s.X) + " Y" + F(s.Y) + "\n");
                    sb.Append("G1 Z" + F(s.Z + ZDOWN) + feed + "\n");
                }
                sb.Append("G1 X" + F(e.X) + " Y" + F(e.Y) + " Z" + F(e.Z + ZDOWN) + feed + "\n");
                last = e;
            }
            if (lines.Count > 0) sb.Append("G0 Z" + F(ZUPCLEAR + zOffset) + "\n");
            return sb.ToString();
        }

        /// <summary>
        /// G-code for point pairs (the start and end of each move, in bed millimetres), in the
        /// way of CreateGCodeFromLines. With GenVectorDriveValues each feed move also sets the
        /// 4th axis (A) to the move's direction in degrees, for a tool that must face its path.
        /// </summary>
        public string CreateGCodeFromPathPoints(bool GenVectorDriveValues, PointF[] points)
        {
            StringBuilder sb = new StringBuilder();
            PointF last = new PointF(float.NaN, float.NaN);
            string feed = " F" + FEEDRATE;
            for (int i = 0; i + 1 < points.Length; i += 2)
            {
                PointF s = points[i], e = points[i + 1];
                if (float.IsNaN(last.X) || Math.Abs(s.X - last.X) > 0.001f || Math.Abs(s.Y - last.Y) > 0.001f)
                {
                    sb.Append("G0 Z" + F(ZUPCLEAR + zOffset) + "\n");
                    sb.Append("G0 X" + F(s.X) + " Y" + F(s.Y) + "\n");
                    sb.Append("G1 Z" + F(ZDOWN + zOffset) + feed + "\n");
                }
                string a = GenVectorDriveValues ? " A" + F((float)(Math.Atan2(e.Y - s.Y, e.X - s.X) * 180 / Math.PI)) : "";
                sb.Append("G1 X" + F(e.X) + " Y" + F(e.Y) + a + feed + "\n");
                last = e;
            }
            if (points.Length > 1) sb.Append("G0 Z" + F(ZUPCLEAR + zOffset) + "\n");
            return sb.ToString();
        }

        /// <summary>
        /// Orders the runs of connected moves of Moves3D so that each run starts at the end of
        /// the run before it, or as near to it as there is; a run whose end is nearer is turned
        /// round. The first run stays first.
        /// </summary>
        public void sortMovesbyNearestNeighbor()
        {
            List<List<BeginEndMove3D>> runs = new List<List<BeginEndMove3D>>();
            foreach (BeginEndMove3D move in Moves3D)
            {
                List<BeginEndMove3D> run = runs.Count > 0 ? runs[runs.Count - 1] : null;
                if (run != null && run[run.Count - 1].end.IsEqual(move.start)) run.Add(move);
                else runs.Add(new List<BeginEndMove3D> { move });
            }
            if (runs.Count < 2) return;
            List<BeginEndMove3D> sorted = new List<BeginEndMove3D>(runs[0]);
            runs.RemoveAt(0);
            while (runs.Count > 0)
            {
                Point3D end = sorted[sorted.Count - 1].end;
                int best = 0;
                bool reverse = false;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < runs.Count; i++)
                {
                    double toStart = Point3D.Distance2D(end, runs[i][0].start);
                    double toEnd = Point3D.Distance2D(end, runs[i][runs[i].Count - 1].end);
                    if (toStart < bestDistance) { bestDistance = toStart; best = i; reverse = false; }
                    if (toEnd < bestDistance) { bestDistance = toEnd; best = i; reverse = true; }
                }
                List<BeginEndMove3D> next = runs[best];
                runs.RemoveAt(best);
                if (reverse)
                {
                    next.Reverse();
                    next = next.ConvertAll(m => m.Invert());
                }
                sorted.AddRange(next);
            }
            Moves3D.Clear();
            Moves3D.AddRange(sorted);
        }

        /// <summary>
        /// Takes the editor's lines, after its text was replaced, as the object's G-code and
        /// rebuilds the preview.
        /// </summary>
        public void CreateGCodeShortlistFromGCodeText(string text)
        {
            MyGcodeList = GcodeEditor.gcodeBytesList;
            UpdateVisualGcode(false);
        }

        /// <summary>
        /// Writes every line of the editor; returns the number of lines.
        /// </summary>
        public int WriteGcodeFromGcodeEditor(StreamWriter streamWriter)
        {
            foreach (byte[] line in GcodeEditor.gcodeBytesList)
                streamWriter.WriteLine(Encoding.ASCII.GetString(line));
            return GcodeEditor.gcodeBytesList.Count;
        }

        /// <summary>
        /// Writes the lines of one layer (all lines for layer 0 of an object without layers);
        /// returns the number of lines. HeadNumberForSimulation becomes the last head the
        /// written lines select, starting from headNumber.
        /// </summary>
        public int WriteGcodeFromGcodeEditorOnlyLayer(StreamWriter streamWriter, int layer, int headNumber)
        {
            HeadNumberForSimulation = headNumber;
            List<byte[]> lines = GcodeEditor.gcodeBytesList;
            int start, end;
            if (ListLayerInfos.Count == 0)
            {
                if (layer != 0) return 0;
                start = 0;
                end = lines.Count - 1;
            }
            else
            {
                if (layer < 0 || layer >= ListLayerInfos.Count) return 0;
                start = ListLayerInfos[layer].StartLine;
                end = ListLayerInfos[layer].EndLine;
            }
            int written = 0;
            for (int i = start; i <= end && i < lines.Count; i++)
            {
                string text = Encoding.ASCII.GetString(lines[i]);
                if (text.StartsWith("T"))
                {
                    GCodeShort gs = new GCodeShort(lines[i]);
                    if (gs.hasHeadNumber) HeadNumberForSimulation = gs.tool;
                }
                streamWriter.WriteLine(text);
                written++;
            }
            return written;
        }

        /// <summary>
        /// The marks a layer starts with: its announcement, the new-layer actions and its step.
        /// </summary>
        public static void InsertLayerStartMark(StreamWriter streamWriter, int layer, float layerStep)
        {
            streamWriter.WriteLine(";announce new layer " + layer);
            streamWriter.WriteLine("M790 ;execute any new layer actions");
            streamWriter.WriteLine("M756 S" + F(layerStep) + " ;layer height");
        }
        #endregion

        #region path geometry
        /// <summary>
        /// The figures of the path as point lists, curves flattened; closed tells which figures
        /// are closed.
        /// </summary>
        static List<PointF[]> Figures(GraphicsPath path, List<bool> closed)
        {
            List<PointF[]> figures = new List<PointF[]>();
            if (path.PointCount == 0) return figures;
            GraphicsPath flat = (GraphicsPath)path.Clone();
            flat.Flatten(null, 0.05f);
            if (flat.PointCount == 0) return figures;
            PointF[] pts = flat.PathPoints;
            byte[] types = flat.PathTypes;
            int begin = 0;
            for (int i = 1; i <= pts.Length; i++)
            {
                if (i == pts.Length || (types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
                {
                    PointF[] figure = new PointF[i - begin];
                    Array.Copy(pts, begin, figure, 0, figure.Length);
                    figures.Add(figure);
                    closed.Add((types[i - 1] & (byte)PathPointType.CloseSubpath) != 0);
                    begin = i;
                }
            }
            return figures;
        }

        /// <summary>
        /// Adds one move per segment of the path's figures, at height z; a closed figure also gets
        /// the move back to its first point.
        /// </summary>
        public static void GenerateLinesFromPath(GraphicsPath path, List<BeginEndMove3D> lines, float z = 0)
        {
            List<bool> closed = new List<bool>();
            List<PointF[]> figures = Figures(path, closed);
            for (int f = 0; f < figures.Count; f++)
                AddPolyline(lines, figures[f], closed[f], z);
        }

        static void AddPolyline(List<BeginEndMove3D> lines, IList<PointF> points, bool closed, float z)
        {
            int count = points.Count;
            for (int i = 0; i + 1 < count + (closed ? 1 : 0); i++)
            {
                PointF a = points[i], b = points[(i + 1) % count];
                if (a == b) continue;
                BeginEndMove3D move = new BeginEndMove3D();
                move.start = new Point3D(a.X, a.Y, z);
                move.end = new Point3D(b.X, b.Y, z);
                lines.Add(move);
            }
        }

        /// <summary>
        /// Signed area of a polygon: positive when it runs counter-clockwise (Y up).
        /// </summary>
        public static double SignedArea(IList<PointF> polygon)
        {
            double area = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                PointF a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                area += (double)a.X * b.Y - (double)b.X * a.Y;
            }
            return area / 2;
        }

        /// <summary>
        /// The polygon moved by distance along its outward normals (inward when negative), with
        /// mitred corners limited to three times the distance.
        /// </summary>
        public static PointF[] OffsetPolygon(IList<PointF> polygon, float distance)
        {
            int n = polygon.Count;
            double orientation = SignedArea(polygon) >= 0 ? 1 : -1;
            PointF[] result = new PointF[n];
            for (int i = 0; i < n; i++)
            {
                PointF prev = polygon[(i + n - 1) % n], cur = polygon[i], next = polygon[(i + 1) % n];
                Vector2 n1 = OutwardNormal(prev, cur, orientation), n2 = OutwardNormal(cur, next, orientation);
                Vector2 bisector = n1 + n2;
                if (bisector.LengthSquared < 1e-12f) bisector = n1;
                bisector.Normalize();
                float cos = Vector2.Dot(bisector, n1);
                float miter = cos > 1e-3f ? distance / cos : distance;
                if (Math.Abs(miter) > 3 * Math.Abs(distance)) miter = 3 * distance;
                result[i] = new PointF(cur.X + bisector.X * miter, cur.Y + bisector.Y * miter);
            }
            return result;
        }

        static Vector2 OutwardNormal(PointF a, PointF b, double orientation)
        {
            Vector2 d = new Vector2(b.X - a.X, b.Y - a.Y);
            if (d.LengthSquared < 1e-12f) return Vector2.Zero;
            d.Normalize();
            return orientation > 0 ? new Vector2(d.Y, -d.X) : new Vector2(-d.Y, d.X);
        }

        /// <summary>
        /// Offset passes around each closed figure of the path, lineSpace apart: inside it
        /// (Inset), outside it (Outset) or centred on it (Midset), lineNum of them; with fill, an
        /// inset goes on until the figure is filled. Each pass is one closed list of moves.
        /// </summary>
        public static void GenerateOffsetLinesFromPath(GraphicsPath path, List<List<BeginEndMove3D>> offsetLines, float lineNum, float lineSpace, ProfileOptionType option, bool fill, float z = 0)
        {
            if (lineSpace == 0) return;
            float space = Math.Abs(lineSpace);
            List<bool> closed = new List<bool>();
            List<PointF[]> figures = Figures(path, closed);
            int passes = Math.Max(0, (int)Math.Round(lineNum));
            for (int f = 0; f < figures.Count; f++)
            {
                PointF[] figure = figures[f];
                if (!closed[f] || figure.Length < 3) continue;
                double area = SignedArea(figure);
                if (Math.Abs(area) < 1e-9) continue;
                List<float> distances = new List<float>();
                if (option == ProfileOptionType.Inset && fill)
                {
                    for (int k = 1; k < 10000; k++) distances.Add(-k * space);
                }
                else
                {
                    for (int k = 1; k <= passes; k++)
                    {
                        if (option == ProfileOptionType.Inset) distances.Add(-k * space);
                        else if (option == ProfileOptionType.Outset) distances.Add(k * space);
                        else distances.Add((k - (passes + 1) / 2f) * space);
                    }
                }
                foreach (float d in distances)
                {
                    PointF[] pass = OffsetPolygon(figure, d);
                    double passArea = SignedArea(pass);
                    if (d < 0 && (Math.Sign(passArea) != Math.Sign(area) || Math.Abs(passArea) < space * space / 4)) break;
                    List<BeginEndMove3D> lines = new List<BeginEndMove3D>();
                    AddPolyline(lines, pass, true, z);
                    offsetLines.Add(lines);
                }
            }
        }

        /// <summary>
        /// Makes each closed loop of moves run clockwise (CW) or counter-clockwise (CCW), starting
        /// startPosition percent along it, and adds the start point and a direction arrow of each
        /// chain of moves to the two lists.
        /// </summary>
        public static void InvertDirectionLines(List<BeginEndMove3D> lines, List<Point3D> startPoints, List<BeginEndMove3D> arrowLines, DirectionType direction, int startPosition)
        {
            List<List<BeginEndMove3D>> chains = new List<List<BeginEndMove3D>>();
            foreach (BeginEndMove3D line in lines)
            {
                List<BeginEndMove3D> chain = chains.Count > 0 ? chains[chains.Count - 1] : null;
                if (chain != null && chain[chain.Count - 1].end.IsEqual(line.start)) chain.Add(line);
                else chains.Add(new List<BeginEndMove3D> { line });
            }
            lines.Clear();
            foreach (List<BeginEndMove3D> chain in chains)
            {
                List<BeginEndMove3D> result = chain;
                if (chain[0].start.IsEqual(chain[chain.Count - 1].end) && chain.Count > 2)
                {
                    List<PointF> polygon = chain.ConvertAll(m => m.start.ToPointF());
                    bool counterClockwise = SignedArea(polygon) > 0;
                    if (counterClockwise != (direction == DirectionType.CCW))
                    {
                        result = new List<BeginEndMove3D>();
                        for (int i = chain.Count - 1; i >= 0; i--) result.Add(chain[i].Invert());
                    }
                    int shift = Math.Max(0, Math.Min(100, startPosition)) * result.Count / 100 % result.Count;
                    if (shift > 0)
                        result = result.Skip(shift).Concat(result.Take(shift)).ToList();
                }
                lines.AddRange(result);
                BeginEndMove3D first = result[0];
                startPoints.Add(new Point3D(first.start));
                arrowLines.AddRange(Arrow(first));
            }
        }

        /// <summary>
        /// A shaft along the start of the move and two barbs at its head.
        /// </summary>
        static List<BeginEndMove3D> Arrow(BeginEndMove3D move)
        {
            List<BeginEndMove3D> arrow = new List<BeginEndMove3D>();
            Vector3 s = move.start.ToVector3(), d = move.end.ToVector3() - s;
            float length = d.Length;
            if (length < 1e-6f) return arrow;
            d /= length;
            float shaft = Math.Min(length, 3f);
            Vector3 tip = s + d * shaft;
            Vector3 side = new Vector3(-d.Y, d.X, 0);
            arrow.Add(new BeginEndMove3D { start = new Point3D(s), end = new Point3D(tip) });
            arrow.Add(new BeginEndMove3D { start = new Point3D(tip), end = new Point3D(tip - d * shaft * 0.4f + side * shaft * 0.25f) });
            arrow.Add(new BeginEndMove3D { start = new Point3D(tip), end = new Point3D(tip - d * shaft * 0.4f - side * shaft * 0.25f) });
            return arrow;
        }

        /// <summary>
        /// Puts the object's outline and its offset passes in the given direction, collecting
        /// their start points and arrows.
        /// </summary>
        public void SetDirectionOffsetMoves(DirectionType direction)
        {
            OffsetStartPoints.Clear();
            OffsetArrowLines.Clear();
            InvertDirectionLines(Moves3D, OffsetStartPoints, OffsetArrowLines, direction, ProfileStartPosition);
            foreach (List<BeginEndMove3D> lines in OffsetElements)
                InvertDirectionLines(lines, OffsetStartPoints, OffsetArrowLines, direction, ProfileStartPosition);
        }
        #endregion
    }
}
