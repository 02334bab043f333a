/*
 * Tests that open DXF, SVG, text, HPGL and Excellon input into action objects and check the shapes
 * read and the G-code generated from them. Each test writes its input file, loads it, generates
 * G-code and passes the editor text to FeedPoints, which turns each G1 line into an X/Y pair to
 * compare with expected coordinates within small tolerances. WriteDxf builds one shared drawing
 * that three tests load. The tests run either on Ui.Run or inside a composer from
 * ComposerTests.WithComposer, and the composer ones go through its tree view and menu handlers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using netDxf;
using netDxf.Entities;
using Xunit;

namespace Repetrel.Tests
{
    public class ShapeTests
    {
        /// <summary>
        /// Every name goes in one shared folder under the system temp path, which is created if
        /// absent, so two tests using the same name overwrite each other's file.
        /// </summary>
        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "composer-tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// The X/Y points the G1 moves of a G-code text reach.
        /// </summary>
        internal static List<PointF2> FeedPoints(string gcode)
        {
            var points = new List<PointF2>();
            // Only lines that begin with "G1 X" and then " Y" match, so G0 moves, and G1 lines
            // that give Y before X or omit either one, are not counted. For example, "G1 X40.00
            // Y0.00 Z-1" gives (40, 0); the invariant culture reads '.' as the decimal point on
            // any machine.
            foreach (Match m in Regex.Matches(gcode, @"^G1 X(-?[\d.]+) Y(-?[\d.]+)", RegexOptions.Multiline))
                points.Add(new PointF2(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)));
            return points;
        }

        internal struct PointF2 { public float X, Y; public PointF2(float x, float y) { X = x; Y = y; } }

        /// <summary>
        /// The drawing holds a line to (40, 0), a circle of radius 5 at (100, 100), a quarter arc
        /// of radius 10 about (60, 60) from 0° to 90°, a closed 20 mm square from (0, 50) to (20,
        /// 70), a text, a three-vertex multi-line and a one-vertex multi-line.
        /// </summary>
        static string WriteDxf()
        {
            var doc = new DxfDocument();
            doc.AddEntity(new Line(new Vector2(0, 0), new Vector2(40, 0)));
            doc.AddEntity(new Circle { Center = new Vector3(100, 100, 0), Radius = 5 });
            doc.AddEntity(new Arc { Center = new Vector3(60, 60, 0), Radius = 10, StartAngle = 0, EndAngle = 90 });
            var square = new LwPolyline(new[] { new LwPolylineVertex(0, 50, 0), new LwPolylineVertex(20, 50, 0), new LwPolylineVertex(20, 70, 0), new LwPolylineVertex(0, 70, 0) }) { IsClosed = true };
            doc.AddEntity(square);
            doc.AddEntity(new Text { Value = "A", Position = new Vector3(150, 10, 0), Height = 10 });
            doc.AddEntity(new MLine(new[] { new Vector2(30, 10), new Vector2(40, 10), new Vector2(40, 20) }));
            doc.AddEntity(new MLine(new[] { new Vector2(30, 30) }));
            string path = TempFile("shapes.dxf");
            doc.Save(path);
            return path;
        }

        [Fact]
        public void DxfOpensIntoElementsAndItsGcodeFollowsThem()
        {
            Ui.Run(() =>
            {
                var dxf = new DXFActionObject();
                Assert.True(dxf.LoadFile(WriteDxf()));

                var kinds = dxf.SortedShapesList.Select(e => e.ZalnotraShapeType).ToList();
                Assert.Contains(ZalnotraElementType.Arc, kinds);
                // The circle becomes the object's one drill element rather than a shape, and its
                // diameter is twice the radius of 5.
                var hole = Assert.IsType<HyrelDrillElement>(Assert.Single(dxf.DrillGroup.ChildObjects));
                Assert.Equal(10, hole.Diameter, 3);
                Assert.Contains(ZalnotraElementType.Text, kinds);
                Assert.Equal(0, dxf.XMin, 3);
                // YMax is 70, the square's top and the arc's end at 90° (60 + 10), even though the
                // circle reaches 105, so this bound leaves the drill hole out.
                Assert.Equal(70, dxf.YMax, 1);

                dxf.ZDOWN = -1;
                dxf.GenerateGCode();
                var points = FeedPoints(dxf.GcodeEditor.Text);
                // The line's far end (40, 0) and the square's corner (20, 70) must both appear as
                // feed points.
                Assert.Contains(points, p => System.Math.Abs(p.X - 40) < 0.01 && System.Math.Abs(p.Y) < 0.01);
                Assert.Contains(points, p => System.Math.Abs(p.X - 20) < 0.01 && System.Math.Abs(p.Y - 70) < 0.01);
                // Each segment of a multi-line, up to its last vertex.
                Assert.Contains(points, p => System.Math.Abs(p.X - 40) < 0.01 && System.Math.Abs(p.Y - 20) < 0.01);
                // Some feed point on the arc lies 10 mm from its centre (60, 60), allowing 0.05
                // mm.
                Assert.Contains(points, p => System.Math.Abs(System.Math.Sqrt((p.X - 60) * (p.X - 60) + (p.Y - 60) * (p.Y - 60)) - 10) < 0.05);
                // The hole's centre is written with two decimals.
                Assert.Contains("Y100.00", dxf.GcodeEditor.Text);
                // The ZDOWN value of -1 set above shows up as the cutting depth.
                Assert.Contains("Z-1", dxf.GcodeEditor.Text);

                dxf.ProfilePreview = true;
                dxf.LINENUM = 2;
                dxf.LINESPACE = 1;
                // UpdatePathPoints runs after the three settings and before GenerateGCode, so the
                // G-code is built from paths that use them.
                dxf.UpdatePathPoints();
                dxf.GenerateGCode();
                points = FeedPoints(dxf.GcodeEditor.Text);
                // A point at (2, 52), 2 mm in from the square's corner (0, 50) on both axes, shows
                // that offset lines are cut inside the square.
                Assert.Contains(points, p => System.Math.Abs(p.X - 2) < 0.01 && System.Math.Abs(p.Y - 52) < 0.01);
            });
        }
    
        [Fact]
        public void SvgOpensIntoElementsAndGeneratesGcode()
        {
            Ui.Run(() =>
            {
                string path = TempFile("shapes.svg");
                File.WriteAllText(path, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\">" +
                    "<rect x=\"10\" y=\"10\" width=\"30\" height=\"20\"/><circle cx=\"70\" cy=\"70\" r=\"10\"/>" +
                    "<path d=\"M 0 90 L 50 90 L 50 95\"/></svg>");
                var svg = new SvgActionObject();
                Assert.True(svg.LoadFile(path));
                // At least one shape each for the rectangle, the circle and the path; more are
                // accepted.
                Assert.True(svg.ShapesList.Count >= 3);

                svg.ReadRecipeAndHeader();
                svg.generateGCode(false, false);
                var points = FeedPoints(svg.GcodeEditor.Text);
                Assert.Contains(points, p => System.Math.Abs(p.X - 40) < 0.01);
                // The rectangle's right edge is at 10 + 30 = 40 and the circle's rightmost point
                // at 70 + 10 = 80; the circle gets the looser tolerance.
                Assert.Contains(points, p => System.Math.Abs(p.X - 80) < 0.05);
            });
        }
    
        [Fact]
        public void TextObjectGeneratesGcodeOfItsOutlines()
        {
            Ui.Run(() =>
            {
                var font = new FontActionObject { TEXT = "L", FONT = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20) };
                // UpdateText builds the outline moves of the letter from the font before any
                // G-code can be made.
                font.UpdateText();
                Assert.True(font.Moves3D.Count > 4);
                font.GenerateGCode();
                var points = FeedPoints(font.GcodeEditor.Text);
                // Every outline move must give at least one G1 point.
                Assert.True(points.Count >= font.Moves3D.Count);
                // All cut X values stay within the text's X bounds, with 0.01 mm to spare.
                Assert.All(points, p => Assert.InRange(p.X, font.XMin - 0.01f, font.XMax + 0.01f));
            });
        }
    
        [Fact]
        public void SubElementExportsToDxfAndGcode()
        {
            Ui.Run(() =>
            {
                var dxf = new DXFActionObject();
                dxf.LoadFile(WriteDxf());
                // The square is the only lightweight polyline in the shared drawing.
                var square = dxf.SortedShapesList.First(e => e is HyrelLwPolylineElement);

                string dxfOut = TempFile("square.dxf"), gcodeOut = TempFile("square.nc.gcode");
                Assert.True(square.SaveToDxfActionObject(dxfOut));
                var reopened = new DXFActionObject();
                Assert.True(reopened.LoadFile(dxfOut));
                Assert.Single(reopened.SortedShapesList);
                // The exported square alone reopens as one shape 20 mm wide, from X 0 to 20.
                Assert.Equal(20, reopened.XMax - reopened.XMin, 2);

                Assert.True(square.SaveToGcodeActionObject(gcodeOut));
                var gcode = new GcodeActionObject();
                Assert.True(gcode.LoadFile(gcodeOut));
                // The G-code file, loaded back, still has the corner (20, 70), so the exported
                // moves keep the drawing's coordinates.
                Assert.Contains(FeedPoints(gcode.GcodeEditor.Text), p => System.Math.Abs(p.X - 20) < 0.01 && System.Math.Abs(p.Y - 70) < 0.01);
            });
        }
    
        /// <summary>
        /// Half the sum of cross products of each move's start and end: positive when a closed loop
        /// runs counter-clockwise with Y up, negative when clockwise. A 10 mm square traced
        /// counter-clockwise gives +100.
        /// </summary>
        static double SignedArea(List<BeginEndMove3D> moves)
        {
            double area = 0;
            foreach (var m in moves) area += m.start.X * m.end.Y - m.end.X * m.start.Y;
            return area / 2;
        }

        [Fact]
        public void ProfileDirectionAndBulgeArcs()
        {
            Ui.Run(() =>
            {
                var doc = new DxfDocument();
                doc.AddEntity(new LwPolyline(new[] { new LwPolylineVertex(0, 0, 0), new LwPolylineVertex(10, 0, 0), new LwPolylineVertex(10, 10, 0), new LwPolylineVertex(0, 10, 0) }) { IsClosed = true });
                // A bulge of 1 makes a half circle on the 10 mm chord, radius 5 about (5, 20).
                doc.AddEntity(new LwPolyline(new[] { new LwPolylineVertex(0, 20, 1), new LwPolylineVertex(10, 20, 0) }));
                // A bulge of tan(22.5°) turns a quarter circle to the left, round (5,35).
                doc.AddEntity(new LwPolyline(new[] { new LwPolylineVertex(0, 30, System.Math.Tan(System.Math.PI / 8)), new LwPolylineVertex(10, 30, 0) }));
                string path = TempFile("profile.dxf");
                doc.Save(path);
                var dxf = new DXFActionObject();
                dxf.LoadFile(path);
                var square = dxf.SortedShapesList.Cast<HyrelLwPolylineElement>().Single(e => e.IsClosed);
                // The half circle is told apart by being open and starting at Y 20, and the
                // quarter circle by starting at Y 30.
                var bulge = dxf.SortedShapesList.Cast<HyrelLwPolylineElement>().Single(e => !e.IsClosed && e.ControlPoints[0].Y == 20);
                var quarter = dxf.SortedShapesList.Cast<HyrelLwPolylineElement>().Single(e => e.ControlPoints[0].Y == 30);

                foreach (var dir in new[] { DirectionType.CW, DirectionType.CCW })
                {
                    square.ProfileDirectionType = dir;
                    square.UpdatePathPoints(new Point3D(1, 1, 1), new Point3D(), true);
                    // Clockwise gives a negative area and counter-clockwise a positive one; both
                    // have a magnitude of 100 for the 10 mm square.
                    Assert.Equal(dir == DirectionType.CCW, SignedArea(square.Moves3D) > 0);
                    Assert.Equal(100, System.Math.Abs(SignedArea(square.Moves3D)), 1);
                }

                // One move ends near (5, 15), the bottom of the half circle, so this bulge turns
                // below the chord.
                Assert.Contains(bulge.Moves3D, m => System.Math.Abs(m.end.X - 5) < 0.2 && System.Math.Abs(m.end.Y - 15) < 0.2);
                Assert.All(bulge.Moves3D, m => Assert.InRange(System.Math.Sqrt((m.end.X - 5) * (m.end.X - 5) + (m.end.Y - 20) * (m.end.Y - 20)), 4.95, 5.05));
                // The quarter circle on a 10 mm chord has radius 10 / √2 ≈ 7.07 about (5, 35),
                // inside the 7.0 to 7.15 range.
                Assert.All(quarter.Moves3D, m => Assert.InRange(System.Math.Sqrt((m.end.X - 5) * (m.end.X - 5) + (m.end.Y - 35) * (m.end.Y - 35)), 7.0, 7.15));
            });
        }

        [Fact]
        public void ElementsAreOrderedNearestFirstAndTurnedToStartAtTheNearEnd()
        {
            Ui.Run(() =>
            {
                var doc = new DxfDocument();
                doc.AddEntity(new Line(new Vector2(0, 0), new Vector2(10, 0)));
                doc.AddEntity(new Line(new Vector2(100, 0), new Vector2(110, 0)));
                doc.AddEntity(new Line(new Vector2(20, 0), new Vector2(12, 0)));
                string path = TempFile("order.dxf");
                doc.Save(path);
                var dxf = new DXFActionObject();
                Assert.True(dxf.LoadFile(path));
                dxf.SortElementsByNearestneighbor();
                // From (0, 0) the first line ends at (10, 0). The nearest next end is (12, 0) of
                // the third line, so it is reversed to run from 12 to 20, and the far line at 100
                // comes last.
                Assert.Equal(new[] { 0f, 12f, 100f }, dxf.SortedShapesList.Select(e => e.StartPoint.X));
                Assert.Equal(new[] { 10f, 20f, 110f }, dxf.SortedShapesList.Select(e => e.EndPoint.X));
            });
        }

        [Fact]
        public void DxfHoleGivesBorePeckAndTapCycles()
        {
            Ui.Run(() =>
            {
                var dxf = new DXFActionObject();
                Assert.True(dxf.LoadFile(WriteDxf()));
                var hole = (HyrelDrillElement)dxf.DrillGroup.ChildObjects.Single();
                // Tool position 3 is expected to appear as H3 in the cycles below.
                hole.ToolPosition = 3;
                hole.Coolant = true;
                // The tap cycle's H is the tool position, as the peck cycle's is.
                var cycles = new Dictionary<DrillMode, string>
                {
                    { DrillMode.G13, "G13 D" }, { DrillMode.G83, "G83 Z " }, { DrillMode.G84, "G0 Z20 H3 X100.00 Y100.00\nG84 Z" },
                };
                foreach (var cycle in cycles)
                {
                    hole.DrillMode = cycle.Key;
                    // The identity matrix leaves the hole at its drawing position (100, 100), as
                    // the next checks expect.
                    string gcode = hole.GenerateGcode(new System.Text.StringBuilder(), OpenTK.Matrix4.Identity);
                    Assert.Contains(cycle.Value, gcode);
                    Assert.Contains("X100.00 Y100.00", gcode);
                    // The hole's coolant is turned off at the end, and for the peck cycle's tool change too.
                    Assert.Equal(cycle.Key == DrillMode.G83 ? 2 : 1, Regex.Matches(gcode, "M9;").Count);
                }
            });
        }

        [Fact]
        public void DxfNoteOfALoneDashKeepsItsTextAndDrawsOnlyTheDash()
        {
            Ui.Run(() =>
            {
                var parent = new HyrelMTextElement();
                // A multi-line text holding only a dash, 10 high, is processed into the given
                // parent, which then has to hold exactly one note.
                new DXFActionObject().processDxfMTextInfo(new MText { Value = "-", Height = 10 }, 0, parent);
                var note = Assert.IsType<HyrelMTextElement>(parent.ChildObjects.Single());
                Assert.Equal("-", note.Text);
                // A dash is flat: the marker that sets its bounds is not drawn.
                Assert.InRange(note.Path.GetBounds().Height, 0.1f, 5f);
            });
        }

        [Fact]
        public void HpglPlotOpensAndGeneratesGcodeOfItsPenDownMoves()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("hpgl");
                string plt = Path.Combine(dir, "plot.plt"), header = Path.Combine(dir, "header.rcp");
                // HPGL units are 1/40 mm, so 4000 is 100 mm. The pen goes down for two moves, to
                // (100, 0) and then (100, 100); the last pen-up move to 8000 (200 mm) must not be
                // cut.
                File.WriteAllText(plt, "IN;SP1;PU0,0;PD4000,0,4000,4000;PU8000,0;");
                File.WriteAllText(header, "G21 ;header recipe\n");
                composer.openPlotandAdd2Treeview(plt);
                var node = composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last();
                var plot = Assert.IsType<HPGLActionObject>(node.ACTIONOBJECT);
                Assert.Equal(2, plot.Moves3D.Count);
                // The view draws the plot, which places its moves on the bed.
                HostTests.PumpUntil(() => plot.moves.Length > 0);
                // The header recipe is set after loading, and processing the node regenerates the
                // G-code, which begins with that recipe's line.
                plot.PRERECIPEFORGCODE = header;
                composer.ProcessActionObjectTreeNode(node);

                string gcode = plot.GcodeEditor.Text;
                Assert.Contains("G21 ;header recipe", gcode);
                var feeds = FeedPoints(gcode);
                // Only the two pen-down ends are fed, with the start at the origin reached without
                // a G1.
                Assert.Equal(new[] { 100f, 100f }, feeds.Select(p => p.X));
                Assert.Equal(new[] { 0f, 100f }, feeds.Select(p => p.Y));
                Assert.DoesNotContain("X200", gcode);
            });
        }

        [Fact]
        public void ExcellonFileOpensIntoHolesAndGivesDrillPeckAndBoreGcode()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("drill");
                string drl = Path.Combine(dir, "board.drl"), header = Path.Combine(dir, "header.rcp");
                // A metric file with three tools: T01 of 1.0 mm has two holes, T02 of 2.5 mm one,
                // and T03 of 3.0 mm none. The coordinates are read in hundredths of a millimetre,
                // so X5000Y5000 is the hole at (50, 50).
                File.WriteAllText(drl, "M48\nMETRIC\nT01C1.0\nT02F200S55C2.5\nT03C3.0\n%\nT01\nX1000Y2000\nX3000Y2000\nT02\nX5000Y5000\nM30\n");
                File.WriteAllText(header, "G21 ;header recipe\n");
                composer.openDRLandAdd2Treeview(drl);
                var node = composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Last();
                var drill = Assert.IsType<DrillActionObject>(node.ACTIONOBJECT);
                // A tool with no holes gets none when the holes are sorted.
                Assert.Equal(new[] { 1f, 2.5f, 3f }, drill.toolList.Select(t => t.diameter));
                Assert.Equal(new[] { 2, 1, 0 }, drill.toolList.Select(t => t.drillCenters.Count));
                Assert.Contains(new System.Drawing.PointF(50, 50), drill.toolList[1].drillCenters);
                drill.PRERECIPEFORGCODE = header;

                var cycles = new Dictionary<DrillMode, string>
                {
                    { DrillMode.G81, "G1 Z" }, { DrillMode.G83, "G83 Z" }, { DrillMode.G13, "G13 D" },
                };
                foreach (var cycle in cycles)
                {
                    drill.DrillMode = cycle.Key;
                    // The G-code is regenerated for each mode through the composer, as the menu
                    // would do it.
                    composer.ProcessActionObjectTreeNode(node);
                    string gcode = drill.GcodeEditor.Text;
                    // The output opens with a comment line, before the header recipe.
                    Assert.StartsWith(";", gcode);
                    Assert.Contains("G21 ;header recipe", gcode);
                    Assert.Contains(cycle.Value, gcode);
                    Assert.Contains("X50 Y50", gcode);
                    // For G81 and G13 the cycle text appears once for each of the three holes; for
                    // G83 it is expected twice.
                    Assert.Equal(cycle.Key == DrillMode.G81 ? 3 : cycle.Key == DrillMode.G83 ? 2 : 3, Regex.Matches(gcode, Regex.Escape(cycle.Value)).Count);
                }

                // A right click on the drill-centre list with no hole chosen, answered Yes, takes
                // no hole.
                var centers = ModeAndHistoryTests.Field<System.Windows.Forms.ListBox>(composer, "listBoxDrillCenters");
                // The right click shows a modal message box. On each idle pass this handler sets
                // Yes on any open form of that type, which closes it.
                System.EventHandler yes = (s, e) =>
                {
                    foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.DialogResult = System.Windows.Forms.DialogResult.Yes;
                };
                System.Windows.Forms.Application.Idle += yes;
                try
                {
                    HostTests.Mouse(centers, "OnMouseDown", System.Windows.Forms.MouseButtons.Right, System.Drawing.Point.Empty);
                    HostTests.Mouse(centers, "OnMouseClick", System.Windows.Forms.MouseButtons.Right, System.Drawing.Point.Empty);
                }
                finally { System.Windows.Forms.Application.Idle -= yes; }

                // A copy pasted after the file has gone keeps the tools and holes.
                File.Delete(drl);
                // The drill node is selected again so that Copy acts on it and not on whatever the
                // click left selected.
                composer.treeViewActionObjects.SetSelectNode(node);
                Ui.Click(composer, "copyToolStripMenuItem1_Click_1");
                Ui.Click(composer, "pasteToolStripMenuItem1_Click_1");
                var copy = Assert.IsType<DrillActionObject>(ComposerTests.Objects(composer).Last().ACTIONOBJECT);
                Assert.NotSame(drill, copy);
                // The pasted copy is a new object that keeps the per-tool hole counts 2, 1 and 0,
                // even though the file is gone.
                Assert.Equal(new[] { 2, 1, 0 }, copy.toolList.Select(t => t.drillCenters.Count));
            });
        }
    }
}
