// Replaces Arc of the netDxf library (namespace netDxf.Entities): the DXF ARC entity, angles in
// degrees counter-clockwise from the X axis.
namespace netDxf.Entities
{
    public class Arc : EntityObject
    {
        public Arc() : base("ARC")
        {
        }

        public Vector3 Center { get; set; }
        /// <summary>
        /// Radius and angles are stored as given here, while netDxf rejects a radius that is not
        /// positive and normalizes each angle into 0 to 360.
        /// </summary>
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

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
                case 50:
                    StartAngle = DxfCodes.ToDouble(value);
                    break;
                case 51:
                    EndAngle = DxfCodes.ToDouble(value);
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
            w.Pair(100, "AcDbArc");
            w.Pair(50, StartAngle);
            w.Pair(51, EndAngle);
        }
    }
}
