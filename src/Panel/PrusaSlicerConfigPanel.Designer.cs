namespace Repetrel.Panel
{
    partial class PrusaSlicerConfigPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.propertyGridSlice = new System.Windows.Forms.PropertyGrid();
            this.label87 = new System.Windows.Forms.Label();
            this.comboSliceFilamentSettings5 = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.comboSliceFilamentSettings4 = new System.Windows.Forms.ComboBox();
            this.comboSliceFilamentSettings3 = new System.Windows.Forms.ComboBox();
            this.comboSliceFilamentSettings2 = new System.Windows.Forms.ComboBox();
            this.comboSliceFilamentSettings1 = new System.Windows.Forms.ComboBox();
            this.labelSlic3rExtruder4 = new System.Windows.Forms.Label();
            this.comboSlicePrinterSettings = new System.Windows.Forms.ComboBox();
            this.labelSlic3rExtruder3 = new System.Windows.Forms.Label();
            this.comboSlicePrintSettings = new System.Windows.Forms.ComboBox();
            this.labelSlic3rExtruder2 = new System.Windows.Forms.Label();
            this.labelSlic3rExtruder1 = new System.Windows.Forms.Label();
            this.labelPrinterSettings = new System.Windows.Forms.Label();
            this.labelPrintSettings = new System.Windows.Forms.Label();
            this.btnSlicerSaveAsDefault = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGridSlice
            // 
            this.propertyGridSlice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridSlice.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertyGridSlice.Location = new System.Drawing.Point(12, 311);
            this.propertyGridSlice.Name = "propertyGridSlice";
            this.propertyGridSlice.Size = new System.Drawing.Size(449, 248);
            this.propertyGridSlice.TabIndex = 148;
            this.propertyGridSlice.ToolbarVisible = false;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.label87.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label87.Location = new System.Drawing.Point(14, 263);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(81, 25);
            this.label87.TabIndex = 147;
            this.label87.Text = "Extrdr 5:";
            // 
            // comboSliceFilamentSettings5
            // 
            this.comboSliceFilamentSettings5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSliceFilamentSettings5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSliceFilamentSettings5.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSliceFilamentSettings5.FormattingEnabled = true;
            this.comboSliceFilamentSettings5.Location = new System.Drawing.Point(102, 263);
            this.comboSliceFilamentSettings5.Name = "comboSliceFilamentSettings5";
            this.comboSliceFilamentSettings5.Size = new System.Drawing.Size(358, 33);
            this.comboSliceFilamentSettings5.TabIndex = 146;
            this.comboSliceFilamentSettings5.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label33.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label33.Location = new System.Drawing.Point(73, 288);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(327, 20);
            this.label33.TabIndex = 145;
            this.label33.Text = "-----------------------------------------------------";
            // 
            // comboSliceFilamentSettings4
            // 
            this.comboSliceFilamentSettings4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSliceFilamentSettings4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSliceFilamentSettings4.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSliceFilamentSettings4.FormattingEnabled = true;
            this.comboSliceFilamentSettings4.Location = new System.Drawing.Point(102, 227);
            this.comboSliceFilamentSettings4.Name = "comboSliceFilamentSettings4";
            this.comboSliceFilamentSettings4.Size = new System.Drawing.Size(358, 33);
            this.comboSliceFilamentSettings4.TabIndex = 142;
            this.comboSliceFilamentSettings4.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // comboSliceFilamentSettings3
            // 
            this.comboSliceFilamentSettings3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSliceFilamentSettings3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSliceFilamentSettings3.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSliceFilamentSettings3.FormattingEnabled = true;
            this.comboSliceFilamentSettings3.Location = new System.Drawing.Point(102, 192);
            this.comboSliceFilamentSettings3.Name = "comboSliceFilamentSettings3";
            this.comboSliceFilamentSettings3.Size = new System.Drawing.Size(358, 33);
            this.comboSliceFilamentSettings3.TabIndex = 137;
            this.comboSliceFilamentSettings3.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // comboSliceFilamentSettings2
            // 
            this.comboSliceFilamentSettings2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSliceFilamentSettings2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSliceFilamentSettings2.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSliceFilamentSettings2.FormattingEnabled = true;
            this.comboSliceFilamentSettings2.Location = new System.Drawing.Point(102, 157);
            this.comboSliceFilamentSettings2.Name = "comboSliceFilamentSettings2";
            this.comboSliceFilamentSettings2.Size = new System.Drawing.Size(358, 33);
            this.comboSliceFilamentSettings2.TabIndex = 138;
            this.comboSliceFilamentSettings2.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // comboSliceFilamentSettings1
            // 
            this.comboSliceFilamentSettings1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSliceFilamentSettings1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSliceFilamentSettings1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSliceFilamentSettings1.FormattingEnabled = true;
            this.comboSliceFilamentSettings1.Location = new System.Drawing.Point(102, 122);
            this.comboSliceFilamentSettings1.Name = "comboSliceFilamentSettings1";
            this.comboSliceFilamentSettings1.Size = new System.Drawing.Size(358, 33);
            this.comboSliceFilamentSettings1.TabIndex = 139;
            this.comboSliceFilamentSettings1.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // labelSlic3rExtruder4
            // 
            this.labelSlic3rExtruder4.AutoSize = true;
            this.labelSlic3rExtruder4.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelSlic3rExtruder4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSlic3rExtruder4.Location = new System.Drawing.Point(14, 224);
            this.labelSlic3rExtruder4.Name = "labelSlic3rExtruder4";
            this.labelSlic3rExtruder4.Size = new System.Drawing.Size(81, 25);
            this.labelSlic3rExtruder4.TabIndex = 143;
            this.labelSlic3rExtruder4.Text = "Extrdr 4:";
            // 
            // comboSlicePrinterSettings
            // 
            this.comboSlicePrinterSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSlicePrinterSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlicePrinterSettings.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSlicePrinterSettings.FormattingEnabled = true;
            this.comboSlicePrinterSettings.Location = new System.Drawing.Point(102, 88);
            this.comboSlicePrinterSettings.Name = "comboSlicePrinterSettings";
            this.comboSlicePrinterSettings.Size = new System.Drawing.Size(358, 33);
            this.comboSlicePrinterSettings.TabIndex = 140;
            this.comboSlicePrinterSettings.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            // 
            // labelSlic3rExtruder3
            // 
            this.labelSlic3rExtruder3.AutoSize = true;
            this.labelSlic3rExtruder3.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelSlic3rExtruder3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSlic3rExtruder3.Location = new System.Drawing.Point(14, 191);
            this.labelSlic3rExtruder3.Name = "labelSlic3rExtruder3";
            this.labelSlic3rExtruder3.Size = new System.Drawing.Size(81, 25);
            this.labelSlic3rExtruder3.TabIndex = 132;
            this.labelSlic3rExtruder3.Text = "Extrdr 3:";
            // 
            // comboSlicePrintSettings
            // 
            this.comboSlicePrintSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSlicePrintSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSlicePrintSettings.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSlicePrintSettings.FormattingEnabled = true;
            this.comboSlicePrintSettings.Location = new System.Drawing.Point(102, 54);
            this.comboSlicePrintSettings.Name = "comboSlicePrintSettings";
            this.comboSlicePrintSettings.Size = new System.Drawing.Size(358, 33);
            this.comboSlicePrintSettings.TabIndex = 141;
            this.comboSlicePrintSettings.SelectedIndexChanged += new System.EventHandler(this.comboSlic3rPrintSettings_SelectedIndexChanged);
            this.comboSlicePrintSettings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboSlic3rPrintSettings_MouseClick);
            // 
            // labelSlic3rExtruder2
            // 
            this.labelSlic3rExtruder2.AutoSize = true;
            this.labelSlic3rExtruder2.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelSlic3rExtruder2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSlic3rExtruder2.Location = new System.Drawing.Point(14, 158);
            this.labelSlic3rExtruder2.Name = "labelSlic3rExtruder2";
            this.labelSlic3rExtruder2.Size = new System.Drawing.Size(81, 25);
            this.labelSlic3rExtruder2.TabIndex = 133;
            this.labelSlic3rExtruder2.Text = "Extrdr 2:";
            // 
            // labelSlic3rExtruder1
            // 
            this.labelSlic3rExtruder1.AutoSize = true;
            this.labelSlic3rExtruder1.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelSlic3rExtruder1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSlic3rExtruder1.Location = new System.Drawing.Point(14, 124);
            this.labelSlic3rExtruder1.Name = "labelSlic3rExtruder1";
            this.labelSlic3rExtruder1.Size = new System.Drawing.Size(81, 25);
            this.labelSlic3rExtruder1.TabIndex = 134;
            this.labelSlic3rExtruder1.Text = "Extrdr 1:";
            // 
            // labelPrinterSettings
            // 
            this.labelPrinterSettings.AutoSize = true;
            this.labelPrinterSettings.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelPrinterSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPrinterSettings.Location = new System.Drawing.Point(24, 92);
            this.labelPrinterSettings.Name = "labelPrinterSettings";
            this.labelPrinterSettings.Size = new System.Drawing.Size(73, 25);
            this.labelPrinterSettings.TabIndex = 135;
            this.labelPrinterSettings.Text = "Printer:";
            // 
            // labelPrintSettings
            // 
            this.labelPrintSettings.AutoSize = true;
            this.labelPrintSettings.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.labelPrintSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPrintSettings.Location = new System.Drawing.Point(45, 58);
            this.labelPrintSettings.Name = "labelPrintSettings";
            this.labelPrintSettings.Size = new System.Drawing.Size(56, 25);
            this.labelPrintSettings.TabIndex = 136;
            this.labelPrintSettings.Text = "Print:";
            // 
            // btnSlicerSaveAsDefault
            // 
            this.btnSlicerSaveAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSlicerSaveAsDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnSlicerSaveAsDefault.ForeColor = System.Drawing.Color.Black;
            this.btnSlicerSaveAsDefault.Image = global::Repetrel.Properties.Resources.save_32x32;
            this.btnSlicerSaveAsDefault.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSlicerSaveAsDefault.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSlicerSaveAsDefault.Location = new System.Drawing.Point(281, 11);
            this.btnSlicerSaveAsDefault.Name = "btnSlicerSaveAsDefault";
            this.btnSlicerSaveAsDefault.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnSlicerSaveAsDefault.Size = new System.Drawing.Size(180, 40);
            this.btnSlicerSaveAsDefault.TabIndex = 144;
            this.btnSlicerSaveAsDefault.Text = "Save As Default";
            this.btnSlicerSaveAsDefault.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSlicerSaveAsDefault.UseVisualStyleBackColor = true;
            this.btnSlicerSaveAsDefault.Click += new System.EventHandler(this.SlicerSaveAsDefaultbuttonClick);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoad.ForeColor = System.Drawing.Color.Black;
            this.btnLoad.Image = global::Repetrel.Properties.Resources.open_32x32;
            this.btnLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLoad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnLoad.Location = new System.Drawing.Point(159, 10);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnLoad.Size = new System.Drawing.Size(116, 40);
            this.btnLoad.TabIndex = 155;
            this.btnLoad.Text = "Load";
            this.btnLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Image = global::Repetrel.Properties.Resources.edit_32x32;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button1.Location = new System.Drawing.Point(37, 9);
            this.button1.Name = "button1";
            this.button1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.button1.Size = new System.Drawing.Size(116, 40);
            this.button1.TabIndex = 155;
            this.button1.Text = "Edit";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.SlicerEditRecipeButtonClick);
            // 
            // PrusaSlicerConfigPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.propertyGridSlice);
            this.Controls.Add(this.label87);
            this.Controls.Add(this.comboSliceFilamentSettings5);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.comboSliceFilamentSettings4);
            this.Controls.Add(this.comboSliceFilamentSettings3);
            this.Controls.Add(this.comboSliceFilamentSettings2);
            this.Controls.Add(this.comboSliceFilamentSettings1);
            this.Controls.Add(this.labelSlic3rExtruder4);
            this.Controls.Add(this.comboSlicePrinterSettings);
            this.Controls.Add(this.labelSlic3rExtruder3);
            this.Controls.Add(this.comboSlicePrintSettings);
            this.Controls.Add(this.labelSlic3rExtruder2);
            this.Controls.Add(this.labelSlic3rExtruder1);
            this.Controls.Add(this.labelPrinterSettings);
            this.Controls.Add(this.labelPrintSettings);
            this.Controls.Add(this.btnSlicerSaveAsDefault);
            this.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PrusaSlicerConfigPanel";
            this.Size = new System.Drawing.Size(471, 569);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PropertyGrid propertyGridSlice;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label labelSlic3rExtruder4;
        private System.Windows.Forms.Label labelSlic3rExtruder3;
        private System.Windows.Forms.Label labelSlic3rExtruder2;
        private System.Windows.Forms.Label labelSlic3rExtruder1;
        private System.Windows.Forms.Label labelPrinterSettings;
        private System.Windows.Forms.Label labelPrintSettings;
        private System.Windows.Forms.Button btnSlicerSaveAsDefault;
        public System.Windows.Forms.ComboBox comboSliceFilamentSettings5;
        public System.Windows.Forms.ComboBox comboSliceFilamentSettings4;
        public System.Windows.Forms.ComboBox comboSliceFilamentSettings3;
        public System.Windows.Forms.ComboBox comboSliceFilamentSettings2;
        public System.Windows.Forms.ComboBox comboSliceFilamentSettings1;
        public System.Windows.Forms.ComboBox comboSlicePrinterSettings;
        public System.Windows.Forms.ComboBox comboSlicePrintSettings;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button button1;
    }
}
