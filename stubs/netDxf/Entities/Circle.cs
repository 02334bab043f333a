// Replaces Circle of the netDxf library (namespace netDxf.Entities): the DXF CIRCLE entity.
namespace netDxf.Entities
{
    public class Circle : EntityObject
    {
        public Circle() : base("CIRCLE")
        {
        }

        public Vector3 Center { get; set; }
        /// <summary>
        /// Radius accepts any value here, while netDxf throws for a radius that is zero or
        /// negative.
        /// </summary>
        public double Radius { get; set; }

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 10: case 20: case 30:
                    Center = Center.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 40:
                    Radius = DxfCodes.ToDouble(value);
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            w.Pair(100, "AcDbCircle");
            w.Point(10, Center);
            w.Pair(40, Radius);
            WriteNormal(w);
        }
    }
}
