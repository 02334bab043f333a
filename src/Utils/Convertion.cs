// Replaces the program's own Utils.Convertion, which no file held: Cartesian to polar printer
// coordinates and feed rates, and the number and time values read from slicer comments.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Repetrel;

namespace Utils
{
    public static class Convertion
    {
        /// <summary>
        /// Turns a bed point into the two angles, in degrees, of a polar printer: A turns the round
        /// bed, B swings the arm that carries the nozzle. The bed turns about its centre, at
        /// (BedDiameter/2, BedDiameter/2) in bed coordinates. The arm pivots at
        /// (PolarArmOffsetX, PolarArmOffsetY) from that centre and is as long as that offset, so
        /// B = 0 puts the nozzle over the centre. B sets the nozzle's distance from the centre to
        /// the point's distance; A then turns the bed until the point lies under the nozzle.
        /// A is in (-180, 180]; a point beyond the arm's reach gets B = 180.
        /// </summary>
        public static void ConvertCartesionToPolarCoodinate(float x, float y, PrintSettingsInformation info, ref float A, ref float B)
        {
            double centre = info.BedDiameter / 2.0;
            double tx = x - centre, ty = y - centre;
            double r = Math.Sqrt(tx * tx + ty * ty);
            double px = info.PolarArmOffsetX, py = info.PolarArmOffsetY;
            double armSquared = px * px + py * py;

            double cosB = armSquared > 0 ? 1.0 - r * r / (2.0 * armSquared) : -1.0;
            double b = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosB)));
            // The nozzle: the arm, pointing from its pivot to the centre, turned by b.
            double nx = px + (-px * Math.Cos(b) + py * Math.Sin(b));
            double ny = py + (-px * Math.Sin(b) - py * Math.Cos(b));

            double a = r < 1e-9 ? 0.0 : Math.Atan2(ny, nx) - Math.Atan2(ty, tx);
            while (a <= -Math.PI) a += 2 * Math.PI;
            while (a > Math.PI) a -= 2 * Math.PI;
            A = (float)(a * 180.0 / Math.PI);
            B = (float)(b * 180.0 / Math.PI);
        }

        /// <summary>
        /// The feed rate for a polar move that takes as long as the Cartesian move it replaces:
        /// the move covers linearDistance at cartesianFeedRate, the polar axes cover
        /// sqrt(discMovement² + armMovement²) degrees in that time. 0 for a move of no length.
        /// </summary>
        public static float CalculateFeedRate(float linearDistance, float discMovement, float armMovement, float cartesianFeedRate)
        {
            if (linearDistance <= 0) return 0;
            double polarDistance = Math.Sqrt(discMovement * discMovement + armMovement * armMovement);
            return (float)(polarDistance * cartesianFeedRate / linearDistance);
        }

        /// <summary>
        /// The number in a slicer comment value such as "1234.56", read with '.' as the decimal
        /// point. A list, one value per extruder as in "120.5, 30", gives the sum. Text before
        /// an '=' is skipped, so a whole comment line works too. 0 when there is no number.
        /// </summary>
        public static float ToFloat(string text)
        {
            float sum = 0;
            if (string.IsNullOrEmpty(text)) return sum;
            text = text.Substring(text.LastIndexOf('=') + 1);
            foreach (string part in text.Split(','))
            {
                if (float.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                    sum += value;
            }
            return sum;
        }

        /// <summary>
        /// A slicer's time text, such as "1d 2h 3m 4s", "45m 10s" or "01:02:03", as a TimeSpan.
        /// Text before an '=' is skipped. TimeSpan.Zero when no time can be read.
        /// </summary>
        public static TimeSpan ToTimeSpan(string text)
        {
            if (string.IsNullOrEmpty(text)) return TimeSpan.Zero;
            text = text.Substring(text.LastIndexOf('=') + 1).Trim();
            MatchCollection parts = Regex.Matches(text, @"(\d+(?:\.\d+)?)\s*([dhms])", RegexOptions.IgnoreCase);
            if (parts.Count == 0)
                return TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out TimeSpan parsed) ? parsed : TimeSpan.Zero;
            double seconds = 0;
            foreach (Match part in parts)
            {
                double value = double.Parse(part.Groups[1].Value, CultureInfo.InvariantCulture);
                switch (char.ToLowerInvariant(part.Groups[2].Value[0]))
                {
                    case 'd': seconds += value * 86400; break;
                    case 'h': seconds += value * 3600; break;
                    case 'm': seconds += value * 60; break;
                    case 's': seconds += value; break;
                }
            }
            return TimeSpan.FromSeconds(seconds);
        }
    }
}
