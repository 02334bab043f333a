/*
 * A menu item for a recent file that keeps the full path and shows only the file name as its text.
 */
using System.IO;
using System.Windows.Forms;

namespace Repetrel
{
    public class ToolStripRecentFileMenuItem : ToolStripMenuItem
    {
        public string FULLFILENAME
        {
            get { return recentFile; }
            // Also refreshes FILENAME from FileInfo.Name, but the displayed Text is set only by
            // the constructor.
            set
            {
                recentFile = value;
                FileInfo fi = new FileInfo(recentFile);
                shortenedFileName = fi.Name;
            }
        }
        public string FILENAME
        {
            get { return shortenedFileName; }
            set
            {
                // Changes only the short name; the full path and Text stay as they were.
                shortenedFileName = value;
            }
        }
        string recentFile = "";
        string shortenedFileName = "";
        public ToolStripRecentFileMenuItem(string _recentFile)
        {
            recentFile = _recentFile;
            FileInfo fi = new FileInfo(recentFile);
            shortenedFileName = fi.Name;
            base.Text = shortenedFileName;
        }
    }
}
