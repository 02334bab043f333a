/*
 * Wires the form's remaining controls by loading each one's layout and text from the
 * ProjectComposer resources, then setting its name, parent and handlers. The shared parameter menu
 * passes its SourceControl on, so one set of handlers serves every numeric box it is attached to.
 */
using System.ComponentModel;

namespace Repetrel
{
    public partial class ProjectComposer
    {
        /// <summary>
        /// The controls the other parts create but do not place: the helper tab control and its
        /// pages (find and replace, G-code selection, text profile, G1 speed, simulator, mold, quick
        /// slice, helper code, bitmap), the drop-downs of the G-code menu, the parameter and cutter
        /// context menus, and the timers. Each gets its name, its parent and the handlers that exist
        /// for it.
        /// </summary>
        private void InitializeComponentPart5()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectComposer));
            //
            // emo25FavoriteRecipeToolStripMenuItem
            //
            resources.ApplyResources(this.emo25FavoriteRecipeToolStripMenuItem, "emo25FavoriteRecipeToolStripMenuItem");
            this.emo25FavoriteRecipeToolStripMenuItem.Name = "emo25FavoriteRecipeToolStripMenuItem";
            //
            // micronToolStripMenuItem3
            //
            resources.ApplyResources(this.micronToolStripMenuItem3, "micronToolStripMenuItem3");
            this.micronToolStripMenuItem3.Name = "micronToolStripMenuItem3";
            //
            // micronToolStripMenuItem4
            //
            resources.ApplyResources(this.micronToolStripMenuItem4, "micronToolStripMenuItem4");
            this.micronToolStripMenuItem4.Name = "micronToolStripMenuItem4";
            //
            // micronToolStripMenuItem5
            //
            resources.ApplyResources(this.micronToolStripMenuItem5, "micronToolStripMenuItem5");
            this.micronToolStripMenuItem5.Name = "micronToolStripMenuItem5";
            //
            // micronToolStripMenuItem6
            //
            resources.ApplyResources(this.micronToolStripMenuItem6, "micronToolStripMenuItem6");
            this.micronToolStripMenuItem6.Name = "micronToolStripMenuItem6";
            //
            // laserFavoriteToolStripMenuItem
            //
            resources.ApplyResources(this.laserFavoriteToolStripMenuItem, "laserFavoriteToolStripMenuItem");
            this.laserFavoriteToolStripMenuItem.Name = "laserFavoriteToolStripMenuItem";
            //
            // drillHeadFavoriteRecipeToolStripMenuItem
            //
            resources.ApplyResources(this.drillHeadFavoriteRecipeToolStripMenuItem, "drillHeadFavoriteRecipeToolStripMenuItem");
            this.drillHeadFavoriteRecipeToolStripMenuItem.Name = "drillHeadFavoriteRecipeToolStripMenuItem";
            this.drillHeadFavoriteRecipeToolStripMenuItem.MouseHover += new System.EventHandler(this.drillHeadFavoriteRecipeToolStripMenuItem_MouseHover);
            //
            // TSMIConvertToGcode
            //
            this.TSMIConvertToGcode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem47,
            this.openSlic3rMultiPrintEditorToolStripMenuItem,
            this.TSMISliceSelectedStls,
            this.slicePrintToolStripMenuItem,
            this.toolStripMenuItem49,
            this.sliceAndSvgStripMenuItem,
            this.toolStripSeparator4,
            this.convertDxfAndTestToGcodeToolStripMenuItem,
            this.toolStripMenuItemCreateRasterGcode,
            this.createGcodeForJobToolStripMenuItem,
            this.toolStripSeparator3,
            this.pRINTSELECTIONToolStripMenuItem,
            this.printFromCursorToolStripMenuItem,
            this.pRINTJOBToolStripMenuItem,
            this.waterLinePrintToolStripMenuItem,
            this.startProbeScaneToolStripMenuItem,
            this.addACTIONToolStripMenuItem});
            resources.ApplyResources(this.TSMIConvertToGcode, "TSMIConvertToGcode");
            this.TSMIConvertToGcode.Name = "TSMIConvertToGcode";
            this.TSMIConvertToGcode.DropDownOpening += new System.EventHandler(this.TSMIConvertToGcode_DropDownOpening);
            //
            // photoheaderToolStripMenuItem
            //
            resources.ApplyResources(this.photoheaderToolStripMenuItem, "photoheaderToolStripMenuItem");
            this.photoheaderToolStripMenuItem.Name = "photoheaderToolStripMenuItem";
            //
            // NUDDPmm
            //
            resources.ApplyResources(this.NUDDPmm, "NUDDPmm");
            this.NUDDPmm.Name = "NUDDPmm";
            this.NUDDPmm.Minimum = 1;
            this.NUDDPmm.Value = 10;
            this.NUDDPmm.ValueChanged += new System.EventHandler(this.LatheSettings_ValueChanged);
            //
            // button16
            //
            resources.ApplyResources(this.button16, "button16");
            this.button16.Name = "button16";
            this.button16.Click += new System.EventHandler(this.button16_Click);
            //
            // buttonCreateSpiralToe
            //
            resources.ApplyResources(this.buttonCreateSpiralToe, "buttonCreateSpiralToe");
            this.buttonCreateSpiralToe.Name = "buttonCreateSpiralToe";
            this.buttonCreateSpiralToe.Click += new System.EventHandler(this.buttonCreateSpiralToe_Click);
            //
            // buttonCreatePrimeTestCode
            //
            resources.ApplyResources(this.buttonCreatePrimeTestCode, "buttonCreatePrimeTestCode");
            this.buttonCreatePrimeTestCode.Name = "buttonCreatePrimeTestCode";
            this.buttonCreatePrimeTestCode.Click += new System.EventHandler(this.buttonCreatePrimeTestCode_Click);
            //
            // NUDPrimeTestDeltaTime
            //
            resources.ApplyResources(this.NUDPrimeTestDeltaTime, "NUDPrimeTestDeltaTime");
            this.NUDPrimeTestDeltaTime.Name = "NUDPrimeTestDeltaTime";
            //
            // NUDPrimeStartingTime
            //
            resources.ApplyResources(this.NUDPrimeStartingTime, "NUDPrimeStartingTime");
            this.NUDPrimeStartingTime.Name = "NUDPrimeStartingTime";
            //
            // NUDToolChangeX
            //
            resources.ApplyResources(this.NUDToolChangeX, "NUDToolChangeX");
            this.NUDToolChangeX.Name = "NuDToolChangeX";
            //
            // NUDToolChangeY
            //
            resources.ApplyResources(this.NUDToolChangeY, "NUDToolChangeY");
            this.NUDToolChangeY.Name = "NuDToolChangeY";
            //
            // NUDToolChangeZ
            //
            resources.ApplyResources(this.NUDToolChangeZ, "NUDToolChangeZ");
            this.NUDToolChangeZ.Name = "NuDToolChangeZ";
            //
            // labeldotspermm
            //
            resources.ApplyResources(this.labeldotspermm, "labeldotspermm");
            this.labeldotspermm.Name = "labeldotspermm";
            //
            // labelContrastAdjust
            //
            resources.ApplyResources(this.labelContrastAdjust, "labelContrastAdjust");
            this.labelContrastAdjust.Name = "labelContrastAdjust";
            //
            // NUDContrast
            //
            resources.ApplyResources(this.NUDContrast, "NUDContrast");
            this.NUDContrast.Name = "NUDContrast";
            this.NUDContrast.Minimum = -100;
            this.NUDContrast.ValueChanged += new System.EventHandler(this.LatheSettings_ValueChanged);
            //
            // NUDGamma
            //
            resources.ApplyResources(this.NUDGamma, "NUDGamma");
            this.NUDGamma.Name = "NUDGamma";
            // Gamma in percent (100 leaves the image as it is), contrast from -100 to 100.
            this.NUDGamma.Minimum = 10;
            this.NUDGamma.Maximum = 300;
            this.NUDGamma.Value = 100;
            this.NUDGamma.ValueChanged += new System.EventHandler(this.LatheSettings_ValueChanged);
            //
            // trackBarContrast
            //
            resources.ApplyResources(this.trackBarContrast, "trackBarContrast");
            this.trackBarContrast.Name = "trackBarContrast";
            this.trackBarContrast.Minimum = -100;
            this.trackBarContrast.Maximum = 100;
            this.trackBarContrast.ValueChanged += new System.EventHandler(this.LatheSettings_ValueChanged);
            //
            // trackBarGamma
            //
            resources.ApplyResources(this.trackBarGamma, "trackBarGamma");
            this.trackBarGamma.Name = "trackBarGamma";
            this.trackBarGamma.Minimum = 10;
            this.trackBarGamma.Maximum = 300;
            this.trackBarGamma.Value = 100;
            this.trackBarGamma.ValueChanged += new System.EventHandler(this.LatheSettings_ValueChanged);
            //
            // labelGamaAdjust
            //
            resources.ApplyResources(this.labelGamaAdjust, "labelGamaAdjust");
            this.labelGamaAdjust.Name = "labelGamaAdjust";
            //
            // geTabcontrol1
            //
            this.geTabcontrol1.Controls.Add(this.TPFindReplace);
            this.geTabcontrol1.Controls.Add(this.TPCustomView);
            this.geTabcontrol1.Controls.Add(this.TPTextHelper);
            this.geTabcontrol1.Controls.Add(this.TPG0G1Settings);
            this.geTabcontrol1.Controls.Add(this.TPGcodeSimulator);
            this.geTabcontrol1.Controls.Add(this.tabPage8);
            this.geTabcontrol1.Controls.Add(this.tabPage11);
            this.geTabcontrol1.Controls.Add(this.TPHelperCode);
            this.geTabcontrol1.Controls.Add(this.TPBitmap);
            resources.ApplyResources(this.geTabcontrol1, "geTabcontrol1");
            this.geTabcontrol1.Name = "geTabcontrol1";
            //
            // TPFindReplace
            //
            this.TPFindReplace.Controls.Add(this.panelFindReplace);
            this.TPFindReplace.Controls.Add(this.label85);
            resources.ApplyResources(this.TPFindReplace, "TPFindReplace");
            this.TPFindReplace.Name = "TPFindReplace";
            //
            // TPCustomView
            //
            this.TPCustomView.Controls.Add(this.groupBox6);
            this.TPCustomView.Controls.Add(this.groupBox5);
            this.TPCustomView.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.TPCustomView, "TPCustomView");
            this.TPCustomView.Name = "TPCustomView";
            //
            // TPTextHelper
            //
            this.TPTextHelper.Controls.Add(this.lblPathStartValue);
            this.TPTextHelper.Controls.Add(this.trackbarPathStartPosition);
            this.TPTextHelper.Controls.Add(this.RDProfileOutset);
            this.TPTextHelper.Controls.Add(this.RDProfileMidset);
            this.TPTextHelper.Controls.Add(this.RDProfileInset);
            this.TPTextHelper.Controls.Add(this.CBOffsetPreview);
            this.TPTextHelper.Controls.Add(this.CBOffsetFill);
            this.TPTextHelper.Controls.Add(this.CBOffsetDirectionVisible);
            this.TPTextHelper.Controls.Add(this.CBOffsetOnly);
            this.TPTextHelper.Controls.Add(this.cbDirection);
            this.TPTextHelper.Controls.Add(this.NUDOffsetSpace);
            this.TPTextHelper.Controls.Add(this.NUDLines);
            this.TPTextHelper.Controls.Add(this.lblOption);
            this.TPTextHelper.Controls.Add(this.lblPathStart);
            this.TPTextHelper.Controls.Add(this.label13);
            this.TPTextHelper.Controls.Add(this.lblDirection);
            this.TPTextHelper.Controls.Add(this.lblSpace);
            this.TPTextHelper.Controls.Add(this.lblOffsetParams);
            resources.ApplyResources(this.TPTextHelper, "TPTextHelper");
            this.TPTextHelper.Name = "TPTextHelper";
            //
            // TPG0G1Settings
            //
            this.TPG0G1Settings.Controls.Add(this.NUDStartLayerforSettingG1Speed);
            this.TPG0G1Settings.Controls.Add(this.button12);
            this.TPG0G1Settings.Controls.Add(this.buttonRemoveAllG4s);
            this.TPG0G1Settings.Controls.Add(this.NudUniformPrintSpeed);
            this.TPG0G1Settings.Controls.Add(this.buttonMakeG1UniformSpeed);
            this.TPG0G1Settings.Controls.Add(this.label12);
            this.TPG0G1Settings.Controls.Add(this.label11);
            this.TPG0G1Settings.Controls.Add(this.label25);
            this.TPG0G1Settings.Controls.Add(this.NUDFeedRateHigh);
            resources.ApplyResources(this.TPG0G1Settings, "TPG0G1Settings");
            this.TPG0G1Settings.Name = "TPG0G1Settings";
            //
            // TPGcodeSimulator
            //
            this.TPGcodeSimulator.Controls.Add(this.tabControlNcHelper);
            resources.ApplyResources(this.TPGcodeSimulator, "TPGcodeSimulator");
            this.TPGcodeSimulator.Name = "TPGcodeSimulator";
            //
            // tabPage8
            //
            this.tabPage8.Controls.Add(this.panelEZMold);
            resources.ApplyResources(this.tabPage8, "tabPage8");
            this.tabPage8.Name = "tabPage8";
            //
            // tabPage11
            //
            this.tabPage11.Controls.Add(this.ButtonSliceAndPrintFaster);
            this.tabPage11.Controls.Add(this.textBoxEzSliceInstructions);
            this.tabPage11.Controls.Add(this.buttonRepeateLastPrint);
            resources.ApplyResources(this.tabPage11, "tabPage11");
            this.tabPage11.Name = "tabPage11";
            //
            // TPHelperCode
            //
            this.TPHelperCode.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.TPHelperCode, "TPHelperCode");
            this.TPHelperCode.Name = "TPHelperCode";
            //
            // TPBitmap
            //
            this.TPBitmap.Controls.Add(this.textBox1);
            this.TPBitmap.Controls.Add(this.label80);
            resources.ApplyResources(this.TPBitmap, "TPBitmap");
            this.TPBitmap.Name = "TPBitmap";
            //
            // panelFindReplace
            //
            resources.ApplyResources(this.panelFindReplace, "panelFindReplace");
            this.panelFindReplace.Name = "panelFindReplace";
            //
            // label85
            //
            resources.ApplyResources(this.label85, "label85");
            this.label85.Name = "label85";
            //
            // groupBox6
            //
            this.groupBox6.Controls.Add(this.btnToFiberHeadtype);
            this.groupBox6.Controls.Add(this.btnPrevHeadtype);
            this.groupBox6.Controls.Add(this.btnNextHeadtype);
            this.groupBox6.Controls.Add(this.btnSelctHeadtype);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            //
            // groupBox5
            //
            this.groupBox5.Controls.Add(this.btnToFiberLayer);
            this.groupBox5.Controls.Add(this.btnGotoLayerFromBar);
            this.groupBox5.Controls.Add(this.btnPrevLayer);
            this.groupBox5.Controls.Add(this.btnNextLayer);
            this.groupBox5.Controls.Add(this.btnSelectLayer);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.btnToFiber);
            this.groupBox1.Controls.Add(this.btnPrevPerimeter);
            this.groupBox1.Controls.Add(this.btnNextPerimeter);
            this.groupBox1.Controls.Add(this.btnSelectPerimeter);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            //
            // btnToFiberHeadtype
            //
            resources.ApplyResources(this.btnToFiberHeadtype, "btnToFiberHeadtype");
            this.btnToFiberHeadtype.Name = "btnToFiberHeadtype";
            this.btnToFiberHeadtype.Click += new System.EventHandler(this.btnToFiberHeadtype_Click);
            //
            // btnPrevHeadtype
            //
            resources.ApplyResources(this.btnPrevHeadtype, "btnPrevHeadtype");
            this.btnPrevHeadtype.Name = "btnPrevHeadtype";
            this.btnPrevHeadtype.Click += new System.EventHandler(this.btnPrevHeadtype_Click);
            //
            // btnNextHeadtype
            //
            resources.ApplyResources(this.btnNextHeadtype, "btnNextHeadtype");
            this.btnNextHeadtype.Name = "btnNextHeadtype";
            this.btnNextHeadtype.Click += new System.EventHandler(this.btnNextHeadtype_Click);
            //
            // btnSelctHeadtype
            //
            resources.ApplyResources(this.btnSelctHeadtype, "btnSelctHeadtype");
            this.btnSelctHeadtype.Name = "btnSelctHeadtype";
            this.btnSelctHeadtype.Click += new System.EventHandler(this.btnSelctHeadtype_Click);
            //
            // btnToFiberLayer
            //
            resources.ApplyResources(this.btnToFiberLayer, "btnToFiberLayer");
            this.btnToFiberLayer.Name = "btnToFiberLayer";
            this.btnToFiberLayer.Click += new System.EventHandler(this.btnToFiberLayer_Click);
            //
            // btnGotoLayerFromBar
            //
            resources.ApplyResources(this.btnGotoLayerFromBar, "btnGotoLayerFromBar");
            this.btnGotoLayerFromBar.Name = "btnGotoLayerFromBar";
            this.btnGotoLayerFromBar.Click += new System.EventHandler(this.btnGotoLayerFromBar_Click);
            //
            // btnPrevLayer
            //
            resources.ApplyResources(this.btnPrevLayer, "btnPrevLayer");
            this.btnPrevLayer.Name = "btnPrevLayer";
            this.btnPrevLayer.Click += new System.EventHandler(this.btnPrevLayer_Click);
            //
            // btnNextLayer
            //
            resources.ApplyResources(this.btnNextLayer, "btnNextLayer");
            this.btnNextLayer.Name = "btnNextLayer";
            this.btnNextLayer.Click += new System.EventHandler(this.btnNextLayer_Click);
            //
            // btnSelectLayer
            //
            resources.ApplyResources(this.btnSelectLayer, "btnSelectLayer");
            this.btnSelectLayer.Name = "btnSelectLayer";
            this.btnSelectLayer.Click += new System.EventHandler(this.btnSelectLayer_Click);
            //
            // btnToFiber
            //
            resources.ApplyResources(this.btnToFiber, "btnToFiber");
            this.btnToFiber.Name = "btnToFiber";
            this.btnToFiber.Click += new System.EventHandler(this.btnToFiber_Click);
            //
            // btnPrevPerimeter
            //
            resources.ApplyResources(this.btnPrevPerimeter, "btnPrevPerimeter");
            this.btnPrevPerimeter.Name = "btnPrevPerimeter";
            this.btnPrevPerimeter.Click += new System.EventHandler(this.btnPrevPerimeter_Click);
            //
            // btnNextPerimeter
            //
            resources.ApplyResources(this.btnNextPerimeter, "btnNextPerimeter");
            this.btnNextPerimeter.Name = "btnNextPerimeter";
            this.btnNextPerimeter.Click += new System.EventHandler(this.btnNextPerimeter_Click);
            //
            // btnSelectPerimeter
            //
            resources.ApplyResources(this.btnSelectPerimeter, "btnSelectPerimeter");
            this.btnSelectPerimeter.Name = "btnSelectPerimeter";
            this.btnSelectPerimeter.Click += new System.EventHandler(this.btnSelectPerimeter_Click);
            //
            // lblPathStartValue
            //
            resources.ApplyResources(this.lblPathStartValue, "lblPathStartValue");
            this.lblPathStartValue.Name = "lblPathStartValue";
            //
            // trackbarPathStartPosition
            //
            resources.ApplyResources(this.trackbarPathStartPosition, "trackbarPathStartPosition");
            this.trackbarPathStartPosition.Name = "trackbarPathStartPosition";
            this.trackbarPathStartPosition.ValueChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // RDProfileOutset
            //
            resources.ApplyResources(this.RDProfileOutset, "RDProfileOutset");
            this.RDProfileOutset.Name = "RDProfileOutset";
            this.RDProfileOutset.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // RDProfileMidset
            //
            resources.ApplyResources(this.RDProfileMidset, "RDProfileMidset");
            this.RDProfileMidset.Name = "RDProfileMidset";
            this.RDProfileMidset.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // RDProfileInset
            //
            resources.ApplyResources(this.RDProfileInset, "RDProfileInset");
            this.RDProfileInset.Name = "RDProfileInset";
            this.RDProfileInset.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // CBOffsetPreview
            //
            resources.ApplyResources(this.CBOffsetPreview, "CBOffsetPreview");
            this.CBOffsetPreview.Name = "CBOffsetPreview";
            this.CBOffsetPreview.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // CBOffsetFill
            //
            resources.ApplyResources(this.CBOffsetFill, "CBOffsetFill");
            this.CBOffsetFill.Name = "CBOffsetFill";
            this.CBOffsetFill.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // CBOffsetDirectionVisible
            //
            resources.ApplyResources(this.CBOffsetDirectionVisible, "CBOffsetDirectionVisible");
            this.CBOffsetDirectionVisible.Name = "CBOffsetDirectionVisible";
            this.CBOffsetDirectionVisible.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // CBOffsetOnly
            //
            resources.ApplyResources(this.CBOffsetOnly, "CBOffsetOnly");
            this.CBOffsetOnly.Name = "CBOffsetOnly";
            this.CBOffsetOnly.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // cbDirection
            //
            resources.ApplyResources(this.cbDirection, "cbDirection");
            this.cbDirection.Name = "CBDirection";
            this.cbDirection.CheckedChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // NUDOffsetSpace
            //
            resources.ApplyResources(this.NUDOffsetSpace, "NUDOffsetSpace");
            this.NUDOffsetSpace.Name = "NUDOffsetSpace";
            this.NUDOffsetSpace.ContextMenuStrip = this.contextMenuStrip1;
            this.NUDOffsetSpace.ValueChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // NUDLines
            //
            resources.ApplyResources(this.NUDLines, "NUDLines");
            this.NUDLines.Name = "NUDLines";
            this.NUDLines.ContextMenuStrip = this.contextMenuStrip1;
            this.NUDLines.ValueChanged += new System.EventHandler(this.ControlOffsetControl_ValueChanged);
            //
            // lblOption
            //
            resources.ApplyResources(this.lblOption, "lblOption");
            this.lblOption.Name = "lblOption";
            //
            // lblPathStart
            //
            resources.ApplyResources(this.lblPathStart, "lblPathStart");
            this.lblPathStart.Name = "lblPathStart";
            //
            // label13
            //
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            //
            // lblDirection
            //
            resources.ApplyResources(this.lblDirection, "lblDirection");
            this.lblDirection.Name = "lblDirection";
            //
            // lblSpace
            //
            resources.ApplyResources(this.lblSpace, "lblSpace");
            this.lblSpace.Name = "lblSpace";
            //
            // lblOffsetParams
            //
            resources.ApplyResources(this.lblOffsetParams, "lblOffsetParams");
            this.lblOffsetParams.Name = "lblOffsetParams";
            //
            // NUDStartLayerforSettingG1Speed
            //
            resources.ApplyResources(this.NUDStartLayerforSettingG1Speed, "NUDStartLayerforSettingG1Speed");
            this.NUDStartLayerforSettingG1Speed.Name = "NUDStartLayerforSettingG1Speed";
            this.NUDStartLayerforSettingG1Speed.ContextMenuStrip = this.contextMenuStrip1;
            //
            // button12
            //
            resources.ApplyResources(this.button12, "button12");
            this.button12.Name = "button12";
            //
            // buttonRemoveAllG4s
            //
            resources.ApplyResources(this.buttonRemoveAllG4s, "buttonRemoveAllG4s");
            this.buttonRemoveAllG4s.Name = "buttonRemoveAllG4s";
            //
            // NudUniformPrintSpeed
            //
            resources.ApplyResources(this.NudUniformPrintSpeed, "NudUniformPrintSpeed");
            this.NudUniformPrintSpeed.Name = "NudUniformPrintSpeed";
            this.NudUniformPrintSpeed.ContextMenuStrip = this.contextMenuStrip1;
            //
            // buttonMakeG1UniformSpeed
            //
            resources.ApplyResources(this.buttonMakeG1UniformSpeed, "buttonMakeG1UniformSpeed");
            this.buttonMakeG1UniformSpeed.Name = "buttonMakeG1UniformSpeed";
            this.buttonMakeG1UniformSpeed.Click += new System.EventHandler(this.buttonMakeG1UniformSpeedFromThisLayer_Click);
            //
            // label12
            //
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            //
            // label11
            //
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            //
            // label25
            //
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            //
            // NUDFeedRateHigh
            //
            resources.ApplyResources(this.NUDFeedRateHigh, "NUDFeedRateHigh");
            this.NUDFeedRateHigh.Name = "NUDFeedRateHigh";
            this.NUDFeedRateHigh.ContextMenuStrip = this.contextMenuStrip1;
            //
            // tabControlNcHelper
            //
            this.tabControlNcHelper.Controls.Add(this.tabNCHelperNormal);
            this.tabControlNcHelper.Controls.Add(this.tabNCHelperArcSpiral);
            resources.ApplyResources(this.tabControlNcHelper, "tabControlNcHelper");
            this.tabControlNcHelper.Name = "tabControlNcHelper";
            //
            // tabNCHelperNormal
            //
            this.tabNCHelperNormal.Controls.Add(this.label94);
            this.tabNCHelperNormal.Controls.Add(this.label93);
            this.tabNCHelperNormal.Controls.Add(this.label92);
            this.tabNCHelperNormal.Controls.Add(this.LabelGcodeErrorStatus);
            this.tabNCHelperNormal.Controls.Add(this.labelSimulatorZPosition);
            this.tabNCHelperNormal.Controls.Add(this.labelSimulatorYPosition);
            this.tabNCHelperNormal.Controls.Add(this.labelSimulatorXPosition);
            this.tabNCHelperNormal.Controls.Add(this.label82);
            this.tabNCHelperNormal.Controls.Add(this.label79);
            this.tabNCHelperNormal.Controls.Add(this.label37);
            resources.ApplyResources(this.tabNCHelperNormal, "tabNCHelperNormal");
            this.tabNCHelperNormal.Name = "tabNCHelperNormal";
            //
            // tabNCHelperArcSpiral
            //
            this.tabNCHelperArcSpiral.Controls.Add(this.panelNcHelperArcSpiral);
            resources.ApplyResources(this.tabNCHelperArcSpiral, "tabNCHelperArcSpiral");
            this.tabNCHelperArcSpiral.Name = "tabNCHelperArcSpiral";
            //
            // label94
            //
            resources.ApplyResources(this.label94, "label94");
            this.label94.Name = "label94";
            //
            // label93
            //
            resources.ApplyResources(this.label93, "label93");
            this.label93.Name = "label93";
            //
            // label92
            //
            resources.ApplyResources(this.label92, "label92");
            this.label92.Name = "label92";
            //
            // LabelGcodeErrorStatus
            //
            resources.ApplyResources(this.LabelGcodeErrorStatus, "LabelGcodeErrorStatus");
            this.LabelGcodeErrorStatus.Name = "LabelGcodeErrorStatus";
            //
            // labelSimulatorZPosition
            //
            resources.ApplyResources(this.labelSimulatorZPosition, "labelSimulatorZPosition");
            this.labelSimulatorZPosition.Name = "labelSimulatorZPosition";
            //
            // labelSimulatorYPosition
            //
            resources.ApplyResources(this.labelSimulatorYPosition, "labelSimulatorYPosition");
            this.labelSimulatorYPosition.Name = "labelSimulatorYPosition";
            //
            // labelSimulatorXPosition
            //
            resources.ApplyResources(this.labelSimulatorXPosition, "labelSimulatorXPosition");
            this.labelSimulatorXPosition.Name = "labelSimulatorXPosition";
            //
            // label82
            //
            resources.ApplyResources(this.label82, "label82");
            this.label82.Name = "label82";
            //
            // label79
            //
            resources.ApplyResources(this.label79, "label79");
            this.label79.Name = "label79";
            //
            // label37
            //
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            //
            // panelNcHelperArcSpiral
            //
            resources.ApplyResources(this.panelNcHelperArcSpiral, "panelNcHelperArcSpiral");
            this.panelNcHelperArcSpiral.Name = "panelNcHelperArcSpiral";
            //
            // panelEZMold
            //
            resources.ApplyResources(this.panelEZMold, "panelEZMold");
            this.panelEZMold.Name = "panelEZMold";
            //
            // ButtonSliceAndPrintFaster
            //
            resources.ApplyResources(this.ButtonSliceAndPrintFaster, "ButtonSliceAndPrintFaster");
            this.ButtonSliceAndPrintFaster.Name = "ButtonSliceAndPrintFaster";
            this.ButtonSliceAndPrintFaster.Click += new System.EventHandler(this.ButtonSliceAndPrintFaster_Click);
            //
            // textBoxEzSliceInstructions
            //
            resources.ApplyResources(this.textBoxEzSliceInstructions, "textBoxEzSliceInstructions");
            this.textBoxEzSliceInstructions.Name = "textBoxEzSliceInstructions";
            //
            // buttonRepeateLastPrint
            //
            resources.ApplyResources(this.buttonRepeateLastPrint, "buttonRepeateLastPrint");
            this.buttonRepeateLastPrint.Name = "buttonRepeateLastPrint";
            this.buttonRepeateLastPrint.Click += new System.EventHandler(this.buttonRepeateLastPrint_Click);
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage5);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            //
            // tabPage1
            //
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.NUDFlowRateStart);
            this.tabPage1.Controls.Add(this.NUDRaftToolNumber);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.NUDY2Height);
            this.tabPage1.Controls.Add(this.CBAutoGenerateSupport);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.NUDX2Width);
            this.tabPage1.Controls.Add(this.label26);
            this.tabPage1.Controls.Add(this.NUDDeltaFlow);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.NUDX1Center);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.label28);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.label27);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.label56);
            this.tabPage1.Controls.Add(this.NUDZStart);
            this.tabPage1.Controls.Add(this.NUMNumberOfZSteps);
            this.tabPage1.Controls.Add(this.NUMStartAngle);
            this.tabPage1.Controls.Add(this.NUDRaftGridSpace);
            this.tabPage1.Controls.Add(this.label88);
            this.tabPage1.Controls.Add(this.label86);
            this.tabPage1.Controls.Add(this.label84);
            this.tabPage1.Controls.Add(this.label83);
            this.tabPage1.Controls.Add(this.label81);
            this.tabPage1.Controls.Add(this.label69);
            this.tabPage1.Controls.Add(this.label67);
            this.tabPage1.Controls.Add(this.label63);
            this.tabPage1.Controls.Add(this.label62);
            this.tabPage1.Controls.Add(this.label61);
            this.tabPage1.Controls.Add(this.label55);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.label22);
            this.tabPage1.Controls.Add(this.NUDSweepAngle);
            this.tabPage1.Controls.Add(this.NUMZRapidClearance);
            this.tabPage1.Controls.Add(this.NUDY1Center);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            //
            // tabPage2
            //
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            //
            // tabPage4
            //
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            //
            // tabPage6
            //
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Name = "tabPage6";
            //
            // tabPage7
            //
            resources.ApplyResources(this.tabPage7, "tabPage7");
            this.tabPage7.Name = "tabPage7";
            //
            // tabPage5
            //
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Click += new System.EventHandler(this.tabPage5_Click);
            //
            // label14
            //
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            //
            // NUDFlowRateStart
            //
            resources.ApplyResources(this.NUDFlowRateStart, "NUDFlowRateStart");
            this.NUDFlowRateStart.Name = "NUDFlowRateStart";
            //
            // NUDRaftToolNumber
            //
            resources.ApplyResources(this.NUDRaftToolNumber, "NUDRaftToolNumber");
            this.NUDRaftToolNumber.Name = "NUDRaftToolNumber";
            //
            // label17
            //
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            //
            // checkBox1
            //
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            //
            // NUDY2Height
            //
            resources.ApplyResources(this.NUDY2Height, "NUDY2Height");
            this.NUDY2Height.Name = "NUDY2Height";
            //
            // CBAutoGenerateSupport
            //
            resources.ApplyResources(this.CBAutoGenerateSupport, "CBAutoGenerateSupport");
            this.CBAutoGenerateSupport.Name = "CBAutoGenerateSupport";
            //
            // label15
            //
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            //
            // NUDX2Width
            //
            resources.ApplyResources(this.NUDX2Width, "NUDX2Width");
            this.NUDX2Width.Name = "NUDX2Width";
            //
            // label26
            //
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            //
            // NUDDeltaFlow
            //
            resources.ApplyResources(this.NUDDeltaFlow, "NUDDeltaFlow");
            this.NUDDeltaFlow.Name = "NUDDeltaFlow";
            //
            // label19
            //
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            //
            // NUDX1Center
            //
            resources.ApplyResources(this.NUDX1Center, "NUDX1Center");
            this.NUDX1Center.Name = "NUDX1Center";
            //
            // label21
            //
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            //
            // label28
            //
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            //
            // label20
            //
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            //
            // label27
            //
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            //
            // label16
            //
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            //
            // label56
            //
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            //
            // NUDZStart
            //
            resources.ApplyResources(this.NUDZStart, "NUDZStart");
            this.NUDZStart.Name = "NUDZStart";
            //
            // NUMNumberOfZSteps
            //
            resources.ApplyResources(this.NUMNumberOfZSteps, "NUMNumberOfZSteps");
            this.NUMNumberOfZSteps.Name = "NUMNumberOfZSteps";
            //
            // NUMStartAngle
            //
            resources.ApplyResources(this.NUMStartAngle, "NUMStartAngle");
            this.NUMStartAngle.Name = "NUMStartAngle";
            //
            // NUDRaftGridSpace
            //
            resources.ApplyResources(this.NUDRaftGridSpace, "NUDRaftGridSpace");
            this.NUDRaftGridSpace.Name = "NUDRaftGridSpace";
            //
            // label88
            //
            resources.ApplyResources(this.label88, "label88");
            this.label88.Name = "label88";
            //
            // label86
            //
            resources.ApplyResources(this.label86, "label86");
            this.label86.Name = "label86";
            //
            // label84
            //
            resources.ApplyResources(this.label84, "label84");
            this.label84.Name = "label84";
            //
            // label83
            //
            resources.ApplyResources(this.label83, "label83");
            this.label83.Name = "label83";
            //
            // label81
            //
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            //
            // label69
            //
            resources.ApplyResources(this.label69, "label69");
            this.label69.Name = "label69";
            this.label69.Click += new System.EventHandler(this.label69_Click);
            //
            // label67
            //
            resources.ApplyResources(this.label67, "label67");
            this.label67.Name = "label67";
            //
            // label63
            //
            resources.ApplyResources(this.label63, "label63");
            this.label63.Name = "label63";
            //
            // label62
            //
            resources.ApplyResources(this.label62, "label62");
            this.label62.Name = "label62";
            //
            // label61
            //
            resources.ApplyResources(this.label61, "label61");
            this.label61.Name = "label61";
            //
            // label55
            //
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            //
            // label23
            //
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            //
            // label22
            //
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            //
            // NUDSweepAngle
            //
            resources.ApplyResources(this.NUDSweepAngle, "NUDSweepAngle");
            this.NUDSweepAngle.Name = "NUDSweepAngle";
            //
            // NUMZRapidClearance
            //
            resources.ApplyResources(this.NUMZRapidClearance, "NUMZRapidClearance");
            this.NUMZRapidClearance.Name = "NUMZRapidClearance";
            //
            // NUDY1Center
            //
            resources.ApplyResources(this.NUDY1Center, "NUDY1Center");
            this.NUDY1Center.Name = "NUDY1Center";
            //
            // textBox1
            //
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            //
            // label80
            //
            resources.ApplyResources(this.label80, "label80");
            this.label80.Name = "label80";
            //
            // toolStripMenuItem47
            //
            resources.ApplyResources(this.toolStripMenuItem47, "toolStripMenuItem47");
            this.toolStripMenuItem47.Name = "toolStripMenuItem47";
            this.toolStripMenuItem47.Click += new System.EventHandler(this.sliceWithSlic3rToolStripMenuItem1_Click);
            //
            // openSlic3rMultiPrintEditorToolStripMenuItem
            //
            resources.ApplyResources(this.openSlic3rMultiPrintEditorToolStripMenuItem, "openSlic3rMultiPrintEditorToolStripMenuItem");
            this.openSlic3rMultiPrintEditorToolStripMenuItem.Name = "openSlic3rMultiPrintEditorToolStripMenuItem";
            this.openSlic3rMultiPrintEditorToolStripMenuItem.Click += new System.EventHandler(this.openSlic3rMultiPrintEditorToolStripMenuItem_Click);
            //
            // TSMISliceSelectedStls
            //
            resources.ApplyResources(this.TSMISliceSelectedStls, "TSMISliceSelectedStls");
            this.TSMISliceSelectedStls.Name = "TSMISliceSelectedStls";
            this.TSMISliceSelectedStls.Click += new System.EventHandler(this.TSMISliceSelectedStls_Click);
            //
            // slicePrintToolStripMenuItem
            //
            resources.ApplyResources(this.slicePrintToolStripMenuItem, "slicePrintToolStripMenuItem");
            this.slicePrintToolStripMenuItem.Name = "slicePrintToolStripMenuItem";
            this.slicePrintToolStripMenuItem.Click += new System.EventHandler(this.slicePrintToolStripMenuItem_Click);
            //
            // toolStripMenuItem49
            //
            resources.ApplyResources(this.toolStripMenuItem49, "toolStripMenuItem49");
            this.toolStripMenuItem49.Name = "toolStripMenuItem49";
            this.toolStripMenuItem49.Click += new System.EventHandler(this.toolStripMenuItemPrusaSlice_Click);
            //
            // sliceAndSvgStripMenuItem
            //
            this.sliceAndSvgStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageToolStripMenuItem,
            this.sVGToolStripMenuItem,
            this.toSequenceSvgFilesToolStripMenuItem});
            resources.ApplyResources(this.sliceAndSvgStripMenuItem, "sliceAndSvgStripMenuItem");
            this.sliceAndSvgStripMenuItem.Name = "sliceAndSvgStripMenuItem";
            //
            // toolStripSeparator4
            //
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            //
            // convertDxfAndTestToGcodeToolStripMenuItem
            //
            resources.ApplyResources(this.convertDxfAndTestToGcodeToolStripMenuItem, "convertDxfAndTestToGcodeToolStripMenuItem");
            this.convertDxfAndTestToGcodeToolStripMenuItem.Name = "convertDxfAndTestToGcodeToolStripMenuItem";
            this.convertDxfAndTestToGcodeToolStripMenuItem.Click += new System.EventHandler(this.converAllDxfAndTestToGcodeToolStripMenuItem_Click);
            //
            // toolStripMenuItemCreateRasterGcode
            //
            resources.ApplyResources(this.toolStripMenuItemCreateRasterGcode, "toolStripMenuItemCreateRasterGcode");
            this.toolStripMenuItemCreateRasterGcode.Name = "toolStripMenuItemCreateRasterGcode";
            this.toolStripMenuItemCreateRasterGcode.Click += new System.EventHandler(this.toolStripMenuItemCreateRasterGcode_Click);
            //
            // createGcodeForJobToolStripMenuItem
            //
            resources.ApplyResources(this.createGcodeForJobToolStripMenuItem, "createGcodeForJobToolStripMenuItem");
            this.createGcodeForJobToolStripMenuItem.Name = "createGcodeForJobToolStripMenuItem";
            this.createGcodeForJobToolStripMenuItem.Click += new System.EventHandler(this.createGcodeForJobToolStripMenuItem_Click);
            //
            // toolStripSeparator3
            //
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            //
            // pRINTSELECTIONToolStripMenuItem
            //
            resources.ApplyResources(this.pRINTSELECTIONToolStripMenuItem, "pRINTSELECTIONToolStripMenuItem");
            this.pRINTSELECTIONToolStripMenuItem.Name = "pRINTSELECTIONToolStripMenuItem";
            this.pRINTSELECTIONToolStripMenuItem.Click += new System.EventHandler(this.pRINTSELECTIONToolStripMenuItem_Click);
            //
            // printFromCursorToolStripMenuItem
            //
            resources.ApplyResources(this.printFromCursorToolStripMenuItem, "printFromCursorToolStripMenuItem");
            this.printFromCursorToolStripMenuItem.Name = "printFromCursorToolStripMenuItem";
            this.printFromCursorToolStripMenuItem.Click += new System.EventHandler(this.printFromCursorToolStripMenuItem_Click);
            //
            // pRINTJOBToolStripMenuItem
            //
            resources.ApplyResources(this.pRINTJOBToolStripMenuItem, "pRINTJOBToolStripMenuItem");
            this.pRINTJOBToolStripMenuItem.Name = "pRINTJOBToolStripMenuItem";
            this.pRINTJOBToolStripMenuItem.Click += new System.EventHandler(this.TSMIStartPrintJob_Click);
            //
            // waterLinePrintToolStripMenuItem
            //
            resources.ApplyResources(this.waterLinePrintToolStripMenuItem, "waterLinePrintToolStripMenuItem");
            this.waterLinePrintToolStripMenuItem.Name = "waterLinePrintToolStripMenuItem";
            this.waterLinePrintToolStripMenuItem.Click += new System.EventHandler(this.waterLinePrintToolStripMenuItem_Click);
            //
            // startProbeScaneToolStripMenuItem
            //
            resources.ApplyResources(this.startProbeScaneToolStripMenuItem, "startProbeScaneToolStripMenuItem");
            this.startProbeScaneToolStripMenuItem.Name = "startProbeScaneToolStripMenuItem";
            this.startProbeScaneToolStripMenuItem.Click += new System.EventHandler(this.startProbeScaneToolStripMenuItem_Click);
            //
            // addACTIONToolStripMenuItem
            //
            resources.ApplyResources(this.addACTIONToolStripMenuItem, "addACTIONToolStripMenuItem");
            this.addACTIONToolStripMenuItem.Name = "addACTIONToolStripMenuItem";
            //
            // imageToolStripMenuItem
            //
            resources.ApplyResources(this.imageToolStripMenuItem, "imageToolStripMenuItem");
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Click += new System.EventHandler(this.sliceAndExportImageToolStripMenuItem_Click);
            //
            // sVGToolStripMenuItem
            //
            resources.ApplyResources(this.sVGToolStripMenuItem, "sVGToolStripMenuItem");
            this.sVGToolStripMenuItem.Name = "sVGToolStripMenuItem";
            this.sVGToolStripMenuItem.Click += new System.EventHandler(this.sliceAndExportSvgToolStripMenuItem_Click);
            //
            // toSequenceSvgFilesToolStripMenuItem
            //
            resources.ApplyResources(this.toSequenceSvgFilesToolStripMenuItem, "toSequenceSvgFilesToolStripMenuItem");
            this.toSequenceSvgFilesToolStripMenuItem.Name = "toSequenceSvgFilesToolStripMenuItem";
            this.toSequenceSvgFilesToolStripMenuItem.Click += new System.EventHandler(this.sliceAndToSequenceSvgFilesToolStripMenuItem_Click);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Cut,
            this.Copy,
            this.Paste,
            this.SetToDefault,
            this.Delete});
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            //
            // Cut
            //
            resources.ApplyResources(this.Cut, "Cut");
            this.Cut.Name = "Cut";
            this.Cut.Click += (sender, e) => this.Cut_Click(this.contextMenuStrip1.SourceControl, e);
            //
            // Copy
            //
            resources.ApplyResources(this.Copy, "Copy");
            this.Copy.Name = "Copy";
            this.Copy.Click += (sender, e) => this.Copy_Click(this.contextMenuStrip1.SourceControl, e);
            //
            // Paste
            //
            resources.ApplyResources(this.Paste, "Paste");
            this.Paste.Name = "Paste";
            this.Paste.Click += (sender, e) => this.Paste_Click(this.contextMenuStrip1.SourceControl, e);
            //
            // SetToDefault
            //
            resources.ApplyResources(this.SetToDefault, "SetToDefault");
            this.SetToDefault.Name = "SetToDefault";
            this.SetToDefault.Click += (sender, e) => this.SetToDefault_Click(this.contextMenuStrip1.SourceControl, e);
            //
            // Delete
            //
            resources.ApplyResources(this.Delete, "Delete");
            this.Delete.Name = "Delete";
            this.Delete.Click += (sender, e) => this.Delete_Click(this.contextMenuStrip1.SourceControl, e);
            //
            // CMSTreeviewObjectActions
            //
            this.CMSTreeviewObjectActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.deleteAllToolStripMenuItem});
            resources.ApplyResources(this.CMSTreeviewObjectActions, "CMSTreeviewObjectActions");
            this.CMSTreeviewObjectActions.Name = "CMSTreeviewObjectActions";
            //
            // deleteToolStripMenuItem
            //
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            //
            // copyToolStripMenuItem
            //
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click_1);
            //
            // pasteToolStripMenuItem
            //
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click_1);
            //
            // duplicateToolStripMenuItem
            //
            resources.ApplyResources(this.duplicateToolStripMenuItem, "duplicateToolStripMenuItem");
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            //
            // deleteAllToolStripMenuItem
            //
            resources.ApplyResources(this.deleteAllToolStripMenuItem, "deleteAllToolStripMenuItem");
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemAllDelete_Click);
            //
            // CMCutterDiameter
            //
            this.CMCutterDiameter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem46,
            this.toolStripMenuItem60,
            this.toolStripMenuItem61});
            resources.ApplyResources(this.CMCutterDiameter, "CMCutterDiameter");
            this.CMCutterDiameter.Name = "CMCutterDiameter";
            //
            // toolStripMenuItem5
            //
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "1/16";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem6
            //
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "1/8";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem7
            //
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "3/16";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem8
            //
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "1/4";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem9
            //
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Text = "5/16";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem10
            //
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Text = "3/8";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem11
            //
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Text = "7/16";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem12
            //
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Text = "1/2";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem13
            //
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Text = "5/8";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem46
            //
            resources.ApplyResources(this.toolStripMenuItem46, "toolStripMenuItem46");
            this.toolStripMenuItem46.Name = "toolStripMenuItem46";
            this.toolStripMenuItem46.Text = "3/4";
            this.toolStripMenuItem46.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem60
            //
            resources.ApplyResources(this.toolStripMenuItem60, "toolStripMenuItem60");
            this.toolStripMenuItem60.Name = "toolStripMenuItem60";
            this.toolStripMenuItem60.Text = "7/8";
            this.toolStripMenuItem60.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // toolStripMenuItem61
            //
            resources.ApplyResources(this.toolStripMenuItem61, "toolStripMenuItem61");
            this.toolStripMenuItem61.Name = "toolStripMenuItem61";
            this.toolStripMenuItem61.Text = "1";
            this.toolStripMenuItem61.Click += new System.EventHandler(this.TSMIToolDiameterClick);
            //
            // timers and the G-code preview worker
            //
            this.timerGcodeUpdate.Tick += new System.EventHandler(this.timerGcodeUpdate_Tick);
            this.backgroundWorkerGcodeUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGcodeUpdate_DoWork);
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timerGcodeUpdate.Interval = 1000;
            this.timerGcodeUpdate.Enabled = true;
            this.NudDiameter.ContextMenuStrip = this.CMCutterDiameter;
            //
            // unionToolStripMenuItem, subtractToolStripMenuItem: boolean of the first and last STL
            //
            this.unionToolStripMenuItem.Name = "unionToolStripMenuItem";
            this.unionToolStripMenuItem.Text = "Union";
            this.unionToolStripMenuItem.Click += new System.EventHandler(this.unionToolStripMenuItem_Click);
            this.subtractToolStripMenuItem.Name = "subtractToolStripMenuItem";
            this.subtractToolStripMenuItem.Text = "Subtract";
            this.subtractToolStripMenuItem.Click += new System.EventHandler(this.subtractToolStripMenuItem_Click);
            this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.unionToolStripMenuItem,
            this.subtractToolStripMenuItem});
        }

        /// <summary>
        /// These are created with the form rather than in the method, so they already exist when
        /// InitializeComponentPart5 names them and adds them to contextMenuStripTreeView.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem unionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        private System.Windows.Forms.ToolStripMenuItem subtractToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
    }
}
