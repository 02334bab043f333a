/*
 * Runs composer actions whose output location comes from Utils.Constants.InstallationPath or from
 * the source file's folder, then checks the file written there and the object added to the tree.
 * Last returns the action object of the last child under the tree's first root, which these tests
 * take as the object the action just added. One fact also checks that the G-code numbers keep
 * decimal points under a culture that formats numbers with a decimal comma.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Jobs on a first start (the tests run with an empty home folder) and on this system's paths.
    /// </summary>
    public class FirstStartTests
    {
        static ActionObject Last(ProjectComposer composer) =>
            composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Last().ACTIONOBJECT;

        [Fact]
        public void PocketGcodeIsWrittenToTheRecipesFolderAndOpens()
        {
            ComposerTests.WithComposer(composer =>
            {
                Ui.Click(composer, "button16_Click");
                var pocket = Assert.IsType<GcodeActionObject>(Last(composer));
                // Replacing backslashes with slashes lets a path built with backslashes split into
                // its folder on Unix, so it compares equal to Path.Combine's result.
                Assert.Equal(Path.Combine(Utils.Constants.InstallationPath, "Recipes"), Path.GetDirectoryName(pocket.FULLFILENAME.Replace('\\', '/')));
                Assert.Contains("G1", File.ReadAllText(pocket.FULLFILENAME));
                // On a machine whose numbers take a decimal comma the G-code still has points.
                ModeAndHistoryTests.Field<NumericUpDown>(composer, "NUDPocketCenterX").Value = 10.5m;
                ModeAndHistoryTests.Field<NumericUpDown>(composer, "NUDPocketDeltaX").Value = 20;
                ModeAndHistoryTests.Field<NumericUpDown>(composer, "NUDPocketDeltaY").Value = 10;
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Under de-DE, 10.5 formats as "10,5". Restoring the culture in finally keeps the
                // change from reaching later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try { Ui.Click(composer, "button16_Click"); }
                finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
                string gcode = File.ReadAllText(Last(composer).FULLFILENAME);
                Assert.Matches(@"X-?\d+\.\d", gcode);
                // Expects an X value with a decimal point and no digit-comma-digit pair anywhere
                // in the file.
                Assert.DoesNotMatch(@"\d,\d", gcode);
            });
        }

        [Fact]
        public void JobGcodeGoesToThePrintHistoryFolder()
        {
            ComposerTests.WithComposer(composer =>
            {
                string gcode = Path.Combine(HostTests.Dir("history"), "part.gcode");
                File.WriteAllText(gcode, "G1 X10 Y10 F600\n");
                composer.openGCodeandAdd2Treeview(gcode, 0, 0, 0);
                Ui.Click(composer, "createGcodeForJobToolStripMenuItem_Click");
                // The job is written under a fixed file name in InstallationPath/PrintHistory, and
                // M30 marks its end.
                string job = File.ReadAllText(Path.Combine(Utils.Constants.InstallationPath, "PrintHistory", "CurrentZalnotraJobGcodeJobFile.Gcode"));
                Assert.Contains("G1 X10 Y10", job);
                Assert.Contains("M30 ;End of Print Job", job);
            });
        }

        [Fact]
        public void SlaSliceWritesLayerImagesIntoTheSlicedImagesFolder()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("sla");
                composer.openSTLandAdd2Treeview(HostTests.Cube(Path.Combine(dir, "cube.stl"), 10, 10));
                // Selecting the cube's node makes the slice act on it.
                composer.treeViewActionObjects.SetSelectNode(Last(composer).treeNode);
                Ui.Click(composer, "sliceAndExportImageToolStripMenuItem_Click");
                string images = Path.Combine(dir, "SlicedImages");
                // Waits, pumping messages, until cube.stl appears in SlicedImages next to the STL.
                // It then expects at least two image*.png files there.
                HostTests.PumpUntil(() => File.Exists(Path.Combine(images, "cube.stl")));
                Assert.True(Directory.GetFiles(images, "image*.png").Length > 1);
            });
        }

        [Fact]
        public void TextIsCreatedOnFreshSettings()
        {
            ComposerTests.WithComposer(composer =>
            {
                Control Find(string name) => composer.Controls.Find(name, true).Single();
                Find("txtPhrase").Text = "First";
                // The font box takes the TypeConverter's string for a 20-point generic sans-serif
                // font, the same form the converter reads back.
                Find("txtboxFont").Text = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font)).ConvertToString(new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20));
                // The button lies on a tab page not shown, where PerformClick does nothing.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find("btnCreate"), new object[] { EventArgs.Empty });
                var text = Assert.IsType<FontActionObject>(Last(composer));
                Assert.Equal("First", text.TEXT);
                // With fresh settings, new text takes head type 0.
                Assert.Equal((HeadType)0, text.HeadTypeIndex);
                // A phrase that a file name can't hold still makes its text.
                Find("txtPhrase").Text = "1/2";
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find("btnCreate"), new object[] { EventArgs.Empty });
                Assert.Equal("1/2", Assert.IsType<FontActionObject>(Last(composer)).TEXT);
            });
        }
    }
}
