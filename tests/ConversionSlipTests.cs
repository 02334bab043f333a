/*
 * Runs the composer's G-code conversion and editor menu handlers, invoked by handler name or
 * through private menu fields, and checks the text they produce. The cases are inch code pasted as
 * millimetres, SimplyCam and FlatCAM code rewritten for the chosen head, printing from the
 * editor's cursor, and Find on the context menu. Input comes from the clipboard, from an opened
 * object's editor or from a file. Output is read back from an editor, the raw-text box or a file.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips of the G-code conversions and of the composer's editor menus: inch to mm, SimplyCam
    /// and FlatCAM code, printing from the cursor and the context menu's Find.
    /// </summary>
    public class ConversionSlipTests
    {
        [Fact]
        public void ConvertToMmKeepsCommentsAndSimplyCamCodeGetsSpindleCodesAndFiresTheLaserOnCutsOnly()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = EditorJobTests.Open(composer, "tomm", "G21\n");
                EditorJobTests.Show(composer.TPGcode);
                // The editor is emptied so the pasted result starts the text and StartsWith can
                // check it from the first character.
                ed.Text = "";
                Clipboard.SetText("G01 X1 Y0.5 ; cut\nM03 S1000 ; spindle on\n; roughing\n");
                Ui.Click(composer, "convertToMmAndPasteToolStripMenuItem_Click");
                // Inch values are multiplied by 25.4, so X1 becomes X25.4 and Y0.5 becomes Y12.7.
                // G01 is shortened to G1, while the M03 line, the comments and the comment-only
                // line stay as they were.
                Assert.StartsWith("G1 X25.4 Y12.7 ; cut\nM03 S1000 ; spindle on\n; roughing\n", ed.Text.Replace("\r", ""));

                composer.cmbHeadType.SelectedItem = "Laser";
                Clipboard.SetText("G00 X0 Y0\nX5 Y5\nM03\nG01 X10\nX20\nM05\n");
                Ui.Click(composer, "simplyCamGcodeToolStripMenuItem_Click");
                // With the Laser head, G00 and G01 become G0 and G1, and the bare X5 Y5 gets its
                // inherited G0 written out. M03 and M05 lose their zero, and only the G1 cuts get
                // E1.0. This result goes to the raw-text box, not the editor.
                Assert.StartsWith("G0 X0 Y0\nG0 X5 Y5\nM3\nG1 X10 E1.0\nG1 X20 E1.0\nM5\n", composer.RTBRawText.Text.Replace("\r", ""));
            });
        }

        [Fact]
        public void AddFlatCamCncFileTurnsItsM03IntoTheChosenHeadAndPower()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("flatcamcnc"), file = Path.Combine(dir, "board.gcode");
                File.WriteAllText(file, "G00 X0 Y0\nM03\nG01 X10 Y0 F100\nM05\n");
                composer.cmbHeadType.SelectedItem = "Spindle";
                composer.NudHeadIndex.Value = 2;
                // The power set in ParameterNuds[5] is expected to appear as S50 on the line that
                // replaces M03. The converted file is written beside the input as
                // board.Repetrel.Gcode.
                composer.ParameterNuds[5].Value = 50;
                Ui.DismissingMessages(() => Ui.Picking(() => Ui.Click(composer, "addFlatCamCNCFileToolStripMenuItem_Click"), file));
                Assert.Contains("\nM3 T12 S50;turn on spindle \n", File.ReadAllText(Path.Combine(dir, "board.Repetrel.Gcode")).Replace("\r", ""));
            });
        }

        [Fact]
        public void PrintFromCursorWithNothingAfterTheCursorKeepsTheLastJob()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = EditorJobTests.Open(composer, "fromcursor", "G1 X10 Y10 F1200\nG1 X20 Y10\n");
                // Goto(1) puts the cursor on the second line, so the job written to the simulation
                // file starts at G1 X20 Y10.
                ed.Goto(1);
                Ui.Click(composer, "printFromCursorToolStripMenuItem_Click");
                Assert.StartsWith("G1 X20 Y10", File.ReadAllText(Utils.Constants.PRINT_PATH_SIMUATIONFILE));
                // At the end of the last line nothing follows the cursor. The handler is then
                // expected to show one message and leave the previous simulation file unchanged.
                ed.GotoLastLine();
                EditorTests.Keys_(ed, Keys.End);
                Assert.Equal(new[] { "Please put cursor to where you wish to start printing in file" },
                    Ui.DismissingMessages(() => Ui.Click(composer, "printFromCursorToolStripMenuItem_Click")));
                Assert.StartsWith("G1 X20 Y10", File.ReadAllText(Utils.Constants.PRINT_PATH_SIMUATIONFILE));
            });
        }

        [Fact]
        public void FindOnTheCutCopyPasteMenuOpensTheFindPanelOnTheVisibleEditor()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = EditorJobTests.Open(composer, "menufind", "G1 X10 Y0\nG1 X10 Y10\n");
                EditorJobTests.Show(composer.TPGcode);
                ed.SelectRange(1, 1);
                ((ToolStripItem)typeof(ProjectComposer).GetField("TSMIFind", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(composer)).PerformClick();
                Assert.Equal("G1 X10 Y10", composer.Controls.Find("FindTextBox", true).Single().Text);
            });
        }
    }
}
