/*
 * Lays out a 3 by 3 grid of number boxes, rows offset, rotate and scale and columns X, Y and Z,
 * stored row-major in values so that index = row * 3 + axis. The named properties read and write
 * these boxes. setActionObject fills them from an object with loading set so the change handler
 * stays quiet, while any other change, from the user or through a property setter, calls the
 * composer's SetActionObjectOffsetRotateScaleValue and asks for a redraw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Repetrel.Panel
{
    /// <summary>
    /// Offset, rotation and scale of the selected object. Editing a value (or setting one of the
    /// properties) applies the change to every selected object through the composer.
    /// </summary>
    public class OffsetPanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        /// <summary>
        /// The object whose values the panel shows.
        /// </summary>
        public ActionObject actionObject = null;

        /// <summary>
        /// Row-major: ZROTATE is 1 * 3 + 2 = 5.
        /// </summary>
        readonly NumericUpDown[] values = new NumericUpDown[9];
        /// <summary>
        /// True only while setActionObject fills the boxes, so those changes are not applied back.
        /// </summary>
        bool loading = false;

        public OffsetPanel()
        {
            string[] rows = { "Offset", "Rotate", "Scale" };
            string[] axes = { "X", "Y", "Z" };
            for (int a = 0; a < 3; a++)
                Controls.Add(new Label { Text = axes[a], Location = new Point(70 + a * 90, 4), Size = new Size(80, 18), TextAlign = ContentAlignment.MiddleCenter });
            for (int r = 0; r < 3; r++)
            {
                Controls.Add(new Label { Text = rows[r], Location = new Point(4, 26 + r * 28), Size = new Size(62, 22) });
                for (int a = 0; a < 3; a++)
                {
                    NumericUpDown nud = new NumericUpDown { Location = new Point(70 + a * 90, 24 + r * 28), Size = new Size(84, 22), DecimalPlaces = 3 };
                    // Scale boxes run from 0.001 to 1000 in steps of 0.1 starting at 1; offset and
                    // rotation boxes run from -10000 to 10000 in steps of 1 starting at 0.
                    nud.Minimum = r == 2 ? 0.001m : -10000;
                    nud.Maximum = r == 2 ? 1000 : 10000;
                    nud.Increment = r == 2 ? 0.1m : 1;
                    nud.Value = r == 2 ? 1 : 0;
                    nud.Name = "NUD" + rows[r] + axes[a];
                    nud.ValueChanged += Value_Changed;
                    values[r * 3 + a] = nud;
                    Controls.Add(nud);
                }
            }
            Size = new Size(350, 110);
        }

        float Get(int i) { return (float)values[i].Value; }

        void Set(int i, float value)
        {
            NumericUpDown nud = values[i];
            // NumericUpDown throws on a value outside its range, so values are clamped; a scale of
            // 0 shows as 0.001.
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, (decimal)value));
        }

        public float XOFFSET { get { return Get(0); } set { Set(0, value); } }
        public float YOFFSET { get { return Get(1); } set { Set(1, value); } }
        public float ZOFFSET { get { return Get(2); } set { Set(2, value); } }
        public float XROTATE { get { return Get(3); } set { Set(3, value); } }
        public float YROTATE { get { return Get(4); } set { Set(4, value); } }
        public float ZROTATE { get { return Get(5); } set { Set(5, value); } }
        public float XSCALE { get { return Get(6); } set { Set(6, value); } }
        public float YSCALE { get { return Get(7); } set { Set(7, value); } }
        public float ZSCALE { get { return Get(8); } set { Set(8, value); } }

        /// <summary>
        /// Shows the object's values without applying them.
        /// </summary>
        public void setActionObject(ActionObject actionObject)
        {
            this.actionObject = actionObject;
            // A null object is stored but leaves the boxes showing their previous values.
            if (actionObject == null) return;
            loading = true;
            XOFFSET = actionObject.xOffset; YOFFSET = actionObject.yOffset; ZOFFSET = actionObject.zOffset;
            XROTATE = actionObject.rotationX; YROTATE = actionObject.rotationY; ZROTATE = actionObject.rotationZ;
            XSCALE = actionObject.scaleX; YSCALE = actionObject.scaleY; ZSCALE = actionObject.scaleZ;
            loading = false;
        }

        void Value_Changed(object sender, EventArgs e)
        {
            // Changes are ignored while loading or before a composer is set.
            if (loading || projectComposer == null) return;
            // The call passes no values; the composer is handed the change with no arguments from
            // here.
            projectComposer.SetActionObjectOffsetRotateScaleValue();
            projectComposer.RequestReDraw3D();
        }
    }
}
