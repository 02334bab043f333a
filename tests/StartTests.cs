/*
 * Starts the application through Program.Main and checks the main window's title and the root node
 * of its object tree. An Idle handler closes the first form that opens, which lets the test
 * continue past Main.
 */
using System;
using System.Windows.Forms;
using Xunit;

// The tests share one Windows Forms display connection, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Repetrel.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainWindowAndCloses()
        {
            Ui.Run(() =>
            {
                Form opened = null;
                EventHandler close = (s, e) =>
                {
                    // The opened check makes the handler act only once, since Idle keeps firing
                    // while the window closes.
                    if (opened != null || Application.OpenForms.Count == 0) return;
                    opened = Application.OpenForms[0];
                    opened.Close();
                };
                Application.Idle += close;
                Program.Main();
                // The handler is removed after Main returns, so it cannot close forms that later
                // tests open.
                Application.Idle -= close;
                var main = Assert.IsType<MainForm>(opened);
                Assert.Equal("Project Composer", main.Text);
                Assert.Equal("Main", main.Composer.treeViewActionObjects.Nodes[0].Text);
            });
        }
    }
}
