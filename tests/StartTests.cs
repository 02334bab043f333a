using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Repetrel.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainWindowAndCloses()
        {
            Form opened = null;
            var start = new Thread(() =>
            {
                Application.Idle += (s, e) =>
                {
                    if (opened != null || Application.OpenForms.Count == 0) return;
                    opened = Application.OpenForms[0];
                    opened.Close();
                };
                Program.Main();
            });
            start.SetApartmentState(ApartmentState.STA);
            start.Start();
            Assert.True(start.Join(60000), "the main window did not close");
            Assert.NotNull(opened);
            Assert.Equal("Project Composer", opened.Text);
        }
    }
}
