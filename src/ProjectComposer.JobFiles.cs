/*
 * Writes G-code job files by combining the project's action objects, generates rectangular pocket
 * toolpaths and fixture drill points, and keeps a running G-code position and bounding box for the
 * 3D preview. It also fills the pick-and-place and drill grids from imported board files and from
 * stored part data. Most menu and button handlers here only forward to these methods.
 * DrawLineForGCodeMove and addMoveToList share the LastGcodeX/Y/Z position and the X/Y/Z min and
 * max limits, so each new segment starts where the previous one ended and the limits only ever
 * widen. The DipTrace import must build the PCB data table before
 * CreateFeederDataTableFromPCBGridViewData can group its rows into feeders, and stored part files
 * are checked element by element before they are deserialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime;
using Microsoft.Win32;

using OpenTK.Graphics.OpenGL;
using OpenTK;
using OpenTK.Graphics;
using System.Media;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml;
using Repetrel;

using System.Drawing.Printing;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl

    {
        /// <summary>
        /// Appends drill points around the perimeter of the rectangle from Origin to LimitXY. It
        /// walks toward greater X, then greater Y, then back in X and back in Y, so each corner is
        /// added once. Points are added to FixtureDrillPoints without clearing it first.
        /// </summary>
        public void CreateDrillPointsfromRectangle(PointF Origin, PointF LimitXY)
        {
            int X, Y;
            float deltaX = (float)NudHoleSpaceX.Value;
            // The requested spacing is truncated to a whole number of steps. The spacing is then
            // stretched so that the steps span the side exactly. For example, a side 10 long with
            // spacing 3 gives 3 steps of 3.333.
            int XSteps = (int)(Math.Abs(Origin.X - LimitXY.X) / deltaX);
            deltaX = Math.Abs(Origin.X - LimitXY.X) / XSteps;
            float deltaY = (float)NudHoleSpaceY.Value;  
            int YSteps = (int)(Math.Abs(Origin.Y - LimitXY.Y) / deltaY);
            deltaY = Math.Abs(Origin.Y - LimitXY.Y) / YSteps;


            // Worked example: Origin (0,0), LimitXY (10,5) and spacing 3 in both axes give XSteps
            // 3 and YSteps 1. That yields 8 points: (0,0), (3.33,0), (6.67,0), (10,0), (10,5),
            // (6.67,5), (3.33,5) and (0,5).
            float xloc = Origin.X;
            float yloc = Origin.Y;

            // drill from yhe origin to (Limt.X,Origin.Y)
            for (X = 0; X < XSteps; X++)
            {
                // Each loop adds the current point before it steps, so the last point of a side is
                // added as the first point of the next side.
                FixtureDrillPoints.Add(new PointF(xloc, yloc));
                xloc += deltaX;
            }
            //drill from (Limt.X,Origin.Y) to (Limit.X,Limt.Y)
            for (Y = 0; Y < YSteps; Y++)
            {
                FixtureDrillPoints.Add(new PointF(xloc, yloc));
                yloc += deltaY;
            }
            // drill from (Limt.X,Limt.Y) to (Origin.X,Limt.Y)
            for (X = 0; X < XSteps; X++)
            {
                FixtureDrillPoints.Add(new PointF(xloc, yloc));
                xloc -= deltaX;
            }
            // also drill from (Origin.X,Limt.Y) to (Origin.X,Origin.Y)
            for (Y = 0; Y < YSteps; Y++)
            {
                FixtureDrillPoints.Add(new PointF(xloc, yloc));
                yloc -= deltaY;
            }
        }



        private void pickAndPlaceGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openPickPlaceandAdd2Treeview();
        }

        //get the recipe string from the setting file
        public static string getRecipe(int index)
        {

            // Recipes are kept as one settings string with one entry per line. The index selects a
            // line, counted from zero.
            string[] ArrayRecipe = Repetrel.Properties.Settings.Default.DefaultStlSlicerRecipes.Split('\n');
            // An index past the last line returns an empty string instead of throwing.
            if ((ArrayRecipe.Length - 1) < index)
            {
                return ""; //The index is larger than the number of recipe inthe setting file
            }
            else
            {
                return ArrayRecipe[index]; // return the recipe string from the settings.
            }
        }





        private void button14_Click(object sender, EventArgs e)
        {
            CreateFixtureAnchorDrillFile();
        }

        private void createGcodeForJobToolStripMenuItem_Click(object sender, EventArgs e)
        {

            CreateGcodeJobFile();

        }

        private void slicePrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Set only when slicing starts; the value 20 is then used by other parts of the code.
            if (SliceandgenerateGcode(true))
                PrintAfterSlice = 20;
        }

        private void createGcodeFromSelectedObjectForJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes only the selected action object, not the whole tree, into the fixed job file.
            CreateGcodeJobFile(true);
        }

        /// <summary>
        /// Both branches always write to the same fixed file in the PrintHistory folder of
        /// Constants, replacing the last job.
        /// </summary>
        public void CreateGcodeJobFile(bool OnlyObject=false)
        {
            // The job file path is fixed, and its folder is created on demand so that the writer
            // below can open the file.
            string GcodeFileAddress = Path.Combine(Utils.Constants.PRINT_PATH_HISTORY, "CurrentZalnotraJobGcodeJobFile.Gcode");
            if (!Directory.Exists(Utils.Constants.PRINT_PATH_HISTORY))
            {
                Directory.CreateDirectory(Utils.Constants.PRINT_PATH_HISTORY);

            }
            // This call picks the string overload, which writes every object in the tree into the
            // same fixed file.
            if (!OnlyObject)
            CreateGcodeJobFile(GcodeFileAddress);
            else
            {
                    ActionObject obj = GetSelectedActionObject();
                    // With nothing selected the last job file is left as it is.
                    if (obj == null) return;

                    // Opening the writer creates the file or truncates the previous job. This
                    // happens only after a selected object has been found.
                    StreamWriter GcodeWriter = new StreamWriter(GcodeFileAddress);

                    obj.WriteGcodeFromGcodeEditor(GcodeWriter);

               

                // The selected-object branch ends with the same laser-off and end-of-program lines
                // as the full job, so both files finish the same way.
                GcodeWriter.Write("M106 T10 S0 P0 W0; turn off the laser\n\n"); // close Gcode file with this
                GcodeWriter.Write("M30 ;End of Print Job\n\n"); // close Gcode file with this
                GcodeWriter.Close();

            }

        }

        /// <summary>
        /// This function will create an Gcode file that performs multiple task.
        /// It will heat up the extruders, it will switch between extruders if 
        /// designated. It will collect all the action objects and combine these
        /// into one Gcode file that is the print file.
        /// </summary>
        /// <param name="GCodePrintFileName">the file that will be saved and loaded to the controller. eg. TestPrint.Gcode</param>
        public void CreateGcodeJobFile(string GCodePrintFileName)
        {
            // The file at the given path is created or overwritten. The laser-off and M30 lines
            // are always written after all objects, so the program ends with the laser off.
            StreamWriter GcodeWriter = new StreamWriter(GCodePrintFileName);

            // step 1,
            // for each objectnode in the treeview create a print statement from addgcode ( string settings) and include the contents of the editor  
            WriteAllObjectsGcodeToPrintFile(GcodeWriter); // the file is a class variable GcodeWriter
            // close the Gcode file
            GcodeWriter.Write("M106 T10 S0 P0 W0; turn off the laser\n\n"); // close Gcode file with this

            GcodeWriter.Write("M30 ;End of Print Job\n\n"); // close Gcode file with this
            GcodeWriter.Close();
        }


        private void exportJobGcodeToUSBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportJobGcodeToUSB();
        }

        public void exportJobGcodeToUSB()
        {
            // An empty job name means no job is open, and nothing is exported.
            if (CurrentJobName == "")
            {
                System.Windows.Forms.MessageBox.Show("No Valid JOB open, Please open or \'Save As\' new job");
                return;
            }
            SaveFileDialog SFD = new SaveFileDialog();

            // The save dialog starts at the first removable drive found and suggests the job name
            // with a .gcode extension.
            SFD.InitialDirectory = LocateFirstJumpDrive();

            SFD.FileName = CurrentJobName + ".gcode";

            DialogResult dr = SFD.ShowDialog();

            // Cancelling the dialog writes nothing. On OK, the full job is written to the chosen
            // path instead of the fixed history file.
            if (dr == DialogResult.OK)
            {
                CreateGcodeJobFile(SFD.FileName);
            }

        }




        private void ButtonSliceAndPrintFaster_Click(object sender, EventArgs e)
        {

            string extruderStatus = TurnOnAllExtruderHeaters();
            // Only the eight status strings listed below let the method go on. Any other value
            // shows the message and returns before anything is sliced or printed.
            switch (extruderStatus)
            {
                case "11":
                    break;
                case "12":
                    break;
                case "13":
                    break;
                case "14":
                    break;
                case "21":
                    break;
                case "22":
                    break;
                case "23":
                    break;
                case "24":
                    break;
              
                default:
                    System.Windows.Forms.MessageBox.Show("No Valid extruder found, press Reset or Load Head");
                    return;
                
            }
            // This runs only when the project node holds exactly one object, its node 0.
            if (treeViewActionObjects.Nodes[0].Nodes.Count == 1)
            {
                // An STL object is sliced first, with printing requested after the slice. A G-code
                // object has the GUI values stored into it and is printed at once. Other object
                // types do nothing.
                if (((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]).ACTIONOBJECT.actionType == ActionType.STLFile)
                {
                    if (SliceandgenerateGcode(true))
                        PrintAfterSlice = 20;
                }
                else if (((ActionObjectTreeNode)treeViewActionObjects.Nodes[0].Nodes[0]).ACTIONOBJECT.actionType == ActionType.Gcode)
                {

                    StoreGUIToActionObject();
                    StartPrintJob();
                }
            }
        }

        private void buttonRepeateLastPrint_Click(object sender, EventArgs e)
        {
            RepeatLastPrintJob();
        }

        /// <summary>
        /// This function use the last XYZ's recorded  and draws a line to the new line
        /// then it updates the XYZ's once again to the new ones.
        /// </summary>
        /// <param name="Xend"></param>
        /// <param name="Yend"></param>
        /// <param name="Zend"></param>
        public void DrawLineForGCodeMove(float Xend, float Yend, float Zend)
        {
            // Draws in the colour most recently given to SetGLMaterialColor.
            DrawLineForGCodeMove(Xend, Yend, Zend, LastColorSet);

        }

        /// <summary>
        /// This function use the last XYZ's recorded  and draws a line to the new line
        /// then it updates the XYZ's once again to the new ones.
        /// </summary>
        /// <param name="Xend"></param>
        /// <param name="Yend"></param>
        /// <param name="Zend"></param>
        public void DrawLineForGCodeMove(float Xend, float Yend, float Zend,Color LineColor)
        {
            
            // Each call sends two vertices: the previous end point, then the new one. Consecutive
            // calls therefore give connected segments inside the caller's drawing block.
            GL.Vertex3(LastGcodeX, LastGcodeY, LastGcodeZ);
            LastGcodeX = Xend;
            LastGcodeY = Yend;
            LastGcodeZ = Zend;
            GL.Vertex3(LastGcodeX, LastGcodeY, LastGcodeZ);

            // The limits are only widened, never reset here, so they hold the extent of every move
            // since the caller last set them.
            if (LastGcodeX > XmaxLimit) XmaxLimit = LastGcodeX;
            if (LastGcodeX < XminLimit) XminLimit = LastGcodeX;

            if (LastGcodeY > YmaxLimit) YmaxLimit = LastGcodeY;
            if (LastGcodeY < YminLimit) YminLimit = LastGcodeY;

            if (LastGcodeZ > ZmaxLimit) ZmaxLimit = LastGcodeZ;
            if (LastGcodeZ < ZminLimit) ZminLimit = LastGcodeZ;



        }




        /// <summary>
        /// Instead of drawing the lines for the GcodePainting we will save
        /// the data to the ScaffoldPreviewObject for a permanent record which
        /// faster drawing at new perspectives or instantiations.
        /// </summary>
        /// <param name="Xend"></param>
        /// <param name="Yend"></param>
        /// <param name="Zend"></param>
        public void addMoveToList(float Xend, float Yend, float Zend)
        {
            // Records the move as data instead of drawing it, so the preview can be redrawn from
            // ScaffoldPreviewObject.Moves3D without parsing the G-code again.
            BeginEndMove3D newMove = new BeginEndMove3D();
            // The start point must be taken from the last position before it is overwritten below.
            // Otherwise every move would begin at its own end.
            Point3D Start = new Point3D(LastGcodeX, LastGcodeY, LastGcodeZ);


            Point3D End = new Point3D(Xend, Yend, Zend);

            LastGcodeX = Xend;
            LastGcodeY = Yend;
            LastGcodeZ = Zend;

            newMove.start = Start;
            newMove.end = End;
            ScaffoldPreviewObject.Moves3D.Add(newMove);


            // The bounding limits are widened in the same way as when drawing, so both paths give
            // the same extent.
            if (LastGcodeX > XmaxLimit) XmaxLimit = LastGcodeX;
            if (LastGcodeX < XminLimit) XminLimit = LastGcodeX;

            if (LastGcodeY > YmaxLimit) YmaxLimit = LastGcodeY;
            if (LastGcodeY < YminLimit) YminLimit = LastGcodeY;

            if (LastGcodeZ > ZmaxLimit) ZmaxLimit = LastGcodeZ;
            if (LastGcodeZ < ZminLimit) ZminLimit = LastGcodeZ;



        }

        public void SetGLMaterialColor(Color DesiredColor, bool shine)
        {
            // define the current RGB colors
            LastColorSet = DesiredColor;
            // The requested colour is remembered in LastColorSet for DrawLineForGCodeMove and used
            // for both ambient and diffuse on front and back faces.
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
            // A fixed grey emission, white specular and high shininess are set first. The emission
            // is then replaced below depending on shine.
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4((byte)100, (byte)100, (byte)100, (byte)100));
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { 1, 1, 1, 1 });
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, new float[] { 100, 100, 100, 100 });

            // When shine is set, the surface emits its own colour so it looks lit regardless of
            // lights. Otherwise a near-black emission is used.
            if (shine)
            {
                GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(DesiredColor.R, DesiredColor.G, DesiredColor.B, DesiredColor.A));
            }
            else { GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4((byte)10, (byte)10, (byte)10, (byte)255)); }

        }



        public void AutoGeneratePocketGCode()
        {


            // Reads every pocket parameter from the panel controls and passes them to the worker
            // overload.
            float XCenter = (float)NUDPocketCenterX.Value;
            float YCenter = (float)NUDPocketCenterY.Value;

            float PocketWidthX = (float)NUDPocketDeltaX.Value;
            float PocketHeightY = (float)NUDPocketDeltaY.Value;

            float ZStartDepth = (float)NUDPocketZStart.Value;
            float ZFinalDepth = (float)NUDPocketZFinal.Value;
            float ZIncrement = (float)NUDPocketZIncrement.Value;

            float ToolDiameter = (float)NudDiameter.Value;
            // The step between rings is the non-overlapping part of the tool diameter. For
            // example, a diameter of 2 with 25 percent overlap gives 75 × 2 × 0.01 = 1.5, rounded
            // to two decimals.
            float toolPathIncrement = (float)((100 - NudPercentOverlap.Value) * NudDiameter.Value);

            toolPathIncrement *= 0.01f;
            toolPathIncrement = (float)Math.Round(toolPathIncrement, 2);

            float OffsetSpace = (float)NUDOffsetSpace.Value;

            // The head index from the panel is passed offset by 10.
            AutoGeneratePocketGCode((int)NudHeadIndex.Value+10, XCenter, YCenter, PocketWidthX, PocketHeightY, ZStartDepth, ZFinalDepth, ZIncrement, ToolDiameter, toolPathIncrement);


        }

        public void AutoGeneratePocketGCode(int HeadAddress, float XCenter, float YCenter, float PocketWidthX, float PocketHeightY, float ZStartDepth, float ZFinalDepth, float ZIncrement, float ToolDiameter, float toolPathIncrement)
        {
            // The output name is built from the install path plus the centre and size values, in
            // the default number format. For example, centre 10,20 and size 30 by 15 give
            // Recipes\PocketGcode10_20_30_15.GCode.
            string Filname;
            Filname = InstallationPath;
            Filname += "\\Recipes\\PocketGcode"+XCenter+"_"+YCenter+"_"+PocketWidthX+"_"+PocketHeightY+".GCode";
          
            PointF P1;
            PointF P2;
            PointF P3;
            PointF P4;

            // we need PocketWidthX and PocketHeightY to be larger than the drill, so we start at the drillsize
            // and work our way around the pocket as a spiral, we increment by distance less than the drill diameter to 
            // allow for overlap and drill resoluiatuio errors
            //
            float XONE = toolPathIncrement;
            // X1 and Y1 are the largest half-extents of the tool centre, so the cutter edge stays
            // inside the pocket. For example, width 30, height 15 and tool 2 give X1 = 14 and Y1 =
            // 6.5.
            float X0 = (PocketWidthX - ToolDiameter ) / 2.0f;
            float X1 = (PocketWidthX - ToolDiameter ) / 2.0f;
            float Y1 = (PocketHeightY - ToolDiameter ) / 2.0f;
            // A pocket with no height falls back to the X half-extent, a square; one no taller
            // than the tool is cut along its middle line.
            if (PocketHeightY < 0.001) Y1 = X1;
            // The first ring is a line along the longer axis, offset by half the size difference.
            // With that offset both half-extents grow by the same step and reach their limits
            // together. In the 30 by 15 example, XX1 starts at 7.5 and YY1 at 0.
            bool landscape = true;

            if (PocketWidthX < PocketHeightY) landscape = false;
            float JDiff = Math.Abs(PocketWidthX - PocketHeightY);
            float JJDiff = JDiff / 2.0f;
            float XX1 = 0;
            float YY1 = 0;
            if (landscape) { XX1 += JJDiff; } else { YY1 += JJDiff; }



            StringBuilder GEODE = new StringBuilder();
            string txt = "";
            // The seventh recipe line, if present, names a header file whose text is placed before
            // the pocket moves. A missing line or missing file adds nothing.
            string[] tmp = Repetrel.Properties.Settings.Default.DefaultStlSlicerRecipes.Split('\n');
            string txtFile = "";
            if (tmp.Length > 6) txtFile =tmp[6];
            if (File.Exists(txtFile))
            {
                txt = File.ReadAllText(txtFile);
            }
            GEODE.Append(txt);
            float feedrate = (float)NudFeedRate.Value;
            // P1 and P2 are opposite corners of the current ring, placed symmetrically about the
            // pocket centre.
            P1 = new PointF(XCenter - XX1, YCenter - YY1);
            P2 = new PointF(XCenter + XX1, YCenter + YY1);
            // A rapid move to the first corner at the clearance height is followed by a feed move
            // down to the start depth. All later moves stay at that depth.
            GEODE.Append("G0 X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + " Z" + NudZUpClear.Value.ToString(CultureInfo.InvariantCulture) + "\n");
 
            GEODE.Append("G1 E.1 F" + feedrate.ToString(CultureInfo.InvariantCulture) + " X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) +" Z"+ZStartDepth.ToString(CultureInfo.InvariantCulture)+"\n");

            // A step below 0.1 stops here with a message. The text built so far is dropped and no
            // file is written.
            if (toolPathIncrement < .1)
            {
                System.Windows.Forms.MessageBox.Show("ToolDiameter to small D="+ToolDiameter);
                return;
            }
            else
            {
                GenerateGcodeRectangle(GEODE, P1, P2);

                // Each pass widens the ring by one step in both axes, clamped to the limits, until
                // both limits are reached. In the example with step 1.5, XX1 goes 9, 10.5, 12,
                // 13.5, 14 and YY1 goes 1.5, 3, 4.5, 6, 6.5, giving five outer rings.
                while (XX1 < X1 || YY1 < Y1)
                {
                    XX1 += XONE;
                    YY1 += XONE;
                    if (XX1 > X1) XX1 = X1;
                    if (YY1 > Y1) YY1 = Y1;
                    P1.X = XCenter - XX1;
                    P1.Y = YCenter - YY1;
                    P2.X = XCenter + XX1;
                    P2.Y = YCenter + YY1;
                    // Moves diagonally out from the previous ring's start corner to the new ring's
                    // start corner. GenerateGcodeRectangle then begins from there.
                    GEODE.Append("G1 E.1 X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    GenerateGcodeRectangle(GEODE, P1, P2);

                }
                int wstp = (int)(PocketWidthX / toolPathIncrement);
                int hstp = (int)(PocketHeightY / toolPathIncrement);
                int zstp = (int)((ZFinalDepth - ZStartDepth) / ZIncrement);

                if (GEODE.Length < 20000000)  // ensure that our strings do not overflow
                {
                    // An existing file with the same name is replaced. The result is then loaded
                    // into the tree as a G-code object at zero offset.
                    if (File.Exists(Filname))
                        File.Delete(Filname);
                    File.WriteAllText(Filname, GEODE.ToString());
                    openGCodeandAdd2Treeview(Filname, 0.0f, 0.0f, 0.0f);
                }
            }
           
       }

        public void GenerateGcodeRectangle(StringBuilder Sb, PointF P1, PointF P2)
        {
            // Traces the rectangle from P1 through (P2.X,P1.Y), P2 and (P1.X,P2.Y) back to P1. The
            // tool is assumed to already be at P1, and it ends there, ready for the next ring.
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");

        }





        private void aDDCNCFILEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();

            openCNCandAdd2Treeview();

            
        }

        private void button16_Click(object sender, EventArgs e)
        {
            AutoGeneratePocketGCode();
        }

        private void headCleanCodeFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The fixed folder is used only when the recipe folder stored in the settings does not
            // exist.
            string defaultRecipeDirectory = @"C:\Repetrel\Recipes";
            if (Directory.Exists(Repetrel.Properties.Settings.Default.DefaultRecipeDirectory)) 
            {
                defaultRecipeDirectory = Repetrel.Properties.Settings.Default.DefaultRecipeDirectory;
            }

            OFD.InitialDirectory = defaultRecipeDirectory;
            OFD.Filter = "Recipe files (*.TXT)|*.TXT|All files (*.*)|*.*";
            OFD.FilterIndex = 0;
            if (OFD.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // create an action object from last gcode 
            string filename = OFD.FileName;
            // The chosen recipe file is loaded into the editor of the current action object
            // instead of creating a new object.
            CurrentActionObject.GcodeEditor.ReadFile(filename, true);

        }

        private void CBRoundTripGcode_CheckedChanged(object sender, EventArgs e)
        {
            System.Media.SystemSounds.Asterisk.Play();
            // The scaffold is rebuilt and redrawn only in zebra mode. In other modes, toggling the
            // option just plays the sound.
            if (panelBioScaffold.cbScaffoldZebraMode.Checked)
            {
                panelBioScaffold.UpdateScaffold(false);
                RequestReDraw3D(); // when zebra mode is selected we don't read from the gcode to the scaffold
                               // so this is not usually called
            }
        }

        private void textBoxZebraHeaderRecipe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //Opens a window that allows for the recipe for preparing the zebrapaper for printing
            //
            string preheaderFile = GetRecipe();
            // A cancelled or invalid choice leaves the box and the stored path unchanged. On
            // success, the box shows only the file name, while its Tag and the field keep the full
            // path.
            if (File.Exists(preheaderFile))
            {
            textBoxZebraHeaderRecipe.Text = Path.GetFileName(preheaderFile);
            textBoxZebraHeaderRecipe.Tag= preheaderFile;
            ZebraHeaderRecipeFilePath = preheaderFile;
            }


        }

        private void textBoxZebraFooterRecipe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The footer choice is handled the same way as the header choice above.
            string footerFile = GetRecipe();
            if (File.Exists(footerFile))
            {
                textBoxZebraFooterRecipe.Text = Path.GetFileName(footerFile);
                textBoxZebraFooterRecipe.Tag = footerFile;
                ZebraFooterRecipeFilePath = footerFile;
            }
        }


        private void removeLineNumbersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RTBRawText.RemoveLineNumber();
        }


        private string stripOffLineNumbers(string GcodeStringArray)
        {
            string StrArray = "";
            // The text is processed line by line, and each line is rebuilt with a trailing
            // newline. For example, "N10 G1 X5\nN20 G0" becomes "G1 X5\nG0\n", so the result
            // always ends in a newline.
            string[] words = GcodeStringArray.Split('\n');
            StringBuilder SB = new StringBuilder();
            string strHold;

            bool start = false;
            foreach (string word in words)
            {
                // Trim also removes a carriage return left from Windows line endings, as well as
                // any spaces left after the number.
                strHold = RemoveLineNumberFromString(word);
                strHold = strHold.Trim();
                SB.Append(strHold + "\n");

            }
            StrArray = SB.ToString();

            return StrArray;
        }

        private string RemoveLineNumberFromString(string GCodeLine)
        {
            {
                string tempResult = "";


                // An empty line returns an empty string, so Substring is never called with a bad
                // index.
                if (GCodeLine.Length < 1) return tempResult;
                int index = 0;
                // skip the leading line number: the N, digits, colons, spaces and dots, at most 8 characters
                for (int count = 0; count < 8 && count < GCodeLine.Length; count++)
                {
                    // The accepted characters are the digits 0 to 9, the colon, space, dot and N.
                    // For example, "N0010 G1 X5" skips six characters and returns "G1 X5". Only
                    // eight characters are checked, so a longer number leaves its tail behind.
                    char ch = GCodeLine[index];
                    bool isLineNumberChar = (ch > '/' && ch < ';') || ch == ' ' || ch == '.' || ch == 'N';
                    if (!isLineNumberChar) break;
                    index++;
                }

                return GCodeLine.Substring(index);
            }
        }

        private void creatDrillFileFromHoleCentersToolStripMenuItem_Click(object sender, EventArgs e)
        {


        }



        private void translateSimplyCamNCGcodeAndStripLineNumbersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The stripped text replaces the contents of both editors and the object's stored
            // G-code, so all three stay the same.
            string STRhold = CurrentActionObject.GCODEText;


            string STRGcode = stripOffLineNumbers(STRhold);

            FCTBGCODEEditor.Clear();
            FCTBGCODEEditor.AppendLine(STRGcode, true);

            RTBRawText.Clear();
            RTBRawText.AppendLine(STRGcode, true);
            CurrentActionObject.GCODEText = STRGcode;
            this.Refresh();

        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The root node is the project itself, so it cannot be run.
            if (treeViewActionObjects.SelectedNode == treeViewActionObjects.Nodes[0])
            {
                System.Windows.Forms.MessageBox.Show("The project node can not be Run, please select another node to run.");
                return;
            }
            if (treeViewActionObjects.SelectedNode != null)
            {
                ActionObjectTreeNode NP = (ActionObjectTreeNode)treeViewActionObjects.SelectedNode;
                string GCode_To_Print = NP.ACTIONOBJECT.GcodeEditor.Text;
                // The editor text is sent as is, with an end-of-program line appended, so a
                // partial routine still ends the job.
                GCode_To_Print = GCode_To_Print + "\nM30;End of quickRun routine\n";
                StartHyrelPrintJob(GCode_To_Print);
            }
        }

        private void DGVPickPlaceBOM_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // The redraw handler is checked for null because no listener may be attached.
            if (RequestRedraw3D != null)
                RequestRedraw3D();
        }

        private void button13_Click(object sender, EventArgs e)
        {
        }

        private void button17_Click(object sender, EventArgs e)
        {
        }

        private void importDipTraceASCFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog OFD = new OpenFileDialog();
            string lastdirectory = Utils.RegMemory.GetLastdirectoryUsed("CSV");

            if (Directory.Exists(lastdirectory))
                OFD.InitialDirectory = lastdirectory;
            OFD.Filter = "DipTrace ASC Files (.asc)|*.ASC";
            if (OFD.ShowDialog() != DialogResult.OK) return;


            // The whole file is read, and everything before the components section is dropped. A
            // file without that section is rejected.
            string SB = File.ReadAllText(OFD.FileName);


            int idx = SB.IndexOf("(Components");
            if (idx < 0)
            {
                System.Windows.Forms.MessageBox.Show("invalid asci file format, not dirptrace compatible");
                return;
            }
            SB = SB.Substring(idx);


            // Splitting on the component tag gives one chunk per component. The first chunk holds
            // the text before the first component.
            string[] ComponentStrArray = SB.Split(new string[] { "(Component " }, StringSplitOptions.None);

            // now remove all the "static via"

            List<string> ComponentList = new List<string>();
            foreach (string rec in ComponentStrArray)
            {
                // Chunks for static vias are skipped, so only real parts reach the table.
                if (rec.StartsWith("\"Static Via"))
                    continue;
                else
                {
                    ComponentList.Add(rec);
                }
            }
            int StrLength=0;
            string testvalue;
            string[] testarray;
            // The table is rebuilt, so each import replaces rows from any earlier import.
            CreatPickandPlacePCBDataTable();


            foreach (string rec in ComponentList)
            {
                string[] recArray = rec.Split(new char[] { '\n' });
                // Fields are read from fixed line positions within each chunk. A chunk with fewer
                // than 55 lines cannot hold them all and is skipped.
                if (recArray.Length < 55) continue; // not enough data

                // The reference designator is whatever follows the last quote on the component's
                // first line.
                StrLength = recArray[0].LastIndexOf('"');
                string Ref_Des = recArray[0].Substring(StrLength + 1);

                string Part_ = getValueFromQuotes(recArray[0]);
                string Descrip = getValueFromQuotes(recArray[15]);
                string Package = getValueFromQuotes(recArray[2]);
                string Value = getValueFromQuotes(recArray[1]);

                // Substring(2) drops the first two characters of the value read from the
                // parentheses, leaving the X or Y number.
                string X = getValueFromParenthesis(recArray[4]).Substring(2).Trim();
                string Y = getValueFromParenthesis(recArray[5]).Substring(2).Trim();
                string Rot = getValueFromParenthesis(recArray[32]);
                // Rotation codes ending in 0 to 3 become 0, 90, 180 or 270 degrees. Any other
                // value is kept as read.
                if (Rot.EndsWith("0")) { Rot = "0"; }
                else if (Rot.EndsWith("1")) { Rot = "90"; }
                else if (Rot.EndsWith("2")) { Rot = "180"; }
                else if (Rot.EndsWith("3")) { Rot = "270"; }

                string Enabled = getValueFromQuotes(recArray[45]);
                testvalue = recArray[54];
                testarray = testvalue.Split(new char[] { '"' });

                string strSide="???";
                // Splitting on quotes makes index 3 the second quoted value on that line. For
                // example, (Side "a" "Top") gives "Top". With fewer pieces, the side stays "???".
                if (testarray.Length > 3)
                {
                    strSide = testarray[3];
                }

                // The values are added in the column order set by CreatPickandPlacePCBDataTable.
                DT_PickandPlacePCBData.Rows.Add(Ref_Des, Enabled, X, Y, strSide, Rot, Value, Part_, Package, Descrip);
            }

            DGVPickPlacePCBData.DataSource = DT_PickandPlacePCBData;
            DGVPickPlacePCBData.Refresh();

        }
        














        public string[] GetSurferBuddyPartInformation(string partNumber)
        {


            string[] retStringArray = new string[] { "Not a valid part" };
            // CreateSubKey opens the subkey, or creates it when it is missing. A missing value
            // falls back to the default root folder.
            RegistryKey Hydra = printerKey.CreateSubKey(@"Hydra");
            string RootDirectoru = (string)Hydra.GetValue("textBoxSurferbuddyRootDirectory", @"Y:\Master Components\");
            // The part number is appended directly, so the stored root must end with a path
            // separator.
            RootDirectoru += partNumber;

            // The current part and its folder are recorded even when the lookup below fails.
            CurrentPart = partNumber;
            currentPartDirectory = RootDirectoru;

            // A missing folder or Properties file returns the one-element placeholder. Callers
            // that check for more than ten entries then ignore it.
            if (!Directory.Exists(RootDirectoru)) return retStringArray;

            string FileName = RootDirectoru + "\\Properties";

            if (!File.Exists(FileName)) return retStringArray;
            retStringArray = DeSerializeArray(FileName);
            return retStringArray;
        }

        public static string[] DeSerializeArray(string fname)
        {
            // The file is opened once. It is read twice, first to check its shape and then to
            // deserialize it.
            FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
            SoapFormatter f = new SoapFormatter();
            string[] dobj = new string[1];
            try
            {
                // The element check runs before anything is deserialized. Content that fails it
                // goes to the catch block like any other error.
                if (!IsSoapStringArray(fs))
                    throw new SerializationException("The file does not contain a string array: " + fname);
                // The check has read the stream to its end, so it must be rewound before the
                // formatter reads it.
                fs.Position = 0;
                dobj = (string[])f.Deserialize(fs);
            }
            catch (Exception ex)
            {
                // Every error only shows a message. The method then returns the one-element array
                // with a null entry, not the file's data.
                System.Windows.Forms.MessageBox.Show("Soap reader error" + ex.ToString());
            }
            finally
            {
                fs.Close();
            }
            return dobj;
        }

        private static bool IsSoapStringArray(Stream stream)
        {
            const string envNs = "http://schemas.xmlsoap.org/soap/envelope/";
            const string encNs = "http://schemas.xmlsoap.org/soap/encoding/";
            const string xsiNs = "http://www.w3.org/2001/XMLSchema-instance";
            // DTDs are refused and no external resolver is used. CloseInput is false so that
            // disposing the reader leaves the stream open for the rewind.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, CloseInput = false };
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    // Three kinds of element are accepted. Envelope-namespace elements must be at
                    // depth 0 or 1, meaning the envelope and body. From the SOAP encoding
                    // namespace, only Array or string elements are accepted, and unqualified
                    // elements must be named item. Any other element makes the whole file fail.
                    bool allowed = (reader.NamespaceURI == envNs && reader.Depth <= 1)
                        || (reader.NamespaceURI == encNs && (reader.LocalName == "Array" || reader.LocalName == "string"))
                        || (reader.NamespaceURI.Length == 0 && reader.LocalName == "item");
                    if (!allowed) return false;
                    string xsiType = reader.GetAttribute("type", xsiNs);
                    // A type or arrayType attribute must name the XML Schema string type. Any
                    // other declared type fails the check.
                    if (xsiType != null && !IsXsdStringName(reader, xsiType)) return false;
                    string arrayType = reader.GetAttribute("arrayType", encNs);
                    if (arrayType != null && !IsXsdStringName(reader, arrayType)) return false;
                }
            }
            return true;
        }

        private static bool IsXsdStringName(XmlReader reader, string value)
        {
            // The prefix is resolved through the reader's namespace declarations in scope. For
            // example, "xsd:string[3]" passes when xsd is bound to the XML Schema namespace, while
            // an unprefixed "string" fails.
            int colon = value.IndexOf(':');
            if (colon < 0) return false;
            string local = value.Substring(colon + 1);
            return reader.LookupNamespace(value.Substring(0, colon)) == "http://www.w3.org/2001/XMLSchema"
                && (local == "string" || local.StartsWith("string[", StringComparison.Ordinal));
        }

        public void CreatPickandPlacePCBDataTable()
        {
            // A new table replaces the old one. The column order must match the Rows.Add call in
            // the DipTrace import.
            DT_PickandPlacePCBData = new DataTable();

            DT_PickandPlacePCBData.Columns.Add("Ref_Des", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Enabled", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Loc_X", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Loc_Y", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Side", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Rot", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Value", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Part#", typeof(String));
            DT_PickandPlacePCBData.Columns.Add("Package", typeof(string));
            DT_PickandPlacePCBData.Columns.Add("Descripion", typeof(string));
        }

        public void CreatPickandPlaceFeederDataTable()
        {
            // One feeder row is kept per distinct part number. The Qty Rqd column at index 14 is
            // the count that gets incremented.
            DT_PickandPlaceFeederData = new DataTable();

            DT_PickandPlaceFeederData.Columns.Add("Enabled", typeof(bool));
            DT_PickandPlaceFeederData.Columns.Add("TYPE", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Loc_X", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Loc_Y", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Dxy", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Rot", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Value", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Part#", typeof(String));
            DT_PickandPlaceFeederData.Columns.Add("Package", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Siz_X", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Siz_Y", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Siz_Z", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Count", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Feed Type", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Qty Rqd", typeof(string));
            DT_PickandPlaceFeederData.Columns.Add("Description", typeof(string));
        }

        public void CreateFeederDataTableFromPCBGridViewData()
        {

            string errors = "";
            int rows = DGVPickPlacePCBData.Rows.Count;
            int i = 0;
            // create a table that contains the part number and the quantity;
            CreatPickandPlaceFeederDataTable();
            // These defaults are overwritten at the start of every pass, so the package default
            // used is the one set inside the loop.
            string FeederID = "P001";
            string Ref_Des = "";
            string Loc_x = "0";
            string Loc_y = "0";
            string dxy = "4";
            string rot = "0";
            string Value = "";
            string Part_ = "";
            string Package = "1206";
            string Siz_x = "0";
            string Siz_y = "0";
            string Siz_z = "0";
            string Count = "18";
            string Type = "Static:18";
            string runthis = "true";



            string Qty_Rqd = "1";


            int part = 0;
            int P = 1;
            List<string> PartList = new List<string>();
            string[] SB_PICKfeeders;
            string[] Feeder;

            i = 0;
            // The loop stops one short of the grid's row count. Rows are read from
            // DT_PickandPlacePCBData by the same index.
            while (i < rows - 1)
            {
                FeederID = "P001";
                Ref_Des = "";
                Loc_x = "0";
                Loc_y = "0";
                dxy = "4";
                rot = "0";
                Value = "";
                Part_ = "";
                Package = "0805";
                Siz_x = "0";
                Siz_y = "0";
                Siz_z = "0";
                Count = "18";
                Type = "Static:18";
                runthis = "true";
                Qty_Rqd = "1";

                if (DGVPickPlacePCBData.Rows[i] != null)
                {
                    Part_ = DT_PickandPlacePCBData.Rows[i][7].ToString();
                    if (!PartList.Contains(Part_))
                    {
                        // the part has not been included in the list, so add it to the list;
                        PartList.Add(Part_);

                        // also get the surferbuddy information
                        FeederID = string.Format("P{0:000}", P);

                        // These are the reference designator and value of the first board row for
                        // this part. Later rows with the same part only add to its quantity.
                        Ref_Des = DT_PickandPlacePCBData.Rows[i][1].ToString();
                        Value = DT_PickandPlacePCBData.Rows[i].Field<string>("Value");


                        // Part data is looked up once per distinct part. This also updates
                        // CurrentPart and currentPartDirectory.
                        SB_PICKfeeders = GetSurferBuddyPartInformation(Part_);
                        if (SB_PICKfeeders.Length > 10)
                        {
                            // Stored data is used only when the second entry has exactly five
                            // comma-separated fields. Those fields give the feeder ID, package,
                            // value, pitch and reference.
                            Feeder = SB_PICKfeeders[1].Split(new char[] { ',' });
                            if (Feeder.Length == 5)
                            {
                                FeederID = Feeder[0];
                                Package = Feeder[1];
                                Value = Feeder[2];
                                dxy = "X0:Y" + Feeder[3];
                                Ref_Des = Feeder[4];

                                // A pitch of 4 gives 18 slots, and a pitch of 8 gives 9 slots. Any
                                // other pitch keeps the default of 18.
                                if (Feeder[3]=="4")
                                {
                                    Count = "18";
                                    Type = "Static:18";
                                }
                                if (Feeder[3] == "8")
                                {
                                    Count = "9";
                                    Type = "Static:9";
                                }

                            }

                        }
                        // Feeder IDs count up as P001, P002, and so on, numbered in the order
                        // parts are first seen. For example, the twelfth new part gets P012.
                        DT_PickandPlaceFeederData.Rows.Add(runthis, FeederID, Loc_x, Loc_y, dxy, rot, Value, Part_, Package, Siz_x, Siz_y, Siz_z, Count, Type, Qty_Rqd, Ref_Des);
                        P++;
                    }
                    else
                    {
                        // the part type is already in the list so we need to find that type in the Feeder Table pick
                        // and increment the Qty_Rqd by 1.
                        foreach (DataRow dr in DT_PickandPlaceFeederData.Rows)
                        {
                            // Column 7 holds the part number. For example, board rows for parts A,
                            // B and A give P001 for A with quantity 2, and P002 for B with
                            // quantity 1.
                            if (dr[7].ToString() == Part_)
                            {
                                // we just found the row with the same part number as the new one
                                // so lets increment the Qty column
                                part = System.Convert.ToInt32(dr[14].ToString());
                                // The quantity is stored as text, so it is parsed, incremented and
                                // written back.
                                part++;
                                dr[14] = part.ToString();
                                break;
                            }

                        }

                    }


                }

                i++;
            }
            DGVPickPlaceFeederData.DataSource = DT_PickandPlaceFeederData;

            // get the part number from the pick and place file
            // check to see if there is already a part of that number in the feeder table
            // if not add it, if so Quantity+=1.

            DGVPickPlaceFeederData.Columns[0].Width = 50;
            // Widths are set by column position, so they depend on the column order from
            // CreatPickandPlaceFeederDataTable.
            DGVPickPlaceFeederData.Columns[1].Width = 90;
            DGVPickPlaceFeederData.Columns[2].Width = 60;
            DGVPickPlaceFeederData.Columns[3].Width = 60;
            DGVPickPlaceFeederData.Columns[4].Width = 50;
            DGVPickPlaceFeederData.Columns[5].Width = 50;
            DGVPickPlaceFeederData.Columns[6].Width = 70;
            DGVPickPlaceFeederData.Columns[7].Width = 90;
            DGVPickPlaceFeederData.Columns[8].Width = 70;
            DGVPickPlaceFeederData.Columns[9].Width = 50;
            DGVPickPlaceFeederData.Columns[10].Width = 50;
            DGVPickPlaceFeederData.Columns[11].Width = 50;
            DGVPickPlaceFeederData.Columns[12].Width = 50;
            DGVPickPlaceFeederData.Columns[13].Width = 50;
            DGVPickPlaceFeederData.Columns[14].Width = 50;
            DGVPickPlaceFeederData.Refresh();
        }

        public void CreatDrillDataTable()
        {
            DT_DrillData = new DataTable();

            DT_DrillData.Columns.Add("Hole#", typeof(String));
            DT_DrillData.Columns.Add("Dia.", typeof(String));
            DT_DrillData.Columns.Add("X_Loc", typeof(String));
            DT_DrillData.Columns.Add("Y_Loc", typeof(String));
            DT_DrillData.Columns.Add("Tool#", typeof(String));
            DT_DrillData.Columns.Add("T_LocX", typeof(String));
            DT_DrillData.Columns.Add("T_LocY", typeof(String));
            DT_DrillData.Columns.Add("Length", typeof(string));
            DT_DrillData.Columns.Add("enabled", typeof(string));
        }

        public void CreateDrillDataTableFromDrillObject(DrillActionObject DrillObject)
        {


            // The drill table is rebuilt from scratch, with one row for each drill centre of each
            // tool group.
            CreatDrillDataTable();
            string Diameter = ".00";
            string ToolNum = "1";
            string tX = "0";
            string tY = "0";
            string lengt = "0";
            string enablee = "true";
            int i = 0;
            int j = 0;

            List<string> PartList = new List<string>();

            foreach (DrillActionGroup DAG in DrillObject.toolList)
            {
                Diameter = DAG.diameter.ToString();
                ToolNum = DAG.ToolPosition.ToString();
                // Hole numbers restart at 1 for each tool group. Two tools with three holes each
                // give rows numbered 1 to 3 twice.
                j = 1;
                foreach (PointF Pt in DAG.drillCenters)
                {
                    // The tool offsets and length are always written as 0, and every hole is
                    // written as enabled.
                    DT_DrillData.Rows.Add(j, Diameter, Pt.X, Pt.Y, ToolNum, tX, tY, lengt, enablee);
                    j++;

                }

            }

            DGVDrillData.DataSource = DT_DrillData;

            DGVDrillData.Columns[0].Width = 60;
            DGVDrillData.Columns[1].Width = 80;
            DGVDrillData.Columns[2].Width = 70;
            DGVDrillData.Columns[3].Width = 70;
            DGVDrillData.Columns[4].Width = 50;
            DGVDrillData.Columns[5].Width = 70;
            DGVDrillData.Columns[6].Width = 70;
            DGVDrillData.Columns[7].Width = 70;
            DGVDrillData.Columns[8].Width = 70;
            DGVDrillData.Refresh();
        }

        private void ProjectComposer_Resize(object sender, EventArgs e)
        {
            // After a resize, the G-code editor is raised above overlapping controls and
            // invalidated so that it repaints in its new size.
            FCTBGCODEEditor.BringToFront();
            FCTBGCODEEditor.Invalidate();
        }
    }
}
