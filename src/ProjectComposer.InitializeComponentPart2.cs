
/*
 * Builds the composer's action tree, its context menus and parameter tabs, loading layout and text
 * from resources.
 */
namespace Repetrel
{
    public partial class ProjectComposer
    {
        /// <summary>
        /// Suspends layout first so property changes don't trigger repeated relayouts.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.Windows.Forms.ImageList ActionTreeViewImageList;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectComposer));
            ActionTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerComposeer)).BeginInit();
            this.splitContainerComposeer.Panel1.SuspendLayout();
            this.splitContainerComposeer.Panel2.SuspendLayout();
            this.splitContainerComposeer.SuspendLayout();
            this.contextMenuStripTreeView.SuspendLayout();
            this.tabControlActionObjectProperties.SuspendLayout();
            this.tabPageOffsets.SuspendLayout();
            this.TPSlicerConfiguration.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.TPParam.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudHeadIndex)).BeginInit();
            this.contextMenuStrip3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPulsesPerRevolutionOn4thAxis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudToolOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZUpClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPercentOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZQStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudDiameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudFeedRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZDown)).BeginInit();
            this.TPObjectProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProperties)).BeginInit();
            this.splitContainerProperties.Panel1.SuspendLayout();
            this.splitContainerProperties.Panel2.SuspendLayout();
            this.splitContainerProperties.SuspendLayout();
            this.contextMenuStripSubTreeview.SuspendLayout();
            this.TPDrillPoints.SuspendLayout();
            this.TPScaffold.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRepeatNumberX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRepeatNumberY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDYRepeatOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDXRepeatOffset)).BeginInit();
            this.TPGradientParamters.SuspendLayout();
            this.TPZebraPrintPrams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraDeltaTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraStartTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraCycleRepeatTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead5LayersPerCycl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead4LayersPerCycl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead3LayersPerCycl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead2LayersPerCycl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead1LayersPerCycl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraZEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraZStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraAutoLeadINStartY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraAutoLeadINStartX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraCycleLayerZ)).BeginInit();
            this.TPFixtureHelper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDwellTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudExtrusionWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBorderFrameWidthY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBorderFrameWidthX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudHoleSpaceY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudHoleSpaceX)).BeginInit();
            this.TPG54Values.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).BeginInit();
            this.TPPolarPrint.SuspendLayout();
            this.TPOverRideGCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPWMFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDTargetWidthInPixels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDTargetHeightInPixels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDotPitchX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDotPitchY)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.CMSTreeviewObjectActions.SuspendLayout();
            this.CMCutterDiameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDPmm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPrimeTestDeltaTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPrimeStartingTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGamma)).BeginInit();
            this.geTabcontrol1.SuspendLayout();
            this.TPFindReplace.SuspendLayout();
            this.TPCustomView.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TPTextHelper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackbarPathStartPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDOffsetSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLines)).BeginInit();
            this.TPG0G1Settings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDStartLayerforSettingG1Speed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudUniformPrintSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDFeedRateHigh)).BeginInit();
            this.TPGcodeSimulator.SuspendLayout();
            this.tabControlNcHelper.SuspendLayout();
            this.tabNCHelperNormal.SuspendLayout();
            this.tabNCHelperArcSpiral.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.TPHelperCode.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDFlowRateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRaftToolNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDY2Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDX2Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDeltaFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDX1Center)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDZStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMNumberOfZSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMStartAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRaftGridSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDSweepAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMZRapidClearance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDY1Center)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamNextHead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamHead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamClearance)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZFinal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZIncrement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketDeltaY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketDeltaX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketCenterY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketCenterX)).BeginInit();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.TPBitmap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRasterFeedRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPreFireTime)).BeginInit();
            this.SuspendLayout();

            //
            // ActionTreeViewImageList
            //
            ActionTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ActionTreeViewImageList.ImageStream")));
            ActionTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            ActionTreeViewImageList.Images.SetKeyName(0, "file-cnc.png");
            ActionTreeViewImageList.Images.SetKeyName(1, "file-cnc-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(2, "file-drill.png");
            ActionTreeViewImageList.Images.SetKeyName(3, "file-drill-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(4, "file-dxf.png");
            ActionTreeViewImageList.Images.SetKeyName(5, "file-dxf-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(6, "file-gbr.png");
            ActionTreeViewImageList.Images.SetKeyName(7, "file-gbr-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(8, "file-gcode.png");
            ActionTreeViewImageList.Images.SetKeyName(9, "file-gcode-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(10, "file-group.png");
            ActionTreeViewImageList.Images.SetKeyName(11, "file-group-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(12, "file-hpgl.png");
            ActionTreeViewImageList.Images.SetKeyName(13, "file-hpgl-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(14, "file-hybmp.png");
            ActionTreeViewImageList.Images.SetKeyName(15, "file-hybmp-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(16, "file-obj.png");
            ActionTreeViewImageList.Images.SetKeyName(17, "file-obj-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(18, "file-pcd.png");
            ActionTreeViewImageList.Images.SetKeyName(19, "file-pcd-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(20, "file-pdf.png");
            ActionTreeViewImageList.Images.SetKeyName(21, "file-pdf-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(22, "file-project.png");
            ActionTreeViewImageList.Images.SetKeyName(23, "file-project-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(24, "file-stl.png");
            ActionTreeViewImageList.Images.SetKeyName(25, "file-stl-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(26, "file-svg.png");
            ActionTreeViewImageList.Images.SetKeyName(27, "file-svg-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(28, "file-txt.png");
            ActionTreeViewImageList.Images.SetKeyName(29, "file-txt-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(30, "file-csv.png");
            ActionTreeViewImageList.Images.SetKeyName(31, "file-csv-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(32, "file-pcb.png");
            ActionTreeViewImageList.Images.SetKeyName(33, "file-pcb-highlight.png");
            ActionTreeViewImageList.Images.SetKeyName(34, "file-step.png");
            ActionTreeViewImageList.Images.SetKeyName(35, "file-step-highlight.png");
            // 
            // splitContainerComposeer
            // 
            this.splitContainerComposeer.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.splitContainerComposeer, "splitContainerComposeer");
            this.splitContainerComposeer.Name = "splitContainerComposeer";
            // 
            // splitContainerComposeer.Panel1
            // 
            this.splitContainerComposeer.Panel1.Controls.Add(this.progressBarOpen);
            this.splitContainerComposeer.Panel1.Controls.Add(this.treeViewActionObjects);
            // 
            // splitContainerComposeer.Panel2
            // 
            this.splitContainerComposeer.Panel2.Controls.Add(this.tabControlActionObjectProperties);
            this.splitContainerComposeer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerComposeer_SplitterMoved);
            // 
            // progressBarOpen
            // 
            resources.ApplyResources(this.progressBarOpen, "progressBarOpen");
            this.progressBarOpen.Name = "progressBarOpen";
            // 
            // treeViewActionObjects
            // 
            this.treeViewActionObjects.AllowDrop = true;
            resources.ApplyResources(this.treeViewActionObjects, "treeViewActionObjects");
            this.treeViewActionObjects.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.treeViewActionObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewActionObjects.ContextMenuStrip = this.contextMenuStripTreeView;
            this.treeViewActionObjects.ForeColor = System.Drawing.Color.White;
            this.treeViewActionObjects.ImageList = ActionTreeViewImageList;
            this.treeViewActionObjects.ItemHeight = 60;
            this.treeViewActionObjects.LineColor = System.Drawing.Color.DarkGray;
            this.treeViewActionObjects.Name = "treeViewActionObjects";
            this.treeViewActionObjects.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("treeViewActionObjects.SelectedNodes")));
            this.treeViewActionObjects.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewActionObjects_ItemDrag);
            this.treeViewActionObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewActionObjects_AfterSelect);
            this.treeViewActionObjects.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewActionObjects_NodeMouseClick);
            this.treeViewActionObjects.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewActionObjects_NodeMouseDoubleClick);
            this.treeViewActionObjects.Click += new System.EventHandler(this.treeViewActionObject_Click);
            this.treeViewActionObjects.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewActionObjects_DragDrop);
            this.treeViewActionObjects.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewActionObjects_DragEnter);
            this.treeViewActionObjects.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewActionObjects_DragOver);
            this.treeViewActionObjects.DragLeave += new System.EventHandler(this.treeViewActionObjects_DragLeave);
            this.treeViewActionObjects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewActionObjects_KeyDown);
            this.treeViewActionObjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewActionObjects_MouseDown);
            this.treeViewActionObjects.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewActionObjects_MouseUp);
            // 
            // contextMenuStripTreeView
            // 
            resources.ApplyResources(this.contextMenuStripTreeView, "contextMenuStripTreeView");
            this.contextMenuStripTreeView.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem1,
            this.deleteAllToolStripMenuItem2,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.duplicateToolStripMenuItem1,
            this.toolStripMenuItem48,
            this.addToFavoritesToolStripMenuItem,
            this.showDXFDialogToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.selectAllTloolStripMenuItem,
            this.unselctAllToolStripMenuItem,
            this.toolStripMenuItemArrangement,
            this.toolStripSeparator2,
            this.ghostPartTSMI,
            this.flipHorizontalToolStripMenuItem,
            this.flipVerticalToolStripMenuItem,
            this.surpressToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.exportSTLToolStripMenuItem,
            this.runToolStripMenuItem,
            this.propertyToolStripMenuItem});
            this.contextMenuStripTreeView.Name = "contextMenuStripTreeView";
            // 
            // deleteToolStripMenuItem1
            // 
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // deleteAllToolStripMenuItem2
            // 
            resources.ApplyResources(this.deleteAllToolStripMenuItem2, "deleteAllToolStripMenuItem2");
            this.deleteAllToolStripMenuItem2.Name = "deleteAllToolStripMenuItem2";
            this.deleteAllToolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItemAllDelete_Click);
            // 
            // copyToolStripMenuItem1
            // 
            resources.ApplyResources(this.copyToolStripMenuItem1, "copyToolStripMenuItem1");
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click_1);
            // 
            // pasteToolStripMenuItem1
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem1, "pasteToolStripMenuItem1");
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click_1);
            // 
            // duplicateToolStripMenuItem1
            // 
            this.duplicateToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem52,
            this.toolStripMenuItem53,
            this.toolStripMenuItem54,
            this.toolStripMenuItem55});
            resources.ApplyResources(this.duplicateToolStripMenuItem1, "duplicateToolStripMenuItem1");
            this.duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
            // 
            // toolStripMenuItem52
            // 
            this.toolStripMenuItem52.Name = "toolStripMenuItem52";
            resources.ApplyResources(this.toolStripMenuItem52, "toolStripMenuItem52");
            this.toolStripMenuItem52.Click += new System.EventHandler(this.openDuplicate);
            // 
            // toolStripMenuItem53
            // 
            this.toolStripMenuItem53.Name = "toolStripMenuItem53";
            resources.ApplyResources(this.toolStripMenuItem53, "toolStripMenuItem53");
            this.toolStripMenuItem53.Click += new System.EventHandler(this.openDuplicate);
            // 
            // toolStripMenuItem54
            // 
            this.toolStripMenuItem54.Name = "toolStripMenuItem54";
            resources.ApplyResources(this.toolStripMenuItem54, "toolStripMenuItem54");
            this.toolStripMenuItem54.Click += new System.EventHandler(this.openDuplicate);
            // 
            // toolStripMenuItem55
            // 
            this.toolStripMenuItem55.Name = "toolStripMenuItem55";
            resources.ApplyResources(this.toolStripMenuItem55, "toolStripMenuItem55");
            this.toolStripMenuItem55.Click += new System.EventHandler(this.openDuplicate);
            // 
            // toolStripMenuItem48
            // 
            this.toolStripMenuItem48.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCenter,
            this.toolStripMenuItemCorner,
            this.toolStripMenuItemResetOffset});
            this.toolStripMenuItem48.Name = "toolStripMenuItem48";
            resources.ApplyResources(this.toolStripMenuItem48, "toolStripMenuItem48");
            // 
            // toolStripMenuItemCenter
            // 
            this.toolStripMenuItemCenter.Name = "toolStripMenuItemCenter";
            resources.ApplyResources(this.toolStripMenuItemCenter, "toolStripMenuItemCenter");
            this.toolStripMenuItemCenter.Click += new System.EventHandler(this.toolStripMenuItemCenter_Click);
            // 
            // toolStripMenuItemCorner
            // 
            this.toolStripMenuItemCorner.Name = "toolStripMenuItemCorner";
            resources.ApplyResources(this.toolStripMenuItemCorner, "toolStripMenuItemCorner");
            this.toolStripMenuItemCorner.Click += new System.EventHandler(this.toolStripMenuItemCorner_Click);
            // 
            // toolStripMenuItemResetOffset
            // 
            this.toolStripMenuItemResetOffset.Name = "toolStripMenuItemResetOffset";
            resources.ApplyResources(this.toolStripMenuItemResetOffset, "toolStripMenuItemResetOffset");
            this.toolStripMenuItemResetOffset.Click += new System.EventHandler(this.toolStripMenuItemResetOffset_Click);
            // 
            // addToFavoritesToolStripMenuItem
            // 
            this.addToFavoritesToolStripMenuItem.Name = "addToFavoritesToolStripMenuItem";
            resources.ApplyResources(this.addToFavoritesToolStripMenuItem, "addToFavoritesToolStripMenuItem");
            this.addToFavoritesToolStripMenuItem.Click += new System.EventHandler(this.addToFavoritesToolStripMenuItem_Click);
            // 
            // showDXFDialogToolStripMenuItem
            // 
            this.showDXFDialogToolStripMenuItem.Name = "showDXFDialogToolStripMenuItem";
            resources.ApplyResources(this.showDXFDialogToolStripMenuItem, "showDXFDialogToolStripMenuItem");
            this.showDXFDialogToolStripMenuItem.Click += new System.EventHandler(this.showDXFDialogToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripSeparator5,
            this.toolStripMenuItem23,
            this.toolStripMenuItem40,
            this.toolStripMenuItem41,
            this.toolStripSeparator6,
            this.toolStripMenuItem42,
            this.toolStripMenuItem43,
            this.toolStripMenuItem44,
            this.toolStripMenuItem45,
            this.convertToPolarGCodeToolStripMenuItem});
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.sliceWithSlic3rToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.openSlic3rMultiPrintEditorToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.TSMISliceSelectedStls_Click);
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.slicePrintToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripMenuItem23
            // 
            resources.ApplyResources(this.toolStripMenuItem23, "toolStripMenuItem23");
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Click += new System.EventHandler(this.convertDxfAndTestToGcodeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem40
            // 
            this.toolStripMenuItem40.Name = "toolStripMenuItem40";
            resources.ApplyResources(this.toolStripMenuItem40, "toolStripMenuItem40");
            this.toolStripMenuItem40.Click += new System.EventHandler(this.toolStripMenuItemCreateRasterGcodeForSelectedObject_Click);
            // 
            // toolStripMenuItem41
            // 
            this.toolStripMenuItem41.Name = "toolStripMenuItem41";
            resources.ApplyResources(this.toolStripMenuItem41, "toolStripMenuItem41");
            this.toolStripMenuItem41.Click += new System.EventHandler(this.createGcodeFromSelectedObjectForJobToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripMenuItem42
            // 
            resources.ApplyResources(this.toolStripMenuItem42, "toolStripMenuItem42");
            this.toolStripMenuItem42.Name = "toolStripMenuItem42";
            this.toolStripMenuItem42.Click += new System.EventHandler(this.pRINTSELECTIONToolStripMenuItem_Click);
            // 
            // toolStripMenuItem43
            // 
            resources.ApplyResources(this.toolStripMenuItem43, "toolStripMenuItem43");
            this.toolStripMenuItem43.Name = "toolStripMenuItem43";
            this.toolStripMenuItem43.Click += new System.EventHandler(this.printFromCursorToolStripMenuItem_Click);
            // 
            // toolStripMenuItem44
            // 
            resources.ApplyResources(this.toolStripMenuItem44, "toolStripMenuItem44");
            this.toolStripMenuItem44.Name = "toolStripMenuItem44";
            this.toolStripMenuItem44.Click += new System.EventHandler(this.PrintJobToolStripMenuItem_Click);
            // 
            // toolStripMenuItem45
            // 
            this.toolStripMenuItem45.Name = "toolStripMenuItem45";
            resources.ApplyResources(this.toolStripMenuItem45, "toolStripMenuItem45");
            this.toolStripMenuItem45.Click += new System.EventHandler(this.waterLinePrintToolStripMenuItem_Click);
            // 
            // convertToPolarGCodeToolStripMenuItem
            // 
            this.convertToPolarGCodeToolStripMenuItem.Name = "convertToPolarGCodeToolStripMenuItem";
            resources.ApplyResources(this.convertToPolarGCodeToolStripMenuItem, "convertToPolarGCodeToolStripMenuItem");
            this.convertToPolarGCodeToolStripMenuItem.Click += new System.EventHandler(this.convertToPolarGCodeToolStripMenuItem_Click);
            // 
            // selectAllTloolStripMenuItem
            // 
            this.selectAllTloolStripMenuItem.Name = "selectAllTloolStripMenuItem";
            resources.ApplyResources(this.selectAllTloolStripMenuItem, "selectAllTloolStripMenuItem");
            this.selectAllTloolStripMenuItem.Click += new System.EventHandler(this.selectAllTloolStripMenuItem_Click);
            // 
            // unselctAllToolStripMenuItem
            // 
            this.unselctAllToolStripMenuItem.Name = "unselctAllToolStripMenuItem";
            resources.ApplyResources(this.unselctAllToolStripMenuItem, "unselctAllToolStripMenuItem");
            this.unselctAllToolStripMenuItem.Click += new System.EventHandler(this.unselctAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItemArrangement
            // 
            this.toolStripMenuItemArrangement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUpMove,
            this.toolStripMenuItemDownMove,
            this.toolStripMenuItemGroup,
            this.upGroupToolStripMenuItem});
            resources.ApplyResources(this.toolStripMenuItemArrangement, "toolStripMenuItemArrangement");
            this.toolStripMenuItemArrangement.Name = "toolStripMenuItemArrangement";
            this.toolStripMenuItemArrangement.Click += new System.EventHandler(this.toolStripMenuItemArrangement_Click);
            // 
            // toolStripMenuItemUpMove
            // 
            resources.ApplyResources(this.toolStripMenuItemUpMove, "toolStripMenuItemUpMove");
            this.toolStripMenuItemUpMove.Name = "toolStripMenuItemUpMove";
            this.toolStripMenuItemUpMove.Click += new System.EventHandler(this.toolStripMenuItemUpMove_Click);
            // 
            // toolStripMenuItemDownMove
            // 
            resources.ApplyResources(this.toolStripMenuItemDownMove, "toolStripMenuItemDownMove");
            this.toolStripMenuItemDownMove.Name = "toolStripMenuItemDownMove";
            this.toolStripMenuItemDownMove.Click += new System.EventHandler(this.toolStripMenuItemDownMove_Click);
            // 
            // toolStripMenuItemGroup
            // 
            resources.ApplyResources(this.toolStripMenuItemGroup, "toolStripMenuItemGroup");
            this.toolStripMenuItemGroup.Name = "toolStripMenuItemGroup";
            this.toolStripMenuItemGroup.Click += new System.EventHandler(this.toolStripMenuItemGroup_Click);
            // 
            // upGroupToolStripMenuItem
            // 
            resources.ApplyResources(this.upGroupToolStripMenuItem, "upGroupToolStripMenuItem");
            this.upGroupToolStripMenuItem.Name = "upGroupToolStripMenuItem";
            this.upGroupToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemUnGroup_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // ghostPartTSMI
            // 
            resources.ApplyResources(this.ghostPartTSMI, "ghostPartTSMI");
            this.ghostPartTSMI.Name = "ghostPartTSMI";
            this.ghostPartTSMI.Click += new System.EventHandler(this.ghostPartToolStripMenuItem_Click);
            // 
            // flipHorizontalToolStripMenuItem
            // 
            resources.ApplyResources(this.flipHorizontalToolStripMenuItem, "flipHorizontalToolStripMenuItem");
            this.flipHorizontalToolStripMenuItem.Name = "flipHorizontalToolStripMenuItem";
            this.flipHorizontalToolStripMenuItem.Click += new System.EventHandler(this.flipHorizontalToolStripMenuItem_Click);
            // 
            // flipVerticalToolStripMenuItem
            // 
            this.flipVerticalToolStripMenuItem.Name = "flipVerticalToolStripMenuItem";
            resources.ApplyResources(this.flipVerticalToolStripMenuItem, "flipVerticalToolStripMenuItem");
            this.flipVerticalToolStripMenuItem.Click += new System.EventHandler(this.flipVerticalToolStripMenuItem_Click);
            // 
            // surpressToolStripMenuItem
            // 
            resources.ApplyResources(this.surpressToolStripMenuItem, "surpressToolStripMenuItem");
            this.surpressToolStripMenuItem.Name = "surpressToolStripMenuItem";
            this.surpressToolStripMenuItem.Click += new System.EventHandler(this.surpressToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // exportSTLToolStripMenuItem
            // 
            this.exportSTLToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem51,
            this.toolStripMenuItem57});
            resources.ApplyResources(this.exportSTLToolStripMenuItem, "exportSTLToolStripMenuItem");
            this.exportSTLToolStripMenuItem.Name = "exportSTLToolStripMenuItem";
            this.exportSTLToolStripMenuItem.Click += new System.EventHandler(this.exportSTLToolStripMenuItem_Click);
            // 
            // toolStripMenuItem51
            // 
            this.toolStripMenuItem51.Name = "toolStripMenuItem51";
            resources.ApplyResources(this.toolStripMenuItem51, "toolStripMenuItem51");
            this.toolStripMenuItem51.Click += new System.EventHandler(this.toolStripMenuItem51_Click);
            // 
            // toolStripMenuItem57
            // 
            this.toolStripMenuItem57.Name = "toolStripMenuItem57";
            resources.ApplyResources(this.toolStripMenuItem57, "toolStripMenuItem57");
            this.toolStripMenuItem57.Click += new System.EventHandler(this.toolStripMenuItemExportDrillGcode_Click);
            // 
            // runToolStripMenuItem
            // 
            resources.ApplyResources(this.runToolStripMenuItem, "runToolStripMenuItem");
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            resources.ApplyResources(this.propertyToolStripMenuItem, "propertyToolStripMenuItem");
            this.propertyToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // tabControlActionObjectProperties
            // 
            this.tabControlActionObjectProperties.Controls.Add(this.tabPageOffsets);
            this.tabControlActionObjectProperties.Controls.Add(this.TPSlicerConfiguration);
            this.tabControlActionObjectProperties.Controls.Add(this.TPGcode);
            this.tabControlActionObjectProperties.Controls.Add(this.TPParam);
            this.tabControlActionObjectProperties.Controls.Add(this.TPObjectProperty);
            this.tabControlActionObjectProperties.Controls.Add(this.TPDrillPoints);
            this.tabControlActionObjectProperties.Controls.Add(this.TPRawText);
            this.tabControlActionObjectProperties.Controls.Add(this.TPScaffold);
            this.tabControlActionObjectProperties.Controls.Add(this.TPZebraPrintPrams);
            this.tabControlActionObjectProperties.Controls.Add(this.TPZebraCode);
            this.tabControlActionObjectProperties.Controls.Add(this.TPFixtureHelper);
            this.tabControlActionObjectProperties.Controls.Add(this.TPG54Values);
            this.tabControlActionObjectProperties.Controls.Add(this.TPPolarPrint);
            this.tabControlActionObjectProperties.Controls.Add(this.TPOverRideGCode);
            resources.ApplyResources(this.tabControlActionObjectProperties, "tabControlActionObjectProperties");
            this.tabControlActionObjectProperties.Name = "tabControlActionObjectProperties";
            this.tabControlActionObjectProperties.SelectedIndex = 0;
            this.tabControlActionObjectProperties.SelectedIndexChanged += new System.EventHandler(this.tabControlActionObjectProperties_SelectedIndexChanged);
            // 
            // tabPageOffsets
            // 
            resources.ApplyResources(this.tabPageOffsets, "tabPageOffsets");
            this.tabPageOffsets.BackColor = System.Drawing.Color.Black;
            this.tabPageOffsets.Controls.Add(this.panelOffset);
            this.tabPageOffsets.Name = "tabPageOffsets";
            // 
            // panelOffset
            // 
            this.panelOffset.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            resources.ApplyResources(this.panelOffset, "panelOffset");
            this.panelOffset.Name = "panelOffset";
            this.panelOffset.XOFFSET = 100F;
            this.panelOffset.XROTATE = 0F;
            this.panelOffset.XSCALE = 1F;
            this.panelOffset.YOFFSET = 100F;
            this.panelOffset.YROTATE = 0F;
            this.panelOffset.YSCALE = 1F;
            this.panelOffset.ZOFFSET = 0F;
            this.panelOffset.ZROTATE = 0F;
            this.panelOffset.ZSCALE = 1F;
            this.panelOffset.Load += new System.EventHandler(this.panelOffset_Load);
            // 
            // TPSlicerConfiguration
            // 
            resources.ApplyResources(this.TPSlicerConfiguration, "TPSlicerConfiguration");
            this.TPSlicerConfiguration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.TPSlicerConfiguration.Controls.Add(this.tabControl3);
            this.TPSlicerConfiguration.ForeColor = System.Drawing.Color.Cyan;
            this.TPSlicerConfiguration.Name = "TPSlicerConfiguration";
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage9);
            this.tabControl3.Controls.Add(this.tabPage12);
            resources.ApplyResources(this.tabControl3, "tabControl3");
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.panelPrusaSlicerConfig);
            resources.ApplyResources(this.tabPage9, "tabPage9");
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // panelPrusaSlicerConfig
            // 
            this.panelPrusaSlicerConfig.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panelPrusaSlicerConfig, "panelPrusaSlicerConfig");
            this.panelPrusaSlicerConfig.Name = "panelPrusaSlicerConfig";
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.panelSLASlicerConfig);
            resources.ApplyResources(this.tabPage12, "tabPage12");
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // panelSLASlicerConfig
            // 
            this.panelSLASlicerConfig.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panelSLASlicerConfig, "panelSLASlicerConfig");
            this.panelSLASlicerConfig.Name = "panelSLASlicerConfig";
            // 
            // TPGcode
            // 
            this.TPGcode.BackColor = System.Drawing.Color.Black;
            this.TPGcode.ForeColor = System.Drawing.Color.Cyan;
            resources.ApplyResources(this.TPGcode, "TPGcode");
            this.TPGcode.Name = "TPGcode";
            // 
            // TPParam
            // 
            resources.ApplyResources(this.TPParam, "TPParam");
            this.TPParam.BackColor = System.Drawing.Color.Black;
            this.TPParam.Controls.Add(this.panel2);
            this.TPParam.Controls.Add(this.panel1);
            this.TPParam.Name = "TPParam";
            this.TPParam.Click += new System.EventHandler(this.tabPage5_Click);
            this.TPParam.Resize += new System.EventHandler(this.tabPage5_Resize);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDeletePostReceipe);
            this.panel2.Controls.Add(this.btnDeletePrevReceipe);
            this.panel2.Controls.Add(this.cmbHeadType);
            this.panel2.Controls.Add(this.lblPost);
            this.panel2.Controls.Add(this.lblPre);
            this.panel2.Controls.Add(this.NudHeadIndex);
            this.panel2.Controls.Add(this.PostRecipeForGcodeeGeneration);
            this.panel2.Controls.Add(this.PreRecipeForGcodeeGeneration);
            this.panel2.Controls.Add(this.lblHeadNum);
            this.panel2.Controls.Add(this.lblHeadType);
            this.panel2.Controls.Add(this.cmbHeadIndexPosition);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnDeletePostReceipe
            // 
            resources.ApplyResources(this.btnDeletePostReceipe, "btnDeletePostReceipe");
            this.btnDeletePostReceipe.Image = global::Repetrel.Properties.Resources.delete_16x16;
            this.btnDeletePostReceipe.Name = "btnDeletePostReceipe";
            this.btnDeletePostReceipe.UseVisualStyleBackColor = true;
            this.btnDeletePostReceipe.Click += new System.EventHandler(this.btnDeletePostReceipe_Click);
            // 
            // btnDeletePrevReceipe
            // 
            resources.ApplyResources(this.btnDeletePrevReceipe, "btnDeletePrevReceipe");
            this.btnDeletePrevReceipe.Image = global::Repetrel.Properties.Resources.delete_16x16;
            this.btnDeletePrevReceipe.Name = "btnDeletePrevReceipe";
            this.btnDeletePrevReceipe.UseVisualStyleBackColor = true;
            this.btnDeletePrevReceipe.Click += new System.EventHandler(this.btnDeletePrevReceipe_Click);
            // 
            // cmbHeadType
            // 
            resources.ApplyResources(this.cmbHeadType, "cmbHeadType");
            this.cmbHeadType.Items.AddRange(new object[] {
            resources.GetString("cmbHeadType.Items"),
            resources.GetString("cmbHeadType.Items1"),
            resources.GetString("cmbHeadType.Items2"),
            resources.GetString("cmbHeadType.Items3"),
            resources.GetString("cmbHeadType.Items4"),
            resources.GetString("cmbHeadType.Items5"),
            resources.GetString("cmbHeadType.Items6"),
            resources.GetString("cmbHeadType.Items7"),
            resources.GetString("cmbHeadType.Items8"),
            resources.GetString("cmbHeadType.Items9"),
            resources.GetString("cmbHeadType.Items10"),
            resources.GetString("cmbHeadType.Items11"),
            resources.GetString("cmbHeadType.Items12"),
            resources.GetString("cmbHeadType.Items13"),
            resources.GetString("cmbHeadType.Items14"),
            resources.GetString("cmbHeadType.Items15"),
            resources.GetString("cmbHeadType.Items16"),
            resources.GetString("cmbHeadType.Items17"),
            resources.GetString("cmbHeadType.Items18"),
            resources.GetString("cmbHeadType.Items19"),
            resources.GetString("cmbHeadType.Items20"),
            resources.GetString("cmbHeadType.Items21"),
            resources.GetString("cmbHeadType.Items22"),
            resources.GetString("cmbHeadType.Items23"),
            resources.GetString("cmbHeadType.Items24"),
            resources.GetString("cmbHeadType.Items25"),
            resources.GetString("cmbHeadType.Items26"),
            resources.GetString("cmbHeadType.Items27"),
            resources.GetString("cmbHeadType.Items28"),
            resources.GetString("cmbHeadType.Items29"),
            resources.GetString("cmbHeadType.Items30"),
            resources.GetString("cmbHeadType.Items31"),
            resources.GetString("cmbHeadType.Items32"),
            resources.GetString("cmbHeadType.Items33"),
            resources.GetString("cmbHeadType.Items34"),
            resources.GetString("cmbHeadType.Items35"),
            resources.GetString("cmbHeadType.Items36"),
            resources.GetString("cmbHeadType.Items37"),
            resources.GetString("cmbHeadType.Items38")});
            this.cmbHeadType.Name = "cmbHeadType";
            this.toolTip1.SetToolTip(this.cmbHeadType, resources.GetString("cmbHeadType.ToolTip"));
            this.cmbHeadType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxHeadType_SelectedIndexChanged);
            // 
            // lblPost
            // 
            this.lblPost.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPost, "lblPost");
            this.lblPost.ForeColor = System.Drawing.Color.Aqua;
            this.lblPost.Name = "lblPost";
            this.lblPost.UseCompatibleTextRendering = true;
            // 
            // lblPre
            // 
            this.lblPre.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPre, "lblPre");
            this.lblPre.ForeColor = System.Drawing.Color.Aqua;
            this.lblPre.Name = "lblPre";
            this.lblPre.UseCompatibleTextRendering = true;
            this.lblPre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPre_MouseDown);
            // 
            // NudHeadIndex
            // 
            resources.ApplyResources(this.NudHeadIndex, "NudHeadIndex");
            this.NudHeadIndex.ForeColor = System.Drawing.Color.Black;
            this.NudHeadIndex.Maximum = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.NudHeadIndex.Name = "NudHeadIndex";
            this.NudHeadIndex.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.NudHeadIndex.ValueChanged += new System.EventHandler(this.NudHeadIndex_ValueChanged);
            // 
            // PostRecipeForGcodeeGeneration
            // 
            resources.ApplyResources(this.PostRecipeForGcodeeGeneration, "PostRecipeForGcodeeGeneration");
            this.PostRecipeForGcodeeGeneration.ContextMenuStrip = this.contextMenuStrip3;
            this.PostRecipeForGcodeeGeneration.Name = "PostRecipeForGcodeeGeneration";
            this.PostRecipeForGcodeeGeneration.ReadOnly = true;
            this.toolTip1.SetToolTip(this.PostRecipeForGcodeeGeneration, resources.GetString("PostRecipeForGcodeeGeneration.ToolTip"));
            this.PostRecipeForGcodeeGeneration.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTailerRecipeName_MouseDoubleClick);
            // 
            // contextMenuStrip3
            // 
            resources.ApplyResources(this.contextMenuStrip3, "contextMenuStrip3");
            this.contextMenuStrip3.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFolderLocationToolStripMenuItem,
            this.openFileInNotepadToolStripMenuItem,
            this.RecipeSaveToUSBToolStripMenuItem,
            this.zipAndShipAllRecipesToolStripMenuItem});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            // 
            // openFolderLocationToolStripMenuItem
            // 
            this.openFolderLocationToolStripMenuItem.Name = "openFolderLocationToolStripMenuItem";
            resources.ApplyResources(this.openFolderLocationToolStripMenuItem, "openFolderLocationToolStripMenuItem");
            this.openFolderLocationToolStripMenuItem.Click += new System.EventHandler(this.RecipeOpenFolderLocationToolStripMenuItem_Click);
            // 
            // openFileInNotepadToolStripMenuItem
            // 
            this.openFileInNotepadToolStripMenuItem.Name = "openFileInNotepadToolStripMenuItem";
            resources.ApplyResources(this.openFileInNotepadToolStripMenuItem, "openFileInNotepadToolStripMenuItem");
            this.openFileInNotepadToolStripMenuItem.Click += new System.EventHandler(this.RecipeOpenFileInNotepadToolStripMenuItem_Click);
            // 
            // RecipeSaveToUSBToolStripMenuItem
            // 
            this.RecipeSaveToUSBToolStripMenuItem.Name = "RecipeSaveToUSBToolStripMenuItem";
            resources.ApplyResources(this.RecipeSaveToUSBToolStripMenuItem, "RecipeSaveToUSBToolStripMenuItem");
            this.RecipeSaveToUSBToolStripMenuItem.Click += new System.EventHandler(this.RecipeSaveToUSBToolStripMenuItem_Click);
            // 
            // zipAndShipAllRecipesToolStripMenuItem
            // 
            this.zipAndShipAllRecipesToolStripMenuItem.Name = "zipAndShipAllRecipesToolStripMenuItem";
            resources.ApplyResources(this.zipAndShipAllRecipesToolStripMenuItem, "zipAndShipAllRecipesToolStripMenuItem");
            this.zipAndShipAllRecipesToolStripMenuItem.Click += new System.EventHandler(this.RecipeZipAndShipAllRecipesToolStripMenuItem_Click);
            // 
            // PreRecipeForGcodeeGeneration
            // 
            resources.ApplyResources(this.PreRecipeForGcodeeGeneration, "PreRecipeForGcodeeGeneration");
            this.PreRecipeForGcodeeGeneration.ContextMenuStrip = this.contextMenuStrip3;
            this.PreRecipeForGcodeeGeneration.Name = "PreRecipeForGcodeeGeneration";
            this.PreRecipeForGcodeeGeneration.ReadOnly = true;
            this.toolTip1.SetToolTip(this.PreRecipeForGcodeeGeneration, resources.GetString("PreRecipeForGcodeeGeneration.ToolTip"));
            this.PreRecipeForGcodeeGeneration.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBoxRecipeName_MouseDoubleClick);
            this.PreRecipeForGcodeeGeneration.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxRecipeName_MouseDown);
            // 
            // lblHeadNum
            // 
            this.lblHeadNum.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblHeadNum, "lblHeadNum");
            this.lblHeadNum.ForeColor = System.Drawing.Color.Aqua;
            this.lblHeadNum.Name = "lblHeadNum";
            // 
            // lblHeadType
            // 
            resources.ApplyResources(this.lblHeadType, "lblHeadType");
            this.lblHeadType.BackColor = System.Drawing.Color.Transparent;
            this.lblHeadType.ForeColor = System.Drawing.Color.Cyan;
            this.lblHeadType.Name = "lblHeadType";
            this.lblHeadType.UseCompatibleTextRendering = true;
            // 
            // cmbHeadIndexPosition
            // 
            resources.ApplyResources(this.cmbHeadIndexPosition, "cmbHeadIndexPosition");
            this.cmbHeadIndexPosition.Items.AddRange(new object[] {
            resources.GetString("cmbHeadIndexPosition.Items"),
            resources.GetString("cmbHeadIndexPosition.Items1"),
            resources.GetString("cmbHeadIndexPosition.Items2"),
            resources.GetString("cmbHeadIndexPosition.Items3"),
            resources.GetString("cmbHeadIndexPosition.Items4"),
            resources.GetString("cmbHeadIndexPosition.Items5"),
            resources.GetString("cmbHeadIndexPosition.Items6"),
            resources.GetString("cmbHeadIndexPosition.Items7"),
            resources.GetString("cmbHeadIndexPosition.Items8"),
            resources.GetString("cmbHeadIndexPosition.Items9"),
            resources.GetString("cmbHeadIndexPosition.Items10"),
            resources.GetString("cmbHeadIndexPosition.Items11"),
            resources.GetString("cmbHeadIndexPosition.Items12"),
            resources.GetString("cmbHeadIndexPosition.Items13"),
            resources.GetString("cmbHeadIndexPosition.Items14")});
            this.cmbHeadIndexPosition.Name = "cmbHeadIndexPosition";
            this.toolTip1.SetToolTip(this.cmbHeadIndexPosition, resources.GetString("cmbHeadIndexPosition.ToolTip"));
            this.cmbHeadIndexPosition.SelectedIndexChanged += new System.EventHandler(this.cbHeadIndexPosition_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.NudPower);
            this.panel1.Controls.Add(this.NudPulsesPerRevolutionOn4thAxis);
            this.panel1.Controls.Add(this.cmbInFill);
            this.panel1.Controls.Add(this.CBLoadParams);
            this.panel1.Controls.Add(this.cmbDrillMode);
            this.panel1.Controls.Add(this.NudPitch);
            this.panel1.Controls.Add(this.NudToolOffset);
            this.panel1.Controls.Add(this.btnSaveAs);
            this.panel1.Controls.Add(this.btnSaveParameters);
            this.panel1.Controls.Add(this.NudZUpClear);
            this.panel1.Controls.Add(this.cbGenerateONLYDrillCode);
            this.panel1.Controls.Add(this.NudPercentOverlap);
            this.panel1.Controls.Add(this.NudZQStep);
            this.panel1.Controls.Add(this.NudZStep);
            this.panel1.Controls.Add(this.cbTrackVectorOn4thAxis);
            this.panel1.Controls.Add(this.cbCoolant);
            this.panel1.Controls.Add(this.NudDiameter);
            this.panel1.Controls.Add(this.NudZPos);
            this.panel1.Controls.Add(this.NudFeedRate);
            this.panel1.Controls.Add(this.NudZDown);
            this.panel1.Controls.Add(this.lblRValue);
            this.panel1.Controls.Add(this.lblDiameter);
            this.panel1.Controls.Add(this.lblFreeRate);
            this.panel1.Controls.Add(this.label128);
            this.panel1.Controls.Add(this.lblPPRevBedTempUint);
            this.panel1.Controls.Add(this.lblPowHeadTempUint);
            this.panel1.Controls.Add(this.label106);
            this.panel1.Controls.Add(this.label105);
            this.panel1.Controls.Add(this.label104);
            this.panel1.Controls.Add(this.label103);
            this.panel1.Controls.Add(this.label102);
            this.panel1.Controls.Add(this.label101);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.lblZDn);
            this.panel1.Controls.Add(this.lblZQInc);
            this.panel1.Controls.Add(this.lblPPRevBedTemp);
            this.panel1.Controls.Add(this.lblZinc);
            this.panel1.Controls.Add(this.lblOverlap);
            this.panel1.Controls.Add(this.lblZUp);
            this.panel1.Controls.Add(this.lblPowerHeadTemp);
            this.panel1.Controls.Add(this.lblInFill);
            this.panel1.Controls.Add(this.lblPitch);
            this.panel1.Controls.Add(this.lblToolOffset);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            // 
            // NudPower
            // 
            resources.ApplyResources(this.NudPower, "NudPower");
            this.NudPower.ForeColor = System.Drawing.Color.Black;
            this.NudPower.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.NudPower.Name = "NudPower";
            this.toolTip1.SetToolTip(this.NudPower, resources.GetString("NudPower.ToolTip"));
            this.NudPower.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NudPower.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudPulsesPerRevolutionOn4thAxis
            // 
            resources.ApplyResources(this.NudPulsesPerRevolutionOn4thAxis, "NudPulsesPerRevolutionOn4thAxis");
            this.NudPulsesPerRevolutionOn4thAxis.ForeColor = System.Drawing.Color.Black;
            this.NudPulsesPerRevolutionOn4thAxis.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.NudPulsesPerRevolutionOn4thAxis.Name = "NudPulsesPerRevolutionOn4thAxis";
            this.toolTip1.SetToolTip(this.NudPulsesPerRevolutionOn4thAxis, resources.GetString("NudPulsesPerRevolutionOn4thAxis.ToolTip"));
            this.NudPulsesPerRevolutionOn4thAxis.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.NudPulsesPerRevolutionOn4thAxis.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // cmbInFill
            // 
            resources.ApplyResources(this.cmbInFill, "cmbInFill");
            this.cmbInFill.Items.AddRange(new object[] {
            resources.GetString("cmbInFill.Items"),
            resources.GetString("cmbInFill.Items1")});
            this.cmbInFill.Name = "cmbInFill";
            this.toolTip1.SetToolTip(this.cmbInFill, resources.GetString("cmbInFill.ToolTip"));
            this.cmbInFill.SelectedIndexChanged += new System.EventHandler(this.CBParamControl_ValueChanged);
            // 
            // CBLoadParams
            // 
            resources.ApplyResources(this.CBLoadParams, "CBLoadParams");
            this.CBLoadParams.Name = "CBLoadParams";
            this.toolTip1.SetToolTip(this.CBLoadParams, resources.GetString("CBLoadParams.ToolTip"));
            this.CBLoadParams.DropDown += new System.EventHandler(this.CBLoadParams_DropDown);
            this.CBLoadParams.SelectedIndexChanged += new System.EventHandler(this.CBLoadParams_SelectedIndexChanged);
            // 
            // cmbDrillMode
            // 
            this.cmbDrillMode.Items.AddRange(new object[] {
            resources.GetString("cmbDrillMode.Items"),
            resources.GetString("cmbDrillMode.Items1"),
            resources.GetString("cmbDrillMode.Items2"),
            resources.GetString("cmbDrillMode.Items3"),
            resources.GetString("cmbDrillMode.Items4"),
            resources.GetString("cmbDrillMode.Items5"),
            resources.GetString("cmbDrillMode.Items6")});
            resources.ApplyResources(this.cmbDrillMode, "cmbDrillMode");
            this.cmbDrillMode.Name = "cmbDrillMode";
            this.toolTip1.SetToolTip(this.cmbDrillMode, resources.GetString("cmbDrillMode.ToolTip"));
            this.cmbDrillMode.SelectedIndexChanged += new System.EventHandler(this.CBParamControl_ValueChanged);
            // 
            // NudPitch
            // 
            this.NudPitch.DecimalPlaces = 3;
            resources.ApplyResources(this.NudPitch, "NudPitch");
            this.NudPitch.ForeColor = System.Drawing.Color.Black;
            this.NudPitch.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudPitch.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.NudPitch.Name = "NudPitch";
            this.toolTip1.SetToolTip(this.NudPitch, resources.GetString("NudPitch.ToolTip"));
            this.NudPitch.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudToolOffset
            // 
            resources.ApplyResources(this.NudToolOffset, "NudToolOffset");
            this.NudToolOffset.DecimalPlaces = 3;
            this.NudToolOffset.ForeColor = System.Drawing.Color.Black;
            this.NudToolOffset.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudToolOffset.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.NudToolOffset.Name = "NudToolOffset";
            this.toolTip1.SetToolTip(this.NudToolOffset, resources.GetString("NudToolOffset.ToolTip"));
            this.NudToolOffset.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.BackColor = System.Drawing.Color.Silver;
            this.btnSaveAs.ForeColor = System.Drawing.Color.Black;
            this.btnSaveAs.Image = global::Repetrel.Properties.Resources.save_32x32;
            resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
            this.btnSaveAs.Name = "btnSaveAs";
            this.toolTip1.SetToolTip(this.btnSaveAs, resources.GetString("btnSaveAs.ToolTip"));
            this.btnSaveAs.UseVisualStyleBackColor = false;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnSaveParameters
            // 
            this.btnSaveParameters.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.btnSaveParameters, "btnSaveParameters");
            this.btnSaveParameters.ForeColor = System.Drawing.Color.Black;
            this.btnSaveParameters.Image = global::Repetrel.Properties.Resources.save_32x32;
            this.btnSaveParameters.Name = "btnSaveParameters";
            this.toolTip1.SetToolTip(this.btnSaveParameters, resources.GetString("btnSaveParameters.ToolTip"));
            this.btnSaveParameters.UseVisualStyleBackColor = false;
            this.btnSaveParameters.Click += new System.EventHandler(this.SaveParamButtonClick);
            // 
            // NudZUpClear
            // 
            resources.ApplyResources(this.NudZUpClear, "NudZUpClear");
            this.NudZUpClear.DecimalPlaces = 2;
            this.NudZUpClear.ForeColor = System.Drawing.Color.Black;
            this.NudZUpClear.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZUpClear.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.NudZUpClear.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.NudZUpClear.Name = "NudZUpClear";
            this.toolTip1.SetToolTip(this.NudZUpClear, resources.GetString("NudZUpClear.ToolTip"));
            this.NudZUpClear.Value = new decimal(new int[] {
            30,
            0,
            0,
            65536});
            this.NudZUpClear.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // cbGenerateONLYDrillCode
            // 
            resources.ApplyResources(this.cbGenerateONLYDrillCode, "cbGenerateONLYDrillCode");
            this.cbGenerateONLYDrillCode.BackColor = System.Drawing.Color.DarkGray;
            this.cbGenerateONLYDrillCode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbGenerateONLYDrillCode.ForeColor = System.Drawing.Color.Black;
            this.cbGenerateONLYDrillCode.Name = "cbGenerateONLYDrillCode";
            this.toolTip1.SetToolTip(this.cbGenerateONLYDrillCode, resources.GetString("cbGenerateONLYDrillCode.ToolTip"));
            this.cbGenerateONLYDrillCode.UseCompatibleTextRendering = true;
            this.cbGenerateONLYDrillCode.UseVisualStyleBackColor = false;
            this.cbGenerateONLYDrillCode.CheckStateChanged += new System.EventHandler(this.CBParamControl_ValueChanged);
            // 
            // NudPercentOverlap
            // 
            resources.ApplyResources(this.NudPercentOverlap, "NudPercentOverlap");
            this.NudPercentOverlap.DecimalPlaces = 2;
            this.NudPercentOverlap.ForeColor = System.Drawing.Color.Black;
            this.NudPercentOverlap.Name = "NudPercentOverlap";
            this.toolTip1.SetToolTip(this.NudPercentOverlap, resources.GetString("NudPercentOverlap.ToolTip"));
            this.NudPercentOverlap.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NudPercentOverlap.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudZQStep
            // 
            resources.ApplyResources(this.NudZQStep, "NudZQStep");
            this.NudZQStep.DecimalPlaces = 3;
            this.NudZQStep.ForeColor = System.Drawing.Color.Black;
            this.NudZQStep.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZQStep.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZQStep.Minimum = new decimal(new int[] {
            400,
            0,
            0,
            -2147483648});
            this.NudZQStep.Name = "NudZQStep";
            this.toolTip1.SetToolTip(this.NudZQStep, resources.GetString("NudZQStep.ToolTip"));
            this.NudZQStep.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudZStep
            // 
            resources.ApplyResources(this.NudZStep, "NudZStep");
            this.NudZStep.DecimalPlaces = 3;
            this.NudZStep.ForeColor = System.Drawing.Color.Black;
            this.NudZStep.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZStep.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudZStep.Minimum = new decimal(new int[] {
            400,
            0,
            0,
            -2147483648});
            this.NudZStep.Name = "NudZStep";
            this.toolTip1.SetToolTip(this.NudZStep, resources.GetString("NudZStep.ToolTip"));
            this.NudZStep.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // cbTrackVectorOn4thAxis
            // 
            resources.ApplyResources(this.cbTrackVectorOn4thAxis, "cbTrackVectorOn4thAxis");
            this.cbTrackVectorOn4thAxis.BackColor = System.Drawing.Color.DarkGray;
            this.cbTrackVectorOn4thAxis.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbTrackVectorOn4thAxis.ForeColor = System.Drawing.Color.Black;
            this.cbTrackVectorOn4thAxis.Name = "cbTrackVectorOn4thAxis";
            this.toolTip1.SetToolTip(this.cbTrackVectorOn4thAxis, resources.GetString("cbTrackVectorOn4thAxis.ToolTip"));
            this.cbTrackVectorOn4thAxis.UseCompatibleTextRendering = true;
            this.cbTrackVectorOn4thAxis.UseVisualStyleBackColor = false;
            this.cbTrackVectorOn4thAxis.CheckStateChanged += new System.EventHandler(this.CBParamControl_ValueChanged);
            // 
            // cbCoolant
            // 
            resources.ApplyResources(this.cbCoolant, "cbCoolant");
            this.cbCoolant.BackColor = System.Drawing.Color.DarkGray;
            this.cbCoolant.FlatAppearance.CheckedBackColor = System.Drawing.Color.Lime;
            this.cbCoolant.ForeColor = System.Drawing.Color.Black;
            this.cbCoolant.Name = "cbCoolant";
            this.cbCoolant.UseCompatibleTextRendering = true;
            this.cbCoolant.UseVisualStyleBackColor = false;
            this.cbCoolant.CheckStateChanged += new System.EventHandler(this.CBParamControl_ValueChanged);
            // 
            // NudDiameter
            // 
            resources.ApplyResources(this.NudDiameter, "NudDiameter");
            this.NudDiameter.DecimalPlaces = 2;
            this.NudDiameter.ForeColor = System.Drawing.Color.Black;
            this.NudDiameter.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.NudDiameter.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudDiameter.Name = "NudDiameter";
            this.toolTip1.SetToolTip(this.NudDiameter, resources.GetString("NudDiameter.ToolTip"));
            this.NudDiameter.Value = new decimal(new int[] {
            30,
            0,
            0,
            65536});
            this.NudDiameter.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudZPos
            // 
            resources.ApplyResources(this.NudZPos, "NudZPos");
            this.NudZPos.ForeColor = System.Drawing.Color.Black;
            this.NudZPos.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NudZPos.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.NudZPos.Name = "NudZPos";
            this.toolTip1.SetToolTip(this.NudZPos, resources.GetString("NudZPos.ToolTip"));
            this.NudZPos.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudFeedRate
            // 
            resources.ApplyResources(this.NudFeedRate, "NudFeedRate");
            this.NudFeedRate.ForeColor = System.Drawing.Color.Black;
            this.NudFeedRate.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.NudFeedRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NudFeedRate.Name = "NudFeedRate";
            this.toolTip1.SetToolTip(this.NudFeedRate, resources.GetString("NudFeedRate.ToolTip"));
            this.NudFeedRate.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.NudFeedRate.ValueChanged += new System.EventHandler(this.NUDParamControl_ValueChanged);
            // 
            // NudZDown
            // 
            resources.ApplyResources(this.NudZDown, "NudZDown");
            this.NudZDown.DecimalPlaces = 3;
        }
    }
}
