/*
 * Styles and localizes controls, nests menu items into the context menu and toolbar drop-downs,
 * and attaches their event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using System.Xml.Serialization;

using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Drawing2D;




using OpenTK.Graphics;
using System.Net.Mail;
using Svg;
using Svg.Pathing;





using System.Runtime.InteropServices.ComTypes;
using GerberLibrary;
using Ionic.Zip;
using System.Security.Policy;

using FastColoredTextBoxNS;



namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
 /// <summary>
 /// Each four-int array holds decimal bits, with sign and scale in the last int: {25,0,0,131072} is
 /// 0.25, and int.MinValue makes 2000 into -2000.
 /// </summary>
 private void InitializeComponentPart4()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager (typeof (ProjectComposer));
            CBG54Enable.BackColor = Color.Silver;
            CBG54Enable.FlatAppearance.BorderColor = Color.DarkGray;
            CBG54Enable.FlatAppearance.CheckedBackColor = Color.Lime;
            CBG54Enable.ForeColor = Color.Black;
            CBG54Enable.Name = "CBG54Enable";
            CBG54Enable.UseCompatibleTextRendering = true;
            CBG54Enable.UseVisualStyleBackColor = false;
            componentResourceManager.ApplyResources (checkBox3, "checkBox3");
            checkBox3.BackColor = Color.Silver;
            checkBox3.FlatAppearance.BorderColor = Color.DarkGray;
            checkBox3.FlatAppearance.CheckedBackColor = Color.Lime;
            checkBox3.ForeColor = Color.Black;
            checkBox3.Name = "checkBox3";
            checkBox3.UseCompatibleTextRendering = true;
            checkBox3.UseVisualStyleBackColor = false;
            numericUpDown10.BackColor = Color.Gray;
            numericUpDown10.DecimalPlaces = 3;
            componentResourceManager.ApplyResources (numericUpDown10, "numericUpDown10");
            numericUpDown10.InterceptArrowKeys = false;
            numericUpDown10.Maximum = new decimal (new int[4]
            {
                2000,
                0,
                0,
                0
            });
            numericUpDown10.Minimum = new decimal (new int[4]
            {
                2000,
                0,
                0,
                int.MinValue
            });
            numericUpDown10.Name = "numericUpDown10";
            numericUpDown8.BackColor = Color.Gray;
            numericUpDown8.DecimalPlaces = 3;
            componentResourceManager.ApplyResources (numericUpDown8, "numericUpDown8");
            numericUpDown8.InterceptArrowKeys = false;
            numericUpDown8.Maximum = new decimal (new int[4]
            {
                5000,
                0,
                0,
                0
            });
            numericUpDown8.Minimum = new decimal (new int[4]
            {
                5000,
                0,
                0,
                int.MinValue
            });
            numericUpDown8.Name = "numericUpDown8";
            numericUpDown9.BackColor = Color.Gray;
            numericUpDown9.DecimalPlaces = 3;
            componentResourceManager.ApplyResources (numericUpDown9, "numericUpDown9");
            numericUpDown9.InterceptArrowKeys = false;
            numericUpDown9.Maximum = new decimal (new int[4]
            {
                2000,
                0,
                0,
                0
            });
            numericUpDown9.Minimum = new decimal (new int[4]
            {
                2000,
                0,
                0,
                int.MinValue
            });
            numericUpDown9.Name = "numericUpDown9";
            TPPolarPrint.BackColor = Color.Black;
            TPPolarPrint.Controls.Add ((Control)panelPolarPrintSimulate);
            componentResourceManager.ApplyResources (TPPolarPrint, "TPPolarPrint");
            TPPolarPrint.Name = "TPPolarPrint";
            panelPolarPrintSimulate.ArmColor = Color.Red;
            componentResourceManager.ApplyResources (panelPolarPrintSimulate, "panelPolarPrintSimulate");
            panelPolarPrintSimulate.BackColor = Color.Black;
            panelPolarPrintSimulate.DeskColor = Color.Gray;
            panelPolarPrintSimulate.ForeColor = Color.Cyan;
            panelPolarPrintSimulate.Name = "panelPolarPrintSimulate";
            TPOverRideGCode.BackColor = Color.Black;
            TPOverRideGCode.Controls.Add ((Control)label72);
            TPOverRideGCode.Controls.Add ((Control)comboBoxFlipXY);
            TPOverRideGCode.Controls.Add ((Control)CBApplyCannyToImage);
            TPOverRideGCode.Controls.Add ((Control)hScrollBarCapturePan);
            TPOverRideGCode.Controls.Add ((Control)checkBoxInvertLabelImage);
            TPOverRideGCode.Controls.Add ((Control)NUDPWMFrequency);
            TPOverRideGCode.Controls.Add ((Control)label70);
            TPOverRideGCode.Controls.Add ((Control)vScrollBarCaptureTilt);
            TPOverRideGCode.Controls.Add ((Control)trackBar5);
            TPOverRideGCode.Controls.Add ((Control)label76);
            TPOverRideGCode.Controls.Add ((Control)NUDTargetWidthInPixels);
            TPOverRideGCode.Controls.Add ((Control)label75);
            TPOverRideGCode.Controls.Add ((Control)NUDTargetHeightInPixels);
            TPOverRideGCode.Controls.Add ((Control)label71);
            TPOverRideGCode.Controls.Add ((Control)label74);
            TPOverRideGCode.Controls.Add ((Control)NUDDotPitchX);
            TPOverRideGCode.Controls.Add ((Control)label73);
            TPOverRideGCode.Controls.Add ((Control)NUDDotPitchY);
            TPOverRideGCode.ForeColor = Color.Cyan;
            componentResourceManager.ApplyResources (TPOverRideGCode, "TPOverRideGCode");
            TPOverRideGCode.Name = "TPOverRideGCode";
            componentResourceManager.ApplyResources (label72, "label72");
            label72.BackColor = Color.Black;
            label72.ForeColor = Color.Cyan;
            label72.Name = "label72";
            componentResourceManager.ApplyResources (comboBoxFlipXY, "comboBoxFlipXY");
            comboBoxFlipXY.FormattingEnabled = true;
            comboBoxFlipXY.Name = "comboBoxFlipXY";
            comboBoxFlipXY.SelectedIndexChanged += new EventHandler (comboBoxFlipXY_SelectedIndexChanged);
            componentResourceManager.ApplyResources (CBApplyCannyToImage, "CBApplyCannyToImage");
            CBApplyCannyToImage.BackColor = Color.Black;
            CBApplyCannyToImage.FlatAppearance.BorderColor = Color.Aqua;
            CBApplyCannyToImage.FlatAppearance.CheckedBackColor = Color.Lime;
            CBApplyCannyToImage.ForeColor = Color.Aqua;
            CBApplyCannyToImage.Name = "CBApplyCannyToImage";
            CBApplyCannyToImage.UseCompatibleTextRendering = true;
            CBApplyCannyToImage.UseVisualStyleBackColor = false;
            CBApplyCannyToImage.CheckedChanged += new EventHandler (checkBoxInvertLabelImage_CheckedChanged);
            componentResourceManager.ApplyResources (hScrollBarCapturePan, "hScrollBarCapturePan");
            hScrollBarCapturePan.Maximum = 800;
            hScrollBarCapturePan.Minimum = -400;
            hScrollBarCapturePan.Name = "hScrollBarCapturePan";
            hScrollBarCapturePan.Value = 0;
            hScrollBarCapturePan.Scroll += new ScrollEventHandler (hScrollBarCapturePan_Scroll);
            componentResourceManager.ApplyResources (checkBoxInvertLabelImage, "checkBoxInvertLabelImage");
            checkBoxInvertLabelImage.ForeColor = Color.Cyan;
            checkBoxInvertLabelImage.Name = "checkBoxInvertLabelImage";
            checkBoxInvertLabelImage.UseVisualStyleBackColor = true;
            checkBoxInvertLabelImage.CheckedChanged += new EventHandler (checkBoxInvertLabelImage_CheckedChanged);
            componentResourceManager.ApplyResources (NUDPWMFrequency, "NUDPWMFrequency");
            NUDPWMFrequency.Increment = new decimal (new int[4]
            {
                100,
                0,
                0,
                0
            });
            NUDPWMFrequency.Maximum = new decimal (new int[4]
            {
                65535,
                0,
                0,
                0
            });
            NUDPWMFrequency.Minimum = new decimal (new int[4]
            {
                5,
                0,
                0,
                0
            });
            NUDPWMFrequency.Name = "NUDPWMFrequency";
            NUDPWMFrequency.Value = new decimal (new int[4]
            {
                2000,
                0,
                0,
                0
            });
            NUDPWMFrequency.Click += new EventHandler (NUDPWMFrequency_Click);
            componentResourceManager.ApplyResources (label70, "label70");
            label70.BackColor = Color.Black;
            label70.ForeColor = Color.Cyan;
            label70.Name = "label70";
            componentResourceManager.ApplyResources (vScrollBarCaptureTilt, "vScrollBarCaptureTilt");
            vScrollBarCaptureTilt.Maximum = 600;
            vScrollBarCaptureTilt.Minimum = -300;
            vScrollBarCaptureTilt.Name = "vScrollBarCaptureTilt";
            vScrollBarCaptureTilt.Scroll += new ScrollEventHandler (hScrollBarCapturePan_Scroll);
            componentResourceManager.ApplyResources (trackBar5, "trackBar5");
            trackBar5.Name = "trackBar5";
            trackBar5.Scroll += new EventHandler (trackBar5_Scroll);
            componentResourceManager.ApplyResources (label76, "label76");
            label76.BackColor = Color.Black;
            label76.ForeColor = Color.Cyan;
            label76.Name = "label76";
            componentResourceManager.ApplyResources (NUDTargetWidthInPixels, "NUDTargetWidthInPixels");
            NUDTargetWidthInPixels.Increment = new decimal (new int[4]
            {
                16,
                0,
                0,
                0
            });
            NUDTargetWidthInPixels.Maximum = new decimal (new int[4]
            {
                10000,
                0,
                0,
                0
            });
            NUDTargetWidthInPixels.Minimum = new decimal (new int[4]
            {
                1,
                0,
                0,
                0
            });
            NUDTargetWidthInPixels.Name = "NUDTargetWidthInPixels";
            NUDTargetWidthInPixels.Value = new decimal (new int[4]
            {
                128,
                0,
                0,
                0
            });
            NUDTargetWidthInPixels.ValueChanged += new EventHandler (NUDTargetWidthInPixels_ValueChanged);
            componentResourceManager.ApplyResources (label75, "label75");
            label75.BackColor = Color.Black;
            label75.ForeColor = Color.Cyan;
            label75.Name = "label75";
            componentResourceManager.ApplyResources (NUDTargetHeightInPixels, "NUDTargetHeightInPixels");
            NUDTargetHeightInPixels.Increment = new decimal (new int[4]
            {
                16,
                0,
                0,
                0
            });
            NUDTargetHeightInPixels.Maximum = new decimal (new int[4]
            {
                10000,
                0,
                0,
                0
            });
            NUDTargetHeightInPixels.Minimum = new decimal (new int[4]
            {
                1,
                0,
                0,
                0
            });
            NUDTargetHeightInPixels.Name = "NUDTargetHeightInPixels";
            NUDTargetHeightInPixels.Value = new decimal (new int[4]
            {
                128,
                0,
                0,
                0
            });
            NUDTargetHeightInPixels.ValueChanged += new EventHandler (NUDTargetHeightInPixels_ValueChanged);
            componentResourceManager.ApplyResources (label71, "label71");
            label71.BackColor = Color.Black;
            label71.ForeColor = Color.Cyan;
            label71.Name = "label71";
            componentResourceManager.ApplyResources (label74, "label74");
            label74.BackColor = Color.Black;
            label74.ForeColor = Color.Cyan;
            label74.Name = "label74";
            NUDDotPitchX.DecimalPlaces = 3;
            componentResourceManager.ApplyResources (NUDDotPitchX, "NUDDotPitchX");
            NUDDotPitchX.Increment = new decimal (new int[4]
            {
                5,
                0,
                0,
                131072
            });
            NUDDotPitchX.Maximum = new decimal (new int[4]
            {
                10,
                0,
                0,
                0
            });
            NUDDotPitchX.Minimum = new decimal (new int[4]
            {
                1,
                0,
                0,
                196608
            });
            NUDDotPitchX.Name = "NUDDotPitchX";
            NUDDotPitchX.Value = new decimal (new int[4]
            {
                25,
                0,
                0,
                131072
            });
            NUDDotPitchX.Click += new EventHandler (NUDDotPitchX_Click);
            componentResourceManager.ApplyResources (label73, "label73");
            label73.BackColor = Color.Black;
            label73.ForeColor = Color.Cyan;
            label73.Name = "label73";
            NUDDotPitchY.DecimalPlaces = 3;
            componentResourceManager.ApplyResources (NUDDotPitchY, "NUDDotPitchY");
            NUDDotPitchY.Increment = new decimal (new int[4]
            {
                5,
                0,
                0,
                131072
            });
            NUDDotPitchY.Maximum = new decimal (new int[4]
            {
                10,
                0,
                0,
                0
            });
            NUDDotPitchY.Minimum = new decimal (new int[4]
            {
                1,
                0,
                0,
                196608
            });
            NUDDotPitchY.Name = "NUDDotPitchY";
            NUDDotPitchY.Value = new decimal (new int[4]
            {
                25,
                0,
                0,
                131072
            });
            NUDDotPitchY.Click += new EventHandler (NUDDotPitchY_Click);
            componentResourceManager.ApplyResources (contextMenuStrip2, "contextMenuStrip2");
            contextMenuStrip2.ImageScalingSize = new Size (48, 48);
            contextMenuStrip2.Items.AddRange (new ToolStripItem[12]
            {
                (ToolStripItem) TSMI_Cut,
                (ToolStripItem) TSMI_Copy,
                (ToolStripItem) TSMI_Paste,
                (ToolStripItem) TSMI_Delete,
                (ToolStripItem) TSMIFind,
                (ToolStripItem) TSMIQuickEdit,
                (ToolStripItem) saveToFileToolStripMenuItem,
                (ToolStripItem) sendSelectedTextToPrinterToolStripMenuItem,
                (ToolStripItem) openFileNewToolStripMenuItem,
                (ToolStripItem) refreshGCODEToolStripMenuItem,
                (ToolStripItem) TSMIConvertToHyrelGcode,
                (ToolStripItem) exportJobGcodeToUSBToolStripMenuItem
            });
            contextMenuStrip2.Name = "contextMenuStrip1";
            componentResourceManager.ApplyResources (TSMI_Cut, "TSMI_Cut");
            TSMI_Cut.Name = "TSMI_Cut";
            TSMI_Cut.Click += new EventHandler (toolStripMenuItem1_Click);
            componentResourceManager.ApplyResources (TSMI_Copy, "TSMI_Copy");
            TSMI_Copy.Name = "TSMI_Copy";
            TSMI_Copy.Click += new EventHandler (gcodeEditorCopyToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (TSMI_Paste, "TSMI_Paste");
            TSMI_Paste.Name = "TSMI_Paste";
            TSMI_Paste.Click += new EventHandler (gcodeEditorPasteToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (TSMI_Delete, "TSMI_Delete");
            TSMI_Delete.Name = "TSMI_Delete";
            TSMI_Delete.Click += new EventHandler (gcodeEditorDeleteSectionToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (TSMIFind, "TSMIFind");
            TSMIFind.Name = "TSMIFind";
            TSMIFind.Click += new EventHandler (TSMIFind_Click);
            TSMIQuickEdit.DropDownItems.AddRange (new ToolStripItem[8]
            {
                (ToolStripItem) TSMIAddG660ToolOffset,
                (ToolStripItem) insertG54CodeFromCurrentOffsetsToolStripMenuItem,
                (ToolStripItem) insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem,
                (ToolStripItem) insertG0MoveFromAbsoluteLocationToolStripMenuItem,
                (ToolStripItem) insertG83CodeFromAbsoluteLocationToolStripMenuItem,
                (ToolStripItem) TSMIQuickSetTemperature,
                (ToolStripItem) TSMIQuickSetFanSpeed,
                (ToolStripItem) TSMIInsertMediaFileGcode
            });
            componentResourceManager.ApplyResources (TSMIQuickEdit, "TSMIQuickEdit");
            TSMIQuickEdit.Name = "TSMIQuickEdit";
            TSMIAddG660ToolOffset.DropDownItems.AddRange (new ToolStripItem[5]
            {
                (ToolStripItem) TSMIGrabToolHeadOffset1,
                (ToolStripItem) TSMIGrabToolHeadOffset2,
                (ToolStripItem) TSMIGrabToolHeadOffset3,
                (ToolStripItem) TSMIGrabToolHeadOffset4,
                (ToolStripItem) TSMIGrabToolHeadOffset5
            });
            TSMIAddG660ToolOffset.Name = "TSMIAddG660ToolOffset";
            componentResourceManager.ApplyResources (TSMIAddG660ToolOffset, "TSMIAddG660ToolOffset");
            TSMIGrabToolHeadOffset1.Name = "TSMIGrabToolHeadOffset1";
            componentResourceManager.ApplyResources (TSMIGrabToolHeadOffset1, "TSMIGrabToolHeadOffset1");
            TSMIGrabToolHeadOffset1.Click += new EventHandler (TSMIGrabToolHeadOffset1_Click);
            TSMIGrabToolHeadOffset2.Name = "TSMIGrabToolHeadOffset2";
            componentResourceManager.ApplyResources (TSMIGrabToolHeadOffset2, "TSMIGrabToolHeadOffset2");
            TSMIGrabToolHeadOffset2.Click += new EventHandler (TSMIGrabToolHeadOffset2_Click);
            TSMIGrabToolHeadOffset3.Name = "TSMIGrabToolHeadOffset3";
            componentResourceManager.ApplyResources (TSMIGrabToolHeadOffset3, "TSMIGrabToolHeadOffset3");
            TSMIGrabToolHeadOffset3.Click += new EventHandler (TSMIGrabToolHeadOffset3_Click);
            TSMIGrabToolHeadOffset4.Name = "TSMIGrabToolHeadOffset4";
            componentResourceManager.ApplyResources (TSMIGrabToolHeadOffset4, "TSMIGrabToolHeadOffset4");
            TSMIGrabToolHeadOffset4.Click += new EventHandler (TSMIGrabToolHeadOffset4_Click);
            TSMIGrabToolHeadOffset5.Name = "TSMIGrabToolHeadOffset5";
            componentResourceManager.ApplyResources (TSMIGrabToolHeadOffset5, "TSMIGrabToolHeadOffset5");
            TSMIGrabToolHeadOffset5.Click += new EventHandler (TSMIGrabToolHeadOffset5_Click);
            insertG54CodeFromCurrentOffsetsToolStripMenuItem.Name = "insertG54CodeFromCurrentOffsetsToolStripMenuItem";
            componentResourceManager.ApplyResources (insertG54CodeFromCurrentOffsetsToolStripMenuItem, "insertG54CodeFromCurrentOffsetsToolStripMenuItem");
            insertG54CodeFromCurrentOffsetsToolStripMenuItem.Click += new EventHandler (insertG54CodeFromCurrentOffsetsToolStripMenuItem_Click);
            insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem.Name = "insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem";
            componentResourceManager.ApplyResources (insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem, "insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem");
            insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem.Click += new EventHandler (insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem_Click);
            insertG0MoveFromAbsoluteLocationToolStripMenuItem.Name = "insertG0MoveFromAbsoluteLocationToolStripMenuItem";
            componentResourceManager.ApplyResources (insertG0MoveFromAbsoluteLocationToolStripMenuItem, "insertG0MoveFromAbsoluteLocationToolStripMenuItem");
            insertG0MoveFromAbsoluteLocationToolStripMenuItem.Click += new EventHandler (insertG0MoveFromAbsoluteLocationToolStripMenuItem_Click);
            insertG83CodeFromAbsoluteLocationToolStripMenuItem.Name = "insertG83CodeFromAbsoluteLocationToolStripMenuItem";
            componentResourceManager.ApplyResources (insertG83CodeFromAbsoluteLocationToolStripMenuItem, "insertG83CodeFromAbsoluteLocationToolStripMenuItem");
            insertG83CodeFromAbsoluteLocationToolStripMenuItem.Click += new EventHandler (insertG83CodeFromAbsoluteLocationToolStripMenuItem_Click);
            TSMIQuickSetTemperature.DropDownItems.AddRange (new ToolStripItem[7]
            {
                (ToolStripItem) TSMIQuickSetHeadTempTo180c,
                (ToolStripItem) TSMIQuickSetHeadTempTo190c,
                (ToolStripItem) TSMIQuickSetHeadTempTo200c,
                (ToolStripItem) TSMIQuickSetHeadTempTo210c,
                (ToolStripItem) TSMIQuickSetHeadTempTo230c,
                (ToolStripItem) TSMIQuickSetHeadTempTo220c,
                (ToolStripItem) TSMIQuickSetHeadTempTo240c
            });
            TSMIQuickSetTemperature.Name = "TSMIQuickSetTemperature";
            componentResourceManager.ApplyResources (TSMIQuickSetTemperature, "TSMIQuickSetTemperature");
            TSMIQuickSetHeadTempTo180c.Name = "TSMIQuickSetHeadTempTo180c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo180c, "TSMIQuickSetHeadTempTo180c");
            TSMIQuickSetHeadTempTo180c.Click += new EventHandler (TSMIQuickSetHeadTempTo180c_Click);
            TSMIQuickSetHeadTempTo190c.Name = "TSMIQuickSetHeadTempTo190c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo190c, "TSMIQuickSetHeadTempTo190c");
            TSMIQuickSetHeadTempTo190c.Click += new EventHandler (TSMIQuickSetHeadTempTo190c_Click);
            TSMIQuickSetHeadTempTo200c.Name = "TSMIQuickSetHeadTempTo200c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo200c, "TSMIQuickSetHeadTempTo200c");
            TSMIQuickSetHeadTempTo200c.Click += new EventHandler (TSMIQuickSetHeadTempTo200c_Click);
            TSMIQuickSetHeadTempTo210c.Name = "TSMIQuickSetHeadTempTo210c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo210c, "TSMIQuickSetHeadTempTo210c");
            TSMIQuickSetHeadTempTo210c.Click += new EventHandler (TSMIQuickSetHeadTempTo210c_Click);
            TSMIQuickSetHeadTempTo230c.Name = "TSMIQuickSetHeadTempTo230c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo230c, "TSMIQuickSetHeadTempTo230c");
            TSMIQuickSetHeadTempTo230c.Click += new EventHandler (TSMIQuickSetHeadTempTo230c_Click);
            TSMIQuickSetHeadTempTo220c.Name = "TSMIQuickSetHeadTempTo220c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo220c, "TSMIQuickSetHeadTempTo220c");
            TSMIQuickSetHeadTempTo220c.Click += new EventHandler (TSMIQuickSetHeadTempTo220c_Click);
            TSMIQuickSetHeadTempTo240c.Name = "TSMIQuickSetHeadTempTo240c";
            componentResourceManager.ApplyResources (TSMIQuickSetHeadTempTo240c, "TSMIQuickSetHeadTempTo240c");
            TSMIQuickSetHeadTempTo240c.Click += new EventHandler (TSMIQuickSetHeadTempTo240c_Click);
            TSMIQuickSetFanSpeed.DropDownItems.AddRange (new ToolStripItem[7]
            {
                (ToolStripItem) TSMISetFanOFF,
                (ToolStripItem) TSMISetFanTo25,
                (ToolStripItem) TSMISetFanTo35,
                (ToolStripItem) TSMISetFanTo50,
                (ToolStripItem) TSMISetFanTo65,
                (ToolStripItem) TSMISetFanTo75,
                (ToolStripItem) TSMISetFanTo100
            });
            TSMIQuickSetFanSpeed.Name = "TSMIQuickSetFanSpeed";
            componentResourceManager.ApplyResources (TSMIQuickSetFanSpeed, "TSMIQuickSetFanSpeed");
            TSMISetFanOFF.Name = "TSMISetFanOFF";
            componentResourceManager.ApplyResources (TSMISetFanOFF, "TSMISetFanOFF");
            TSMISetFanOFF.Click += new EventHandler (TSMISetFanOFF_Click);
            TSMISetFanTo25.Name = "TSMISetFanTo25";
            componentResourceManager.ApplyResources (TSMISetFanTo25, "TSMISetFanTo25");
            TSMISetFanTo25.Click += new EventHandler (TSMISetFanTo25_Click);
            TSMISetFanTo35.Name = "TSMISetFanTo35";
            componentResourceManager.ApplyResources (TSMISetFanTo35, "TSMISetFanTo35");
            TSMISetFanTo35.Click += new EventHandler (TSMISetFanTo35_Click);
            TSMISetFanTo50.Name = "TSMISetFanTo50";
            componentResourceManager.ApplyResources (TSMISetFanTo50, "TSMISetFanTo50");
            TSMISetFanTo50.Click += new EventHandler (TSMISetFanTo50_Click);
            TSMISetFanTo65.Name = "TSMISetFanTo65";
            componentResourceManager.ApplyResources (TSMISetFanTo65, "TSMISetFanTo65");
            TSMISetFanTo65.Click += new EventHandler (TSMISetFanTo65_Click);
            TSMISetFanTo75.Name = "TSMISetFanTo75";
            componentResourceManager.ApplyResources (TSMISetFanTo75, "TSMISetFanTo75");
            TSMISetFanTo75.Click += new EventHandler (TSMISetFanTo75_Click);
            TSMISetFanTo100.Name = "TSMISetFanTo100";
            componentResourceManager.ApplyResources (TSMISetFanTo100, "TSMISetFanTo100");
            TSMISetFanTo100.Click += new EventHandler (TSMISetFanTo100_Click);
            TSMIInsertMediaFileGcode.Name = "TSMIInsertMediaFileGcode";
            componentResourceManager.ApplyResources (TSMIInsertMediaFileGcode, "TSMIInsertMediaFileGcode");
            TSMIInsertMediaFileGcode.Click += new EventHandler (toolStripMenuItem76_Click);
            saveToFileToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[3]
            {
                (ToolStripItem) saveToFileToolStripMenuItem1,
                (ToolStripItem) saveToolStripMenuItem,
                (ToolStripItem) saveToUSBToolStripMenuItem
            });
            componentResourceManager.ApplyResources (saveToFileToolStripMenuItem, "saveToFileToolStripMenuItem");
            saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            saveToFileToolStripMenuItem1.Name = "saveToFileToolStripMenuItem1";
            componentResourceManager.ApplyResources (saveToFileToolStripMenuItem1, "saveToFileToolStripMenuItem1");
            saveToFileToolStripMenuItem1.Click += new EventHandler (saveToFileToolStripMenuItem1_Click);
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            componentResourceManager.ApplyResources (saveToolStripMenuItem, "saveToolStripMenuItem");
            saveToolStripMenuItem.Click += new EventHandler (saveAsToolStripMenuItem_Click);
            saveToUSBToolStripMenuItem.Name = "saveToUSBToolStripMenuItem";
            componentResourceManager.ApplyResources (saveToUSBToolStripMenuItem, "saveToUSBToolStripMenuItem");
            saveToUSBToolStripMenuItem.Click += new EventHandler (saveToUSBToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (sendSelectedTextToPrinterToolStripMenuItem, "sendSelectedTextToPrinterToolStripMenuItem");
            sendSelectedTextToPrinterToolStripMenuItem.Name = "sendSelectedTextToPrinterToolStripMenuItem";
            sendSelectedTextToPrinterToolStripMenuItem.Click += new EventHandler (sendSelectedTextToPrinterToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (openFileNewToolStripMenuItem, "openFileNewToolStripMenuItem");
            openFileNewToolStripMenuItem.Name = "openFileNewToolStripMenuItem";
            openFileNewToolStripMenuItem.Click += new EventHandler (createEmptyGcodeToolStripMenuItem_Click);
            refreshGCODEToolStripMenuItem.Checked = true;
            refreshGCODEToolStripMenuItem.CheckState = CheckState.Checked;
            componentResourceManager.ApplyResources (refreshGCODEToolStripMenuItem, "refreshGCODEToolStripMenuItem");
            refreshGCODEToolStripMenuItem.Name = "refreshGCODEToolStripMenuItem";
            refreshGCODEToolStripMenuItem.Click += new EventHandler (refreshGCODEToolStripMenuItem_Click);
            TSMIConvertToHyrelGcode.DropDownItems.AddRange (new ToolStripItem[3]
            {
                (ToolStripItem) flatcamGcodeToolStripMenuItem,
                (ToolStripItem) simplyCamGcodeToolStripMenuItem,
                (ToolStripItem) nCGCodeToHyrelGcodeToolStripMenuItem
            });
            componentResourceManager.ApplyResources (TSMIConvertToHyrelGcode, "TSMIConvertToZalnotraGcode");
            TSMIConvertToHyrelGcode.Name = "TSMIConvertToZalnotraGcode";
            TSMIConvertToHyrelGcode.Click += new EventHandler (toolStripMenuItem5_Click);
            flatcamGcodeToolStripMenuItem.Name = "flatcamGcodeToolStripMenuItem";
            componentResourceManager.ApplyResources (flatcamGcodeToolStripMenuItem, "flatcamGcodeToolStripMenuItem");
            flatcamGcodeToolStripMenuItem.Click += new EventHandler (flatcamGcodeToolStripMenuItem_Click);
            simplyCamGcodeToolStripMenuItem.Name = "simplyCamGcodeToolStripMenuItem";
            componentResourceManager.ApplyResources (simplyCamGcodeToolStripMenuItem, "simplyCamGcodeToolStripMenuItem");
            simplyCamGcodeToolStripMenuItem.Click += new EventHandler (simplyCamGcodeToolStripMenuItem_Click);
            nCGCodeToHyrelGcodeToolStripMenuItem.Name = "nCGCodeToZalnotraGcodeToolStripMenuItem";
            componentResourceManager.ApplyResources (nCGCodeToHyrelGcodeToolStripMenuItem, "nCGCodeToZalnotraGcodeToolStripMenuItem");
            nCGCodeToHyrelGcodeToolStripMenuItem.Click += new EventHandler (nCGCodeToZalnotraGcodeToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (exportJobGcodeToUSBToolStripMenuItem, "exportJobGcodeToUSBToolStripMenuItem");
            exportJobGcodeToUSBToolStripMenuItem.Name = "exportJobGcodeToUSBToolStripMenuItem";
            exportJobGcodeToUSBToolStripMenuItem.Click += new EventHandler (exportJobGcodeToUSBToolStripMenuItem_Click);
            img.ImageStream = (ImageListStreamer)componentResourceManager.GetObject ("img.ImageStream");
            img.TransparentColor = Color.Red;
            img.Images.SetKeyName (0, "");
            img.Images.SetKeyName (1, "");
            img.Images.SetKeyName (2, "");
            img.Images.SetKeyName (3, "");
            img.Images.SetKeyName (4, "");
            img.Images.SetKeyName (5, "");
            img.Images.SetKeyName (6, "");
            img.Images.SetKeyName (7, "");
            img.Images.SetKeyName (8, "");
            img.Images.SetKeyName (9, "");
            img.Images.SetKeyName (10, "");
            img.Images.SetKeyName (11, "");
            imgTB.ImageStream = (ImageListStreamer)componentResourceManager.GetObject ("imgTB.ImageStream");
            imgTB.TransparentColor = Color.Red;
            imgTB.Images.SetKeyName (0, "");
            imgTB.Images.SetKeyName (1, "");
            imgTB.Images.SetKeyName (2, "");
            imgTB.Images.SetKeyName (3, "");
            imgTB.Images.SetKeyName (4, "");
            imgTB.Images.SetKeyName (5, "");
            imgTB.Images.SetKeyName (6, "");
            imgTB.Images.SetKeyName (7, "");
            imgTB.Images.SetKeyName (8, "");
            imgTB.Images.SetKeyName (9, "");
            imgTB.Images.SetKeyName (10, "");
            imgTB.Images.SetKeyName (11, "");
            imgTB.Images.SetKeyName (12, "");
            imgTB.Images.SetKeyName (13, "");
            imgTB.Images.SetKeyName (14, "");
            imgTB.Images.SetKeyName (15, "");
            imgTB.Images.SetKeyName (16, "");
            imgTB.Images.SetKeyName (17, "");
            imgTB.Images.SetKeyName (18, "");
            imgTB.Images.SetKeyName (19, "");
            imgTB.Images.SetKeyName (20, "");
            imgTB.Images.SetKeyName (21, "");
            imgTB.Images.SetKeyName (22, "");
            imgTB.Images.SetKeyName (23, "");
            componentResourceManager.ApplyResources (toolStrip1, "toolStrip1");
            toolStrip1.BackColor = Color.LightGray;
            toolStrip1.ImageScalingSize = new Size (48, 48);
            toolStrip1.Items.AddRange (new ToolStripItem[4]
            {
                (ToolStripItem) TSBFileOperations,
                (ToolStripItem) TSMIEdit_AddObjects,
                (ToolStripItem) TSMISelectFavortieRecipes,
                (ToolStripItem) TSMIConvertToGcode
            });
            toolStrip1.Name = "toolStrip1";
            TSBFileOperations.DropDownItems.AddRange (new ToolStripItem[17]
            {
                (ToolStripItem) TSMIDelteObjectfromTreeview,
                (ToolStripItem) createEmptyGcodeToolStripMenuItem,
                (ToolStripItem) tsmiAddSTL,
                (ToolStripItem) addStandardShapeToolStripMenuItem,
                (ToolStripItem) TSMIAddStepFile,
                (ToolStripItem) tsmiAddGCode,
                (ToolStripItem) tsmiAddPCode,
                (ToolStripItem) tsmiAddDXF,
                (ToolStripItem) tsmiAddText,
                (ToolStripItem) aDDCNCFILEToolStripMenuItem,
                (ToolStripItem) pCBFIleToolStripMenuItem,
                (ToolStripItem) TSMIAddHyBMPFileToTreeView,
                (ToolStripItem) TSMIFeature,
                (ToolStripItem) TSMIAddHPGLFileToTreeView,
                (ToolStripItem) aDDPointCloudToolStripMenuItem,
                (ToolStripItem) TSMIOpenViewPDF,
                (ToolStripItem) TSMIDeleteAll
            });
            componentResourceManager.ApplyResources (TSBFileOperations, "TSBFileOperations");
            TSBFileOperations.Image = Repetrel.Properties.Resources.object_32x32;
            TSBFileOperations.Name = "TSBFileOperations";
            TSBFileOperations.Click += new EventHandler (TSBFileOperations_Click);
            componentResourceManager.ApplyResources (TSMIDelteObjectfromTreeview, "TSMIDelteObjectfromTreeview");
            TSMIDelteObjectfromTreeview.Image = Repetrel.Properties.Resources.remove_32x32;
            TSMIDelteObjectfromTreeview.Name = "TSMIDelteObjectfromTreeview";
            TSMIDelteObjectfromTreeview.Click += new EventHandler (toolStripMenuItemDelete_Click);
            componentResourceManager.ApplyResources (createEmptyGcodeToolStripMenuItem, "createEmptyGcodeToolStripMenuItem");
            createEmptyGcodeToolStripMenuItem.Image = Repetrel.Properties.Resources.file_gcode_highlight;
            createEmptyGcodeToolStripMenuItem.Name = "createEmptyGcodeToolStripMenuItem";
            createEmptyGcodeToolStripMenuItem.Click += new EventHandler (createEmptyGcodeToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (tsmiAddSTL, "tsmiAddSTL");
            tsmiAddSTL.Image = Repetrel.Properties.Resources.file_stl_highlight;
            tsmiAddSTL.Name = "tsmiAddSTL";
            tsmiAddSTL.Click += new EventHandler (addSTLFileToolStripMenuItem_Click);
            tsmiAddSTL.MouseHover += new EventHandler (addSTLFileToolStripMenuItem_MouseOver);
            componentResourceManager.ApplyResources (addStandardShapeToolStripMenuItem, "addStandardShapeToolStripMenuItem");
            addStandardShapeToolStripMenuItem.Image = Repetrel.Properties.Resources.file_stl_highlight;
            addStandardShapeToolStripMenuItem.Name = "addStandardShapeToolStripMenuItem";
            addStandardShapeToolStripMenuItem.Click += new EventHandler (addStandardShapeToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (TSMIAddStepFile, "TSMIAddStepFile");
            TSMIAddStepFile.Image = Repetrel.Properties.Resources.file_step_highlight;
            TSMIAddStepFile.Name = "TSMIAddStepFile";
            TSMIAddStepFile.Click += new EventHandler (addSTEPFileToolStripMenuItem_Click);
            TSMIAddStepFile.MouseHover += new EventHandler (addSTEPFileToolStripMenuItem_MouseOver);
            componentResourceManager.ApplyResources (tsmiAddGCode, "tsmiAddGCode");
            tsmiAddGCode.Image = Repetrel.Properties.Resources.file_gcode_highlight;
            tsmiAddGCode.Name = "tsmiAddGCode";
            tsmiAddGCode.Click += new EventHandler (addGcodeFileToolStripMenuItem_Click);
            tsmiAddGCode.MouseHover += new EventHandler (addGcodeFileToolStripMenuItem_MouseOver);
            componentResourceManager.ApplyResources (tsmiAddPCode, "tsmiAddPCode");
            tsmiAddPCode.Image = Repetrel.Properties.Resources.file_gcode_highlight;
            tsmiAddPCode.Name = "tsmiAddPCode";
            tsmiAddPCode.Click += new EventHandler (addPcodeFileToolStripMenuItem_Click);
            tsmiAddPCode.MouseHover += new EventHandler (addPcodeFileToolStripMenuItem_MouseOver);
            tsmiAddDXF.DropDownItems.AddRange (new ToolStripItem[1]
            {
                (ToolStripItem) creatDrillFileFromHoleCentersToolStripMenuItem
            });
            componentResourceManager.ApplyResources (tsmiAddDXF, "tsmiAddDXF");
            tsmiAddDXF.Image = Repetrel.Properties.Resources.file_dxf_highlight;
            tsmiAddDXF.Name = "tsmiAddDXF";
            tsmiAddDXF.Click += new EventHandler (addDXFFileToolStripMenuItem_Click);
            tsmiAddDXF.MouseHover += new EventHandler (addDXFFileToolStripMenuItem_MouseOver);
            creatDrillFileFromHoleCentersToolStripMenuItem.Name = "creatDrillFileFromHoleCentersToolStripMenuItem";
            componentResourceManager.ApplyResources (creatDrillFileFromHoleCentersToolStripMenuItem, "creatDrillFileFromHoleCentersToolStripMenuItem");
            creatDrillFileFromHoleCentersToolStripMenuItem.Click += new EventHandler (creatDrillFileFromHoleCentersToolStripMenuItem_Click);
            tsmiAddText.DropDownItems.AddRange (new ToolStripItem[1]
            {
                (ToolStripItem) newTextObjectToolStripMenuItem
            });
            componentResourceManager.ApplyResources (tsmiAddText, "tsmiAddText");
            tsmiAddText.Image = Repetrel.Properties.Resources.file_txt_highlight;
            tsmiAddText.Name = "tsmiAddText";
            tsmiAddText.Click += new EventHandler (addHyTextFileToolStripMenuItem_Click);
            tsmiAddText.MouseHover += new EventHandler (addHyTextFileToolStripMenuItem_MouseOver);
            newTextObjectToolStripMenuItem.Name = "newTextObjectToolStripMenuItem";
            newTextObjectToolStripMenuItem.Tag = "HYTXT";
            componentResourceManager.ApplyResources (newTextObjectToolStripMenuItem, "newTextObjectToolStripMenuItem");
            newTextObjectToolStripMenuItem.Click += new EventHandler (newTextObjectToolStripMenuItem_Click);
            aDDCNCFILEToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[3]
            {
                (ToolStripItem) TSMIImportRawTextGCode,
                (ToolStripItem) TSMIImportSimplyCamFile,
                (ToolStripItem) TSMIImportKarlsCNCGCODE
            });
            componentResourceManager.ApplyResources (aDDCNCFILEToolStripMenuItem, "aDDCNCFILEToolStripMenuItem");
            aDDCNCFILEToolStripMenuItem.Image = Repetrel.Properties.Resources.file_cnc_highlight;
            aDDCNCFILEToolStripMenuItem.Name = "aDDCNCFILEToolStripMenuItem";
            aDDCNCFILEToolStripMenuItem.Click += new EventHandler (aDDCNCFILEToolStripMenuItem_Click);
            TSMIImportRawTextGCode.Name = "TSMIImportRawTextGCode";
            componentResourceManager.ApplyResources (TSMIImportRawTextGCode, "TSMIImportRawTextGCode");
            TSMIImportSimplyCamFile.Name = "TSMIImportSimplyCamFile";
            componentResourceManager.ApplyResources (TSMIImportSimplyCamFile, "TSMIImportSimplyCamFile");
            TSMIImportSimplyCamFile.Click += new EventHandler (TSMIImportSimplyCamFile_Click);
            TSMIImportKarlsCNCGCODE.Name = "TSMIImportEvnovanCNCGCODE";
            componentResourceManager.ApplyResources (TSMIImportKarlsCNCGCODE, "TSMIImportEvnovanCNCGCODE");
            TSMIImportKarlsCNCGCODE.Click += new EventHandler (TSMIImportEvnovanCNCGCODE_Click);
            pCBFIleToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[6]
            {
                (ToolStripItem) addDrillFileToolStripMenuItem,
                (ToolStripItem) addGerberToolStripMenuItem,
                (ToolStripItem) addFlatCamCNCFileToolStripMenuItem,
                (ToolStripItem) pickAndPlaceGridToolStripMenuItem,
                (ToolStripItem) importDipTraceASCFileToolStripMenuItem,
                (ToolStripItem) iMPORTEASYEDAPNPFileToolStripMenuItem
            });
            componentResourceManager.ApplyResources (pCBFIleToolStripMenuItem, "pCBFIleToolStripMenuItem");
            pCBFIleToolStripMenuItem.Image = Repetrel.Properties.Resources.file_pcb_highlight;
            pCBFIleToolStripMenuItem.Name = "pCBFIleToolStripMenuItem";
            pCBFIleToolStripMenuItem.Click += new EventHandler (pCBFIleToolStripMenuItem_Click);
            addDrillFileToolStripMenuItem.Image = Repetrel.Properties.Resources.file_drill_highlight;
            componentResourceManager.ApplyResources (addDrillFileToolStripMenuItem, "addDrillFileToolStripMenuItem");
            addDrillFileToolStripMenuItem.Name = "addDrillFileToolStripMenuItem";
            addDrillFileToolStripMenuItem.Click += new EventHandler (addDrillFileToolStripMenuItem_Click);
            addDrillFileToolStripMenuItem.MouseHover += new EventHandler (addDrillFileToolStripMenuItem_MouseOver);
            addGerberToolStripMenuItem.Image = Repetrel.Properties.Resources.file_gbr_highlight;
            componentResourceManager.ApplyResources (addGerberToolStripMenuItem, "addGerberToolStripMenuItem");
            addGerberToolStripMenuItem.Name = "addGerberToolStripMenuItem";
            addGerberToolStripMenuItem.Click += new EventHandler (addGerberFileToolStripMenuItem_Click);
            addGerberToolStripMenuItem.MouseHover += new EventHandler (addGerberFileToolStripMenuItem_MouseOver);
            addFlatCamCNCFileToolStripMenuItem.Name = "addFlatCamCNCFileToolStripMenuItem";
            componentResourceManager.ApplyResources (addFlatCamCNCFileToolStripMenuItem, "addFlatCamCNCFileToolStripMenuItem");
            addFlatCamCNCFileToolStripMenuItem.Click += new EventHandler (addFlatCamCNCFileToolStripMenuItem_Click);
            pickAndPlaceGridToolStripMenuItem.Image = Repetrel.Properties.Resources.file_csv_highlight;
            componentResourceManager.ApplyResources (pickAndPlaceGridToolStripMenuItem, "pickAndPlaceGridToolStripMenuItem");
            pickAndPlaceGridToolStripMenuItem.Name = "pickAndPlaceGridToolStripMenuItem";
            pickAndPlaceGridToolStripMenuItem.Click += new EventHandler (pickAndPlaceGridToolStripMenuItem_Click);
            pickAndPlaceGridToolStripMenuItem.MouseHover += new EventHandler (pickAndPlaceGridToolStripMenuItem_MouseHover);
            importDipTraceASCFileToolStripMenuItem.Name = "importDipTraceASCFileToolStripMenuItem";
            componentResourceManager.ApplyResources (importDipTraceASCFileToolStripMenuItem, "importDipTraceASCFileToolStripMenuItem");
            importDipTraceASCFileToolStripMenuItem.Click += new EventHandler (importDipTraceASCFileToolStripMenuItem_Click);
            iMPORTEASYEDAPNPFileToolStripMenuItem.Name = "iMPORTEASYEDAPNPFileToolStripMenuItem";
            componentResourceManager.ApplyResources (iMPORTEASYEDAPNPFileToolStripMenuItem, "iMPORTEASYEDAPNPFileToolStripMenuItem");
            iMPORTEASYEDAPNPFileToolStripMenuItem.Click += new EventHandler (iMPORTEASYEDAPNPFileToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (TSMIAddHyBMPFileToTreeView, "TSMIAddHyBMPFileToTreeView");
            TSMIAddHyBMPFileToTreeView.Image = Repetrel.Properties.Resources.file_hybmp_highlight;
            TSMIAddHyBMPFileToTreeView.Name = "TSMIAddHyBMPFileToTreeView";
            TSMIAddHyBMPFileToTreeView.Click += new EventHandler (addHYBMPFIleToolStripMenuItem_Click);
            TSMIAddHyBMPFileToTreeView.MouseHover += new EventHandler (addHYBMPFIleToolStripMenuItem_MouseOver);
            TSMIFeature.DropDownItems.AddRange (new ToolStripItem[5]
            {
                (ToolStripItem) tsmiAddPhoto,
                (ToolStripItem) tsmiAddCom,
                (ToolStripItem) tsmiAddPause,
                (ToolStripItem) addSMSToolStripMenuItem,
                (ToolStripItem) addShellCommandToolStripMenuItem
            });
            componentResourceManager.ApplyResources (TSMIFeature, "TSMIFeature");
            TSMIFeature.Name = "TSMIFeature";
            tsmiAddPhoto.Name = "tsmiAddPhoto";
            componentResourceManager.ApplyResources (tsmiAddPhoto, "tsmiAddPhoto");
            tsmiAddPhoto.Click += new EventHandler (addPhotoToolStripMenuItem_Click);
            tsmiAddCom.Name = "tsmiAddCom";
            componentResourceManager.ApplyResources (tsmiAddCom, "tsmiAddCom");
            tsmiAddCom.Click += new EventHandler (addCOMActionToolStripMenuItem_Click);
            tsmiAddPause.Name = "tsmiAddPause";
            componentResourceManager.ApplyResources (tsmiAddPause, "tsmiAddPause");
            addSMSToolStripMenuItem.Name = "addSMSToolStripMenuItem";
            componentResourceManager.ApplyResources (addSMSToolStripMenuItem, "addSMSToolStripMenuItem");
            addSMSToolStripMenuItem.Click += new EventHandler (addSMSToolStripMenuItem_Click);
            addShellCommandToolStripMenuItem.Name = "addShellCommandToolStripMenuItem";
            componentResourceManager.ApplyResources (addShellCommandToolStripMenuItem, "addShellCommandToolStripMenuItem");
            addShellCommandToolStripMenuItem.Click += new EventHandler (addShellCommandToolStripMenuItem_Click);
            TSMIAddHPGLFileToTreeView.DropDownItems.AddRange (new ToolStripItem[1]
            {
                (ToolStripItem) toolStripMenuItemIceSLSVG
            });
            componentResourceManager.ApplyResources (TSMIAddHPGLFileToTreeView, "TSMIAddHPGLFileToTreeView");
            TSMIAddHPGLFileToTreeView.Image = Repetrel.Properties.Resources.file_hpgl_highlight;
            TSMIAddHPGLFileToTreeView.Name = "TSMIAddHPGLFileToTreeView";
            TSMIAddHPGLFileToTreeView.Click += new EventHandler (addHPGLFIleToolStripMenuItem_Click);
            TSMIAddHPGLFileToTreeView.MouseHover += new EventHandler (addHPGLFIleToolStripMenuItem_MouseOver);
            toolStripMenuItemIceSLSVG.Name = "toolStripMenuItemIceSLSVG";
            componentResourceManager.ApplyResources (toolStripMenuItemIceSLSVG, "toolStripMenuItemIceSLSVG");
            toolStripMenuItemIceSLSVG.Click += new EventHandler (toolStripMenuItemIceSLSVG_Click);
            componentResourceManager.ApplyResources (aDDPointCloudToolStripMenuItem, "aDDPointCloudToolStripMenuItem");
            aDDPointCloudToolStripMenuItem.Image = Repetrel.Properties.Resources.file_pcd_highlight;
            aDDPointCloudToolStripMenuItem.Name = "aDDPointCloudToolStripMenuItem";
            aDDPointCloudToolStripMenuItem.Click += new EventHandler (addPCDLFIleToolStripMenuItem_Click);
            aDDPointCloudToolStripMenuItem.MouseHover += new EventHandler (addPCDLFIleToolStripMenuItem_MouseOver);
            componentResourceManager.ApplyResources (TSMIOpenViewPDF, "TSMIOpenViewPDF");
            TSMIOpenViewPDF.Image = Repetrel.Properties.Resources.file_pdf_highlight;
            TSMIOpenViewPDF.Name = "TSMIOpenViewPDF";
            TSMIOpenViewPDF.Click += new EventHandler (TSMIAddPictureToTreeview_Click);
            TSMIOpenViewPDF.MouseHover += new EventHandler (TSMIAddPictureToTreeview_MouseHover);
            componentResourceManager.ApplyResources (TSMIDeleteAll, "TSMIDeleteAll");
            TSMIDeleteAll.Image = Repetrel.Properties.Resources.remove_32x32;
            TSMIDeleteAll.Name = "TSMIDeleteAll";
            TSMIDeleteAll.Click += new EventHandler (toolStripMenuItemAllDelete_Click);
            TSMIEdit_AddObjects.DropDownItems.AddRange (new ToolStripItem[14]
            {
                (ToolStripItem) toolStripMenuItemInsertM660,
                (ToolStripItem) aUTOINSERTCODEToolStripMenuItem,
                (ToolStripItem) toolStripMenuItemCopy,
                (ToolStripItem) toolStripMenuItemPaste,
                (ToolStripItem) toolStripMenuItemFind,
                (ToolStripItem) toolStripMenuItemDeleteSelection,
                (ToolStripItem) toolStripMenuItemUndo,
                (ToolStripItem) toolStripMenuItemRedo,
                (ToolStripItem) toolStripMenuItemSelectAll,
                (ToolStripItem) toolStripMenuItemSelectCaretEnd,
                (ToolStripItem) toolStripMenuItemComment,
                (ToolStripItem) toolStripMenuRemoveLineNumber,
                (ToolStripItem) toolStripMenuItemRefresh3dView,
                (ToolStripItem) insertG54OffsetToolStripMenuItem
            });
            componentResourceManager.ApplyResources (TSMIEdit_AddObjects, "TSMIEdit_AddObjects");
            TSMIEdit_AddObjects.Image = Repetrel.Properties.Resources.editor_32x32;
            TSMIEdit_AddObjects.Name = "TSMIEdit_AddObjects";
            toolStripMenuItemInsertM660.DropDownItems.AddRange (new ToolStripItem[10]
            {
                (ToolStripItem) m660T1ToolStripMenuItem,
                (ToolStripItem) m660T2ToolStripMenuItem,
                (ToolStripItem) m660T3ToolStripMenuItem,
                (ToolStripItem) m660T4ToolStripMenuItem,
                (ToolStripItem) m660T5ToolStripMenuItem,
                (ToolStripItem) m660T6ToolStripMenuItem,
                (ToolStripItem) m660T7ToolStripMenuItem,
                (ToolStripItem) m660T8ToolStripMenuItem,
                (ToolStripItem) m660T9ToolStripMenuItem,
                (ToolStripItem) m660T10ToolStripMenuItem
            });
            componentResourceManager.ApplyResources (toolStripMenuItemInsertM660, "toolStripMenuItemInsertM660");
            toolStripMenuItemInsertM660.Name = "toolStripMenuItemInsertM660";
            m660T1ToolStripMenuItem.Name = "m660T1ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T1ToolStripMenuItem, "m660T1ToolStripMenuItem");
            m660T1ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T2ToolStripMenuItem.Name = "m660T2ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T2ToolStripMenuItem, "m660T2ToolStripMenuItem");
            m660T2ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T3ToolStripMenuItem.Name = "m660T3ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T3ToolStripMenuItem, "m660T3ToolStripMenuItem");
            m660T3ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T4ToolStripMenuItem.Name = "m660T4ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T4ToolStripMenuItem, "m660T4ToolStripMenuItem");
            m660T4ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T5ToolStripMenuItem.Name = "m660T5ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T5ToolStripMenuItem, "m660T5ToolStripMenuItem");
            m660T5ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T6ToolStripMenuItem.Name = "m660T6ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T6ToolStripMenuItem, "m660T6ToolStripMenuItem");
            m660T6ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T7ToolStripMenuItem.Name = "m660T7ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T7ToolStripMenuItem, "m660T7ToolStripMenuItem");
            m660T7ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T8ToolStripMenuItem.Name = "m660T8ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T8ToolStripMenuItem, "m660T8ToolStripMenuItem");
            m660T8ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T9ToolStripMenuItem.Name = "m660T9ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T9ToolStripMenuItem, "m660T9ToolStripMenuItem");
            m660T9ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            m660T10ToolStripMenuItem.Name = "m660T10ToolStripMenuItem";
            componentResourceManager.ApplyResources (m660T10ToolStripMenuItem, "m660T10ToolStripMenuItem");
            m660T10ToolStripMenuItem.Click += new EventHandler (m660T7ToolStripMenuItem_Click);
            aUTOINSERTCODEToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[10]
            {
                (ToolStripItem) toolStripMenuItem14,
                (ToolStripItem) toolStripMenuItem32,
                (ToolStripItem) toolStripMenuItem24,
                (ToolStripItem) sTOPToolStripMenuItem,
                (ToolStripItem) chanePrintHeadToToolStripMenuItem,
                (ToolStripItem) changeToPrintHead2ToolStripMenuItem,
                (ToolStripItem) changeToPrintHead3ToolStripMenuItem,
                (ToolStripItem) changeToPrintHead4ToolStripMenuItem,
                (ToolStripItem) lOLLIPOPAutoGenerateGcodeToolStripMenuItem,
                (ToolStripItem) headCleanCodeFromFileToolStripMenuItem
            });
            componentResourceManager.ApplyResources (aUTOINSERTCODEToolStripMenuItem, "aUTOINSERTCODEToolStripMenuItem");
            aUTOINSERTCODEToolStripMenuItem.Name = "aUTOINSERTCODEToolStripMenuItem";
            toolStripMenuItem14.DropDownItems.AddRange (new ToolStripItem[8]
            {
                (ToolStripItem) toolStripMenuItem16,
                (ToolStripItem) toolStripMenuItem15,
                (ToolStripItem) toolStripMenuItem17,
                (ToolStripItem) toolStripMenuItem18,
                (ToolStripItem) toolStripMenuItem19,
                (ToolStripItem) toolStripMenuItem20,
                (ToolStripItem) toolStripMenuItem21,
                (ToolStripItem) toolStripMenuItem22
            });
            componentResourceManager.ApplyResources (toolStripMenuItem14, "toolStripMenuItem14");
            toolStripMenuItem14.Name = "toolStripMenuItem14";
            toolStripMenuItem16.Name = "toolStripMenuItem16";
            componentResourceManager.ApplyResources (toolStripMenuItem16, "toolStripMenuItem16");
            toolStripMenuItem16.Click += new EventHandler (toolStripMenuItem16_Click);
            toolStripMenuItem15.Name = "toolStripMenuItem15";
            componentResourceManager.ApplyResources (toolStripMenuItem15, "toolStripMenuItem15");
            toolStripMenuItem15.Click += new EventHandler (toolStripMenuItem15_Click);
            toolStripMenuItem17.Name = "toolStripMenuItem17";
            componentResourceManager.ApplyResources (toolStripMenuItem17, "toolStripMenuItem17");
            toolStripMenuItem17.Click += new EventHandler (toolStripMenuItem17_Click);
            toolStripMenuItem18.Name = "toolStripMenuItem18";
            componentResourceManager.ApplyResources (toolStripMenuItem18, "toolStripMenuItem18");
            toolStripMenuItem18.Click += new EventHandler (toolStripMenuItem18_Click);
            toolStripMenuItem19.Name = "toolStripMenuItem19";
            componentResourceManager.ApplyResources (toolStripMenuItem19, "toolStripMenuItem19");
            toolStripMenuItem19.Click += new EventHandler (toolStripMenuItem19_Click);
            toolStripMenuItem20.Name = "toolStripMenuItem20";
            componentResourceManager.ApplyResources (toolStripMenuItem20, "toolStripMenuItem20");
            toolStripMenuItem20.Click += new EventHandler (toolStripMenuItem20_Click);
            toolStripMenuItem21.Name = "toolStripMenuItem21";
            componentResourceManager.ApplyResources (toolStripMenuItem21, "toolStripMenuItem21");
            toolStripMenuItem21.Click += new EventHandler (toolStripMenuItem21_Click);
            toolStripMenuItem22.Name = "toolStripMenuItem22";
            componentResourceManager.ApplyResources (toolStripMenuItem22, "toolStripMenuItem22");
            toolStripMenuItem22.Click += new EventHandler (toolStripMenuItem22_Click);
            toolStripMenuItem32.DropDownItems.AddRange (new ToolStripItem[7]
            {
                (ToolStripItem) toolStripMenuItem33,
                (ToolStripItem) toolStripMenuItem34,
                (ToolStripItem) toolStripMenuItem35,
                (ToolStripItem) toolStripMenuItem36,
                (ToolStripItem) toolStripMenuItem38,
                (ToolStripItem) toolStripMenuItem37,
                (ToolStripItem) toolStripMenuItem39
            });
            componentResourceManager.ApplyResources (toolStripMenuItem32, "toolStripMenuItem32");
            toolStripMenuItem32.Name = "toolStripMenuItem32";
            componentResourceManager.ApplyResources (toolStripMenuItem33, "toolStripMenuItem33");
            toolStripMenuItem33.Name = "toolStripMenuItem33";
            toolStripMenuItem33.Click += new EventHandler (TSMISETTEMP180_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem34, "toolStripMenuItem34");
            toolStripMenuItem34.Name = "toolStripMenuItem34";
            toolStripMenuItem34.Click += new EventHandler (TSMISETTEMP190_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem35, "toolStripMenuItem35");
            toolStripMenuItem35.Name = "toolStripMenuItem35";
            toolStripMenuItem35.Click += new EventHandler (TSMISETTEMP200_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem36, "toolStripMenuItem36");
            toolStripMenuItem36.Name = "toolStripMenuItem36";
            toolStripMenuItem36.Click += new EventHandler (TSMISETTEMP210_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem38, "toolStripMenuItem38");
            toolStripMenuItem38.Name = "toolStripMenuItem38";
            toolStripMenuItem38.Click += new EventHandler (TSMISETTEMP220_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem37, "toolStripMenuItem37");
            toolStripMenuItem37.Name = "toolStripMenuItem37";
            toolStripMenuItem37.Click += new EventHandler (TSMISETTEMP230_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem39, "toolStripMenuItem39");
            toolStripMenuItem39.Name = "toolStripMenuItem39";
            toolStripMenuItem39.Click += new EventHandler (TSMISETTEMP240_Click);
            toolStripMenuItem24.DropDownItems.AddRange (new ToolStripItem[7]
            {
                (ToolStripItem) toolStripMenuItem25,
                (ToolStripItem) toolStripMenuItem26,
                (ToolStripItem) toolStripMenuItem27,
                (ToolStripItem) toolStripMenuItem28,
                (ToolStripItem) toolStripMenuItem29,
                (ToolStripItem) toolStripMenuItem30,
                (ToolStripItem) toolStripMenuItem31
            });
            componentResourceManager.ApplyResources (toolStripMenuItem24, "toolStripMenuItem24");
            toolStripMenuItem24.Name = "toolStripMenuItem24";
            toolStripMenuItem25.Name = "toolStripMenuItem25";
            componentResourceManager.ApplyResources (toolStripMenuItem25, "toolStripMenuItem25");
            toolStripMenuItem25.Click += new EventHandler (toolStripMenuItem25_Click);
            toolStripMenuItem26.Name = "toolStripMenuItem26";
            componentResourceManager.ApplyResources (toolStripMenuItem26, "toolStripMenuItem26");
            toolStripMenuItem26.Click += new EventHandler (toolStripMenuItem26_Click);
            toolStripMenuItem27.Name = "toolStripMenuItem27";
            componentResourceManager.ApplyResources (toolStripMenuItem27, "toolStripMenuItem27");
            toolStripMenuItem27.Click += new EventHandler (toolStripMenuItem27_Click);
            toolStripMenuItem28.Name = "toolStripMenuItem28";
            componentResourceManager.ApplyResources (toolStripMenuItem28, "toolStripMenuItem28");
            toolStripMenuItem28.Click += new EventHandler (toolStripMenuItem28_Click);
            toolStripMenuItem29.Name = "toolStripMenuItem29";
            componentResourceManager.ApplyResources (toolStripMenuItem29, "toolStripMenuItem29");
            toolStripMenuItem29.Click += new EventHandler (toolStripMenuItem29_Click);
            toolStripMenuItem30.Name = "toolStripMenuItem30";
            componentResourceManager.ApplyResources (toolStripMenuItem30, "toolStripMenuItem30");
            toolStripMenuItem30.Click += new EventHandler (toolStripMenuItem30_Click);
            componentResourceManager.ApplyResources (toolStripMenuItem31, "toolStripMenuItem31");
            toolStripMenuItem31.Name = "toolStripMenuItem31";
            toolStripMenuItem31.Click += new EventHandler (toolStripMenuItem31_Click);
            componentResourceManager.ApplyResources (sTOPToolStripMenuItem, "sTOPToolStripMenuItem");
            sTOPToolStripMenuItem.Name = "sTOPToolStripMenuItem";
            sTOPToolStripMenuItem.Click += new EventHandler (sTOPToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (chanePrintHeadToToolStripMenuItem, "chanePrintHeadToToolStripMenuItem");
            chanePrintHeadToToolStripMenuItem.Name = "chanePrintHeadToToolStripMenuItem";
            chanePrintHeadToToolStripMenuItem.Click += new EventHandler (chanePrintHeadToToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (changeToPrintHead2ToolStripMenuItem, "changeToPrintHead2ToolStripMenuItem");
            changeToPrintHead2ToolStripMenuItem.Name = "changeToPrintHead2ToolStripMenuItem";
            changeToPrintHead2ToolStripMenuItem.Click += new EventHandler (changeToPrintHead2ToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (changeToPrintHead3ToolStripMenuItem, "changeToPrintHead3ToolStripMenuItem");
            changeToPrintHead3ToolStripMenuItem.Name = "changeToPrintHead3ToolStripMenuItem";
            changeToPrintHead3ToolStripMenuItem.Click += new EventHandler (changeToPrintHead3ToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (changeToPrintHead4ToolStripMenuItem, "changeToPrintHead4ToolStripMenuItem");
            changeToPrintHead4ToolStripMenuItem.Name = "changeToPrintHead4ToolStripMenuItem";
            changeToPrintHead4ToolStripMenuItem.Click += new EventHandler (changeToPrintHead4ToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (lOLLIPOPAutoGenerateGcodeToolStripMenuItem, "lOLLIPOPAutoGenerateGcodeToolStripMenuItem");
            lOLLIPOPAutoGenerateGcodeToolStripMenuItem.Name = "lOLLIPOPAutoGenerateGcodeToolStripMenuItem";
            lOLLIPOPAutoGenerateGcodeToolStripMenuItem.Click += new EventHandler (lOLLIPOPAutoGenerateGcodeToolStripMenuItem_Click);
            headCleanCodeFromFileToolStripMenuItem.Name = "headCleanCodeFromFileToolStripMenuItem";
            componentResourceManager.ApplyResources (headCleanCodeFromFileToolStripMenuItem, "headCleanCodeFromFileToolStripMenuItem");
            headCleanCodeFromFileToolStripMenuItem.Click += new EventHandler (headCleanCodeFromFileToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemCopy, "toolStripMenuItemCopy");
            toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            toolStripMenuItemCopy.Click += new EventHandler (gcodeEditorCopyToolStripMenuItem_Click);
            toolStripMenuItemPaste.DropDownItems.AddRange (new ToolStripItem[3]
            {
                (ToolStripItem) pasteModifiedSImplyCamCodeToolStripMenuItem,
                (ToolStripItem) convertToMmAndPasteToolStripMenuItem,
                (ToolStripItem) pasteModifiedCNCCodeToolStripMenuItem
            });
            componentResourceManager.ApplyResources (toolStripMenuItemPaste, "toolStripMenuItemPaste");
            toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            toolStripMenuItemPaste.Click += new EventHandler (gcodeEditorPasteToolStripMenuItem_Click);
            pasteModifiedSImplyCamCodeToolStripMenuItem.Name = "pasteModifiedSImplyCamCodeToolStripMenuItem";
            componentResourceManager.ApplyResources (pasteModifiedSImplyCamCodeToolStripMenuItem, "pasteModifiedSImplyCamCodeToolStripMenuItem");
            pasteModifiedSImplyCamCodeToolStripMenuItem.Click += new EventHandler (pasteModifiedSImplyCamCodeToolStripMenuItem_Click);
            convertToMmAndPasteToolStripMenuItem.Name = "convertToMmAndPasteToolStripMenuItem";
            componentResourceManager.ApplyResources (convertToMmAndPasteToolStripMenuItem, "convertToMmAndPasteToolStripMenuItem");
            convertToMmAndPasteToolStripMenuItem.Click += new EventHandler (convertToMmAndPasteToolStripMenuItem_Click);
            pasteModifiedCNCCodeToolStripMenuItem.Name = "pasteModifiedCNCCodeToolStripMenuItem";
            componentResourceManager.ApplyResources (pasteModifiedCNCCodeToolStripMenuItem, "pasteModifiedCNCCodeToolStripMenuItem");
            pasteModifiedCNCCodeToolStripMenuItem.Click += new EventHandler (pasteModifiedCNCCodeToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemFind, "toolStripMenuItemFind");
            toolStripMenuItemFind.Name = "toolStripMenuItemFind";
            toolStripMenuItemFind.Click += new EventHandler (gcodeEditorFindToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemDeleteSelection, "toolStripMenuItemDeleteSelection");
            toolStripMenuItemDeleteSelection.Name = "toolStripMenuItemDeleteSelection";
            toolStripMenuItemDeleteSelection.Click += new EventHandler (gcodeEditorDeleteSectionToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemUndo, "toolStripMenuItemUndo");
            toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            toolStripMenuItemUndo.Click += new EventHandler (gcodeEditorUndoToolStripMenuItem1_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemRedo, "toolStripMenuItemRedo");
            toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            toolStripMenuItemRedo.Click += new EventHandler (gcodeEditorRedoToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemSelectAll, "toolStripMenuItemSelectAll");
            toolStripMenuItemSelectAll.Name = "toolStripMenuItemSelectAll";
            toolStripMenuItemSelectAll.Click += new EventHandler (gcodeEditorSelectALLToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemSelectCaretEnd, "toolStripMenuItemSelectCaretEnd");
            toolStripMenuItemSelectCaretEnd.Name = "toolStripMenuItemSelectCaretEnd";
            toolStripMenuItemSelectCaretEnd.Click += new EventHandler (selectFromCursorToEndOfFileToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemComment, "toolStripMenuItemComment");
            toolStripMenuItemComment.Name = "toolStripMenuItemComment";
            toolStripMenuItemComment.Click += new EventHandler (gcodeEditorCommentOutSelectionToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuRemoveLineNumber, "toolStripMenuRemoveLineNumber");
            toolStripMenuRemoveLineNumber.Name = "toolStripMenuRemoveLineNumber";
            toolStripMenuRemoveLineNumber.Click += new EventHandler (removeLineNumbersToolStripMenuItem_Click);
            componentResourceManager.ApplyResources (toolStripMenuItemRefresh3dView, "toolStripMenuItemRefresh3dView");
            toolStripMenuItemRefresh3dView.Name = "toolStripMenuItemRefresh3dView";
            toolStripMenuItemRefresh3dView.Click += new EventHandler (rEDRAWGCODEToolStripMenuItem_Click);
            insertG54OffsetToolStripMenuItem.Name = "insertG54OffsetToolStripMenuItem";
            componentResourceManager.ApplyResources (insertG54OffsetToolStripMenuItem, "insertG54OffsetToolStripMenuItem");
            insertG54OffsetToolStripMenuItem.Click += new EventHandler (insertG54OffsetToolStripMenuItem_Click);
            TSMISelectFavortieRecipes.DropDownItems.AddRange (new ToolStripItem[4]
            {
                (ToolStripItem) selectFavoriteRecipeToolStripMenuItem,
                (ToolStripItem) emo25FavoriteRecipeToolStripMenuItem,
                (ToolStripItem) laserFavoriteToolStripMenuItem,
                (ToolStripItem) drillHeadFavoriteRecipeToolStripMenuItem
            });
            componentResourceManager.ApplyResources (TSMISelectFavortieRecipes, "TSMISelectFavortieRecipes");
            TSMISelectFavortieRecipes.Image = Repetrel.Properties.Resources.receipe_32x32;
            TSMISelectFavortieRecipes.Name = "TSMISelectFavortieRecipes";
            selectFavoriteRecipeToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[4]
            {
                (ToolStripItem) micornToolStripMenuItem,
                (ToolStripItem) micronToolStripMenuItem,
                (ToolStripItem) micronToolStripMenuItem1,
                (ToolStripItem) micronToolStripMenuItem2
            });
            componentResourceManager.ApplyResources (selectFavoriteRecipeToolStripMenuItem, "selectFavoriteRecipeToolStripMenuItem");
            selectFavoriteRecipeToolStripMenuItem.Name = "selectFavoriteRecipeToolStripMenuItem";
            micornToolStripMenuItem.Name = "micornToolStripMenuItem";
            componentResourceManager.ApplyResources (micornToolStripMenuItem, "micornToolStripMenuItem");
            micronToolStripMenuItem.Name = "micronToolStripMenuItem";
            componentResourceManager.ApplyResources (micronToolStripMenuItem, "micronToolStripMenuItem");
            micronToolStripMenuItem1.Name = "micronToolStripMenuItem1";
            componentResourceManager.ApplyResources (micronToolStripMenuItem1, "micronToolStripMenuItem1");
            micronToolStripMenuItem2.Name = "micronToolStripMenuItem2";
            componentResourceManager.ApplyResources (micronToolStripMenuItem2, "micronToolStripMenuItem2");
            emo25FavoriteRecipeToolStripMenuItem.DropDownItems.AddRange (new ToolStripItem[4]
            {
                (ToolStripItem) micronToolStripMenuItem3,
                (ToolStripItem) micronToolStripMenuItem4,
                (ToolStripItem) micronToolStripMenuItem5,
                (ToolStripItem) micronToolStripMenuItem6
            });
        }
    }
}
