/*
 * Builds the OpenGL view and manages the action-object tree for the project composer. Drawing
 * dispatches on each object's action type to its own GL emitter, and a few helpers draw the STL,
 * PLY, result-mesh and simulation objects. The tree view is shared state: Nodes[0] is the project
 * node, loaders add children under it, and deleteNode recreates a "Main" project node whenever the
 * roots run out. addNode registers each object's G-code editor and elements tree in fctbList and
 * ElementsTreeViewsList, and the setVisible helpers show one entry from those lists and hide the
 * rest. ChangeOperationMode moves the project object's editor into or out of the G-code tab when
 * switching between composing and simulation or printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using Net3dBool;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using OpenTK.Input;
using Utils;
using FastColoredTextBoxNS;
using GerberLibrary;
using PTCModuleLib;
using Repetrel.GcodeClasses;
using System.Linq;
using System.Net.NetworkInformation;
using System.Media;
using System.Runtime.InteropServices.ComTypes;
using HyrelPrinterControls;
using System.Security.Policy;
using CSGLib;
using netDxf.Entities;
using UnhandledExceptionEventArgs = System.UnhandledExceptionEventArgs;
using Help = System.Windows.Forms.Help;
using System.Xml.Schema;
using PolygonCuttingEarInterface;
using netDxf.Tables;
using ContentAlignment = System.Drawing.ContentAlignment;
using Point3d = Net3dBool.Point3d;
using System.Security.AccessControl;

namespace Repetrel
{
    public partial class ProjectComposer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Emits GL geometry for one object by casting to the subclass its actionType names, so a
        /// mismatch between actionType and the runtime type throws InvalidCastException. Suppressed
        /// objects draw nothing. DrillGroup and GerberAperature add no geometry here, and action
        /// types with no case fall through without drawing.
        /// </summary>
        public void AddActionObject3DVectorsToGLObject(ActionObject ObjectToDraw)
        {
            ActionType workActionType = ObjectToDraw.actionType;
            if (ObjectToDraw.SUPPRESSED)
                return;
            switch (workActionType)
            {
                case ActionType.Text:
                    ((FontActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.DXFFile:
                    ((DXFActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.DrillFile:
                    ((DrillActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.DrillGroup:
                    break;
                case ActionType.CNCFile:
                    // Only the working object is clipped to the layer range in
                    // VisualizationSetting; other CNC objects always draw layers 1 through
                    // numberOfLayersTall. For example, with FirstLayerNumber 5 and LastLayerNumber
                    // 10, the working object shows layers 5 to 10 while the others show every
                    // layer.
                    if (WORKINGACTIONOBJECT == ObjectToDraw)
                        ((CNCActionObject)ObjectToDraw).Add3DVectorsToGL(VisualizationSetting.FirstLayerNumber, VisualizationSetting.LastLayerNumber, HeadFilamentColors);
                    else
                        ((CNCActionObject)ObjectToDraw).Add3DVectorsToGL(1, ((CNCActionObject)ObjectToDraw).numberOfLayersTall, HeadFilamentColors);
                    break;
                case ActionType.Gcode:
                case ActionType.Pcode:
                    ((GcodeActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.PointCloud:
                    ((PointCloudActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.STLFile:
                    // STL and STEP objects are skipped once IsAfterRendering is set, so they are
                    // not added to GL a second time.
                    if (!((STLActionObject)ObjectToDraw).IsAfterRendering)
                        ((STLActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.STEPFIle:
                    if (!((StepActionObject)ObjectToDraw).IsAfterRendering)
                        ((StepActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.PLYFile:
                    ((PLYActionObject)ObjectToDraw).AddPLYModeltoGL();
                    break;
                case ActionType.Gerber:
                    ((GerberActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.GerberAperature:
                    break;
                case ActionType.PickPlace:
                    ((PickPlaceActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.BitMap:
                    // A bitmap is added to GL whether or not it is selected; the selection test
                    // changes nothing that follows.
                    if (((BitmapActionObject)ObjectToDraw).ISSELECTED)
                    {
                        if (BitMapRenderBox != null)
                        {
                        }
                    }
                    ((BitmapActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                case ActionType.HPGL:
                    ((HPGLActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
                // SVG and SVGFolder objects are both drawn through SvgActionObject.
                case ActionType.SVG:
                case ActionType.SVGFolder:
                    ((SvgActionObject)ObjectToDraw).Add3DVectorsToGL();
                    break;
            }
        }
        /// <summary>
        /// Walks the tree depth-first, starting at the roots when parent is null. On each visible
        /// node that has an object, it stores rc mapped into that object's local space through its
        /// inverse transform. Every node's children are visited, including nodes without an object
        /// and hidden nodes. IsNeed is passed down unchanged.
        /// </summary>
        public void SelectObjectFromRect(System.Drawing.RectangleF rc, bool IsNeed, ActionObjectTreeNode parent = null)
        {
            TreeNodeCollection workingTreeNode = null;
            if (parent == null)
                workingTreeNode = treeViewActionObjects.Nodes;
            else
                workingTreeNode = parent.Nodes;
            foreach (ActionObjectTreeNode tempTreeNode in workingTreeNode)
            {
                if (tempTreeNode.ACTIONOBJECT != null)
                {
                    if (tempTreeNode.ACTIONOBJECT.visible)
                    {
                        Matrix4 m = new Matrix4();
                        // The condition reduces to this: DXF, SVG, Gerber and Text objects take
                        // the inverse matrix with false, and all other types take it with true.
                        if (!(tempTreeNode.ACTIONOBJECT.actionType != ActionType.DXFFile && tempTreeNode.ACTIONOBJECT.actionType != ActionType.SVG && tempTreeNode.ACTIONOBJECT.actionType != ActionType.Gerber) || tempTreeNode.ACTIONOBJECT.actionType == ActionType.Text)
                            m = tempTreeNode.ACTIONOBJECT.GetInverseTransformMatrix(false);
                        else
                            m = tempTreeNode.ACTIONOBJECT.GetInverseTransformMatrix(true);
                        // The two opposite corners of rc, placed at z = 0 with w = 1, so that the
                        // matrix's translation applies.
                        Vector4 p1 = new Vector4(new Vector3(rc.X,
                                      rc.Y, 0f), 1.0f);
                        Vector4 p2 = new Vector4(new Vector3(rc.X + rc.Width,
                                      rc.Y + rc.Height, 0f), 1.0f);

                        RectangleF resultRect = new RectangleF();
                        // Each local coordinate is the dot product of one matrix column with the
                        // corner. X and Y come from the first corner, and Math.Abs keeps the width
                        // and height non-negative when the transform reverses an axis.
                        resultRect.X = Vector4.Dot(m.Column0, p1);
                        resultRect.Y = Vector4.Dot(m.Column1, p1);
                        resultRect.Width = Math.Abs(Vector4.Dot(m.Column0, p2) - resultRect.X);
                        resultRect.Height = Math.Abs(Vector4.Dot(m.Column1, p2) - resultRect.Y);
                        tempTreeNode.ACTIONOBJECT.selectRect = resultRect;
                    }
                }
                SelectObjectFromRect(rc, IsNeed, tempTreeNode);
            }
        }

        /// <summary>
        /// The slicing list is cleared first, so the objects drawn are only those
        /// CreateStl_PLYLists puts into it on this call. SimulationMode is passed on to each
        /// object's GL emitter.
        /// </summary>
        public void DrawAllSTLObjects(bool SimulationMode = false)
        {
            STLActionActionObjectsToSlice.Clear();
            CreateStl_PLYLists();
            foreach (STLActionObject stlActionObject in STLActionActionObjectsToSlice)
            {
                stlActionObject.Add3DVectorsToGL(SimulationMode);
            }
        }
        /// <summary>
        /// Draws ResultMesh as immediate-mode triangles. The index array is read three entries at a
        /// time, each triple naming one triangle's vertices, so its length must be a multiple of
        /// three. One normal is set for the whole mesh, so every face is lit the same way. Nothing
        /// is drawn when ResultMesh is null.
        /// </summary>
        public void RenderResultMesh()
        {
            if (ResultMesh == null)
                return;
            GL.Begin(PrimitiveType.Triangles);
            Point3d[] vertices = ResultMesh.getVertices();
            int[] indices = ResultMesh.getIndices();
            Color3f[] colors = ResultMesh.getColors();
            Utils.GLUtils.SetGLMaterialColor(Color.DarkSlateBlue, false);
            GL.Color3(Color.Red);
            GL.Normal3(new Vector3(1, 1, 1));

            for (int index = 0; index < indices.Length; index = index + 3)
            {
                Point3d triangleVertice = vertices[indices[index]];
                GL.Vertex3(new Vector3d(triangleVertice.x, triangleVertice.y, triangleVertice.z));
                triangleVertice = vertices[indices[index + 1]];
                GL.Vertex3(new Vector3d(triangleVertice.x, triangleVertice.y, triangleVertice.z));
                triangleVertice = vertices[indices[index + 2]];
                GL.Vertex3(new Vector3d(triangleVertice.x, triangleVertice.y, triangleVertice.z));
            }
            GL.End();
        }
        /// <summary>
        /// Draws the PLY objects in the list as left by CreateStl_PLYLists. Unlike
        /// DrawAllSTLObjects, this method does not clear the list first.
        /// </summary>
        public void DrawAllPLYObjects()
        {
            CreateStl_PLYLists();
            foreach (PLYActionObject plyActionObject in PLYActionActionObjectsToSlice)
            {
                plyActionObject.AddPLYModeltoGL();
            }
        }
        public void SubtractPlyObjects()
        {

        }
        public void UnionPlyObjects()
        {

        }
        /// <summary>
        /// FeatureColors is copied onto the project object before drawing so that the draw uses the
        /// composer's current colours. The single-layer setting and Playing are passed through.
        /// </summary>
        public void DrawSimulationObject(bool Playing = false)
        {
            GetProjectActionObject().FeatureColors = FeatureColors;
            GetProjectActionObject().Add3DVectorsToGL(HeadFilamentColors, VisualizationSetting.IsSingleLayer, Playing);
        }
        /// <summary>
        /// Returns true when the line and the line after it both have compressedCommand 1 with both
        /// X and Y, and their XY distance is at most 0.5. Z is ignored. For example, (0,0) then
        /// (0.3,0.4) gives a distance of exactly 0.5 and returns true, while (0,0) then (0.3,0.5)
        /// gives about 0.583 and returns false.
        /// </summary>
        public bool IsShortLineProjectAction(int line)
        {
            int workingint = GetProjectActionObject().GcodeEditor.gcodeBytesList.Count;
            if (line + 1 >= workingint)
                return false;
            GCodeShort gcodeShortone = new GCodeShort(GetProjectActionObject().GcodeEditor.gcodeBytesList[line]);
            if (gcodeShortone.compressedCommand != 1)
                return false;
            if (!gcodeShortone.hasX || !gcodeShortone.hasY)
                return false;
            GCodeShort gcodeShorttwo = new GCodeShort(GetProjectActionObject().GcodeEditor.gcodeBytesList[line + 1]);
            if (gcodeShorttwo.compressedCommand != 1)
                return false;
            if (!gcodeShorttwo.hasX || !gcodeShorttwo.hasY)
                return false;
            double dist = Math.Sqrt((gcodeShortone.x - gcodeShorttwo.x) * (gcodeShortone.x - gcodeShorttwo.x) + (gcodeShortone.y - gcodeShorttwo.y) * (gcodeShortone.y - gcodeShorttwo.y));
            if (dist > 0.5)
                return false;
            return true;
        }
        /// <summary>
        /// Selects the project root first, so the tree must not be empty. Simulation and Printing
        /// collapse the tree panel, put the project object's editor in the G-code tab, load the
        /// simulation file and draw it. Composing undoes this: it clears the visual buffer, drops
        /// that editor from fctbList and the tab, hides all listed editors and reselects the first
        /// project child. Any other mode only changes the selection and Mode before the status
        /// event fires.
        /// </summary>
        public void ChangeOperationMode(OperationMode Mode)
        {
            treeViewActionObjects.SelectedNode = treeViewActionObjects.Nodes[0];
            this.Mode = Mode;
            ProjectActionObject projectao = GetProjectActionObject();
            string fileName;

            switch (Mode)
            {
                case OperationMode.Simulation:
                case OperationMode.Printing:
                    splitContainerComposeer.Panel1Collapsed = true;
                    tabControlActionObjectProperties.SelectedTab = TPGcode;
                    SetEventAndControlToActionObject(projectao);
                    projectao.HeadStlColors = HeadStlColors;
                    TPGcode.Controls.Add(projectao.GcodeEditor);
                    // The project editor is not added to fctbList here, so this call hides every
                    // listed editor that is not the project editor.
                    setVisibleFCTB(projectao.GcodeEditor);
                    fileName = Constants.PRINT_PATH_SIMUATIONFILE;
                    // The file is loaded first. The last layer and line count are read afterwards,
                    // then the object is drawn, and the range bar and timeline maximum are updated
                    // last.
                    projectao.LoadFile(fileName, false);
                    VisualizationSetting.LastLayerNumber = projectao.LastLayerToDisplay;
                    MaxPrinntingGcodeLines = projectao.GcodeEditor.gcodeBytesList.Count;
                    projectao.Add3DVectorsToGL();
                    updateGcodeLayerRangeBar(projectao, false);
                    RequestSimulationTimeLineMaxValue?.Invoke();
                    break;
                case OperationMode.Composing:
                    treeViewActionObjects.Visible = true;
                    // A line count of 0 marks that no printing G-code is loaded while composing.
                    MaxPrinntingGcodeLines = 0;
                    projectao.clearVisualBuffer();
                    fctbList.Remove(projectao.GcodeEditor);
                    TPGcode.Controls.Remove(projectao.GcodeEditor);
                    updateMaxNumberOfLayerToPrint();
                    setVisibleFCTB(null);
                    if (treeViewActionObjects.Nodes[0].Nodes.Count > 0)
                        SetSelectionNode((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]);
                    splitContainerComposeer.Panel1Collapsed = false;
                    UpdateTreeViewScrollBar();
                    break;
            }
            RequestControlStatusChange?.Invoke();
        }
        /// <summary>
        /// Removes one node. When the node has a parent, its children are moved, in order, to the
        /// end of that parent's children, which promotes them one level. When the node is a root,
        /// each child's object is disposed and the child is dropped. The node's own object is then
        /// marked deleted and disposed, and the selection moves to the parent, which is null for a
        /// root. For example, deleting N with children A and B under P leaves P's children as its
        /// old siblings followed by A and B.
        /// </summary>
        public void deleteNode(TreeNode node)
        {
            if (node == null)
                return;
            ActionObjectTreeNode parent = (ActionObjectTreeNode)node.Parent;
            ActionObjectTreeNode actionObjectTreeNode = (ActionObjectTreeNode)node;

            for (int Inode = 0; Inode < node.Nodes.Count; Inode++)
            {
                ActionObjectTreeNode subNode = (ActionObjectTreeNode)node.Nodes[Inode];
                if (parent == null && subNode.ACTIONOBJECT != null)
                    subNode.ACTIONOBJECT.Dispose();
                // The index is decremented after RemoveAt so that it stays at 0 and the next
                // child, which slides into that slot, is not skipped.
                node.Nodes.RemoveAt(Inode);
                Inode--;
                if (parent != null)
                    parent.Nodes.Add(subNode);   // add to the back of our new parent node
            }
            if (parent != null)
                parent.Nodes.Remove(node);
            else
                treeViewActionObjects.Nodes.Remove(node);
            if (actionObjectTreeNode.ACTIONOBJECT != null)
            {
                actionObjectTreeNode.ACTIONOBJECT.IsDeleted = true;
                actionObjectTreeNode.ACTIONOBJECT.Dispose();
                treeViewActionObjects.SelectedNode = parent;
            }
            // An empty tree would break every Nodes[0] access, so a fresh "Main" project node is
            // added.
            if (treeViewActionObjects.Nodes.Count == 0)
            {
                addNode(TreeNodeType.Project, null, "Main", "");
            }

        }
        /// <summary>
        /// Deletes the selected root-level nodes and also removes them from SelectedNodes and
        /// actionObjectHistory. Selected nodes below the roots are not visited by this loop.
        /// Afterwards it ensures a project root exists, recomputes the layer maximum and raises
        /// redraw and status events.
        /// </summary>
        public void deleteNode()
        {
            // Each selected root is disposed and removed from the tree; unselected roots are kept.
            for (int i = 0; i < treeViewActionObjects.Nodes.Count; i++)
            {
                if (treeViewActionObjects.SelectedNodes.Contains(treeViewActionObjects.Nodes[i]))
                {
                    ActionObjectTreeNode selNode = (ActionObjectTreeNode)treeViewActionObjects.Nodes[i];
                    if (selNode.ACTIONOBJECT != null)
                    {
                        selNode.ACTIONOBJECT.Dispose();
                    }
                    treeViewActionObjects.SelectedNodes.Remove(selNode);
                    actionObjectHistory.Remove(selNode);
                    treeViewActionObjects.Nodes.RemoveAt(i);
                    // Stepping i back after RemoveAt makes the next root, which now sits at i, get
                    // checked.
                    i--;
                }
            }
            if (treeViewActionObjects.Nodes.Count == 0)
            {
                addNode(TreeNodeType.Project, null, "Main", "");
            }
            IsSelectEventStop = false;
            updateMaxNumberOfLayerToPrint();
            GC.Collect();
            GC.SuppressFinalize(this);
            RequestRedraw3D?.Invoke();
            RequestControlStatusChange?.Invoke();
        }
        /// <summary>
        /// With no parent, clears STLnodesList and scans the root nodes. With a parent, scans only
        /// that parent's direct children and appends without clearing. The method does not recurse,
        /// so STL nodes deeper down are not collected by a single call.
        /// </summary>
        public void UpdateSTLNodeList(TreeNode parent = null)
        {
            TreeNodeCollection workingTreeNode = null;
            if (parent == null)
            {
                STLnodesList.Clear();
                workingTreeNode = treeViewActionObjects.Nodes;
            }
            else
                workingTreeNode = parent.Nodes;

            foreach (ActionObjectTreeNode ntreeNode in workingTreeNode)
            {
                if (ntreeNode.TREENODETYPE == TreeNodeType.STL)
                {
                    STLnodesList.Add(ntreeNode);
                }
            }
        }

        /// <summary>
        /// Pre-order, depth-first search of treeNode's descendants, not treeNode itself, for the
        /// first node whose object is the same reference. Returns null if none matches. Passing a
        /// null object matches the first descendant that has no object.
        /// </summary>
        private ActionObjectTreeNode SearchRecursive(ActionObjectTreeNode treeNode, ActionObject actionObject)
        {
            foreach (ActionObjectTreeNode tn in treeNode.Nodes)
            {
                if (tn.ACTIONOBJECT == actionObject)
                {
                    return tn;
                }
                ActionObjectTreeNode foundNode = SearchRecursive(tn, actionObject);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }
        private void CallRecursive(TreeView treeView, ActionObject actionObject)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode tn in nodes)
            {
                SearchRecursive((ActionObjectTreeNode)tn, actionObject);
            }
        }

        /// <summary>
        /// Appends to whichever editor getVisibleFCTB returns, and does nothing when none is
        /// visible.
        /// </summary>
        public void PasteStringIntoGcodeBox(string workString)
        {
            GcodeEditor fctb = getVisibleFCTB();
            if (fctb != null)
            {
                fctb.AppendLine(workString, true);
            }
        }
        /// <summary>
        /// Follows the last child at each level down to a leaf, which is the last node of the
        /// subtree in pre-order. For example, a root with children A and B, where B has child C,
        /// returns C, and a node with no children returns itself.
        /// </summary>
        TreeNode getLastNode(TreeNode subroot)
        {
            if (subroot.Nodes.Count == 0)
                return subroot;
            return getLastNode(subroot.Nodes[subroot.Nodes.Count - 1]);
        }
        /// <summary>
        /// Passes the tree's root collection, so the node is added at the top level rather than
        /// under the project node.
        /// </summary>
        public ActionObjectTreeNode addNode(TreeNodeType treeNodeType, ActionObject ActionObjectToAdd, string text, string fileName)
        {
            return addNode(treeNodeType, ActionObjectToAdd, text, treeViewActionObjects.Nodes, fileName);

        }
        /// <summary>
        /// When called off the UI thread, the same call is re-run on the UI thread through Invoke
        /// and its node is returned. A null Nodes means the children of the project node. Every
        /// node type except Project needs a non-null object, because its editor and elements tree
        /// are registered in the composer's lists and panels. The node always ends as the selected
        /// node, with the tree expanded.
        /// </summary>
        public ActionObjectTreeNode addNode(TreeNodeType treeNodeType, ActionObject ActionObjectToAdd, string text, TreeNodeCollection Nodes, string fileName)
        {

            if (treeViewActionObjects.InvokeRequired)
                return (ActionObjectTreeNode)treeViewActionObjects.Invoke(new Func<ActionObjectTreeNode>(() => addNode(treeNodeType, ActionObjectToAdd, text, Nodes, fileName)));
            ActionObjectTreeNode baseNode = new ActionObjectTreeNode();
            if (Nodes == null)
                Nodes = treeViewActionObjects.Nodes[0].Nodes;
            baseNode.TREENODETYPE = treeNodeType;
            baseNode.ACTIONOBJECT = ActionObjectToAdd;
            baseNode.fileName = fileName;
            if (baseNode.ACTIONOBJECT != null)
            {
                baseNode.ACTIONOBJECT.TEXT = text;
            }
            baseNode.Text = text;
            latestNode = baseNode;
            NameOfLastActionObjectAddedToTreeView = baseNode.Text;

            // The root count is read before the add, so with a lone project root this runs on
            // every add beneath it. For example, "part.stl" gives "part" and "README" gives
            // "NoName".
            if (treeViewActionObjects.Nodes.Count == 1)
                FirstActionObjectInList = RemoveExtensionFromFileName(NameOfLastActionObjectAddedToTreeView);
            LastNodeAddedtoTreeView = baseNode;
            SetTreeViewIcon(baseNode);
            // The node may be built on a worker thread; such calls are marshalled to the UI thread
            // at the top of this method, so the whole add runs there.
            Nodes.Add(baseNode);

            // Only fully opaque objects (Alpha 255), other than drill groups and project nodes,
            // are selected and have HideSelection turned off at this point.
            if (baseNode.TREENODETYPE != TreeNodeType.DrlGroup && baseNode.TREENODETYPE != TreeNodeType.Project && baseNode.ACTIONOBJECT != null && baseNode.ACTIONOBJECT.Alpha == 255)
            {
                treeViewActionObjects.HideSelection = false;
                treeViewActionObjects.SelectedNode = baseNode;

            }
            if (baseNode.TREENODETYPE != TreeNodeType.DrlGroup && (baseNode.TREENODETYPE != TreeNodeType.Project))
            {
            }

            // isSelected is set only for objects with Alpha 255.
            if (baseNode.ACTIONOBJECT != null && baseNode.ACTIONOBJECT.Alpha == 255)
            {
                baseNode.ACTIONOBJECT.isSelected = true;
            }

            if (baseNode.TREENODETYPE != TreeNodeType.Project)
            {
                fctbList.Add(baseNode.ACTIONOBJECT.GcodeEditor);
                baseNode.ACTIONOBJECT.GcodeEditor.Dock = DockStyle.Fill;
                TPGcode.Controls.Add(baseNode.ACTIONOBJECT.GcodeEditor);
                setVisibleFCTB(baseNode.ACTIONOBJECT.GcodeEditor);
                // set up the Elements tree view of the action object and add it to the Properties Section of the composer's GUI
                ElementsTreeViewsList.Add(baseNode.ACTIONOBJECT.treeViewElements);
                splitContainerProperties.Panel1.Controls.Add(baseNode.ACTIONOBJECT.treeViewElements);
                baseNode.ACTIONOBJECT.treeViewElements.Dock = DockStyle.Fill;
                baseNode.ACTIONOBJECT.treeViewElements.BackColor = Color.Black;
                baseNode.ACTIONOBJECT.treeViewElements.BorderStyle = BorderStyle.FixedSingle;
                baseNode.ACTIONOBJECT.treeViewElements.ForeColor = Color.Cyan;
                baseNode.ACTIONOBJECT.treeViewElements.HideSelection = false;
                baseNode.ACTIONOBJECT.treeViewElements.ImageList = img;
                baseNode.ACTIONOBJECT.treeViewElements.Name = "TV_" + text;
                baseNode.ACTIONOBJECT.treeViewElements.Visible = true;
                baseNode.ACTIONOBJECT.treeViewElements.ContextMenuStrip = contextMenuStripSubTreeview;
                // Each elements tree gets the handler once, when its node is added.
                baseNode.ACTIONOBJECT.treeViewElements.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
                setVisibleElementsTreeview(baseNode.ACTIONOBJECT.treeViewElements);
            }
            ConfigureEnableEzPrintButtons();
            baseNode.Initialized = true;
            UpdateTreeViewScrollBar();
            treeViewActionObjects.SelectedNode = baseNode;
            treeViewActionObjects.ExpandAll();
            return baseNode;
        }
        /// <summary>
        /// Scrolls the tree's horizontal bar (bar 0 in the Win32 SetScrollPos call) back to
        /// position 0, inside BeginUpdate and EndUpdate so the tree repaints once.
        /// </summary>
        public void UpdateTreeViewScrollBar()
        {
            treeViewActionObjects.BeginUpdate();
            SetScrollPos(treeViewActionObjects.Handle, 0, 0, true);
            treeViewActionObjects.EndUpdate();
        }
        // if there is no model in the composer, deactivate the ezPrint Buttons. otherwise, enable and adj. the text of the ezPrint Buttons
        public void ConfigureEnableEzPrintButtons()
        {
            // Nodes[0] is always the project node, and the loaders add objects under it, so a
            // model is present when the project node has a child.
            bool modelPresent = treeViewActionObjects.Nodes[0].Nodes.Count > 0;
            // The two buttons take opposite states: repeat-last-print is enabled only when no
            // model is loaded, and slice-and-print only when one is. Each button's colour follows
            // its state.
            SetEnabledPropertyOfButton(buttonRepeateLastPrint, !modelPresent);
            SetEnabledPropertyOfButton(ButtonSliceAndPrintFaster, modelPresent);

            if (!modelPresent)
            {
                textBoxEzSliceInstructions.Text = "Load STL or GCODE OBJECT\nby PRESSING the OBJECT\nButton ABOVE";
                ButtonSliceAndPrintFaster.Text = "";
            }
            else if (treeViewActionObjects.Nodes[0].Nodes.Count > 0)
            {
                // The text is set from the project node's first object only.
                if (((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]).ACTIONOBJECT == null)
                    return;
                // The button text follows the first child's type: STLFile gives "Slice STL and
                // Print", Gcode gives "Print from GCODE", and any other type, Pcode included, gets
                // the generic text. If that first child has no object, the earlier text is left as
                // it was.
                if (((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]).ACTIONOBJECT.actionType == ActionType.STLFile)
                {
                    textBoxEzSliceInstructions.Text = "Orient STL Object for printing, then press Slice and Print";
                    ButtonSliceAndPrintFaster.Text = "Slice STL and Print";
                }
                else if (((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]).ACTIONOBJECT.actionType == ActionType.Gcode)
                {
                    textBoxEzSliceInstructions.Text = "Orient Gcode Object for printing, then press Print";
                    ButtonSliceAndPrintFaster.Text = "Print from GCODE";
                }
                else
                {
                    textBoxEzSliceInstructions.Text = "Orient Objects for printing, then press Slice and Print";
                    ButtonSliceAndPrintFaster.Text = "Slice and Print";
                }
            }
        }
        /// <summary>
        /// Enabled buttons are coloured Lime and disabled ones DimGray, so the colour always
        /// matches the state.
        /// </summary>
        public void SetEnabledPropertyOfButton(Button ButtonToSet, bool enable)
        {
            if (enable)
            {
                ButtonToSet.Enabled = true;
                ButtonToSet.BackColor = System.Drawing.Color.Lime;
            }
            else
            {
                ButtonToSet.Enabled = false;
                ButtonToSet.BackColor = System.Drawing.Color.DimGray;
            }
        }
        /// <summary>
        /// Shows the matching editor and hides every other undisposed editor in fctbList. Disposed
        /// editors are skipped. Passing null, or an editor not in the list, hides all listed
        /// editors and leaves the given one untouched.
        /// </summary>
        private void setVisibleFCTB(GcodeEditor gcodeEditor)
        {
            bool foundgcodeEditorObject = false;
            foreach (GcodeEditor fctb in fctbList)
            {
                if (!fctb.IsDisposed)
                {
                    if (fctb == gcodeEditor)
                    {
                        foundgcodeEditorObject = true;
                        fctb.Visible = true;
                    }
                    else
                    {
                        fctb.Visible = false;
                    }
                }
            }
            if (!foundgcodeEditorObject)
            {
            }
        }
        /// <summary>
        /// Works the same way as setVisibleFCTB for PropertiesGridList, and the grid that is shown
        /// also gets contextMenuStrip2 attached.
        /// </summary>
        private void setVisiblePropertyGrid(PropertyGrid PropertiesGridView)
        {
            bool foundPropertiesGridViewObject = false;
            foreach (PropertyGrid fctb in PropertiesGridList)
            {
                if (!fctb.IsDisposed)
                {
                    if (fctb == PropertiesGridView)
                    {
                        foundPropertiesGridViewObject = true;
                        fctb.Visible = true;
                        fctb.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        fctb.Visible = false;
                    }
                }
            }
        }

        // sets the variable TreeViewToSet to visible while hiding the other TreeViews
        private void setVisibleElementsTreeview(TreeView TreeViewToSet)
        {
            // addNode fills splitContainerProperties.Panel1 with every elements tree, all docked
            // Fill, so the shown tree is brought to the front and invalidated to sit on top of the
            // others.
            bool foundTreeViewToSetObject = false;
            foreach (TreeView fctb in ElementsTreeViewsList)
            {
                if (!fctb.IsDisposed)
                {
                    if (fctb == TreeViewToSet)
                    {
                        foundTreeViewToSetObject = true;
                        fctb.Visible = true;
                        fctb.BringToFront();
                        fctb.Invalidate();
                    }
                    else
                    {
                        fctb.Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first editor in fctbList whose Visible is true, in list order, or null. In
        /// WinForms, Visible reads false while any parent is hidden, so no editor is found when its
        /// container is not on screen.
        /// </summary>
        public GcodeEditor getVisibleFCTB()
        {
            foreach (GcodeEditor fctb in fctbList)
            {
                if (fctb.Visible)
                {
                    return fctb;
                }
            }
            return null;
        }
        /// <summary>
        /// The editor the Find and replace panel works on: the raw text while its tab is shown, else the visible object editor.
        /// </summary>
        public GcodeEditor getFindReplaceFCTB()
        {
            return RTBRawText.Visible ? RTBRawText : getVisibleFCTB();
        }
        /// <summary>
        /// Cuts at the last dot. An index below 1 means there is no dot, or the dot is the first
        /// character, and gives "NoName". For example, "part.v2.stl" gives "part.v2", while
        /// ".gitignore" and "README" both give "NoName".
        /// </summary>
        public string RemoveExtensionFromFileName(string fileNameToRemoveExtensionfrom)
        {
            string strippedfileName = "NoName";
            int indexofExtension = fileNameToRemoveExtensionfrom.LastIndexOf(".");
            if (indexofExtension < 1)
                return strippedfileName;
            strippedfileName = fileNameToRemoveExtensionfrom.Substring(0, indexofExtension);
            return strippedfileName;
        }
        /// <summary>
        /// Walks the whole tree. Nodes without an object keep their icon, but their children are
        /// still visited.
        /// </summary>
        public void UpdateTreeViewIcons()
        {
            TraverseTreeViewIcons(treeViewActionObjects.Nodes);
        }
        private void TraverseTreeViewIcons(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode workNode in nodes)
            {
                if (workNode.ACTIONOBJECT != null)
                {
                    SetTreeViewIcon(workNode);
                }
                //Recursive call
                TraverseTreeViewIcons(workNode.Nodes);
            }
        }
        /// <summary>
        /// Locked objects use index 9 for both states and return early. Otherwise the node type
        /// picks an (unselected, selected) pair of image-list positions. Nodes without an object
        /// still go through the switch, so the project node gets 22 and 23. Types with no case keep
        /// their current indices.
        /// </summary>
        public void SetTreeViewIcon(ActionObjectTreeNode NodeToSetIcon)
        {
            TreeNodeType treeNodeType = NodeToSetIcon.TREENODETYPE;
            if (NodeToSetIcon.ACTIONOBJECT == null)
            {

            }
            else if (NodeToSetIcon.ACTIONOBJECT.isLocked)
            {
                NodeToSetIcon.ImageIndex = 9;
                NodeToSetIcon.SelectedImageIndex = 9;
                return;
            }
            switch (treeNodeType)
            {
                case TreeNodeType.CNC:
                    NodeToSetIcon.ImageIndex = 0;
                    NodeToSetIcon.SelectedImageIndex = 1;
                    break;
                case TreeNodeType.Drl:
                case TreeNodeType.DrlGroup:
                    NodeToSetIcon.ImageIndex = 2;
                    NodeToSetIcon.SelectedImageIndex = 3;
                    break;
                case TreeNodeType.MillToolPath:
                    NodeToSetIcon.ImageIndex = 2;
                    NodeToSetIcon.SelectedImageIndex = 3;
                    break;
                case TreeNodeType.DXF:
                    NodeToSetIcon.ImageIndex = 4;
                    NodeToSetIcon.SelectedImageIndex = 5;
                    break;
                case TreeNodeType.Gerber:
                    NodeToSetIcon.ImageIndex = 6;
                    NodeToSetIcon.SelectedImageIndex = 7;
                    break;
                case TreeNodeType.GerberAperature:
                    NodeToSetIcon.ImageIndex = 6;
                    NodeToSetIcon.SelectedImageIndex = 7;
                    break;
                case TreeNodeType.GCode:
                case TreeNodeType.PCode:
                    NodeToSetIcon.ImageIndex = 8;
                    NodeToSetIcon.SelectedImageIndex = 9;
                    break;
                case TreeNodeType.Group:
                    NodeToSetIcon.ImageIndex = 10;
                    NodeToSetIcon.SelectedImageIndex = 11;
                    break;
                case TreeNodeType.HPGL:
                    NodeToSetIcon.ImageIndex = 12;
                    NodeToSetIcon.SelectedImageIndex = 13;
                    break;
                case TreeNodeType.HyBMP:
                    NodeToSetIcon.ImageIndex = 14;
                    NodeToSetIcon.SelectedImageIndex = 15;
                    break;
                case TreeNodeType.Photo:
                    NodeToSetIcon.ImageIndex = 14;
                    NodeToSetIcon.SelectedImageIndex = 15;
                    break;
                case TreeNodeType.Project:
                    NodeToSetIcon.ImageIndex = 22;
                    NodeToSetIcon.SelectedImageIndex = 23;
                    break;
                case TreeNodeType.STL:
                    NodeToSetIcon.ImageIndex = 24;
                    NodeToSetIcon.SelectedImageIndex = 25;
                    break;
                case TreeNodeType.SVG:
                case TreeNodeType.SVGFolder:
                    NodeToSetIcon.ImageIndex = 26;
                    NodeToSetIcon.SelectedImageIndex = 27;
                    break;
                case TreeNodeType.Text:
                    NodeToSetIcon.ImageIndex = 28;
                    NodeToSetIcon.SelectedImageIndex = 29;
                    break;
                case TreeNodeType.TextMessage:
                    NodeToSetIcon.ImageIndex = 28;
                    NodeToSetIcon.SelectedImageIndex = 29;
                    break;
                case TreeNodeType.Shell:
                    NodeToSetIcon.ImageIndex = 28;
                    NodeToSetIcon.SelectedImageIndex = 29;
                    break;
                case TreeNodeType.PointCloud:
                    NodeToSetIcon.ImageIndex = 18;
                    NodeToSetIcon.SelectedImageIndex = 19;
                    break;
                case TreeNodeType.PickPlace:
                    NodeToSetIcon.ImageIndex = 30;
                    NodeToSetIcon.SelectedImageIndex = 31;
                    break;
                case TreeNodeType.STEP:
                    NodeToSetIcon.ImageIndex = 34;
                    NodeToSetIcon.SelectedImageIndex = 35;
                    break;
            }
        }
        /// <summary>
        /// Elements without an object are left unchanged. Listed element types use the same index
        /// for the selected and unselected states, and unlisted types keep their current icons.
        /// </summary>
        public void SetTreeViewElementIcon(ActionElementTreeNode NodeToSetIcon)
        {
            ZalnotraElementType elementType = NodeToSetIcon.DXFELEMENTTYPE;
            if (NodeToSetIcon.ACTIONELEMENT == null)
                return;
            switch (elementType)
            {
                case ZalnotraElementType.Arc:
                    NodeToSetIcon.ImageIndex = 0;
                    NodeToSetIcon.SelectedImageIndex = 0;
                    break;
                case ZalnotraElementType.Line:
                    NodeToSetIcon.ImageIndex = 1;
                    NodeToSetIcon.SelectedImageIndex = 1;
                    break;
                case ZalnotraElementType.PolyLine:
                    NodeToSetIcon.ImageIndex = 2;
                    NodeToSetIcon.SelectedImageIndex = 2;
                    break;
                case ZalnotraElementType.Circle:
                    NodeToSetIcon.ImageIndex = 3;
                    NodeToSetIcon.SelectedImageIndex = 3;
                    break;
                case ZalnotraElementType.BezierSpline:
                    NodeToSetIcon.ImageIndex = 4;
                    NodeToSetIcon.SelectedImageIndex = 4;
                    break;
                case ZalnotraElementType.Rectangle:
                    NodeToSetIcon.ImageIndex = 5;
                    NodeToSetIcon.SelectedImageIndex = 5;
                    break;
            }
        }
        /// <summary>
        /// Measures the object's TEXT in its FONT on a Graphics created from the scratchPad bitmap,
        /// so the size is in that bitmap's pixel units.
        /// </summary>
        public SizeF GetStringDimensions(ActionObject workingFontObject)
        {
            Graphics mGraphics = Graphics.FromImage(this.scratchPad);
            SizeF ASize = mGraphics.MeasureString(workingFontObject.TEXT, workingFontObject.FONT);
            return ASize;

        }
        /// <summary>
        /// Stores the chosen path, limited by the filter to .rcp or any file, in CurrentRecipeName.
        /// Unlike buttonBrowseforRecipe_Click, this handler does not call Save on the settings.
        /// </summary>
        private void openRecipeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "Recipe Files (.rcp)|*.rcp|All Files(*.*)|*.*";
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.CurrentRecipeName = openFileDialog1.FileName;
            }
        }

        public void applyMouseOffsetsToSelectedObjects()
        {
        }
        /// <summary>
        /// Saves the chosen path at once. The label below is refreshed whether or not the dialog
        /// was cancelled, and only when the file returned by getRecipe(6) exists.
        /// </summary>
        private void buttonBrowseforRecipe_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.CurrentRecipeName = openFileDialog1.FileName;
                Properties.Settings.Default.Save();
            }
            if (File.Exists(getRecipe(6)))
                PreRecipeForGcodeeGeneration.Text = Path.GetFileName(getRecipe(6));

        }
        /// <summary>
        /// Shows the current mouse deltas in their labels using their default ToString form.
        /// </summary>
        public void DisplayMouseMoveOffsets()
        {
            labelMouseDeltaX.Text = mouseMoveDeltaX.ToString();
            labelMouseDeltaY.Text = mouseMoveDeltaY.ToString();
        }
        /// <summary>
        /// Delete and cut share one routine and differ only in the moveToClipboard flag: false
        /// here, true in cutSelectedFontObject().
        /// </summary>
        public void deleteSelectedFontObject()
        {
            cutSelectedFontObject(false);
        }
        public void cutSelectedFontObject()
        {
            cutSelectedFontObject(true);

        }
        public void cutSelectedFontObject(bool moveToClipboard)
        {
            
        }
    }
}
