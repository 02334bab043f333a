using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Slips of the scaffold panel's repeated G-code and its M721 boxes, the text panel's Preview
    /// box and the NC helper's arc and spiral previews.
    /// </summary>
    public class ScaffoldAndPanelSlipTests
    {
        static Control Find(Control panel, string name) => panel.Controls.Find(name, true).Single();

        // The G0/G1 moves with X and Y of one copy's block: G word, X, Y and Z (when written).
        static List<(string G, float X, float Y, string Z)> Moves(string copy) =>
            Regex.Matches(copy, @"^(G[01]) X(\S+) Y(\S+)( Z\S+)?", RegexOptions.Multiline).Cast<Match>()
                .Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                    float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), m.Groups[4].Value)).ToList();

        // Copy 2 makes copy 1's moves, as far as it goes, 30 mm further in X.
        static void AssertSecondCopyIsTheFirstMoved30InX(string[] copies)
        {
            var first = Moves(copies[1]);
            var second = Moves(copies[2]);
            Assert.NotEmpty(second);
            for (int i = 0; i < second.Count; i++)
            {
                Assert.Equal(first[i].G + first[i].Z, second[i].G + second[i].Z);
                Assert.InRange(second[i].X - first[i].X, 29.98, 30.02);
                Assert.InRange(second[i].Y - first[i].Y, -0.02, 0.02);
            }
        }

        [Fact]
        public void RepeatedScaffoldCopiesAreTheFirstMovedByTheOffsetWithTheirHeadsAndZLimit()
        {
            ComposerTests.WithComposer(composer =>
            {
                var panel = ModeAndHistoryTests.Field<Panel.BioScaffoldPanel>(composer, "panelBioScaffold");
                // Two copies 30 mm apart, split at their index comments; the created G-code
                // object, once selected, takes the repeat settings back, so they are set each time.
                string[] Create(Panel.SCAFFOLDSHAPETYPE shape)
                {
                    ((ComboBox)Find(panel, "cmbScaffoldShapeType")).SelectedIndex = (int)shape;
                    composer.NUDRepeatNumberX.Value = 2;
                    composer.NUDXRepeatOffset.Value = 30;
                    composer.CBRepeatPreview.Checked = true;
                    Ui.Click(panel, "buttonAutoCreateScaffoldGCode_Click");
                    var scaffold = ComposerTests.Objects(composer).Last().ACTIONOBJECT;
                    // The print-time estimate reads Temp.gcode, which the next Create writes again.
                    HostTests.PumpUntil(() => !scaffold.IsCalculatingTime);
                    return scaffold.GcodeEditor.Text.Replace("\r", "").Split(new[] { ";Scaffold Index #" }, System.StringSplitOptions.None);
                }

                // Zebra heads 2, 1: layers 0 and 1 on head 0, layer 2 on head 1.
                composer.NudZebraHead1LayersPerCycl.Value = 2;
                composer.NudZebraHead2LayersPerCycl.Value = 1;
                composer.NudZebraCycleRepeatTimes.Value = 1;
                ((CheckBox)Find(panel, "cbScaffoldZebraMode")).Checked = true;
                string[] square = Create(Panel.SCAFFOLDSHAPETYPE.RECT);
                Assert.Contains("\nT1\n", square[1]);
                Assert.Contains("<0>\nT0\n", square[2]);
                AssertSecondCopyIsTheFirstMoved30InX(square);

                // Layers 1 mm apart from Z 0.5, copy 2 stretched twice in Z, up to Z 3.2.
                ((CheckBox)Find(panel, "cbScaffoldZebraMode")).Checked = false;
                var bias = composer.biasItemCtrlList[0];
                bias.EnableType = "COPY";
                bias.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LAYERHEIGHTCONTROL;
                bias.Start = 0.5f;
                bias.Delta = 1;
                bias.Maximum = 3.2f;
                string[] circle = Create(Panel.SCAFFOLDSHAPETYPE.CIRCLE);
                Assert.Equal(new[] { "1.5", "2.5", "2.5" }, Regex.Matches(string.Concat(circle), @"^G1 Z(\S+) .*move to next layer", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value));
                Assert.Contains("; Skirt", circle[2]);
                AssertSecondCopyIsTheFirstMoved30InX(circle);
            });
        }

        [Fact]
        public void ARightClickOnAnM721BoxLeavesTheM660HeadOffset()
        {
            ComposerTests.WithComposer(composer =>
            {
                var panel = ModeAndHistoryTests.Field<Panel.BioScaffoldPanel>(composer, "panelBioScaffold");
                var offset = (NumericUpDown)Find(panel, "NudScaffoldM660HeadOffset");
                decimal before = offset.Value;
                composer.CurrentZAbsolutePosition = 12.5f;
                foreach (string box in new[] { "S", "E", "P", "I", "T" })
                    HostTests.Mouse(Find(panel, "NudScaffoldM721" + box), "OnMouseDown", MouseButtons.Right, Point.Empty);
                Assert.Equal(before, offset.Value);
                HostTests.Mouse(offset, "OnMouseDown", MouseButtons.Right, Point.Empty);
                Assert.Equal(12.5m, offset.Value);
            });
        }

        [Fact]
        public void TickingTextPreviewLeavesTheSelectedTextsOffsetOnly()
        {
            ComposerTests.WithComposer(composer =>
            {
                var texts = new[] { "A", "B" }.Select(t => new FontActionObject { TEXT = t, FONT = new Font(FontFamily.GenericSansSerif, 20) }).ToArray();
                foreach (var text in texts)
                    composer.openHYTEXTandAdd2Treeview(text, composer.treeViewActionObjects.Nodes[0].Nodes);
                texts[0].ProfileOffsetOnly = true;
                composer.treeViewActionObjects.SetSelectNode(texts[0].treeNode);
                composer.treeViewActionObjects.SelectedNodes.Add(texts[1].treeNode);
                // The box lies on a tab page not shown, where PerformClick does nothing.
                var preview = Find(ModeAndHistoryTests.Field<Panel.TextPanel>(composer, "panelText"), "CBPreview");
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(preview, new object[] { System.EventArgs.Empty });
                Assert.All(texts, t => Assert.True(t.ProfilePreview));
                Assert.Equal(new[] { true, false }, texts.Select(t => t.ProfileOffsetOnly));
            });
        }

        [Fact]
        public void NcHelperArcAndSpiralPreviewsEndAtTheGivenEnd()
        {
            ComposerTests.WithComposer(composer =>
            {
                var panel = ModeAndHistoryTests.Field<Panel.NCHelperArcSpiralPanel>(composer, "panelNcHelperArcSpiral");
                void Set(string name, decimal value) => ((NumericUpDown)Find(panel, name)).Value = value;
                List<Point3D> Preview(string type)
                {
                    ((ComboBox)Find(panel, "CMBType")).SelectedItem = type;
                    Ui.Click(panel, "CMBType_DropDownClosed");
                    return ((List<List<Point3D>>)typeof(Panel.NCHelperArcSpiralPanel).GetField("point3Ds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel)).Single();
                }
                PointF End(string type)
                {
                    Point3D last = Preview(type).Last();
                    return new PointF((float)System.Math.Round(last.X, 1), (float)System.Math.Round(last.Y, 1));
                }

                // From (0, 0) about (5, 0), pitch 5, one lap: out to (12.5, 0), G2.2 turning
                // counter-clockwise (first down) and G3.2 clockwise,
                Set("NUDParamI", 5);
                Set("NUDParamJ", 0);
                Set("NUDEndX", 12.5m);
                Set("NUDParamP", 5);
                Assert.Equal(new PointF(12.5f, 0), End("G2.2"));
                Assert.True(Preview("G2.2")[1].Y < 0);
                Assert.Equal(new PointF(12.5f, 0), End("G3.2"));
                Assert.True(Preview("G3.2")[1].Y > 0);
                // and in to (7.5, 0), G3.2 counter-clockwise.
                Set("NUDEndX", 7.5m);
                Assert.Equal(new PointF(7.5f, 0), End("G3.2"));
                Assert.True(Preview("G3.2")[1].Y < 0);

                // From (-5, 0) about (0, 0) clockwise to (-3, 4).
                Set("NUDStartX", -5);
                Set("NUDEndX", -3);
                Set("NUDEndY", 4);
                Assert.Equal(new PointF(-3, 4), End("G2"));
                // With S 4 to (0, 5), and counter-clockwise with S 3 to (0, -5).
                Set("NUDEndX", 0);
                Set("NUDEndY", 5);
                Set("NUDParamS", 4);
                Assert.Equal(new PointF(0, 5), End("G2"));
                Set("NUDEndY", -5);
                Set("NUDParamS", 3);
                Assert.Equal(new PointF(0, -5), End("G3"));

                // With no I and J the spiral grows from the start (10, 0), first toward the end
                // (10, 2.5).
                Set("NUDStartX", 10);
                Set("NUDParamI", 0);
                Set("NUDEndX", 10);
                Set("NUDEndY", 2.5m);
                Point3D first = Preview("G2.2")[0];
                Assert.True(System.Math.Abs(first.X - 10) < 0.001 && first.Y > 0);
            });
        }
    }
}
