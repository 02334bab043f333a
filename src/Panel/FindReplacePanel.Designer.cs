namespace Repetrel.Panel
{
    partial class FindReplacePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.QuickSearchComboBox = new System.Windows.Forms.ComboBox();
            this.CBMovePrintBedInGode = new System.Windows.Forms.CheckBox();
            this.MatchCase = new System.Windows.Forms.CheckBox();
            this.labelFilamentSettings = new System.Windows.Forms.Label();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.buttonFindPrevious = new System.Windows.Forms.Button();
            this.FindTextBox = new System.Windows.Forms.TextBox();
            this.ReplaceTextBox = new System.Windows.Forms.TextBox();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.btnGotoLayer = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.label86 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // QuickSearchComboBox
            // 
            this.QuickSearchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.QuickSearchComboBox.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.QuickSearchComboBox.FormattingEnabled = true;
            this.QuickSearchComboBox.Items.AddRange(new object[] {
            "M104__ set head temp",
            "M109__ wait for head temp",
            "M140__ set bed",
            "M106__ Set Fan Speed",
            "M790__ new layer"});
            this.QuickSearchComboBox.Location = new System.Drawing.Point(115, 69);
            this.QuickSearchComboBox.Name = "QuickSearchComboBox";
            this.QuickSearchComboBox.Size = new System.Drawing.Size(345, 33);
            this.QuickSearchComboBox.TabIndex = 54;
            this.QuickSearchComboBox.SelectedIndexChanged += new System.EventHandler(this.QuickSearchComboBox_SelectedIndexChanged);
            // 
            // CBMovePrintBedInGode
            // 
            this.CBMovePrintBedInGode.Appearance = System.Windows.Forms.Appearance.Button;
            this.CBMovePrintBedInGode.AutoSize = true;
            this.CBMovePrintBedInGode.BackColor = System.Drawing.Color.Silver;
            this.CBMovePrintBedInGode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.CBMovePrintBedInGode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBMovePrintBedInGode.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.CBMovePrintBedInGode.ForeColor = System.Drawing.Color.Black;
            this.CBMovePrintBedInGode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CBMovePrintBedInGode.Location = new System.Drawing.Point(276, 178);
            this.CBMovePrintBedInGode.MaximumSize = new System.Drawing.Size(90, 50);
            this.CBMovePrintBedInGode.MinimumSize = new System.Drawing.Size(90, 55);
            this.CBMovePrintBedInGode.Name = "CBMovePrintBedInGode";
            this.CBMovePrintBedInGode.Size = new System.Drawing.Size(90, 55);
            this.CBMovePrintBedInGode.TabIndex = 52;
            this.CBMovePrintBedInGode.Text = "Move Print Bed";
            this.CBMovePrintBedInGode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CBMovePrintBedInGode.UseVisualStyleBackColor = false;
            this.CBMovePrintBedInGode.CheckedChanged += new System.EventHandler(this.CBMovePrintBedInGode_CheckedChanged);
            // 
            // MatchCase
            // 
            this.MatchCase.Appearance = System.Windows.Forms.Appearance.Button;
            this.MatchCase.AutoSize = true;
            this.MatchCase.BackColor = System.Drawing.Color.Silver;
            this.MatchCase.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.MatchCase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MatchCase.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.MatchCase.ForeColor = System.Drawing.Color.Black;
            this.MatchCase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MatchCase.Location = new System.Drawing.Point(19, 178);
            this.MatchCase.MaximumSize = new System.Drawing.Size(90, 60);
            this.MatchCase.MinimumSize = new System.Drawing.Size(90, 55);
            this.MatchCase.Name = "MatchCase";
            this.MatchCase.Size = new System.Drawing.Size(90, 55);
            this.MatchCase.TabIndex = 53;
            this.MatchCase.Text = "Match Case";
            this.MatchCase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MatchCase.UseVisualStyleBackColor = false;
            // 
            // labelFilamentSettings
            // 
            this.labelFilamentSettings.AutoSize = true;
            this.labelFilamentSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelFilamentSettings.ForeColor = System.Drawing.Color.Aqua;
            this.labelFilamentSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelFilamentSettings.Location = new System.Drawing.Point(3, 85);
            this.labelFilamentSettings.Name = "labelFilamentSettings";
            this.labelFilamentSettings.Size = new System.Drawing.Size(101, 21);
            this.labelFilamentSettings.TabIndex = 44;
            this.labelFilamentSettings.Text = "Quick Search";
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFindNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.buttonFindNext.Image = global::Repetrel.Properties.Resources.findnext_32x32;
            this.buttonFindNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFindNext.Location = new System.Drawing.Point(415, 7);
            this.buttonFindNext.MaximumSize = new System.Drawing.Size(90, 45);
            this.buttonFindNext.MinimumSize = new System.Drawing.Size(40, 25);
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(45, 40);
            this.buttonFindNext.TabIndex = 50;
            this.buttonFindNext.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonFindNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.buttonFindNext.UseCompatibleTextRendering = true;
            this.buttonFindNext.UseVisualStyleBackColor = true;
            this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
            // 
            // buttonFindPrevious
            // 
            this.buttonFindPrevious.AutoSize = true;
            this.buttonFindPrevious.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFindPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.buttonFindPrevious.Image = global::Repetrel.Properties.Resources.findprevious_32x32;
            this.buttonFindPrevious.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonFindPrevious.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFindPrevious.Location = new System.Drawing.Point(7, 6);
            this.buttonFindPrevious.MaximumSize = new System.Drawing.Size(90, 45);
            this.buttonFindPrevious.MinimumSize = new System.Drawing.Size(40, 25);
            this.buttonFindPrevious.Name = "buttonFindPrevious";
            this.buttonFindPrevious.Size = new System.Drawing.Size(44, 40);
            this.buttonFindPrevious.TabIndex = 51;
            this.buttonFindPrevious.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonFindPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonFindPrevious.UseCompatibleTextRendering = true;
            this.buttonFindPrevious.UseVisualStyleBackColor = true;
            this.buttonFindPrevious.Click += new System.EventHandler(this.buttonFindPrevious_Click);
            // 
            // FindTextBox
            // 
            this.FindTextBox.Font = new System.Drawing.Font("Segoe UI", 18F);
            this.FindTextBox.Location = new System.Drawing.Point(57, 7);
            this.FindTextBox.MinimumSize = new System.Drawing.Size(150, 40);
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.Size = new System.Drawing.Size(352, 40);
            this.FindTextBox.TabIndex = 45;
            // 
            // ReplaceTextBox
            // 
            this.ReplaceTextBox.Font = new System.Drawing.Font("Segoe UI", 18F);
            this.ReplaceTextBox.Location = new System.Drawing.Point(122, 115);
            this.ReplaceTextBox.MinimumSize = new System.Drawing.Size(150, 40);
            this.ReplaceTextBox.Name = "ReplaceTextBox";
            this.ReplaceTextBox.Size = new System.Drawing.Size(244, 40);
            this.ReplaceTextBox.TabIndex = 46;
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnReplaceAll.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnReplaceAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnReplaceAll.Location = new System.Drawing.Point(371, 178);
            this.btnReplaceAll.MaximumSize = new System.Drawing.Size(90, 50);
            this.btnReplaceAll.MinimumSize = new System.Drawing.Size(90, 55);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(90, 55);
            this.btnReplaceAll.TabIndex = 49;
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.UseCompatibleTextRendering = true;
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // btnGotoLayer
            // 
            this.btnGotoLayer.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnGotoLayer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGotoLayer.Location = new System.Drawing.Point(114, 178);
            this.btnGotoLayer.MaximumSize = new System.Drawing.Size(90, 50);
            this.btnGotoLayer.MinimumSize = new System.Drawing.Size(90, 55);
            this.btnGotoLayer.Name = "btnGotoLayer";
            this.btnGotoLayer.Size = new System.Drawing.Size(90, 55);
            this.btnGotoLayer.TabIndex = 47;
            this.btnGotoLayer.Text = "Go to Layer";
            this.btnGotoLayer.UseVisualStyleBackColor = true;
            this.btnGotoLayer.Click += new System.EventHandler(this.btnGotoLayer_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnReplace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnReplace.Location = new System.Drawing.Point(371, 112);
            this.btnReplace.MaximumSize = new System.Drawing.Size(90, 50);
            this.btnReplace.MinimumSize = new System.Drawing.Size(90, 45);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(90, 45);
            this.btnReplace.TabIndex = 48;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label86.ForeColor = System.Drawing.Color.Aqua;
            this.label86.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label86.Location = new System.Drawing.Point(3, 124);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(106, 27);
            this.label86.TabIndex = 55;
            this.label86.Text = "Replace What";
            this.label86.UseCompatibleTextRendering = true;
            // 
            // FindReplacePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.label86);
            this.Controls.Add(this.QuickSearchComboBox);
            this.Controls.Add(this.CBMovePrintBedInGode);
            this.Controls.Add(this.MatchCase);
            this.Controls.Add(this.labelFilamentSettings);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.buttonFindPrevious);
            this.Controls.Add(this.FindTextBox);
            this.Controls.Add(this.ReplaceTextBox);
            this.Controls.Add(this.btnReplaceAll);
            this.Controls.Add(this.btnGotoLayer);
            this.Controls.Add(this.btnReplace);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FindReplacePanel";
            this.Size = new System.Drawing.Size(473, 239);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ComboBox QuickSearchComboBox;
        public System.Windows.Forms.CheckBox CBMovePrintBedInGode;
        public System.Windows.Forms.CheckBox MatchCase;
        private System.Windows.Forms.Label labelFilamentSettings;
        public System.Windows.Forms.Button buttonFindNext;
        public System.Windows.Forms.Button buttonFindPrevious;
        public System.Windows.Forms.TextBox FindTextBox;
        public System.Windows.Forms.TextBox ReplaceTextBox;
        public System.Windows.Forms.Button btnReplaceAll;
        public System.Windows.Forms.Button btnGotoLayer;
        public System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Label label86;
    }
}
