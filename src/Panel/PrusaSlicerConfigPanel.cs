using Utils;
using Microsoft.Win32;
using OpenTK;
using PTCModuleLib;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;
using HyrelPrinterControls;

namespace Repetrel.Panel
{
    public partial class PrusaSlicerConfigPanel : UserControl
    {
        public ProjectComposer projectComposer = null;
        public PrusaSlicerConfigPanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fills each recipe list from the .ini files in its subfolder and picks the first entry.
        /// Each subfolder must exist, since GetFiles throws otherwise.
        /// </summary>
        public void InitSlicerConfiguration()
        {
            // copy printer and plater files 
            if (!System.IO.Directory.Exists(Utils.Constants.SLICER_CONFIG_PATH))
            {
                // Bundled recipes are copied only when the config folder is absent, so an existing
                // folder is never overwritten.
                Utils.Utils.CopyFilesRecursively(Application.StartupPath + "\\..\\data\\recipes", Utils.Constants.SLICER_CONFIG_PATH);
            }
            // get Printers
            string directory = Utils.Constants.SLICER_CONFIG_PATH + "printer";
            string[] files = System.IO.Directory.GetFiles(directory, "*.ini");
            comboSlicePrinterSettings.Items.Clear();
            foreach (string file in files)
                comboSlicePrinterSettings.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
            comboSlicePrinterSettings.Enabled = true;
            // Setting SelectedIndex raises SelectedIndexChanged, which loads this file into
            // sliceParams.
            if (comboSlicePrinterSettings.Items.Count > 0) comboSlicePrinterSettings.SelectedIndex = 0;


            // get Print parameters
            directory = Utils.Constants.SLICER_CONFIG_PATH + "print";
            files = System.IO.Directory.GetFiles(directory, "*.ini");
            comboSlicePrintSettings.Items.Clear();
            foreach (string file in files)
                comboSlicePrintSettings.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
            comboSlicePrintSettings.Enabled = true;
            if (comboSlicePrintSettings.Items.Count > 0) comboSlicePrintSettings.SelectedIndex = 0;

            // get Filament Files
            directory = Utils.Constants.SLICER_CONFIG_PATH + "filament";
            files = System.IO.Directory.GetFiles(directory, "*.ini");
            comboSliceFilamentSettings1.Items.Clear();
            comboSliceFilamentSettings2.Items.Clear();
            comboSliceFilamentSettings3.Items.Clear();
            comboSliceFilamentSettings4.Items.Clear();
            comboSliceFilamentSettings5.Items.Clear();
            // All five extruder lists get the same filament entries.
            foreach (string file in files){
                comboSliceFilamentSettings1.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
                comboSliceFilamentSettings2.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
                comboSliceFilamentSettings3.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
                comboSliceFilamentSettings4.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
                comboSliceFilamentSettings5.Items.Add(System.IO.Path.GetFileNameWithoutExtension(file));
            }
            comboSliceFilamentSettings1.Enabled = true;
            comboSliceFilamentSettings2.Enabled = true;
            comboSliceFilamentSettings3.Enabled = true;
            comboSliceFilamentSettings4.Enabled = true;
            comboSliceFilamentSettings5.Enabled = true;
            if (comboSliceFilamentSettings1.Items.Count > 0) comboSliceFilamentSettings1.SelectedIndex = 0;
            if (comboSliceFilamentSettings2.Items.Count > 0) comboSliceFilamentSettings2.SelectedIndex = 0;
            if (comboSliceFilamentSettings3.Items.Count > 0) comboSliceFilamentSettings3.SelectedIndex = 0;
            if (comboSliceFilamentSettings4.Items.Count > 0) comboSliceFilamentSettings4.SelectedIndex = 0;
            if (comboSliceFilamentSettings5.Items.Count > 0) comboSliceFilamentSettings5.SelectedIndex = 0;
            // Runs last so the saved default replaces the first-entry picks.
            LoadDefaultParameters();
        }

        /// <summary>
        /// The Hydra registry value wins over user settings and is copied into them; settings are
        /// used only when the registry value is absent.
        /// </summary>
        public void LoadDefaultParameters()
        {
            // The panel does nothing until projectComposer is assigned.
            if (projectComposer == null) return;
            RegistryKey keyExecution = projectComposer.printerKey.OpenSubKey("Hydra");
            String s = (String)keyExecution.GetValue("SliceDefaultParameters");
            if (s == null) 
                s = Properties.Settings.Default.DefaultStlSlicerRecipes;
            else{
                Properties.Settings.Default.DefaultStlSlicerRecipes = s;
                Properties.Settings.Default.Save();
            }
            // Fields by position are print, printer, filaments 1 to 5, then the pre and post
            // recipe paths, as written by SlicerSaveAsDefaultbuttonClick. Only the first seven are
            // read here.
            string[] tab = s.Split('\n');
            // With fewer than seven fields the current selections stay as they are.
            if (tab.Length < 7) return;

            // A name missing from the list gives IndexOf -1, which clears that selection. Each
            // assignment runs the change handler, so print and then printer reload sliceParams in
            // this order.
            comboSlicePrintSettings.SelectedIndex = comboSlicePrintSettings.Items.IndexOf(tab[0]);
            comboSlicePrinterSettings.SelectedIndex = comboSlicePrinterSettings.Items.IndexOf(tab[1]);
            comboSliceFilamentSettings1.SelectedIndex = comboSliceFilamentSettings1.Items.IndexOf(tab[2]);
            comboSliceFilamentSettings2.SelectedIndex = comboSliceFilamentSettings2.Items.IndexOf(tab[3]);
            comboSliceFilamentSettings3.SelectedIndex = comboSliceFilamentSettings3.Items.IndexOf(tab[4]);
            comboSliceFilamentSettings4.SelectedIndex = comboSliceFilamentSettings4.Items.IndexOf(tab[5]);
            comboSliceFilamentSettings5.SelectedIndex = comboSliceFilamentSettings5.Items.IndexOf(tab[6]);


            propertyGridSlice.SelectedObject = projectComposer.sliceParams;
        }

