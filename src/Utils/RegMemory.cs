// Replaces the program's own Utils.RegMemory, which no file held: the recent-file lists and the
// last folder used for each kind of file, kept in the program's registry key, and the menus
// filled from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Repetrel;

namespace Utils
{
    /// <summary>
    /// A file's kind comes from its extension. Each kind has one recent-file list, newest first,
    /// and remembers the folder of its last file under one or more names, the names callers ask
    /// GetLastdirectoryUsed for. Every file also goes into one list of all recent files. A folder
    /// counts as a plot (an SVG folder). An extension not listed here is a kind of its own.
    /// </summary>
    public static class RegMemory
    {
        public const string STLFileHistory = "STLFileHistory";
        public const string STEPFileHistory = "STEPFileHistory";
        public const string GCODEFileHistory = "GCODEFileHistory";
        public const string CNCFileHistory = "CNCFileHistory";
        public const string PlotFileHistory = "PlotFileHistory";
        public const string PDFFileHistory = "PDFFileHistory";
        public const string CSVFileHistory = "CSVFileHistory";
        public const string GerberFileHistory = "GerberFileHistory";
        public const string DRLFileHistory = "DRLFileHistory";
        public const string PictureFileHistory = "PictureFileHistory";
        public const string PCDFileHistory = "PCDFileHistory";
        public const string DXFFileHistory = "DXFFileHistory";
        public const string FontFileHistory = "FontFileHistory";
        public const string SMSFileHistory = "SMSFileHistory";
        public const string ShellFileHistory = "ShellFileHistory";

        /// <summary>
        /// Handles a click on an entry whose caller passes no handler: the composer's
        /// OpenRecentFileHandler, set by the composer.
        /// </summary>
        public static EventHandler OpenRecentFile;

        private const string AllFilesHistory = "RecentFileHistory";
        private const int MaxFiles = 10;

        private class Kind
        {
            public string[] Extensions;
            public string History;
            public string[] FolderNames;
            public Kind(string history, string extensions, string folderNames)
            {
                History = history;
                Extensions = extensions.Split(' ');
                FolderNames = folderNames.Split(' ');
            }
        }

        private static readonly Kind[] Kinds =
        {
            new Kind(STLFileHistory, ".STL", "STL"),
            new Kind(STEPFileHistory, ".STP .STEP .IGS .IGES .IV", "STP STEP"),
            new Kind(GCODEFileHistory, ".GCODE .PCODE", "GCODE PCODE GCODEDirectory"),
            new Kind(CNCFileHistory, ".CNC .NC", "CNC"),
            new Kind(PlotFileHistory, ".PLT .PRN .SVG", "PLT"),
            new Kind(PDFFileHistory, ".PDF", "PDF"),
            new Kind(CSVFileHistory, ".CSV .ASC", "CSV"),
            new Kind(GerberFileHistory, ".GBR", "GBR"),
            new Kind(DRLFileHistory, ".DRL", "DRL"),
            new Kind(PictureFileHistory, ".BMP .JPG .JPEG .JPE .JFIF .PNG .TIF .GIF .HYBMP", "BMP HYBMP"),
            new Kind(PCDFileHistory, ".PCD", "PCD"),
            new Kind(DXFFileHistory, ".DXF", "DXF"),
            new Kind(FontFileHistory, ".HYTXT", "HYTXT"),
            new Kind(SMSFileHistory, ".SMSTXT", "HYTXT"),
            new Kind(ShellFileHistory, ".SHELLTXT", "HYTXT"),
        };

        /// <summary>
        /// The folder of the last file registered under this name ("STL", "GCODE", ...), or ""
        /// when there is none.
        /// </summary>
        public static string GetLastdirectoryUsed(string name)
        {
            using (RegistryKey key = Custom.BaseKey.CreateSubKey("LastDirectory"))
                return (string)key.GetValue(name, "");
        }

