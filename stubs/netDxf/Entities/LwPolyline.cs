// Replaces LwPolyline and LwPolylineVertex of the netDxf library (namespace netDxf.Entities): the
// DXF LWPOLYLINE entity, a flat polyline whose vertices carry a bulge (the tangent of a quarter of
// the included angle of the arc to the next vertex; 0 is a straight segment).
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class LwPolylineVertex
    {
        public LwPolylineVertex(double x, double y, double bulge)
        {
            Position = new Vector2(x, y);
            Bulge = bulge;
        }

        /// <summary>
        /// Position and Bulge have internal setters here, while netDxf lets any caller set them.
        /// </summary>
        public Vector2 Position { get; internal set; }
        public double Bulge { get; internal set; }
    }

    public class LwPolyline : EntityObject
    {
        /// <summary>
        /// The empty constructor is internal here, while in netDxf it is public.
        /// </summary>
        internal LwPolyline() : base("LWPOLYLINE")
        {
        }

        public LwPolyline(IEnumerable<LwPolylineVertex> vertexes) : this()
        {
            Vertexes.AddRange(vertexes);
        }

        public List<LwPolylineVertex> Vertexes { get; } = new List<LwPolylineVertex>();
        public bool IsClosed { get; set; }

        /// <summary>
        /// Elevation is an internal field here, while netDxf exposes it as a public property.
        /// </summary>
        internal double Elevation;

        internal override void Read(int code, string value)
        {
            LwPolylineVertex last = Vertexes.Count > 0 ? Vertexes[Vertexes.Count - 1] : null;
            switch (code)
            {
                case 70:
                    IsClosed = (DxfCodes.ToInt(value) & 1) != 0;
                    break;
                case 38:
                    Elevation = DxfCodes.ToDouble(value);
                    break;
                case 10:
                    Vertexes.Add(new LwPolylineVertex(DxfCodes.ToDouble(value), 0, 0));
                    break;
                case 20:
                    if (last != null) last.Position = new Vector2(last.Position.X, DxfCodes.ToDouble(value));
                    break;
                case 42:
                    if (last != null) last.Bulge = DxfCodes.ToDouble(value);
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            w.Pair(100, "AcDbPolyline");
            w.Pair(90, Vertexes.Count);
            w.Pair(70, IsClosed ? 1 : 0);
            if (Elevation != 0) w.Pair(38, Elevation);
            foreach (LwPolylineVertex v in Vertexes)
            {
                w.Pair(10, v.Position.X);
                w.Pair(20, v.Position.Y);
                if (v.Bulge != 0) w.Pair(42, v.Bulge);
            }
            WriteNormal(w);
        }
    }
}
