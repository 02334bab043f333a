/*
 * Loads files of many kinds (meshes, STEP, G-code, P-code, CNC, plot, SVG, DXF, text, shell and
 * SMS XML) into the project tree as action objects, and also adds in-memory meshes and
 * boolean-result solids. Most kinds follow the same chain: a dialog method that starts in the last
 * directory used, a string overload that registers the file and builds the object, and an overload
 * taking the object that loads it, adds its tree node and raises RequestRedraw3D. Along the way
 * they share CurrentActionObject, WORKINGACTIONOBJECT, latestNode, the first root node of
 * treeViewActionObjects and the layer range in VisualizationSetting. The object's FULLFILENAME
 * must be set before its loader runs, because that loader reads it back. The remaining methods
 * relay G-code editor events, reopen editor files and recompute the printable layer count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using HyrelPrinterControls;
using CodeFull;
using Utils;
using System.Xml.Serialization;
using OpenTK;
using CodeFull.Graphics3D;
using System.Drawing.Drawing2D;
using Repetrel.GcodeClasses;
using FastColoredTextBoxNS;
namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Creates a PLY object named after the file, adds its node and only then loads the mesh.
        /// This is the reverse of most other loaders, which load before adding the node. Returns
        /// early when RegisterFileToOpen returns false.
        /// </summary>
        public void openPLYandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            PLYActionObject actionObject = new PLYActionObject();
            actionObject.FULLFILENAME = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            // The GUI is filled from the new object before it has any mesh or node.
            LoadGUIFromActionObjectProperties(actionObject);
            addNode(TreeNodeType.PLY, actionObject, Path.GetFileName(fullFileName), fullFileName);
            actionObject.LoadFile(fullFileName);
        }



        /// <summary>
        /// Wraps a mesh already in memory as a PLY object, with no file read and no registration.
        /// ResultName serves as node text and file name alike, and the mesh is attached after the
        /// node exists.
        /// </summary>
        public void addPLYMesh2Treeview(Mesh MeshToadd, string ResultName)
        {

            PLYActionObject actionObject = new PLYActionObject();
            actionObject.FULLFILENAME = ResultName;
            actionObject.TEXT = ResultName;
            LoadGUIFromActionObjectProperties(actionObject);
            addNode(TreeNodeType.PLY, actionObject, ResultName, actionObject.FULLFILENAME);
            actionObject.plyMesh = MeshToadd;

            //request FORMRHINO3D to redraw
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
        }


        /// <summary>
        /// Dialog front end for shell files. It starts in the directory remembered under the
        /// "HYTXT" key, which the SMS and HYTXT dialogs use too. Cancelling returns without further
        /// work.
        /// </summary>
        public void openShellTEXTandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("HYTXT");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Filter = "ShellTXT files (*.shelltxt)|*.shelltxt|All files (*.*)|*.*";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            openShellTEXTandAdd2Treeview(ofd.FileName);
            ofd.Dispose();
        }

        /// <summary>
        /// The action object is built from the XML file by ShellActionObject itself. Its TEXT, read
        /// from the file, becomes the node text.
        /// </summary>
        public void openShellTEXTandAdd2Treeview(string fullFileName)
        {

            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            string exten = Path.GetExtension(fullFileName).ToLower();
            // Only ".shelltxt" is handled here. Any other extension returns before touching the
            // node added last.
            if (!exten.Equals(".shelltxt")) return;
            ActionObject actionObject = ShellActionObject.getShellActionObjectFromXML(fullFileName);
            addNode(TreeNodeType.Shell, actionObject, actionObject.TEXT, fullFileName);
            // The new object is attached to latestNode right after addNode and made both current
            // and working before the GUI is refreshed from it.
            latestNode.ACTIONOBJECT = actionObject;
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            LoadGUIFromActionObjectProperties();
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }

        }

        /// <summary>
        /// Dialog front end for SMS files, sharing the "HYTXT" directory key with the shell and
        /// HYTXT dialogs.
        /// </summary>
        public void openSMSTEXTandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("HYTXT");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Filter = "SMSTXT files (*.smstxt)|*.smstxt|All files (*.*)|*.*";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            openSMSTEXTandAdd2Treeview(ofd.FileName);
            ofd.Dispose();
        }

        public void openSMSTEXTandAdd2Treeview(string fullFileName)
        {

            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            string exten = Path.GetExtension(fullFileName).ToLower();
            // As with the shell loader, a file with another extension returns and leaves the
            // previous latestNode untouched.
            if (!exten.Equals(".smstxt")) return;
            SMSActionObject actionObject = SMSActionObject.getSMSActionObjectFromXML(fullFileName);
            // The node text is the SMS number, not the file name.
            addNode(TreeNodeType.TextMessage, actionObject, actionObject.SMSNumber, fullFileName);
            latestNode.ACTIONOBJECT = actionObject;
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            LoadGUIFromActionObjectProperties();
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }

        }

        /// <summary>
        /// Multi-select dialog for font text files. The filter also offers SMSTXT and SHELLTXT, but
        /// every picked path goes to the string overload below, which returns for any extension
        /// other than ".hytxt".
        /// </summary>
        public void openHYTEXTandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("HYTXT");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Multiselect = true;
            ofd.Filter = "HYTXT files (*.hytxt)|*.hytxt|SMSTXT files (*.smstxt)|*.smstxt|SHELLTXT files (*.shelltxt)|*.shelltxt|All files (*.*)|*.*";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            foreach (string f in ofd.FileNames)
            {
                openHYTEXTandAdd2Treeview(f);
            }

            ofd.Dispose();
        }

        /// <summary>
        /// Registers the file, checks for the ".hytxt" extension (compared in lower case), and
        /// returns without adding a node when FontActionObject.LoadFile reports false. The node
        /// goes under the first root node, which is then expanded if it was collapsed.
        /// </summary>
        public void openHYTEXTandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            string exten = Path.GetExtension(fullFileName).ToLower();
            if (!exten.Equals(".hytxt")) return;
            FontActionObject actionObject = new FontActionObject();

            if (!actionObject.LoadFile(fullFileName)) return;

            openHYTEXTandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded)
                treeViewActionObjects.Nodes[0].ExpandAll();
        }
        /// <summary>
        /// Adds an already loaded font object under the given collection. Its colours are fixed to
        /// yellow and, when selected, fuchsia, rather than taken from VisualizationSetting.
        /// </summary>
        public ActionObjectTreeNode openHYTEXTandAdd2Treeview(FontActionObject actionObject, TreeNodeCollection Nodes)
        {

            string fullFileName = actionObject.FULLFILENAME;

            SetEventAndControlToActionObject(actionObject);
            actionObject.COLOR = Color.Yellow;
            actionObject.SelectedColor = Color.Fuchsia;
            ActionObjectTreeNode treeNode = addNode(TreeNodeType.Text, actionObject, actionObject.TEXT, Nodes, fullFileName);
            actionObject.treeNode = treeNode;
            // UpdateText runs after treeNode is assigned, so the object already holds its node
            // when it does.
            actionObject.UpdateText();
            latestNode.ACTIONOBJECT = actionObject;
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            LoadGUIFromActionObjectProperties();



            //request FORMRHINO3D to redraw
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            return treeNode;
        }

        /// <summary>
        /// Opens a G-code file with the given offsets, which default to 0. OnFinishLoadFile is
        /// hooked before loading starts, so finishing the load ends in UpdateUsedHeadStatus.
        /// </summary>
        public void openGCodeandAdd2Treeview(string fullFileName, float xOffset = 0, float yOffset = 0, float zOffset = 0)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            GcodeActionObject actionObject = new GcodeActionObject(GCODEFILETYPE.NC);
            actionObject.FULLFILENAME = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.OnFinishLoadFile = OnFinishGcodeFileLoaded;
            actionObject.TEXT = fi.Name;
            // Current GUI settings are copied into the object before the file is loaded.
            writeGUIToActionObject(actionObject);
            // Passing null makes the overload use the first root node's children.
            openGCodeandAdd2Treeview(actionObject, null);
            // The offsets are set only after the object has been loaded and added to the tree.
            actionObject.xOffset = xOffset;
            actionObject.yOffset = yOffset;
            actionObject.zOffset = zOffset;
            if (!(treeViewActionObjects.Nodes[0].IsExpanded)) treeViewActionObjects.Nodes[0].ExpandAll();
        }
        /// <summary>
        /// Loads the G-code file, adds its node and refreshes the GUI. The object becomes current
        /// and working before it is loaded.
        /// </summary>
        public ActionObjectTreeNode openGCodeandAdd2Treeview(GcodeActionObject actionObject, TreeNodeCollection Nodes = null)
        {
            if (Nodes == null) Nodes = treeViewActionObjects.Nodes[0].Nodes;
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            SetEventAndControlToActionObject(actionObject);

            actionObject.LoadFile(actionObject.FULLFILENAME);

            ActionObjectTreeNode treeNode = addNode(TreeNodeType.GCode, actionObject, Path.GetFileName(actionObject.FULLFILENAME), Nodes, actionObject.FULLFILENAME);

            // Files flagged as too big to display fully skip the layer-bar update, so the layer
            // range keeps its previous values for them.
            if (!actionObject.FileToBigDisplayOnly1E6lines)
                updateGcodeLayerRangeBar(actionObject, true);

            // The match ignores case: "part.nc.gcode" binds the simulator X/Y/Z labels, while
            // "part.gcode" does not.
            if (actionObject.FULLFILENAME.ToUpper().EndsWith(".NC.GCODE"))
            {
                actionObject.XSimulatorPosition = labelSimulatorXPosition;
                actionObject.YSimulatorPosition = labelSimulatorYPosition;
                actionObject.ZSimulatorPosition = labelSimulatorZPosition;
            }
            actionObject.treeNode = treeNode;
            LoadGUIFromActionObjectProperties();

            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }

            return treeNode;
        }

        /// <summary>
        /// Callback hooked to OnFinishLoadFile for G-code objects.
        /// </summary>
        public void OnFinishGcodeFileLoaded(ActionObject obj)
        {
            UpdateUsedHeadStatus();
        }

        public void openPCodeandAdd2Treeview(string fullFileName)
        {
            openPCodeandAdd2Treeview(fullFileName, false);
        }
        /// <summary>
        /// The forceSaveAs flag is accepted but not read in this method.
        /// </summary>
        public void openPCodeandAdd2Treeview(string fullFileName, bool forceSaveAs)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            PcodeActionObject actionObject = new PcodeActionObject();
            actionObject.FULLFILENAME = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            writeGUIToActionObject(actionObject);

            openPCodeandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded) treeViewActionObjects.Nodes[0].ExpandAll();

        }

        /// <summary>
        /// Same chain as the G-code overload. The print settings are attached before LoadFile, and
        /// the simulator labels are bound only for names ending in ".NC.PCODE" in any case.
        /// </summary>
        public ActionObjectTreeNode openPCodeandAdd2Treeview(PcodeActionObject actionObject, TreeNodeCollection Nodes)
        {


            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            actionObject.printSettingInfo = PrintSettingsInfo;
            SetEventAndControlToActionObject(actionObject);
            actionObject.LoadFile(actionObject.FULLFILENAME);

            ActionObjectTreeNode treeNode = addNode(TreeNodeType.PCode, actionObject, Path.GetFileName(actionObject.FULLFILENAME), Nodes, actionObject.FULLFILENAME);

            if (!actionObject.FileToBigDisplayOnly1E6lines)
                updateGcodeLayerRangeBar(actionObject, true);

            if (actionObject.FULLFILENAME.ToUpper().EndsWith(".NC.PCODE"))
            {
                actionObject.XSimulatorPosition = labelSimulatorXPosition;
                actionObject.YSimulatorPosition = labelSimulatorYPosition;
                actionObject.ZSimulatorPosition = labelSimulatorZPosition;
            }
            actionObject.treeNode = treeNode;
            LoadGUIFromActionObjectProperties();

            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }

            return treeNode;


        }

        /// <summary>
        /// Reset handler for the editor. The sender must be an ActionObject or the cast throws.
        /// Only the X and Y offsets go back to 0; the Z offset keeps its value.
        /// </summary>
        private void GcodeEditor_requestResetEvent(object sender, EventArgs e)
        {
            ActionObject actionObject = (ActionObject)sender;
            actionObject.xOffset = 0;
            actionObject.yOffset = 0;
            LoadGUIFromActionObjectProperties();
        }

        /// <summary>
        /// Re-raises the editor event with this control as sender, passing the editor's arguments
        /// through unchanged. Nothing happens when no handler is attached.
        /// </summary>
        private void GcodeEditor_SendTextToPrintWithoutStartingJob(object sender, GcodeEditorEventArgs e)
        {
            if (SendTextToPrintWithoutStartingJob != null)  SendTextToPrintWithoutStartingJob(this, e);
        }

        /// <summary>
        /// Same relay as above, for the event that starts a print.
        /// </summary>
        private void GcodeEditor_SendTextToPrint(object sender, GcodeEditorEventArgs e)
        {
            if (SendTextToPrint != null) SendTextToPrint(this, e);
        }

        /// <summary>
        /// Raises requestSplitStlJob with empty arguments when any handler is attached.
        /// </summary>
        public void ReuestSplitStlJob()
        {
            if (requestSplitStlJob != null)
            {
                requestSplitStlJob(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Example in FullGui: a PCode 120 layers tall and a G-code 80 tall give 120.
        /// </summary>
        public void updateMaxNumberOfLayerToPrint()
        {
            // In modes other than FullGui, the layer count comes from the project object alone. In
            // FullGui it is the tallest PCode, G-code or SVG folder in the tree, and stays 0 when
            // there is none.
            MaxNumberOfLayersToPrint = 0;
            if (Mode != OperationMode.FullGui)
            {
                MaxNumberOfLayersToPrint = this.GetProjectActionObject().numberOfLayersTall;
            }
            else
            {
                MaxNumberOfLayersToPrint = 0;

                // The three node types are combined with bitwise OR into one filter, so one pass
                // over the whole tree collects every matching object.
                List<ActionObject> listPcodes = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.PCode | TreeNodeType.GCode | TreeNodeType.SVGFolder);
                foreach (ActionObject obj in listPcodes)
                {
                    MaxNumberOfLayersToPrint = Math.Max(MaxNumberOfLayersToPrint, obj.numberOfLayersTall);
                }
            }


        }

        /// <summary>
        /// Recomputes the layer count and pushes it into VisualizationSetting. Any object that has
        /// layer info is switched to NORMAL file type first, including G-code objects created as
        /// NC.
        /// </summary>
        public void updateGcodeLayerRangeBar(ActionObject actionObj, bool UpdateRange = false)
        {
            if (actionObj.ListLayerInfos.Count > 0)
            {
                actionObj.GcodeFileType = GCODEFILETYPE.NORMAL;
            }
            updateMaxNumberOfLayerToPrint();
            VisualizationSetting.MaxLayerNumber = MaxNumberOfLayersToPrint;
            // Example: with 120 layers, UpdateRange true gives a shown range of 0..120. With
            // false, only MaxLayerNumber changes and LastLayerNumber keeps its old value.
            // FirstLayerNumber is always reset to 0.
            if (UpdateRange)
                VisualizationSetting.LastLayerNumber = MaxNumberOfLayersToPrint;
            VisualizationSetting.FirstLayerNumber = 0;

            if (RequestControlStatusChange != null)
                RequestControlStatusChange();

        }
        public void RequestReDraw3D()
        {
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
        }

        /// <summary>
        /// Returns without setting IsUpdateGcodeVisual while IsUpdatingGcodeVisual is true.
        /// Otherwise it only sets that flag, and the redraw work is left to whatever reads it.
        /// </summary>
        public void RequestChangedGcodeEditor()
        {
            if (IsUpdatingGcodeVisual)
                return;
            IsUpdateGcodeVisual = true;
        }

        /// <summary>
        /// Reopens the selected object's editor file as a fresh G-code node, and only in FullGui
        /// mode. When the file does not exist on disk, the selected node stays in place.
        /// </summary>
        public void RequestSaveAsGcodeEditor()
        {

            ActionObject action = GetSelectedActionObject();
            if (action == null) return;
            if (Mode != OperationMode.FullGui) return;
            string filename = action.GcodeEditor.FilePath;
            RegMemory.RegisterFileToOpen(filename);
            if (File.Exists(filename))
            {
                // The selected node is removed before the file is reopened, so the tree is not
                // left with two nodes for it.
                deleteNode(treeViewActionObjects.SelectedNode);
                openGCodeandAdd2Treeview(filename, 0, 0, 0);
            }
        }
        /// <summary>
        /// Deletes the single selected node once, then opens every path as G-code with zero
        /// offsets. With no selection it does nothing, even when paths are given.
        /// </summary>
        public void RequestOpenFilsFromGcodeEditor(string[] filepaths)
        {
            if (treeViewActionObjects.SelectedNode == null) return;
            deleteNode(treeViewActionObjects.SelectedNode);
            foreach (string filename in filepaths)
                openGCodeandAdd2Treeview(filename, 0, 0, 0);
        }


        /// <summary>
        /// The GUI is written into the object before FULLFILENAME is set. The node always goes
        /// under the first root node.
        /// </summary>
        public void openCNCandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            CNCActionObject actionObject = new CNCActionObject();
            writeGUIToActionObject(actionObject);
            actionObject.FULLFILENAME = fullFileName;
            openCNCandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
        }


        public ActionObjectTreeNode openCNCandAdd2Treeview(CNCActionObject actionObject, TreeNodeCollection Nodes)
        {
            string fullFileName = actionObject.FULLFILENAME;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            // The rich-text editor is handed to the object before LoadFile, which reads
            // FULLFILENAME.
            actionObject.RTBGCodeEditor = RTBGCodeEditor;
            actionObject.LoadFile(fullFileName);
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;
            actionObject.GcodeEditor.ParseMode = PARSE_MODE.GCODE;
            SetEventAndControlToActionObject(actionObject);

            ActionObjectTreeNode treeNode = addNode(TreeNodeType.CNC, actionObject, fi.Name, Nodes, fullFileName);
            //Load once to get GUI setting up. 
            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties(WORKINGACTIONOBJECT);
            UpdatingActionObjectFlag = false;

            // The new CNC node is selected by type and file name.
            selectNode(treeViewActionObjects.Nodes, TreeNodeType.CNC, fi.Name);
            // Each tool path becomes a child of the CNC node. A null description is replaced with
            // "Unknown" before it is used as node text, so none is added without a label.
            foreach (MillToolAction tool in actionObject.ToolPaths)
            {
                if (tool.ToolDescription == null)
                    tool.ToolDescription = "Unknown";

                addNode(TreeNodeType.MillToolPath, tool, tool.ToolDescription, treeNode.Nodes, "");
            }

            // The G-code editor text box is cleared after the tool paths are added.
            FCTBGCODEEditor.Clear();

            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            return treeNode;
        }

        /// <summary>
        /// The drop-down is hidden before the file dialog opens.
        /// </summary>
        private void addSTLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            TSBFileOperations.HideDropDown();
            openSTLandAdd2Treeview();

        }

        /// <summary>
        /// On hover, the menu item is filled from the STL history under the "STL" key. The sender
        /// must be a ToolStripMenuItem.
        /// </summary>
        private void addSTLFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {

            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.STLFileHistory, "STL");
        }


        /// <summary>
        /// Same as the STL item, for STEP files.
        /// </summary>
        private void addSTEPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openSTEPandAdd2Treeview();
        }

        private void addSTEPFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {

            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.STEPFileHistory, "STP");
        }
        /// <summary>
        /// Multi-select STL dialog. Each picked file is opened fully opaque (Alpha 255), so in
        /// simple mode each one is also centred.
        /// </summary>
        public void openSTLandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("STL");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Multiselect = true;
            ofd.Filter = "STL Files (.stl)|*.STL";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            foreach (string f in ofd.FileNames)
            {
                openSTLandAdd2Treeview(f,255);
            }

            ofd.Dispose();
        }

        /// <summary>
        /// Copies the default, selected and edge colours and edge visibility from
        /// VisualizationSetting. When that is null, the object keeps its own values.
        /// </summary>
        public void InitActionObjectProperties(ActionObject actionObject)
        {
            if (VisualizationSetting != null)
            {
                actionObject.COLOR = VisualizationSetting.DefaultObjectColor;
                actionObject.SelectedColor = VisualizationSetting.DefaultSelectedObjectColor;
                actionObject.EdgeColor = VisualizationSetting.EdgeColor;
                actionObject.ShowEdges = VisualizationSetting.ShowEdges;
            }
        }

        /// <summary>
        /// Loads the STL file and adds its node. Only WORKINGACTIONOBJECT is set here;
        /// CurrentActionObject is left as it was.
        /// </summary>
        public ActionObjectTreeNode openSTLandAdd2Treeview(STLActionObject actionObject, TreeNodeCollection Nodes = null)
        {
            string fullFileName = actionObject.FULLFILENAME;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            actionObject.GcodeEditor.ParseMode = PARSE_MODE.OTHER;
            SetEventAndControlToActionObject(actionObject);
            actionObject.LoadFile(fi.FullName);
            WORKINGACTIONOBJECT = (ActionObject)actionObject;


            ActionObjectTreeNode node = addNode(TreeNodeType.STL, actionObject, actionObject.TEXT, Nodes, fullFileName);
            actionObject.treeNode = node;

            latestNode.ACTIONOBJECT = (ActionObject)actionObject;
            // Recipe defaults are applied after the node exists, and the object is recorded as the
            // last STL edited.
            LoadDefaultSTLRecipeSettings(actionObject);
            LastSTLActionObjectEdited = actionObject;
            if (SimpleMode && actionObject.Alpha==255) //in simple mode object in collor wont be centered
                actionObject.Center();
            //request FORMRHINO3D to redraw
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            return node;
        }
        /// <summary>
        /// Alpha is set before loading, and it decides centring in simple mode. For example, 255
        /// centres, while 128 leaves the object where the file places it.
        /// </summary>
        public void openSTLandAdd2Treeview(string fullFileName, int Alpha = 255)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            STLActionObject actionObject = new STLActionObject();
            actionObject.FULLFILENAME = fullFileName;
            writeGUIToActionObject(actionObject);
            actionObject.Alpha = Alpha;
            openSTLandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded) treeViewActionObjects.Nodes[0].ExpandAll();

        }
        /// <summary>
        /// Multi-select STEP dialog that starts in the directory remembered under the "STP" key.
        /// </summary>
        public void openSTEPandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("STP");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Multiselect = true;
            ofd.Filter = "STEP Files (.stp)|*.stp";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            foreach (string f in ofd.FileNames)
            {
                openSTEPandAdd2Treeview(f);

            }

            ofd.Dispose();
        }

        public void openSTEPandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            StepActionObject actionObject = new StepActionObject();
            actionObject.FULLFILENAME = fullFileName;
            writeGUIToActionObject(actionObject);
            openSTEPandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded) treeViewActionObjects.Nodes[0].ExpandAll();
        }

        /// <summary>
        /// Mirrors the STL overload, with two differences: the GUI is reloaded from the object, and
        /// in simple mode the object is centred whatever its alpha.
        /// </summary>
        public ActionObjectTreeNode openSTEPandAdd2Treeview(StepActionObject actionObject, TreeNodeCollection Nodes)
        {
            string fullFileName = actionObject.FULLFILENAME;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            actionObject.GcodeEditor.ParseMode = PARSE_MODE.OTHER;
            SetEventAndControlToActionObject(actionObject);
            actionObject.LoadFile(fi.FullName);
            WORKINGACTIONOBJECT = (ActionObject)actionObject;


            ActionObjectTreeNode node = addNode(TreeNodeType.STEP, actionObject, actionObject.TEXT, Nodes, fullFileName);
            actionObject.treeNode = node;

            latestNode.ACTIONOBJECT = (ActionObject)actionObject;
            LoadGUIFromActionObjectProperties((ActionObject)actionObject);
            LoadDefaultSTLRecipeSettings((ActionObject)actionObject);
            LastSTLActionObjectEdited = actionObject;
            if (SimpleMode) actionObject.Center();
            //request FORMRHINO3D to redraw
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            return node;
        }

        /// <summary>
        /// Loads the plot file and reorders its moves by nearest neighbour before any node exists.
        /// The recipe name is taken from the saved application settings.
        /// </summary>
        public void openPlotandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            HPGLActionObject actionObject = new HPGLActionObject();
            actionObject.FULLFILENAME = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            actionObject.TEXT = fi.Name;
            actionObject.loadFile(fullFileName);
            actionObject.sortMovesbyNearestNeighbor();
            actionObject.RecipeFIleName = Properties.Settings.Default.CurrentRecipeName;

            // This addNode overload takes no collection, unlike the other loaders, which pass the
            // first root node's children.
            ActionObjectTreeNode treeNode = addNode(TreeNodeType.HPGL, actionObject, actionObject.TEXT, actionObject.FULLFILENAME);
            actionObject.treeNode = treeNode;


            // The object is marked selected and made working while the flag is raised for the GUI
            // load. CurrentActionObject is not changed here.
            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties(WORKINGACTIONOBJECT);
            UpdatingActionObjectFlag = false;
        }

        /// <summary>
        /// Recipe defaults are applied before the file is loaded, so LoadFile runs with them
        /// already set.
        /// </summary>
        public void openSVGandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName)) return;
            SvgActionObject actionObject = new SvgActionObject();
            actionObject.FULLFILENAME = fullFileName;
            LoadDefaultSTLRecipeSettings(actionObject);
            openSVGandAdd2Treeview(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded) treeViewActionObjects.Nodes[0].ExpandAll();
        }
        /// <summary>
        /// Loads the SVG and adds its node, then updates the layer bar with UpdateRange true, so
        /// the last shown layer moves to the new maximum.
        /// </summary>
        public ActionObjectTreeNode openSVGandAdd2Treeview(SvgActionObject actionObject, TreeNodeCollection Nodes)
        {
            string fullFileName = actionObject.FULLFILENAME;
            FileInfo fi = new FileInfo(fullFileName);
            SetEventAndControlToActionObject(actionObject);

            // Each SVG object gets a new TreeView of its own before LoadFile runs.
            actionObject.treeViewElements = new System.Windows.Forms.TreeView();
            actionObject.LoadFile(fullFileName);

            actionObject.RecipeFIleName = Properties.Settings.Default.CurrentRecipeName;
            CurrentActionObject = WORKINGACTIONOBJECT = actionObject;

            ActionObjectTreeNode treeNode = addNode(TreeNodeType.SVG, actionObject, Path.GetFileName(fullFileName), Nodes, fullFileName);
            actionObject.treeNode = treeNode;

            UpdatingActionObjectFlag = true;

            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties(WORKINGACTIONOBJECT);
            UpdatingActionObjectFlag = false;

            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            updateGcodeLayerRangeBar(actionObject, true);
            return treeNode;
        }

        /// <summary>
        /// Copies children of originalNode under rootNode depth first. Only Text and Tag are
        /// copied, and the Tag object is shared by reference, not duplicated.
        /// </summary>
        private void IterateTreeNodes(System.Windows.Forms.TreeNode originalNode, System.Windows.Forms.TreeNode rootNode, System.Windows.Forms.TreeView destinationTV)
        {
            foreach (System.Windows.Forms.TreeNode node in originalNode.Nodes)
            {
                System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(node.Text);
                newNode.Tag = node.Tag;
                // Each added child goes through destinationTV.SelectedNode, so copying also
                // changes the destination's selection.
                destinationTV.SelectedNode = rootNode;
                destinationTV.SelectedNode.Nodes.Add(newNode);
                IterateTreeNodes(node, newNode, destinationTV);
            }
        }





        /// <summary>
        /// Clears the destination, then copies each root node and its subtree. Example: roots A
        /// (children B, C) and D give the same shape, with Text and Tag only.
        /// </summary>
        private void CopyTreeView(System.Windows.Forms.TreeView sourceTV, System.Windows.Forms.TreeView DestinationTV)
        {

            DestinationTV.Nodes.Clear();
            foreach (System.Windows.Forms.TreeNode node in sourceTV.Nodes)
            {
                System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(node.Text);
                newNode.Tag = node.Tag;
                DestinationTV.Nodes.Add(newNode);
                IterateTreeNodes(node, newNode, DestinationTV);
            }
        }



        /// <summary>
        /// Converts a boolean-result solid into an STL object named "Result " plus the action. It
        /// has no file behind it and is not registered.
        /// </summary>
        public void AddBooleanResultSolidAsSTLMesh2Treeview(Net3dBool.Solid ResultSolid, string BooleanAction)
        {
            STLActionObject stlActionObject = new STLActionObject();
            stlActionObject.FULLFILENAME = "Result " + BooleanAction;
            stlActionObject.TEXT = "Result " + BooleanAction;
            LoadGUIFromActionObjectProperties(stlActionObject);

            stlActionObject.stlTriangleList = new List<STLTriangle>();
            Net3dBool.Point3d[] vertexArray = ResultSolid.getVertices();
            int[] IndexArray = ResultSolid.getIndices();
            Vector3 p1, p2, p3;
            // Every triangle gets this same (1,1,1) vector, which normalizes to about (0.577,
            // 0.577, 0.577). No normal is computed from the vertices.
            Vector3 normal = new Vector3(1.0f, 1.0f, 1.0f);


            // Each pass reads three consecutive indices, because i is advanced twice inside the
            // body. For example, indices [0,1,2,2,1,3] give two triangles: vertices 0-1-2 and
            // 2-1-3.
            for (int i = 0; i < IndexArray.Length; i++)
            {

                p1 = new Vector3((float)vertexArray[IndexArray[i]].x, (float)vertexArray[IndexArray[i]].y, (float)vertexArray[IndexArray[i]].z);
                i++;
                p2 = new Vector3((float)vertexArray[IndexArray[i]].x, (float)vertexArray[IndexArray[i]].y, (float)vertexArray[IndexArray[i]].z);
                i++;
                p3 = new Vector3((float)vertexArray[IndexArray[i]].x, (float)vertexArray[IndexArray[i]].y, (float)vertexArray[IndexArray[i]].z);

                STLTriangle tri = new STLTriangle();
                tri.normal = new Vector3(normal);
                tri.p1 = new Vector3(p1);
                tri.p2 = new Vector3(p2);
                tri.p3 = new Vector3(p3);
                tri.normal = Vector3.Normalize(tri.normal);
                stlActionObject.stlTriangleList.Add(tri);

            }
            // A null collection is passed for the node's parent collection.
            addNode(TreeNodeType.STL, stlActionObject, stlActionObject.TEXT, null, stlActionObject.FULLFILENAME);
            latestNode.ACTIONOBJECT = (ActionObject)stlActionObject;
            LoadDefaultSTLRecipeSettings(stlActionObject);
            // GUI values are written into the object after the node and recipe defaults are set,
            // which is the reverse of the file loaders.
            writeGUIToActionObject(stlActionObject);

            //request FORMRHINO3D to redraw
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }

        }

        private void addDXFFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openDXFandAdd2Treeview();
        }

        private void addDXFFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.DXFFileHistory, "DXF");
        }

        /// <summary>
        /// Sets isDxfAdd to true before the dialog opens, so it stays true even if the dialog is
        /// cancelled. Only one file can be picked.
        /// </summary>
        public void openDXFandAdd2Treeview()
        {
            isDxfAdd = true;
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("DXF");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Filter = "DXF Files (.dxf)|*.dxf";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            openDXFandAdd2Treeview(ofd.FileName);
        }

        /// <summary>
        /// The raw-text box is handed to the object before LoadFile. The GUI is reloaded before
        /// treeNode is assigned, so the object has no node during that refresh.
        /// </summary>
        public ActionObjectTreeNode openDXFandAdd2TreeView(DXFActionObject actionObject, TreeNodeCollection Nodes)
        {
            actionObject.TEXT = Path.GetFileName(actionObject.FULLFILENAME);
            SetEventAndControlToActionObject(actionObject);
            actionObject.RTBRawTextDisplay = RTBRawText;
            actionObject.LoadFile(actionObject.FULLFILENAME);
            actionObject.RecipeFIleName = Properties.Settings.Default.CurrentRecipeName;

            ActionObjectTreeNode treeNode = addNode(TreeNodeType.DXF, actionObject, actionObject.TEXT, Nodes, actionObject.FULLFILENAME);
            LoadGUIFromActionObjectProperties();


            actionObject.treeNode = treeNode;
            if (RequestRedraw3D != null)
            {
                RequestRedraw3D();
            }
            return treeNode;
        }
        /// <summary>
        /// Registers the file, writes the GUI into the object and applies recipe defaults before
        /// loading. It then always expands the first root node, without checking its state.
        /// </summary>
        public void openDXFandAdd2Treeview(string fileName)
        {

            if (!RegMemory.RegisterFileToOpen(fileName)) return;
            DXFActionObject actionObject = new DXFActionObject();
            actionObject.FULLFILENAME = fileName;
            writeGUIToActionObject(actionObject);
            LoadDefaultSTLRecipeSettings(actionObject);
            openDXFandAdd2TreeView(actionObject, treeViewActionObjects.Nodes[0].Nodes);
            treeViewActionObjects.Nodes[0].ExpandAll();
        }



        /// <summary>
        /// Image dialog that starts in the directory remembered under the "PCD" key and passes the
        /// one chosen file to the string overload.
        /// </summary>
        public void openHyBMPandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string lastDir = RegMemory.GetLastdirectoryUsed("PCD");
            if (Directory.Exists(lastDir))
                ofd.InitialDirectory = lastDir;
            ofd.Filter = "HyBMP files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            openHyBMPandAdd2Treeview(ofd.FileName);

        }

    }
}
