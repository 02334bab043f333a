/*
 * Checks the G-code editor's Replace and the SVG importer's polyline, both through the composer.
 * The first test drives the find/replace panel by its control names and reads rows back from the
 * editor. The second loads an SVG and generates G-code, then scales and raises it in the offset
 * panel and regenerates, comparing exact move text each time.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips seen by use: the editor's Replace, and the SVG polyline, scaled and raised.
    /// </summary>
    public class SlipTests
    {
        [Fact]
        public void ReplaceWithAShorterTextChangesTheRowAndSelectsTheNextMatch()
        {
            ComposerTests.WithComposer(composer =>
            {
                string file = Path.Combine(HostTests.Dir("slipreplace"), "part.gcode");
                File.WriteAllText(file, "G1 X20 Y40 E8.0\nG1 X30 Y40 E8.0\nG1 X5 Y5\n");
                composer.openGCodeandAdd2Treeview(file, 0, 0, 0);
                composer.tabControlActionObjectProperties.SelectedTab = composer.TPGcode;
                GcodeEditor ed = composer.getVisibleFCTB();
                ed.ProcessFindReplace();
                Control panel = composer.Controls.Find("panelFindReplace", true).Single();
                // Local helper that fills the find and replace boxes by name and clicks Replace,
                // as a user would.
                void Replace(string find, string with)
                {
                    panel.Controls.Find("FindTextBox", true).Single().Text = find;
                    panel.Controls.Find("ReplaceTextBox", true).Single().Text = with;
                    ((Button)panel.Controls.Find("btnReplace", true).Single()).PerformClick();
                }

                // Replacing "E8.0" with the shorter "E8" must rewrite row 0 and then select the
                // next match, the "E8.0" on row 1.
                Replace("E8.0", "E8");
                Assert.Equal("G1 X20 Y40 E8", ed.GetLineText(0));
                Assert.Equal("E8.0", ed.GetSelectedString());
                // A find that spans a whole row replaces all of row 2 with "G0".
                Replace("G1 X5 Y5", "G0");
                Assert.Equal("G0", ed.GetLineText(2));
            });
        }

        [Fact]
        public void SvgPolylineGivesItsElementAndItsMoves()
        {
            ComposerTests.WithComposer(composer =>
            {
                string file = Path.Combine(HostTests.Dir("slippolyline"), "shapes.svg");
                File.WriteAllText(file, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\">" +
                    "<rect x=\"10\" y=\"10\" width=\"30\" height=\"20\"/><circle cx=\"70\" cy=\"70\" r=\"10\"/><line x1=\"0\" y1=\"0\" x2=\"5\" y2=\"5\"/>" +
                    "<polyline points=\"61,11 83,11 83,37\"/><path d=\"M 0 90 L 50 90\"/></svg>");
                composer.openSVGandAdd2Treeview(file);
                var node = ComposerTests.Objects(composer).Single();
                var svg = (SvgActionObject)node.ACTIONOBJECT;
                // The rect, circle, line, polyline and path give one shape each, five in all.
                Assert.Equal(5, svg.ShapesList.Count);
                Ui.DismissingMessages(() => composer.ProcessActionObjectTreeNode(node));
                // The polyline's points 61,11 83,11 83,37 come out as a rapid to the first point,
                // a plunge to Z0, two feeds and a lift to Z5. Carriage returns are removed so the
                // check does not depend on line endings.
                Assert.Contains("G0 X61 Y11\nG1 Z0 F1000\nG1 X83 Y11 Z0 F1000\nG1 X83 Y37 Z0 F1000\nG0 Z5\n", svg.GcodeEditor.Text.Replace("\r", ""));
                // Scaled by 2 and raised by 3 in the offset panel, the G-code holds the shape as
                // the view shows it: twice as large about the centre (41.5,45), at Z3.
                composer.treeViewActionObjects.SetSelectNode(node);
                var panel = ModeAndHistoryTests.Field<Panel.OffsetPanel>(composer, "panelOffset");
                panel.XSCALE = panel.YSCALE = 2;
                panel.ZOFFSET = 3;
                Ui.DismissingMessages(() => composer.ProcessActionObjectTreeNode(node));
                // Centre X 41.5 is the middle of the drawing's X span 0 to 83, and Y 45 the middle
                // of its Y span 0 to 90. So X 61 becomes 41.5 + 2 × (61 − 41.5) = 80.5, and Y 11
                // becomes 45 + 2 × (11 − 45) = −23. Z0 and the Z5 lift both rise by 3.
                Assert.Contains("G0 X80.5 Y-23\nG1 Z3 F1000\nG1 X124.5 Y-23 Z3 F1000\nG1 X124.5 Y29 Z3 F1000\nG0 Z8\n", svg.GcodeEditor.Text.Replace("\r", ""));
            });
        }
    }
}
