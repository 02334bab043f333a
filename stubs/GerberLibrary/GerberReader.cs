// Part of the replacement for the outside library GerberLibrary: the RS-274X reader behind
// PolyLineSet.LoadGerberFileFromStream, and the outline geometry it shares with the Excellon
// reader. Handled: %FS, %MO, %ADD with C, R and O apertures, D01/D02/D03, Dnn, G01/G02/G03 (arcs
// as short segments, G74/G75), G36/G37 regions, G70/G71, G90/G91. Other apertures (macros,
// polygons) are not drawn; other commands are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GerberLibrary.Core.Primitives;

namespace GerberLibrary
{
    internal sealed class GerberReader
    {
        sealed class Aperture
        {
            public char Shape;  // 'C', 'R', 'O', or '?' for a kind that is not drawn
            public double W, H;
        }

        readonly bool outlineLayer, log, joinPieces;
        readonly List<List<PointD>> shapes = new List<List<PointD>>();
        readonly List<List<PointD>> pieces = new List<List<PointD>>();
        readonly Dictionary<int, Aperture> apertures = new Dictionary<int, Aperture>();
        Aperture aperture;
        int xInt = 2, xDec = 4, yInt = 2, yDec = 4;
        bool trailingOmitted, incremental, multiQuadrant = true, region;
        double unit = 1.0;
        double x, y;
        int interpolation = 1, lastOperation = 2;
        List<PointD> contour = new List<PointD>();

        public GerberReader(bool outlineLayer, bool log, bool joinPieces)
        {
            this.outlineLayer = outlineLayer;
            this.log = log;
            this.joinPieces = joinPieces;
        }

