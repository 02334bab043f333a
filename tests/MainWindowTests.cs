/*
 * Tests that drive the composer from the main window and check the results in its controls. One
 * test converts a DXF line from the tree's context menu, first with an installed head and then
 * with one that is not installed. Others import pick-and-place CSV and DipTrace files into the PCB
 * grid, open a CNC file and look for red in the view, and wait for the status line's print time.
 * The last saves a project and opens it again. Each test runs inside HostTests.WithMainWindow in
 * its own folder from HostTests.Dir, and reaches handlers and private fields by name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// What the main window hands the composer: printer state, grids, editor, colours, print
    /// time and projects.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void ConvertToGcodeFromTheTreeMenuAsksOnlyForAHeadThatIsNotInstalled()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                var doc = new DxfDocument();
                doc.AddEntity(new Line(new Vector2(0, 0), new Vector2(30, 0)));
                string dxf = Path.Combine(HostTests.Dir("convert"), "line.dxf");
                doc.Save(dxf);
                composer.openDXFandAdd2Treeview(dxf);
                var node = ComposerTests.Objects(composer).Single();
                composer.treeViewActionObjects.SelectedNode = node;
                // The convert item is looked up by name in the drop-down of the context menu's
                // "propertiesToolStripMenuItem". Renaming either item breaks the lookup or the
                // cast.
                var convert = ((ToolStripMenuItem)composer.treeViewActionObjects.ContextMenuStrip.Items["propertiesToolStripMenuItem"]).DropDownItems["toolStripMenuItem23"];

                // Position 0 is T11, installed.
                composer.NudHeadIndex.Value = 0;
                // DismissingMessages returns the texts of the message boxes it closed during the
                // click. The installed head must not raise the question, and its G-code must hold
                // the line's end, X30, and the program end, M30.
                Assert.DoesNotContain("Current Head is NOT Registered?", Ui.DismissingMessages(convert.PerformClick));
                Assert.Contains("X30", node.ACTIONOBJECT.GcodeEditor.Text);
                Assert.Contains("M30", node.ACTIONOBJECT.GcodeEditor.Text);
                // Position 5 is T21, not installed.
                composer.NudHeadIndex.Value = 5;
                // The same click on the same node must now raise the question, because only the
                // head index has changed.
                Assert.Contains("Current Head is NOT Registered?", Ui.DismissingMessages(convert.PerformClick));
            });
        }

        [Fact]
        public void PickAndPlaceImportsFillThePcbGridInItsColumns()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string dir = HostTests.Dir("pnp"), csv = Path.Combine(dir, "board.csv"), asc = Path.Combine(dir, "board.asc");
                // The CSV is tab-separated with quoted fields and four empty columns between Y and
                // Nozzle. The coordinates carry an "mm" suffix, which must be gone in the grid.
                File.WriteAllText(csv, "Designator\tSide\tX\tY\t\t\t\t\tNozzle\tRotation\tFeeder\n\"R1\"\t\"T\"\t\"12.5mm\"\t\"7mm\"\t\t\t\t\t\"N1\"\t\"90\"\t\"F1\"\n");
                Ui.Picking(() => Ui.Click(composer, "iMPORTEASYEDAPNPFileToolStripMenuItem_Click"), csv);
                DataGridViewRow row = composer.DGVPickPlacePCBData.Rows[0];
                // The first six cells are the designator, the string "True", X and Y without "mm",
                // the side and the rotation. The designator also lands in the "Part#" column.
                Assert.Equal(new object[] { "R1", "True", "12.5", "7", "T", "90" }, row.Cells.Cast<DataGridViewCell>().Take(6).Select(c => c.Value).ToArray());
                Assert.Equal("R1", row.Cells["Part#"].Value);

                // A DipTrace component: its fields at their line offsets in the component block.
                var lines = new string[56];
                // Lines left null are written as empty lines by string.Join, so each field keeps
                // its line index within the block.
                lines[0] = "\"RES\"R2";
                lines[1] = "(Value \"10k\")";
                lines[2] = "(Pattern \"0805\")";
                lines[4] = "(X 3.5)";
                lines[5] = "(Y 4)";
                lines[15] = "(Description \"Resistor\")";
                lines[32] = "(Angle 2)";
                lines[45] = "(Enabled \"Y\")";
                lines[54] = "(Side \"s\" \"Top\")";
                // The component's first line follows "(Component " directly, so "(Component
                // \"RES\"R2" opens the block.
                File.WriteAllText(asc, "(Components\n(Component " + string.Join("\n", lines));
                Ui.Picking(() => Ui.Click(composer, "importDipTraceASCFileToolStripMenuItem_Click"), asc);
                row = composer.DGVPickPlacePCBData.Rows[0];
                // The whole row is compared, so the grid must have exactly these ten cells. The
                // Angle 2 line is expected as rotation "180", and the part name is split into its
                // "RES" prefix and "R2".
                Assert.Equal(new object[] { "R2", "Y", "3.5", "4", "Top", "180", "10k", "RES", "0805", "Resistor" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
            });
        }

        [Fact]
        public void ACncFileOpensIntoTheEditorAndTheViewPaintsIt()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string cnc = Path.Combine(HostTests.Dir("cnc"), "square.nc");
                File.WriteAllText(cnc, "N10 G0 X100 Y100 Z5\nN20 G1 Z-1 F100\nN30 G1 X200 Y100\nN40 G1 X200 Y200\nN50 M30\n");
                Ui.Picking(() => Ui.Click(composer, "aDDCNCFILEToolStripMenuItem_Click"), cnc);
                var part = Assert.IsType<CNCActionObject>(ComposerTests.Objects(composer).Single().ACTIONOBJECT);
                Assert.Contains("G1 X200 Y200", composer.RTBGCodeEditor.Text);
                // The view paints its cuts in red.
                main.View.Refresh();
                // Every pixel of the grabbed view is scanned, with index i mapped to x = i % Width
                // and y = i / Width. The test passes if any pixel has red above 150 and green and
                // blue below 80.
                using (Bitmap shot = main.View.GrabScreenshot())
                    Assert.Contains(Enumerable.Range(0, shot.Width * shot.Height).Select(i => shot.GetPixel(i % shot.Width, i / shot.Width)), c => c.R > 150 && c.G < 80 && c.B < 80);
                // The rapid G0 is drawn from where the tool was to its target.
                var rapid = ImportSlipTests.DrawnLines(main, part).First();
                // If the first drawn line had equal ends, the rapid would have been drawn starting
                // at its own target.
                Assert.NotEqual(rapid[0], rapid[1]);
            });
        }
    
        [Fact]
        public void TheStatusLineShowsTheHeadsAndCalculatedPrintTimeOfAGcodeFile()
        {
            HostTests.WithMainWindow(main =>
            {
                string gcode = Path.Combine(HostTests.Dir("printtime"), "line.gcode");
                // The feed move is 100 mm at F600, which is 10 mm/s. The rapid goes from (100,0)
                // to (0,50), so its length is sqrt(100² + 50²) = 111.8 mm, the value expected on
                // the status line.
                File.WriteAllText(gcode, "G21\nG90\nT11\nG1 X0 Y0 F6000\nG1 X100 Y0 E5 F600\nG0 X0 Y50 F6000\nM30\n");
                Ui.Picking(() => Ui.Click(main.Composer, "addGcodeFileToolStripMenuItem_Click"), gcode);
                // The label is a private field of MainForm, so it is read by reflection.
                var status = (ToolStripStatusLabel)typeof(MainForm).GetField("status", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                // PumpUntil keeps the message loop running until the text holds a calculated time
                // and no longer shows "(calculating)".
                HostTests.PumpUntil(() => status.Text.Contains("calculated") && !status.Text.Contains("(calculating)"));
                // 100 mm at 10 mm/s, with acceleration, and the rapid move back.
                Assert.Matches(@"^Heads used: 0; estimated [\d:]+, calculated 00:00:11; moves 100 mm, rapid 111.8 mm$", status.Text);
                // A file that can't be read is told there.
                ComposerTests.Objects(main.Composer).Single().ACTIONOBJECT.GcodeEditor.ReadFile(gcode + ".gone");
                // After a failed read, the status line must name the missing file.
                Assert.Contains("line.gcode.gone", status.Text);
            });
        }
    
        [Fact]
        public void ASavedProjectOpensItsObjectsFromTheProjectFolder()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string dir = HostTests.Dir("project-menu"), gcode = Path.Combine(dir, "part.gcode"), file = Path.Combine(dir, "menu.hyproj");
                composer.openSTLandAdd2Treeview(HostTests.Cube(Path.Combine(dir, "cube.stl"), 0, 0));
                File.WriteAllText(gcode, "G1 X10 Y10 F600\n");
                composer.openGCodeandAdd2Treeview(gcode, 0, 0, 0);
                // The first object, the cube STL, gets an X offset of 12 so the test can check
                // that offsets survive the save and the open.
                ComposerTests.Objects(composer)[0].ACTIONOBJECT.xOffset = 12;
                var menu = (ToolStripMenuItem)main.MainMenuStrip.Items["Project"];
                Ui.Picking(() => menu.DropDownItems["SaveProject"].PerformClick(), file);
                // Ui.Picking answers both file dialogs with the same project file.
                Ui.Picking(() => menu.DropDownItems["OpenProject"].PerformClick(), file);

                // The test expects the opened objects after the two already in the tree, so it
                // skips those two.
                var opened = ComposerTests.Objects(composer).Skip(2).Select(n => n.ACTIONOBJECT).ToArray();
                Assert.Equal(new[] { ActionType.STLFile, ActionType.Gcode }, opened.Select(o => o.actionType).ToArray());
                Assert.Equal(12, opened[0].xOffset);
                // The files are expected under InstallationProjectPath in a folder named after the
                // project. Separators are turned to '/' before the paths are compared.
                string folder = Path.Combine(SerializableTreeCollection.InstallationProjectPath, "menu").Replace('\\', '/');
                Assert.Equal(new[] { Path.Combine(folder, "cube.stl"), Path.Combine(folder, "part.gcode") }, opened.Select(o => o.FULLFILENAME.Replace('\\', '/')).ToArray());
                Assert.Contains("G1 X10 Y10", opened[1].GcodeEditor.Text);
            });
        }
    }
}