        private void SlicerEditRecipeButtonClick(object sender, System.EventArgs e)
        {
            if (projectComposer == null) return;
            projectComposer.OpenPrusaRecipies();
        }

        /// <summary>
        /// Stores the current selections as one newline-separated string in both the registry and
        /// user settings.
        /// </summary>
        private void SlicerSaveAsDefaultbuttonClick(object sender, System.EventArgs e)
        {
            if (projectComposer == null) return;

            RegistryKey keyExecution = projectComposer.printerKey.OpenSubKey("Hydra", true);
            // Each field defaults to a bare "\n" so an empty selection keeps the later fields at
            // their positions.
            string path = "\n";
            string path1 = "\n";
            string path2 = "\n";
            string path3 = "\n";
            string path4 = "\n";
            string path5 = "\n";
            string path6 = "\n";
            string path7 = "\n";
            string path8 = "";

            if(comboSlicePrintSettings.SelectedItem != null)
                path = comboSlicePrintSettings.SelectedItem.ToString() + "\n";
            if(comboSlicePrinterSettings.SelectedItem != null)
                path1 = comboSlicePrinterSettings.SelectedItem.ToString() + "\n";
            if (comboSliceFilamentSettings1.SelectedItem != null)
                path2 = comboSliceFilamentSettings1.SelectedItem.ToString() + "\n";
            if (comboSliceFilamentSettings2.SelectedItem != null)
                path3 = comboSliceFilamentSettings2.SelectedItem.ToString() + "\n";
            if (comboSliceFilamentSettings3.SelectedItem != null)
                path4 = comboSliceFilamentSettings3.SelectedItem.ToString() + "\n";
            if (comboSliceFilamentSettings4.SelectedItem != null)
                path5 = comboSliceFilamentSettings4.SelectedItem.ToString() + "\n";
            if (comboSliceFilamentSettings5.SelectedItem != null)
                path6 = comboSliceFilamentSettings5.SelectedItem.ToString() + "\n";




            path7 = Utils.Constants.InstallationPath + "\\recipes\\" + projectComposer.PreRecipeForGcodeeGeneration.Text + "\n";
            path8 = Utils.Constants.InstallationPath + "\\recipes\\" + projectComposer.PostRecipeForGcodeeGeneration.Text;
            // Example: print "A", printer "B", only extruder 1 set to "C" gives
            // "A\nB\nC\n\n\n\n\n" plus the pre path, "\n" and the post path. Split on '\n' that is
            // nine fields.
            string s1 = path + path1 + path2 + path3 + path4 + path5 + path6 + path7 + path8;
            keyExecution.SetValue("SliceDefaultParameters", s1);
            Properties.Settings.Default.DefaultStlSlicerRecipes = s1;
            Properties.Settings.Default.Save();

        }
        private void comboSlic3rPrintSettings_MouseClick(object sender, MouseEventArgs e)
        {
        }



        /// <summary>
        /// Shared by all seven lists and dispatched on the control Name, so renaming a combo in the
        /// designer stops its case from matching.
        /// </summary>
        private void comboSlic3rPrintSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (projectComposer == null) return;
            ActionObject actionObject = projectComposer.GetSelectedActionObject();


            ComboBox cb = (ComboBox)sender;
            switch (cb.Name)
            {
                case "comboSlicePrintSettings":
                    // Only print and printer selections reload sliceParams; the filament cases do
                    // nothing.
                    if (comboSlicePrintSettings.SelectedIndex < comboSlicePrintSettings.Items.Count)
                    {
                        // Items are file names without extension, so ".ini" is appended to rebuild
                        // the path.
                        projectComposer.sliceParams.SetParams(Utils.Constants.SLICER_CONFIG_PATH + "print\\" + comboSlicePrintSettings.Text + ".ini");
                        projectComposer.UpdatePropertyGrid(propertyGridSlice, null);
                    }

                    break;
                case "comboSlicePrinterSettings":
                    if (comboSlicePrinterSettings.SelectedIndex < comboSlicePrinterSettings.Items.Count)
                    {
                        projectComposer.sliceParams.SetParams(Utils.Constants.SLICER_CONFIG_PATH + "printer\\" + comboSlicePrinterSettings.Text + ".ini");
                        projectComposer.UpdatePropertyGrid(propertyGridSlice, null);
                    }
                    break;
                case "comboSliceFilamentSettings1":
                    if (comboSliceFilamentSettings1.SelectedIndex < comboSliceFilamentSettings1.Items.Count)
                    {
                    }
                    break;
                case "comboSliceFilamentSettings2":
                    if (comboSliceFilamentSettings2.SelectedIndex < comboSliceFilamentSettings2.Items.Count)
                    {
                    }
                    break;
                case "comboSliceFilamentSettings3":
                    if (comboSliceFilamentSettings3.SelectedIndex < comboSliceFilamentSettings3.Items.Count)
                    {
                    }
                    break;
                case "comboSliceFilamentSettings4":
                    if (comboSliceFilamentSettings4.SelectedIndex < comboSliceFilamentSettings4.Items.Count)
                    {
                    }
                    break;
                case "comboSliceFilamentSettings5":
                    if (comboSliceFilamentSettings5.SelectedIndex < comboSliceFilamentSettings5.Items.Count)
                    {
                    }
                    break;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            LoadDefaultParameters();
        }



    }
}
