// Replaces the program's own ScrollableImagePanel, which no file held: the type of the composer's
// BitmapEditPanel field (ProjectComposer.cs), which no code creates or uses.
namespace Repetrel
{
    public class ScrollableImagePanel : System.Windows.Forms.Panel
    {
        public ScrollableImagePanel()
        {
            AutoScroll = true;
        }
    }
}
