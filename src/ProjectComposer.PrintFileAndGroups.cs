/*
 * Manages the composer's tree of action objects, the G-code print file built from them, the 3D
 * G-code visual and the saved parameter settings. Tree handlers move nodes by drag and drop, open
 * dropped files, group and reorder nodes, and forward editing commands to the selected object's
 * GcodeEditor. The print file is written layer by layer: at each layer every available object
 * writes its part for that layer, between a header and a footer taken from resources. A timer
 * starts a background worker when IsUpdateGcodeVisual is set, and IsUpdatingGcodeVisual keeps two
 * rebuilds from overlapping. Parameter controls are saved to and loaded from a subkey of
 * printerKey, with UpdatingActionObjectFlag raised while loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Xml.Serialization;
using System.Linq;
using System.IO.Ports;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using GerberLibrary;
using OpenTK;
using FastColoredTextBoxNS;
using AForge.Imaging;


using Repetrel.GcodeClasses;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region Treeview Drag/Drop methods

        /// <summary>
        /// Handles two kinds of drop. When DownDropNode is null the drag came from outside the
        /// tree, so the data is read as a file list and each path is opened through
        /// OpenandSaveRecent; data that is not a file list is ignored. Otherwise DownDropNode is
        /// moved. The cursor's height within the target row chooses between inserting it as a
        /// sibling just above the target and appending it as the target's last child, and the moved
        /// node is selected afterwards.
        /// </summary>
        private void treeViewActionObjects_DragDrop(object sender, DragEventArgs e)
        {
            if (DownDropNode == null)
            {
                string[] docPath = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (docPath == null) return;

                foreach (var docpath in docPath)
                {
                    OpenandSaveRecent(docpath, true);
                }

            }
            else
            {
                // The event gives screen coordinates, so they are converted to the tree's client
                // space before they are compared with node bounds.
                Point point = treeViewActionObjects.PointToClient(new Point(e.X, e.Y));
                ActionObjectTreeNode dropNode = (ActionObjectTreeNode)treeViewActionObjects.GetNodeAt(treeViewActionObjects.PointToClient(new Point(e.X, e.Y)));

                if (dropNode == null || dropNode == DownDropNode) return;
                // A node can't go into its own subtree, which is taken out of the tree with it.
                for (TreeNode parent = dropNode.Parent; parent != null; parent = parent.Parent)
                    if (parent == DownDropNode) return;

                // The first 20 pixels of the target row mean insert before. For a row whose
                // Bounds.Y is 100, a drop at Y 110 (below 120) puts the node above the target as a
                // sibling, and a drop at Y 125 makes it the target's child.
                if (point.Y < dropNode.Bounds.Y + 20)
                {
                    // The node is detached before the target's index is read. If both share a
                    // parent, with DownDropNode at index 1 and the target at 3, the target shifts
                    // to 2 after the removal, and inserting at 2 puts the moved node directly
                    // above it.
                    if (DownDropNode.Parent == null)
                    {
                        treeViewActionObjects.Nodes.Remove(DownDropNode);
                    }
                    else
                    {
                        DownDropNode.Parent.Nodes.Remove(DownDropNode);
                    }

                    int position = -1;
                    // A root target inserts into the tree's own collection and any other target
                    // inserts into its parent's, so the moved node takes the target's level.
                    if (dropNode.Parent == null)
                    {
                        position = treeViewActionObjects.Nodes.IndexOf(dropNode);
                        treeViewActionObjects.Nodes.Insert(position, DownDropNode);
                    }
                    else
                    {
                        position = dropNode.Parent.Nodes.IndexOf(dropNode);
                        dropNode.Parent.Nodes.Insert(position, DownDropNode);
                    }

                }
                else
                {
                    if (DownDropNode.Parent == null)
                        treeViewActionObjects.Nodes.Remove(DownDropNode);
                    else
                        DownDropNode.Parent.Nodes.Remove(DownDropNode);
                    // Dropping onto the lower part of a row appends as the last child.
                    dropNode.Nodes.Add(DownDropNode);
                }
                treeViewActionObjects.SetSelectNode(DownDropNode);
            }

        }

        /// <summary>
        /// Only logs. The effect that allows a drop is set in DragOver.
        /// </summary>
        private void treeViewActionObjects_DragEnter(object sender, DragEventArgs e)
        {
            Console.WriteLine("treeViewActionObjects_DragEnter");
        }

        private void treeViewActionObjects_DragLeave(object sender, EventArgs e)
        {
            Console.WriteLine("treeViewActionObjects_DragLeave");
        }

        /// <summary>
        /// An effect is set on every drag-over so the control accepts the drop; with no effect set,
        /// DragDrop would not be raised.
        /// </summary>
        private void treeViewActionObjects_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }
        #endregion



        #region Make code title, 
        /// <summary>
        /// Copies the header text kept in the project resources to the writer unchanged. The
        /// print-file writer calls it only when there is at least one layer to print.
        /// </summary>
        public void WriteHeaderGcode(System.IO.StreamWriter streamWriter)
        {
            string l = Properties.Resources.gcode_header;
            streamWriter.Write(Properties.Resources.gcode_header);
        }

        /// <summary>
        /// Writes the footer, the counterpart of the header. The print-file writer writes it after
        /// the last layer, under the same condition.
        /// </summary>
        public void WriteFooterGcode(System.IO.StreamWriter streamWriter)
        {
            streamWriter.Write(Properties.Resources.gcode_footer);
        }
        #endregion

        #region Update Gcode VBO Visual
        /// <summary>
        /// Runs on the background worker's thread. It returns early if a rebuild is already running
        /// or nothing is selected, and only after those checks is IsUpdatingGcodeVisual raised; the
        /// flag is lowered at the end so the timer can start another run. In Production a selected
        /// G-code object is rebuilt and its layer range bar refreshed, and a selected point cloud
        /// is rebuilt from its editor text. In Editing or Composing only a selected project object
        /// whose FileToBigDisplayOnly1E6lines flag is set is rebuilt here.
        /// </summary>
        private void backgroundWorkerGcodeUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            if (IsUpdatingGcodeVisual)
            {
                Console.WriteLine("The process of Gcode Visual Updating is running.....");
                return;
            }
            else
            {
                Console.WriteLine("The process of Gcode Visual Updating started.");
            }

            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            IsUpdatingGcodeVisual = true;

            if (Mode == Utils.OperationMode.Production)
            {
                if (selectedActionObject.actionType == ActionType.Gcode)
                {
                    ((GcodeActionObject)selectedActionObject).UpdateVisualGcode();
                    // The second argument is true only when the object's UpdateGcodeStatus is
                    // Read.
                    updateGcodeLayerRangeBar((GcodeActionObject)selectedActionObject, selectedActionObject.UpdateGcodeStatus == UpdateGcodeStatus.Read);

                }
                else if (selectedActionObject.actionType == ActionType.PointCloud)
                {
                    ((PointCloudActionObject)selectedActionObject).RebuildPointCloudFromEditorText();
                }
            }
            else if (Mode == Utils.OperationMode.Editing || Mode == Utils.OperationMode.Composing)
            {
                if (selectedActionObject.actionType == ActionType.Project)
                {
                    // The project object is handled through the GcodeActionObject type here. When
                    // the flag is not set this mode rebuilds nothing, but the redraw request below
                    // is still sent.
                    if (((GcodeActionObject)selectedActionObject).FileToBigDisplayOnly1E6lines)
                    {
                        ((GcodeActionObject)selectedActionObject).UpdateVisualGcode();
                        updateMaxNumberOfLayerToPrint();
                        updateGcodeLayerRangeBar((GcodeActionObject)selectedActionObject, selectedActionObject.UpdateGcodeStatus == UpdateGcodeStatus.Read);
                    }
                }

            }
            // A redraw is requested whichever branch ran, through the optional RequestRedraw3D
            // handler.
            RequestRedraw3D?.Invoke();
            IsUpdatingGcodeVisual = false;
            Console.WriteLine("The process of Gcode Visual Updating is completed.....");
        }

        /// <summary>
        /// Polls for a pending visual update. IsUpdateGcodeVisual is the request flag and is
        /// cleared just before the worker starts, so several requests made between ticks lead to
        /// one rebuild. No run starts while a rebuild is in progress or the worker is busy; the
        /// request then waits for a later tick.
        /// </summary>
        private void timerGcodeUpdate_Tick(object sender, EventArgs e)
        {
            if (IsUpdatingGcodeVisual) return;
            if (IsUpdateGcodeVisual)
            {
                if (backgroundWorkerGcodeUpdate.IsBusy == false)
                {
                    IsUpdateGcodeVisual = false;

                    // Outside Production, the project object's current line number and index go
                    // back to 0. The simulation timeline's maximum is then set from the number of
                    // entries in its editor's gcodeBytesList before the rebuild begins.
                    if (Mode != Utils.OperationMode.Production)
                    {
                        ProjectActionObject prjAO = GetProjectActionObject();
                        prjAO.CurrentLineNumber = 0;
                        prjAO.CurrentLineIndex = 0;
                        MaxPrinntingGcodeLines = prjAO.GcodeEditor.gcodeBytesList.Count;
                        RequestSimulationTimeLineMaxValue?.Invoke();
                    }
                    else
                    {
                        // In Production with no current object the request flag has already been
                        // cleared, so this request is dropped and not retried.
                        if (CurrentActionObject == null) return;
                    }
                    backgroundWorkerGcodeUpdate.RunWorkerAsync();
                }
            }
        }
        #endregion

        /// <summary>
        /// Keeps the button at the fixed position (105, 3) whatever the panel's new size.
        /// </summary>
        private void panel3_Resize(object sender, EventArgs e)
        {
            buttonCreatePrimeTestCode.Location = new Point(105, 3);
        }

        /// <summary>
        /// Only a right click builds a G-code file from the recipe and adds it to the tree; other
        /// buttons do nothing.
        /// </summary>
        private void lblPre_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            CreateGcodeFileFromRecipeAndAddToTreeView();
        }

        #region Scaffold
        /// <summary>
        /// A change to the skirt count only triggers a 3D redraw here.
        /// </summary>
        private void NUDScaffoldSkirtTimes_ValueChanged(object sender, EventArgs e)
        {
            RequestReDraw3D();
        }

        #endregion

        #region No Process for Gcode

        /// <summary>
        /// Writes one layer of every listed object to the stream. Objects come from the whole tree
        /// through the None type filter, with suppressed ones left out. An object is skipped only
        /// when currentLayer is greater than its numberOfLayersTall, so a layer equal to that count
        /// is still passed to it. Line counts are added to the numberOfLinesOfGCodeToPrint field,
        /// which this method does not reset, so the value returned is the running total across
        /// calls.
        /// </summary>
        public int WriteAllObjectGcodeToPrintFileLayerByLayer(StreamWriter streamWriter, ActionObjectTreeNode node, int currentLayer, int HeadNumberForSimulation)
        {

            List<ActionObject> listAO = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.None);
            foreach (ActionObject ao in listAO)
            {
                if (currentLayer > ao.numberOfLayersTall) continue;

                numberOfLinesOfGCodeToPrint += ao.WriteGcodeFromGcodeEditorOnlyLayer(streamWriter, currentLayer, HeadNumberForSimulation);
            }

            return numberOfLinesOfGCodeToPrint;
        }

        /// <summary>
        /// Does the same depth-first collection as the TreeNodeType overload below, but takes the
        /// mask as a raw uint; the node's type is cast to uint before the AND.
        /// </summary>
        public List<ActionObject> GetListActionObjects(TreeNodeCollection treeNodes, uint type, bool IsSuperesed = false)
        {
            List<ActionObject> listAO = new List<ActionObject>();
            foreach (ActionObjectTreeNode treeNode in treeNodes)
            {
                if (treeNode.ACTIONOBJECT != null)
                {
                    if (((uint)treeNode.TREENODETYPE & type) != 0)
                    {
                        if (IsSuperesed) listAO.Add(treeNode.ACTIONOBJECT);
                        else
                        {
                            if (!treeNode.ACTIONOBJECT.SUPPRESSED) listAO.Add(treeNode.ACTIONOBJECT);
                        }
                    }
                }
                listAO.AddRange(GetListActionObjects(treeNode.Nodes, type, IsSuperesed));
            }
            return listAO;
        }

        /// <summary>
        /// Collects action objects depth-first. A node's own object comes before those of its
        /// descendants, and children are searched even when their parent is filtered out or has no
        /// object. The filter is a bitwise AND with the mask, so a node matches if it shares any
        /// flag with it, which lets callers combine types such as ContourPath | PointCloud.
        /// Suppressed objects are left out unless IsSuperesed is true, and an empty collection
        /// gives an empty list.
        /// </summary>
        public List<ActionObject> GetListActionObjects(TreeNodeCollection treeNodes, TreeNodeType type = TreeNodeType.None, bool IsSuperesed = false)
        {
            List<ActionObject> listAO = new List<ActionObject>();
            foreach (ActionObjectTreeNode treeNode in treeNodes)
            {
                if (treeNode.ACTIONOBJECT != null)
                {
                    if ((treeNode.TREENODETYPE & type) != 0 )
                    {
                        if (IsSuperesed) listAO.Add(treeNode.ACTIONOBJECT);
                        else
                        {
                            if (!treeNode.ACTIONOBJECT.SUPPRESSED) listAO.Add(treeNode.ACTIONOBJECT);
                        }
                    }
                }
                listAO.AddRange(GetListActionObjects(treeNode.Nodes, type, IsSuperesed));
            }
            return listAO;
        }

        /// <summary>
        /// Builds the whole print file layer by layer. Both line counters are reset first. Layers
        /// then run from 0 to MaxNumberOfLayersToPrint inclusive, and at each layer every available
        /// object writes its part in list order, so the objects are interleaved per layer rather
        /// than written one after another. The header, the layer marks and the footer are written
        /// only when MaxNumberOfLayersToPrint is above zero. The method returns the number of
        /// G-code lines written.
        /// </summary>
        public int WriteAllObjectsGocdeToPrintFileLayerByLayer(StreamWriter streamWriter)
        {
            NumberOfLinesToPrint = 0;
            numberOfLinesOfGCodeToPrint = 0;

            if (MaxNumberOfLayersToPrint > 0) WriteHeaderGcode(streamWriter);
            int HeadNumberForSimulation = 1;
            List<ActionObject> availableActionList = GetAvailablePrintActionObjects();

            for (int currentLayer = 0; currentLayer <= MaxNumberOfLayersToPrint; currentLayer++)
            {
                // Only the first object in the list decides each layer's start mark, so at most
                // one mark is written per layer.
                bool firstCase = true;
                foreach (ActionObject ao in availableActionList)
                {
                    if (firstCase && MaxNumberOfLayersToPrint > 0)
                    {
                        // An object with no layer information gives the default step 0.250. An
                        // object that has information but none for this layer gives no mark. With
                        // two entries in ListLayerInfos, layers 0 and 1 take their LayerStep and
                        // layer 2 gets no mark.
                        if (ao.ListLayerInfos.Count == 0) ActionObject.InsertLayerStartMark(streamWriter, currentLayer, 0.250f);
                        else if (ao.ListLayerInfos.Count > currentLayer)
                        {
                            ActionObject.InsertLayerStartMark(streamWriter, currentLayer, ao.ListLayerInfos[currentLayer].LayerStep);
                        }
                     }
                    // An object whose numberOfLayersTall is 0 is written once, at layer 0. Other
                    // objects are written while currentLayer is below numberOfLayersTall. With
                    // MaxNumberOfLayersToPrint 3, an object 2 tall writes at layers 0 and 1, and
                    // layers 2 and 3 carry only the first object's marks.
                    if (currentLayer == 0 && ao.numberOfLayersTall == 0)
                    {
                        numberOfLinesOfGCodeToPrint += ao.WriteGcodeFromGcodeEditorOnlyLayer(streamWriter, currentLayer, HeadNumberForSimulation);
                    }
                    else if (currentLayer < ao.numberOfLayersTall)
                    {
                        numberOfLinesOfGCodeToPrint += ao.WriteGcodeFromGcodeEditorOnlyLayer(streamWriter, currentLayer, HeadNumberForSimulation);
                        // The head number reported by the object just written is passed to the
                        // next write, which carries the simulated head across objects and layers.
                        // The layer-0 branch above does not update it.
                        HeadNumberForSimulation = ao.HeadNumberForSimulation;
                    }
                    firstCase = false;
                }
            }
            if (MaxNumberOfLayersToPrint > 0) WriteFooterGcode(streamWriter);

            return numberOfLinesOfGCodeToPrint;
        }
        #endregion

        /// <summary>
        /// UpdateMode 0 does nothing. Mode 1 rebuilds the visual now and sends each string in
        /// visual.g2g3Errors to the log in red. Mode 2 only sets RequestUpdateVBOs so the buffers
        /// are rebuilt later. Production works on every unsuppressed ContourPath or PointCloud
        /// object, and the other modes work on the project object alone. Any mode other than 0,
        /// including unknown values, ends with a 3D redraw.
        /// </summary>
        public void UpdateVisualGcode(int UpdateMode)
        {
            if (UpdateMode == 0) return;

            if (Mode == Utils.OperationMode.Production)
            {
                List<ActionObject> listAO = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.ContourPath | TreeNodeType.PointCloud);
                foreach(GcodeActionObject ao in listAO)
                {
                    if (UpdateMode == 1)
                    {
                        ao.UpdateVisualGcode();
                        if (ao.visual.g2g3Errors != null)
                        {
                            if (LogErrorBox != null)
                            {
                                foreach (String str in ao.visual.g2g3Errors)
                                {
                                    LogErrorBox.addColorText(str, Color.Red);
                                }
                            }
                        }
                    }
                    else if (UpdateMode == 2)
                        ao.RequestUpdateVBOs = true;
                }

            }
            else //composing and editing
            {
                ProjectActionObject prjAO = GetProjectActionObject();
                if (UpdateMode == 1)
                {
                    prjAO.clearVisualBuffer();
                    prjAO.UpdateVisualGcode();
                    if (prjAO.visual.g2g3Errors != null)
                    {
                        foreach (String str in prjAO.visual.g2g3Errors)
                        {
                            LogErrorBox.addColorText(str, Color.Red);
                        }
                    }
                }
                else if (UpdateMode == 2)
                    prjAO.RequestUpdateVBOs = true;

            }
            RequestReDraw3D();
        }

        /// <summary>
        /// Saves under the fixed name Hydra. Loading opens hydra instead, and registry key names
        /// are not case-sensitive, so both reach the same subkey.
        /// </summary>
        public void SaveProjectComposerSettings()
        {
            SaveProjectComposerSettings("Hydra");
        }

        /// <summary>
        /// Writes each parameter control to a subkey of printerKey named after the printer,
        /// creating it if absent, and keeps the subkey as currentPrinterKey. Every value is stored
        /// as a string: numbers through decimal ToString, check boxes as 1 or 0, and combo boxes as
        /// the text of their selected item. The four recipe file paths are written after the
        /// controls. Null entries and combo boxes with nothing selected are skipped, so any older
        /// value for them stays in the registry. An empty name writes nothing.
        /// </summary>
        public void SaveProjectComposerSettings(string printername)
        {
            if (printername.Length == 0) return;
            RegistryKey rk = printerKey.CreateSubKey(printername);
            currentPrinterKey = rk;
            foreach (NumericUpDown nud in ParameterNuds)
            {
                if (nud == null) continue;
                rk.SetValue(nud.Name, nud.Value.ToString());
            }

            foreach (NumericUpDown nudd in ParameterDefaultNuds)
            {
                if (nudd == null) continue;
                rk.SetValue(nudd.Name, nudd.Value.ToString());
            }

            int data = 0;
            foreach (CheckBox chk in ParameterCheckBoxes)
            {
                if (chk == null) continue;
                data = 0;
                if (chk.Checked) data = 1;
                rk.SetValue(chk.Name, data.ToString());
            }

            foreach (ComboBox cb in ParameterComboBoxes)
            {
                if (cb == null) continue;
                if (cb.SelectedItem == null) continue;
                rk.SetValue(cb.Name, cb.SelectedItem.ToString());
            }

            rk.SetValue("ParameterheaderRecipe", PreRecipeForGcode);
            rk.SetValue("ParameterendRecipe", PostRecipeForGcode);

            rk.SetValue("ZebraExtrusionHeaderFileName", ZebraHeaderRecipeFilePath);
            rk.SetValue("ZebraExtrusionFooterFileName", ZebraFooterRecipeFilePath);
        }

        /// <summary>
        /// Pushes the lathe controls into the selected action object. It acts only while
        /// IsUpdatingLatherSettingFromActionObject is true and an object is selected. Gamma and
        /// contrast each have a track bar and a numeric box kept in step. When one of them changes,
        /// the other is set to match, which raises this handler again, and the equality checks at
        /// the top end that nested call at once. A gamma or contrast change rebuilds the object's
        /// bitmap, and a DPmm change only stores the values.
        /// </summary>
        private void LatheSettings_ValueChanged(object sender, EventArgs e)
        {
            if (!IsUpdatingLatherSettingFromActionObject) return;
            if (treeViewActionObjects.SelectedNode == null) return;
            ActionObject aobject = ((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT;
            if (aobject == null) return;

            // For example, the gamma track bar moves to 5 while the box holds 3. The values
            // differ, so the box is set to 5. The nested call from the box sees 5 equal to 5 and
            // returns, and the outer call goes on to store the values and rebuild the bitmap once.
            if (sender == trackBarGamma && (decimal)trackBarGamma.Value == NUDGamma.Value) return;
            if (sender == trackBarContrast && (decimal)trackBarContrast.Value == NUDContrast.Value) return;
            if (sender == NUDGamma && (decimal)trackBarGamma.Value == NUDGamma.Value) return;
            if (sender == NUDContrast && (decimal)trackBarContrast.Value == NUDContrast.Value) return;

            bool needUpdateBitmap = false;

            if (sender == trackBarGamma)
            {
                NUDGamma.Value = trackBarGamma.Value;
                needUpdateBitmap = true;
            }
            else if (sender == trackBarContrast)
            {
                NUDContrast.Value = trackBarContrast.Value;
                needUpdateBitmap = true;
            }
            else if (sender == NUDGamma)
            {
                // The box value is truncated to int for the track bar. The box's range has to stay
                // within the bar's Minimum and Maximum, because TrackBar.Value throws outside that
                // range.
                trackBarGamma.Value = (int)NUDGamma.Value;
                needUpdateBitmap = true;
            }
            else if (sender == NUDContrast)
            {
                trackBarContrast.Value = (int)NUDContrast.Value;
                needUpdateBitmap = true;
            }
            else if (sender == NUDDPmm)
            {
                needUpdateBitmap = false;
            }

            // All three values are written for every sender that gets this far, including senders
            // not tested above, and each is truncated to int.
            aobject.DPmm = (int)NUDDPmm.Value;
            aobject.GammaLevel = (int)NUDGamma.Value;
            aobject.ContrastLevel = (int)NUDContrast.Value;

            if (needUpdateBitmap)
            {
                aobject.updateBitmap();
            }
            RequestRedraw3D?.Invoke();
        }



        /// <summary>
        /// This menu item and the selected-object item below differ only in the flag they pass:
        /// false here, true there.
        /// </summary>
        private void toolStripMenuItemCreateRasterGcode_Click(object sender, EventArgs e)
        {
            RequestCreateRasteGcode?.Invoke(false);
        }

        private void toolStripMenuItemCreateRasterGcodeForSelectedObject_Click(object sender, EventArgs e)
        {
            RequestCreateRasteGcode?.Invoke(true);
        }

        /// <summary>
        /// Merges the Rect3D of every selected node that carries an action object into one union
        /// and returns its two-dimensional Rect.
        /// </summary>
        public RectangleF GetRectangleFFromSelectedActionObject(float hRate, float vRate)
        {
            Rect3D rect = new Rect3D();
            foreach (ActionObjectTreeNode n in treeViewActionObjects.SelectedNodes)
            {
                if (n.ACTIONOBJECT == null) continue;

                ActionObject t = n.ACTIONOBJECT;
                Rect3D r3d = t.GetRect(true);
                rect.Union(r3d);
            }
            return rect.Rect;
        }

        /// <summary>
        /// Computes the XY bounds of the objects under a node collection, which is the tree's roots
        /// when Nodes is null; an empty collection returns an empty rectangle. For each node it
        /// first recurses into the children and widens the bounds by their rectangle, unless that
        /// rectangle has zero width and height. It then transforms the node's own min and max
        /// corners by the node's transform matrix and widens the bounds by both transformed points.
        /// Min and max are taken on each axis, so the order of the corners after the transform does
        /// not matter.
        /// </summary>
        public RectangleF GetRectObjects(float hRate, float vRate, TreeNodeCollection Nodes = null)
        {
            RectangleF rectF = new RectangleF();
            float minX = Single.MaxValue;
            float minY = Single.MaxValue;
            float maxX = Single.MinValue;
            float maxY = Single.MinValue;
            float minZ = Single.MaxValue;
            float maxZ = Single.MinValue;
            TreeNodeCollection tnc = Nodes == null? treeViewActionObjects.Nodes : Nodes;
            if (tnc.Count == 0) return rectF;

            foreach (ActionObjectTreeNode n in tnc)
            {
                // rectF holds the children's result here and is overwritten at the end with the
                // combined bounds.
                rectF = GetRectObjects(hRate, vRate, n.Nodes);
                if (!(rectF.Width == 0 && rectF.Height == 0))
                {
                    minX = minX < rectF.Left ? minX : rectF.Left;
                    minY = minY < rectF.Top ? minY : rectF.Top;
                    maxX = maxX > rectF.Right ? maxX : rectF.Right;
                    maxY = maxY > rectF.Bottom ? maxY : rectF.Bottom;
                }
                if (n.ACTIONOBJECT == null) continue;
                ActionObject t = n.ACTIONOBJECT;

                Point3D leftUp = new Point3D(t.XMin, t.YMin, t.ZMin);
                Point3D RightDown = new Point3D(t.XMax, t.YMax, t.ZMax);

                Matrix4 xf = t.GetTransformMatrix(true);
                leftUp = leftUp.TransForm(xf);
                RightDown = RightDown.TransForm(xf);

                minX = Math.Min(minX, leftUp.X);
                minY = Math.Min(minY, leftUp.Y);
                minZ = Math.Min(minZ, leftUp.Z);
                maxX = Math.Max(maxX, leftUp.X);
                maxY = Math.Max(maxY, leftUp.Y);
                maxZ = Math.Min(maxZ, leftUp.Z);

                minX = Math.Min(minX, RightDown.X);
                minY = Math.Min(minY, RightDown.Y);
                minZ = Math.Min(minZ, RightDown.Z);
                maxX = Math.Max(maxX, RightDown.X);
                maxY = Math.Max(maxY, RightDown.Y);
                maxZ = Math.Min(maxZ, RightDown.Z);

                // G-code and DXF objects get a margin on the max side of 2 divided by the rate:
                // with hRate 4, maxX grows by 0.5.
                if ((t.actionType == ActionType.Gcode || t.actionType == ActionType.DXFFile))
                {
                    maxX = maxX + 2.0f / hRate;
                    maxY = maxY + 2.0f / vRate;
                    maxZ = maxZ + 2.0f / vRate;
                }

            }

            // Width and height are the spans between the gathered extremes. The Z values take no
            // part in the returned rectangle.
            rectF.X = minX;
            rectF.Y = minY;
            rectF.Width = maxX - minX;
            rectF.Height = maxY - minY;

            return rectF;
        }



        /// <summary>
        /// Loads the parameter controls from the hydra subkey of printerKey, creating it if absent,
        /// and keeps it as currentPrinterKey. Controls whose names contain Scaffold or Zebra are
        /// skipped and keep their current values, although the save writes them.
        /// UpdatingActionObjectFlag is raised for the whole load, so handlers that check it, such
        /// as NudHeadIndex_ValueChanged, ignore the values being set. The flag is lowered before
        /// the GUI is written into actionObject, when one is given.
        /// </summary>
        public void LoadProjectComposerSettings(ActionObject actionObject = null)
        {
            string printername = "hydra";
            if (printername.Length == 0) return;

            RegistryKey rk = printerKey.CreateSubKey(printername);
            currentPrinterKey = rk;
            UpdatingActionObjectFlag = true;
            foreach (NumericUpDown nud in ParameterNuds)
            {
                if (nud == null) continue;
                if (nud.Name.IndexOf("Scaffold") >= 0 || nud.Name.IndexOf("Zebra") >= 0) continue;
                // A missing value reads as 0 and is applied through SafeSetNUD.
                SafeSetNUD(nud, (string)rk.GetValue(nud.Name, "0"));
            }

            foreach (NumericUpDown nudd in ParameterDefaultNuds)
            {
                if (nudd == null) continue;
                if (nudd.Name.IndexOf("Scaffold") >= 0 || nudd.Name.IndexOf("Zebra") >= 0) continue;
                SafeSetNUD(nudd, (string)rk.GetValue(nudd.Name, "0"));
            }

            string dataS;
            foreach (CheckBox chk in ParameterCheckBoxes)
            {
                if (chk == null) continue;
                if (chk.Name.IndexOf("Scaffold") >= 0 || chk.Name.IndexOf("Zebra") >= 0) continue;
                // Any stored text other than 0 checks the box. A missing value reads as 0 and
                // clears it.
                dataS = (string)rk.GetValue(chk.Name, "0");
                if (dataS == "0") chk.Checked = false;
                else chk.Checked = true;
            }

            foreach (ComboBox cb in ParameterComboBoxes)
            {
                if (cb == null) continue;
                if (cb.Name.IndexOf("Scaffold") >= 0 || cb.Name.IndexOf("Zebra") >= 0) continue;
                string str = (string)rk.GetValue(cb.Name, "");
                // With nothing stored (a first start) the combo takes its first item.
                if (str == "") { if (cb.Items.Count > 0) cb.SelectedIndex = 0; continue; }
                // FindStringExact returns -1 when the saved text is not among the items, which
                // leaves the combo with no selection.
                cb.SelectedIndex = cb.FindStringExact(str);
            }

            // The recipe paths are loaded whether or not the files exist. The text boxes below
            // show a file only if it exists, with the file name as Text and the full path in Tag.
            PreRecipeForGcode = (string)rk.GetValue("ParameterheaderRecipe", "");
            PostRecipeForGcode = (string)rk.GetValue("ParameterendRecipe", "");

            ZebraHeaderRecipeFilePath = (string)rk.GetValue("ZebraExtrusionHeaderFileName", "");
            ZebraFooterRecipeFilePath = (string)rk.GetValue("ZebraExtrusionFooterFileName", "");

            if (File.Exists(PreRecipeForGcode))
            {
                PreRecipeForGcodeeGeneration.Text = Path.GetFileName(PreRecipeForGcode);
                PreRecipeForGcodeeGeneration.Tag = PreRecipeForGcode;
            }
            if (File.Exists(PostRecipeForGcode))
            {
                PostRecipeForGcodeeGeneration.Text = Path.GetFileName(PostRecipeForGcode);
                PostRecipeForGcodeeGeneration.Tag = PostRecipeForGcode;
            }

            if (File.Exists(ZebraHeaderRecipeFilePath))
            {
                textBoxZebraHeaderRecipe.Text = Path.GetFileName(ZebraHeaderRecipeFilePath);
                textBoxZebraHeaderRecipe.Tag = ZebraHeaderRecipeFilePath;
            }
            if (File.Exists(ZebraFooterRecipeFilePath))
            {
                textBoxZebraFooterRecipe.Text = Path.GetFileName(ZebraFooterRecipeFilePath);
                textBoxZebraFooterRecipe.Tag = ZebraFooterRecipeFilePath;
            }

            UpdatingActionObjectFlag = false;
            if (actionObject == null) return;
            writeGUIToActionObject(actionObject);
        }

        private void toolStripMenuItemGroup_Click(object sender, EventArgs e)
        {
            GroupActionObjects();
        }

        private void toolStripMenuItemUnGroup_Click(object sender, EventArgs e)
        {
            UnGroupActionObjects();
        }

        
        public void GroupActionObjects()
        {
            treeViewActionObjects.groupNodes();
        }

        public void UnGroupActionObjects()
        {
            treeViewActionObjects.unGroupNodes();
        }

        private void toolStripMenuItemUpMove_Click(object sender, EventArgs e)
        {
            treeViewActionObjects.upmoveNode(treeViewActionObjects.SelectedNode);
        }

        private void toolStripMenuItemDownMove_Click(object sender, EventArgs e)
        {
            treeViewActionObjects.downmoveNode(treeViewActionObjects.SelectedNode);
        }

        /// <summary>
        /// Records the clicked numeric box in NudWorker. The previous box goes back to DimGray and
        /// the new one turns Lime, so only one box is highlighted at a time.
        /// </summary>
        private void NUDControl_MouseClick(object sender, EventArgs e)
        {
            if (NudWorker != null)
                NudWorker.BackColor = Color.DimGray;
            NudWorker = (NumericUpDown)sender;
            NudWorker.BackColor = Color.Lime;
        }

        /// <summary>
        /// Returns the checked profile option as a number: 2 for midset, 1 for inset, 3 for outset,
        /// and 0 when none is checked. Midset is tested first, so it wins if more than one is
        /// checked.
        /// </summary>
        public int GetProfileStatus()
        {
            if (RDProfileMidset.Checked) return 2;
            else if (RDProfileInset.Checked) return 1;
            else if (RDProfileOutset.Checked) return 3;
            else return 0;
        }

        /// <summary>
        /// Checks the radio button for the given status; any other value leaves the buttons as they
        /// are.
        /// </summary>
        private void SetProfileStatus(ProfileStatus status)
        {
            switch (status)
            {
                case ProfileStatus.MIDSET: RDProfileMidset.Checked = true; break;
                case ProfileStatus.INSET: RDProfileInset.Checked = true; break;
                case ProfileStatus.OUTSET: RDProfileOutset.Checked = true; break;
                default: break;
            }
        }

        #region gGcode Object from DXF/SVG
        /// <summary>
        /// Saves the selected sub-element of a DXF or SVG object to a new DXF file next to the
        /// source, then adds that file to the tree. The new name drops the last four characters of
        /// the source path and appends the shape type and the index, so part.svg with shape type T
        /// at index 3 gives part_T_3.dxf. Nothing is added if no sub-element is selected or if the
        /// save returns false.
        /// </summary>
        private void TSMISubnodeToActionObject_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            if (selectedActionObject.actionType == ActionType.DXFFile || selectedActionObject.actionType == ActionType.SVG)
            {
                if (selectedActionObject.SelectedSubElement == null) return;
                ZalnotraElement element = selectedActionObject.SelectedSubElement;
                string OriginalFileName = selectedActionObject.FULLFILENAME;
                String fileName = OriginalFileName.Substring(0, OriginalFileName.Length - 4) + "_" + element.ZalnotraShapeType.ToString() + "_" + element.Index.ToString() + ".dxf";
                if (element.SaveToDxfActionObject(fileName))
                {
                    openDXFandAdd2Treeview(fileName);
                }
            }
        }

        /// <summary>
        /// Does the G-code counterpart of the item above. The same naming rule applies but the name
        /// ends in .nc.gcode, and the element is saved with SaveToGcodeActionObject. On success the
        /// file is opened into the tree with zeros for its three numeric arguments.
        /// </summary>
        private void TSMISubnodeToGcodeActionObject_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.actionType == ActionType.DXFFile || selectedActionObject.actionType == ActionType.SVG)
            {
                if (selectedActionObject.SelectedSubElement == null) return;
                ZalnotraElement element = selectedActionObject.SelectedSubElement;
                string OriginalFileName = selectedActionObject.FULLFILENAME;
                String fileName = OriginalFileName.Substring(0, OriginalFileName.Length - 4) + "_" + element.ZalnotraShapeType.ToString() + "_" + element.Index.ToString() + ".nc.gcode";
                if (element.SaveToGcodeActionObject(fileName, true))
                {
                    openGCodeandAdd2Treeview(fileName, 0, 0, 0);
                }
            }
        }

        #endregion


        private void newTextObjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewActionObjecthandler(sender, e);
        }

        /// <summary>
        /// Only Text objects are saved by this button; other types are ignored.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            ActionObject ao = GetSelectedActionObject();
            if (ao == null) return;
            if (ao.actionType != ActionType.Text) return;
            ao.Save();
        }

        public void UpdatePropertyGrid(PropertyGrid gird, object obj = null)
        {
            // Keeps the grid's scroll position across reselection. The scrollbar is found as the
            // first VScrollBar in the child control whose accessible role is Table; Mono's grid has
            // no such child, and there the position is not kept. The old offset is restored only
            // if it is still within range.
            VScrollBar ps = gird.Controls.OfType<Control>().Where(ctl => ctl.AccessibilityObject.Role == AccessibleRole.Table).FirstOrDefault()?.Controls.OfType<VScrollBar>().FirstOrDefault();
            int yOld = ps != null ? ps.Value : 0;
            // With no object given, the current object is assigned again, so the grid is reloaded
            // with the same object.
            if (obj == null) obj = gird.SelectedObject;
            gird.SelectedObject = obj;
            if (ps != null && yOld <= ps.Maximum) ps.Value = yOld;
        }

        /// <summary>
        /// Mirrors the head index into the combo box, and does nothing while settings are being
        /// loaded. The value has to be a valid item index, because SelectedIndex throws outside the
        /// range -1 to Count - 1.
        /// </summary>
        private void NudHeadIndex_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag) return;
            cmbHeadIndexPosition.SelectedIndex = (int)NudHeadIndex.Value;
        }

        #region Manual layer control from gui panel
        /// <summary>
        /// The perimeter, layer and head-type buttons each forward to the matching GcodeEditor
        /// handler of the selected object, passing this control as the sender. The layer and
        /// head-type buttons also require the object to have layer information.
        /// </summary>
        private void btnSelectPerimeter_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            selectedActionObject.GcodeEditor.selectCurrentPerimeterToolStripMenuItem_Click(this, null);
        }

        private void btnNextPerimeter_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            selectedActionObject.GcodeEditor.selectNextPerimeterToolStripMenuItem_Click(this, null);
        }

        private void btnPrevPerimeter_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            selectedActionObject.GcodeEditor.selectPreviousPerimeterToolStripMenuItem_Click(this, null);
        }

        private void btnToFiber_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;

            selectedActionObject.GcodeEditor.convertPerimeterToFiberToolStripMenuItem_Click(this, null);
        }

        

        /// <summary>
        /// Jumps the editor to VisualizationSetting.LastLayerNumber, with true as the second
        /// argument.
        /// </summary>
        private void btnGotoLayerFromBar_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.GotoLayer(VisualizationSetting.LastLayerNumber, true);
        }

        private void btnSelectLayer_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.layerSelectToolStripMenuItem_Click(this, null);
        }

        private void btnNextLayer_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.layerNextSelectToolStripMenuItem_Click(this, null);
        }

        private void btnPrevLayer_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.layerPrevSelectToolStripMenuItem_Click(this, null);
        }

        private void btnToFiberLayer_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.layerConvertPerimeterToFiberToolStripMenuItem_Click(this, null);
        }

        private void btnSelctHeadtype_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.headTypeSelectToolStripMenuItem_Click(this, null);
        }

        private void btnNextHeadtype_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.headTypeNextSelectToolStripMenuItem_Click(this, null);
        }

        private void btnPrevHeadtype_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.headTypePrevSelectToolStripMenuItem_Click(this, null);
        }

        private void btnToFiberHeadtype_Click(object sender, EventArgs e)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();
            if (selectedActionObject == null) return;
            if (selectedActionObject.ListLayerInfos.Count == 0) return;

            selectedActionObject.GcodeEditor.headTypeConvertPerimeterToFiberToolStripMenuItem_Click(this, null);
        }
        #endregion

        #region Slicing related
        /// <summary>
        /// Starts slicing and G-code generation, passing true.
        /// </summary>
        private void toolStripMenuItemPrusaSlice_Click(object sender, EventArgs e)
        {
            SliceandgenerateGcode(true);
        }

        #endregion

        private void pCBFIleToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The submenu is refilled from the recent CSV file history on every hover, so it shows the
        /// current list.
        /// </summary>
        private void pickAndPlaceGridToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            ToolStripMenuItem pickAndPlaceToolStripMenuItem = (ToolStripMenuItem)sender;

            Utils.RegMemory.PopulateTSMIWithRecentFiles(pickAndPlaceToolStripMenuItem, Utils.RegMemory.CSVFileHistory, "CSV");
        }

        private void insertG54OffsetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Inserts a G54 line at the current absolute X and Y, wrapped in newlines so it sits
            // on a line of its own. The numbers use the invariant culture, so the decimal
            // separator is a dot.
            String str = "\nG54 X" + CurrentXAbsolutePosition.ToString(CultureInfo.InvariantCulture) + " Y" + CurrentYAbsolutePosition.ToString(CultureInfo.InvariantCulture) + "\n";
            // The command goes to the editor returned by getVisibleFCTB; when there is none,
            // nothing is inserted.
            GcodeEditor fctb = getVisibleFCTB();
            if (fctb == null) return;
            fctb.InsertCommand(str);
        }

        /// <summary>
        /// The arrangement, centering, corner and offset-reset items each forward to their routine;
        /// arrangement is called with null.
        /// </summary>
        private void toolStripMenuItemArrangement_Click(object sender, EventArgs e)
        {
            ArrangmentTreeviewActionObjects(null);
        }

        private void toolStripMenuItemCenter_Click(object sender, EventArgs e)
        {
            MoveCenterActionObjects();
        }

        private void toolStripMenuItemCorner_Click(object sender, EventArgs e)
        {
            MoveCornerActionObjects();
        }

        private void toolStripMenuItemResetOffset_Click(object sender, EventArgs e)
        {
            ResetOffsetActionObjects();
        }

        public void SelectAllActionObjects()
        {
            // Every node is selected: each root is marked, and selectMulitTreeNode selects the
            // marked roots with all that they hold. The first root is the tree's own node.
            foreach (ActionObjectTreeNode node in treeViewActionObjects.Nodes)
                if (node.ACTIONOBJECT != null) node.ACTIONOBJECT.ISSELECTED = true;
            selectMulitTreeNode();
            RequestReDraw3D();
        }
    }
}
