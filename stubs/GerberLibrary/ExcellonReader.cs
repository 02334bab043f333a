// Part of the replacement for the outside library GerberLibrary: the Excellon reader behind
// PolyLineSet.LoadExcellonDrillFileFromStream. Handled: METRIC/INCH (with LZ/TZ), M71/M72,
// ;FILE_FORMAT=a:b, tools TnnC<diameter>, tool selection, absolute X/Y hits and G85 slots.
// Routed paths (G00 to G05) are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GerberLibrary.Core.Primitives;

namespace GerberLibrary
{
    internal static class ExcellonReader
    {
        public static List<List<PointD>> Read(TextReader reader, bool log, double drillscaler)
        {
            List<List<PointD>> shapes = new List<List<PointD>>();
            Dictionary<int, double> tools = new Dictionary<int, double>();
            double unit = 25.4, diameter = 0, x = 0, y = 0;
            int intDigits = 2, decDigits = 4;
            bool formatGiven = false, trailingOmitted = false, drilling = true;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim().ToUpperInvariant();
                Match m;
                if (line.Length == 0) continue;
                if (line.StartsWith(";", StringComparison.Ordinal))
                {
                    if ((m = Regex.Match(line, @"FILE_FORMAT\s*=\s*(\d+):(\d+)")).Success)
                    {
                        intDigits = int.Parse(m.Groups[1].Value);
                        decDigits = int.Parse(m.Groups[2].Value);
                        formatGiven = true;
                    }
                }
                else if (line.StartsWith("METRIC", StringComparison.Ordinal) || line.StartsWith("INCH", StringComparison.Ordinal))
                {
                    bool metric = line[0] == 'M';
                    unit = metric ? 1.0 : 25.4;
                    if (!formatGiven)
                    {
                        intDigits = metric ? 3 : 2;
                        decDigits = metric ? 3 : 4;
                    }
                    // LZ: leading zeros are written, so trailing ones are left out.
                    trailingOmitted = line.Contains("LZ");
                }
                else if (line == "M71") unit = 1.0;
                else if (line == "M72") unit = 25.4;
                else if ((m = Regex.Match(line, @"^T(\d+)[^C]*C([\d.]+)")).Success)
                {
                    tools[int.Parse(m.Groups[1].Value)] = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) * unit * drillscaler;
                    diameter = tools[int.Parse(m.Groups[1].Value)];
                }
                else if ((m = Regex.Match(line, @"^T(\d+)$")).Success)
                {
                    if (!tools.TryGetValue(int.Parse(m.Groups[1].Value), out diameter)) diameter = 0;
                }
                else if (Regex.IsMatch(line, @"^G0[0-3]")) drilling = false;
                else if (line.StartsWith("G05", StringComparison.Ordinal)) drilling = true;
                else if (drilling && (line[0] == 'X' || line[0] == 'Y'))
                {
                    string[] ends = line.Split(new[] { "G85" }, StringSplitOptions.None);
                    List<PointD> points = new List<PointD>();
                    foreach (string end in ends)
                    {
                        Match mx = Regex.Match(end, @"X([+-]?[\d.]+)"), my = Regex.Match(end, @"Y([+-]?[\d.]+)");
                        if (mx.Success) x = Outlines.Coordinate(mx.Groups[1].Value, intDigits, decDigits, trailingOmitted) * unit;
                        if (my.Success) y = Outlines.Coordinate(my.Groups[1].Value, intDigits, decDigits, trailingOmitted) * unit;
                        points.AddRange(Outlines.Circle(new PointD(x, y), diameter / 2));
                    }
                    if (diameter > 0) shapes.Add(Outlines.Hull(points));
                }
                else if (log) Console.WriteLine("Excellon: skipped {0}", line);
            }
            return shapes;
        }
    }
}
