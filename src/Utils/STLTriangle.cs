// Replaces the program's own Utils.STLTriangle, which no file held.
using OpenTK;

namespace Utils
{
    /// <summary>
    /// One facet of an STL mesh. The corners and the normal are fields, not properties, because
    /// callers pass their X, Y and Z by ref and out. It is a class, so a triangle taken from a list
    /// in a foreach can still hand its corners on by ref.
    /// </summary>
    public class STLTriangle
    {
        public Vector3 p1;
        public Vector3 p2;
        public Vector3 p3;
        public Vector3 normal;
    }
}
