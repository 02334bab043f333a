// Replaces Line of the netDxf library (namespace netDxf.Entities): the DXF LINE entity.
namespace netDxf.Entities
{
    public class Line : EntityObject
    {
        /// <summary>
        /// The empty constructor and the point setters are internal here, while netDxf makes both
        /// public.
        /// </summary>
        internal Line() : base("LINE")
        {
        }

        public Line(Vector2 startPoint, Vector2 endPoint) : this()
        {
            StartPoint = new Vector3(startPoint.X, startPoint.Y, 0);
            EndPoint = new Vector3(endPoint.X, endPoint.Y, 0);
        }

        public Vector3 StartPoint { get; internal set; }
        public Vector3 EndPoint { get; internal set; }

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 10: case 20: case 30:
                    StartPoint = StartPoint.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 11: case 21: case 31:
                    EndPoint = EndPoint.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            w.Pair(100, "AcDbLine");
            w.Point(10, StartPoint);
            w.Point(11, EndPoint);
            WriteNormal(w);
        }
    }
}
