// Replaces the program's own built-in slicer (HyrelSilcer.HyrelSlicer), which no file held: it
// slices an STL mesh into layers for ProjectComposer.RecipesAndSliceExport.cs and writes them as G-code perimeters,
// one SVG, a sequence of SVG files or a sequence of layer images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using OpenTK;
using Repetrel;

namespace HyrelSilcer
{
    /// <summary>
    /// Slicer cuts the mesh of an StlObject with one horizontal plane through the middle of each
    /// layer and joins the cut segments into closed contours. A contour keeps the solid on its
    /// left, as the triangles' normals tell: outlines run counter-clockwise seen from above,
    /// holes clockwise. Layer i (from 0) is printed at Z = (i + 1) * layer height above the
    /// mesh's lowest point; X and Y stay the mesh's own. The exports report to progressInfo and
    /// set its Finished when they end; the SliceAndExport ones slice again first only when their
    /// parameters ask for another layer height.
    /// </summary>
    public class HyrelSlicer
    {
        public ProgressInfo progressInfo = new ProgressInfo();

        private readonly SliceParam sliceParam;
        private StlObject mesh;
        private float layerHeight;
        private readonly List<List<PointF[]>> layers = new List<List<PointF[]>>();

        public HyrelSlicer() : this(new SliceParam())
        {
        }

        public HyrelSlicer(SliceParam param)
        {
            sliceParam = param ?? new SliceParam();
        }

        /// <summary>
        /// Slices at the layer height of the slice parameters.
        /// </summary>
        public void Slicer(StlObject stl)
        {
            Slicer(stl, sliceParam.layer_height);
        }

        /// <summary>
        /// Makes height / layerHeight layers, the last one rounded up.
        /// </summary>
        public void Slicer(StlObject stl, float layerHeight)
        {
            mesh = stl;
            this.layerHeight = layerHeight;
            layers.Clear();
            if (stl == null || stl.TriangleCount == 0 || layerHeight <= 0) return;
            int count = (int)Math.Ceiling(stl.Height / layerHeight - 1e-4);
            Report("Slicing", count);
            for (int i = 0; i < count; i++)
            {
                layers.Add(Cut(stl.Min.Z + (i + 0.5f) * layerHeight));
                progressInfo.Value = i + 1;
            }
        }

        /// <summary>
        /// Writes each contour as perimeters (from the slice parameters) inset by half a nozzle
        /// width, then by a whole width each, in the program's layer dialect. False when nothing
        /// is sliced or the file cannot be written.
        /// </summary>
        public bool ExportGcode(string fileName)
        {
            try
            {
                if (layers.Count == 0) return false;
                Report("Writing G-code", layers.Count);
                float width = sliceParam.nozzle_diameter;
                double radius = sliceParam.filament_diameter / 2;
                double filamentPerMm = width * layerHeight / (Math.PI * radius * radius);
                string travel = " F" + F(sliceParam.travel_speed * 60);
                string print = " F" + F(sliceParam.perimeter_speed * 60);
                using (var writer = new StreamWriter(fileName))
                {
                    writer.WriteLine("; " + layers.Count + " layers of " + F(layerHeight) + " mm from " + mesh.TriangleCount + " triangles");
                    writer.WriteLine("G21 ; mm");
                    writer.WriteLine("G90 ; absolute positions");
                    writer.WriteLine("M82 ; absolute extrusion");
                    if (sliceParam.temperature > 0) writer.WriteLine("M109 S" + sliceParam.temperature + " ; heat and wait");
                    writer.WriteLine("G92 E0");
                    double e = 0;
                    for (int i = 0; i < layers.Count; i++)
                    {
                        ActionObject.InsertLayerStartMark(writer, i + 1, layerHeight);
                        writer.WriteLine("G0 Z" + F((i + 1) * layerHeight) + travel);
                        foreach (PointF[] contour in layers[i])
                            for (int k = 0; k < sliceParam.perimeters; k++)
                            {
                                PointF[] ring = Inset(contour, (k + 0.5f) * width);
                                if (ring == null) break;
                                writer.WriteLine("G0 X" + F(ring[0].X) + " Y" + F(ring[0].Y) + travel);
                                for (int j = 1; j <= ring.Length; j++)
                                {
                                    PointF from = ring[j - 1], to = ring[j % ring.Length];
                                    e += filamentPerMm * Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y));
                                    writer.WriteLine("G1 X" + F(to.X) + " Y" + F(to.Y) + " E" + e.ToString("0.#####", CultureInfo.InvariantCulture) + (j == 1 ? print : ""));
                                }
                            }
                        progressInfo.Value = i + 1;
                    }
                    if (sliceParam.temperature > 0) writer.WriteLine("M104 S0 ; heater off");
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                progressInfo.Finished = true;
            }
        }

