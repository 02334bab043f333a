// Replaces Point of the netDxf library (namespace netDxf.Entities): the DXF POINT entity.
namespace netDxf.Entities
{
    public class Point : EntityObject
    {
        /// <summary>
        /// This stub has only the empty constructor, while netDxf's Point also takes a Vector2 or a
        /// Vector3.
        /// </summary>
        public Point() : base("POINT")
        {
        }

        public Vector3 Position { get; set; }

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 10: case 20: case 30:
                    Position = Position.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void WriteData(DxfWriter w)
        {
            w.Pair(100, "AcDbPoint");
            w.Point(10, Position);
            WriteNormal(w);
        }
    }
}
