// Replaces Spline and SplineVertex of the netDxf library (namespace netDxf.Entities): the DXF
// SPLINE entity by its control points, degree and knots.
using System;
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class SplineVertex
    {
        internal SplineVertex(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; internal set; }

        /// <summary>
        /// Weight is an internal field in this stub, whereas netDxf's SplineVertex exposes it as a
        /// public property.
        /// </summary>
        internal double Weight = 1;
    }

    public class Spline : EntityObject
    {
        private const int ClosedFlag = 1, RationalFlag = 4, PlanarFlag = 8;

        private int flags = PlanarFlag;
        private readonly List<double> knots = new List<double>();
        private readonly List<double> weights = new List<double>();

        internal Spline() : base("SPLINE")
        {
        }

        /// <summary>
        /// An open spline through these control points, of degree 3 (lower when there are fewer
        /// than four points), with a clamped uniform knot vector.
        /// </summary>
        public Spline(IEnumerable<Vector3> controlPoints) : this()
        {
            foreach (Vector3 p in controlPoints)
                ControlPoints.Add(new SplineVertex(p));
            Degree = (short)Math.Max(1, Math.Min(3, ControlPoints.Count - 1));
        }

        public List<SplineVertex> ControlPoints { get; } = new List<SplineVertex>();
        public short Degree { get; internal set; } = 3;
        public bool IsClosed { get; internal set; }

        internal override void Read(int code, string value)
        {
            SplineVertex last = ControlPoints.Count > 0 ? ControlPoints[ControlPoints.Count - 1] : null;
            switch (code)
            {
                case 70:
                    flags = DxfCodes.ToInt(value);
                    IsClosed = (flags & ClosedFlag) != 0;
                    break;
                case 71:
                    Degree = (short)DxfCodes.ToInt(value);
                    break;
                case 40:
                    knots.Add(DxfCodes.ToDouble(value));
                    break;
                case 41:
                    weights.Add(DxfCodes.ToDouble(value));
                    break;
                case 10:
                    ControlPoints.Add(new SplineVertex(new Vector3(DxfCodes.ToDouble(value), 0, 0)));
                    break;
                case 20: case 30:
                    if (last != null) last.Position = last.Position.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void EndRead()
        {
            for (int i = 0; i < weights.Count && i < ControlPoints.Count; i++)
                ControlPoints[i].Weight = weights[i];
        }

        internal override void WriteData(DxfWriter w)
        {
            int n = ControlPoints.Count;
            bool rational = ControlPoints.Exists(v => v.Weight != 1);
            List<double> knotVector = knots.Count == n + Degree + 1 ? knots : ClampedKnots(n, Degree);
            int writtenFlags = (flags & ~(ClosedFlag | RationalFlag)) | (IsClosed ? ClosedFlag : 0) | (rational ? RationalFlag : 0);
            w.Pair(100, "AcDbSpline");
            WriteNormal(w);
            w.Pair(70, writtenFlags);
            w.Pair(71, (int)Degree);
            w.Pair(72, knotVector.Count);
            w.Pair(73, n);
            w.Pair(74, 0);
            w.Pair(42, 1e-10);
            w.Pair(43, 1e-10);
            foreach (double k in knotVector)
                w.Pair(40, k);
            foreach (SplineVertex v in ControlPoints)
            {
                w.Point(10, v.Position);
                if (rational) w.Pair(41, v.Weight);
            }
        }

        // degree + 1 zeros, evenly spaced inner knots, degree + 1 ones.
        private static List<double> ClampedKnots(int count, int degree)
        {
            List<double> k = new List<double>();
            int spans = Math.Max(1, count - degree);
            for (int i = 0; i <= degree; i++) k.Add(0);
            for (int i = 1; i < spans; i++) k.Add((double)i / spans);
            for (int i = 0; i <= degree; i++) k.Add(1);
            return k;
        }
    }
}
