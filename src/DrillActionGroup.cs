/*
 * Turns a list of hole centres for one drill tool into G-code and screen drawings.
 * sortDrillCenters reorders drillCenters in place, so calling it before a generate method sets the
 * order in which holes are visited. Three generators build text from the same centres: a
 * plunge-and-retract form with an optional tool-change preamble, a G83 peck form that sends full
 * cycle parameters only on the first hole, and a G13 form for milled holes. The 2D (GDI+) and 3D
 * (OpenGL) drawing paths reset bounding extents and the IsSelelctedForSelection flag, and the
 * circle helpers they call keep widening both.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using OpenTK;
using Utils;

namespace Repetrel
{
    [Serializable]
    public class DrillActionGroup : ActionObject
    {
        /// <summary>
        /// Hole diameter: printed in the header and the M0 prompt, sent as the G13 J word, used as
        /// the drawn circle size, and quartered for the crosshair arm length.
        /// </summary>
        public float diameter;
        public float length;
        /// <summary>
        /// Sent as the S word right after M3 when the spindle restarts.
        /// </summary>
        public float RPM = 10000f;
        /// <summary>
        /// Sent as the P word, only on the first G83 line of generateG83GCode.
        /// </summary>
        public float ZIncrement = 1f;
        /// <summary>
        /// Printed in each generator's header comment and sent as the H word on the first hole move
        /// of generateG83GCode.
        /// </summary>
        public int toolNumber;
        public bool metric = true;
        /// <summary>
        /// Centres in unscaled units: the generators multiply them by scaleX/scaleY, while
        /// Add3DVectorsToGL leaves that scaling to GL.Scale.
        /// </summary>
        public List<PointF> drillCenters = new List<PointF>();
        /// <summary>
        /// Rapid target before the M0 pause; sortDrillCenters starts from a literal (0,200), not
        /// from this field, so changing it does not change the sort start.
        /// </summary>
        public PointF ToolChangeLocationXY = new PointF(0, 200);
        /// <summary>
        /// Target Z of the G1 plunge, the G83 Z word and the G13 drop.
        /// </summary>
        public float zDepth;
        public float Zclear;
        /// <summary>
        /// Feed for the plain plunge and the G83 F word; generateG13GCode uses the feedrate member
        /// instead.
        /// </summary>
        public float zFeedRate;
        public bool okToDrawCircles = true;
        public char PadStyle = 'C';
        public int AperatureNumber = 1;
        public float[] PadXYCenters;
        public float aperatureX = 0.0f;
        public float aperatureY = 0.0f;
        public float aperatureHoleX = 0.0f;
        public float aperatureHoleY = 0.0f;
        public string PadXYCentersString = "";
        public string PadDimensionString = "";
        public float roughCutDiamter = 0.0f;

        public DrillActionGroup()
            : base()
        {
            // The base constructor runs first, so this assignment replaces any actionType it set.
            actionType = ActionType.DrillGroup;
        }

        public void DrillProperties()
        {

        }

        /// <summary>
        /// Greedy nearest-neighbour ordering that starts from (0,200), the default tool change XY.
        /// Each pass picks the remaining centre closest to the last picked one and removes it from
        /// drillCenters, so the list is emptied and then replaced. This takes O(n²) work.
        /// </summary>
        public void sortDrillCenters()
        {
            // With no centres the loop below would still add one (0,0) point, so an empty list is
            // returned unchanged, as AperatureActionGroup.sortDrillCenters does.
            if (drillCenters.Count == 0) return;
            // Worked example, if the distance is Euclidean: centres (0,0),(0,190),(5,190) from
            // (0,200) give 200, 10 and about 11.2, so (0,190) is taken; from there (5,190) at 5
            // beats (0,0) at 190; the result is (0,190),(5,190),(0,0).
            List<PointF> newPoints = new List<PointF>();
            PointF startPoint = new PointF(0, 200);
            PointF entryPoint = new PointF(0,0);
            float distance = 10000000;
            float newDistance = 0;
            int j = 0;
            int k = 0;
            do  //get all of the points into back into a file that is sorted by distance from the last point
            {
                // Reset on every pass so the search starts fresh from the newly picked point
                // rather than keeping the last pass's best distance.
                distance = 10000000;
                for (j = 0; j < drillCenters.Count; j++)
                {
                    PointF point = drillCenters[j];
                    newDistance = calculateDistanceBetweenPoints(point, startPoint);
                    // Strict less-than means ties keep the lowest index, so equal-distance centres
                    // stay in their list order.
                    if (newDistance < distance)
                    {
                        entryPoint = point;
                        distance = newDistance;
                        k = j;
                    }
                }
                newPoints.Add(entryPoint);
                startPoint = entryPoint;
                // k indexes the pick in the shrinking list; removing it is what makes the loop end
                // and stops a centre from being chosen twice.
                drillCenters.RemoveAt(k);
            } while (drillCenters.Count > 0);

            // The field now points at a new list; any other holder of the old list sees it emptied
            // by the RemoveAt calls.
            drillCenters = newPoints;
        }

        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, bool IsInspector)
        {
            PointF tempPoint = new PointF(0, 0);

            System.Text.StringBuilder gcode = new System.Text.StringBuilder();
            // Floats use the invariant culture so the decimal separator is always a point,
            // whatever the machine's locale.
            gcode.Append(";drill action Tool " + toolNumber.ToString() + " D=" + diameter.ToString(CultureInfo.InvariantCulture) + "\n");
            // Inspector mode skips the tool change entirely: no motor stop, no pause and no
            // spindle start, only moves over the centres.
            if (!IsInspector)
            {
                gcode.Append("M5 T" + drillMotorYokePosition.ToString() + ";stop motor spinning\n");
                gcode.Append("G0 +Z" + ToolChangeLocationZ.ToString(CultureInfo.InvariantCulture) + " ; raise up the drill first before moving to prevent drill damage \n");
                gcode.Append("G53 ;clear out the tool offset so we can return back to the same place \n");
                gcode.Append("G0 X" + ToolChangeLocationXY.X.ToString(CultureInfo.InvariantCulture) + " Y" + ToolChangeLocationXY.Y.ToString(CultureInfo.InvariantCulture) + " Z" + ToolChangeLocationZ.ToString(CultureInfo.InvariantCulture) + "\n");
                // The M0 pause comes after M5 and before M3, so the spindle stays stopped while
                // the operator swaps tools.
                gcode.Append("M0 ;load " + diameter.ToString(CultureInfo.InvariantCulture) + "mm tool and press START\n");
                gcode.Append("M3 T" + drillMotorYokePosition.ToString() + " S" + RPM.ToString(CultureInfo.InvariantCulture) + ";start motor spinning\n");
                gcode.Append("G54 ;turn back on any offset that might have been used \n");
            }

            // foreach centerpoint, add a hole
            foreach (PointF cp in drillCenters)
            {
                // Scale comes before offset, so offsets are not scaled: centre (2,3) with scaleX 2
                // and offsetX 10 gives X14.
                tempPoint.X = cp.X * scaleX;
                tempPoint.Y = cp.Y * scaleY;
                gcode.Append("G0 X" + (tempPoint.X + offsetX).ToString(CultureInfo.InvariantCulture) + " Y" + (tempPoint.Y + offsetY).ToString(CultureInfo.InvariantCulture) + "\n");
                // Inspection holds at each centre with a dwell, the lamp command and a second
                // dwell, and never moves Z.
                if (IsInspector)
                {
                    gcode.Append("G4 S1200\n");
                    gcode.Append("M791 \n"); // turn on inspection lamp
                    gcode.Append("G4 S1200\n");
                }
                else
                {
                    // The feed plunge is followed by a rapid retract to Zclear, so the next hole's
                    // XY rapid is made at Zclear height.
                    gcode.Append("G1 Z" + zDepth.ToString(CultureInfo.InvariantCulture) + " F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + "\n");
                    gcode.Append("G0 Z" + Zclear.ToString(CultureInfo.InvariantCulture) + "\n");
                }
            }
            return gcode.ToString();
        }

        public string generateG83GCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, bool IsInspector)
        {
            PointF tempPoint = new PointF(0, 0);
            // Only the first hole gets the full G83 line; later holes send X and Y alone, relying
            // on the controller keeping the earlier cycle words.
            bool OKToChangeTool = true ;

            System.Text.StringBuilder gcode = new System.Text.StringBuilder();
            gcode.Append(";drill action Tool " + toolNumber.ToString() + " D=" + diameter.ToString(CultureInfo.InvariantCulture) + "\n");
            gcode.Append("M5 T" + drillMotorYokePosition.ToString() + ";stop motor spinning\n");
            // Coolant is turned off before the tool-change move here and turned back on after the
            // spindle restarts below; both happen only when Coolant is set.
            if (Coolant)
                gcode.Append("M9;turn OFF coolant\n");
            // This move carries H0 and the first hole move carries H toolNumber, so the H word
            // switches from 0 to this tool's number around the M0 pause.
            gcode.Append("G0 X" + ToolChangeLocationXY.X.ToString(CultureInfo.InvariantCulture) + " Y" + ToolChangeLocationXY.Y.ToString(CultureInfo.InvariantCulture) + " H0 Z" + ToolChangeLocationZ.ToString(CultureInfo.InvariantCulture) + "\n");
            gcode.Append("M0 ;load" + diameter.ToString(CultureInfo.InvariantCulture) + "mm tool and press START\n;\n"); 
            gcode.Append("M3 T" + drillMotorYokePosition.ToString() + " S" + RPM.ToString(CultureInfo.InvariantCulture) + ";start motor spinning\n");
            if(Coolant)
                gcode.Append("M7;turn on coolant\n");

            // foreach centerpoint, add a hole
            foreach (PointF cp in drillCenters)
            {
                tempPoint.X = cp.X * scaleX;
                tempPoint.Y = cp.Y * scaleY;
                if (OKToChangeTool) //first location always does a Z drop
                {
                    // The first approach goes to a literal Z20, not to Zclear or
                    // ToolChangeLocationZ.
                    gcode.Append("G0 Z" + 20 + " H" + toolNumber.ToString() + " X" + (tempPoint.X + offsetX).ToString(CultureInfo.InvariantCulture) + " Y" + (tempPoint.Y + offsetY).ToString(CultureInfo.InvariantCulture) + "\n");
                    gcode.Append("G83 Z" + zDepth.ToString(CultureInfo.InvariantCulture) + " F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + " I" + Zclear.ToString(CultureInfo.InvariantCulture) + " X" + (tempPoint.X + offsetX).ToString(CultureInfo.InvariantCulture) + " Y" + (tempPoint.Y + offsetY).ToString(CultureInfo.InvariantCulture) + " P" + ZIncrement.ToString(CultureInfo.InvariantCulture) + "\n");
                    OKToChangeTool = false;
                }
                else
                {
                    gcode.Append("G83 X" + (tempPoint.X + offsetX).ToString(CultureInfo.InvariantCulture) + " Y" + (tempPoint.Y + offsetY).ToString(CultureInfo.InvariantCulture) + "\n");
                }
            }
            return gcode.ToString();
        }

        /// <summary>
        /// Emits no motor, coolant or tool-change commands: only the header and, per centre, lift,
        /// move, drop and one G13 line using ToolDiameter, feedrate, roughCutDiamter and diameter.
        /// </summary>
        public string generateG13GCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, bool IsInspector)  //For milling jobs
        {
            PointF tempPoint = new PointF(0, 0);

            System.Text.StringBuilder gcode = new System.Text.StringBuilder();
            gcode.Append(";drill action Tool " + toolNumber.ToString() + " D=" + diameter.ToString(CultureInfo.InvariantCulture) + "\n");

            foreach (PointF cp in drillCenters)
            {
                tempPoint.X = cp.X * scaleX;
                tempPoint.Y = cp.Y * scaleY;

                // The lift comes first for each hole, so every XY move starts from Zclear even if
                // the previous G13 ended low.
                gcode.Append("G0 Z" + Zclear.ToString(CultureInfo.InvariantCulture) + "\t\t\t\t;lift head to be sure we are clear\n");
                gcode.Append("G0 X" + (tempPoint.X + offsetX).ToString(CultureInfo.InvariantCulture) + " Y" + (tempPoint.Y + offsetY).ToString(CultureInfo.InvariantCulture) + "\t\t;go to center of hole to be bored\n");
                gcode.Append("G1 Z" + zDepth.ToString(CultureInfo.InvariantCulture) + " F" + feedrate.ToString(CultureInfo.InvariantCulture) + "\t\t\t;Drop down into clearance hole\n");

                gcode.Append("G13 D" + ToolDiameter.ToString(CultureInfo.InvariantCulture) + " F" + feedrate.ToString(CultureInfo.InvariantCulture) + " I" + roughCutDiamter.ToString(CultureInfo.InvariantCulture) + " J" + diameter.ToString(CultureInfo.InvariantCulture) + "E1.0;\n");

            }
            gcode.Append(";\n");
            return gcode.ToString();
        }

        public void Add2DVectorsToGDI(bool AllDrillSelected, System.Drawing.Graphics g, System.Drawing.PointF topleft, float bedWidth, float bedHeight,
            float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            // A suppressed group returns before the extents are reset, so X2Max and the others
            // keep their previous values.
            if (supressed)
                return;
            if (drillCenters.Count < 1) return;

            // Cleared on each redraw so the flag reflects only the current selectRect.
            IsSelelctedForSelection = false;
            Color inColor = COLOR;
            if (ISSELECTED)
                inColor = SelectedColor;
            else
                inColor = COLOR;
            if (GHOSTED)
            {
                inColor = Color.FromArgb(70, inColor.R, inColor.G, inColor.B);
            }
            Pen p = new Pen(inColor, .1f);
            // Extents start at the opposite extreme so the first point replaces both bounds.
            X2Max = Y2Max = float.MinValue;
            X2Min = Y2Min = float.MaxValue;
            // Circles are drawn only when this group or all drill groups are selected; otherwise
            // each centre is just a dot.
            bool iSPartialPart = AllDrillSelected || ISSELECTED;

            foreach (PointF pt in drillCenters)
            {
                // Gray mode draws white when inverted and black otherwise; normal mode uses
                // SelectedColor if all drills are selected, else COLOR.
                if (!IsGray)
                {
                    p.Color = (AllDrillSelected) ? SelectedColor : COLOR;
                }
                else
                {
                    p.Color = (IsInvert) ? Color.White : Color.Black;
                }
                // The centre becomes the homogeneous point (x,y,0,1); its dot products with
                // TransMatrix's first two columns give the transformed x and y.
                Vector4 v1 = new Vector4(new Vector3(pt.X, pt.Y, 0), 1.0f);
                float x = Vector4.Dot(TransMatrix.Column0, v1);
                float y = Vector4.Dot(TransMatrix.Column1, v1);
                X2Max = Math.Max(X2Max, x);
                Y2Max = Math.Max(Y2Max, x);

                X2Min = Math.Min(X2Min, y);
                Y2Min = Math.Min(Y2Min, y);

                x = x * hRate + topleft.X;
                // Y is flipped because screen y grows downward: bedHeight 200, y 50, vRate 2 and
                // topleft.Y 10 give (200-50)*2+10 = 310.
                y = (bedHeight - y) * vRate + topleft.Y;

                // A 4-by-4 pixel dot, offset by 2 so it is centred on the point.
                g.FillEllipse(p.Brush, x - 2, y - 2, 4, 4);

                // The test passes the untransformed centre as both ends of a zero-length segment,
                // so it checks the centre itself; once any centre hits, later ones skip the test.
                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    if (!IsSelelctedForSelection)
                    {
                        if (ActionObject.IsCrossRectAndLine(selectRect, new PointF(pt.X, pt.Y), new PointF(pt.X, pt.Y)))
                        {
                            IsSelelctedForSelection = true;
                        }
                    }
                }

                if (iSPartialPart)
                {
                    // Passes the raw centre; draw2DCircle applies TransMatrix and the screen
                    // mapping itself.
                    draw2DCircle(pt.X, pt.Y, diameter, p, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                }
            }
        }

        public void Add3DVectorsToGL(bool AllDrillSelected)//g code
        {
            if (supressed)
                return;
            if (drillCenters.Count < 1) return;

            // PushMatrix here and PopMatrix at the end keep this group's transforms from leaking
            // into later drawing.
            OpenTK.Graphics.OpenGL.GL.PushMatrix();

            // In fixed-function OpenGL the last call applies first, so vertices are scaled, then
            // rotated about X, Y and Z, then translated.
            OpenTK.Graphics.OpenGL.GL.Translate(xOffset, yOffset, zOffset);
            // OpenGL normalises the rotation axis, so (0,0,10) acts the same as the unit Z axis.
            OpenTK.Graphics.OpenGL.GL.Rotate(rotationZ, 0.0f, 0.0f, 10.0f);
            OpenTK.Graphics.OpenGL.GL.Rotate(rotationY, OpenTK.Vector3.UnitY);
            OpenTK.Graphics.OpenGL.GL.Rotate(rotationX, OpenTK.Vector3.UnitX);
            OpenTK.Graphics.OpenGL.GL.Scale(scaleX, scaleY, scaleZ);


            // The eye ray is mapped into the group's local space so picking can be compared
            // against untransformed centres; ghosted or suppressed groups keep the previous pick
            // points.
            if (!GHOSTED && !SUPPRESSED)//for mouse pick
            {
                Matrix4 invMatrix = this.GetInverseTransformMatrix(true);
                var v1 = new Vector4(displayinfo.EyeStartPoint, 1.0f);
                var v2 = new Vector4(displayinfo.EyeEndPoint, 1.0f);
                pickStartPoint = new Vector3(Vector4.Dot(invMatrix.Column0, v1), Vector4.Dot(invMatrix.Column1, v1), Vector4.Dot(invMatrix.Column2, v1));
                pickEndPoint = new Vector3(Vector4.Dot(invMatrix.Column0, v2), Vector4.Dot(invMatrix.Column1, v2), Vector4.Dot(invMatrix.Column2, v2));
            }

            bool iSPartialPart = AllDrillSelected || ISSELECTED;

            Color inColor = COLOR;
            if (ISSELECTED)
                inColor = SelectedColor;
            if (GHOSTED)
            {
                inColor = Color.FromArgb(OpacityModeConverter.OpacityValue(this.OpacityMode), inColor.R, inColor.G, inColor.B);
            }

            // Black ambient, diffuse and specular with emission set to the group colour make lines
            // show in that colour regardless of lighting.
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.MaterialParameter.AmbientAndDiffuse, new OpenTK.Graphics.Color4((byte)0, (byte)0, (byte)0, (byte)255));
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Emission, new OpenTK.Graphics.Color4((byte)0, (byte)0, (byte)0, (byte)0));
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Specular, new float[] { 0, 0, 0, 1 });
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Emission, new OpenTK.Graphics.Color4(inColor.R, inColor.G, inColor.B, inColor.A));

            // In Lines mode every two Vertex3 calls form one segment; draw3DCircle adds its pairs
            // inside this same Begin/End.
            OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);

            // Extents are reset in local, pre-transform coordinates; draw3DCircle widens them with
            // circle points.
            YMax = ZMax = XMax = float.MinValue;
            YMin = ZMin = XMin = float.MaxValue;
            IsSelelctedForSelection = false;
            NowIsMouseOver = false;
            foreach (PointF pt in drillCenters)
            {
                // Each centre is drawn as a short vertical tick from Z 0 to Z 2.
                OpenTK.Graphics.OpenGL.GL.Vertex3(pt.X, pt.Y, 0.0f);

                OpenTK.Graphics.OpenGL.GL.Vertex3(pt.X, pt.Y, 2.0f);

                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    if (ActionObject.IsCrossRectAndLine(selectRect, new PointF(pt.X, pt.Y), new PointF(pt.X, pt.Y)))
                    {
                        IsSelelctedForSelection = true;
                    }
                }

                XMax = Math.Max(XMax, pt.X);
                XMin = Math.Min(XMin, pt.X);

                YMax = Math.Max(YMax, pt.Y);
                YMin = Math.Min(YMin, pt.Y);


                // Feeding 0 keeps the Z range including the plane of the centres; circles add Z 2.
                ZMax = Math.Max(ZMax, 0.0f);
                ZMin = Math.Min(ZMin, 0.0f);

                if (iSPartialPart)
                {
                    draw3DCircle(pt.X, pt.Y, diameter);
                }
            }

            // Emission is set back to near black before End so later drawing does not inherit this
            // group's colour.
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Emission, new OpenTK.Graphics.Color4((byte)0, (byte)0, (byte)0, (byte)1));

            OpenTK.Graphics.OpenGL.GL.End();
            OpenTK.Graphics.OpenGL.GL.PopMatrix();
        }

        /// <summary>
        /// No matrix push or GL.Scale here: scaleX/scaleY are applied by hand, and the
        /// xOffset/yOffset parameters hide the same-named members used by Add3DVectorsToGL.
        /// </summary>
        public void AddCrossHairsToGL(float xOffset, float yOffset, bool AllDrillSelected)
        {
            if (supressed)
                return;
            if (drillCenters.Count < 1) return;
            bool iSPartialPart = AllDrillSelected || ISSELECTED;

            // Gray normally, fuchsia when this group or all drill groups are selected.
            Color TRUECOLOR = Color.Gray;
            if (iSPartialPart)
                TRUECOLOR = Color.Fuchsia;

            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.MaterialParameter.AmbientAndDiffuse, new OpenTK.Graphics.Color4((byte)0, (byte)0, (byte)0, (byte)255));
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Emission, new OpenTK.Graphics.Color4((byte)0, (byte)0, (byte)0, (byte)0));
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Specular, new float[] { 0, 0, 0, 1 });
            OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.Front, OpenTK.Graphics.OpenGL.MaterialParameter.Emission, new OpenTK.Graphics.Color4(TRUECOLOR.R, TRUECOLOR.G, TRUECOLOR.B, TRUECOLOR.A));
            OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);

            PointF tempPoint = new PointF(0, 0);
            PointF tempPoint2 = new PointF(0, 0);
            float distance = 0;
            float tempDistance = (float)0.0;
            // Arm half-length is a quarter of the diameter, so diameter 1.6 gives arms of ±0.4 and
            // a cross 0.8 wide.
            tempDistance = this.diameter / 4;
            foreach (PointF cp in drillCenters)
            {
                tempPoint.X = cp.X * scaleX;
                tempPoint.Y = cp.Y * scaleY;
                // Three segments per centre: horizontal arm, vertical arm, and a Z tick from 0 to
                // 2.
                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset - tempDistance, tempPoint.Y + yOffset, 0.0f);

                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset + tempDistance, tempPoint.Y + yOffset, 0.0f);


                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset, tempPoint.Y + yOffset - tempDistance, 0.0f);

                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset, tempPoint.Y + yOffset + tempDistance, 0.0f);

                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset, tempPoint.Y + yOffset, 0.0f);

                OpenTK.Graphics.OpenGL.GL.Vertex3(tempPoint.X + xOffset, tempPoint.Y + yOffset, 2.0f);

                if (iSPartialPart)
                {
                    draw3DCircle(tempPoint.X + xOffset, tempPoint.Y + yOffset, diameter);
                }
            }
            OpenTK.Graphics.OpenGL.GL.End();

        }

        /// <summary>
        /// Emits twelve 30-degree Vertex3 pairs at Z 2, so it must be called between
        /// GL.Begin(Lines) and GL.End; diameter 2 at (10,5) starts with a segment from (11,5) to
        /// about (10.866,5.5).
        /// </summary>
        public void draw3DCircle(float XCenter, float YCenter, float Diameter)
        {
            float Radius = 0f;
            float angle = 0f;
            float x2 = 0f;
            float y2 = 0f;
            float iniX = 0f;
            float iniY = 0f;
            PointF centerPoint = new PointF(XCenter, YCenter);

            float radiansPerSide = (30f * (float)Math.PI / 180f);
            Radius = Diameter / 2f;
            angle = 0;
            y2 = (float)(centerPoint.Y + (Radius * Math.Sin(angle)));
            x2 = (float)(centerPoint.X + (Radius * Math.Cos(angle)));

            // Twelve steps of 30 degrees reach 360, ending back at the angle-0 start point up to
            // float rounding.
            for (int x = 1; x < 13; x++)
            {

                angle = (angle + radiansPerSide);
                iniY = (float)(centerPoint.Y + (Radius * Math.Sin(angle)));
                iniX = (float)(centerPoint.X + (Radius * Math.Cos(angle)));
                OpenTK.Graphics.OpenGL.GL.Vertex3(x2, y2, 2.0f);
                OpenTK.Graphics.OpenGL.GL.Vertex3(iniX, iniY, 2.0f);

                // The segment's end becomes the next segment's start, chaining the sides into a
                // closed polygon.
                x2 = iniX;
                y2 = iniY;

                XMax = Math.Max(XMax, iniX);
                XMin = Math.Min(XMin, iniX);

                YMax = Math.Max(YMax, iniY);
                YMin = Math.Min(YMin, iniY);


                ZMax = Math.Max(ZMax, 0.0f);
                ZMin = Math.Min(ZMin, 0.0f);

                XMax = Math.Max(XMax, x2);
                XMin = Math.Min(XMin, x2);

                YMax = Math.Max(YMax, y2);
                YMin = Math.Min(YMin, y2);


                ZMax = Math.Max(ZMax, 2.00f);
                ZMin = Math.Min(ZMin, 2.00f);

                // Each side is tested in local coordinates until one hits; after that the flag
                // stays set for this draw.
                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    if (ActionObject.IsCrossRectAndLine(selectRect, new PointF(iniX, iniY), new PointF(x2, y2)))
                    {
                        IsSelelctedForSelection = true;
                    }
                }
            }


        }

        /// <summary>
        /// Same 12-sided outline as draw3DCircle, but both ends of every side go through
        /// TransMatrix and the bed-to-screen mapping used for centres in Add2DVectorsToGDI.
        /// </summary>
        public void draw2DCircle(float XCenter, float YCenter, float Diameter, System.Drawing.Pen pen,
            System.Drawing.Graphics g, System.Drawing.PointF topleft, float bedWidth, float bedHeight,
            float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            float Radius = 0f;
            float angle = 0f;
            float x2 = 0f;
            float y2 = 0f;
            float iniX = 0f;
            float iniY = 0f;
            PointF centerPoint = new PointF(XCenter, YCenter);

            // π/6 is the same 30-degree step as draw3DCircle.
            float radiansPerSide = (float)Math.PI / 6f;
            Radius = Diameter / 2f;
            angle = 0;
            y2 = (float)(centerPoint.Y + (Radius * Math.Sin(angle)));
            x2 = (float)(centerPoint.X + (Radius * Math.Cos(angle)));

            for (int side = 1; side < 13; side++)
            {

                angle = (angle + radiansPerSide);
                iniY = (float)(centerPoint.Y + (Radius * Math.Sin(angle)));
                iniX = (float)(centerPoint.X + (Radius * Math.Cos(angle)));


                Vector4 v1 = new Vector4(new Vector3(iniX, iniY, 0), 1.0f);
                float x = Vector4.Dot(TransMatrix.Column0, v1);
                float y = Vector4.Dot(TransMatrix.Column1, v1);

                X2Max = Math.Max(X2Max, x);
                Y2Max = Math.Max(Y2Max, x);

                X2Min = Math.Min(X2Min, y);
                Y2Min = Math.Min(Y2Min, y);

                x = x * hRate + topleft.X;
                y = (bedHeight - y) * vRate + topleft.Y;

                // The previous endpoint is transformed again on each pass; i2 and x2i hold its
                // screen x and y.
                Vector4 v2 = new Vector4(new Vector3(x2, y2, 0), 1.0f);
                float i2 = Vector4.Dot(TransMatrix.Column0, v2);
                float x2i = Vector4.Dot(TransMatrix.Column1, v2);

                i2 = i2 * hRate + topleft.X;
                x2i = (bedHeight - x2i) * vRate + topleft.Y;

                // Draws from the current point back to the previous one, closing the polygon on
                // the twelfth side.
                g.DrawLine(pen, x, y, i2, x2i);

                x2 = iniX;
                y2 = iniY;
                X2Max = Math.Max(X2Max, i2);
                Y2Max = Math.Max(Y2Max, i2);

                X2Min = Math.Min(X2Min, x2i);
                Y2Min = Math.Min(Y2Min, x2i);

                if (!IsSelelctedForSelection && displayinfo.IsNeedSelection)
                {
                    // Selection is tested in untransformed coordinates, like the centre test in
                    // Add2DVectorsToGDI.
                    if (ActionObject.IsCrossRectAndLine(selectRect, new PointF(iniX, iniY), new PointF(x2, y2)))
                    {
                        IsSelelctedForSelection = true;
                    }
                }
            }


        }
    }
}
