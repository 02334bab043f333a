/*
 * An action object that carries the DXF path action type; its constructor only sets that type.
 */
using System.Drawing.Drawing2D;
using Utils;
using System.Windows.Forms;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace Repetrel
{
    public class DXFPathActionObject: ActionObject
    {
        public DXFPathActionObject( )
        {
            actionType = ActionType.DXFPath;
        }
    }
}
