/*
 * Checks three companion parts of the program through their public calls: the print-time total
 * that PTCModuleLib.PTC sums over a G-code file, the instructions that Hpgl.HpglFile parses from
 * HPGL text, and the recent-file list that Utils.RegMemory keeps and turns into menu items. Each
 * test writes a temporary file, runs the code on it and deletes the file before asserting, so a
 * failing assertion leaves no file behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Hpgl.Instructions;
using Xunit;

namespace Repetrel.Tests
{
    public class CompanionTests
    {
        [Fact]
        public void PrintTimeAddsMovesOverFeedRatesAndDwells()
        {
            Ui.Run(() =>
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, string.Join("\n",
                    "G21 G90 ; mm, absolute",
                    "G1 X30 F600",       // 30 mm at 10 mm/s: 3 s
                    "G1 Y40",            // 40 mm, same feed: 4 s
                    "M92 X80",           // a setting, not a move
                    "G4 P500",           // 0.5 s
                    "G91",
                    "G1 X-30 Y-40 F1200", // 50 mm at 20 mm/s: 2.5 s
                    "G20",
                    "G1 X1 F60"));        // 1 inch at 1 inch/s: 1 s
                // The test calls Initialize, SetPreMcode, ProcessGcodeFile and Finished in this
                // order, and it reads the total only after Finished.
                var ptc = new PTCModuleLib.PTC();
                ptc.Initialize();
                ptc.SetPreMcode(null);
                ptc.ProcessGcodeFile(file);
                ptc.Finished();
                File.Delete(file);
                // Traced from the lines above, F600 is 10 mm/s, so X30 takes 3 s and the modal Y40
                // takes 4 s. M92 adds nothing and G4 P500 adds 0.5 s. Under G91, X-30 Y-40 is a 50
                // mm move, and at F1200 (20 mm/s) it takes 2.5 s. After G20, X1 at F60 is one inch
                // at one inch per second, so 1 s. The total is 3 + 4 + 0.5 + 2.5 + 1 = 11,
                // compared to six decimal places.
                Assert.Equal(11.0, ptc.GetTotalTimeInSeconds(), 6);
            });
        }

        [Fact]
        public void HpglFileGivesPenStatesAndAbsolutePositions()
        {
            Ui.Run(() =>
            {
                string file = Path.GetTempFileName();
                File.WriteAllText(file, "IN;SP1;PU100,200;PD300,200,300,400;PR-50,0;PU;PA0,0;");
                var instructions = new Hpgl.HpglFile(file).Instructions;
                File.Delete(file);

                // IN and SP1 are expected to yield no instruction. A PU or PD with coordinates
                // gives a pen instruction followed by one PlotAbsolute per point pair, and a bare
                // PU gives only PenUp.
                Assert.Equal(new[] { "PenUp", "PlotAbsolute", "PenDown", "PlotAbsolute", "PlotAbsolute", "PlotAbsolute", "PenUp", "PlotAbsolute" },
                    instructions.Select(i => i.GetType().Name));
                // PR-50,0 is expected to be resolved against the last point, 300,400, giving the
                // absolute point 250,400.
                Assert.Equal(new[] { "100,200", "300,200", "300,400", "250,400", "0,0" },
                    instructions.OfType<PlotAbsolute>().Select(p => p.X + "," + p.Y));
            });
        }

        [Fact]
        public void FileOpenedTwiceStandsOnceFirstInItsRecentList()
        {
            Ui.Run(() =>
            {
                string first = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".stl");
                string second = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".stl");
                File.WriteAllText(first, "");
                File.WriteAllText(second, "");
                Assert.True(Utils.RegMemory.RegisterFileToOpen(first));
                Assert.True(Utils.RegMemory.RegisterFileToOpen(second));
                Assert.True(Utils.RegMemory.RegisterFileToOpen(first));

                var menu = new ToolStripMenuItem();
                Utils.RegMemory.PopulateTSMIWithRecentFiles(menu, Utils.RegMemory.STLFileHistory, "STL");
                var tags = menu.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag).ToList();
                File.Delete(first);
                File.Delete(second);

                // The menu's first tag is OPEN.STL, then the recent files, newest first.
                // Registering first again moves it ahead of second rather than adding a copy,
                // which Assert.Single checks.
                Assert.Equal(new[] { "OPEN.STL", first, second }, tags.Take(3));
                Assert.Single(tags, first);
                // GetTempPath ends with a separator, so both sides are trimmed before the
                // remembered folder is compared.
                Assert.Equal(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), Utils.RegMemory.GetLastdirectoryUsed("STL").TrimEnd(Path.DirectorySeparatorChar));
            });
        }
    }
}
