/*
 * Keys_ feeds key strokes to a GcodeEditor's text area by invoking Control's protected OnKeyDown
 * and OnKeyPress through reflection, and other test classes reuse it. One fact exercises typing,
 * undo, overwrite, clipboard and search on a bare editor hosted in its own form. The other opens a
 * file in the composer and runs Replace All through the composer's find/replace panel.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Raises the key events of the editor's text area, as the keyboard does.
        /// </summary>
        internal static void Keys_(GcodeEditor ed, Keys key, string typed = null)
        {
            // Uses the child named "editor". If there is none, it takes the first
            // DoubleBufferPanel among the children of the editor's child controls; First() throws
            // if neither exists.
            Control area = ed.Controls.Find("editor", true).FirstOrDefault() ?? ed.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<DoubleBufferPanel>()).First();
            var args = new KeyEventArgs(key);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(area, new object[] { args });
            // As in Windows Forms, characters are sent only when KeyDown did not set
            // SuppressKeyPress, so a key the editor handles in KeyDown does not also type.
            // Keys.None with text sends just the characters.
            if (typed != null && !args.SuppressKeyPress)
                foreach (char c in typed)
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(area, new object[] { new KeyPressEventArgs(c) });
        }

        [Fact]
        public void TypingCutPasteUndoRedoGotoAndFindReplace()
        {
            Ui.Run(() =>
            {
                var ao = new GcodeActionObject(GCODEFILETYPE.NC);
                GcodeEditor ed = ao.GcodeEditor;
                var form = new Form();
                ed.Dock = DockStyle.Fill;
                form.Controls.Add(ed);
                form.Show();
                // Three rows with no final newline, so row 2 reads "G1 X3". Goto(1) places the
                // caret on "G1 X2".
                ed.Text = "G1 X1\nG1 X2\nG1 X3";
                ed.setFocus();
                Application.DoEvents();

                ed.Goto(1);
                Keys_(ed, Keys.End);
                Keys_(ed, Keys.None, " Y5");
                Assert.Equal("G1 X2 Y5", ed.GetLineText(1));

                Keys_(ed, Keys.Control | Keys.Z);
                // One Ctrl+Z removes only the "5": each typed character is a separate undo step,
                // unlike typing over a selection (565).
                Assert.Equal("G1 X2 Y", ed.GetLineText(1));
                Keys_(ed, Keys.Control | Keys.Y);
                Assert.Equal("G1 X2 Y5", ed.GetLineText(1));

                // Typing over a selection is one edit, and one Ctrl+Z gives the row back.
                ed.SelectRange(2, 2);
                Keys_(ed, Keys.None, "A");
                Assert.Equal("A", ed.GetLineText(2));
                Keys_(ed, Keys.Control | Keys.Z);
                Assert.Equal("G1 X3", ed.GetLineText(2));

                // In overwrite mode, Ctrl+Z puts back the character typed over.
                ed.Goto(2);
                Keys_(ed, Keys.Insert);
                Keys_(ed, Keys.None, "M");
                Assert.Equal("M1 X3", ed.GetLineText(2));
                Keys_(ed, Keys.Control | Keys.Z);
                Assert.Equal("G1 X3", ed.GetLineText(2));
                // Over a selection it takes the place of the selection alone.
                ed.Goto(2);
                // With the caret at the start of row 2, selCol 2 selects "G1". The typed M
                // replaces those two characters and leaves the space, giving "M X3".
                ed.selCol = 2;
                Keys_(ed, Keys.None, "M");
                Assert.Equal("M X3", ed.GetLineText(2));
                Keys_(ed, Keys.Control | Keys.Z);
                Assert.Equal("G1 X3", ed.GetLineText(2));
                // The second Insert leaves overwrite mode.
                Keys_(ed, Keys.Insert);

                ed.SelectRange(0, 0);
                ed.Cut();
                Assert.Equal("", ed.GetLineText(0));
                ed.GotoLastLine();
                ed.Paste();
                Assert.Contains("G1 X1", ed.Text);

                Assert.NotNull(ed.IndexOf("x3", false));
                // "x3" is found with false and not with true, so the second argument makes the
                // search case-sensitive. Replace with true still matches "X3" on row 2 and returns
                // true.
                Assert.Null(ed.IndexOf("x3", true));
                Assert.True(ed.Replace("X3", "X7", true));
                Assert.Contains("G1 X7", ed.Text);
                form.Close();
            });
        }

        [Fact]
        public void FindReplacePanelReplacesInTheVisibleEditor()
        {
            ComposerTests.WithComposer(composer =>
            {
                string file = System.IO.Path.Combine(HostTests.Dir("find"), "part.gcode");
                System.IO.File.WriteAllText(file, "G1 X10 Y0\nG1 X10 Y10\n");
                composer.openGCodeandAdd2Treeview(file, 0, 0, 0);
                var page = (TabPage)composer.Controls.Find("TPGcode", true).Single();
                ((TabControl)page.Parent).SelectedTab = page;
                GcodeEditor ed = composer.getVisibleFCTB();
                // After TPGcode is chosen, the visible editor is the working object's own editor,
                // so the panel acts on it.
                Assert.Same(composer.WORKINGACTIONOBJECT.GcodeEditor, ed);

                ed.ProcessFindReplace();
                Control panel = composer.Controls.Find("panelFindReplace", true).Single();
                Assert.True(panel.Visible);
                Control Find(string name) => panel.Controls.Find(name, true).Single();
                Find("FindTextBox").Text = "X10";
                Find("ReplaceTextBox").Text = "X20";
                var messages = Ui.DismissingMessages(((Button)Find("btnReplaceAll")).PerformClick);
                Assert.Equal("G1 X20 Y0", ed.GetLineText(0));
                Assert.Equal("G1 X20 Y10", ed.GetLineText(1));
                // Exactly one message box is raised, and it reports the count of rows changed:
                // here 2, one for each row holding X10.
                Assert.Contains("2 lines have been replaced", Assert.Single(messages));
            });
        }
    }
}
