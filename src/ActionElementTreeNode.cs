using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// A node of an object's element tree that carries its drawing element.
    /// </summary>
    public class ActionElementTreeNode : TreeNode
    {
        public ZalnotraElement ACTIONELEMENT;

        public ZalnotraElementType DXFELEMENTTYPE
        {
            get { return ACTIONELEMENT != null ? ACTIONELEMENT.ZalnotraShapeType : default(ZalnotraElementType); }
        }
    }
}
