/*
 * Reproduces slips found in use on imported objects and the 3-D view, each by taking the steps a
 * user takes and then checking pixels, tree selection, object properties or generated G-code.
 * OnScreen maps a bed point to view pixels with the view's private camera matrices, so screenshots
 * can be sampled where a shape is drawn and mouse events sent to where it lies. SelectElement
 * waits for an element's tree node and opens the Properties tab before selecting it, and the Text
 * panel helpers find its controls by name and fire its Create button. Helpers from ComposerTests,
 * HostTests, EditorJobTests and ModeAndHistoryTests open objects, pump events and read private
 * fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Xunit;
using Point = System.Drawing.Point;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips seen by use in imported objects and the 3-D view: the colours and rubber-band
    /// selection of drawings, serial text, text in a reopened project, a drill group's G-code
    /// object, PRN plots, SVG groups and a G-code file changed on disk.
    /// </summary>
    public class ObjectSlipTests
    {
        // Where a point on the bed shows in the view, by the view's own camera.
        static Point OnScreen(View3D view, float x, float y)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // OpenTK multiplies row vectors, so the view matrix is applied first and the
            // projection after it.
            OpenTK.Matrix4 m = (OpenTK.Matrix4)typeof(View3D).GetField("view", Private).GetValue(view) * (OpenTK.Matrix4)typeof(View3D).GetField("projection", Private).GetValue(view);
            // The point lies on the bed plane, z = 0, with w = 1.
            OpenTK.Vector4 c = OpenTK.Vector4.Transform(new OpenTK.Vector4(x, y, 0, 1), m);
            // Dividing by W gives device coordinates from -1 to 1, which are shifted and scaled to
            // pixels; y is flipped because screen rows grow downward. For example, device (0, 0)
            // lands at the centre of the view.
            return new Point((int)((c.X / c.W + 1) / 2 * view.Width), (int)((1 - c.Y / c.W) / 2 * view.Height));
        }

        // Selects an element in its object's element tree, which is filled on the object's next
        // timer tick and shown on the Properties tab.
        static void SelectElement(ProjectComposer composer, ActionObject drawing, ZalnotraElement element)
        {
            // Until the object's timer fills the element tree the node is null and could not be
            // selected.
            HostTests.PumpUntil(() => element.TreeNode != null);
            Ui.Click(composer, "propertiesToolStripMenuItem_Click");
            // Lets the tab switch be handled before the selection is made.
            Application.DoEvents();
            drawing.treeViewElements.SelectedNode = element.TreeNode;
        }

        /// <summary>
        /// Finds a Text panel control by name, searching nested controls and needing exactly one
        /// match.
        /// </summary>
        static Control TextPanel(ProjectComposer composer, string name) =>
            ModeAndHistoryTests.Field<Control>(composer, "panelText").Controls.Find(name, true).Single();

        // The Text panel's Create button lies on a tab page not shown, where PerformClick does nothing.
        static void CreateText(ProjectComposer composer) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(TextPanel(composer, "btnCreate"), new object[] { EventArgs.Empty });

        [Fact]
        public void ASelectedElementAloneIsGreenAndARubberBandOverOnePadSelectsTheBoard()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string dir = HostTests.Dir("shapeslip"), dxf = Path.Combine(dir, "lines.dxf"), gerber = Path.Combine(dir, "pads.gtl");
                var doc = new DxfDocument();
                // Two 30 mm lines at y = 5 with a gap from x = 30 to x = 50.
                doc.AddEntity(new Line(new Vector2(0, 5), new Vector2(30, 5)));
                doc.AddEntity(new Line(new Vector2(50, 5), new Vector2(80, 5)));
                doc.Save(dxf);
                composer.openDXFandAdd2Treeview(dxf);
                var drawing = (DXFActionObject)ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                // The drawing spans x 0 to 80, so an offset of half the bed width minus 40 centres
                // it across the bed.
                drawing.xOffset = composer.bedWidth / 2 - 40;
                drawing.yOffset = composer.bedDepth / 2;
                // Selects the left line, the one starting before x = 40.
                SelectElement(composer, drawing, drawing.SortedShapesList.First(s => s.StartPoint.X < 40));
                main.View.Refresh();
                bool Near(float x, float y, Func<Color, bool> match)
                {
                    Point p = OnScreen(main.View, drawing.xOffset + x, drawing.yOffset + y);
                    using (Bitmap shot = main.View.GrabScreenshot())
                        return Enumerable.Range(-3, 7).SelectMany(dx => Enumerable.Range(-3, 7).Select(dy => shot.GetPixel(p.X + dx, p.Y + dy))).Any(match);
                }
                // The midpoint of the selected line must be clearly green: its green channel
                // exceeds red and blue by more than 60.
                Assert.True(Near(15, 5, c => c.G > c.R + 60 && c.G > c.B + 60));
                // The other element keeps the selected object's orange, lit to a yellow.
                Assert.True(Near(65, 5, c => c.R > 200 && c.B < 100));

                // Two pads 40 mm apart; the band is dragged over the first one only.
                composer.DeleteAllObjects();
                // With format 2.4 in millimetres, X400000 is 40 mm; aperture 11 is a 2 mm square
                // and each D03 flashes one pad.
                File.WriteAllText(gerber, "%FSLAX24Y24*%\n%MOMM*%\n%ADD11R,2.0X2.0*%\nD11*\nX0Y0D03*\nX400000Y0D03*\nM02*\n");
                composer.openGBRandAdd2Treeview(gerber);
                var board = ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                // The first pad sits at x0, half the bed width minus 20, so the second lies at x0
                // + 40.
                float x0 = board.xOffset = composer.bedWidth / 2 - 20, y0 = board.yOffset = composer.bedDepth / 2;
                main.View.Refresh();
                // The band spans 12 mm around the first pad only, far from the second pad 40 mm
                // away.
                HostTests.Mouse(main.View, "OnMouseDown", MouseButtons.Left, OnScreen(main.View, x0 - 6, y0 - 6));
                HostTests.Mouse(main.View, "OnMouseMove", MouseButtons.Left, OnScreen(main.View, x0 + 6, y0 + 6));
                HostTests.Mouse(main.View, "OnMouseUp", MouseButtons.Left, OnScreen(main.View, x0 + 6, y0 + 6));
                // A band over one pad selects the whole board and its tree node.
                Assert.True(board.ISSELECTED);
                Assert.Same(board.treeNode, composer.treeViewActionObjects.SelectedNode);
            });
        }

        [Fact]
        public void SerialTextKeepsItsFirstNumberInTheBaseCellAfterAPanelEdit()
        {
            ComposerTests.WithComposer(composer =>
            {
                TextPanel(composer, "txtPhrase").Text = "N";
                // The font is written in the converter's string form, as the text box holds it.
                TextPanel(composer, "txtboxFont").Text = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(new Font(FontFamily.GenericSansSerif, 20));
                ((RadioButton)TextPanel(composer, "rdSerial")).Checked = true;
                ((NumericUpDown)TextPanel(composer, "NUDSerialNumber")).Value = 100;
                CreateText(composer);
                var text = Assert.IsType<FontActionObject>(ComposerTests.Objects(composer).Single().ACTIONOBJECT);
                // Repeat 3 by 2, 30 mm apart: cells 100 to 105.
                composer.NUDXRepeatOffset.Value = 30;
                composer.NUDRepeatNumberX.Value = 3;
                composer.NUDRepeatNumberY.Value = 2;
                // A 3 by 2 repeat has 6 cells, the base cell and 5 repeats.
                Assert.Equal(5, text.RepeatMoves3D.Count);
                // The base cell's end points are kept to compare after the panel edit.
                var baseCell = text.Moves3D.Select(m => m.end.ToPointF()).ToList();
                // An edit on the Text panel, with its Preview on, builds the base cell again.
                ((CheckBox)TextPanel(composer, "CBPreview")).Checked = true;
                ((NumericUpDown)TextPanel(composer, "NUDLineSpace")).Value = 0.5m;
                // The new line space shows the panel edit reached the object.
                Assert.Equal(0.5f, text.LINESPACE);
                // The base cell's points must be unchanged, so it still holds its first number,
                // 100.
                Assert.Equal(baseCell, text.Moves3D.Select(m => m.end.ToPointF()));
            });
        }

        [Fact]
        public void AReopenedProjectsTextHasTheFontAndProfileOfItsFile()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                // Kept to compare with the reopened object's font string.
                string font = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(new Font(FontFamily.GenericSerif, 30));
                TextPanel(composer, "txtPhrase").Text = "Kept";
                TextPanel(composer, "txtboxFont").Text = font;
                ((ComboBox)TextPanel(composer, "CBType")).SelectedIndex = 2;
                CreateText(composer);
                string file = Path.Combine(HostTests.Dir("textproject"), "text.hyproj");
                var menu = (ToolStripMenuItem)main.MainMenuStrip.Items["Project"];
                // The project is saved and then opened from the same file through the Project
                // menu.
                Ui.Picking(() => menu.DropDownItems["SaveProject"].PerformClick(), file);
                Ui.Picking(() => menu.DropDownItems["OpenProject"].PerformClick(), file);

                Assert.Equal(2, ComposerTests.Objects(composer).Length);
                // The last object in the tree is checked as the reopened text.
                var reopened = Assert.IsType<FontActionObject>(ComposerTests.Objects(composer).Last().ACTIONOBJECT);
                Assert.Equal(font, reopened.FontString);
                // Type index 2 set on the panel is expected back as Outset.
                Assert.Equal(ProfileOptionType.Outset, reopened.ProfileOptionType);
            });
        }

        [Fact]
        public void AHoleOfAScaledDxfGoesWhereTheObjectsGcodePutsIt()
        {
            ComposerTests.WithComposer(composer =>
            {
                var doc = new DxfDocument();
                // A closed 40 mm square with a 1 mm radius hole at (30, 20).
                doc.AddEntity(new LwPolyline(new[] { new LwPolylineVertex(0, 0, 0), new LwPolylineVertex(40, 0, 0), new LwPolylineVertex(40, 40, 0), new LwPolylineVertex(0, 40, 0) }) { IsClosed = true });
                doc.AddEntity(new Circle { Center = new Vector3(30, 20, 0), Radius = 1 });
                string dxf = Path.Combine(HostTests.Dir("drillslip"), "plate.dxf");
                doc.Save(dxf);
                composer.openDXFandAdd2Treeview(dxf);
                var node = ComposerTests.Objects(composer).Single();
                var plate = (DXFActionObject)node.ACTIONOBJECT;
                plate.scaleX = plate.scaleY = 2;
                Ui.DismissingMessages(() => composer.ProcessActionObjectTreeNode(node));
                // Captures the "X… Y…" pair of the rapid move that ends in the hole-centre
                // comment.
                string Hole(string gcode) => Regex.Match(gcode, @"G0 (X\S+ Y\S+)\t\t;go to center of hole").Groups[1].Value;
                // 10 mm right of the centre (20, 20), twice as far at scale 2.
                string own = Hole(plate.GcodeEditor.Text);
                Assert.Equal("X40.00 Y20.00", own);

                // The drill group's only child, the hole, is selected in the element tree.
                SelectElement(composer, plate, plate.DrillGroup.ChildObjects.Single());
                // Exports the selected element as a new G-code object.
                Ui.Click(composer, "TSMISubnodeToGcodeActionObject_Click");
                var exported = Assert.IsType<GcodeActionObject>(ComposerTests.Objects(composer).Last().ACTIONOBJECT);
                // The exported hole must use the same scaled coordinates as the object's own
                // G-code.
                Assert.Equal(own, Hole(exported.GcodeEditor.Text));
            });
        }

        [Fact]
        public void APrnPlotWithAFractionalPenDownCoordinateOpens()
        {
            ComposerTests.WithComposer(composer =>
            {
                string prn = Path.Combine(HostTests.Dir("prnslip"), "plot.prn");
                // The last lines end in a bare line feed and in nothing.
                File.WriteAllText(prn, "IN;\r\nPU0,0;\r\nPD4000.5,2000;\r\nPU0,2000;\nPD0,4000;");
                composer.openPlotandAdd2Treeview(prn);
                var plot = Assert.IsType<HPGLActionObject>(composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last().ACTIONOBJECT);
                // Each PD command draws one move, so two moves.
                Assert.Equal(2, plot.Moves3D.Count);
                // At 40 units per millimetre, 4000.5 units are 100.0125 mm and 2000 units are 50
                // mm.
                Assert.Equal(100.0125f, plot.Moves3D[0].end.X, 4);
                Assert.Equal(50f, plot.Moves3D[0].end.Y, 4);
                // The second move starts where PU0,2000 left the pen, at y = 50 mm, and PD0,4000
                // ends it at 100 mm.
                Assert.Equal(50f, plot.Moves3D[1].start.Y, 4);
                Assert.Equal(100f, plot.Moves3D[1].end.Y, 4);
            });
        }

        [Fact]
        public void FillTickedOnAnSvgGroupFillsItsShapes()
        {
            ComposerTests.WithComposer(composer =>
            {
                string svg = Path.Combine(HostTests.Dir("groupfill"), "group.svg");
                File.WriteAllText(svg, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\"><g><rect x=\"10\" y=\"10\" width=\"30\" height=\"20\"/></g></svg>");
                composer.openSVGandAdd2Treeview(svg);
                var drawing = (SvgActionObject)ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                // The group is the drawing's only top-level shape, and the rectangle its only
                // child.
                var group = Assert.IsType<ZalnotraGroupElement>(drawing.ShapesList.Single());
                var rect = group.ChildObjects.Single();
                SelectElement(composer, drawing, group);
                // A 1 mm inset with preview on is set before fill is ticked.
                ModeAndHistoryTests.Field<NumericUpDown>(composer, "NUDOffsetSpace").Value = 1;
                composer.CBOffsetPreview.Checked = true;
                ModeAndHistoryTests.Field<RadioButton>(composer, "RDProfileInset").Checked = true;
                // Without fill the rectangle gets a single inset pass.
                Assert.Single(rect.OffsetMoves3D);
                // Fill adds inset passes until the rectangle is filled.
                composer.CBOffsetFill.Checked = true;
                Assert.True(rect.OffsetMoves3D.Count > 1);
            });
        }

        [Fact]
        public void AGcodeFileChangedOnDiskIsReloaded()
        {
            ComposerTests.WithComposer(composer =>
            {
                // Opens a G-code file holding one move to (10, 10).
                EditorJobTests.Open(composer, "gcodereload", "G1 X10 Y10 F600\n");
                var gcode = ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                string file = gcode.FULLFILENAME;
                // The print time is worked out from the file first.
                HostTests.PumpUntil(() => !gcode.IsCalculatingTime);
                File.WriteAllText(file, "G1 X30 Y30 F600\n");
                // Setting the write time 2 seconds ahead makes the change visible even where the
                // second write falls in the same timestamp tick as the first.
                File.SetLastWriteTime(file, DateTime.Now.AddSeconds(2));
                // The old move from the origin is 10√2, about 14.14, so a length above 40 shows
                // the preview was rebuilt from the new text.
                HostTests.PumpUntil(() => gcode.GcodeEditor.Text.Contains("X30") && gcode.totalRapidMoveLength > 40);
                Assert.Contains("G1 X30 Y30", gcode.GcodeEditor.Text);
                // The preview is built again from the new text: its move is 30 * sqrt 2 long.
                Assert.Equal(42.43, gcode.totalRapidMoveLength, 2);
            });
        }
    }
}
