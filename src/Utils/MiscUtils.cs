// Replaces the program's own Utils.MiscUtils, which no file held. ProjectComposer.OpenImagesAndBoards.cs imports it
// with "using static" and calls none of its members, so it has none.
namespace Utils
{
    public static class MiscUtils
    {
    }
}
