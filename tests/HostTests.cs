/*
 * Runs the composer inside a real MainForm and checks the work it passes on. That covers drawing
 * and picking in the 3-D view, slicing, sending a job to the printer log, answering probe scans
 * and converting STEP files. Shared static helpers serve the other test classes too. They make
 * empty temp folders, write a cube STL, show and close a MainForm around a test body, and pump
 * messages while background work finishes. Protected mouse handlers are invoked by reflection, and
 * only the part of the printer log a job appends is read back. Tests that wait on background work
 * always pass through PumpUntil before asserting.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// The jobs the composer hands to the main window: the 3-D view, the slicer, the printer and
    /// the STEP converter.
    /// </summary>
    public class HostTests
    {
        internal static string Dir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "composer-tests", name);
            // Deleting first leaves the folder empty, so files from an earlier run cannot satisfy
            // a check.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static void WithMainWindow(Action<MainForm> body)
        {
            Ui.Run(() =>
            {
                // The body runs after Show and one message pump. The form is closed afterwards and
                // disposed by the using block.
                using (var main = new MainForm())
                {
                    main.Show();
                    Application.DoEvents();
                    body(main);
                    main.Close();
                }
            });
        }

        internal static void PumpUntil(Func<bool> done)
        {
            // Pumps messages and polls done every 10 ms. It gives up after 60 seconds without
            // throwing, so a timeout shows up as a failed assert in the caller.
            for (DateTime end = DateTime.Now.AddSeconds(60); !done() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        static ActionObject[] Objects(MainForm main)
        {
            return main.Composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Select(n => n.ACTIONOBJECT).ToArray();
        }

        // A 20 mm cube with its lower corner at (x, y, 0), as ASCII STL.
        internal static string Cube(string file, float x, float y)
        {
            // Bits 0, 1 and 2 of the corner index add 20 mm in x, y and z. For example, corner 5
            // (binary 101) is (x+20, y, 20).
            var corners = Enumerable.Range(0, 8).Select(i => new[] { x + 20 * (i & 1), y + 20 * (i >> 1 & 1), 20 * (i >> 2) }).ToArray();
            // Twelve triangles, two per cube face, given as index triples into corners.
            int[] faces = { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
            var stl = new System.Text.StringBuilder("solid cube\n");
            // Each facet takes the next three indexes. Normals are written as zero.
            for (int f = 0; f < faces.Length; f += 3)
                stl.Append("facet normal 0 0 0\nouter loop\n" + string.Concat(faces.Skip(f).Take(3).Select(c => $"vertex {corners[c][0]} {corners[c][1]} {corners[c][2]}\n")) + "endloop\nendfacet\n");
            File.WriteAllText(file, stl + "endsolid cube\n");
            return file;
        }

        internal static void Mouse(Control view, string handler, MouseButtons button, Point p)
        {
            // Calls the protected handler named by handler, such as OnMouseDown, with a single
            // click at p and no wheel delta.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        [Fact]
        public void TheViewShowsAnObjectAndAClickPicksItAndADragMovesIt()
        {
            WithMainWindow(main =>
            {
                string dir = Dir("view");
                ProjectComposer composer = main.Composer;
                // The camera looks at the middle of the bed, where the cube stands.
                composer.openSTLandAdd2Treeview(Cube(Path.Combine(dir, "cube.stl"), composer.bedWidth / 2 - 10, composer.bedDepth / 2 - 10));
                var cube = Objects(main).Single();
                // The root node is selected first, so the click below is what must select the
                // cube.
                composer.treeViewActionObjects.SetSelectNode(composer.treeViewActionObjects.Nodes[0]);
                main.View.Refresh();
                var middle = new Point(main.View.Width / 2, main.View.Height / 2);
                using (Bitmap shot = main.View.GrabScreenshot())
                {
                    // Pixel (2, 2) near the corner serves as the background sample. The centre
                    // pixel must differ from it.
                    Color lit = shot.GetPixel(middle.X, middle.Y), background = shot.GetPixel(2, 2);
                    Assert.NotEqual(background.ToArgb(), lit.ToArgb());
                    // Lit in the object's colour, a blue.
                    Assert.True(lit.B > lit.R, lit.ToString());
                }

                // Press, a move 60 px right, and release form one drag. It must select the cube,
                // shift it in X or Y, and keep it on the bed at Z 0.
                Mouse(main.View, "OnMouseDown", MouseButtons.Left, middle);
                Assert.Same(cube.treeNode, composer.treeViewActionObjects.SelectedNode);
                Mouse(main.View, "OnMouseMove", MouseButtons.Left, new Point(middle.X + 60, middle.Y));
                Mouse(main.View, "OnMouseUp", MouseButtons.Left, new Point(middle.X + 60, middle.Y));
                Assert.True(cube.xOffset != 0 || cube.yOffset != 0);
                Assert.Equal(0, cube.zOffset);
            });
        }

        [Fact]
        public void SlicingACubeOpensTheSlicersGcodeInTheTree()
        {
            WithMainWindow(main =>
            {
                string dir = Dir("slice");
                // The slicer output is expected in the working directory as composition.gcode.
                main.Composer.WorkingDirectory = dir;
                main.Composer.openSTLandAdd2Treeview(Cube(Path.Combine(dir, "cube.stl"), 140, 60));
                // The object takes the bundled recipes of the default settings.
                Assert.True(main.Composer.SliceandgenerateGcode(true));
                // The G-code arrives later: wait until the tree holds both the cube and its
                // G-code.
                PumpUntil(() => Objects(main).Length == 2);
                var gcode = Assert.IsType<GcodeActionObject>(Objects(main).Last());
                Assert.Equal(Path.Combine(dir, "composition.gcode"), gcode.FULLFILENAME);
                // The print recipe's layer height, and the cube printed where it stood on the bed.
                Assert.Equal(0.2f, gcode.LayerHeight, 3);
                // Takes the Y of every extruding G1 move. The cube spans Y 60 to 80, and the
                // ranges allow a margin of up to 10 mm on each side.
                var ys = Regex.Matches(gcode.GcodeEditor.Text, @"^G1 X[\d.]+ Y([\d.]+) E", RegexOptions.Multiline).Cast<Match>()
                    .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
                Assert.InRange(ys.Min(), 50, 60);
                Assert.InRange(ys.Max(), 80, 90);
            });
        }

        static string WriteGcode(string dir, string head)
        {
            string file = Path.Combine(dir, head + ".gcode");
            File.WriteAllText(file, head + "\nG1 X10 Y10 F1200\nG1 X20 Y10\n");
            return file;
        }

        internal static string LogAfter(MainForm main, Action job)
        {
            // The log length is stored before the job, so only the text the job appends is read
            // back. A missing log counts as length 0.
            long before = File.Exists(main.Printer.LogFile) ? new FileInfo(main.Printer.LogFile).Length : 0;
            job();
            using (var log = new StreamReader(main.Printer.LogFile))
            {
                // Position is a byte offset, matching FileInfo.Length. The reader decodes from
                // there to the end.
                log.BaseStream.Position = before;
                return log.ReadToEnd();
            }
        }

        [Fact]
        public void APrintJobsLinesReachThePrintersLog()
        {
            WithMainWindow(main =>
            {
                main.Composer.openGCodeandAdd2Treeview(WriteGcode(Dir("print"), "T11"));
                string logged = LogAfter(main, () => main.Composer.StartPrintJob());
                // Carriage returns are removed so the check holds for either line ending. The
                // job's lines must arrive in order, followed by the end-of-job M30.
                Assert.Contains("T11\nG1 X10 Y10 F1200\nG1 X20 Y10\n", logged.Replace("\r", ""));
                Assert.Contains("M30 ;End of Print Job", logged);
                // The easy print button, on for the loaded G-code, prints it too.
                var button = (Button)main.Composer.Controls.Find("ButtonSliceAndPrintFaster", true).Single();
                Assert.True(button.Enabled);
                Assert.Equal("Print from GCODE", button.Text);
                // The same file is sent again through the button, and its lines must show up in
                // the newly appended part of the log.
                logged = LogAfter(main, () => Ui.Click(main.Composer, "ButtonSliceAndPrintFaster_Click"));
                Assert.Contains("T11\nG1 X10 Y10 F1200\nG1 X20 Y10\n", logged.Replace("\r", ""));
            });
        }

        [Fact]
        public void AJobNeedingAHeadThatIsNotInstalledIsRefused()
        {
            WithMainWindow(main =>
            {
                // Without a heads file the printer holds T11 and T12.
                main.Composer.openGCodeandAdd2Treeview(WriteGcode(Dir("refused"), "T24"));
                // An empty string means nothing was appended to the log: the T24 job never reached
                // the printer.
                Assert.Equal("", LogAfter(main, () => main.Composer.StartPrintJob()));
            });
        }

        [Fact]
        public void AProbeScanIsAnsweredWithAFlatBedIntoThePointCloud()
        {
            WithMainWindow(main =>
            {
                string scan = Path.Combine(Dir("probe"), "scan.pcd");
                // Two probe points, each reached by a G0 and then probed with G30.
                File.WriteAllText(scan, ";probe scan\nG90\nG0 X10 Y20 Z5\nG30 ;probe\nG0 X30.5 Y20 Z5\nG30 ;probe\nM30\n");
                main.Composer.openPCDandAdd2Treeview(scan);
                var cloud = Assert.IsType<PointCloudActionObject>(Objects(main).Single());
                main.Composer.treeViewActionObjects.SetSelectNode(cloud.treeNode);
                Ui.Click(main.Composer, "startProbeScaneToolStripMenuItem_Click");
                // Each probed point is answered with a >TO line at Z 0, appended after the scan's
                // M30. The cloud's lowest and highest Z are therefore both 0.
                Assert.EndsWith("M30\n>TO X10 Y20 Z0\n>TO X30.5 Y20 Z0\n", cloud.GcodeEditor.Text.Replace("\r", ""));
                Assert.Equal(0, cloud.ProbeMinZ);
                Assert.Equal(0, cloud.ProbeMaxZ);
            });
        }

        [Fact]
        public void AStepFileIsConvertedByTheCadCommandOfTheSettings()
        {
            WithMainWindow(main =>
            {
                string dir = Dir("step"), step = Path.Combine(dir, "part.stp");
                // The file holds only the STEP header and trailer lines.
                File.WriteAllText(step, "ISO-10303-21;\nEND-ISO-10303-21;\n");
                main.Composer.openSTEPandAdd2Treeview(step);
                // The converted file is expected beside the source as part.STL, with an upper-case
                // extension.
                Assert.IsType<StepActionObject>(Objects(main).Single());
                // The stand-in cannot read STEP: it writes an empty solid under the script's output name.
                Assert.Equal("solid empty\nendsolid empty\n", File.ReadAllText(Path.Combine(dir, "part.STL")));
            });
        }
    }
}
