using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel.Panel
{
    /// <summary>
    /// The area of a probe scan of the bed: X from start to stop, Y from the first row to the
    /// stop, the steps between points, the dwell before each probe and the reads per point.
    /// "Create scan" writes the scan as a point-cloud program (a G0 move to each point, a dwell
    /// and one G30 probe per read, then M30) and opens it in the project; the printer's probe
    /// answers come back into that object. While the panel is shown, the 3-D view marks the points.
    /// </summary>
    public class ProbePanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        public NumericUpDown NUDProbeScanStartX, NUDProbeScanCenterY, NUDProbeScanStopX, NUDProbeScanStopY;
        public NumericUpDown NUDProbeIncrementX, NUDProbeIncrementY, NUDProbeDwellTime, NUDReadsPerXYLocation;

        public ProbePanel()
        {
            NUDProbeScanStartX = Add("Start X", 0, 0, 10);
            NUDProbeScanStopX = Add("Stop X", 0, 1, 100);
            NUDProbeScanCenterY = Add("Start Y", 1, 0, 10);
            NUDProbeScanStopY = Add("Stop Y", 1, 1, 100);
            NUDProbeIncrementX = Add("Step X", 2, 0, 10);
            NUDProbeIncrementY = Add("Step Y", 2, 1, 10);
            NUDProbeDwellTime = Add("Dwell ms", 3, 0, 100);
            NUDReadsPerXYLocation = Add("Reads", 3, 1, 1);
            NUDProbeIncrementX.Minimum = NUDProbeIncrementY.Minimum = 0.1m;
            NUDReadsPerXYLocation.Minimum = 1;
            NUDReadsPerXYLocation.DecimalPlaces = 0;
            Button create = new Button { Text = "Create scan", Location = new Point(4, 124), Size = new Size(120, 26) };
            create.Click += (s, e) => CreateScan();
            Controls.Add(create);
            Size = new Size(330, 156);
        }

        NumericUpDown Add(string caption, int row, int column, decimal value)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(4 + column * 160, 8 + row * 28), Size = new Size(62, 20) });
            NumericUpDown nud = new NumericUpDown { Location = new Point(70 + column * 160, 6 + row * 28), Size = new Size(84, 22), Minimum = -1000, Maximum = 10000, DecimalPlaces = 2, Value = value };
            nud.Name = "NUDProbe" + caption.Replace(" ", "");
            nud.ValueChanged += (s, e) => projectComposer?.RequestReDraw3D();
            Controls.Add(nud);
            return nud;
        }

        /// <summary>
        /// The scan points, row by row, each row from the start X to the stop X.
        /// </summary>
        public PointF[] ScanPoints()
        {
            float x0 = (float)NUDProbeScanStartX.Value, x1 = (float)NUDProbeScanStopX.Value;
            float y0 = (float)NUDProbeScanCenterY.Value, y1 = (float)NUDProbeScanStopY.Value;
            float dx = (float)NUDProbeIncrementX.Value, dy = (float)NUDProbeIncrementY.Value;
            int nx = (int)Math.Floor(Math.Abs(x1 - x0) / dx + 1e-4) + 1, ny = (int)Math.Floor(Math.Abs(y1 - y0) / dy + 1e-4) + 1;
            PointF[] points = new PointF[nx * ny];
            for (int j = 0; j < ny; j++)
                for (int i = 0; i < nx; i++)
                    points[j * nx + i] = new PointF(x0 + Math.Sign(x1 - x0) * i * dx, y0 + Math.Sign(y1 - y0) * j * dy);
            return points;
        }

        /// <summary>
        /// The point-cloud program of the scan.
        /// </summary>
        public string ScanProgram()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            StringBuilder sb = new StringBuilder(";probe scan\nG90\nG21\n");
            foreach (PointF p in ScanPoints())
            {
                sb.AppendLine(string.Format(c, "G0 X{0:0.###} Y{1:0.###} Z5", p.X, p.Y));
                if (NUDProbeDwellTime.Value > 0) sb.AppendLine(string.Format(c, "G4 P{0:0}", NUDProbeDwellTime.Value));
                for (int r = 0; r < (int)NUDReadsPerXYLocation.Value; r++) sb.AppendLine("G30 ;probe");
            }
            sb.AppendLine("M30");
            return sb.ToString();
        }

        void CreateScan()
        {
            if (projectComposer == null) return;
            string file = Path.Combine(Constants.PRINT_PATH_FIRST, "ProbeScan.pcd");
            File.WriteAllText(file, ScanProgram());
            projectComposer.openPCDandAdd2Treeview(file);
        }

        public void Draw3D()
        {
            if (!Visible) return;
            GLUtils.SetGLMaterialColor(Color.Cyan, true);
            GL.PointSize(4f);
            GL.Begin(PrimitiveType.Points);
            foreach (PointF p in ScanPoints()) GL.Vertex3(p.X, p.Y, 0f);
            GL.End();
            GLUtils.SetShineOffToGL();
        }
    }
}
