/*
 * Tests that drive the composer's menu handlers and the G-code editor's private menu items, then
 * check the editor text, the tree of action objects, the files written or the printer log. Item
 * reaches a private menu field of GcodeEditor by reflection so that its PerformClick can run. Open
 * writes a G-code file, adds it to the tree, selects its node and returns that object's editor, so
 * later clicks act on that object. Show selects a tab page and pumps messages, so the page's
 * controls are shown before a handler reads them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// The G-code editor's menus and the composer's jobs on the editor and the tree.
    /// </summary>
    public class EditorJobTests
    {
        /// <summary>
        /// If GcodeEditor has no private instance field of this name, GetField returns null and the
        /// call throws, so a wrong name fails the test here.
        /// </summary>
        internal static ToolStripItem Item(GcodeEditor ed, string name) =>
            (ToolStripItem)typeof(GcodeEditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ed);

        internal static GcodeEditor Open(ProjectComposer composer, string name, string text)
        {
            // The file is named after name: for example, "heads" gives heads.gcode in the folder
            // that HostTests.Dir("heads") returns.
            string file = Path.Combine(HostTests.Dir(name), name + ".gcode");
            File.WriteAllText(file, text);
            composer.openGCodeandAdd2Treeview(file, 0, 0, 0);
            // Takes the last child of the first root node as the object just added. Later tests
            // read WORKINGACTIONOBJECT as this object once it is selected.
            var node = composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Last();
            composer.treeViewActionObjects.SetSelectNode(node);
            return node.ACTIONOBJECT.GcodeEditor;
        }

        [Fact]
        public void HeadTypeButtonsSelectTheLayersOfOneHead()
        {
            ComposerTests.WithComposer(composer =>
            {
                // Layer(3) gives ";announce new layer 3", the M790 row, "T1", "G1 Z0.6" and "G1 X3
                // Y0 E3". Only layer 3 carries a T command, so layers 1 and 2 run on head T0 and
                // layers 3 and 4 on T1.
                string Layer(int n) => $";announce new layer {n}\nM790 ;execute any new layer actions\n" + (n == 3 ? "T1\n" : "") + $"G1 Z{n * 0.2:0.0}\nG1 X{n} Y0 E{n}\n";
                GcodeEditor ed = Open(composer, "heads", "G21\nT0\n" + string.Concat(Enumerable.Range(1, 4).Select(Layer)));
                // Counting rows from 0: G21, T0, ";announce new layer 1", M790, "G1 Z0.2", then
                // "G1 X1 Y0 E1". Row 5 is therefore the first move of the T0 run.
                ed.Goto(5);
                Ui.Click(composer, "btnSelctHeadtype_Click");
                string first = ed.GetSelectedString();
                Assert.Contains("X1 ", first);
                Assert.Contains("X2 ", first);
                // The first selection covers layers 1 and 2 (X1, X2) and stops before layer 3,
                // where T1 begins. The next selection starts at layer 3's M790 row and reaches X4.
                // Prev returns exactly the first selection.
                Assert.DoesNotContain("X3 ", first);
                Ui.Click(composer, "btnNextHeadtype_Click");
                string next = ed.GetSelectedString();
                Assert.StartsWith("M790", next);
                Assert.Contains("T1", next);
                Assert.Contains("X4 ", next);
                Assert.DoesNotContain("X2 ", next);
                Ui.Click(composer, "btnPrevHeadtype_Click");
                Assert.Equal(first, ed.GetSelectedString());
            });
        }

        [Fact]
        public void ReplaceOnTheEditorsMenuOpensTheFindReplacePanelWithTheSelection()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = Open(composer, "replace", "G1 X10 Y0\nG1 X10 Y10\n");
                // Row 1 is "G1 X10 Y10". The find box at 258 receives this selected text.
                ed.SelectRange(1, 1);
                Item(ed, "repleaceToolStripMenuItem").PerformClick();
                Control panel = composer.Controls.Find("panelFindReplace", true).Single();
                Assert.True(panel.Visible);
                Assert.Equal("G1 X10 Y10", panel.Controls.Find("FindTextBox", true).Single().Text);
            });
        }

        [Fact]
        public void SendAllTextWithoutJobSendsEveryLineToThePrinter()
        {
            HostTests.WithMainWindow(main =>
            {
                GcodeEditor ed = Open(main.Composer, "sendall", "G90\nG1 X10 Y10 F1200\nG1 X20 Y10\n");
                ed.SelectRange(1, 1);
                // Although only row 1 is selected, all three rows appear in the log in order. The
                // "\r" is stripped so that the check does not depend on the line endings the log
                // writes.
                string logged = HostTests.LogAfter(main, Item(ed, "toolStripMenuItemSendAllTextToPrintWithoutJob").PerformClick);
                Assert.Equal("G90\nG1 X10 Y10 F1200\nG1 X20 Y10\n", logged.Replace("\r", ""));
            });
        }

        [Fact]
        public void PasteModifiedSimplyCamCodeStripsEveryLineNumber()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = Open(composer, "simplycam", "G21\n");
                var page = (TabPage)composer.Controls.Find("TPGcode", true).Single();
                ((TabControl)page.Parent).SelectedTab = page;
                // Confirms that the tab change took effect before the paste, so the check at 286
                // reads the editor that is shown.
                Assert.Same(ed, composer.getVisibleFCTB());
                ed.Text = "";
                // Each N word is dropped and the two-digit codes are shortened: "N20 G01 Z-0.5
                // F300" becomes "G1 Z-0.5 F300". StartsWith allows more text after these rows.
                Clipboard.SetText("N10 G00 X0 Y0 Z5\nN20 G01 Z-0.5 F300\nN30 G01 X10 F600\n");
                Ui.Click(composer, "pasteModifiedSImplyCamCodeToolStripMenuItem_Click");
                Assert.StartsWith("G0 X0 Y0 Z5\nG1 Z-0.5 F300\nG1 X10 F600\n", ed.Text.Replace("\r", ""));
            });
        }

        [Fact]
        public void RepeatAddsOneObjectPerCellAndDeleteAllRemovesThem()
        {
            ComposerTests.WithComposer(composer =>
            {
                Open(composer, "repeat", "G1 X10 Y10 F600\n");
                composer.CBRepeatPreview.Checked = true;
                composer.NUDRepeatNumberX.Value = 2;
                composer.NUDRepeatNumberY.Value = 2;
                composer.NUDXRepeatOffset.Value = 30;
                composer.NUDYRepeatOffset.Value = 40;
                Ui.Click(composer, "RepeatActionOjbectApply_Click");
                var objects = composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Select(n => n.ACTIONOBJECT).ToList();
                Assert.Equal(4, objects.Distinct().Count());
                // With 2 by 2 cells, an X step of 30 and a Y step of 40, the offsets relative to
                // the first object are (0,0), (30,0), (0,40) and (30,40). The expected order has X
                // varying first, then Y.
                Assert.Equal(new[] { "0,0", "30,0", "0,40", "30,40" }, objects.Select(o => $"{o.xOffset - objects[0].xOffset},{o.yOffset - objects[0].yOffset}"));
                // DismissingMessages answers any message box the delete raises. Afterwards the
                // tree's first root is empty and the slice button is disabled.
                Ui.DismissingMessages(() => Ui.Click(composer, "toolStripMenuItemAllDelete_Click"));
                Assert.Empty(composer.treeViewActionObjects.Nodes[0].Nodes);
                Assert.False(ModeAndHistoryTests.Field<Button>(composer, "ButtonSliceAndPrintFaster").Enabled);
            });
        }

        internal static void Show(TabPage page)
        {
            ((TabControl)page.Parent).SelectedTab = page;
            // Lets the tab change be processed before the caller clicks a handler that reads the
            // page.
            Application.DoEvents();
        }

        [Fact]
        public void PictureMenuInsertsTheMediaCodeOfAJpeg()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = Open(composer, "media", "G1 X10 Y10\n");
                Show(composer.TPGcode);
                string picture = Path.Combine(HostTests.Dir("media"), "part.jpeg");
                File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8 });
                // Picking answers the file dialog the handler opens with picture. The check is
                // only on the M792 row that names the picture's full path.
                Ui.Picking(() => Ui.Click(composer, "toolStripMenuItem76_Click"), picture);
                Assert.Contains("M792 ;PIC " + picture, ed.Text);
            });
        }

        [Fact]
        public void SaveToFileWritesTheSelectedObjectsEditorAndDrillHolesFindItsNode()
        {
            ComposerTests.WithComposer(composer =>
            {
                GcodeEditor ed = Open(composer, "savetofile", "G1 X10 Y10\n");
                string dir = Path.GetDirectoryName(composer.WORKINGACTIONOBJECT.FULLFILENAME), file = composer.WORKINGACTIONOBJECT.FULLFILENAME;
                Show(composer.TPGcode);
                ed.GotoLastLine();
                EditorTests.Keys_(ed, Keys.None, "G1 X20");
                // While the object's file exists, saving raises no message box and writes the
                // typed "G1 X20" into that same file.
                Assert.Empty(Ui.DismissingMessages(() => Ui.Click(composer, "saveToFileToolStripMenuItem1_Click")));
                Assert.Contains("G1 X20", File.ReadAllText(file));
                // With its file gone, the path chosen is written as chosen.
                File.Delete(file);
                Ui.Picking(() => Ui.Click(composer, "saveToFileToolStripMenuItem1_Click"), Path.Combine(dir, "Chosen.gcode"));
                // Once the original file is gone, the dialog's answer is used as given, and the
                // folder then holds only Chosen.gcode.
                Assert.Equal(new[] { "Chosen.gcode" }, Directory.GetFiles(dir).Select(Path.GetFileName));
                // No assertion follows, so the click only has to return without throwing after the
                // object's file has moved.
                Ui.Click(composer, "button13_Click_2");
            });
        }

        [Fact]
        public void FlatcamGcodeConvertsTheShownObjectIntoARepetrelFile()
        {
            ComposerTests.WithComposer(composer =>
            {
                Open(composer, "board_top", "G00 X0 Y0\nM03\nG01 X10 Y0 F100\nG04 P1\nM05\n");
                ActionObject board = composer.WORKINGACTIONOBJECT;
                string converted = Path.Combine(Path.GetDirectoryName(board.FULLFILENAME), "board_top.Repetrel.Gcode");
                Show(composer.TPGcode);
                Ui.DismissingMessages(() => Ui.Click(composer, "flatcamGcodeToolStripMenuItem_Click"));
                // Two-digit codes are shortened (G00 to G0, M03 to M3, G01 to G1, G04 to G4, M05
                // to M5), and the G1 cutting move gains "E.1" before its X. The output is written
                // beside the source as board_top.Repetrel.Gcode; the object then points at that
                // file and is coloured red.
                Assert.Equal("G0 X0 Y0\nM3\nG1 E.1 X10 Y0 F100\nG4 P1\nM5\n", File.ReadAllText(converted).Replace("\r", ""));
                Assert.EndsWith("board_top.Repetrel.Gcode", board.FULLFILENAME);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), board.COLOR.ToArgb());
            });
        }

        [Fact]
        public void FindInTheRawTextEditorSearchesAndReplacesTheRawText()
        {
            ComposerTests.WithComposer(composer =>
            {
                Open(composer, "rawfind", "G1 X10 Y0\n");
                GcodeEditor raw = composer.RTBRawText;
                raw.Text = "G1 X10 Y0\nG1 X10 Y10\n";
                // Assumes the raw editor sits directly on its tab page.
                Show((TabPage)raw.Parent);
                raw.SelectRange(1, 1);
                Item(raw, "findToolStripMenuItem").PerformClick();
                Control panel = composer.Controls.Find("panelFindReplace", true).Single();
                Control Find(string name) => panel.Controls.Find(name, true).Single();
                Assert.True(panel.Visible);
                Assert.Equal("G1 X10 Y10", Find("FindTextBox").Text);
                Find("FindTextBox").Text = "X10";
                Find("ReplaceTextBox").Text = "X20";
                Ui.DismissingMessages(((Button)Find("btnReplaceAll")).PerformClick);
                Assert.StartsWith("G1 X20 Y0\nG1 X20 Y10\n", raw.Text.Replace("\r", ""));
                // Replace All changed only the raw text editor. The working object's own editor
                // keeps "G1 X10 Y0" on row 0.
                Assert.Equal("G1 X10 Y0", composer.WORKINGACTIONOBJECT.GcodeEditor.GetLineText(0));
            });
        }
    }
}
