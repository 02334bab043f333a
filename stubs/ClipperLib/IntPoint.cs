// Replaces IntPoint of the Clipper library (namespace ClipperLib): a point of a clipping path in
// integer coordinates.
namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        // Fractions are cut off (toward zero).
        public IntPoint(double x, double y)
        {
            X = (long)x;
            Y = (long)y;
        }
    }
}
