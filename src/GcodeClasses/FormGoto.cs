/*
 * A fixed-size modal dialog with a number box and OK and Cancel; the caller sets MaxLines before
 * Line, shows it, and reads Line when the result is OK.
 */
using System;
using System.Windows.Forms;

namespace Repetrel.GcodeClasses
{
    /// <summary>
    /// Asks for a one-based line number between 1 and MaxLines + 1.
    /// </summary>
    public class FormGoto : Form
    {
        private readonly NumericUpDown nudLine = new NumericUpDown();

        /// <summary>
        /// The last zero-based row the editor holds.
        /// </summary>
        public int MaxLines
        {
            get { return (int)nudLine.Maximum - 1; }
            set { nudLine.Maximum = value + 1; }
        }

        /// <summary>
        /// The one-based line asked for.
        /// </summary>
        public int Line
        {
            get { return (int)nudLine.Value; }
            // NumericUpDown throws when Value falls outside its range, so the value is clamped;
            // set MaxLines first, or Line is clamped to the old maximum.
            set { nudLine.Value = Math.Max(nudLine.Minimum, Math.Min(nudLine.Maximum, value)); }
        }

        public FormGoto()
        {
            Text = "Go to line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(240, 80);
            Label label = new Label { Text = "Line:", Left = 10, Top = 14, Width = 40 };
            nudLine.SetBounds(55, 10, 170, 24);
            nudLine.Minimum = 1;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 70, Top = 44, Width = 75 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 150, Top = 44, Width = 75 };
            Controls.AddRange(new Control[] { label, nudLine, ok, cancel });
            // Enter chooses OK and Escape chooses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
