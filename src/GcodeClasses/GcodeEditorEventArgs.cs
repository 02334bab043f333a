/*
 * Event data carrying editor text and a selected row index; the parameterless constructor gives
 * empty text and row zero.
 */
using System;

namespace Repetrel.GcodeClasses
{
    public class GcodeEditorEventArgs:EventArgs
    {
        public string text = "";
        public int selectedRow = 0;

        public GcodeEditorEventArgs()
        {
            this.text = "";
            this.selectedRow = 0;
        }

        public GcodeEditorEventArgs(String text, int row)
        {
            this.text = text;
            this.selectedRow = row;
        }
    }
}
