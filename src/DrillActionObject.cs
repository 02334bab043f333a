/*
 * Loads an Excellon drill file into per-tool groups of hole centres in millimetres, then turns
 * those groups into G-code, 3D moves and GL or GDI drawing. LoadFile must run first: it rebuilds
 * toolList, which the sort, G-code, vector and drawing methods all walk in list order.
 * generateGCode copies this object's depth, clearance, speed, feed and tool-change settings into
 * every group before asking each group for its code, so the groups hold those values only after
 * that call. Both drawing methods copy display and selection state down into each group, then
 * gather the groups' selection results back up.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Repetrel.GcodeClasses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// An ActionObject whose content is a list of drill tools, each with its hole centres, drawn in
    /// yellow by default.
    /// </summary>
    [Serializable]
    public class DrillActionObject : ActionObject
    {
        public DataGridView WorkingDrillDGV;

        public PointF DrillObjectCenter = new PointF();

        public double mainScale = 1;

        public float bedWidth = 0;
        public float bedDepth = 0;
        public float bedHeight = 0;
        /// <summary>
        /// generateGCode declares a local Position with the same name, which hides this field
        /// inside that method.
        /// </summary>
        public int HeadLocation = 10;

        public int dxfListIndex = 0;

        public string DrillFIleName = "";

        /// <summary>
        /// One group per tool defined in the file header, in header order; LoadFile replaces the
        /// whole list on each load.
        /// </summary>
        public List<DrillActionGroup> toolList = new List<DrillActionGroup>();

        //--------------------------INITIALIZE-
        public DrillActionObject()
            : base()
        {
            actionType = ActionType.DrillFile;
            COLOR = Color.Yellow;
        }
        //-----------------------------------------------

        public override ActionObject Clone()
        {
            DrillActionObject returnobject = new DrillActionObject();

            // Public properties are copied, and toolList, so the clone has the same tools and
            // holes. The other public fields, such as the bed sizes, keep their defaults.
            PropertyInfo[] orginalpropertyInfos = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);


            foreach (PropertyInfo orginalProperty in orginalpropertyInfos)
            {
                string propertyName = orginalProperty.Name;
               object ORIGINALVALUE = this.GetType().GetProperty(propertyName).GetValue(this, null);
              
                PropertyInfo newobject = returnobject.GetType().GetProperty(propertyName);

                // Properties missing on the new object or without a setter are skipped, so those
                // keep the new object's defaults.
                if ((newobject!=null)&&newobject.CanWrite)
                {
                    this.GetType().GetProperty(propertyName).SetValue(returnobject, ORIGINALVALUE);
                }

            }

            returnobject.actionType = this.actionType;
            // A new list holding the same group objects, so a change to a group's holes shows in
            // both the clone and the original.
            returnobject.toolList = new List<DrillActionGroup>(this.toolList);

            return returnobject;
        }

        //---------------load drill file convert into class object-------------------------
        public void LoadFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Trace.WriteLine("drill file does not exist =" + fileName);
                return;
            }
           
            // The raw file text is shown only when a display box exists; the parse below does not
            // depend on it.
            if (RTBRawTextDisplay != null)
            {
                StreamReader input = new System.IO.StreamReader(fileName);

                RTBRawTextDisplay.Text = input.ReadToEnd();
                input.Close();
            }

            base.LoadFile(fileName, false);

            FileInfo fileinfo = new FileInfo(fileName);


            string everything = "";
            using (StreamReader fs = fileinfo.OpenText())

            {
                 everything = fs.ReadToEnd(); 
            }

           
             // The header is the text before the first '%' and the body is the text between the
             // first and second '%'; any later parts are ignored.
             string[] HeaderAndBody = everything.Split(new char[] { '%' });

            // With no '%' at all, the split returns a single part and the load stops after the
            // message, leaving toolList as it was.
            if (HeaderAndBody.Length < 2)
            {
                MessageBox.Show("Drill file NOT in Excellon format, please select another file");
                return;
            }

            string[] HeaderArray = HeaderAndBody[0].Split(new char[] { '\n', '\r' });

            string[] ToolsArray = HeaderAndBody[1].Split(new char[] { 'T' });

            toolList = new List<DrillActionGroup>();

            string toolnumberstring = "";

            // The unit flag is set if "METRIC" appears anywhere in the file, header or body, and
            // it decides both diameter and coordinate scaling.
            bool isMetric = everything.Contains("METRIC");

            string[] holes = HeaderAndBody[1].Split(new char[] { '\n', '\r' });

            double xd = 0;
            double yd = 0;


            foreach (string block in HeaderArray)
            {
                if (block.Length < 3)
                    continue;// skip short lines

                if (block.StartsWith("T"))
                {

                    // Splitting at 'C' gives the tool number part and the diameter, e.g.
                    // "T01C0.035" becomes "T01" and "0.035"; lines with no 'C', or with more than
                    // one, define no tool.
                    string[] line = block.Split(new char[] { 'C' });

                 if (line.Length == 2)
                    {

                        DrillActionGroup tempgroup = new DrillActionGroup();

                        toolnumberstring = line[0].Substring(1);
                        // Only the leading digits are kept, so "T01F00S00" still yields tool 1 and
                        // the feed and speed parts are dropped.
                        int digitCount = 0;
                        while (digitCount < toolnumberstring.Length && char.IsDigit(toolnumberstring[digitCount]))
                            digitCount++;
                        toolnumberstring = toolnumberstring.Substring(0, digitCount);

                        tempgroup.toolNumber = Convert.ToInt32(toolnumberstring);

                        

                        tempgroup.diameter = Convert.ToSingle(line[1], CultureInfo.InvariantCulture);

                        // Inch diameters are converted to millimetres, e.g. 0.035 in becomes 0.889
                        // mm.
                        if(!isMetric)
                        {
                            tempgroup.diameter = tempgroup.diameter *25.4f;
                        }

                        
                     
                        toolList.Add(tempgroup);


                    }


                }
            }
            //-----------------------

            foreach (string ToolData in ToolsArray)
            {
                // The body is split at every 'T', so each chunk starts with a tool number followed
                // by that tool's hole lines; chunks under five characters carry no hole and are
                // skipped.
                if (ToolData.Length < 5)
                    continue;// skip short lines
               
                DrillActionGroup tool = FindDrillActionPropertyIndex(ToolData);

                holes = ToolData.Split(new char[] { '\n', '\r' });

                // FindDrillActionPropertyIndex as shown never returns null; for an unknown tool it
                // returns a group that is not in toolList, so those holes are parsed but not kept.
                if (tool == null)
                    continue;

                foreach (string hole in holes)
                {
                    if (hole.StartsWith("X"))
                    {


                        // "X012500Y008000" becomes "012500" and "008000"; a line with no 'Y'
                        // throws on segment[1] and is skipped by the catch.
                        string[] segment = hole.Substring(1).Split(new char[] { 'Y' });

                        try
                        {
                            xd=Convert.ToDouble(segment[0], CultureInfo.InvariantCulture);
                            yd=Convert.ToDouble(segment[1], CultureInfo.InvariantCulture);

                            // Coordinates carry implied decimals: 12500 becomes 125 mm when
                            // metric, or 12500 × 0.00254 = 31.75 mm when in inches (1.2500 in).
                            if (isMetric)
                            { xd = xd * 0.01; yd = yd * 0.01; }
                            else
                             { xd = xd * 0.00254; yd = yd * 0.00254; }
                            

                            PointF temppoint = new PointF((float)xd, (float)yd);
                            tool.drillCenters.Add(temppoint);

                            // The point is already stored at this step, so a failure in this
                            // display call drops only the echo line, not the hole.
                            RTBRawTextDisplay.AppendLine("X=" + xd + " Y=" + yd + "\n", true);
                        }

                        catch (Exception)
                        {

                        }

                    }
                }


            }
        }

        //------------------------------------find tool by its number

        public DrillActionGroup FindDrillActionPropertyIndex(string codeblock)
        {
            try
            {

                // The first two characters are read as the tool number, so a chunk "01\nX…"
                // matches tool 1.
                int instructionIndex = Convert.ToInt32(codeblock.Substring(0, 2));
                foreach (DrillActionGroup block in toolList)
                {
                    if (block.toolNumber == instructionIndex)
                        return block;
                }

                // Tool 99 is used when no defined tool matches; this group is returned without
                // being added to toolList.
                DrillActionGroup blank = new DrillActionGroup();
                blank.toolNumber = 99;

                return blank;
            }
            catch (Exception)
            {
                // A chunk whose first two characters are not a number gets a fresh, unlisted
                // group, so its holes are not kept.
                return new DrillActionGroup();
            }
        }


        //--------------------------------sort drill paths----------from display
        public void sortDrillPath()
        {
            foreach (DrillActionGroup group in toolList)
            {
                // Each group orders only its own holes; the tool order in toolList stays as
                // loaded.
                group.sortDrillCenters();
            }
        }
        //---------------------write G code------------------------
        public void generateGCode()
        {
            // The editor is cleared first, so a "No" at the recipe prompt below leaves it empty.
            GcodeEditor.Clear();
            int Headvalue = GetHeadAddress();
            StringBuilder tempbuilder = new StringBuilder();
            //---------------header----------------------
            tempbuilder.Append(";" + DateTime.Now.ToString() + "\n");
            tempbuilder.Append(";File Name\n");
            tempbuilder.Append(";" + FULLFILENAME + "\n");
            tempbuilder.Append(";RecipeName\n");
            // The recipe name line is written before the fallback below, so it shows the name as
            // set on entry, which may be blank.
            tempbuilder.Append(";" + PRERECIPEFORGCODE + "\n;\n");
            //-------------------------------------

            if (string.IsNullOrEmpty(PRERECIPEFORGCODE))
            {
                // With no pre-recipe set, the machine recipe from the project composer is used and
                // kept for later calls.
                PRERECIPEFORGCODE = ProjectComposer.getRecipe((int)RecipeTypes.MachineRecipe);
            }

            if (!File.Exists(PRERECIPEFORGCODE))
            {
                DialogResult dialogResult = MessageBox.Show("Invalid Recipe", String.Format("Continue without Recipe?"), MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                    return;

            }
            else
            {
                StreamReader tempreader = new StreamReader(PRERECIPEFORGCODE);
                tempbuilder.Append(tempreader.ReadToEnd());
                tempreader.Close();

            }

            // The header and pre-recipe text become the editor's content; the builder is cleared
            // and reused for the drilling code.
            GcodeEditor.Text = tempbuilder.ToString();
            tempbuilder.Clear();
            //--------find headlocation--------

            Position HeadLocation = GcodeEditor.IndexOf("Insert G-Code here", true, -1);

            // If the marker text is not in the recipe, the editor moves to its last line before
            // the drilling code is appended.
            if (HeadLocation == null)
            {
                GcodeEditor.GotoLastLine();
            }
            
             bool isSpindle = (HeadTypeIndex == HeadType.Spindle);
            //---------------Append Gcode---------------

            tempbuilder.Append(";Start of Auto Generater Gcode \n");

          
            foreach (DrillActionGroup group in toolList)
            {
                // These settings overwrite each group's values on every call, so the groups always
                // use the object's current settings.
                group.zDepth = ZDOWN;
                group.Zclear = ZUPCLEAR;
                // The group's RPM is taken from LASERPOWER.
                group.RPM = LASERPOWER;
                group.zFeedRate = feedrate;
                group.ToolChangeLocationXY = new PointF(ToolChangeLocationX, ToolChangeLocationY);
                group.ToolChangeLocationZ = ToolChangeLocationZ;

                // The drill mode picks the cycle: G83 pecks, G12/G13 bore, the others drill straight.
                if (DrillMode == DrillMode.G83)
                    tempbuilder.Append(group.generateG83GCode(Headvalue, xOffset, yOffset, zOffset, isSpindle));
                else if (DrillMode == DrillMode.G12 || DrillMode == DrillMode.G13)
                    tempbuilder.Append(group.generateG13GCode(Headvalue, xOffset, yOffset, zOffset, isSpindle));
                else
                    tempbuilder.Append(group.generateGCode(Headvalue, xOffset, yOffset, zOffset, isSpindle));
            }
            //----------------------------------------

            GcodeEditor.AppendLine(tempbuilder.ToString(), true);


            //---------------------Last lines  --Read in Receipe File-----------------------

            LastTextReadReceipe(POSTRECIPEFORGCODE);
            // This stop line is added after the post-recipe text, so it ends the program.
            GcodeEditor.AddLastText("M5 T10 ;TurnMotorOff all motors\n");

        }

        //-------------prepare Vectors for drawing -------------
        public  void CreatePathPoints()
        {

            // The drawing path starts empty on every call before the hole moves are built.
            MyGraphicsPath = new  System.Drawing.Drawing2D.GraphicsPath();
            ConvertDrillPointsToLineVectors();
        }

        /// <summary>
        /// Parameter order is height, width, depth, which differs from the field order.
        /// </summary>
        public void setBedSize(float height, float width, float depth)
        {
            bedDepth = depth;
            bedHeight = height;
            bedWidth = width;
        }

        public void ConvertDrillPointsToLineVectors()
        {

            float cx = 0;
            float cy = 0;

            // Every hole move starts at Z = 3 and goes down to the group's zDepth, which
            // generateGCode sets from ZDOWN.
            float zclec = 3;
            float zdepth =0;

            BeginEndMove3D cutter = new BeginEndMove3D();


            // With no tools, no moves are added.
            if (toolList.Count < 1)
                return;


            

            foreach (DrillActionGroup toollist in toolList)
            {
                zdepth = toollist.zDepth;



                foreach (PointF choosencenter in toollist.drillCenters)
                {

                    
                    cx = choosencenter.X;
                    cy = choosencenter.Y;

                    cutter.end.X = cutter.start.X = cx;
                    cutter.end.Y = cutter.start.Y = cy;

 
                    // For example, a hole at (31.75, 20.32) with zDepth -2 becomes a vertical move
                    // from (31.75, 20.32, 3) down to (31.75, 20.32, -2).
                    cutter.end.Z = zdepth;
                    cutter.start.Z = zclec;

                    
                    Moves3D.Add(cutter);

                }


            }


        }

        //-----------------add 3d Vectors -----per GLControl-----
        public void Add3DVectorsToGL()
        {
            // A suppressed object draws nothing and leaves its bounds and selection unchanged.
            if (supressed)
                return;

            GL.PushMatrix();
            GL.Translate(xOffset, yOffset, zOffset);

            // OpenGL normalises the axis, so (0, 0, 10) is a plain Z rotation; vertices are scaled
            // first, then rotated about X, Y and Z, then translated by the offsets.
            GL.Rotate(rotationZ, 0, 0, 10);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);

            GL.Scale(scaleX, scaleY, scaleZ);
          

            // The bounds start inverted so the first group's bounds replace them; with no tools
            // they stay at these extremes.
            ZMax = XMax = YMax = float.MinValue;
            ZMin = XMin = YMin = float.MaxValue;

            IsSelelctedForSelection = false;
            NowIsMouseOver = false;

            foreach (DrillActionGroup actionblock in toolList)
            {

                if(displayinfo.IsNeedSelection)
                {
                    actionblock.selectRect = selectRect;
                }

                actionblock.GHOSTED = GHOSTED;
                actionblock.TransMatrix = TransMatrix;
                actionblock.displayinfo = displayinfo;
                actionblock.COLOR = COLOR;
                actionblock.displayinfo = displayinfo;

                actionblock.Add3DVectorsToGL(ISSELECTED);


                // Once one group reports selection, the flag stays true and later groups are not
                // checked.
                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    IsSelelctedForSelection |= actionblock.IsSelelctedForSelection;
                }


                // The object's bounds become the union of all groups' bounds.
                XMax = (XMax > actionblock.XMax) ? XMax : actionblock.XMax;

                YMax = (YMax > actionblock.YMax) ? YMax : actionblock.YMax;

                ZMax = (ZMax > actionblock.ZMax) ? ZMax : actionblock.ZMax;

                XMin = (XMin < actionblock.XMin) ? XMin : actionblock.XMin;

                YMin = (YMin < actionblock.YMin) ? YMin : actionblock.YMin;

                ZMin = (ZMin < actionblock.ZMin) ? ZMin : actionblock.ZMin;
            }
            // The selection result replaces ISSELECTED only during a selection pass.
            if (displayinfo.IsNeedSelection)
            {
                ISSELECTED = IsSelelctedForSelection;
            }
            GL.End();


            // Popping restores the matrix, so this object's offsets, rotation and scale do not
            // affect objects drawn after it.
            GL.PopMatrix();

        }

        //-----------------add 2d Vectors --------per GDI Control-

        public void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            // A suppressed object draws nothing in 2D either.
            if (supressed)
                return;

            // The transform is rebuilt on each draw and shared by all groups through the
            // assignment below.
            TransMatrix = GetTransformMatrix(true);

            // Unlike the 3D method, this one neither updates ISSELECTED nor recomputes bounds.
            IsSelelctedForSelection = false;

            foreach (DrillActionGroup actionblock in toolList)
            {
                if (displayinfo.IsNeedSelection)
                {
                    actionblock.selectRect = selectRect;
                }

                actionblock.GHOSTED = this.GHOSTED;
                actionblock.TransMatrix = this.TransMatrix;
                actionblock.displayinfo = this.displayinfo;
                actionblock.COLOR = this.COLOR;
               

                // The bedWidth and bedHeight passed here are the parameters, not the fields set by
                // setBedSize.
                actionblock.Add2DVectorsToGDI( ISSELECTED, g, topleft, bedWidth, bedHeight, hRate, vRate,  IsGray,  IsInvert);
                
                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    IsSelelctedForSelection |= actionblock.IsSelelctedForSelection;
                }

            }
        }

    }
}
