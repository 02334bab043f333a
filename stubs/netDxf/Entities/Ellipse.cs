// Replaces Ellipse of the netDxf library (namespace netDxf.Entities): the DXF ELLIPSE entity.
// MajorAxis and MinorAxis are the full lengths of the first and second axis (either may be the
// longer); StartAngle and EndAngle are polar angles in degrees from the first axis (the file holds
// parametric angles in radians from its longer axis); equal angles mean a whole ellipse.
using System;

namespace netDxf.Entities
{
    public class Ellipse : EntityObject
    {
        // Major axis end point relative to the centre, axis ratio and parameters as read.
        private Vector3 axisPoint;
        private double ratio = 1, startParameter, endParameter = 2 * Math.PI;

        public Ellipse() : base("ELLIPSE")
        {
        }

        public Vector3 Center { get; set; }
        public double MajorAxis { get; set; }
        public double MinorAxis { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        // Direction of the first axis, degrees from the X axis.
        public double Rotation { get; set; }

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 10: case 20: case 30:
                    Center = Center.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 11: case 21: case 31:
                    axisPoint = axisPoint.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 40:
                    ratio = DxfCodes.ToDouble(value);
                    break;
                case 41:
                    startParameter = DxfCodes.ToDouble(value);
                    break;
                case 42:
                    endParameter = DxfCodes.ToDouble(value);
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void EndRead()
        {
            double a = Math.Sqrt(axisPoint.X * axisPoint.X + axisPoint.Y * axisPoint.Y + axisPoint.Z * axisPoint.Z);
            double b = a * ratio;
            double r = Math.Atan2(axisPoint.Y, axisPoint.X) * 180 / Math.PI;
            // The first axis is taken as the one nearest the X axis (rotation within 45 degrees),
            // so an upright ellipse reads as MajorAxis across and MinorAxis up, even when its
            // longer axis is upright. Turning the frame by k quarter turns adds k * 90 to the
            // polar angles.
            int k = (int)Math.Round(r / 90);
            Rotation = r - k * 90;
            bool swap = k % 2 != 0;
            MajorAxis = 2 * (swap ? b : a);
            MinorAxis = 2 * (swap ? a : b);
            double sweep = endParameter - startParameter;
            if (Math.Abs(Math.Abs(sweep) - 2 * Math.PI) < 1e-9 || sweep == 0)
            {
                StartAngle = EndAngle = 0;
                return;
            }
            StartAngle = Normalize(PolarAngle(startParameter, a, b) + k * 90);
            EndAngle = Normalize(PolarAngle(endParameter, a, b) + k * 90);
        }

        internal override void WriteData(DxfWriter w)
        {
            double a = MajorAxis / 2, b = MinorAxis / 2, rot = Rotation;
            double start = StartAngle, end = EndAngle;
            if (b > a)
            {
                // The file's major axis is always the longer one.
                double t = a; a = b; b = t;
                rot += 90;
                start -= 90;
                end -= 90;
            }
            double r = rot * Math.PI / 180;
            double ps = 0, pe = 2 * Math.PI;
            if (Normalize(start) != Normalize(end))
            {
                ps = Parameter(start, a, b);
                pe = Parameter(end, a, b);
            }
            w.Pair(100, "AcDbEllipse");
            w.Point(10, Center);
            w.Point(11, new Vector3(a * Math.Cos(r), a * Math.Sin(r), 0));
            WriteNormal(w);
            w.Pair(40, a == 0 ? 1 : b / a);
            w.Pair(41, ps);
            w.Pair(42, pe);
        }

        private static double Normalize(double degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        // The point at parameter t is (a cos t, b sin t).
        private static double PolarAngle(double t, double a, double b)
        {
            return Normalize(Math.Atan2(b * Math.Sin(t), a * Math.Cos(t)) * 180 / Math.PI);
        }

        private static double Parameter(double degrees, double a, double b)
        {
            double theta = degrees * Math.PI / 180;
            double t = Math.Atan2(a * Math.Sin(theta), b * Math.Cos(theta));
            return t < 0 ? t + 2 * Math.PI : t;
        }
    }
}
