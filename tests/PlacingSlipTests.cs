using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Placing, moving and setting up objects: a pasted copy's place, a node dropped within the
    /// tree, Select All and Autoposition, an element of a scaled drawing, the cutter diameter menu
    /// and a pick-and-place export in a folder with '&amp;' in its name.
    /// </summary>
    public class PlacingSlipTests
    {
        [Fact]
        public void PasteSetsTheCopyBesideThePartOnItsRoomiestSide()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("paste");
                ActionObject PasteOf(string name, float x0, float y0, float x1, float y1)
                {
                    var doc = new DxfDocument();
                    doc.AddEntity(new LwPolyline(new[] { new LwPolylineVertex(x0, y0, 0), new LwPolylineVertex(x1, y0, 0),
                        new LwPolylineVertex(x1, y1, 0), new LwPolylineVertex(x0, y1, 0) }) { IsClosed = true });
                    string file = Path.Combine(dir, name + ".dxf");
                    doc.Save(file);
                    composer.openDXFandAdd2Treeview(file);
                    Ui.Click(composer, "copyToolStripMenuItem1_Click_1");
                    Ui.Click(composer, "pasteToolStripMenuItem1_Click_1");
                    return ComposerTests.Objects(composer).Last().ACTIONOBJECT;
                }
                // 30 mm from the left and 40 from the front and the back: the right has the room.
                ActionObject copy = PasteOf("tall", 30, 40, 80, composer.bedDepth - 40);
                Assert.Equal((60f, 0f), (copy.xOffset, copy.yOffset));
                // A 50 mm square at the front: the copy goes one length and the gap back.
                copy = PasteOf("flat", composer.bedWidth / 2 - 25, 10, composer.bedWidth / 2 + 25, 60);
                Assert.Equal((0f, 60f), (copy.xOffset, copy.yOffset));
            });
        }

        [Fact]
        public void ANodeDroppedOnTheTopOfARowLandsJustBeforeIt()
        {
            ComposerTests.WithComposer(composer =>
            {
                foreach (string name in new[] { "a", "b", "c" })
                    EditorJobTests.Open(composer, name, "G1 X10 Y10 F600\n");
                var tree = composer.treeViewActionObjects;
                var nodes = ComposerTests.Objects(composer);
                void Drop(TreeNode dragged, TreeNode onto, int down = 2)
                {
                    HostTests.Mouse(tree, "OnMouseDown", MouseButtons.Left, new System.Drawing.Point(dragged.Bounds.X + 2, dragged.Bounds.Y + 2));
                    System.Drawing.Point top = tree.PointToScreen(new System.Drawing.Point(onto.Bounds.X + 2, onto.Bounds.Y + down));
                    typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(tree, new object[] { new DragEventArgs(new DataObject(), 0, top.X, top.Y, DragDropEffects.All, DragDropEffects.Copy) });
                }
                // Onto b, which has fewer children than its index, and onto a.
                Drop(nodes[2], nodes[1]);
                Assert.Equal(new[] { nodes[0], nodes[2], nodes[1] }, ComposerTests.Objects(composer));
                Drop(nodes[1], nodes[0]);
                Assert.Equal(new[] { nodes[1], nodes[0], nodes[2] }, ComposerTests.Objects(composer));
                // Lower on a row, c goes in as a's child; a dropped onto c, its own child, stays.
                Drop(nodes[2], nodes[0], 40);
                nodes[0].Expand();
                Drop(nodes[0], nodes[2], 40);
                Assert.Equal(new[] { nodes[1], nodes[0] }, ComposerTests.Objects(composer));
                Assert.Same(nodes[0], nodes[2].Parent);
            });
        }

        [Fact]
        public void SelectAllTakesEveryPartAndAutopositionSetsAPartsCornerOnItsPackedSpot()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("autoposition");
                composer.openSTLandAdd2Treeview(HostTests.Cube(Path.Combine(dir, "cube.stl"), 100, 100));
                EditorJobTests.Open(composer, "selectall", "G1 X10 Y10 F600\n");
                // Select All takes the project and every part in it.
                Ui.Click(composer, "selectAllTloolStripMenuItem_Click");
                Assert.Equal(ComposerTests.Objects(composer).Select(n => n.ACTIONOBJECT), composer.GetSelectedActionObjectList().Skip(1));

                // The 20 mm cube packs as 26 mm with its 3 mm margins, in the middle of the bed,
                // and the layout shifts by 25 in X and 30 in Y.
                composer.Autoposition();
                var cube = ComposerTests.Objects(composer)[0].ACTIONOBJECT;
                Assert.Equal((composer.bedWidth - 26) / 2 + 3 + 25, cube.xOffset + cube.XMin);
                Assert.Equal((composer.bedDepth - 26) / 2 + 3 + 30, cube.yOffset + cube.YMin);
            });
        }

        [Fact]
        public void AnElementOfAScaledDrawingIsRebuiltAboutTheDrawingsCentre()
        {
            ComposerTests.WithComposer(composer =>
            {
                var doc = new DxfDocument();
                doc.AddEntity(new Line(new Vector2(100, 0), new Vector2(110, 0)));
                string dxf = Path.Combine(HostTests.Dir("elementscale"), "line.dxf");
                doc.Save(dxf);
                composer.openDXFandAdd2Treeview(dxf);
                ActionObject drawing = ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                drawing.scaleX = 0.8f;
                // The element tree, on the Properties tab, is filled on the drawing's timer; the
                // line is its innermost node.
                Ui.Click(composer, "propertiesToolStripMenuItem_Click");
                HostTests.PumpUntil(() => drawing.treeViewElements.Nodes.Count > 0);
                TreeNode line = drawing.treeViewElements.Nodes[0];
                while (line.Nodes.Count > 0) line = line.Nodes[0];
                drawing.treeViewElements.SelectedNode = line;
                CheckBox preview = ModeAndHistoryTests.Field<CheckBox>(composer, "CBOffsetPreview");
                preview.Checked = !preview.Checked;
                var xs = drawing.SelectedSubElement.Moves3D.SelectMany(m => new[] { m.start.X, m.end.X }).ToList();
                Assert.Equal(101, xs.Min(), 3);
                Assert.Equal(109, xs.Max(), 3);
            });
        }

        [Fact]
        public void CutterDiameterMenuGivesInchesInMillimetres()
        {
            ComposerTests.WithComposer(composer =>
            {
                NumericUpDown diameter = ModeAndHistoryTests.Field<NumericUpDown>(composer, "NudDiameter");
                ModeAndHistoryTests.Click(diameter.ContextMenuStrip, "7/16");
                Assert.Equal(11.1125m, diameter.Value);
            });
        }

        [Fact]
        public void AnEasyEdaExportInAFolderWithAnAmpersandIsConvertedBesideIt()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = Path.Combine(HostTests.Dir("pnpfolder"), "R&D"), raw = Path.Combine(dir, "board&_raw_easyeda.csv");
                Directory.CreateDirectory(dir);
                File.WriteAllText(raw, "Designator\tSide\tX\tY\t\t\t\t\tNozzle\tRotation\tFeeder\n\"R1\"\t\"T\"\t\"12.5mm\"\t\"7mm\"\t\t\t\t\t\"N1\"\t\"90\"\t\"F1\"\n");
                composer.openPickPlaceandAdd2Treeview(raw);
                string converted = Path.Combine(dir, "board.pcb_centers.csv");
                Assert.Equal(converted, ComposerTests.Objects(composer).Single().ACTIONOBJECT.FULLFILENAME);
                Assert.True(File.Exists(converted));
            });
        }
    }
}
