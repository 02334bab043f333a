namespace Repetrel
{
    /// <summary>
    /// A triangle of three shared points; each point knows the triangles it belongs to.
    /// </summary>
    public class Triangle
    {
        public Point3D[] Vertices { get; } = new Point3D[3];

        public Triangle(Point3D point1, Point3D point2, Point3D point3)
        {
            Vertices[0] = point1;
            Vertices[1] = point2;
            Vertices[2] = point3;
        }
    }
}
