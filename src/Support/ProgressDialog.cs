// Replaces the program's own ProgressDialog, which no file held: the modal dialog that
// ProjectComposer.RecipesAndSliceExport.cs shows while a slice is exported on another thread, and the progress
// object it follows.
using System;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// What a long job has done so far. The job writes it from its own thread; Finished is set
    /// last, when the job has ended, whether it succeeded or not.
    /// </summary>
    public class ProgressInfo
    {
        public volatile string Message = "";
        public volatile int Value;
        public volatile int Maximum = 1;
        public volatile bool Finished;
    }

    /// <summary>
    /// Shows the job's message and a bar of Value out of Maximum, polled ten times a second, and
    /// closes itself once the job has finished. It has no close box: the job cannot be cancelled.
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly ProgressInfo progress;
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly Timer timer = new Timer { Interval = 100 };

        public ProgressDialog(ProgressInfo progressInfo)
        {
            progress = progressInfo;
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 60);
            Padding = new Padding(6);
            Controls.Add(bar);
            Controls.Add(label);
            timer.Tick += (s, e) => Follow();
            Shown += (s, e) => { Follow(); timer.Start(); };
            FormClosed += (s, e) => timer.Dispose();
        }

        private void Follow()
        {
            if (progress == null || progress.Finished)
            {
                timer.Stop();
                DialogResult = DialogResult.OK;
                return;
            }
            bar.Maximum = Math.Max(1, progress.Maximum);
            bar.Value = Math.Max(0, Math.Min(bar.Maximum, progress.Value));
            label.Text = progress.Message;
        }
    }
}
