/*
 * Loads a small Gerber copper layer and a drill file through GerberActionObject. It checks the
 * shapes built, their bounds in millimetres, and the outline G-code the object generates.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Repetrel.Tests
{
    public class GerberTests
    {
        static string Write(string name, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "composer-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void GerberOutlinesMatchTracesAndPadsAndGenerateGcode()
        {
            Ui.Run(() =>
            {
                // FSLAX24 sets four decimal places, so X100000 is 10 mm and X200000 is 20 mm. D10,
                // a 1 mm circle, draws a trace from 0 to 10, and D11, a 2 mm square, flashes a pad
                // at 20. That gives bounds of −0.5 to 21 in X and −1 to 1 in Y.
                string board = Write("board.gtl", "%FSLAX24Y24*%\n%MOMM*%\n%ADD10C,1.0*%\n%ADD11R,2.0X2.0*%\n" +
                    "D10*\nX0Y0D02*\nX100000Y0D01*\nD11*\nX200000Y0D03*\nM02*\n");
                var gerber = new GerberActionObject();
                Assert.True(gerber.LoadFile(board));
                Assert.Equal(2, gerber.ShapesList.Count);
                Assert.Equal(-0.5, gerber.XMin, 2);
                Assert.Equal(21, gerber.XMax, 2);
                Assert.Equal(-1, gerber.YMin, 2);
                Assert.Equal(1, gerber.YMax, 2);

                // X21 Y1 is a corner of the square pad, and X10.5 Y0 is the round end of the
                // trace.
                gerber.GenerateGCode();
                string gcode = gerber.GcodeEditor.Text;
                Assert.Contains("G1 X21 Y1", gcode);
                Assert.Contains("G1 X10.5 Y0", gcode);

                string drill = Write("board.drl", "M48\nMETRIC\nT01C0.800\n%\nT01\nX10.0Y5.0\nM30\n");
                var holes = new GerberActionObject();
                Assert.True(holes.LoadFile(drill));
                Assert.Single(holes.ShapesList);
                // The 0.8 mm tool at (10, 5) becomes one circle, spanning 9.6 to 10.4 in X and 4.6
                // to 5.4 in Y.
                Assert.Equal(9.6, holes.XMin, 2);
                Assert.Equal(5.4, holes.YMax, 2);
            });
        }
    }
}
