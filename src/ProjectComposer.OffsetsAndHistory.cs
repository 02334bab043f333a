/*
 * Applies edits from the offset and profile panels to the selected action objects, records and
 * replays an undo/redo history of their transform values, and opens files into the action-object
 * tree. Each history step is an UndoRedoAction that pairs tree nodes with the nine-value string
 * from GetParamString; push methods add it to actionObjectHistory, and undoAction and redoAction
 * move CurrentPos and restore values through MoveActionObjectWithParamString or by detaching and
 * reattaching nodes. UpdatingActionObjectFlag is shared state: loaders set it while they fill the
 * GUI, and the value-changed handler ignores events while it is set. File opening is routed by
 * upper-case extension to open...andAdd2Treeview overloads, where the parameterless ones show a
 * dialog and the path ones load the file. Most changes end by invoking RequestRedraw3D.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HyrelPrinterControls;

namespace Repetrel
{
    public partial class ProjectComposer : System.Windows.Forms.UserControl
    {

        #region UI Events Handler
        /// <summary>
        /// One handler serves numeric boxes, check boxes, radio buttons and the track bar: it
        /// branches on the sender's runtime type name, then on the control's Name, writes the value
        /// to a target, and rebuilds paths and the property grid. The target is the selected
        /// sub-element when the object is DXF or SVG and has one, otherwise the action object
        /// itself.
        /// </summary>
        private void ControlOffsetControl_ValueChanged(object sender, EventArgs e)
        {
            // Loaders set this flag while they push an object's values into the controls, so those
            // programmatic changes are not written back to the object.
            if (this.UpdatingActionObjectFlag) return;
            ActionObject obj = GetSelectedActionObject();
            if (obj == null) return;
            ZalnotraElement zalnotraElement = null;

            // Only DXF and SVG objects route edits to a sub-element; for every other type
            // zalnotraElement stays null and values land on obj.
            if (obj.actionType == ActionType.DXFFile || obj.actionType == ActionType.SVG)
            {
                if (obj.SelectedSubElement != null)
                {
                    zalnotraElement = obj.SelectedSubElement;
                }
            }

            // The switch matches the exact type name, so a control derived from one of these
            // classes falls through every case and only reaches the rebuild step after the switch.
            string name = sender.GetType().Name;
            switch (name)
            {
                case "NumericUpDown":         
                    NumericUpDown nud = (NumericUpDown)sender;
                    if (nud.Name == "NUDLines")
                    {
                        if (zalnotraElement != null)
                        {
                            // NumericUpDown.Value is a decimal, so it is narrowed to float for the
                            // line count and spacing.
                            zalnotraElement.LINENUM = (float)nud.Value;
                        }
                        else obj.LINENUM = (float)nud.Value;
                    }

                    else if (nud.Name == "NUDOffsetSpace")
                        if (zalnotraElement != null) zalnotraElement.LINESPACE = (float)nud.Value;
                        else obj.LINESPACE = (float)nud.Value;
                    break;
                case "CheckBox":
                    CheckBox chk = (CheckBox)sender;
                    // For CBDirection, checked maps to CW and unchecked to CCW; an unknown check
                    // box name changes nothing but still triggers the rebuild below.
                    if (chk.Name == "CBOffsetPreview")
                    {
                        if (zalnotraElement != null)
                        {
                            zalnotraElement.ProfilePreview = chk.Checked;
                        }
                        else obj.ProfilePreview = chk.Checked;
                    }
                    else if (chk.Name == "CBDirection")
                        if (zalnotraElement != null) zalnotraElement.ProfileDirectionType = (chk.Checked ? DirectionType.CW : DirectionType.CCW);
                        else obj.ProfileDirectionType = (chk.Checked ? DirectionType.CW : DirectionType.CCW);
                    else if (chk.Name == "CBOffsetFill")
                        if (zalnotraElement != null) zalnotraElement.ProfileFill = chk.Checked;
                        else obj.ProfileFill = chk.Checked;
                    else if (chk.Name == "CBOffsetOnly")
                        if (zalnotraElement != null) zalnotraElement.ProfileOffsetOnly = chk.Checked;
                        else obj.ProfileOffsetOnly = chk.Checked;
                    else if (chk.Name == "CBOffsetDirectionVisible")
                        if (zalnotraElement != null) zalnotraElement.ProfileDirectionVisible = chk.Checked;
                        else obj.ProfileDirectionVisible = chk.Checked;
                    break;
                case "RadioButton":
                    RadioButton rdo = (RadioButton)sender;
                    // Checking one radio button also raises the event for the one being unchecked;
                    // returning on the unchecked sender keeps the group from being handled twice.
                    if (!rdo.Checked) return;
                    // All three profile buttons are read directly, so the result reflects the
                    // whole group; Inset is the default when none is checked.
                    ProfileOptionType opType = ProfileOptionType.Inset;
                    if (RDProfileInset.Checked) opType = ProfileOptionType.Inset;
                    if (RDProfileMidset.Checked) opType = ProfileOptionType.Midset;
                    if (RDProfileOutset.Checked) opType = ProfileOptionType.Outset;

                    if (zalnotraElement != null) zalnotraElement.ProfileOptionType = opType;
                    else obj.ProfileOptionType = opType;
                    break;
                case "TrackBar":
                    TrackBar tra = (TrackBar)sender;
                    // ProfileStartPosition on obj is set from the track bar in every case, and on
                    // the element in the Tag as well when that element passes the type test below.
                    obj.ProfileStartPosition = tra.Value;
                    if (tra.Tag != null)
                    {
                        Type objtype = tra.Tag.GetType();
                        // Only a direct subclass of ZalnotraElement in the Tag passes this test.
                        // The base type itself and deeper subclasses are skipped.
                        if (objtype.BaseType == typeof(ZalnotraElement))
                        {
                            ZalnotraElement element = (ZalnotraElement)tra.Tag;
                            GraphicsPath gp = element.Path;
                            // The track bar value is used as an index into the element's path
                            // points, so its Maximum must stay below the point count for this
                            // lookup to succeed.
                            lblPathStartValue.Text = tra.Value.ToString() + ":("
                                + gp.PathPoints[tra.Value].X.ToString("0.00") + "," + gp.PathPoints[tra.Value].Y.ToString("0.00") + ")";
                            // Moves the label up the vertical track bar in step with the thumb.
                            // For example, Bounds.Bottom 300, Height 225, Value 50 and Maximum 100
                            // give 300 - 20 - 0.5 * 200 = 180.
                            lblPathStartValue.Top = (int)(tra.Bounds.Bottom - 20 - tra.Value / (float)tra.Maximum * (tra.Bounds.Height - 25));
                            element.ProfileStartPosition = tra.Value;
                        }
                    }
                    break;
            }
            // A sub-element is rebuilt with the parent's scale and an offset that keeps the
            // scaling centred on the parent's bounds, then shown in the property grid.
            if (zalnotraElement != null)
            {
                Point3D scale = new Point3D(obj.scaleX, obj.scaleY, obj.scaleZ);
                // For example, XMin 100, XMax 110 and scaleX 0.8 give (210 * 0.2) / 2 = 21, so X
                // 100..110 becomes 101..109 about the same centre 105.
                float scaleOffsetX = (obj.XMax + obj.XMin) * (1 - obj.scaleX) / 2;
                float scaleOffsetY = (obj.YMax + obj.YMin) * (1 - obj.scaleY) / 2;
                float scaleOffsetZ = (obj.ZMax + obj.ZMin) * (1 - obj.scaleZ) / 2;
                Point3D scaleOffset = new Point3D(scaleOffsetX, scaleOffsetY, scaleOffsetZ);

                zalnotraElement.UpdatePathPoints(scale, scaleOffset, true);
                UpdatePropertyGrid(ObjectProperty, zalnotraElement);
            }
            else
            {
                // A track bar change only moves the profile start position, so the whole object's
                // path is not rebuilt for it.
                if (name != "TrackBar")
                    obj.UpdatePathPoints(true);
                UpdatePropertyGrid(ObjectProperty, obj);
            }
            // The null-conditional call does nothing when no redraw handler is attached.
            this.RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Reads all nine transform values from panelOffset and applies them through the overload
        /// below.
        /// </summary>
        public void SetActionObjectOffsetRotateScaleValue()
        {
            SetActionObjectOffsetRotateScaleValue(panelOffset.XOFFSET, panelOffset.YOFFSET, panelOffset.ZOFFSET,
                                                    panelOffset.XSCALE, panelOffset.YSCALE, panelOffset.ZSCALE,
                                                    panelOffset.XROTATE, panelOffset.YROTATE, panelOffset.ZROTATE);
        }
        /// <summary>
        /// Changes are relative: the difference between the panel object's current values and the
        /// new ones is applied to every selected object, so a multi-selection moves together and
        /// keeps its spacing. Scale differences are added, not multiplied.
        /// </summary>
        public void SetActionObjectOffsetRotateScaleValue(float xOffset, float yOffset, float zOffset,
                                                            float xScale, float yScale, float zScale,
                                                            float xRotate, float yRotate, float zRotate)
        {
            // Without a panel object there is nothing to compute the differences against.
            if (panelOffset.actionObject == null) return;
            // Each delta is current minus new and is later subtracted. For example, a panel object
            // at xOffset 10 set to 15 gives delta -5, so a selected object at 40 moves to 45;
            // scale 1.0 set to 1.2 turns another object's 0.5 into 0.7.
            float deltaOffsetX = panelOffset.actionObject.xOffset - xOffset;
            float deltaOffsetY = panelOffset.actionObject.yOffset - yOffset;
            float deltaOffsetZ = panelOffset.actionObject.zOffset - zOffset;
            float deltaRotateX = panelOffset.actionObject.rotationX - xRotate;
            float deltaRotateY = panelOffset.actionObject.rotationY - yRotate;
            float deltaRotateZ = panelOffset.actionObject.rotationZ - zRotate;
            float deltaScaleX = panelOffset.actionObject.scaleX - xScale;
            float deltaScaleY = panelOffset.actionObject.scaleY - yScale;
            float deltaScaleZ = panelOffset.actionObject.scaleZ - zScale;
            // A snapshot is pushed before and after the change. undoAction restores the entry
            // below CurrentPos, and redoAction, on a POSITION entry, restores the one above it, so
            // this pair gives undo the old values and redo the new ones.
            PushActionObjectMoveHistory();

            // The panel object gets the same delta when it is among the selected nodes; nodes
            // without an action object are skipped.
            foreach (ActionObjectTreeNode node in this.treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }
                node.ACTIONOBJECT.xOffset -= deltaOffsetX;
                node.ACTIONOBJECT.yOffset -= deltaOffsetY;
                node.ACTIONOBJECT.zOffset -= deltaOffsetZ;
                node.ACTIONOBJECT.rotationX -= deltaRotateX;
                node.ACTIONOBJECT.rotationY -= deltaRotateY;
                node.ACTIONOBJECT.rotationZ -= deltaRotateZ;
                node.ACTIONOBJECT.scaleX -= deltaScaleX;
                node.ACTIONOBJECT.scaleY -= deltaScaleY;
                node.ACTIONOBJECT.scaleZ -= deltaScaleZ;
                // Only these path-based types carry path points that depend on the transform.
                if (node.ACTIONOBJECT.actionType == ActionType.DXFFile
                    || node.ACTIONOBJECT.actionType == ActionType.CNCFile
                    || node.ACTIONOBJECT.actionType == ActionType.SVG
                    || node.ACTIONOBJECT.actionType == ActionType.Gerber)
                {
                    if (deltaScaleX != 0 || deltaScaleY != 0 || deltaScaleZ != 0) //only update path points when the scale values are changed
                    {
                        node.ACTIONOBJECT.UpdatePathPoints(true);
                    }

                }
            }

            // The second snapshot records the values after the change and is the one redo
            // restores.
            PushActionObjectMoveHistory();
            // The grid shows the selected object, which need not be the panel's object.
            UpdatePropertyGrid(ObjectProperty, GetSelectedActionObject());
            this.RequestRedraw3D?.Invoke();
        }

        #endregion

        #region Action Objects History Methods
        public void SetSelectionNode(ActionObjectTreeNode node)
        {
            this.treeViewActionObjects.SelectedNode = node;
        }

        /// <summary>
        /// Both push calls read SelectedNodes, so this must run while the added or
        /// about-to-be-removed nodes are the selection.
        /// </summary>
        public void AddActionHistory(UndoRedoType type = UndoRedoType.POSITION)
        {
            switch (type)
            {
                // ADD records the tree change first and then a position snapshot, so the snapshot
                // sits above the ADD entry.
                case UndoRedoType.ADD:
                    PushActionObjectAddRemoveHistory(UndoRedoType.ADD);
                    PushActionObjectMoveHistory(); //to track the position of action objects globally
                    break;
                // REMOVE records the position snapshot first, while the objects still hold their
                // values, and the remove record after it.
                case UndoRedoType.REMOVE:
                    PushActionObjectMoveHistory();
                    PushActionObjectAddRemoveHistory(UndoRedoType.REMOVE);
                    break;
                // PARAM and POSITION record nothing through this method.
                case UndoRedoType.PARAM:
                    break;
                case UndoRedoType.POSITION:
                    break;
            }
        }

        /// <summary>
        /// Captures each selected node with its current parameter string under the given type;
        /// nodes without an action object are left out. Unlike PushActionObjectMoveHistory, it
        /// pushes even when no node was captured.
        /// </summary>
        public void PushActionObjectAddRemoveHistory(UndoRedoType type)
        {
            UndoRedoAction actions = new UndoRedoAction();
            actions.Type = type;
            foreach(ActionObjectTreeNode node in this.treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }
                ObjectLog log = new ObjectLog();
                log.node = node;
                log.values = node.ACTIONOBJECT.GetParamString();

                actions.objectLogs.Add(log);
            }
            // The node itself is kept in the log, so a node detached from the tree can later be
            // reattached from history.
            actionObjectHistory.push(actions);


        }


        /// <summary>
        /// Returns true as soon as any logged object's current parameter string differs from the
        /// one recorded, and false for an empty log list. A snapshot built with
        /// PushActionObjectMoveHistory(false) can be compared with the current state this way.
        /// </summary>
        public bool CanAddPushHistory(UndoRedoAction undoRedoAction)
        {
            bool bRet = false;
            for (int j = 0; j < undoRedoAction.objectLogs.Count; j++)
            {
                string values = undoRedoAction.objectLogs[j].node.ACTIONOBJECT.GetParamString();
                if (undoRedoAction.objectLogs[j].values != values)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Builds a POSITION snapshot of the selected objects and pushes it only when bAdd is true;
        /// the snapshot is returned either way.
        /// </summary>
        public UndoRedoAction PushActionObjectMoveHistory(bool bAdd = true)
        {
            UndoRedoAction actions = new UndoRedoAction();
            actions.Type = UndoRedoType.POSITION;

            // With no selection it returns null and pushes nothing.
            if (this.treeViewActionObjects.SelectedNodes.Count == 0) return null;
            foreach (ActionObjectTreeNode node in this.treeViewActionObjects.SelectedNodes)
            {
                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }
                ObjectLog log = new ObjectLog();
                log.node = node;
                log.values = node.ACTIONOBJECT.GetParamString();

                actions.objectLogs.Add(log);
            }
            if(bAdd)
                actionObjectHistory.push(actions);
            return actions;
        }

        /// <summary>
        /// Detaches a node from the tree without touching its action object. Its children are moved
        /// to its parent first, so they stay visible after the node leaves.
        /// </summary>
        public void RemoveNodeOnlyInTreeView(TreeNode node)
        {
            TreeNode parent = node.Parent;
            // Removing a child shifts the next one to the same index, and i-- compensates for the
            // i++, so index 0 is taken until none remain. A node with children must have a parent,
            // since parent.Nodes is used here before the null check below.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode childNode = node.Nodes[i];
                node.Nodes.Remove(childNode);
                parent.Nodes.Add(childNode);
                i--;
            }

            // Once removed, the node's Parent is null, so AddNodeOnlyInTreeView later attaches it
            // under the first root node rather than its former parent.
            if (parent != null)
                parent.Nodes.Remove(node);
        }



        /// <summary>
        /// Reattaches a node under its parent if it has one, otherwise under the first root node's
        /// children.
        /// </summary>
        public void AddNodeOnlyInTreeView(TreeNode node)
        {
            TreeNode parent = node.Parent;
            TreeNodeCollection nodeCollection = null;
            // The action-object tree is expected to always have a first root node that holds the
            // top-level objects.
            if (parent == null) nodeCollection = this.treeViewActionObjects.Nodes[0].Nodes;
            else nodeCollection = parent.Nodes;
            nodeCollection.Add(node);

        }

        /// <summary>
        /// Reads the entry one below CurrentPos and reverses it: ADD entries detach their nodes,
        /// REMOVE entries reattach them and restore their values, and POSITION entries restore
        /// values. CurrentPos then ends two below where it started; for example, from 5 it reads
        /// entry 4 and leaves 3, so each undo consumes one before/after pair.
        /// </summary>
        public void undoAction()
        {
            int newPos = actionObjectHistory.CurrentPos - 1;
            // A newPos of -1 still passes here; the null check on the returned action is what
            // stops it.
            if (newPos < -1) return;
            UndoRedoAction actions = actionObjectHistory.GetAction(newPos);
            if (actions == null) return;

            UndoRedoType type = actionObjectHistory.GetAction(newPos).Type;
            // Every log in the entry is handled with the entry's single type.
            for (int i = 0; i < actions.objectLogs.Count; i++)
            {
                switch (type)
                {
                    case UndoRedoType.ADD:
                        RemoveNodeOnlyInTreeView(actions.objectLogs[i].node);
                        break;
                    case UndoRedoType.REMOVE:
                        AddNodeOnlyInTreeView(actions.objectLogs[i].node);
                        if (actions.objectLogs[i].node == null) break;

                        MoveActionObjectWithParamString(actions.objectLogs[i].node.ACTIONOBJECT, actions.objectLogs[i].values);
                        break;
                    case UndoRedoType.POSITION:
                        if (actions.objectLogs[i].node == null) break;

                        MoveActionObjectWithParamString(actions.objectLogs[i].node.ACTIONOBJECT, actions.objectLogs[i].values);
                        break;
                }
            }
            // Setting CurrentPos below the restored entry lets redoAction find that entry and its
            // successor again.
            actionObjectHistory.CurrentPos = newPos - 1;
            this.RequestRedraw3D?.Invoke();

        }


        /// <summary>
        /// The string must hold nine comma-separated values in the order offset X Y Z, rotation X Y
        /// Z, scale X Y Z. Any other count leaves the object unchanged. The values are parsed with
        /// the invariant culture, as GetParamString writes them.
        /// </summary>
        public void MoveActionObjectWithParamString(ActionObject obj, string Param)
        {
            // Fields are split on commas, so no value may contain one. A field that is not a
            // number throws from float.Parse after the earlier fields have already been assigned.
            string[] v = Param.Split(new char[] { ',' });
            if (v.Length == 9)
            {
                obj.xOffset = float.Parse(v[0], CultureInfo.InvariantCulture);
                obj.yOffset = float.Parse(v[1], CultureInfo.InvariantCulture);
                obj.zOffset = float.Parse(v[2], CultureInfo.InvariantCulture);
                obj.rotationX = float.Parse(v[3], CultureInfo.InvariantCulture);
                obj.rotationY = float.Parse(v[4], CultureInfo.InvariantCulture);
                obj.rotationZ = float.Parse(v[5], CultureInfo.InvariantCulture);
                obj.scaleX = float.Parse(v[6], CultureInfo.InvariantCulture);
                obj.scaleY = float.Parse(v[7], CultureInfo.InvariantCulture);
                obj.scaleZ = float.Parse(v[8], CultureInfo.InvariantCulture);
                // Path points are rebuilt for path-based types on every restore, whether or not
                // the scale changed.
                if (obj.actionType == ActionType.DXFFile || obj.actionType == ActionType.CNCFile
                    || obj.actionType == ActionType.SVG || obj.actionType == ActionType.Gerber)
                    obj.UpdatePathPoints(true);
            }
        }

        /// <summary>
        /// Looks at the entry above CurrentPos; when it is a POSITION entry, the one after it is
        /// applied instead, which is the after half of a before/after pair. For example, from
        /// CurrentPos 3 with entry 4 a POSITION, entry 5 is restored and CurrentPos becomes 5; with
        /// entry 4 an ADD, its nodes are reattached and CurrentPos also becomes 5.
        /// </summary>
        public void redoAction()
        {
            int newPos = actionObjectHistory.CurrentPos + 1;
            // Nothing lies above the current position, so there is nothing to redo.
            if (newPos >= actionObjectHistory.Size) return;
            UndoRedoType type = actionObjectHistory.GetAction(newPos).Type;
            UndoRedoAction actions = null;
            // Size is checked only for newPos, so newPos + 1 can lie past the end; the null check
            // below returns in that case.
            if(type == UndoRedoType.POSITION)
            {
                actions = actionObjectHistory.GetAction(newPos + 1);
            }else
                actions = actionObjectHistory.GetAction(newPos);


            if (actions == null) return;
            for (int i = 0; i < actions.objectLogs.Count; i++)
            {

                // The switch uses the type of the entry actually applied, which for a POSITION
                // pair is the second entry's type.
                switch (actions.Type)
                {
                    case UndoRedoType.REMOVE:
                        RemoveNodeOnlyInTreeView(actions.objectLogs[i].node);
                        break;
                    case UndoRedoType.ADD:
                        AddNodeOnlyInTreeView(actions.objectLogs[i].node);
                        if (actions.objectLogs[i].node == null) break;

                        MoveActionObjectWithParamString(actions.objectLogs[i].node.ACTIONOBJECT, actions.objectLogs[i].values);
                        break;
                    case UndoRedoType.POSITION:
                        if (actions.objectLogs[i].node == null) break;

                            MoveActionObjectWithParamString(actions.objectLogs[i].node.ACTIONOBJECT, actions.objectLogs[i].values);
                        break;
                }
            }
            // CurrentPos moves to the entry that was applied, or one past an ADD or REMOVE entry,
            // so the next undo reads the entry just below it.
            actionObjectHistory.CurrentPos = newPos + 1;
            this.RequestRedraw3D?.Invoke();

        }

        #endregion

        #region Get Numeric Up down Control
        /// <summary>
        /// Reads the non-public upDownEdit field of UpDownBase by reflection to reach the numeric
        /// box's editing text box. The null-conditional and the as cast return null when the field
        /// is missing or not a TextBox.
        /// </summary>
        public static TextBox GetNumericUpDownTextBox(NumericUpDown nud)
        {
            TextBox tb = typeof(UpDownBase).GetField("upDownEdit", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(nud) as TextBox;
            return tb;
        }

        /// <summary>
        /// Finds a non-public instance field by exact name on the object's runtime type and returns
        /// its value, or null when no field matches. A field whose value is null gives the same
        /// result as a missing field.
        /// </summary>
        public static object GetPrivateFieldValue(object obj, string fieldName)

        {

            Type t = obj.GetType();

            // GetFields with these flags includes the type's own private fields, but not private
            // fields declared in base classes.
            FieldInfo[] fis = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);



            if (fis != null)

            {
                foreach (System.Reflection.FieldInfo fi in fis)
                {
                    if (fi.Name == fieldName)

                        return fi.GetValue(obj);

                }

            }



            return null;

        }
        #endregion

        /// <summary>
        /// Sets LASERPOWER on every node in the collection and, depth first, on all their
        /// descendants. Every node must be an ActionObjectTreeNode with an action object, as
        /// neither is checked here.
        /// </summary>
        public void SetAllPower(TreeNodeCollection nodes, int desiredPower)
        {
            if (nodes == null) return;
            if (nodes.Count == 0) return;
            foreach (ActionObjectTreeNode node in nodes)
            {
                node.ACTIONOBJECT.LASERPOWER = desiredPower;
                SetAllPower(node.Nodes, desiredPower);
            }

        }

        /// <summary>
        /// Adds the stored nestedObjectsDelta offset, scale and rotation values to every node in
        /// the collection and all its descendants, and marks each one selected. The delta fields
        /// must be set before the call, and scale deltas are added rather than multiplied.
        /// </summary>
        public void MoveChildren(TreeNodeCollection nodes)
        {
            if (nodes == null) return;
            if (nodes.Count == 0) return;
            foreach (ActionObjectTreeNode node in nodes)
            {
                node.ACTIONOBJECT.xOffset += nestedObjectsDeltaOffsetX;
                node.ACTIONOBJECT.yOffset += nestedObjectsDeltaOffsetY;
                node.ACTIONOBJECT.zOffset += nestedObjectsDeltaOffsetZ;

                node.ACTIONOBJECT.scaleX += nestedObjectsDeltaScaleX;
                node.ACTIONOBJECT.scaleY += nestedObjectsDeltaScaleY;
                node.ACTIONOBJECT.scaleZ += nestedObjectsDeltaScaleZ;

                node.ACTIONOBJECT.rotationX += nestedObjectsDeltaRotateX;
                node.ACTIONOBJECT.rotationY += nestedObjectsDeltaRotateY;
                node.ACTIONOBJECT.rotationZ += nestedObjectsDeltaRotateZ;

                node.ACTIONOBJECT.ISSELECTED = true;
                MoveChildren(node.Nodes);
            }

        }

        /// <summary>
        /// Clears the selection flag throughout the subtree; nodes without an action object are
        /// passed over but their children are still visited.
        /// </summary>
        public void DeselectAllActionObjects(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode node in nodes)
            {
                if (node.ACTIONOBJECT != null)
                {
                    node.ACTIONOBJECT.isSelected = false;
                }
                DeselectAllActionObjects(node.Nodes);
            }
        }

        /// <summary>
        /// With no collection given, it starts from the tree's top level and marks every action
        /// object in the whole tree as selected.
        /// </summary>
        public void SelectAll(TreeNodeCollection nodes = null)
        {
            if (nodes == null) nodes = this.treeViewActionObjects.Nodes;
            foreach (ActionObjectTreeNode node in nodes)
            {
                if (node.ACTIONOBJECT != null)
                {
                    node.ACTIONOBJECT.isSelected = true;
                }
                SelectAll(node.Nodes);
            }
        }

        /// <summary>
        /// Same recursion as SelectAll, but for element tree nodes, marking each element as
        /// selected.
        /// </summary>
        public void SelectAllElements(TreeNodeCollection nodes)
        {
            foreach (ActionElementTreeNode node in nodes)
            {
                if (node.ACTIONELEMENT != null)
                {
                    node.ACTIONELEMENT.Selected = true;
                }
                SelectAllElements(node.Nodes);
            }
        }

        #region Open File Functions
        #region HYTXT
        /// <summary>
        /// Shows the parameter form and, on OK, opens the file it names and records an ADD history
        /// entry.
        /// </summary>
        public void  CreateNewHyTxtObject()
        {
            FormHyTxtObjectParam fp = new FormHyTxtObjectParam();
            if (fp.ShowDialog() == DialogResult.OK)
            {
                openHYTEXTandAdd2Treeview(fp.fullpath);
                AddActionHistory(UndoRedoType.ADD);
            }
            fp.Dispose();
        }


        #endregion

        #region New File ActionObject  History handler for Menu Items

        /// <summary>
        /// Dispatches on the menu item's Tag, which must be a string. The PLT tag only acts for the
        /// item named "SVG-Folder".
        /// </summary>
        public void NewActionObjecthandler(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            string tag = (string)tsmi.Tag;
            switch (tag)
            {
                case "HYTXT":
                    CreateNewHyTxtObject();
                    break;
                // DXF items take no action here.
                case "DXF":
                    break;
                case "PLT":
                    if (tsmi.Name == "SVG-Folder")
                    {
                        openSvgFolderOpenAdd2Treeview();
                    }
                    break;
            }
        }

        /// <summary>
        /// A Tag starting with "OPEN" makes the handler show the open dialog for the type given by
        /// its extension; for example "OPEN.STL" has extension ".STL" and calls
        /// openSTLandAdd2Treeview(). Any other Tag is treated as a file path, opened directly, and
        /// recorded as ADD history.
        /// </summary>
        public void OpenRecentFileHandler(object sender, EventArgs e)
        {
            string fullFileName;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            fullFileName = (string)tsmi.Tag;
            if (fullFileName.StartsWith("OPEN"))
            {
                // Matching is done on the upper-cased extension, so the case of the Tag's
                // extension does not matter.
                var extension = Path.GetExtension(fullFileName).ToUpper();
                switch (extension)
                {
                    case ".DXF":
                        openDXFandAdd2Treeview();
                        break;
                    case ".DRL":
                        openDRLandAdd2Treeview();
                        break;
                    case ".STL":
                        openSTLandAdd2Treeview();
                        break;
                    case ".STEP":
                    case ".STP":
                        openSTEPandAdd2Treeview();
                        break;
                    case ".GCODE":
                        openGCodeandAdd2Treeview();
                        break;
                    case ".PCODE":
                        openPCodeandAdd2Treeview();
                        break;
                    case ".CNC":
                        openCNCandAdd2Treeview();
                        break;
                    case ".NC":
                        openCNCandAdd2Treeview();
                        break;
                    case ".SVG":
                    case ".PLT":
                    case ".PRN":
                        openPlotandAdd2Treeview();
                        break;
                    case ".PLY":
                        openPLYandAdd2Treeview();
                        break;
                    case ".GBR":
                        openGBRandAdd2Treeview();
                        break;
                    case ".HYTXT":
                        openHYTEXTandAdd2Treeview();
                        break;

                    case ".SMSTXT":
                        openSMSTEXTandAdd2Treeview();
                        break;
                    case ".SHELLTXT":
                        openShellTEXTandAdd2Treeview();
                        break;

                    case ".HYPROJ":
                        this.OpenandLoadProject("");
                        break;
                    // In this dialog branch, image types go to openBitMapandAdd2Treeview, while a
                    // direct path in OpenandSaveRecent sends them to openHyBMPandAdd2Treeview.
                    case ".GIF":
                    case ".JPG":
                    case ".JPEG":
                    case ".TIF":
                    case ".PNG":
                    case ".BMP":
                        openBitMapandAdd2Treeview();
                        break;
                    case ".PDF":
                        openPDFandAdd2Treeview();
                        break;
                    case ".PCD":
                        openPCDandAdd2Treeview();
                        break;
                    case ".HYBMP":
                        openHyBMPandAdd2Treeview();
                        break;
                    case ".CSV":
                        openPickPlaceandAdd2Treeview();
                        break;


                    // Only the dialog branch reports an unknown extension; the path branch passes
                    // the path on without this check.
                    default:
                        MessageBox.Show("unsupported file format please try again " + fullFileName);
                        break;
                }
            }
            else
            {
                // Only this path branch records history; the dialog routes above do not call
                // AddActionHistory here.
                OpenandSaveRecent(fullFileName);
                AddActionHistory(UndoRedoType.ADD);
            }
        }
        /// <summary>
        /// Opens a file or folder by extension, registers it as a recent file when bReg is true,
        /// and requests a redraw. A path with no matching case is still registered and redrawn
        /// without anything being loaded.
        /// </summary>
        public void OpenandSaveRecent(string fullFileName, bool bReg = true)
        {
            FileAttributes attributes = File.GetAttributes(fullFileName);
            string ext = ""; 
            // A directory gets the extension ".SVGFOLDER", built from the enum name, so the folder
            // case below matches it; for example, a folder path yields that extension regardless
            // of its own name.
            if ((attributes & FileAttributes.Directory) == FileAttributes.Directory)
                ext = "." + ActionType.SVGFolder.ToString().ToUpper();
            else
                ext = Path.GetExtension(fullFileName).ToUpper();
            // File.GetAttributes throws for a path that does not exist, so a stale entry fails
            // before this switch is reached.
            switch (ext)
            {
                case ".DXF":
                    openDXFandAdd2Treeview(fullFileName);
                    break;
                case ".SVG":
                    openSVGandAdd2Treeview(fullFileName);
                    break;
                case ".SVGFOLDER":
                    openSvgFolderOpenAdd2Treeview(fullFileName);
                    break;               
                case ".PLT":
                case ".PRN":
                    openPlotandAdd2Treeview(fullFileName);
                    break;
                case ".DRL":
                    openDRLandAdd2Treeview(fullFileName);
                    break;
                case ".STL":
                    openSTLandAdd2Treeview(fullFileName, 255);
                    break;
                case ".STEP":
                case ".STP":
                    openSTEPandAdd2Treeview(fullFileName);
                    break;
                case ".GCODE":
                    openGCodeandAdd2Treeview(fullFileName, 0f, 0f, 0f);
                    break;
                case ".PCODE":
                    openPCodeandAdd2Treeview(fullFileName);
                    break;
                case ".CNC":
                    openCNCandAdd2Treeview(fullFileName);
                    break;
                case ".NC":
                    openCNCandAdd2Treeview(fullFileName);
                    break;
                case ".PLY":
                    openPLYandAdd2Treeview(fullFileName);
                    break;
                case ".GBR":
                    openGBRandAdd2Treeview(fullFileName);
                    break;
                case ".HYTXT":
                    openHYTEXTandAdd2Treeview(fullFileName);
                    break;
                case ".SMSTXT":
                    openSMSTEXTandAdd2Treeview(fullFileName);
                    break;
                case ".SHELLTXT":
                    openShellTEXTandAdd2Treeview(fullFileName);
                    break;
                case ".HYPROJ":
                    this.OpenandLoadProject(fullFileName);
                    break;
                case ".GIF":
                case ".JPG":
                case ".JPEG":
                case ".TIF":
                case ".PNG":
                case ".BMP":
                    openHyBMPandAdd2Treeview(fullFileName);
                    break;
                case ".PDF":
                    openPDFandAdd2Treeview(fullFileName);
                    break;
                case ".PCD":
                    openPCDandAdd2Treeview(fullFileName);
                    break;
                case ".CSV":
                    openPickPlaceandAdd2Treeview(fullFileName);
                    break;
            }
            // Registration runs after loading, so it does not block the load; several path loaders
            // call RegisterFileToOpen themselves as well.
            if (bReg) Utils.RegMemory.RegisterFileToOpen(fullFileName);
            this.RequestRedraw3D?.Invoke();
        }


        /// <summary>
        /// Closes the add-objects drop-down, asks for a folder, and loads it when the dialog
        /// returns OK.
        /// </summary>
        public void openSvgFolderOpenAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                openSvgFolderOpenAdd2Treeview(fbd.SelectedPath);
            }
            fbd.Dispose();
        }
        /// <summary>
        /// Builds a folder action object with the default recipe settings and adds it under the
        /// first root node, expanding the tree if it was collapsed.
        /// </summary>
        public void openSvgFolderOpenAdd2Treeview(string folderPath)
        {
            // A false return from RegisterFileToOpen stops the load before any object is created.
            if (Utils.RegMemory.RegisterFileToOpen(folderPath) == false) return;
            SvgFolderActionObject actionObject = new SvgFolderActionObject();
            actionObject.FULLFILENAME = folderPath;
            LoadDefaultSTLRecipeSettings(actionObject);

            openSvgFolderOpenAdd2Treeview(actionObject, this.treeViewActionObjects.Nodes[0].Nodes);
            if (!this.treeViewActionObjects.Nodes[0].IsExpanded) this.treeViewActionObjects.Nodes[0].ExpandAll();

        }

        /// <summary>
        /// Loads the folder object and adds it to the tree, making it the current and working
        /// object and filling the GUI from it. The node text is Path.GetFileName of the folder
        /// path, which gives its last segment.
        /// </summary>
        public ActionObjectTreeNode openSvgFolderOpenAdd2Treeview(SvgFolderActionObject actionObject, TreeNodeCollection Nodes)
        {
            SetEventAndControlToActionObject(actionObject);
            // The object gets its own element tree view, and it shares the composer's
            // slaSliceParams, which are set before LoadFile runs.
            actionObject.treeViewElements = new TreeView();
            actionObject.slaSliceParams = this.slaSliceParams;
            actionObject.LoadFile(actionObject.FULLFILENAME, false);
            actionObject.RecipeFIleName = Properties.Settings.Default.CurrentRecipeName;

            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            string fn = actionObject.FULLFILENAME;
            ActionObjectTreeNode ret = addNode(TreeNodeType.SVGFolder, actionObject, System.IO.Path.GetFileName(fn), Nodes, fn);
            actionObject.treeNode = ret;
            // The flag is held while the GUI is filled from the object, so the control events this
            // triggers are ignored by ControlOffsetControl_ValueChanged.
            UpdatingActionObjectFlag = true;

            // The object is marked selected before the GUI is loaded from it.
            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties(WORKINGACTIONOBJECT);

            // The folder shows one file, that of the last layer, which opening sets to the top.
            updateGcodeLayerRangeBar(actionObject, true);

            // The flag must be cleared again, or every later control change would be ignored.
            UpdatingActionObjectFlag = false;
            this.RequestRedraw3D?.Invoke();
            return ret;
        }

        #region gcode , pcode
        /// <summary>
        /// Hides the file-operations drop-down before opening the G-code dialog.
        /// </summary>
        private void addGcodeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openGCodeandAdd2Treeview();
        }
        /// <summary>
        /// Fills the item's drop-down with recent G-code files when the pointer enters it.
        /// </summary>
        private void addGcodeFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            Utils.RegMemory.PopulateTSMIWithRecentFiles(tsmi, Utils.RegMemory.GCODEFileHistory, "GCODE");
        }
        private void addPcodeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openPCodeandAdd2Treeview();
        }
        /// <summary>
        /// The P-code item reads the same GCODEFileHistory list, with "PCODE" as the type argument.
        /// </summary>
        private void addPcodeFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            Utils.RegMemory.PopulateTSMIWithRecentFiles(tsmi, Utils.RegMemory.GCODEFileHistory,"PCODE");
        }

        /// <summary>
        /// The starting folder is the last P-code folder used, but only if it still exists.
        /// </summary>
        public void openPCodeandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("PCODE");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;

            op.Filter = "PCODE Files (.pcode)|*.PCODE|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;

            openPCodeandAdd2Treeview(op.FileName);
            op.Dispose();
        }
        /// <summary>
        /// Depth-first search for the first node whose file name ends with the given suffix. The
        /// name is upper-cased before the test, so the suffix must be passed in upper case; for
        /// example "TEMP.GCODE" matches a file named Temp.gcode. Each node visited must have an
        /// action object with a file name.
        /// </summary>
        public ActionObjectTreeNode FindTempTreeNode(string extension, TreeNodeCollection Nodes)
        {
            ActionObjectTreeNode Ret = null;
            foreach (ActionObjectTreeNode node in Nodes)
            {
                if (node.ACTIONOBJECT.FULLFILENAME.ToUpper().EndsWith(extension))
                {
                    return node;
                }

                Ret = FindTempTreeNode(extension, node.Nodes);
                if (Ret != null) return Ret;
            }
            return null;
        }
        /// <summary>
        /// Writes the given G-code to Temp.gcode in the user's Documents folder. If a node for that
        /// file already exists, it updates the file and the editor text; otherwise it opens the
        /// file as a new G-code object.
        /// </summary>
        public void newGCodeandAdd2Treeview(string gcode = "")
        {
            var myDocs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // The search starts at the top-level nodes, so the root node is tested as well.
            ActionObjectTreeNode n = this.FindTempTreeNode("TEMP.GCODE", this.treeViewActionObjects.Nodes);
            string fullname = myDocs + "\\" + "Temp.gcode";
            if (n != null)
            {
                n.ACTIONOBJECT.IsCheckFileChanged = false;
                System.IO.File.WriteAllText(fullname, gcode);
                n.ACTIONOBJECT.GcodeEditor.Text = gcode;
                // The 500 ms sleep keeps IsCheckFileChanged off for that long after the write and
                // the editor update, and blocks the calling thread meanwhile.
                Thread.Sleep(500);
                n.ACTIONOBJECT.IsCheckFileChanged = true;
            }
            else
            {
                System.IO.File.WriteAllText(fullname, gcode);
                openGCodeandAdd2Treeview(fullname, 0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Asks for a single G-code file, starting in the last G-code folder when it still exists.
        /// </summary>
        public void openGCodeandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("GCODE");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;

            op.Filter = "GCODE Files (.gcode)|*.GCODE|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;

            openGCodeandAdd2Treeview(op.FileName, 0f, 0f, 0f); 
            op.Dispose();

        }
        #endregion

        #region CNC
        /// <summary>
        /// Multiselect lets several files be chosen; .cnc and .nc files go to the same loader.
        /// </summary>
        public void openCNCandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            op.Multiselect = true;
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("CNC");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;
            op.Filter = "CNC Files (.cnc)|*.CNC|NC Files (.nc)|*.NC|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;
            // Each chosen file is opened in turn, in the order the dialog returns them.
            foreach (string fullFileName in op.FileNames)
            {
                openCNCandAdd2Treeview(fullFileName);
            }
            op.Dispose();
        }
        #endregion
        #region Plot
        /// <summary>
        /// One dialog covers SVG and plotter files; the chosen name decides the loader.
        /// </summary>
        public void openPlotandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("PLT");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;
            op.Filter = "SVG-HPGL-ROland Files|*.SVG;*.PRN;*.PLT|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;

            // Names ending in .SVG, in any case, go to the SVG loader, and all others to the plot
            // loader.
            if (op.FileName.ToUpper().EndsWith(".SVG"))
            {
                openSVGandAdd2Treeview(op.FileName);
            }
            else
            {
                openPlotandAdd2Treeview(op.FileName);
            }
            op.Dispose();

        }

        #endregion

        #region PDF
        /// <summary>
        /// Several PDF files can be chosen, and each one is loaded separately.
        /// </summary>
        public void openPDFandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            op.Multiselect = true;
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("PDF");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;
            op.Filter = "PDF Files (.pdf)|*.PDF|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;
            foreach (string fullFileName in op.FileNames)
            {
                openPDFandAdd2Treeview(fullFileName);
            }
            op.Dispose();

        }

        /// <summary>
        /// Registers the file first; a false result from RegisterFileToOpen skips loading.
        /// </summary>
        public void openPDFandAdd2Treeview(string fullFileName)
        {
            if (Utils.RegMemory.RegisterFileToOpen(fullFileName) == false) return;
            this.loadPDFFile(fullFileName);
        }

        #region PLY
        /// <summary>
        /// Asks for a single PLY file, starting in the last PLY folder when it still exists.
        /// </summary>
        public void openPLYandAdd2Treeview()
        {
            this.TSMIEdit_AddObjects.DropDown.Close();
            OpenFileDialog op = new OpenFileDialog();
            var lastdir = Utils.RegMemory.GetLastdirectoryUsed("PLY");
            if (Directory.Exists(lastdir)) op.InitialDirectory = lastdir;
            op.Filter = "PLY Files (.ply)|*.PLY|All Files(*.*)|*.*";
            if (op.ShowDialog() != DialogResult.OK) return;
            openPLYandAdd2Treeview(op.FileName);
            op.Dispose();

        }

       


        #endregion
        #endregion
        #endregion
        #endregion
    }
}
