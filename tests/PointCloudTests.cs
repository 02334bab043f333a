using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace Repetrel.Tests
{
    /// <summary>
    /// Objects > Add point cloud of a file that holds a scan's probe answers.
    /// </summary>
    public class PointCloudTests
    {
        [Fact]
        public void APointCloudFileWithItsProbeAnswersOpensAsASurface()
        {
            ComposerTests.WithComposer(composer =>
            {
                string dir = HostTests.Dir("cloudsurface"), moves = "G90\n", answers = "", raised = "";
                for (int y = 0; y <= 40; y += 10)
                    for (int x = 0; x <= 40; x += 10)
                    {
                        moves += $"G0 X{x} Y{y} Z5\nG30 ;probe\n";
                        answers += $">TO X{x} Y{y} Z{x * 0.01 + y * 0.02}\n";
                        raised += $">TO X{x} Y{y} Z{1 + x * 0.01 + y * 0.02}\n";
                    }
                File.WriteAllText(Path.Combine(dir, "answered.pcd"), moves + "M30\n" + answers);
                File.WriteAllText(Path.Combine(dir, "moves.pcd"), moves + "M30\n");
                foreach (var (file, points, triangles) in new[] { ("answered.pcd", 25, 32), ("moves.pcd", 0, 0) })
                {
                    Ui.Picking(() => Ui.Click(composer, "addPCDLFIleToolStripMenuItem_Click"), Path.Combine(dir, file));
                    var cloud = (PointCloudActionObject)ComposerTests.Objects(composer).Last().ACTIONOBJECT;
                    var probed = (List<Point3D>)typeof(PointCloudActionObject).GetField("probePoint3Ds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cloud);
                    Assert.Equal(points, probed.Count);
                    Assert.Equal(triangles, cloud.listMesh.Count);
                }
                // Changed on disk to new answers, the file is reloaded and the bars are measured
                // from the new lowest one.
                var first = (PointCloudActionObject)ComposerTests.Objects(composer)[0].ACTIONOBJECT;
                File.WriteAllText(Path.Combine(dir, "answered.pcd"), moves + "M30\n" + raised);
                HostTests.PumpUntil(() => first.ProbeMaxZ > 2.1);
                Assert.Equal(1, first.ProbeMinZ, 3);
                Assert.Equal(2.2, first.ProbeMaxZ, 3);
                // The watcher raises the change events of one write on pool threads at once (here
                // raised so, its own raising off); the file's text is then in the editor once.
                var changed = typeof(FileSystemWatcher).GetMethod("OnChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                for (int i = 0; i < 20; i++)
                {
                    string text = moves + "M30\n" + (i % 2 == 0 ? answers : raised);
                    first.fileSystemWatcher.EnableRaisingEvents = false;
                    File.WriteAllText(Path.Combine(dir, "answered.pcd"), text);
                    Task.WaitAll(Enumerable.Range(0, 4).Select(_ => Task.Run(() => changed.Invoke(first.fileSystemWatcher, new object[] { new FileSystemEventArgs(WatcherChangeTypes.Changed, dir, "answered.pcd") }))).ToArray());
                    Assert.Equal(text, first.GcodeEditor.Text.Replace("\r", ""));
                }
            });
        }
    }
}