        /// <summary>
        /// Records a file or folder that is about to be opened, as SaveToRecentFileHistory does.
        /// Returns false, recording nothing, when the path does not exist; callers then open
        /// nothing.
        /// </summary>
        public static bool RegisterFileToOpen(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName)) return false;
            if (!File.Exists(fullFileName) && !Directory.Exists(fullFileName)) return false;
            SaveToRecentFileHistory(fullFileName);
            return true;
        }

        /// <summary>
        /// Puts the path first in the recent list of its kind and in the list of all files, once
        /// (paths differing only in case are one path), drops the paths that no longer exist,
        /// keeps the newest ten, and stores its folder as the last folder of its kind.
        /// </summary>
        public static void SaveToRecentFileHistory(string fullFileName)
        {
            Kind kind = KindOf(fullFileName);
            AddToHistory(kind.History, fullFileName);
            AddToHistory(AllFilesHistory, fullFileName);
            string folder = Directory.Exists(fullFileName) ? Path.GetDirectoryName(fullFileName.TrimEnd('\\', '/')) : Path.GetDirectoryName(fullFileName);
            using (RegistryKey key = Custom.BaseKey.CreateSubKey("LastDirectory"))
            {
                foreach (string name in kind.FolderNames)
                    key.SetValue(name, folder ?? "");
            }
        }

        /// <summary>
        /// Fills the menu item's drop-down with an entry that opens a file dialog (Tag "OPEN." and
        /// the file type, e.g. "OPEN.STL") and one entry per file of the recent list that still
        /// exists (Tag: the full path). Entries from an earlier fill are replaced; entries the
        /// menu was designed with stay in front. onClick (without one, OpenRecentFile) handles a
        /// click on any of them.
        /// </summary>
        public static void PopulateTSMIWithRecentFiles(ToolStripMenuItem tsmi, string history, string fileType, EventHandler onClick = null)
        {
            ClearFilledItems(tsmi);
            ToolStripRecentFileMenuItem open = new ToolStripRecentFileMenuItem("OPEN." + fileType);
            open.Text = "Open " + fileType + " file...";
            AddItem(tsmi, open, onClick);
            AddFiles(tsmi, ReadHistory(history).Where(f => File.Exists(f) || Directory.Exists(f)), onClick);
        }

        /// <summary>
        /// Fills the menu item's drop-down with the recent files of every kind that still exist.
        /// </summary>
        public static void PopulateRecentFiles(ToolStripMenuItem tsmi, EventHandler onClick = null)
        {
            ClearFilledItems(tsmi);
            AddFiles(tsmi, ReadHistory(AllFilesHistory).Where(f => File.Exists(f) || Directory.Exists(f)), onClick);
        }

        /// <summary>
        /// Fills the menu item's drop-down with the files of the folder whose extension is the
        /// file type (any case), by name. A missing folder gives no entries.
        /// </summary>
        public static void PopulateTSMIWithFilesInFolder(ToolStripMenuItem tsmi, string folder, string fileType, EventHandler onClick)
        {
            ClearFilledItems(tsmi);
            if (!Directory.Exists(folder)) return;
            string extension = "." + fileType;
            AddFiles(tsmi, Directory.GetFiles(folder)
                .Where(f => string.Equals(Path.GetExtension(f), extension, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase), onClick);
        }

        private static Kind KindOf(string fullFileName)
        {
            string extension = Directory.Exists(fullFileName) ? ".SVG" : Path.GetExtension(fullFileName).ToUpperInvariant();
            Kind kind = Kinds.FirstOrDefault(k => k.Extensions.Contains(extension));
            if (kind != null) return kind;
            string name = extension.TrimStart('.');
            return new Kind(name + "FileHistory", extension, name);
        }

        private static List<string> ReadHistory(string history)
        {
            using (RegistryKey key = Custom.BaseKey.CreateSubKey("RecentFiles"))
            {
                string[] files = key.GetValue(history) as string[];
                return files == null ? new List<string>() : files.ToList();
            }
        }

        private static void AddToHistory(string history, string fullFileName)
        {
            List<string> files = ReadHistory(history);
            files.RemoveAll(f => string.Equals(f, fullFileName, StringComparison.OrdinalIgnoreCase) || (!File.Exists(f) && !Directory.Exists(f)));
            files.Insert(0, fullFileName);
            if (files.Count > MaxFiles) files.RemoveRange(MaxFiles, files.Count - MaxFiles);
            using (RegistryKey key = Custom.BaseKey.CreateSubKey("RecentFiles"))
                key.SetValue(history, files.ToArray(), RegistryValueKind.MultiString);
        }

        private static void ClearFilledItems(ToolStripMenuItem tsmi)
        {
            foreach (ToolStripItem item in tsmi.DropDownItems.OfType<ToolStripRecentFileMenuItem>().ToList())
                tsmi.DropDownItems.Remove(item);
        }

        private static void AddFiles(ToolStripMenuItem tsmi, IEnumerable<string> files, EventHandler onClick)
        {
            foreach (string file in files)
            {
                ToolStripRecentFileMenuItem item = new ToolStripRecentFileMenuItem(file);
                item.ToolTipText = file;
                AddItem(tsmi, item, onClick);
            }
        }

        private static void AddItem(ToolStripMenuItem tsmi, ToolStripRecentFileMenuItem item, EventHandler onClick)
        {
            item.Tag = item.FULLFILENAME;
            item.Click += onClick ?? OpenRecentFile;
            tsmi.DropDownItems.Add(item);
        }
    }
}
