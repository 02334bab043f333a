// Replaces MLine and MLineVertex of the netDxf library (namespace netDxf.Entities): the DXF MLINE
// entity (a multiline of the STANDARD style, two elements 0.5 to either side of the vertices).
using System;
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class MLineVertex
    {
        /// <summary>
        /// A vertex holds only its location here, while netDxf's MLineVertex also carries its
        /// direction, miter and element distances.
        /// </summary>
        internal MLineVertex(Vector2 location)
        {
            Location = location;
        }

        public Vector2 Location { get; }
    }

    public class MLine : EntityObject
    {
        private static readonly double[] elementOffsets = { 0.5, -0.5 };

        internal MLine() : base("MLINE")
        {
        }

        public MLine(IEnumerable<Vector2> vertexes) : this()
        {
            foreach (Vector2 v in vertexes)
                Vertexes.Add(new MLineVertex(v));
        }

        public List<MLineVertex> Vertexes { get; } = new List<MLineVertex>();

        /// <summary>
        /// IsClosed is an internal field here, while netDxf's MLine exposes it as a public
        /// property.
        /// </summary>
        internal bool IsClosed;

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 71:
                    IsClosed = (DxfCodes.ToInt(value) & 2) != 0;
                    break;
                case 11:
                    Vertexes.Add(new MLineVertex(new Vector2(DxfCodes.ToDouble(value), 0)));
                    break;
                case 21:
                    if (Vertexes.Count > 0)
                    {
                        Vector2 last = Vertexes[Vertexes.Count - 1].Location;
                        Vertexes[Vertexes.Count - 1] = new MLineVertex(new Vector2(last.X, DxfCodes.ToDouble(value)));
                    }
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            int n = Vertexes.Count;
            w.Pair(100, "AcDbMline");
            // Style, scale and justification are fixed here, while netDxf's MLine takes them from
            // settable Style, Scale and Justification properties.
            w.Pair(2, "STANDARD");
            w.Pair(40, 1.0);
            w.Pair(70, 1);
            w.Pair(71, 1 | (IsClosed ? 2 : 0));
            w.Pair(72, n);
            w.Pair(73, elementOffsets.Length);
            Vector2 first = n > 0 ? Vertexes[0].Location : new Vector2(0, 0);
            w.Point(10, new Vector3(first.X, first.Y, 0));
            w.Point(210, Normal);
            for (int i = 0; i < n; i++)
            {
                Vector2 direction = Direction(i);
                Vector2 miter = Left(direction);
                // Inner vertices (all of them on a closed multiline) miter along the bisector.
                if (IsClosed ? n > 2 : i > 0 && i < n - 1)
                {
                    Vector2 previous = Left(Direction((i - 1 + n) % n));
                    Vector2 sum = Unit(new Vector2(previous.X + miter.X, previous.Y + miter.Y));
                    if (sum.X != 0 || sum.Y != 0) miter = sum;
                }
                double cos = miter.X * Left(direction).X + miter.Y * Left(direction).Y;
                Vector2 p = Vertexes[i].Location;
                w.Point(11, new Vector3(p.X, p.Y, 0));
                w.Point(12, new Vector3(direction.X, direction.Y, 0));
                w.Point(13, new Vector3(miter.X, miter.Y, 0));
                foreach (double offset in elementOffsets)
                {
                    w.Pair(74, 2);
                    w.Pair(41, cos == 0 ? offset : offset / cos);
                    w.Pair(41, 0.0);
                    w.Pair(75, 0);
                }
            }
        }

        // Unit direction of the segment that starts at vertex i; the last vertex of an open
        // multiline keeps the direction of the segment before it.
        private Vector2 Direction(int i)
        {
            int n = Vertexes.Count;
            if (n < 2) return new Vector2(1, 0);
            int from = i, to = i + 1;
            if (to == n)
            {
                if (IsClosed) to = 0;
                else { from = i - 1; to = i; }
            }
            Vector2 a = Vertexes[from].Location, b = Vertexes[to].Location;
            return Unit(new Vector2(b.X - a.X, b.Y - a.Y));
        }

        private static Vector2 Left(Vector2 d)
        {
            return new Vector2(-d.Y, d.X);
        }

        private static Vector2 Unit(Vector2 v)
        {
            double length = Math.Sqrt(v.X * v.X + v.Y * v.Y);
            return length == 0 ? new Vector2(0, 0) : new Vector2(v.X / length, v.Y / length);
        }
    }
}
