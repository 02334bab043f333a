using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips of the G-code editor: the tooltip of a one-word row, Refresh GCode, the arc check on
    /// a click, Ctrl+Shift+B, Add Head Type, Uncomment, Change Head's undo, Delete past a row's
    /// end, and the layer moves, selection and split.
    /// </summary>
    public class EditorSlipTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Runs body with Shift held, as Control.ModifierKeys reads it: Mono keeps the keyboard's
        /// state in its X11 keyboard's key table.
        /// </summary>
        static void HoldingShift(Action body)
        {
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var keys = (byte[])keyboard.GetType().GetField("key_state_table", Private).GetValue(keyboard);
            keys[(int)Keys.ShiftKey] = 0x80;
            try { body(); }
            finally { keys[(int)Keys.ShiftKey] = 0; }
        }

        [Fact]
        public void EditorRowsMenusAndLayerMovesGiveTheRightResults()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = EditorJobTests.Open(composer, "editorslips",
                    "G21\nG0 X3 Y0\nG1 X0\nG2 X13 Y0 I5 J0\nG1 X5 E1 ; fiber\nT1\nT12\nG1 X10 Y10\nG1\nG0\n");
                // Shift + hover on the one-word first row shows its description, over its start
                // and past its end.
                EditorJobTests.Show(composer.TPGcode);
                Control area = ed.Controls.Find("editor", true).Single();
                var toolTip = (ToolTip)typeof(GcodeEditor).GetField("toolTip", Private).GetValue(ed);
                var tip = (Control)typeof(ToolTip).GetField("tooltip_window", Private).GetValue(toolTip);
                foreach (Point p in new[] { Point.Empty, new Point(400, 0) })
                {
                    toolTip.Hide(ed);
                    HoldingShift(() => HostTests.Mouse(area, "OnMouseMove", MouseButtons.None, p));
                    Assert.True(tip.Visible);
                    Assert.StartsWith("G21 ", tip.Text);
                }

                // With live refresh off, Refresh GCode still schedules the refresh.
                EditorJobTests.Item(ed, "toolStripButtonRefresh").PerformClick();
                HostTests.PumpUntil(() => (int)typeof(GcodeEditor).GetField("changedCounter", Private).GetValue(ed) == 0);
                EditorJobTests.Item(ed, "toolStripMenuItemRefreshGcode").PerformClick();
                Assert.Equal(UpdateGcodeStatus.Edit, composer.WORKINGACTIONOBJECT.UpdateGcodeStatus);
                Assert.Equal(1, typeof(GcodeEditor).GetField("changedCounter", Private).GetValue(ed));

                // The arc on line 4 starts at the nearest X (G1 X0) and the nearest Y (G0 X3 Y0):
                // (0,0), centre (5,0), and X13 lies 8 from it. From X3 Y0 the arc would pass.
                ed.Goto(3);
                HostTests.Mouse(area, "OnMouseClick", MouseButtons.Left, Point.Empty);
                Assert.Equal("G2G3 calculation error on line 4", composer.LabelGcodeErrorStatus.Text);

                ed.Goto(4);
                EditorTests.Keys_(ed, Keys.Control | Keys.Shift | Keys.B);
                Assert.Equal("G1 X5 E1 ; perimeter", ed.GetLineText(4));

                foreach (int r in new[] { 5, 6 })
                {
                    ed.Goto(r);
                    EditorJobTests.Item(ed, "toolStripMenuItemAddHeadType").PerformClick();
                }
                Assert.StartsWith("T1 ;  ", ed.GetLineText(5));
                Assert.StartsWith("T12 ;  ", ed.GetLineText(6));

                // Uncomment takes the ';' off the commented row 5 only; row 6 keeps its T.
                ed.SelectRange(5, 5);
                EditorJobTests.Item(ed, "toolStripButtonComment").PerformClick();
                ed.SelectRange(5, 6);
                ed.UnCommentOutSelection();
                Assert.StartsWith("T1 ;  ", ed.GetLineText(5));
                Assert.StartsWith("T12 ;  ", ed.GetLineText(6));

                // Change Head puts its T command in place of the current row; Ctrl+Z gives the
                // row back.
                ed.Goto(6);
                string row = ed.GetLineText(6);
                Ui.Click(composer, "chanePrintHeadToToolStripMenuItem_Click");
                Assert.Equal("T0 ;Select Head 1 on yoke 1", ed.GetLineText(6));
                EditorTests.Keys_(ed, Keys.Control | Keys.Z);
                Assert.Equal(row, ed.GetLineText(6));

                // End on G1 X10 Y10, Down onto G1: Delete joins G0 to it.
                ed.Goto(7);
                EditorTests.Keys_(ed, Keys.End);
                EditorTests.Keys_(ed, Keys.Down);
                EditorTests.Keys_(ed, Keys.Delete);
                Assert.Equal("G1G0", ed.GetLineText(8));

                // Two layers: from the first, Ctrl+K goes to the second and Ctrl+J back; the selection
                // and the split take the second layer to its last row.
                const string Layer = "M790 ;execute any new layer actions\n";
                GcodeEditor layers = EditorJobTests.Open(composer, "editorsliplayers", "G21\n" + Layer + "G1 X1 Y0 E1\n" + Layer + "G1 X2 Y0 E2\n");
                layers.Goto(2);
                EditorTests.Keys_(layers, Keys.Control | Keys.K);
                Assert.Equal(3, layers.row);
                EditorTests.Keys_(layers, Keys.Control | Keys.J);
                Assert.Equal(1, layers.row);
                layers.Goto(2);
                EditorJobTests.Item(layers, "selectFromLineToEndToolStripMenuItem").PerformClick();
                Assert.Equal(Layer + "G1 X2 Y0 E2", layers.GetSelectedString().Replace("\r", ""));
                layers.Goto(2);
                EditorJobTests.Item(layers, "toolStripMenuItemSplitGcode").PerformClick();
                var halves = ComposerTests.Objects(composer).Skip(1).Select(n => n.ACTIONOBJECT.GcodeEditor.Text.Replace("\r", ""));
                Assert.Equal(new[] { "G21\n" + Layer + "G1 X1 Y0 E1\n", Layer + "G1 X2 Y0 E2\n" }, halves);
            });
        }
    }
}
