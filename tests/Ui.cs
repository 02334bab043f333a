using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Repetrel.Tests
{
    /// <summary>
    /// Runs test bodies on one long-lived STA thread, as the program runs its windows on one
    /// thread; controls made by one test are then never touched from another thread.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            var thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs body on the UI thread already running tests, closing each message box the program
        /// shows meanwhile, as its button would; returns the messages' texts.
        /// </summary>
        public static List<string> DismissingMessages(Action body)
        {
            var texts = new List<string>();
            EventHandler close = (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            Application.Idle += close;
            try { body(); }
            finally { Application.Idle -= close; }
            return texts;
        }

        /// <summary>
        /// Calls the event handler named handler on owner, as a click on its control would.
        /// </summary>
        public static void Click(object owner, string handler) =>
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Runs body, answering the file and folder dialogs it shows with paths in turn, as typing
        /// the name and pressing OK would.
        /// </summary>
        public static void Picking(Action body, params string[] paths)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            int next = 0;
            EventHandler pick = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (form == null || next == paths.Length) return;
                object dialog = form.GetType().GetField("owner", Private).GetValue(form);
                if (dialog is FolderBrowserDialog folder)
                {
                    folder.SelectedPath = paths[next++];
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = paths[next++];
                ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            };
            Application.Idle += pick;
            try { body(); }
            finally { Application.Idle -= pick; }
            Xunit.Assert.Equal(paths.Length, next);
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() => { try { body(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
