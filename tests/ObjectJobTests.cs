/*
 * Drives whole object jobs of the project composer through its own click handlers, dialogs and
 * panels, then checks what each job leaves in the object tree, the editors or the 3-D view. Each
 * test writes its input file (HPGL, DXF, PLY, STL, PNG or G-code) into a folder from
 * HostTests.Dir, opens it with a composer open method or a menu handler, and runs the job.
 * ComposerTests.WithComposer and HostTests.WithMainWindow supply the composer or the main window.
 * Ui.Picking answers the file dialogs a click raises with the given paths in order, and
 * Ui.DismissingMessages closes message boxes, its result being asserted empty where no message is
 * expected. Private controls are reached by reflection on their field names.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Object jobs of the composer's menus, tabs and panels, started as a user starts them.
    /// </summary>
    public class ObjectJobTests
    {
        /// <summary>
        /// Flags for reading the composer's private instance fields, such as the slicing menu items
        /// and the scaffold panel.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Returns the objects under the first root node of the tree; every child there is cast to
        /// ActionObjectTreeNode. Plots and PLY meshes open beside that node, so those tests search
        /// the roots instead.
        /// </summary>
        static ActionObject[] Objects(ProjectComposer composer) =>
            composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Select(n => n.ACTIONOBJECT).ToArray();

        [Fact]
        public void AddHpglFileOpensAPlotObject()
        {
            ComposerTests.WithComposer(composer =>
            {
                string plt = Path.Combine(HostTests.Dir("hpgl"), "square.plt");
                // HPGL draws at 40 plotter units per millimetre, so the pen-down run to 4000 units
                // ends at 100 mm, which the assertion below checks.
                File.WriteAllText(plt, "IN;SP1;PU0,0;PD4000,0,4000,4000;PU;\n");
                // The menu handler raises an open dialog, which is answered with the written file.
                Ui.Picking(() => Ui.Click(composer, "addHPGLFIleToolStripMenuItem_Click"), plt);
                // Plots open beside the project node.
                var plot = Assert.IsType<HPGLActionObject>(composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last().ACTIONOBJECT);
                // The last argument is the precision in decimal places, so 100 must match to one
                // decimal.
                Assert.Equal(100, plot.Moves3D.Max(m => m.end.X), 1);
            });
        }

        // A 20 mm square of four LINE entities, opened into the tree and selected.
        static DXFActionObject OpenSquare(ProjectComposer composer, string name)
        {
            var doc = new netDxf.DxfDocument();
            var corners = new[] { new netDxf.Vector2(0, 0), new netDxf.Vector2(20, 0), new netDxf.Vector2(20, 20), new netDxf.Vector2(0, 20) };
            // The index (i + 1) % 4 takes the fourth line from corner 3 back to corner 0, so the
            // outline is closed.
            for (int i = 0; i < 4; i++) doc.AddEntity(new netDxf.Entities.Line(corners[i], corners[(i + 1) % 4]));
            string file = Path.Combine(HostTests.Dir(name), "square.dxf");
            doc.Save(file);
            composer.openDXFandAdd2Treeview(file);
            // Single fails if the tree already held another object, so the helper needs a fresh
            // composer.
            var dxf = (DXFActionObject)Objects(composer).Single();
            // Menu jobs act on the selected node, so the square is selected before it is returned.
            composer.treeViewActionObjects.SelectedNode = dxf.treeNode;
            return dxf;
        }

        [Fact]
        public void ShowDxfDialogShowsTheOutlinesCorners()
        {
            ComposerTests.WithComposer(composer =>
            {
                OpenSquare(composer, "dxfdialog");
                Ui.Click(composer, "showDXFDialogToolStripMenuItem_Click");
                // The dialog is found among the open forms, and the using block disposes it after
                // the check.
                using (var dialog = Application.OpenForms.OfType<PolygonCuttingEarInterface.frmCuttingEars>().Single())
                {
                    // A closed outline gives a point list whose first point repeats as its last.
                    var corners = dialog.m_alSelectedPts.Cast<System.Drawing.PointF>().ToList();
                    Assert.Contains(new System.Drawing.PointF(20, 20), corners);
                    Assert.Equal(corners.First(), corners.Last());
                }
            });
        }

        [Fact]
        public void AClosedDxfOutlineIsCutOnce()
        {
            ComposerTests.WithComposer(composer =>
            {
                var dxf = OpenSquare(composer, "dxfclosed");
                // Processing the node writes the object's G-code into its editor; any message box
                // it raises is closed.
                Ui.DismissingMessages(() => composer.ProcessActionObjectTreeNode(dxf.treeNode));
                string gcode = dxf.GcodeEditor.Text;
                // One G1 X line per side of the square; a second pass over the outline would raise
                // the count above 4.
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(gcode, @"^G1 X", System.Text.RegularExpressions.RegexOptions.Multiline).Count);
            });
        }

        [Fact]
        public void ExportDrillGcodeDrillsTheHolesOfADxf()
        {
            ComposerTests.WithComposer(composer =>
            {
                var doc = new netDxf.DxfDocument();
                // A radius of 2.5 gives a 5 mm hole, reported as D=5 in the drill comment.
                doc.AddEntity(new netDxf.Entities.Circle { Center = new netDxf.Vector3(30, 40, 0), Radius = 2.5 });
                string file = Path.Combine(HostTests.Dir("dxfdrill"), "holes.dxf");
                doc.Save(file);
                composer.openDXFandAdd2Treeview(file);
                var dxf = (DXFActionObject)Objects(composer).Single();
                composer.treeViewActionObjects.SelectedNode = dxf.treeNode;
                // The tool change location shows up as the G0 X10 Y20 Z0 move asserted below.
                dxf.ToolChangeLocationX = 10;
                dxf.ToolChangeLocationY = 20;
                Assert.Empty(Ui.DismissingMessages(() => Ui.Click(composer, "toolStripMenuItemExportDrillGcode_Click")));
                Assert.Contains(";drill action Tool 0 D=5\n", composer.RTBRawText.Text);
                Assert.Contains("G0 X10 Y20 Z0\n", composer.RTBRawText.Text.Replace("\r", ""));
                // The hole centre is shifted by the object's offsets, and the plunge to ZDOWN
                // follows on the next line; carriage returns are removed so line breaks compare as
                // bare line feeds.
                Assert.Contains($"G0 X{30 + dxf.xOffset} Y{40 + dxf.yOffset}\nG1 Z{dxf.ZDOWN}", composer.RTBRawText.Text.Replace("\r", ""));
            });
        }

        [Fact]
        public void CreateAnchorDrillFileWritesTheDrillFileAndThePadsGcode()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("anchor"), drl = Path.Combine(dir, "anchor.drl"), gcode = Path.Combine(dir, "anchor.gcode");
                // Two dialogs are answered in order: first the drill file path, then the G-code
                // path.
                Ui.Picking(() => Ui.Click(composer, "button14_Click"), drl, gcode);
                // M48 opens the header of an Excellon drill file.
                Assert.StartsWith("M48", File.ReadAllText(drl).TrimStart());
                Assert.Contains("G28 X0 Y0  ; home X and Y", File.ReadAllText(gcode));
                // The job adds the drill file object first and the G-code object after it.
                Assert.Equal(new[] { ActionType.DrillFile, ActionType.Gcode }, Objects(composer).Select(o => o.actionType).ToArray());
            });
        }

        [Fact]
        public void ADroppedPlyMeshIsDrawnInTheView()
        {
            HostTests.WithMainWindow(main =>
            {
                // A 20 mm cube in the middle of the bed, where the view looks.
                float x = main.Composer.bedWidth / 2 - 10, y = main.Composer.bedDepth / 2 - 10;
                string ply = Path.Combine(HostTests.Dir("ply"), "cube.ply");
                // For vertex i, bit 0 adds 20 to x, bit 1 adds 20 to y and bit 2 sets z to 20, so
                // the eight vertices are the corners of the cube.
                File.WriteAllText(ply, "ply\nformat ascii 1.0\nelement vertex 8\nproperty float x\nproperty float y\nproperty float z\nelement face 6\nproperty list uchar int vertex_indices\nend_header\n" +
                    string.Concat(Enumerable.Range(0, 8).Select(i => $"{x + 20 * (i & 1)} {y + 20 * (i >> 1 & 1)} {20 * (i >> 2)}\n")) +
                    "4 0 2 3 1\n4 4 5 7 6\n4 0 1 5 4\n4 2 6 7 3\n4 0 4 6 2\n4 1 3 7 5\n");
                main.Composer.OpenandSaveRecent(ply, true);
                var mesh = Assert.IsType<PLYActionObject>(main.Composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last().ACTIONOBJECT);
                // Six quad faces split into two triangles each give 12 triangles of 3 indices, 36
                // in all.
                Assert.Equal(36, mesh.plyMesh.Indices.Count);
                main.View.Refresh();
                // The corner pixel shows the background; a drawn cube makes the centre pixel
                // differ from it.
                using (var shot = main.View.GrabScreenshot())
                    Assert.NotEqual(shot.GetPixel(2, 2).ToArgb(), shot.GetPixel(main.View.Width / 2, main.View.Height / 2).ToArgb());
            });
        }

        [Fact]
        public void SliceWithPrusaSlicerAndWithSlic3rOpenTheSlicersGcode()
        {
            HostTests.WithMainWindow(main =>
            {
                string dir = HostTests.Dir("slicemenu");
                main.Composer.WorkingDirectory = dir;
                main.Composer.openSTLandAdd2Treeview(HostTests.Cube(Path.Combine(dir, "cube.stl"), 140, 60));
                var cube = Objects(main.Composer).Single();
                // The model carries the recipe names the slicer run uses.
                cube.RECIPEPRINT = cube.RECIPEPRINTER = "Default";
                cube.RECIPEHEAD1 = "PLA";
                foreach (string item in new[] { "toolStripMenuItem49", "toolStripMenuItem47" })
                {
                    int before = Objects(main.Composer).Length;
                    ((ToolStripMenuItem)typeof(ProjectComposer).GetField(item, Private).GetValue(main.Composer)).PerformClick();
                    // The sliced G-code arrives later, so events are pumped until the object count
                    // grows past the count taken before the click.
                    HostTests.PumpUntil(() => Objects(main.Composer).Length > before);
                    Assert.IsType<GcodeActionObject>(Objects(main.Composer).Last());
                    // The model that gave the recipe is still shown and sliced again.
                    Assert.False(cube.SUPPRESSED);
                }
            });
        }

        [Fact]
        public void ApplyCannyEdgesRedrawsTheEngravingPaneAsEdges()
        {
            ComposerTests.WithComposer(composer =>
            {
                // A 300 by 100 image, black in its left 150 columns and white in the rest.
                string png = ModelTests.WriteImage(Path.Combine(HostTests.Dir("canny"), "label.png"), (x, y) => x < 150 ? System.Drawing.Color.Black : System.Drawing.Color.White, 300, 100);
                composer.openBitMapandAdd2Treeview(png);
                Func<string> pane = () =>
                {
                    var image = (System.Drawing.Bitmap)composer.BitMapRenderBox.Image;
                    // Reads the middle row of the rendered pane as a string of bits, 1 for a
                    // bright pixel and 0 for a dark one.
                    return string.Concat(Enumerable.Range(0, image.Width).Select(x => image.GetPixel(x, image.Height / 2).R > 127 ? "1" : "0"));
                };
                string plain = pane();
                // The plain image has a black-to-white step at column 150, seen as "01".
                Assert.Contains("01", plain);
                // Ticking the box alone redraws the pane, with no other call.
                composer.CBApplyCannyToImage.Checked = true;
                Assert.NotEqual(plain, pane());
            });
        }

        [Fact]
        public void AScaffoldOnAGcodeOutlineWithASkirtIsHomedWithG28()
        {
            ComposerTests.WithComposer(composer =>
            {
                string gcode = Path.Combine(HostTests.Dir("scaffold"), "outline.gcode");
                // A 10 mm square outline at a 0.2 mm layer, each side extruding.
                File.WriteAllText(gcode, "G1 Z0.2\nG1 X0 Y0 E1\nG1 X10 Y0 E1\nG1 X10 Y10 E1\nG1 X0 Y10 E1\nG1 X0 Y0 E1\n");
                composer.openGCodeandAdd2Treeview(gcode, 0, 0, 0);
                composer.treeViewActionObjects.SelectedNode = Objects(composer).Single().treeNode;
                var panel = (Panel.BioScaffoldPanel)typeof(ProjectComposer).GetField("panelBioScaffold", Private).GetValue(composer);
                // Searches the panel's controls recursively and needs exactly one control of that
                // name.
                Control Find(string name) => panel.Controls.Find(name, true).Single();
                ((ComboBox)Find("cmbScaffoldShapeType")).SelectedIndex = (int)Panel.SCAFFOLDSHAPETYPE.GCODE;
                ((NumericUpDown)Find("NUDScaffoldSkirtTimes")).Value = 2;
                ((CheckBox)Find("cbScaffoldAddG28Code")).Checked = true;
                // The scaffold is built through the panel's own click handler, and no message box
                // may appear.
                Assert.Empty(Ui.DismissingMessages(() => Ui.Click(panel, "buttonAutoCreateScaffoldGCode_Click")));
                var scaffold = Assert.IsType<GcodeActionObject>(Objects(composer).Last());
                // The leading line feed makes the G28 line start a line of its own.
                Assert.Contains("\nG28 X0 Y0; home x and y", scaffold.GcodeEditor.Text.Replace("\r", ""));
                Assert.Contains("G1 X", scaffold.GcodeEditor.Text);
            });
        }
    }
}
