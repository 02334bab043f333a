/*
 * Loads a .pcode file as a G-code action. It watches the file for changes, picks the file type
 * from its suffix, and reads the content either synchronously or, for large files, on a background
 * thread.
 */
using System;
using System.IO;
using System.Threading;

namespace Repetrel
{
    public class PcodeActionObject : GcodeActionObject
    {
        public PcodeActionObject() : base(GCODEFILETYPE.NC) {
            this.actionType = ActionType.Pcode;
            visual = new GCodeVisual();
            visual.parentObject = this;
            visual.HeadFilamentColors = HeadFilamentColors;
        }
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            FULLFILENAME = filename;
            // The watcher covers only this one file, through its directory path and a file-name
            // filter.
            fileSystemWatcher.Path = Path.GetDirectoryName(filename);
            fileSystemWatcher.Filter = Path.GetFileName(filename);
            if (this.actionType != ActionType.Project)
                fileSystemWatcher.EnableRaisingEvents = true;

            // This is set before the existence check, so it changes even when false is returned.
            this.LastModifiedTime = System.DateTime.Now;

            FileInfo fileInfo = new FileInfo(filename);
            if (fileInfo.Exists == false)
            {
                return false;
            }

            long fileSize = fileInfo.Length;
            // Above 20,000,000 bytes the file is flagged and read by ReadBigGcodeFile on a new
            // thread, so LoadFile returns true before reading finishes.
            FileToBigDisplayOnly1E6lines = fileSize > 20000000;
            if (filename.ToUpper().EndsWith(".BMP.PCODE"))
            {
                GcodeFileType = GCODEFILETYPE.BITMAP;
            }
            else if (filename.ToUpper().EndsWith(".RASTER.PCODE"))
            {
                GcodeFileType = GCODEFILETYPE.RASTER;
            }
            else
                GcodeFileType = GCODEFILETYPE.NC;

            headsUsed = new bool[15];
            if (FileToBigDisplayOnly1E6lines == false)
            {
                GcodeEditor.ReadFile(filename, false);
                // Raster files keep MyGcodeList as it was rather than taking the editor's byte
                // list.
                if (GcodeFileType != GCODEFILETYPE.RASTER)
                    MyGcodeList = GcodeEditor.gcodeBytesList;
                UpdateVisualGcode(false);
            }
            else
            {
                Thread t = new Thread(new ParameterizedThreadStart(ReadBigGcodeFile));
                t.Start(this);
            }
            return true;
        }
    }
}
