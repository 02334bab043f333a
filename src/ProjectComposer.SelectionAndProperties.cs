/*
 * Handles the menu, button and tree-view events of the project composer: it builds calibration
 * G-code (a spiral pad and a dashed prime-test grid) from the numeric controls, imports, saves and
 * slices files, and keeps the property grid and side panels in step with the tree selection.
 * Generated or converted G-code is first written to disk and then loaded through
 * openGCodeandAdd2Treeview, so it shows up as a new tree node. Selected objects are read through
 * GetSelectedActionObject or GetSelectedActionObjectList. UpdatingActionObjectFlag is raised while
 * code pushes values into controls, so change handlers such as RepeatParam_ValueChanged ignore
 * those updates. Most handlers end by invoking RequestRedraw3D.
 */
using netDxf.Entities;
using Repetrel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CustomTools;
using Repetrel.GcodeClasses;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Saves the visible editor's text to a file picked by the user. The dialog opens on the
        /// first jump drive found, and the default name comes from the selected node's file name
        /// with a .GCODE extension.
        /// </summary>
        private void saveToUSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = LocateFirstJumpDrive();

            if (treeViewActionObjects.SelectedNode != null)
            {
                // The cast assumes every node in this tree is an ActionObjectTreeNode; with no
                // file name on the node, the dialog keeps its empty default name.
                if (!string.IsNullOrEmpty(((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).fileName))
                {
                    saveFileDialog1.FileName =
                        Path.GetFileNameWithoutExtension(
                            ((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).fileName) + ".GCODE";
                }
            }
            DialogResult result = saveFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                getVisibleFCTB().WriteFile(saveFileDialog1.FileName);
            }
            // Runs whether or not the dialog was confirmed, so a cancelled save still re-analyses
            // the current G-code.
            ReAnalyzeGcode();
        }

        /// <summary>
        /// Writes an inward spiral pad as G-code around (centerX, centerY). It starts at radius
        /// radiusx/2 and keeps stepping until the radius is at or below radiusy, then saves the
        /// file and adds it to the tree.
        /// </summary>
        private void buttonCreateSpiralToe_Click(object sender, EventArgs e)
        {
            var centerX = (float)NUDPocketCenterX.Value;
            var centerY = (float)NUDPocketCenterY.Value;
            var radiusx = (float)NUDPocketDeltaX.Value;
            var radiusy = (float)NUDPocketDeltaY.Value;
            var zZoreHeight = (float)NUDPocketZStart.Value;
            var width = (float)NudDiameter.Value;
            // The centre and both radius values go into the file name, so each geometry gets its
            // own recipe file; a file with the same name is deleted before it is rewritten.
            var filename = InstallationPath + "\\Recipes\\SpiralGcode"+centerX.ToString()+"_"+ centerY.ToString()+"_"+ radiusx.ToString()+"_"+radiusy.ToString()+".GCode";
            

            StringBuilder sb = new StringBuilder();
            var gcodeContent = "";
            // The header recipe path is the seventh line of the DefaultStlSlicerRecipes setting.
            // With fewer lines, or no file at that path, the header stays empty and only the
            // spiral moves are written.
            var parts = Properties.Settings.Default.DefaultStlSlicerRecipes.Split('\n');
            var stlslicerrecipe = "";
            if (parts.Length > 6)
                stlslicerrecipe = parts[6];
            if (File.Exists(stlslicerrecipe))
            {
                gcodeContent = File.ReadAllText(stlslicerrecipe);
            }

            sb.Append(gcodeContent);
            var MQFLAG = false;
            // A header containing a line that starts with M660 switches the first rapid move to
            // the form that carries an H1 word before Z.
            if (gcodeContent.Contains("\nM660"))
                MQFLAG = true;

            var feedrate = (float)NudFeedRate.Value;
            var p = new PointF();

            // The spiral radius shrinks linearly with angle: r = radiusx/2 - angle *
            // gapbetweenrings.
            var currentradius = radiusx / 2.0;
            var finishradius = radiusy;
            var angle = 0.0;
            // Dividing the width by 2π gives the radius lost per radian, so each full turn pulls
            // the ring in by exactly one width. For example, width 2 gives about 0.318 per radian,
            // or 2 units per turn.
            var gapbetweenrings = width / 6.2831853071795865258043;
            var primeSpeed = 0.0;

            // The angle is 0 here, so the start point lies on the +X axis at the starting radius,
            // offset by the centre.
            p = new PointF((float)(currentradius * Math.Cos(angle)), (float)(currentradius * Math.Sin(angle)));
            if (MQFLAG)
            {
                sb.Append("G0 X" + (p.X + centerX).ToString(CultureInfo.InvariantCulture) + " Y" + (p.Y + centerY).ToString(CultureInfo.InvariantCulture) +
                          "H1 Z" + NudZUpClear.Value.ToString(CultureInfo.InvariantCulture) + "\n");
            }
            else
            {
                sb.Append("G0 X" + (p.X + centerX).ToString(CultureInfo.InvariantCulture) + " Y" + (p.Y + centerY).ToString(CultureInfo.InvariantCulture) +
                          " Z" + NudZUpClear.Value.ToString(CultureInfo.InvariantCulture) + "\n");
            }

            sb.Append("G1 X" + (p.X + centerX).ToString(CultureInfo.InvariantCulture) + " Y" + (p.Y + centerY).ToString(CultureInfo.InvariantCulture) + " Z" +
                      zZoreHeight.ToString(CultureInfo.InvariantCulture) + " F" + feedrate.ToString(CultureInfo.InvariantCulture) +
                      " E1.0 \n");

            // If radiusy is already at or above the starting radius, the loop body never runs and
            // only the approach moves and the final lift are written.
            while (currentradius > finishradius)
            {
                // An angle step of 1/r keeps each chord about one unit long (arc = r·dθ = 1), so
                // points stay evenly spaced as the radius shrinks. At r = 20 the step is 0.05 rad;
                // at r = 5 it is 0.2 rad.
                primeSpeed = 1.0 / currentradius;
                angle = angle + primeSpeed;
                currentradius = (radiusx / 2.0) - (angle * gapbetweenrings);
                p = new PointF((float)(currentradius * Math.Cos(angle)), (float)(currentradius * Math.Sin(angle)));
                sb.Append("G1 X" + (p.X + centerX).ToString(CultureInfo.InvariantCulture) + " Y" + (p.Y + centerY).ToString(CultureInfo.InvariantCulture) + " E1.0 \n");
            }

            sb.Append("G0 Z5;lift head up off spiral toe pad \n");
            // Output of 20,000,000 characters or more is neither written nor opened, and no
            // message is shown.
            if (sb.Length < 20000000)
            {
                if (File.Exists(filename)) File.Delete(filename);
                File.WriteAllText(filename, sb.ToString());
                openGCodeandAdd2Treeview(filename, 0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Opens the find/replace dialog on whichever G-code editor is visible; nothing happens
        /// when none is visible.
        /// </summary>
        private void TSMIFind_Click(object sender, EventArgs e)
        {
            var fc = getVisibleFCTB();
            if (fc != null) fc.ProcessFindReplace(true);
        }

        /// <summary>
        /// Gathers scaffold size, layer height and line spacing from the bio-scaffold panel, plus
        /// the head index and the test type chosen in the combo box, and passes them to
        /// AutoPrimeTestCodeGenerator.
        /// </summary>
        private void buttonCreatePrimeTestCode_Click(object sender, EventArgs e)
        {
            var ScaffoldDeltaX = (float)panelBioScaffold.NUDScaffoldLinesX.Value;
            var ScaffoldDeltaY = (float)panelBioScaffold.NUDScaffoldLinesY.Value;
            var ScaffoldDeltaZ = (float)panelBioScaffold.NUDScaffoldZLayers.Value;
            var ScaffoldLayerHeight = (float)panelBioScaffold.NUDScaffoldLayerHeight.Value;
            var ScaffoldLineSpace = (float)panelBioScaffold.NudScaffoldXYLineSpace.Value;
            var BedCenter = new PointF(bedWidth / 2.0f, bedDepth / 2.0f);
            var headNumber = (int)NudHeadIndex.Value;
            int FunctionIndex = comboBoxTestType.SelectedIndex;
            AutoPrimeTestCodeGenerator(ScaffoldDeltaX, ScaffoldDeltaY, ScaffoldDeltaZ, BedCenter, ScaffoldLayerHeight,
                ScaffoldLineSpace, headNumber, FunctionIndex);
        }

        /// <summary>
        /// Builds a prime-test pattern centred on the bed: two rectangular skirts, then NumLayers
        /// layers of dashed lines spaced 5 units apart in Y. Before each line, a head-pressure
        /// command is emitted whose time value increases line by line, so the lines printed within
        /// a layer can be compared side by side.
        /// </summary>
        public void AutoPrimeTestCodeGenerator(float ScaffoldDeltaX, float ScaffoldDeltaY, float ScaffoldDeltaZ,
            PointF BedCenter, float ScaffoldLayerHeight, float ScaffoldLineSpace, int headNumber, int FunctionIndex)
        {
            float primeStarting = (float)NUDPrimeStartingTime.Value;
            float primeDeltaTime = (float)NUDPrimeTestDeltaTime.Value;
            float primetime = primeStarting;
            var filename = Constants.PRINT_PATH_FIRST + "\\Calibration_" + ScaffoldDeltaX + "_" + ScaffoldDeltaY + "_" +
                           ScaffoldDeltaZ + ".GCode";
            var NumLinesX = (int)(ScaffoldDeltaX / 20.0f);
            // Lines are 5 units apart (curY += 5 below), so the line count is the Y size divided
            // by 5, truncated. For example, 30 gives 6 lines.
            var NumLinesY = (int)(ScaffoldDeltaY / 5.0f);
            // The layer count is truncated. For example, a Z size of 1.0 with a layer height of
            // 0.25 gives 4 layers.
            var NumLayers = (int)(ScaffoldDeltaZ / ScaffoldLayerHeight);
            var MKSHeadIndex = (int)NudHeadIndex.Value + 10;
            StringBuilder sb = new StringBuilder();
            // The pattern footprint is centred on the bed using bedWidth and bedDepth; the skirts
            // below are drawn 11 and 10 units outside this rectangle.
            var startX = bedWidth / 2.0f - ScaffoldDeltaX / 2.0f;
            var endX = bedWidth / 2.0f + ScaffoldDeltaX / 2.0f;
            var starY = bedDepth / 2.0f - ScaffoldDeltaY / 2.0f;
            var endY = bedDepth / 2.0f + ScaffoldDeltaY / 2.0f;
            var Z = ScaffoldLayerHeight;
            var gcodeContent = "";
            // The header recipe is found the same way as in buttonCreateSpiralToe_Click: the
            // seventh line of the setting, used only if that file exists.
            var parts = Properties.Settings.Default.DefaultStlSlicerRecipes.Split('\n');
            var stlslicerrecipe = "";
            if (parts.Length > 6)
                stlslicerrecipe = parts[6];

            if (File.Exists(stlslicerrecipe))
            {
                gcodeContent = File.ReadAllText(stlslicerrecipe);
            }

            // The output folder is created before any writing, because File.WriteAllText further
            // down does not create directories.
            if (!Directory.Exists(Constants.PRINT_PATH_FIRST))
            {
                Directory.CreateDirectory(Constants.PRINT_PATH_FIRST);
            }

            sb.Append(gcodeContent);
            sb.Append("M790 ;announce new layer\n");
            sb.Append("M756 S" + ScaffoldLayerHeight.ToString(CultureInfo.InvariantCulture) + "; Set Layer height for Calculations\n");
            sb.Append(";insert skirt\n");
            sb.Append(";specify head here if more than 1 head, use M104 Txx Sxxx \n");
            // The first skirt runs as a closed rectangle at an 11-unit margin. Its first extruding
            // move also sets the feed rate from NudFeedRate, which later G1 moves without an F
            // word keep using.
            sb.Append("G0 X" + (startX - 11f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 11f).ToString(CultureInfo.InvariantCulture) + " ;go to start position\n");
            sb.Append("G1 Z" + Z.ToString(CultureInfo.InvariantCulture) + " ;Move to first layer Z height\n");
            sb.Append("G1 E1.0 F" + NudFeedRate.Value.ToString(CultureInfo.InvariantCulture) + " X" + (endX + 11f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 11f).ToString(CultureInfo.InvariantCulture) +
                      " ;start printing skirt.\n");
            sb.Append("G1 E1.0 X" + (endX + 11f).ToString(CultureInfo.InvariantCulture) + " Y" + (endY + 11f).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
            sb.Append("G1 E1.0 X" + (startX - 11f).ToString(CultureInfo.InvariantCulture) + " Y" + (endY + 11f).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            sb.Append("G1 E1.0 X" + (startX - 11f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 11f).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            // The second skirt ring sits at a 10-unit margin and finishes with a move to the
            // scaffold's start corner.
            sb.Append("G1 E1.0 X" + (startX - 10f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 10f).ToString(CultureInfo.InvariantCulture) + " ;Next internal skirt.\n");
            sb.Append("G1 E1.0 X" + (endX + 10f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 10f).ToString(CultureInfo.InvariantCulture) + " ;start printing skirt.\n");
            sb.Append("G1 E1.0 X" + (endX + 10f).ToString(CultureInfo.InvariantCulture) + " Y" + (endY + 10f).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
            sb.Append("G1 E1.0 X" + (startX - 10f).ToString(CultureInfo.InvariantCulture) + " Y" + (endY + 10f).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            sb.Append("G1 E1.0 X" + (startX - 10f).ToString(CultureInfo.InvariantCulture) + " Y" + (starY - 10f).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            sb.Append("G1 E1.0 X" + startX.ToString(CultureInfo.InvariantCulture) + " Y" + starY.ToString(CultureInfo.InvariantCulture) + " ;start of Scaffold\n");

            //Go from left to right

            var curY = starY;
            var curX = startX;
            var lineCount = 0;
            var layerCount = 0;
            // Z starts at one layer height and grows by ScaffoldLayerHeight after each layer; Y
            // and the prime time go back to their start values at the end of every layer.
            for (int i = 0; i < NumLayers; i++) // for each scaffold layer
            {
                sb.Append("M790 ;announce new layer Z=" + Z + " \n");
                sb.Append("G1 Z" + Z.ToString(CultureInfo.InvariantCulture) + ";Go to layer Z position\n");
                lineCount = 0;
                for (; lineCount < NumLinesY; lineCount++) //for each line in X direction...
                {
                    // The test type picks M722 or M721 with a P or an E word. Any other index,
                    // such as -1 when the combo box has no selection, writes no pressure command
                    // before the line.
                    switch (FunctionIndex)
                    {
                        case 0: //head pressure (prime)
                            sb.Append("M722 T" + headNumber + " P" + primetime.ToString(CultureInfo.InvariantCulture) + " \n");
                            break;
                        case 1: // echo head pressure (prime)
                            sb.Append("M721 T" + headNumber + " P" + primetime.ToString(CultureInfo.InvariantCulture) + " \n");
                            break;
                        case 2: // head pressure (extrude)
                            sb.Append("M722 T" + headNumber + " E" + primetime.ToString(CultureInfo.InvariantCulture) + " \n");
                            break;
                        case 3: // echo head pressure (exturde)
                            sb.Append("M721 T" + headNumber + " E" + primetime.ToString(CultureInfo.InvariantCulture) + " \n");
                            break;
                    }

                    // Each line has four 20-unit dashes with 5-unit gaps, spanning startX to
                    // startX + 95 whatever the X size of the scaffold.
                    sb.Append("G0 X" + startX.ToString(CultureInfo.InvariantCulture) + " Y" + curY.ToString(CultureInfo.InvariantCulture) + "; Go to beginning of line \n");
                    sb.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (startX + 20).ToString(CultureInfo.InvariantCulture) +
                              " ;First dash mark\n");
                    sb.Append("G0 X" + (startX + 25).ToString(CultureInfo.InvariantCulture) + " ;First space\n");
                    sb.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (startX + 45).ToString(CultureInfo.InvariantCulture) +
                              " ;First dash mark\n");
                    sb.Append("G0 X" + (startX + 50).ToString(CultureInfo.InvariantCulture) + " ;First space\n");
                    sb.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (startX + 70).ToString(CultureInfo.InvariantCulture) +
                              " ;First dash mark\n");
                    sb.Append("G0 X" + (startX + 75).ToString(CultureInfo.InvariantCulture) + " ;First space\n");
                    sb.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (startX + 95).ToString(CultureInfo.InvariantCulture) +
                              " ;First dash mark\n");

                    // Line k of every layer uses primeStarting + k·primeDeltaTime. For example, a
                    // start of 100 and a step of 10 give 100, 110, 120 for the first three lines.
                    primetime = primetime + primeDeltaTime;
                    curY = curY + 5;
                }

                primetime = primeStarting;
                curY = starY;
                curX = startX;
                Z = Z + ScaffoldLayerHeight;
                sb.Append("G0 Z" + Z.ToString(CultureInfo.InvariantCulture) + " \n");
                sb.Append("G0 X" + curX.ToString(CultureInfo.InvariantCulture) + " Y" + curY.ToString(CultureInfo.InvariantCulture) + " \n");
            }

            // Switching to relative mode first makes the Z5 move a 5-unit lift from the current
            // height. G90 then restores absolute mode before the homing and zeroing commands.
            sb.Append("G91;\n");
            sb.Append("G1 Z5.0; Drop bed 5mm for extra clearance\n");
            sb.Append("G90; absolute\n");
            sb.Append("G28 X0 Y0  ; home X axis\n");
            sb.Append("G92 X0 Y0; confirm we are at zero\n");
            sb.Append("M84; disable motors\n");
            // As with the spiral, output of 20,000,000 characters or more is silently dropped.
            if (sb.Length < 20000000)
            {
                File.WriteAllText(filename, sb.ToString());
                openGCodeandAdd2Treeview(filename, 0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Rebuilds the STL and PLY slicing queues from the current tree selection, keeping only
        /// unsuppressed objects of those two types, and then starts slicing and G-code generation.
        /// </summary>
        private void TSMISliceSelectedStls_Click(object sender, EventArgs e)
        {
            PLYActionActionObjectsToSlice.Clear();
            STLActionActionObjectsToSlice.Clear();
            List<ActionObject> aList = GetSelectedActionObjectList(ActionType.Project);
            foreach (ActionObject actionObject in aList)
            {
                if (actionObject.actionType == ActionType.STLFile && !actionObject.SUPPRESSED)
                {
                    STLActionActionObjectsToSlice.AddLast((STLActionObject)actionObject);
                }

                if (actionObject.actionType == ActionType.PLYFile && !actionObject.SUPPRESSED)
                {
                    PLYActionActionObjectsToSlice.AddLast((PLYActionObject)actionObject);
                }
            }

            SliceSelectedStlsAndGenerateGcode(true);
        }

        /// <summary>
        /// Copies the recipe named in PreRecipeForGcodeeGeneration to a fixed file called
        /// NewGcodeFile in the user's Personal folder, overwriting any earlier copy, and opens that
        /// copy as a new tree node.
        /// </summary>
        public void CreateGcodeFileFromRecipeAndAddToTreeView()
        {
            string path = InstallationPath + "\\Recipes\\" + PreRecipeForGcodeeGeneration.Text;
            if (!File.Exists(path))
            {
                MessageBox.Show("please Pick valid recipe file first");
                return;
            }

            var tmpGcodeFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NewGcodeFile");
            File.Copy(path, tmpGcodeFile, true);
            openGCodeandAdd2Treeview(tmpGcodeFile, 0f, 0f, 0f);
        }

        /// <summary>
        /// Imports a SimplyCam .nc file. The text is converted by ProcessSimplyCamGcode and written
        /// next to the source as name.NC.Gcode (for example part.nc becomes part.NC.Gcode), and
        /// that file is then opened in the tree.
        /// </summary>
        private void TSMIImportSimplyCamFile_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            var LastUsedPath = RegMemory.GetLastdirectoryUsed("GCODE");
            if (Directory.Exists(LastUsedPath))
                openFileDialog.InitialDirectory = LastUsedPath;
            openFileDialog.Filter = "SimplyCam GCODE Files (.nc)|*.NC|All Files(*.*)|*.*";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            var fileName = openFileDialog.FileName;
            var content = File.ReadAllText(fileName);
            openFileDialog.Dispose();
            // Files under 20 characters are rejected before any conversion or writing happens.
            if (content.Length < 20)
            {
                MessageBox.Show("File appears to be invalid, to short");
                return;
            }

            var swapFileName = Path.GetFileNameWithoutExtension(fileName);
            var directory = Path.GetDirectoryName(fileName);
            var gcodefile = directory + "\\" + swapFileName;
            gcodefile += ".NC.Gcode";

            string ntext = ProcessSimplyCamGcode(content);
            File.WriteAllText(gcodefile, ntext, Encoding.UTF8);
            openGCodeandAdd2Treeview(gcodefile, 0f, 0f, 0f);
        }

        /// <summary>
        /// Fills this menu item's drop-down with the recent CNC file history.
        /// </summary>
        private void TSMIImportEvnovanCNCGCODE_Click(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.CNCFileHistory, "CNC");
        }

        /// <summary>
        /// Loads a G-code file, strips its line numbers and splits it into blocks. A line starting
        /// with M6 begins a new tool-path block; a line starting with M17 closes a block into
        /// subroutinesStrings.
        /// </summary>
        public void LoadDataFromFile(string filename)
        {
            if (!File.Exists(filename)) return;
            // Earlier tool paths, strings and editor text are cleared first, so the lists hold
            // only this file's blocks.
            if (ToolPaths != null) ToolPaths.Clear();
            if (ToolpathStrings != null) ToolpathStrings.Clear();
            if (subroutinesStrings != null) subroutinesStrings.Clear();
            RTBGCodeEditor.Clear();
                var gcode = ProgramSettings.loadGCodeArray(filename);

            var linnumberstripped = stripOffLineNumbers(gcode);


            
            var tpaths = new StringBuilder();
            var tool = new StringBuilder();
            var lines = linnumberstripped.Split('\n');
            var numlines = 0;
            var line = "";
            foreach (var line2 in lines)
            {
                line = line2;
                // The match is on a prefix, so any line beginning with the characters M6 starts a
                // block. The text collected up to that point is stored first, which can be an
                // empty string when the file begins with M6.
                if (line.StartsWith("M6"))
                {
                    ToolpathStrings.Add(tool.ToString());
                    tool.Clear();
                    tool.Append(line + "\n");
                }

                    else if (line.StartsWith("M17"))
                    {
                        tool.Append(line + "\n");
                        subroutinesStrings.Add(tool.ToString());
                        tool.Clear();
                    }
                    else
                    {
                        tool.Append(line + "\n");
                    }

                tpaths.Append(line + "\n");
                
            }
            // The text left after the last M6 or M17 becomes the final tool path. For example,
            // lines G21, M6 T1, G1 X1 produce the tool paths "G21\n" and "M6 T1\nG1 X1\n". A
            // trailing newline in the file adds one extra "\n" to the last block.
            if (tool.Length > 0) ToolpathStrings.Add(tool.ToString());
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        /// <summary>
        /// Asks for a target file, writes the editor text there, records the file, and replaces the
        /// selected tree node with one loaded from the saved file.
        /// </summary>
        public void SaveAs()
        {
            var extension = ".Gcode";
            {
                var saveFileDialog1 = new SaveFileDialog();
                // The suggested name is just the extension; the dialog opens in the last G-code
                // folder when that folder still exists.
                saveFileDialog1.FileName = extension;
                var d = RegMemory.GetLastdirectoryUsed("GCODE");
                if (Directory.Exists(d))
                    saveFileDialog1.InitialDirectory = d;

                saveFileDialog1.Filter = "text files (*.gcode)|*.gcode|All files (*.*)|*.*";
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return;

                // With no editor shown (another tab up), the current object's editor is written.
                var filename = saveFileDialog1.FileName;
                (getVisibleFCTB() ?? CurrentActionObject.GcodeEditor).WriteFile(filename);
                saveFileDialog1.Dispose();
                // After a successful write, the selected node is deleted and the saved file is
                // reopened, so the tree shows the new file in place of the old object.
                RegMemory.RegisterFileToOpen(filename);
                var item = filename;
                if (System.IO.File.Exists(item))
                {
                    deleteNode(treeViewActionObjects.SelectedNode);
                    openGCodeandAdd2Treeview(item, 0f, 0f, 0f);
                }
            }
        }

        /// <summary>
        /// Fills the picture menu with recent PDF history entries. The same list is rebuilt on
        /// click and on hover.
        /// </summary>
        private void TSMIAddPictureToTreeview_Click(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.PDFFileHistory, "PDF");
        }

        private void TSMIAddPictureToTreeview_MouseHover(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.PDFFileHistory, "PDF");
        }

        private void label69_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the text between the first '(' and the first ')'. "G1 (abc) X2" gives "abc",
        /// while "()" gives an empty string. A missing parenthesis, or a ')' before the '(', also
        /// gives an empty string.
        /// </summary>
        public string getValueFromParenthesis(string workstring)
        {
            var openparen = workstring.IndexOf('(');
            if (openparen < 0) return "";
            var closeparen = workstring.IndexOf(')');
            if (closeparen < 0) return "";
            var length = closeparen - openparen;
            if (length < 1) return "";
            return workstring.Substring(openparen + 1, length - 1);
        }

        public void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetPropertygridtoCurrentActionObject(e);
        }

        /// <summary>
        /// For the Root node, the grid shows the whole action object. For other nodes of SVG, DXF
        /// or Gerber objects, it shows the node's element, marks that element selected and loads
        /// its offset settings into the controls.
        /// </summary>
        public void SetPropertygridtoCurrentActionObject(TreeViewEventArgs e)
        {
            var actionObject = GetSelectedActionObject();
            // Without a selected object nothing changes, not even a redraw.
            if (actionObject == null) return;
            if (e.Node.Text == "Root")
            {
                ObjectProperty.SelectedObject = actionObject;
            }
            else
            {
                if (actionObject.actionType == ActionType.SVG ||
                    actionObject.actionType == ActionType.DXFFile || actionObject.actionType == ActionType.Gerber)
                {
                    // The tag is cast without a type check, so these object types must carry a
                    // ZalnotraElement or null in each node tag.
                    ObjectProperty.SelectedObject = e.Node.Tag;
                    actionObject.SelectedSubElement = (ZalnotraElement)e.Node.Tag;
                    if (e.Node.Tag != null)
                    {
                        ((ZalnotraElement)e.Node.Tag).Selected = true;
                        ObjectProperty.SelectedObject = e.Node.Tag;
                        UpdateControlOffsetFromDxfElement((ZalnotraElement)e.Node.Tag);
                    }
                }

                // A redraw is requested only on the non-Root branch.
                RequestRedraw3D?.Invoke();
            }
        }

        /// <summary>
        /// Copies one element's profile settings into the offset controls. UpdatingActionObjectFlag
        /// stays raised for the whole copy, so value-changed handlers that check it skip writing
        /// back into the objects.
        /// </summary>
        public void UpdateControlOffsetFromDxfElement(ZalnotraElement elem)
        {
            UpdatingActionObjectFlag = true;
            // The trackbar covers every path point index, from 0 to PointCount - 1, and is reset
            // to the first point. Its Tag keeps the element for later trackbar events.
            trackbarPathStartPosition.Maximum = elem.Path.PointCount == 0 ? 0 : elem.Path.PointCount - 1;
            trackbarPathStartPosition.Value = 0;
            trackbarPathStartPosition.Tag = elem;
            // The label's top is placed by the value's fraction of the trackbar range. With the
            // value reset to 0, this puts it 20 pixels above the trackbar's bottom.
            lblPathStartValue.Top =
                (int)(trackbarPathStartPosition.Bounds.Bottom - 20 - (float)trackbarPathStartPosition.Value /
                    trackbarPathStartPosition.Maximum * (trackbarPathStartPosition.Bounds.Height - 25));
            if (elem.Path.PointCount == 0)
                lblPathStartValue.Text = "";
            else
                lblPathStartValue.Text = trackbarPathStartPosition.Value + ":(" +
                                         elem.Path.PathPoints[0].X.ToString("0.00") + "," +
                                         elem.Path.PathPoints[0].Y.ToString("0.00") + ")";
            NUDLines.Value = (decimal)elem.LINENUM;
            NUDOffsetSpace.Value = (decimal)elem.LINESPACE;
            CBOffsetPreview.Checked = elem.ProfilePreview;
            // The direction box is checked only when ProfileDirectionType is 0.
            cbDirection.Checked = elem.ProfileDirectionType == 0;
            CBOffsetFill.Checked = elem.ProfileFill;
            CBOffsetDirectionVisible.Checked = elem.ProfileDirectionVisible;
            // Only the Inset, Midset and Outset values set a radio button; any other value leaves
            // the radio buttons as they were.
            if (elem.ProfileOptionType == ProfileOptionType.Inset)
                RDProfileInset.Checked = true;
            else if (elem.ProfileOptionType == ProfileOptionType.Midset)
                RDProfileMidset.Checked = true;
            else if (elem.ProfileOptionType == ProfileOptionType.Outset)
                RDProfileOutset.Checked = true;
            UpdatingActionObjectFlag = false;
        }

        /// <summary>
        /// Outside the default mode the project object is returned whatever the tree selection is;
        /// otherwise the selected node's object is returned, or null when no node is selected.
        /// </summary>
        public ActionObject GetSelectedActionObject()
        {
            if (Mode != ProjectComposerMode.Default)
                return GetProjectActionObject();
            if (treeViewActionObjects.SelectedNode == null)
                return null;
            return ((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT;
        }

        /// <summary>
        /// Collects the objects of all selected nodes. ActionType.Project works as "any type", and
        /// any other type keeps only matching objects. Suppressed objects are left out unless
        /// IsSupressed is true.
        /// </summary>
        public List<ActionObject> GetSelectedActionObjectList(ActionType type = ActionType.Project,
            bool IsSupressed = false)
        {
            var actionObjectList = new List<ActionObject>();
            foreach (ActionObjectTreeNode item in treeViewActionObjects.SelectedNodes)
            {
                if (item == null || item.ACTIONOBJECT == null) continue;
                if (item.ACTIONOBJECT.SUPPRESSED && !IsSupressed) continue;
                if (type == ActionType.Project)
                    actionObjectList.Add(item.ACTIONOBJECT);
                else if (type == item.ACTIONOBJECT.actionType)
                    actionObjectList.Add(item.ACTIONOBJECT);
            }

            return actionObjectList;
        }

        /// <summary>
        /// Sets a property by name via reflection on every selected node's object; suppressed
        /// objects are included here.
        /// </summary>
        public void SetSelectedActioObjectsValue(string variableName, object value, bool IsUpdatePath = true)
        {
            foreach (ActionObjectTreeNode item in treeViewActionObjects.SelectedNodes)
            {
                if (item == null || item.ACTIONOBJECT == null) continue;

                var actionObject = item.ACTIONOBJECT;
                // A missing property or an unsuitable value throws inside this try and is ignored
                // for that object, so the remaining objects are still updated.
                try
                {
                    actionObject.GetType().GetProperty(variableName).SetValue(actionObject, value);

                    // Only property names beginning with "scale" cause a path rebuild, and only
                    // for Text, SVG, DXF and Gerber objects when IsUpdatePath is true.
                    if (variableName.StartsWith("scale"))
                        if (IsUpdatePath && (actionObject.actionType == ActionType.Text ||
                            actionObject.actionType == ActionType.SVG || actionObject.actionType == ActionType.DXFFile || actionObject.actionType == ActionType.Gerber))
                        {
                            actionObject.UpdatePathPoints(true);
                        }
                }
                catch
                {
                   
                }
            }
        }

        /// <summary>
        /// Builds a label path by walking up the grid tree and joining each level's label with '_',
        /// for example A_B_Font_Size.
        /// </summary>
        public string GetPropertiesItemFullLabel(GridItem item)
        {
            var main_label = item.Label;

            if (item.Parent != null)
            {
                main_label = GetPropertiesItemFullLabel(item.Parent) + "_" + main_label;
            }

            return main_label;
        }

        /// <summary>
        /// Turns the changed grid item's label path into a dotted property name and lets the object
        /// decide whether the change needs new path points. The offset and text panels are
        /// refreshed afterwards either way.
        /// </summary>
        private void pgrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var actionObject = GetSelectedActionObject();
            if (actionObject == null) return;
            var label = GetPropertiesItemFullLabel(e.ChangedItem);
            var labels = label.Split('_');
            label = "";
            // The first two segments are dropped and the rest are joined with dots, so
            // A_B_Font_Size becomes Font.Size. A label with two segments or fewer becomes an empty
            // string.
            for (int i = 2; i < labels.Length; i++)
            {
                label += labels[i];
                if (i < labels.Length - 1) label += ".";
            }

            if (actionObject.IsUpdatePathPoints(label, e.OldValue, e.ChangedItem.Value))
            {
                // For text objects, the text is regenerated before the path points are rebuilt, so
                // the new points come from the updated text or font.
                if (actionObject.actionType == ActionType.Text && (label == "Text" || label.StartsWith("Font") ||
                                                                   label == "Serial Number"))
                {
                    ((FontActionObject)actionObject).UpdateText();
                }

                actionObject.UpdatePathPoints(true);
            }

            panelOffset.setActionObject(actionObject);
            panelText.setActionObject(actionObject);
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Makes sure the drilling/milling favourites folder exists, then lists its G-code files in
        /// the menu. Each entry is wired to OpenRecipeandCreateNewGcodeObjectHandler.
        /// </summary>
        private void drillHeadFavoriteRecipeToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            if (!Directory.Exists(InstallationPath + "\\Recipes\\Favorites\\DrillingMilling"))
            {
                Directory.CreateDirectory(InstallationPath + "\\Recipes\\Favorites\\DrillingMilling");
            }

            var path = InstallationPath + "\\Recipes\\Favorites\\DrillingMilling";
            var tsmi = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithFilesInFolder(tsmi, path, "GCODE",
                OpenRecipeandCreateNewGcodeObjectHandler);
        }

        /// <summary>
        /// The menu item's Tag holds the full recipe path. Only existing files ending in .GCODE
        /// (any case) are opened, and Save As follows right away so the recipe is saved under a new
        /// name.
        /// </summary>
        public void OpenRecipeandCreateNewGcodeObjectHandler(object sender, EventArgs e)
        {
            string filename;
            var tsmi = (ToolStripMenuItem)sender;
            filename = (string)tsmi.Tag;
            if (!filename.ToUpper().EndsWith(".GCODE")) return;
            if (!File.Exists(filename)) return;
            openGCodeandAdd2Treeview(filename, 0f, 0f, 0f);
            SaveAs();
        }

        private void FCTBGCODEEditor_SelectionChanged(object sender, EventArgs e)
        {
            // Editors holding more than 100,000 characters skip the 3D redraw on selection
            // changes.
            if (FCTBGCODEEditor.Text.Length > 100000)
                return;
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Syncs the whole UI to the newly selected node: GUI controls, the EZMold panel, the
        /// property grid, head status and control states, then a redraw.
        /// </summary>
        private void treeViewActionObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // firstSync is set before the IsSelectEventStop check, so it is set even when the rest
            // of the handler is skipped.
            firstSync = true;
            if (IsSelectEventStop) return;
            lastNode = e.Node as ActionObjectTreeNode;

            // The flag is cleared here so that later control updates are not ignored because a
            // previous update left it raised.
            UpdatingActionObjectFlag = false;
            ActionObject actionObject = GetSelectedActionObject();
            LoadGuiFromSelectedActionObject();
            panelEZMold.SetActionObject(actionObject);
            if (actionObject != null)
            {
                // The upper properties panel is shown only for DXF, SVG and Gerber objects, which
                // have sub-elements to edit.
                if (actionObject.actionType == ActionType.DXFFile || actionObject.actionType == ActionType.SVG ||
                    actionObject.actionType == ActionType.Gerber)
                {
                    splitContainerProperties.Panel1Collapsed = false;
                }
                else
                {
                    splitContainerProperties.Panel1Collapsed = true;
                }

                if (eventSelectedActionObject != null)
                {
                    eventSelectedActionObject(this, new EventArgs());
                }
            }

            // These calls also run when no object is selected; UpdatePropertyGrid then receives
            // null.
            UpdatePropertyGrid(ObjectProperty, actionObject);
            UpdateUsedHeadStatus();
            RequestControlStatusChange?.Invoke();
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Pushes the repeat preview, offsets and counts into every selected object, unless the
        /// change came from code filling the controls.
        /// </summary>
        private void RepeatParam_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag == true)
                return;

            // While the scaffold preview is on, only the scaffold view is refreshed and no object
            // is changed.
            if (panelBioScaffold.cbScaffoldPreview.Checked)
            {
                panelBioScaffold.Refresh3DView();
                return;
            }

            List<ActionObject> actionObjectList = GetSelectedActionObjectList();
            UpdatingActionObjectFlag = true;
            foreach (ActionObject ao in actionObjectList)
            {
                ao.RepeatePreview = CBRepeatPreview.Checked;
                ao.RepeatXOffset = (float)NUDXRepeatOffset.Value;
                ao.RepeatYOffset = (float)NUDYRepeatOffset.Value;

                if (ao.actionType == ActionType.Text)
                {
                    var fao = ((FontActionObject)ao);
                    // Serial-number text is regenerated only when the X or Y repeat count actually
                    // changes; other text objects just take the new counts.
                    if (fao.FontFunctionIndex == FontFunctionType.Serial &&
                        (ao.RepeatXNum != (int)NUDRepeatNumberX.Value ||
                         ao.RepeatYNum != (int)NUDRepeatNumberY.Value))
                    {
                        ao.RepeatXNum = (int)NUDRepeatNumberX.Value;
                        ao.RepeatYNum = (int)NUDRepeatNumberY.Value;
                        fao.UpdateText();
                    }
                    else
                    {
                        ao.RepeatXNum = (int)NUDRepeatNumberX.Value;
                        ao.RepeatYNum = (int)NUDRepeatNumberY.Value;
                    }
                }
                else
                {
                    ao.RepeatXNum = (int)NUDRepeatNumberX.Value;
                    ao.RepeatYNum = (int)NUDRepeatNumberY.Value;
                }
            }

            UpdatingActionObjectFlag = false;
            UpdatePropertyGrid(ObjectProperty, null);
            RequestRedraw3D?.Invoke();
        }

        private void CBEnableMultiParts_CheckStateChanged(object sender, EventArgs e)
        {
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Saves the composer settings, then writes the parameters to the file named in
        /// CBLoadParams under the parameters folder.
        /// </summary>
        private void SaveParamButtonClick(object sender, EventArgs e)
        {
            SaveProjectComposerSettings();
            SaveParameters(Constants.PRINT_PATH_PARAMETERS + "\\" + CBLoadParams.Text);
        }

        /// <summary>
        /// Only a right-click that is confirmed with Yes saves the numeric settings under the name
        /// Hydra.
        /// </summary>
        private void splitContainer3_Panel2_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            DialogResult result1 =
                MessageBox.Show("Save Parameter Settings?", "Write Settings?", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question); // creates a Yes/No message box
            if (result1 != DialogResult.Yes) return;
            SaveNudSettings("Hydra");
        }

        private void label30_Resize(object sender, EventArgs e)
        {
            MessageBox.Show("label 30 resized");
        }

        private void label30_SizeChanged(object sender, EventArgs e)
        {
            MessageBox.Show("label 30 size changed");
        }

        private void label30_TextChanged(object sender, EventArgs e)
        {
            MessageBox.Show("label 30 size changed");
        }

        private void tabPage5_Resize(object sender, EventArgs e)
        {
        }

        private void panel1_Click(object sender, EventArgs e)
        {
            SetNudLocations();
        }

        /// <summary>
        /// Only invalidates the control so it repaints; the click and tab-change handlers below
        /// call it for that reason.
        /// </summary>
        public void SetNudLocations()
        {
            this.Invalidate();
        }

        private void tabPage5_Click(object sender, EventArgs e)
        {
            SetNudLocations();
        }

        private void tabControlActionObjectProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetNudLocations();
        }

        /// <summary>
        /// Inserts an M660 head Z-offset line. The head value is everything after the first 'T' in
        /// the menu text, so "M660 T7" gives 7. If there is no 'T', the whole text is used.
        /// </summary>
        private void m660T7ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            var t = tsmi.Text;
            if (t.Length < 5) return;
            var Tindex = t.IndexOf("T");
            Tindex++;
            t = t.Substring(Tindex);
            // The offset is the current absolute Z minus 50. For example, Z 62.5 produces "M660 H7
            // Z12.5 ;Set Head Z offset".
            var offset = CurrentZAbsolutePosition - 50.0f;
            InsertGcodetoRTBEditor("M660 H" + t + " Z" + offset.ToString(CultureInfo.InvariantCulture) + " ;Set Head Z offset");
        }

        private void waterLinePrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReqeustGenerateWaterLineGcode?.Invoke();
        }

        /// <summary>
        /// Remembers the node under the pointer at mouse-down for later drag-and-drop handling; it
        /// is null when the press is not on a node.
        /// </summary>
        private void treeViewActionObjects_MouseDown(object sender, MouseEventArgs e)
        {
            DownDropNode = (ActionObjectTreeNode)((TreeView)treeViewActionObjects).GetNodeAt(e.X, e.Y);
        }
    }
}
