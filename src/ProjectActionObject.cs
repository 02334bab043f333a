/*
 * Steps through a G-code program one interpolated point at a time for simulation and draws the
 * result in OpenGL. ForwardMoveLine reads the current editor line into a GCodeShort, and
 * ProcessGCodeShort sends moves to ProcessLine (straight lines) or ProcessG0203 (arcs and
 * helices), which fill point3Ds. Later calls walk CurrentLineIndex through those points.
 * Add3DVectorsToGL has the visual paint every finished line up to CurrentLineNumber - 1 and copies
 * its end position into LastLinePositon, which the next processed move uses as its start. It then
 * draws the partial current move with DrawShortGcode and the nozzle mesh with DrawHeader. LoadFile
 * must run before drawing to fill StlHeadList, and HeadStlColors must be assigned because
 * DrawHeader indexes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;
using HyrelPrinterControls;
using System.IO;
using Repetrel.GcodeClasses;
using Repetrel;

namespace Repetrel
{
    public class ProjectActionObject : GcodeActionObject
    {
        /// <summary>
        /// Set after each paint to the last layer the visual reached.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int TopLayer = 0;

        public string SimulationGcodeFileName { get; set; }

        /// <summary>
        /// Fifteen slots; LoadFile fills only the first headsUsed.Length of them, and DrawHeader
        /// skips empty slots.
        /// </summary>
        public StlObject[] StlHeadList = new StlObject[15];
        /// <summary>
        /// Indexed by head number in DrawHeader, so it must be set before any draw.
        /// </summary>
        public Color[] HeadStlColors = null;
        /// <summary>
        /// Head whose mesh is currently drawn; a change fires RequestUpdateHeadPanel.
        /// </summary>
        public int LastHeaderIndex = 0;


        // for cmd line simulation
        public int CurrentLineNumber = 0;
        /// <summary>
        /// True while point3Ds holds the points of the move on CurrentLineNumber that have not all
        /// been stepped through yet.
        /// </summary>
        public bool CurrentLineProcessing = false;
        public GCodeShort CurrentGcodeShort = null;
        /// <summary>
        /// Position of the simulated nozzle within point3Ds for the current move.
        /// </summary>
        public int CurrentLineIndex = 0;
        /// <summary>
        /// Interpolated points of the move being simulated, already including G54 offsets.
        /// </summary>
        public List<Point3D> point3Ds = new List<Point3D>();
        /// <summary>
        /// Start point for the next processed move; Add3DVectorsToGL refreshes it from the visual's
        /// end position.
        /// </summary>
        public  Point3D LastLinePositon = new Point3D();
        public  Point3D NozzlePos = new Point3D();


        public ProjectActionObject()
            : base(GCODEFILETYPE.NC)
        {
            actionType = ActionType.Project;
        }

        /// <summary>
        /// After the base load, each used head gets its own StlObject loaded from the embedded
        /// nozzle mesh resource, and the displayed head resets to the file's first head.
        /// </summary>
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            bool Ret = base.LoadFile(filename, IsReload);
            for (int i = 0; i < headsUsed.Length; i ++)
            {
                StlObject stlObj = new StlObject();
                StlHeadList[i] = stlObj;
                stlObj.LoadBytes(Repetrel.Properties.Resources.nozzle);
            }
            LastHeaderIndex = FirstHeadIndex;
            return Ret;
        }

        // ---------------------------------------------------------------
        // Display by command in line
        // ---------------------------------------------------------------

        // --------------------------------------------------------------------
        //
        // Read this GcodeShort Line from memory and 
        // generate the points of the move into point3Ds
        //
        //
        public bool ProcessLine(GCodeShort GS, float Rate = 100.0f)
        {            
            // We extract the x y and z from the commands text. If we don't find a value to assign we assume we wish to
            // stay in our current location in a specific axis. This happens when we have a move command with only some of
            // the axis' specified ex. 'G01 X 200 ' without specifying y and z
            

            Point3D endPoint = new Point3D();
            // Builds points for a straight move spaced one unit apart along the path, whatever
            // Rate is.
            float smallest_e = 1.0f;
            // Each axis word given on the line adds the G54 offset to its value, and a missing
            // axis keeps the last position; coordinates are always treated as absolute here.
            endPoint.X = GS.hasX ? GS.x + G54OffsetX : LastLinePositon.X;
            endPoint.Y = GS.hasY ? GS.y + G54OffsetY : LastLinePositon.Y;
            endPoint.Z = GS.hasZ ? GS.z + G54OffsetZ : LastLinePositon.Z;
            
            double distanceXY = Point3D.Distance(LastLinePositon, endPoint);
            // Moves shorter than one unit return false without adding points, which makes
            // ForwardMoveLine skip to the next line; ForwardMoveLine has already cleared point3Ds.
            if (distanceXY < 1) return false;
            point3Ds.Clear();
            // Samples at s = 0, 1, 2, …; for example a distance of 3.5 gives four points at s 0 to
            // 3, and the exact end point is added only when s reaches it.
            for (float s = 0; s <= distanceXY; s += smallest_e)
            {
                Point3D pointInArc = new Point3D();
                // 1 If start point equal endpoint, Only Z moving
                // 2.1 k can not equal infinity
                if (endPoint.X - LastLinePositon.X == 0f) // vertical line
                {
                    pointInArc.X = LastLinePositon.X;
                    if ( (endPoint.Y - LastLinePositon.Y) >= 0) pointInArc.Y = (float)(LastLinePositon.Y + Math.Abs(endPoint.Y - LastLinePositon.Y) / distanceXY * s);
                    else pointInArc.Y = (float)(LastLinePositon.Y - Math.Abs(endPoint.Y - LastLinePositon.Y) / distanceXY * s);
                    pointInArc.Z = (float) (LastLinePositon.Z + (endPoint.Z - LastLinePositon.Z) / distanceXY * s);
                }
                    // 2.2 Horizon line
                else if ( endPoint.Y - LastLinePositon.Y == 0f)
                {
                    pointInArc.Y = LastLinePositon.Y;
                    if ((endPoint.X - LastLinePositon.X) >= 0) pointInArc.X = LastLinePositon.X + s;
                    else pointInArc.X = LastLinePositon.X - s;
                    pointInArc.Z = endPoint.Z;

                }
                else
                {
                    // 3. x,y common line
                    pointInArc.X = (float) (LastLinePositon.X + (endPoint.X - LastLinePositon.X) / distanceXY * s);
                    // Y is derived from the distance ratio, like X and Z, so it
                    // follows the same straight line as X.
                    pointInArc.Y = (float) (LastLinePositon.Y + (endPoint.Y - LastLinePositon.Y) / distanceXY * s);
                    pointInArc.Z = (float) (LastLinePositon.Z + (endPoint.Z - LastLinePositon.Z) / distanceXY * s);
                                        
                }
                point3Ds.Add(pointInArc);
            }            
            return true;
        }

        public bool ProcessG0203(GCodeShort GS, float Rate = 100.0f)
        {
            Point3D endPoint = new Point3D();
            // Used as the loop step over the segment counter below, so a larger Rate yields fewer
            // points.
            float smallest_e = Rate;
            // With IsRelativity the word is added to the last position; otherwise it is absolute
            // plus the G54 offset. A missing word keeps the last position.
            endPoint.X = GS.hasX ? GS.IsRelativity ? GS.x + LastLinePositon.X : GS.x + G54OffsetX : LastLinePositon.X;// 
            endPoint.Y = GS.hasY ? GS.IsRelativity ? GS.y + LastLinePositon.Y : GS.y + G54OffsetY : LastLinePositon.Y;
            endPoint.Z = GS.hasZ ? GS.IsRelativity ? GS.z + LastLinePositon.Z : GS.z + G54OffsetZ : LastLinePositon.Z;
            float targetX = endPoint.X; float targetY = endPoint.Y; float targetZ = endPoint.Z;
            int segment;
            float I = 0, J = 0, r, startAngle, endAngle, traveledAngle;//       
            
            float StartX = LastLinePositon.X;
            float StartY = LastLinePositon.Y;
            float E = GS.hasE ? GS.e : 0;
            // Compute starting and ending angle of GCode command
            if (GS.hasI) I = GS.i;
            if (GS.hasJ) J = GS.j;
            float circleCenterX = StartX + I;
            float circleCenterY = StartY + J;
            float endX = endPoint.X - circleCenterX;
            float endY = endPoint.Y - circleCenterY;
            r = (float)Math.Sqrt(I * I + J * J);
            startAngle = GLUtils.AngleFromPoint(I * -1, J * -1, true);
            endAngle = GLUtils.AngleFromPoint(endX, endY, true);
            
            // Clockwise            
            if (GS.compressedCommand == 2)
            {
                // Full circle
                if (LastGcodeX == endPoint.X && LastGcodeY == endPoint.Y)
                {
                    endAngle = startAngle;
                    traveledAngle = -360;
                }
                else
                {
                    // Clockwise sweep as a negative angle: start 90 and end 0 give -90, while
                    // start 0 and end 90 give -90 + 360 = 270, turned into -270.
                    traveledAngle = startAngle - endAngle;
                    if (traveledAngle < 0)
                    {
                        traveledAngle += 360;
                    }                    
                    traveledAngle *= -1;
                    traveledAngle %= 360;
                }
            }
                // Counter-Clockwise
            else
            {
                // Full circle
                if (LastGcodeX == endPoint.X && LastGcodeY == endPoint.Y)
                {
                    endAngle = startAngle;
                    traveledAngle = 360;
                }
                else
                {

                    // Counter-clockwise: start 0 and end 90 give 90; start 90 and end 0 give -90 +
                    // 360 = 270.
                    traveledAngle = endAngle - startAngle;
                    if (traveledAngle < 0)
                    {
                        traveledAngle += 360;
                    }                    
                }
            }

            // -----------------------------------------------------
            // Calcute Z
            // -----------------------------------------------------
            float startZ = GS.z;// Z GCode line starting point
            if (GS.hasI) startZ = GS.i; // If I exist, it is the last Z value
            float deltaZ = GS.z - startZ;

            if (deltaZ != 0f)
            {
                // For a helix, whole turns |deltaZ / P| are added to the sweep, e.g. deltaZ 235
                // with P 100 adds 2 turns (720 degrees).
                if (GS.hasP) // A helix curve, End Z=255, Start Z=20, we need to draw 3 round and plus 55% arc
                {
                    int circles = Math.Abs((int)(deltaZ / GS.p));
                    if (circles > 0) traveledAngle += circles * 360;
                }
            }
            // -----------------------------------------------------
            // Calcute how many segments we need to draw
            // -----------------------------------------------------


            float ramp_vertices = Math.Abs(r * traveledAngle);
            // Segment count is |radius × sweep| / 20, e.g. radius 10 over 90 degrees gives 45. It
            // is capped at 100 unless P is present, and an S word overrides it.
            ramp_vertices = ramp_vertices / 20;
            segment = (int)ramp_vertices;
            if (!GS.hasP)
            {
                if (segment > 100) segment = 100;
            }
            if (GS.hasS)
            {
                segment = (int)GS.s;
            }
            else
            {
                // Fewer than two segments: only the target point is added and the arc is not
                // interpolated.
                if (segment < 2)
                {//if this is a zero length move, add it as a new path with the same start and end points
                    StartX = targetX + G54OffsetX;
                    StartY = targetY + G54OffsetY;
                    float StartZ = targetZ + G54OffsetZ;
                    targetX = GS.hasX ? GS.x : targetX;
                    targetY = GS.hasY ? GS.y : targetY;
                    targetZ = GS.hasZ ? GS.z : targetZ;
                    float EndX, EndY, EndZ;
                    EndX = targetX + G54OffsetX;
                    EndY = targetY + G54OffsetY;
                    EndZ = targetZ + G54OffsetZ;                        
                    point3Ds.Add(new Point3D( EndX, EndY, EndZ));
                    return true;
                }
                // Arcs that get at least two segments use no fewer than five.
                if (segment < 5)
                    segment = 5;
            }
            
            // Calcute How much angle each segment step by
            float StepAngle = traveledAngle / segment;
            // The first point is placed one step past the start angle, so the start point itself
            // is not repeated.
            float arcStart = startAngle + StepAngle;

            float StepZ = deltaZ / segment;            
            int TotalSegments = segment;           

            // The counter advances by Rate while the angle advances one StepAngle per point; for
            // example 45 segments at Rate 1 give 45 points, and at Rate 10 give 5 points.
            for (float j = 0; j < TotalSegments; j += smallest_e)
            {
                // Compute pointX and pointY
                float radians = arcStart / 57.29578f;
                float t = r * ((float)Math.Cos(((double)radians)));
                float p = r * ((float)Math.Sin(((double)radians)));
                // Point on the circle with the G54 offset added; Z climbs by StepZ each point to
                // form the helix.
                StartX = (float)(circleCenterX + t);
                StartY = (float)(circleCenterY + p);
                float tis = (float)StartX + G54OffsetX;
                float tit = (float)StartY + G54OffsetY;
                float tos = targetZ + G54OffsetZ;
                point3Ds.Add( new Point3D(tis,tit,tos));

                targetZ = targetZ + StepZ;
                // Kept within 0 to 360 by the modulo; a negative sweep can leave the value
                // negative, which cos and sin still handle.
                arcStart = (arcStart + StepAngle) % 360;
            }
            return true;        
            
        }


        /// <summary>
        /// Returns true when ForwardMoveLine should hold this line for stepping. Arcs are always
        /// true. G90/G91 and drill/laser on/off return true without adding points, so the next
        /// ForwardMoveLine call finishes them at once. Any other command returns false and is
        /// skipped.
        /// </summary>
        public bool ProcessGCodeShort(GCodeShort GS, float Rate)
        {
            bool returnVal = false;
            switch (GS.compressedCommand)
            {
                case (int)GCodes.LINEARMOVE:
                case (int)GCodes.LINEARRAPIDMOVE:                   
                    returnVal = ProcessLine(GS, Rate);                    
                    break;
                case (int)GCodes.CLOCKWISEARCMOVE:
                case (int)GCodes.COUNTERCLOCKWISEARCMOVE:
                    returnVal = ProcessG0203(GS, Rate);
                    returnVal = true;
                    break;
                case (int)GCodes.SET_ABSOLUTE_POSITIONING: //G90
                case (int)GCodes.SET_RELATIVE_POSITIONING: //G91
                    returnVal = true;
                    break;
                case (int)GCodes.ENABLE_DRILL:
                case (int)GCodes.ENABLE_LASER:
                case (int)GCodes.DISABLE_DRILL:
                case (int)GCodes.DISABLE_LASER:
                    returnVal = true;
                    break;
            }
            return returnVal;
        }

        /// <summary>
        /// Advances the simulation by one step. Passing a line number jumps there and restarts that
        /// line. A new line is parsed and processed, non-move lines are skipped one per call, and
        /// an ongoing move advances one point. Returns the line number now current.
        /// </summary>
        public int ForwardMoveLine(int line = -1)
        {
            if (line != -1)
            {
                CurrentLineProcessing = false;
                CurrentLineIndex = 0;
                CurrentLineNumber = line;
            }
            if (CurrentLineProcessing == false)
            {
                point3Ds.Clear();
                // At or past the end of the editor's lines it returns without change, so repeated
                // calls at the end do nothing.
                if (CurrentLineNumber >= GcodeEditor.gcodeBytesList.Count) return CurrentLineNumber;

                CurrentGcodeShort = new GCodeShort(GcodeEditor.gcodeBytesList[CurrentLineNumber]);
                CurrentGcodeShort.parse(PARSE_MODE.GCODE);
                if (CurrentGcodeShort.IsMoveLine == false) //Not a move line, move on to the next line
                {
                    CurrentLineNumber++;
                    CurrentLineProcessing = false;
                    CurrentLineIndex = 0;
                }
                else
                {
                    // The simulation speed is passed as Rate, which sets the arc point step in
                    // ProcessG0203.
                    CurrentLineProcessing = ProcessGCodeShort(CurrentGcodeShort, displayinfo.SpeedForSimulation);
                    if (CurrentLineProcessing == false)
                        CurrentLineNumber++;
                    CurrentLineIndex = 0;
                }
            }
            else
            {
                CurrentLineIndex++;
                // Once past the last point the line is finished and the next call starts the
                // following line.
                if (CurrentLineIndex >= point3Ds.Count)
                {
                    CurrentLineProcessing = false;
                    CurrentLineNumber++;
                    // The index is held on the last point so DrawShortGcode can still draw the
                    // completed move; with no points it becomes -1, but DrawShortGcode returns
                    // early on an empty list.
                    CurrentLineIndex = point3Ds.Count - 1;
                }
            }

            return CurrentLineNumber;
        }

        /// <summary>
        /// A change of head fires RequestUpdateHeadPanel before the null check, so the panel
        /// updates even when that head has no mesh. The mesh is drawn at the nozzle position at
        /// scale 3.
        /// </summary>
        public void DrawHeader(float x, float y, float z, int headerIndex, Color toolColor)
        {
            if (LastHeaderIndex != headerIndex)
            {
                LastHeaderIndex = headerIndex;
                this.RequestUpdateHeadPanel.Invoke(headerIndex);
            }
            Vector3 translate = new Vector3(x + 000f, y - 00f, z - 00f);
            if (StlHeadList[LastHeaderIndex] == null) return;           
            StlHeadList[LastHeaderIndex].Draw(HeadStlColors[LastHeaderIndex], translate, new Vector3(0, 0, 0), new Vector3(3f, 3f, 3f));            
        }

        /// <summary>
        /// G0 always counts as rapid. In non-NC files a G1 without an E word is also rapid (a
        /// travel move), while in NC files G1 is always a cutting move.
        /// </summary>
        bool IsRapidMove(GCodeShort gs)
        {
            bool Ret = false;
            if (gs.compressedCommand == (int)GCodes.LINEARRAPIDMOVE) return true;
            if (gs.compressedCommand == (int)GCodes.LINEARMOVE && GcodeFileType != GCODEFILETYPE.NC)
            {
                if (!gs.hasE)
                {
                    Ret = true;
                }
                else Ret = false;
                    
            }
            return Ret;
        }
        /// <summary>
        /// Draws the current move's points before CurrentLineIndex as a line strip: thin gray for
        /// rapids, width 2 in the simulation colour otherwise. NozzlePos is then moved to the point
        /// at CurrentLineIndex.
        /// </summary>
        public void DrawShortGcode()
        {
            if (CurrentGcodeShort == null) return;
            if (point3Ds.Count == 0) return;
            bool IsRapid = IsRapidMove(CurrentGcodeShort);
            float LineWidth = IsRapid ? 0.1f : 2.0f;
            GLUtils.SetGLMaterialColor(IsRapid ? Color.Gray : displayinfo.CurrentLineColorInSimulation  , true);
            GL.LineWidth(LineWidth);
            GL.Begin(BeginMode.LineStrip);
            // Draw previous gcode
            for (int i = 0; i < CurrentLineIndex; i ++)
            {
                GL.Vertex3(point3Ds[i].ToVector3());
            }
            NozzlePos = point3Ds[CurrentLineIndex];
            GL.End();
            GLUtils.SetShineOffToGL();

        }

        /// <summary>
        /// Sets up the visual for a simulation paint, runs Paint3D, and then draws the moving part
        /// on top. The first line is the current layer's start line only in single-layer mode for
        /// non-NC layered files. The last painted line is CurrentLineNumber - 1, because the
        /// current line is drawn by DrawShortGcode.
        /// </summary>
        public void Add3DVectorsToGL(Color[] HeadFilamentColors, bool SingleLayer, bool Playing = false  )
        {
            if (visual == null) return;
            GL.Enable(EnableCap.CullFace);
            visual.dispInfo = displayinfo;
            if (SingleLayer)
            {
                // visual.LastLayer here still holds the layer reached by the previous paint, since
                // it is zeroed before Paint3D and read back afterwards.
                if (ListLayerInfos.Count <= visual.LastLayer) visual.VisualFirstLineNumber = 0;
                else if(GcodeFileType == GCODEFILETYPE.NC || numberOfLayersTall==0 )
                    visual.VisualFirstLineNumber = 0;
                else visual.VisualFirstLineNumber = ListLayerInfos[(int)visual.LastLayer].StartLine;
            }
            else
            {
                visual.VisualFirstLineNumber = 0;
            } 
            // For example, CurrentLineNumber 25 paints lines up to 24, and 0 is clamped to 0.
            visual.VisualLastLineNumber = CurrentLineNumber - 1 < 0 ? 0 : CurrentLineNumber - 1;            
            visual.HeadFilamentColors = HeadFilamentColors;

            visual.SimulateMode = true;
            if (displayinfo.PickOnOff && !Playing)
            {
                visual.pickStartPoint = pickStartPoint;
                visual.pickEndPoint = pickEndPoint;                
                visual.pickNeedSelection = IsNeedPick;
            }
            if (!Playing)
            {
                visual.IsSelected = true;
                visual.selectionStart = GcodeEditor.row;
                visual.selectionEnd = GcodeEditor.selRow;
                // Editor selection can run backwards, so start and end are swapped to keep start ≤
                // end.
                if (visual.selectionStart > visual.selectionEnd)
                {
                    int t = visual.selectionEnd;
                    visual.selectionEnd = visual.selectionStart;
                    visual.selectionStart = t;
                }
                visual.pickSelectedLine = -1;
            }
            else visual.IsSelected = true;
            // Files flagged as too big to display are always drawn in File mode.
            visual.gcodeRenderMode = FileToBigDisplayOnly1E6lines ? GcodeRenderMode.File:displayinfo.RenderMode;
            if (RequestUpdateVBOs)
            {
                // NC files use the default simulation line width, and other files use filament
                // thickness; a LayerHeight of zero falls back to the display default.
                visual.recalculateVBO
                (GcodeFileType == GCODEFILETYPE.NC ? displayinfo.DefaultLineWidthInSimulation :  displayinfo.FilamentThinkness, 
                LayerHeight > 0.0f ? LayerHeight : displayinfo.DefualtLayerHeight,
                displayinfo.FilamentDiameter
                );
                RequestUpdateVBOs = false;
            }
            // Zeroed before painting because Paint3D reports the last layer, line and tool it
            // reached through these fields.
            visual.LastLayer = 0;
            visual.LastfLine = 0;
            visual.LastToolNumber = 0;

            visual.FeatureColors = FeatureColors; // Copy the FeatureColors array to visual
            visual.parentObject = this;
            visual.LastPosition.Zero();
            visual.Paint3D();            
            TopLayer = visual.LastLayer;
            
            // The end of the painted lines becomes the start point that ProcessLine and
            // ProcessG0203 use for the next move.
            LastLinePositon = visual.LastPosition;
            NozzlePos = LastLinePositon;
            // DrawShortGcode may move NozzlePos onto the current move's point, so the head is
            // drawn there rather than at the painted end.
            DrawShortGcode();
            DrawHeader(NozzlePos.X, NozzlePos.Y, NozzlePos.Z, visual.LastToolNumber, visual.LastColor);
            if (displayinfo.PickOnOff && IsNeedPick && !Playing)
            {
                // Only a pick result above zero moves the editor.
                if (visual.pickSelectedLine > 0)
                {
                    GcodeEditor.Goto(visual.pickSelectedLine);
                    SelectedObjectFromPick();
                }
            }
            else if (Playing)
            {
                // During playback the editor follows the line being simulated.
                GcodeEditor.Goto( CurrentLineNumber );
            }
            regularMoveLength = visual.RegularMoveLength;
            rapidMoveLength = visual.RapidMoveLength;
        }
        /// <summary>
        /// Clears the current move and the editor text; CurrentLineNumber is left unchanged until
        /// ForwardMoveLine is given a line.
        /// </summary>
        public void Reset()
        {
            CurrentGcodeShort = null;
            CurrentLineIndex = 0;
            GcodeEditor.Text = "";
        }
    }
}
