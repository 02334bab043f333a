/*
 * Holds one Gerber aperture's pad centres and turns them into machine moves and OpenGL pad
 * geometry. sortDrillCenters can first reorder PadCenters into a greedy nearest-neighbour tour.
 * generateGCode walks the list in whatever order it has, so sorting must come first for the tour
 * to apply. For each pad, generateGCode writes G-code that traces a circle or rectangle and,
 * unless limited, steps inward by the tool width to fill it. generateGCode takes its pad style as
 * an argument that hides the PadStyle field, while Add3DVectorsToGL reads the field and the
 * aperture sizes to emit filled triangles for each pad.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Linq;
using System.Globalization;



namespace Repetrel
{
    [Serializable()]
    public class AperatureActionGroup : ActionObject
    {
        public float RPM = 10000;
        public float diameter;
        public float length;
        public bool metric = true;
        public int toolNumber;
        public float zDepth;
        public float Zclear;
        public float zFeedRate;
        /// <summary>
        /// Pad centre points before any offset is added. sortDrillCenters empties this list object
        /// and then replaces it with a new one, so anything holding the old reference afterwards
        /// sees an empty list.
        /// </summary>
        public List<PointF> PadCenters = new List<PointF>();
        public PointF[] PadXYCenters;

        /// <summary>
        /// sortDrillCenters starts its tour from a literal (0, 200), not from this field, so
        /// changing one does not change the other.
        /// </summary>
        public PointF ToolChangeLocationXY = new PointF(0, 200);
        public bool okToDrawCircles = true;
        /// <summary>
        /// 'C' draws a circle and 'R' draws a rectangle in Add3DVectorsToGL; any other character
        /// draws nothing for the pad.
        /// </summary>
        public char PadStyle = 'C';
        public int AperatureNumber = 1;
        /// <summary>
        /// Aperture width and height; for circular pads aperatureX is the diameter. They size both
        /// the G-code tool path and the drawn pads.
        /// </summary>
        public float aperatureX = 0;
        public float aperatureY = 0;
        public float aperatureHoleX = 0;
        public float aperatureHoleY = 0;
        public string PadXYCentersString = "";
        public string PadDimensionString = "";
        public bool ProfileOnly = false;
        public PointF[] AperturePathPoints = new PointF[] { new PointF(0F, 0F) };
        /// <summary>
        /// These properties hand out and replace the very arrays held in the fields; no copy is
        /// made in either direction.
        /// </summary>
        public PointF[] PADCENTERS { get { return PadXYCenters; } set { PadXYCenters = value; } }
        public PointF[] PATHPOINTS { get { return AperturePathPoints; } set { AperturePathPoints = value; } }
        public AperatureActionGroup()
        {
            // ToolChangeLocationZ is inherited; the constructor fixes it at 35 and tags the action
            // as a Gerber aperture.
            ToolChangeLocationZ = 35;
            actionType = ActionType.GerberAperature;
        }




        public void DrillProperties()
        {
        }


        /// <summary>
        /// Greedy nearest-neighbour ordering, starting from (0, 200). Each pass scans every
        /// remaining pad and moves the closest one to the sorted list, giving O(n²) distance calls.
        /// Example with pads (0,0), (10,190) and (5,5): (10,190) is picked first at about 14.1.
        /// From there, (5,5) is about 185.07 away and (0,0) about 190.26, so (5,5) comes next and
        /// (0,0) last.
        /// </summary>
        public void sortDrillCenters()
        {
            if (PadCenters.Count == 0) return;
            List<PointF> SortedDrillCenters = new List<PointF>();
            PointF LastDrillCenter = new PointF(0, 200);
            float shortestDistance = 10000000;
            PointF closestDrillCenter = new PointF(0, 0);
            float currentDistance = 0;
            int X = 0;
            int indexOfClosestDrillCenter = 0;

            do
            {
                // The best distance is reset on each pass, so the search finds the nearest pad
                // that is still left rather than keeping an older best.
                shortestDistance = 10000000;
                for (X = 0; X < PadCenters.Count; X++)
                {
                    PointF testMe = PadCenters[X];
                    currentDistance = calculateDistanceBetweenPoints(testMe, LastDrillCenter);
                    if (currentDistance < shortestDistance)
                    {
                        closestDrillCenter = testMe;
                        shortestDistance = currentDistance;
                        indexOfClosestDrillCenter = X;
                    }
                }
                SortedDrillCenters.Add(closestDrillCenter);
                LastDrillCenter = closestDrillCenter;
                // Removing the chosen pad shrinks the list by one per pass, which is what ends the
                // do-while loop.
                if (PadCenters.Count > 0) PadCenters.RemoveAt(indexOfClosestDrillCenter);
            }
            while (PadCenters.Count > 0);
            PadCenters = SortedDrillCenters;
        }

        /// <summary>
        /// Convenience overload that fills each pad fully instead of tracing only its outline.
        /// </summary>
        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, char PadStyle)
        {
            return generateGCode(drillMotorYokePosition, offsetX, offsetY, offsetZ, PadStyle, false);
        }

        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, char PadStyle, bool OutlineOnly)
        {

            // ToolDiameter is overwritten with 0.1 on every call, so every offset and step below
            // uses 0.1 whatever the inherited field held before.
            ToolDiameter = 0.1f;
            PointF corner1, corner2;
            float X, Y;
            float currentRadius = ToolDiameter / 2.0f;
            float currentWidth = 0;
            StringBuilder Sb2 = new StringBuilder();
            // Header line that records the tool number and aperture sizes. These numbers are
            // formatted with the current culture, unlike the coordinates below, which use the
            // invariant culture.
            Sb2.Append(";Gerber action Tool " + toolNumber.ToString() + " D=" + aperatureX.ToString() + ", " + aperatureY.ToString() + "\n");


            float ToolDia = ToolDiameter;
            // Radius of the tool-centre path, set so the tool edge lands on the aperture edge. For
            // example, aperatureX 1.1 gives (1.1 - 0.1) / 2 = 0.5.
            float PadCenter = (aperatureX - ToolDiameter) / 2;
            PointF CornerA = new PointF(0, 0);
            PointF CornerB = new PointF(0, 0);
            float PadCenterX = (aperatureX - ToolDiameter) / 2;
            float PadCenterY = (aperatureY - ToolDiameter) / 2;
            // When the aperture is narrower than the tool, the half-size would be negative; it is
            // clamped to 0. For example, 0.08 gives -0.01, which becomes 0. Only the rectangle
            // branch uses these clamped values; the circle branch uses PadCenter as computed.
            if (PadCenterX < .001) PadCenterX = 0;
            if (PadCenterY < .001) PadCenterY = 0;


            foreach (PointF testMe in PadCenters)
            {
                X = testMe.X + offsetX;
                Y = testMe.Y + offsetY;
                if (PadStyle == 'C')
                {
                    currentRadius = PadCenter;
                    // Rapid move to the leftmost point of the circle, (X - r, Y).
                    Sb2.Append("G0 X" + (X - currentRadius).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    // The end point equals the start point and I = r places the arc centre r to
                    // the right, at (X, Y), so this writes one full clockwise circle. The feed
                    // rate is given only here, on the first cut.
                    Sb2.Append("G2 E.1 F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + " X" + (X - currentRadius).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + " J0 I" + currentRadius.ToString(CultureInfo.InvariantCulture) + "\n");

                    // When LINENUM is zero, only this single outline circle is written for each
                    // pad.
                    if (LINENUM == 0) continue;
                    // Spiral fill: each pass cuts a circle 0.1 smaller. A 0.5 radius runs about
                    // 0.5, 0.4, 0.3, 0.2, 0.1; whether a near-zero remainder adds one more pass
                    // depends on float rounding.
                    while (currentRadius > 0)
                    {
                        Sb2.Append("G1 E.1 X" + (X - currentRadius).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                        Sb2.Append("G2 E.1 X" + (X - currentRadius).ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + " J0 I" + currentRadius.ToString(CultureInfo.InvariantCulture) + "\n");
                        currentRadius -= ToolDia;
                        // With OutlineOnly set, the loop stops after its first pass, which traces
                        // the same outer radius again.
                        if (OutlineOnly) break;
                    }
                }
                if (PadStyle == 'R')
                {
                    corner1 = new PointF(X - PadCenterX, Y - PadCenterY);
                    corner2 = new PointF(X + PadCenterX, Y + PadCenterY);
                    // A zero half-size pins both corners to the centre on that axis, so the
                    // "rectangle" becomes a line or a point.
                    if (PadCenterX <= 0.001) corner2.X = corner1.X = X;
                    if (PadCenterY <= 0.001) corner2.Y = corner1.Y = Y;

                    // Rapid move to the pad centre, feed out to corner1, then trace the outline
                    // back to corner1.
                    Sb2.Append("G0 X" + X.ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    Sb2.Append("G1 E.1 F" + zFeedRate.ToString(CultureInfo.InvariantCulture) + " X" + corner1.X.ToString(CultureInfo.InvariantCulture) + " Y" + corner1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
                    GenerateGcodeRectangle(Sb2, corner1, corner2);

                    if (OutlineOnly) continue;
                    if (LINENUM == 0) continue;
                    // Concentric fill: each pass moves every side 0.1 inward. When an axis crosses
                    // over, its corners are pinned to the centre. The loop ends once neither axis
                    // has corner1 below corner2. For example, half-sizes 0.2 × 0.1 reach a
                    // horizontal line after one pass and then close in along X.
                    while ((corner1.X < corner2.X) || (corner1.Y < corner2.Y))
                    {
                        if (corner1.X < corner2.X)
                        {
                            corner1.X += ToolDia;
                            corner2.X -= ToolDia;
                            if (corner1.X > corner2.X) corner2.X = corner1.X = X;
                        }
                        if (corner1.Y < corner2.Y)
                        {
                            corner1.Y += ToolDia;
                            corner2.Y -= ToolDia;
                            if (corner1.Y > corner2.Y) corner2.Y = corner1.Y = Y;
                        }
                        // Feed to the new inner corner first, so the following rectangle starts
                        // from where the tool already is.
                        Sb2.Append("G1 E.1 X" + corner1.X.ToString(CultureInfo.InvariantCulture) + " Y" + corner1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
                        GenerateGcodeRectangle(Sb2, corner1, corner2);
                    }  // end while
                } //end if square
            }  // end for each pad
            return Sb2.ToString();
        }  //End GenerateGcode

        /// <summary>
        /// Writes four feed moves through (P2.X, P1.Y), P2 and (P1.X, P2.Y), then back to P1. The
        /// caller must already be at P1 for the loop to close.
        /// </summary>
        public void GenerateGcodeRectangle(StringBuilder Sb, PointF P1, PointF P2)
        {
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P2.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P2.Y.ToString(CultureInfo.InvariantCulture) + "\n");
            Sb.Append("G1 E.1  X" + P1.X.ToString(CultureInfo.InvariantCulture) + " Y" + P1.Y.ToString(CultureInfo.InvariantCulture) + "\n");

        }




        /// <summary>
        /// Emits triangle vertices for every pad, using emission colour only. It skips suppressed
        /// groups and empty pad lists, and draws pads Fuchsia when this group or all drills are
        /// selected.
        /// </summary>
        public void Add3DVectorsToGL(bool AllDrillSelected)
        {

            if (supressed) return;

            if (PadCenters.Count < 1) return;
            bool changeColor = AllDrillSelected || ISSELECTED;
            Color padColor = COLOR;
            if (changeColor) padColor = Color.Fuchsia;

            // Ambient, diffuse and specular are set to black and emission to the pad colour, so
            // pads show in flat colour whatever the lighting.
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, new Color4(0, 0, 0, 255));

            GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(0, 0, 0, 0));
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { 0f, 0f, 0f, 1.0f });
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, new Color4(padColor.R, padColor.G, padColor.B, padColor.A));

            PointF ptEnd = new System.Drawing.PointF(0, 0);  // this is end of the prev move
            float z = 0;


            foreach (PointF testMe in PadCenters)
            {
                switch (PadStyle)
                {
                    case 'C':
                        // The drawn circle uses the full aperture diameter, not the tool-path
                        // radius used in the G-code.
                        drawCircle(testMe.X + xOffset, testMe.Y + yOffset, aperatureX);
                        break;
                    case 'R':
                        drawRectangle(testMe.X + xOffset, testMe.Y + yOffset, aperatureX, aperatureY);
                        break;
                }



            }

        }

        /// <summary>
        /// Draws a 12-slice triangle fan at z = 2, with each slice formed by the centre and two rim
        /// points 30 degrees apart, for 36 vertices in all. The radius is Diameter / 2, held in
        /// xCenter. After 12 steps the angle reaches about 2π, so the last rim point meets the
        /// first.
        /// </summary>
        public void drawCircle(float XCenter, float YCenter, float Diameter)
        {
            double unitCircumference = Math.PI / Diameter;
            double maxArrowLength = 2.5;

            double xCenter = Diameter / 2;
            float a = 0;

            double xB = 0;
            double yB = 0;
            double xBp = 0;
            double yBp = 0;

            PointF origion = new PointF(XCenter, YCenter);
            float increment = (float)(Math.PI / 6);  //30 degrees per segment 12 segments/circle
            a = 0;
            //Begin Ploting Code

            yB = origion.Y + xCenter * Math.Sin(a);
            xB = origion.X + xCenter * Math.Cos(a);

            for (int x = 1; x < 13; x++)
            {
                a += increment;
                yBp = origion.Y + xCenter * Math.Sin(a);
                xBp = origion.X + xCenter * Math.Cos(a);

                GL.Vertex3(XCenter, YCenter, 2);
                GL.Vertex3(xB, yB, 2);
                GL.Vertex3(xBp, yBp, 2);

                xB = xBp;
                yB = yBp;

            }
        }  // end drawCircle


        /// <summary>
        /// Fills the aperture at z = 2 as two triangles that share the lower-left to upper-right
        /// diagonal: LL-LR-UR and LL-UL-UR.
        /// </summary>
        public void drawRectangle(float XCenter, float YCenter, float aperatureX, float aperatureY)
        {

            PointF lowerLeft, lowerRight, upperRight, upperLeft;

            float HalfX = aperatureX / 2;
            float HalfY = aperatureY / 2;
            lowerLeft = new PointF(XCenter - HalfX, YCenter - HalfY);
            lowerRight = new PointF(XCenter + HalfX, YCenter - HalfY);
            upperRight = new PointF(XCenter + HalfX, YCenter + HalfY);
            upperLeft = new PointF(XCenter - HalfX, YCenter + HalfY);

            GL.Vertex3(lowerLeft.X, lowerLeft.Y, 2);
            GL.Vertex3(lowerRight.X, lowerRight.Y, 2);
            GL.Vertex3(upperRight.X, upperRight.Y, 2);


            GL.Vertex3(lowerLeft.X, lowerLeft.Y, 2);
            GL.Vertex3(upperLeft.X, upperLeft.Y, 2);
            GL.Vertex3(upperRight.X, upperRight.Y, 2);


        }  // end drawRectangle


    }  // end class AperatureActionGroup
}  // end namespace
