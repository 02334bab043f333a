/*
 * Collects a text phrase, a font and drawing options in a fixed dialog, then writes them out as a
 * FontActionObject file. The font button stores the chosen font as a converter string in a
 * read-only box. The Serial radio button shows or hides the serial-number spinner. Create checks
 * the phrase and font, builds the object, writes it under a RepetrelProjects folder three levels
 * above the executable, and closes the dialog with OK, leaving the written path in fullpath for
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Repetrel
{
#pragma warning disable IDE1006 // 命名スタイル
    public class FormHyTxtObjectParam : Form
#pragma warning restore IDE1006 // 命名スタイル
    {
        /// <summary>
        /// Empty until Create succeeds; from then on it holds the full path of the .hytxt file just
        /// written.
        /// </summary>
        public string fullpath = "";
        public FormHyTxtObjectParam()
        {
            InitializeComponent();
            this.rdFont.Select();
            // Index 0 is "Inset", the first of the three profile choices.
            CBType.SelectedIndex = 0;
            chkPreview.Checked = true;
        }
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The FontConverter string holds the name, size and style, so the font can later
                // be rebuilt from the text. Because txtFont is read-only, users can fill it only
                // through this dialog.
                var converter = TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                txtFont.Text = converter.ConvertToString(fd.Font);
            }

        }
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string text = txtPhrase.Text;
            // TrimEnd makes a phrase of only spaces count as empty, so nothing is written and
            // focus returns to the phrase box.
            if (text.TrimEnd() == "")
            {
                MessageBox.Show("Please input Text phrase.");
                txtPhrase.Focus();
            }
            else if (txtFont.Text.Length == 0)
            {
                MessageBox.Show("Please select font.");
                btnFont.Focus();
            }
            else
            {
                FontFunctionType type = FontFunctionType.Font;
                if (rdFont.Checked) type = FontFunctionType.Font;
                else if (rdSerial.Checked) type = FontFunctionType.Serial;
                else if (rdSMS.Checked) type = FontFunctionType.SMS;
                else type = FontFunctionType.CMD;
                // Read for every type, even while the spinner is hidden; its range of 0 to
                // 1,000,000,000 fits an int.
                int serialnumber = (int)NUDSerialNumber.Value;

                float linewidth = (float)NUDLineWidth.Value;
                float linespace = (float)NUDLineSpace.Value;
                bool preview = chkPreview.Checked;
                // The index is cast directly, so the combo order Inset, Mid, Outset maps to
                // ProfileOptionType values 0, 1 and 2.
                ProfileOptionType profileOption = (ProfileOptionType)CBType.SelectedIndex;

                // Example: for X\Y\bin\app.exe the three GetParent calls climb to X, giving
                // X\RepetrelProjects\.
                string path = Directory.GetParent(Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName).FullName + "\\RepetrelProjects\\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                fullpath = path;
                FontActionObject font = new FontActionObject();
                font.FontString = txtFont.Text;
                font.TEXT = text;
                font.LINENUM = linewidth;
                font.LINESPACE = linespace;
                font.ProfileOptionType = profileOption;
                font.ProfilePreview = preview;
                // The file name is the phrase, with each character a file name can't hold made '_',
                // so the same phrase always maps to the same path in the projects folder.
                fullpath = fullpath + string.Join("_", font.TEXT.Split(Path.GetInvalidFileNameChars())) + ".hytxt";
                font.FontFunctionIndex = type;
                font.SERIALNUMBER = serialnumber;
                // Only the Serial type marks the object as carrying a serial number; Font, SMS and
                // CMD all clear the flag.
                switch (type)
                {
                    case FontFunctionType.Font:
                        font.ISSERIALNUMBER = false;
                        break;
                    case FontFunctionType.Serial:
                        font.ISSERIALNUMBER = true;
                        break;
                    case FontFunctionType.SMS:
                        font.ISSERIALNUMBER = false;
                        break;
                    case FontFunctionType.CMD:
                        font.ISSERIALNUMBER = false;
                        break;
                }
                font.WriteFileToXML(fullpath);
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        private void rdSerial_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both checking and unchecking, so choosing any other type
            // hides the spinner again.
            NUDSerialNumber.Visible = (bool)rdSerial.Checked;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit/EndInit pairs let each spinner take its range and value together. The
        /// 65536 in the decimal bits sets scale 1, so line spacing starts at 0.1 and steps by 0.1
        /// up to 1000, while line width runs from 1 to 500.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new System.Windows.Forms.Label();
            this.txtPhrase = new System.Windows.Forms.TextBox();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFont = new System.Windows.Forms.TextBox();
            this.btnFont = new System.Windows.Forms.Button();
            this.rdFont = new System.Windows.Forms.RadioButton();
            this.rdSerial = new System.Windows.Forms.RadioButton();
            this.rdSMS = new System.Windows.Forms.RadioButton();
            this.rdCMD = new System.Windows.Forms.RadioButton();
            this.NUDSerialNumber = new System.Windows.Forms.NumericUpDown();
            this.NUDLineSpace = new System.Windows.Forms.NumericUpDown();
            this.NUDLineWidth = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.CBType = new System.Windows.Forms.ComboBox();
            this.chkPreview = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.NUDSerialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLineSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLineWidth)).BeginInit();
            this.SuspendLayout();

            this.lblText.AutoSize = true;
            this.lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(25, 9);
            this.lblText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(39, 20);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Text";

            this.txtPhrase.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPhrase.Location = new System.Drawing.Point(22, 33);
            this.txtPhrase.Margin = new System.Windows.Forms.Padding(4);
            this.txtPhrase.Name = "txtPhrase";
            this.txtPhrase.Size = new System.Drawing.Size(434, 29);
            this.txtPhrase.TabIndex = 1;

            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(28, 84);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Font";

            this.txtFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFont.Location = new System.Drawing.Point(22, 105);
            this.txtFont.Margin = new System.Windows.Forms.Padding(4);
            this.txtFont.Name = "txtFont";
            this.txtFont.ReadOnly = true;
            this.txtFont.Size = new System.Drawing.Size(385, 29);
            this.txtFont.TabIndex = 1;

            this.btnFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFont.Location = new System.Drawing.Point(415, 105);
            this.btnFont.Margin = new System.Windows.Forms.Padding(4);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(39, 29);
            this.btnFont.TabIndex = 2;
            this.btnFont.Text = "...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);

            this.rdFont.AutoSize = true;
            this.rdFont.Location = new System.Drawing.Point(489, 7);
            this.rdFont.Margin = new System.Windows.Forms.Padding(4);
            this.rdFont.Name = "rdFont";
            this.rdFont.Size = new System.Drawing.Size(79, 33);
            this.rdFont.TabIndex = 3;
            this.rdFont.TabStop = true;
            this.rdFont.Text = "Font";
            this.rdFont.UseVisualStyleBackColor = true;

            this.rdSerial.AutoSize = true;
            this.rdSerial.Location = new System.Drawing.Point(487, 44);
            this.rdSerial.Margin = new System.Windows.Forms.Padding(4);
            this.rdSerial.Name = "rdSerial";
            this.rdSerial.Size = new System.Drawing.Size(107, 33);
            this.rdSerial.TabIndex = 3;
            this.rdSerial.TabStop = true;
            this.rdSerial.Text = "Serial#";
            this.rdSerial.UseVisualStyleBackColor = true;
            this.rdSerial.CheckedChanged += new System.EventHandler(this.rdSerial_CheckedChanged);

            this.rdSMS.AutoSize = true;
            this.rdSMS.Location = new System.Drawing.Point(487, 84);
            this.rdSMS.Margin = new System.Windows.Forms.Padding(4);
            this.rdSMS.Name = "rdSMS";
            this.rdSMS.Size = new System.Drawing.Size(83, 33);
            this.rdSMS.TabIndex = 3;
            this.rdSMS.TabStop = true;
            this.rdSMS.Text = "SMS";
            this.rdSMS.UseVisualStyleBackColor = true;

            this.rdCMD.AutoSize = true;
            this.rdCMD.Location = new System.Drawing.Point(487, 124);
            this.rdCMD.Margin = new System.Windows.Forms.Padding(4);
            this.rdCMD.Name = "rdCMD";
            this.rdCMD.Size = new System.Drawing.Size(85, 33);
            this.rdCMD.TabIndex = 3;
            this.rdCMD.TabStop = true;
            this.rdCMD.Text = "CMD";
            this.rdCMD.UseVisualStyleBackColor = true;

            this.NUDSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDSerialNumber.Location = new System.Drawing.Point(592, 42);
            this.NUDSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.NUDSerialNumber.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.NUDSerialNumber.Name = "NUDSerialNumber";
            this.NUDSerialNumber.Size = new System.Drawing.Size(62, 29);
            this.NUDSerialNumber.TabIndex = 128;
            this.NUDSerialNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.NUDSerialNumber.Visible = false;

            this.NUDLineSpace.DecimalPlaces = 2;
            this.NUDLineSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDLineSpace.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NUDLineSpace.Location = new System.Drawing.Point(81, 177);
            this.NUDLineSpace.Margin = new System.Windows.Forms.Padding(2);
            this.NUDLineSpace.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.NUDLineSpace.Name = "NUDLineSpace";
            this.NUDLineSpace.Size = new System.Drawing.Size(82, 29);
            this.NUDLineSpace.TabIndex = 138;
            this.NUDLineSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NUDLineSpace.Value = new decimal(new int[] { 1, 0, 0, 65536 });

            this.NUDLineWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDLineWidth.Location = new System.Drawing.Point(28, 177);
            this.NUDLineWidth.Margin = new System.Windows.Forms.Padding(2);
            this.NUDLineWidth.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.NUDLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NUDLineWidth.Name = "NUDLineWidth";
            this.NUDLineWidth.Size = new System.Drawing.Size(49, 29);
            this.NUDLineWidth.TabIndex = 137;
            this.NUDLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.NUDLineWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });

            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(28, 151);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Width";

            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(90, 151);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "Space";

            this.btnCreate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.Location = new System.Drawing.Point(487, 175);
            this.btnCreate.Margin = new System.Windows.Forms.Padding(2);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(167, 36);
            this.btnCreate.TabIndex = 139;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);

            this.CBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBType.FormattingEnabled = true;
            this.CBType.Items.AddRange(new object[] {
            "Inset",
            "Mid",
            "Outset"});
            this.CBType.Location = new System.Drawing.Point(180, 172);
            this.CBType.Name = "CBType";
            this.CBType.Size = new System.Drawing.Size(133, 37);
            this.CBType.TabIndex = 140;

            this.chkPreview.AutoSize = true;
            this.chkPreview.Location = new System.Drawing.Point(346, 175);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Size = new System.Drawing.Size(119, 33);
            this.chkPreview.TabIndex = 141;
            this.chkPreview.Text = "Preview";
            this.chkPreview.UseVisualStyleBackColor = true;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(675, 225);
            this.Controls.Add(this.chkPreview);
            this.Controls.Add(this.CBType);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.NUDLineSpace);
            this.Controls.Add(this.NUDLineWidth);
            this.Controls.Add(this.NUDSerialNumber);
            this.Controls.Add(this.rdCMD);
            this.Controls.Add(this.rdSMS);
            this.Controls.Add(this.rdSerial);
            this.Controls.Add(this.rdFont);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.txtFont);
            this.Controls.Add(this.txtPhrase);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblText);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHyTxtObjectParam";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create HyText";
            ((System.ComponentModel.ISupportInitialize)(this.NUDSerialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLineSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLineWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.TextBox txtPhrase;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.RadioButton rdFont;
        private System.Windows.Forms.RadioButton rdSerial;
        private System.Windows.Forms.RadioButton rdSMS;
        private System.Windows.Forms.RadioButton rdCMD;
        private System.Windows.Forms.NumericUpDown NUDSerialNumber;
        private System.Windows.Forms.NumericUpDown NUDLineSpace;
        private System.Windows.Forms.NumericUpDown NUDLineWidth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.ComboBox CBType;
        private System.Windows.Forms.CheckBox chkPreview;
    }
}
