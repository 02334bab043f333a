/*
 * Lets the user edit text actions: the control values become settings on FontActionObject
 * instances. setActionObject and reset fill the controls while UpdatingActionObjectFlag is raised,
 * so the change handlers skip the values they set. With the flag down, each handler hands one
 * named setting to UpdateTextParam, which applies it to the selected text objects only while
 * preview is checked and then refreshes the property grid and 3D view. btnCreate_Click writes a
 * new object built from the controls to a .hytxt file and adds it to the project. btnSave_Click
 * writes the controls into every selected text object's own file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Repetrel.Panel
{
    public partial class TextPanel : UserControl
    {
        /// <summary>
        /// Stays null until set from outside; validation, saving and live updates all stop early
        /// while it is null.
        /// </summary>
        public ProjectComposer projectComposer = null;

        /// <summary>
        /// Null while no text object is loaded, which is the only case in which Add3DVectorsToGL
        /// draws the creation preview.
        /// </summary>
        public FontActionObject actionObject = null;
        public FontActionObject actionObjectForCreation = new FontActionObject();

        public Font font = new Font("Arial", 72);

        /// <summary>
        /// Raised while code rather than the user sets control values; every change handler returns
        /// at once while it is true.
        /// </summary>
        public bool UpdatingActionObjectFlag = false;

        /// <summary>
        /// Turns a Font into the string shown in txtboxFont and parses it back, so the text box
        /// holds the whole font description.
        /// </summary>
        TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));

        public TextPanel()
        {
            InitializeComponent();

            // projectComposer is still null here, so any handler these settings raise returns
            // inside UpdateTextParam without touching objects.
            CBType.SelectedIndex = 0;
            CBOffsetOnly.Checked= false;

            rdFont.Checked = true;

            actionObjectForCreation.FONT = font;
        }

        public void reset()
        {
            // Without the flag, clearing the controls would push the blank values into the
            // selected objects as live edits.
            UpdatingActionObjectFlag = true;

            actionObject = null;
            txtPhrase.Text = "";
            txtboxFont.Text = converter.ConvertToString(font);
            rdFont.Checked = true;
            NUDLineSpace.Value = 0.1M;
            NUDLineWidth.Value = 1;
            NUDSerialNumber.Value = 0;
            CBType.SelectedIndex = 0;
            CBOffsetOnly.Checked = false;

            UpdatingActionObjectFlag = false;
        }

        public void setActionObject(ActionObject obj)
        {
            // A hidden panel ignores selections, so its controls keep their previous values until
            // it is shown and given an object.
            if (!Visible)
                return;

            if (obj == null)
                return;

            // Choosing any non-text action clears the panel back to its defaults.
            if (obj.actionType != ActionType.Text)
            {
                actionObject = null;
                reset();
                return;
            }

            UpdatingActionObjectFlag = true;

            txtboxFont.Text = converter.ConvertToString(obj.FONT);
            txtPhrase.Text = obj.text;
            NUDLineWidth.Value = (decimal)obj.LINENUM;

            // The line spacing is made positive on the object itself, not only in the control,
            // e.g. -0.5 is stored back as 0.5.
            if (obj.LINESPACE < 0)
                obj.LINESPACE *= -1;

            // NumericUpDown throws when given a value outside its Minimum and Maximum, so stored
            // values must fit the control ranges.
            NUDLineSpace.Value = (decimal)obj.LINESPACE;
            NUDSerialNumber.Value = (decimal)obj._SerialNumber;

            // All four radios are cleared first, so a function value not matched below leaves none
            // of them checked.
            rdFont.Checked = false;
            rdSerial.Checked = false;
            rdSMS.Checked = false;
            rdCMD.Checked = false;

            switch (obj.FontFunctionIndex)
            {
                case FontFunctionType.Font: rdFont.Checked = true; break;
                case FontFunctionType.Serial: rdSerial.Checked = true; break;
                case FontFunctionType.SMS: rdSMS.Checked = true; break;
                case FontFunctionType.CMD: rdCMD.Checked = true; break;
            }

            // The enum's integer value is used as the combo index, so the combo items must follow
            // the enum's order.
            CBType.SelectedIndex = (int)obj.ProfileOptionType;
            CBOffsetOnly.Checked = obj.ProfileOffsetOnly;
            UpdatingActionObjectFlag = false;
        }

        private bool IsValidate()
        {
            // Returns false with no message when there is no project to act on.
            if (projectComposer == null)
                return false;

            string str = txtPhrase.Text;

            // TrimEnd makes a phrase of only whitespace count as empty.
            if (str.TrimEnd() == "")
            {
                MessageBox.Show("Please input Text phrase.");
                txtPhrase.Focus();
                return false;
            }

            // The font text is only checked for being non-empty; it is not parsed here.
            str =txtboxFont.Text;

            if (str.Length == 0)
            {
                MessageBox.Show("Please select font.");
                txtboxFont.Focus();
                return false;
            }

            return true;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (!IsValidate())
                return;

            FontActionObject act = new FontActionObject();
            // Goes three folders up from the executable's path, e.g. C:\A\B\C\app.exe gives C:\A,
            // so the folder is C:\A\RepetrelProjects\.
            string textfolderstr = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(Application.ExecutablePath).FullName).FullName).FullName + "\\RepetrelProjects\\";

            if (!System.IO.Directory.Exists(textfolderstr))
            {
                System.IO.Directory.CreateDirectory(textfolderstr);
            }

            string filefullname = textfolderstr;

            // The phrase is the file name, with each character a file name can't hold made '_', so
            // creating the same phrase again writes over the same file.
            filefullname += string.Join("_", txtPhrase.Text.Split(System.IO.Path.GetInvalidFileNameChars())) + ".hytxt";

            // For the phrase "A/B" the file name becomes "A_B.hytxt".
            act.fullFileName = filefullname;

            if (projectComposer != null)
            {
                // The project settings are loaded before UpdateActionObject runs, so any field
                // both set ends with the panel's value.
                projectComposer.LoadProjectComposerSettings(act);
                projectComposer.LoadDefaultSTLRecipeSettings(act);
            }
            UpdateActionObject(act);

            // The file must exist before openHYTEXTandAdd2Treeview, which is given only its path.
            act.WriteFileToXML(filefullname);

            if (projectComposer != null)
            {
                projectComposer.openHYTEXTandAdd2Treeview(filefullname);
                projectComposer.AddActionHistory(UndoRedoType.ADD);
            }
        }

        /// <summary>
        /// Copies every control value onto obj; obj's previous values for these fields are
        /// replaced.
        /// </summary>
        public void UpdateActionObject(FontActionObject obj, bool IsNew = true)
        {
            if (obj == null)
                return;

            FontFunctionType tp = FontFunctionType.Font;

            // These checks run in order, so if several radios were checked the last one, CMD,
            // would win.
            if (rdSerial.Checked)
                tp = FontFunctionType.Serial;

            if (rdSMS.Checked)
                tp = FontFunctionType.SMS;

            if (rdCMD.Checked)
                tp = FontFunctionType.CMD;

            int serial = (int)NUDSerialNumber.Value;

            float linewidth = (float)NUDLineWidth.Value;
            float linespace = (float)NUDLineSpace.Value;
            ProfileOptionType type = (ProfileOptionType)CBType.SelectedIndex;

            obj.FontString = txtboxFont.Text;
            obj.TEXT = txtPhrase.Text;

            obj.LINENUM = (float)NUDLineWidth.Value;
            obj.LINESPACE = (float)NUDLineSpace.Value;

            obj.ProfileOptionType = (ProfileOptionType)CBType.SelectedIndex;
            obj.ProfilePreview = true;
            obj.FontFunctionIndex = tp;
            obj.SERIALNUMBER = (int)NUDSerialNumber.Value;
            obj.ProfileOptionType = (ProfileOptionType)CBType.SelectedIndex;
            obj.ProfileOffsetOnly = CBOffsetOnly.Checked;

            // Only the Serial function marks the object as a serial number.
            switch (tp)
            {
                case FontFunctionType.Font:
                    obj.ISSERIALNUMBER = false;
                    break;
                case FontFunctionType.Serial:
                    obj.ISSERIALNUMBER = true;
                    break;
                case FontFunctionType.SMS:
                    obj.ISSERIALNUMBER = false;
                    break;
                case FontFunctionType.CMD:
                    obj.ISSERIALNUMBER = false;
                    break;
            }

        }

        public void Add3DVectorsToGL()
        {
            // Draws only the creation preview: the panel must be visible, no object loaded and
            // preview checked.
            if (Visible)
            {
                if (actionObject == null)
                {
                    if (CBPreview.Checked)
                    {
                        actionObjectForCreation.Add3DVectorsToGL();
                    }
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!IsValidate())
                return;

            if (projectComposer == null)
                return;

            List<ActionObject> list = projectComposer.GetSelectedActionObjectList(ActionType.Text, false);

            // The foreach cast requires each text item to be a FontActionObject, or it throws
            // InvalidCastException.
            foreach (FontActionObject obj in list)
            {
                UpdateActionObject(obj);
                // Each object is written back to the file it came from, so saving rewrites those
                // files in place.
                obj.WriteFileToXML(obj.fullFileName);
            }
        }

        private void FuncionType_Changed(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            FontFunctionType type = FontFunctionType.Font;

            // When no radio is checked the chain falls through to CMD.
            if (rdFont.Checked)
                type = FontFunctionType.Font;
            else if (rdSerial.Checked)
                type = FontFunctionType.Serial;
            else if (rdSMS.Checked)
                type = FontFunctionType.SMS;
            else
                type = FontFunctionType.CMD;

            UpdateTextParam("FUNCTIONTYPE", type);

        }

        private void CBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            UpdateTextParam("PROFILEOPTIONTYPE", (ProfileOptionType)CBType.SelectedIndex);
        }

        private void txtPhrase_TextChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            UpdateTextParam("TEXT", txtPhrase.Text);
        }

        private void txtFont_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FontDialog dlg = new FontDialog();

            try
            {
                // Text that fails to parse is ignored and the dialog opens with its default font.
                dlg.Font = (Font)converter.ConvertFromString(txtboxFont.Text);
            }
            catch
            {
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The box text changes even while the flag is raised; only the live update is
                // skipped.
                txtboxFont.Text = converter.ConvertToString(dlg.Font);
                if (!UpdatingActionObjectFlag)
                {
                    UpdateTextParam("FONT", dlg.Font);
                }
            }
        }

        private void NUDLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            UpdateTextParam("LINEWIDTH", (int)NUDLineWidth.Value);
        }

        private void NUDLineSpace_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            UpdateTextParam("LINESPACE", (float)NUDLineSpace.Value);
        }

        /// <summary>
        /// Applies one named setting to every selected text object, then refreshes the property
        /// grid and the 3D view once. Each case unboxes value with its own cast, so callers must
        /// pass that exact type: float for LINESPACE, int for LINEWIDTH, LINENUM and SERIALNUMBER,
        /// or the cast throws.
        /// </summary>
        void UpdateTextParam(string param, object value)
        {
            if (projectComposer == null)
                return;

            // While preview is off, control edits stay in the panel until Save or Create writes
            // them.
            if (!CBPreview.Checked)
                return;

            List<ActionObject> list = projectComposer.GetSelectedActionObjectList(ActionType.Text, false);

            foreach (FontActionObject obj in list)
            {
                switch (param)
                {
                    case "LINESPACE":
                        // Changes are applied only when the value differs, which avoids rebuilding
                        // the geometry on repeated events.
                        if (obj.LINESPACE != (float)value)
                        {
                            obj.LINESPACE = (float)value;
                            // Settings that change the layout rebuild the path points, while text,
                            // font and function changes call UpdateText instead.
                            obj.UpdatePathPoints(true);
                        }
                        break;
                    case "LINENUM":
                    case "LINEWIDTH":
                        if (obj.LINENUM != (int)value)
                        {
                            obj.LINENUM = (int)value;
                            obj.UpdatePathPoints(true);
                        }
                        break;
                    case "SERIALNUMBER":
                        if (obj.SERIALNUMBER != (int)value)
                        {
                            // A new serial number is applied only to objects whose function is
                            // Serial; other objects keep their stored number.
                            if (obj.FontFunctionIndex == FontFunctionType.Serial)
                            {
                                obj.SERIALNUMBER = (int)value;
                                obj.UpdateText();
                            }
                        }
                        break;
                    case "FONT":
                        if (obj.FONT != (Font)value)
                        {
                            // FontString and FONT are set together so the saved string describes
                            // the same font as the object uses.
                            obj.FontString = converter.ConvertToString((Font)value);
                            obj.FONT = (Font)value;
                            obj.UpdateText();
                        }

                        break;
                    case "TEXT":
                        if (obj.TEXT != (string)value)
                        {
                            obj.TEXT = (string)value;
                            obj.UpdateText();
                        }
                        break;
                    case "OFFSETONLY":
                        if (obj.ProfileOffsetOnly != (bool)value)
                        {
                            obj.ProfileOffsetOnly = (bool)value;
                        }
                        break;
                    case "PREVEIW":
                        if (obj.ProfilePreview != (bool)value)
                        {
                            obj.ProfilePreview = (bool)value;
                        }
                        break;
                    case "PROFILEOPTIONTYPE":
                        if (obj.ProfileOptionType != (ProfileOptionType)value)
                        {
                            obj.ProfileOptionType = (ProfileOptionType)value;
                            obj.UpdatePathPoints(true);
                        }
                        break;
                    case "FUNCTIONTYPE":
                        if (obj.FontFunctionIndex != (FontFunctionType)value)
                        {
                            obj.FontFunctionIndex = (FontFunctionType)value;
                            obj.UpdateText();
                        }
                        break;
                }
            }

            projectComposer.UpdatePropertyGrid(projectComposer.ObjectProperty, null);
            projectComposer.RequestReDraw3D();
        }

        private void NUDSerialNumber_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            // The decimal is cast to int before boxing, matching the int unbox in UpdateTextParam.
            UpdateTextParam("SERIALNUMBER", (int)NUDSerialNumber.Value);
        }

        private void CBOffsetOnly_Click(object sender, EventArgs e)
        {
            if (UpdatingActionObjectFlag)
                return;

            // This is a Click handler rather than CheckedChanged, so setting Checked from code
            // goes through the flag check only if it raises Click.
            UpdateTextParam("OFFSETONLY", (bool)CBOffsetOnly.Checked);
        }

        private void CBPreview_CheckedChanged(object sender, EventArgs e)
        {
            if(UpdatingActionObjectFlag)
                return;

            // This value is only pushed while the box is checked, since UpdateTextParam returns
            // when preview is off.
            UpdateTextParam("PREVEIW", (bool)CBPreview.Checked);
        }
    }
}
