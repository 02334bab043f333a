// Replaces the program's own HyrelSTL.Matrix, which no file held. ProjectComposer.OpenImagesAndBoards.cs names it
// only in the alias HyrelMatrix, which nothing uses, so it has no members.
namespace HyrelSTL
{
    public class Matrix
    {
    }
}
