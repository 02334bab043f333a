/*
 * Saves and restores the composer's parameter controls as a plain "Name = value" text file, and
 * exposes three feed and Z controls as properties. SaveParameters writes numeric, checkbox, combo
 * box, bias item and recipe entries, and LoadParameters reads them into a dictionary keyed by
 * name. Loading applies only the keys it finds, so numeric, checkbox and bias controls absent from
 * the file keep their values, while combo boxes and recipes are cleared. Loading raises
 * UpdatingActionObjectFlag for its duration and records the chosen file name in the registry.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        public void SaveParameters(string file)
        {
            int count = 0;
            
            // Loop over all objects of the type NumericUpDown. This is going to allow us to 
            // add objects to the GUI and they should save by default....
            StringBuilder stringBuilder = new StringBuilder();

            // Each control is keyed by its Name, so renaming a control orphans its entry in
            // existing files.
            foreach(NumericUpDown nud in ParameterNuds)
            {
                if (nud == null)
                {
                    continue;
                }

                stringBuilder.AppendLine(nud.Name + " = " + nud.Value.ToString());
            }

            // Loop over all CheckBoxes
            count = 0;
            foreach (CheckBox checkbox in ParameterCheckBoxes)
            {
                if (checkbox == null)
                {
                    continue;
                }

                count = 0;

                // Checkboxes are stored as 1 or 0, and LoadParameters treats anything other than
                // "0" as checked.
                if (checkbox.Checked)
                    count = 1;

                stringBuilder.AppendLine(checkbox.Name + " = " + count.ToString());
            }

            foreach(ComboBox comboBox in ParameterComboBoxes)
            {
                if (comboBox == null)
                {
                    continue;
                }

                // Combo boxes with no selection are left out of the file, so loading it leaves
                // them with empty text.
                if (comboBox.SelectedItem == null)
                {
                    continue;
                }

                stringBuilder.AppendLine(comboBox.Name + " = " + comboBox.SelectedItem.ToString());
            }

            foreach (var biasItemObj in biasItemCtrlList)
                stringBuilder.AppendLine($"{biasItemObj.Name} = {biasItemObj.GetValues()}");

            stringBuilder.AppendLine("ParameterheaderRecipe = " + PreRecipeForGcode);
            stringBuilder.AppendLine("ParameterendRecipe = " + PostRecipeForGcode);

            stringBuilder.AppendLine("ZebraExtrusionHeaderFileName = " + ZebraHeaderRecipeFilePath);
            stringBuilder.AppendLine("ZebraExtrusionFooterFileName = " + ZebraFooterRecipeFilePath);

            // File.WriteAllText replaces any existing file of that name.
            File.WriteAllText(file, stringBuilder.ToString());
        }

        public void LoadParameters(string file)
        {
            string cbFileName = file;

            UpdatingActionObjectFlag = true;
            // The argument is a file name relative to the parameters folder; the bare name is kept
            // in cbFileName for the combo box and the registry.
            file = Constants.PRINT_PATH_PARAMETERS + "\\" + file;

            if (!File.Exists(file))
            {
                // A missing file changes nothing except lowering the flag again.
                UpdatingActionObjectFlag = false;
                return;
            }

            StreamReader sr = new StreamReader(file);
            string line = "";
            string[] parts;
            string name = "";
            string value = "";
            Dictionary<string, string> values = new Dictionary<string, string>();

            while ((line = sr.ReadLine()) != null)
            {
                parts = line.Split('=');

                // Lines without exactly one '=' are ignored, so a value that itself contains '='
                // is dropped; a repeated name keeps its last value.
                if (parts.Length != 2)
                {
                    continue;
                }

                name = parts[0].Trim();
                value = parts[1].Trim();

                values[name] = value;
            }

            sr.Close();

            foreach (NumericUpDown nud in ParameterNuds)
            {
                if (nud == null || !values.ContainsKey(nud.Name))
                {
                    continue;
                }

                SafeSetNUD(nud, values[nud.Name]);
            }

            foreach (CheckBox checkbox in ParameterCheckBoxes)
            {
                if (checkbox == null || !values.ContainsKey(checkbox.Name))
                {
                    continue;
                }

                if (values[checkbox.Name] == "0")
                    checkbox.Checked = false;
                else
                    checkbox.Checked = true;
            }

            foreach (ComboBox comboBox in ParameterComboBoxes)
            {
                if (comboBox == null)
                {
                    continue;
                }

                // Text is cleared first; for a saved value not in the list, FindStringExact
                // returns -1, which leaves nothing selected.
                comboBox.Text = "";

                if (values.ContainsKey(comboBox.Name))
                {
                    value = values[comboBox.Name];

                    if (value == "")
                    {
                        continue;
                    }

                    comboBox.SelectedIndex = comboBox.FindStringExact(value);
                }
            }

            panelBioScaffold.IsUpdateSettingValues = true;
            // The line-spacing and density inputs are enabled oppositely, following the density
            // checkbox just loaded.
            panelBioScaffold.NudScaffoldXYLineSpace.Enabled = !panelBioScaffold.chkScaffoldDensity.Checked;
            panelBioScaffold.NUDScaffoldDensity.Enabled = panelBioScaffold.chkScaffoldDensity.Checked;

            foreach (var biasItemObj in biasItemCtrlList)
                if (values.ContainsKey(biasItemObj.Name)) biasItemObj.SetValues(values[biasItemObj.Name]);

            if (values.ContainsKey("ParameterheaderRecipe"))
            {
                PreRecipeForGcode = values["ParameterheaderRecipe"];
                PreRecipeForGcodeeGeneration.Text = Path.GetFileName(PreRecipeForGcode);
                PreRecipeForGcodeeGeneration.Tag = PreRecipeForGcode;
            }
            else
            {
                // A missing recipe key resets that recipe to empty rather than keeping the
                // previous one.
                PreRecipeForGcode = "";
                PreRecipeForGcodeeGeneration.Text = "";
                PreRecipeForGcodeeGeneration.Tag = "";
            }

            if (values.ContainsKey("ParameterendRecipe"))
            {
                PostRecipeForGcode = values["ParameterendRecipe"];
                PostRecipeForGcodeeGeneration.Text = Path.GetFileName(PostRecipeForGcode);
                PostRecipeForGcodeeGeneration.Tag = PostRecipeForGcode;
            }
            else
            {
                PostRecipeForGcodeeGeneration.Text = PostRecipeForGcode = "";
                PostRecipeForGcodeeGeneration.Tag = "";
            }

            if (values.ContainsKey("ZebraExtrusionHeaderFileName"))
            {
                ZebraHeaderRecipeFilePath = values["ZebraExtrusionHeaderFileName"];
                textBoxZebraHeaderRecipe.Text = Path.GetFileName(ZebraHeaderRecipeFilePath);
                textBoxZebraHeaderRecipe.Tag = ZebraHeaderRecipeFilePath;
            }
            else
            {
                textBoxZebraHeaderRecipe.Text = ZebraHeaderRecipeFilePath = "";
                textBoxZebraHeaderRecipe.Tag = "";
            }

            if (values.ContainsKey("ZebraExtrusionFooterFileName"))
            {
                ZebraFooterRecipeFilePath = values["ZebraExtrusionFooterFileName"];
                textBoxZebraFooterRecipe.Text = Path.GetFileName(ZebraFooterRecipeFilePath);
                textBoxZebraFooterRecipe.Tag = ZebraFooterRecipeFilePath;
            }
            else
            {
                textBoxZebraFooterRecipe.Text = ZebraFooterRecipeFilePath = "";
                textBoxZebraFooterRecipe.Tag = "";
            }

            CBLoadParams.Text = cbFileName;
            // Stores the loaded file name under a subkey of printerKey, creating the subkey if it
            // is absent.
            RegistryKey myPrinterKey = printerKey.CreateSubKey("Hydra");
            myPrinterKey.SetValue("PrinterParameter", CBLoadParams.Text);

            UpdatingActionObjectFlag = false;
        }

        /// <summary>
        /// The getter truncates the decimal, so 1500.9 reads as 1500; these setters throw
        /// ArgumentOutOfRangeException when the value falls outside the control's Minimum to
        /// Maximum range.
        /// </summary>
        public int FEEDRATE
        {
            get { return (int)NudFeedRate.Value; }
            set { NudFeedRate.Value = value; }
        }

        public float ZUPCLEAR
        {
            get { return (float)NudZUpClear.Value; }
            set { NudZUpClear.Value = (decimal)value ; }
        }

        public float ZDOWN
        {
            get { return (float)NudZDown.Value; }
            set { NudZDown.Value = (decimal)value; }
        }
    }
}
