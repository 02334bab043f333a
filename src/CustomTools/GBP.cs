// Replaces the program's own CustomTools.GBP, which no file held. ProjectComposer.cs imports it
// with "using static" and calls none of its members, so it has none.
namespace CustomTools
{
    public static class GBP
    {
    }
}
