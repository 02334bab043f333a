/*
 * Reads plot files into a list of begin/end segments in Moves3D, draws them with OpenGL and turns
 * the drawn points into G-code. loadFile picks a parser by extension: .PRN text lines, SVG path
 * lines, or HPGL instructions from Hpgl.HpglFile for .PLT and every other file. Pen-down HPGL
 * segments go through Create3DVectorForLine, which also collects connected segments into integer
 * paths scaled by 100. In this class the moves array is only refilled by Add3DVectorsToGL, which
 * writes rotated, scaled and offset copies of the segment ends, so Center and CreateGcode use
 * whatever the last draw produced. Static Offset helpers and the nested VectorF struct shift
 * GraphicsPath points sideways along their edges. TRACE is defined so that the Trace call in
 * Center is compiled in.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Drawing2D;
using ClipperLib;

namespace Repetrel
{
    /// <summary>
    /// One loaded plot, kept both as 3D segments in Moves3D and as flat point pairs in moves.
    /// </summary>
    [Serializable]
    public class HPGLActionObject : ActionObject
    {
        /// <summary>
        /// Connected pen paths in hundredths of a drawing unit. Create3DVectorForLine adds the path
        /// it was building here only when a new segment fails to continue it, so the path still
        /// being built stays in MovePath.
        /// </summary>
        public List<List<IntPoint>> InsetOffsetPaths = new List<List<IntPoint>>();
        public List<List<IntPoint>> solution = new List<List<IntPoint>>();
        /// <summary>
        /// Built for every file that loadFile reads, but only the .PLT and default branches use its
        /// Instructions.
        /// </summary>
        Hpgl.HpglFile m_hpgl = null;
		public DrillActionGroup CurrentDrillActionGroup;
		
		private PointF oldlineStart;
		/// <summary>
		/// End of the last segment given to Create3DVectorForLine. It starts at (0,0), so a first
		/// segment that begins at the origin joins the initial path.
		/// </summary>
		private PointF oldlineEnd;
		private PointF LineStart;
		private PointF LineEnd;

        /// <summary>
        /// Groups of paths in hundredths of a unit. Add3DVectorsToGL draws them when
        /// ProjectComposer.writeOffsets is set.
        /// </summary>
        private List<List<List<IntPoint>>> masterClipperPath = new List<List<List<IntPoint>>>();
        /// <summary>
        /// The path that Create3DVectorForLine is building. Each segment adds both of its ends.
        /// </summary>
        private List<IntPoint> MovePath = new List<IntPoint>();
        private polyline thePolyLine = null;
        public PointF dxfObjectCenter = default(PointF);
        private ZalnotraElement workingDXFElement = new ZalnotraElement();
        public float CurrentHoleSize = 0;
        public int NextToolNumber = 1;
        public List<DrillActionGroup> toolList = new List<DrillActionGroup>();
        public List<ZalnotraElement> DxfObjectsList = new List<ZalnotraElement>();
        public List<ZalnotraElement> SortedDxfObjectsList = new List<ZalnotraElement>();
        public List<ZalnotraElement> WorkDxfObjectsList = new List<ZalnotraElement>();
        public int dxfListIndex = 0;
        /// <summary>
        /// Z given to SVG points. loadFile resets it to 0 and raises it by 0.5 for each SVG layer.
        /// </summary>
        public float CurrentLayerZ = 0;
        public float LastX = 0;
        public float LastY = 0;

        public HPGLActionObject()
        {
            actionType = ActionType.HPGL;
        }
		/// <summary>
		/// Clears Moves3D and fills it from the file. .PRN files are parsed line by line as PU/PD
		/// text. Any other file is first shown in RTBRawTextDisplay and then read as SVG, as .PLT
		/// or as HPGL drill output. HPGL and PRN coordinates are divided by 40, and SVG coordinates
		/// are used unchanged.
		/// </summary>
		public void loadFile(string PlotFileName)
        {

            bool PenDown = false;
            // Previous absolute position in raw plotter units. It stays at 0 until the first
            // PlotAbsolute instruction.
            double oldx = 0;
            double oldy = 0;
            float x1 = 0;
            float y1 = 0;
            string output = "";
            string[] xysplit;
            // Current pen position while parsing .PRN lines, already divided by 40.
            float fx, fy;
            fx = 0;
            fy = 0;

            // Only Moves3D is reset here. InsetOffsetPaths and MovePath keep what earlier loads
            // added through Create3DVectorForLine.
            Moves3D.Clear();
            BeginEndMove3D move = new BeginEndMove3D();

            // The HPGL parser runs before the extension is checked, so every file type must be
            // something it can construct from.
            m_hpgl = new Hpgl.HpglFile(PlotFileName);
            if (PlotFileName.ToUpper().EndsWith(".PRN"))
            {
                string entirefile;
                string[] filelinearray;
                using (System.IO.TextReader tr = System.IO.File.OpenText(PlotFileName))
                {
                    entirefile = tr.ReadToEnd();
                    // The raw text is shown only when a display is attached in this branch.
                    if (RTBRawTextDisplay != null)
                   {
                        RTBRawTextDisplay.Clear();
                        RTBRawTextDisplay.AppendLine(entirefile, true);
                    }
                }
                // Splitting on '\n' alone leaves any '\r' on each line; the coordinate parsing
                // below trims it with the ';'.
                filelinearray = entirefile.Split(new char[] { '\n' });
                foreach (string lineString in filelinearray)
                {
                    // A fresh move is built for every line, but only PD lines add it to Moves3D.
                    // PU lines just move fx and fy.
                    move = new BeginEndMove3D();
                    if (lineString.StartsWith("PU"))
                    {
                        // Substring(2) drops the command letters. When the rest does not split
                        // into exactly two fields, as in a bare "PU;", x1 and y1 keep their last
                        // values, so the pen stays where it was.
                        xysplit = lineString.Substring(2).Split(new char[] { ',' });
                        if (xysplit.Length == 2)
                        {
                            // The X field is not trimmed, so it must be a plain number, or
                            // Convert.ToSingle throws a FormatException.
                            x1 = (float)(System.Convert.ToSingle(xysplit[0], CultureInfo.InvariantCulture) / 40.0f);
                            // Trailing terminator characters of the Y field are dropped, and
                            // dividing by 40 turns plotter units into drawing
                            // units, e.g. "PU4000,2000;\r" gives 100, 50.
                            y1 = (float)(System.Convert.ToSingle(xysplit[1].TrimEnd(new char[] { ';', '\r', ' ' }), CultureInfo.InvariantCulture) / 40.0f);
                        }
                        // A pen-up only repositions the pen, so the next PD segment starts from
                        // here.
                        move.start.X = fx;
                        move.start.Y = fy;
                        move.end.X = x1;
                        move.end.Y = y1;
                        fx = x1;
                        fy = y1;
                        PenDown = false;
                    }
                    else if (lineString.StartsWith("PD"))
                    {
                        xysplit = lineString.Substring(2).Split(new char[] { ',' });
                        if (xysplit.Length == 2)
                        {
                            x1 = (float)(System.Convert.ToSingle(xysplit[0], CultureInfo.InvariantCulture) / 40.0f);
                            y1 = (float)(System.Convert.ToSingle(xysplit[1].TrimEnd(new char[] { ';', '\r', ' ' }), CultureInfo.InvariantCulture) / 40.0f);
                        }
                        move.start.X = fx;
                        move.start.Y = fy;
                        move.end.X = x1;
                        move.end.Y = y1;
                        // Draws a segment from the previous position. For example, "PU4000,2000;"
                        // followed by "PD8000,2000;" adds (100,50) to (200,50).
                        Moves3D.Add(move);
                        fx = x1;
                        fy = y1;
                        PenDown = true;
                    }
                    else
                    {
                    }
                }//foreach line
            }
            else
            {
                using (System.IO.TextReader tr = System.IO.File.OpenText(PlotFileName))
                {
                        // The whole text goes into the display, and the SVG branch below reads it
                        // back from there.
                        RTBRawTextDisplay.Text = tr.ReadToEnd();
                }
                output = "";
                if (PlotFileName.ToUpper().EndsWith(".SVG"))
                {
                    // Collects a group's opening tag and its path lines until the matching "</g>"
                    // turns them into one layer string.
                    System.Text.StringBuilder tb = new System.Text.StringBuilder();

                    float minx = 0;
                    float miny = 0;
                    float lastx = 0;
                    // The layer array is sized by counting "<g id=" occurrences, and it grows when
                    // a "</g>" finds it full, so groups without an id attribute still fit.
                    int occurences = CountStringOccurrences(RTBRawTextDisplay.Text, "<g id=");
                    int count = 0;
                    string[] layerarray = new string[occurences];
                    foreach (string s in RTBRawTextDisplay.Text.Split(new char[] { '\n' }))
                    {
                        string ss = s.Trim(new char[] { ' ' });
                        // "<g" lines are kept untrimmed and "<path" lines trimmed. Every closing
                        // tag cuts a layer from what was gathered so far, so a nested group closes
                        // a layer of its own.
                        if (ss.StartsWith("<g"))
                        {
                            tb.Append(s + "\n");
                        }
                        else if (ss.StartsWith("</g>"))
                        {
                            // Grows the array when there are more closing tags than "<g id="
                            // openings, as with groups that have no id.
                            if (count >= layerarray.Length) Array.Resize(ref layerarray, count + 1);
                            layerarray[count] = tb.ToString();
                            tb.Clear();
                            count++;
                        }
                        else if (ss.StartsWith("<path"))
                        {
                            tb.Append(ss + "\n");
                        }

                    }
                    // Each layer gets its own Z height. The first is at 0, the second at 0.5, and
                    // the third at 1.0.
                    CurrentLayerZ = 0;
                    foreach (string s in layerarray)
                    {
                        string[] astring = s.Split(new char[] { '\n' });
                        foreach (string ss in astring)//each svg segment
                        {
                            // Only lines that start exactly with "<path d=" are read as geometry.
                            // A path whose first attribute is something else is skipped.
                            if (ss.Trim(new char[] { ' ' }).StartsWith("<path d="))//path
                            {
                                AddSVGMoves(ss);
                            }
                        }

                        CurrentLayerZ += 0.5f;
                    }
                }
                else if (PlotFileName.ToUpper().EndsWith(".PLT"))
                {
                    // Pen state comes from PD and PU instructions, and only PlotAbsolute
                    // instructions add geometry. The continue skips all other instructions.
                    foreach (Hpgl.Instructions.IInstruction instruction in m_hpgl.Instructions)
                    {
                        if (instruction is Hpgl.Instructions.PenDown) PenDown = true;
                        output = instruction.ToString();
                        if (instruction is Hpgl.Instructions.PenUp) PenDown = false;

                        Hpgl.Instructions.PlotAbsolute move4 = instruction as Hpgl.Instructions.PlotAbsolute;
                        if (move4 == null)
                            continue;

                        // A segment is drawn only while the pen is down, from the previous
                        // absolute position to this one.
                        if (PenDown)
                        {
                            {

                                // HPGL coordinates are divided by 40 to turn plotter units into
                                // millimetres, e.g. 4000 becomes 100. The first pen-down segment
                                // starts from the origin, because oldx and oldy begin at 0.
                                Create3DVectorForLine(new PointF((float)oldx / 40.0f, (float)oldy / 40.0f), new PointF((float)move4.X / 40.0f, (float)move4.Y / 40.0f));
                            }
                        }
                        // The position is updated for every absolute move, drawn or not, so a
                        // pen-up move sets the start of the next pen-down segment.
                        oldx = (float)move4.X;
                        oldy = (float)move4.Y;

                    }
                }
                else //extruder hpgl drill format
                {

                    // Same pen-state logic as the .PLT branch, applied to every file that is not
                    // .PRN, .SVG or .PLT.
                    foreach (Hpgl.Instructions.IInstruction instruction in m_hpgl.Instructions)
                    {
                        if (instruction is Hpgl.Instructions.PenDown) PenDown = true;
                        if (instruction is Hpgl.Instructions.PenUp) PenDown = false;

                        if (instruction is Hpgl.Instructions.PlotAbsolute)
                        {

                            Hpgl.Instructions.PlotAbsolute move4 = instruction as Hpgl.Instructions.PlotAbsolute;

                            if (PenDown)
                            {
                                Create3DVectorForLine(new PointF((float)oldx / 40.0f, (float)oldy / 40.0f), new PointF((float)move4.X / 40.0f, (float)move4.Y / 40.0f));
                            }
                            oldx = (float)move4.X;
                            oldy = (float)move4.Y;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Splits one SVG path line on spaces and reads each numeric token together with the one
        /// after it as X and Y. For "&lt;path d="M 0 0 L 10 0 L 10 10 z"/&gt;" it adds (0,0)-(10,0)
        /// and (10,0)-(10,10), and on "z" it adds (10,10)-(0,0) back to the first point and stops
        /// reading the line.
        /// </summary>
        public void AddSVGMoves(string pathstring)
        {
            
            string[] coordarray = pathstring.Split(new char[] { ' ' });
            float x1 = 0;
            float y1 = 0;
            float lastx = 0;
            float lasty = 0;

            Point3D p2;
            Point3D pstart = new Point3D();
            Point3D plast = new Point3D();
            BeginEndMove3D be;
            bool firstpoint = true;
            string s;
            char[] removechar = new char[] { '"', ' ' };
            for (int i = 0; i < coordarray.Length; i++)
            {
                s = coordarray[i].Trim(removechar);
                // Only a lowercase "z" closes the path. Anything after it on the line is ignored.
                if (s.StartsWith("z"))
                {
                    be = new BeginEndMove3D();
                    be.start = plast;
                    be.end = pstart;
                    Moves3D.Add(be);
                    return;
                }
                // Tokens that start with a letter or a minus sign are not read as coordinates. A
                // token such as "M10" or "-5" is therefore skipped, and the tokens after it are
                // paired from there on.
                if (s.Length > 0 && s[0] >= '0' && s[0] <= '9' && s[0] != '-')
                {
                    x1 = System.Convert.ToSingle(coordarray[i].Trim(removechar), CultureInfo.InvariantCulture);
                    // The index moves on by one extra step, so the Y token is used here and not
                    // read again as a new X.
                    i++;
                    y1 = System.Convert.ToSingle(coordarray[i].Trim(removechar), CultureInfo.InvariantCulture);
                    p2 = new Point3D();
                    p2.X = x1;
                    p2.Y = y1;
                    p2.Z = CurrentLayerZ;
                    // The first pair only sets the start point. Each later pair adds a segment
                    // from the previous point, at CurrentLayerZ.
                    if (firstpoint)
                    {
                        pstart = p2;
                        plast = pstart;
                        firstpoint = false;
                    }
                    else
                    {
                         be = new BeginEndMove3D();
                        be.start = plast;
                        be.end = p2;
                        Moves3D.Add(be);
                        plast = p2;
                    }
                }
            }
        }
        /// <summary>
        /// Draws nothing when the object is suppressed or has no segments. It flattens Moves3D into
        /// moves as start/end pairs and transforms them about their centroid. Every pair is emitted
        /// as a GL line, followed by the optional offset paths. Selected objects are drawn in
        /// fuchsia.
        /// </summary>
        public void Add3DVectorsToGL()
        {
            if (supressed) return;
            if (Moves3D.Count < 1) return;

            Color fc = FaceColor;
            if (ISSELECTED) fc = Color.Fuchsia;
            Utils.GLUtils.SetGLMaterialColor(fc, true);

            float cx = 0;
            float cy = 0;
            // Two points per segment, so moves[2k] and moves[2k+1] are the ends of Moves3D[k].
            int NoPts = Moves3D.Count * 2;

            int Mindex = 0;

            int Moveindex = 0;
            int intloop = 0;
            moves = new PointF[NoPts];
            Moveindex = 0;
            for (; Moveindex < NoPts; Moveindex += 2)
            {
                moves[Moveindex] = new PointF(Moves3D[Mindex].start.X, Moves3D[Mindex].start.Y);
                moves[Moveindex + 1] = new PointF(Moves3D[Mindex].end.X, Moves3D[Mindex].end.Y);
                cx += Moves3D[Mindex].start.X;
                cx += Moves3D[Mindex].end.X;
                cy += Moves3D[Mindex].start.Y;
                cy += Moves3D[Mindex].end.Y;
                Mindex++;
            }
            // Averages every endpoint, so shared joints count twice. For example, (0,0)-(10,0) and
            // (10,0)-(10,10) give cx = 30/4 = 7.5 and cy = 10/4 = 2.5.
            cx /= NoPts;
            cy /= NoPts;

            PointF center = new PointF(cx, cy);
            Matrix transform = new Matrix();
            float angle = rotationX;
            // With Append, the steps run in the order written: rotate by rotationX degrees about
            // the centroid, scale about the origin, then translate. The transformed points replace
            // the contents of moves.
            transform.RotateAt(angle, center, MatrixOrder.Append);
            transform.Scale(scaleX, scaleY, MatrixOrder.Append);
            transform.Translate(xOffset, yOffset, MatrixOrder.Append);
            transform.TransformPoints(moves);

            GL.Begin(PrimitiveType.Lines);
            Moveindex = 0;
            for (; Moveindex < NoPts; Moveindex++)
            {
                // Both ends use the segment's start Z, so a segment whose ends differ in Z is
                // drawn flat at its start height.
                GL.Vertex3(moves[Moveindex].X, moves[Moveindex].Y, zOffset + Moves3D[intloop].start.Z);
                Moveindex++;
                GL.Vertex3(moves[Moveindex].X, moves[Moveindex].Y, zOffset + Moves3D[intloop].start.Z);
                intloop++;
            }

            // The offset paths share the open GL_LINES batch. They are divided by 100 to undo the
            // hundredths scale and shifted by the offsets only, without rotation or scale. They
            // are drawn at the first segment's end Z, with no zOffset.
            if (ProjectComposer.writeOffsets)
            {
                PointF pr;
                PointF p1;
                PointF B2;
                foreach (List<List<IntPoint>> Lolp in masterClipperPath)
                {
                    foreach (List<IntPoint> SubList in Lolp)
                    {
                        if (SubList.Count > 0)
                        {
                            PointF first = new PointF(SubList[0].X / 100.0f, SubList[0].Y / 100.0f);
                            p1 = first;
                            B2 = first;
                            foreach (IntPoint P1 in SubList)
                            {
                                pr = new PointF(P1.X / 100.0f, P1.Y / 100.0f);
                                GL.Vertex3(p1.X + xOffset, p1.Y + yOffset, Moves3D[0].end.Z);
                                GL.Vertex3(pr.X + xOffset, pr.Y + yOffset, Moves3D[0].end.Z);
                                p1 = pr;
                            }
                            // last
                            GL.Vertex3(p1.X + xOffset, p1.Y + yOffset, Moves3D[0].end.Z);
                            GL.Vertex3(B2.X + xOffset, B2.Y + yOffset, Moves3D[0].end.Z);
                        }
                    }
                }
            }
            GL.End();
        }
        /// <summary>
        /// Sends the first start point and every segment end, truncated to integers, to the
        /// ear-cutting form, then shows it and runs its cut action. Moves3D must hold at least one
        /// segment, or indexing [0] throws.
        /// </summary>
        public void ShowDialog()
        {
            PolygonCuttingEarInterface.frmCuttingEars frmCutting = new PolygonCuttingEarInterface.frmCuttingEars();

            frmCutting.rdoSelect.Checked = true;
            frmCutting.m_alSelectedPts.Add(new Point((int)Moves3D[0].start.X, (int)Moves3D[0].start.Y));
            frmCutting.DrawCross((int)Moves3D[0].start.X, (int)Moves3D[0].start.Y);
            int count = 0;

            foreach (BeginEndMove3D be3 in Moves3D)
            {
                count++;

                frmCutting.m_alSelectedPts.Add(new Point((int)be3.end.X, (int)be3.end.Y));
                frmCutting.DrawCross((int)be3.end.X, (int)be3.end.Y);


            }
            frmCutting.Show();
            frmCutting.btnCut_Click(null, null);
        }

        /// <summary>
        /// Adds a segment to Moves3D and records both ends in MovePath, scaled by 100. When the
        /// start does not equal the last end, the current MovePath is stored in InsetOffsetPaths
        /// and a new one begins. For example, (0,0)-(1,0) then (1,0)-(1,1) gives one path of
        /// (0,0),(100,0),(100,0),(100,100), so joints appear twice.
        /// </summary>
        public void Create3DVectorForLine(PointF startPoint, PointF endPoint)
        {
            BeginEndMove3D moveVector = new BeginEndMove3D();
            if (oldlineEnd != startPoint)
            {
                InsetOffsetPaths.Add(MovePath);
                MovePath = new List<IntPoint>();
                oldlineStart = startPoint;
            }
            moveVector.start.X = startPoint.X ;
            moveVector.start.Y = startPoint.Y ;
            IntPoint NewMove;
            {
                // Multiplying by 100 keeps two decimals as integers. The X value is truncated by
                // the int cast, so 1.239 becomes 123.
                NewMove = new IntPoint((int)(moveVector.start.X * 100), (moveVector.start.Y * 100));
                MovePath.Add(NewMove);
            }
            moveVector.end.X = endPoint.X;
            moveVector.end.Y = endPoint.Y;
            Moves3D.Add(moveVector);

            oldlineEnd = endPoint;
            {
                NewMove = new IntPoint((int)(moveVector.end.X * 100), (moveVector.end.Y * 100));
                
                MovePath.Add(NewMove);
            }
        }

        /// <summary>
        /// Finds the bounding box of moves with each coordinate truncated to long, and returns the
        /// offsets that put its middle at the bed centre, plus the current offsets. It returns
        /// {0,0} when moves is empty. For example, bedWidth 200, X from 10 to 50 and xOffset 0 give
        /// 100 - 30 + 0 = 70.
        /// </summary>
        public int[] Center()
        {
            if (moves.Length < 1)
            {
                return new int[2];
            }


            long minx = (long)moves[0].X;
            long miny = (long)moves[0].Y;
            long maxx = (long)moves[0].X;
            long maxy = (long)moves[0].Y;

            foreach (PointF pf in moves)
            {
                if (pf.X > maxx)
                {
                    maxx = (long)pf.X;
                }
                if (pf.X < minx)
                {
                    minx = (long)pf.X;
                }
                if (pf.Y > maxy)
                {
                    maxy = (long)pf.Y;
                }
                if (pf.Y < miny)
                {
                    miny = (long)pf.Y;
                }
            }

            // These hold the box midpoints, not its size. The sum is divided after the int cast,
            // so integer division truncates, and (10+51)/2 gives 30.
            int width = (int)(maxx + minx) / 2;
            int length = (int)(maxy + miny) / 2;

            Trace.WriteLine("width = " + width.ToString() + ", height = " + length.ToString());
            int[] retOff = new int[2];
            retOff[0] = (int)(ActionObject.bedWidth / 2) - width + (int)(this.xOffset);
            retOff[1] = (int)(ActionObject.bedDepth / 2) - length + (int)(this.yOffset);
            return retOff;
        }

        public void CreateGcode()
        {
            this.CreateGcode(false);
        }
        public void CreateGcode(bool GenerateOffsetsOnly)
        {
            this.CreateGcode(GenerateOffsetsOnly, false);
        }

        /// <summary>
        /// Uses recipe 7 from ProjectComposer when no pre-recipe is set. If the recipe file is
        /// missing, the user is asked, and No aborts. It then writes the header, the path G-code
        /// from the current moves (skipped for offsets only) and the ending into the editor, and
        /// finally applies the post recipe.
        /// </summary>
        public void CreateGcode(bool GenerateOffsetsOnly, bool Generate4thAxisVectorTracking)
        {
            if (string.IsNullOrEmpty(this.PRERECIPEFORGCODE))
            {
                this.PRERECIPEFORGCODE = ProjectComposer.getRecipe(7);
            }

            if (!System.IO.File.Exists(this.PRERECIPEFORGCODE))
            {
                DialogResult dr = MessageBox.Show("Invalid Recipe", "Continue without Recipe?", MessageBoxButtons.YesNo);
                if (dr == DialogResult.No) return;
            }

            this.ClearTextAndReadRecipe(this.PRERECIPEFORGCODE);

            StringBuilder sb = new StringBuilder();

            sb.Append(this.CreateGcodeHeader());

            if (!GenerateOffsetsOnly)
            {
                sb.Append(
                (CreateGCodeFromPathPoints(Generate4thAxisVectorTracking, moves)));
			}

            sb.Append(this.CreateEndingGcode());

            this.GcodeEditor.AppendLine(sb.ToString(), true);

            this.LastTextReadReceipe(POSTRECIPEFORGCODE);
        }

        public PointF[] moves = new PointF[0];
        private bool sizeChanged = false;

        public string CreateGCodeFromPathPoints()
        {
            return this.CreateGCodeFromPathPoints(false);
        }
        public string CreateGCodeFromPathPoints(bool GenVectorDriveValues)
        {
            return CreateGCodeFromPathPoints(GenVectorDriveValues, moves);
        }
        /// <summary>
        /// Counts non-overlapping matches by jumping past each hit. For example, "aaaa" with "aa"
        /// gives 2, not 3.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of the string 'text'.
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }
        #region CNCPath2D
        /// <summary>
        /// Offsets a path in 2D normal to the path.
        /// </summary>
        /// <param name="path">Path to offset.</param>
        /// <param name="offset">Offset amount.</param>
        /// <returns>Offset path.</returns>
        public static GraphicsPath Offset(GraphicsPath path, float offset)
        {
            if (path == null) throw new ArgumentNullException("path");

            if (path.PointCount < 2) throw new ArgumentException(null, "path");

            PointF[] points = new PointF[path.PointCount];

            for (int i = 0; i < path.PointCount; i++)
            {
                PointF current = path.PathPoints[i];
                PointF prev = GetPreviousPoint(path, i);
                PointF next = GetNextPoint(path, i);

                PointF offsetedCurrent = Offset(prev, current, next, offset);
                points[i] = offsetedCurrent;
            }

            GraphicsPath offsettedPath = new GraphicsPath(points, path.PathTypes);
            return offsettedPath;
        }private static PointF? GetClosingPoint(GraphicsPath path, ref int index)
        {
            for (int i = index + 1; i < path.PointCount; i++)
            {
                if (IsClosingPoint(path, i))
                {
                    index = i;
                    return path.PathPoints[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches backward from index for the nearest point whose type is exactly Start. It
        /// returns that point and updates index, or returns null.
        /// </summary>
        private static PointF? GetStartingPoint(GraphicsPath path, ref int index)
        {
            for (int i = index - 1; i >= 0; i--)
            {
                if (IsStartingPoint(path, i))
                {
                    index = i;
                    return path.PathPoints[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The point before index is simply the previous point, except at a figure start. There the
        /// figure's closing point is used. If that closing point lies on the start, the lookup
        /// moves to the closing point so that a zero-length edge gives no direction. With no
        /// closing point, the next point is mirrored through the current one, so (0,0) with next
        /// (10,0) yields (-10,0).
        /// </summary>
        private static PointF GetPreviousPoint(GraphicsPath path, int index)
        {
            if (IsStartingPoint(path, index))
            {
                int closindex = index;
                var closingPoint = GetClosingPoint(path, ref closindex);

                if (closingPoint != null)
                {
                    if (closingPoint != path.PathPoints[index]) return closingPoint.Value;

                    return GetPreviousPoint(path, closindex);
                }
            }
            else
            {
                return path.PathPoints[index - 1];
            }

            PointF current = path.PathPoints[index];
            PointF next = path.PathPoints[index + 1];
            return current + VectorF.Substract(current, next);
        }

        /// <summary>
        /// Mirror of GetPreviousPoint. A closing point wraps to its figure's start, and an ordinary
        /// point returns index+1. The last point, or the one before the next figure's start,
        /// mirrors its previous point, so (10,0) after (0,0) yields (20,0).
        /// </summary>
        private static PointF GetNextPoint(GraphicsPath path, int index)
        {
            if (IsClosingPoint(path, index))
            {
                int startindex = index;
                var startingPoint = GetStartingPoint(path, ref startindex);

                if (startingPoint != null)
                {
                    if (startingPoint != path.PathPoints[index]) return startingPoint.Value;

                    return GetNextPoint(path, startindex);
                }
            }
            else if (index != path.PointCount - 1 && !IsStartingPoint(path, index + 1))
            {
                return path.PathPoints[index + 1];
            }

            PointF current = path.PathPoints[index];
            PointF prev = path.PathPoints[index - 1];
            return current + VectorF.Substract(current, prev);
        }

        /// <summary>
        /// Tests a bit, because CloseSubpath is combined with the line or curve type of the last
        /// point.
        /// </summary>
        private static bool IsClosingPoint(GraphicsPath path, int index)
        {
            return (path.PathTypes[index] & (byte)PathPointType.CloseSubpath) == (byte)PathPointType.CloseSubpath;
        }

        /// <summary>
        /// Start has no flag bits, so an exact match is needed rather than a bit test.
        /// </summary>
        private static bool IsStartingPoint(GraphicsPath path, int index)
        {
            return path.PathTypes[index] == (byte)PathPointType.Start;
        }
        /// <summary>
        /// Offsets a point in 2D normal along a vector peprendicular to the other two points.
        /// </summary>
        /// <param name="prev">Previous point in 2D.</param>
        /// <param name="current">Offset point.</param>
        /// <param name="next">Next Point in 2D.</param>
        /// <param name="offset">Offset distance.</param>
        /// <returns>The offseted point.</returns>
        public static PointF Offset(PointF prev, PointF current, PointF next, float offset)
        {
            VectorF n = VectorF.Substract(next, current);
            n = n.DegreeRotate(Math.Sign(offset) * 90);
            n = n.Normalize() * Math.Abs(offset);

            PointF p1 = current + n;
            PointF p2 = next + n;

            VectorF np = VectorF.Substract(prev, current);
            np = np.DegreeRotate(-Math.Sign(offset) * 90);
            np = np.Normalize() * Math.Abs(offset);

            PointF np1 = current + np;
            PointF np2 = prev + np;

            var intersection = VectorF.GetIntersection(p1, p2, np1, np2);

            // Parallel edges have no crossing, so the point is just moved along the outgoing
            // edge's normal.
            if (intersection.IsEmpty)
            {
                intersection = current + n;
            }

            return intersection;
        }
        #endregion
        #region VectorF
        /// <summary>
        /// Float 2D vector used for the offset geometry. Public angles are in degrees and are
        /// converted to radians before Math.Sin and Math.Cos.
        /// </summary>
        public struct VectorF : IFormattable, IEquatable<VectorF>
        {
            private float _x;
            private float _y;

            public VectorF(float x, float y)
            {
                _x = x;
                _y = y;
            }

            public float X
            {
                get { return _x; }
                set { _x = value; }
            }

            public float Y
            {
                get { return _y; }
                set { _y = value; }
            }

            public double Length
            {
                get { return Math.Sqrt(_x * _x + _y * _y); }
            }

            /// <summary>
            /// Angle in radians, rotating counter-clockwise in standard axes. For example, (1,0) by
            /// π/2 gives approximately (0,1), since the float cosine is not exactly zero.
            /// </summary>
            public VectorF Rotate(double angle)
            {
                float c = (float)Math.Cos(angle);
                float s = (float)Math.Sin(angle);

                return new VectorF(_x * c - _y * s, _x * s + _y * c);
            }

            public VectorF DegreeRotate(double angle)
            {
                return Rotate(DegreeToGradiant(angle));
            }
            /// <summary>
            /// Intersects the infinite lines through the two point pairs, not the segments. t1 is
            /// the position along the first line and may fall outside 0..1. A zero determinant
            /// means parallel lines and returns PointF.Empty.
            /// </summary>
            public static PointF GetIntersection(PointF start1, PointF end1, PointF start2, PointF end2)
            {
                float d = (end1.X - start1.X) * (end2.Y - start2.Y) - (end1.Y - start1.Y) * (end2.X - start2.X);
                if (d == 0f)
                    return PointF.Empty; // Parallel lines
                float f = (start1.Y - start2.Y) * (end2.X - start2.X) - (start1.X - start2.X) * (end2.Y - start2.Y);
                float t1 = f / d;
                return new PointF()
                {
                    X = start1.X + (t1 * (end1.X - start1.X)),
                    Y = start1.Y + (t1 * (end1.Y - start1.Y))
                };
            }

            #region Operations
            public static PointF Add(PointF point, VectorF vector)
            {
                return new PointF(point.X + vector._x, point.Y + vector._y);
            }
            public static VectorF Add(VectorF vector1, VectorF vector2)
            {
                return new VectorF(vector1._x + vector2._x, vector1._y + vector2._y);
            }

            /// <summary>
            /// Multiplies by the reciprocal, so a zero scalar gives infinite components rather than
            /// an exception.
            /// </summary>
            public static VectorF Divide(VectorF vector, float scalar)
            {
                return vector * (1f / scalar);
            }

            public static VectorF Multiply(float scalar, VectorF vector)
            {
                return new VectorF(vector._x * scalar, vector._y * scalar);
            }

            public static VectorF Multiply(VectorF vector, float scalar)
            {
                return Multiply(scalar, vector);
            }
            public static VectorF operator *(float scalar, VectorF vector)
            {
                return Multiply(scalar, vector);

            }

            public static VectorF operator *(VectorF vector, float scalar)
            {
                return Multiply(scalar, vector);
            }

            public static PointF operator -(PointF point, VectorF vector)
            {
                return Substract(point, vector);
            }


            public static PointF operator +(VectorF vector, PointF point)
            {
                return Add(point, vector);
            }
            public static PointF operator +(PointF point, VectorF vector)
            {
                return Add(point, vector);
            }
            public static VectorF operator +(VectorF vector1, VectorF vector2)
            {
                return Add(vector1, vector2);
            }
            public static VectorF operator /(VectorF vector, float scalar)
            {
                return Divide(vector, scalar);
            }

            public static VectorF Substract(PointF point1, PointF point2)
            {
                return new VectorF(point1.X - point2.X, point1.Y - point2.Y);
            }

            public static PointF Substract(PointF point, VectorF vector)
            {
                return new PointF(point.X - vector._x, point.Y - vector._y);
            }
            #endregion

            /// <summary>
            /// Signed angle in radians from vector1 to vector2, from atan2 of the cross and dot
            /// products, in the range -π to π.
            /// </summary>
            public static double AngleBetween(VectorF vector1, VectorF vector2)
            {
                double sin = vector1._x * vector2._y - vector2._x * vector1._y;
                double cos = vector1._x * vector2._x + vector1._y * vector2._y;

                return Math.Atan2(sin, cos);
            }

            private static double GradiantToDegree(double angle)
            {
                return angle * 180 / Math.PI;
            }

            private static double DegreeToGradiant(double angle)
            {
                return angle * Math.PI / 180;
            }

            public static double DegreeAngleBetween(VectorF vector1, VectorF vector2)
            {
                return GradiantToDegree(AngleBetween(vector1, vector2));
            }

            /// <summary>
            /// A zero-length vector is returned as it is, so in Offset a zero-length edge
            /// contributes no shift.
            /// </summary>
            public VectorF Normalize()
            {
                if (Length == 0) return this;

                VectorF vector = this / (float)Length;
                return vector;
            }

            public override string ToString()
            {
                return ToString(null, null);
            }

            public string ToString(string format, IFormatProvider provider)
            {
                // The same format goes into both placeholders, and the components are joined with
                // ';'. For example, (1.5,2) with the invariant culture gives "1.5;2".
                return string.Format(provider, "{0:" + format + "};{1:" + format + "}", _x, _y);
            }

            public override int GetHashCode()
            {
                // XOR makes swapped components collide, so (1,2) and (2,1) hash alike. Equal
                // vectors still always share a hash.
                return _x.GetHashCode() ^ _y.GetHashCode();
            }
            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is VectorF)) return false;

                return Equals(this, (VectorF)obj);
            }

            public bool Equals(VectorF value)
            {
                return Equals(this, value);
            }

            public static bool Equals(VectorF vector1, VectorF vector2)
            {
                // float.Equals treats NaN as equal to NaN, unlike the == operator.
                return vector1._x.Equals(vector2._x) && vector1._y.Equals(vector2._y);
            }
        }
#endregion
    }
}
