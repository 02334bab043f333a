using System;
using System.IO;
using System.Linq;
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
        static ActionObjectTreeNode[] Objects(ProjectComposer composer) =>
            composer.treeViewActionObjects.Nodes[0].Nodes.Cast<ActionObjectTreeNode>().ToArray();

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
                var node = Objects(composer).Single();
                composer.treeViewActionObjects.SelectedNode = node;
                var convert = ((ToolStripMenuItem)composer.treeViewActionObjects.ContextMenuStrip.Items["propertiesToolStripMenuItem"]).DropDownItems["toolStripMenuItem23"];

                // Position 0 is T11, installed.
                composer.NudHeadIndex.Value = 0;
                Assert.DoesNotContain("Current Head is NOT Registered?", Ui.DismissingMessages(convert.PerformClick));
                Assert.Contains("X30", node.ACTIONOBJECT.GcodeEditor.Text);
                Assert.Contains("M30", node.ACTIONOBJECT.GcodeEditor.Text);
                // Position 5 is T21, not installed.
                composer.NudHeadIndex.Value = 5;
                Assert.Contains("Current Head is NOT Registered?", Ui.DismissingMessages(convert.PerformClick));
            });
        }
    }
}
