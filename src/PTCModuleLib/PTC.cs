// Replaces the program's own PTCModuleLib.PTC, which no file held: the print time calculator that
// a G-code object runs over its file (GcodeActionObject.CalculatePrintTime).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace PTCModuleLib
{
    /// <summary>
    /// Adds up the time of the moves and dwells of a G-code file. Use: Initialize, SetPreMcode
    /// with the machine's settings, ProcessGcodeFile, Finished, then GetTotalTimeInSeconds.
    /// A G1 (and G2/G3) move takes its path length over the feed rate F, in units per minute; F
    /// stays until changed. A G0 move runs each axis at its rapid rate from M203, the slowest axis
    /// setting the time; an axis without one moves at F. An arc's length is the length of the arc
    /// (centre from I/J, or radius R) with any Z travel. A move of E alone takes |E| over F. G4
    /// waits P milliseconds or S seconds. G90/G91 make coordinates absolute/relative, G20/G21
    /// inches/millimetres, and G92 sets the position without moving. Lines without a G word
    /// repeat the last of G0-G3. Comments (after ';' or in parentheses) are skipped, and so are
    /// M lines other than M203.
    /// </summary>
    public class PTC
    {
        private const double MmPerInch = 25.4;
        private static readonly Regex Word = new Regex(@"([A-Za-z])\s*([-+]?(?:\d+\.?\d*|\.\d+))");

        private double totalSeconds;
        private bool finished;
        private double x, y, z, e;
        private double feed;
        private bool relative;
        private double unit;
        private int motion;
        private readonly Dictionary<char, double> rapidRates = new Dictionary<char, double>();

        public PTC()
        {
            Initialize();
        }

        /// <summary>
        /// Starts again: no time, position 0, no feed rate or rapid rates, absolute millimetres.
        /// </summary>
        public void Initialize()
        {
            totalSeconds = 0;
            finished = false;
            x = y = z = e = 0;
            feed = 0;
            relative = false;
            unit = 1;
            motion = 1;
            rapidRates.Clear();
        }

        /// <summary>
        /// The machine's settings, as G-code lines (such as its M203 rapid rates), read before
        /// the file. Null or empty sets nothing.
        /// </summary>
        public void SetPreMcode(string mcode)
        {
            if (string.IsNullOrEmpty(mcode)) return;
            foreach (string line in mcode.Split('\n'))
                ProcessLine(line);
        }

        public void ProcessGcodeFile(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    ProcessLine(line);
            }
        }

        /// <summary>
        /// Ends the run: no more lines are taken until Initialize.
        /// </summary>
        public void Finished()
        {
            finished = true;
        }

        public double GetTotalTimeInSeconds()
        {
            return totalSeconds;
        }

        private void ProcessLine(string line)
        {
            if (finished) return;
            int comment = line.IndexOf(';');
            if (comment >= 0) line = line.Substring(0, comment);
            line = Regex.Replace(line, @"\([^)]*\)", "");

            List<double> gCodes = new List<double>();
            double? mCode = null;
            Dictionary<char, double> words = new Dictionary<char, double>();
            foreach (Match m in Word.Matches(line))
            {
                char letter = char.ToUpperInvariant(m.Groups[1].Value[0]);
                double value = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                if (letter == 'G') gCodes.Add(value);
                else if (letter == 'M') mCode = value;
                else words[letter] = value;
            }

            // Axis letters on an M line are settings, not a move.
            if (mCode != null)
            {
                if (mCode == 203)
                {
                    foreach (char axis in "XYZE")
                        if (words.TryGetValue(axis, out double rate) && rate > 0) rapidRates[axis] = rate * unit;
                }
                return;
            }

            bool setPosition = false, otherG = false;
            foreach (double g in gCodes)
            {
                switch ((int)Math.Round(g * 10))
                {
                    case 0: motion = 0; break;
                    case 10: motion = 1; break;
                    case 20: motion = 2; break;
                    case 30: motion = 3; break;
                    case 40:
                        if (words.TryGetValue('P', out double ms)) totalSeconds += ms / 1000.0;
                        else if (words.TryGetValue('S', out double s)) totalSeconds += s;
                        return;
                    case 200: unit = MmPerInch; break;
                    case 210: unit = 1; break;
                    case 900: relative = false; break;
                    case 910: relative = true; break;
                    case 920: setPosition = true; break;
                    default: otherG = true; break;
                }
            }

            if (words.TryGetValue('F', out double f) && f > 0) feed = f * unit;

            if (setPosition)
            {
                if (words.TryGetValue('X', out double px)) x = px * unit;
                if (words.TryGetValue('Y', out double py)) y = py * unit;
                if (words.TryGetValue('Z', out double pz)) z = pz * unit;
                if (words.TryGetValue('E', out double pe)) e = pe * unit;
                return;
            }

            // Axis letters with another G code (a homing G28, say) are not a timed move.
            bool hasAxis = words.ContainsKey('X') || words.ContainsKey('Y') || words.ContainsKey('Z') || words.ContainsKey('E');
            if (hasAxis && !otherG) Move(words);
        }

        private void Move(Dictionary<char, double> words)
        {
            double nx = Target(words, 'X', x), ny = Target(words, 'Y', y), nz = Target(words, 'Z', z), ne = Target(words, 'E', e);
            double dx = nx - x, dy = ny - y, dz = nz - z, de = ne - e;

            if (motion == 0)
            {
                double seconds = 0;
                seconds = Math.Max(seconds, AxisSeconds('X', dx));
                seconds = Math.Max(seconds, AxisSeconds('Y', dy));
                seconds = Math.Max(seconds, AxisSeconds('Z', dz));
                double length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                if (length == 0) seconds = Math.Max(seconds, AxisSeconds('E', de));
                totalSeconds += seconds;
            }
            else
            {
                double length = motion == 1 ? Math.Sqrt(dx * dx + dy * dy + dz * dz) : ArcLength(words, dx, dy, dz);
                if (length == 0) length = Math.Abs(de);
                if (feed > 0) totalSeconds += length / feed * 60.0;
            }
            x = nx; y = ny; z = nz; e = ne;
        }

        private double Target(Dictionary<char, double> words, char axis, double current)
        {
            if (!words.TryGetValue(axis, out double value)) return current;
            return relative ? current + value * unit : value * unit;
        }

        /// <summary>
        /// Seconds for one axis of a rapid move: at its M203 rate, or at F when it has none.
        /// </summary>
        private double AxisSeconds(char axis, double distance)
        {
            if (distance == 0) return 0;
            double rate = rapidRates.TryGetValue(axis, out double r) ? r : feed;
            return rate > 0 ? Math.Abs(distance) / rate * 60.0 : 0;
        }

        /// <summary>
        /// The length of a G2 (clockwise) or G3 arc in the XY plane from the current point to
        /// (x+dx, y+dy), with the Z travel added as a helix. A start equal to the end is a full
        /// circle.
        /// </summary>
        private double ArcLength(Dictionary<char, double> words, double dx, double dy, double dz)
        {
            double cx, cy;
            if (words.TryGetValue('I', out double i) | words.TryGetValue('J', out double j))
            {
                cx = i * unit;
                cy = j * unit;
            }
            else if (words.TryGetValue('R', out double radius))
            {
                // The centre lies on the perpendicular bisector of the chord; a negative R takes
                // the arc longer than half a circle.
                radius *= unit;
                double chord = Math.Sqrt(dx * dx + dy * dy);
                if (chord == 0) return Math.Abs(dz);
                double h = Math.Sqrt(Math.Max(0, radius * radius - chord * chord / 4));
                double side = (motion == 2) == (radius > 0) ? -1 : 1;
                cx = dx / 2 + side * h * -dy / chord;
                cy = dy / 2 + side * h * dx / chord;
            }
            else
            {
                return Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }

            double r = Math.Sqrt(cx * cx + cy * cy);
            double start = Math.Atan2(-cy, -cx);
            double end = Math.Atan2(dy - cy, dx - cx);
            double sweep = motion == 3 ? end - start : start - end;
            while (sweep <= 0) sweep += 2 * Math.PI;
            double planar = r * sweep;
            return Math.Sqrt(planar * planar + dz * dz);
        }
    }
}
