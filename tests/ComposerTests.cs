/*
 * Drives the project composer inside the main window: files open into its object tree, the tree's
 * objects become one print job, moves are undone and redone, parameter sets round-trip through a
 * file, and two STL objects are combined by union and difference. WithComposer passes each test
 * the main window's Composer. Objects reads the children of the tree's first root node, which
 * every test takes as the opened objects in opening order. Input files are written into folders
 * from HostTests.Dir before the composer opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// The composer as the main window holds it.
    /// </summary>
    public class ComposerTests
    {
        internal static void WithComposer(Action<ProjectComposer> body) => HostTests.WithMainWindow(main => body(main.Composer));

        /// <summary>
        /// Throws if the tree has no root node, or if a child is not an ActionObjectTreeNode, since
        /// Cast converts every element.
        /// </summary>
        internal static ActionObjectTreeNode[] Objects(ProjectComposer composer) =>
            composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().ToArray();

        [Fact]
        public void GcodeAndDxfOpenIntoTheTreeAndTheProjectPrintFileHoldsBoth()
        {
            WithComposer(composer =>
            {
                string dir = HostTests.Dir("project");
                string gcode = Path.Combine(dir, "part.gcode");
                File.WriteAllText(gcode, "G0 X0 Y0\nG1 X10 Y0 F600\nG1 X10 Y10\n");
                // A single 30 mm line along X from the origin, so its code can be recognised in
                // the job by X30.
                var doc = new DxfDocument();
                doc.AddEntity(new Line(new Vector2(0, 0), new Vector2(30, 0)));
                string dxf = Path.Combine(dir, "line.dxf");
                doc.Save(dxf);

                composer.openGCodeandAdd2Treeview(gcode, 0, 0, 0);
                composer.openDXFandAdd2Treeview(dxf);
                var nodes = Objects(composer);
                Assert.Equal(new[] { ActionType.Gcode, ActionType.DXFFile }, nodes.Select(n => n.ACTIONOBJECT.actionType).ToArray());
                ((DXFActionObject)nodes[1].ACTIONOBJECT).GenerateGCode();

                string job = Path.Combine(dir, "job.gcode");
                composer.CreateGcodeJobFile(job);
                string text = File.ReadAllText(job);
                Assert.Contains("G1 X10 Y10", text);
                Assert.Contains("X30", text);
                // The G-code object's last move must come before the DXF line's X30, so the job is
                // expected to follow the tree's order.
                Assert.True(text.IndexOf("G1 X10 Y10") < text.IndexOf("X30"));
                Assert.EndsWith("M30 ;End of Print Job\n\n", text);
            });
        }

        [Fact]
        public void MoveIsUndoneAndRedone()
        {
            WithComposer(composer =>
            {
                string gcode = Path.Combine(HostTests.Dir("undo"), "part.gcode");
                File.WriteAllText(gcode, "G1 X10 Y10 F600\n");
                composer.openGCodeandAdd2Treeview(gcode, 0, 0, 0);
                var node = Objects(composer)[0];
                // The node is selected first. The history pushes are expected to record the
                // selected object's position, once at xOffset 0 and once at 25, so undo returns to
                // 0 and redo to 25.
                composer.treeViewActionObjects.SelectedNode = node;
                composer.PushActionObjectMoveHistory();
                node.ACTIONOBJECT.xOffset = 25;
                composer.PushActionObjectMoveHistory();

                composer.undoAction();
                Assert.Equal(0, node.ACTIONOBJECT.xOffset);
                composer.redoAction();
                Assert.Equal(25, node.ACTIONOBJECT.xOffset);
            });
        }

        [Fact]
        public void ParameterSetIsSavedAndLoadedBack()
        {
            WithComposer(composer =>
            {
                // A range wider than 2 keeps both Minimum + 1.5 and Minimum + 2 valid, so the
                // later change is a different, allowed value.
                var nud = composer.ParameterNuds.First(n => n != null && n.Maximum > n.Minimum + 2);
                var box = composer.ParameterCheckBoxes.First(c => c != null);
                // The first such box is the Z up clearance, whose fraction is kept.
                decimal saved = nud.Minimum + 1.5m;
                nud.Value = saved;
                box.Checked = true;
                string file = "composer-test.txt";
                composer.SaveParameters(Path.Combine(Utils.Constants.PRINT_PATH_PARAMETERS, file));

                // Both controls are moved away from the saved state, so the asserts can pass only
                // if loading restores them.
                nud.Value = nud.Minimum + 2;
                box.Checked = false;
                // The file was saved under a full path in PRINT_PATH_PARAMETERS but is loaded by
                // bare name, so LoadParameters is expected to resolve names in that folder.
                composer.LoadParameters(file);
                Assert.Equal(saved, nud.Value);
                Assert.True(box.Checked);
            });
        }

        [Fact]
        public void UnionAndDifferenceOfTwoStlObjects()
        {
            WithComposer(composer =>
            {
                string dir = HostTests.Dir("boolean");
                string a = Path.Combine(dir, "a.stl"), b = Path.Combine(dir, "b.stl");
                HostTests.Cube(a, 0, 0);
                // The second cube holds a degenerate facet too, which the booleans leave out.
                File.WriteAllText(b, File.ReadAllText(HostTests.Cube(b, 0, 0)).Replace("endsolid", "facet normal 0 0 0\nouter loop\nvertex 0 0 0\nvertex 0 0 0\nvertex 0 0 0\nendloop\nendfacet\nendsolid"));
                composer.openSTLandAdd2Treeview(a);
                composer.openSTLandAdd2Treeview(b);
                var first = (STLActionObject)Objects(composer)[0].ACTIONOBJECT;
                var second = (STLActionObject)Objects(composer)[1].ACTIONOBJECT;
                // Only X differs: the second cube sits 10 to the right of the first.
                second.xOffset = first.xOffset + 10;
                second.yOffset = first.yOffset;
                second.zOffset = first.zOffset;

                var menu = composer.treeViewActionObjects.ContextMenuStrip.Items;
                menu["unionToolStripMenuItem"].PerformClick();
                var union = (STLActionObject)Objects(composer).Last().ACTIONOBJECT;
                // The expected name keeps its trailing space.
                Assert.Equal("Result UNION ", union.TEXT);
                float Width(STLActionObject s) =>
                    s.stlTriangleList.SelectMany(t => new[] { t.p1.X, t.p2.X, t.p3.X }).Max()
                    - s.stlTriangleList.SelectMany(t => new[] { t.p1.X, t.p2.X, t.p3.X }).Min();
                // The expected widths imply cubes 20 wide. Shifted by 10, they overlap from 10 to
                // 20, so the union spans 0 to 30 and first minus second leaves 0 to 10. Each
                // result is appended as the last tree node.
                Assert.Equal(30, Width(union), 2);

                // The union is suppressed before subtracting; the expected width of 10 is the
                // first cube minus the second alone.
                union.SUPPRESSED = true;
                menu["subtractToolStripMenuItem"].PerformClick();
                var difference = (STLActionObject)Objects(composer).Last().ACTIONOBJECT;
                Assert.Equal("Result Difference", difference.TEXT);
                Assert.Equal(10, Width(difference), 2);
            });
        }
    }
}
