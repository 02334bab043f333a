/*
 * Links a Windows Forms tree node and an ActionObject both ways: the ActionObject constructor
 * stores the object on the node and sets the object's treeNode back to it, which is the node the
 * object's pick event later passes to the host. The node's type comes from NodeTypeOf, a fixed
 * mapping from action types to tree node types.
 */
using System;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// A node of the project tree that carries its ActionObject.
    /// </summary>
    [Serializable]
    public class ActionObjectTreeNode : TreeNode
    {
        public ActionObject ACTIONOBJECT { get; set; }
        /// <summary>
        /// Stays None for nodes made without an object.
        /// </summary>
        public TreeNodeType TREENODETYPE { get; set; } = TreeNodeType.None;
        /// <summary>
        /// A copy of FULLFILENAME taken at construction; this class never refreshes it.
        /// </summary>
        public string fileName = "";
        /// <summary>
        /// Set once the composer has finished adding the node.
        /// </summary>
        public bool Initialized = false;

        /// <summary>
        /// The parameterless and text-only constructors leave ACTIONOBJECT null and the type None.
        /// </summary>
        public ActionObjectTreeNode()
        {
        }

        public ActionObjectTreeNode(string text) : base(text)
        {
        }

        /// <summary>
        /// A node for the object, named after it and typed after its action type.
        /// </summary>
        public ActionObjectTreeNode(ActionObject actionObject) : base(actionObject.TEXT)
        {
            ACTIONOBJECT = actionObject;
            TREENODETYPE = NodeTypeOf(actionObject.actionType);
            fileName = actionObject.FULLFILENAME;
            // The back link lets the object raise its pick event with this node and find its place
            // in the tree.
            actionObject.treeNode = this;
        }

        /// <summary>
        /// Picture and BitMap both map to Photo; any type not listed maps to None.
        /// </summary>
        public static TreeNodeType NodeTypeOf(ActionType type)
        {
            switch (type)
            {
                case ActionType.Text: return TreeNodeType.Text;
                case ActionType.DXFFile: return TreeNodeType.DXF;
                case ActionType.DXFPath: return TreeNodeType.DXFPath;
                case ActionType.DrillGroup: return TreeNodeType.DrlGroup;
                case ActionType.DrillFile: return TreeNodeType.Drl;
                case ActionType.Gcode: return TreeNodeType.GCode;
                case ActionType.Pcode: return TreeNodeType.PCode;
                case ActionType.Group: return TreeNodeType.Group;
                case ActionType.STLFile: return TreeNodeType.STL;
                case ActionType.STEPFIle: return TreeNodeType.STEP;
                case ActionType.Project: return TreeNodeType.Project;
                case ActionType.Gerber: return TreeNodeType.Gerber;
                case ActionType.GerberAperature: return TreeNodeType.GerberAperature;
                case ActionType.PLYFile: return TreeNodeType.PLY;
                case ActionType.Picture: return TreeNodeType.Photo;
                case ActionType.TextMessage: return TreeNodeType.TextMessage;
                case ActionType.Email: return TreeNodeType.EMail;
                case ActionType.Shell: return TreeNodeType.Shell;
                case ActionType.PickPlace: return TreeNodeType.PickPlace;
                case ActionType.BitMap: return TreeNodeType.Photo;
                case ActionType.ToolAction: return TreeNodeType.MillToolPath;
                case ActionType.HPGL: return TreeNodeType.HPGL;
                case ActionType.SVG: return TreeNodeType.SVG;
                case ActionType.SVGFolder: return TreeNodeType.SVGFolder;
                case ActionType.CNCFile: return TreeNodeType.CNC;
                case ActionType.PointCloud: return TreeNodeType.PointCloud;
                case ActionType.HyBitmap: return TreeNodeType.HyBMP;
                default: return TreeNodeType.None;
            }
        }
    }
}
