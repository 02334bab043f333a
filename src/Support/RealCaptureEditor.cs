// Replaces the program's own RealCaptureEditor, which no file held. ProjectComposer.OpenImagesAndBoards.cs names it
// only in "using static Repetrel.RealCaptureEditor;" and uses none of its members.
namespace Repetrel
{
    public class RealCaptureEditor
    {
    }
}