        /// <summary>
        /// One SVG in mm, the mesh's corner at its origin, with one group (id "layer0" ...) of
        /// filled contours per layer.
        /// </summary>
        public void SliceAndExportSVG(string fileName, SLASliceParam param)
        {
            try
            {
                Prepare(param);
                Report("Writing SVG", layers.Count);
                var svg = new StringBuilder(SvgHeader());
                for (int i = 0; i < layers.Count; i++)
                {
                    svg.Append("<g id=\"layer" + i + "\">" + SvgPath(layers[i]) + "</g>\n");
                    progressInfo.Value = i + 1;
                }
                File.WriteAllText(fileName, svg.Append("</svg>\n").ToString());
            }
            finally
            {
                progressInfo.Finished = true;
            }
        }

        /// <summary>
        /// One SVG per layer, layer0.svg, layer1.svg ..., in folder, which is made if missing.
        /// </summary>
        public void SliceAndExportSequenceSvg(SLASliceParam param, string folder)
        {
            try
            {
                Prepare(param);
                Directory.CreateDirectory(folder);
                Report("Writing SVG layers", layers.Count);
                for (int i = 0; i < layers.Count; i++)
                {
                    File.WriteAllText(Path.Combine(folder, "layer" + i + ".svg"), SvgHeader() + SvgPath(layers[i]) + "\n</svg>\n");
                    progressInfo.Value = i + 1;
                }
            }
            finally
            {
                progressInfo.Finished = true;
            }
        }

        /// <summary>
        /// One image per layer, prefix0.extension ..., in folder, made if missing: the display of
        /// the parameters, black, with the layer's solid white and the mesh centred. The extension
        /// "bmp" or "jpg" picks that format, any other gives PNG.
        /// </summary>
        public void SliceAndExportSequenceImage(SLASliceParam param, string folder, string prefix, string extension)
        {
            try
            {
                Prepare(param);
                Directory.CreateDirectory(folder);
                Report("Writing layer images", layers.Count);
                int width = param.display_pixels_x, height = param.display_pixels_y;
                float pixelX = param.display_width / width, pixelY = param.display_height / height;
                float centreX = (mesh.Min.X + mesh.Max.X) / 2, centreY = (mesh.Min.Y + mesh.Max.Y) / 2;
                string ext = extension.ToLowerInvariant();
                ImageFormat format = ext == "bmp" ? ImageFormat.Bmp : ext == "jpg" ? ImageFormat.Jpeg : ImageFormat.Png;
                for (int i = 0; i < layers.Count; i++)
                {
                    using (var bitmap = new Bitmap(width, height))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    using (var path = new GraphicsPath(FillMode.Alternate))
                    {
                        g.Clear(Color.Black);
                        foreach (PointF[] contour in layers[i])
                            path.AddPolygon(Array.ConvertAll(contour, p =>
                                new PointF((p.X - centreX) / pixelX + width / 2f, height / 2f - (p.Y - centreY) / pixelY)));
                        g.FillPath(Brushes.White, path);
                        bitmap.Save(Path.Combine(folder, prefix + i + "." + extension), format);
                    }
                    progressInfo.Value = i + 1;
                }
            }
            finally
            {
                progressInfo.Finished = true;
            }
        }

        private void Prepare(SLASliceParam param)
        {
            if (param != null && param.layer_Hegiht > 0 && param.layer_Hegiht != layerHeight)
                Slicer(mesh, param.layer_Hegiht);
        }

        private void Report(string message, int steps)
        {
            progressInfo.Message = message;
            progressInfo.Maximum = Math.Max(1, steps);
            progressInfo.Value = 0;
        }

        private List<PointF[]> Cut(float z)
        {
            var starts = new List<PointF>();
            var ends = new List<PointF>();
            for (int t = 0; t < mesh.TriangleCount; t++)
            {
                var cut = new List<PointF>(2);
                for (int k = 0; k < 3; k++)
                {
                    Vector3 p = mesh.Vertices[3 * t + k], q = mesh.Vertices[3 * t + (k + 1) % 3];
                    if ((p.Z > z) == (q.Z > z)) continue;
                    // From the lower end, so that the two triangles of an edge cut it at the same point.
                    if (p.Z > q.Z) { Vector3 swap = p; p = q; q = swap; }
                    float f = (z - p.Z) / (q.Z - p.Z);
                    cut.Add(new PointF(p.X + f * (q.X - p.X), p.Y + f * (q.Y - p.Y)));
                }
                if (cut.Count != 2) continue;
                Vector3 n = mesh.Normals[t];
                float dx = cut[1].X - cut[0].X, dy = cut[1].Y - cut[0].Y;
                // The normal points to the right of the walking direction, away from the solid.
                bool forward = dy * n.X - dx * n.Y >= 0;
                starts.Add(forward ? cut[0] : cut[1]);
                ends.Add(forward ? cut[1] : cut[0]);
            }
            return Join(starts, ends);
        }

