// Replaces the Win32 call ImageList_DragShowNolock of comctl32.dll, which the original declared
// in a DragHelper class and which Mono does not have.
namespace Repetrel
{
    /// <summary>
    /// The drag-image call the tree's auto-scroll makes (ProjectComposer.OpenImagesAndBoards.cs). Win32 hides the
    /// image that follows the mouse while the tree repaints and shows it again after. Managed
    /// Windows Forms has no such image, and the tree's drag is a plain DoDragDrop of the node's file
    /// name that begins none, so there is nothing to show or hide: the call changes nothing
    /// visible and returns true, as the Win32 call does when it succeeds.
    /// </summary>
    public static class DragHelper
    {
        public static bool ImageList_DragShowNolock(bool fShow)
        {
            return true;
        }
    }
}
