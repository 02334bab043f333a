using System;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// The start: opens the program's main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// The program's main window: it holds the project composer.
    /// </summary>
    public class MainForm : Form
    {
        public readonly ProjectComposer Composer = new ProjectComposer();

        public MainForm()
        {
            Text = "Project Composer";
            Size = new System.Drawing.Size(1280, 800);
            Composer.Dock = DockStyle.Fill;
            Controls.Add(Composer);
        }
    }
}
