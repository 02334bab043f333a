// Replaces the program's own HyrelSTL.Point, which no file held. ProjectComposer.OpenImagesAndBoards.cs names it only
// in the alias HyrelPoint, which nothing uses, so it has no members. The points with Position,
// Color and IsVisible in DXFActionObject.cs and ZalnotraElements.cs are netDxf.Entities.Point,
// written out in full there.
namespace HyrelSTL
{
    public class Point
    {
    }
}
