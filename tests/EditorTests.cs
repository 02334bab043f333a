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
        static void Keys_(GcodeEditor ed, Keys key, string typed = null)
        {
            Control area = ed.Controls.Find("editor", true).FirstOrDefault() ?? ed.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<DoubleBufferPanel>()).First();
            var args = new KeyEventArgs(key);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(area, new object[] { args });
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
                ed.Text = "G1 X1\nG1 X2\nG1 X3";
                ed.setFocus();
                Application.DoEvents();

                ed.Goto(1);
                Keys_(ed, Keys.End);
                Keys_(ed, Keys.None, " Y5");
                Assert.Equal("G1 X2 Y5", ed.GetLineText(1));

                Keys_(ed, Keys.Control | Keys.Z);
                Assert.Equal("G1 X2 Y", ed.GetLineText(1));
                Keys_(ed, Keys.Control | Keys.Y);
                Assert.Equal("G1 X2 Y5", ed.GetLineText(1));

                ed.SelectRange(0, 0);
                ed.Cut();
                Assert.Equal("", ed.GetLineText(0));
                ed.GotoLastLine();
                ed.Paste();
                Assert.Contains("G1 X1", ed.Text);

                Assert.NotNull(ed.IndexOf("x3", false));
                Assert.Null(ed.IndexOf("x3", true));
                Assert.True(ed.Replace("X3", "X7", true));
                Assert.Contains("G1 X7", ed.Text);
                form.Close();
            });
        }
    }
}
