using OpenTK;

namespace Repetrel
{
    /// <summary>
    /// One triangle of a point-cloud surface. A class with fields, so that a method given the
    /// triangle can set the height of its corners in place.
    /// </summary>
    public class MeshObj
    {
        public Vector3 p0;
        public Vector3 p1;
        public Vector3 p2;
        public Vector3 normal;
    }
}
