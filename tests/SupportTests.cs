/*
 * Tests support classes apart from the composer window: the undo history's positions and
 * truncation, the rectangle packer, the slicer on a generated cube, and settings persistence. Each
 * test builds its input in code. The cube is written as ASCII STL from vertex bit patterns,
 * sliced, and exported to a G-code file that is read back line by line. The settings test restores
 * the stored value in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HyrelSilcer;
using Xunit;

namespace Repetrel.Tests
{
    public class SupportTests
    {
        /// <summary>
        /// Builds one history entry that logs the node. Every entry gets the same values, since the
        /// test tells entries apart by identity only.
        /// </summary>
        static UndoRedoAction Entry(ActionObjectTreeNode node)
        {
            var action = new UndoRedoAction();
            action.objectLogs.Add(new ObjectLog { node = node, values = "0,0,0,0,0,0,1,1,1" });
            return action;
        }

        [Fact]
        public void UndoStepsBackAPairAndAPushAfterItDropsTheRedo()
        {
            Ui.Run(() =>
            {
                var history = new ActionObjectHistory();
                var node = new ActionObjectTreeNode("part");
                UndoRedoAction before = Entry(node), after = Entry(node), next = Entry(node);
                history.push(before);
                history.push(after);

                // Undo as the composer does it: the entry before CurrentPos is restored, CurrentPos goes back two.
                Assert.Same(before, history.GetAction(history.CurrentPos - 1));
                // GetAction(0) returned before, so two pushes leave CurrentPos at 1. Going back
                // two makes it −1, where GetAction(−2) is null and GetAction(1) is still after.
                history.CurrentPos -= 2;
                Assert.Null(history.GetAction(history.CurrentPos - 1));
                Assert.Same(after, history.GetAction(history.CurrentPos + 2));

                // Pushing after the step back drops every later entry, leaving only next, at index
                // 0.
                history.push(next);
                Assert.Equal(1, history.Size);
                Assert.Equal(0, history.CurrentPos);
                Assert.Same(next, history.GetAction(0));
                // Removing the node clears its logs from the entry that held it.
                history.Remove(node);
                Assert.Empty(next.objectLogs);
            });
        }

        [Fact]
        public void PackerPlacesPartsApartInsideTheBedAndRefusesOneTooMany()
        {
            Ui.Run(() =>
            {
                // The packer starts at 1 by 1, and each add may grow it up to 100 by 80.
                var packer = new RectPacker(1, 1);
                int[][] sizes = { new[] { 40, 30 }, new[] { 25, 25 }, new[] { 30, 50 }, new[] { 20, 10 }, new[] { 35, 20 }, new[] { 15, 45 } };
                foreach (int[] s in sizes)
                    Assert.True(packer.addAtEmptySpotAutoGrow(new PackerRect(0, 0, s[0], s[1], s), 100, 80));
                // The six parts cover 1200 + 625 + 1500 + 200 + 700 + 675 = 4900 of the 8000 bed.
                // A 90 by 70 part needs 6300 more, so it must be refused.
                Assert.False(packer.addAtEmptySpotAutoGrow(new PackerRect(0, 0, 90, 70, null), 100, 80));

                Assert.Equal(sizes.Length, packer.vRects.Count);
                Assert.InRange(packer.w, 1, 100);
                Assert.InRange(packer.h, 1, 80);
                // Every rectangle must lie inside the packer's grown size and overlap no other.
                foreach (PackerRect r in packer.vRects)
                {
                    Assert.True(r.x >= 0 && r.y >= 0 && r.x + r.w <= packer.w && r.y + r.h <= packer.h);
                    Assert.DoesNotContain(packer.vRects, o => o != r && o.intersects(r));
                }
            });
        }

        [Fact]
        public void CubeSlicesIntoLayersWithSquarePerimetersInsetIntoIt()
        {
            Ui.Run(() =>
            {
                // A 10 mm cube, each face two triangles wound counter-clockwise from outside.
                int[][] faces = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
                var stl = new StringBuilder("solid cube\n");
                foreach (int[] f in faces)
                    foreach (int[] t in new[] { new[] { f[0], f[1], f[2] }, new[] { f[0], f[2], f[3] } })
                    {
                        stl.Append("facet normal 0 0 0\nouter loop\n");
                        // The index bits give the corner: bit 0 is X, bit 1 Y and bit 2 Z, each 0
                        // or 10, so index 5 is (10,0,10).
                        foreach (int c in t) stl.Append($"vertex {(c & 1) * 10} {(c >> 1 & 1) * 10} {(c >> 2 & 1) * 10}\n");
                        stl.Append("endloop\nendfacet\n");
                    }
                var cube = new StlObject();
                Assert.True(cube.LoadModel(stl.Append("endsolid cube\n").ToString()));

                var slicer = new HyrelSlicer(new SliceParam { perimeters = 2, nozzle_diameter = 0.4f });
                // Slicing the 10 mm cube at 0.5 mm gives 10 / 0.5 = 20 layers, each announced
                // once.
                slicer.Slicer(cube, 0.5f);
                string file = Path.Combine(Path.GetTempPath(), "composer-tests", "cube.gcode");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                Assert.True(slicer.ExportGcode(file));
                string[] lines = File.ReadAllLines(file);

                Assert.Equal(20, lines.Count(l => l.StartsWith(";announce new layer")));
                Assert.Contains("G0 Z10 F7200", lines);
                var firstLayer = lines.SkipWhile(l => l != ";announce new layer 1").TakeWhile(l => l != ";announce new layer 2");
                // The two fields after "G1" are the X and Y of each feed.
                var corners = new HashSet<string>(firstLayer.Where(l => l.StartsWith("G1 ")).Select(l => string.Join(" ", l.Split(' ').Skip(1).Take(2))));
                // With a 0.4 mm nozzle, the outer perimeter runs half a nozzle in, at 0.2 and 9.8,
                // and the second runs a full nozzle further in, at 0.6 and 9.4. The eight G1 lines
                // are the four corners of each loop, each visited once.
                Assert.Equal(new HashSet<string> { "X0.2 Y0.2", "X9.8 Y0.2", "X9.8 Y9.8", "X0.2 Y9.8", "X0.6 Y0.6", "X9.4 Y0.6", "X9.4 Y9.4", "X0.6 Y9.4" }, corners);
                Assert.Equal(8, firstLayer.Count(l => l.StartsWith("G1 ")));
            });
        }

        [Fact]
        public void SavedSettingsLoadBackInANewInstance()
        {
            Ui.Run(() =>
            {
                // A freshly constructed Settings must read back the saved value. The finally block
                // restores and saves the earlier value even when the assertion fails.
                var settings = Properties.Settings.Default;
                string old = settings.DefaultStlSlicerRecipes;
                string recipes = "print\nprinter\nPLA\n\n\n\n\n/recipes/pre.rcp\n/recipes/post.rcp";
                settings.DefaultStlSlicerRecipes = recipes;
                settings.Save();
                try
                {
                    Assert.Equal(recipes, new Properties.Settings().DefaultStlSlicerRecipes);
                }
                finally
                {
                    settings.DefaultStlSlicerRecipes = old;
                    settings.Save();
                }
            });
        }
    }
}
