/*
 * Lets the user pick action objects from the tree view, copies values from the parameter controls
 * into the selected objects, and moves, arranges and aligns selected objects on the bed. When a
 * node is chosen, SelectActionOBjectandUpdateAllSettings sets WORKINGACTIONOBJECT, loads any
 * type-specific display, and marks the object selected while UpdatingActionObjectFlag is raised.
 * The spin-box and checkbox ValueChanged handlers return early while that flag is up or when no
 * nodes are selected; otherwise they write into each selected object, choosing the target field by
 * the control's Name. Each movement method calls PushActionObjectMoveHistory(true) before and
 * after changing offsets, then asks the host for a 3D redraw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Only marks the clipboard object as selected and requests a redraw; nothing is added to
        /// the tree here, and a null clipboard does nothing.
        /// </summary>
        public void pasteSelectedFontObject()
        {

            if (fontObjectClipboard != null)
            {
                fontObjectClipboard.ISSELECTED = true;

                RequestRedraw3D?.Invoke();



            }
        }
        #region ********************BASIC COM OBJ CONTROL

        private void addCOMActionToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion ********************BASIC COM OBJ CONTROL
        

        #region ********************Load Project File and related stuff*************
        private void ProjectComposer_Load(object sender, EventArgs e)
        {
            // Makes the composer selectable so it can take keyboard focus, then wires events and
            // controls for the project action object first and the Zebra G-code object second.
            SetStyle(ControlStyles.Selectable, true);
            SetEventAndControlToActionObject(GetProjectActionObject());
            SetEventAndControlToActionObject(ZebraGcodeActionObject);

        }

        #endregion ********************Load Project File and related stuff*************
        #region Events
       

        /// <summary>
        /// Opens the properties dialog for the tree's current node, preloaded with that object's
        /// display settings, and copies the edited values back only when the dialog returns OK.
        /// SelectedNode is cast to ActionObjectTreeNode. A node without an action object returns
        /// before any dialog is built.
        /// </summary>
        private void lockNode(object sender)
        {
            ActionObjectTreeNode workingNode = (ActionObjectTreeNode)treeViewActionObjects.SelectedNode;

            if (workingNode.ACTIONOBJECT == null) return;

            RightClickDialog NodeProperties = new RightClickDialog(workingNode.ACTIONOBJECT.visible, workingNode.ACTIONOBJECT.isLocked, 
                workingNode.ACTIONOBJECT.supressed, this);

            NodeProperties.CBLock.Checked = workingNode.ACTIONOBJECT.isLocked;
            NodeProperties.CBShowFaces.Checked = workingNode.ACTIONOBJECT.ShowFaces;
            NodeProperties.CBShowEdges.Checked = workingNode.ACTIONOBJECT.ShowEdges;
            NodeProperties.CBSupress.Checked = workingNode.ACTIONOBJECT.supressed;
            NodeProperties.buttonSelectFaceColor.BackColor = NodeProperties.FaceColor = workingNode.ACTIONOBJECT.FaceColor;
            NodeProperties.buttonSelectEdgeColor.BackColor = NodeProperties.EdgeColor = workingNode.ACTIONOBJECT.EdgeColor;
            // The opacity track bars take the alpha channel (0–255) of each colour, so each track
            // bar's Minimum/Maximum must admit that range, or setting Value throws
            // ArgumentOutOfRangeException.
            NodeProperties.trackBarFaceOpacity.Value = workingNode.ACTIONOBJECT.FaceColor.A;
            NodeProperties.trackBarEdgeOpacity.Value = workingNode.ACTIONOBJECT.EdgeColor.A;
            NodeProperties.textBoxInputText.Text = workingNode.ACTIONOBJECT.TEXT;            
            
            // Puts the dialog exactly over this control: its top-left corner is the control's
            // screen origin and its size is the control's size, so it covers the composer.
            Point DisplayLocation = this.PointToScreen(new Point(0, 0));
            NodeProperties.StartPosition = FormStartPosition.Manual;
            NodeProperties.Size = new Size(this.Width, this.Height);
            NodeProperties.TopMost = true;
            NodeProperties.Location = DisplayLocation;
            NodeProperties.BringToFront();
            


            // ShowDialog blocks until the dialog closes, so all the reads below see the user's
            // final choices.
            NodeProperties.ShowDialog();

            // On any other result the object is left unchanged, but the redraw below is still
            // requested.
            if (NodeProperties.DialogResult == DialogResult.OK)
            {
                workingNode.ACTIONOBJECT.isLocked = NodeProperties.locked;
                workingNode.ACTIONOBJECT.visible = NodeProperties.show;                
                workingNode.ACTIONOBJECT.supressed = NodeProperties.supressed;
                workingNode.ACTIONOBJECT.FaceColor = NodeProperties.FaceColor;
                workingNode.ACTIONOBJECT.EdgeColor = NodeProperties.EdgeColor;
                workingNode.ACTIONOBJECT.TEXT = NodeProperties.textBoxInputText.Text;
                workingNode.ACTIONOBJECT.ShowFaces = NodeProperties.CBShowFaces.Checked;
                workingNode.ACTIONOBJECT.ShowEdges = NodeProperties.CBShowEdges.Checked;
                NodeProperties.Close();

            }

            RequestRedraw3D?.Invoke();
        }

        #endregion Events
        #region Node Selection Functions

        private void treeViewActionObjects_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }


        /// <summary>
        /// Clears every node from the tree, not just the selection, so any caller loses the whole
        /// tree contents.
        /// </summary>
        void DeselectAll()
        {
            treeViewActionObjects.Nodes.Clear();

        }

        /// <summary>
        /// Makes NewNode the working object and updates the per-type display. A null node returns
        /// at once. Selecting the same node twice in a row toggles ISSELECTED instead and returns
        /// without redrawing. The Project case and a DrlGroup node without an object also return
        /// early, skipping the selection flag and the redraw at the end.
        /// </summary>
        public void SelectActionOBjectandUpdateAllSettings(ActionObjectTreeNode NewNode)
        {
            
                if (NewNode == null) return;
                if (NewNode != null)
                {
                    // lastNode records every non-null request, while LastNodeSelected is only
                    // updated once the repeat-click check below has been passed.
                    lastNode = NewNode;

                    if (LastNodeSelected == NewNode)
                    {
                        if (NewNode.ACTIONOBJECT != null)
                        {
                            // Repeat click: ISSELECTED becomes the opposite of the node's Checked
                            // state. For example, a checked node becomes deselected. The early
                            // return leaves LastNodeSelected unchanged, so the next click on the
                            // same node toggles again.
                            NewNode.ACTIONOBJECT.ISSELECTED = !NewNode.Checked;
                            return;
                        }
                    }
                    else
                    {
                    }
                }
                LastNodeSelected = NewNode;

                // With Shift up, ModifierKeys & Shift is 0 and the previous working object is
                // deselected. With Shift held it stays selected, so successive clicks build a
                // multi-selection.
                if ((Control.ModifierKeys & Keys.Shift) == 0)
                    if (WORKINGACTIONOBJECT != null)
                        WORKINGACTIONOBJECT.isSelected = false;
                switch (NewNode.TREENODETYPE)
                {
                    case TreeNodeType.Project:
                        // A Project node gets a fresh, empty ActionObject as the working object.
                        // The return skips the ISSELECTED step below for it.
                        WORKINGACTIONOBJECT = new ActionObject();
                        
                        DrawAllSTLObjects();
                        RequestRedraw3D?.Invoke();
                        return;

                    case TreeNodeType.DXF:
                        DXFActionObject _dxfactionobject = (DXFActionObject)NewNode.ACTIONOBJECT;
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        // Reads the whole DXF file at FULLFILENAME into the object's raw-text box
                        // on every selection. StreamReader throws FileNotFoundException if the
                        // file is gone.
                        StreamReader readdxf = new StreamReader(_dxfactionobject.FULLFILENAME);
                        _dxfactionobject.RTBRawTextDisplay.Text = readdxf.ReadToEnd();
                        readdxf.Close();

                        break;

                    case TreeNodeType.SVG:
                        SvgActionObject _svgActionObject = (SvgActionObject)NewNode.ACTIONOBJECT;
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;

                    case TreeNodeType.STL:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        LastSTLActionObjectEdited = (STLActionObject)NewNode.ACTIONOBJECT;

                        break;
                    case TreeNodeType.GCode:
                    case TreeNodeType.PCode:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        RequestControlStatusChange?.Invoke();

                        break;
                    case TreeNodeType.MillToolPath:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        RequestControlStatusChange?.Invoke();

                        break;
                    case TreeNodeType.DrlGroup:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        if (WORKINGACTIONOBJECT == null)
                            return;

                        // Shows the tool and diameter, e.g. tool 3 with diameter 0.8 gives "T3
                        // Dia=0.8". The diameter uses the current culture, while the drill centres
                        // below use the invariant culture, so they always print with '.' decimals,
                        // e.g. "X1.5 Y2".
                        int toolNumber = ((DrillActionGroup)WORKINGACTIONOBJECT).toolNumber;

                        textBoxToolDiameter.Text = "T" + toolNumber.ToString() + " Dia=" + ((DrillActionGroup)WORKINGACTIONOBJECT).diameter.ToString();
                        listBoxDrillCenters.Items.Clear();
                        foreach (PointF drillPoint in ((DrillActionGroup)WORKINGACTIONOBJECT).drillCenters)
                        {
                            listBoxDrillCenters.Items.Add("X" + drillPoint.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Y" + drillPoint.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        }
                        break;

                    case TreeNodeType.GerberAperature:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;

                    case TreeNodeType.Gerber:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;

                    case TreeNodeType.TextMessage:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;

                    case TreeNodeType.Drl:

                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        break;

                    case TreeNodeType.Text:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        break;

                    case TreeNodeType.Shell:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        break;

                    case TreeNodeType.HPGL:
                        // HPGL objects get the same raw-text load as DXF, read from the working
                        // object's FULLFILENAME.
                        WORKINGACTIONOBJECT = (HPGLActionObject)NewNode.ACTIONOBJECT;
                        StreamReader readhpgl = new StreamReader(WORKINGACTIONOBJECT.FULLFILENAME);
                        WORKINGACTIONOBJECT.RTBRawTextDisplay.Text = readhpgl.ReadToEnd();
                        readhpgl.Close();

                        break;

                    case TreeNodeType.PointCloud:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;

            

                    case TreeNodeType.HyBMP:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;

                        break;
                    case TreeNodeType.Group:
                        WORKINGACTIONOBJECT = NewNode.ACTIONOBJECT;
                        break;

                }
           

            // The flag is raised around the selection change so that any spin-box or checkbox
            // ValueChanged handler firing meanwhile returns early and does not write into the
            // selected objects.
            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT.ISSELECTED = true;           
            UpdatingActionObjectFlag = false;


            // Redraws the STL objects locally, then asks the host, through the event, for a full
            // 3D redraw.
            DrawAllSTLObjects();

            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Loads the image parameters into the spin boxes. NumericUpDown.Value throws
        /// ArgumentOutOfRangeException outside Minimum/Maximum, so the object's values must lie
        /// within each control's range.
        /// </summary>
        private void UpdateParamGuiFromActionObject(ActionObject workingObject)
        {
           
            NUDDPmm.Value = (decimal)workingObject.DPmm;
            NUDGamma.Value = (decimal)workingObject.GammaLevel;
            NUDContrast.Value = (decimal)workingObject.ContrastLevel;
           
        }

        /// <summary>
        /// Fills the drill panel for a clicked drill group. The node's object is cast to
        /// DrillActionGroup, so the node must hold one. A tool number of 0 or below leaves the
        /// previous panel contents in place. The centres are added as PointF items, so they show in
        /// PointF's own text form rather than the "X.. Y.." form used during selection.
        /// </summary>
        private void DisplayTools(TreeNodeMouseClickEventArgs e)
        {
            DrillActionGroup DAG = (DrillActionGroup)((ActionObjectTreeNode)e.Node).ACTIONOBJECT;
            if (DAG == null) return;
            int toolNumber = DAG.toolNumber;
            if (toolNumber > 0)
            {
                textBoxToolDiameter.Text = "T" + toolNumber.ToString() + " Dia=" + DAG.diameter.ToString();
                listBoxDrillCenters.Items.Clear();
                foreach (PointF drillPoint in DAG.drillCenters)
                {
                    listBoxDrillCenters.Items.Add(drillPoint);
                }
            }
        }


        /// <summary>
        /// Same pattern for an aperture group: the text box shows the aperture X and Y sizes
        /// separated by a space, and the list shows the pad centres. This only happens when the
        /// tool number is positive.
        /// </summary>
        private void DisplayAperaturePadInfo(TreeNodeMouseClickEventArgs e)
        {
            AperatureActionGroup DAG = (AperatureActionGroup)((ActionObjectTreeNode)e.Node).ACTIONOBJECT;
            if (DAG == null) return;
            int toolNumber = DAG.toolNumber;
            if (toolNumber > 0)
            {
                textBoxToolDiameter.Text = DAG.aperatureX.ToString() + " " + DAG.aperatureY.ToString();
                listBoxDrillCenters.Items.Clear();
                foreach (PointF drillPoint in DAG.PadCenters)
                {
                    listBoxDrillCenters.Items.Add(drillPoint);
                }
            }
        }


        #endregion Node Selection Functions
        #region Misc Events

        private void addHyTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes the file drop-down first, so the menu does not stay open over the file
            // dialog.
            TSBFileOperations.HideDropDown();
            openHYTEXTandAdd2Treeview();
        }



        private void addHyTextFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            // On hover, fills the menu item with the entries from the given history list under the
            // "HYTXT" key.
            RegMemory.PopulateTSMIWithRecentFiles(tsmi,RegMemory.FontFileHistory , "HYTXT");
        }

        /// <summary>
        /// Makes sure InstallationProjectsPath exists, then starts the dialog in the last HYTXT
        /// directory if that directory still exists.
        /// </summary>
        public void openHYTXTFile()
        {
            OpenFileDialog opf = new OpenFileDialog();

            if (!Directory.Exists(InstallationProjectsPath))
            {
                Directory.CreateDirectory(InstallationProjectsPath);
            }
            string LastDir = RegMemory.GetLastdirectoryUsed("HYTXT");
            if (Directory.Exists(LastDir))
            {
                opf.InitialDirectory = LastDir;
            }
            opf.Filter = "HYTXT files (*.hytxt)|*.hytxt|SMSTXT files (*.smstxt)|*.smstxt|SHELLTXT files (*.shelltxt)|*.shelltxt|All files (*.*)|*.*";

            if (opf.ShowDialog() == DialogResult.OK)
            {
                string ext = Path.GetExtension(opf.FileName);
                // The extension test ignores case, so ".HYTXT" also creates a text object. Files
                // picked through the other filters create nothing here, yet they are still saved
                // to the recent-file history below.
                if (ext.ToLower().Equals(".hytxt"))
                {
                    CreateTextObject(opf.FileName, true, false);
                }

                RegMemory.SaveToRecentFileHistory(opf.FileName);
            }
            else
            {
                // Cancelling the dialog also reaches this branch and shows the message.
                MessageBox.Show("Error: please select a file a try again.");
            }
        }


        #endregion Misc Events

        /// <summary>
        /// Ignores clicks when there is no selected node or the selected node has no object. The
        /// event args are cast to MouseEventArgs to read the button, and only a right click
        /// requests a redraw.
        /// </summary>
        private void treeViewActionObject_Click(object sender, EventArgs e)
        {
            
            if (treeViewActionObjects.SelectedNode == null)
                return;
            if (((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT == null)
                return;
            #region Button right = edit button
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                if (RequestRedraw3D == null)
                    return;

                RequestRedraw3D?.Invoke();
            }
            #endregion Button right = edit button

        }

        #region NUD and gui updating

        private void buttonBrowseforRecipe_Click_1(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Depth-first search of the tree for a node matching both type and text. Nodes without an
        /// action object are never matched, but their children are still searched. The foreach
        /// casts every node to ActionObjectTreeNode.
        /// </summary>
        private void selectNode(TreeNodeCollection nodes, TreeNodeType treeNodeType, string NodeTextToMatch)
        {


            foreach (ActionObjectTreeNode node in nodes)
            {
                if (node.ACTIONOBJECT != null)
                {

                    if (node.TREENODETYPE == treeNodeType )
                    {
                        if ( node.Text == NodeTextToMatch)
                        {
                            treeViewActionObjects.SelectedNode = node;
                            return;
                        }
                    }
                }
                selectNode(node.Nodes, treeNodeType, NodeTextToMatch);
            }

        }




        private void NUDZUpClear_ValueChanged(object sender, EventArgs e)
        {

            // Unlike the shared spin-box handler, this one writes every GUI value into the working
            // object at once.
            writeGUIToActionObject(WORKINGACTIONOBJECT);
        }

        #endregion NUD and gui updating


        #region Util functions and misc 

        private void cleanFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Empties the tree and adds back a single Project node named "Main", which leaves a
            // fresh, empty project.
            treeViewActionObjects.Nodes.Clear();


            addNode(TreeNodeType.Project, null, "Main", "");

            RequestRedraw3D?.Invoke();

        }
        public void SetAllActionObjectComboValues(ComboBox WorkBox)
        {



            // Walks the tree's multi-selection collection, skipping null nodes and nodes without
            // an object.
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node == null)
                {
                    continue;
                }
                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }
                switch (WorkBox.Name)
                {
                    case "ComboBoxHeadType":

                        // Only the "ComboBoxHeadType" name has an effect. The value is read from
                        // cmbHeadType, whatever WorkBox is, and its index is cast straight to the
                        // HeadType enum.
                        node.ACTIONOBJECT.HeadTypeIndex = (HeadType)cmbHeadType.SelectedIndex;
                        break;
                    default:
                        break;
                }
               
            }
        }
        /// <summary>
        /// The switch is keyed on the control's Name, so renaming a spin box silently stops its
        /// value from being stored. "NudHeadNum" reads the spin box that changed, and
        /// "NuDHeadIndex" reads NudHeadIndex.
        /// </summary>
        public void SetAllActionObjectNudValues(ActionObject actionObject, NumericUpDown WorkNud)
        {
            // Apart from "NudHeadNum", each case reads its own named field rather than WorkNud.
            // The (int) casts truncate the decimal toward zero, so a feed rate of 12.7 stores 12.
            // Names with no case fall to default and change nothing.
            switch (WorkNud.Name)
            {

                case "NudHeadNum":
                    actionObject.HeadTypeIndex = (HeadType)(int)(WorkNud.Value);
                    break;

                case "NudPower":
                    actionObject.LASERPOWER = (int)NudPower.Value;
                    break;
                case "NudZDown":
                    actionObject.ZDOWN = (float)NudZDown.Value;
                    break;
                case "NudZUpClear":
                    actionObject.ZUPCLEAR = (float)NudZUpClear.Value;
                    break;
                case "NudZPos":
                    actionObject.ZPOS = (float)NudZPos.Value;
                    break;
                case "NudZStep":
                    actionObject.ZStep = (float)NudZStep.Value;
                    break;
                case "NudZQStep":
                    actionObject.ZQStep = (float)NudZQStep.Value;
                    break;
                case "NudToolOffset":
                    actionObject.ToolOffset = (float)NudToolOffset.Value;
                    break;
                case "NudFeedRate":
                    actionObject.FEEDRATE = (int)NudFeedRate.Value;
                    break;
                case "NuDHeadIndex":
                    actionObject.ToolPosition = (int)NudHeadIndex.Value;
                    break;
                case "NudDiameter":
                    actionObject.ToolDiameter = (float)NudDiameter.Value;
                    break;
                case "NudPitch":
                    actionObject.Pitch = (float)NudPitch.Value;
                    break;
                case "NudPercentOverlap":
                    actionObject.OVERLAP = (float)NudPercentOverlap.Value;
                    break;
                    case "NuDToolChangeX":
                        actionObject.ToolChangeLocationX = (int)NUDToolChangeX.Value;
                        break;
                    case "NuDToolChangeY":
                        actionObject.ToolChangeLocationY = (int)NUDToolChangeY.Value;
                        break;
                    case "NuDToolChangeZ":
                        actionObject.ToolChangeLocationZ = (int)NUDToolChangeZ.Value;
                        break;


                default:
                    break;

            }
        }

        /// <summary>
        /// The selected object's own layer height is used only when it is positive. For example, 0
        /// falls through to the largest height found anywhere in the tree.
        /// </summary>
        public float GetLayerHeight()
        {
            
            ActionObject actionObject = GetSelectedActionObject();
            if (actionObject != null)
                if (actionObject.LayerHeight > 0)
                    return actionObject.LayerHeight;
            return GetMaxLayerHeight(treeViewActionObjects.Nodes);
        }
        
        /// <summary>
        /// In any Mode other than the enum's default value, returns the project object's layer
        /// height without walking the tree. Otherwise it recurses and returns the largest value
        /// among each node and its subtree. For example, 0.2 on a node and 0.3 on its child gives
        /// 0.3. An empty tree, or all heights ≤ 0, gives 0.
        /// </summary>
        public float GetMaxLayerHeight(TreeNodeCollection Nodes)
        {
           

            float max = (float)0;
            if (Mode != default(OperationMode))
                return GetProjectActionObject().LayerHeight;
            foreach (ActionObjectTreeNode node in Nodes)
            {
                float n_max = GetMaxLayerHeight(node.Nodes);
                if (max < n_max)
                    max = n_max;
                if (node.ACTIONOBJECT != null)
                {
                    if (max < node.ACTIONOBJECT.LayerHeight)
                        max = node.ACTIONOBJECT.LayerHeight;
                }
            }
            return max;
        }
        public void SetAllActionObjectCBValues(ActionObjectTreeNode node, Control workCB, bool IsForceSelected)
        {
            if (node == null)
                return;
            if (node.ACTIONOBJECT != null)
            {
                // workCB is cast to CheckBox or ComboBox according to its Name, so each name must
                // belong to the matching control type. "cbProfileOnly" stores GetProfileStatus()
                // rather than the box's Checked value.
                switch (workCB.Name)
                {

                    case "cbGenerateONLYDrillCode":
                        node.ACTIONOBJECT.CBGenerateONLYDrillCode = ((CheckBox)workCB).Checked;
                        break;

                    case "cbTrackVectorOn4thAxis":
                        node.ACTIONOBJECT.CBTrackVectorOn4thAxis = ((CheckBox)workCB).Checked;
                        break;
                    case "cbCoolant":
                        node.ACTIONOBJECT.Coolant = ((CheckBox)workCB).Checked;
                        break;
                    case "cbProfileOnly":
                        node.ACTIONOBJECT.CBProfileStatus = GetProfileStatus();
                        break;
                    case "cmbDrillMode":
                        {
                            node.ACTIONOBJECT.DrillMode = (DrillMode)((ComboBox)workCB).SelectedIndex;
                        }
                        break;
                    case "cmbInFill":
                        {
                            node.ACTIONOBJECT.InFill = (InFillMode)((ComboBox)workCB).SelectedIndex;
                        }
                        break;
                    default:
                        break;
                }

                // Refreshes the property grid whenever the node has an object, even when the name
                // matched no case.
                UpdatePropertyGrid(ObjectProperty);
            }


          

        }

        /// <summary>
        /// Collects the selected objects and adds the scaffold panel's object while its preview is
        /// checked. Any object whose ISSELECTED is false, the scaffold object included, is skipped.
        /// The property grid is refreshed afterwards.
        /// </summary>
        public void SetAllActionObjectNudValues(NumericUpDown workNud)
        {
            List<ActionObject> Selectedactionobjects = GetSelectedActionObjectList();
            if(panelBioScaffold.cbScaffoldPreview.Checked)
                        Selectedactionobjects.Add(panelBioScaffold.actionObject);
            foreach (ActionObject actionObject in Selectedactionobjects)
            {
                if (!actionObject.ISSELECTED)
                {
                    continue;
                }
                SetAllActionObjectNudValues(actionObject, workNud);

            }
            UpdatePropertyGrid(ObjectProperty);
        }

        #endregion     Util functions and misc
        #region Num Up Down control functions



        /// <summary>
        /// Shared ValueChanged handler for the parameter spin boxes. It does nothing with an empty
        /// selection or while a selection is being applied.
        /// </summary>
        private void NUDParamControl_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown workNud = (NumericUpDown)sender;

            if (treeViewActionObjects.SelectedNodes.Count == 0)
                return;
            if (UpdatingActionObjectFlag)
                return;
            // The composer-level feed rate and Z clearance follow their spin boxes on every
            // accepted change, whichever control fired. Feed rate is truncated to an int.
            FEEDRATE = (int)NudFeedRate.Value;
            ZUPCLEAR = (float)NudZUpClear.Value;

            SetAllActionObjectNudValues(workNud);
            if (RequestRedraw3D == null)
                return;

            RequestRedraw3D?.Invoke();

        }

        #endregion Num Up Down control functions
        #region Checkbox functions

        /// <summary>
        /// Shared handler for the parameter checkboxes and combos, with the same empty-selection
        /// and update-flag guards as the spin-box handler.
        /// </summary>
        private void CBParamControl_ValueChanged(object sender, EventArgs e)
        {
            if (treeViewActionObjects.SelectedNodes.Count == 0)
                return;
            if (UpdatingActionObjectFlag)
                return;

            Control workCheckBox = (Control)sender;


            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }
                // An unselected node is skipped only when it has no children, so an unselected
                // parent node still receives the value.
                if ((!node.ACTIONOBJECT.ISSELECTED) && (node.Nodes.Count == 0))
                {
                    continue;
                }

                SetAllActionObjectCBValues(node, workCheckBox, node.ACTIONOBJECT.ISSELECTED);
            }
            if (RequestRedraw3D == null)
                return;
            RequestRedraw3D?.Invoke();
        }

        #endregion Checkbox functions

        private void addPhotoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            // Fills the menu item with the picture-file history under the "BMP" key.
            RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.PictureFileHistory, "BMP");
        }

        private void TSBFileOperations_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts Explorer on the directory only when it exists. Otherwise it just shows a message.
        /// </summary>
        public void OpenWindowsExplorer(string DirectoryToOpen)
        {
            if (Directory.Exists(DirectoryToOpen))
            { Process.Start("explorer.exe", DirectoryToOpen); }
            else MessageBox.Show(DirectoryToOpen + " Not a found ");
        }

        /// <summary>
        /// Double-click opens the folder that contains the node's file. Nothing happens when the
        /// node has no object or its file does not exist.
        /// </summary>
        private void treeViewActionObjects_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (((ActionObjectTreeNode)e.Node).ACTIONOBJECT == null)
                return;

            string fullFileName = ((ActionObjectTreeNode)e.Node).ACTIONOBJECT.fullFileName;

            if (!File.Exists(fullFileName))
                return;
            string filepath = Path.GetDirectoryName(fullFileName);
            OpenWindowsExplorer(filepath);
        }

        #region Movment functions

        /// <summary>
        /// Lands the selection: after the union box of all selected objects is built, each Z offset
        /// is shifted by minus that box's MinZ. X and Y offsets are not changed. For example, MinZ
        /// 5 and zOffset 2 give zOffset -3.
        /// </summary>
        public void MoveLandActionObjects()
        {
            PushActionObjectMoveHistory(true); 
            Rect3D rect = new Rect3D();
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;
                Rect3D newRect = workAction.GetRect();
                rect.Union(newRect);
            }

            float BedX = (int)bedWidth / 2 - rect.Center.X;
            float BedY = (int)bedDepth / 2 - rect.Center.Y;
            float BedZ = rect.MinZ;

            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;

               
                workAction.zOffset = -BedZ + workAction.zOffset;

            }
            panelOffset.setActionObject(GetSelectedActionObject());
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }
        public void MoveCenterActionObjects()
        {
            PushActionObjectMoveHistory(true);
            Rect3D rect = new Rect3D();
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;
                Rect3D newRect = workAction.GetRect();
                rect.Union(newRect);
            }

            // (int)bedWidth / 2 is integer division, so a 301-wide bed gives 150. With a 300×200
            // bed and a union centre of (40, 30), every selected object's offsets grow by (110,
            // 70), and Z is landed as in MoveLandActionObjects.
            float BedX = (int)bedWidth / 2 - rect.Center.X;
            float BedY = (int)bedDepth / 2 - rect.Center.Y;
            float BedZ = rect.MinZ;

            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;

                workAction.xOffset = BedX + workAction.xOffset;
                workAction.yOffset = BedY + workAction.yOffset;
                workAction.zOffset = -BedZ + workAction.zOffset;

            }
            panelOffset.setActionObject(GetSelectedActionObject());
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }

        public void MoveCornerActionObjects()
        {
            PushActionObjectMoveHistory(true);
            Rect3D rect = new Rect3D();
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;
                Rect3D newRect = workAction.GetRect();
                rect.Union(newRect);
            }

            // Uses the union box's own half-size instead of the bed's. For width 40 and centre X
            // 50, BedX = 20 − 50 = −30, which moves the group so its centre sits at half its width
            // and depth from the origin. Z is landed as in the other moves.
            float BedX = (float)rect.Width * 0.5f - rect.Center.X;
            float BedY = (float)rect.Depth * 0.5f - rect.Center.Y;
            float BedZ = rect.MinZ;

            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;

                workAction.xOffset = BedX + workAction.xOffset;
                workAction.yOffset = BedY + workAction.yOffset;
                workAction.zOffset = -BedZ + workAction.zOffset;

            }
            panelOffset.setActionObject(GetSelectedActionObject());
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Zeroes all three offsets of every selected object, between two history pushes.
        /// </summary>
        public void ResetOffsetActionObjects()
        {
            PushActionObjectMoveHistory(true);
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                    continue;
                ActionObject workAction = node.ACTIONOBJECT;

                workAction.xOffset = 0;
                workAction.yOffset = 0;
                workAction.zOffset = 0;

            }
            panelOffset.setActionObject(GetSelectedActionObject());
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Arranges every object in the tree, not only the selection. Object 0 is centred on the
        /// bed in X/Y. Each later object is offset from the box of the one placed just before it,
        /// because rect is reassigned at the end of each pass. The index groups 1/7–9, 2/10–12,
        /// 3–4/13–16 and 5–6/17–20 choose the placement formula, and objects from index 21 onward
        /// match no case and keep their position. Z offsets are not changed.
        /// </summary>
        public void ArrangeAllActionObject()
        {
            List<ActionObject> actionObjects = GetListActionObjects(treeViewActionObjects.Nodes);
            ActionObject lastActionObject = null;
            Rect3D rect = new Rect3D();
            PushActionObjectMoveHistory(true);
            for (int i = 0; i < actionObjects.Count; i++)
            {
                ActionObject workAction = actionObjects[i];

                Rect3D newRect = workAction.GetRect();

                float newPosX = 0, newPosY = 0;

                float newPosZ = newRect.MinZ;

                switch (i)
                {
                    case 0:
                        newPosX = (int)bedWidth / 2 - newRect.Center.X;
                        newPosY = (int)bedDepth / 2 - newRect.Center.Y;

                        workAction.xOffset = newPosX + workAction.xOffset;
                        workAction.yOffset = newPosY + workAction.yOffset;


                        break;
                    case 1:

                    case 7:
                    case 8:
                    case 9:
                        newPosX = rect.RightBackBottom.X - newRect.Center.X + rect.Width;
                        newPosY = rect.RightBackBottom.Y - newRect.Center.Y - rect.Depth / 2;

                        workAction.xOffset = newPosX + workAction.xOffset;
                        workAction.yOffset = newPosY + workAction.yOffset;

                        break;
                    case 2:
                    case 10:
                    case 11:
                    case 12:
                        newPosX = rect.RightBackBottom.X - newRect.Center.X - rect.Width / 2;
                        newPosY = rect.RightBackBottom.Y - newRect.Center.Y + rect.Depth;

                        workAction.xOffset = newPosX + workAction.xOffset;
                        workAction.yOffset = newPosY + workAction.yOffset;

                        break;
                    case 3:
                    case 4:

                    case 13:
                    case 14:
                    case 15:
                    case 16:
                        newPosX = rect.LeftFrontTop.X - newRect.Center.X - rect.Width;
                        newPosY = rect.LeftFrontTop.Y - newRect.Center.Y + rect.Depth / 2;

                        workAction.xOffset = newPosX + workAction.xOffset;
                        workAction.yOffset = newPosY + workAction.yOffset;
                        break;
                    case 5:
                    case 6:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                        newPosX = rect.RightBackBottom.X - newRect.Center.X - rect.Width / 2;
                        newPosY = rect.LeftFrontTop.Y - newRect.Center.Y - rect.Depth;
                        workAction.xOffset = newPosX + workAction.xOffset;
                        workAction.yOffset = newPosY + workAction.yOffset;
                        break;

                }

                // The next object is placed against this object's box, after its offsets have just
                // been updated.
                rect = workAction.GetRect();
            }
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Spaces three or more selected objects evenly along X, or along Y when vertical is true.
        /// After sorting, the sizes along the axis are summed (in the local named Depth) and the
        /// gap is (union span − sum) / (count − 1). For example, widths 10, 10 and 10 across a span
        /// of 50 give a gap of 10.
        /// </summary>
        public void ArrangeActionObject(bool vertical )
        {

            List<ActionObject> actionObjects = GetSelectedActionObjectList();
            int count = actionObjects.Count;
            if (count < 3)
                return;
            SortActionObjectAlgorithm sortActionObjectAlgorithm = new SortActionObjectAlgorithm();
            
            sortActionObjectAlgorithm.IsVertical = vertical;

            Rect3D rect = new Rect3D();
            float Width = 0;
            {
                float Depth = 0;

                actionObjects.Sort(sortActionObjectAlgorithm);
                Rect3D tempRect;
                for (int i = 0; i < actionObjects.Count; i++)
                {
                    tempRect = actionObjects[i].GetRect();
                    if (vertical)
                        Depth += tempRect.Depth;
                    else
                    Depth += tempRect.Width;
                    rect.Union(tempRect);
                }
                if (vertical)
                    Width = (rect.Depth - Depth) / (count - 1);
                else
                    Width = (rect.Width - Depth) / (count - 1);
            }

            Rect3D rectRef = actionObjects[0].GetRect();
            float Xorig = vertical? rectRef.RightBackBottom.Y: rectRef.RightBackBottom.X;
            float Xdelta = 0;

            // Overlapping objects can make the span shorter than the summed sizes, giving a
            // negative gap, which is replaced by 1.
            if (Width < 0)
                Width = 1;
            PushActionObjectMoveHistory(true);

            // The first object stays in place. Each following object's leading edge is moved to
            // the running end plus the gap, and the end then advances by its size. Continuing the
            // example, if the first object ends at 10, the second starts at 20, the running end
            // becomes 30, and the third starts at 40.
            for (int i = 1; i < count; i++)
            {
                Xorig += Width;

                Rect3D rect2 = actionObjects[i].GetRect();

                if (vertical)
                {
                    Xdelta = (Xorig - rect2.LeftFrontTop.Y);
                    actionObjects[i].yOffset += Xdelta;
                    Xorig += rect2.Depth;
                }
                else
                {

                    Xdelta = (Xorig - rect2.LeftFrontTop.X);
                    actionObjects[i].xOffset += Xdelta;
                    Xorig += rect2.Width;
                }
            }
            PushActionObjectMoveHistory(true);
            RequestReDraw3D();
        }
       
        /// <summary>
        /// Aligns objects to the union box of the list, using the current selection when no list is
        /// given. Directions 0–2 move X to the box's LeftFrontTop, centre or RightBackBottom.
        /// Directions 3–5 move Y to RightBackBottom, centre or LeftFrontTop. Any other value moves
        /// nothing but still pushes history and redraws.
        /// </summary>
        public void AlignActionObjects(int direction, List<ActionObject> actionObjects = null)
        {
            if (actionObjects == null)
                actionObjects = GetSelectedActionObjectList();
            Rect3D rect = new Rect3D();
            foreach (ActionObject workAction in actionObjects)
            {
                Rect3D newRect = workAction.GetRect();
                rect.Union(newRect);
            }
            float amount = 0;
            PushActionObjectMoveHistory(true);
            foreach (ActionObject workAction in actionObjects)
            {
                switch (direction)
                {
                    case 0:
                        // For example, a union LeftFrontTop.X of 0 and an object edge at 12 give
                        // amount −12, which is added to xOffset.
                        amount = rect.LeftFrontTop.X - workAction.GetRect().LeftFrontTop.X;
                        workAction.xOffset += amount;
                        break;
                    case 1:
                        amount = rect.Center.X - workAction.GetRect().Center.X;
                        workAction.xOffset += amount;
                        break;
                    case 2:
                        amount = rect.RightBackBottom.X - workAction.GetRect().RightBackBottom.X;
                        workAction.xOffset += amount;
                        break;
                    case 3:
                        amount = rect.RightBackBottom.Y - workAction.GetRect().RightBackBottom.Y;
                        workAction.yOffset += amount;
                        break;
                    case 4:
                        amount = rect.Center.Y - workAction.GetRect().Center.Y;
                        workAction.yOffset += amount;
                        break;
                    case 5:
                        amount = rect.LeftFrontTop.Y - workAction.GetRect().LeftFrontTop.Y;
                        workAction.yOffset += amount;
                        break;
                }

            }
            PushActionObjectMoveHistory(true);
            RequestRedraw3D?.Invoke();
        }



        #endregion Movment functions

        /// <summary>
        /// The mid button centres the selection on the bed.
        /// </summary>
        private void buttonMidScale_Click(object sender, EventArgs e)
        {
            MoveCenterActionObjects();
        }
    }
}
