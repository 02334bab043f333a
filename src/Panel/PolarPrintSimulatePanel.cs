using System;
using System.Drawing;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel.Panel
{
    /// <summary>
    /// A preview of a polar printer: its round desk (the bed diameter) and the arm from its pivot
    /// (the arm offsets) to the desk's centre, drawn in the 3-D view while Preview is on.
    /// </summary>
    public class PolarPrintSimulatePanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        public Color ArmColor = Color.Red;
        public Color DeskColor = Color.Gray;
        readonly CheckBox preview = new CheckBox { Text = "Preview", Location = new Point(4, 4), Size = new Size(100, 22) };

        public bool IsPreview { get { return preview.Checked; } set { preview.Checked = value; } }

        public PolarPrintSimulatePanel()
        {
            Controls.Add(preview);
            preview.CheckedChanged += (s, e) => projectComposer?.RequestReDraw3D();
            Size = new Size(200, 32);
        }

        public void Draw3D()
        {
            if (projectComposer == null) return;
            PrintSettingsInformation bed = projectComposer.PrintSettingsInfo;
            float r = bed.BedDiameter / 2;
            GLUtils.SetGLMaterialColor(DeskColor, true);
            GL.Begin(PrimitiveType.LineLoop);
            for (int i = 0; i < 72; i++)
                GL.Vertex3(r + r * Math.Cos(i * Math.PI / 36), r + r * Math.Sin(i * Math.PI / 36), 0);
            GL.End();
            GLUtils.SetGLMaterialColor(ArmColor, true);
            GL.LineWidth(3f);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(r + bed.PolarArmOffsetX, r + bed.PolarArmOffsetY, 0f);
            GL.Vertex3(r, r, 0f);
            GL.End();
            GL.LineWidth(1f);
            GLUtils.SetShineOffToGL();
        }
    }
}
