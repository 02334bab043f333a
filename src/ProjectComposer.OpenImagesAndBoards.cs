/*
 * Opens board, image, point-cloud, pick-and-place and CAD files and adds each one to the
 * composer's tree of action objects. Each string overload first checks
 * RegMemory.RegisterFileToOpen and then builds an action object for the file type. The node
 * overload wires the object's callbacks with SetEventAndControlToActionObject, loads the file,
 * adds an ActionObjectTreeNode, makes the object WORKINGACTIONOBJECT, fills the GUI from it and
 * requests a 3D redraw. A STEP or IGES import writes a FreeCAD Python script, runs the converter
 * as a separate process and opens the resulting STL when that process exits. The rest handles tree
 * selection and drag scrolling, recipe and numeric-field context actions, layer range updates, and
 * a timer that imports sliced G-code or STL results.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenTK;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;

using HyrelPrinterControls;
using HyrelSTL;
using HyrelElement = HyrelSTL.Element;
using HyrelPoint = HyrelSTL.Point;
using HyrelMatrix = HyrelSTL.Matrix;
using GerberLibrary;
using Utils;
using static Utils.MiscUtils;
using Net3dBool;
using System.Drawing.Imaging;
using AForge.Imaging;
using System.Security.Policy;
using ClipperLib;
using System.Threading;
using Repetrel.GcodeClasses;
using static Repetrel.RealCaptureEditor;

using PolygonCuttingEarInterface;

using System.Media;
using PTCModuleLib;
using System.Runtime;
using Svg;
using netDxf.Tables;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Opens a HyBMP action object whose FULLFILENAME is already set and adds it under Nodes.
        /// Callbacks are wired first, so the delegates and display settings are in place while
        /// LoadFile runs. The new node is stored back on the object, and the object becomes the
        /// selected working object before the GUI and default recipe settings are loaded from it.
        /// </summary>
        public ActionObjectTreeNode openHyBMPandAdd2Treeview(HyBitmapActionObject actionObject,TreeNodeCollection Nodes)
        {
            SetEventAndControlToActionObject(actionObject);


            string filename = actionObject.FULLFILENAME;


            actionObject.LoadFile(filename);

            // The node is labeled with the bare file name, and the full path is passed as the last
            // argument.
            ActionObjectTreeNode node = addNode(TreeNodeType.HyBMP, actionObject, Path.GetFileName(filename), Nodes, filename);
            actionObject.treeNode = node;

            UpdatingActionObjectFlag = true;

            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties();
            LoadDefaultSTLRecipeSettings(actionObject);


            RequestRedraw3D?.Invoke();
            return node;
        }
        /// <summary>
        /// Entry point for a HyBMP path: if RegisterFileToOpen refuses the file, nothing is
        /// created. Otherwise the current GUI settings are written into a new object, which is then
        /// added under the first root node, so treeViewActionObjects must have at least one root.
        /// </summary>
        public void openHyBMPandAdd2Treeview(string fileName)
        {
            if (!RegMemory.RegisterFileToOpen(fileName))
                return;

            HyBitmapActionObject ao = new HyBitmapActionObject();
            ao.FULLFILENAME = fileName;

            writeGUIToActionObject(ao);

            // write properties.

            openHyBMPandAdd2Treeview(ao, treeViewActionObjects.Nodes[0].Nodes);

        }
        /// <summary>
        /// Writes the G-code to Temp.pcd in the user's Personal folder and either refreshes the
        /// existing temp node or opens that file as a new point-cloud node.
        /// </summary>
        public void newPCDandAdd2Treeview(string gcode)
        {
            string parth = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var temppcdnode = FindTempTreeNode("TEMP.PCD", treeViewActionObjects.Nodes);
            string tempname = parth + "\\Temp.pcd";
            // When the node already exists, IsCheckFileChanged stays false across the file write,
            // the editor update and the 500 ms pause, and is only set back to true after that.
            if (temppcdnode != null)
            {
                temppcdnode.ACTIONOBJECT.IsCheckFileChanged = false;
                File.WriteAllText(tempname, gcode);
                temppcdnode.ACTIONOBJECT.GcodeEditor.Text = gcode;
                Thread.Sleep(500);
                temppcdnode.ACTIONOBJECT.IsCheckFileChanged = true;
            }
            else
            {
                // With no temp node yet, the file is written first because openPCDandAdd2Treeview
                // loads from disk.
                File.WriteAllText(tempname, gcode);
                openPCDandAdd2Treeview(tempname);
            }
            
        }
        /// <summary>
        /// The dialog starts in the last PCD directory remembered by RegMemory, but only if that
        /// directory still exists. Cancelling opens nothing.
        /// </summary>
        public void openPCDandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string currentDirectory = RegMemory.GetLastdirectoryUsed("PCD");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Filter = "PCD Files (.pcd)|*.pcd";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            openPCDandAdd2Treeview(ofd.FileName);
        }
        /// <summary>
        /// Forwards to RequestHeadStatus, which must be assigned, because Invoke on a null delegate
        /// throws NullReferenceException.
        /// </summary>
        public int GetHeadStatus(int value)
        {
            return RequestHeadStatus.Invoke(value);
        }

        /// <summary>
        /// Forwards to RequestHeadInfoForSimulation; like GetHeadStatus, it needs the delegate to
        /// be assigned.
        /// </summary>
        public HeadType GetHeadInforForSimulation(int index)
        {
            return RequestHeadInfoForSimulation.Invoke(index);
        }

        /// <summary>
        /// Forwards to RequestUpdateHeadPanel, which must be assigned.
        /// </summary>
        public void UpdateHeadPanel(int index)
        {
            RequestUpdateHeadPanel.Invoke(index);
        }

        /// <summary>
        /// Progress sink handed to action objects: any value of 100 or more wraps to 0, so a report
        /// of 100 empties the bar instead of filling it. The return value is always 0.
        /// </summary>
        public int RequestUpdateProgress(int value)
        {
            if (value >= 100)
                value = 0;

            progressBarOpen.Value = value;
            return 0;
        }

        /// <summary>
        /// Returns the PTC M-code prefix from the handler, or an empty string when no handler is
        /// attached.
        /// </summary>
        public string GetPreMcodeString()
        {
            if (RequestMcodeSettingsForPTC != null)
                return RequestMcodeSettingsForPTC?.Invoke();
            else
                return "";
        }

        /// <summary>
        /// RequestEnabledCDll must be assigned: with no handler x is a null bool?, and reading
        /// Value then throws InvalidOperationException.
        /// </summary>
        public bool GetEnabledCDll()
        {
            var x = RequestEnabledCDll?.Invoke();
            return x.Value;
        }

        /// <summary>
        /// Connects an action object to the composer. It shares the composer's visualization
        /// settings and color tables, and it routes the object's and its G-code editor's requests
        /// (redraw, head status, progress, save-as, find/replace, printing) back to composer
        /// methods. The event subscriptions use +=, so calling this twice for the same object makes
        /// each handler run twice.
        /// </summary>
        public void SetEventAndControlToActionObject(ActionObject actionObject)
        {
            actionObject.displayinfo = VisualizationSetting;
            actionObject.HeadFilamentColors = HeadFilamentColors;

            actionObject.FeatureColors = FeatureColors;
            actionObject.RequestRedraw3D = RequestReDraw3D;
            actionObject.RequestHeadStatus = GetHeadStatus;
            actionObject.RequestHeadInfoForSimulation = GetHeadInforForSimulation;
            actionObject.RequestUpdateHeadPanel = UpdateHeadPanel;
            actionObject.RequestUpdateProgress = RequestUpdateProgress;
            actionObject.RequestGetPreMcodeString = GetPreMcodeString;
            actionObject.RequestEnabledPTC = GetEnabledCDll;

            // Property and error notifications from the object refresh the property grid and head
            // status, or reach the console and RequireUpdateErrorMessages.
            actionObject.RequireUpdateProperties += RequireUpdateProperties;
            actionObject.RequireUpdateErrorMessages += UpdateErrorMessages;

            // The object's own G-code editor sends save, open, change, redraw and find/replace
            // requests to the composer. Its print events go to the composer's print handlers.
            actionObject.GcodeEditor.RequestSaveAs = RequestSaveAsGcodeEditor;
            actionObject.GcodeEditor.RequestOpenFiles = RequestOpenFilsFromGcodeEditor;
            actionObject.GcodeEditor.RequestUpdateVisualInformation = RequestChangedGcodeEditor;
            actionObject.GcodeEditor.RequestRedraw3D = RequestReDraw3D;
            actionObject.GcodeEditor.RequestFindReplace = FindRelpaceStringInGcodeEditor;
            actionObject.GcodeEditor.SendTextToPrint += GcodeEditor_SendTextToPrint;
            actionObject.GcodeEditor.SendTextToPrintWithoutStartingJob += GcodeEditor_SendTextToPrintWithoutStartingJob;
            actionObject.GcodeEditor.requestResetEvent += GcodeEditor_requestResetEvent;

            // The log box and the error status label are the composer's controls, shared by every
            // action object wired here.
            actionObject.GcodeLogBox = GcodeLogBox;
            actionObject.GcodeStatus = LabelGcodeErrorStatus;
            actionObject.selectedActionObjectPickEvent += callbackSelectedActionObjectFromPick;
            actionObject.selectedActionObjectSelectionEvent += callbackSelectedActionObjectFromSelection;

            // InitActionObjectProperties runs last, after all delegates and events are attached.
            InitActionObjectProperties(actionObject);
        }
        /// <summary>
        /// Point-cloud version of the open sequence. It also sets CurrentActionObject and lowers
        /// UpdatingActionObjectFlag again once the GUI has been filled, and it loads the recipe
        /// defaults only after that.
        /// </summary>
        public ActionObjectTreeNode openPCDandAdd2Treeview(PointCloudActionObject actionObject, TreeNodeCollection Nodes)
        {
            SetEventAndControlToActionObject(actionObject);

            actionObject.LoadFile(actionObject.FULLFILENAME);
            
            ActionObjectTreeNode node = addNode(TreeNodeType.PointCloud, actionObject, Path.GetFileName(actionObject.FULLFILENAME), Nodes, actionObject.FULLFILENAME);
            actionObject.treeNode = node;

            UpdatingActionObjectFlag = true;

            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            
            CurrentActionObject = actionObject;
            LoadGUIFromActionObjectProperties(WORKINGACTIONOBJECT);

            UpdatingActionObjectFlag = false;

            LoadDefaultSTLRecipeSettings(actionObject);
            

            RequestRedraw3D?.Invoke();
            return node;
        }
        /// <summary>
        /// Entry point for a PCD path. It follows the same register, create, write-GUI and add
        /// sequence as the other string overloads, and it adds the node under the first root node.
        /// </summary>
        public void openPCDandAdd2Treeview(string fileName)
        {
            if (!RegMemory.RegisterFileToOpen(fileName))
                return;

            PointCloudActionObject ao = new PointCloudActionObject();
            ao.FULLFILENAME = fileName;

            writeGUIToActionObject(ao);

            // write properties.

            openPCDandAdd2Treeview(ao, treeViewActionObjects.Nodes[0].Nodes);

        }
        /// <summary>
        /// Pick callback from the 3D view: selects the picked node in the tree.
        /// </summary>
        public void callbackSelectedActionObjectFromPick(TreeNode node)
        {
            treeViewActionObjects.SetSelectNode(node);
            
        }
        /// <summary>
        /// Rebuilds the tree selection from the ISSELECTED flags of the action objects.
        /// SelectedNode is cleared first; the first selected node found becomes SelectedNode, and
        /// every selected node is added to SelectedNodes once. Children are visited with their
        /// parent's state, so selecting a parent selects its whole subtree. If nothing ends up
        /// selected, setVisibleFCTB(null) is called before the tree is expanded and redrawn.
        /// </summary>
        public void selectMulitTreeNode()
        {
            treeViewActionObjects.SelectedNode = null;
            // Each root is cast to ActionObjectTreeNode by the foreach, so every root must be of
            // that type.
            foreach (ActionObjectTreeNode node in treeViewActionObjects.Nodes)
            {
                ActionObject ao = node.ACTIONOBJECT;
                if (ao != null && ao.ISSELECTED)
                {
                    if (treeViewActionObjects.SelectedNode == null)
                        treeViewActionObjects.SelectedNode = node;
                    // The Contains check keeps a node from being listed twice when it was already
                    // in SelectedNodes.
                    if (!treeViewActionObjects.SelectedNodes.Contains(node))
                        treeViewActionObjects.SelectedNodes.Add(node);
                }
                selectMulitTreeNode(node, ao != null && ao.ISSELECTED);
            }
            if (treeViewActionObjects.SelectedNode == null)
            {
                setVisibleFCTB(null);
            }
            treeViewActionObjects.ExpandAll();
            this.treeViewActionObjects.Refresh();
        }
        /// <summary>
        /// Recursive step: a child counts as selected if its own flag is set or bSelected is true,
        /// and its flag is then forced to true. For example, with a selected parent and an
        /// unselected child and grandchild, both descendants end up with ISSELECTED true. A node
        /// without an action object passes its parent's state through unchanged.
        /// </summary>
        public void selectMulitTreeNode(ActionObjectTreeNode parent, bool bSelected)
        {
            foreach (ActionObjectTreeNode node in parent.Nodes)
            {
                ActionObject ao = node.ACTIONOBJECT;
                if (ao != null && (ao.ISSELECTED | bSelected))
                {
                    ao.ISSELECTED = true;
                    if (treeViewActionObjects.SelectedNode == null)
                        treeViewActionObjects.SelectedNode = node;
                    if (!treeViewActionObjects.SelectedNodes.Contains(node))
                        treeViewActionObjects.SelectedNodes.Add(node);
                }
                selectMulitTreeNode(node, ao!=null ? ao.ISSELECTED : bSelected);
            }
        }
        public void callbackSelectedActionObjectFromSelection(TreeNode node,bool IsSelected)
        {
        }
        /// <summary>
        /// Called when an action object reports changed properties: it refreshes the property grid
        /// for ObjectProperty and then the used-head status.
        /// </summary>
        public void RequireUpdateProperties()
        {
            UpdatePropertyGrid(ObjectProperty, null);
            UpdateUsedHeadStatus();
        }
        /// <summary>
        /// Errors are always written to the console, and they are also forwarded when
        /// RequireUpdateErrorMessages has a handler.
        /// </summary>
        public void UpdateErrorMessages(string error)
        {
            Console.WriteLine(error);
            if (RequireUpdateErrorMessages != null)
                RequireUpdateErrorMessages?.Invoke(error);
        }
        /// <summary>
        /// Builds a new ActionObject whose Dxfobj takes shape type, end points, length, selection,
        /// G-code text and validity from the element by plain assignment. Nothing else on the new
        /// object is set.
        /// </summary>
        public ActionObject CreateDxfActionObject(HyrelElement ParentElement)
        {
            ActionObject Dxfobj_ = new ActionObject();

            Dxfobj_.Dxfobj.ZalnotraShapeType = ParentElement.HyrelShapeType;
            Dxfobj_.Dxfobj.StartPoint = ParentElement.StartPoint;
            Dxfobj_.Dxfobj.EndPoint = ParentElement.EndPoint;
            Dxfobj_.Dxfobj.Length = ParentElement.Length;
            Dxfobj_.Dxfobj.Selected = ParentElement.Selected;
            Dxfobj_.Dxfobj.GcodeString = ParentElement.GcodeString;
            Dxfobj_.Dxfobj.Valid = ParentElement.Valid;

            return Dxfobj_;
        }
        /// <summary>
        /// Closes the file-operations drop-down before the modal dialog opens.
        /// </summary>
        private void addGerberFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openGBRandAdd2Treeview();
        }

        /// <summary>
        /// On hover, the submenu is filled with recent Gerber files from RegMemory under the "GBR"
        /// key.
        /// </summary>
        private void addGerberFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            RegMemory.PopulateTSMIWithRecentFiles(menuItem, RegMemory.GerberFileHistory, "GBR");
        }

        /// <summary>
        /// Multi-select dialog; each chosen file goes through the single-file path in turn, so each
        /// is registered and added separately.
        /// </summary>
        public void openGBRandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string currentDirectory = RegMemory.GetLastdirectoryUsed("GBR");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Filter = "Gerber Files (.gbr)|*.GBR";
            ofd.Multiselect = true;

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            foreach (string filename in ofd.FileNames)
            {
                openGBRandAdd2Treeview(filename);
            }

            ofd.Dispose();

        }

        /// <summary>
        /// Gerber version of the open sequence. TEXT becomes the drive letter plus an elided path,
        /// so "C:\boards\top.gbr" gives "C:\...\top.gbr" followed by a newline. This indexes
        /// filename[0], so the name must not be empty.
        /// </summary>
        public ActionObjectTreeNode openGBRandAdd2Treeview(GerberActionObject actionObject, TreeNodeCollection Nodes)
        {
            String filename = actionObject.FULLFILENAME;
            
            FileInfo fi = new FileInfo(filename);
            actionObject.TEXT = filename[0] + ":\\...\\" + fi.Name + "\n";

            SetEventAndControlToActionObject(actionObject);

            actionObject.LoadFile(fi.FullName);

            // After LoadFile, the whole file is read a second time as text so it can be shown in
            // the object's raw-text box.
            StreamReader sr = new StreamReader(fi.FullName );
            actionObject.RTBRawTextDisplay.Text = sr.ReadToEnd();
            sr.Close();

            ActionObjectTreeNode node = addNode(TreeNodeType.Gerber,
                actionObject, fi.Name, Nodes, filename);
            actionObject.treeNode = node;
            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT = actionObject;
            actionObject.ISSELECTED = true;

            LoadGUIFromActionObjectProperties(actionObject);
            UpdatingActionObjectFlag = false;
            // The shared G-code editor is cleared, because a Gerber object has no G-code to show
            // there yet.
            FCTBGCODEEditor.Clear();


            RequestRedraw3D?.Invoke();
            return node;
        }

        /// <summary>
        /// Like the other string overloads, but afterwards it also expands the first root node if
        /// it is collapsed, so the new node can be seen.
        /// </summary>
        public void openGBRandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName))
                return;

            GerberActionObject ao = new GerberActionObject();
            ao.FULLFILENAME = fullFileName;

            writeGUIToActionObject(ao);

            // write properties.

            openGBRandAdd2Treeview(ao, treeViewActionObjects.Nodes[0].Nodes);
            if (! treeViewActionObjects.Nodes[0].IsExpanded)
                treeViewActionObjects.Nodes[0].ExpandAll();

        }
        private void addDrillFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openDRLandAdd2Treeview();
        }

        private void addDrillFileToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            RegMemory.PopulateTSMIWithRecentFiles(menuItem, RegMemory.DRLFileHistory, "DRL");
        }

        /// <summary>
        /// Drill-file dialog with multi-select; each file is passed to the single-file overload.
        /// </summary>
        public void openDRLandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string currentDirectory = RegMemory.GetLastdirectoryUsed("DRL");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Filter = "Drill Files (.drl)|*.drl";
            ofd.Multiselect = true;

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            foreach (string filename in ofd.FileNames)
            {
                openDRLandAdd2Treeview(filename);
            }

            ofd.Dispose();

        }


        /// <summary>
        /// Entry point for a drill path. It registers the file, writes the GUI settings into a new
        /// DrillActionObject, adds it under the first root node and expands that root.
        /// </summary>
        public void openDRLandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName))
                return;

            DrillActionObject ao = new DrillActionObject();
            ao.FULLFILENAME = fullFileName;

            writeGUIToActionObject(ao);

            // write properties.

            openDRLandAdd2Treeview(ao, treeViewActionObjects.Nodes[0].Nodes);
            if (!treeViewActionObjects.Nodes[0].IsExpanded)
                treeViewActionObjects.Nodes[0].ExpandAll();

        }
        /// <summary>
        /// Drill version of the open sequence. ParseMode is set to OTHER before LoadFile, and the
        /// holes are sorted before the path points are built, so the points follow the sorted
        /// order. Instead of storing the node and setting ISSELECTED, it selects the node by
        /// looking up type Drl and the file name.
        /// </summary>
        public ActionObjectTreeNode openDRLandAdd2Treeview(DrillActionObject actionObject, TreeNodeCollection Nodes)
        {
            String filename = actionObject.FULLFILENAME;
            FileInfo fi = new FileInfo(filename);

            actionObject.TEXT = filename[0] + ":\\...\\" + fi.Name + "\n";

            SetEventAndControlToActionObject(actionObject);

            actionObject.GcodeEditor.ParseMode = PARSE_MODE.OTHER;
            actionObject.LoadFile(fi.FullName);

            actionObject.sortDrillPath();
            actionObject.CreatePathPoints();

            ActionObjectTreeNode node = addNode(TreeNodeType.Drl,
                actionObject, fi.Name, Nodes, filename);

            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT = actionObject;
            LoadGUIFromActionObjectProperties(actionObject);
            UpdatingActionObjectFlag = false;
            
            selectNode(treeViewActionObjects.Nodes, TreeNodeType.Drl, fi.Name);
            FCTBGCODEEditor.Clear();

            RequestRedraw3D?.Invoke();
            return node;

        }
        /// <summary>
        /// Image dialog with multi-select; each file is opened as its own bitmap object.
        /// </summary>
        public void openBitMapandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string currentDirectory = RegMemory.GetLastdirectoryUsed("BMP");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Multiselect = true;
            ofd.Filter = "Image files (*.bmp, *.jpg, *.jpeg, *.png) | *.bmp; *.jpg; *.png";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            foreach (string filename in ofd.FileNames)
            {
                openBitMapandAdd2Treeview(filename);
            }
        }
        /// <summary>
        /// Opens an image as a BitmapActionObject that writes to the composer's raw-text box. The
        /// pixel-size controls are set to the loaded bitmap's size, the render box region is
        /// captured, recipe settings come from the current recipe name, and the object is placed at
        /// offset 100,100 before the view switches.
        /// </summary>
        public void openBitMapandAdd2Treeview(string fileName)
        {
            if (!RegMemory.RegisterFileToOpen(fileName))
                return;

            BitmapActionObject ao = new BitmapActionObject();
            ao.RTBRawTextDisplay = RTBRawText;
            ao.FULLFILENAME = fileName;
            FileInfo fi = new FileInfo(fileName);
            ao.TEXT = fi.Name + "\n";

            ao.loadFile(fi.FullName);    // load the bitmap
            // Set first: the target-size controls below redraw the current object's output.
            CurrentActionObject = ao;

            // 128×128 is used only when the bitmap did not load, and then the numeric controls are
            // left unchanged. The NumericUpDown Value setter throws if the image size falls
            // outside the controls' Minimum and Maximum.
            int targetWidthInPixels = 128;
            int targetHeightInPixels = 128;

            if (ao.workingBitMap != null)
            {
                targetWidthInPixels = ao.workingBitMap.Width;
                targetHeightInPixels = ao.workingBitMap.Height;
                NUDTargetWidthInPixels.Value = targetWidthInPixels;
                NUDTargetHeightInPixels.Value = targetHeightInPixels;
            }

            takepictureROI(BitMapRenderBox);

            ao.RecipeFIleName = Repetrel.Properties.Settings.Default.CurrentRecipeName;
            LoadDefaultSTLRecipeSettings(ao);

            // This addNode overload takes no node collection. The type passed is
            // TreeNodeType.Gerber.
            ActionObjectTreeNode node = addNode(TreeNodeType.Gerber, ao, fi.Name, fileName);

            WORKINGACTIONOBJECT = ao;
            WORKINGACTIONOBJECT.xOffset = 100;
            WORKINGACTIONOBJECT.yOffset = 100;

            LoadGUIFromActionObjectProperties();

            RequestSwitchView2D3D?.Invoke(true);
            RequestRedraw3D?.Invoke();
        }

        #region Pick And Place

        /// <summary>
        /// Files are routed by extension, compared in upper case: .DRL goes to the drill opener and
        /// .CSV to the pick-and-place opener. Files picked through "All Files" with any other
        /// extension are skipped.
        /// </summary>
        public void openPickPlaceandAdd2Treeview()
        {
            OpenFileDialog ofd = new OpenFileDialog();

            string currentDirectory = RegMemory.GetLastdirectoryUsed("CSV");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Multiselect = true;
            ofd.Filter = "CSV Files (.CSV)|*.csv|Drill Files (.DRL)|*.drl|All Files(*.*)|*.*";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            foreach (string filename in ofd.FileNames)
            {
                if (filename.ToUpper().EndsWith(".DRL"))
                {
                    openDRLandAdd2Treeview(filename);
                }
                else if (filename.ToUpper().EndsWith(".CSV"))
                {
                    openPickPlaceandAdd2Treeview(filename);
                }
            }
            ofd.Dispose();
        }
        /// <summary>
        /// Remembers the CSV in LastCSVFileLoaded, adds the object under the first root node and
        /// expands the whole tree. No GUI settings are written into this object first.
        /// </summary>
        public void openPickPlaceandAdd2Treeview(string fullFileName)
        {
            if (!RegMemory.RegisterFileToOpen(fullFileName))
                return;

            PickPlaceActionObject ao = new PickPlaceActionObject();
            ao.FULLFILENAME = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            LastCSVFileLoaded = fullFileName;
            openPickPlaceandAdd2Treeview(ao, treeViewActionObjects.Nodes[0].Nodes);
            treeViewActionObjects.ExpandAll();


        }
        /// <summary>
        /// Pick-and-place version of the open sequence. The branch depends on the name suffix:
        /// EasyEDA exports are converted, names ending in SOURCE.CSV (for example parts_source.csv)
        /// fill the feeder table, and any other name fills the PCB-centers table. Each branch
        /// publishes its data table and file name to the composer's fields and delegates.
        /// </summary>
        public ActionObjectTreeNode openPickPlaceandAdd2Treeview(PickPlaceActionObject actionObject, TreeNodeCollection Nodes)
        {
            SetEventAndControlToActionObject(actionObject);

            // EasyEDA raw exports are converted into a sibling file. Everything before the last
            // '&' in the full path, the one of the "&_raw_easyeda.csv" ending, is kept and
            // ".pcb_centers.csv" is appended, so "board&_raw_easyeda.csv" becomes
            // "board.pcb_centers.csv" in the same folder.
            if (actionObject.fullFileName.ToUpper().EndsWith("&_RAW_EASYEDA.CSV"))
            {
                ImportEasyEdaPnPDataToActionObject(actionObject.fullFileName);
                string newfileName = actionObject.fullFileName;
                // The "&_RAW_EASYEDA.CSV" check above guarantees that an '&' exists, so index is
                // never -1 here.
                int index = newfileName.LastIndexOf('&');
                newfileName = newfileName.Substring(0, index);
                newfileName += ".pcb_centers.csv";
                // An empty file is created when needed before writeDataTablepcbcentersToFile
                // writes to it. Dispose releases the handle that File.Create returns.
                if (!File.Exists(newfileName))
                    File.Create(newfileName).Dispose();
                actionObject.fullFileName = newfileName;
                writeDataTablepcbcentersToFile.Invoke(newfileName);
                actionObject.WorkingPickPlaceDGV = DGVPickPlacePCBData;
                actionObject.PickPlaceType = PICKPLACETYPE.PCB_CENTERS;
                DT_PickandPlacePCBData = actionObject.PartDatatable;
                pcbCentersCSVFileName = actionObject.fullFileName;
                setPnpPcbCenterFileName.Invoke(actionObject.fullFileName);
            }
            else if(actionObject.fullFileName.ToUpper().EndsWith("SOURCE.CSV"))
            {
                actionObject.WorkingPickPlaceDGV = DGVPickPlaceFeederData;
                actionObject.PickPlaceType = PICKPLACETYPE.PCB_SOURCES;
                actionObject.LoadFile(actionObject.fullFileName);
                DT_PickandPlaceFeederData = actionObject.PartDatatable;
                PartsSourceCSVFileName = actionObject.fullFileName;
                SetPnpSourceFileName.Invoke(actionObject.fullFileName);

            }
            else
            {
                actionObject.WorkingPickPlaceDGV = DGVPickPlacePCBData;
                actionObject.PickPlaceType = PICKPLACETYPE.PCB_CENTERS;
                actionObject.LoadFile(actionObject.fullFileName);
                DT_PickandPlacePCBData = actionObject.PartDatatable;
                pcbCentersCSVFileName = actionObject.fullFileName;
                setPnpPcbCenterFileName.Invoke(actionObject.fullFileName);
            }
            // The tree label is the bare file name taken from FULLFILENAME.
            actionObject.TEXT = Path.GetFileName(actionObject.FULLFILENAME);

            ActionObjectTreeNode node = addNode(TreeNodeType.PickPlace,
                actionObject, actionObject.TEXT, Nodes, actionObject.fullFileName);

            UpdatingActionObjectFlag = true;
            WORKINGACTIONOBJECT = actionObject;
            WORKINGACTIONOBJECT.ISSELECTED = true;
            LoadGUIFromActionObjectProperties(actionObject);
            UpdatingActionObjectFlag = false;
            LoadDefaultSTLRecipeSettings(WORKINGACTIONOBJECT);

            RequestRedraw3D?.Invoke();
            return node;
        }
        #endregion Pick And Place
        #region Drag and Drop Functionality for TreeNodes

        // Event handler for the drag operation.
        private void treeViewActionObjects_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // Starting a drag selects the dragged node and offers its file path as a FileDrop with
            // a Copy effect. A node without an action object offers an empty string.
            dragNode = (ActionObjectTreeNode)e.Item;
            treeViewActionObjects.SelectedNode = (TreeNode) dragNode;
            string[] dragNodeFullFilename = new string[] { 
                dragNode.ACTIONOBJECT==null? "" : dragNode.ACTIONOBJECT.FULLFILENAME};


            // Start the drag-and-drop operation with the node's file name.
            ((System.Windows.Forms.Control)treeViewActionObjects).DoDragDrop(
               new DataObject(DataFormats.FileDrop, dragNodeFullFilename),
               DragDropEffects.Copy);
        }
 
        /// <summary>
        /// Scrolls the tree while a drag is in progress. The mouse position, converted to this
        /// control's client coordinates, is hit-tested against the tree. Inside a 30-pixel band at
        /// the top, the previous visible node is scrolled into view; inside a band ending at the
        /// tree's height, the next one is. For a tree 400 pixels high, that means Y above 370.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // If the currentPoint is located above the top scroll region,
            // then get the prior node as the target
            System.Drawing.Point currentPoint = PointToClient(Control.MousePosition);
            TreeNode targetNode = treeViewActionObjects.GetNodeAt(currentPoint);

            // return if there is no target
            if (targetNode == null)
                return;

            if (currentPoint.Y < 30)
            {
                // Set the target node to be the previous visible tree node.
                if (targetNode.PrevVisibleNode != null)
                {
                    targetNode = targetNode.PrevVisibleNode;
                    // The drag image is hidden during EnsureVisible and Refresh and shown again
                    // afterwards.
                    DragHelper.ImageList_DragShowNolock(false);
                    targetNode.EnsureVisible();
                    treeViewActionObjects.Refresh();
                    DragHelper.ImageList_DragShowNolock(true);

                }
            }

            // If the currentPoint is located below the bottom scroll region,
            // then set the next visible node as the target.
            else if (currentPoint.Y > treeViewActionObjects.Size.Height - 30)
            {
                // Set the target node to be the next visible tree node.
                if (targetNode.NextVisibleNode != null)
                {
                    targetNode = targetNode.NextVisibleNode;
                    DragHelper.ImageList_DragShowNolock(false);
                    targetNode.EnsureVisible();
                    treeViewActionObjects.Refresh();
                    DragHelper.ImageList_DragShowNolock(true);
                }
            }
        }

        #endregion

        #region Import STEP File
        /// <summary>
        /// Converts a STEP, IGES or Inventor file to STL with FreeCAD. The output name is the input
        /// with its last extension replaced, so "C:\parts\bracket.stp" gives
        /// "C:\parts\bracket.STL". A name without a dot is ignored. The script must be written
        /// before Start, because the process is given the script path as its argument.
        /// </summary>
        private void iMPORTSTEPFILEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            string currentDirectory = RegMemory.GetLastdirectoryUsed("STEP");

            if (Directory.Exists(currentDirectory))
                ofd.InitialDirectory = currentDirectory;

            ofd.Filter = "STEP Files (.stp)|*.STP| IGES Files (.igs)|*.IGS|inventor Files (.iv)|*.IV|All Files(*.*)|*.*";

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            string inputfile = ofd.FileName;


            int index = inputfile.LastIndexOf(".");
            if (index < 0)
                return;

            string outputfile = inputfile.Substring(0, index);
            outputfile += ".STL";
            LastFileConvertedOutputName = outputfile;
            
            string proc = getFreeCADLocation();

            // UseShellExecute is false, which RedirectStandardOutput requires. EnableRaisingEvents
            // is needed for Exited to fire.
            proccessFreeCadConverter = new Process();
            proccessFreeCadConverter.EnableRaisingEvents = true;
            proccessFreeCadConverter.StartInfo.UseShellExecute = false;

            proccessFreeCadConverter.StartInfo.RedirectStandardOutput = true;
            proccessFreeCadConverter.StartInfo.FileName = proc;
            proccessFreeCadConverter.StartInfo.Arguments = FreeCadScriptFileNameforConvertingStepFiles;

            proccessFreeCadConverter.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            proccessFreeCadConverter.StartInfo.CreateNoWindow = true;

            WriteFreeCadScript(inputfile, outputfile);

            proccessFreeCadConverter.Exited += new EventHandler(FileConversionExited);
            proccessFreeCadConverter.Start();

            // ReadToEnd blocks the UI thread until the converter closes its output, and then shows
            // that output in the raw-text box.
            RTBRawText.Text = proccessFreeCadConverter.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Writes the FreeCAD Python script that converts inputfile to the mesh outputfile into
        /// FreeCadScriptFileNameforConvertingStepFiles, the file the converter is given to run.
        /// </summary>
        public void WriteFreeCadScript(string inputfile, string outputfile)
        {
            // The script imports the input file, exports the first object of the document named
            // 'Unnamed' as a mesh, and writes it to the output path.
            StreamWriter sw = new StreamWriter(FreeCadScriptFileNameforConvertingStepFiles);   // write the python script

            sw.Write("import FreeCAD\n");
            sw.Write("import sys\n");
            sw.Write("import Part\n");
            sw.Write("import Mesh\n\n");           
            // Paths are written as single-quoted Python literals. They are passed through
            // EscapePythonString so that backslashes and quotes in Windows paths keep their
            // meaning.
            sw.Write("inFile, outFile = '" + EscapePythonString(inputfile) + "','" + EscapePythonString(outputfile) + "'\n\n");
            sw.Write("Part.open(inFile)\n");
            sw.Write("obj = [ FreeCAD.getDocument('Unnamed').findObjects()[0] ]\n");
            sw.Write("Mesh.export(obj, outFile)\n");

            sw.Close();
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; the other order would double the
        /// backslash added in front of each quote. Example: C:\a'b.stp becomes C:\\a\'b.stp.
        /// </summary>
        private static string EscapePythonString(string value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// The FreeCAD executable path comes from the ecosystem configuration.
        /// </summary>
        public string getFreeCADLocation()
        {
            return EcosystemConfiguration.ecosystemConf.GetFreeCADPath();
        }

        /// <summary>
        /// Handles the converter process's Exited event. It releases and clears the process, and
        /// reports a message when the expected STL is missing. Exited is raised on a thread-pool
        /// thread when no SynchronizingObject is set, so opening the STL is marshalled to the UI
        /// thread with Invoke.
        /// </summary>
        public void FileConversionExited(object sender, System.EventArgs e)
        {
          if (proccessFreeCadConverter != null)
            {
                proccessFreeCadConverter.Close();
            }

            proccessFreeCadConverter = null;

            if (!File.Exists(LastFileConvertedOutputName))
            {
                MessageBox.Show("last conversion Failed " + LastFileConvertedOutputName + "Not Found");
                return;
            }

            this.Invoke((MethodInvoker)(() =>
                    openSTLandAdd2Treeview(LastFileConvertedOutputName, 255)));

        }
        #endregion Import STEP File

        #region Recipe Settings
        private void textBoxRecipeName_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
            }
        }

        private void textBoxTailerRecipeName_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
            }
        }
        /// <summary>
        /// Lets the user pick a recipe file. The start directory comes from the LastRecipePath
        /// value under the writable "hydra" subkey, defaulting to the Recipes folder of the
        /// installation, and falls back to C:\ when that folder is missing. On OK the chosen folder
        /// is stored back and the path is returned; on cancel the result is an empty string. The
        /// "hydra" subkey must exist, otherwise hkey is null.
        /// </summary>
        public string GetRecipe()
        {
            string recipe = "";
            RegistryKey hkey = printerKey.OpenSubKey("hydra", true);

            Object o2 = hkey.GetValue("LastRecipePath", InstallationPath + "\\Recipes");
            if (!Directory.Exists(o2.ToString()))
            {
                o2 = "C:\\";
            }

            OpenFileDialog open = new OpenFileDialog();

            open.InitialDirectory = o2.ToString();
            open.Filter = "Recipe Files (.rcp)|*.rcp";

            if (open.ShowDialog() == DialogResult.OK)
            {
                hkey.SetValue("LastRecipePath", Path.GetDirectoryName(open.FileName));
                return open.FileName;
            }
            return recipe;

        }
        /// <summary>
        /// The clipboard handlers assume the sender is a NumericUpDown. Cut copies the value as
        /// text and then sets the field to zero.
        /// </summary>
        private void Cut_Click(object sender, EventArgs e)
        {
            NumericUpDown Selected = (NumericUpDown)sender;
            Clipboard.SetText(Selected.Value.ToString());
            Selected.Value = (decimal)0;
        }
        private void Copy_Click(object sender, EventArgs e)
        {
            NumericUpDown Selected = (NumericUpDown)sender;
            Clipboard.SetText(Selected.Value.ToString());
        }
        /// <summary>
        /// Clipboard text that is not a number makes Convert.ToDecimal throw FormatException, and a
        /// number outside the field's range makes the Value setter throw.
        /// </summary>
        private void Paste_Click(object sender, EventArgs e)
        {
            NumericUpDown Selected = (NumericUpDown)sender;
            Selected.Value = Convert.ToDecimal(Clipboard.GetText());
        }
        private void Delete_Click(object sender, EventArgs e)
        {
            NumericUpDown Selected = (NumericUpDown)sender;
            Selected.Value = (decimal)0.0;
        }
        /// <summary>
        /// Any field whose name contains "Scale" resets to 1, and every other field resets to 0.
        /// </summary>
        private void SetToDefault_Click(object sender, EventArgs e)
        {
            NumericUpDown Selected = (NumericUpDown)sender;
            string name = Selected.Name;
            if (name.Contains("Scale"))
            {
                Selected.Value = (decimal)1.0;
            }
            else
                Selected.Value = (decimal)0.0;
        }
        #endregion recipe settings

        #region VisualSettings

       
        /// <summary>
        /// The range bar's top becomes the first shown layer and its bottom the last. Control state
        /// is then refreshed and a redraw requested.
        /// </summary>
        public void updateRangeBarValue(int min, int max, int top, int bottom)
        {

            VisualizationSetting.FirstLayerNumber = top;
            VisualizationSetting.LastLayerNumber = bottom;

            RequestControlStatusChange?.Invoke();
            RequestRedraw3D?.Invoke();
        }

        #endregion

        /// <summary>
        /// Polls for a finished slicing or OpenSCAD result. Nothing happens while the save dialog
        /// for the STL-to-G-code conversion is open or while GcodeAutoLoadFileName is empty.
        /// Extensions are compared in upper case, so .gcode and .GCODE both match.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.Stl2GcodeconversionSaveFileDialogIsOpen) return;
            // The import clears GcodeAutoLoadFileName, so each file is imported once. The name is
            // passed on as it is: on a case-sensitive file system an uppercased path names no file.
            if (GcodeAutoLoadFileName != "")
            {
                if (GcodeAutoLoadFileName.ToUpper().EndsWith(".GCODE"))
                {
                    ImportStl2GcodeConversionGcodeFile(GcodeAutoLoadFileName);
                    if (PrintAfterSlice > 0)
                    {
                        // The flag is cleared before the job starts, so one slice triggers at most
                        // one print.
                        PrintAfterSlice = 0;
                        StartPrintJob.Invoke();
                    }
                }
                else if (GcodeAutoLoadFileName.ToUpper().EndsWith(".STL"))
                {
                    // STL results are imported as a mesh, and this branch never starts a print.
                    ImportStlOpenScadResultMesh(GcodeAutoLoadFileName);
                }
            }

        }
    }
}
