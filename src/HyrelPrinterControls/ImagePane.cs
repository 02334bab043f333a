// Replaces the program's own HyrelPrinterControls.ImagePane, which no file held: the pane that
// shows the rendered bitmap of a bitmap object.
using System.Windows.Forms;

namespace HyrelPrinterControls
{
    /// <summary>
    /// Shows its Image whole, scaled to fit the pane and keeping its proportions. The composer
    /// renders into a new Image and then calls Refresh.
    /// </summary>
    public class ImagePane : PictureBox
    {
        public ImagePane()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }
    }
}
