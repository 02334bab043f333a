// Replaces FastColoredTextBox and ToolTipNeededEventArgs of the FastColoredTextBox library
// (namespace FastColoredTextBoxNS): a code editor control that colours ranges of its text. Here a
// RichTextBox does the work: Text, SelectionStart, SelectionLength, SelectionColor, Clear and
// AppendText are its own.
using System;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class FastColoredTextBox : RichTextBox
    {
    }

    public class ToolTipNeededEventArgs : EventArgs
    {
        public ToolTipNeededEventArgs(string hoveredWord)
        {
            HoveredWord = hoveredWord;
        }

        public string HoveredWord { get; }
        public string ToolTipTitle { get; set; }
        public string ToolTipText { get; set; }
    }
}
