/*
 * Tests of the loaders and generators behind each kind of object. They cover STL in ASCII and
 * binary, with placement, written copies and the bed bounds; PLY in ASCII and little-endian
 * binary; CNC tool paths; probe point clouds; Delaunay triangulation; pick-and-place CSV; SMS XML;
 * and drawing documents that are saved, reopened and turned into machine moves. Further tests
 * cover bitmap raster engraving, the grey adjustments of a photo object, the text-object dialog
 * and a project tree rebuilt from a binary-serialized file. The Tetra fixture, WriteBinaryStl and
 * OpenStl serve the STL tests. WriteImage builds PNG inputs. Tests without a composer run through
 * Ui.Run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using OpenTK;
using Repetrel.ZalnotraActionObject;
using Xunit;

namespace Repetrel.Tests
{
    public class ModelTests
    {
        // A tetrahedron with bounds (0,0,0)-(10,20,30).
        static readonly Vector3[][] Tetra =
        {
            new[] { new Vector3(0, 0, 0), new Vector3(0, 20, 0), new Vector3(10, 0, 0) },
            new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 0, 30) },
            new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(0, 20, 0) },
            new[] { new Vector3(10, 0, 0), new Vector3(0, 20, 0), new Vector3(0, 0, 30) },
        };

        /// <summary>
        /// Writes Tetra in binary STL layout, little-endian as BinaryWriter always is. The layout
        /// is an 80-byte header, a uint32 facet count, then 50 bytes per facet, so the four facets
        /// give 84 + 4 × 50 = 284 bytes.
        /// </summary>
        static void WriteBinaryStl(string file, string header)
        {
            using (var w = new BinaryWriter(File.Create(file)))
            {
                var h = new byte[80];
                // The header is padded with zero bytes. CopyTo throws if the text is longer than
                // 80 ASCII bytes.
                Encoding.ASCII.GetBytes(header).CopyTo(h, 0);
                w.Write(h);
                w.Write((uint)Tetra.Length);
                foreach (var f in Tetra)
                {
                    // The Vector3.Zero put in front of the three corners is written as the facet
                    // normal.
                    foreach (var v in new[] { Vector3.Zero }.Concat(f)) { w.Write(v.X); w.Write(v.Y); w.Write(v.Z); }
                    w.Write((ushort)0);
                }
            }
        }

        /// <summary>
        /// Sets FULLFILENAME before loading and fails the test if LoadFile returns false.
        /// </summary>
        static STLActionObject OpenStl(string file)
        {
            var stl = new STLActionObject { FULLFILENAME = file };
            Assert.True(stl.LoadFile(file));
            return stl;
        }

        [Fact]
        public void StlFilesOpenAndTheirPlacedTrianglesAreWritten()
        {
            Ui.Run(() =>
            {
                string dir = HostTests.Dir("stl"), outDir = HostTests.Dir("stl-out");
                var ascii = new StringBuilder("solid tetra\n");
                // The last facet has two equal corners: it is read, but not written out.
                foreach (var f in Tetra.Concat(new[] { new[] { new Vector3(1, 1, 1), new Vector3(1, 1, 1), new Vector3(2, 1, 1) } }))
                    ascii.Append("facet normal 0 0 0\nouter loop\n" + string.Concat(f.Select(v => $"vertex {v.X} {v.Y} {v.Z}\n")) + "endloop\nendfacet\n");
                // The ASCII file holds the four Tetra facets plus the degenerate fifth one.
                File.WriteAllText(Path.Combine(dir, "a.stl"), ascii + "endsolid tetra\n");
                WriteBinaryStl(Path.Combine(dir, "b.stl"), "exported by a CAD program");

                var a = OpenStl(Path.Combine(dir, "a.stl"));
                var b = OpenStl(Path.Combine(dir, "b.stl"));
                // Both readers keep every facet they read: five from the ASCII file and four from
                // the binary one.
                Assert.Equal(5, a.stlTriangleList.Count);
                Assert.Equal(4, b.stlTriangleList.Count);
                foreach (var stl in new[] { a, b })
                {
                    Assert.Equal(new[] { 0f, 10, 0, 20, 0, 30 }, new[] { stl.XMin, stl.XMax, stl.YMin, stl.YMax, stl.ZMin, stl.ZMax });
                    // Scaled twice in X and turned 90 degrees about Z round the centre (5,10,15), then moved.
                    stl.scaleX = 2;
                    stl.rotationZ = 90;
                    stl.xOffset = 100;
                    stl.yOffset = 50;
                    // The transformed copy is written into outDir under the same file name, as the
                    // read-back below expects.
                    stl.ProcessStlFileandWriteToFile(outDir);
                }

                foreach (string name in new[] { "a.stl", "b.stl" })
                {
                    var written = new StlObject();
                    Assert.True(written.LoadFile(Path.Combine(outDir, name)));
                    Assert.Equal(4, written.TriangleCount);
                    // X scaled by 2 about x = 5 spans -5 to 15, while y spans 0 to 20. The 90°
                    // turn about (5,10) maps x to 5 - (y - 10), giving -5 to 15, and y to 10 + (x
                    // - 5), giving 0 to 20. The offsets then give X 95 to 115 and Y 50 to 70.
                    Assert.Equal(95, written.Min.X, 3); Assert.Equal(115, written.Max.X, 3);
                    Assert.Equal(50, written.Min.Y, 3); Assert.Equal(70, written.Max.Y, 3);
                    Assert.Equal(0, written.Min.Z, 3); Assert.Equal(30, written.Max.Z, 3);
                }
            });
        }

        [Fact]
        public void BinaryStlWhoseHeaderStartsWithSolidIsReadAsBinary()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("stl-solid"), "s.stl");
                // The header begins like an ASCII STL, so the reader must not judge the format by
                // the word "solid" alone.
                WriteBinaryStl(file, "solid part exported as binary");
                var stl = OpenStl(file);
                Assert.Equal(4, stl.stlTriangleList.Count);
                // The fourth facet's third corner is Tetra[3][2], which is (0,0,30).
                Assert.Equal(new Vector3(0, 0, 30), stl.stlTriangleList[3].p3);
            });
        }

        [Fact]
        public void CentredStlStandsOnTheBedAndMovedOffItIsOutside()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("stl-bed"), "c.stl");
                WriteBinaryStl(file, "part");
                var stl = OpenStl(file);
                // Lowering the part 40 mm puts it wholly below the bed, which must mark it
                // outside.
                stl.zOffset = -40;
                Assert.True(stl.outside);
                // Center() must bring it back: centred in X on the bed and resting on Z = 0.
                stl.Center();
                Assert.False(stl.outside);
                Point3D c = stl.CenterPoint();
                Assert.Equal(ActionObject.bedWidth / 2, c.X, 3);
                Assert.Equal(0, stl.GetRect(true).MinZ, 3);
                // Moving it by a full bed width puts it off the bed again.
                stl.xOffset += ActionObject.bedWidth;
                Assert.True(stl.outside);
            });
        }

        [Fact]
        public void PlyFileOpensAsMesh()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("ply"), "m.ply");
                // There are five vertices: a square at z = 0 and an apex at (2,2,3). The faces are
                // one quad and one triangle.
                File.WriteAllText(file, "ply\nformat ascii 1.0\ncomment square and a roof\nelement vertex 5\n" +
                    "property float x\nproperty float y\nproperty float z\nelement face 2\n" +
                    "property list uchar int vertex_indices\nend_header\n" +
                    "0 0 0\n4 0 0\n4 4 0\n0 4 0\n2 2 3\n4 0 1 2 3\n3 0 1 4\n");
                var ply = new PLYActionObject();
                Assert.True(ply.LoadFile(file));
                Assert.Equal(5, ply.plyMesh.Vertices.Count);
                // The quad 0 1 2 3 is split into the fan triangles (0,1,2) and (0,2,3). The
                // triangle (0,1,4) is kept as it is.
                Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 0, 1, 4 }, ply.plyMesh.Indices);
                Assert.Equal(4, ply.XMax);
                Assert.Equal(3, ply.ZMax);
            });
        }

        [Fact]
        public void BinaryLittleEndianPlyReadsPastPropertiesItDoesNotUse()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("ply-bin"), "b.ply");
                using (var w = new BinaryWriter(File.Create(file)))
                {
                    // Each vertex takes 8 + 1 + 4 + 4 = 17 bytes: a double x, a uchar colour, then
                    // float y and z. Each face takes a uchar count, three uints and a short. The
                    // reader must step over the colour and flags bytes to stay aligned.
                    w.Write(Encoding.ASCII.GetBytes("ply\r\nformat binary_little_endian 1.0\r\nelement vertex 3\r\n" +
                        "property double x\r\nproperty uchar red\r\nproperty float y\r\nproperty float z\r\n" +
                        "element face 1\r\nproperty list uchar uint vertex_indices\r\nproperty short flags\r\nend_header\r\n"));
                    foreach (var v in new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9) })
                    {
                        w.Write((double)v.X); w.Write((byte)200); w.Write(v.Y); w.Write(v.Z);
                    }
                    w.Write((byte)3); w.Write(2u); w.Write(1u); w.Write(0u); w.Write((short)-1);
                }
                var ply = new PLYActionObject();
                Assert.True(ply.LoadFile(file));
                Assert.Equal(new[] { 4f, 5, 6 }, ply.plyMesh.Vertices[1]);
                // The indices come back in the order they were written, not sorted.
                Assert.Equal(new[] { 2, 1, 0 }, ply.plyMesh.Indices);
            });
        }

        [Fact]
        public void CncFileOpensIntoToolPaths()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("cnc"), "part.cnc");
                // The lines carry N numbers and CRLF endings, and the M6 lines put the tool word
                // before or after a comment.
                File.WriteAllText(file, "N10 G21 G90\r\nN20 G0 Z5\r\nN30 M6 T1 (DRILL 3MM)\r\nN40 G81 X10 Y10 Z-2\r\n" +
                    "N50 M6 (FLAT END MILL) T12\r\nN60 G1 X20 Y0 F300\r\nN70 M30\r\n");
                // The object is given its own editor here, outside any composer.
                var cnc = new CNCActionObject { FULLFILENAME = file, TEXT = "part.cnc", RTBGCodeEditor = new FastColoredTextBox() };
                cnc.LoadFile(file);

                // The N words are expected to be gone from the editor text, and CRs are removed
                // before comparing.
                Assert.StartsWith("G21 G90\nG0 Z5\nM6 T1", cnc.GcodeEditor.Text.Replace("\r", ""));
                // Lines before the first M6 make a path with tool 0. Each M6 then starts a new
                // path, with T1 and T12.
                Assert.Equal(new[] { 0, 1, 12 }, cnc.ToolPaths.Select(t => t.toolNumber));
                // The T of "FLAT" is not taken for the tool word.
                Assert.Equal(new[] { "Mill Operation", "(DRILL 3MM)", "(FLAT END MILL) T12" }, cnc.ToolPaths.Select(t => t.text));
                // The last path's G-code runs from its M6 to the end of the file, so it takes in
                // M30.
                Assert.StartsWith("M6 (FLAT", cnc.ToolPaths[2].GCODEText.TrimStart());
                Assert.Contains("M30", cnc.ToolPaths[2].GCODEText);

                // A file picked in the dialog loads though the object has no stored name yet.
                var picked = new CNCActionObject { RTBGCodeEditor = new FastColoredTextBox() };
                picked.LoadFile(file);
                // The same three paths must come from the file path alone, with no FULLFILENAME
                // set.
                Assert.Equal(3, picked.ToolPaths.Count);
            });
        }

        [Fact]
        public void PointCloudFileOpensAndBecomesSurface()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("pcd"), "bed.pcd");
                var lines = new List<string>();
                for (int y = 0; y <= 20; y += 10)
                    for (int x = 0; x <= 20; x += 10)
                        lines.Add($">TO X{x} Y{y} Z{(x == 0 && y == 0 ? 2 : x * 0.01 + y * 0.02)}");
                File.WriteAllText(file, string.Join("\n", lines) + "\n");
                var cloud = new PointCloudActionObject();
                Assert.True(cloud.LoadFile(file));

                Assert.True(cloud.IsReady);
                Assert.Equal(8, cloud.listMesh.Count);
                // The bounds come from the probe positions, and ZMax is the raised corner's 2.
                Assert.Equal(new[] { 0f, 20, 0, 20, 2 }, new[] { cloud.XMin, cloud.XMax, cloud.YMin, cloud.YMax, cloud.ZMax });
                Assert.Equal(20, cloud.textureBitmap.Width);
                // The surface meets the highest probe at (0,0): the top of the colour scale, red.
                Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), cloud.textureBitmap.GetPixel(0, 0).ToArgb());
            });
        }

        [Fact]
        public void DelaunayOfSquareWithCentreGivesFourTrianglesRoundTheCentre()
        {
            Ui.Run(() =>
            {
                var points = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0), new Point3D(5, 5, 1) };
                var dt = new DelaunayTriangulator();
                // The border spans (0,0,0) to (10,10,1), the same box as the five points.
                dt.GenerateBorder(0, 0, 0, 10, 10, 1);
                var triangles = dt.BowyerWatson(points);

                Assert.Equal(4, triangles.Count);
                Assert.All(triangles, t => Assert.Contains(points[4], t.Vertices));
                double area = triangles.Sum(t => Math.Abs((t.Vertices[1].X - t.Vertices[0].X) * (t.Vertices[2].Y - t.Vertices[0].Y)
                    - (t.Vertices[2].X - t.Vertices[0].X) * (t.Vertices[1].Y - t.Vertices[0].Y)) / 2);
                // Each triangle's area is half the absolute XY cross product of two of its edges.
                // The four must total the square's 100, or 25 each. A triangle still joined to the
                // border's corners would add area beyond the square.
                Assert.Equal(100, area, 6);
            });
        }

        [Fact]
        public void PickPlaceFileOpensIntoPartTable()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(HostTests.Dir("pnp"), "board.csv");
                // Comma-separated with a quoted description that contains a comma. The column
                // names are used exactly as written.
                File.WriteAllText(file, "Ref_Des,Enabled,Loc_X,Loc_Y,Side,Rot,Value,Part#,Package,Descripion\r\n" +
                    "R1,True,10.5,20,Top,90,10k,RC0805,0805,\"Resistor, 1%\"\r\nC2,False,30,40.25,Top,0,100n,CC0603,0603,Cap\r\n");
                var pnp = new PickPlaceActionObject { FULLFILENAME = file, PickPlaceType = PICKPLACETYPE.PCB_CENTERS };
                Assert.True(pnp.LoadFile(pnp.fullFileName));

                Assert.Equal(2, pnp.PartDatatable.Rows.Count);
                // Coordinates are kept as strings, as they appear in the file.
                Assert.Equal("10.5", pnp.PartDatatable.Rows[0]["Loc_X"]);
                // The quoted field stays one value, with its comma and without quotes.
                Assert.Equal("Resistor, 1%", pnp.PartDatatable.Rows[0]["Descripion"]);
                Assert.Equal("40.25", pnp.PartDatatable.Rows[1]["Loc_Y"]);
                // TEXT is set from the file name alone.
                Assert.Equal("board.csv", pnp.TEXT);
            });
        }

        [Fact]
        public void SmsObjectSavesToItsFileAndOpensBack()
        {
            ComposerTests.WithComposer(composer =>
            {
                string file = Path.Combine(HostTests.Dir("sms"), "note.smstxt");
                var sms = new SMSActionObject { TEXT = "Print done", SMSNumber = "+15551234", PRERECIPEFORGCODE = "header.rcp" };
                sms.FONT = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 24);
                SMSActionObject.WriteFileToXML(file, sms);

                var back = SMSActionObject.getSMSActionObjectFromXML(file);
                // FULLFILENAME comes back as the path that was read, not a value stored in the
                // XML.
                Assert.Equal(new[] { "Print done", "+15551234", "header.rcp", file }, new[] { back.TEXT, back.SMSNumber, back.PRERECIPEFORGCODE, back.FULLFILENAME });
                Assert.Equal(24, back.FONT.Size);
                Assert.Equal(ActionType.TextMessage, back.actionType);
                // Opened into the tree; a file of another kind picked in the same dialog leaves it as it is.
                composer.openSMSTEXTandAdd2Treeview(file);
                // The SMS node is taken as the last top-level node of the tree.
                var node = composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last();
                // The node shows the phone number, not the message text.
                Assert.Equal("+15551234", node.Text);
                string other = Path.Combine(Path.GetDirectoryName(file), "note.txt");
                File.WriteAllText(other, "Print done");
                composer.openSMSTEXTandAdd2Treeview(other);
                composer.openShellTEXTandAdd2Treeview(other);
                Assert.IsType<SMSActionObject>(node.ACTIONOBJECT);
            });
        }

        [Fact]
        public void DrawingDocumentSavesAndOpensBackWithItsLayersGroupsAndObjects()
        {
            Ui.Run(() =>
            {
                // Sets the uid, red colour, line width and dashed line type, then uses the uid as
                // the name. It returns the model so creation and set-up fit on one line.
                T Init<T>(T model, string uid) where T : ZalnotraModel
                {
                    model.setInitParam(uid, System.Drawing.Color.Red, ZALNOTRA_LINEWIDTH.W25, ZALNOTRA_LINETYPE.Dash);
                    model.Name = uid;
                    return model;
                }
                // Every vertex of this test lies at z = 0.
                var v = new Func<float, float, ZalnotraVertex3>((x, y) => new ZalnotraVertex3(x, y, 0));
                var doc = new ZalnotraDocModel();
                var file = Init(new ZalnotraFileModel(), "file");
                var layer = Init(new ZalnotraLayerModel(), "layer");
                var inner = Init(new ZalnotraGroupModel(), "inner");
                var outer = Init(new ZalnotraGroupModel(), "outer");
                var circle = Init(new ZalnotraObjectModelCircle(), "circle"); circle.setParam(v(5, 5), 2);
                var line = Init(new ZalnotraObjectModelLine(), "line"); line.setParam(v(0, 0), v(10, 0));
                var arc = Init(new ZalnotraObjectModelArc(), "arc"); arc.setParam(v(0, 0), 3, 0, 90);
                var point = Init(new ZalnotraObjectModelPoint(), "point"); point.setParam(v(1, 2));
                var mline = Init(new ZalnotraObjectModelMLine(), "mline"); mline.setParam(new List<ZalnotraVertex3> { v(0, 0), v(10, 0), v(10, 10) }, false, 1);
                var ellipse = Init(new ZalnotraObjectModelEllipse(), "ellipse"); ellipse.setParam(v(20, 20), v(4, 0), 0.5f, 0, 360);
                var hatch = Init(new ZalnotraObjectModelHatch(), "hatch");
                hatch.setParam(new List<ZalnotraEdge> { new ZalnotraEdge { Type = ZALNOTRA_HATCHEDGETYPE.Line, Start = v(0, 1), End = v(3, 1) } }, "SOLID", 0);
                inner.Objects.Add(circle);
                inner.Origin = v(100, 0);
                outer.Objects.AddRange(new ZalnotraObjectModel[] { arc, hatch });
                outer.Origin = v(0, 2);
                layer.Groups.Add(inner);
                layer.Objects.Add(line);
                file.Layers.Add(layer);
                file.Groups.Add(outer);
                file.Objects.AddRange(new ZalnotraObjectModel[] { point, mline, ellipse });
                // The tree is document, file, layer and group. The layer holds the inner group
                // with the circle, plus the line. The file holds the outer group with the arc and
                // the hatch, plus the point, mline and ellipse.
                doc.Files.Add(file);
                // The line from (0,0) to (10,0) is moved by (0,5), so it becomes (0,5) to (10,5),
                // as checked below.
                line.Move(v(0, 5));
                ellipse.Zoom(new ZalnotraVertex3(2, 2, 1));

                string path = Path.Combine(HostTests.Dir("zalnotra"), "drawing.zal");
                Assert.True(doc.Save(path));
                var back = new ZalnotraDocModel();
                Assert.True(back.Open(path));

                var f = back.Files.Single();
                Assert.Equal("file", f.Name);
                Assert.Equal(new[] { "layer" }, f.Layers.Select(l => l.Name));
                Assert.Equal(new[] { "inner" }, f.Layers[0].Groups.Select(g => g.Name));
                Assert.Equal(100, f.Layers[0].Groups[0].Origin.X);
                Assert.Equal(new[] { "outer" }, f.Groups.Select(g => g.Name));
                // The object types and uids must come back in their saved order.
                Assert.Equal(new[] { ZALNOTRA_OBJECTTYPE.POINT, ZALNOTRA_OBJECTTYPE.MLINE, ZALNOTRA_OBJECTTYPE.ELLIPSE }, f.Objects.Select(o => o.Type).ToArray());
                Assert.Equal(new[] { "point", "mline", "ellipse" }, f.Objects.Select(o => o.UID));
                Assert.Equal(ZALNOTRA_LINETYPE.Dash, back.findObject("circle").LineType);
                // The same outlines, at the same places: as moves for the machine.
                var before = new List<BeginEndMove3D>();
                var after = new List<BeginEndMove3D>();
                doc.convertGCodeVertexs(before);
                back.convertGCodeVertexs(after);
                Assert.Equal(before.Count, after.Count);
                // Each move is compared as the text of its start followed by its end, in order.
                // Any change to a shape, offset or order after reopening fails the test.
                Assert.Equal(before.Select(m => m.start.ToString() + m.end), after.Select(m => m.start.ToString() + m.end));
                Assert.Contains(before, m => m.start.X == 0 && m.start.Y == 5 && m.end.X == 10 && m.end.Y == 5);
                // The circle round (5,5) sits in a group whose origin is (100,0).
                Assert.Contains(before, m => Math.Abs(m.start.X - 107) < 1e-3 && Math.Abs(m.start.Y - 5) < 1e-3);
                // The hatch edge from (0,1) to (3,1) lies in the outer group at origin (0,2), so
                // after reopening it becomes (0,3) to (3,3).
                Assert.Contains(after, m => m.start.X == 0 && m.start.Y == 3 && m.end.X == 3 && m.end.Y == 3);
                // Delete finds the circle by uid inside the nested group and reports success.
                Assert.True(back.Delete("circle"));
                Assert.Null(back.findObject("circle"));

                // A closed spline ends with its closing segment, back at its first point.
                var spline = Init(new ZalnotraObjectModelSpline(), "spline");
                spline.setParam(new List<ZalnotraVertex3> { v(0, 0), v(10, 0), v(10, 10) }, true);
                var moves = new List<BeginEndMove3D>();
                spline.convertGCodeVertexs(moves);
                Assert.Contains(moves, m => Math.Abs(m.end.X) < 1e-3 && Math.Abs(m.end.Y) < 1e-3);

                // A quarter-circle bulge on a vertical segment, (0,0) up to (0,10), round (5,5).
                var lw = Init(new ZalnotraObjectModelLwPolyline(), "lw");
                // The first bulge, tan(π/8), is tan(90°/4), which gives a quarter-circle arc over
                // the 10 mm chord. Its radius is 10 / (2 sin 45°) = 7.07. Its centre lies 5 mm
                // from the chord's midpoint (0,5), at (5,5).
                lw.setParam(new List<ZalnotraVertex3> { v(0, 0), v(0, 10) }, new List<float> { (float)Math.Tan(Math.PI / 8), 0 }, false);
                moves.Clear();
                lw.convertGCodeVertexs(moves);
                // Every end point must lie at the radius of 7.07 from (5,5), within the 7.0 to
                // 7.15 band.
                Assert.All(moves, m => Assert.InRange(Math.Sqrt((m.end.X - 5) * (m.end.X - 5) + (m.end.Y - 5) * (m.end.Y - 5)), 7.0, 7.15));

                // Multi-line text turns by its rotation, and takes a size below 1.
                var mtext = Init(new ZalnotraObjectModelMText(), "mtext");
                // The first pass only has to convert at size 0.5 without failing. Because moves is
                // cleared each time, only the second pass, at 90°, is measured below.
                foreach (var (size, rotation) in new[] { (0.5f, 0f), (10f, 90f) })
                {
                    mtext.setParam("WIDE TEXT", v(0, 0), ZALNOTRA_TEXT_ALIGN.LEFT, ZALNOTRA_TEXT_VALIGN.TOP, "Arial", size, System.Drawing.FontStyle.Regular, 1000, rotation);
                    moves.Clear();
                    mtext.convertGCodeVertexs(moves);
                }
                // Horizontal "WIDE TEXT" is wider than it is tall. Turned 90°, its Y span must
                // exceed twice its X span.
                Assert.True(moves.Max(m => m.end.Y) - moves.Min(m => m.end.Y) > 2 * (moves.Max(m => m.end.X) - moves.Min(m => m.end.X)));
            });
        }
        /// <summary>
        /// Fills a width by height bitmap one pixel at a time from the callback and saves it as
        /// PNG. It returns the path so callers can pass the call inline.
        /// </summary>
        internal static string WriteImage(string file, Func<int, int, System.Drawing.Color> pixel, int width, int height)
        {
            using (var image = new System.Drawing.Bitmap(width, height))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        image.SetPixel(x, y, pixel(x, y));
                image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void BitmapBecomesRasterRowsOfEngravingGcode()
        {
            ComposerTests.WithComposer(composer =>
            {
                var black = System.Drawing.Color.Black;
                var white = System.Drawing.Color.White;
                // The image is 100 by 4 pixels, with black in the top two rows for x < 75 and
                // white everywhere else.
                string png = WriteImage(Path.Combine(HostTests.Dir("bitmap"), "label.png"), (x, y) => y < 2 && x < 75 ? black : white, 100, 4);
                composer.openBitMapandAdd2Treeview(png);
                var node = composer.treeViewActionObjects.Nodes.Cast<ActionObjectTreeNode>().Last();
                var bitmap = Assert.IsType<BitmapActionObject>(node.ACTIONOBJECT);
                composer.ProcessActionObjectTreeNode(node);

                string gcode = bitmap.GcodeEditor.Text;
                // Only lines that start with '$' and end with '~' are raster rows, and the text
                // between them is captured.
                var rows = System.Text.RegularExpressions.Regex.Matches(gcode, @"^\$(.*)~$", System.Text.RegularExpressions.RegexOptions.Multiline)
                    .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
                string top = new string('<', 75) + new string('{', 25);
                string bottom = new string('{', 100);
                // Each pixel is one character, '<' for black and '{' for white. The rows run from
                // the top of the image down, 100 characters each.
                Assert.Equal(new[] { top, top, bottom, bottom }, rows);
                // The dots-per-mm line prints 1 / PixelPitchXinMM with default formatting, after
                // the label's fixed spacing.
                Assert.Contains(";x_dpmm:           " + (1 / bitmap.PixelPitchXinMM), gcode);
                Assert.Contains("M624 X100 Y100", gcode);
            });
        }

        [Fact]
        public void HyBmpOpensGreyAndFollowsGammaAndContrast()
        {
            ComposerTests.WithComposer(composer =>
            {
                string png = WriteImage(Path.Combine(HostTests.Dir("hybmp"), "photo.png"), (x, y) => System.Drawing.Color.FromArgb(200, 100, 50), 2, 2);
                composer.openHyBMPandAdd2Treeview(png);
                // The photo object is expected as the last child of the first top-level node, not
                // as a top-level node.
                var node = composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().Last();
                var photo = Assert.IsType<HyBitmapActionObject>(node.ACTIONOBJECT);
                var grey = photo.workingBitMap.GetPixel(1, 1);
                Assert.True(grey.R == grey.G && grey.G == grey.B);
                // The grey must have three equal channels. For the colour (200,100,50), the test
                // accepts a level from 100 to 130.
                Assert.InRange(grey.R, 100, 130);
                // Selecting the node lets the Gamma, Contrast and DPmm controls act on this
                // object.
                composer.treeViewActionObjects.SelectedNode = node;

                var settings = (NumericUpDown)composer.Controls.Find("NUDGamma", true).Single();
                settings.Value = 200;
                Assert.Equal(200, photo.GammaLevel);
                int brighter = photo.workingBitMap.GetPixel(1, 1).R;
                // Gamma 200 is expected to map each level g to 255·sqrt(g/255). For g = 115, that
                // is 255 × 0.672 = 171.
                Assert.Equal(Math.Round(255 * Math.Sqrt(grey.R / 255.0)), brighter, 0);
                ((NumericUpDown)composer.Controls.Find("NUDContrast", true).Single()).Value = 50;
                // Contrast 50 stretches the gamma result about mid-grey by 1.5. For g = 115, that
                // is ((0.672 - 0.5) × 1.5 + 0.5) × 255 = 193.
                Assert.Equal(Math.Round(255 * ((Math.Sqrt(grey.R / 255.0) - 0.5) * 1.5 + 0.5)), photo.workingBitMap.GetPixel(1, 1).R, 0);
                ((NumericUpDown)composer.Controls.Find("NUDDPmm", true).Single()).Value = 20;
                Assert.Equal(20, photo.DPmm);
            });
        }

        [Fact]
        public void NewTextObjectOpensTheTextDialogWhoseHytxtOpensWithTheSameValues()
        {
            ComposerTests.WithComposer(composer =>
            {
                // The font is converted to text the same way the dialog field expects, so
                // FontString can be compared exactly.
                string font = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font)).ConvertToString(new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20));
                // Objects > Add text > New text object: the dialog closed first adds nothing.
                var item = ModeAndHistoryTests.Field<ToolStripMenuItem>(composer, "newTextObjectToolStripMenuItem");
                bool cancel = true;
                EventHandler fill = null;
                fill = (sender, e) =>
                {
                    // The handler runs on each idle tick and does nothing until a dialog is
                    // visible.
                    var dialog = Application.OpenForms.OfType<FormHyTxtObjectParam>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    // In cancel mode the handler stays subscribed, so it can close the dialog
                    // again on a later tick.
                    if (cancel) { dialog.Close(); return; }
                    // It unsubscribes before filling the dialog, so the fields are filled and
                    // Create is pressed only once.
                    Application.Idle -= fill;
                    Control Find(string name) => dialog.Controls.Find(name, true).Single();
                    Find("txtPhrase").Text = "Serial";
                    Find("txtFont").Text = font;
                    ((RadioButton)Find("rdSerial")).Checked = true;
                    ((NumericUpDown)Find("NUDSerialNumber")).Value = 42;
                    ((NumericUpDown)Find("NUDLineWidth")).Value = 3;
                    ((NumericUpDown)Find("NUDLineSpace")).Value = 2.5m;
                    ((ComboBox)Find("CBType")).SelectedIndex = 2;
                    ((Button)Find("btnCreate")).PerformClick();
                };
                Application.Idle += fill;
                Ui.DismissingMessages(item.PerformClick);
                // Closing the dialog without Create must leave the tree empty.
                Assert.Empty(ComposerTests.Objects(composer));
                cancel = false;
                Ui.DismissingMessages(item.PerformClick);

                var text = Assert.IsType<FontActionObject>(ComposerTests.Objects(composer).Single().ACTIONOBJECT);
                Assert.True(File.Exists(text.FULLFILENAME));
                // The file is named after the phrase entered in the dialog.
                Assert.EndsWith("Serial.hytxt", text.FULLFILENAME);
                Assert.Equal("Serial", text.TEXT);
                Assert.Equal(font, text.FontString);
                Assert.Equal(FontFunctionType.Serial, text.FontFunctionIndex);
                Assert.True(text.ISSERIALNUMBER);
                Assert.Equal(42, text.SERIALNUMBER);
                Assert.Equal(3, text.LINENUM);
                Assert.Equal(2.5f, text.LINESPACE);
                // Type index 2 is expected to map to the Outset profile. NUDLineWidth lands in
                // LINENUM and NUDLineSpace in LINESPACE.
                Assert.Equal(ProfileOptionType.Outset, text.ProfileOptionType);
            });
        }

        [Fact]
        public void ProjectTreeIsSavedAndRebuiltWithTheSameObjects()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("tree");
                string gcode = Path.Combine(dir, "part.gcode"), drl = Path.Combine(dir, "board.drl");
                File.WriteAllText(gcode, "G1 X10 Y10 F600\n");
                File.WriteAllText(drl, "M48\nMETRIC\nT01C1.0\n%\nT01\nX1000Y2000\nM30\n");
                composer.openGCodeandAdd2Treeview(gcode, 10, 20, 0);
                composer.openDRLandAdd2Treeview(drl);
                // A file of the same name from another folder keeps its own content.
                string other = Path.Combine(HostTests.Dir("tree-other"), "part.gcode");
                File.WriteAllText(other, "G1 X20 Y20 F600\n");
                composer.openGCodeandAdd2Treeview(other, 0, 0, 0);
                // The objects live under the first top-level node. The test later reads the
                // rebuilt objects through this same collection, so it relies on that node staying
                // in place.
                var saved = composer.treeViewActionObjects.Nodes[0].Nodes;
                var collection = SerializableTreeCollection.convertTreeNodeCollection(saved, "Job.hyproj");
                // The files are copied into the "Job" project directory. The second part.gcode
                // must be renamed part_1.gcode there.
                SerializableTreeCollection.CopyFilesToProjectDirectory(collection, "Job");
                string project = Path.Combine(dir, "Job.hyproj");
                var format = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The collection is written with BinaryFormatter, the form OpenandSaveRecent reads
                // back.
                using (var stream = File.Create(project)) format.Serialize(stream, collection);
                File.Delete(gcode);
                File.Delete(drl);
                // With the source files deleted, the reopened objects can only load from the
                // project copies.
                File.Delete(other);

                composer.DeleteAllObjects();
                composer.OpenandSaveRecent(project);

                var objects = saved.Cast<ActionObjectTreeNode>().Select(n => n.ACTIONOBJECT).ToArray();
                // The order, offsets and contents must match. Each part.gcode keeps its own moves
                // even though both had the same name.
                Assert.Equal(new[] { ActionType.Gcode, ActionType.DrillFile, ActionType.Gcode }, objects.Select(o => o.actionType).ToArray());
                Assert.Equal(new[] { "part.gcode", "board.drl", "part_1.gcode" }, objects.Select(o => Path.GetFileName(o.FULLFILENAME)));
                Assert.Equal(10, objects[0].xOffset);
                Assert.Equal(20, objects[0].yOffset);
                Assert.Contains("G1 X10 Y10", objects[0].GcodeEditor.Text);
                Assert.Contains("G1 X20 Y20", objects[2].GcodeEditor.Text);
                // The test expects X1000Y2000 under the METRIC header to come out as the single
                // centre (10,20).
                Assert.Equal(new PointF(10, 20), ((DrillActionObject)objects[1]).toolList.Single().drillCenters.Single());
            });
        }
    }
}
