using System.Windows.Forms;
using HyrelSilcer;

namespace Repetrel.Panel
{
    /// <summary>
    /// The SLA slice settings (layer height, display size and pixels) of the composer, edited in
    /// a property grid; the SVG and image slicing jobs read them.
    /// </summary>
    public class SLASlicerConfigPanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public SLASlicerConfigPanel()
        {
            Controls.Add(grid);
        }

        public void InitSlicerConfiguration()
        {
            if (projectComposer == null) return;
            if (projectComposer.slaSliceParams == null) projectComposer.slaSliceParams = new SLASliceParam();
            grid.SelectedObject = projectComposer.slaSliceParams;
        }
    }
}
