/*
 * Drives the main window through its menus and checks the composer underneath it. Each test opens
 * a file in a window from HostTests.WithMainWindow and reaches a menu entry in one of two ways:
 * Click walks the visible menu path by item text, and Field fetches the composer's own item by its
 * declared field name. The test then asserts on the composer's mode, editor text, tree or split
 * layout. The simulation, raster and undo tests depend on the order in which jobs are sent, images
 * are opened or move history is pushed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Repetrel.GcodeClasses;
using Utils;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// The main window's Mode and Edit menus, and the host jobs and menu entries of the composer
    /// it joins: the multi-print editor, raster G-code, recent files, undo and redo.
    /// </summary>
    public class ModeAndHistoryTests
    {
        /// <summary>
        /// Reads a composer field of any visibility by its exact declared name. A name that doesn't
        /// match makes GetField return null, so the test fails with a NullReferenceException
        /// instead of an assertion message.
        /// </summary>
        internal static T Field<T>(ProjectComposer composer, string name) =>
            (T)typeof(ProjectComposer).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(composer);

        /// <summary>
        /// Follows a menu path by item text. Every entry but the last must be a ToolStripMenuItem
        /// whose drop-down holds the next entry, and the last one is clicked. Single throws when no
        /// item, or more than one, carries a given text, so a renamed or duplicated entry fails the
        /// test; an empty path throws at Last.
        /// </summary>
        internal static void Click(ToolStrip menu, params string[] path)
        {
            ToolStripItemCollection items = menu.Items;
            foreach (string text in path.Take(path.Length - 1))
                items = ((ToolStripMenuItem)items.Cast<ToolStripItem>().Single(i => i.Text == text)).DropDownItems;
            items.Cast<ToolStripItem>().Single(i => i.Text == path.Last()).PerformClick();
        }

        static string WriteGcode(string dir)
        {
            string file = Path.Combine(dir, "part.gcode");
            // The final move, G1 X20 Y10, is the line the simulation test looks for in the editor.
            File.WriteAllText(file, "T11\nG1 X10 Y10 F1200\nG1 X20 Y10\n");
            return file;
        }

        [Fact]
        public void SimulationModeLoadsTheLastJobSentAndComposingGoesBack()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                composer.openGCodeandAdd2Treeview(WriteGcode(HostTests.Dir("mode-simulation")));
                // The job is sent before the mode switch because Simulation shows the last job
                // sent, not just the file that was opened.
                composer.StartPrintJob();
                Click(main.MainMenuStrip, "Mode", "Simulation");
                Assert.Equal(OperationMode.Simulation, composer.Mode);
                Assert.Contains("G1 X20 Y10", composer.GetProjectActionObject().GcodeEditor.Text);
                Assert.True(Field<SplitContainer>(composer, "splitContainerComposeer").Panel1Collapsed);
                Click(main.MainMenuStrip, "Mode", "Composing");
                Assert.Equal(OperationMode.Composing, composer.Mode);
                Assert.False(Field<SplitContainer>(composer, "splitContainerComposeer").Panel1Collapsed);
            });
        }

        [Fact]
        public void MultiPrintEditorOpensEachStlObjectInTheSlicer()
        {
            HostTests.WithMainWindow(main =>
            {
                string dir = HostTests.Dir("multi-print"), a = Path.Combine(dir, "a.stl"), b = Path.Combine(dir, "b.stl");
                main.Composer.openSTLandAdd2Treeview(HostTests.Cube(a, 0, 0));
                main.Composer.openSTLandAdd2Treeview(HostTests.Cube(b, 30, 0));
                Field<ToolStripMenuItem>(main.Composer, "openSlic3rMultiPrintEditorToolStripMenuItem").PerformClick();
                // Reads a process's arguments from the Linux proc file system, where they are
                // separated by NUL characters. A process that exits between listing and reading
                // yields an empty string instead of an exception.
                string CommandLine(Process p) { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline"); } catch (IOException) { return ""; } }
                Process slicer = null;
                // Polls until a slicer process whose arguments mention this test's folder appears,
                // so slicers started for anything else are ignored. The lambda also stores the
                // match in slicer.
                HostTests.PumpUntil(() => (slicer = Process.GetProcessesByName("prusa-slicer").FirstOrDefault(p => CommandLine(p).Contains(dir))) != null);
                Assert.NotNull(slicer);
                string[] arguments = CommandLine(slicer).Split('\0');
                // The process is killed before the last assertion, so a failing check does not
                // leave the slicer running.
                slicer.Kill();
                // Both files must be passed, in the order they were added to the tree.
                Assert.Equal(new[] { a, b }, arguments.Where(arg => arg.EndsWith(".stl")));
            });
        }

        [Fact]
        public void RasterGcodeRowsComeFromTheImagesPixels()
        {
            HostTests.WithMainWindow(main =>
            {
                string dir = HostTests.Dir("raster-rows"), file = Path.Combine(dir, "image.png"), other = Path.Combine(dir, "other.png");
                using (var image = new Bitmap(60, 2))
                {
                    using (var g = Graphics.FromImage(image)) g.Clear(Color.White);
                    // Row 0 stays white and row 1 turns black at every even x, 30 pixels in all,
                    // which gives the alternating second row checked below.
                    for (int x = 0; x < 60; x += 2) image.SetPixel(x, 1, Color.Black);
                    image.Save(file);
                }
                using (var image = new Bitmap(80, 4)) image.Save(other);
                main.Composer.openBitMapandAdd2Treeview(file);
                // A larger image opened next leaves the first one's rows as they are.
                main.Composer.openBitMapandAdd2Treeview(other);
                Field<ToolStripMenuItem>(main.Composer, "toolStripMenuItemCreateRasterGcode").PerformClick();
                // First is expected to be the 60-pixel image, which was opened before the 80-pixel
                // one.
                var bitmap = main.Composer.GetListActionObjects(main.Composer.treeViewActionObjects.Nodes, TreeNodeType.Gerber).OfType<BitmapActionObject>().First();
                // White is '{', black '<': one character per pixel, a row per line.
                string rows = "$" + new string('{', 60) + "~\n$" + string.Concat(Enumerable.Repeat("<{", 30)) + "~\n";
                // Carriage returns are dropped so the check holds for either line ending.
                Assert.Contains(rows, bitmap.GcodeEditor.Text.Replace("\r", ""));
            });
        }

        [Fact]
        public void ARecentGcodeFileEntryOpensTheFile()
        {
            HostTests.WithMainWindow(main =>
            {
                string file = WriteGcode(HostTests.Dir("recent-gcode-entry"));
                Assert.True(RegMemory.RegisterFileToOpen(file));
                var addGcode = Field<ToolStripMenuItem>(main.Composer, "tsmiAddGCode");
                // The test relies on the private mouse-over handler to fill the drop-down with
                // recent entries. It is invoked by reflection, with the menu item as sender,
                // instead of moving a pointer.
                typeof(ProjectComposer).GetMethod("addGcodeFileToolStripMenuItem_MouseOver", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main.Composer, new object[] { addGcode, EventArgs.Empty });
                addGcode.DropDownItems.OfType<ToolStripRecentFileMenuItem>().Single(i => (string)i.Tag == file).PerformClick();
                // The opened file must become the only child of the first top-level node.
                Assert.Equal(file, main.Composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Single().ACTIONOBJECT.FULLFILENAME);
            });
        }

        [Fact]
        public void EditUndoRedoActOnTheEditorAndUndoMoveOnTheObject()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                composer.openGCodeandAdd2Treeview(WriteGcode(HostTests.Dir("undo-redo-edit")));
                // The G-code tab is found anywhere below the composer and selected, so that
                // getVisibleFCTB returns the editor on that page.
                var page = (TabPage)composer.Controls.Find("TPGcode", true).Single();
                ((TabControl)page.Parent).SelectedTab = page;
                GcodeEditor editor = composer.getVisibleFCTB();
                editor.GotoLastLine();
                editor.InsertString("G1 X30 Y10\n");
                Assert.Contains("G1 X30 Y10", editor.Text);
                Field<ToolStripMenuItem>(composer, "toolStripMenuItemUndo").PerformClick();
                Assert.DoesNotContain("G1 X30 Y10", editor.Text);
                Field<ToolStripMenuItem>(composer, "toolStripMenuItemRedo").PerformClick();
                Assert.Contains("G1 X30 Y10", editor.Text);

                var node = (ActionObjectTreeNode)composer.treeViewActionObjects.Nodes[0].Nodes[0];
                composer.treeViewActionObjects.SelectedNode = node;
                // History is pushed both before and after the change. The first entry holds
                // xOffset 0 and the second holds 25, so Undo move goes back to 0 and Redo move
                // returns to 25.
                composer.PushActionObjectMoveHistory();
                node.ACTIONOBJECT.xOffset = 25;
                composer.PushActionObjectMoveHistory();
                Click(main.MainMenuStrip, "Edit", "Undo move");
                Assert.Equal(0, node.ACTIONOBJECT.xOffset);
                Click(main.MainMenuStrip, "Edit", "Redo move");
                Assert.Equal(25, node.ACTIONOBJECT.xOffset);
            });
        }
    }
}
