/*
 * A panel holding a wall thickness and a Preview switch; any change asks the composer to redraw,
 * and when Draw3D is called with Preview on it outlines, in orange, the mold box around the object
 * given to SetActionObject.
 */
using System.Drawing;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel.Panel
{
    /// <summary>
    /// A mold box around the selected object: its walls stand the set thickness off the
    /// object's bounds on the bed. With Preview on, the 3-D view shows the box.
    /// </summary>
    public class EZMoldPanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        public ActionObject actionObject = null;
        /// <summary>
        /// Wall thickness in millimetres, from 0 to 100 with two decimals, starting at 5.
        /// </summary>
        public NumericUpDown NUDWall = new NumericUpDown { Location = new Point(100, 6), Size = new Size(80, 22), DecimalPlaces = 2, Minimum = 0, Maximum = 100, Value = 5 };
        public CheckBox CBPreview = new CheckBox { Text = "Preview", Location = new Point(190, 6), Size = new Size(90, 22) };

        public EZMoldPanel()
        {
            Controls.Add(new Label { Text = "Wall (mm)", Location = new Point(4, 8), Size = new Size(90, 20) });
            Controls.Add(NUDWall);
            Controls.Add(CBPreview);
            // Without a composer a change only updates the control.
            NUDWall.ValueChanged += (s, e) => projectComposer?.RequestReDraw3D();
            CBPreview.CheckedChanged += (s, e) => projectComposer?.RequestReDraw3D();
            Size = new Size(300, 40);
        }

        public void SetActionObject(ActionObject actionObject)
        {
            this.actionObject = actionObject;
        }

        public void Draw3D()
        {
            if (!CBPreview.Checked || actionObject == null) return;
            // Draw3D draws nothing until an object is set and Preview is on.
            Rect3D r = actionObject.GetRect(true);
            float w = (float)NUDWall.Value;
            float x0 = System.Math.Min(r.LeftFrontTop.X, r.RightBackBottom.X) - w, x1 = System.Math.Max(r.LeftFrontTop.X, r.RightBackBottom.X) + w;
            float y0 = System.Math.Min(r.LeftFrontTop.Y, r.RightBackBottom.Y) - w, y1 = System.Math.Max(r.LeftFrontTop.Y, r.RightBackBottom.Y) + w;
            // Only the top of the box grows: with z bounds 0 to 10 and a wall of 5 the box runs
            // from 0 to 15, while x bounds 0 to 20 become -5 to 25.
            float z0 = System.Math.Min(r.LeftFrontTop.Z, r.RightBackBottom.Z), z1 = System.Math.Max(r.LeftFrontTop.Z, r.RightBackBottom.Z) + w;
            float[] xs = { x0, x1 }, ys = { y0, y1 }, zs = { z0, z1 };
            GLUtils.SetGLMaterialColor(Color.Orange, true);
            GL.Begin(PrimitiveType.Lines);
            // The same twelve-edge walk as the object's own bounding box, one edge per axis for
            // each (i, j) pair.
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 2; j++)
                {
                    GL.Vertex3(x0, ys[i], zs[j]); GL.Vertex3(x1, ys[i], zs[j]);
                    GL.Vertex3(xs[i], y0, zs[j]); GL.Vertex3(xs[i], y1, zs[j]);
                    GL.Vertex3(xs[i], ys[j], z0); GL.Vertex3(xs[i], ys[j], z1);
                }
            GL.End();
            GLUtils.SetShineOffToGL();
        }
    }
}
