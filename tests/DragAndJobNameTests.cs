using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Repetrel.Properties;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// A drag in the 3-D view as one step of Edit > Undo move, and the project's name as the job
    /// name of G-code > Export job G-code to USB.
    /// </summary>
    public class DragAndJobNameTests
    {
        [Fact]
        public void UndoMoveTakesBackAWholeDragInTheView()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                // A line through the middle of the bed, where the camera looks, at offset (0, 10).
                string gcode = Path.Combine(HostTests.Dir("drag-undo"), "drag.gcode");
                float x = composer.bedWidth / 2, y = composer.bedDepth / 2 - 10;
                File.WriteAllText(gcode, $"T11\nG1 X{x - 30} Y{y} F1200\nG1 X{x + 30} Y{y} E5\n");
                composer.openGCodeandAdd2Treeview(gcode, 0, 10, 0);
                ActionObject part = ComposerTests.Objects(composer).Single().ACTIONOBJECT;
                var middle = new Point(main.View.Width / 2, main.View.Height / 2);
                HostTests.Mouse(main.View, "OnMouseDown", MouseButtons.Left, middle);
                for (int step = 1; step <= 3; step++)
                    HostTests.Mouse(main.View, "OnMouseMove", MouseButtons.Left, new Point(middle.X, middle.Y - 15 * step));
                HostTests.Mouse(main.View, "OnMouseUp", MouseButtons.Left, new Point(middle.X, middle.Y - 45));
                var dragged = (part.xOffset, part.yOffset);
                Assert.NotEqual((0f, 10f), dragged);

                ModeAndHistoryTests.Click(main.MainMenuStrip, "Edit", "Undo move");
                Assert.Equal((0f, 10f), (part.xOffset, part.yOffset));
                ModeAndHistoryTests.Click(main.MainMenuStrip, "Edit", "Redo move");
                Assert.Equal(dragged, (part.xOffset, part.yOffset));
                // Offset > Center after it is one more step.
                Ui.Click(composer, "toolStripMenuItemCenter_Click");
                Assert.NotEqual(dragged, (part.xOffset, part.yOffset));
                ModeAndHistoryTests.Click(main.MainMenuStrip, "Edit", "Undo move");
                Assert.Equal(dragged, (part.xOffset, part.yOffset));
                // A press and release on it that moves nothing records nothing.
                HostTests.Mouse(main.View, "OnMouseDown", MouseButtons.Left, new Point(middle.X, middle.Y - 45));
                HostTests.Mouse(main.View, "OnMouseUp", MouseButtons.Left, new Point(middle.X, middle.Y - 45));
                ModeAndHistoryTests.Click(main.MainMenuStrip, "Edit", "Undo move");
                Assert.Equal((0f, 10f), (part.xOffset, part.yOffset));
                // With a 4 mm grid each step of a drag leaves the part's front edge on the grid.
                composer.VisualizationSetting.GridSnap = 4;
                HostTests.Mouse(main.View, "OnMouseDown", MouseButtons.Left, middle);
                for (int step = 1; step <= 2; step++)
                {
                    HostTests.Mouse(main.View, "OnMouseMove", MouseButtons.Left, new Point(middle.X, middle.Y - 15 * step));
                    Assert.Equal(0, System.Math.IEEERemainder(part.GetRect().LeftFrontTop.Y, 4), 3);
                }
                HostTests.Mouse(main.View, "OnMouseUp", MouseButtons.Left, new Point(middle.X, middle.Y - 30));
            });
        }

        [Fact]
        public void ExportJobGcodeToUsbWritesTheJobUnderTheProjectsName()
        {
            HostTests.WithMainWindow(main =>
            {
                ProjectComposer composer = main.Composer;
                string dir = HostTests.Dir("usb-job"), gcode = Path.Combine(dir, "usbpart.gcode"), file = Path.Combine(dir, "usbjob.hyproj");
                File.WriteAllText(gcode, "T11\nG1 X10 Y10 F600\n");
                composer.openGCodeandAdd2Treeview(gcode);
                var menu = (ToolStripMenuItem)main.MainMenuStrip.Items["Project"];
                Ui.Picking(() => menu.DropDownItems["SaveProject"].PerformClick(), file);
                string exported = Path.Combine(Settings.Default.UsbFolder, "usbjob.gcode");
                File.Delete(exported);
                // The offered name, taken as it is in the folder the dialog opens.
                Assert.Empty(Ui.DismissingMessages(() => Ui.Picking(() => Ui.Click(composer, "exportJobGcodeToUSBToolStripMenuItem_Click"), "usbjob.gcode")));
                string job = File.ReadAllText(exported);
                Assert.Contains("G1 X10 Y10 F600", job);
                Assert.EndsWith("M30 ;End of Print Job\n\n", job);

                composer.CurrentJobName = "";
                Ui.Picking(() => menu.DropDownItems["OpenProject"].PerformClick(), file);
                Assert.Equal("usbjob", composer.CurrentJobName);
            });
        }
    }
}
