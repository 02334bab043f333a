// Replaces the program's own HyrelSTL.Element, which no file held: a drawing element as
// ProjectComposer.OpenImagesAndBoards.cs (alias HyrelElement) copies it into an action object's Dxfobj. Its
// members have the types of the same members of ZalnotraElement, so the copy fits that class.
// It needs Point3D (BeginEndMove3D.cs), so it joins the build with that file.
using Repetrel;

namespace HyrelSTL
{
    public class Element
    {
        public ZalnotraElementType HyrelShapeType { get; set; }
        public Point3D StartPoint { get; set; } = new Point3D();
        public Point3D EndPoint { get; set; } = new Point3D();
        public float Length { get; set; }
        public bool Selected { get; set; }
        public string GcodeString { get; set; }
        public bool Valid { get; set; }
    }
}
