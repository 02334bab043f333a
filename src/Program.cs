using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Printer;
using Repetrel.GcodeClasses;
using Repetrel.Properties;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// The start: opens the program's main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// The program's main window: the project composer on the left, the 3-D view of the project on
    /// the right, and a status line. It takes the jobs the composer hands out: the 3-D view, the
    /// slicer (prusa-slicer), the printer (here the stand-in VirtualPrinter), the STEP converter
    /// (the FreeCAD command of the settings) and the removable drive (the USB folder of the
    /// settings).
    /// </summary>
    public class MainForm : Form
    {
        public readonly ProjectComposer Composer = new ProjectComposer();
        public readonly View3D View;
        public readonly VirtualPrinter Printer = new VirtualPrinter(Constants.InstallationPath);
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        private string lastJob = "";

        public MainForm()
        {
            Text = "Project Composer";
            Size = new Size(1280, 800);
            View = new View3D(Composer) { Dock = DockStyle.Fill };
            var split = new SplitContainer { Dock = DockStyle.Fill };
            Composer.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(Composer);
            split.Panel2.Controls.Add(View);
            // The pane under the view shows the bitmap object as it will be engraved.
            Composer.BitMapRenderBox = new HyrelPrinterControls.ImagePane { Dock = DockStyle.Bottom, Height = 120 };
            split.Panel2.Controls.Add(Composer.BitMapRenderBox);
            // The pick-and-place grids: the board's parts and the feeders, in tabs under the view.
            var pickPlace = new TabControl { Dock = DockStyle.Bottom, Height = 150 };
            pickPlace.TabPages.Add("PCB parts");
            pickPlace.TabPages.Add("Feeders");
            pickPlace.TabPages[0].Controls.Add(Composer.DGVPickPlacePCBData = new DataGridView { Dock = DockStyle.Fill });
            pickPlace.TabPages[1].Controls.Add(Composer.DGVPickPlaceFeederData = new DataGridView { Dock = DockStyle.Fill });
            split.Panel2.Controls.Add(pickPlace);
            // The layer range bar over the view: the first and the last layer shown, counted from 1
            // (the composer counts from 0).
            var firstLayer = new NumericUpDown { Name = "FirstLayer", Minimum = 1, Width = 60 };
            var lastLayer = new NumericUpDown { Name = "LastLayer", Minimum = 1, Width = 60 };
            var layers = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            layers.Controls.AddRange(new Control[] { new Label { Text = "Layers", AutoSize = true }, firstLayer, new Label { Text = "to", AutoSize = true }, lastLayer });
            split.Panel2.Controls.Add(layers);
            Controls.Add(split);
            // The menu bar. Project: projects (.hyproj) opened into the tree and the tree saved as one.
            var menu = new MenuStrip();
            var project = new ToolStripMenuItem("Project") { Name = "Project" };
            project.DropDownItems.Add(new ToolStripMenuItem("Open project...", null, (sender, e) => OpenProject("")) { Name = "OpenProject" });
            project.DropDownItems.Add(new ToolStripMenuItem("Save project...", null, (sender, e) => SaveProject()) { Name = "SaveProject" });
            menu.Items.Add(project);
            // Mode: the composer's operation modes. Edit: its history of moves.
            var modes = new ToolStripMenuItem("Mode");
            foreach (OperationMode mode in Enum.GetValues(typeof(OperationMode)))
                modes.DropDownItems.Add(mode.ToString(), null, (sender, e) => Composer.ChangeOperationMode(mode));
            menu.Items.Add(modes);
            menu.Items.Add(new ToolStripMenuItem("Edit", null, new ToolStripMenuItem("Undo move", null, (sender, e) => Composer.undoAction()), new ToolStripMenuItem("Redo move", null, (sender, e) => Composer.redoAction())));
            Controls.Add(menu);
            MainMenuStrip = menu;
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(statusStrip);
            Load += (sender, e) => split.SplitterDistance = split.Width * 2 / 5;
            // The start is over: no more debug message boxes.
            Composer.BootDebugMode = false;

            Composer.RequestRedraw3D = View.Redraw;
            // The composer asks for the layer range bar to show its range (also from its G-code
            // preview worker); the user's choice goes back to it.
            bool showingLayers = false;
            Action showLayers = () =>
            {
                showingLayers = true;
                ObjectVisualizationSettingInfo setting = Composer.VisualizationSetting;
                firstLayer.Maximum = lastLayer.Maximum = Math.Max(1, setting.MaxLayerNumber);
                firstLayer.Value = Math.Min(setting.FirstLayerNumber + 1, firstLayer.Maximum);
                lastLayer.Value = Math.Min(setting.LastLayerNumber + 1, lastLayer.Maximum);
                showingLayers = false;
            };
            Composer.RequestControlStatusChange = () => { if (InvokeRequired) BeginInvoke(showLayers); else showLayers(); };
            EventHandler chooseLayers = (sender, e) =>
            {
                if (!showingLayers) Composer.updateRangeBarValue(0, Composer.VisualizationSetting.MaxLayerNumber, (int)firstLayer.Value - 1, (int)lastLayer.Value - 1);
            };
            firstLayer.ValueChanged += chooseLayers;
            lastLayer.ValueChanged += chooseLayers;
            Composer.RequireUpdateErrorMessages = ShowStatus;
            Composer.RunSlicer = RunSlicer;
            Composer.StartHyrelPrintJob = Print;
            Composer.StartPrintJob = PrintProject;
            Composer.RepeatLastPrintJob = () => Print(lastJob);
            Composer.SendTextToPrint += (sender, e) => Print(e.text);
            Composer.SendTextToPrintWithoutStartingJob += (sender, e) => Printer.Run(e.text);
            Composer.CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed = HeadsInstalled;
            Composer.RequestPopulatedHeadCommandList = () => Printer.InstalledHeads().Keys.Select(tool => "T" + tool).ToList();
            Composer.RequestHeadStatus = index => { HeadType type; return InstalledHead(index, out type) ? (int)type : -1; };
            Composer.RequestHeadInfoForSimulation = index => { HeadType type; InstalledHead(index, out type); return type; };
            Composer.RequestUpdateHeadPanel = index => { HeadType type; ShowStatus(InstalledHead(index, out type) ? "Head " + index + ": " + type : "Head " + index + " is not installed"); };
            // The stand-in printer is always connected; a head is registered when it is installed.
            Composer.PrinterConnected = () => true;
            Composer.IsHeadRegistered = index => { HeadType type; return InstalledHead(index, out type); };
            // One filament colour per head index (index 8 also marks a selected CNC object).
            Composer.HeadFilamentColors = new[] { Color.Red, Color.Blue, Color.Lime, Color.Yellow, Color.Orange, Color.Magenta, Color.Cyan, Color.Purple, Color.White, Color.Brown, Color.Pink, Color.Olive, Color.Teal, Color.Navy, Color.Gray };
            // The print time is calculated (src/PTCModuleLib); the summary of the objects goes to
            // the status line.
            Composer.RequestEnabledCDll = () => true;
            Composer.ChangedSelectedActionObjectInformation = (heads, estimated, calculated, moveLength, rapidLength) =>
                ShowStatus("Heads used: " + string.Join(", ", Enumerable.Range(0, heads.Length).Where(index => heads[index])) + "; estimated " + TimeSpan.FromSeconds(estimated)
                    + ", calculated " + (calculated == long.MaxValue ? "(calculating)" : TimeSpan.FromSeconds(calculated).ToString()) + "; moves " + moveLength.ToString("0.#") + " mm, rapid " + rapidLength.ToString("0.#") + " mm");
            Composer.LocateFirstJumpDrive = () => Directory.CreateDirectory(Settings.Default.UsbFolder).FullName;
            StepActionObject.ConvertToStl = ConvertStepToStl;
            // The printer turns on its extruders' heaters and answers with the first one's tool
            // number, or nothing when it has no extruder.
            Composer.TurnOnAllExtruderHeaters = () => Printer.InstalledHeads().Where(head => head.Value.StartsWith("Extruder")).Select(head => head.Key.ToString()).FirstOrDefault() ?? "";
            Composer.OpenandLoadProject = OpenProject;
            // The recipes are edited in prusa-slicer, on the folders the slicer panel reads.
            string slicerData = "--datadir \"" + Constants.SLICER_CONFIG_PATH + "\"";
            Composer.OpenPrusaRecipies = () => Process.Start("prusa-slicer", slicerData);
            // No PDF viewer and no pick-and-place machine are here: their files are named in the
            // status line.
            Composer.loadPDFFile = file => ShowStatus("No PDF viewer here for " + file);
            Composer.setPnpPcbCenterFileName = file => ShowStatus("PCB centres: " + file);
            Composer.SetPnpSourceFileName = file => ShowStatus("Part sources: " + file);
            Composer.writeDataTablepcbcentersToFile = file => ShowStatus("PCB centres to write: " + file);
            // The project's STL objects open in prusa-slicer's window, one file each.
            Composer.ConvertHyrelViewToSlic3rMultiMaterialFileSet = () => Process.Start("prusa-slicer", slicerData + string.Concat(Composer.GetListActionObjects(Composer.treeViewActionObjects.Nodes, TreeNodeType.STL).Select(stl => " \"" + stl.FULLFILENAME + "\"")));
            Composer.RequestCreateRasteGcode = selectedOnly => CreateRasterGcode(Composer.treeViewActionObjects.Nodes, selectedOnly);
        }

        /// <summary>
        /// Makes the raster G-code of the bitmap objects under the nodes, or of the selected one
        /// only, through the composer's own generation.
        /// </summary>
        private void CreateRasterGcode(TreeNodeCollection nodes, bool selectedOnly)
        {
            foreach (ActionObjectTreeNode node in nodes)
            {
                if (node.ACTIONOBJECT is BitmapActionObject && (!selectedOnly || node == Composer.treeViewActionObjects.SelectedNode))
                    Composer.ProcessActionObjectTreeNode(node);
                CreateRasterGcode(node.Nodes, selectedOnly);
            }
        }

        /// <summary>
        /// Opens a project file (.hyproj): a SerializableTreeCollection in binary form whose
        /// objects' files lie in the project's folder. Its objects are added to the tree.
        /// </summary>
        private void OpenProject(string file)
        {
            if (file == "")
            {
                using (var dialog = new OpenFileDialog { Filter = "Projects (*.hyproj)|*.hyproj", InitialDirectory = Constants.PRINT_PATH_PROJECTDEFAULTFOLDERPATH })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return;
                    file = dialog.FileName;
                }
            }
            SerializableTreeCollection project;
            using (FileStream stream = File.OpenRead(file))
                project = (SerializableTreeCollection)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
            Composer.CurrentJobName = Path.GetFileNameWithoutExtension(file);
            foreach (ActionObjectTreeNode node in project.getTreeViewFromSerializableTreeCollection().Nodes)
            {
                Composer.openFromActionObject(node.ACTIONOBJECT);
                // A project node (the tree's root, Main) holds the objects.
                if (node.TREENODETYPE == TreeNodeType.Project)
                    foreach (ActionObjectTreeNode child in node.Nodes)
                        Composer.openFromActionObject(child.ACTIONOBJECT);
            }
        }

        /// <summary>
        /// Saves the tree as a project file (.hyproj) named in a save dialog: its objects' files are
        /// copied into the project's folder, and the tree is written in the binary form OpenProject
        /// reads.
        /// </summary>
        private void SaveProject()
        {
            string file;
            using (var dialog = new SaveFileDialog { Filter = "Projects (*.hyproj)|*.hyproj", InitialDirectory = Constants.PRINT_PATH_PROJECTDEFAULTFOLDERPATH })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                file = dialog.FileName;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            Composer.CurrentJobName = name;
            SerializableTreeCollection project = SerializableTreeCollection.convertTreeNodeCollection(Composer.treeViewActionObjects.Nodes, name);
            SerializableTreeCollection.CopyFilesToProjectDirectory(project, name);
            using (FileStream stream = File.Create(file))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, project);
        }

        /// <summary>
        /// Shows a message in the status line; any thread may call it. Messages from other threads
        /// (the print-time calculation) that come after the window has closed are dropped.
        /// </summary>
        private void ShowStatus(string message)
        {
            if (!InvokeRequired) status.Text = message;
            else if (IsHandleCreated && !IsDisposed) BeginInvoke((Action<string>)ShowStatus, message);
        }

        /// <summary>
        /// The installed head at a head index (the index of the composer's headsUsed arrays).
        /// </summary>
        private bool InstalledHead(int index, out HeadType type)
        {
            type = default(HeadType);
            foreach (KeyValuePair<int, string> head in Printer.InstalledHeads())
                if (GCodeShort.convertToHeadIndex(head.Key) == index)
                    return Enum.TryParse(head.Value, out type);
            return false;
        }

        /// <summary>
        /// Whether every head a job uses is installed; the heads that are not are named in the
        /// status line.
        /// </summary>
        private bool HeadsInstalled(bool[] headsUsed, string fileName)
        {
            HeadType type;
            var missing = Enumerable.Range(0, headsUsed.Length).Where(index => headsUsed[index] && !InstalledHead(index, out type)).ToList();
            if (missing.Count > 0)
                ShowStatus(Path.GetFileName(fileName) + " needs head index " + string.Join(", ", missing) + ", which is not installed");
            return missing.Count == 0;
        }

        /// <summary>
        /// Slices the composition with prusa-slicer. The command is the composition STL, then
        /// the names of the print, printer and first head (filament) recipes of the slicer panel's
        /// folders (or paths of recipe files). The composition is already placed on the bed, so it
        /// is not arranged again. The G-code goes beside the STL, and the composer opens it from
        /// GcodeAutoLoadFileName.
        /// </summary>
        private void RunSlicer(string command, Point3D center, bool bPrusa)
        {
            string[] lines = command.Split('\n');
            string stl = lines[0], gcode = Path.ChangeExtension(stl, ".gcode");
            string[] folders = { "print", "printer", "filament" };
            string arguments = "--loglevel 1 --export-gcode --dont-arrange";
            for (int i = 0; i < folders.Length && i + 1 < lines.Length; i++)
            {
                string recipe = lines[i + 1].Trim();
                if (recipe == "") continue;
                if (!File.Exists(recipe)) recipe = Path.Combine(Constants.SLICER_CONFIG_PATH, folders[i], recipe + ".ini");
                arguments += " --load \"" + recipe + "\"";
            }
            arguments += " -o \"" + gcode + "\" \"" + stl + "\"";
            File.Delete(gcode);
            string error = "";
            var slicer = new Process { EnableRaisingEvents = true };
            slicer.StartInfo = new ProcessStartInfo("prusa-slicer", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            slicer.ErrorDataReceived += (sender, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) error = e.Data; };
            slicer.Exited += (sender, e) =>
            {
                if (slicer.ExitCode == 0 && File.Exists(gcode)) Composer.GcodeAutoLoadFileName = gcode;
                else ShowStatus("Slicing failed: " + error);
                slicer.Dispose();
            };
            ShowStatus("Slicing " + stl);
            slicer.Start();
            slicer.BeginOutputReadLine();
            slicer.BeginErrorReadLine();
        }

        /// <summary>
        /// Sends a job to the printer. Its answers to probes go back into the selected point
        /// cloud, after the scan program, and the cloud is rebuilt from them.
        /// </summary>
        private void Print(string job)
        {
            lastJob = job;
            // The simulation and printing modes load the last job sent.
            File.WriteAllText(Constants.PRINT_PATH_SIMUATIONFILE, job);
            List<string> answers = Printer.Run(job);
            ShowStatus("Sent " + job.Split('\n').Length + " lines to the printer");
            var cloud = Composer.GetSelectedActionObject() as PointCloudActionObject;
            if (answers.Count == 0 || cloud == null) return;
            foreach (string answer in answers)
                cloud.GcodeEditor.AppendLine(answer, false);
            cloud.RebuildPointCloudFromEditorText();
            View.Redraw();
        }

        /// <summary>
        /// Prints the whole project, written as one job file, when the printer has every head it
        /// needs.
        /// </summary>
        private void PrintProject()
        {
            if (!Composer.CheckHeadsUsedRecursively()) return;
            string file = Path.Combine(Constants.PRINT_PATH_FIRST, "Job.gcode");
            Composer.CreateGcodeJobFile(file);
            Print(File.ReadAllText(file));
        }

        /// <summary>
        /// Converts a STEP file to the STL file with the FreeCAD command of the settings, running
        /// the composer's conversion script.
        /// </summary>
        private bool ConvertStepToStl(string step, string stl)
        {
            Composer.WriteFreeCadScript(step, stl);
            var start = new ProcessStartInfo(Composer.getFreeCADLocation(), "\"" + Composer.FreeCadScriptFileNameforConvertingStepFiles + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process converter = Process.Start(start))
            {
                ShowStatus(converter.StandardOutput.ReadToEnd());
                converter.WaitForExit();
            }
            return File.Exists(stl);
        }
    }
}
