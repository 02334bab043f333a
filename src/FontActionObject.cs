/*
 * Turns a text string and font into engraving paths. UpdateText renders the string, with a serial
 * number appended in serial mode, into a GDI+ outline that is scaled by 1/10 and Y-flipped, stores
 * it in TextPath and sets the bounds. UpdatePathPoints and UpdateRepeatPathPoints scale that
 * outline about its center and turn it into line moves and offset profiles. Add3DVectorsToGL and
 * Add2DVectorsToGDI draw those moves, and GenerateGCode emits them, repeating the object over an
 * X/Y grid. In serial mode each extra grid cell has its own move lists, which UpdateText() builds
 * in the same row-major order that the drawing and G-code loops walk.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using Utils;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.ComponentModel;
using System.Linq;
using System.Xml.Schema;
using System.Drawing.Design;

namespace Repetrel
{
    [Serializable]
    public class FontActionObject: ActionObject
    {
        [DisplayName("Serial Number")]
        [Category("Text Information")]
        public int SERIALNUMBER { get { return _SerialNumber; } set { _SerialNumber = value; } }
        [Browsable(false)]
        public bool ISSERIALNUMBER { get { return ISSerialNumber; } set { ISSerialNumber = value; } }
        /// <summary>
        /// Only raises the number; nothing here rebuilds the text, so the paths still show the old
        /// number until UpdateText runs.
        /// </summary>
        public void increment()
        {
            SERIALNUMBER += 1;
        }

        
        /// <summary>
        /// Holds the outline from the latest UpdateText(int) call. Every such call disposes it and
        /// replaces it.
        /// </summary>
        private GraphicsPath TextPath = new GraphicsPath();
        private bool ISSerialNumber = false;

        /// <summary>
        /// Moves for the serial repeat cells. Index k belongs to the (k+1)-th cell in row-major
        /// order, counted after skipping the origin cell. The list is kept out of the XML and
        /// rebuilt by UpdateText().
        /// </summary>
        [XmlIgnore]
        public List<List<BeginEndMove3D>> RepeatMoves3D = new List<List<BeginEndMove3D>>();

        /// <summary>
        /// The offset profile loops for the same cells, with one list of loops per cell.
        /// </summary>
        [XmlIgnore]
        public List<List<List<BeginEndMove3D>>> RepeatOffsetElements = new List<List<List<BeginEndMove3D>>>();
        
        public FontActionObject()
        {
            actionType = ActionType.Text;
            COLOR = Color.Yellow;
            ProfilePreview = true;
            ProfileOptionType = ProfileOptionType.Inset;
        }

        /// <summary>
        /// An empty name falls back to a .hytxt file named after the text, in a projects folder
        /// beside the installation path. The watcher is pointed at the target directory and muted
        /// while this object writes. Serialization errors are shown in a message box, and the
        /// writer is closed in either case.
        /// </summary>
        public void WriteFileToXML(string FileName)
        {
            if (FileName == "")
            {
                FileName = Constants.InstallationPath + @"\..\RepetrelProjects\" + text + ".hytxt";
            }
                     
            fileSystemWatcher.Path = Path.GetDirectoryName(FileName);
            fileSystemWatcher.EnableRaisingEvents = false;
            StreamWriter str = new StreamWriter(FileName);

            try
            {
                XmlSerializer xl = new XmlSerializer(typeof(FontActionObject));
                xl.Serialize(str, this);
            }
            catch (Exception e) { MessageBox.Show (e.ToString()); }
            finally
            {
                str.Close();
                str.Dispose();
            }
            fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Copies each public writable instance property onto a new object by reflection. Values
        /// are assigned as they are, so reference-typed ones are shared with the original. Public
        /// fields such as RepeatMoves3D are not properties, so the clone keeps its own empty lists.
        /// </summary>
        public override ActionObject Clone( )
        {
            FontActionObject fontAO = new FontActionObject( );

            foreach( PropertyInfo property in GetType( ).GetProperties( BindingFlags.Instance | BindingFlags.Public ) )
            {
                string propName = property.Name;
                object value = GetType( ).GetProperty( propName ).GetValue( this, null );
                PropertyInfo x = fontAO.GetType( ).GetProperty( propName );
                if( x != null && x.CanWrite )
                    fontAO.GetType( ).GetProperty( propName ).SetValue( fontAO, value );
            }

            fontAO.actionType = actionType;

            return fontAO;
        }

        /// <summary>
        /// Deserializes a FontActionObject and copies its public writable properties onto this
        /// instance. On a reload, the offset, scale and rotation properties are skipped, so the
        /// current placement is kept. Any failure shows a message box and returns false.
        /// </summary>
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            base.LoadFile(filename);
            FULLFILENAME = filename;
            StreamReader str = null;
            bool status = true;
            try
            {
                str = new StreamReader(filename);
                Type type = GetType();
                XmlSerializer xl = new XmlSerializer(GetType());

                FontActionObject fontAO = (FontActionObject)xl.Deserialize(str);
                PropertyInfo[] pollist = fontAO.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo property in fontAO.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    string propName = property.Name;
                    if( IsReload )
                    {
                        if( propName == "xOffset"
                            || propName == "yOffset"
                            || propName == "zOffset"
                            
                            || propName == "scaleX"
                            || propName == "scaleY"
                            || propName == "scaleZ"

                            || propName == "rotationX"
                            || propName == "rotationY"
                            || propName == "rotationZ")
                            continue;
                    }

                    object value = fontAO.GetType().GetProperty(propName).GetValue(fontAO, null);
                    PropertyInfo x = GetType().GetProperty( propName );
                    if( x != null && x.CanWrite )
                        GetType().GetProperty(propName).SetValue(this, value);
                }

                FULLFILENAME = filename;

                // The font is rebuilt from the stored FontString. If that string can't be
                // converted, it falls back to 72-point Arial and stores that font's string
                // instead.
                TypeConverter fontconverter = TypeDescriptor.GetConverter(typeof(Font));
                try
                {
                    FONT = (Font)fontconverter.ConvertFromString(fontAO.FontString);
                    FontString = fontAO.FontString;
                }
                catch (Exception) 
                {
                    FONT = new Font("Arial", 72f);
                    FontString = fontconverter.ConvertToString(FONT);
                }
            }
            catch (Exception e) 
            {
                MessageBox.Show(e.ToString());
                status = false; 
            }

            finally
            {
            }
            // The reader is closed here because the finally block is empty. It is still null if
            // opening the file failed.
            if (str != null)
            {
                str.Close();
                str.Dispose();
            }
            // This runs even after a failed load, so paths are rebuilt from whatever properties
            // were applied.
            UpdateText();
            return status;
        }

        /// <summary>
        /// Passing true keeps the object's placement; after that, the base class runs its own
        /// reload step.
        /// </summary>
        public override void ReloadFile()
        {
            LoadFile(FULLFILENAME, true);
            base.ReloadFile();
        }

        /// <summary>
        /// Tells the caller whether a change to the property with this display name requires the
        /// paths to be rebuilt. The == compares references, so boxed equal values still reach the
        /// switch.
        /// </summary>
        public override bool IsUpdatePathPoints(string PropertyName, object OldValue, object NewValue)
        {
            bool IsUpdate = false;
            if (OldValue == NewValue) return false;

                switch (PropertyName)
                {
                    case "Font":
                    case "Font.Name":
                    case "Font.Size":
                    case "Font.Unit":
                    case "Font.Bold":
                    case "Font.GdiCharSet":
                    case "Font.GdiVerticalFont":
                    case "Font.Italic":
                    case "Font.Strikeout":
                    case "Font.Underline":
                        // Any font edit refreshes FontString so that the serialized text matches
                        // FONT.
                        TypeConverter fontconverter = TypeDescriptor.GetConverter(typeof(Font));
                        FontString = fontconverter.ConvertToString(FONT);
                        IsUpdate = true;
                        break;


                    case "Text":
                    case "Size":
                    case "Function Type":
                    case "Line Num":
                    case "Line Space":
                    case "Options":
                    case "Direction":
                        IsUpdate = true;
                        break;

                    // The serial number only affects the rendered string in serial mode.
                    case "Serial Number":
                        if (FontFunctionIndex == FontFunctionType.Serial)
                            IsUpdate = true;
                        break;
                }
            return IsUpdate;
        }

        public void UpdateText()
        {
            // Example: a 3×2 grid with serial number 100 renders the base cell as 100 into
            // Moves3D, and cells 101 to 105 into RepeatMoves3D[0] to RepeatMoves3D[4].
            if (FontFunctionIndex == FontFunctionType.Serial)
            {
                // This counts every cell, including the base cell.
                int RepeatNum = RepeatXNum * RepeatYNum;
                UpdateText(SERIALNUMBER);
                UpdatePathPoints();

                RepeatMoves3D.Clear();
                RepeatOffsetElements.Clear();

                GC.Collect();
                GC.WaitForPendingFinalizers();

                // An early return leaves the repeat lists empty. The drawing and G-code code check
                // the list counts before indexing them.
                if (RepeatNum == 1 || (RepeatXOffset == 0f && RepeatYOffset == 0)) return;

                // Each call to UpdateText(int) replaces TextPath, so the repeat lists must be
                // added before UpdateRepeatPathPoints reads them, and the base cell's text is set
                // back after the last cell.
                for (int i = 1; i < RepeatNum; i++)
                {
                    RepeatMoves3D.Add(new List<BeginEndMove3D>());
                    RepeatOffsetElements.Add(new List<List<BeginEndMove3D>>());
                    UpdateText(SERIALNUMBER + i);
                    UpdateRepeatPathPoints(i - 1);
                }
                UpdateText(SERIALNUMBER);
            }
            else
            {
                // Outside serial mode the text is rendered once, with no number, and only the base
                // lists are filled.
                UpdateText(0);
                UpdatePathPoints();
            }
        }

        //serialNumber is only used with the serial font function
        public void UpdateText(int serialNumber = 0)
        {
            // A null or empty text, or a lone newline, leaves the previous TextPath and bounds in
            // place. The number is appended to the text only in serial mode.
            if (String.IsNullOrEmpty(TEXT) || TEXT == "\n") return;
            GraphicsPath mainPath = new GraphicsPath();
            if (FontFunctionIndex == FontFunctionType.Serial)
            {
                mainPath.AddString(TEXT + serialNumber.ToString(), new FontFamily(FONT.Name),
                    (int) FONT.Style, FONT.Size, new Point(0, 0), StringFormat.GenericTypographic);
            }
            else
            {
                mainPath.AddString(TEXT, new FontFamily(FONT.Name),
                    (int) FONT.Style, FONT.Size, new Point(0, 0), StringFormat.GenericTypographic);
            }
            mainPath.CloseAllFigures();
            
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // GDI+ lays text out in font units with y pointing down. Each point is scaled by 1/10
            // and y is negated, so (50, 30) becomes (5, -3).
            float Sx = 1.0f / 10.0f;
            PointF[] Points = new PointF[mainPath.PointCount];
            int i = 0;
            foreach (PointF p in mainPath.PathPoints)
            {
                Points[i].X = p.X * Sx;
                Points[i].Y = p.Y * Sx * (-1.0f);
                ++i;
            }

            TextPath.Dispose();
            // The original PathTypes are reused so that the curve and close-figure flags stay
            // aligned with the converted points.
            TextPath = new GraphicsPath(Points, mainPath.PathTypes);


            // The bounds become the object's extents, with Z flat at 0. The scale offsets in the
            // path builders depend on these values.
            RectangleF bound = TextPath.GetBounds();
            XMin = bound.Left;
            XMax = bound.Right;
            YMin = bound.Top;
            YMax = bound.Bottom;
            ZMin = ZMax = 0f;
        }

        /// <summary>
        /// Applies the same transform as UpdatePathPoints, but writes into slot repeatNumber of the
        /// repeat lists. UpdateText() must add that slot first.
        /// </summary>
        public void UpdateRepeatPathPoints(int repeatNumber, bool IsOffset = true)
        {
            Point3D Scale = new Point3D(scaleX, scaleY, scaleZ);
            Point3D Offset = new Point3D();
            // Scaling takes place about the box center, because the matrix scales first and then
            // translates. With XMin 0, XMax 10 and scaleX 0.5 the offset is 2.5, so x = 0 maps to
            // 2.5, x = 10 maps to 7.5, and the center 5 stays at 5.
            Offset.X = (XMax + XMin) * (1f - scaleX) / 2f;
            Offset.Y = (YMax + YMin) * (1f - scaleY) / 2f;
            Offset.Z = (ZMax + ZMin) * (1f - scaleZ) / 2f;
            // A clone is transformed, so TextPath stays unscaled for the next rebuild.
            GraphicsPath textPath = (GraphicsPath)TextPath.Clone();
            Matrix matrix = new Matrix();
            matrix.Translate(Offset.X, Offset.Y);
            matrix.Scale(Scale.X, Scale.Y);
            textPath.Transform(matrix);

            GenerateLinesFromPath(textPath, RepeatMoves3D[repeatNumber]);
            GenerateOffsetLinesFromPath(textPath, RepeatOffsetElements[repeatNumber], LINENUM, LINESPACE, ProfileOptionType, ProfileFill);
            SetDirectionOffsetMoves(ProfileDirectionType);
        }

        /// <summary>
        /// Clears the base move, arrow and offset lists, then rebuilds them from a scaled clone of
        /// TextPath. The scale is baked into the moves, which is why drawing and G-code use
        /// transforms without scale.
        /// </summary>
        public override void UpdatePathPoints(bool IsOffset = true)
        {
            Moves3D.Clear();
            OffsetArrowLines.Clear();
            OffsetStartPoints.Clear();
            OffsetElements.Clear();

            Point3D Scale = new Point3D(scaleX, scaleY, scaleZ);
            Point3D Offset = new Point3D();
            Offset.X = (XMax + XMin) * (1f - scaleX) / 2f;
            Offset.Y = (YMax + YMin) * (1f - scaleY) / 2f;
            Offset.Z = (ZMax + ZMin) * (1f - scaleZ) / 2f;
            GraphicsPath textPath = (GraphicsPath)TextPath.Clone();
            Matrix matrix = new Matrix();
            matrix.Translate(Offset.X, Offset.Y);
            matrix.Scale(Scale.X, Scale.Y);
            textPath.Transform(matrix);

            GenerateLinesFromPath(textPath, Moves3D);
            GenerateOffsetLinesFromPath(textPath, OffsetElements, LINENUM, LINESPACE, ProfileOptionType, ProfileFill);
            SetDirectionOffsetMoves(ProfileDirectionType);
        }

        

        /// <summary>
        /// Draws the base copy at the object offset. When repeat preview is on and the grid has
        /// more than one cell with a non-zero step, it then draws every other cell in row-major
        /// order, skipping (0,0).
        /// </summary>
        public override void Add3DVectorsToGL()
        {
            if (supressed) return;

            Add3DVectorsToGL(xOffset, yOffset);

            if (!RepeatePreview) return;
            if (RepeatXNum == 1 && RepeatYNum == 1) return;
            if (RepeatXOffset == 0f && RepeatYOffset == 0f) return;

            // i counts only the extra cells, which matches the RepeatMoves3D indexing. With 3
            // columns, cell x = 2, y = 1 gets i = 4.
            int i = 0;
            for (int y = 0; y < RepeatYNum; y++)
            {
                for (int x = 0; x < RepeatXNum; x++)
                {
                    if (y == 0 && x == 0)
                    {
                        continue;
                    }
                    if (FontFunctionIndex == FontFunctionType.Serial)
                    {
                        Add3DVectorsToGLForSerialRepeat(xOffset + x * RepeatXOffset,
                            yOffset + y * RepeatYOffset, i);
                    }
                    else
                    {
                        Add3DVectorsToGL(xOffset + x * RepeatXOffset,
                                    yOffset + y * RepeatYOffset, true);
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Rotates about the center of gravity: it translates there plus the offset, rotates about
        /// Z, then Y, then X, and translates back. Only the non-repeat copy takes part in hover,
        /// click and rectangle selection; repeat copies are only drawn.
        /// </summary>
        public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
        {
            if (supressed) return;
            if (Moves3D.Count < 1) return;

            Color color = COLOR;
            Point3D CpG = CenterGravityObject();
            GL.PushMatrix();
            GL.Translate(CpG.X + XOffset, CpG.Y + YOffset, CpG.Z + zOffset);

            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            GL.Translate(-CpG.X, -CpG.Y, -CpG.Z);

            if (!GHOSTED && !SUPPRESSED && !IsRepeat)
            {
                // The eye ray is mapped into object coordinates with the inverse transform, so
                // distances are measured against the untransformed moves.
                Matrix4 M = GetInverseTransformMatrix(false);
                Vector4 s = new Vector4(displayinfo.EyeStartPoint, 1.0f);
                Vector4 e = new Vector4(displayinfo.EyeEndPoint, 1.0f);
                pickStartPoint = new Vector3(Vector4.Dot(M.Column0, s),
                    Vector4.Dot(M.Column1, s), Vector4.Dot(M.Column2, s));
                pickEndPoint = new Vector3(Vector4.Dot(M.Column0, e),
                    Vector4.Dot(M.Column1, e), Vector4.Dot(M.Column2, e));
            }

            if (ISSELECTED) color = SelectedColor;

            if (GHOSTED) color = Color.FromArgb(OpacityModeConverter.OpacityValue(OpacityMode), color.R, color.G, color.B);

            // Both flags are reset each frame and set again inside the line loop.
            IsSelelctedForSelection = false;
            NowIsMouseOver = false;
            if (ProfileDirectionVisible && !IsRepeat) DrawDirectionToGL(OffsetStartPoints, OffsetArrowLines);

            if (ProfilePreview)
            {
                Draw3DOffsetLinesToGL(OffsetElements);
            }

            if (ProfilePreview && OffsetElements.Count > 0 && ProfileOffsetOnly) color = Color.DarkGray;

            // The hover color uses the previous frame's result, because this frame's result is
            // only known after the lines are drawn.
            if (LastIsMouseOver && (displayinfo.MouseButtons == MouseButtons.None))
            {
                color = GetOverColor(color);
            }

            GLUtils.SetGLMaterialColor(color);
            GL.LineWidth(1f);
            GL.Begin(PrimitiveType.Lines);
            foreach (var item in Moves3D)
            {
                GL.Vertex3(item.start.X, item.start.Y, item.start.Z);
                GL.Vertex3(item.end.X, item.end.Y, item.end.Z);

                if (!IsRepeat)
                {
                    // The object counts as under the mouse when any segment comes within 1.0 of
                    // the pick ray.
                    double d = get_distance3d_line2line(pickStartPoint, pickEndPoint, item.start.ToVector3(), item.end.ToVector3());
                    if (d < 1.0)
                    {
                        NowIsMouseOver |= true;
                    }

                    if (displayinfo.IsNeedSelection)
                    {
                        if (ActionObject.IsCrossRectAndLine(selectRect, item.start.ToPointF(), item.end.ToPointF()))
                        {
                            IsSelelctedForSelection = true;
                        }
                    }
                }
            }
            GL.End();

            GLUtils.SetShineOffToGL();

            LastIsMouseOver = NowIsMouseOver;
            if (!displayinfo.PickObjectByMouse && NowIsMouseOver == true && !IsRepeat)
            {
                // A left mouse-up while hovering selects the object, and the click is marked as
                // having picked an object.
                if (displayinfo.MouseButtons == MouseButtons.Left && displayinfo.MouseStatus == MouseStatus.MOUSE_UP)
                {
                    if (!ISSELECTED)
                    {
                        ISSELECTED = true;
                        SelectedObjectFromPick();
                    }
                    displayinfo.PickObjectByMouse = true;
                }
            }

            // During a rectangle selection, the outcome replaces the selection state, so an object
            // the rectangle does not cross becomes deselected.
            if (displayinfo.IsNeedSelection && !IsRepeat)
            {
                ISSELECTED = IsSelelctedForSelection;
                displayinfo.PickObjectByMouse = false;
            }

            if (!GHOSTED && ISSELECTED && displayinfo != null && displayinfo.BoundingBox && !IsRepeat)
            {
                DrawBoundingBoxToGL();
            }

            GL.PopMatrix();
        }

        /// <summary>
        /// Draws one serial repeat cell from its own lists, using the same rotation about the
        /// center of gravity. It returns without drawing if that cell's list is missing or empty,
        /// for example when UpdateText() skipped the repeats.
        /// </summary>
        public void Add3DVectorsToGLForSerialRepeat(float XOffset, float YOffset, int repeatIndex)
        {
            if (supressed) return;
            if (!(RepeatMoves3D.Count > repeatIndex)) return;
            if (RepeatMoves3D[repeatIndex].Count < 1) return;

            Color color = COLOR;
            Point3D CpG = CenterGravityObject();
            GL.PushMatrix();
            GL.Translate(CpG.X + XOffset, CpG.Y + YOffset, CpG.Z + zOffset);
            
            GL.Rotate(rotationZ, Vector3.UnitZ);
            GL.Rotate(rotationY, Vector3.UnitY);
            GL.Rotate(rotationX, Vector3.UnitX);
            GL.Translate(-CpG.X, -CpG.Y, -CpG.Z);

            if (ISSELECTED) color = SelectedColor;
            if (GHOSTED) color = Color.FromArgb(OpacityModeConverter.OpacityValue(OpacityMode), color.R, color.G, color.B);
            IsSelelctedForSelection = false;

            NowIsMouseOver = false;
            if (ProfilePreview)
            {
                Draw3DOffsetLinesToGL(RepeatOffsetElements[repeatIndex]);
            }

            // The gray test looks at the base OffsetElements, not at this cell's lists.
            if (ProfilePreview && OffsetElements.Count > 0 && ProfileOffsetOnly) color = Color.DarkGray;

            if (LastIsMouseOver && (displayinfo.MouseButtons == MouseButtons.None))
            {
                color = GetOverColor(color);
            }

            GLUtils.SetGLMaterialColor(color); 
            GL.Begin(PrimitiveType.Lines);
            foreach (var item in RepeatMoves3D[repeatIndex])
            {
                GL.Vertex3(item.start.X, item.start.Y, item.start.Z);
                GL.Vertex3(item.end.X, item.end.Y, item.end.Z);
            }
            GL.End();

            GLUtils.SetShineOffToGL(); 

            GL.PopMatrix();
        }

        /// <summary>
        /// Draws only the base copy. Each move end is transformed, then x becomes x * hRate + left
        /// and y is flipped against bedHeight. With bedHeight 200, vRate 2 and top 0, y = 50 maps
        /// to 300.
        /// </summary>
        public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate,
            bool IsGray, bool IsInvert)
        {
            if (supressed) return;
            Color color;
            // Gray output uses white or black depending on invert, and ignores the selection and
            // object colors.
            if (!IsGray) color = ISSELECTED ? SelectedColor : COLOR;
            else color = IsInvert ? Color.White : Color.Black;

            if (GHOSTED && !IsGray) color =
                Color.FromArgb(OpacityModeConverter.OpacityValue(OpacityMode), color.R, color.G, color.B);        
            if (ProfilePreview && OffsetElements.Count > 0 && ProfileOffsetOnly) color = Color.DarkGray;
            Pen pen = new Pen(color, 0.1f);
            if (!IsGray) pen.Color = color;
            else
            {
                pen.Color = IsInvert ? Color.White : Color.Black;
            }

            TransMatrix = GetTransformMatrixWithoutScale(xOffset, yOffset, zOffset);

            foreach (var item in Moves3D)
            {
                Vector4 s = new Vector4(item.start.ToVector3(), 1.0f);
                float p1x = Vector4.Dot(TransMatrix.Column0, s);
                float p1y = Vector4.Dot(TransMatrix.Column1, s);
                p1x = p1x * hRate + topleft.X;
                p1y = (bedHeight - p1y) * vRate + topleft.Y;

                s = new Vector4(item.end.ToVector3(), 1.0f);
                float p2x = Vector4.Dot(TransMatrix.Column0, s);
                float p2y = Vector4.Dot(TransMatrix.Column1, s);
                p2x = p2x * hRate + topleft.X;
                p2y = (bedHeight - p2y) * vRate + topleft.Y;

                g.DrawLine(pen, p1x, p1y, p2x, p2y);
            }

            DrawDirectionToGDI(OffsetStartPoints, OffsetArrowLines, g, topleft, bedWidth, bedHeight, 
                hRate, vRate, IsGray);

            Draw2DOffsetLinesToGDI(OffsetElements, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);

            

            if (ISSELECTED && displayinfo != null && displayinfo.BoundingBox)
            {
                DrawBoundingBoxToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate);
            }
        }

        public override void Save()
        {
            fileSystemWatcher.EnableRaisingEvents = false;
            WriteFileToXML(FULLFILENAME);
            fileSystemWatcher.EnableRaisingEvents = true;
            MessageBox.Show("Successfull ActionObject save.");
        }

        /// <summary>
        /// Appends the base moves (skipped in offset-only mode) and the offset profiles. It then
        /// appends the repeat cells in the same row-major order, skipping the same cell as the
        /// preview. Serial mode uses each cell's own lists.
        /// </summary>
        public override void GenerateGCodeWithoutHeader(StringBuilder SB)
        {
            Matrix4 matrix = GetTransformMatrixWithoutScale(xOffset, yOffset, zOffset);
            if (!ProfileOffsetOnly) SB.Append(CreateGCodeFromLines(Moves3D, matrix));
            foreach( List<BeginEndMove3D> elem in OffsetElements )
            {
                SB.Append( CreateGCodeFromLines( elem, matrix ) );
            }

            // Repeats are emitted under the same three conditions that enable them in the 3D
            // preview.
            bool IsRepeat = true;
            if (!RepeatePreview) IsRepeat = false;
            if (RepeatXNum == 1 && RepeatYNum == 1) IsRepeat = false;
            if (RepeatXOffset == 0f && RepeatYOffset == 0f) IsRepeat = false;
            if (IsRepeat)
            {
                int repeatID = 0;
                for (int y = 0; y < RepeatYNum; y++)
                {
                    for (int x = 0; x < RepeatXNum; x++)
                    {
                        if (y == 0 && x == 0)
                        {
                            continue;
                        }

                        matrix = GetTransformMatrixWithoutScale(xOffset + x * RepeatXOffset,
                                        yOffset + y * RepeatYOffset, zOffset);
                        if (FontFunctionIndex == FontFunctionType.Serial)
                        {
                            // When the cell lists run out, break leaves the row. Since repeatID
                            // stops growing, every later row breaks at once as well.
                            if (!(RepeatMoves3D.Count > repeatID)) break;
                            if(!ProfileOffsetOnly)
                                SB.Append(CreateGCodeFromLines(RepeatMoves3D[repeatID], matrix));
                            foreach (List<BeginEndMove3D> elem in RepeatOffsetElements[repeatID])
                            {
                                SB.Append(CreateGCodeFromLines(elem, matrix));
                            }
                        }
                        else
                        {
                            if(!ProfileOffsetOnly)
                                SB.Append(CreateGCodeFromLines(Moves3D, matrix));
                            foreach (List<BeginEndMove3D> elem in OffsetElements)
                            {
                                SB.Append(CreateGCodeFromLines(elem, matrix));
                            }
                        }
                        repeatID++;
                    }
                }
            }
        }

        /// <summary>
        /// Assembles the full program in this order: pre-recipe, header, rapid lift, body, ending
        /// code, post-recipe and trailer. The result goes into the G-code editor.
        /// </summary>
        public override void GenerateGCode()
        {         
            StringBuilder SB = new StringBuilder();

            SB.Append(ClearTextAndReadRecipe(PRERECIPEFORGCODE));
            SB.AppendLine();
            SB.Append(CreateGcodeHeader());
            // Invariant culture keeps a dot as the decimal separator. ZUPCLEAR 5 with zOffset 1.5
            // gives "G0 Z6.5".
            SB.Append("\nG0 Z" + (ZUPCLEAR + zOffset).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n");            
            GenerateGCodeWithoutHeader(SB);
            SB.Append(CreateEndingGcode());

            SB.AppendLine();
            SB.Append(LastTextReadReceipe(POSTRECIPEFORGCODE));
            SB.AppendLine("\n;End of Gcode from Gerber Pad object " + fullFileName + " <\n\n");
            GcodeEditor.Text = SB.ToString();
        }
    }

    /// <summary>
    /// Pairs a shape type code with an index. Neither value is interpreted here.
    /// </summary>
    public class DrawingObject
    {
        public int shapeType;
        public int indexNo;

        public DrawingObject(int shapeID, int ix)
        {
            shapeType = shapeID;
            indexNo = ix;
        }
    }
}
