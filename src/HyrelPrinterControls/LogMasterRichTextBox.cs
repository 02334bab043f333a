// Replaces the program's own HyrelPrinterControls.LogMasterRichTextBox, which no file held: a log
// box that shows each message in a colour.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HyrelPrinterControls
{
    public class LogMasterRichTextBox : RichTextBox
    {
        /// <summary>
        /// Appends the text as a line of its own in the colour and scrolls to it. It may be called
        /// from any thread; the text is added on the box's own thread.
        /// </summary>
        public void addColorText(string text, Color color)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => addColorText(text, color)));
                return;
            }
            SelectionStart = TextLength;
            SelectionLength = 0;
            SelectionColor = color;
            AppendText(text.EndsWith("\n") ? text : text + Environment.NewLine);
            SelectionColor = ForeColor;
            ScrollToCaret();
        }
    }
}
