using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using netDxf;
using netDxf.Entities;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Xunit;
using Vector3 = OpenTK.Vector3;

namespace Repetrel.Tests
{
    /// <summary>
    /// Imported objects in the 3-D view and in their G-code: CNC arcs, G92 and scale, and
    /// a DXF's elliptical arc.
    /// </summary>
    public class ImportSlipTests
    {
        /// <summary>
        /// The lines the composer draws for obj in the view, each as its two ends in bed
        /// millimetres: the view's GL context takes them in feedback mode, mapped one to one.
        /// </summary>
        internal static List<Vector3[]> DrawnLines(MainForm main, ActionObject obj)
        {
            main.View.MakeCurrent();
            var buffer = new float[1 << 16];
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            GL.FeedbackBuffer(buffer.Length, FeedbackType.Gl3D, buffer);
            GL.RenderMode(RenderingMode.Feedback);
            GL.Viewport(-1000, -1000, 2000, 2000);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(-1000, 1000, -1000, 1000, 1000, -1000);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            main.Composer.AddActionObject3DVectorsToGLObject(obj);
            int count = GL.RenderMode(RenderingMode.Render);
            pin.Free();
            Vector3 At(int i) => new Vector3(buffer[i], buffer[i + 1], buffer[i + 2] * 2000 - 1000);
            var lines = new List<Vector3[]>();
            // Only lines are drawn: a line token (0x702, or 0x707 after a reset) and its two ends.
            for (int i = 0; i < count; i += 7)
                lines.Add(new[] { At(i + 1), At(i + 4) });
            return lines;
        }

        static bool Near(Vector3 a, float x, float y, float z) => (a - new Vector3(x, y, z)).Length < 0.05f;

        [Fact]
        public void CncArcsAndG92AreDrawnWhereTheToolGoesAtAnyScale()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string cnc = Path.Combine(HostTests.Dir("cncview"), "arcs.nc");
                File.WriteAllText(cnc, "G0 X0 Y10 Z5\nG3 X10 Y0 I0 J-10\nG92 Z0\nG1 Z-1\nG0 Z2\nG92 Z0\nG1 Z-1\nG1 X0 Y0\nG2 X20 Y0 I10\nG92 X5\nG1 X15 Y0\nG12 I4\nG54 X100\n");
                Ui.Picking(() => Ui.Click(composer, "aDDCNCFILEToolStripMenuItem_Click"), cnc);
                var node = ComposerTests.Objects(composer).Single();
                var part = node.ACTIONOBJECT;
                composer.treeViewActionObjects.SetSelectNode(node);
                var panel = ModeAndHistoryTests.Field<Panel.OffsetPanel>(composer, "panelOffset");
                foreach (float s in new[] { 1f, 2f })
                {
                    panel.XSCALE = panel.YSCALE = panel.ZSCALE = s;
                    var lines = DrawnLines(main, part).Select(l => l.Select(p => (p - new Vector3(part.xOffset, part.yOffset, part.zOffset)) / s).ToArray()).ToList();
                    // Each pass starts from the origin with no work offset, not from where the pass
                    // before ended or with the G54 it set, and each line starts in X and Y where the
                    // one before ended (a G92 X5 moves no drawn tool).
                    Assert.True(Near(lines[0][0], 0, 0, 0), $"scale {s}: {lines[0][0]}");
                    for (int i = 1; i < lines.Count; i++)
                        Assert.True(Near(lines[i][0], lines[i - 1][1].X, lines[i - 1][1].Y, lines[i][0].Z), $"scale {s}, line {i}: {lines[i - 1][1]} to {lines[i][0]}");
                    // The G3 turns three quarters to (10,0); after G92 Z0 the Z-1 goes from Z5 to 1 below,
                    // and after the lift to Z7 and a second G92 Z0 from Z7 to 6.
                    Assert.Contains(lines, l => Near(l[1], 10, 0, 5));
                    Assert.Contains(lines, l => Near(l[0], 10, 0, 5) && Near(l[1], 10, 0, 4));
                    Assert.Contains(lines, l => Near(l[0], 10, 0, 7) && Near(l[1], 10, 0, 6));
                    // The G12 circle of diameter 4 is about the point it starts from, (30,0).
                    Assert.Contains(lines, l => Near(l[1], 30 + 2, 0, 6));
                }
            });
        }

        [Fact]
        public void DxfEllipticalArcIsCutFromItsStartToItsEndAngle()
        {
            ComposerTests.WithComposer(composer =>
            {
                var doc = new DxfDocument();
                doc.AddEntity(new Ellipse { Center = new netDxf.Vector3(50, 50, 0), MajorAxis = 20, MinorAxis = 10, StartAngle = 0, EndAngle = 90 });
                string dxf = Path.Combine(HostTests.Dir("ellipse"), "quarter.dxf");
                doc.Save(dxf);
                Ui.Picking(() => Ui.Click(composer, "addDXFFileToolStripMenuItem_Click"), dxf);
                var node = ComposerTests.Objects(composer).Single();
                Ui.DismissingMessages(() => composer.ProcessActionObjectTreeNode(node));
                var cuts = ShapeTests.FeedPoints(node.ACTIONOBJECT.GcodeEditor.Text);
                // The quarter from 0 to 90 degrees ends at (50,55) and keeps right of and above the centre.
                Assert.All(cuts, p => Assert.True(p.X > 49.99f && p.Y > 49.99f, $"{p.X}, {p.Y}"));
                Assert.Contains(cuts, p => Math.Abs(p.X - 50) < 0.01f && Math.Abs(p.Y - 55) < 0.01f);
            });
        }
    }
}
