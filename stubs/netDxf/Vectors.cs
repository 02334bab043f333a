// Replaces Vector2 and Vector3 of the netDxf library (namespace netDxf): the double-precision
// points that the DXF entities hold.
namespace netDxf
{
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        // axis 0, 1 or 2 is X, Y or Z; the reader fills a point one group code at a time.
        internal Vector3 With(int axis, double value)
        {
            return new Vector3(axis == 0 ? value : X, axis == 1 ? value : Y, axis == 2 ? value : Z);
        }
    }
}
