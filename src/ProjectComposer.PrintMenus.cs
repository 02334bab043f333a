/*
 * Menu, button and list handlers for the project composer: they edit G-code in the active editor,
 * convert NC-style G-code, create, copy and duplicate action objects, and generate a layered
 * "zebra" extrusion program. Most handlers act on the tree view's selected node or the visible
 * editor, and many end by requesting a 3D redraw. MakeAutoCalibrationLollipop loads the numeric
 * controls into shared fields and normalizes the subroutine through ConvertNCToNormalGcode. If the
 * round-trip box is ticked, it also builds a reversed copy with makereturnTripGcode. It then calls
 * MakeLayerFromSubroutine once per head per cycle; each call reads and advances the shared layer
 * number, height and temperature, and the finished program is written to a file and loaded into
 * the tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.IO.Ports;
using System.Media;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using System.Xml.Linq;
using Repetrel;
using Repetrel.GcodeClasses;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region stuff for Gcode viewing

        /// <summary>
        /// The three raft handlers differ only in the pair passed to CreateRaft; both arguments are
        /// always equal.
        /// </summary>
        void toolStripMenuItem20_Click(object sender, EventArgs e)
        {
            CreateRaft(150, 150);
        }

        void toolStripMenuItem21_Click(object sender, EventArgs e)
        {
            CreateRaft(175, 175);
        }

        void toolStripMenuItem22_Click(object sender, EventArgs e)
        {
            CreateRaft(200, 200);
        }

        public void convertNCtoGCode()
        {
            // Acts on the selected tree node. Project nodes and nodes without an action object are
            // ignored.
            ActionObjectTreeNode tn = (ActionObjectTreeNode)this.treeViewActionObjects.SelectedNode;
            if (tn.TREENODETYPE == TreeNodeType.Project) return;
            WORKINGACTIONOBJECT = tn.ACTIONOBJECT;
            if (WORKINGACTIONOBJECT == null) return;

            StringBuilder sb = new StringBuilder();
            sb.Append(WORKINGACTIONOBJECT.GcodeEditor.Text);
            // Plain text replacement across the whole editor text. Every "G01" also gains an " E.1
            // " extrusion word, so linear moves come out as extruding moves.
            sb.Replace("G00", "G0"); //get rid of the zero!!
            sb.Replace("G01", "G1 E.1 "); //get rid of the zero!!
            sb.Replace("G02", "G2"); //get rid of the zero!!
            sb.Replace("G03", "G3"); //get rid of the zero!!
            sb.Replace("G04", "G4"); //get rid of the zero!!

            sb.Replace("M03", "M3");//get rid of the zero!!
            sb.Replace("M05", "M5");//get rid of the zero!!

            // The second pass makes X/Y-only lines explicit. GXX remembers the last G word seen,
            // and any later line that starts with X or Y gets it as a prefix. Example: "G0X10"
            // sets GXX to "G0" plus a space, so a following "X20 Y5" becomes "G0 X20 Y5".
            string[] GcodeLines = sb.ToString().Split('\n');
            string GXX = "";
            sb.Clear();
            foreach (string s in GcodeLines)
            {
                s.Trim();
                if (s.StartsWith("G"))
                {
                    GXX = s.Substring(0, 3);
                    // A third character above '9' is a letter, as in "G0X10". The G word is then
                    // only two characters, so it is cut back to "G0" before the separator is
                    // appended.
                    if (GXX[2] > '9') GXX = GXX.Substring(0, 2);
                    sb.Append(s + "\n");
                    GXX += " ";
                }
                else
                {
                    if (s.StartsWith("X") || s.StartsWith("Y"))//if X and Y dump the start of line
                    {
                        sb.Append(GXX);
                    }
                    sb.Append(s + "\n");
                }
            }
            // The file is written only for G-code objects. It goes beside the source as
            // "<name>.NC.Gcode", and the object is repointed to that path before LoadFile, so the
            // reload reads the converted text.
            if (WORKINGACTIONOBJECT.actionType == ActionType.Gcode)
            {
                string fileNameOnly = System.IO.Path.GetFileNameWithoutExtension(WORKINGACTIONOBJECT.fullFileName);
                string folderName = System.IO.Path.GetDirectoryName(WORKINGACTIONOBJECT.fullFileName);
                string newfullFileName = folderName + "\\" + fileNameOnly;
                //add NC in somewhere
                newfullFileName += ".NC.Gcode";
                StreamWriter sw = new StreamWriter(newfullFileName);
                sw.Write(sb.ToString());
                sw.Close();
                WORKINGACTIONOBJECT.fullFileName = newfullFileName; //update the object
                ((GcodeActionObject)WORKINGACTIONOBJECT).LoadFile(WORKINGACTIONOBJECT.fullFileName,false);
                if (RequestControlStatusChange != null) RequestControlStatusChange();

                // File names containing "TOP" in any case are colored red after conversion.
                if (fileNameOnly.ToUpper().Contains("TOP")) WORKINGACTIONOBJECT.COLOR = Color.Red;
            }
            this.RequestRedraw3D();
        }

        private void pRINTSELECTIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reruns the previous job rather than starting from the current selection.
            this.RepeatLastPrintJob();
        }

        private void PrintJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The GUI values are stored into the action object first, so the print job starts with
            // what the user currently sees.
            StoreGUIToActionObject();
            StartPrintJob();
        }

        private void toolStripMenuItemAllDelete_Click(object sender, EventArgs e)
        {
            DeleteAllObjects();
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            // The visible editor is emptied and hidden, then dropped from fctbList before its tree
            // node is deleted. The button enabling, head usage and 3D view are then refreshed to
            // match the smaller project.
            if (getVisibleFCTB() != null)
            {
                getVisibleFCTB().Clear();
                getVisibleFCTB().Visible = false;
            }

            fctbList.Remove(getVisibleFCTB());
            
            RTBRawText.ResetText();
            deleteNode(this.treeViewActionObjects.SelectedNode);
            ConfigureEnableEzPrintButtons();
            UpdateUsedHeadStatus();
            RequestRedraw3D();
        }

        private void openSlic3rMultiPrintEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertHyrelViewToSlic3rMultiMaterialFileSet();
        }

        private void chanePrintHeadToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each head handler inserts one T command with a comment and reanalyzes the G-code, so
            // the head change is reflected at once. The fan handlers below only insert text and do
            // not reanalyze.
            InsertGcodetoRTBEditor("T0 ;Select Head 1 on yoke 1");
            ReAnalyzeGcode();
        }

        private void changeToPrintHead2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("T1 ;Select Head 2 on yoke 1");
            ReAnalyzeGcode();
        }

        private void changeToPrintHead3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("T2 ;Select Head 3 on yoke 1");
            ReAnalyzeGcode();
        }

        private void changeToPrintHead4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("T3 ;Select Head 4 on yoke 1");
            ReAnalyzeGcode();
        }

        #region FanSpedd
        private void toolStripMenuItem25_Click(object sender, EventArgs e)
        {
            // M106 handlers differ only in the S value inserted; S0 is the only one labelled as
            // turning the fan off.
            this.InsertGcodetoRTBEditor("M106 S0;turn off fan");
        }

        private void toolStripMenuItem26_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S25;turn on fan");
        }

        private void toolStripMenuItem27_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S35;turn on fan");
        }

        private void toolStripMenuItem28_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S50;turn on fan");
        }

        private void toolStripMenuItem29_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S65;turn on fan");
        }

        private void toolStripMenuItem30_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S75;turn on fan");
        }

        private void toolStripMenuItem31_Click(object sender, EventArgs e)
        {
            this.InsertGcodetoRTBEditor("M106 S100;turn on fan");
        }


        #endregion
        private void RTB_MouseDown(object sender, MouseEventArgs e)
        {

        }

        #endregion
        private void addStandardShapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilds the submenu from the STL files in the installation's Standard Shapes
            // folder. Each entry opens through the recent-file handler.
            String recipeFilePath = this.InstallationPath + "\\Standard Shapes\\";
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            Utils.RegMemory.PopulateTSMIWithFilesInFolder(tsmi, recipeFilePath, "STL", new EventHandler(OpenRecentFileHandler));
        }

        private void listBoxDrillCenters_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right click that the user confirms goes on to parse the selected drill
            // center.
            if (e.Button != MouseButtons.Right) return;
            DialogResult a = MessageBox.Show("Set current offset to Gcode plus the bias of selected hole xy location?",
                "Gcode will be changed", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (a != DialogResult.Yes) return;
            PointF xyNew = getValueForXY(Convert.ToString(listBoxDrillCenters.SelectedItem));

        }

        public PointF getValueForXY(string LineOfTextToDecipher)
        {
            // Any parse failure leaves the result at (0,0), because xy is assigned only after both
            // numbers convert.
            PointF xy = new PointF(0, 0);
            
            try
            {
                // Convert.ToString of no selection gives an empty string, which takes this early
                // return.
                if (LineOfTextToDecipher.Length < 3) return xy;//this will happen if no item selected
                // Traced for an input such as "X: 1.5, Y: 2.5)". Removing three characters and
                // splitting on the comma gives "1.5" and " Y: 2.5)". The Y part then skips three
                // characters and drops the last one, giving " 2.5". Both numbers are parsed with
                // the current culture.
                LineOfTextToDecipher = LineOfTextToDecipher.Substring(3);
                string[] XY = LineOfTextToDecipher.Split(',');
                string xString = XY[0];
                string yString = XY[1].Substring(3, XY[1].Length - 4);
                float x = Convert.ToSingle(xString);
                float y = Convert.ToSingle(yString);
                xy = new PointF(x, y);
            }
            catch
            {
                //fail silently
            }
            return xy;
        }

        private void listBoxDrillCenters_MouseDown(object sender, MouseEventArgs e)
        {
            // Same right-click confirmation as the click handler. Here the parsed hole position is
            // used to rewrite a G0 line.
            if (e.Button != MouseButtons.Right) return;
            DialogResult a = MessageBox.Show("Set current offset to Gcode plus the bias of selected hole xy location?",
                "Gcode will be changed", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (a != DialogResult.Yes) return;
            PointF xyNew = getValueForXY(Convert.ToString(listBoxDrillCenters.SelectedItem));

            // The new target is the manual-jog offset minus the hole position. Example: jog offset
            // X 100 with a hole at X 30 gives X 70.
            xyNew.X = XoffsetToFromManualJog - xyNew.X;
            xyNew.Y = YoffsetToFromManualJog - xyNew.Y;

            // The editor line is replaced only when a search for "G28" returns a result. The new
            // coordinates use invariant-culture formatting so the decimal point is always '.'.
            if (this.FCTBGCODEEditor.IndexOf("G28", true, -1) != null) //look for simple word home 
            {//if Gcode contains a home command it should be ok to change the values.
                string NewLine = "G0 X" + xyNew.X.ToString(CultureInfo.InvariantCulture) + " Y" + xyNew.Y.ToString(CultureInfo.InvariantCulture);
                this.FCTBGCODEEditor.ReplaceLine(NewLine,FCTBGCODEEditor.row,true);
            }
        }

        private void printFromCursorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject ao = this.GetSelectedActionObject();
            // Prints only the text from the cursor to the end of the file. Fewer than two
            // characters is treated as no cursor position and aborts with a prompt.
            string FromCursor = ao.GcodeEditor.GetSelectedPosToEnd();
            if (FromCursor.Length < 2)
            {
                MessageBox.Show("Please put cursor to where you wish to start printing in file");
                return;
            }
            // GUI settings are saved before the partial job starts, matching
            // PrintJobToolStripMenuItem_Click.
            this.StoreGUIToActionObject();
            StartHyrelPrintJob(FromCursor);
        }

        private void selectFromCursorToEndOfFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor fc = this.getVisibleFCTB();
            fc.SelectionFromCurorToEnd();
        }

        #region String Generators
        /// <summary>
        /// With createNew or no selection, builds a new shell object from the header recipe and GUI
        /// settings. It optionally writes that object to XML at location, opens it into the tree
        /// and records an ADD for undo. Otherwise it rewrites the selected node's object to
        /// location, but only when that node is a Text node.
        /// </summary>
        private void createShellObject(string location, bool createNew, bool write)
        {
            ActionObjectTreeNode TN = (ActionObjectTreeNode)this.treeViewActionObjects.SelectedNode;

            if (createNew || TN == null)
            {
                ShellActionObject td = new ShellActionObject();
                td.PRERECIPEFORGCODE = getRecipe((int)GCodeTemplateType.Header);

                //replace any params with these new gui params
                if (WORKINGACTIONOBJECT != null)
                {
                    if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                    {
                        this.StoreGUIToFontObject(td);
                    }
                }


                //write to file if supplied location
                if (!String.IsNullOrEmpty(location) & write)
                {
                    if (!System.IO.Directory.Exists(location))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(location));
                    }
                    this.StoreGUIToFontObject(td);
                    if (WORKINGACTIONOBJECT != null)
                    {
                        if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                        {
                            td.FONT = WORKINGACTIONOBJECT.FONT;
                        }
                    }
                    ShellActionObject.WriteFileToXML(location, td);
                }
                // The tree is reloaded from location even when write is false, so an existing file
                // at that path is what gets opened.
                this.openHYTEXTandAdd2Treeview(location);
                this.AddActionHistory(UndoRedoType.ADD);
            }
            else
            {
                if (TN.TREENODETYPE == TreeNodeType.Text)
                {
                    // Repointing FULLFILENAME before writing keeps the object tied to the file it
                    // was just saved to.
                    TN.ACTIONOBJECT.FULLFILENAME = location;
                    ShellActionObject.WriteFileToXML(location, (ShellActionObject)TN.ACTIONOBJECT);
                    RequestRedraw3D?.Invoke();
                }
            }
        }
        /// <summary>
        /// Same flow as createShellObject, but it builds and writes an SMSActionObject.
        /// </summary>
        private void createSMSObject(string location, bool createNew, bool write)
        {
            ActionObjectTreeNode TN = (ActionObjectTreeNode)this.treeViewActionObjects.SelectedNode;

            if (createNew || TN == null)
            {
                SMSActionObject td = new SMSActionObject();
                td.PRERECIPEFORGCODE = getRecipe((int)GCodeTemplateType.Header);

                //replace any params with these new gui params
                if (WORKINGACTIONOBJECT != null)
                {
                    if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                    {
                        this.StoreGUIToFontObject(td);
                    }
                }

                //write to file if supplied location
                if (!String.IsNullOrEmpty(location) & write)
                {
                    if (!System.IO.Directory.Exists(location))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(location));
                    }
                    this.StoreGUIToFontObject(td);
                    if (WORKINGACTIONOBJECT != null)
                    {
                        if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                        {
                            td.FONT = WORKINGACTIONOBJECT.FONT;
                        }
                    }
                    SMSActionObject.WriteFileToXML(location, td);
                }
                this.openHYTEXTandAdd2Treeview(location);
                this.AddActionHistory(UndoRedoType.ADD);
            }
            else
            {
                if (TN.TREENODETYPE == TreeNodeType.Text)
                {
                    TN.ACTIONOBJECT.FULLFILENAME = location;
                    SMSActionObject.WriteFileToXML(location, (SMSActionObject)TN.ACTIONOBJECT);
                    RequestRedraw3D?.Invoke();
                }
            }
        }
        /// <summary>
        /// Same flow as createShellObject for FontActionObject. The XML write here is an instance
        /// method on the object rather than a static one.
        /// </summary>
        private void CreateTextObject(string location, bool createNew, bool write)
        {
            ActionObjectTreeNode TN = (ActionObjectTreeNode)this.treeViewActionObjects.SelectedNode;

            if (createNew || TN == null)
            {
                FontActionObject td = new FontActionObject();
                td.PRERECIPEFORGCODE = getRecipe((int)GCodeTemplateType.Header);

                //replace any params with these new gui params
                if (WORKINGACTIONOBJECT != null)
                {
                    if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                    {
                        this.StoreGUIToFontObject(td);
                    }
                }

                //write to file if supplied location
                if (!String.IsNullOrEmpty(location) & write)
                {
                    if (!System.IO.Directory.Exists(location))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(location));
                    }
                    this.StoreGUIToFontObject(td);
                    if (WORKINGACTIONOBJECT != null)
                    {
                        if (WORKINGACTIONOBJECT.actionType == ActionType.Text)
                        {
                            // When the working object is text, its FONT replaces whatever
                            // StoreGUIToFontObject set just above. The order matters: swapping the
                            // two lines would let the GUI value win.
                            td.FONT = WORKINGACTIONOBJECT.FONT;
                        }
                    }
                    td.WriteFileToXML(location);
                }
                this.openHYTEXTandAdd2Treeview(location);
                this.AddActionHistory(UndoRedoType.ADD);
            }
            else
            {
                if (TN.TREENODETYPE == TreeNodeType.Text)
                {
                    TN.ACTIONOBJECT.FULLFILENAME = location;
                    ((FontActionObject)TN.ACTIONOBJECT).WriteFileToXML(location);
                    RequestRedraw3D?.Invoke();
                }
            }
        }

        #endregion
        #region Head Indexed objects
        public void makeNewGcodeFromRecipe(string receipeName)
        {
            StringBuilder sb = new StringBuilder();
            // Recipes are looked up by name under the installation's recipes folder. A missing
            // file only shows a message and creates nothing.
            String location = this.InstallationPath + "\\recipes\\" + receipeName;//expanded
            if (!File.Exists(location))
            {
                MessageBox.Show("Invalid Recipe name, file does not exist " + location);
            }
            else
            {
                // The output begins with two comment lines naming the recipe path, followed by the
                // recipe text unchanged.
                sb.Append(";New Gcode from RecipeName\n");
                sb.Append(";" + location + "\n;\n");
                System.IO.StreamReader sr = new System.IO.StreamReader(location);
                sb.Append(sr.ReadToEnd());
                sr.Close();

                string TargetName = "New";

                SaveFileDialog sfd = new SaveFileDialog();
                // The save dialog opens in the last G-code folder if it still exists, with "New"
                // as the default name. Cancelling returns before anything is written or opened.
                string startupDir = Utils.RegMemory.GetLastdirectoryUsed("GCODE");
                if (Directory.Exists(startupDir)) sfd.InitialDirectory = startupDir;
                sfd.Filter = "Gcode files (*.GCODE)|*.gcode|All files (*.*)|*.*";
                if (TargetName != null)
                {
                    sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(TargetName);
                }
                if (sfd.ShowDialog() != DialogResult.OK) return;

                StreamWriter s = new StreamWriter(sfd.FileName);
                s.Write(sb.ToString());
                s.Close();

               // The saved file is opened into the tree with the three numeric arguments all 0.
               this.openGCodeandAdd2Treeview(sfd.FileName, 0, 0, 0);
            }
        }

        #region Zebra Printing ui extras
        private void ButtonCreateZebraPrint_Click(object sender, EventArgs e)
        {
               MakeAutoCalibrationLollipop();
        }


        /// <summary>
        /// converts the formatting of gcode files made to have single command per line into Repitrel style
        /// no sanity checks are done for paritial lines this will have arguments with G or M commands fail
        /// </summary>
        public string ConvertNCToNormalGcode(string NCGcode)
        {
            // Each line is parsed and rebuilt by GCodeShort. AppendLine ends the output lines with
            // Environment.NewLine, while the input is split on '\n' only.
            StringBuilder sb = new StringBuilder();
            string[] lines = NCGcode.Split('\n');
            foreach (string line in lines)
            {
                GCodeShort gs = new GCodeShort(line);
                gs.parse(PARSE_MODE.GCODE);

                // Command codes below 50 get a default E of .1 when they have none. In
                // makereturnTripGcode's switch, 1–3 are G1/G2/G3 and 50 is a rapid move, so rapid
                // moves never gain an E word.
                if (gs.compressedCommand < 50)
                {
                    if (!gs.hasE)
                    {
                        gs.e = .1f;
                    }
                }
                sb.AppendLine(gs.ToString());
            }
            return sb.ToString();
        }

        public void MakeAutoCalibrationLollipop()
        {

            // One layer count per head T0–T4. Each count sets how many consecutive layers that
            // head prints in each cycle.
            int headZeroAlignmentLayerCount = (int)this.NudZebraHead1LayersPerCycl.Value;
            int headOneAlignmentLayerCount = (int)this.NudZebraHead2LayersPerCycl.Value;
            int headTwoAlignmentLayerCount = (int)this.NudZebraHead3LayersPerCycl.Value;
            int headThreeAlignmentLayerCount = (int)this.NudZebraHead4LayersPerCycl.Value;
            int headFourAlignmentLayerCount = (int)this.NudZebraHead5LayersPerCycl.Value;

            // These fields are the shared state that MakeLayerFromSubroutine reads and advances.
            // They must be reset here before any layer is generated, or a second run would
            // continue from the previous run's layer number, height and temperature.
            LayerNumber = 0;
            this.headIndex = 0;
            Cyclecounter = 0;
            numberOFCycles = (int)NudZebraCycleRepeatTimes.Value;
            DesiredLayerheight = (float)NudZebraCycleLayerZ.Value;
            LineStartX = (float)NudZebraAutoLeadINStartX.Value;
            LineStartY = (float)NudZebraAutoLeadINStartY.Value;
            ZebraZStart = (float)NudZebraZStart.Value;
            ZebraZEnd = (float)NudZebraZEnd.Value;
            // The user's zebra code is normalized first, and the reversed return trip is built
            // from this normalized text.
            SubroutineForExtrusion = ConvertNCToNormalGcode(this.rtbZebraCode.Text);
            currentLayerHeight = ZebraZStart;
            ActualLayerHeight = DesiredLayerheight;

            if (cbZebraRoundTripGcode.Checked)
            {
                makereturnTripGcode(SubroutineForExtrusion);
            }

            StringBuilder zebra = new StringBuilder();

            // The header is added only when its recipe path is set and the file exists; otherwise
            // the program starts directly with the first layer.
            if (ZebraHeaderRecipeFilePath != null)//Header
            {
                if (File.Exists(ZebraHeaderRecipeFilePath))
                {
                    zebra.Append(";Start of Auto Generater Gcode \n");
                    zebra.Append(";File Name\n");
                    zebra.Append(";Zebra Extrusion auto created code\n");
                    zebra.Append(";RecipeName\n");
                    zebra.Append(";" + ZebraHeaderRecipeFilePath + "\n;\n");
                    System.IO.StreamReader sr = new System.IO.StreamReader(ZebraHeaderRecipeFilePath);
                    zebra.Append(sr.ReadToEnd());
                    sr.Close();
                }
            }

            int headIndex = 10 + (int)NudHeadIndex.Value;
            CurrentZebraTemperature = (float)NudZebraStartTemp.Value;//set for start of print

            // Heights run from ZebraZStart by ActualLayerHeight and stop past ZebraZEnd. Example:
            // start 0.2, step 0.3, end 1.0, one layer per head, no round trip. T0 prints at 0.2,
            // T1 at 0.5 and T2 at 0.8. Then 1.1 exceeds 1.0, so T3, T4 and every later cycle emit
            // nothing.
            for (int Cyclecounter = 0; Cyclecounter < numberOFCycles; Cyclecounter++)
            {
                MakeLayerFromSubroutine(zebra, headZeroAlignmentLayerCount, "T0", SubroutineForExtrusion);
                MakeLayerFromSubroutine(zebra, headOneAlignmentLayerCount, "T1", SubroutineForExtrusion);
                MakeLayerFromSubroutine(zebra, headTwoAlignmentLayerCount, "T2", SubroutineForExtrusion);
                MakeLayerFromSubroutine(zebra, headThreeAlignmentLayerCount, "T3", SubroutineForExtrusion);
                MakeLayerFromSubroutine(zebra, headFourAlignmentLayerCount, "T4", SubroutineForExtrusion);
            }

            if (ZebraFooterRecipeFilePath != null)//Footer
            {
                if (File.Exists(ZebraFooterRecipeFilePath))
                {

                    zebra.Append(";RecipeName\n");
                    zebra.Append(";" + ZebraFooterRecipeFilePath + "\n;\n");
                    System.IO.StreamReader sr = new System.IO.StreamReader(ZebraFooterRecipeFilePath);
                    zebra.Append(sr.ReadToEnd());
                    sr.Close();
                }
            }

            // The motor-off and program-end lines are appended whether or not a footer recipe
            // exists.
            zebra.Append("M5 T10 ;TurnMotorOff all motors\n");
            zebra.Append("M30 ;end of program;---\n");
            
            //write the final as a known product
            try
            {                    
                if (!System.IO.Directory.Exists(this.InstallationPath + "\\Standard Shapes\\"))
                {
                    System.IO.Directory.CreateDirectory(this.InstallationPath + "\\Standard Shapes\\");
                }

                //delete the object in the tree with the same name if needed.
                foreach (ActionObjectTreeNode tn in this.treeViewActionObjects.Nodes[0].Nodes)
                {
                    if (tn.fileName == this.InstallationPath + "\\Standard Shapes\\ZebraExtrusion.gcode")
                    {
                        this.treeViewActionObjects.SelectedNode = tn;
                        deleteNode(this.treeViewActionObjects.SelectedNode);
                        break;
                    }
                }



                StreamWriter s;
                // The output always goes to the same fixed file under Standard Shapes, overwriting
                // the previous run.
                s = new StreamWriter(this.InstallationPath + "\\Standard Shapes\\ZebraExtrusion.gcode");
                s.Write(zebra.ToString());
                s.Close();
                openGCodeandAdd2Treeview(this.InstallationPath + "\\Standard Shapes\\ZebraExtrusion.gcode", 0, 0, 0);

            }
            catch (Exception err)
            {
                // Any failure while creating the folder, writing or opening is shown as the full
                // exception text. The redraw request below still runs.
                MessageBox.Show(err.ToString());
            }
            RequestRedraw3D?.Invoke();
        }

        public void makereturnTripGcode(string originalGcode)
        {

            //parse the g code into positions
            string[] GcodeLines = originalGcode.Split('\n');
            // First pass: keeps every line with a command code of 50 or less that is not a
            // comment. It records each line's absolute X/Y, carrying the last known value forward
            // when an axis is missing; both start at 0.
            List<GCodePosition> GcodePositions = new List<GCodePosition>();

            float lastX = 0;
            float lastY = 0;
            foreach (string line in GcodeLines)
            {
                GCodeShort gs = new GCodeShort(line);
                gs.parse(PARSE_MODE.GCODE);
                if (gs.compressedCommand > 50)
                {
                    continue;
                }

                if (gs.IsCommentLine)
                {
                    continue;
                }

                GCodePosition GP = new GCodePosition();
                GP.GS = gs;
                if (gs.hasX) lastX = gs.x;
                if (gs.hasY) lastY = gs.y;

                GP.X = lastX;
                GP.Y = lastY;
                GcodePositions.Add(GP);
            }
            StringBuilder sb = new StringBuilder();

            bool first = true;
            GCodePosition GPl = null;
            lastX = 0;
            lastY = 0;
            // Second pass, walked backwards. The first emitted line is a G0 to the last original
            // position. Each earlier point is then reached using the command of GPl, the later
            // original line, because that line's motion is what ran between the two points.
            // Example with G1 lines to (0,0), (10,0), (10,5): the output is "G0 X10 Y5", then "G1
            // Y0 E0.1", then "G1 X0 E0.1".
            for (int i = GcodePositions.Count - 1; i >= 0; i--)
            {
                GCodePosition GP = GcodePositions[i];
                if (first)
                {
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "G0 X{0} Y{1}", GP.X, GP.Y));
                    first = false;
                }
                else
                {
                    float i_value = 0;
                    float j_value = 0;
                    float center_X = 0;
                    float center_Y = 0;

                    // Arc directions swap because the path runs backwards. Commands other than 1,
                    // 2, 3 and 50 emit no line for that step, but the position is still tracked.
                    // An axis is written only when it differs from the previous emitted position,
                    // and every G1/G2/G3 gets E 0.1.
                    switch (GPl.GS.compressedCommand)
                    {
                        case 2://clockwise arc
                            sb.Append("G3");
                            if (lastX != GP.X) sb.Append(string.Format(CultureInfo.InvariantCulture, " X{0}", GP.X));
                            if (lastY != GP.Y) sb.Append(string.Format(CultureInfo.InvariantCulture, " Y{0}", GP.Y));
                            if (GPl.GS.hasI)
                                i_value = GPl.GS.i;
                            if (GPl.GS.hasJ)
                                j_value = GPl.GS.j;
                            // The arc centre is GP plus GPl's I,J offsets. The new I,J, GP minus
                            // (GPl - I,J), measure it from the new start GPl. E.g. GP (0,0) to GPl
                            // (10,0) with I5 J0 has centre (5,0), so the reversed arc starting at
                            // (10,0) gets I-5 J0 and ends at X0.
                            center_X = GPl.X - i_value;
                            center_Y = GPl.Y - j_value;
                            i_value = GP.X - center_X;
                            j_value = GP.Y - center_Y;
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " I{0}", i_value));
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " J{0}", j_value));
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " E{0}", .1 ));
                            sb.AppendLine();
                            break;
                        case 3://counter clockwise arc
                            sb.Append("G2");
                            if (lastX != GP.X) sb.Append(string.Format(CultureInfo.InvariantCulture, " X{0}", GP.X));
                            if (lastY != GP.Y) sb.Append(string.Format(CultureInfo.InvariantCulture, " Y{0}", GP.Y));
                            if (GPl.GS.hasI)
                                i_value = GPl.GS.i;
                            if (GPl.GS.hasJ)
                                j_value = GPl.GS.j;
                            // Same centre recalculation as the clockwise case, with G2 emitted
                            // instead of G3.
                            center_X = GPl.X - i_value;
                            center_Y = GPl.Y - j_value;
                            i_value = GP.X - center_X;
                            j_value = GP.Y - center_Y;
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " I{0}", i_value));
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " J{0}", j_value));
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " E{0}", .1));
                            sb.AppendLine();
                            break;
                        case 50://rapid move
                            sb.Append("G0");
                            if (lastX != GP.X) sb.Append(string.Format(CultureInfo.InvariantCulture, " X{0}", GP.X));
                            if (lastY != GP.Y) sb.Append(string.Format(CultureInfo.InvariantCulture, " Y{0}", GP.Y));
                            sb.AppendLine();
                            break;
                        case 1://move
                            sb.Append("G1");
                            if (lastX != GP.X) sb.Append(string.Format(CultureInfo.InvariantCulture, " X{0}", GP.X));
                            if (lastY != GP.Y) sb.Append(string.Format(CultureInfo.InvariantCulture, " Y{0}", GP.Y));
                            sb.Append(string.Format(CultureInfo.InvariantCulture, " E{0}", .1));
                            sb.AppendLine();
                            break;
                    }
                }
                //for next 
                GPl = GP;
                lastX = GP.X;
                lastY = GP.Y;
            }
            // The result is kept in a field for MakeLayerFromSubroutine's return-trip layers, not
            // returned.
            SubroutineInReverseForExtrusionReturnTrip = sb.ToString();
        }


        /// <summary>
        /// Appends up to numberofLayers layers for one head to sb. It reads and advances the shared
        /// currentLayerHeight, LayerNumber and CurrentZebraTemperature, so successive calls
        /// continue where the last one stopped. With round trip on, each iteration emits a forward
        /// and a reverse layer and uses two layer heights.
        /// </summary>
        public void MakeLayerFromSubroutine(
            StringBuilder sb,
            int numberofLayers,
            string HeadString,
            string SubroutineString)
        {
            for (int layer = 0; layer < numberofLayers; layer++)
            {
                // Once the height passes ZebraZEnd the whole call ends. Any remaining layers for
                // this head are skipped.
                if (currentLayerHeight > ZebraZEnd) return;

                sb.Append(";announce new layer <" + LayerNumber.ToString() + ">\n");
                // The head select command is written only on the first layer of each call, so the
                // head changes once per block of layers.
                if (layer == 0)
                {
                    sb.Append("\n" + HeadString + " \n");
                }
                sb.Append(";---\n");

                //advance to next layer 
                sb.Append("M756 " + currentLayerHeight.ToString(CultureInfo.InvariantCulture) + "\n");
                sb.Append("M790 ;execute any new layer actions\n");
                // The start temperature (when nonzero) and the lead-in move are emitted only on
                // the very first layer of the program. The lead-in writes only the nonzero axes,
                // and is skipped when both are 0.
                if (LayerNumber == 0)
                {
                    if (CurrentZebraTemperature != 0)
                    {
                        sb.Append("M104 S" + CurrentZebraTemperature.ToString(CultureInfo.InvariantCulture) + ";adjust temperature incrementally\n");
                    }

                    if (LineStartX != 0 || LineStartY != 0)
                    {
                        sb.Append("G1");
                        if (LineStartX != 0) sb.Append(string.Format(CultureInfo.InvariantCulture, " X{0}", LineStartX));
                        if (LineStartY != 0) sb.Append(string.Format(CultureInfo.InvariantCulture, " Y{0}", LineStartY));
                        sb.Append(" E0.1 \n");
                    }
                }

                //change temperature for next layers
                if (NudZebraDeltaTemp.Value != 0 && LayerNumber != 0)
                {
                    CurrentZebraTemperature += (float)NudZebraDeltaTemp.Value;
                    sb.Append("M104 S" + CurrentZebraTemperature.ToString(CultureInfo.InvariantCulture) + ";adjust temperature incrementally\n");
                }

                sb.Append("\nG1 Z" + currentLayerHeight.ToString(CultureInfo.InvariantCulture) + " F250.000 ; move to next layer (" + LayerNumber.ToString() + ")\n");
                sb.Append(";---\n");

                //functional extrusion
                sb.Append("\n" + SubroutineString + "\n");

                if (cbZebraRoundTripGcode.Checked)
                {
                    // The return trip takes its own height and layer number. It stops early if
                    // that extra height passes ZebraZEnd.
                    currentLayerHeight += ActualLayerHeight;
                    if (currentLayerHeight > ZebraZEnd) return;

                    LayerNumber++;
                    sb.AppendLine(";Return trip now");
                    //return 
                    sb.Append(";announce new layer <" + LayerNumber.ToString() + ">\n; ---\n");


                    sb.Append("M756 " + currentLayerHeight.ToString(CultureInfo.InvariantCulture) + "\n");
                    sb.Append("M790 ;execute any new layer actions\n");

                    if (NudZebraDeltaTemp.Value != 0)
                    {
                        CurrentZebraTemperature += (float)NudZebraDeltaTemp.Value;
                        sb.Append("M104 S" + CurrentZebraTemperature.ToString(CultureInfo.InvariantCulture) + ";adjust temperature incrementally\n");
                    }


                    sb.Append("\nG1 Z" + currentLayerHeight.ToString(CultureInfo.InvariantCulture) + " F250.000 ; move to next layer (" + LayerNumber.ToString() + ")\n");
                    sb.Append(";---\n");
                    //functional extrusion
                    sb.Append(SubroutineInReverseForExtrusionReturnTrip + "\n");
                }

                // Advance the shared state for the next layer or the next call.
                currentLayerHeight += ActualLayerHeight;
                LayerNumber++;
            }
        }

        #endregion

        #region Auto generate Gcode from head material positions and parameters
        private void lOLLIPOPAutoGenerateGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeAutoCalibrationLollipop();
        }
        #endregion
        #endregion



        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Remembers the node whose properties are being shown, then switches to the property
            // tab.
            LastNodeSelected = (ActionObjectTreeNode)this.treeViewActionObjects.SelectedNode;
            tabControlActionObjectProperties.SelectedTab = this.TPObjectProperty;
        }

        void openDuplicate(object sender , EventArgs e)
        {//not correct to copy objects but allows easy testing.
            ActionObject ac = GetSelectedActionObject();
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            // The clicked menu item's text is the number of copies. Text that is not a number
            // makes Convert.ToInt16 throw.
            short newItemCount = Convert.ToInt16(tsmi.Text);//use the text to convert as int16
            // One automatic X/Y position is expected per copy. The loop indexes this list by copy
            // number.
            List<Point3D> autoOffsets = GetAutmaticPosition(ac, newItemCount);
            for (int index = 0; index < newItemCount; index++)
            {
                // Each copy is cloned from the previous copy, not from the original. It is added
                // to the tree and then given its computed X/Y, while Z stays that of the source.
                ActionObject acNew = ac.Clone();
                openFromActionObject(acNew);
                acNew.xOffset = autoOffsets[index].X;
                acNew.yOffset = autoOffsets[index].Y;
                acNew.zOffset = ac.zOffset;
                ac = acNew;
            }
        }

        private void copyToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            // Only records the selected object for a later paste; nothing is duplicated here.
            this.actionObjectForCopy = this.GetSelectedActionObject();
        }


        public void openFromActionObject(ActionObject actionObject)
        {
            if (actionObject == null) return;

            // Objects are always added under the first root node.
            TreeNodeCollection tnc = this.treeViewActionObjects.Nodes[0].Nodes;

            // Dispatches on the object's type to the matching add-to-tree method. DXFPath,
            // DrillGroup, Group, Project and any other type are ignored.
            switch (actionObject.actionType)
            {
                case ActionType.Gcode:
                    this.openGCodeandAdd2Treeview(actionObject as GcodeActionObject, tnc);
                    break;
                case ActionType.Pcode:
                    this.openPCodeandAdd2Treeview(actionObject as PcodeActionObject, tnc);
                    break;
                case ActionType.STLFile:
                    this.openSTLandAdd2Treeview(actionObject as STLActionObject, tnc);
                    break;
                case ActionType.STEPFIle:
                    this.openSTEPandAdd2Treeview(actionObject as StepActionObject, tnc);
                    break;
                case ActionType.Text:
                    this.openHYTEXTandAdd2Treeview(actionObject as FontActionObject, tnc);
                    break;
                case ActionType.DXFFile:
                    this.openDXFandAdd2TreeView(actionObject as DXFActionObject, tnc);
                    break;
                case ActionType.SVG:
                    this.openSVGandAdd2Treeview(actionObject as SvgActionObject, tnc);
                    break;
                case ActionType.Gerber:
                    this.openGBRandAdd2Treeview(actionObject as GerberActionObject, tnc);
                    break;
                case ActionType.DrillFile:
                    this.openDRLandAdd2Treeview(actionObject as DrillActionObject, tnc);
                    break;
                case ActionType.HyBitmap:
                    this.openHyBMPandAdd2Treeview(actionObject as HyBitmapActionObject, tnc);
                    break;
                case ActionType.DXFPath:
                    break;
                case ActionType.DrillGroup:
                    break;
                case ActionType.Group:
                    break;
                case ActionType.Project:
                    break;
                default:
                    break;
            }
        }
    }
}
