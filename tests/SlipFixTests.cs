/*
 * Checks three composer actions end to end: the pocket button's G-code start and its slot case,
 * Save as while another properties tab is shown, and slice-and-print with no STL. Each test sets
 * the form's own controls, runs the named handler, and reads the result back from the written
 * file, the object tree or the captured messages.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips seen by use: pocket start and slot, Save as and print after a failed slice.
    /// </summary>
    public class SlipFixTests
    {
        [Fact]
        public void PocketGcodeRapidsToTheFirstRingStart()
        {
            ComposerTests.WithComposer(composer =>
            {
                // A 20 by 10 pocket centred at (50,40) with a 3 mm tool. The values go into the
                // form's NumericUpDown fields, so the handler reads them as it would a user's
                // entry.
                foreach (var (name, value) in new[] { ("NUDPocketCenterX", 50m), ("NUDPocketCenterY", 40m), ("NUDPocketDeltaX", 20m), ("NUDPocketDeltaY", 10m), ("NudDiameter", 3m) })
                    ModeAndHistoryTests.Field<NumericUpDown>(composer, name).Value = value;
                Ui.Click(composer, "button16_Click");
                // The newest tree object is the generated pocket. Its file must open with a rapid
                // to (45,40), then a first feed at the same point carrying E.1 and the form's feed
                // rate.
                var lines = File.ReadAllLines(ComposerTests.Objects(composer).Last().ACTIONOBJECT.FULLFILENAME);
                Assert.StartsWith("G0 X45 Y40 Z", lines[0]);
                Assert.StartsWith("G1 E.1 F" + composer.NudFeedRate.Value + " X45 Y40 Z", lines[1]);
                // A slot as high as the tool is cut along its middle line.
                ModeAndHistoryTests.Field<NumericUpDown>(composer, "NUDPocketDeltaY").Value = 3;
                Ui.Click(composer, "button16_Click");
                // DeltaY 3 equals the 3 mm diameter, so every line must stay at the centre Y40.
                // The trailing space or line end in the pattern keeps values such as Y40.5 from
                // passing.
                Assert.All(File.ReadAllLines(ComposerTests.Objects(composer).Last().ACTIONOBJECT.FULLFILENAME), line => Assert.Matches(" Y40( |$)", line));
            });
        }

        [Fact]
        public void SaveAsWritesTheChosenPathFromTheCurrentObjectWithAnotherTabShown()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("saveasslip"), saved = Path.Combine(dir, "Saved.gcode");
                File.WriteAllText(Path.Combine(dir, "part.gcode"), "G1 X10 Y10 F600\n");
                composer.openGCodeandAdd2Treeview(Path.Combine(dir, "part.gcode"), 0, 0, 0);
                var tabs = composer.tabControlActionObjectProperties;
                // A tab other than TPGcode is selected and events are pumped, so the switch takes
                // effect before Save as runs with the chosen path.
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p != composer.TPGcode);
                Application.DoEvents();
                Ui.Picking(() => Ui.Click(composer, "saveAsToolStripMenuItem_Click"), saved);
                Assert.Contains("Saved.gcode", Directory.GetFiles(dir).Select(Path.GetFileName));
                Assert.Contains("G1 X10 Y10 F600", File.ReadAllText(saved));
                // The new file holds the original move, and the only object now points at the
                // saved path.
                Assert.Equal(saved, ComposerTests.Objects(composer).Single().ACTIONOBJECT.FULLFILENAME);
            });
        }

        [Fact]
        public void SliceAndPrintWithNoStlLeavesPrintAfterSliceUnset()
        {
            ComposerTests.WithComposer(composer =>
            {
                composer.WorkingDirectory = HostTests.Dir("nostlprint");
                // The fresh working folder holds no STL. The warning is dismissed and captured,
                // and PrintAfterSlice must stay 0 after the failed attempt.
                var messages = Ui.DismissingMessages(() => Ui.Click(composer, "slicePrintToolStripMenuItem_Click"));
                Assert.Contains("No STL objects found, PLEASE ADD STL Object to Project", messages);
                Assert.Equal(0, composer.PrintAfterSlice);
            });
        }
    }
}
