namespace Repetrel
{
    partial class ProjectComposer
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectComposer));
            this.NudZDown.ForeColor = System.Drawing.Color.Black;
            this.NudZDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZDown.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.NudZDown.Name = "NudZDown";
            this.toolTip1.SetToolTip(this.NudZDown, resources.GetString("NudZDown.ToolTip"));
            this.NudZDown.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            resources.ApplyResources(this.lblRValue, "lblRValue");
            this.lblRValue.BackColor = System.Drawing.Color.Transparent;
            this.lblRValue.ForeColor = System.Drawing.Color.Aqua;
            this.lblRValue.Name = "lblRValue";
            resources.ApplyResources(this.lblDiameter, "lblDiameter");
            this.lblDiameter.BackColor = System.Drawing.Color.Transparent;
            this.lblDiameter.ForeColor = System.Drawing.Color.Aqua;
            this.lblDiameter.Name = "lblDiameter";
            resources.ApplyResources(this.lblFreeRate, "lblFreeRate");
            this.lblFreeRate.BackColor = System.Drawing.Color.Transparent;
            this.lblFreeRate.ForeColor = System.Drawing.Color.Aqua;
            this.lblFreeRate.Name = "lblFreeRate";
            resources.ApplyResources(this.label128, "label128");
            this.label128.BackColor = System.Drawing.Color.Transparent;
            this.label128.ForeColor = System.Drawing.Color.Aqua;
            this.label128.Name = "label128";
            resources.ApplyResources(this.lblPPRevBedTempUint, "lblPPRevBedTempUint");
            this.lblPPRevBedTempUint.BackColor = System.Drawing.Color.Transparent;
            this.lblPPRevBedTempUint.ForeColor = System.Drawing.Color.Aqua;
            this.lblPPRevBedTempUint.Name = "lblPPRevBedTempUint";
            resources.ApplyResources(this.lblPowHeadTempUint, "lblPowHeadTempUint");
            this.lblPowHeadTempUint.BackColor = System.Drawing.Color.Transparent;
            this.lblPowHeadTempUint.ForeColor = System.Drawing.Color.Aqua;
            this.lblPowHeadTempUint.Name = "lblPowHeadTempUint";
            resources.ApplyResources(this.label106, "label106");
            this.label106.BackColor = System.Drawing.Color.Transparent;
            this.label106.ForeColor = System.Drawing.Color.Aqua;
            this.label106.Name = "label106";
            resources.ApplyResources(this.label105, "label105");
            this.label105.BackColor = System.Drawing.Color.Transparent;
            this.label105.ForeColor = System.Drawing.Color.Aqua;
            this.label105.Name = "label105";
            resources.ApplyResources(this.label104, "label104");
            this.label104.BackColor = System.Drawing.Color.Transparent;
            this.label104.ForeColor = System.Drawing.Color.Aqua;
            this.label104.Name = "label104";
            resources.ApplyResources(this.label103, "label103");
            this.label103.BackColor = System.Drawing.Color.Transparent;
            this.label103.ForeColor = System.Drawing.Color.Aqua;
            this.label103.Name = "label103";
            resources.ApplyResources(this.label102, "label102");
            this.label102.BackColor = System.Drawing.Color.Transparent;
            this.label102.ForeColor = System.Drawing.Color.Aqua;
            this.label102.Name = "label102";
            resources.ApplyResources(this.label101, "label101");
            this.label101.BackColor = System.Drawing.Color.Transparent;
            this.label101.ForeColor = System.Drawing.Color.Aqua;
            this.label101.Name = "label101";
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.Aqua;
            this.label8.Name = "label8";
            resources.ApplyResources(this.lblZDn, "lblZDn");
            this.lblZDn.BackColor = System.Drawing.Color.Transparent;
            this.lblZDn.ForeColor = System.Drawing.Color.Aqua;
            this.lblZDn.Name = "lblZDn";
            resources.ApplyResources(this.lblZQInc, "lblZQInc");
            this.lblZQInc.BackColor = System.Drawing.Color.Transparent;
            this.lblZQInc.ForeColor = System.Drawing.Color.Aqua;
            this.lblZQInc.Name = "lblZQInc";
            resources.ApplyResources(this.lblPPRevBedTemp, "lblPPRevBedTemp");
            this.lblPPRevBedTemp.BackColor = System.Drawing.Color.Transparent;
            this.lblPPRevBedTemp.ForeColor = System.Drawing.Color.Aqua;
            this.lblPPRevBedTemp.Name = "lblPPRevBedTemp";
            resources.ApplyResources(this.lblZinc, "lblZinc");
            this.lblZinc.BackColor = System.Drawing.Color.Transparent;
            this.lblZinc.ForeColor = System.Drawing.Color.Aqua;
            this.lblZinc.Name = "lblZinc";
            resources.ApplyResources(this.lblOverlap, "lblOverlap");
            this.lblOverlap.BackColor = System.Drawing.Color.Transparent;
            this.lblOverlap.ForeColor = System.Drawing.Color.Aqua;
            this.lblOverlap.Name = "lblOverlap";
            resources.ApplyResources(this.lblZUp, "lblZUp");
            this.lblZUp.BackColor = System.Drawing.Color.Transparent;
            this.lblZUp.ForeColor = System.Drawing.Color.Aqua;
            this.lblZUp.Name = "lblZUp";
            resources.ApplyResources(this.lblPowerHeadTemp, "lblPowerHeadTemp");
            this.lblPowerHeadTemp.BackColor = System.Drawing.Color.Transparent;
            this.lblPowerHeadTemp.ForeColor = System.Drawing.Color.Aqua;
            this.lblPowerHeadTemp.Name = "lblPowerHeadTemp";
            this.lblInFill.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblInFill, "lblInFill");
            this.lblInFill.ForeColor = System.Drawing.Color.Aqua;
            this.lblInFill.Name = "lblInFill";
            this.lblPitch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPitch, "lblPitch");
            this.lblPitch.ForeColor = System.Drawing.Color.Aqua;
            this.lblPitch.Name = "lblPitch";
            resources.ApplyResources(this.lblToolOffset, "lblToolOffset");
            this.lblToolOffset.BackColor = System.Drawing.Color.Transparent;
            this.lblToolOffset.ForeColor = System.Drawing.Color.Aqua;
            this.lblToolOffset.Name = "lblToolOffset";
            this.TPObjectProperty.Controls.Add(this.splitContainerProperties);
            resources.ApplyResources(this.TPObjectProperty, "TPObjectProperty");
            this.TPObjectProperty.Name = "TPObjectProperty";
            this.TPObjectProperty.UseVisualStyleBackColor = true;
            // 
            // splitContainerProperties
            // 
            resources.ApplyResources(this.splitContainerProperties, "splitContainerProperties");
            this.splitContainerProperties.Name = "splitContainerProperties";
            // 
            // splitContainerProperties.Panel1
            // 
            this.splitContainerProperties.Panel1.Controls.Add(this.objTreeView);
            // 
            // splitContainerProperties.Panel2
            // 
            this.splitContainerProperties.Panel2.Controls.Add(this.btnSave);
            this.splitContainerProperties.Panel2.Controls.Add(this.ObjectProperty);
            this.splitContainerProperties.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerProperties_SplitterMoved);
            this.objTreeView.ContextMenuStrip = this.contextMenuStripSubTreeview;
            resources.ApplyResources(this.objTreeView, "objTreeView");
            this.objTreeView.Name = "objTreeView";
            // 
            // contextMenuStripSubTreeview
            // 
            resources.ApplyResources(this.contextMenuStripSubTreeview, "contextMenuStripSubTreeview");
            this.contextMenuStripSubTreeview.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStripSubTreeview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMISubnodeToActionObject,
            this.createGcodeActionObjectToolStripMenuItem});
            this.contextMenuStripSubTreeview.Name = "contextMenuStripSubTreeview";
            // 
            // TSMISubnodeToActionObject
            // 
            resources.ApplyResources(this.TSMISubnodeToActionObject, "TSMISubnodeToActionObject");
            this.TSMISubnodeToActionObject.Name = "TSMISubnodeToActionObject";
            this.TSMISubnodeToActionObject.Click += new System.EventHandler(this.TSMISubnodeToActionObject_Click);
            // 
            // createGcodeActionObjectToolStripMenuItem
            // 
            resources.ApplyResources(this.createGcodeActionObjectToolStripMenuItem, "createGcodeActionObjectToolStripMenuItem");
            this.createGcodeActionObjectToolStripMenuItem.Name = "createGcodeActionObjectToolStripMenuItem";
            this.createGcodeActionObjectToolStripMenuItem.Click += new System.EventHandler(this.TSMISubnodeToGcodeActionObject_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ObjectProperty
            // 
            resources.ApplyResources(this.ObjectProperty, "ObjectProperty");
            this.ObjectProperty.Name = "ObjectProperty";
            this.ObjectProperty.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrid_PropertyValueChanged);
            // 
            // TPDrillPoints
            // 
            resources.ApplyResources(this.TPDrillPoints, "TPDrillPoints");
            this.TPDrillPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.TPDrillPoints.Controls.Add(this.button13);
            this.TPDrillPoints.Controls.Add(this.label107);
            this.TPDrillPoints.Controls.Add(this.labelToolDiameter);
            this.TPDrillPoints.Controls.Add(this.listBoxDrillCenters);
            this.TPDrillPoints.Controls.Add(this.textBoxToolDiameter);
            this.TPDrillPoints.ForeColor = System.Drawing.Color.Fuchsia;
            this.TPDrillPoints.Name = "TPDrillPoints";
            // 
            // button13
            // 
            this.button13.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button13, "button13");
            this.button13.Image = global::Repetrel.Properties.Resources.drill_32x32;
            this.button13.Name = "button13";
            this.button13.UseCompatibleTextRendering = true;
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click_2);
            // 
            // label107
            // 
            resources.ApplyResources(this.label107, "label107");
            this.label107.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.label107.ForeColor = System.Drawing.Color.Cyan;
            this.label107.Name = "label107";
            // 
            // labelToolDiameter
            // 
            resources.ApplyResources(this.labelToolDiameter, "labelToolDiameter");
            this.labelToolDiameter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.labelToolDiameter.ForeColor = System.Drawing.Color.Cyan;
            this.labelToolDiameter.Name = "labelToolDiameter";
            // 
            // listBoxDrillCenters
            // 
            resources.ApplyResources(this.listBoxDrillCenters, "listBoxDrillCenters");
            this.listBoxDrillCenters.FormattingEnabled = true;
            this.listBoxDrillCenters.Name = "listBoxDrillCenters";
            this.listBoxDrillCenters.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBoxDrillCenters_MouseClick);
            this.listBoxDrillCenters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxDrillCenters_MouseDown);
            // 
            // textBoxToolDiameter
            // 
            resources.ApplyResources(this.textBoxToolDiameter, "textBoxToolDiameter");
            this.textBoxToolDiameter.Name = "textBoxToolDiameter";
            // 
            // TPRawText
            // 
            resources.ApplyResources(this.TPRawText, "TPRawText");
            this.TPRawText.Name = "TPRawText";
            this.TPRawText.UseVisualStyleBackColor = true;
            // 
            // TPScaffold
            // 
            this.TPScaffold.BackColor = System.Drawing.Color.Black;
            this.TPScaffold.Controls.Add(this.tabControl2);
            resources.ApplyResources(this.TPScaffold, "TPScaffold");
            this.TPScaffold.Name = "TPScaffold";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage10);
            this.tabControl2.Controls.Add(this.TPGradientParamters);
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panelBioScaffold);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panelBioScaffold
            // 
            resources.ApplyResources(this.panelBioScaffold, "panelBioScaffold");
            this.panelBioScaffold.BackColor = System.Drawing.Color.Black;
            this.panelBioScaffold.IsPreview = false;
            this.panelBioScaffold.Name = "panelBioScaffold";
            // 
            // tabPage10
            // 
            this.tabPage10.BackColor = System.Drawing.Color.Black;
            this.tabPage10.Controls.Add(this.btnGenerateGcode);
            this.tabPage10.Controls.Add(this.label60);
            this.tabPage10.Controls.Add(this.BtnApply);
            this.tabPage10.Controls.Add(this.NUDRepeatNumberX);
            this.tabPage10.Controls.Add(this.label89);
            this.tabPage10.Controls.Add(this.label9);
            this.tabPage10.Controls.Add(this.CBRepeatPreview);
            this.tabPage10.Controls.Add(this.label59);
            this.tabPage10.Controls.Add(this.NUDRepeatNumberY);
            this.tabPage10.Controls.Add(this.label10);
            this.tabPage10.Controls.Add(this.NUDYRepeatOffset);
            this.tabPage10.Controls.Add(this.NUDXRepeatOffset);
            resources.ApplyResources(this.tabPage10, "tabPage10");
            this.tabPage10.Name = "tabPage10";
            // 
            // btnGenerateGcode
            // 
            this.btnGenerateGcode.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.btnGenerateGcode, "btnGenerateGcode");
            this.btnGenerateGcode.Name = "btnGenerateGcode";
            this.toolTip1.SetToolTip(this.btnGenerateGcode, resources.GetString("btnGenerateGcode.ToolTip"));
            this.btnGenerateGcode.UseVisualStyleBackColor = true;
            this.btnGenerateGcode.Click += new System.EventHandler(this.RepeatGenerateGcode_Click);
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.ForeColor = System.Drawing.Color.Aqua;
            this.label60.Name = "label60";
            // 
            // BtnApply
            // 
            this.BtnApply.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.BtnApply, "BtnApply");
            this.BtnApply.Name = "BtnApply";
            this.toolTip1.SetToolTip(this.BtnApply, resources.GetString("BtnApply.ToolTip"));
            this.BtnApply.UseVisualStyleBackColor = true;
            this.BtnApply.Click += new System.EventHandler(this.RepeatActionOjbectApply_Click);
            // 
            // NUDRepeatNumberX
            // 
            resources.ApplyResources(this.NUDRepeatNumberX, "NUDRepeatNumberX");
            this.NUDRepeatNumberX.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.NUDRepeatNumberX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDRepeatNumberX.Name = "NUDRepeatNumberX";
            this.toolTip1.SetToolTip(this.NUDRepeatNumberX, resources.GetString("NUDRepeatNumberX.ToolTip"));
            this.NUDRepeatNumberX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDRepeatNumberX.ValueChanged += new System.EventHandler(this.RepeatParam_ValueChanged);
            // 
            // label89
            // 
            resources.ApplyResources(this.label89, "label89");
            this.label89.ForeColor = System.Drawing.Color.Aqua;
            this.label89.Name = "label89";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Aqua;
            this.label9.Name = "label9";
            // 
            // CBRepeatPreview
            // 
            resources.ApplyResources(this.CBRepeatPreview, "CBRepeatPreview");
            this.CBRepeatPreview.BackColor = System.Drawing.Color.Silver;
            this.CBRepeatPreview.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.CBRepeatPreview.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.CBRepeatPreview.ForeColor = System.Drawing.Color.Black;
            this.CBRepeatPreview.Name = "CBRepeatPreview";
            this.CBRepeatPreview.UseCompatibleTextRendering = true;
            this.CBRepeatPreview.UseVisualStyleBackColor = false;
            this.CBRepeatPreview.Click += new System.EventHandler(this.RepeatParam_ValueChanged);
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.ForeColor = System.Drawing.Color.Aqua;
            this.label59.Name = "label59";
            // 
            // NUDRepeatNumberY
            // 
            resources.ApplyResources(this.NUDRepeatNumberY, "NUDRepeatNumberY");
            this.NUDRepeatNumberY.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.NUDRepeatNumberY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDRepeatNumberY.Name = "NUDRepeatNumberY";
            this.toolTip1.SetToolTip(this.NUDRepeatNumberY, resources.GetString("NUDRepeatNumberY.ToolTip"));
            this.NUDRepeatNumberY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDRepeatNumberY.ValueChanged += new System.EventHandler(this.RepeatParam_ValueChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Aqua;
            this.label10.Name = "label10";
            // 
            // NUDYRepeatOffset
            // 
            this.NUDYRepeatOffset.DecimalPlaces = 3;
            resources.ApplyResources(this.NUDYRepeatOffset, "NUDYRepeatOffset");
            this.NUDYRepeatOffset.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.NUDYRepeatOffset.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.NUDYRepeatOffset.Name = "NUDYRepeatOffset";
            this.toolTip1.SetToolTip(this.NUDYRepeatOffset, resources.GetString("NUDYRepeatOffset.ToolTip"));
            this.NUDYRepeatOffset.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NUDYRepeatOffset.ValueChanged += new System.EventHandler(this.RepeatParam_ValueChanged);
            // 
            // NUDXRepeatOffset
            // 
            this.NUDXRepeatOffset.DecimalPlaces = 3;
            resources.ApplyResources(this.NUDXRepeatOffset, "NUDXRepeatOffset");
            this.NUDXRepeatOffset.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.NUDXRepeatOffset.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.NUDXRepeatOffset.Name = "NUDXRepeatOffset";
            this.toolTip1.SetToolTip(this.NUDXRepeatOffset, resources.GetString("NUDXRepeatOffset.ToolTip"));
            this.NUDXRepeatOffset.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NUDXRepeatOffset.ValueChanged += new System.EventHandler(this.RepeatParam_ValueChanged);
            // 
            // TPGradientParamters
            // 
            resources.ApplyResources(this.TPGradientParamters, "TPGradientParamters");
            this.TPGradientParamters.BackColor = System.Drawing.Color.Black;
            this.TPGradientParamters.Controls.Add(this.label135);
            this.TPGradientParamters.Controls.Add(this.label134);
            this.TPGradientParamters.Controls.Add(this.label133);
            this.TPGradientParamters.Controls.Add(this.label132);
            this.TPGradientParamters.Controls.Add(this.label131);
            this.TPGradientParamters.Controls.Add(this.label130);
            this.TPGradientParamters.Controls.Add(this.label129);
            this.TPGradientParamters.Controls.Add(this.biasItemCtrl5);
            this.TPGradientParamters.Controls.Add(this.biasItemCtrl4);
            this.TPGradientParamters.Controls.Add(this.biasItemCtrl3);
            this.TPGradientParamters.Controls.Add(this.biasItemCtrl2);
            this.TPGradientParamters.Controls.Add(this.biasItemCtrl1);
            this.TPGradientParamters.ForeColor = System.Drawing.Color.Aqua;
            this.TPGradientParamters.Name = "TPGradientParamters";
            // 
            // label135
            // 
            resources.ApplyResources(this.label135, "label135");
            this.label135.Name = "label135";
            // 
            // label134
            // 
            resources.ApplyResources(this.label134, "label134");
            this.label134.Name = "label134";
            // 
            // label133
            // 
            resources.ApplyResources(this.label133, "label133");
            this.label133.Name = "label133";
            // 
            // label132
            // 
            resources.ApplyResources(this.label132, "label132");
            this.label132.Name = "label132";
            // 
            // label131
            // 
            resources.ApplyResources(this.label131, "label131");
            this.label131.Name = "label131";
            // 
            // label130
            // 
            resources.ApplyResources(this.label130, "label130");
            this.label130.Name = "label130";
            // 
            // label129
            // 
            resources.ApplyResources(this.label129, "label129");
            this.label129.Name = "label129";
            // 
            // biasItemCtrl5
            // 
            this.biasItemCtrl5.BIASColor = System.Drawing.SystemColors.ActiveCaption;
            this.biasItemCtrl5.Delta = 0F;
            this.biasItemCtrl5.EnableType = "NORMAL";
            resources.ApplyResources(this.biasItemCtrl5, "biasItemCtrl5");
            this.biasItemCtrl5.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LINEAR;
            this.biasItemCtrl5.Head = "";
            this.biasItemCtrl5.Maximum = 10F;
            this.biasItemCtrl5.Name = "biasItemCtrl5";
            this.biasItemCtrl5.Start = 0F;
            // 
            // biasItemCtrl4
            // 
            this.biasItemCtrl4.BIASColor = System.Drawing.SystemColors.ActiveCaption;
            this.biasItemCtrl4.Delta = 0F;
            this.biasItemCtrl4.EnableType = "NORMAL";
            resources.ApplyResources(this.biasItemCtrl4, "biasItemCtrl4");
            this.biasItemCtrl4.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LINEAR;
            this.biasItemCtrl4.Head = "";
            this.biasItemCtrl4.Maximum = 10F;
            this.biasItemCtrl4.Name = "biasItemCtrl4";
            this.biasItemCtrl4.Start = 0F;
            // 
            // biasItemCtrl3
            // 
            this.biasItemCtrl3.BIASColor = System.Drawing.SystemColors.ActiveCaption;
            this.biasItemCtrl3.Delta = 0F;
            this.biasItemCtrl3.EnableType = "NORMAL";
            resources.ApplyResources(this.biasItemCtrl3, "biasItemCtrl3");
            this.biasItemCtrl3.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LINEAR;
            this.biasItemCtrl3.Head = "";
            this.biasItemCtrl3.Maximum = 10F;
            this.biasItemCtrl3.Name = "biasItemCtrl3";
            this.biasItemCtrl3.Start = 0F;
            // 
            // biasItemCtrl2
            // 
            this.biasItemCtrl2.BIASColor = System.Drawing.SystemColors.ActiveCaption;
            this.biasItemCtrl2.Delta = 0F;
            this.biasItemCtrl2.EnableType = "NORMAL";
            resources.ApplyResources(this.biasItemCtrl2, "biasItemCtrl2");
            this.biasItemCtrl2.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LINEAR;
            this.biasItemCtrl2.Head = "";
            this.biasItemCtrl2.Maximum = 10F;
            this.biasItemCtrl2.Name = "biasItemCtrl2";
            this.biasItemCtrl2.Start = 0F;
            // 
            // biasItemCtrl1
            // 
            this.biasItemCtrl1.BIASColor = System.Drawing.SystemColors.ActiveCaption;
            this.biasItemCtrl1.Delta = 0F;
            this.biasItemCtrl1.EnableType = "NORMAL";
            resources.ApplyResources(this.biasItemCtrl1, "biasItemCtrl1");
            this.biasItemCtrl1.Function = HyrelPrinterControls.BIAS_FUNCTIONTYPE.LINEAR;
            this.biasItemCtrl1.Head = "";
            this.biasItemCtrl1.Maximum = 10F;
            this.biasItemCtrl1.Name = "biasItemCtrl1";
            this.biasItemCtrl1.Start = 0F;
            // 
            // TPZebraPrintPrams
            // 
            resources.ApplyResources(this.TPZebraPrintPrams, "TPZebraPrintPrams");
            this.TPZebraPrintPrams.BackColor = System.Drawing.Color.Black;
            this.TPZebraPrintPrams.Controls.Add(this.btnDeleteZebraPostRecipes);
            this.TPZebraPrintPrams.Controls.Add(this.btnDeleteZebraPrevRecipes);
            this.TPZebraPrintPrams.Controls.Add(this.label77);
            this.TPZebraPrintPrams.Controls.Add(this.label137);
            this.TPZebraPrintPrams.Controls.Add(this.label136);
            this.TPZebraPrintPrams.Controls.Add(this.label35);
            this.TPZebraPrintPrams.Controls.Add(this.label34);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraDeltaTemp);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraStartTemp);
            this.TPZebraPrintPrams.Controls.Add(this.textBoxZebraFooterRecipe);
            this.TPZebraPrintPrams.Controls.Add(this.textBoxZebraHeaderRecipe);
            this.TPZebraPrintPrams.Controls.Add(this.cbZebraRoundTripGcode);
            this.TPZebraPrintPrams.Controls.Add(this.label44);
            this.TPZebraPrintPrams.Controls.Add(this.label78);
            this.TPZebraPrintPrams.Controls.Add(this.label43);
            this.TPZebraPrintPrams.Controls.Add(this.label42);
            this.TPZebraPrintPrams.Controls.Add(this.label41);
            this.TPZebraPrintPrams.Controls.Add(this.label38);
            this.TPZebraPrintPrams.Controls.Add(this.label2);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraCycleRepeatTimes);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraHead5LayersPerCycl);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraHead4LayersPerCycl);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraHead3LayersPerCycl);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraHead2LayersPerCycl);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraHead1LayersPerCycl);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraZEnd);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraZStart);
            this.TPZebraPrintPrams.Controls.Add(this.label40);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraAutoLeadINStartY);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraAutoLeadINStartX);
            this.TPZebraPrintPrams.Controls.Add(this.label114);
            this.TPZebraPrintPrams.Controls.Add(this.label113);
            this.TPZebraPrintPrams.Controls.Add(this.label112);
            this.TPZebraPrintPrams.Controls.Add(this.label111);
            this.TPZebraPrintPrams.Controls.Add(this.label110);
            this.TPZebraPrintPrams.Controls.Add(this.label109);
            this.TPZebraPrintPrams.Controls.Add(this.label108);
            this.TPZebraPrintPrams.Controls.Add(this.label39);
            this.TPZebraPrintPrams.Controls.Add(this.label4);
            this.TPZebraPrintPrams.Controls.Add(this.label29);
            this.TPZebraPrintPrams.Controls.Add(this.btnCreateZebraPrint);
            this.TPZebraPrintPrams.Controls.Add(this.NudZebraCycleLayerZ);
            this.TPZebraPrintPrams.Controls.Add(this.label18);
            this.TPZebraPrintPrams.ForeColor = System.Drawing.Color.Aqua;
            this.TPZebraPrintPrams.Name = "TPZebraPrintPrams";
            // 
            // btnDeleteZebraPostRecipes
            // 
            resources.ApplyResources(this.btnDeleteZebraPostRecipes, "btnDeleteZebraPostRecipes");
            this.btnDeleteZebraPostRecipes.Image = global::Repetrel.Properties.Resources.delete_16x16;
            this.btnDeleteZebraPostRecipes.Name = "btnDeleteZebraPostRecipes";
            this.btnDeleteZebraPostRecipes.UseVisualStyleBackColor = true;
            this.btnDeleteZebraPostRecipes.Click += new System.EventHandler(this.btnDeleteZebraPostRecipes_Click);
            // 
            // btnDeleteZebraPrevRecipes
            // 
            resources.ApplyResources(this.btnDeleteZebraPrevRecipes, "btnDeleteZebraPrevRecipes");
            this.btnDeleteZebraPrevRecipes.Image = global::Repetrel.Properties.Resources.delete_16x16;
            this.btnDeleteZebraPrevRecipes.Name = "btnDeleteZebraPrevRecipes";
            this.btnDeleteZebraPrevRecipes.UseVisualStyleBackColor = true;
            this.btnDeleteZebraPrevRecipes.Click += new System.EventHandler(this.btnDeleteZebraPrevRecipes_Click);
            // 
            // label77
            // 
            resources.ApplyResources(this.label77, "label77");
            this.label77.Name = "label77";
            // 
            // label137
            // 
            resources.ApplyResources(this.label137, "label137");
            this.label137.Name = "label137";
            // 
            // label136
            // 
            resources.ApplyResources(this.label136, "label136");
            this.label136.Name = "label136";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // NudZebraDeltaTemp
            // 
            this.NudZebraDeltaTemp.DecimalPlaces = 3;
            resources.ApplyResources(this.NudZebraDeltaTemp, "NudZebraDeltaTemp");
            this.NudZebraDeltaTemp.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.NudZebraDeltaTemp.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NudZebraDeltaTemp.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraDeltaTemp.Name = "NudZebraDeltaTemp";
            // 
            // NudZebraStartTemp
            // 
            this.NudZebraStartTemp.DecimalPlaces = 1;
            resources.ApplyResources(this.NudZebraStartTemp, "NudZebraStartTemp");
            this.NudZebraStartTemp.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.NudZebraStartTemp.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NudZebraStartTemp.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraStartTemp.Name = "NudZebraStartTemp";
            // 
            // textBoxZebraFooterRecipe
            // 
            this.textBoxZebraFooterRecipe.ContextMenuStrip = this.contextMenuStrip3;
            resources.ApplyResources(this.textBoxZebraFooterRecipe, "textBoxZebraFooterRecipe");
            this.textBoxZebraFooterRecipe.Name = "textBoxZebraFooterRecipe";
            this.textBoxZebraFooterRecipe.ReadOnly = true;
            this.textBoxZebraFooterRecipe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBoxZebraFooterRecipe_MouseDoubleClick);
            // 
            // textBoxZebraHeaderRecipe
            // 
            this.textBoxZebraHeaderRecipe.ContextMenuStrip = this.contextMenuStrip3;
            resources.ApplyResources(this.textBoxZebraHeaderRecipe, "textBoxZebraHeaderRecipe");
            this.textBoxZebraHeaderRecipe.Name = "textBoxZebraHeaderRecipe";
            this.textBoxZebraHeaderRecipe.ReadOnly = true;
            this.textBoxZebraHeaderRecipe.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBoxZebraHeaderRecipe_MouseDoubleClick);
            // 
            // cbZebraRoundTripGcode
            // 
            resources.ApplyResources(this.cbZebraRoundTripGcode, "cbZebraRoundTripGcode");
            this.cbZebraRoundTripGcode.BackColor = System.Drawing.Color.Silver;
            this.cbZebraRoundTripGcode.Checked = true;
            this.cbZebraRoundTripGcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZebraRoundTripGcode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbZebraRoundTripGcode.ForeColor = System.Drawing.Color.Black;
            this.cbZebraRoundTripGcode.Name = "cbZebraRoundTripGcode";
            this.cbZebraRoundTripGcode.UseCompatibleTextRendering = true;
            this.cbZebraRoundTripGcode.UseVisualStyleBackColor = false;
            this.cbZebraRoundTripGcode.CheckedChanged += new System.EventHandler(this.CBRoundTripGcode_CheckedChanged);
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // label78
            // 
            resources.ApplyResources(this.label78, "label78");
            this.label78.Name = "label78";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // NudZebraCycleRepeatTimes
            // 
            resources.ApplyResources(this.NudZebraCycleRepeatTimes, "NudZebraCycleRepeatTimes");
            this.NudZebraCycleRepeatTimes.Name = "NudZebraCycleRepeatTimes";
            this.NudZebraCycleRepeatTimes.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NudZebraCycleRepeatTimes.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraHead5LayersPerCycl
            // 
            resources.ApplyResources(this.NudZebraHead5LayersPerCycl, "NudZebraHead5LayersPerCycl");
            this.NudZebraHead5LayersPerCycl.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZebraHead5LayersPerCycl.Name = "NudZebraHead5LayersPerCycl";
            this.NudZebraHead5LayersPerCycl.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraHead4LayersPerCycl
            // 
            resources.ApplyResources(this.NudZebraHead4LayersPerCycl, "NudZebraHead4LayersPerCycl");
            this.NudZebraHead4LayersPerCycl.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZebraHead4LayersPerCycl.Name = "NudZebraHead4LayersPerCycl";
            this.NudZebraHead4LayersPerCycl.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraHead3LayersPerCycl
            // 
            resources.ApplyResources(this.NudZebraHead3LayersPerCycl, "NudZebraHead3LayersPerCycl");
            this.NudZebraHead3LayersPerCycl.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZebraHead3LayersPerCycl.Name = "NudZebraHead3LayersPerCycl";
            this.NudZebraHead3LayersPerCycl.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraHead2LayersPerCycl
            // 
            resources.ApplyResources(this.NudZebraHead2LayersPerCycl, "NudZebraHead2LayersPerCycl");
            this.NudZebraHead2LayersPerCycl.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZebraHead2LayersPerCycl.Name = "NudZebraHead2LayersPerCycl";
            this.NudZebraHead2LayersPerCycl.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NudZebraHead2LayersPerCycl.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraHead1LayersPerCycl
            // 
            resources.ApplyResources(this.NudZebraHead1LayersPerCycl, "NudZebraHead1LayersPerCycl");
            this.NudZebraHead1LayersPerCycl.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZebraHead1LayersPerCycl.Name = "NudZebraHead1LayersPerCycl";
            this.NudZebraHead1LayersPerCycl.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NudZebraHead1LayersPerCycl.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraZEnd
            // 
            this.NudZebraZEnd.DecimalPlaces = 3;
            resources.ApplyResources(this.NudZebraZEnd, "NudZebraZEnd");
            this.NudZebraZEnd.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.NudZebraZEnd.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NudZebraZEnd.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraZEnd.Name = "NudZebraZEnd";
            this.NudZebraZEnd.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraZStart
            // 
            this.NudZebraZStart.DecimalPlaces = 3;
            resources.ApplyResources(this.NudZebraZStart, "NudZebraZStart");
            this.NudZebraZStart.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.NudZebraZStart.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.NudZebraZStart.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraZStart.Name = "NudZebraZStart";
            this.NudZebraZStart.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // NudZebraAutoLeadINStartY
            // 
            resources.ApplyResources(this.NudZebraAutoLeadINStartY, "NudZebraAutoLeadINStartY");
            this.NudZebraAutoLeadINStartY.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NudZebraAutoLeadINStartY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudZebraAutoLeadINStartY.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraAutoLeadINStartY.Name = "NudZebraAutoLeadINStartY";
            this.NudZebraAutoLeadINStartY.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // NudZebraAutoLeadINStartX
            // 
            resources.ApplyResources(this.NudZebraAutoLeadINStartX, "NudZebraAutoLeadINStartX");
            this.NudZebraAutoLeadINStartX.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.NudZebraAutoLeadINStartX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudZebraAutoLeadINStartX.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NudZebraAutoLeadINStartX.Name = "NudZebraAutoLeadINStartX";
            this.NudZebraAutoLeadINStartX.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // label114
            // 
            resources.ApplyResources(this.label114, "label114");
            this.label114.Name = "label114";
            // 
            // label113
            // 
            resources.ApplyResources(this.label113, "label113");
            this.label113.Name = "label113";
            // 
            // label112
            // 
            resources.ApplyResources(this.label112, "label112");
            this.label112.Name = "label112";
            // 
            // label111
            // 
            resources.ApplyResources(this.label111, "label111");
            this.label111.Name = "label111";
            // 
            // label110
            // 
            resources.ApplyResources(this.label110, "label110");
            this.label110.Name = "label110";
            // 
            // label109
            // 
            resources.ApplyResources(this.label109, "label109");
            this.label109.Name = "label109";
            // 
            // label108
            // 
            resources.ApplyResources(this.label108, "label108");
            this.label108.Name = "label108";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // btnCreateZebraPrint
            // 
            this.btnCreateZebraPrint.BackColor = System.Drawing.Color.Yellow;
            this.btnCreateZebraPrint.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnCreateZebraPrint, "btnCreateZebraPrint");
            this.btnCreateZebraPrint.ForeColor = System.Drawing.Color.Black;
            this.btnCreateZebraPrint.Name = "btnCreateZebraPrint";
            this.btnCreateZebraPrint.UseCompatibleTextRendering = true;
            this.btnCreateZebraPrint.UseVisualStyleBackColor = false;
            this.btnCreateZebraPrint.Click += new System.EventHandler(this.ButtonCreateZebraPrint_Click);
            // 
            // NudZebraCycleLayerZ
            // 
            this.NudZebraCycleLayerZ.DecimalPlaces = 3;
            resources.ApplyResources(this.NudZebraCycleLayerZ, "NudZebraCycleLayerZ");
            this.NudZebraCycleLayerZ.Increment = new decimal(new int[] {
            25,
            0,
            0,
            196608});
            this.NudZebraCycleLayerZ.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.NudZebraCycleLayerZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZebraCycleLayerZ.Name = "NudZebraCycleLayerZ";
            this.NudZebraCycleLayerZ.Value = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.NudZebraCycleLayerZ.ValueChanged += new System.EventHandler(this.NUDZebraParam_ValueChanged);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.Lime;
            this.label18.Name = "label18";
            // 
            // TPZebraCode
            // 
            resources.ApplyResources(this.TPZebraCode, "TPZebraCode");
            this.TPZebraCode.Name = "TPZebraCode";
            this.TPZebraCode.UseVisualStyleBackColor = true;
            // 
            // TPFixtureHelper
            // 
            resources.ApplyResources(this.TPFixtureHelper, "TPFixtureHelper");
            this.TPFixtureHelper.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.TPFixtureHelper.Controls.Add(this.label121);
            this.TPFixtureHelper.Controls.Add(this.label120);
            this.TPFixtureHelper.Controls.Add(this.label118);
            this.TPFixtureHelper.Controls.Add(this.label117);
            this.TPFixtureHelper.Controls.Add(this.label116);
            this.TPFixtureHelper.Controls.Add(this.label115);
            this.TPFixtureHelper.Controls.Add(this.label50);
            this.TPFixtureHelper.Controls.Add(this.NUDDwellTime);
            this.TPFixtureHelper.Controls.Add(this.label47);
            this.TPFixtureHelper.Controls.Add(this.NudBoardDimZ);
            this.TPFixtureHelper.Controls.Add(this.NudBoardDimY);
            this.TPFixtureHelper.Controls.Add(this.label45);
            this.TPFixtureHelper.Controls.Add(this.label46);
            this.TPFixtureHelper.Controls.Add(this.NudBoardDimX);
            this.TPFixtureHelper.Controls.Add(this.CBMakeDualRowFixture);
            this.TPFixtureHelper.Controls.Add(this.label53);
            this.TPFixtureHelper.Controls.Add(this.NudExtrusionWidth);
            this.TPFixtureHelper.Controls.Add(this.button15);
            this.TPFixtureHelper.Controls.Add(this.button14);
            this.TPFixtureHelper.Controls.Add(this.NudBorderFrameWidthY);
            this.TPFixtureHelper.Controls.Add(this.NudBorderFrameWidthX);
            this.TPFixtureHelper.Controls.Add(this.NudHoleSpaceY);
            this.TPFixtureHelper.Controls.Add(this.NudHoleSpaceX);
            this.TPFixtureHelper.Controls.Add(this.label49);
            this.TPFixtureHelper.Controls.Add(this.label51);
            this.TPFixtureHelper.Controls.Add(this.label48);
            this.TPFixtureHelper.Name = "TPFixtureHelper";
            // 
            // label121
            // 
            resources.ApplyResources(this.label121, "label121");
            this.label121.ForeColor = System.Drawing.Color.Aqua;
            this.label121.Name = "label121";
            // 
            // label120
            // 
            resources.ApplyResources(this.label120, "label120");
            this.label120.ForeColor = System.Drawing.Color.Aqua;
            this.label120.Name = "label120";
            // 
            // label118
            // 
            resources.ApplyResources(this.label118, "label118");
            this.label118.ForeColor = System.Drawing.Color.Aqua;
            this.label118.Name = "label118";
            // 
            // label117
            // 
            resources.ApplyResources(this.label117, "label117");
            this.label117.ForeColor = System.Drawing.Color.Aqua;
            this.label117.Name = "label117";
            // 
            // label116
            // 
            resources.ApplyResources(this.label116, "label116");
            this.label116.ForeColor = System.Drawing.Color.Aqua;
            this.label116.Name = "label116";
            // 
            // label115
            // 
            resources.ApplyResources(this.label115, "label115");
            this.label115.ForeColor = System.Drawing.Color.Aqua;
            this.label115.Name = "label115";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.ForeColor = System.Drawing.Color.Cyan;
            this.label50.Name = "label50";
            // 
            // NUDDwellTime
            // 
            resources.ApplyResources(this.NUDDwellTime, "NUDDwellTime");
            this.NUDDwellTime.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.NUDDwellTime.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NUDDwellTime.Name = "NUDDwellTime";
            this.NUDDwellTime.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.ForeColor = System.Drawing.Color.Cyan;
            this.label47.Name = "label47";
            // 
            // NudBoardDimZ
            // 
            this.NudBoardDimZ.DecimalPlaces = 3;
            resources.ApplyResources(this.NudBoardDimZ, "NudBoardDimZ");
            this.NudBoardDimZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudBoardDimZ.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudBoardDimZ.Name = "NudBoardDimZ";
            this.NudBoardDimZ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // NudBoardDimY
            // 
            this.NudBoardDimY.DecimalPlaces = 3;
            resources.ApplyResources(this.NudBoardDimY, "NudBoardDimY");
            this.NudBoardDimY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudBoardDimY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudBoardDimY.Name = "NudBoardDimY";
            this.NudBoardDimY.Value = new decimal(new int[] {
            45,
            0,
            0,
            0});
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.ForeColor = System.Drawing.Color.Aqua;
            this.label45.Name = "label45";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.ForeColor = System.Drawing.Color.Aqua;
            this.label46.Name = "label46";
            // 
            // NudBoardDimX
            // 
            this.NudBoardDimX.DecimalPlaces = 3;
            resources.ApplyResources(this.NudBoardDimX, "NudBoardDimX");
            this.NudBoardDimX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudBoardDimX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudBoardDimX.Name = "NudBoardDimX";
            this.NudBoardDimX.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // CBMakeDualRowFixture
            // 
            resources.ApplyResources(this.CBMakeDualRowFixture, "CBMakeDualRowFixture");
            this.CBMakeDualRowFixture.BackColor = System.Drawing.Color.Silver;
            this.CBMakeDualRowFixture.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.CBMakeDualRowFixture.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.CBMakeDualRowFixture.ForeColor = System.Drawing.Color.Black;
            this.CBMakeDualRowFixture.Name = "CBMakeDualRowFixture";
            this.CBMakeDualRowFixture.UseVisualStyleBackColor = false;
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.ForeColor = System.Drawing.Color.Cyan;
            this.label53.Name = "label53";
            // 
            // NudExtrusionWidth
            // 
            this.NudExtrusionWidth.DecimalPlaces = 3;
            resources.ApplyResources(this.NudExtrusionWidth, "NudExtrusionWidth");
            this.NudExtrusionWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.NudExtrusionWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudExtrusionWidth.Name = "NudExtrusionWidth";
            this.NudExtrusionWidth.Value = new decimal(new int[] {
            55,
            0,
            0,
            131072});
            // 
            // button15
            // 
            resources.ApplyResources(this.button15, "button15");
            this.button15.Name = "button15";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button14
            // 
            resources.ApplyResources(this.button14, "button14");
            this.button14.Name = "button14";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // NudBorderFrameWidthY
            // 
            this.NudBorderFrameWidthY.DecimalPlaces = 3;
            resources.ApplyResources(this.NudBorderFrameWidthY, "NudBorderFrameWidthY");
            this.NudBorderFrameWidthY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudBorderFrameWidthY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudBorderFrameWidthY.Name = "NudBorderFrameWidthY";
            this.NudBorderFrameWidthY.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // NudBorderFrameWidthX
            // 
            this.NudBorderFrameWidthX.DecimalPlaces = 3;
            resources.ApplyResources(this.NudBorderFrameWidthX, "NudBorderFrameWidthX");
            this.NudBorderFrameWidthX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudBorderFrameWidthX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudBorderFrameWidthX.Name = "NudBorderFrameWidthX";
            this.NudBorderFrameWidthX.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // NudHoleSpaceY
            // 
            this.NudHoleSpaceY.DecimalPlaces = 3;
            resources.ApplyResources(this.NudHoleSpaceY, "NudHoleSpaceY");
            this.NudHoleSpaceY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudHoleSpaceY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudHoleSpaceY.Name = "NudHoleSpaceY";
            this.NudHoleSpaceY.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // NudHoleSpaceX
            // 
            this.NudHoleSpaceX.DecimalPlaces = 3;
            resources.ApplyResources(this.NudHoleSpaceX, "NudHoleSpaceX");
            this.NudHoleSpaceX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudHoleSpaceX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.NudHoleSpaceX.Name = "NudHoleSpaceX";
            this.NudHoleSpaceX.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.ForeColor = System.Drawing.Color.Cyan;
            this.label49.Name = "label49";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.ForeColor = System.Drawing.Color.Cyan;
            this.label51.Name = "label51";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.ForeColor = System.Drawing.Color.Cyan;
            this.label48.Name = "label48";
            // 
            // TPG54Values
            // 
            resources.ApplyResources(this.TPG54Values, "TPG54Values");
            this.TPG54Values.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.TPG54Values.Controls.Add(this.checkBox2);
            this.TPG54Values.Controls.Add(this.numericUpDown21);
            this.TPG54Values.Controls.Add(this.numericUpDown22);
            this.TPG54Values.Controls.Add(this.numericUpDown23);
            this.TPG54Values.Controls.Add(this.label127);
            this.TPG54Values.Controls.Add(this.label126);
            this.TPG54Values.Controls.Add(this.label125);
            this.TPG54Values.Controls.Add(this.label124);
            this.TPG54Values.Controls.Add(this.label123);
            this.TPG54Values.Controls.Add(this.label122);
            this.TPG54Values.Controls.Add(this.label58);
            this.TPG54Values.Controls.Add(this.checkBox6);
            this.TPG54Values.Controls.Add(this.label52);
            this.TPG54Values.Controls.Add(this.label54);
            this.TPG54Values.Controls.Add(this.numericUpDown17);
            this.TPG54Values.Controls.Add(this.label57);
            this.TPG54Values.Controls.Add(this.labelMouseDeltaY);
            this.TPG54Values.Controls.Add(this.numericUpDown18);
            this.TPG54Values.Controls.Add(this.numericUpDown19);
            this.TPG54Values.Controls.Add(this.checkBox5);
            this.TPG54Values.Controls.Add(this.numericUpDown14);
            this.TPG54Values.Controls.Add(this.labelMouseDeltaX);
            this.TPG54Values.Controls.Add(this.numericUpDown15);
            this.TPG54Values.Controls.Add(this.numericUpDown16);
            this.TPG54Values.Controls.Add(this.checkBox4);
            this.TPG54Values.Controls.Add(this.numericUpDown7);
            this.TPG54Values.Controls.Add(this.numericUpDown11);
            this.TPG54Values.Controls.Add(this.numericUpDown5);
            this.TPG54Values.Controls.Add(this.numericUpDown12);
            this.TPG54Values.Controls.Add(this.numericUpDown6);
            this.TPG54Values.Controls.Add(this.numericUpDown13);
            this.TPG54Values.Controls.Add(this.CBG54Enable);
            this.TPG54Values.Controls.Add(this.checkBox3);
            this.TPG54Values.Controls.Add(this.numericUpDown10);
            this.TPG54Values.Controls.Add(this.numericUpDown8);
            this.TPG54Values.Controls.Add(this.numericUpDown9);
            this.TPG54Values.Name = "TPG54Values";
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.BackColor = System.Drawing.Color.Silver;
            this.checkBox2.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.checkBox2.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.checkBox2.ForeColor = System.Drawing.Color.Black;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseCompatibleTextRendering = true;
            this.checkBox2.UseVisualStyleBackColor = false;
            // 
            // numericUpDown21
            // 
            this.numericUpDown21.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown21.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown21, "numericUpDown21");
            this.numericUpDown21.InterceptArrowKeys = false;
            this.numericUpDown21.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown21.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.numericUpDown21.Name = "numericUpDown21";
            // 
            // numericUpDown22
            // 
            this.numericUpDown22.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown22.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown22, "numericUpDown22");
            this.numericUpDown22.InterceptArrowKeys = false;
            this.numericUpDown22.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown22.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown22.Name = "numericUpDown22";
            // 
            // numericUpDown23
            // 
            this.numericUpDown23.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown23.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown23, "numericUpDown23");
            this.numericUpDown23.InterceptArrowKeys = false;
            this.numericUpDown23.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown23.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown23.Name = "numericUpDown23";
            // 
            // label127
            // 
            resources.ApplyResources(this.label127, "label127");
            this.label127.ForeColor = System.Drawing.Color.Aqua;
            this.label127.Name = "label127";
            // 
            // label126
            // 
            resources.ApplyResources(this.label126, "label126");
            this.label126.ForeColor = System.Drawing.Color.Aqua;
            this.label126.Name = "label126";
            // 
            // label125
            // 
            resources.ApplyResources(this.label125, "label125");
            this.label125.ForeColor = System.Drawing.Color.Aqua;
            this.label125.Name = "label125";
            // 
            // label124
            // 
            resources.ApplyResources(this.label124, "label124");
            this.label124.ForeColor = System.Drawing.Color.Aqua;
            this.label124.Name = "label124";
            // 
            // label123
            // 
            resources.ApplyResources(this.label123, "label123");
            this.label123.ForeColor = System.Drawing.Color.Aqua;
            this.label123.Name = "label123";
            // 
            // label122
            // 
            resources.ApplyResources(this.label122, "label122");
            this.label122.ForeColor = System.Drawing.Color.Aqua;
            this.label122.Name = "label122";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.ForeColor = System.Drawing.Color.Aqua;
            this.label58.Name = "label58";
            // 
            // checkBox6
            // 
            resources.ApplyResources(this.checkBox6, "checkBox6");
            this.checkBox6.BackColor = System.Drawing.Color.Silver;
            this.checkBox6.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.checkBox6.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.checkBox6.ForeColor = System.Drawing.Color.Black;
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.UseCompatibleTextRendering = true;
            this.checkBox6.UseVisualStyleBackColor = false;
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.ForeColor = System.Drawing.Color.Aqua;
            this.label52.Name = "label52";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.ForeColor = System.Drawing.Color.Aqua;
            this.label54.Name = "label54";
            // 
            // numericUpDown17
            // 
            this.numericUpDown17.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown17.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown17, "numericUpDown17");
            this.numericUpDown17.InterceptArrowKeys = false;
            this.numericUpDown17.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown17.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.numericUpDown17.Name = "numericUpDown17";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.ForeColor = System.Drawing.Color.Aqua;
            this.label57.Name = "label57";
            // 
            // labelMouseDeltaY
            // 
            resources.ApplyResources(this.labelMouseDeltaY, "labelMouseDeltaY");
            this.labelMouseDeltaY.ForeColor = System.Drawing.Color.Cyan;
            this.labelMouseDeltaY.Name = "labelMouseDeltaY";
            // 
            // numericUpDown18
            // 
            this.numericUpDown18.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown18.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown18, "numericUpDown18");
            this.numericUpDown18.InterceptArrowKeys = false;
            this.numericUpDown18.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown18.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown18.Name = "numericUpDown18";
            // 
            // numericUpDown19
            // 
            this.numericUpDown19.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown19.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown19, "numericUpDown19");
            this.numericUpDown19.InterceptArrowKeys = false;
            this.numericUpDown19.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown19.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown19.Name = "numericUpDown19";
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.BackColor = System.Drawing.Color.Silver;
            this.checkBox5.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.checkBox5.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.checkBox5.ForeColor = System.Drawing.Color.Black;
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseCompatibleTextRendering = true;
            this.checkBox5.UseVisualStyleBackColor = false;
            // 
            // numericUpDown14
            // 
            this.numericUpDown14.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown14.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown14, "numericUpDown14");
            this.numericUpDown14.InterceptArrowKeys = false;
            this.numericUpDown14.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown14.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.numericUpDown14.Name = "numericUpDown14";
            // 
            // labelMouseDeltaX
            // 
            resources.ApplyResources(this.labelMouseDeltaX, "labelMouseDeltaX");
            this.labelMouseDeltaX.ForeColor = System.Drawing.Color.Cyan;
            this.labelMouseDeltaX.Name = "labelMouseDeltaX";
            // 
            // numericUpDown15
            // 
            this.numericUpDown15.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown15.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown15, "numericUpDown15");
            this.numericUpDown15.InterceptArrowKeys = false;
            this.numericUpDown15.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown15.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown15.Name = "numericUpDown15";
            // 
            // numericUpDown16
            // 
            this.numericUpDown16.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown16.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown16, "numericUpDown16");
            this.numericUpDown16.InterceptArrowKeys = false;
            this.numericUpDown16.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown16.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown16.Name = "numericUpDown16";
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.BackColor = System.Drawing.Color.Silver;
            this.checkBox4.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.checkBox4.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.checkBox4.ForeColor = System.Drawing.Color.Black;
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseCompatibleTextRendering = true;
            this.checkBox4.UseVisualStyleBackColor = false;
            // 
            // numericUpDown7
            // 
            this.numericUpDown7.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown7.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown7, "numericUpDown7");
            this.numericUpDown7.InterceptArrowKeys = false;
            this.numericUpDown7.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown7.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.numericUpDown7.Name = "numericUpDown7";
            // 
            // numericUpDown11
            // 
            this.numericUpDown11.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown11.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown11, "numericUpDown11");
            this.numericUpDown11.InterceptArrowKeys = false;
            this.numericUpDown11.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown11.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.numericUpDown11.Name = "numericUpDown11";
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown5.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown5, "numericUpDown5");
            this.numericUpDown5.InterceptArrowKeys = false;
            this.numericUpDown5.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown5.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown5.Name = "numericUpDown5";
            // 
            // numericUpDown12
            // 
            this.numericUpDown12.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown12.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown12, "numericUpDown12");
            this.numericUpDown12.InterceptArrowKeys = false;
            this.numericUpDown12.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown12.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown12.Name = "numericUpDown12";
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown6.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown6, "numericUpDown6");
            this.numericUpDown6.InterceptArrowKeys = false;
            this.numericUpDown6.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown6.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown6.Name = "numericUpDown6";
            // 
            // numericUpDown13
            // 
            this.numericUpDown13.BackColor = System.Drawing.Color.Gray;
            this.numericUpDown13.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDown13, "numericUpDown13");
            this.numericUpDown13.InterceptArrowKeys = false;
            this.numericUpDown13.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown13.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.numericUpDown13.Name = "numericUpDown13";
            // 
            // CBG54Enable
            // 
            resources.ApplyResources(this.CBG54Enable, "CBG54Enable");
        }
        #endregion
    }
}