        /// <summary>
        /// Follows segment ends to the next segment's start until the loop closes; open chains
        /// (from a mesh with holes) are dropped.
        /// </summary>
        private static List<PointF[]> Join(List<PointF> starts, List<PointF> ends)
        {
            var byStart = new Dictionary<(long, long), List<int>>();
            for (int i = 0; i < starts.Count; i++)
            {
                List<int> list;
                if (!byStart.TryGetValue(Key(starts[i]), out list)) byStart[Key(starts[i])] = list = new List<int>();
                list.Add(i);
            }
            var used = new bool[starts.Count];
            var contours = new List<PointF[]>();
            for (int first = 0; first < starts.Count; first++)
            {
                if (used[first]) continue;
                var ring = new List<PointF>();
                int at = first;
                while (at >= 0)
                {
                    used[at] = true;
                    ring.Add(starts[at]);
                    var next = Key(ends[at]);
                    if (next.Equals(Key(starts[first])))
                    {
                        PointF[] contour = Simplify(ring);
                        if (contour.Length >= 3) contours.Add(contour);
                        break;
                    }
                    List<int> candidates;
                    int found = byStart.TryGetValue(next, out candidates) ? candidates.FindIndex(c => !used[c]) : -1;
                    at = found < 0 ? -1 : candidates[found];
                }
            }
            return contours;
        }

        private static (long, long) Key(PointF p)
        {
            return ((long)Math.Round(p.X * 10000.0), (long)Math.Round(p.Y * 10000.0));
        }

        /// <summary>
        /// Drops repeated points and points on a straight run.
        /// </summary>
        private static PointF[] Simplify(List<PointF> ring)
        {
            var points = new List<PointF>(ring);
            for (bool removed = true; removed && points.Count >= 3;)
            {
                removed = false;
                for (int k = 0; k < points.Count && points.Count >= 3; k++)
                {
                    PointF a = points[(k + points.Count - 1) % points.Count], b = points[k], c = points[(k + 1) % points.Count];
                    double ux = b.X - a.X, uy = b.Y - a.Y, vx = c.X - b.X, vy = c.Y - b.Y;
                    double lu = Math.Sqrt(ux * ux + uy * uy), lv = Math.Sqrt(vx * vx + vy * vy);
                    if (lu < 1e-4 || lv < 1e-4 || (Math.Abs(ux * vy - uy * vx) < 1e-4 * lu * lv && ux * vx + uy * vy > 0))
                    {
                        points.RemoveAt(k--);
                        removed = true;
                    }
                }
            }
            return points.ToArray();
        }

        /// <summary>
        /// The contour moved by distance to its left, into the solid, with mitred corners; null
        /// when an edge turns round, that is when the inset no longer fits.
        /// </summary>
        private static PointF[] Inset(PointF[] ring, float distance)
        {
            int n = ring.Length;
            var result = new PointF[n];
            for (int k = 0; k < n; k++)
            {
                Vector2 before = Left(ring[(k + n - 1) % n], ring[k]), after = Left(ring[k], ring[(k + 1) % n]);
                Vector2 mitre = before + after;
                mitre = mitre.LengthSquared < 1e-12f ? before : mitre.Normalized();
                float reach = distance / Math.Max(0.25f, Vector2.Dot(mitre, before));
                result[k] = new PointF(ring[k].X + mitre.X * reach, ring[k].Y + mitre.Y * reach);
            }
            for (int k = 0; k < n; k++)
            {
                PointF a = ring[k], b = ring[(k + 1) % n], c = result[k], d = result[(k + 1) % n];
                if ((b.X - a.X) * (d.X - c.X) + (b.Y - a.Y) * (d.Y - c.Y) <= 0) return null;
            }
            return result;
        }

        private static Vector2 Left(PointF from, PointF to)
        {
            var left = new Vector2(from.Y - to.Y, to.X - from.X);
            return left.LengthSquared < 1e-12f ? Vector2.Zero : left.Normalized();
        }

        private string SvgHeader()
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"" + F(mesh.Width)
                + "mm\" height=\"" + F(mesh.Depth) + "mm\" viewBox=\"0 0 " + F(mesh.Width) + " " + F(mesh.Depth) + "\">\n";
        }

        /// <summary>
        /// The contours as one even-odd filled path, y turned downwards as SVG has it.
        /// </summary>
        private string SvgPath(List<PointF[]> contours)
        {
            if (contours.Count == 0) return "";
            var d = new StringBuilder();
            foreach (PointF[] contour in contours)
            {
                for (int k = 0; k < contour.Length; k++)
                    d.Append(k == 0 ? "M" : " L").Append(F(contour[k].X - mesh.Min.X)).Append(' ').Append(F(mesh.Max.Y - contour[k].Y));
                d.Append(" Z ");
            }
            return "<path fill=\"black\" fill-rule=\"evenodd\" d=\"" + d.ToString().TrimEnd() + "\"/>";
        }

        private static string F(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
