using System.Drawing.Drawing2D;
using Utils;
using ReachCNCLib;
using System.Windows.Forms;
using hytxtLib;
using KeyPressedClass;
using TorchLib;
using BraladexDashboard;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using BinaryPacket;
using CNCDataPacket;
using PlannerTools;

namespace Repetrel
{
    /// <summary>
    /// Sets only the action type; all drawing and G-code behaviour comes from ActionObject.
    /// </summary>
    public class DXFPathActionObject: ActionObject
    {
        public DXFPathActionObject( )
        {
            actionType = ActionType.DXFPath;
        }
    }
}
