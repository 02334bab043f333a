/*
 * Holds a set of hole centers with their drilling parameters, draws each hole as a flattened
 * circle for display, and turns the centers into G-code. ResamplePoints rebuilds the inherited
 * Path from drillCenters, Diameter and Offset. GenerateGcode appends to a StringBuilder the caller
 * supplies. It writes a tool-change preamble that only G83 uses, then one block per center chosen
 * by DrillMode, then spindle and coolant shutdown. SaveToGcodeActionObject wraps that output with
 * header, ending and recipe text from actionObject and writes it to a file. actionObject supplies
 * the scale, Z offset, tool diameter and transform, so it must be set before G-code is generated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;
using OpenTK;

namespace Repetrel
{
    public class HyrelDrillElement : ZalnotraElement
    {
        [DisplayName("Hole Diameter")]
        [CategoryAttribute("Mill/Drill Information")]
        public float Diameter { get; set; }

        [DisplayName("Tool Number")]
        [CategoryAttribute("Mill/Drill Information")]
        public int ToolNumber { get; set; }

        [DisplayName("RPM")]
        [CategoryAttribute("Mill/Drill Information")]
        public float RPM { get; set; }
        [DisplayName("Z Up")]
        [CategoryAttribute("Mill/Drill Information")]
        public float ZUp { get; set; }

        [DisplayName("Z position")]
        [CategoryAttribute("Mill/Drill Information")]
        public float ZPosition { get; set; } = 1f;

        [DisplayName("Z Down")]
        [CategoryAttribute("Mill/Drill Information")]
        public float ZDown { get; set; } = -10;

        [DisplayName("Coolant")]
        [CategoryAttribute("Mill/Drill Information")]
        public bool Coolant { get; set; }

        [DisplayName("Center Points")]
        [CategoryAttribute("Mill/Drill Information")]
        public List<PointF> drillCenters { get; set; } = new List<PointF>();

        [DisplayName("Pitch")]
        [CategoryAttribute("Mill/Drill Information")]
        public float Pitch { get; set; }

        [DisplayName("InFill")]
        [CategoryAttribute("Mill/Drill Information")]
        public InFillMode InFill { get; set; }

        /// <summary>
        /// Tool change position
        /// </summary>
        public PointF ToolChangeLocationXY = new PointF(0, 200);

        [DisplayName("Method")]
        [CategoryAttribute("Mill/Drill Information")]
        public DrillMode DrillMode { get; set; } = DrillMode.G13;
        [DisplayName("Peck Value(P)")]
        [CategoryAttribute("Mill/Drill Information")]
        public float ZStep { get; set; } = 1f;

        [DisplayName("Method")]
        [CategoryAttribute("Mill/Drill Information")]
        public float Overlap { get; set; } = 90;
        [DisplayName("Retract Value(Q)")]
        [CategoryAttribute("Mill/Drill Information")]
        public float ZQStep { get; set; } = 1f;

        [DisplayName("Tool Position")]
        [CategoryAttribute("Tool Information")]
        public int ToolPosition { get; set; }

        [DisplayName("Tool Diameter")]
        [CategoryAttribute("Tool Information")]
        public float ToolDiameter { get; set; }

        [DisplayName("Tool Offset")]
        [CategoryAttribute("Tool Information")]
        public float ToolOffset { get; set; }

        [DisplayName("Fead Rate")]
        [CategoryAttribute("Tool Information")]
        public float ZFeedRate { get; set; } = 0;


        /// <summary>
        /// Resample points
        /// </summary>
        public override void ResamplePoints()
        {
            // Resetting first keeps repeated calls from stacking circles left by earlier runs.
            Path.Reset();
            foreach (PointF pf in drillCenters)
            {
                System.Drawing.Drawing2D.GraphicsPath g1 = new System.Drawing.Drawing2D.GraphicsPath();
                // Bounding square of a circle of Diameter centered on the shifted point: Diameter
                // 3 at (10,5) with zero Offset gives a square at (8.5,3.5) sized 3 by 3.
                g1.AddEllipse((pf.X + Offset.X - Diameter / 2.0f), (pf.Y + Offset.Y - Diameter / 2.0f), Diameter, Diameter);
                // Converts the ellipse curves to line segments within 0.05 units, so Path holds
                // only straight pieces.
                g1.Flatten(null, 0.05f);
                // Passing false keeps each hole a separate figure instead of joining it to the
                // previous circle.
                Path.AddPath(g1, false);
            }
        }

        /// <summary>
        /// Create the drill action for every drill center
        /// </summary>
        /// <param name="Sb"></param>
        /// <returns></returns>
        public override String GenerateGcode(StringBuilder Sb, Matrix4 transMatrix)
        {
            // Lets only the first G83 hole write the full cycle line; later holes write just X and
            // Y.
            bool ifGenerateCycleOnceFlag = true;
            int HeadAddress = actionObject.GetHeadAddress();
            // Hole diameter in output units. Diameter 3 with scaleX 2 gives 6, which is used in
            // the comment line, the arc radius and the J word.
            float tooldia = Diameter * actionObject.scaleX;
            // Raises to ZUp plus the machine Z offset before any XY move, so the first rapid
            // starts clear of the part.
            Sb.Append("\nG0 Z" + (ZUp + actionObject.zOffset).ToString(CultureInfo.InvariantCulture) + "\n");// clearnace it 
            Sb.Append(";drill action Tool " + ToolNumber.ToString() + " D=" + (tooldia).ToString("0.00") + "\n");
            // Only G83 gets a preamble: stop the spindle, turn coolant off, pause with M0 for a
            // manual tool load, then restart at RPM and turn coolant back on. Every other mode
            // writes nothing here.
            switch (DrillMode)
            {
                case DrillMode.G13:
                    break;
                case DrillMode.G83:
                    Sb.Append("M5 T" + ToolPosition.ToString() + ";stop motor spinning\n");
                    if (this.Coolant) Sb.Append("M9;turn OFF coolant\n");
                    Sb.Append("M0 ;load " + tooldia.ToString("0.00") + "mm tool and press START\n" + ";\n");
                    Sb.Append("M3 T" + ToolPosition.ToString() + " S" + RPM.ToString(CultureInfo.InvariantCulture) + ";start motor spinning\n");
                    if (this.Coolant) Sb.Append("M7;turn on coolant\n");
                    break;
                default:
                    break;
            }
            foreach (PointF pf in drillCenters)
            {
                Point3D p1 = new Point3D(pf);// drill data is stored in Points
                // Centers are stored untransformed; transMatrix applies the job offset so the
                // emitted X and Y are machine coordinates.
                p1 = p1.TransForm(transMatrix);
                if (DrillMode == DrillMode.G02 || DrillMode == DrillMode.G03)
                {
                    float r1 = (tooldia) / 2;
                    Sb.Append("G0 X" + (p1.X - tooldia / 2).ToString("0.00", CultureInfo.InvariantCulture) + " Y" + (p1.Y).ToString("0.00", CultureInfo.InvariantCulture) + "\t\t;go to center of hole to be bored\n");
                    Sb.Append(DrillMode.ToString() + " X" + (p1.X - tooldia / 2).ToString("0.00", CultureInfo.InvariantCulture) + " Y" + (p1.Y).ToString("0.00", CultureInfo.InvariantCulture) + " I" + (r1).ToString("0.00", CultureInfo.InvariantCulture) + " J0.00 E1.0;\n");
                }
                else if (DrillMode == DrillMode.G12 || DrillMode == DrillMode.G13)
                {

                    // Lifts to ZUp as written, without actionObject.zOffset, before each hole's
                    // rapid move.
                    Sb.Append("G0 Z" + ZUp.ToString(CultureInfo.InvariantCulture) + "\t\t\t\t;lift head to be sure we are clear\n");
                    Sb.Append("G0 X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) + "\t\t;go to center of hole to be bored\n");
                    // Feeds straight down to ZDown at ZFeedRate before the circular cycle widens
                    // the hole.
                    Sb.Append("G1 Z" + ZDown.ToString("0.00", CultureInfo.InvariantCulture) + " F" + this.ZFeedRate.ToString("0.00", CultureInfo.InvariantCulture) + "\t\t\t;Drop down into clearance hole\n");
                    // Step between passes: the hole diameter minus the Overlap percentage of
                    // ToolDiameter. tooldia 6, ToolDiameter 2 and Overlap 90 give 6 - 1.8 = 4.2.
                    float pitch = tooldia - ToolDiameter * Overlap / 100;
                    // D comes from actionObject.ToolDiameter, while the pitch used this element's
                    // ToolDiameter; J carries the full hole diameter.
                    Sb.Append(DrillMode.ToString() + " D" + actionObject.ToolDiameter.ToString("0.00", CultureInfo.InvariantCulture) + " F" + this.ZFeedRate.ToString(CultureInfo.InvariantCulture) + " I" + pitch.ToString("0.00", CultureInfo.InvariantCulture) + " J" + (tooldia).ToString("0.00", CultureInfo.InvariantCulture) + " E1.0;\n");
                }
                else if (DrillMode == DrillMode.G83)
                {

                    if (ifGenerateCycleOnceFlag)
                    {
                        Sb.Append("G0 Z20 H" + ToolPosition.ToString() + " X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
                        Sb.Append(DrillMode.ToString() + " Z " + ZDown.ToString("0.00", CultureInfo.InvariantCulture) + " F" + ZFeedRate.ToString("0.00", CultureInfo.InvariantCulture) + " I" + ZUp.ToString("0.00", CultureInfo.InvariantCulture) + " X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) +  " P" + ZStep.ToString("0.00", CultureInfo.InvariantCulture));
                        Sb.Append(" D" + tooldia.ToString("0.00", CultureInfo.InvariantCulture));
                        if (ZQStep > 0)
                        {
                            Sb.Append(" Q" + ZQStep.ToString("0.00", CultureInfo.InvariantCulture));
                        }
                        if (ZPosition > 0)
                        {
                            Sb.Append(" R" + ZPosition.ToString("0.00", CultureInfo.InvariantCulture));
                        }
                        Sb.AppendLine();
                        ifGenerateCycleOnceFlag = false;
                    }
                    else
                    {
                        // Later holes give only the new position, so the controller must keep the
                        // Z, feed and peck values from the first G83 line.
                        Sb.Append(DrillMode.ToString() + " X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
                    }
                }
                else if (DrillMode == DrillMode.G84)
                {
                    // Tapping emits the full cycle for every hole.
                    Sb.Append("G0 Z20 H" + ToolPosition.ToString() + " X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
                    // P is written with ZStep's invariant default formatting instead of the
                    // two-decimal form the other words use.
                    Sb.Append(DrillMode.G84.ToString() + " Z" + ZDown.ToString("0.00", CultureInfo.InvariantCulture) + " F" + this.ZFeedRate.ToString("0.00", CultureInfo.InvariantCulture) + " I" + ZUp.ToString("0.00", CultureInfo.InvariantCulture)
                        + " X" + p1.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + p1.Y.ToString("0.00", CultureInfo.InvariantCulture) + " P" + ZStep.ToString(CultureInfo.InvariantCulture) +"\n");
                }
            }

            //turn off the spindle motor and the coolant
            Sb.Append(string.Format("M5 T{0} ;TurnMotorOff all motors\n", ToolPosition));
            // Coolant off is written only when Coolant is set, matching the M7 that the G83
            // preamble writes.
            if (Coolant) Sb.Append("M9;turn off coolant\n");
            // Returns the whole builder, including anything the caller appended before, not just
            // this element's block.
            return Sb.ToString();
        }

        public override bool SaveToGcodeActionObject(string filename, bool IsAttachHeader = true)
        {
            // Without actionObject, no file is written and false is returned.
            if (actionObject == null) return false;
            StringBuilder Sb = new StringBuilder();
            // Remove all the G-code stored in the string builder
            if (IsAttachHeader) Sb.Append(actionObject.ClearTextAndReadRecipe(actionObject.PRERECIPEFORGCODE));
            // Create the G-code header and based on the options selected by the user
            Sb.Append(actionObject.CreateGcodeHeader());
            //create the transform matrix from the start position
            OpenTK.Matrix4 transMatrix = actionObject.GetTransformMatrix(actionObject.xOffset, actionObject.yOffset);
            //get path as gcode
            GenerateGcode(Sb, transMatrix);
            // With IsAttachHeader false, the file holds only the CreateGcodeHeader text and the
            // drill block, with no pre or post recipe and no end marker.
            if (IsAttachHeader)
            {
                Sb.Append(actionObject.CreateEndingGcode());
                // Append the post recipe
                Sb.Append(actionObject.LastTextReadReceipe(actionObject.POSTRECIPEFORGCODE));
                Sb.Append("\n;End of Gcode from dxf object " + filename + " <\n\n");
            }
            // Overwrites any existing file. GenerateGcode's return value is ignored because it has
            // already appended to Sb.
            System.IO.File.WriteAllText(filename, Sb.ToString());
            return true;
        }
    }
}
