/*
 * Handles menu actions for the project composer: zipping recipe files, splitting and slicing STL
 * objects, importing pick-and-place CSV data, and summarising the project's G-code objects. For
 * splitting and slicing, an object's bounds, offset, rotation and scale go into
 * CSGUtils.GetMatrix4X4, and the resulting matrix is passed to CSGUtils to write new STL files,
 * which are then added to the tree. The SLA exports slice on the UI thread at
 * slaSliceParams.layer_Hegiht and then run the export on a worker thread. Meanwhile a modal
 * ProgressDialog reads slicer.progressInfo. The head and time summary is sent out through the
 * ChangedSelectedActionObjectInformation event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;

using HyrelPrinterControls;
using Utils;
using HyrelSilcer;
using Csg;
using CSGLib;
using Ionic.Zip;


namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region Escport RFQ Recipe zip and share All Recipes
        /// <summary>
        /// Zips only the *.rcp files directly inside InstallationPath\Recipes into one recipes.zip.
        /// When there are none, it plays a sound, shows the folder path and writes nothing.
        /// </summary>
        private void RecipeZipAndShipAllRecipesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string recipedir = InstallationPath + "\\Recipes";
            DirectoryInfo dirInfo = new DirectoryInfo(recipedir);
            // TopDirectoryOnly leaves out recipe files kept in subfolders.
            FileInfo[] recipeFiles = dirInfo.GetFiles("*.rcp", SearchOption.TopDirectoryOnly);
            if (recipeFiles.Length == 0)
            {
                SystemSounds.Asterisk.Play();
                MessageBox.Show("There is no Recipe files in " + recipedir + ".");
                return;
            }
            bool DetectedRemoveableUSBDevice = false;
            string outzipfile = "";
            // Uses the first drive reported as Removable and stops looking, so any later removable
            // drive is ignored. DriveInfo.Name ends with a separator, so a drive "E:\" gives
            // "E:\recipes.zip".
            foreach (DriveInfo drv in DriveInfo.GetDrives())
            {
                if (drv.DriveType == DriveType.Removable)
                {
                    outzipfile = drv.Name + "recipes.zip";
                    DetectedRemoveableUSBDevice = true;
                    break;
                }
            }
            // The folder picker appears only when no removable drive was found. Cancelling it
            // returns before any zip is created.
            if (!DetectedRemoveableUSBDevice)
            {
                SystemSounds.Asterisk.Play();
                FolderBrowserDialog browser = new FolderBrowserDialog();
                browser.Description = "Please select the folder for saving Recipes.";
                if (browser.ShowDialog() != DialogResult.OK) return;
                outzipfile = browser.SelectedPath + "\\recipes.zip";
            }
            using (ZipFile zip = new ZipFile())
            {
                foreach (FileInfo file in recipeFiles)
                {
                    zip.AddFile(file.FullName);
                }
                zip.Save(outzipfile);
                // The sound plays only after Save returns, so it marks a finished write.
                SystemSounds.Exclamation.Play();
            }
        }

        #endregion Escport

        /// <summary>
        /// A null object returns at once. Otherwise CSGUtils.Split cuts the source STL using the
        /// placement matrix, the translation axis and offset, and the rotation axis and angle. It
        /// writes two halves beside the source file.
        /// </summary>
        public void ProcessStlSplit(ActionObject actionObject, string szTransAxis, float Offset, string szRotateAxis, float Angle)
        {
            if (actionObject == null) return;
            Vector3D firstpoint = new Vector3D(actionObject.XMin, actionObject.YMin, actionObject.ZMin);
            Vector3D secondpoint = new Vector3D(actionObject.XMax, actionObject.YMax, actionObject.ZMax);
            Vector3D offsetvector = new Vector3D(actionObject.xOffset, actionObject.yOffset, actionObject.zOffset);
            Vector3D scaleVector = new Vector3D(actionObject.scaleX, actionObject.scaleY, actionObject.scaleZ);
            Vector3D rotate3dVector = new Vector3D(actionObject.rotationX, actionObject.rotationY, actionObject.rotationZ);
            Matrix4x4 matrix = CSGUtils.GetMatrix4X4(firstpoint, secondpoint, offsetvector, rotate3dVector, scaleVector);
            string m_inputappFileName = Path.GetFileNameWithoutExtension(actionObject.FULLFILENAME);
            string dirpath = Path.GetDirectoryName(actionObject.FULLFILENAME);
            if (!Directory.Exists(Constants.STL_COMPOSITON_DIR))
            {
                Directory.CreateDirectory(Constants.STL_COMPOSITON_DIR);
            }

            // For example, C:\parts\bracket.stl gives C:\parts\Split_bracket_01.stl and
            // C:\parts\Split_bracket_02.stl.
            string outputappfile = dirpath + "\\Split_" + m_inputappFileName + "_01.stl";
            string outputlastfile = dirpath + "\\Split_" + m_inputappFileName + "_02.stl";
            bool bRet = CSGUtils.Split(actionObject.FULLFILENAME, matrix, szTransAxis, Offset, szRotateAxis, Angle, outputappfile, outputlastfile);
            // When Split returns false nothing else changes: the source stays unsuppressed and no
            // tree nodes are added. On success the source is suppressed so that only the two
            // halves remain active.
            if (bRet)
            {
                actionObject.SUPPRESSED = true;
                openSTLandAdd2Treeview(outputappfile, 255);
                openSTLandAdd2Treeview(outputlastfile, 255);
            }
        }

        private void sliceWithHyrelToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Writes a transformed copy of the STL beside the target G-code file, loads it, slices it
        /// with sliceParams and exports the G-code. The tree gets a G-code entry only if the export
        /// succeeds.
        /// </summary>
        private void HyrelSliceProcess(STLActionObject obj, string gcodefile)
        {
            Vector3D firstpoint = new Vector3D(obj.XMin, obj.YMin, obj.ZMin);
            Vector3D secondpoint = new Vector3D(obj.XMax, obj.YMax, obj.ZMax);
            Vector3D offsetvector = new Vector3D(obj.xOffset, obj.yOffset, obj.zOffset);
            Vector3D scaleVector = new Vector3D(obj.scaleX, obj.scaleY, obj.scaleZ);
            Vector3D rotate3dVector = new Vector3D(obj.rotationX, obj.rotationY, obj.rotationZ);
            Matrix4x4 matrix = CSGUtils.GetMatrix4X4(firstpoint, secondpoint, offsetvector, rotate3dVector, scaleVector);
            // The STL takes the G-code file's name with an .stl extension, e.g. out/part.gcode
            // gives out/part.stl.
            string outputFile = Path.GetDirectoryName(gcodefile) + "/" + Path.GetFileNameWithoutExtension(gcodefile) + ".stl";
            CSGUtils.Transfom(obj.FULLFILENAME, matrix, outputFile);
            StlObject stlobj = new StlObject();
            // If the transformed STL fails to load, the method returns silently and leaves the
            // written STL on disk.
            if (!stlobj.LoadFile(outputFile)) return;
            HyrelSlicer slicer = new HyrelSlicer(sliceParams);
            slicer.Slicer(stlobj);
            if (slicer.ExportGcode(gcodefile))
            {
                openGCodeandAdd2Treeview(gcodefile, 0f, 0f, 0f);
            }
        }

        private void panelProbe_Load(object sender, EventArgs e)
        {

        }

        private void createEmptyGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            newGCodeandAdd2Treeview("");
        }

        private void addToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The favourites request is raised only when a handler is subscribed.
            if (RequestAddToFavoritesPrintFile != null) RequestAddToFavoritesPrintFile();
        }
       
        private void iMPORTEASYEDAPNPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            String dir = RegMemory.GetLastdirectoryUsed("CSV");
            // The remembered CSV directory is used as the starting folder only if it still exists.
            if (Directory.Exists(dir)) dlg.InitialDirectory = dir;
            dlg.Filter = "Easy EDA pnp export file (.csv)|*.CSV";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ImportEasyEdaPnPDataToActionObject(dlg.FileName);
            }
        }
        /// <summary>
        /// Reads the whole file, splits it into lines on '\n' and each line into fields on tabs. It
        /// rebuilds the pick-and-place table first, then binds the filled table to the grid.
        /// </summary>
        public void ImportEasyEdaPnPDataToActionObject(string InputFileName)
        {
            string wholeData = System.IO.File.ReadAllText(InputFileName);
            string[] strArray = wholeData.Split('\n');
            string[] valueArray;
            string RefDes, PartNumber, xPosition, yPosition, CAD_X, CAD_Y;
            string Side, Rotation, UseVision, Height, Nozzle, FeederID;
            int pos = 0;
            CreatPickandPlacePCBDataTable();
            foreach (string tempValue in strArray)
            {
                valueArray = tempValue.Split('\t');
                // Lines with fewer than 11 fields, such as blank trailing lines, are skipped.
                if (valueArray.Length < 11)
                {
                    continue;
                }
                // The header row, whose first field is Designator, is skipped.
                if (valueArray[0] == "Designator")
                {
                    continue;
                }
                pos = valueArray[0].LastIndexOf('"');
                // RefDes and PartNumber are both read from field 0, so the two columns hold the
                // same text.
                RefDes = getfirstValueFromQuotes(valueArray[0]);
                PartNumber = getfirstValueFromQuotes(valueArray[0]);

                Side = getfirstValueFromQuotes(valueArray[1]);
                FeederID = getfirstValueFromQuotes(valueArray[10]);
                UseVision = "True";

                CAD_X = getfirstValueFromQuotes(valueArray[2]);
                CAD_Y = getfirstValueFromQuotes(valueArray[3]);
                // Keeps the text before the first 'm', so "12.5mm" becomes "12.5". A value without
                // an 'm' makes IndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException.
                xPosition = CAD_X.Substring(0, CAD_X.IndexOf('m')); //mm
                yPosition = CAD_Y.Substring(0, CAD_Y.IndexOf('m')); //mm

                Rotation = getfirstValueFromQuotes(valueArray[9]);
                Height = "0";
                Nozzle = getValueFromQuotes(valueArray[8]);

                // The argument order must match the columns created by
                // CreatPickandPlacePCBDataTable. Vision is always "True" and height always "0" for
                // imported rows.
                DT_PickandPlacePCBData.Rows.Add(
                    RefDes,
                    UseVision,
                    xPosition,
                    yPosition,
                    Side,
                    Rotation,
                    Height,
                    PartNumber,
                    Nozzle,
                    FeederID
                    );
            }
            DGVPickPlacePCBData.DataSource = DT_PickandPlacePCBData;
            DGVPickPlacePCBData.Refresh();
        }


        /// <summary>
        /// Works only when the selected object is an STL. Once the modal progress dialog closes,
        /// the chosen SVG file is opened into the tree.
        /// </summary>
        private void sliceAndExportSvgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject obj = GetSelectedActionObject();
            if (obj.actionType != ActionType.STLFile)
            {
                MessageBox.Show("Please choose the STL file.");
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog
            {
                FileName = Path.GetFileNameWithoutExtension(obj.FULLFILENAME),
                Filter = "SVG files (*.svg)|*.svg",
                Title = "Open SVG file",
                InitialDirectory = Path.GetDirectoryName(obj.FULLFILENAME)
            };
            // Cancelling the save dialog returns before any slicing is done.
            if (sfd.ShowDialog() != DialogResult.OK) return;
            HyrelSlicer slicer = new HyrelSlicer();
            StlObject stlObject = new StlObject();
            stlObject.LoadFile(obj.FULLFILENAME);
            // Slicing runs on the UI thread before the worker starts, so the progress dialog only
            // covers the export step.
            slicer.Slicer(stlObject, slaSliceParams.layer_Hegiht);
            Thread thread = new Thread(() => ProcessSliceAndExportSVG(slicer, sfd.FileName, slaSliceParams));
            ProgressDialog loadingDialog = new ProgressDialog(slicer.progressInfo);
            thread.Start();
            // ShowDialog blocks this handler until the dialog closes, which delays the tree update
            // until then.
            loadingDialog.ShowDialog();

            openSVGandAdd2Treeview(sfd.FileName);
        }
        /// <summary>
        /// The output folder defaults to SlicedImages next to the STL. If that folder exists, Yes
        /// deletes it with all its contents. No asks for another folder, and cancelling that aborts
        /// before slicing.
        /// </summary>
        private void sliceAndExportImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject obj = GetSelectedActionObject();
            if (obj.actionType != ActionType.STLFile)
            {
                MessageBox.Show("Please choose the STL file.");
                return;

            }
            string filename = obj.FULLFILENAME;
            string dirPath = Path.GetDirectoryName(filename);
            string ext = Path.GetExtension(filename).ToLower();
            dirPath = Path.Combine(dirPath, "SlicedImages");
            if (Directory.Exists(dirPath))
            {
                if (MessageBox.Show("Output Folder Already Exist, do you want to erase old images?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The recursive delete removes every file in the old output folder, not only
                    // earlier images.
                    Directory.Delete(dirPath, true);
                }
                else
                {
                    FolderBrowserDialog folder = new FolderBrowserDialog();
                    folder.Description = "Please select the output folder.";
                    folder.SelectedPath = Path.GetDirectoryName(filename);
                    if (folder.ShowDialog() != DialogResult.OK) return;
                    dirPath = folder.SelectedPath;
                }
            }
            HyrelSlicer slicer = new HyrelSlicer();
            StlObject stlObject = new StlObject();
            stlObject.LoadFile(filename);
            slicer.Slicer(stlObject, slaSliceParams.layer_Hegiht);

            // The worker writes PNG layer images and then copies the source STL into the output
            // folder.
            Thread mthread = new Thread(() => ProcessSliceAndExportSequenceImage(slicer, filename, slaSliceParams, dirPath));
            ProgressDialog dlg = new ProgressDialog(slicer.progressInfo);
            mthread.Start();
            dlg.ShowDialog();
        }
        /// <summary>
        /// Runs on the worker thread. Layers are exported with the "image" prefix and "png" type,
        /// and the STL copy overwrites any earlier copy of the same name.
        /// </summary>
        private void ProcessSliceAndExportSequenceImage(HyrelSlicer slicer, string stlfilename, SLASliceParam param, string outdirPath)
        {
            slicer.SliceAndExportSequenceImage(slaSliceParams, outdirPath, "image", "png");
            File.Copy(stlfilename, outdirPath + "\\" + Path.GetFileName(stlfilename), true);
        }
        /// <summary>
        /// Worker-thread body for the SVG sequence. The STL copy overwrites any earlier copy of the
        /// same name.
        /// </summary>
        private void ProcessSliceAndExportSequenceSvgs(HyrelSlicer slicer, string stlfilename, SLASliceParam param, string outdirPath)
        {
            slicer.SliceAndExportSequenceSvg(slaSliceParams, outdirPath);
            File.Copy(stlfilename, outdirPath + "\\" + Path.GetFileName(stlfilename), true);
        }

        /// <summary>
        /// Follows the same flow as the image sequence export, but uses a SlicedSvgs folder and
        /// writes SVG layers.
        /// </summary>
        private void sliceAndToSequenceSvgFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject obj = GetSelectedActionObject();
            if (obj.actionType != ActionType.STLFile)
            {
                MessageBox.Show("Please choose the STL file.");
                return;

            }
            string filename = obj.FULLFILENAME;
            string dirPath = Path.GetDirectoryName(filename);
            string ext = Path.GetExtension(filename).ToLower();
            dirPath = Path.Combine(dirPath, "SlicedSvgs");
            if (Directory.Exists(dirPath))
            {
                if (MessageBox.Show("Output Folder Already Exist, do you want to erase old svg files?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Directory.Delete(dirPath, true);
                }
                else
                {
                    FolderBrowserDialog folder = new FolderBrowserDialog();
                    folder.Description = "Please select the output folder.";
                    folder.SelectedPath = Path.GetDirectoryName(filename);
                    if (folder.ShowDialog() != DialogResult.OK) return;
                    dirPath = folder.SelectedPath;
                }
            }
            HyrelSlicer slicer = new HyrelSlicer();
            StlObject stlObject = new StlObject();
            stlObject.LoadFile(filename);
            slicer.Slicer(stlObject, slaSliceParams.layer_Hegiht);

            Thread mthread = new Thread(() => ProcessSliceAndExportSequenceSvgs(slicer, filename, slaSliceParams, dirPath));
            ProgressDialog dlg = new ProgressDialog(slicer.progressInfo);
            mthread.Start();
            dlg.ShowDialog();
        }
        /// <summary>
        /// Thread entry for the single-SVG export. It passes the chosen path and parameters
        /// straight to the slicer.
        /// </summary>
        void ProcessSliceAndExportSVG(HyrelSlicer slicer, string filename, SLASliceParam param)
        {
            slicer.SliceAndExportSVG(filename, param);
        }
        /// <summary>
        /// Accepts only a PointCloud object. It selects all of the editor text so the whole G-code
        /// program is read, not just the current selection.
        /// </summary>
        private void startProbeScaneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActionObject obj = GetSelectedActionObject();
            if (obj.actionType != ActionType.PointCloud)
            {
                MessageBox.Show("PLease Select the PointCloud action object,then start scan again.");
                return;
            }
            obj.GcodeEditor.SelectAll();
            string gcode = obj.GcodeEditor.GetSelectedString();
            // GUI values are stored into the action object before the print job starts.
            this.StoreGUIToActionObject();
            StartHyrelPrintJob(gcode);
        }

        #region Virtual Printer Calls

        /// <summary>
        /// Returns G-code, DXF, SVG, Gerber and Text objects whose editor holds at least one entry
        /// in gcodeBytesList. Objects of these types with empty G-code are left out.
        /// </summary>
        public List<ActionObject> GetAvailablePrintActionObjects()
        {
            List<ActionObject> allActionobjs = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.None, false);
            List<ActionObject> retActionObjs = new List<ActionObject>();
            foreach (ActionObject obj in allActionobjs)
            {
                if (obj.actionType == ActionType.Gcode || obj.actionType == ActionType.DXFFile ||
                    obj.actionType == ActionType.SVG || obj.actionType == ActionType.Gerber ||
                    obj.actionType == ActionType.Text)
                {
                    if (obj.GcodeEditor.gcodeBytesList.Count > 0)
                    {
                        retActionObjs.Add(obj);
                    }
                }
            }
            return retActionObjs;
        }
        #endregion

        /// <summary>
        /// Combines every G-code object in the project list. Head flags are ORed across objects,
        /// times in whole seconds are summed, and regular and rapid move lengths are summed.
        /// </summary>
        public void UpdateUsedHeadStatus()
        {
            List<ActionObject> allActionobjs = GetSelectedActionObjectList(ActionType.Project, false);
            bool[] headsUsed = new bool[10];
            long estimatedTime = 0;
            long calculatedTime = 0;
            double regularMoveLength = 0;
            double rapidMoveLength = 0;
            foreach (ActionObject obj in allActionobjs)
            {
                if (obj.actionType != ActionType.Gcode) continue;
                // Only heads 0 to 9 are read, so each object's headsUsed needs at least 10
                // entries.
                for (int i = 0; i < 10; i++) headsUsed[i] |= obj.headsUsed[i];
                // Fractional seconds are truncated per object before summing, so two objects of
                // 10.9 s add up to 20.
                estimatedTime += (long)obj.EstiematedPrintTime.TotalSeconds;
                // Once any object is still calculating, calculatedTime is set to long.MaxValue and
                // stays there for the rest of the loop. For example, 100 s plus 200 s gives 300,
                // but if the second object is still calculating the total is long.MaxValue.
                if (!obj.IsCalculatingTime && (calculatedTime != long.MaxValue))
                {
                    calculatedTime += (long)obj.CalculatedPrintTime.TotalSeconds;
                }
                else
                {
                    calculatedTime = long.MaxValue;
                }
                regularMoveLength += obj.totalRegularMoveLength;
                rapidMoveLength += obj.totalRapidMoveLength;
              
            }
            // The totals are sent out only if a handler is subscribed. Nothing is returned.
            if (ChangedSelectedActionObjectInformation != null)
                ChangedSelectedActionObjectInformation(headsUsed, estimatedTime, calculatedTime,regularMoveLength,rapidMoveLength);
        }

        /// <summary>
        /// Releases the components container only for managed disposal, when it exists. The base
        /// Dispose is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
