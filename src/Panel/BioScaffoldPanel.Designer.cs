namespace Repetrel.Panel
{
  partial class BioScaffoldPanel
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BioScaffoldPanel));
            this.txtScaffoldName = new System.Windows.Forms.TextBox();
            this.cmbScaffoldShapeType = new System.Windows.Forms.ComboBox();
            this.labelSkirt = new System.Windows.Forms.Label();
            this.NUDScaffoldLinesX = new System.Windows.Forms.NumericUpDown();
            this.label62 = new System.Windows.Forms.Label();
            this.NUDScaffoldSkirtTimes = new System.Windows.Forms.NumericUpDown();
            this.NUDScaffoldZLayers = new System.Windows.Forms.NumericUpDown();
            this.NUDScaffoldLayerHeight = new System.Windows.Forms.NumericUpDown();
            this.NudScaffoldM660HeadOffset = new System.Windows.Forms.NumericUpDown();
            this.label63 = new System.Windows.Forms.Label();
            this.buttonAutoCreateScaffoldGCode = new System.Windows.Forms.Button();
            this.cbScaffoldAddM660ToGcode = new System.Windows.Forms.CheckBox();
            this.cbScaffoldPreview = new System.Windows.Forms.CheckBox();
            this.button20 = new System.Windows.Forms.Button();
            this.label83 = new System.Windows.Forms.Label();
            this.button19 = new System.Windows.Forms.Button();
            this.NUDScaffoldCenterY = new System.Windows.Forms.NumericUpDown();
            this.NUDScaffoldLinesY = new System.Windows.Forms.NumericUpDown();
            this.NUDScaffoldCenterX = new System.Windows.Forms.NumericUpDown();
            this.NudScaffoldXYLineSpace = new System.Windows.Forms.NumericUpDown();
            this.cmbScaffoldFillType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.NUDScaffoldPerimeterTimes = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.NUDScaffoldDensity = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chkScaffoldDensity = new System.Windows.Forms.CheckBox();
            this.chkScaffoldLineSpace = new System.Windows.Forms.CheckBox();
            this.label55 = new System.Windows.Forms.Label();
            this.cbScaffoldZebraMode = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.NUDScaffoldStartZ = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.NUDScaffoldSkirtSpace = new System.Windows.Forms.NumericUpDown();
            this.cbScaffoldContinueMode = new System.Windows.Forms.CheckBox();
            this.cbScaffoldAvoidInternelJumpMode = new System.Windows.Forms.CheckBox();
            this.cbScaffoldRT = new System.Windows.Forms.CheckBox();
            this.NudScaffoldSkirtGap = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.NudScaffoldNozzleDiameter = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.cbScaffoldAddG28Code = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.NudScaffoldM721S = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.NudScaffoldM721E = new System.Windows.Forms.NumericUpDown();
            this.NudScaffoldM721P = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.NudScaffoldM721I = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.NudScaffoldM721T = new System.Windows.Forms.NumericUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLinesX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldSkirtTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldZLayers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLayerHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM660HeadOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldCenterY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLinesY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldCenterX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldXYLineSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldPerimeterTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldDensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldStartZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldSkirtSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldSkirtGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldNozzleDiameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721S)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721E)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721P)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721I)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721T)).BeginInit();
            this.SuspendLayout();
            // 
            // txtScaffoldName
            // 
            this.txtScaffoldName.Location = new System.Drawing.Point(9, 213);
            this.txtScaffoldName.Name = "txtScaffoldName";
            this.txtScaffoldName.Size = new System.Drawing.Size(126, 29);
            this.txtScaffoldName.TabIndex = 305;
            this.toolTip1.SetToolTip(this.txtScaffoldName, "Name your Built Scaffold");
            // 
            // cmbScaffoldShapeType
            // 
            this.cmbScaffoldShapeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScaffoldShapeType.FormattingEnabled = true;
            this.cmbScaffoldShapeType.Items.AddRange(new object[] {
            "Rectangle",
            "Circle",
            "Gcode File"});
            this.cmbScaffoldShapeType.Location = new System.Drawing.Point(141, 214);
            this.cmbScaffoldShapeType.Name = "cmbScaffoldShapeType";
            this.cmbScaffoldShapeType.Size = new System.Drawing.Size(148, 29);
            this.cmbScaffoldShapeType.TabIndex = 304;
            this.toolTip1.SetToolTip(this.cmbScaffoldShapeType, "Scaffold Outline Type (Circle, Rectangular ….) ");
            this.cmbScaffoldShapeType.SelectedIndexChanged += new System.EventHandler(this.cbScaffoldShapeType_SelectedIndexChanged);
            // 
            // labelSkirt
            // 
            this.labelSkirt.AutoSize = true;
            this.labelSkirt.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.labelSkirt.ForeColor = System.Drawing.Color.Aqua;
            this.labelSkirt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSkirt.Location = new System.Drawing.Point(4, 132);
            this.labelSkirt.Name = "labelSkirt";
            this.labelSkirt.Size = new System.Drawing.Size(43, 22);
            this.labelSkirt.TabIndex = 303;
            this.labelSkirt.Text = " #Skirt";
            this.labelSkirt.UseCompatibleTextRendering = true;
            // 
            // NUDScaffoldLinesX
            // 
            this.NUDScaffoldLinesX.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldLinesX.Location = new System.Drawing.Point(5, 24);
            this.NUDScaffoldLinesX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NUDScaffoldLinesX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDScaffoldLinesX.Name = "NUDScaffoldLinesX";
            this.NUDScaffoldLinesX.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldLinesX.TabIndex = 286;
            this.NUDScaffoldLinesX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldLinesX, "Scaffold length in mm towards the x-axis (starting at the center point) (to create" +
        " a length of 10 mm you must enter the number 5 mm)");
            this.NUDScaffoldLinesX.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDScaffoldLinesX.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label62.ForeColor = System.Drawing.Color.Aqua;
            this.label62.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label62.Location = new System.Drawing.Point(6, 66);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(53, 17);
            this.label62.TabIndex = 290;
            this.label62.Text = "#Layers";
            // 
            // NUDScaffoldSkirtTimes
            // 
            this.NUDScaffoldSkirtTimes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldSkirtTimes.Location = new System.Drawing.Point(6, 152);
            this.NUDScaffoldSkirtTimes.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.NUDScaffoldSkirtTimes.Name = "NUDScaffoldSkirtTimes";
            this.NUDScaffoldSkirtTimes.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldSkirtTimes.TabIndex = 302;
            this.NUDScaffoldSkirtTimes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldSkirtTimes, "The number of skirt loops that surround the scaffold outline. ");
            this.NUDScaffoldSkirtTimes.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.NUDScaffoldSkirtTimes.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NUDScaffoldZLayers
            // 
            this.NUDScaffoldZLayers.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldZLayers.Location = new System.Drawing.Point(5, 89);
            this.NUDScaffoldZLayers.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.NUDScaffoldZLayers.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDScaffoldZLayers.Name = "NUDScaffoldZLayers";
            this.NUDScaffoldZLayers.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldZLayers.TabIndex = 291;
            this.NUDScaffoldZLayers.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldZLayers, "The number of layers to be printed");
            this.NUDScaffoldZLayers.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.NUDScaffoldZLayers.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NUDScaffoldLayerHeight
            // 
            this.NUDScaffoldLayerHeight.DecimalPlaces = 2;
            this.NUDScaffoldLayerHeight.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldLayerHeight.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.NUDScaffoldLayerHeight.Location = new System.Drawing.Point(76, 89);
            this.NUDScaffoldLayerHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUDScaffoldLayerHeight.Name = "NUDScaffoldLayerHeight";
            this.NUDScaffoldLayerHeight.Size = new System.Drawing.Size(72, 29);
            this.NUDScaffoldLayerHeight.TabIndex = 289;
            this.NUDScaffoldLayerHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldLayerHeight, "Z increment between layers in mm");
            this.NUDScaffoldLayerHeight.Value = new decimal(new int[] {
            20,
            0,
            0,
            131072});
            this.NUDScaffoldLayerHeight.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NudScaffoldM660HeadOffset
            // 
            this.NudScaffoldM660HeadOffset.DecimalPlaces = 2;
            this.NudScaffoldM660HeadOffset.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM660HeadOffset.Location = new System.Drawing.Point(63, 335);
            this.NudScaffoldM660HeadOffset.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudScaffoldM660HeadOffset.Name = "NudScaffoldM660HeadOffset";
            this.NudScaffoldM660HeadOffset.Size = new System.Drawing.Size(72, 29);
            this.NudScaffoldM660HeadOffset.TabIndex = 301;
            this.NudScaffoldM660HeadOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM660HeadOffset, "Set Nozzle height for EHR-Printer model (Z offset) in mm");
            this.NudScaffoldM660HeadOffset.Value = new decimal(new int[] {
            26,
            0,
            0,
            0});
            this.NudScaffoldM660HeadOffset.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM660HeadOffset.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            this.NudScaffoldM660HeadOffset.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDown);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label63.ForeColor = System.Drawing.Color.Aqua;
            this.label63.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label63.Location = new System.Drawing.Point(79, 66);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(50, 17);
            this.label63.TabIndex = 292;
            this.label63.Text = "Layer Z";
            // 
            // buttonAutoCreateScaffoldGCode
            // 
            this.buttonAutoCreateScaffoldGCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.buttonAutoCreateScaffoldGCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAutoCreateScaffoldGCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAutoCreateScaffoldGCode.ForeColor = System.Drawing.Color.Black;
            this.buttonAutoCreateScaffoldGCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAutoCreateScaffoldGCode.Location = new System.Drawing.Point(9, 430);
            this.buttonAutoCreateScaffoldGCode.Name = "buttonAutoCreateScaffoldGCode";
            this.buttonAutoCreateScaffoldGCode.Size = new System.Drawing.Size(423, 35);
            this.buttonAutoCreateScaffoldGCode.TabIndex = 282;
            this.buttonAutoCreateScaffoldGCode.Text = "Create Gcode";
            this.toolTip1.SetToolTip(this.buttonAutoCreateScaffoldGCode, "Create Scaffold Gcode.");
            this.buttonAutoCreateScaffoldGCode.UseCompatibleTextRendering = true;
            this.buttonAutoCreateScaffoldGCode.UseVisualStyleBackColor = false;
            this.buttonAutoCreateScaffoldGCode.Click += new System.EventHandler(this.buttonAutoCreateScaffoldGCode_Click);
            // 
            // cbScaffoldAddM660ToGcode
            // 
            this.cbScaffoldAddM660ToGcode.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldAddM660ToGcode.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldAddM660ToGcode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldAddM660ToGcode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldAddM660ToGcode.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.cbScaffoldAddM660ToGcode.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldAddM660ToGcode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldAddM660ToGcode.Location = new System.Drawing.Point(141, 333);
            this.cbScaffoldAddM660ToGcode.MaximumSize = new System.Drawing.Size(150, 31);
            this.cbScaffoldAddM660ToGcode.MinimumSize = new System.Drawing.Size(80, 31);
            this.cbScaffoldAddM660ToGcode.Name = "cbScaffoldAddM660ToGcode";
            this.cbScaffoldAddM660ToGcode.Size = new System.Drawing.Size(115, 31);
            this.cbScaffoldAddM660ToGcode.TabIndex = 300;
            this.cbScaffoldAddM660ToGcode.Text = "Add M660";
            this.cbScaffoldAddM660ToGcode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldAddM660ToGcode, "Set Nozzle height for EHR-Printer model (Z offset) in mm");
            this.cbScaffoldAddM660ToGcode.UseCompatibleTextRendering = true;
            this.cbScaffoldAddM660ToGcode.UseVisualStyleBackColor = false;
            // 
            // cbScaffoldPreview
            // 
            this.cbScaffoldPreview.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldPreview.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldPreview.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbScaffoldPreview.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldPreview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldPreview.Location = new System.Drawing.Point(116, 285);
            this.cbScaffoldPreview.MaximumSize = new System.Drawing.Size(200, 31);
            this.cbScaffoldPreview.MinimumSize = new System.Drawing.Size(50, 31);
            this.cbScaffoldPreview.Name = "cbScaffoldPreview";
            this.cbScaffoldPreview.Size = new System.Drawing.Size(105, 31);
            this.cbScaffoldPreview.TabIndex = 293;
            this.cbScaffoldPreview.Text = "Preview";
            this.cbScaffoldPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldPreview, "Toggle on to have a Real time Preview while editing the Scaffold Geometry. ");
            this.cbScaffoldPreview.UseCompatibleTextRendering = true;
            this.cbScaffoldPreview.UseVisualStyleBackColor = false;
            this.cbScaffoldPreview.CheckedChanged += new System.EventHandler(this.CBPreviewScaffold_CheckedChanged);
            // 
            // button20
            // 
            this.button20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.button20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.button20.ForeColor = System.Drawing.Color.Black;
            this.button20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button20.Location = new System.Drawing.Point(227, 285);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(94, 31);
            this.button20.TabIndex = 299;
            this.button20.Text = "Grab XY";
            this.toolTip1.SetToolTip(this.button20, "Grab XY coordinates manually using the mouse to apply it as Scaffold center point" +
        " Coordinates");
            this.button20.UseVisualStyleBackColor = false;
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label83.ForeColor = System.Drawing.Color.Aqua;
            this.label83.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label83.Location = new System.Drawing.Point(172, 3);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(37, 17);
            this.label83.TabIndex = 296;
            this.label83.Text = "X Ctr";
            // 
            // button19
            // 
            this.button19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.button19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.button19.ForeColor = System.Drawing.Color.Black;
            this.button19.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button19.Location = new System.Drawing.Point(324, 285);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(104, 32);
            this.button19.TabIndex = 298;
            this.button19.Text = "Bed Center";
            this.toolTip1.SetToolTip(this.button19, "Center your scaffold center point coordinates to be at the center of the Printbed" +
        ".");
            this.button19.UseVisualStyleBackColor = false;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // NUDScaffoldCenterY
            // 
            this.NUDScaffoldCenterY.DecimalPlaces = 1;
            this.NUDScaffoldCenterY.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldCenterY.Location = new System.Drawing.Point(246, 24);
            this.NUDScaffoldCenterY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NUDScaffoldCenterY.Name = "NUDScaffoldCenterY";
            this.NUDScaffoldCenterY.Size = new System.Drawing.Size(71, 29);
            this.NUDScaffoldCenterY.TabIndex = 294;
            this.NUDScaffoldCenterY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldCenterY, "Coordinates of the Scaffold center point on the Y-axis");
            this.NUDScaffoldCenterY.Value = new decimal(new int[] {
            26,
            0,
            0,
            0});
            this.NUDScaffoldCenterY.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NUDScaffoldLinesY
            // 
            this.NUDScaffoldLinesY.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldLinesY.Location = new System.Drawing.Point(76, 24);
            this.NUDScaffoldLinesY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NUDScaffoldLinesY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDScaffoldLinesY.Name = "NUDScaffoldLinesY";
            this.NUDScaffoldLinesY.Size = new System.Drawing.Size(71, 29);
            this.NUDScaffoldLinesY.TabIndex = 285;
            this.NUDScaffoldLinesY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldLinesY, "Scaffold length in mm towards the x-axis (starting at the center point) (to create" +
        " a length of 10 mm you must enter the number 5 mm)");
            this.NUDScaffoldLinesY.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDScaffoldLinesY.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NUDScaffoldCenterX
            // 
            this.NUDScaffoldCenterX.DecimalPlaces = 1;
            this.NUDScaffoldCenterX.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldCenterX.Location = new System.Drawing.Point(174, 24);
            this.NUDScaffoldCenterX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NUDScaffoldCenterX.Name = "NUDScaffoldCenterX";
            this.NUDScaffoldCenterX.Size = new System.Drawing.Size(66, 29);
            this.NUDScaffoldCenterX.TabIndex = 295;
            this.NUDScaffoldCenterX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldCenterX, "Coordinates of the Scaffold center point on the X-axis");
            this.NUDScaffoldCenterX.Value = new decimal(new int[] {
            26,
            0,
            0,
            0});
            this.NUDScaffoldCenterX.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // NudScaffoldXYLineSpace
            // 
            this.NudScaffoldXYLineSpace.DecimalPlaces = 2;
            this.NudScaffoldXYLineSpace.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldXYLineSpace.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.NudScaffoldXYLineSpace.Location = new System.Drawing.Point(365, 152);
            this.NudScaffoldXYLineSpace.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NudScaffoldXYLineSpace.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudScaffoldXYLineSpace.Name = "NudScaffoldXYLineSpace";
            this.NudScaffoldXYLineSpace.Size = new System.Drawing.Size(64, 29);
            this.NudScaffoldXYLineSpace.TabIndex = 283;
            this.NudScaffoldXYLineSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldXYLineSpace, "The space from center to center of the printed lines in mm. ");
            this.NudScaffoldXYLineSpace.Value = new decimal(new int[] {
            500,
            0,
            0,
            196608});
            this.NudScaffoldXYLineSpace.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // cmbScaffoldFillType
            // 
            this.cmbScaffoldFillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScaffoldFillType.FormattingEnabled = true;
            this.cmbScaffoldFillType.Items.AddRange(new object[] {
            "RectLinear",
            "Aligned RectLinear",
            "Wave",
            "Gyroid",
            "HoneyComb"});
            this.cmbScaffoldFillType.Location = new System.Drawing.Point(295, 214);
            this.cmbScaffoldFillType.Name = "cmbScaffoldFillType";
            this.cmbScaffoldFillType.Size = new System.Drawing.Size(134, 29);
            this.cmbScaffoldFillType.TabIndex = 304;
            this.toolTip1.SetToolTip(this.cmbScaffoldFillType, "Fill Pattern Type (Rectinear, Alined Rectilinear, Wave, Gyroid, Honeycomb) ");
            this.cmbScaffoldFillType.SelectedIndexChanged += new System.EventHandler(this.cbScaffoldFillType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Aqua;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(18, 343);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 17);
            this.label1.TabIndex = 297;
            this.label1.Text = "M660";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Aqua;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(212, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 17);
            this.label4.TabIndex = 303;
            this.label4.Text = "(mm)";
            this.label4.UseCompatibleTextRendering = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Aqua;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(288, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 17);
            this.label5.TabIndex = 303;
            this.label5.Text = "(mm)";
            this.label5.UseCompatibleTextRendering = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Aqua;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(409, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 17);
            this.label6.TabIndex = 303;
            this.label6.Text = "(mm)";
            this.label6.UseCompatibleTextRendering = true;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label84.ForeColor = System.Drawing.Color.Aqua;
            this.label84.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label84.Location = new System.Drawing.Point(246, 4);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(36, 17);
            this.label84.TabIndex = 307;
            this.label84.Text = "Y Ctr";
            // 
            // NUDScaffoldPerimeterTimes
            // 
            this.NUDScaffoldPerimeterTimes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldPerimeterTimes.Location = new System.Drawing.Point(365, 85);
            this.NUDScaffoldPerimeterTimes.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.NUDScaffoldPerimeterTimes.Name = "NUDScaffoldPerimeterTimes";
            this.NUDScaffoldPerimeterTimes.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldPerimeterTimes.TabIndex = 302;
            this.NUDScaffoldPerimeterTimes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldPerimeterTimes, "The number of the scaffold walls (This number is related to the Scaffold Size) ");
            this.NUDScaffoldPerimeterTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDScaffoldPerimeterTimes.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label2.ForeColor = System.Drawing.Color.Aqua;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(365, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 22);
            this.label2.TabIndex = 303;
            this.label2.Text = "#Perimeter";
            this.label2.UseCompatibleTextRendering = true;
            // 
            // NUDScaffoldDensity
            // 
            this.NUDScaffoldDensity.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldDensity.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDScaffoldDensity.Location = new System.Drawing.Point(264, 152);
            this.NUDScaffoldDensity.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDScaffoldDensity.Name = "NUDScaffoldDensity";
            this.NUDScaffoldDensity.Size = new System.Drawing.Size(53, 29);
            this.NUDScaffoldDensity.TabIndex = 283;
            this.NUDScaffoldDensity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldDensity, "The Infill Density of the Scaffold. ( To control the pore size and the Space betw" +
        "een the Lines inside the scaffold ) ");
            this.NUDScaffoldDensity.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.NUDScaffoldDensity.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Aqua;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(311, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 17);
            this.label3.TabIndex = 303;
            this.label3.Text = "%";
            this.label3.UseCompatibleTextRendering = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label7.ForeColor = System.Drawing.Color.Aqua;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(257, 129);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 17);
            this.label7.TabIndex = 308;
            this.label7.Text = "Density";
            // 
            // chkScaffoldDensity
            // 
            this.chkScaffoldDensity.Location = new System.Drawing.Point(246, 163);
            this.chkScaffoldDensity.Name = "chkScaffoldDensity";
            this.chkScaffoldDensity.Size = new System.Drawing.Size(15, 18);
            this.chkScaffoldDensity.TabIndex = 309;
            this.chkScaffoldDensity.Text = "checkBox1";
            this.chkScaffoldDensity.UseVisualStyleBackColor = true;
            this.chkScaffoldDensity.CheckedChanged += new System.EventHandler(this.chkScaffoldDensity_CheckedChanged);
            // 
            // chkScaffoldLineSpace
            // 
            this.chkScaffoldLineSpace.Checked = true;
            this.chkScaffoldLineSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkScaffoldLineSpace.Location = new System.Drawing.Point(344, 163);
            this.chkScaffoldLineSpace.Name = "chkScaffoldLineSpace";
            this.chkScaffoldLineSpace.Size = new System.Drawing.Size(15, 18);
            this.chkScaffoldLineSpace.TabIndex = 309;
            this.chkScaffoldLineSpace.Text = "checkBox1";
            this.chkScaffoldLineSpace.UseVisualStyleBackColor = true;
            this.chkScaffoldLineSpace.CheckedChanged += new System.EventHandler(this.chkScaffoldLineSpace_CheckedChanged);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label55.ForeColor = System.Drawing.Color.Aqua;
            this.label55.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label55.Location = new System.Drawing.Point(368, 130);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(43, 17);
            this.label55.TabIndex = 310;
            this.label55.Text = "Space";
            // 
            // cbScaffoldZebraMode
            // 
            this.cbScaffoldZebraMode.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldZebraMode.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldZebraMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldZebraMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldZebraMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbScaffoldZebraMode.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldZebraMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldZebraMode.Location = new System.Drawing.Point(9, 285);
            this.cbScaffoldZebraMode.MaximumSize = new System.Drawing.Size(200, 31);
            this.cbScaffoldZebraMode.MinimumSize = new System.Drawing.Size(50, 31);
            this.cbScaffoldZebraMode.Name = "cbScaffoldZebraMode";
            this.cbScaffoldZebraMode.Size = new System.Drawing.Size(104, 31);
            this.cbScaffoldZebraMode.TabIndex = 293;
            this.cbScaffoldZebraMode.Text = "Zebra Mode";
            this.cbScaffoldZebraMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldZebraMode, "Multiple head printing options and Custom layer by layer control. ");
            this.cbScaffoldZebraMode.UseCompatibleTextRendering = true;
            this.cbScaffoldZebraMode.UseVisualStyleBackColor = false;
            this.cbScaffoldZebraMode.CheckedChanged += new System.EventHandler(this.chkButton_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Aqua;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(24, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 17);
            this.label9.TabIndex = 303;
            this.label9.Text = "(mm)";
            this.label9.UseCompatibleTextRendering = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Aqua;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(9, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 22);
            this.label10.TabIndex = 303;
            this.label10.Text = "X";
            this.label10.UseCompatibleTextRendering = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label11.ForeColor = System.Drawing.Color.Aqua;
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(165, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(46, 17);
            this.label11.TabIndex = 292;
            this.label11.Text = "Start Z";
            // 
            // NUDScaffoldStartZ
            // 
            this.NUDScaffoldStartZ.DecimalPlaces = 2;
            this.NUDScaffoldStartZ.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldStartZ.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.NUDScaffoldStartZ.Location = new System.Drawing.Point(175, 89);
            this.NUDScaffoldStartZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUDScaffoldStartZ.Name = "NUDScaffoldStartZ";
            this.NUDScaffoldStartZ.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldStartZ.TabIndex = 289;
            this.NUDScaffoldStartZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldStartZ, "Z distance from top of bed to top of first layer in mm");
            this.NUDScaffoldStartZ.Value = new decimal(new int[] {
            20,
            0,
            0,
            131072});
            this.NUDScaffoldStartZ.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Aqua;
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(125, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(25, 17);
            this.label12.TabIndex = 303;
            this.label12.Text = "(mm)";
            this.label12.UseCompatibleTextRendering = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Aqua;
            this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label13.Location = new System.Drawing.Point(218, 70);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(25, 17);
            this.label13.TabIndex = 303;
            this.label13.Text = "(mm)";
            this.label13.UseCompatibleTextRendering = true;
            // 
            // NUDScaffoldSkirtSpace
            // 
            this.NUDScaffoldSkirtSpace.DecimalPlaces = 1;
            this.NUDScaffoldSkirtSpace.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDScaffoldSkirtSpace.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUDScaffoldSkirtSpace.Location = new System.Drawing.Point(77, 152);
            this.NUDScaffoldSkirtSpace.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            65536});
            this.NUDScaffoldSkirtSpace.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUDScaffoldSkirtSpace.Name = "NUDScaffoldSkirtSpace";
            this.NUDScaffoldSkirtSpace.Size = new System.Drawing.Size(65, 29);
            this.NUDScaffoldSkirtSpace.TabIndex = 302;
            this.NUDScaffoldSkirtSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NUDScaffoldSkirtSpace, "The space between the Skirts in mm. ");
            this.NUDScaffoldSkirtSpace.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NUDScaffoldSkirtSpace.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // cbScaffoldContinueMode
            // 
            this.cbScaffoldContinueMode.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldContinueMode.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldContinueMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldContinueMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldContinueMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbScaffoldContinueMode.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldContinueMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldContinueMode.Location = new System.Drawing.Point(174, 249);
            this.cbScaffoldContinueMode.MaximumSize = new System.Drawing.Size(200, 31);
            this.cbScaffoldContinueMode.MinimumSize = new System.Drawing.Size(50, 31);
            this.cbScaffoldContinueMode.Name = "cbScaffoldContinueMode";
            this.cbScaffoldContinueMode.Size = new System.Drawing.Size(115, 31);
            this.cbScaffoldContinueMode.TabIndex = 293;
            this.cbScaffoldContinueMode.Text = "CONTINUE";
            this.cbScaffoldContinueMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldContinueMode, "Apply a non-stop continuous flow from the start of the print until the finish");
            this.cbScaffoldContinueMode.UseCompatibleTextRendering = true;
            this.cbScaffoldContinueMode.UseVisualStyleBackColor = false;
            this.cbScaffoldContinueMode.CheckedChanged += new System.EventHandler(this.chkButton_CheckedChanged);
            // 
            // cbScaffoldAvoidInternelJumpMode
            // 
            this.cbScaffoldAvoidInternelJumpMode.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldAvoidInternelJumpMode.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldAvoidInternelJumpMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldAvoidInternelJumpMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldAvoidInternelJumpMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbScaffoldAvoidInternelJumpMode.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldAvoidInternelJumpMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldAvoidInternelJumpMode.Location = new System.Drawing.Point(9, 249);
            this.cbScaffoldAvoidInternelJumpMode.MaximumSize = new System.Drawing.Size(240, 70);
            this.cbScaffoldAvoidInternelJumpMode.MinimumSize = new System.Drawing.Size(50, 31);
            this.cbScaffoldAvoidInternelJumpMode.Name = "cbScaffoldAvoidInternelJumpMode";
            this.cbScaffoldAvoidInternelJumpMode.Size = new System.Drawing.Size(162, 31);
            this.cbScaffoldAvoidInternelJumpMode.TabIndex = 293;
            this.cbScaffoldAvoidInternelJumpMode.Text = "Avoid Internal Jump";
            this.cbScaffoldAvoidInternelJumpMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldAvoidInternelJumpMode, "Avoid Internal Jump while printing. ");
            this.cbScaffoldAvoidInternelJumpMode.UseCompatibleTextRendering = true;
            this.cbScaffoldAvoidInternelJumpMode.UseVisualStyleBackColor = false;
            this.cbScaffoldAvoidInternelJumpMode.CheckedChanged += new System.EventHandler(this.chkButton_CheckedChanged);
            // 
            // cbScaffoldRT
            // 
            this.cbScaffoldRT.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldRT.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldRT.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldRT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldRT.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.cbScaffoldRT.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldRT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldRT.Location = new System.Drawing.Point(295, 249);
            this.cbScaffoldRT.MaximumSize = new System.Drawing.Size(150, 31);
            this.cbScaffoldRT.MinimumSize = new System.Drawing.Size(30, 31);
            this.cbScaffoldRT.Name = "cbScaffoldRT";
            this.cbScaffoldRT.Size = new System.Drawing.Size(134, 31);
            this.cbScaffoldRT.TabIndex = 300;
            this.cbScaffoldRT.Text = "Round Trip";
            this.cbScaffoldRT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldRT, "Apply the reverse trip feature for your scaffold which let your print move to com" +
        "eback in reverse after finishing the applied path. ");
            this.cbScaffoldRT.UseCompatibleTextRendering = true;
            this.cbScaffoldRT.UseVisualStyleBackColor = false;
            this.cbScaffoldRT.CheckedChanged += new System.EventHandler(this.cbScaffoldRT_CheckedChanged);
            // 
            // NudScaffoldSkirtGap
            // 
            this.NudScaffoldSkirtGap.DecimalPlaces = 1;
            this.NudScaffoldSkirtGap.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldSkirtGap.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudScaffoldSkirtGap.Location = new System.Drawing.Point(148, 152);
            this.NudScaffoldSkirtGap.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            65536});
            this.NudScaffoldSkirtGap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudScaffoldSkirtGap.Name = "NudScaffoldSkirtGap";
            this.NudScaffoldSkirtGap.Size = new System.Drawing.Size(65, 29);
            this.NudScaffoldSkirtGap.TabIndex = 302;
            this.NudScaffoldSkirtGap.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldSkirtGap, "The space between the Skirts and Scaffold in mm. ");
            this.NudScaffoldSkirtGap.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NudScaffoldSkirtGap.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Aqua;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(86, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 22);
            this.label8.TabIndex = 303;
            this.label8.Text = "Interval";
            this.label8.UseCompatibleTextRendering = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Aqua;
            this.label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label14.Location = new System.Drawing.Point(156, 132);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 22);
            this.label14.TabIndex = 303;
            this.label14.Text = "Gap";
            this.label14.UseCompatibleTextRendering = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Aqua;
            this.label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label15.Location = new System.Drawing.Point(94, 5);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(25, 17);
            this.label15.TabIndex = 303;
            this.label15.Text = "(mm)";
            this.label15.UseCompatibleTextRendering = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.Aqua;
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(81, 2);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(12, 22);
            this.label16.TabIndex = 303;
            this.label16.Text = "Y";
            this.label16.UseCompatibleTextRendering = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label17.ForeColor = System.Drawing.Color.Aqua;
            this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label17.Location = new System.Drawing.Point(9, 191);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 22);
            this.label17.TabIndex = 303;
            this.label17.Text = "Name";
            this.label17.UseCompatibleTextRendering = true;
            // 
            // NudScaffoldNozzleDiameter
            // 
            this.NudScaffoldNozzleDiameter.DecimalPlaces = 1;
            this.NudScaffoldNozzleDiameter.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldNozzleDiameter.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudScaffoldNozzleDiameter.Location = new System.Drawing.Point(364, 24);
            this.NudScaffoldNozzleDiameter.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            65536});
            this.NudScaffoldNozzleDiameter.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudScaffoldNozzleDiameter.Name = "NudScaffoldNozzleDiameter";
            this.NudScaffoldNozzleDiameter.Size = new System.Drawing.Size(65, 29);
            this.NudScaffoldNozzleDiameter.TabIndex = 302;
            this.NudScaffoldNozzleDiameter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldNozzleDiameter, "The diameter of the nozzle used for printing in mm");
            this.NudScaffoldNozzleDiameter.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NudScaffoldNozzleDiameter.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label18.ForeColor = System.Drawing.Color.Aqua;
            this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label18.Location = new System.Drawing.Point(332, 1);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(103, 22);
            this.label18.TabIndex = 303;
            this.label18.Text = "Nozzle Diameter";
            this.label18.UseCompatibleTextRendering = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label19.ForeColor = System.Drawing.Color.Aqua;
            this.label19.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label19.Location = new System.Drawing.Point(145, 192);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(80, 22);
            this.label19.TabIndex = 303;
            this.label19.Text = "Outline Type";
            this.label19.UseCompatibleTextRendering = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label20.ForeColor = System.Drawing.Color.Aqua;
            this.label20.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label20.Location = new System.Drawing.Point(295, 193);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(53, 22);
            this.label20.TabIndex = 303;
            this.label20.Text = "Fill Type";
            this.label20.UseCompatibleTextRendering = true;
            // 
            // cbScaffoldAddG28Code
            // 
            this.cbScaffoldAddG28Code.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbScaffoldAddG28Code.BackColor = System.Drawing.Color.DarkGray;
            this.cbScaffoldAddG28Code.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbScaffoldAddG28Code.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbScaffoldAddG28Code.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.cbScaffoldAddG28Code.ForeColor = System.Drawing.Color.Black;
            this.cbScaffoldAddG28Code.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbScaffoldAddG28Code.Location = new System.Drawing.Point(318, 332);
            this.cbScaffoldAddG28Code.MaximumSize = new System.Drawing.Size(150, 31);
            this.cbScaffoldAddG28Code.MinimumSize = new System.Drawing.Size(80, 31);
            this.cbScaffoldAddG28Code.Name = "cbScaffoldAddG28Code";
            this.cbScaffoldAddG28Code.Size = new System.Drawing.Size(109, 31);
            this.cbScaffoldAddG28Code.TabIndex = 300;
            this.cbScaffoldAddG28Code.Text = "Add G28";
            this.cbScaffoldAddG28Code.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbScaffoldAddG28Code, "Add Home Axis options before the start print.  ");
            this.cbScaffoldAddG28Code.UseCompatibleTextRendering = true;
            this.cbScaffoldAddG28Code.UseVisualStyleBackColor = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label21.ForeColor = System.Drawing.Color.Aqua;
            this.label21.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label21.Location = new System.Drawing.Point(18, 400);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(41, 17);
            this.label21.TabIndex = 297;
            this.label21.Text = "M721";
            // 
            // NudScaffoldM721S
            // 
            this.NudScaffoldM721S.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM721S.Location = new System.Drawing.Point(63, 395);
            this.NudScaffoldM721S.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NudScaffoldM721S.Name = "NudScaffoldM721S";
            this.NudScaffoldM721S.Size = new System.Drawing.Size(66, 29);
            this.NudScaffoldM721S.TabIndex = 301;
            this.NudScaffoldM721S.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM721S, resources.GetString("NudScaffoldM721S.ToolTip"));
            this.NudScaffoldM721S.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.NudScaffoldM721S.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM721S.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label22.ForeColor = System.Drawing.Color.Aqua;
            this.label22.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label22.Location = new System.Drawing.Point(79, 375);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(15, 17);
            this.label22.TabIndex = 297;
            this.label22.Text = "S";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label23.ForeColor = System.Drawing.Color.Aqua;
            this.label23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label23.Location = new System.Drawing.Point(156, 375);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(15, 17);
            this.label23.TabIndex = 297;
            this.label23.Text = "E";
            // 
            // NudScaffoldM721E
            // 
            this.NudScaffoldM721E.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM721E.Location = new System.Drawing.Point(135, 395);
            this.NudScaffoldM721E.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NudScaffoldM721E.Name = "NudScaffoldM721E";
            this.NudScaffoldM721E.Size = new System.Drawing.Size(62, 29);
            this.NudScaffoldM721E.TabIndex = 301;
            this.NudScaffoldM721E.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM721E, resources.GetString("NudScaffoldM721E.ToolTip"));
            this.NudScaffoldM721E.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.NudScaffoldM721E.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM721E.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            // 
            // NudScaffoldM721P
            // 
            this.NudScaffoldM721P.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM721P.Location = new System.Drawing.Point(203, 395);
            this.NudScaffoldM721P.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NudScaffoldM721P.Name = "NudScaffoldM721P";
            this.NudScaffoldM721P.Size = new System.Drawing.Size(60, 29);
            this.NudScaffoldM721P.TabIndex = 301;
            this.NudScaffoldM721P.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM721P, resources.GetString("NudScaffoldM721P.ToolTip"));
            this.NudScaffoldM721P.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NudScaffoldM721P.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM721P.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label24.ForeColor = System.Drawing.Color.Aqua;
            this.label24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label24.Location = new System.Drawing.Point(228, 375);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(15, 17);
            this.label24.TabIndex = 297;
            this.label24.Text = "P";
            // 
            // NudScaffoldM721I
            // 
            this.NudScaffoldM721I.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM721I.Location = new System.Drawing.Point(269, 395);
            this.NudScaffoldM721I.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NudScaffoldM721I.Name = "NudScaffoldM721I";
            this.NudScaffoldM721I.Size = new System.Drawing.Size(53, 29);
            this.NudScaffoldM721I.TabIndex = 301;
            this.NudScaffoldM721I.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM721I, resources.GetString("NudScaffoldM721I.ToolTip"));
            this.NudScaffoldM721I.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM721I.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label25.ForeColor = System.Drawing.Color.Aqua;
            this.label25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label25.Location = new System.Drawing.Point(285, 375);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(11, 17);
            this.label25.TabIndex = 297;
            this.label25.Text = "I";
            // 
            // NudScaffoldM721T
            // 
            this.NudScaffoldM721T.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NudScaffoldM721T.Location = new System.Drawing.Point(328, 395);
            this.NudScaffoldM721T.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NudScaffoldM721T.Name = "NudScaffoldM721T";
            this.NudScaffoldM721T.Size = new System.Drawing.Size(53, 29);
            this.NudScaffoldM721T.TabIndex = 301;
            this.NudScaffoldM721T.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NudScaffoldM721T, resources.GetString("NudScaffoldM721T.ToolTip"));
            this.NudScaffoldM721T.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.NudScaffoldM721T.ValueChanged += new System.EventHandler(this.Settings_ValueChanged);
            this.NudScaffoldM721T.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NUDM660HeadOffset_MouseDoubleClick);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.label26.ForeColor = System.Drawing.Color.Aqua;
            this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label26.Location = new System.Drawing.Point(348, 375);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(15, 17);
            this.label26.TabIndex = 297;
            this.label26.Text = "T";
            // 
            // BioScaffoldPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.NudScaffoldSkirtGap);
            this.Controls.Add(this.NUDScaffoldSkirtSpace);
            this.Controls.Add(this.NUDScaffoldSkirtTimes);
            this.Controls.Add(this.NUDScaffoldLinesX);
            this.Controls.Add(this.NUDScaffoldLinesY);
            this.Controls.Add(this.NudScaffoldNozzleDiameter);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.cbScaffoldAvoidInternelJumpMode);
            this.Controls.Add(this.cbScaffoldContinueMode);
            this.Controls.Add(this.label55);
            this.Controls.Add(this.chkScaffoldLineSpace);
            this.Controls.Add(this.chkScaffoldDensity);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label84);
            this.Controls.Add(this.txtScaffoldName);
            this.Controls.Add(this.cmbScaffoldFillType);
            this.Controls.Add(this.cmbScaffoldShapeType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labelSkirt);
            this.Controls.Add(this.label62);
            this.Controls.Add(this.NUDScaffoldPerimeterTimes);
            this.Controls.Add(this.NUDScaffoldZLayers);
            this.Controls.Add(this.NUDScaffoldStartZ);
            this.Controls.Add(this.NUDScaffoldLayerHeight);
            this.Controls.Add(this.NudScaffoldM721T);
            this.Controls.Add(this.NudScaffoldM721I);
            this.Controls.Add(this.NudScaffoldM721P);
            this.Controls.Add(this.NudScaffoldM721E);
            this.Controls.Add(this.NudScaffoldM721S);
            this.Controls.Add(this.NudScaffoldM660HeadOffset);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label63);
            this.Controls.Add(this.buttonAutoCreateScaffoldGCode);
            this.Controls.Add(this.cbScaffoldRT);
            this.Controls.Add(this.cbScaffoldAddG28Code);
            this.Controls.Add(this.cbScaffoldAddM660ToGcode);
            this.Controls.Add(this.cbScaffoldZebraMode);
            this.Controls.Add(this.cbScaffoldPreview);
            this.Controls.Add(this.button20);
            this.Controls.Add(this.label83);
            this.Controls.Add(this.button19);
            this.Controls.Add(this.NUDScaffoldCenterY);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NUDScaffoldCenterX);
            this.Controls.Add(this.NUDScaffoldDensity);
            this.Controls.Add(this.NudScaffoldXYLineSpace);
            this.Controls.Add(this.label10);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "BioScaffoldPanel";
            this.Size = new System.Drawing.Size(446, 481);
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLinesX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldSkirtTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldZLayers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLayerHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM660HeadOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldCenterY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldLinesY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldCenterX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldXYLineSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldPerimeterTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldDensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldStartZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDScaffoldSkirtSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldSkirtGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldNozzleDiameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721S)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721E)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721P)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721I)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudScaffoldM721T)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox txtScaffoldName;
    public System.Windows.Forms.ComboBox cmbScaffoldShapeType;
    public System.Windows.Forms.Label labelSkirt;
    public System.Windows.Forms.NumericUpDown NUDScaffoldLinesX;
    private System.Windows.Forms.Label label62;
    public System.Windows.Forms.NumericUpDown NUDScaffoldSkirtTimes;
    public System.Windows.Forms.NumericUpDown NUDScaffoldZLayers;
    public System.Windows.Forms.NumericUpDown NUDScaffoldLayerHeight;
    public System.Windows.Forms.NumericUpDown NudScaffoldM660HeadOffset;
    private System.Windows.Forms.Label label63;
    private System.Windows.Forms.Button buttonAutoCreateScaffoldGCode;
    public System.Windows.Forms.CheckBox cbScaffoldAddM660ToGcode;
    public System.Windows.Forms.CheckBox cbScaffoldPreview;
    private System.Windows.Forms.Button button20;
    private System.Windows.Forms.Label label83;
    private System.Windows.Forms.Button button19;
    public System.Windows.Forms.NumericUpDown NUDScaffoldCenterY;
    public System.Windows.Forms.NumericUpDown NUDScaffoldLinesY;
    public System.Windows.Forms.NumericUpDown NUDScaffoldCenterX;
    public System.Windows.Forms.NumericUpDown NudScaffoldXYLineSpace;
    public System.Windows.Forms.ComboBox cmbScaffoldFillType;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.Label label4;
    public System.Windows.Forms.Label label5;
    public System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label84;
    public System.Windows.Forms.NumericUpDown NUDScaffoldPerimeterTimes;
    public System.Windows.Forms.Label label2;
    public System.Windows.Forms.NumericUpDown NUDScaffoldDensity;
    public System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label7;
    public System.Windows.Forms.CheckBox chkScaffoldDensity;
    public System.Windows.Forms.CheckBox chkScaffoldLineSpace;
    private System.Windows.Forms.Label label55;
    public System.Windows.Forms.CheckBox cbScaffoldZebraMode;
    public System.Windows.Forms.Label label9;
    public System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    public System.Windows.Forms.NumericUpDown NUDScaffoldStartZ;
    public System.Windows.Forms.Label label12;
    public System.Windows.Forms.Label label13;
    public System.Windows.Forms.NumericUpDown NUDScaffoldSkirtSpace;
    public System.Windows.Forms.CheckBox cbScaffoldContinueMode;
    public System.Windows.Forms.CheckBox cbScaffoldAvoidInternelJumpMode;
    public System.Windows.Forms.CheckBox cbScaffoldRT;
    public System.Windows.Forms.NumericUpDown NudScaffoldSkirtGap;
    public System.Windows.Forms.Label label8;
    public System.Windows.Forms.Label label14;
    public System.Windows.Forms.Label label15;
    public System.Windows.Forms.Label label16;
    public System.Windows.Forms.Label label17;
    public System.Windows.Forms.NumericUpDown NudScaffoldNozzleDiameter;
    public System.Windows.Forms.Label label18;
    public System.Windows.Forms.Label label19;
    public System.Windows.Forms.Label label20;
    public System.Windows.Forms.CheckBox cbScaffoldAddG28Code;
    private System.Windows.Forms.Label label21;
    public System.Windows.Forms.NumericUpDown NudScaffoldM721S;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label23;
    public System.Windows.Forms.NumericUpDown NudScaffoldM721E;
    public System.Windows.Forms.NumericUpDown NudScaffoldM721P;
    private System.Windows.Forms.Label label24;
    public System.Windows.Forms.NumericUpDown NudScaffoldM721I;
    private System.Windows.Forms.Label label25;
    public System.Windows.Forms.NumericUpDown NudScaffoldM721T;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.ToolTip toolTip1;
  }
}
