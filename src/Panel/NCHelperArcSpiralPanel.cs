/*
 * Builds one arc, circle or spiral G-code command from the panel's numeric fields and command-type
 * drop-down, shows it as text, and turns the same values into polylines for a 3D preview. Any
 * numeric-field change, and closing the drop-down, leads to ApplyGCodeString. It clears point3Ds,
 * writes the text, derives start, end and center points, and has one of the Process* methods
 * append polylines for the chosen type before asking projectComposer to redraw. Draw3D later
 * renders point3Ds with OpenGL. When marking is on, it adds sphere markers and I/J guide lines
 * from the same ptStart, ptEnd, ptCenter and Diameter fields. Field changes rebuild only while
 * IsUpdate is true, and ResetParam holds it false while it loads defaults.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Utils;
using static Utils.GLUtils;
using OpenTK.Graphics.OpenGL;

namespace Repetrel.Panel
{
	public class NCHelperArcSpiralPanel : UserControl
	{
		private NumericUpDown NUDStartX;
		private Label label11;
		private Label label1;
		private NumericUpDown NUDStartY;
		private NumericUpDown NUDStartZ;
		private Label label2;
		private Label label3;
		private Label lblParamEnd;
		private Label lblParamI;
		private NumericUpDown NUDParamI;
		private Label lblParamJ;
		private NumericUpDown NUDParamJ;
		private Label label8;
		private NumericUpDown NUDParamS;
		private Label label9;
		private NumericUpDown NUDParamP;
		private Label label10;
		private NumericUpDown NUDParamL;
		private Label label12;
		private NumericUpDown NUDParamR;
		private Label label13;
		private NumericUpDown NUDParamE;
		private Label label14;
		private NumericUpDown NUDParamF;
		private Label label15;
		private ContextMenuStrip contextMenuStripNUD;
		private Label lblParamStart;
		private ComboBox CMBType;
		private Label label17;
		private NumericUpDown NUDEndX;
		private Label label18;
		private Label label19;
		private NumericUpDown NUDEndY;
		private NumericUpDown NUDEndZ;
		public CheckBox CBPreview;
		private Button BTNCopyGcode;
		private Button BTNReset;
		private ToolTip toolTipControl;
		private CheckBox chkHighlight;
		private ToolStripMenuItem copyDescriptionToolStripMenuItem;
		private Label label4;
		private Label label5;
		private RichTextBox TXTGcode;

		/// <summary>
		/// Gate for NUDParamChanged_Callback: false while ResetParam assigns defaults, so those
		/// assignments do not each trigger a rebuild; set back to true once they are done.
		/// </summary>
		private bool IsUpdate = false;
		/// <summary>
		/// Preview geometry, one inner list per polyline. ApplyGCodeString clears it, each Process*
		/// method appends one list, and Draw3D joins only points inside the same list, never the
		/// end of one list to the start of the next.
		/// </summary>
		System.Collections.Generic.List<System.Collections.Generic.List<Point3D>> point3Ds = new System.Collections.Generic.List<System.Collections.Generic.List<Point3D>>();

		public ProjectComposer projectComposer = null;
		StlObject stlSphere = new StlObject();
		NumericUpDown NUDSelected = null;
		/// <summary>
		/// Filled from the Start fields in ApplyGCodeString and read by Draw3D for the start marker
		/// and both guide lines.
		/// </summary>
		Point3D ptStart = new Point3D();
		/// <summary>
		/// Replaced in ApplyGCodeString by the point built from the End fields; the G2.2-family
		/// case also passes it to ProcessArchimedesSpiral as the stop point.
		/// </summary>
		Point3D ptEnd = new Point3D();
		Point3D ptCenter = new Point3D();
		/// <summary>
		/// Text that the Copy Description menu puts on the clipboard; set by hovering the type
		/// combo or right-clicking a numeric field.
		/// </summary>
		string szSelectedToolTip = "";

		/// <summary>
		/// Draw3D scales the markers as Diameter / 30 / stlSphere.Width, so markers shrink to
		/// nothing when a case leaves Diameter at 0.
		/// </summary>
		float Diameter = 0;//helps to estimate sphere size

		private System.ComponentModel.IContainer components = null;

		public bool IsPreview
		{
			get { return CBPreview.Checked; }
		}

		public NCHelperArcSpiralPanel()
		{
			InitializeComponent();

			stlSphere.LoadBytes(Repetrel.Properties.Resources.sphere);

			// Index 0 is G12, the first item in the list. Selecting it raises
			// CMBType_SelectedIndexChanged, which enables all fields; projectComposer is still
			// null here, so no redraw is asked for.
			CMBType.SelectedIndex = 0;
			ResetParam();

			toolTipControl.SetToolTip(NUDStartX, "X Param\r\nXn is the start X position.");
			toolTipControl.SetToolTip(NUDStartY, "Y Param\r\nYn is the start Y position.");
			toolTipControl.SetToolTip(NUDStartZ, "Z Param\r\nZn is the start Z position.");
			toolTipControl.SetToolTip(NUDEndX, "X Param\r\nXn is the new X position to move to");
			toolTipControl.SetToolTip(NUDEndY, "Y Param\r\nYn is the new Y position to move to");
			toolTipControl.SetToolTip(NUDEndZ, "Z Param\r\nZn is the new Z position to end at (optional and usually not stipulated");
			toolTipControl.SetToolTip(NUDParamI, "I Param\r\nIn is the relative distance from the current X position to the center position about which to arc (default 0)");
			toolTipControl.SetToolTip(NUDParamJ, "J Param\r\nJn is the relative distance from the current Y position to the center position about which to arc (default 0)");
			toolTipControl.SetToolTip(NUDParamF, "F Param\r\nFn is the Feed rate (travel speed) at which to execute this move.");
			toolTipControl.SetToolTip(NUDParamE, "E Param\r\nEn indicates a working or printing move.");
			toolTipControl.SetToolTip(NUDParamS, "S Param\r\n" +
													"dictates how many segments are used to create the arc (or circle); 0.33333 mm is the default value\n" +
													"     S values less than 3.0 dictate the length in mm of each segment for this element\n" +
													"     S values of 3.0 or more dictate how many total segments comprise this element - only allowed on complete circles of 360°");
			toolTipControl.SetToolTip(NUDParamL, "L Param\r\n" +
													"Ln is the number of laps to complete (must be a positive integer; you don't need to finish the spiral)");
			toolTipControl.SetToolTip(NUDParamP, "D/P Param\r\n" +
													"in G2 case, it is the diameter of circle or arc,and in G2.1, 2.2 and 2.3  cases, Pn is the pitch (how close the laps are) in mm (optional)");
			toolTipControl.SetToolTip(NUDParamR, "R Param\r\n" +
													"it is useful in only G2.1 or G3.1 case, Rn is a flag; 0 to spiral in (default), 1 to spiral out (after inward jump), 2 spiral out from current position");
		}

		/// <summary>
		/// Draws each polyline as separate GL line pairs: a list of k points gives k-1 segments,
		/// and a one-point list draws nothing. The highlight block then uses the label colors so
		/// markers match the on-screen legend.
		/// </summary>
		public void Draw3D()
		{
			SetGLMaterialColor(Color.Cyan, true);
			GL.LineWidth(2.0f);
			GL.Begin(BeginMode.Lines);
			foreach (System.Collections.Generic.List<Point3D> l in point3Ds)
			{
				// Holds the previous point of the current polyline; it hides the ptStart field
				// only inside this loop, and resetting it per list keeps polylines from being
				// joined.
				Point3D ptStart = null;
				foreach (Point3D pt in l)
				{
					if (ptStart != null)
					{
						GL.Vertex3(ptStart.ToVector3());
						GL.Vertex3(pt.ToVector3());
					}
					ptStart = pt;
				}
			}
			GL.End();


			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new OpenTK.Graphics.Color4(10, 10, 10, 255));

			if (chkHighlight.Checked)
			{
				// Example: Diameter 30 with a sphere width of 2 gives a scale of 0.5.
				float size = Diameter / 30.0f / stlSphere.Width;
				stlSphere.Draw(lblParamStart.BackColor, ptStart.ToVector3(), size);
				stlSphere.Draw(lblParamEnd.BackColor, ptEnd.ToVector3(), size);

				Point3D ptI = new Point3D(ptStart);
				Point3D ptJ = new Point3D(ptStart);
				ptI.X += (float)NUDParamI.Value;
				ptJ.Y += (float)NUDParamJ.Value;

				// The guide for the field the user last changed is drawn at width 2, the other at
				// 0.1.
				if (NUDSelected != null && NUDSelected.Name == "NUDParamI")
					DrawLine(ptJ, ptCenter, lblParamI.BackColor, 2.0f);
				else
					DrawLine(ptJ, ptCenter, lblParamI.BackColor, 0.1f);

				if (NUDSelected != null && NUDSelected.Name == "NUDParamJ")
					DrawLine(ptI, ptCenter, lblParamJ.BackColor, 2.0f);
				else
					DrawLine(ptI, ptCenter, lblParamJ.BackColor, 0.1f);
			}
		}

		/// <summary>
		/// Both ends are lifted 0.01 in Z so the line sits just above geometry at the same height.
		/// The emission reset afterwards matches the one in Draw3D.
		/// </summary>
		public void DrawLine(Point3D pt1, Point3D pt2, Color color, float lineWidth = 2.0f)
		{
			SetGLMaterialColor(color, true);
			GL.LineWidth(lineWidth);
			GL.Begin(BeginMode.Lines);
			GL.Vertex3(pt1.X, pt1.Y, pt1.Z + 0.01f);
			GL.Vertex3(pt2.X, pt2.Y, pt2.Z + 0.01f);
			GL.End();
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new OpenTK.Graphics.Color4(10, 10, 10, 255));
		}

		/// <summary>
		/// Returns the direction of (x, y) in [0, 2π), or [0, 360) degrees when deg is true. Atan
		/// covers the four open quadrants by adding π or 2π, and the axes are set directly.
		/// Example: (-1, 1) gives atan(-1) + π = 135°, (1, -1) gives 315°, and (0, 0) matches no
		/// branch and returns 0.
		/// </summary>
		public static float AngleFromPoint(float x, float y, bool deg) {
			float a = 0;
			if (x > 0 & y > 0) {
				a = (float)Math.Atan(y / x);
			} else if (x < 0 & y > 0) {
				a = (float)(Math.Atan(y / x) + Math.PI);
			} else if (x < 0 & y < 0) {
				a = (float)(Math.Atan(y / x) + Math.PI);
			} else if (x > 0 & y < 0) {
				a = (float)(Math.Atan(y / x) + 2 * Math.PI);
			}
			
			if (x > 0 & y == 0) {
				a = 0;
			} else if (x == 0 & y > 0) {
				a = (float)(Math.PI / 2);
			} else if (x < 0 & y == 0) {
				a = (float)Math.PI;
			} else if (x == 0 & y < 0) {
				a = (float)(1.5 * Math.PI);
			}
			
			if (deg) {
				a = (float)(a * (180.0 / Math.PI));
			}
			return a;
		}
		/// <summary>
		/// Paints the listed fields white before a rebuild; the switch in ApplyGCodeString then
		/// marks only the fields its own checks reject.
		/// </summary>
		private void ValidateControl()
		{
			ControlValueStatus(NUDStartX, false);
			ControlValueStatus(NUDStartY, false);
			ControlValueStatus(NUDStartZ, false);

			ControlValueStatus(NUDEndX, false);
			ControlValueStatus(NUDEndY, false);
			ControlValueStatus(NUDEndZ, false);

			ControlValueStatus(NUDParamI, false);
			ControlValueStatus(NUDParamJ, false);
			ControlValueStatus(NUDParamS, false);
			ControlValueStatus(NUDParamP, false);
			ControlValueStatus(NUDParamL, false);
			ControlValueStatus(NUDParamE, false);
			ControlValueStatus(NUDParamF, false);
		}

		/// <summary>
		/// Rebuilds both the G-code text and the preview from the current field values. It is the
		/// only place where point3Ds is cleared and refilled.
		/// </summary>
		private void ApplyGCodeString()
		{
			point3Ds.Clear();
			GC.Collect();
			GC.WaitForPendingFinalizers();

			ValidateControl();

			// With no type chosen, the text is emptied and a redraw is still requested, so the
			// just-cleared preview disappears.
			if (CMBType.Text == "")
			{
				TXTGcode.Text = "";
				if( projectComposer != null) projectComposer.RequestRedraw3D?.Invoke();
				return;
			}
			// The command is a G0 move to start X/Y on its own line, followed by the selected code
			// and only those words whose values differ from their neutral defaults.
			string szCommand = "G0 ";

			szCommand += "X" + NUDStartX.Value.ToString("", CultureInfo.InvariantCulture);
			szCommand += " Y" + NUDStartY.Value.ToString("", CultureInfo.InvariantCulture) + "\n";
			szCommand += CMBType.Text;

			// End X/Y are left out for types containing ".1" (G2.1, G3.1), whose end fields
			// CMBType_SelectedIndexChanged disables; a zero end coordinate is also left out.
			if (NUDEndX.Value != 0 && CMBType.Text.IndexOf(".1") == -1) szCommand += " X" + NUDEndX.Value.ToString(CultureInfo.InvariantCulture);
			if (NUDEndY.Value != 0 && CMBType.Text.IndexOf(".1") == -1) szCommand += " Y" + NUDEndY.Value.ToString(CultureInfo.InvariantCulture);
			if (NUDParamI.Value != 0) szCommand += " I" + NUDParamI.Value.ToString(CultureInfo.InvariantCulture);
			if (NUDParamJ.Value != 0) szCommand += " J" + NUDParamJ.Value.ToString(CultureInfo.InvariantCulture);
			// S is written only above 0.3333, so the field's minimum and reset value of about a
			// third never appear in the text.
			if ((float)NUDParamS.Value > 0.3333) szCommand += " S" + NUDParamS.Value.ToString(CultureInfo.InvariantCulture);
			// P, L and R are written only for dotted codes (G2.1 to G3.3); L is omitted at its
			// minimum of 1.
			if (CMBType.Text.IndexOf(".") > 0)
			{
				if (NUDParamP.Value != 0) szCommand += " P" + NUDParamP.Value.ToString(CultureInfo.InvariantCulture);
				if (NUDParamL.Value != 1) szCommand += " L" + NUDParamL.Value.ToString(CultureInfo.InvariantCulture);
				if (NUDParamR.Value != 0) szCommand += " R" + NUDParamR.Value.ToString(CultureInfo.InvariantCulture);
			}
			// ResetParam sets E to 1, so a fresh command carries E1; F is omitted until set.
			if (NUDParamE.Value != 0) szCommand += " E" + NUDParamE.Value.ToString(CultureInfo.InvariantCulture);
			if (NUDParamF.Value != 0) szCommand += " F" + NUDParamF.Value.ToString(CultureInfo.InvariantCulture);

			TXTGcode.Text = szCommand;


			//add 3D visuals
			Point3D ptIJK = new Point3D();
			Point3D ptXYZ = new Point3D();
			ptStart.X = (float)NUDStartX.Value;
			ptStart.Y = (float)NUDStartY.Value;
			ptStart.Z = (float)NUDStartZ.Value;
			ptIJK.X = (float)NUDParamI.Value;
			ptIJK.Y = (float)NUDParamJ.Value;

			ptXYZ.X = (float)NUDEndX.Value;
			ptXYZ.Y = (float)NUDEndY.Value;
			ptXYZ.Z = (float)NUDEndZ.Value;
			// ptEnd now refers to the same object that the G2/G3 case hands to ProcessArc as its
			// end point.
			ptEnd = ptXYZ;

			// Center = start + (I, J). Example: start (0, 0), I 10, J 0 gives center (10, 0). Z
			// comes from ptIJK, which no field sets.
			ptCenter.X = (ptStart.X + ptIJK.X);
			ptCenter.Y = (ptStart.Y + ptIJK.Y);
			ptCenter.Z = ptIJK.Z;
			float radius = 0.0f;
			// Radius is the length of (I, J); I 3, J 4 gives 5. Both zero skips the square root
			// and gives 0.
			if (ptIJK.X == 0 && ptIJK.Y == 0) { 
				radius = 0.0f; 
			}else
				radius = (float)Math.Sqrt((double)(ptIJK.X * ptIJK.X) + (double)(ptIJK.Y * ptIJK.Y));
				
			// Start angle is the direction from the center back to the start, i.e. of (-I, -J);
			// the defaults I 20, J 20 give 225°.
			float startAngle = AngleFromPoint((float)-NUDParamI.Value, (float)-NUDParamJ.Value, true);
			float endAngle = AngleFromPoint((float)NUDEndX.Value - ptCenter.X, (float)NUDEndY.Value - ptCenter.Y, true);

			float w = 0;
			switch (CMBType.Text)
			{
				// J serves as the outer diameter and P as the step inward. Two circles about the
				// start point are drawn, with diameters J - P and J. Example: J 20, P 4 gives
				// radii 8 and 10. A zero J is flagged red.
				case "G13":
				case "G12":
					if (NUDParamJ.Value == 0) ControlValueStatus(NUDParamJ, true); else ControlValueStatus(NUDParamJ, false);
					float dmax = (float)NUDParamJ.Value;
					w = dmax;
					float dnext = w - (float)NUDParamP.Value;
					float delta = (float)NUDParamP.Value * 0.9f;
					float dmin = (float)NUDParamJ.Value - (float)NUDParamP.Value;

					if (NUDParamI.Value != 0)
						w = (float)NUDParamI.Value;

					Diameter = dmin;
					while (dnext < dmin)
					{
						ProcessCircle(ptCenter, dnext / 2.0f, (float)NUDParamS.Value, (CMBType.Text == "G13"));
						dnext = dnext + delta;
						if( dnext > dmin) dnext = dmin;
					}
					ProcessCircle(ptStart, dmin / 2.0f, (float)NUDParamS.Value, (CMBType.Text == "G13"));

					ProcessCircle(ptStart, dmax / 2.0f, (float)NUDParamS.Value, (CMBType.Text == "G13"));
					break;
				// The end must lie on the circle: its distance from the center must match radius
				// within 0.002. Example: center (10, 0), radius 10; end (20, 0) passes, end (20,
				// 1) at about 10.05 fails. A failure paints all six position fields and draws
				// nothing.
				case "G3":
				case "G2":
					float len = ptCenter.X - (float)NUDEndX.Value;
					float wid = ptCenter.Y - (float)NUDEndY.Value;
					float dia = (float)Math.Sqrt((double)(len * len + wid * wid));
					bool Error = false;
					if (Math.Abs(dia - radius) > 0.002f)
					{
						Error = true;
					}
					ControlValueStatus(NUDStartX, Error);
					ControlValueStatus(NUDStartY, Error);
					ControlValueStatus(NUDStartZ, Error);

					ControlValueStatus(NUDEndX, Error);
					ControlValueStatus(NUDEndY, Error);
					ControlValueStatus(NUDEndZ, Error);

					if (Error) break;

					Diameter = radius * 2.0f;
					// ProcessArc reads true as clockwise, so only G2 passes true.
					ProcessArc(ptStart, ptIJK, ptXYZ, radius, (float)NUDParamS.Value, CMBType.Text == "G2");

					break;
				// ProcessArchimedesSpiral reads true as increasing angle (counterclockwise). G2.1
				// therefore runs clockwise with R 0 and counterclockwise for R 1 or 2, while G3.1
				// is the reverse.
				case "G2.1":
					{
						Diameter = radius * 2.0f;
						ProcessArchimedesSpiral(ptCenter,
							(float)NUDParamP.Value,
						startAngle, null, radius,
						(float)NUDParamL.Value, (int)NUDParamR.Value, NUDParamR.Value != 0, (float)NUDParamS.Value);
					}
					break;
				case "G3.1":
					{
						Diameter = radius * 2.0f;
						ProcessArchimedesSpiral(ptCenter,
							(float)NUDParamP.Value,
						startAngle, null, radius,
						(float)NUDParamL.Value, (int)NUDParamR.Value, NUDParamR.Value == 0, (float)NUDParamS.Value);
					}
					break;
				case "G3.2":
				case "G3.3":
				case "G2.2":
				case "G2.3":
					{
						bool cwccw = true;
		
						// With no I/J offset, the center collapses onto the start, the spiral
						// starts at radius 0, and its start angle points toward the end.
						if (NUDParamI.Value == 0 && NUDParamJ.Value == 0)
						{
							ptCenter.X = ptStart.X;
							ptCenter.Y = ptStart.Y;
							radius = 0;
							startAngle = AngleFromPoint(ptXYZ.X - ptCenter.X, ptXYZ.Y - ptCenter.Y, true);
						}

						float d1 = (float)Math.Sqrt((ptStart.X - ptCenter.X) * (ptStart.X - ptCenter.X) + (ptStart.Y - ptCenter.Y) * (ptStart.Y - ptCenter.Y));
						float d2 = (float)Math.Sqrt((ptXYZ.X - ptCenter.X) * (ptXYZ.X - ptCenter.X) + (ptXYZ.Y - ptCenter.Y) * (ptXYZ.Y - ptCenter.Y));
						
						float laps = (float)NUDParamL.Value;
						float pitch = (float)NUDParamP.Value;
						if (laps == 0)
						{
							if( pitch == 0) laps = 1;
							else
							{
								laps = Math.Abs( d2 - d1) / pitch;
								float iLaps = laps - (float)Math.Floor(laps);
								if (iLaps > 0)
									laps = (float)Math.Floor(laps);
								else if (iLaps == 0) laps++;
								if (laps < 1) laps = 1;
							}
						}

						int R = 0;
						// d1 < d2 means the end lies farther from the center than the start, so
						// the path spirals out with R=2, and in with R=0. Spiraling out reverses
						// the direction: G2.x becomes CCW, and G3.x becomes CW.
						if (d1 < d2)
						{
							if (CMBType.Text == "G2.2" || CMBType.Text == "G2.3")
							{
								cwccw = false;
								R = 2;
							}
							else
							{
								cwccw = true;
								R = 2;
							}
						}else
						{
							if (CMBType.Text == "G2.2" || CMBType.Text == "G2.3")
							{
								cwccw = true;
								R = 0;
							}
							else
							{
								cwccw = false;
								R = 0;
							}
						}

						Diameter = radius * 2.0f;
						// cwccw here means clockwise, so it is inverted into the spiral routine's
						// increasing-angle flag. Example: G2.2 with d1 ≥ d2 gives cwccw true, so
						// false is passed and angles decrease, which is clockwise. Passing ptEnd
						// enables the stop-angle cut on the last lap.
						ProcessArchimedesSpiral(ptCenter,
							pitch,
							startAngle, ptEnd, radius,
							laps, R, !cwccw, 
							(float)NUDParamS.Value);
					}
					break;
				case "G83":
					{
						if (NUDParamP.Value != 0 )
							ControlValueStatus(NUDParamP, false);
						else
						{
							ControlValueStatus(NUDParamP, true);
							break;
						}
						ptCenter.X = (float)NUDEndX.Value;
						ptCenter.Y = (float)NUDEndY.Value;
						float d = 0;
						if (NUDParamP.Value != 0)
							d = (float)NUDParamP.Value;
						if (NUDParamI.Value != 0)
						{
							ptCenter.Z = (float)NUDParamI.Value;
							ProcessCircle(ptCenter, d / 2.0f, (float)NUDParamS.Value, true);
						}
						ptCenter.Z = ptStart.Z;
						Diameter = d;
						ProcessCircle(ptCenter, d / 2.0f, (float)NUDParamS.Value, true);
					}
					break;
				case "G84":
					{
						float d = 0;
						if (NUDParamP.Value != 0)
							d = (float)NUDParamP.Value;
						Diameter = d;
						ProcessSpiral(ptCenter, ptStart.Z, (float)NUDParamI.Value, d / 2.0f);
					}
					break;

				default:
					break;
			}
			if(projectComposer != null) projectComposer.RequestRedraw3D?.Invoke();
		}

		/// <summary>
		/// Ignores changes made while IsUpdate is false. It remembers which field changed so Draw3D
		/// can emphasize its guide line.
		/// </summary>
		private void NUDParamChanged_Callback(object sender, EventArgs e)
		{
			if (!IsUpdate) return;
			NumericUpDown nud = (NumericUpDown)sender;
			NUDSelected = nud;
			ApplyGCodeString();
		}

		/// <summary>
		/// The type change is applied here, not in CMBType_SelectedIndexChanged, which only toggles
		/// which fields are enabled.
		/// </summary>
		private void CMBType_DropDownClosed(object sender, EventArgs e)
		{
			ApplyGCodeString();
		}

		public void ResetParam()
		{
			IsUpdate = false;
			CMBType.Text = "";
			NUDStartX.Value = 0;
			NUDStartY.Value = 0;
			NUDStartZ.Value = 0;

			NUDEndX.Value = 0;
			NUDEndY.Value = 0;
			NUDEndZ.Value = 0;
			NUDParamI.Value = 20;
			NUDParamJ.Value = 20;
			NUDParamS.Value = 0.3333M;
			NUDParamL.Value = 1;
			NUDParamP.Value = 0;

			NUDParamE.Value = 1;
			NUDParamF.Value = 0;
			TXTGcode.Text = "";
			IsUpdate = true;

			ValidateControl();
		}

		/// <summary>
		/// Clearing NUDSelected first means no guide line stays emphasized after the reset.
		/// </summary>
		private void BTNReset_Click(object sender, EventArgs e)
		{
			NUDSelected = null;
			ResetParam();
		}

		/// <summary>
		/// Requests a redraw so the change of the public IsPreview value can take effect in the 3D
		/// view.
		/// </summary>
		private void CBPreview_CheckedChanged(object sender, EventArgs e)
		{
			NUDSelected = null;
			if (projectComposer != null) projectComposer.RequestRedraw3D?.Invoke();
		}

		/// <summary>
		/// theta is in radians; r 10 at θ = π/2 gives about (0, 10).
		/// </summary>
		private void PolarToCartesian(float r, float theta, out float x, out float y)
		{
			x = (float)(r * Math.Cos(theta));
			y = (float)(r * Math.Sin(theta));
		}

		/// <summary>
		/// Walks laps of an Archimedean spiral about center. Each step advances the angle by segs
		/// degrees and changes the radius by pitch/360 · segs, so a full lap changes it by pitch.
		/// All points lie at center.Z and form one polyline.
		/// </summary>
		private void ProcessArchimedesSpiral(Point3D center, float pitch, float startAngle, Point3D ptEnd,
			float r, float laps, int R, bool cwccw, float segs = 0.33333f)
		{
			System.Collections.Generic.List<Point3D> pts = new System.Collections.Generic.List<Point3D>();
			float angleNext = 10.0f;
			float stopAngle = 0;
			if (ptEnd != null)
			{
				// With ptEnd given, stopAngle ends as the end's angle minus startAngle, wrapped
				// into [0, 360): the ±180 and the later -180 cancel above the center and subtract
				// 360 below it. Example: start angle 0, end at 90° gives 90; end at 270° gives 270
				// - 180 - 180 = -90, then +360 = 270.
				stopAngle = AngleFromPoint(ptEnd.X - center.X, ptEnd.Y - center.Y, true);
				if (ptEnd.Y < center.Y)
					stopAngle -= 180.0f;
				else
					stopAngle += 180.0f;
					
				stopAngle -= (startAngle + 180.0f);
				if (stopAngle < 0) stopAngle = 360.0f + stopAngle;
				if(!cwccw)
				{
					if(stopAngle >= 360.0f)
						stopAngle -= 360.0f;
				}
				if(cwccw)
				{
					// A stop angle of 0 on the increasing-angle path is read as a full lap.
					if(stopAngle == 0.0f)
					{
						stopAngle = 360.0f; 
					}
				}
			}

			if (segs < 3)
			{
				float cir = (float)(r * 2.0f * Math.PI);
				float angleToArcLength = segs / cir;
				angleNext = 360.0f * angleToArcLength;
			}
			else
			{
				angleNext = 360.0f / segs;
			}

			//iterate to laps
			float radiusCurr = r;

			if (R == 1)
			{
				// Mode 1 starts inside by the whole spiral's width and grows outward: r 10, L 3, P
				// 2 starts at radius 4.
				radiusCurr = r - laps * pitch;
			}

			// Example: P 2, S 9 gives 0.05 per step over 40 steps per lap, 2 per lap. At S 0.3333
			// there are about 1080 steps per lap.
			float delta = (float)((pitch / 360.0f) * segs);
			// laps is a float compared with an int counter, so 2.5 laps runs three passes.
			for (int i = 0; i < laps; i++)
			{
				if (cwccw)
					for (float angleCurr = 0; angleCurr < 360; angleCurr += segs)
					{
						if (R == 0)radiusCurr -= delta;
						else radiusCurr += delta;

						// Once the radius drops below zero, each later lap also breaks on its
						// first step, so no point with a negative radius is added.
						if (radiusCurr < 0 )
						{
							break;
						}
						float x, y;
						float radCurr = (float)((angleCurr + startAngle) * Math.PI / 180.0);
						PolarToCartesian(radiusCurr, radCurr, out x, out y);
						x += center.X;
						y += center.Y;
						pts.Add(new Point3D((float)x, (float)y, center.Z));

						// On the last lap, the point that first passes stopAngle is kept and the
						// walk ends there.
						if (ptEnd != null && ( i+1 >= laps && angleCurr > stopAngle))
						{
							break;
						}
						
					}
				else
				{
					// The decreasing branch starts at 359° relative to startAngle, and on the last
					// lap it stops after the first point below stopAngle.
					for (float angleCurr = 359; angleCurr >= 0; angleCurr -= segs)
					{
						if (R == 0)radiusCurr -= delta;
						else radiusCurr += delta;

						if (radiusCurr < 0 )
						{
							break;
						}
						float x, y;
						float radCurr = (float)((angleCurr + startAngle) * Math.PI / 180.0);
						PolarToCartesian(radiusCurr, radCurr, out x, out y);
						x += center.X;
						y += center.Y;
						pts.Add(new Point3D((float)x, (float)y, center.Z));
						if (ptEnd != null && ( i+1 >= laps && angleCurr < stopAngle))
						{
							break;
						}
					}
				}
			}
			point3Ds.Add(pts);
		}

		/// <summary>
		/// Points sit at angles 0, angleNext, 2·angleNext and so on, up to just below 360, at
		/// ptCenter.Z. S below 3 is a segment length: r 10, S 0.5 gives 360 · 0.5 / 62.83 ≈ 2.865°
		/// and 125 points. S of 3 or more is a segment count: S 12 gives 30° and 12 points.
		/// </summary>
		public void ProcessCircle(Point3D ptCenter, float radius, float segs, bool cwccw)
		{
			float angleNext = 1;
			System.Collections.Generic.List<Point3D> pts = new System.Collections.Generic.List<Point3D>();
			if (segs < 3)
			{
				float cir = (float)(radius * 2.0f * Math.PI);
				float angleToArcLength = segs / cir;
				angleNext = 360.0f * angleToArcLength;
			}
			else
			{
				angleNext = 360.0f / segs;
			}
			// A zero radius with S below 3 makes angleNext infinite and NumSeg 0, giving an empty
			// list.
			int NumSeg = (int)Math.Abs(360.0f / angleNext);

			float angleCurr = 0;
			for (int i = 0; i < NumSeg; i++)
			{
				float x, y;
				float rad = (float)(angleCurr * Math.PI / 180.0);

				PolarToCartesian(radius, rad, out x, out y);
				pts.Add(new Point3D(x + ptCenter.X, y + ptCenter.Y, ptCenter.Z));
				angleCurr += angleNext;
			}
			point3Ds.Add(pts);
		}

		/// <summary>
		/// Builds a helix of 144 points at a fixed radius, 36 per turn over four turns. Z starts at
		/// IParam and rises by (DesiredZ - IParam)/144 per point, so the last point is one step
		/// short of DesiredZ. Example: IParam 0, DesiredZ 14.4 gives steps of 0.1 and a last Z of
		/// 14.3.
		/// </summary>
		public void ProcessSpiral(Point3D ptCenter, float DesiredZ, float IParam, float radius)
		{
			float angleRads = 0.0f;//angle which calculated
			float stepSize = 10; //stepsize(mm) only first 360 degree calculated for radius and other loop.
			float x = 0.0f, y = 0.0f, z = 0.0f;
			int rotationCount = 36; // rotation count for z axis
			// Degrees per radian, 180/π.
			float radianToDegree = 57.29578f;
			float angleNext = 10;
			System.Collections.Generic.List<Point3D> pts = new System.Collections.Generic.List<Point3D>();

			float angleCurr = 0;// start at 0
			float z1 = (float)IParam;
			float z2 = DesiredZ - IParam;
			int layers = rotationCount * 4;
			float deltaZ = z2 / layers;
			for (int i = 0; i < layers; i++)
			{
				angleRads = (float)angleCurr / radianToDegree;
				x = radius * (float)Math.Cos(angleRads);
				y = radius * (float)Math.Sin(angleRads);
				x = ptCenter.X + x;
				y = ptCenter.Y + y;
				z = z1;
				z1 += deltaZ;
				angleCurr += stepSize; //stepsize added to angle 
				angleCurr %= 360.0f;
				pts.Add(new Point3D(x, y, z));
			}
			point3Ds.Add(pts);
		}

		/// <summary>
		/// angle1 is the start's direction about the center and angle2 the end's; dAngle is the
		/// signed sweep, negative for clockwise. Start equal to end means a full circle of -360 or
		/// 360.
		/// </summary>
		public void ProcessArc(Point3D ptStart, Point3D ptIJ, Point3D ptXY,
			float radius, float segs, bool cwccw)
		{
			System.Collections.Generic.List<Point3D> pts = new System.Collections.Generic.List<Point3D>();
			Point3D ptCenter = new Point3D();
			Point3D vect2 = new Point3D();
			ptCenter.X = ptStart.X + ptIJ.X;
			ptCenter.Y = ptStart.Y + ptIJ.Y;

			vect2.X = ptXY.X - ptCenter.X;
			vect2.Y = ptXY.Y - ptCenter.Y;
				
			float angle1 = AngleFromPoint(ptIJ.X * -1.0f, ptIJ.Y * -1.0f, true);
			float angle2 = AngleFromPoint(vect2.X, vect2.Y, true);
			float dAngle;
			if (cwccw)
			{
				if (ptStart.X == ptXY.X && ptStart.Y == ptXY.Y)
				{
					angle2 = angle1;
					dAngle = -360;
				}
				else
				{
					// Example clockwise: angle1 90, angle2 0 gives 90, then -90, a quarter turn
					// clockwise. The same angles counterclockwise give -90 + 360 = 270.
					dAngle = angle1 - angle2;
					if (dAngle < 0)
					{
						dAngle += 360.0f;
					}
					dAngle *= -1.0f;
					dAngle %= 360.0f;
				}
			}
			else
			{
				if (ptStart.X == ptXY.X && ptStart.Y == ptXY.Y)
				{
					angle2 = angle1;
					dAngle = 360;
				}
				else
				{
					dAngle = angle2 - angle1;
					if (dAngle < 0)
					{
						dAngle += 360.0f;
					}
				}
			}
			float angleNext = 1;
			if (segs < 3)
			{
				// The sign of dAngle gives the segment-length step its direction: r 10, S 0.5,
				// dAngle -90 gives about -2.865° per step and NumSeg 32.
				float cir = (float)(radius * 2.0f * Math.PI) * Math.Sign(dAngle);
				float angleToArcLength = segs / cir;
				angleNext = 360.0f * angleToArcLength;
			}
			else
			{
				// S of 3 or more splits the sweep evenly: dAngle 270, S 9 gives 30° steps, NumSeg
				// 9, and 10 points ending on angle2.
				angleNext = (float)(dAngle / segs);
			}

			// Steps enough to reach the end; the slack keeps a float quotient such as 4.0000005
			// from adding a step past it.
			int NumSeg = (int)Math.Ceiling(Math.Abs(dAngle / angleNext) - 0.001f);

			float angleCurr = angle1;
			// The loop runs NumSeg + 1 times, so the start point is included.
			for (int i = 0; i <= NumSeg; i++)
			{
				float x, y;
				float rad = (float)(angleCurr * Math.PI / 180.0);

				PolarToCartesian(radius, rad, out x, out y);
				pts.Add(new Point3D(x + ptCenter.X, y + ptCenter.Y, ptCenter.Z));
				angleCurr += angleNext;
			}
			point3Ds.Add(pts);
		}

		/// <summary>
		/// Error fields get a muted red fill; all others go back to white.
		/// </summary>
		public void ControlValueStatus(NumericUpDown nud, bool IsError)
		{
			if (IsError)
				nud.BackColor = Color.FromArgb(255, 180, 100, 100);
			else
				nud.BackColor = Color.White;
		}

		private void BTNCopyGcode_Click(object sender, EventArgs e)
		{
			// Clipboard.SetText does not accept an empty string, hence the guard.
			if (TXTGcode.Text == "")
				return;
			Clipboard.SetText(TXTGcode.Text);
		}

		/// <summary>
		/// Re-enables every field, then disables those the chosen type does not use. G12, G13, G83
		/// and G84 keep all fields enabled. It does not rebuild geometry; ApplyGCodeString runs
		/// when the drop-down closes.
		/// </summary>
		private void CMBType_SelectedIndexChanged(object sender, EventArgs e)
		{
			NUDStartX.Enabled = true;
			NUDStartY.Enabled = true;
			NUDStartZ.Enabled = true;

			NUDEndX.Enabled = true;
			NUDEndY.Enabled = true;
			NUDEndZ.Enabled = true;
			NUDParamI.Enabled = true;
			NUDParamJ.Enabled = true;
			NUDParamR.Enabled = true;
			NUDParamL.Enabled = true;
			NUDParamS.Enabled = true;
			NUDParamP.Enabled = true;

			switch (CMBType.Text)
			{
				case "G2":
				case "G3":
					NUDParamL.Enabled = false;
					NUDParamP.Enabled = false;
					NUDParamR.Enabled = false;
					break;
				case "G2.1":
				case "G3.1":
					NUDEndX.Enabled = false;
					NUDEndY.Enabled = false;
					NUDEndZ.Enabled = false;
					break;
				case "G3.2":
				case "G2.2":
				case "G3.3":
				case "G2.3":
					NUDParamR.Enabled = false;
					break;
				default:
					break;
			}

			if (NUDSelected != null)
				NUDSelected.ForeColor = Color.Black;
			NUDSelected = null;
			if(projectComposer != null) projectComposer.RequestReDraw3D();
		}

		/// <summary>
		/// Wired to MouseHover. It sets the combo's tooltip to the chosen type's title and
		/// description and keeps the same text for Copy Description. Types without a case get their
		/// code as title and an empty description.
		/// </summary>
		private void CMBType_MouseEnter(object sender, EventArgs e)
		{
			string description = "";
			string sTitle = CMBType.Text;
			switch (CMBType.Text)
			{
				case "G2":
					sTitle = "G2 Clockwise Arc";
					description = " G2 move specifies a clockwise arc (or complete circle) from the current position to position (X,Y,Z)curr " +
									"by following an arc about the center point (Xcurr+I, Ycurr+J).\n" +
									"\nUsage:\n" +
									" G2 Xn Yn Zn In Jn Fn En Sn ";
					break;
				case "G2.1":
					sTitle = "G2.1 Spiral CW Arc";
					description = "A G2.1 makes a spiral circular move (only supports full 360 arcs, or Ln * 360)." +
							"\r\nThis arc is CW if spiraling in and CCW if spiraling out. " +
							"\r\nEffective ending X/Y is always the same as the current XY \n" +
							" and is not specified (though the actual final position is a function of the number of laps, the pitch, and the reverse code. " +
							"\nAn end Z can be supplied to have a uniform displacement during the move. The number of full 360 arcs can be specified as well as the pitch (centerline between arcs)." +
							"\nAn important feature is the \"reverse code\" to allow the creation of frog toes without having to jump over the frog toe once it's made.\n" +
							"\nUsage:\n" +
							" G2.1 Z10 I15 J20 P0.5 L50 E1 S9 R1 F1200";
					break;
				case "G2.2":
					sTitle = "G2.2 Spiral CW Arc";
					description = "A G2.2 makes a spiral circular move (only supports full 360 arcs, or Ln * 360). " +
							"\nThis arc is CW if spiraling in and CCW if spiraling out. Unlike G2.1, G2.2 specifies final X/Y (and Z) location." +
							"\nUnlike G2.1, G2.2 does not require a reverse code as the direction of spiral is determined by the positional relationship of the current position, final position, and center position.\n" +
							"\nUsage:\n" +
							" G2.2 Xn Yn Zn In Jn Pn Ln En Sn Rn Fn";
					break;
				case "G2.3":
					sTitle = "G2.3 3-Space CW Arc";
					description = "A G2.3 move specifies a clockwise arc (or complete circle(s) from the current position to position (X,Y,Z)curr " +
							"following a circular arc about the center point (Xcurr+I, Ycurr+J, Zcurr+K). Unlike G2, G2.1 and G2.2, G2.3 is not bound to the X/Y plane." +
							"\nThe number of full 360 arcs can be specified as well as the pitch (centerline between arcs)." +
							"\n\nUsage:\n" +
							" G2.3 Xn Yn Zn An Bn In Jn Kn Un Vn Wn Dn Pn En Sn Fn";
					break;
				case "G3":
					sTitle = "G3 Counterclockwise Arc";
					description = "It is like G2. for details. All options are identical, with the exception of direction (CCW).";
					break;
				case "G3.1":
					sTitle = "G3 Spiral CCW Arc";
					description = "It is like G2.1. above, for details. All options are identical, with the exception of direction (CCW).";
					break;
				case "G3.2":
					sTitle = "G3 Spiral CCW Arc";
					description = "It is like G2.2. above, or details. All options are identical, with the exception of direction (CCW if spiraling in and CW if spiraling out).";
					break;
				case "G3.3":
					sTitle = "G3.3 Spiral CCW Arc";
					description = "It is like G2.3. above, for details. All options are identical, with the exception of direction (CCW).";
					break;
				default:
					break;
			}
			szSelectedToolTip = sTitle + "\r\n" + description;
			toolTipControl.SetToolTip(CMBType, szSelectedToolTip);
		}

		/// <summary>
		/// A redraw is enough, since Draw3D checks chkHighlight on every pass.
		/// </summary>
		private void chkHighlight_CheckedChanged(object sender, EventArgs e)
		{
			if (projectComposer != null) projectComposer.RequestRedraw3D?.Invoke();
		}

		private void copyDescriptionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (szSelectedToolTip.Length > 0)
			{
				Clipboard.SetText(szSelectedToolTip);
			}
		}

		/// <summary>
		/// The numeric fields share one context menu. Capturing the right-clicked field's tooltip
		/// here makes Copy Description copy that field's help.
		/// </summary>
		private void NUDParam_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				NumericUpDown nud = (NumericUpDown)sender;
				szSelectedToolTip = toolTipControl.GetToolTip(nud);
			}
		}

		/// <summary>
		/// Runs when the combo's ContextMenuStrip property is replaced, copying the combo's current
		/// tooltip if it has one.
		/// </summary>
		private void CMBType_ContextMenuStripChanged(object sender, EventArgs e)
		{
			string str = toolTipControl.GetToolTip(CMBType);
			if(str.Length > 0)
				Clipboard.SetText(str);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the controls. Positions and I/J are limited to ±400, S has a minimum of 0.333
		/// and steps of 0.5, L runs 1 to 1000, R 0 to 2, and E and F 0 to 3000. The type list holds
		/// twelve codes, and each numeric field is wired to NUDParamChanged_Callback and
		/// NUDParam_MouseDown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.NUDStartX = new NumericUpDown();
			this.contextMenuStripNUD = new ContextMenuStrip(this.components);
			this.copyDescriptionToolStripMenuItem = new ToolStripMenuItem();
			this.label11 = new Label();
			this.label1 = new Label();
			this.NUDStartY = new NumericUpDown();
			this.NUDStartZ = new NumericUpDown();
			this.label2 = new Label();
			this.label3 = new Label();
			this.lblParamEnd = new Label();
			this.lblParamI = new Label();
			this.NUDParamI = new NumericUpDown();
			this.lblParamJ = new Label();
			this.NUDParamJ = new NumericUpDown();
			this.label8 = new Label();
			this.NUDParamS = new NumericUpDown();
			this.label9 = new Label();
			this.NUDParamP = new NumericUpDown();
			this.label10 = new Label();
			this.NUDParamL = new NumericUpDown();
			this.label12 = new Label();
			this.NUDParamR = new NumericUpDown();
			this.label13 = new Label();
			this.NUDParamE = new NumericUpDown();
			this.label14 = new Label();
			this.NUDParamF = new NumericUpDown();
			this.label15 = new Label();
			this.lblParamStart = new Label();
			this.CMBType = new ComboBox();
			this.label17 = new Label();
			this.NUDEndX = new NumericUpDown();
			this.label18 = new Label();
			this.label19 = new Label();
			this.NUDEndY = new NumericUpDown();
			this.NUDEndZ = new NumericUpDown();
			this.CBPreview = new CheckBox();
			this.BTNCopyGcode = new Button();
			this.BTNReset = new Button();
			this.toolTipControl = new ToolTip(this.components);
			this.chkHighlight = new CheckBox();
			this.label4 = new Label();
			this.label5 = new Label();
			this.TXTGcode = new RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.NUDStartX)).BeginInit();
			this.contextMenuStripNUD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NUDStartY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDStartZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamI)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamJ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndZ)).BeginInit();
			this.SuspendLayout();
			// 
			// NUDStartX
			// 
			this.NUDStartX.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDStartX.DecimalPlaces = 1;
			this.NUDStartX.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDStartX.Location = new Point(114, 39);
			this.NUDStartX.Margin = new Padding(4, 5, 4, 5);
			this.NUDStartX.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDStartX.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDStartX.Name = "NUDStartX";
			this.NUDStartX.Size = new Size(48, 25);
			this.NUDStartX.TabIndex = 604;
			this.NUDStartX.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDStartX.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// contextMenuStripNUD
			// 
			this.contextMenuStripNUD.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.contextMenuStripNUD.Items.AddRange(new ToolStripItem[] {
			this.copyDescriptionToolStripMenuItem});
			this.contextMenuStripNUD.Name = "contextMenuStrip1";
			this.contextMenuStripNUD.Size = new Size(177, 26);
			// 
			// copyDescriptionToolStripMenuItem
			// 
			this.copyDescriptionToolStripMenuItem.Name = "copyDescriptionToolStripMenuItem";
			this.copyDescriptionToolStripMenuItem.Size = new Size(176, 22);
			this.copyDescriptionToolStripMenuItem.Text = "Copy Description";
			this.copyDescriptionToolStripMenuItem.Click += new EventHandler(this.copyDescriptionToolStripMenuItem_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.BackColor = Color.Black;
			this.label11.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label11.ForeColor = Color.Cyan;
			this.label11.ImeMode = ImeMode.NoControl;
			this.label11.Location = new Point(96, 47);
			this.label11.Margin = new Padding(4, 0, 4, 0);
			this.label11.Name = "label11";
			this.label11.Size = new Size(16, 17);
			this.label11.TabIndex = 603;
			this.label11.Text = "X";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Black;
			this.label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = Color.Cyan;
			this.label1.ImeMode = ImeMode.NoControl;
			this.label1.Location = new Point(175, 47);
			this.label1.Margin = new Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(15, 17);
			this.label1.TabIndex = 603;
			this.label1.Text = "Y";
			// 
			// NUDStartY
			// 
			this.NUDStartY.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDStartY.DecimalPlaces = 1;
			this.NUDStartY.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDStartY.Location = new Point(196, 39);
			this.NUDStartY.Margin = new Padding(4, 5, 4, 5);
			this.NUDStartY.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDStartY.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDStartY.Name = "NUDStartY";
			this.NUDStartY.Size = new Size(56, 25);
			this.NUDStartY.TabIndex = 604;
			this.NUDStartY.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDStartY.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// NUDStartZ
			// 
			this.NUDStartZ.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDStartZ.DecimalPlaces = 1;
			this.NUDStartZ.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDStartZ.Location = new Point(282, 39);
			this.NUDStartZ.Margin = new Padding(4, 5, 4, 5);
			this.NUDStartZ.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDStartZ.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDStartZ.Name = "NUDStartZ";
			this.NUDStartZ.Size = new Size(58, 25);
			this.NUDStartZ.TabIndex = 604;
			this.NUDStartZ.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDStartZ.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = Color.Black;
			this.label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = Color.Cyan;
			this.label2.ImeMode = ImeMode.NoControl;
			this.label2.Location = new Point(8, 14);
			this.label2.Margin = new Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(35, 17);
			this.label2.TabIndex = 603;
			this.label2.Text = "Type";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = Color.Black;
			this.label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = Color.Cyan;
			this.label3.ImeMode = ImeMode.NoControl;
			this.label3.Location = new Point(265, 47);
			this.label3.Margin = new Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(15, 17);
			this.label3.TabIndex = 603;
			this.label3.Text = "Z";
			// 
			// lblParamEnd
			// 
			this.lblParamEnd.AutoSize = true;
			this.lblParamEnd.BackColor = Color.Fuchsia;
			this.lblParamEnd.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblParamEnd.ForeColor = Color.Black;
			this.lblParamEnd.ImeMode = ImeMode.NoControl;
			this.lblParamEnd.Location = new Point(8, 75);
			this.lblParamEnd.Margin = new Padding(4, 0, 4, 0);
			this.lblParamEnd.Name = "lblParamEnd";
			this.lblParamEnd.Size = new Size(84, 17);
			this.lblParamEnd.TabIndex = 603;
			this.lblParamEnd.Text = "End  Position";
			// 
			// lblParamI
			// 
			this.lblParamI.AutoSize = true;
			this.lblParamI.BackColor = Color.FromArgb(0, 192, 0);
			this.lblParamI.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblParamI.ForeColor = Color.Black;
			this.lblParamI.ImeMode = ImeMode.NoControl;
			this.lblParamI.Location = new Point(8, 101);
			this.lblParamI.Margin = new Padding(4, 0, 4, 0);
			this.lblParamI.Name = "lblParamI";
			this.lblParamI.Size = new Size(11, 17);
			this.lblParamI.TabIndex = 603;
			this.lblParamI.Text = "I";
			// 
			// NUDParamI
			// 
			this.NUDParamI.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamI.DecimalPlaces = 1;
			this.NUDParamI.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamI.Location = new Point(30, 96);
			this.NUDParamI.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamI.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDParamI.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDParamI.Name = "NUDParamI";
			this.NUDParamI.Size = new Size(51, 25);
			this.NUDParamI.TabIndex = 604;
			this.NUDParamI.Value = new decimal(new int[] { 20, 0, 0, 0 });
			this.NUDParamI.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamI.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// lblParamJ
			// 
			this.lblParamJ.AutoSize = true;
			this.lblParamJ.BackColor = Color.Red;
			this.lblParamJ.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblParamJ.ForeColor = Color.Black;
			this.lblParamJ.ImeMode = ImeMode.NoControl;
			this.lblParamJ.Location = new Point(96, 101);
			this.lblParamJ.Margin = new Padding(4, 0, 4, 0);
			this.lblParamJ.Name = "lblParamJ";
			this.lblParamJ.Size = new Size(13, 17);
			this.lblParamJ.TabIndex = 603;
			this.lblParamJ.Text = "J";
			// 
			// NUDParamJ
			// 
			this.NUDParamJ.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamJ.DecimalPlaces = 1;
			this.NUDParamJ.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamJ.Location = new Point(112, 96);
			this.NUDParamJ.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamJ.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDParamJ.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDParamJ.Name = "NUDParamJ";
			this.NUDParamJ.Size = new Size(50, 25);
			this.NUDParamJ.TabIndex = 604;
			this.NUDParamJ.Value = new decimal(new int[] { 20, 0, 0, 0 });
			this.NUDParamJ.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamJ.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = Color.Black;
			this.label8.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label8.ForeColor = Color.Cyan;
			this.label8.ImeMode = ImeMode.NoControl;
			this.label8.Location = new Point(175, 101);
			this.label8.Margin = new Padding(4, 0, 4, 0);
			this.label8.Name = "label8";
			this.label8.Size = new Size(15, 17);
			this.label8.TabIndex = 603;
			this.label8.Text = "S";
			// 
			// NUDParamS
			// 
			this.NUDParamS.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamS.DecimalPlaces = 2;
			this.NUDParamS.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamS.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
			this.NUDParamS.InterceptArrowKeys = false;
			this.NUDParamS.Location = new Point(196, 96);
			this.NUDParamS.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamS.Minimum = new decimal(new int[] { 333, 0, 0, 196608 });
			this.NUDParamS.Name = "NUDParamS";
			this.NUDParamS.Size = new Size(56, 25);
			this.NUDParamS.TabIndex = 604;
			this.NUDParamS.Value = new decimal(new int[] { 333, 0, 0, 196608 });
			this.NUDParamS.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamS.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.BackColor = Color.Black;
			this.label9.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label9.ForeColor = Color.Cyan;
			this.label9.ImeMode = ImeMode.NoControl;
			this.label9.Location = new Point(251, 101);
			this.label9.Margin = new Padding(4, 0, 4, 0);
			this.label9.Name = "label9";
			this.label9.Size = new Size(29, 17);
			this.label9.TabIndex = 603;
			this.label9.Text = "D/P";
			// 
			// NUDParamP
			// 
			this.NUDParamP.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamP.DecimalPlaces = 1;
			this.NUDParamP.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamP.Location = new Point(282, 96);
			this.NUDParamP.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamP.Name = "NUDParamP";
			this.NUDParamP.Size = new Size(58, 25);
			this.NUDParamP.TabIndex = 604;
			this.NUDParamP.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamP.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = Color.Black;
			this.label10.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label10.ForeColor = Color.Cyan;
			this.label10.ImeMode = ImeMode.NoControl;
			this.label10.Location = new Point(8, 134);
			this.label10.Margin = new Padding(4, 0, 4, 0);
			this.label10.Name = "label10";
			this.label10.Size = new Size(14, 17);
			this.label10.TabIndex = 603;
			this.label10.Text = "L";
			// 
			// NUDParamL
			// 
			this.NUDParamL.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamL.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamL.Location = new Point(30, 126);
			this.NUDParamL.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamL.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.NUDParamL.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.NUDParamL.Name = "NUDParamL";
			this.NUDParamL.Size = new Size(50, 25);
			this.NUDParamL.TabIndex = 604;
			this.NUDParamL.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.NUDParamL.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamL.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.BackColor = Color.Black;
			this.label12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label12.ForeColor = Color.Cyan;
			this.label12.ImeMode = ImeMode.NoControl;
			this.label12.Location = new Point(93, 134);
			this.label12.Margin = new Padding(4, 0, 4, 0);
			this.label12.Name = "label12";
			this.label12.Size = new Size(16, 17);
			this.label12.TabIndex = 603;
			this.label12.Text = "R";
			// 
			// NUDParamR
			// 
			this.NUDParamR.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamR.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamR.Location = new Point(112, 126);
			this.NUDParamR.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamR.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
			this.NUDParamR.Name = "NUDParamR";
			this.NUDParamR.Size = new Size(50, 25);
			this.NUDParamR.TabIndex = 604;
			this.NUDParamR.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamR.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = Color.Black;
			this.label13.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label13.ForeColor = Color.Cyan;
			this.label13.ImeMode = ImeMode.NoControl;
			this.label13.Location = new Point(175, 132);
			this.label13.Margin = new Padding(4, 0, 4, 0);
			this.label13.Name = "label13";
			this.label13.Size = new Size(15, 17);
			this.label13.TabIndex = 603;
			this.label13.Text = "E";
			// 
			// NUDParamE
			// 
			this.NUDParamE.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamE.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamE.Location = new Point(196, 126);
			this.NUDParamE.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamE.Maximum = new decimal(new int[] { 3000, 0, 0, 0 });
			this.NUDParamE.Name = "NUDParamE";
			this.NUDParamE.Size = new Size(56, 25);
			this.NUDParamE.TabIndex = 604;
			this.NUDParamE.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.NUDParamE.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamE.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.BackColor = Color.Black;
			this.label14.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label14.ForeColor = Color.Cyan;
			this.label14.ImeMode = ImeMode.NoControl;
			this.label14.Location = new Point(265, 131);
			this.label14.Margin = new Padding(4, 0, 4, 0);
			this.label14.Name = "label14";
			this.label14.Size = new Size(14, 17);
			this.label14.TabIndex = 603;
			this.label14.Text = "F";
			// 
			// NUDParamF
			// 
			this.NUDParamF.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDParamF.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDParamF.Location = new Point(282, 126);
			this.NUDParamF.Margin = new Padding(4, 5, 4, 5);
			this.NUDParamF.Maximum = new decimal(new int[] { 3000, 0, 0, 0 });
			this.NUDParamF.Name = "NUDParamF";
			this.NUDParamF.Size = new Size(58, 25);
			this.NUDParamF.TabIndex = 604;
			this.NUDParamF.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDParamF.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.BackColor = Color.Black;
			this.label15.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label15.ForeColor = Color.Cyan;
			this.label15.ImeMode = ImeMode.NoControl;
			this.label15.Location = new Point(4, 162);
			this.label15.Margin = new Padding(4, 0, 4, 0);
			this.label15.Name = "label15";
			this.label15.Size = new Size(48, 17);
			this.label15.TabIndex = 603;
			this.label15.Text = "GCode";
			// 
			// lblParamStart
			// 
			this.lblParamStart.AutoSize = true;
			this.lblParamStart.BackColor = Color.Yellow;
			this.lblParamStart.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblParamStart.ForeColor = Color.Black;
			this.lblParamStart.ImeMode = ImeMode.NoControl;
			this.lblParamStart.Location = new Point(8, 47);
			this.lblParamStart.Margin = new Padding(4, 0, 4, 0);
			this.lblParamStart.Name = "lblParamStart";
			this.lblParamStart.Size = new Size(85, 17);
			this.lblParamStart.TabIndex = 603;
			this.lblParamStart.Text = "Start Position";
			// 
			// CMBType
			// 
			this.CMBType.ContextMenuStrip = this.contextMenuStripNUD;
			this.CMBType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CMBType.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.CMBType.FormattingEnabled = true;
			this.CMBType.Items.AddRange(new object[] {
			"G12",
			"G13",
			"G2",
			"G2.1",
			"G2.2",
			"G2.3",
			"G3",
			"G3.1",
			"G3.2",
			"G3.3",
			"G83",
			"G84"});
			this.CMBType.Location = new Point(112, 6);
			this.CMBType.Name = "CMBType";
			this.CMBType.Size = new Size(83, 25);
			this.CMBType.TabIndex = 607;
			this.CMBType.SelectedIndexChanged += new EventHandler(this.CMBType_SelectedIndexChanged);
			this.CMBType.DropDownClosed += new EventHandler(this.CMBType_DropDownClosed);
			this.CMBType.ContextMenuStripChanged += new EventHandler(this.CMBType_ContextMenuStripChanged);
			this.CMBType.MouseHover += new EventHandler(this.CMBType_MouseEnter);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.BackColor = Color.Black;
			this.label17.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label17.ForeColor = Color.Cyan;
			this.label17.ImeMode = ImeMode.NoControl;
			this.label17.Location = new Point(96, 75);
			this.label17.Margin = new Padding(4, 0, 4, 0);
			this.label17.Name = "label17";
			this.label17.Size = new Size(16, 17);
			this.label17.TabIndex = 603;
			this.label17.Text = "X";
			// 
			// NUDEndX
			// 
			this.NUDEndX.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDEndX.DecimalPlaces = 1;
			this.NUDEndX.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDEndX.Location = new Point(114, 67);
			this.NUDEndX.Margin = new Padding(4, 5, 4, 5);
			this.NUDEndX.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDEndX.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDEndX.Name = "NUDEndX";
			this.NUDEndX.Size = new Size(48, 25);
			this.NUDEndX.TabIndex = 604;
			this.NUDEndX.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDEndX.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.BackColor = Color.Black;
			this.label18.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label18.ForeColor = Color.Cyan;
			this.label18.ImeMode = ImeMode.NoControl;
			this.label18.Location = new Point(175, 75);
			this.label18.Margin = new Padding(4, 0, 4, 0);
			this.label18.Name = "label18";
			this.label18.Size = new Size(15, 17);
			this.label18.TabIndex = 603;
			this.label18.Text = "Y";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.BackColor = Color.Black;
			this.label19.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label19.ForeColor = Color.Cyan;
			this.label19.ImeMode = ImeMode.NoControl;
			this.label19.Location = new Point(265, 75);
			this.label19.Margin = new Padding(4, 0, 4, 0);
			this.label19.Name = "label19";
			this.label19.Size = new Size(15, 17);
			this.label19.TabIndex = 603;
			this.label19.Text = "Z";
			// 
			// NUDEndY
			// 
			this.NUDEndY.DecimalPlaces = 1;
			this.NUDEndY.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDEndY.Location = new Point(196, 67);
			this.NUDEndY.Margin = new Padding(4, 5, 4, 5);
			this.NUDEndY.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDEndY.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDEndY.Name = "NUDEndY";
			this.NUDEndY.Size = new Size(56, 25);
			this.NUDEndY.TabIndex = 604;
			this.NUDEndY.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDEndY.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// NUDEndZ
			// 
			this.NUDEndZ.ContextMenuStrip = this.contextMenuStripNUD;
			this.NUDEndZ.DecimalPlaces = 1;
			this.NUDEndZ.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.NUDEndZ.Location = new Point(282, 67);
			this.NUDEndZ.Margin = new Padding(4, 5, 4, 5);
			this.NUDEndZ.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
			this.NUDEndZ.Minimum = new decimal(new int[] { 400, 0, 0, -2147483648 });
			this.NUDEndZ.Name = "NUDEndZ";
			this.NUDEndZ.Size = new Size(58, 25);
			this.NUDEndZ.TabIndex = 604;
			this.NUDEndZ.ValueChanged += new EventHandler(this.NUDParamChanged_Callback);
			this.NUDEndZ.MouseDown += new MouseEventHandler(this.NUDParam_MouseDown);
			// 
			// CBPreview
			// 
			this.CBPreview.Appearance = Appearance.Button;
			this.CBPreview.BackColor = Color.DarkGray;
			this.CBPreview.FlatAppearance.CheckedBackColor = Color.Lime;
			this.CBPreview.FlatStyle = FlatStyle.Flat;
			this.CBPreview.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
			this.CBPreview.ForeColor = Color.Black;
			this.CBPreview.ImeMode = ImeMode.NoControl;
			this.CBPreview.Location = new Point(388, 7);
			this.CBPreview.MaximumSize = new Size(200, 100);
			this.CBPreview.MinimumSize = new Size(20, 31);
			this.CBPreview.Name = "CBPreview";
			this.CBPreview.Size = new Size(88, 34);
			this.CBPreview.TabIndex = 608;
			this.CBPreview.Text = "Preview";
			this.CBPreview.TextAlign = ContentAlignment.MiddleCenter;
			this.CBPreview.UseCompatibleTextRendering = true;
			this.CBPreview.UseVisualStyleBackColor = false;
			this.CBPreview.CheckedChanged += new EventHandler(this.CBPreview_CheckedChanged);
			// 
			// BTNCopyGcode
			// 
			this.BTNCopyGcode.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.BTNCopyGcode.Location = new Point(385, 90);
			this.BTNCopyGcode.Name = "BTNCopyGcode";
			this.BTNCopyGcode.Size = new Size(88, 72);
			this.BTNCopyGcode.TabIndex = 609;
			this.BTNCopyGcode.Text = "COPY GCODE TO CLIPBOARD";
			this.BTNCopyGcode.UseVisualStyleBackColor = true;
			this.BTNCopyGcode.Click += new EventHandler(this.BTNCopyGcode_Click);
			// 
			// BTNReset
			// 
			this.BTNReset.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.BTNReset.Location = new Point(385, 47);
			this.BTNReset.Name = "BTNReset";
			this.BTNReset.Size = new Size(88, 37);
			this.BTNReset.TabIndex = 609;
			this.BTNReset.Text = "RESET";
			this.BTNReset.UseVisualStyleBackColor = true;
			this.BTNReset.Click += new EventHandler(this.BTNReset_Click);
			// 
			// toolTipControl
			// 
			this.toolTipControl.AutomaticDelay = 1000;
			this.toolTipControl.IsBalloon = true;
			this.toolTipControl.ShowAlways = true;
			this.toolTipControl.UseAnimation = false;
			this.toolTipControl.UseFading = false;
			// 
			// chkHighlight
			// 
			this.chkHighlight.AutoSize = true;
			this.chkHighlight.ForeColor = Color.Cyan;
			this.chkHighlight.Location = new Point(210, 6);
			this.chkHighlight.Name = "chkHighlight";
			this.chkHighlight.Size = new Size(115, 25);
			this.chkHighlight.TabIndex = 611;
			this.chkHighlight.Text = "Mark Visible";
			this.chkHighlight.UseVisualStyleBackColor = true;
			this.chkHighlight.CheckedChanged += new EventHandler(this.chkHighlight_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = Color.Black;
			this.label4.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = Color.Cyan;
			this.label4.ImeMode = ImeMode.NoControl;
			this.label4.Location = new Point(341, 51);
			this.label4.Margin = new Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(25, 13);
			this.label4.TabIndex = 603;
			this.label4.Text = "mm";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = Color.Black;
			this.label5.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = Color.Cyan;
			this.label5.ImeMode = ImeMode.NoControl;
			this.label5.Location = new Point(341, 79);
			this.label5.Margin = new Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(25, 13);
			this.label5.TabIndex = 603;
			this.label5.Text = "mm";
			// 
			// TXTGcode
			// 
			this.TXTGcode.Font = new Font("Segoe UI", 9.75F);
			this.TXTGcode.Location = new Point(73, 156);
			this.TXTGcode.Name = "TXTGcode";
			this.TXTGcode.ReadOnly = true;
			this.TXTGcode.ScrollBars = RichTextBoxScrollBars.None;
			this.TXTGcode.Size = new Size(267, 47);
			this.TXTGcode.TabIndex = 612;
			this.TXTGcode.Text = "";
			// 
			// NCHelperArcSpiralPanel
			// 
			this.AutoScaleDimensions = new SizeF(9F, 21F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.ActiveCaptionText;
			this.Controls.Add(this.TXTGcode);
			this.Controls.Add(this.chkHighlight);
			this.Controls.Add(this.BTNReset);
			this.Controls.Add(this.BTNCopyGcode);
			this.Controls.Add(this.CBPreview);
			this.Controls.Add(this.CMBType);
			this.Controls.Add(this.NUDEndZ);
			this.Controls.Add(this.NUDStartZ);
			this.Controls.Add(this.NUDEndY);
			this.Controls.Add(this.NUDStartY);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.NUDParamF);
			this.Controls.Add(this.NUDParamE);
			this.Controls.Add(this.NUDParamR);
			this.Controls.Add(this.NUDParamL);
			this.Controls.Add(this.NUDParamP);
			this.Controls.Add(this.NUDParamS);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.NUDParamJ);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.NUDParamI);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.NUDEndX);
			this.Controls.Add(this.NUDStartX);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblParamEnd);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lblParamStart);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblParamJ);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.lblParamI);
			this.Controls.Add(this.label11);
			this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(4, 5, 4, 5);
			this.Name = "NCHelperArcSpiralPanel";
			this.Size = new Size(476, 209);
			((System.ComponentModel.ISupportInitialize)(this.NUDStartX)).EndInit();
			this.contextMenuStripNUD.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NUDStartY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDStartZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamI)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamJ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDParamF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NUDEndZ)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
