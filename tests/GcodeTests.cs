/*
 * Writes small G-code and pcode files to a temp folder and loads them into action objects. It then
 * checks what each object derives: editor lines, file type, layer list, extents and heads used. It
 * also checks how GCodeShort parses single lines. Layered holds a three-line header and two
 * layers. Each layer opens with an announce comment, M790, M756 and a Z move, and the second layer
 * ends in a G3 arc.
 */
using System.IO;
using System.Linq;
using Repetrel;
using Repetrel.GcodeClasses;
using Xunit;

namespace Repetrel.Tests
{
    public class GcodeTests
    {
        static string Write(string name, string text)
        {
            // Files go into a composer-tests folder under the temp path, which is created if
            // missing. A file with the same name is overwritten on each call.
            string path = Path.Combine(Path.GetTempPath(), "composer-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        const string Layered =
            "G21\nG90\nT0\n" +
            ";announce new layer 1\nM790 ;execute any new layer actions\nM756 S0.2\nG1 Z0.2 F600\n" +
            "G0 X0 Y0\nG1 X10 Y0 E1\nG1 X10 Y10 E2\n" +
            ";announce new layer 2\nM790 ;execute any new layer actions\nM756 S0.2\nG1 Z0.4\n" +
            "G1 X0 Y10 E3\nG3 X0 Y0 I0 J-5 E4\n";

        [Fact]
        public void GcodeFileOpensWithTextLayersAndMoves()
        {
            Ui.Run(() =>
            {
                var ao = new GcodeActionObject(GCODEFILETYPE.NC);
                Assert.True(ao.LoadFile(Write("part.gcode", Layered)));

                // Layered has 16 lines: 3 header lines, 7 in layer 1 and 6 in layer 2. The
                // trailing newline adds no line.
                Assert.Equal(16, ao.GcodeEditor.gcodeBytesList.Count);
                Assert.StartsWith("G21", ao.GcodeEditor.Text);
                Assert.Equal(GCODEFILETYPE.NORMAL, ao.GcodeFileType);
                Assert.Equal(2, ao.ListLayerInfos.Count);
                // Line indexes start at 0: 3 is the first announce comment and 4 is the M790 after
                // it. Layer ids also start at 0, and LayerStep is 0.4 − 0.2.
                Assert.Equal(4, ao.ListLayerInfos[0].StartLine);
                Assert.Equal(0.2f, ao.ListLayerInfos[0].LayerHeight, 3);
                Assert.Equal(0.4f, ao.ListLayerInfos[1].LayerHeight, 3);
                Assert.Equal(0.2f, ao.ListLayerInfos[1].LayerStep, 3);
                Assert.Equal(1, ao.ListLayerInfos[1].LayerID);
                Assert.True(ao.IsReadyGcodePreview);
                // XMin comes from the arc, not the straight moves. G3 runs counter-clockwise from
                // (0,10) to (0,0) around (0,5), with radius 5, and passes (−5,5).
                Assert.Equal(-5, ao.XMin, 1);
                Assert.Equal(10, ao.XMax, 3);
                Assert.Equal(0, ao.YMin, 3);
            });
        }
    
        [Fact]
        public void PcodeAndProjectFilesOpen()
        {
            Ui.Run(() =>
            {
                var pcode = new PcodeActionObject();
                // This file, named part.raster.pcode, is expected to load as RASTER, with one
                // editor line per G-code line.
                Assert.True(pcode.LoadFile(Write("part.raster.pcode", "G0 X0 Y0\nG1 X5 Y5 F100\n")));
                Assert.Equal(GCODEFILETYPE.RASTER, pcode.GcodeFileType);
                Assert.Equal(2, pcode.GcodeEditor.gcodeBytesList.Count);

                var project = new ProjectActionObject();
                Assert.True(project.LoadFile(Write("project.gcode", "T1\nG1 X5 Y5 E1\n")));
                // headsUsed is indexed by the T number, so T1 sets entry 1 and FirstHeadIndex is
                // 1. The single extruding move is expected to give StlHeadList[0] some triangles.
                Assert.True(project.headsUsed[1]);
                Assert.True(project.StlHeadList[0].TriangleCount > 0);
                Assert.Equal(1, project.FirstHeadIndex);
            });
        }

        [Fact]
        public void LineParserReadsCommandParametersHeadAndFeature()
        {
            Ui.Run(() =>
            {
                var arc = new GCodeShort("G2.1 X1.5 Y-2 I3 ; perimeter");
                // The trailing "; perimeter" comment sets Type. A letter missing from the line,
                // here Z, leaves its has-flag false.
                Assert.Equal(210, arc.compressedCommand);
                Assert.True(arc.hasX && arc.hasY && arc.hasI);
                Assert.False(arc.hasZ);
                Assert.Equal(-2f, arc.y);
                Assert.Equal(GcodeShortType.Perimeter, arc.Type);

                var tool = new GCodeShort("T12");
                Assert.True(tool.hasHeadNumber);
                // The tool number is turned into a head index: T12 gives 1.
                Assert.Equal(1, (int)tool.HeadIndex);

                var comment = new GCodeShort(";announce new layer 7");
                // A comment line is flagged as such, yet the layer number in the announce text is
                // still parsed into layer.
                Assert.True(comment.IsCommentLine);
                Assert.Equal(7, comment.layer);
            });
        }
    }
}
