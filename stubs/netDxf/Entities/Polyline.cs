// Replaces Polyline and PolylineVertex of the netDxf library (namespace netDxf.Entities): the DXF
// POLYLINE entity as a 3D polyline, written with its VERTEX records and SEQEND. (The reader turns a
// flat POLYLINE of a file into an LwPolyline, keeping its bulges.)
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class PolylineVertex
    {
        public PolylineVertex(double x, double y, double z)
        {
            Position = new Vector3(x, y, z);
        }

        public Vector3 Position { get; }
    }

    public class Polyline : EntityObject
    {
        internal const int ClosedFlag = 1, SplineFitFlag = 4, Polyline3DFlag = 8, MeshFlag = 16, PolyfaceFlag = 64;

        internal Polyline() : base("POLYLINE")
        {
        }

        public Polyline(IEnumerable<PolylineVertex> vertexes) : this()
        {
            Vertexes.AddRange(vertexes);
        }

        public Polyline(IEnumerable<PolylineVertex> vertexes, bool isClosed) : this(vertexes)
        {
            IsClosed = isClosed;
        }

        public List<PolylineVertex> Vertexes { get; } = new List<PolylineVertex>();
        public bool IsClosed { get; internal set; }

        // Of the POLYLINE record as read: its flags (group 70) and its point (the elevation in Z).
        internal int Flags;
        internal Vector3 Origin;

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 70:
                    Flags = DxfCodes.ToInt(value);
                    IsClosed = (Flags & ClosedFlag) != 0;
                    break;
                case 10: case 20: case 30:
                    Origin = Origin.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            w.Pair(100, "AcDb3dPolyline");
            w.Pair(66, 1);
            w.Point(10, new Vector3(0, 0, 0));
            w.Pair(70, Polyline3DFlag | (IsClosed ? ClosedFlag : 0));
            WriteNormal(w);
            foreach (PolylineVertex v in Vertexes)
            {
                w.Pair(0, "VERTEX");
                w.Pair(5, w.Handle());
                w.Pair(100, "AcDbEntity");
                w.Pair(8, DxfCodes.Encode(LayerName));
                w.Pair(100, "AcDbVertex");
                w.Pair(100, "AcDb3dPolylineVertex");
                w.Point(10, v.Position);
                w.Pair(70, 32);
            }
            w.Pair(0, "SEQEND");
            w.Pair(5, w.Handle());
            w.Pair(100, "AcDbEntity");
            w.Pair(8, DxfCodes.Encode(LayerName));
        }
    }
}
