using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips of the G-code generators: the polar conversion's feeds, the auto raft's box and the
    /// zebra print's layer heights.
    /// </summary>
    public class GeneratorSlipTests
    {
        [Fact]
        public void PolarFeedsComeFromEachSegmentsOwnLengthAndTheAnglesOfTheMoveBefore()
        {
            ComposerTests.WithComposer(composer =>
            {
                string Convert()
                {
                    string pcode = Path.ChangeExtension(composer.GetSelectedActionObject().FULLFILENAME, ".pcode"), converted = "";
                    File.Delete(pcode);
                    Ui.Click(composer, "convertToPolarGCodeToolStripMenuItem_Click");
                    HostTests.PumpUntil(() => { try { converted = File.ReadAllText(pcode); } catch (IOException) { } return converted.Contains(";end"); });
                    return converted;
                }
                // With nothing selected there is nothing to convert or to write as the job.
                composer.treeViewActionObjects.SelectedNode = null;
                Assert.Equal(new[] { "Can't convert to Polar Gcode." }, Ui.DismissingMessages(() => Ui.Click(composer, "convertToPolarGCodeToolStripMenuItem_Click")));
                Ui.Click(composer, "createGcodeFromSelectedObjectForJobToolStripMenuItem_Click");
                EditorJobTests.Open(composer, "polar", "G1 X110 Y100 F1000\nG1 X113.4 Y100\nG1 X113.9 Y100\n;end\n");
                string text = Convert();
                var feeds = Regex.Matches(text, @"F([\d.]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
                // The feeds of the second move's first step (to X111) and last segment (X112 to
                // X113.4), then of the short third move: with the default polar settings each is
                // the turn of A = -atan2(Y - 150, X - 150) degrees over the segment's length, at F1000.
                Assert.Equal(705.6, feeds[feeds.Count - 4], 1);
                Assert.Equal(736.2, feeds[feeds.Count - 2], 1);
                Assert.Equal(749.7, feeds[feeds.Count - 1], 1);
                // Each conversion starts from the same feeds and angles: the same file gives the
                // same lines, and a file with no F word gets no feed from the one before.
                Assert.Equal(text, Convert());
                EditorJobTests.Open(composer, "polarnofeed", "G1 X110 Y100\nG1 X113.4 Y100\n;end\n");
                Assert.DoesNotContain(" F", Convert());
            });
        }

        [Fact]
        public void AutoRaftsGrowTheSkirtsBoxBy5mmOnEverySide()
        {
            ComposerTests.WithComposer(composer =>
            {
                EditorJobTests.Open(composer, "autoraft", "G1 X50 Y60 ;skirt\nG1 X100 Y60 ;skirt\nG1 X100 Y110 ;skirt\nG1 X50 Y110 ;skirt\nG1 X70 Y80 E1\n");
                // With the object's editor not on show, the item reads the current editor, which has no skirt.
                Assert.Equal(new[] { "dimension to small to print raft, do you have a skirt on your gcode model, you must have a skirt for autoraft to work" },
                    Ui.DismissingMessages(() => Ui.Click(composer, "toolStripMenuItem15_Click")));
                composer.tabControlActionObjectProperties.SelectedTab = composer.TPGcode;
                Ui.Click(composer, "toolStripMenuItem15_Click");
                // Auto raft reads the editor the menu item above left in FCTBGCODEEditor.
                Ui.Click(composer, "GenerateAutoRaft_click");
                string text = ComposerTests.Objects(composer).Single().ACTIONOBJECT.GcodeEditor.Text;
                var rafts = Regex.Matches(text, @";raft\s(.*?);end of raft", RegexOptions.Singleline).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(2, rafts.Count);
                foreach (string raft in rafts)
                {
                    float[] At(string axis) => Regex.Matches(raft, axis + @"([\d.]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
                    Assert.Equal(new[] { 45f, 105f, 55f, 115f }, new[] { At("X").Min(), At("X").Max(), At("Y").Min(), At("Y").Max() });
                }
            });
        }

        [Fact]
        public void ZebraLayersWithoutRoundTripRiseByOneLayerHeight()
        {
            ComposerTests.WithComposer(composer =>
            {
                foreach (var (name, value) in new[] { ("NudZebraZStart", 0.2m), ("NudZebraCycleLayerZ", 0.3m), ("NudZebraZEnd", 2m), ("NudZebraCycleRepeatTimes", 1m),
                    ("NudZebraHead1LayersPerCycl", 3m), ("NudZebraHead2LayersPerCycl", 0m), ("NudZebraHead3LayersPerCycl", 0m), ("NudZebraHead4LayersPerCycl", 0m), ("NudZebraHead5LayersPerCycl", 0m) })
                    ModeAndHistoryTests.Field<NumericUpDown>(composer, name).Value = value;
                ModeAndHistoryTests.Field<CheckBox>(composer, "cbZebraRoundTripGcode").Checked = false;
                Ui.Click(composer, "ButtonCreateZebraPrint_Click");
                string text = ComposerTests.Objects(composer).Last().ACTIONOBJECT.GcodeEditor.Text;
                Assert.Equal(new[] { "0.2", "0.5", "0.8" }, Regex.Matches(text, @"G1 Z([\d.]+)").Cast<Match>().Select(m => m.Groups[1].Value));
            });
        }
    }
}
