/*
 * Sets up the remaining designer-built ProjectComposer controls (numeric ranges and defaults, tab
 * page contents, event handlers), then finishes with EndInit and ResumeLayout calls.
 */
using AForge.Imaging;
using GerberLibrary;
using HyrelPrinterControls;
using Ionic.Zip;
using Net3dBool;
using netDxf;
using netDxf.Entities;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using PolygonCuttingEarInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Decimal arrays are lo, mid, hi, flags: flags 65536 means one decimal place
        /// ({50,0,0,65536} is 5.0), and -2147483648 makes the value negative ({5,0,0,-2147483648}
        /// is -5).
        /// </summary>
        private void InitializeComponentPart6()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectComposer));
            this.NUDRaftGridSpace.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            65536});
            this.NUDRaftGridSpace.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.NUDRaftGridSpace.Name = "NUDRaftGridSpace";
            this.NUDRaftGridSpace.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            resources.ApplyResources(this.label88, "label88");
            this.label88.BackColor = System.Drawing.Color.Transparent;
            this.label88.ForeColor = System.Drawing.Color.Aqua;
            this.label88.Name = "label88";
            resources.ApplyResources(this.label86, "label86");
            this.label86.BackColor = System.Drawing.Color.Transparent;
            this.label86.ForeColor = System.Drawing.Color.Aqua;
            this.label86.Name = "label86";
            resources.ApplyResources(this.label84, "label84");
            this.label84.BackColor = System.Drawing.Color.Transparent;
            this.label84.ForeColor = System.Drawing.Color.Aqua;
            this.label84.Name = "label84";
            resources.ApplyResources(this.label83, "label83");
            this.label83.BackColor = System.Drawing.Color.Transparent;
            this.label83.ForeColor = System.Drawing.Color.Aqua;
            this.label83.Name = "label83";
            resources.ApplyResources(this.label81, "label81");
            this.label81.BackColor = System.Drawing.Color.Transparent;
            this.label81.ForeColor = System.Drawing.Color.Aqua;
            this.label81.Name = "label81";
            resources.ApplyResources(this.label69, "label69");
            this.label69.BackColor = System.Drawing.Color.Transparent;
            this.label69.ForeColor = System.Drawing.Color.Aqua;
            this.label69.Name = "label69";
            resources.ApplyResources(this.label67, "label67");
            this.label67.BackColor = System.Drawing.Color.Transparent;
            this.label67.ForeColor = System.Drawing.Color.Aqua;
            this.label67.Name = "label67";
            resources.ApplyResources(this.label63, "label63");
            this.label63.BackColor = System.Drawing.Color.Transparent;
            this.label63.ForeColor = System.Drawing.Color.Aqua;
            this.label63.Name = "label63";
            resources.ApplyResources(this.label62, "label62");
            this.label62.BackColor = System.Drawing.Color.Transparent;
            this.label62.ForeColor = System.Drawing.Color.Aqua;
            this.label62.Name = "label62";
            resources.ApplyResources(this.label61, "label61");
            this.label61.BackColor = System.Drawing.Color.Transparent;
            this.label61.ForeColor = System.Drawing.Color.Aqua;
            this.label61.Name = "label61";
            resources.ApplyResources(this.label55, "label55");
            this.label55.BackColor = System.Drawing.Color.Transparent;
            this.label55.ForeColor = System.Drawing.Color.Aqua;
            this.label55.Name = "label55";
            resources.ApplyResources(this.label23, "label23");
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.ForeColor = System.Drawing.Color.Aqua;
            this.label23.Name = "label23";
            resources.ApplyResources(this.label22, "label22");
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.ForeColor = System.Drawing.Color.Aqua;
            this.label22.Name = "label22";
            this.NUDSweepAngle.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDSweepAngle, "NUDSweepAngle");
            this.NUDSweepAngle.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.NUDSweepAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDSweepAngle.Name = "NUDSweepAngle";
            this.NUDSweepAngle.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.NUMZRapidClearance.DecimalPlaces = 3;
            resources.ApplyResources(this.NUMZRapidClearance, "NUMZRapidClearance");
            this.NUMZRapidClearance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUMZRapidClearance.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.NUMZRapidClearance.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147418112});
            this.NUMZRapidClearance.Name = "NUMZRapidClearance";
            this.NUMZRapidClearance.Value = new decimal(new int[] {
            5,
            0,
            0,
            -2147352576});
            this.NUDY1Center.DecimalPlaces = 3;
            resources.ApplyResources(this.NUDY1Center, "NUDY1Center");
            this.NUDY1Center.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.NUDY1Center.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.NUDY1Center.Minimum = new decimal(new int[] {
            400,
            0,
            0,
            -2147483648});
            this.NUDY1Center.Name = "NUDY1Center";
            this.NUDY1Center.Value = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            //
            // tabPage2
            //
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackColor = System.Drawing.Color.Black;
            this.tabPage2.Controls.Add(this.label95);
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.NUDAutoDamNextHead);
            this.tabPage2.Controls.Add(this.NUDAutoDamHead);
            this.tabPage2.Controls.Add(this.NUDAutoDamClearance);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Name = "tabPage2";
            resources.ApplyResources(this.label95, "label95");
            this.label95.BackColor = System.Drawing.Color.Transparent;
            this.label95.ForeColor = System.Drawing.Color.Aqua;
            this.label95.Name = "label95";
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            resources.ApplyResources(this.button2, "button2");
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Aqua;
            this.label7.Name = "label7";
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Aqua;
            this.label1.Name = "label1";
            resources.ApplyResources(this.NUDAutoDamNextHead, "NUDAutoDamNextHead");
            this.NUDAutoDamNextHead.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDAutoDamNextHead.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.NUDAutoDamNextHead.Name = "NUDAutoDamNextHead";
            this.NUDAutoDamNextHead.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.NUDAutoDamHead, "NUDAutoDamHead");
            this.NUDAutoDamHead.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDAutoDamHead.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.NUDAutoDamHead.Name = "NUDAutoDamHead";
            this.NUDAutoDamClearance.DecimalPlaces = 1;
            resources.ApplyResources(this.NUDAutoDamClearance, "NUDAutoDamClearance");
            this.NUDAutoDamClearance.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDAutoDamClearance.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.NUDAutoDamClearance.Name = "NUDAutoDamClearance";
            this.NUDAutoDamClearance.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Aqua;
            this.label3.Name = "label3";
            //
            // tabPage4
            //
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.BackColor = System.Drawing.Color.Black;
            this.tabPage4.Controls.Add(this.label100);
            this.tabPage4.Controls.Add(this.label99);
            this.tabPage4.Controls.Add(this.label98);
            this.tabPage4.Controls.Add(this.label97);
            this.tabPage4.Controls.Add(this.label96);
            this.tabPage4.Controls.Add(this.buttonCreateSpiralToe);
            this.tabPage4.Controls.Add(this.button16);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.label66);
            this.tabPage4.Controls.Add(this.label64);
            this.tabPage4.Controls.Add(this.label68);
            this.tabPage4.Controls.Add(this.NUDPocketZFinal);
            this.tabPage4.Controls.Add(this.NUDPocketZStart);
            this.tabPage4.Controls.Add(this.label65);
            this.tabPage4.Controls.Add(this.NUDPocketZIncrement);
            this.tabPage4.Controls.Add(this.NUDPocketDeltaY);
            this.tabPage4.Controls.Add(this.NUDPocketDeltaX);
            this.tabPage4.Controls.Add(this.NUDPocketCenterY);
            this.tabPage4.Controls.Add(this.NUDPocketCenterX);
            this.tabPage4.Name = "tabPage4";
            resources.ApplyResources(this.label100, "label100");
            this.label100.BackColor = System.Drawing.Color.Transparent;
            this.label100.ForeColor = System.Drawing.Color.Aqua;
            this.label100.Name = "label100";
            resources.ApplyResources(this.label99, "label99");
            this.label99.BackColor = System.Drawing.Color.Transparent;
            this.label99.ForeColor = System.Drawing.Color.Aqua;
            this.label99.Name = "label99";
            resources.ApplyResources(this.label98, "label98");
            this.label98.BackColor = System.Drawing.Color.Transparent;
            this.label98.ForeColor = System.Drawing.Color.Aqua;
            this.label98.Name = "label98";
            resources.ApplyResources(this.label97, "label97");
            this.label97.BackColor = System.Drawing.Color.Transparent;
            this.label97.ForeColor = System.Drawing.Color.Aqua;
            this.label97.Name = "label97";
            resources.ApplyResources(this.label96, "label96");
            this.label96.BackColor = System.Drawing.Color.Transparent;
            this.label96.ForeColor = System.Drawing.Color.Aqua;
            this.label96.Name = "label96";
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Aqua;
            this.label5.Name = "label5";
            resources.ApplyResources(this.label66, "label66");
            this.label66.ForeColor = System.Drawing.Color.Aqua;
            this.label66.Name = "label66";
            resources.ApplyResources(this.label64, "label64");
            this.label64.ForeColor = System.Drawing.Color.Aqua;
            this.label64.Name = "label64";
            resources.ApplyResources(this.label68, "label68");
            this.label68.ForeColor = System.Drawing.Color.Aqua;
            this.label68.Name = "label68";
            this.NUDPocketZFinal.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketZFinal, "NUDPocketZFinal");
            this.NUDPocketZFinal.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDPocketZFinal.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            -2147483648});
            this.NUDPocketZFinal.Name = "NUDPocketZFinal";
            this.NUDPocketZFinal.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.NUDPocketZStart.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketZStart, "NUDPocketZStart");
            this.NUDPocketZStart.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDPocketZStart.Name = "NUDPocketZStart";
            resources.ApplyResources(this.label65, "label65");
            this.label65.ForeColor = System.Drawing.Color.Aqua;
            this.label65.Name = "label65";
            this.NUDPocketZIncrement.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketZIncrement, "NUDPocketZIncrement");
            this.NUDPocketZIncrement.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDPocketZIncrement.Name = "NUDPocketZIncrement";
            this.NUDPocketZIncrement.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NUDPocketDeltaY.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketDeltaY, "NUDPocketDeltaY");
            this.NUDPocketDeltaY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUDPocketDeltaY.Name = "NUDPocketDeltaY";
            this.NUDPocketDeltaY.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.NUDPocketDeltaX.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketDeltaX, "NUDPocketDeltaX");
            this.NUDPocketDeltaX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUDPocketDeltaX.Name = "NUDPocketDeltaX";
            this.NUDPocketDeltaX.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.NUDPocketCenterY.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketCenterY, "NUDPocketCenterY");
            this.NUDPocketCenterY.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDPocketCenterY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUDPocketCenterY.Name = "NUDPocketCenterY";
            this.NUDPocketCenterY.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDPocketCenterX.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPocketCenterX, "NUDPocketCenterX");
            this.NUDPocketCenterX.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDPocketCenterX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUDPocketCenterX.Name = "NUDPocketCenterX";
            this.NUDPocketCenterX.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            //
            // tabPage6
            //
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.BackColor = System.Drawing.Color.Black;
            this.tabPage6.Controls.Add(this.buttonCreatePrimeTestCode);
            this.tabPage6.Controls.Add(this.comboBoxTestType);
            this.tabPage6.Controls.Add(this.NUDPrimeTestDeltaTime);
            this.tabPage6.Controls.Add(this.NUDPrimeStartingTime);
            this.tabPage6.Controls.Add(this.NUDToolChangeX);
            this.tabPage6.Controls.Add(this.NUDToolChangeY);
            this.tabPage6.Controls.Add(this.NUDToolChangeZ);
            this.tabPage6.Name = "tabPage6";
            this.comboBoxTestType.FormattingEnabled = true;
            this.comboBoxTestType.Items.AddRange(new object[] {
            resources.GetString("comboBoxTestType.Items"),
            resources.GetString("comboBoxTestType.Items1"),
            resources.GetString("comboBoxTestType.Items2"),
            resources.GetString("comboBoxTestType.Items3")});
            resources.ApplyResources(this.comboBoxTestType, "comboBoxTestType");
            this.comboBoxTestType.Name = "comboBoxTestType";
            //
            // tabPage7
            //
            this.tabPage7.BackColor = System.Drawing.Color.Black;
            this.tabPage7.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPage7, "tabPage7");
            this.tabPage7.Name = "tabPage7";
            //
            // panel3
            //
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.panelProbe);
            this.panel3.Name = "panel3";
            this.panel3.Resize += new System.EventHandler(this.panel3_Resize);
            //
            // panelProbe
            //
            this.panelProbe.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panelProbe, "panelProbe");
            this.panelProbe.Name = "panelProbe";
            //
            // tabPage5
            //
            this.tabPage5.BackColor = System.Drawing.Color.Black;
            this.tabPage5.Controls.Add(this.panelText);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            //
            // panelText
            //
            resources.ApplyResources(this.panelText, "panelText");
            this.panelText.Name = "panelText";
            //
            // TPBitmap
            //
            this.TPBitmap.BackColor = System.Drawing.Color.Black;
            this.TPBitmap.Controls.Add(this.NUDRasterFeedRate);
            this.TPBitmap.Controls.Add(this.label36);
            this.TPBitmap.Controls.Add(this.NUDPreFireTime);
            this.TPBitmap.Controls.Add(this.NUDContrast);
            this.TPBitmap.Controls.Add(this.labelContrastAdjust);
            this.TPBitmap.Controls.Add(this.trackBarContrast);
            this.TPBitmap.Controls.Add(this.NUDDPmm);
            this.TPBitmap.Controls.Add(this.labeldotspermm);
            this.TPBitmap.Controls.Add(this.NUDGamma);
            this.TPBitmap.Controls.Add(this.labelGamaAdjust);
            this.TPBitmap.Controls.Add(this.trackBarGamma);
            this.TPBitmap.ForeColor = System.Drawing.Color.Cyan;
            resources.ApplyResources(this.TPBitmap, "TPBitmap");
            this.TPBitmap.Name = "TPBitmap";
            //
            // NUDRasterFeedRate
            //
            this.NUDRasterFeedRate.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.NUDRasterFeedRate, "NUDRasterFeedRate");
            this.NUDRasterFeedRate.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDRasterFeedRate.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.NUDRasterFeedRate.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUDRasterFeedRate.Name = "NUDRasterFeedRate";
            this.NUDRasterFeedRate.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            //
            // label36
            //
            this.label36.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label36, "label36");
            this.label36.ForeColor = System.Drawing.Color.Aqua;
            this.label36.Name = "label36";
            //
            // NUDPreFireTime
            //
            this.NUDPreFireTime.BackColor = System.Drawing.Color.Gray;
            this.NUDPreFireTime.DecimalPlaces = 2;
            resources.ApplyResources(this.NUDPreFireTime, "NUDPreFireTime");
            this.NUDPreFireTime.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUDPreFireTime.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.NUDPreFireTime.Name = "NUDPreFireTime";
            this.NUDPreFireTime.Value = new decimal(new int[] {
            25,
            0,
            0,
            -2147352576});
            // 
            // ProjectComposer
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.Controls.Add(this.splitContainerComposeer);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.geTabcontrol1);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectComposer";
            this.Load += new System.EventHandler(this.ProjectComposer_Load);
            this.Resize += new System.EventHandler(this.ProjectComposer_Resize);
            this.splitContainerComposeer.Panel1.ResumeLayout(false);
            this.splitContainerComposeer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerComposeer)).EndInit();
            this.splitContainerComposeer.ResumeLayout(false);
            this.contextMenuStripTreeView.ResumeLayout(false);
            this.tabControlActionObjectProperties.ResumeLayout(false);
            this.tabPageOffsets.ResumeLayout(false);
            this.TPSlicerConfiguration.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.tabPage9.ResumeLayout(false);
            this.tabPage12.ResumeLayout(false);
            this.TPParam.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudHeadIndex)).EndInit();
            this.contextMenuStrip3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NudPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPulsesPerRevolutionOn4thAxis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudToolOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZUpClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudPercentOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZQStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudDiameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudFeedRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZDown)).EndInit();
            this.TPObjectProperty.ResumeLayout(false);
            this.splitContainerProperties.Panel1.ResumeLayout(false);
            this.splitContainerProperties.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProperties)).EndInit();
            this.splitContainerProperties.ResumeLayout(false);
            this.contextMenuStripSubTreeview.ResumeLayout(false);
            this.TPDrillPoints.ResumeLayout(false);
            this.TPDrillPoints.PerformLayout();
            this.TPScaffold.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRepeatNumberX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRepeatNumberY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDYRepeatOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDXRepeatOffset)).EndInit();
            this.TPGradientParamters.ResumeLayout(false);
            this.TPGradientParamters.PerformLayout();
            this.TPZebraPrintPrams.ResumeLayout(false);
            this.TPZebraPrintPrams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraDeltaTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraStartTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraCycleRepeatTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead5LayersPerCycl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead4LayersPerCycl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead3LayersPerCycl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead2LayersPerCycl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraHead1LayersPerCycl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraZEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraZStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraAutoLeadINStartY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraAutoLeadINStartX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudZebraCycleLayerZ)).EndInit();
            this.TPFixtureHelper.ResumeLayout(false);
            this.TPFixtureHelper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDwellTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBoardDimX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudExtrusionWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBorderFrameWidthY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudBorderFrameWidthX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudHoleSpaceY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudHoleSpaceX)).EndInit();
            this.TPG54Values.ResumeLayout(false);
            this.TPG54Values.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).EndInit();
            this.TPPolarPrint.ResumeLayout(false);
            this.TPOverRideGCode.ResumeLayout(false);
            this.TPOverRideGCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPWMFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDTargetWidthInPixels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDTargetHeightInPixels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDotPitchX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDotPitchY)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.CMSTreeviewObjectActions.ResumeLayout(false);
            this.CMCutterDiameter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NUDDPmm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPrimeTestDeltaTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPrimeStartingTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDToolChangeZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGamma)).EndInit();
            this.geTabcontrol1.ResumeLayout(false);
            this.TPFindReplace.ResumeLayout(false);
            this.TPFindReplace.PerformLayout();
            this.TPCustomView.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.TPTextHelper.ResumeLayout(false);
            this.TPTextHelper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackbarPathStartPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDOffsetSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDLines)).EndInit();
            this.TPG0G1Settings.ResumeLayout(false);
            this.TPG0G1Settings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDStartLayerforSettingG1Speed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudUniformPrintSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDFeedRateHigh)).EndInit();
            this.TPGcodeSimulator.ResumeLayout(false);
            this.tabControlNcHelper.ResumeLayout(false);
            this.tabNCHelperNormal.ResumeLayout(false);
            this.tabNCHelperNormal.PerformLayout();
            this.tabNCHelperArcSpiral.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.TPHelperCode.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDFlowRateStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRaftToolNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDY2Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDX2Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDDeltaFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDX1Center)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDZStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMNumberOfZSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMStartAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRaftGridSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDSweepAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUMZRapidClearance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDY1Center)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamNextHead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamHead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDAutoDamClearance)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZFinal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketZIncrement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketDeltaY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketDeltaX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketCenterY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPocketCenterX)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.TPBitmap.ResumeLayout(false);
            this.TPBitmap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDRasterFeedRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDPreFireTime)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
