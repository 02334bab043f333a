/*
 * Turns pad centres into pocket-milling G-code and draws the pads as filled shapes in OpenGL.
 * generateGCode shifts each entry of PadCenters by the given offsets. For circular pads it cuts
 * concentric full circles that shrink inward, and for rectangular pads it cuts nested rectangles
 * through GenerateGcodeRectangle. PocketCenterX and PocketCenterY act as the pad's width and
 * height in both paths, with ToolDiameter taken off in the G-code. Add3DVectorsToGL sets an
 * emission colour and calls drawCircle or drawRectangle for each pad. Those methods emit bare
 * vertices in groups of three, so they only render while the caller has a triangle primitive open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Utils;
using netDxf;
using System.Drawing;
using HyrelPrinterControls;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;
using GerberLibrary;
using Repetrel.GcodeClasses;
using Repetrel;
using OpenTK.Graphics;
using System.Windows.Forms;

namespace Repetrel
{
    [SerializableAttribute]
    public class PocketMillActionObject : ActionObject
    {
        public float diameter;
        public float length;
        public int toolNumber;
        public float zDepth;
        public float Zclear;

        /// <summary>
        /// Feed rate written on the first cutting move of each pad; later G1/G2 lines carry no F
        /// word, so this rate stays modal for the inner passes.
        /// </summary>
        public float zFeedRate;
        public float RPM = 10000f;
        public float[] PadXYCenters;
        public bool metric = true;
        /// <summary>
        /// One pocket is cut and one shape drawn for each point here; an empty list produces only
        /// the header comment line in the G-code and no drawing.
        /// </summary>
        public List<PointF> PadCenters = new List<PointF>();
        public PointF ToolChangeLocationXY = new PointF(0f, 200f);
        public bool okToDrawCircles = true;
        /// <summary>
        /// Read by Add3DVectorsToGL; generateGCode uses its own PadStyle parameter, which hides
        /// this field inside that method.
        /// </summary>
        public char PadStyle = 'C'; //C => Circle Pad, R => Rectangle Pad
        public int AperatureNumber = 1;
        /// <summary>
        /// Used as pad width (or circle diameter) and height by both generateGCode and the drawing
        /// methods, not as a position.
        /// </summary>
        public float PocketCenterX = 0;
        public float PocketCenterY = 0;
        public float aperatureHoleX = 0, aperatureHoleY = 0;
        public string PadXYCentersString = "";
        public string PadDimensionString = "";

        public PocketMillActionObject()
        {
            actionType = ActionType.PocketMill;
        }
        public void DrillProperties()
        {
        }

        /// <summary>
        /// Convenience overload that always cuts every inward pass (OutlineOnly false).
        /// </summary>
        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, char PadStyle)
        {
            return generateGCode(drillMotorYokePosition, offsetX, offsetY, offsetZ, PadStyle, false);
        }

        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, char PadStyle, bool OutlineOnly)
        {
            // ToolDiameter is overwritten with 0.3 on every call, so the tool-path insets below
            // always use that width.
            ToolDiameter = 0.3f;
            float stepOverSeparation = ToolDiameter / 2;
            float outlineOffset = 0;
            StringBuilder GCode = new StringBuilder();
            GCode.Append(";PocketMill action Tool " + toolNumber.ToString() + " D=" + PocketCenterX.ToString() + ", " + PocketCenterY.ToString() + "\n");
            float cutterSeperation = 0.2f;
            // Radius of the tool-centre path for a circular pad, e.g. PocketCenterX 1.5 gives (1.5
            // - 0.3) / 2 = 0.6.
            float cirlceApeture = (PocketCenterX - ToolDiameter) / 2;
            float squareWidth = (PocketCenterX - ToolDiameter) / 2;
            float squareHeight = (PocketCenterY - ToolDiameter) / 2;
            // A pad no wider than the tool gives a zero or negative half-size; clamping to 0
            // collapses that axis onto the pad centre.
            if (squareWidth < 0.001) squareWidth = 0f;
            if (squareHeight < 0.001) squareHeight = 0f;
            foreach (PointF Pad1XYPoint in PadCenters)
            {
                // Offsets move the whole pad set, e.g. a pad at (10, 5) with offsetX 2 is cut
                // around X 12.
                float X = Pad1XYPoint.X + offsetX;
                float Y = Pad1XYPoint.Y + offsetY;

                if (PadStyle == 'C')
                {
                    outlineOffset = cirlceApeture;
                    // Rapid to the leftmost point of the ring, X minus the radius, so the arc can
                    // start and end there.
                    GCode.Append("G0 X" + (X - outlineOffset).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    // A G2 whose end equals its start with I = radius and J0 is a full clockwise
                    // circle centred on (X, Y).
                    GCode.Append("G2 E.1 F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + " X" + (X - outlineOffset).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + " J0 I" + outlineOffset.ToString(CultureInfo.InvariantCulture) + "\n");
                    // With LINENUM zero only this outer ring is cut and the inward passes are
                    // skipped.
                    if (LINENUM == 0) continue;
                    // The first pass repeats the outer radius, then each pass moves 0.2 inward
                    // until the offset is no longer positive, e.g. 0.6 gives rings at 0.6, 0.4 and
                    // 0.2.
                    while (outlineOffset > 0)
                    {
                        // Straight feed move along Y to the start point of the next, smaller ring.
                        GCode.Append("G1 E.1 X" + (X - outlineOffset).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                        GCode.Append("G2 E.1 X" + (X - outlineOffset).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + " J0 I" + outlineOffset.ToString(CultureInfo.InvariantCulture) + "\n");
                        outlineOffset -= cutterSeperation;
                        // OutlineOnly stops after the repeated outer ring.
                        if (OutlineOnly) break;
                    }
                }
                if (PadStyle == 'R')
                {
                    // Lower-left and upper-right corners of the tool-centre rectangle, inset by
                    // half the tool width from the pad edge.
                    PointF rectanglePt1 = new PointF(X - squareWidth, Y - squareHeight);
                    PointF rectanglePt2 = new PointF(X + squareWidth, Y + squareHeight);
                    // A collapsed axis puts both corners on the centre line, so the rectangle
                    // degenerates into a line or a single point.
                    if (squareWidth <= 0.001) { rectanglePt2.X = X; rectanglePt1.X = X; }
                    if (squareHeight <= 0.001) { rectanglePt2.Y = Y; rectanglePt1.Y = Y; }
                    // The tool enters at the pad centre, then feeds to the lower-left corner
                    // before the first loop.
                    GCode.Append("G0 X" + X.ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    GCode.Append("G1 E.1 F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + " X" + rectanglePt1.X.ToString(CultureInfo.InvariantCulture) + " Y" + rectanglePt1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    GenerateGcodeRectangle(GCode, rectanglePt1, rectanglePt2);
                    if (LINENUM == 0) continue;
                    // Each pass pulls both corners in by 0.2 per axis until both axes meet; an
                    // axis that overshoots is snapped to the centre. For example, a half-width of
                    // 0.5 steps to 0.3, then 0.1, then crosses and lands on X.
                    while (rectanglePt1.X < rectanglePt2.X || rectanglePt1.Y < rectanglePt2.Y)
                    {
                        if (rectanglePt1.X < rectanglePt2.X)
                        {

                            rectanglePt1.X += cutterSeperation;
                            rectanglePt2.X -= cutterSeperation;
                            if (rectanglePt1.X > rectanglePt2.X)
                            {
                                rectanglePt2.X = X; rectanglePt1.X = X;
                            }
                        }
                        if (rectanglePt1.Y < rectanglePt2.Y)
                        {

                            rectanglePt1.Y += cutterSeperation;
                            rectanglePt2.Y -= cutterSeperation;
                            if (rectanglePt1.Y > rectanglePt2.Y) 
                            {
                                 rectanglePt2.Y = Y; rectanglePt1.Y = Y;
                            }
                        }
                        // Feed to the new lower-left corner so that GenerateGcodeRectangle starts
                        // from P1.
                        GCode.Append("G1 E.1 X" + rectanglePt1.X.ToString(CultureInfo.InvariantCulture) + " Y" + rectanglePt1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
                        GenerateGcodeRectangle(GCode, rectanglePt1, rectanglePt2);
                        if (OutlineOnly) break;
                    }
     
                }
            }            
            return GCode.ToString();
        }

        /// <summary>
        /// Appends four feed moves, P1 -&gt; (P2.X, P1.Y) -&gt; P2 -&gt; (P1.X, P2.Y) -&gt; P1. The
        /// tool must already be at P1, and since no F word is written the previous feed rate stays
        /// in effect.
        /// </summary>
        public  void  GenerateGcodeRectangle(StringBuilder Sb, PointF P1, PointF P2)
        {
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
        }

        /// <summary>
        /// Does nothing when the action is suppressed or has no pads. Ambient, diffuse and specular
        /// are set to black and emission to the line colour, so shapes appear in one flat colour;
        /// Fuchsia marks a selection.
        /// </summary>
        public void Add3DVectorsToGL(float xOffset, float yOffset, bool AllDrillSelected)
        {
            if (supressed) return;
            if (PadCenters.Count < 1) return;

            bool selected = AllDrillSelected || ISSELECTED;
            Color lineColor = COLOR;
            if (selected) lineColor = Color.Fuchsia;

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, new Color4(0, 0, 0, 255));
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(0, 0, 0, 0));
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { 0f, 0f, 0f, 1 });
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(lineColor.R, lineColor.G, lineColor.B, lineColor.A));

            PointF PrevPt = new PointF(0f,0f);
            float PrevAngle = 0;
            foreach (PointF point in PadCenters)
            {
                // Uses the PadStyle field; any value other than 'C' or 'R' draws nothing for the
                // pad.
                switch (PadStyle)
                {
                    case 'C':
                        // PocketCenterX is passed as the diameter, so the drawn disc has the full
                        // pad size rather than the tool-path size.
                        drawCircle(point.X+xOffset, point.Y+yOffset, PocketCenterX);
                        break;
                    case 'R':
                        drawRectangle(point.X + xOffset, point.Y + yOffset, PocketCenterX, PocketCenterY);
                        break;
                }
            }
        }

        /// <summary>
        /// Fans 12 triangles around the centre at z = 2, each spanning 30 degrees, to give a
        /// 12-sided filled disc of the given diameter.
        /// </summary>
        public void drawCircle(float XCenter, float YCenter, float Diameter)
        {
            double circleApperature = Math.PI / Diameter;

            double smallAngle = 2.5;
            double Radius = (Diameter / 2);
            float Angle = 0;

            double NextY = 0;
            double NextX = 0;

            double PreviousX = 0;
            double PreviousY = 0;

            PointF pCenter = new PointF(XCenter, YCenter);
            // 30 degrees converted to radians; 57.29578 is degrees per radian.
            float slice = (30f / 57.29578f);
            Angle = 0;
            PreviousY = pCenter.Y + Radius * Math.Sin(Angle);
            PreviousX = pCenter.X + Radius * Math.Cos(Angle);

            // Twelve 30-degree steps make 360 degrees, so the last rim point lands back on the
            // first.
            for (var i = 1; i < 13; i++)
            {
                Angle += slice;
                NextY = pCenter.Y + Radius * Math.Sin(Angle);
                NextX = pCenter.X + Radius * Math.Cos(Angle);
         
                // Each triangle is the centre plus the previous and next rim points.
                GL.Vertex3(XCenter, YCenter,2f);
                GL.Vertex3(PreviousX, PreviousY, 2);
                GL.Vertex3(NextX, NextY, 2);

                PreviousX = NextX;
                PreviousY = NextY;

            }

        }
        /// <summary>
        /// Draws a filled rectangle of full size aperatureX by aperatureY at z = 2 as two triangles
        /// sharing the pt1-pt3 diagonal. For example, 1.5 by 1.0 at (10, 5) spans X 9.25 to 10.75
        /// and Y 4.5 to 5.5.
        /// </summary>
        public void drawRectangle(float XCenter, float YCenter, float aperatureX, float aperatureY)
        {
            float squareWidth = (aperatureX ) / 2;
            float squareHeight = (aperatureY ) / 2;
            PointF pCenter = new PointF(XCenter, YCenter);
            PointF rectanglePt1 = new PointF(pCenter.X - squareWidth, pCenter.Y - squareHeight);
            PointF rectanglePt2 = new PointF(pCenter.X +squareWidth, pCenter.Y- squareHeight);
            PointF rectanglePt3 = new PointF(pCenter.X + squareWidth, pCenter.Y + squareHeight);
            PointF rectanglePt4 = new PointF(pCenter.X - squareWidth, pCenter.Y+ squareHeight);

            GL.Vertex3(rectanglePt1.X, rectanglePt1.Y, 2f);
            GL.Vertex3(rectanglePt2.X, rectanglePt2.Y, 2f);
            GL.Vertex3(rectanglePt3.X, rectanglePt3.Y, 2f);

            GL.Vertex3(rectanglePt1.X, rectanglePt1.Y, 2f);
            GL.Vertex3(rectanglePt4.X, rectanglePt4.Y, 2f);
            GL.Vertex3(rectanglePt3.X, rectanglePt3.Y, 2f);

        }
    }
}