        public List<List<PointD>> Read(TextReader reader)
        {
            string text = reader.ReadToEnd();
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                    continue;
                }
                if (text[i] == '%')
                {
                    int end = text.IndexOf('%', i + 1);
                    if (end < 0) end = text.Length;
                    foreach (string command in text.Substring(i + 1, end - i - 1).Split('*'))
                        Parameter(Regex.Replace(command, @"\s", ""));
                    i = end + 1;
                }
                else
                {
                    int end = text.IndexOfAny(new[] { '*', '%' }, i);
                    if (end < 0) end = text.Length;
                    Word(Regex.Replace(text.Substring(i, end - i), @"\s", ""));
                    i = text.Length > end && text[end] == '*' ? end + 1 : end;
                }
            }
            CloseContour();
            if (joinPieces) shapes.AddRange(Outlines.Join(pieces));
            else shapes.AddRange(pieces);
            return shapes;
        }

        void Skip(string what)
        {
            if (log) Console.WriteLine("Gerber: skipped {0}", what);
        }

        void Parameter(string command)
        {
            if (command.Length == 0) return;
            Match m;
            if ((m = Regex.Match(command, @"^FS([LT]?)([AI]?)X(\d)(\d)Y(\d)(\d)")).Success)
            {
                trailingOmitted = m.Groups[1].Value == "T";
                incremental = m.Groups[2].Value == "I";
                xInt = int.Parse(m.Groups[3].Value);
                xDec = int.Parse(m.Groups[4].Value);
                yInt = int.Parse(m.Groups[5].Value);
                yDec = int.Parse(m.Groups[6].Value);
            }
            else if (command == "MOIN") unit = 25.4;
            else if (command == "MOMM") unit = 1.0;
            else if ((m = Regex.Match(command, @"^ADD(\d+)([^,]+),?(.*)$")).Success)
            {
                string[] p = m.Groups[3].Value.Split(new[] { 'X' }, StringSplitOptions.RemoveEmptyEntries);
                Aperture a = new Aperture { Shape = '?' };
                string kind = m.Groups[2].Value;
                // Macro apertures (%AM) and polygon apertures (P) get the '?' shape here, so their
                // flashes and the corners of their draws are left out, while GerberLibrary itself
                // builds outlines for both kinds.
                if ((kind == "C" && p.Length >= 1) || ((kind == "R" || kind == "O") && p.Length >= 2))
                {
                    a.Shape = kind[0];
                    a.W = Number(p[0]) * unit;
                    a.H = kind == "C" ? a.W : Number(p[1]) * unit;
                }
                else Skip("aperture " + command);
                apertures[int.Parse(m.Groups[1].Value)] = a;
            }
            else Skip(command);
        }

        void Word(string word)
        {
            if (word.Length == 0 || word.StartsWith("G04", StringComparison.Ordinal) || word.StartsWith("M0", StringComparison.Ordinal)) return;
            string xs = null, ys = null, iS = null, js = null;
            int operation = 0;
            foreach (Match m in Regex.Matches(word, @"([A-Z])([+-]?[\d.]+)"))
            {
                string v = m.Groups[2].Value;
                switch (m.Groups[1].Value)
                {
                    case "G": Mode((int)Number(v)); break;
                    case "X": xs = v; break;
                    case "Y": ys = v; break;
                    case "I": iS = v; break;
                    case "J": js = v; break;
                    case "D":
                        int d = (int)Number(v);
                        if (d >= 10)
                        {
                            if (!apertures.TryGetValue(d, out aperture)) Skip("undefined aperture D" + d);
                        }
                        else operation = d;
                        break;
                    default: Skip(word); break;
                }
            }
            if (operation != 0) lastOperation = operation;
            else if (xs == null && ys == null) return;

            double nx = xs == null ? x : Coordinate(xs, xInt, xDec) + (incremental ? x : 0);
            double ny = ys == null ? y : Coordinate(ys, yInt, yDec) + (incremental ? y : 0);
            double ci = iS == null ? 0 : Coordinate(iS, xInt, xDec);
            double cj = js == null ? 0 : Coordinate(js, yInt, yDec);
            switch (lastOperation)
            {
                case 1: Draw(nx, ny, ci, cj); break;
                case 2: CloseContour(); break;
                case 3: Flash(nx, ny); break;
            }
            x = nx;
            y = ny;
        }

        void Mode(int g)
        {
            switch (g)
            {
                case 1: case 2: case 3: interpolation = g; break;
                case 36: region = true; contour = new List<PointD>(); break;
                case 37: CloseContour(); region = false; break;
                case 74: multiQuadrant = false; break;
                case 75: multiQuadrant = true; break;
                case 70: unit = 25.4; break;
                case 71: unit = 1.0; break;
                case 90: incremental = false; break;
                case 91: incremental = true; break;
            }
        }

        void Draw(double nx, double ny, double ci, double cj)
        {
            PointD from = new PointD(x, y), to = new PointD(nx, ny);
            List<PointD> path = interpolation == 1
                ? new List<PointD> { from, to }
                : Outlines.Arc(from, to, ci, cj, interpolation == 2, multiQuadrant);
            if (region)
            {
                if (contour.Count == 0) contour.Add(from);
                contour.AddRange(path.GetRange(1, path.Count - 1));
            }
            else if (outlineLayer) pieces.Add(path);
            else if (interpolation == 1)
            {
                List<PointD> both = PadOutline(from);
                both.AddRange(PadOutline(to));
                shapes.Add(Outlines.Hull(both));
            }
            else shapes.Add(Outlines.Stroke(path, aperture == null ? 0 : Math.Min(aperture.W, aperture.H) / 2));
        }

        void Flash(double nx, double ny)
        {
            if (region || aperture == null || aperture.Shape == '?') return;
            shapes.Add(Outlines.Hull(PadOutline(new PointD(nx, ny))));
        }

        /// <summary>The corners of the current aperture placed at p; just p when it is not drawn.</summary>
        List<PointD> PadOutline(PointD p)
        {
            if (aperture == null || aperture.Shape == '?') return new List<PointD> { p };
            double w = aperture.W / 2, h = aperture.H / 2;
            if (aperture.Shape == 'R')
                return new List<PointD>
                {
                    new PointD(p.X - w, p.Y - h), new PointD(p.X + w, p.Y - h),
                    new PointD(p.X + w, p.Y + h), new PointD(p.X - w, p.Y + h)
                };
            // C, and O as the hull of two circles at the ends of its long axis.
            double r = Math.Min(w, h);
            List<PointD> points = Outlines.Circle(new PointD(p.X - (w - r), p.Y - (h - r)), r);
            points.AddRange(Outlines.Circle(new PointD(p.X + (w - r), p.Y + (h - r)), r));
            return points;
        }

        void CloseContour()
        {
            if (contour.Count >= 3) shapes.Add(Outlines.Close(contour));
            contour = new List<PointD>();
        }

        double Coordinate(string s, int intDigits, int decDigits)
        {
            return Outlines.Coordinate(s, intDigits, decDigits, trailingOmitted) * unit;
        }

        static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Outline geometry for the Gerber and Excellon readers.</summary>
    internal static class Outlines
    {
        const double Same = 1e-4;

        /// <summary>
        /// A coordinate without a decimal point has decDigits implied decimals; with
        /// trailingOmitted its dropped trailing zeros are put back first.
        /// </summary>
        public static double Coordinate(string s, int intDigits, int decDigits, bool trailingOmitted)
        {
            if (s.Contains(".")) return double.Parse(s, CultureInfo.InvariantCulture);
            bool negative = s.StartsWith("-", StringComparison.Ordinal);
            string digits = s.TrimStart('+', '-');
            if (trailingOmitted) digits = digits.PadRight(intDigits + decDigits, '0');
            double v = long.Parse(digits, CultureInfo.InvariantCulture) / Math.Pow(10, decDigits);
            return negative ? -v : v;
        }

        public static List<PointD> Circle(PointD c, double r)
        {
            List<PointD> points = new List<PointD>();
            for (int k = 0; k < 32; k++)
            {
                double a = k * Math.PI / 16;
                points.Add(new PointD(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a)));
            }
            return points;
        }

        public static List<PointD> Close(List<PointD> points)
        {
            List<PointD> closed = new List<PointD>(points);
            if (closed.Count > 1 && !Meet(closed[0], closed[closed.Count - 1])) closed.Add(closed[0]);
            return closed;
        }

        static bool Meet(PointD a, PointD b)
        {
            return Math.Abs(a.X - b.X) < Same && Math.Abs(a.Y - b.Y) < Same;
        }

        static double Cross(PointD o, PointD a, PointD b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        /// <summary>The closed convex hull, counter-clockwise.</summary>
        public static List<PointD> Hull(List<PointD> points)
        {
            points.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            List<PointD> hull = new List<PointD>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (PointD p in points)
                {
                    while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
                points.Reverse();
            }
            if (hull.Count == 0) hull.Add(points[0]);
            return Close(hull);
        }

        /// <summary>
        /// The arc from a to b about the centre a + (i, j), clockwise or not, as points about 5.6
        /// degrees apart. In single-quadrant mode i and j have no sign; the centre that gives a
        /// quarter turn at most with equal radii at both ends is taken.
        /// </summary>
        public static List<PointD> Arc(PointD a, PointD b, double i, double j, bool clockwise, bool multiQuadrant)
        {
            PointD c = new PointD(a.X + i, a.Y + j);
            if (!multiQuadrant)
            {
                double best = double.MaxValue;
                foreach (int si in new[] { -1, 1 })
                    foreach (int sj in new[] { -1, 1 })
                    {
                        PointD t = new PointD(a.X + si * Math.Abs(i), a.Y + sj * Math.Abs(j));
                        double score = Math.Abs(Distance(a, t) - Distance(b, t)) + (Sweep(a, b, t, clockwise, false) > Math.PI / 2 + 1e-6 ? 1e9 : 0);
                        if (score < best)
                        {
                            best = score;
                            c = t;
                        }
                    }
            }
            double r = Distance(a, c), a0 = Math.Atan2(a.Y - c.Y, a.X - c.X);
            double sweep = Sweep(a, b, c, clockwise, multiQuadrant);
            int n = Math.Max(1, (int)Math.Ceiling(sweep / (Math.PI / 32)));
            List<PointD> points = new List<PointD>();
            for (int k = 0; k < n; k++)
            {
                double angle = a0 + (clockwise ? -1 : 1) * sweep * k / n;
                points.Add(new PointD(c.X + r * Math.Cos(angle), c.Y + r * Math.Sin(angle)));
            }
            points.Add(b);
            return points;
        }

        static double Distance(PointD a, PointD b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        /// <summary>The turn from a to b about c; a full turn when they meet in multi-quadrant mode.</summary>
        static double Sweep(PointD a, PointD b, PointD c, bool clockwise, bool multiQuadrant)
        {
            if (Meet(a, b)) return multiQuadrant ? 2 * Math.PI : 0;
            double d = Math.Atan2(b.Y - c.Y, b.X - c.X) - Math.Atan2(a.Y - c.Y, a.X - c.X);
            if (clockwise) d = -d;
            while (d <= 0) d += 2 * Math.PI;
            while (d > 2 * Math.PI) d -= 2 * Math.PI;
            return d;
        }

        /// <summary>The closed outline of a path drawn with a round pen of radius r.</summary>
        public static List<PointD> Stroke(List<PointD> path, double r)
        {
            List<PointD> left = new List<PointD>(), right = new List<PointD>();
            List<double> normals = new List<double>();
            for (int k = 0; k < path.Count; k++)
            {
                PointD p = path[Math.Max(k - 1, 0)], q = path[Math.Min(k + 1, path.Count - 1)];
                double n = Math.Atan2(q.Y - p.Y, q.X - p.X) + Math.PI / 2;
                normals.Add(n);
                left.Add(new PointD(path[k].X + r * Math.Cos(n), path[k].Y + r * Math.Sin(n)));
                right.Add(new PointD(path[k].X - r * Math.Cos(n), path[k].Y - r * Math.Sin(n)));
            }
            List<PointD> outline = new List<PointD>(left);
            Cap(outline, path[path.Count - 1], r, normals[normals.Count - 1]);
            right.Reverse();
            outline.AddRange(right);
            Cap(outline, path[0], r, normals[0] + Math.PI);
            return Close(outline);
        }

        /// <summary>The half circle about c from the side at angle 'from', turning clockwise.</summary>
        static void Cap(List<PointD> outline, PointD c, double r, double from)
        {
            for (int k = 1; k < 16; k++)
            {
                double a = from - Math.PI * k / 16;
                outline.Add(new PointD(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a)));
            }
        }

        /// <summary>Joins paths whose ends meet into longer ones; a path that comes back to its start is closed.</summary>
        public static List<List<PointD>> Join(List<List<PointD>> paths)
        {
            List<List<PointD>> rest = new List<List<PointD>>(paths), joined = new List<List<PointD>>();
            while (rest.Count > 0)
            {
                List<PointD> chain = new List<PointD>(rest[0]);
                rest.RemoveAt(0);
                bool grown = true;
                while (grown && !Meet(chain[0], chain[chain.Count - 1]))
                {
                    grown = false;
                    for (int k = 0; k < rest.Count && !grown; k++)
                    {
                        List<PointD> p = new List<PointD>(rest[k]);
                        if (Meet(chain[chain.Count - 1], p[p.Count - 1]) || Meet(chain[0], p[0])) p.Reverse();
                        if (Meet(chain[chain.Count - 1], p[0])) chain.AddRange(p.GetRange(1, p.Count - 1));
                        else if (Meet(chain[0], p[p.Count - 1])) chain.InsertRange(0, p.GetRange(0, p.Count - 1));
                        else continue;
                        rest.RemoveAt(k);
                        grown = true;
                    }
                }
                if (chain.Count > 2 && Meet(chain[0], chain[chain.Count - 1])) chain[chain.Count - 1] = chain[0];
                joined.Add(chain);
            }
            return joined;
        }
    }
}
