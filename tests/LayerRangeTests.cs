/*
 * Checks how the main window's FirstLayer and LastLayer spinners limit what the 3-D view draws,
 * for a G-code file and for a folder of SVG slices. It also checks that the goto-layer button
 * moves the editor to a layer's start. Choose sets a spinner and repaints the view, so each check
 * reads values from a fresh paint.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// The layer range bar of the main window and the layers the 3-D view draws.
    /// </summary>
    public class LayerRangeTests
    {
        static void Choose(MainForm main, string control, int layer)
        {
            ((NumericUpDown)main.Controls.Find(control, true).Single()).Value = layer;
            main.View.Refresh();
        }

        [Fact]
        public void GcodeOpensWithAllLayersAndTheLastLayerChosenLimitsTheViewAndTheEditorGoesThere()
        {
            HostTests.WithMainWindow(main =>
            {
                string gcode = Path.Combine(HostTests.Dir("layerrange"), "four.gcode");
                // Four layers, each opened by M790. T11 starts layer 1 and T12 layer 3, so with
                // all layers drawn the last tool is T12, and with layers up to 2 it is T11.
                File.WriteAllText(gcode, string.Concat(Enumerable.Range(1, 4).Select(layer => "M790 ;execute any new layer actions\n"
                    + (layer == 1 ? "T11\n" : layer == 3 ? "T12\n" : "") + $"G1 X0 Y0\nG1 X10 Y{layer} E{layer}\n")));
                main.Composer.openGCodeandAdd2Treeview(gcode);
                var part = (GcodeActionObject)ComposerTests.Objects(main.Composer).Single().ACTIONOBJECT;
                main.View.Refresh();
                // With every layer shown, the last drawn line is the file's last line.
                Assert.Equal(part.GcodeEditor.gcodeBytesList.Count - 1, part.visual.LastfLine);
                Assert.Equal(GCodeShort.convertToHeadIndex(12), part.visual.LastToolNumber);

                Choose(main, "LastLayer", 2);
                // The spinner counts from 1 and the layer list from 0. LastLayer 2 therefore stops
                // drawing on the line before ListLayerInfos[2] starts.
                Assert.Equal(part.ListLayerInfos[2].StartLine - 1, part.visual.LastfLine);
                Assert.Equal(GCodeShort.convertToHeadIndex(11), part.visual.LastToolNumber);
                main.Composer.treeViewActionObjects.SelectedNode = part.treeNode;
                Ui.Click(main.Composer, "btnGotoLayerFromBar_Click");
                // The editor row moves to the start of the last chosen layer, which is
                // ListLayerInfos[1].
                Assert.Equal(part.ListLayerInfos[1].StartLine, part.GcodeEditor.row);
            });
        }

        [Fact]
        public void IceSlSvgFolderShowsTheChosenLayersFile()
        {
            HostTests.WithMainWindow(main =>
            {
                string dir = HostTests.Dir("layerrangesvg");
                for (int layer = 0; layer < 3; layer++)
                    File.WriteAllText(Path.Combine(dir, $"slice{layer}.svg"), "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\">" +
                        $"<rect x=\"10\" y=\"10\" width=\"{30 + layer * 10}\" height=\"20\"/></svg>");
                Ui.Picking(() => Ui.Click(main.Composer, "toolStripMenuItemIceSLSVG_Click"), dir);
                var stack = (SvgFolderActionObject)ComposerTests.Objects(main.Composer).Single().ACTIONOBJECT;
                main.View.Refresh();
                // It opens on its top file, the bar at 1 to 3.
                Assert.Equal(new decimal[] { 1, 3 }, new[] { "FirstLayer", "LastLayer" }.Select(n => ((NumericUpDown)main.Controls.Find(n, true).Single()).Value));
                // At layer 3 the view shows slice2, reaching x 60. Lowering LastLayer to 2 and
                // then 1 shows slice1 and then slice0.
                Assert.Equal(60, stack.XMax, 1);
                Choose(main, "LastLayer", 2);
                Assert.Equal(50, stack.XMax, 1);
                Choose(main, "LastLayer", 1);
                Assert.Equal(40, stack.XMax, 1);
                // A taller object opened sets the last layer to its top: the folder shows its top file.
                string gcode = Path.Combine(HostTests.Dir("layerrangetall"), "tall.gcode");
                // Four G-code layers, one more than the folder has. LastLayer rises past the
                // folder's top, which then shows its last file again.
                File.WriteAllText(gcode, string.Concat(Enumerable.Repeat("M790 ;execute any new layer actions\nG1 X5 Y5 E1\n", 4)));
                main.Composer.openGCodeandAdd2Treeview(gcode);
                main.View.Refresh();
                Assert.Equal(60, stack.XMax, 1);
            });
        }
    }
}
