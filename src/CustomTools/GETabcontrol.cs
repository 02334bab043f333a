// Replaces the program's own CustomTools.GETabcontrol, which no file held: the composer's tab
// control. Callers use only what a TabControl has.
using System.Windows.Forms;

namespace CustomTools
{
    public class GETabcontrol : TabControl
    {
    }
}
