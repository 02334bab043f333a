using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using Utils;
using CustomTools;
using PTCModuleLib;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Repetrel.Panel;
using System.Diagnostics;
using System.Threading;
using System.Linq.Expressions;
using HyrelPrinterControls;
using PolygonCuttingEarInterface;
using System.Xml.Serialization;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using static SkippedPathsDialog;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.StartPanel;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region Void Methods

        /// <summary>
        /// Clears the tree selection and passes null to setVisibleFCTB, which drops the editor
        /// shown for the old selection. It then asks for a 3D redraw so the view is repainted after
        /// the selection change.
        /// </summary>
        public void UnSelectAllActionObjects()
        {
            treeViewActionObjects.SelectedNode = null;

            setVisibleFCTB(null);

            RequestReDraw3D();
        }

        private void selectAllTloolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectAllActionObjects();
        }

        private void unselctAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAllActionObjects();
        }

        /// <summary>
        /// Sorts each level of the tree, recursing into every node's children before comparing it
        /// with its siblings. The sort key is the XY distance of the object's LeftTopPoint from the
        /// origin. Each pass moves the closest remaining node to position i, much like a selection
        /// sort. Example: siblings at (3,4) and (1,1) have distances 5 and about 1.414, so they are
        /// swapped and the (1,1) node comes first.
        /// </summary>
        public void ArrangmentTreeviewActionObjects(ActionObjectTreeNode parent = null)
        {
            // Passing no parent sorts the top level of treeViewActionObjects. Each recursive call
            // passes a node so that node's own children are sorted.
            TreeNodeCollection nodeCollection = null;

            if (parent == null)
                nodeCollection = this.treeViewActionObjects.Nodes;
            else
                nodeCollection = parent.Nodes;

            Point3D firstLeftTopPoint = new Point3D();
            Point3D secondLeftTopPoint = new Point3D();
            double distance1;
            double distance2;

            for (int i = 0; i < nodeCollection.Count; i++)
            {
                ActionObjectTreeNode node1 = (ActionObjectTreeNode)nodeCollection[i];
                // Children are sorted before this node is compared, so every subtree ends up
                // ordered no matter where its parent lands.
                ArrangmentTreeviewActionObjects(node1);

                if (node1.ACTIONOBJECT != null)
                    firstLeftTopPoint = node1.ACTIONOBJECT.LeftTopPoint();

                distance1 = Math.Sqrt(firstLeftTopPoint.X * firstLeftTopPoint.X + firstLeftTopPoint.Y * firstLeftTopPoint.Y);

                for (int j = i + 1; j < nodeCollection.Count; j++)
                {
                    ActionObjectTreeNode node2 = (ActionObjectTreeNode)nodeCollection[j];

                    // Skips comparing a node with itself.
                    if (node1 == node2) continue;

                    if (node2.ACTIONOBJECT != null)
                        secondLeftTopPoint = node2.ACTIONOBJECT.LeftTopPoint();

                    distance2 = Math.Sqrt(secondLeftTopPoint.X * secondLeftTopPoint.X + secondLeftTopPoint.Y * secondLeftTopPoint.Y);

                    // When a later sibling is closer, the pair is swapped and node2 becomes the
                    // current node. The rest of the inner loop then compares against the smaller
                    // distance, which leaves the minimum at position i.
                    if (distance1 > distance2)
                    {
                        treeViewActionObjects.swapNodes(node1, node2);

                        node1 = node2;
                        distance1 = distance2;
                    }
                }

            }

        }

        /// <summary>
        /// Switches to the first tab of geTabcontrol1 before forwarding the search text and the
        /// find-or-replace mode to panelFindReplace.
        /// </summary>
        public void FindRelpaceStringInGcodeEditor(string sz, bool FindReplace)
        {
            geTabcontrol1.SelectedIndex = 0;
            panelFindReplace.RequestFindReplace(sz, FindReplace);
        }

        /// <summary>
        /// Passes the axis string "X" to ProcessStlFilp, which hands it to CSGLib's Mirror call.
        /// </summary>
        private void flipHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStlFilp("X");
        }

        /// <summary>
        /// Same as the horizontal flip, but passes the axis string "Y".
        /// </summary>
        private void flipVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStlFilp("Y");
        }

        #endregion

        #region Methods
        /// <summary>
        /// Turns the repeat preview into real objects. Each source object's
        /// ProcessRepeatActionObject returns the repeated set, every new member is added under the
        /// root node by its type, and the source and the GUI are then reset to a single copy with
        /// zero offsets.
        /// </summary>
        private void RepeatActionOjbectApply_Click(object sender, EventArgs e)
        {
            //Apply repeat for ActionObjects. 
            if (!CBRepeatPreview.Checked)
            {
                MessageBox.Show("You need to select the Preview to do this.");
                return;
            }

            // Reads the grid counts and spacing from the repeat controls. Example: X=3, Y=2 with
            // offsets 20 and 15 gives the values that the scaffold branch copies onto its object.
            int numX = (int)NUDRepeatNumberX.Value;
            int numY = (int)NUDRepeatNumberY.Value;
            float repeatOffsetX = (float)(float)NUDXRepeatOffset.Value;
            float repeatOffsetY = (float)(float)NUDYRepeatOffset.Value;

            List<ActionObject> actionObjectList = new List<ActionObject>();

            // In scaffold preview mode the scaffold panel first builds its action object from its
            // moves. Only that object is repeated, and the tree selection is ignored.
            if (panelBioScaffold.cbScaffoldPreview.Checked)
            {
                panelBioScaffold.CreateAutoScaffoldGcodeActionObjectsFromMoves();
                // The UI thread pauses one second here before the scaffold's action object is read
                // and given the repeat settings.
                Thread.Sleep(1000);

                panelBioScaffold.actionObject.RepeatXNum = numX;
                panelBioScaffold.actionObject.RepeatYNum = numY;
                panelBioScaffold.actionObject.RepeatXOffset = repeatOffsetX;
                panelBioScaffold.actionObject.RepeatYOffset = repeatOffsetY;

                actionObjectList.Add(panelBioScaffold.actionObject);
            }
            else
            {
                actionObjectList = GetSelectedActionObjectList(ActionType.Project, false);
            }


            foreach (ActionObject actionObject in actionObjectList)
            {
                List<ActionObject> actionObjectList2 = actionObject.ProcessRepeatActionObject();

                foreach (ActionObject actionObject2 in actionObjectList2)
                {
                    // The source object is skipped when it already has a tree node, so it is not
                    // added twice. An object with no tree node, such as a freshly built scaffold
                    // object, is added with its copies.
                    if (actionObject2 == actionObject && actionObject.treeNode != null) continue;
                    switch (actionObject2.actionType)
                    {
                        case ActionType.Gcode:
                            // All copies go under Nodes[0], the node that GetProjectActionObject
                            // treats as the project root.
                            openGCodeandAdd2Treeview((GcodeActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.Pcode:
                            openPCodeandAdd2Treeview((PcodeActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.DXFFile:
                            openDXFandAdd2TreeView((DXFActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.SVG:
                            openSVGandAdd2Treeview((SvgActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.Gerber:
                            this.openGBRandAdd2Treeview((GerberActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.Text:
                            this.openHYTEXTandAdd2Treeview((FontActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.PointCloud:
                            this.openPCDandAdd2Treeview((PointCloudActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.STLFile:
                            this.openSTLandAdd2Treeview((STLActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        case ActionType.STEPFIle:
                            this.openSTEPandAdd2Treeview((StepActionObject)actionObject2, treeViewActionObjects.Nodes[0].Nodes);
                            break;
                        // Scaffold copies are not added as objects. Their file is reopened as
                        // gcode at the copy's own offsets.
                        case ActionType.Scaffold:
                            openGCodeandAdd2Treeview(actionObject2.fullFileName, actionObject2.xOffset, actionObject2.yOffset, actionObject2.zOffset);
                            break;
                    }
                }

                // Clearing the repeat fields on the source keeps it from showing or producing the
                // grid again once the copies exist.
                actionObject.RepeatePreview = false;
                actionObject.RepeatXNum = 1;
                actionObject.RepeatYNum = 1;
                actionObject.RepeatXOffset = 0;
                actionObject.RepeatYOffset = 0;

            }//foreach (ActionObject actionObject in actionObjectList)

            //Reset the GUI
            CBRepeatPreview.Checked = false;
            // Puts the repeat controls back to the same 1x1, zero-offset defaults that were just
            // written to the objects.
            NUDRepeatNumberX.Value = 1;
            NUDRepeatNumberY.Value = 1;
            NUDXRepeatOffset.Value = 0;
            NUDYRepeatOffset.Value = 0;
        }


        /// <summary>
        /// Chooses whether the Convert-to-Gcode menu opens to the right or to the left of its
        /// button, whichever keeps it on the screen that holds the button.
        /// </summary>
        private void TSMIConvertToGcode_DropDownOpening(object sender, EventArgs e)
        {
            // Verifies the setup location of the drop down, this is run before it is shown to the screen
            ToolStripDropDownButton btn = (ToolStripDropDownButton)sender;


            // Make sure the button has some items, no point in setting up if it does not
            if (!btn.HasDropDownItems) return;
            // Get the Button Parent and the Bounds, worked out to _next to_ the button
            Rectangle rect = this.RectangleToScreen(btn.GetCurrentParent().Bounds);

            // Get the current screen
            Screen screen = Screen.FromPoint(rect.Location);

            // Get the longest string in the list, this is so you can set a small box that slightly sticks out
            int longest = 0;
            // Finds the widest menu item. Items that are not ToolStripMenuItem, such as
            // separators, make the cast throw and are skipped.
            foreach (object item in btn.DropDownItems)
            {
                ToolStripMenuItem tsmitem;
                try { tsmitem = (ToolStripMenuItem)item; }
                catch { continue; }
                longest = Math.Max(tsmitem.Width, longest);
            }

            // Add a bit more space to the longest string, looks better
            longest += 10;

            // Since there is only two options, left and right, figure out what position puts it most on the screen
            int pos_right = rect.Right + longest; // right edge of the drop down if opened to the right
            int pos_left = screen.Bounds.Right;   // right edge of the screen

            // Example: if the toolbar's screen rectangle ends at x=1800 and the widest item is 200
            // (210 after padding), the menu would end at 2010. That is past a screen edge at 1920,
            // so it opens to the left.
            if (pos_right > pos_left)
            {
                btn.DropDownDirection = ToolStripDropDownDirection.Left;
            }
            else
            {
                btn.DropDownDirection = ToolStripDropDownDirection.Right;
            }

        }

        /// <summary>
        /// Saves the current parameters to a chosen .txt file in the parameter folder and shows its
        /// bare file name in CBLoadParams. The same name is stored in the registry under the Hydra
        /// subkey of printerKey as PrinterParameter.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            //Save/Project/Composer/Properties/New Properties file

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Constants.PRINT_PATH_PARAMETERS;
            dialog.Filter = "text files (*.txt)|*.TXT|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() != DialogResult.OK) return;

            SaveParameters(dialog.FileName);

            CBLoadParams.Text = Path.GetFileName(dialog.FileName);

            // CreateSubKey opens the Hydra key, or creates it when it does not exist yet, so the
            // first save also works.
            RegistryKey key = printerKey.CreateSubKey("Hydra");
            key.SetValue("PrinterParameter", CBLoadParams.Text);

            dialog.Dispose();
        }

        /// <summary>
        /// Refreshes the list of parameter files each time the combo opens, showing only the file
        /// names.
        /// </summary>
        private void CBLoadParams_DropDown(object sender, EventArgs e)
        {
            //Load/Project/Composer/Properties/Property Dropdown

            string[] files = Directory.GetFiles(Constants.PRINT_PATH_PARAMETERS, "*.txt");

            // When the folder holds no .txt files the list is not cleared, so the earlier entries
            // stay visible.
            if (files.Length > 0)
            {
                CBLoadParams.Items.Clear();
                foreach (string sz in files)
                {
                    CBLoadParams.Items.Add(Path.GetFileName(sz));
                }
            }
        }

        /// <summary>
        /// Loads the chosen parameter file by its bare name, then writes the updated GUI values
        /// into every selected object so they pick up the loaded settings.
        /// </summary>
        private void CBLoadParams_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Load/Project/Composer/Properties/Property Dropdown

            LoadParameters(CBLoadParams.Text);

            List<ActionObject> actionObjectList = GetSelectedActionObjectList(ActionType.Project, false);

            foreach (ActionObject actionObject in actionObjectList)
                this.writeGUIToActionObject(actionObject);
        }

        /// <summary>
        /// Treats the first top-level tree node as the project. With an empty tree the index
        /// throws, and a first node whose object is not a ProjectActionObject makes the cast throw.
        /// </summary>
        public ProjectActionObject GetProjectActionObject()
        {
            ActionObjectTreeNode nodeProject = (ActionObjectTreeNode)treeViewActionObjects.Nodes[0];
            return (ProjectActionObject)nodeProject.ACTIONOBJECT;
        }

        /// <summary>
        /// Writes one gcode file for the repeated objects: pre-recipe, header, a clearance Z move,
        /// the body of each eligible selected object, the ending block, the post-recipe and a
        /// closing comment. The file is then opened into the tree.
        /// </summary>
        private void RepeatGenerateGcode_Click(object sender, EventArgs e)
        {
            //ROW: Write Repeat Gcode
            //COLUMN: Project/Composer; Functions/Gerber Write Global Gcode To File
            // Write the Global File
            //  This generates the GRBL overall file and can be send to the printer

            if (!CBRepeatPreview.Checked)
            {
                MessageBox.Show("You need to select the Preview to do this.");
                return;
            }

            // In scaffold preview mode the scaffold panel writes the gcode itself, and none of the
            // steps below run.
            if (panelBioScaffold.cbScaffoldPreview.Checked)
            {
                panelBioScaffold.CreateAutoScaffoldGcodeFromMoves(true);
            }
            else
            {
                string fullFilename;
                ProjectActionObject globalProject = GetProjectActionObject();

                // An empty fullFileName means the project has no file yet, so the user picks the
                // output file. Cancelling or picking nothing aborts.
                if (globalProject.fullFileName == "")
                {
                    SaveFileDialog dlg = new SaveFileDialog();

                    dlg.Filter = "NC Gcode files (*.nc.gcode)|*.nc.gcode";
                    dlg.Title = "Save NC Gcode File";
                    dlg.InitialDirectory = Constants.PRINT_PATH_PROJECTDEFAULTFOLDERPATH;
                    DialogResult result = dlg.ShowDialog();

                    if (result != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }

                    fullFilename = dlg.FileName;

                    if (string.IsNullOrEmpty(fullFilename))
                    {
                        MessageBox.Show("Invalid file selection.  Please try again.");
                        return;
                    }

                }
                else
                {
                    //ROW: Write Repeat Gcode
                    //COLUMN: Project/Composer; Functions/Gerber Write Global Gcode To File
                    fullFilename = Path.GetDirectoryName(globalProject.fullFileName);
                    fullFilename = fullFilename + "\\" + Path.GetFileNameWithoutExtension(globalProject.fullFileName) + "\\";
                    fullFilename = fullFilename + Path.GetFileNameWithoutExtension(globalProject.fullFileName) + String.Format("_{0}x{1}.nc.gcode", NUDRepeatNumberX.Value, NUDRepeatNumberY.Value);
                }

                List<ActionObject> selectedActionObjects = GetSelectedActionObjectList(ActionType.Project, false);

                if (panelBioScaffold.cbScaffoldPreview.Checked)
                    selectedActionObjects.Add(panelBioScaffold.actionObject);

                StringBuilder output = new StringBuilder();

                output.Append(globalProject.ClearTextAndReadRecipe(globalProject.PRERECIPEFORGCODE));
                output.AppendLine();

                output.Append(globalProject.CreateGcodeHeader());
                // The clearance height is ZUPCLEAR plus the project's Z offset. Invariant culture
                // keeps a decimal point in the number whatever the system locale.
                output.Append("\nG0 Z" + (globalProject.ZUPCLEAR + globalProject.zOffset).ToString(CultureInfo.InvariantCulture) + "\n");

                //ROW: Write repeat Gcode
                //COLUMN: Project/Gerber/Write Repeat Gcode Modification
                foreach (ActionObject actionObject in selectedActionObjects)
                {
                    // Only DXF, Gcode, SVG and Gerber objects add their body. Objects of any other
                    // type are left out of the file without notice.
                    if (actionObject.actionType == ActionType.DXFFile ||
                        actionObject.actionType == ActionType.Gcode ||
                        actionObject.actionType == ActionType.SVG ||
                        actionObject.actionType == ActionType.Gerber)

                    {
                        actionObject.GenerateGCodeWithoutHeader(output);
                    }
                }

                output.Append(globalProject.CreateEndingGcode());
                output.AppendLine();

                output.Append(globalProject.LastTextReadReceipe(globalProject.POSTRECIPEFORGCODE));
                output.AppendLine("\n" + ";End of Gcode from Gerber Pad object " + globalProject.fullFileName + " <" + "\n" + "\n");

                //ROW: Write Repeat Gcode
                //COLUMN: Project/Composer; Functions/Gerber Write Global Gcode To File
                StreamWriter file = new StreamWriter(fullFilename);
                file.Write(output.ToString());
                file.Close();

                // UpdatingActionObjectFlag is held true only while the written file is opened into
                // the tree at zero offsets.
                UpdatingActionObjectFlag = true;
                openGCodeandAdd2Treeview(fullFilename, 0, 0, 0);
                UpdatingActionObjectFlag = false;
            }

        }

        /// <summary>
        /// Mirrors the selected STL or STEP object along the given axis. The CSG call writes the
        /// result to "Mirror_" plus the source name in STL_COMPOSITON_DIR, and that file is opened
        /// as a new object.
        /// </summary>
        public void ProcessStlFilp(string Axis)
        {
            ActionObject selectedActionObject = GetSelectedActionObject();

            if (selectedActionObject == null)
                return;

            if (selectedActionObject.actionType == ActionType.STEPFIle || selectedActionObject.actionType == ActionType.STLFile)
            {
                String outputFilename = Constants.STL_COMPOSITON_DIR;
                // The output folder is created on first use, so the mirror call always has a
                // folder to write into.
                if (!Directory.Exists(Constants.STL_COMPOSITON_DIR))
                {
                    Directory.CreateDirectory(Constants.STL_COMPOSITON_DIR);
                }

                String fileNameOnly = Path.GetFileNameWithoutExtension(selectedActionObject.FULLFILENAME);
                // Example: a source named gear.step gives Mirror_gear.stl. Mirroring the same
                // source again reuses that name.
                outputFilename = outputFilename + "Mirror_" + fileNameOnly + ".stl";

                Csg.Vector3D xyzMin = new Csg.Vector3D(selectedActionObject.XMin, selectedActionObject.YMin, selectedActionObject.ZMin);
                Csg.Vector3D xyzMax = new Csg.Vector3D(selectedActionObject.XMax, selectedActionObject.YMax, selectedActionObject.ZMax);
                Csg.Vector3D xyzOffset = new Csg.Vector3D(selectedActionObject.xOffset, selectedActionObject.yOffset, selectedActionObject.zOffset);
                Csg.Vector3D xyzScale = new Csg.Vector3D(selectedActionObject.scaleX, selectedActionObject.scaleY, selectedActionObject.scaleZ);
                Csg.Vector3D xyzRotation = new Csg.Vector3D(selectedActionObject.rotationX, selectedActionObject.rotationY, selectedActionObject.rotationZ);

                // The matrix carries the object's placement in the scene, built from its bounds,
                // offset, rotation and scale, so the mirror acts on the shape as it is placed.
                Csg.Matrix4x4 matrix1 = CSGLib.CSGUtils.GetMatrix4X4(xyzMin, xyzMax, xyzOffset, xyzRotation, xyzScale);

                STLActionObject stlActionObject = (STLActionObject)selectedActionObject;

                bool blResult = CSGLib.CSGUtils.Mirror(selectedActionObject.FULLFILENAME, matrix1, Axis, outputFilename);

                openSTLandAdd2Treeview(outputFilename, 255);
            }
            else
            {
                MessageBox.Show("Please select the STL or Step file.");
            }
        }


        private void toolStripMenuItemIceSLSVG_Click(object sender, EventArgs e)
        {
            openSvgFolderOpenAdd2Treeview();
        }

        /// <summary>
        /// Only a selected Gcode object can be converted. The work runs on a separate thread so the
        /// UI stays responsive while the .pcode file is written.
        /// </summary>
        private void convertToPolarGCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject actionObject = GetSelectedActionObject();

            if (actionObject == null || actionObject.actionType != ActionType.Gcode)
            {
                MessageBox.Show("Can't convert to Polar Gcode.");
                return;
            }

            Thread workerThread = new Thread(() => PCodeConvertThreadFunc((GcodeActionObject)actionObject, this.PrintSettingsInfo));
            workerThread.Start();
        }

        /// <summary>
        /// Converts one G0/G1 move into polar A/B lines and returns the move's end point, which the
        /// caller passes back in as the next startPos. A move shorter than 1 unit gives one line. A
        /// longer move gives a line for each 1-unit step along the path, marked ";Added", and then
        /// a final line at the target.
        /// </summary>
        private Point3D ConvertShortToPolarCode(
            StreamWriter file,
            GCodeShort gs,
            Point3D startPos,
            Point3D offset,
            PrintSettingsInformation info //polar properties
            )
        {
            string sz = "";
            Point3D newPos = new Point3D();
            Point3D p = new Point3D();

            // Axes present in the move get the current coordinate-system offset added. Missing
            // axes keep the start position, so "G1 X5" keeps the previous Y and Z.
            newPos.X = (gs.hasX == true) ? offset.X + gs.x : startPos.X;
            newPos.Y = (gs.hasY == true) ? offset.Y + gs.y : startPos.Y;
            newPos.Z = (gs.hasZ == true) ? offset.Z + gs.z : startPos.Z;

            float discMovement;
            float armMovement;

            string gcodeString = "G";
            switch (gs.compressedCommand)
            {
                // Compressed command 50 is written as G0 and command 1 as G1. ThreadFunc only
                // calls this method for those two.
                case 50:
                    gcodeString = gcodeString + "0";
                    break;
                case 1:
                    gcodeString = gcodeString + "1";
                    break;
                default:
                    //don't handle other commands
                    break;
            }

            // Local copies track the angles between the interpolated steps, while the member
            // fields keep the angles of the last completed move for the next call.
            float lastDiscRotationA = LastDiscRotationA;
            float lastArmRotationB = LastArmRotationB;
            float Aangle = 0;
            float Bangle = 0;

            double linearDistance = Point3D.Distance(startPos, newPos);
            float polarDistance = 0;

            // The latest Cartesian feed is remembered across moves, so moves without F still use
            // the last given rate when the polar feed is worked out.
            if (gs.hasF)
                LastCartesionFeedRate = gs.f;

            // Short-move branch: A and B are always written here, unlike the long branch, which
            // writes them only when they change.
            if (linearDistance < 1.0)
            {
                Convertion.ConvertCartesionToPolarCoodinate(newPos.X, newPos.Y, info, ref Aangle, ref Bangle);

                sz = gcodeString;
                if (gs.hasZ) sz += " Z" + gs.z.ToString("0.000", CultureInfo.InvariantCulture);
                sz += " A" + Aangle.ToString("0.000", CultureInfo.InvariantCulture);
                sz += " B" + Bangle.ToString("0.000", CultureInfo.InvariantCulture);
                // In this short-move branch the deltas come from the
                // LastDiscRotationA/LastArmRotationB members, which persist across calls. The
                // local copies used further down start from them.
                discMovement = Math.Abs(Aangle - LastDiscRotationA);
                armMovement = Math.Abs(Bangle - LastArmRotationB);
                if (gs.hasE) sz += " E" + gs.e.ToString("0.0000", CultureInfo.InvariantCulture);
                // A feed is worked out only for G1 moves of nonzero length. F is written only when
                // it differs from the last polar feed written.
                if (gs.compressedCommand == 1 && linearDistance > 0)
                {
                    polarDistance = Convertion.CalculateFeedRate((float)linearDistance, discMovement, armMovement, this.LastCartesionFeedRate);
                    if (polarDistance != LastPolarFeedRate)
                        sz += " F" + polarDistance.ToString("0.0000", CultureInfo.InvariantCulture);

                    LastPolarFeedRate = polarDistance;
                }

                LastDiscRotationA = Aangle;
                LastArmRotationB = Bangle;

                // The line's comment is carried over only for gcode types ordered below
                // BlockStart.
                if (gs.Type < GcodeType.BlockStart)
                    sz += " " + gs.comment;


                file.WriteLine(sz);

                return newPos;
            }

            double lastDistance;

            // Adding 0.001 to the X difference keeps a purely vertical move from dividing by zero.
            // Vertical moves are handled separately below, so this slope is only used by the
            // angled case.
            float slope = (newPos.Y - startPos.Y) / (newPos.X - startPos.X + .001f);
            double angle = Math.Atan(slope);
            Point3D lastNewPos = startPos;


            // Steps run at whole-unit distances 1, 2, ... while i is below the move length.
            // Example: from (0,0) to (3,4) the length is 5, so i runs 1 to 4 and the angled
            // formula gives (0.6, ~0.80) at i=1.
            for (int i = 1; i < linearDistance; i++)
            {
                Point3D newNewPos = new Point3D();
                if (newPos.X - startPos.X == 0)		// Vertical
                {
                    newNewPos.X = startPos.X;
                    if (newPos.Y - startPos.Y >= 0) newNewPos.Y = startPos.Y + i;
                    else newNewPos.Y = startPos.Y - i;
                }
                else if (newPos.Y - startPos.Y == 0)	// Horizontal
                {
                    newNewPos.Y = startPos.Y;
                    if (newPos.X - startPos.X >= 0) newNewPos.X = startPos.X + i;
                    else newNewPos.X = startPos.X - i;
                }
                else				// Angled	
                {
                    // X moves by its share of each unit step, and Y follows from the slope. With
                    // the 0.001 padding, Y lands slightly short of the exact line.
                    newNewPos.X = (float)(startPos.X + (newPos.X - startPos.X) / linearDistance * i);
                    newNewPos.Y = slope * (newNewPos.X - startPos.X) + startPos.Y;
                }

                // Every step uses the target Z, so any Z change shows up on the first step.
                newNewPos.Z = newPos.Z;

                sz = gcodeString;
                lastDistance = Point3D.Distance(newNewPos, lastNewPos);
                // A step is written only if more than 0.5 units remain to the target. Example: for
                // length 4.3, step 4 leaves 0.3, so the loop stops and the last segment runs from
                // step 3 to the target, 1.3 units long.
                if ((linearDistance - i) > .5)
                {

                    Convertion.ConvertCartesionToPolarCoodinate(newNewPos.X, newNewPos.Y, info, ref Aangle, ref Bangle);
                    // Z is written only when it changes from the previous step, and the offset is
                    // taken off again so the file holds the coordinate as given in the move.
                    if (lastNewPos.Z != newNewPos.Z) sz += " Z" + (newNewPos.Z - offset.Z).ToString("0.000", CultureInfo.InvariantCulture);
                    // A and B are only written when they change from the previous step. On the
                    // first step they are compared with the last move's angles.
                    if (lastDiscRotationA != Aangle) sz += " A" + Aangle.ToString("0.000", CultureInfo.InvariantCulture);
                    if (lastArmRotationB != Bangle) sz += " B" + Bangle.ToString("0.000", CultureInfo.InvariantCulture);
                    if (gs.hasE) sz += " E" + gs.e.ToString("0.0000", CultureInfo.InvariantCulture);

                    // The step feed uses the length of this step and the angle change since the
                    // previous step, not the whole move.
                    if (gs.compressedCommand == 1 && lastDistance > 0)
                    {
                        discMovement = Math.Abs(Aangle - lastDiscRotationA);
                        armMovement = Math.Abs(Bangle - lastArmRotationB);
                        polarDistance = Convertion.CalculateFeedRate((float)lastDistance, discMovement, armMovement, this.LastCartesionFeedRate);

                        if (polarDistance != LastPolarFeedRate)
                            sz += " F" + polarDistance.ToString("0.0000", CultureInfo.InvariantCulture);

                        LastPolarFeedRate = polarDistance;
                    }

                    lastDiscRotationA = Aangle;
                    lastArmRotationB = Bangle;

                    if (gs.Type < GcodeType.BlockStart)
                        sz += " " + gs.comment;

                    file.WriteLine(sz + "     ;Added");
                }
                else
                {
                    //next point is very close, or ate the same point
                    break;
                }

                // Only written steps move lastNewPos, so the final segment is measured from the
                // last step actually emitted.
                lastNewPos = newNewPos;
            }

            // The final line always targets the exact end point. Its Z, when present, is the raw
            // value from the move.
            Convertion.ConvertCartesionToPolarCoodinate(newPos.X, newPos.Y, info, ref Aangle, ref Bangle);
            lastDistance = Point3D.Distance(lastNewPos, newPos);

            sz = gcodeString;
            if (gs.hasZ) sz += " Z" + gs.z.ToString("0.000", CultureInfo.InvariantCulture);
            if (lastDiscRotationA != Aangle) sz += " A" + Aangle.ToString("0.000", CultureInfo.InvariantCulture);
            if (lastArmRotationB != Bangle) sz += " B" + Bangle.ToString("0.000", CultureInfo.InvariantCulture);
            if (gs.hasE) sz += " E" + gs.e.ToString("0.0000", CultureInfo.InvariantCulture);

            if (gs.compressedCommand == 1 && lastDistance > 0)
            {
                discMovement = Math.Abs(Aangle - lastDiscRotationA);
                armMovement = Math.Abs(Bangle - lastArmRotationB);
                polarDistance = Convertion.CalculateFeedRate((float)lastDistance, discMovement, armMovement, this.LastCartesionFeedRate);
                if (polarDistance != LastPolarFeedRate)
                    sz += " F" + polarDistance.ToString("0.0000", CultureInfo.InvariantCulture);

                LastPolarFeedRate = polarDistance;
            }

            // Saving the final angles in the member fields lets the next move's first step compare
            // against where this move ended.
            LastDiscRotationA = Aangle;
            LastArmRotationB = Bangle;
            if (gs.Type < GcodeType.BlockStart)
                sz += " " + gs.comment;

            file.WriteLine(sz);

            return newPos;
        }

        /// <summary>
        /// Writes &lt;source folder&gt;\&lt;source name&gt;.pcode next to the gcode file, replacing
        /// any earlier one. It starts with a header that records the bed diameter and arm offsets
        /// used, then converts the source line by line.
        /// </summary>
        private void PCodeConvertThreadFunc(GcodeActionObject actionObject, PrintSettingsInformation PrintSettingInfo)
        {
            string fileName = Path.GetDirectoryName(actionObject.FULLFILENAME);
            string nameOnly = Path.GetFileNameWithoutExtension(actionObject.FULLFILENAME);
            fileName = fileName + "\\" + nameOnly + ".pcode";
            using (StreamWriter file = new StreamWriter(fileName))
            {
                file.WriteLine("; This file Converted from " + actionObject.FULLFILENAME);
                file.WriteLine("; Polar Print Setting Information:");
                file.WriteLine(String.Format(";             Bed Diameter: {0}", PrintSettingInfo.BedDiameter));
                file.WriteLine(String.Format(";             Arm X Offset: {0}", PrintSettingInfo.PolarArmOffsetX));
                file.WriteLine(String.Format(";             Arm Y Offset: {0}", PrintSettingInfo.PolarArmOffsetY));
                file.WriteLine(";");
                file.WriteLine(";");

                Point3D newPos = new Point3D();
                Point3D offSet = new Point3D();
                LastCartesionFeedRate = LastPolarFeedRate = LastDiscRotationA = LastArmRotationB = 0;

                // newPos starts at the origin, so the first move is interpolated from (0,0,0),
                // and the feeds and angles at zero, so each conversion of a file gives the same lines.
                foreach (byte[] line in actionObject.GcodeEditor.gcodeBytesList)
                {
                    // Each stored byte line is parsed as gcode. Comment-only lines are copied
                    // through unchanged.
                    GCodeShort gs = new GCodeShort(line);
                    gs.parse(GcodeClasses.PARSE_MODE.GCODE);

                    if (gs.IsCommentLine)
                    {
                        file.WriteLine(gs.Text);
                    }
                    else switch (gs.compressedCommand) // only looking for compressed commands in first two bytes of line
                        {
                            // Movement Commands
                            case 1:
                            case 50:
                                // Each move's returned end point becomes the start of the next
                                // move, which chains the interpolation across the file.
                                newPos = ConvertShortToPolarCode(file, gs, newPos, offSet, PrintSettingInfo);
                                break;
                            // Coordinate System Setting Functions
                            case 53://G53 - Move in Machine Coordinates.
                                // G53 clears the offset, so the following moves are used without
                                // any offset added.
                                offSet.Zero();
                                break;
                            case 54://G54 - Use Coordinate Syste m1.
                            case 55://G55 - Use Coordinate System 2.
                            case 56://G56 - Use Coordinate System 3.
                            case 57://G57 - Use Coordinate System 4.
                            case 58://G58 - Use Coordinate System 5.
                            case 59://G59 - Use Coordinate System 6.
                                // Only the axes given on the line are changed. Example: "G54 X10"
                                // sets the X offset to 10 and keeps the earlier Y and Z offsets.
                                if (gs.hasX) offSet.X = gs.x;
                                if (gs.hasY) offSet.Y = gs.y;
                                if (gs.hasZ) offSet.Z = gs.z;
                                break;
                            // Other
                            default:
                                // Every other command is copied to the output as written.
                                file.WriteLine(gs.Text);
                                break;
                        }
                }
            }
        }

        /// <summary>
        /// Combines exactly two selected STL or STEP objects: 0 is union, 1 is subtract and 2 is
        /// intersection. The pair is passed in the order the selection list returns it, which
        /// matters for Subtract, and the result is opened when the CSG call succeeds.
        /// </summary>
        public void ProcessStlBoolean(int type)
        {
            List<ActionObject> selectedActionObjects = GetSelectedActionObjectList(ActionType.Project, false);

            List<STLActionObject> stlActionObjects = new List<STLActionObject>();
            foreach (ActionObject ac in selectedActionObjects)
            {
                if (ac.actionType == ActionType.STEPFIle || ac.actionType == ActionType.STLFile)
                {
                    stlActionObjects.Add((STLActionObject)ac);
                }
            }

            if (stlActionObjects.Count == 0)
            {
                MessageBox.Show("Please select the STL Objects");
                return;
            }

            if (stlActionObjects.Count != 2)
            {
                MessageBox.Show("Please select only two Stl(Step) objects");
                return;
            }

            STLActionObject stlActionObject1 = stlActionObjects[0];
            STLActionObject stlActionObject2 = stlActionObjects[1];

            // Only the first letter of each source name, uppercased, goes into the output name.
            // Example: bolt.stl and plate.stl give Union_BP.stl, so different pairs that share
            // initials write to the same file.
            String fileName1 = Path.GetFileNameWithoutExtension(stlActionObject1.FULLFILENAME).ToUpper().ElementAt<char>(0).ToString();
            String fileName2 = Path.GetFileNameWithoutExtension(stlActionObject2.FULLFILENAME).ToUpper().ElementAt<char>(0).ToString();

            String outputFilename = Constants.STL_COMPOSITON_DIR;
            if (!Directory.Exists(Constants.STL_COMPOSITON_DIR))
            {
                Directory.CreateDirectory(Constants.STL_COMPOSITON_DIR);
            }

            bool blResult = false;
            Csg.Vector3D xyzMin1 = new Csg.Vector3D(stlActionObject1.XMin, stlActionObject1.YMin, stlActionObject1.ZMin);
            Csg.Vector3D xyzMax1 = new Csg.Vector3D(stlActionObject1.XMax, stlActionObject1.YMax, stlActionObject1.ZMax);
            Csg.Vector3D xyzMin2 = new Csg.Vector3D(stlActionObject2.XMin, stlActionObject2.YMin, stlActionObject2.ZMin);
            Csg.Vector3D xyzMax2 = new Csg.Vector3D(stlActionObject2.XMax, stlActionObject2.YMax, stlActionObject2.ZMax);
            Csg.Vector3D xyzOffset1 = new Csg.Vector3D(stlActionObject1.xOffset, stlActionObject1.yOffset, stlActionObject1.zOffset);
            Csg.Vector3D xyzOffset2 = new Csg.Vector3D(stlActionObject2.xOffset, stlActionObject2.yOffset, stlActionObject2.zOffset);
            Csg.Vector3D xyzScale1 = new Csg.Vector3D(stlActionObject1.scaleX, stlActionObject1.scaleY, stlActionObject1.scaleZ);
            Csg.Vector3D xyzScale2 = new Csg.Vector3D(stlActionObject2.scaleX, stlActionObject2.scaleY, stlActionObject2.scaleZ);
            Csg.Vector3D xyzRotation1 = new Csg.Vector3D(stlActionObject1.rotationX, stlActionObject1.rotationY, stlActionObject1.rotationZ);
            Csg.Vector3D xyzRotation2 = new Csg.Vector3D(stlActionObject2.rotationX, stlActionObject2.rotationY, stlActionObject2.rotationZ);

            // Each object gets its own placement matrix, so the boolean operation acts on the two
            // shapes as they sit in the scene.
            Csg.Matrix4x4 matrix1 = CSGLib.CSGUtils.GetMatrix4X4(xyzMin1, xyzMax1, xyzOffset1, xyzRotation1, xyzScale1);
            Csg.Matrix4x4 matrix2 = CSGLib.CSGUtils.GetMatrix4X4(xyzMin2, xyzMax2, xyzOffset2, xyzRotation2, xyzScale2);

            // Any type other than 0, 1 or 2 leaves blResult false, so nothing is written or
            // opened.
            switch (type)
            {
                case 0:
                    outputFilename = outputFilename + "Union_" + fileName1 + fileName2 + ".stl";
                    blResult = CSGLib.CSGUtils.Union(stlActionObject1.FULLFILENAME, matrix1, stlActionObject2.FULLFILENAME, matrix2, outputFilename);
                    break;
                case 1:
                    outputFilename = outputFilename + "Subtract_" + fileName1 + fileName2 + ".stl";
                    blResult = CSGLib.CSGUtils.Subtract(stlActionObject1.FULLFILENAME, matrix1, stlActionObject2.FULLFILENAME, matrix2, outputFilename);
                    break;
                case 2:
                    outputFilename = outputFilename + "Intersection_" + fileName1 + fileName2 + ".stl";
                    blResult = CSGLib.CSGUtils.Intersection(stlActionObject1.FULLFILENAME, matrix1, stlActionObject2.FULLFILENAME, matrix2, outputFilename);
                    break;
            }

            if (blResult)
            {
                openSTLandAdd2Treeview(outputFilename, 255);
            }

        }

        /// <summary>
        /// Reports the splitter's name and new distance through SetSplitComposerValue. Nothing is
        /// reported when no handler is attached.
        /// </summary>
        private void splitContainerComposeer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (SetSplitComposerValue != null)
                SetSplitComposerValue(splitContainerComposeer.Name, splitContainerComposeer.SplitterDistance);
        }

        /// <summary>
        /// Same reporting as the composer splitter, for the properties splitter.
        /// </summary>
        private void splitContainerProperties_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (SetSplitComposerValue != null)
                SetSplitComposerValue(splitContainerProperties.Name, splitContainerProperties.SplitterDistance);
        }

        private void panelOffset_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs MakeG1PrintSpeedUniform on a background thread with the speed and starting layer
        /// taken from the two numeric controls.
        /// </summary>
        private void buttonMakeG1UniformSpeedFromThisLayer_Click(object sender, EventArgs e)
        {
            Thread workerThread = new Thread(() => { MakeG1PrintSpeedUniform((float)NudUniformPrintSpeed.Value, (int)NUDStartLayerforSettingG1Speed.Value); });
            workerThread.Start();
        }

        /// <summary>
        /// A zebra parameter change rebuilds the scaffold and redraws only while zebra mode is on.
        /// Otherwise the new value is just kept in the control.
        /// </summary>
        private void NUDZebraParam_ValueChanged(object sender, EventArgs e)
        {
            if (panelBioScaffold.cbScaffoldZebraMode.Checked)
            {
                panelBioScaffold.UpdateScaffold(false);
                this.RequestReDraw3D();
            }
        }

        /// <summary>
        /// Clears the pre-recipe text and its Tag as well, since the recipe context-menu handlers
        /// read the recipe file path from Tag.
        /// </summary>
        private void btnDeletePrevReceipe_Click(object sender, EventArgs e)
        {
            PreRecipeForGcode = "";
            PreRecipeForGcodeeGeneration.Text = "";
            PreRecipeForGcodeeGeneration.Tag = "";
        }

        /// <summary>
        /// Clears the post-recipe the same way, including the Tag that holds its file path.
        /// </summary>
        private void btnDeletePostReceipe_Click(object sender, EventArgs e)
        {
            PostRecipeForGcode = "";
            PostRecipeForGcodeeGeneration.Text = "";
            PostRecipeForGcodeeGeneration.Tag = "";
        }

        /// <summary>
        /// Clears the zebra header recipe's text, its Tag path and its stored file path.
        /// </summary>
        private void btnDeleteZebraPrevRecipes_Click(object sender, EventArgs e)
        {
            textBoxZebraHeaderRecipe.Text = "";
            textBoxZebraHeaderRecipe.Tag = "";
            ZebraHeaderRecipeFilePath = "";

        }

        /// <summary>
        /// Clears the zebra footer recipe's text, its Tag path and its stored file path.
        /// </summary>
        private void btnDeleteZebraPostRecipes_Click(object sender, EventArgs e)
        {
            textBoxZebraFooterRecipe.Text = "";
            textBoxZebraFooterRecipe.Tag = "";
            ZebraFooterRecipeFilePath = "";
        }

        /// <summary>
        /// The menu is shared by the recipe text boxes. SourceControl identifies which box opened
        /// it, and that box's Tag holds the recipe file path. The folder holding the file is opened
        /// in Explorer.
        /// </summary>
        private void RecipeOpenFolderLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

            ContextMenuStrip menu = (ContextMenuStrip)menuItem.Owner;
            TextBox textBox = (TextBox)menu.SourceControl;

            if (textBox.Tag == null) return;

            string sz = Path.GetDirectoryName((string)textBox.Tag);
            OpenWindowsExplorer(sz);

        }

        /// <summary>
        /// Opens the recipe file named by the box's Tag, trying Notepad++ first with the path in
        /// quotes so spaces survive.
        /// </summary>
        private void RecipeOpenFileInNotepadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

            ContextMenuStrip menu = (ContextMenuStrip)menuItem.Owner;
            TextBox textBox = (TextBox)menu.SourceControl;

            if (textBox.Tag == null) return;

            string sz = (string)textBox.Tag;

            try
            {
                Process.Start("notepad++.exe", "\"" + sz + "\"");

            }
            catch (Exception)
            {
                // If starting Notepad++ throws, for example because it is not installed, the file
                // is opened in Notepad instead.
                Process.Start("notepad.exe", sz);

            }


        }

        /// <summary>
        /// Copies the recipe file named by the box's Tag to a place the user picks, with the
        /// dialog's default name taken from the source file.
        /// </summary>
        private void RecipeSaveToUSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

            ContextMenuStrip menu = (ContextMenuStrip)menuItem.Owner;
            TextBox textBox = (TextBox)menu.SourceControl;

            if (textBox.Tag == null) return;

            string sz = (string)textBox.Tag;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Recipe Files(*.rcp)|*.rcp";

            // Only removable drives that report ready are offered. The first one found becomes the
            // dialog's starting folder, and with none the dialog opens in its default folder.
            var usbDrives = DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == DriveType.Removable);
            //Select first drive by default
            if (usbDrives.Count() > 0)
            {
                DriveInfo usb = usbDrives.ElementAt(0);
                dialog.InitialDirectory = usb.RootDirectory.FullName;
            }

            string fileName = Path.GetFileName(sz);
            dialog.FileName = fileName;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The copy replaces a file of the same name at the destination.
                File.Copy(sz, dialog.FileName, true);
            }


        }

        #endregion

    }
}
