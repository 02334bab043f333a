/*
 * Wraps one G-code file as a scene object that loads, previews and edits the program. Loading
 * picks a file type from the name's suffix and reads the text through GcodeEditor, using a worker
 * thread for files over 20,000,000 bytes. When enabled, it also estimates print time on another
 * thread. Drawing hands offsets, rotations, scales, colours and the visible line range to the
 * visual, which paints a 2D GDI view or a 3D OpenGL view and reports back extents, drawn move
 * lengths and the picked line. FindPreviewArrayLimits fills the centre and size fields that
 * AutoDam uses to place its circles, and AutoScaffold appends a generated lattice to the editor
 * text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Text;
using Formatting = System.Xml.Formatting;
using System.Runtime.Serialization.Formatters.Soap;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Utils;
using Color = System.Drawing.Color;
using Repetrel.GcodeClasses;
using System.Reflection;



namespace Repetrel
{
	[Serializable() ]
	public class GcodeActionObject  : ActionObject
	{
		public bool isZebra = false;
		public int filamentVisualization = 1;
		[XmlIgnore]
		public System.Windows.Forms.ProgressBar FileProcessingProgressBar;
		[XmlIgnore]
		public List<GCodeShort> previewArray0 = null;
		[XmlIgnore]
		public List<GCodeShort> previewArray1 = null;
		[XmlIgnore]
		public List<GCodeShort> previewArray2 = null;
		/// <summary>
		/// Defaults to 1.4; nothing in this class reads it.
		/// </summary>
		public float widthOverHeight = 1.4f;
		/// <summary>
		/// Last X, Y and Z seen on an extruding G1 line. They persist across lines and across
		/// calls, so a line that omits an axis reuses the earlier value.
		/// </summary>
		public float LastGcodeX = 0, LastGcodeY = 0, LastGcodeZ = 0, LastGcodeI = 0;
		/// <summary>
		/// Centre and span of the rounded extrusion bounds, written by FindPreviewArrayLimits and
		/// read by AutoDam to place the dam circles.
		/// </summary>
		private float XCenter = 0, Xdelta = 0;
		private float YCenter = 0, Ydelta = 0;
		private float ZCenter = 0, Zdelta = 0;


		
		[XmlIgnore]
		public Label XSimulatorPosition = null;
		public Label YSimulatorPosition = null;
		public Label ZSimulatorPosition = null;
		public Color selecetedGcodeLine = Color.Yellow;

		[XmlIgnore]
		public  StringBuilder workingStringBuilder = null;
		public GcodeMotion gcodeMotionClass = new GcodeMotion();
		const float ONE_RADIAN = 2.0f * (float) Math.PI;
        /// <summary>
        /// Rotation last used to build the raster DrawBitmap; a different rotationZ triggers a
        /// rebuild in Add2DVectorsToGDI.
        /// </summary>
        private float prevAngle=0f;
		public OpenTK.Vector3 prevStart = new Vector3(0, 0, 0);
		public OpenTK.Vector3 prevEnd = new Vector3(0, 0, 0);
		public List<string> subroutines;
		public List<string> Tools;
		public PrintSettingsInformation printSettingInfo = null;

		/// <summary>
		/// Creates the visual and links it back to this object. HeadFilamentColors is assigned by
		/// reference, so the visual sees later edits to the same array. The type defaults to NC
		/// until LoadFile reassigns it from the file name.
		/// </summary>
		public GcodeActionObject(GCODEFILETYPE GcodeType = GCODEFILETYPE.NC )
		{
			actionType = ActionType.Gcode;
			visual = new GCodeVisual();
			visual.parentObject = this;
			GcodeFileType = GcodeType;
			visual.HeadFilamentColors = HeadFilamentColors;
		}
		/// <summary>
		/// Asks the user for a file, starting in the last recorded G-code directory if it still
		/// exists, and passes the chosen name to LoadFile(string). It stops with a message when no
		/// editor is attached, and does nothing if the dialog is cancelled.
		/// </summary>
		public void LoadFile()
		{
			IsFileUpdating = true;
			if (GcodeEditor == null)
			{
				MessageBox.Show("No target RichTextBoxSelected, please click on destination Text box and then retry");
				
				return;
			}
			OpenFileDialog Dialog = new OpenFileDialog();
			string LastDirectory = RegMemory.GetLastdirectoryUsed("GCODEDirectory");
			if (Directory.Exists(LastDirectory)) Dialog.InitialDirectory = LastDirectory;
			Dialog.Filter = "text files (*.gcode)|*.gcode|All files (*.*)|*.*";

			DialogResult DResult = Dialog.ShowDialog();
			if (DResult != DialogResult.OK) return;
			LoadFile(Dialog.FileName);
			Dialog.Dispose();
		}
		void LoadStatusCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			
		}

		/// <summary>
		/// Copies every public instance property that the new object can write, using reflection.
		/// Reference values are assigned, not deep-copied, so the clone shares those objects with
		/// the source. Three members are then copied by direct assignment.
		/// </summary>
		public override ActionObject Clone()
		{
			GcodeActionObject cloned = new GcodeActionObject();
			foreach (PropertyInfo property in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				string name = property.Name;
				object value = this.GetType().GetProperty(name).GetValue(this, null);
				PropertyInfo prop = cloned.GetType().GetProperty(name);
				if (prop != null && prop.CanWrite)
					cloned.GetType().GetProperty(name).SetValue(cloned, value);
			}
			cloned.actionType = this.actionType;
			cloned.displayinfo = displayinfo;
			cloned.GcodeStatus = GcodeStatus;
			return cloned;
		}
		/// <summary>
		/// Copies the raw UTF-16 code units without encoding, two bytes per char, so "AB" becomes 4
		/// bytes.
		/// </summary>
		byte[] GetBytes(string str)
		{
			byte[] bytes = new byte[str.Length * sizeof(char)];
			System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}
		/// <summary>
		/// Sets IsCalculatingTime before anything else, and calls the base loader before checking
		/// that the file exists. A missing file returns false with that flag still set.
		/// </summary>
		public override bool LoadFile(string filename, bool IsReload = false)
		{
			IsCalculatingTime = true;
			base.LoadFile(filename);
			FileInfo info = new FileInfo(filename);
			if (!info.Exists) return false;
			long fileLength = info.Length;
			// Files above 20,000,000 bytes are read on a background thread and later drawn only as
			// lines (see Add3DVectorsToGL).
			FileToBigDisplayOnly1E6lines = fileLength > 20000000;
			// The suffix check is case-insensitive, and the longer suffixes are tested first.
			// "part.raster.gcode" is RASTER, "part.nc.gcode" is NC, and a plain "part.gcode" is
			// NORMAL.
			if (filename.ToUpper().EndsWith(".BMP.GCODE"))
			{
				GcodeFileType = GCODEFILETYPE.BITMAP;
			}
			else if (filename.ToUpper().EndsWith(".RASTER.GCODE"))
			{
				GcodeFileType = GCODEFILETYPE.RASTER;
			}
			else if (filename.ToUpper().EndsWith(".NC.GCODE"))
				GcodeFileType = GCODEFILETYPE.NC;
			else
				GcodeFileType = GCODEFILETYPE.NORMAL;

			// Fifteen head-usage flags, cleared on every load.
			headsUsed = new bool[15];
			IsFileUpdating = true;
			if (!FileToBigDisplayOnly1E6lines)
			{
				GcodeEditor.ReadFile(filename);
				if (GcodeFileType != GCODEFILETYPE.RASTER)
					MyGcodeList = GcodeEditor.gcodeBytesList;
				

				UpdateVisualGcode(false);
			}
			else
			{
				// ReadBigGcodeFile reads through the same editor, so IsFileUpdating is cleared
				// while that read may still be running.
				Thread W = new Thread(ReadBigGcodeFile);
				W.Start(this);
			}
			IsFileUpdating = false;
			// The print-time estimate runs on its own thread using the pre-M-code string from the
			// delegate, which is null if no handler is attached.
			if( RequestEnabledPTC())
			{
				Thread ptcThread = new Thread(() => CalculatePrintTime(RequestGetPreMcodeString?.Invoke(), this));
				ptcThread.Start();
			}

			
			return true;
		}
        /// <summary>
        /// Runs on the thread started by LoadFile. It feeds the file through the PTC steps in order
        /// (initialize, set pre-M-code, process, finish) and then stores the total seconds on obj.
        /// Both callbacks fire on this worker thread. IsCalculatingTime ends false whether the
        /// estimate succeeds or throws.
        /// </summary>
        public void CalculatePrintTime(string mcode, ActionObject obj)
        {
            try
            {
                PTCModuleLib.PTC ptc = new PTCModuleLib.PTC();
                ptc.Initialize();
                ptc.SetPreMcode(mcode);
                ptc.ProcessGcodeFile(obj.FULLFILENAME);
                ptc.Finished();
                obj.totalPrintTime = ptc.GetTotalTimeInSeconds();
                IsCalculatingTime = false;
                if(RequireUpdateProperties!=null)
                {
                    RequireUpdateProperties?.Invoke();

                }
            }
            catch(Exception ex )
            {
                // Any failure in the estimate is passed on as its message only, and totalPrintTime
                // keeps its earlier value.
                if (RequireUpdateErrorMessages != null)
                    RequireUpdateErrorMessages?.Invoke(ex.Message);
            }
            IsCalculatingTime = false;
        }

        /// <summary>
        /// The argument is cast but unused; the read goes through GcodeEditor with the same true
        /// flag that ReloadFile passes.
        /// </summary>
        public void ReadBigGcodeFile(object obj)
		{
			GcodeActionObject me = (GcodeActionObject)obj;
			UpdateGcodeStatus = UpdateGcodeStatus.Read;
			GcodeEditor.ReadFile(fullFileName, true);
		}
		

		/// <summary>
		/// Drops the old head flags and forces a collection before re-reading, then starts again
		/// with 15 cleared flags. The preview is rebuilt from the text read and redrawn.
		/// </summary>
		public override void ReloadFile()
		{
			base.ReloadFile();
			if (headsUsed != null)
			{
				headsUsed = null;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			headsUsed = new bool[15];
			// Re-reads from FULLFILENAME after the base reload, then rebuilds the preview with
			// default arguments.
			GcodeEditor.ReadFile(FULLFILENAME, true);
			UpdateVisualGcode();
		}
		/// <summary>
		/// Each G92 offset is the object offset plus the current work offset on that axis. For
		/// example, xOffset 10 and CurrentG54_9OffsetX 5 give G92Offsetx 15.
		/// </summary>
		public void setG92Offsets()
		{
			G92Offsetx = xOffset + CurrentG54_9OffsetX;
			G92Offsety = yOffset + CurrentG54_9OffsetY;
			G92Offsetz = zOffset + CurrentG54_9OffsetZ;
		}

		
		/// <summary>
		/// Raster files draw their bitmap scaled into a bed-space rectangle. Other files delegate
		/// to visual.Paint2D and read back its 2D extent. In both cases the bounding box is drawn
		/// only when it is enabled and the object is selected, not ghosted and not suppressed.
		/// </summary>
		public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
		{
				if (GcodeFileType == GCODEFILETYPE.RASTER)
				{
					if (DrawBitmap == null) return;
					float DPI = DPmm;
					// Only a change in rotationZ rebuilds the rotated and scaled bitmap from
					// workingBitMap. A change in scale alone reuses the cached bitmap.
					if(prevAngle != rotationZ)
					{
						DrawBitmap = rotateScaleBitmap(this.workingBitMap, rotationZ, scaleX, scaleY);
						prevAngle = rotationZ;
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
					RectangleF rect = new RectangleF();
					rect.X = (xOffset + G54OffsetX) * hRate + topleft.X;
					// GDI's y axis points down, so the top edge is bedHeight minus the offset and
					// the image height in mm (pixels divided by DPmm). With bedHeight 200, an
					// offset of 10 and 500 px at 10 px/mm, the top lands 140 mm from the top
					// before scaling by vRate.
					rect.Y = (bedHeight - (yOffset + G54OffsetY) - DrawBitmap.Height / DPI) * vRate + topleft.Y;
					rect.Width = DrawBitmap.Width / DPI * hRate;
					rect.Height = DrawBitmap.Height / DPI * vRate;
					if(IsGray == true)
					{
						if (IsInvert == true)
						{
							// The inversion works on a clone so the cached DrawBitmap stays
							// unchanged for later draws; the clone is disposed once drawn.
							Bitmap newBitmap = (Bitmap)DrawBitmap.Clone();
							InvertGreyScale(newBitmap);
							g.DrawImage(newBitmap, rect);
							newBitmap.Dispose();
						}
						else
							g.DrawImage(DrawBitmap, rect);
					}
					else 
						g.DrawImage(DrawBitmap, rect);
				}
				else
				{
					// The visual holds its own copy of the transform, so every value is pushed to
					// it before each paint.
					visual.xOffset = this.xOffset;
					visual.yOffset = this.yOffset;
					visual.zOffset = this.zOffset;
					visual.xScale = this.scaleX;
					visual.yScale = this.scaleY;
					visual.zOffset = this.scaleX;
					visual.xRotaion = this.rotationZ;
					visual.yRotaion = this.rotationY;
					visual.zRotaion = this.rotationX;
					visual.dispInfo = displayinfo;
					visual.HeadFilamentColors = HeadFilamentColors;

					TransMatrix = GetTransformMatrix(true);
					visual.TransMatrix = TransMatrix;
					visual.Paint2D(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
					// The extent the visual reports from this paint becomes the object's 2D
					// bounds.
					X2Min = visual.XMin;
					X2Max = visual.XMax;
					Y2Min = visual.YMin;
					Y2Max = visual.YMax;
				}

			if (displayinfo != null && displayinfo.BoundingBox && ISSELECTED == true && GHOSTED == false && SUPPRESSED == false)
			{
				DrawBoundingBoxToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate);
				
			}
		}

		/// <summary>
		/// Runs a full 3D draw just to refresh hover state, and selects the object if that draw
		/// left NowIsMouseOver true.
		/// </summary>
		public override bool IsPickObjectByMosue()
		{
			Add3DVectorsToGL();
			if (NowIsMouseOver == true)
			{
				SelectedObjectFromPick();
			}

			return NowIsMouseOver;
		}
		/// <summary>
		/// Draws one copy of the preview, with its origin shifted by XOffset and YOffset; Z comes
		/// from the zOffset field. The same pass also handles mouse picking, selection, and the
		/// elapsed-time estimate for the portion drawn. Repeat copies pass IsRepeat true so only
		/// the original gets a bounding box.
		/// </summary>
		public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
		{
			Point3D Center = CenterGravityObject();

			GL.PushMatrix();
			// Translating to the centre, rotating and scaling, then translating back makes
			// rotation and scale act about CenterGravityObject rather than the bed origin.
			GL.Translate(Center.X + XOffset, Center.Y + YOffset, Center.Z + zOffset);

			GL.Rotate(rotationZ, Vector3.UnitZ);
			GL.Rotate(rotationY, Vector3.UnitY);
			GL.Rotate(rotationX, Vector3.UnitX);
			GL.Scale(scaleX, scaleY, scaleZ);

			GL.Translate(-Center.X, -Center.Y, -Center.Z);

			visual.FileType = GcodeFileType;
			if (GHOSTED == false && SUPPRESSED == false)
			{
				// The eye ray is mapped through the inverse transform into the object's own
				// coordinates, so the visual can hit-test against untransformed G-code.
				Matrix4 inv = GetInverseTransformMatrix(true);
				Vector4 p1 = new Vector4(displayinfo.EyeStartPoint, 1);
				Vector4 p2 = new Vector4(displayinfo.EyeEndPoint, 1);
				visual.pickStartPoint = new Vector3(Vector4.Dot(inv.Column0, p1), Vector4.Dot(inv.Column1, p1), Vector4.Dot(inv.Column2, p1));
				visual.pickEndPoint = new Vector3(Vector4.Dot(inv.Column0, p2), Vector4.Dot(inv.Column1, p2), Vector4.Dot(inv.Column2, p2));
			}
			// The editor's caret row and selection row may come in either order; swapping keeps
			// selectionStart at or below selectionEnd, so rows 40 and 12 become 12..40.
			visual.selectionStart = GcodeEditor.row;
			visual.selectionEnd = GcodeEditor.selRow;
			if (visual.selectionStart > visual.selectionEnd)
			{
				int temp = visual.selectionEnd;
				visual.selectionEnd = visual.selectionStart;
				visual.selectionStart = temp;
			}
			visual.pickSelectedLine = -1;
			visual.IsSelected = ISSELECTED;
			// Oversized files are always drawn in line mode, whatever the display setting.
			if (FileToBigDisplayOnly1E6lines)
				visual.gcodeRenderMode = GcodeRenderMode.LinesRenderMode;
			else
				visual.gcodeRenderMode = displayinfo.RenderMode;

			// VBOs are rebuilt only when requested. NC files use the simulation line width and
			// other files use FilamentThinkness. A LayerHeight of 0 falls back to the display
			// default.
			if (RequestUpdateVBOs == true)
			{
				if (GcodeFileType == GCODEFILETYPE.NC)
					visual.recalculateVBO(displayinfo.DefaultLineWidthInSimulation, LayerHeight == 0 ? displayinfo.DefualtLayerHeight : LayerHeight, displayinfo.FilamentDiameter);
				else
					visual.recalculateVBO(displayinfo.FilamentThinkness, LayerHeight == 0 ? displayinfo.DefualtLayerHeight : LayerHeight, displayinfo.FilamentDiameter);
				RequestUpdateVBOs = false;
			}
			IsSelelctedForSelection = false;
			visual.Paint3D();
			LastIsMouseOver = NowIsMouseOver;
			// A left mouse-down over the object selects it and, if picking is on and a line above
			// 0 was hit, moves the editor to that line. Setting PickObjectByMouse stops later
			// objects in the same pass from also taking the click.
			if (displayinfo.PickObjectByMouse == false && NowIsMouseOver == true)
			{
				if (displayinfo.MouseButtons == MouseButtons.Left && displayinfo.MouseStatus == MouseStatus.MouseDown)
				{
					if (ISSELECTED == false)
					{
						ISSELECTED = true;
						SelectedObjectFromPick();
					}
					if(displayinfo.PickOnOff)
					if (visual.pickSelectedLine > 0)
					{
						GcodeEditor.Goto(visual.pickSelectedLine);
						
						
					}
					displayinfo.PickObjectByMouse = true;
				}
			}
			// IsSelelctedForSelection was reset to false before painting, so the object ends up
			// selected only if the paint marked it.
			if (displayinfo.IsNeedSelection == true)
			{
				ISSELECTED = IsSelelctedForSelection;
				displayinfo.PickObjectByMouse = false; // so next object can be selected
			}
			regularMoveLength = visual.RegularMoveLength;
			rapidMoveLength = visual.RapidMoveLength;
			// The share of moves drawn so far, capped at 1, scales the total print time. For
			// example, 30 regular plus 10 rapid out of 100 plus 100 gives 0.2, which is 720 s of a
			// 3600 s print.
			float per = (float)(regularMoveLength + rapidMoveLength) / (totalRapidMoveLength + totalRegularMoveLength);
			if (per > 1) per = 1;
			currentPrintTime = per * totalPrintTime;
			if (displayinfo != null && displayinfo.BoundingBox && ISSELECTED == true && GHOSTED == false && SUPPRESSED == false && IsRepeat == false)
			{
				DrawBoundingBoxToGL();
			}

			// this is some work around for a bug, for some reason this one thing was messing up something f
			// far down the rendering pipelye
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new float[] { 0.0f, 0f, 0, 1.0f });

			GL.PopMatrix();
			LastIsMouseOver = NowIsMouseOver;
		}




		
		/// <summary>
		/// Does nothing until the preview is ready, when there is no visual, or when the object is
		/// suppressed. Otherwise it sets the visible line range and draws the original, then any
		/// repeat copies.
		/// </summary>
		public override void Add3DVectorsToGL()
		{
			if (IsReadyGcodePreview == false) return;
			if (visual == null) return;
			if (supressed == true) return;
			GL.Disable(EnableCap.CullFace);
			visual.parentObject = this;
			visual.dispInfo = displayinfo;
			visual.ghosted = GHOSTED;
			visual.HeadFilamentColors = HeadFilamentColors;
			visual.FeatureColors = FeatureColors;
			IsSelelctedForSelection = false;
			NowIsMouseOver = false;
			// NC files, and NORMAL files with no layer data, show every line. Otherwise the range
			// runs from the first shown layer's start line to the line before the layer after the
			// last shown one, so layers 2..4 end just before layer 5 starts.
			if (GcodeFileType == GCODEFILETYPE.NC)
			{
				visual.VisualFirstLineNumber = 0;
				visual.VisualLastLineNumber = GcodeEditor.gcodeBytesList.Count;
			}
			else
			{
				if (ListLayerInfos.Count == 0 && GcodeFileType == GCODEFILETYPE.NORMAL)
				{
					visual.VisualFirstLineNumber = 0;
					visual.VisualLastLineNumber = GcodeEditor.gcodeBytesList.Count;
				}
				else
				{
					visual.VisualFirstLineNumber = GetLineFromLayerNumber(displayinfo.FirstLayerNumber);
					visual.VisualLastLineNumber = GetLineFromLayerNumber(displayinfo.LastLayerNumber + 1) - 1;
				}
			}
			Add3DVectorsToGL(xOffset, yOffset);

			// A grid is drawn only when repeats are enabled, there is more than one copy, and the
			// spacing is not zero.
			if (RepeatePreview == false) return;
			if (RepeatXNum == 1 && RepeatYNum == 1) return;
			if (RepeatXOffset == 0 && RepeatYOffset == 0) return;
			for (int row = 0; row < RepeatYNum; row++)
			{
				for (int col = 0; col < RepeatXNum; col++)
				{
					// Cell (0,0) is the original already drawn, so a 2 x 3 grid adds 5 copies at
					// col*RepeatXOffset and row*RepeatYOffset.
					if (row == 0 && col == 0) continue;
					Add3DVectorsToGL(xOffset + col*RepeatXOffset, yOffset + row*RepeatYOffset, true);
				}
			}
		}

		/// <summary>
		/// Finds the bounds of extruding G1 moves only, so travel moves do not widen the box. With
		/// fewer than 3 entries it returns early and keeps the previous bounds. The bounds start
		/// from large sentinels, which remain if no extruding G1 line is found.
		/// </summary>
		public void FindPreviewArrayLimits()
		{
			if (MyGcodeList.Count < 3) return;
			XMax = YMax = ZMax = -1000000;
			XMin = YMin = ZMin = 10000000;

			foreach (byte[] data in MyGcodeList)
			{
				GCodeShort gCode = new GCodeShort(data);
				if (gCode.compressedCommand == (short)GCodes.G01_LINE)
				{
					if (gCode.hasE == true)
					{
						// Axes missing from the line keep their last value, so each point is the
						// full modal position.
						if (gCode.hasX) LastGcodeX = gCode.x;
						if (gCode.hasY) LastGcodeY = gCode.y;
						if (gCode.hasZ) LastGcodeZ = gCode.z;

						if (LastGcodeX > XMax) XMax = LastGcodeX;
						if (LastGcodeX < XMin) XMin = LastGcodeX;

						if (LastGcodeY > YMax) YMax = LastGcodeY;
						if (LastGcodeY < YMin) YMin = LastGcodeY;

						if (LastGcodeZ > ZMax) ZMax = LastGcodeZ;
						if (LastGcodeZ < ZMin) ZMin = LastGcodeZ;
					}
				}
			}

			// Bounds are rounded to whole units before the centre and span are taken. For example,
			// X from 12.4 to 87.6 becomes 12..88, giving centre 50 and span 76.
			XMax = (float)Math.Round(XMax, 0);
			YMax = (float)Math.Round(YMax, 0);
			ZMax = (float)Math.Round(ZMax, 0);

			XMin = (float)Math.Round(XMin, 0);
			YMin = (float)Math.Round(YMin, 0);
			ZMin = (float)Math.Round(ZMin, 0);

			XCenter = (XMax + XMin) / 2;
			Xdelta = (XMax - XMin);

			YCenter = (YMax + YMin) / 2;
			Ydelta = (YMax - YMin);

			ZCenter = (ZMax + ZMin) / 2;
			Zdelta = (ZMax - ZMin);
		}

		/// <summary>
		/// Rebuilds the bounds, then replaces every M790 in the text with a block that draws two
		/// circles, pauses for material, and switches to head 1. The block begins with M790 itself,
		/// so each layer keeps its announcement.
		/// </summary>
		public void AutoDam(float DamClearance)
		{
			FindPreviewArrayLimits();
			// Dam0 sits 10 units left of the rounded left edge; both circles start left of it.
			float Dam0 = XCenter - Xdelta / 2 - 10;

			string damCode = ("M790 ;announce new layer\n");
			damCode += ";insert AutoDam for laser sinter\n";
			damCode += ("T0 ;select abs head position 0\n");
			damCode += ("G0 X" + (Dam0 - 20).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start position\n");
			damCode += ("G1 E.1 X" + (Dam0 - 15).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start positionof first circle\n");
			damCode += ("G2 E.1 X" + (Dam0 - 15).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " I" + (Xdelta / 2 + 25).ToString(CultureInfo.InvariantCulture) + " J0 ;make outer circle\n");
			damCode += ("G1 E.1 X" + Dam0.ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start positionof first circle\n");
			damCode += ("G2 E.1 X" + Dam0.ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " I" + (Xdelta / 2 + 10).ToString(CultureInfo.InvariantCulture) + " J0 ;make inner circle\n");
			damCode += ("G0 X0 Y0 ;get out of the way so we can add more material\n");
			damCode += ("M0 T200000 ;Add material Now \n");
			damCode += ("G0 X" + (XCenter).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start position\n");
			damCode += ("T1 ;select Laser in head position 1\n");
			StringBuilder SB = new StringBuilder();
			SB.Append(GCODEText);
			SB.Replace("M790", damCode);
			// Edited text of 20,000,000 characters or more is left out of the editor, and the
			// short list is rebuilt only when the text is applied.
			if (SB.Length < 20000000)
			{
				GcodeEditor.Text = SB.ToString();
				CreateGCodeShortlistFromGCodeText(GcodeEditor.Text);
			}

		}
		/// <summary>
		/// Appends a lattice centred on the bed to the existing text: a heater command, two skirt
		/// loops, then pairs of layers with lines laid first along X and then along Y. The result
		/// replaces the editor text if it is short enough; this method does not rebuild the short
		/// list.
		/// </summary>
		public void AutoScaffold(float ScaffoldDeltaX, float ScaffoldDeltaY, float ScaffoldDeltaZ, PointF BedCenter, float ScaffoldLayerHeight, float ScaffoldLineSpace)
		{
			// Counts are truncated and the span is snapped down to whole spacings, so 53 mm at 5
			// mm spacing gives 10 lines and a span of 50.
			int NumberLinesX = (int)(ScaffoldDeltaX / ScaffoldLineSpace);
			int NumberLinesY = (int)(ScaffoldDeltaY / ScaffoldLineSpace);
			int NumberLayers = (int)(ScaffoldDeltaZ / ScaffoldLayerHeight);

			ScaffoldDeltaX = NumberLinesX * ScaffoldLineSpace;// Make  them evenly spaces
			ScaffoldDeltaY = NumberLinesY * ScaffoldLineSpace;
			// The M109 target is ToolPosition plus 10.
			int Head2ElemntNum = ToolPosition + 10;

			float leftX = (ActionObject.bedWidth / 2 - ScaffoldDeltaX / 2);
			float RightX = (ActionObject.bedWidth / 2 + ScaffoldDeltaX / 2);
			float topY = (ActionObject.bedDepth / 2 - ScaffoldDeltaY / 2);
			float BottomY = (ActionObject.bedDepth / 2 + ScaffoldDeltaY / 2);
			float zLevel = (float)ScaffoldLayerHeight;
			StringBuilder SB = new StringBuilder();
			SB.Append(GCODEText);
			SB.Append(string.Format("M109 T{0} S{1:0.###} ;set Head Temp\n", Head2ElemntNum, LASERPOWER));

			SB.Append("M790 ;announce new layer\n");
			SB.Append("M756 S" + ScaffoldLayerHeight.ToString(CultureInfo.InvariantCulture) + "; Set Layer height for Calculations\n");
			SB.Append(";insert skirt\n");
			SB.Append(";specify head here if more than 1 head, use M104 Txx Sxxx \n");
			// The skirt traces the rectangle at 11 units and then 10 units outside the lattice
			// before moving to its top-left corner.
			SB.Append("G0 X" + (leftX - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 11).ToString(CultureInfo.InvariantCulture) + " ;go to start position\n");
			SB.Append("G1 Z" + zLevel.ToString(CultureInfo.InvariantCulture) + " ;Move to first layer Z height\n");
			SB.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (RightX + 11).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 11).ToString(CultureInfo.InvariantCulture) + " ;start printing skirt.\n");
			SB.Append("G1 E1.0 X" + (RightX + 11).ToString(CultureInfo.InvariantCulture) + " Y" + (BottomY + 11).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
			SB.Append("G1 E1.0 X" + (leftX - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (BottomY + 11).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
			SB.Append("G1 E1.0 X" + (leftX - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 11).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");

			SB.Append("G1 E1.0 X" + (leftX - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 10).ToString(CultureInfo.InvariantCulture) + " ;Next internal skirt.\n");
			SB.Append("G1 E1.0 X" + (RightX + 10).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 10).ToString(CultureInfo.InvariantCulture) + " ;start printing skirt.\n");
			SB.Append("G1 E1.0 X" + (RightX + 10).ToString(CultureInfo.InvariantCulture) + " Y" + (BottomY + 10).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
			SB.Append("G1 E1.0 X" + (leftX - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (BottomY + 10).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
			SB.Append("G1 E1.0 X" + (leftX - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (topY - 10).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");

			SB.Append("G1 E1.0 X" + (leftX).ToString(CultureInfo.InvariantCulture) + " Y" + (topY).ToString(CultureInfo.InvariantCulture) + " ;start of Scaffold\n");
			float currentY = topY;
			float currentX = leftX;
			// Each pass writes two layers, so the number of layers is rounded up to even:
			// NumberLayers 5 runs passes at i = 0, 2 and 4, giving 6 layers.
			for (int i = 0; i < NumberLayers; i += 2)
			{
				SB.Append("M790 ;announce new layer Z=" + (zLevel).ToString() + " \n");
				SB.Append("G1 Z" + (zLevel).ToString(CultureInfo.InvariantCulture) + ";Go to layer Z position\n");

				// Serpentine along X: each step draws two rows, so NumberLinesY/2 steps advance Y
				// by NumberLinesY spacings.
				for (int j = 0; j < NumberLinesY / 2; j++)
				{
					// add line to bottom right
					SB.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + (RightX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
					currentY = currentY + ScaffoldLineSpace;
					SB.Append("G1 E1.0 X" + (RightX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");

					SB.Append("G1 E1.0 X" + (leftX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
					currentY = currentY + ScaffoldLineSpace;
					SB.Append("G1 E1.0 X" + (leftX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
				}
				SB.Append("G1 E1.0 X" + (RightX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");

				// next is going up... then right...
				zLevel = zLevel + ScaffoldLayerHeight;
				SB.Append("M790 ;announce new layer Z=" + (zLevel).ToString() + " \n");
				SB.Append("G1 Z" + (zLevel).ToString(CultureInfo.InvariantCulture) + ";Go to layer Z position\n");
				currentX = RightX;
				// The second layer runs lines along Y, stepping X leftward from RightX by two
				// spacings per step. The pass then ends back at the top-left corner.
				for (int j = 0; j < NumberLinesX / 2; j++)
				{
					// add line to bottom right
					SB.Append("G1 E1.0 F" + FEEDRATE.ToString() + " Y" + (topY).ToString(CultureInfo.InvariantCulture) + " X" + (currentX).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
					currentX = currentX - ScaffoldLineSpace;
					SB.Append("G1 E1.0 Y" + (topY).ToString(CultureInfo.InvariantCulture) + " X" + (currentX).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");

					SB.Append("G1 E1.0 Y" + (BottomY).ToString(CultureInfo.InvariantCulture) + " X" + (currentX).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
					currentX = currentX - ScaffoldLineSpace;
					SB.Append("G1 E1.0 Y" + (BottomY).ToString(CultureInfo.InvariantCulture) + " X" + (currentX).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
				}
				currentY = topY;
				currentX = leftX;
				SB.Append("G1 E1.0 X" + (currentX).ToString(CultureInfo.InvariantCulture) + " Y" + (currentY).ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
				zLevel = zLevel + ScaffoldLayerHeight;
			} // for
			// In relative mode the bed moves 5 units in Z, then the program returns to absolute
			// mode and homes X and Y.
			SB.Append("G91;\n");
			SB.Append("G1 Z5.0; Drop bed 5mm for extra clearance\n");
			SB.Append("G90; absolute\n");
			SB.Append("G28 X0 Y0  ; home X axis\n");
			SB.Append("G92 X0 Y0; confirm we are at zero\n");
			SB.Append("M84; disable motors\n");
			SB.Append("M30; End ofprogram\n");
			if (SB.Length < 20000000)
			{
				GcodeEditor.Text = SB.ToString();
			}
		} // AUTO Scaffold
		/// <summary>
		/// Refreshes the visual's colours, display settings and layer line range from the current
		/// layer limits, then rebuilds the preview.
		/// </summary>
		public void ChangedGcodeEditorCallback()
		{
			visual.HeadFilamentColors = HeadFilamentColors;
			visual.dispInfo = displayinfo;
			visual.VisualFirstLineNumber = GetLineFromLayerNumber(displayinfo.FirstLayerNumber);
			visual.VisualLastLineNumber = GetLineFromLayerNumber(displayinfo.LastLayerNumber + 1) - 1;
			UpdateVisualGcode(false);

		}

	}
}
