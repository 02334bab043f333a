/*
 * Moves settings back and forth between the composer's input controls and ActionObject instances,
 * and turns tree nodes into G-code. writeGUIToActionObject copies control values onto one object
 * and asks for a 3D redraw only when some value changed. StoreGUIToActionObject applies that copy
 * to every selected node, and LoadGUIFromActionObjectProperties goes the other way, filling the
 * controls from an object. UpdatingActionObjectFlag is shared state: it is raised while either
 * direction runs, so LoadGuiFromSelectedActionObject skips a reload requested mid-update.
 * ProcessActionObjectTreeNode dispatches on action type, prefixes a tool-select line, generates
 * code and offers to reopen the result, while the remaining methods handle recipes, totals and STL
 * slicing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        /// <summary>
        /// Walks the whole tree depth-first, starting from the roots when parent is null and
        /// recursing into every node's children, including nodes without an action object. Every
        /// node in the collection must be an ActionObjectTreeNode, because the foreach casts each
        /// one.
        /// </summary>
        public void incrementSerialNumbers(TreeNode parent = null)
        {
            TreeNodeCollection ourNodes = (parent == null) ? treeViewActionObjects.Nodes : parent.Nodes;

            foreach (ActionObjectTreeNode node in ourNodes)
            {
                if (node.ACTIONOBJECT != null)
                {
                    if (node.ACTIONOBJECT.actionType == ActionType.Text)
                    {
                        FontActionObject actionObject = (FontActionObject)node.ACTIONOBJECT;

                        if (actionObject.ISSERIALNUMBER)
                        {
                            // Order matters here: the counter is bumped first, the displayed text
                            // is rebuilt from it, and only then is G-code regenerated, so the
                            // toolpath carries the new number.
                            actionObject.increment();
                            actionObject.UpdateText();
                            actionObject.GenerateGCode();
                        }
                    }
                }
                
                // Recursion happens for every node, so serial-number text objects nested in groups
                // at any depth are also advanced.
                incrementSerialNumbers(node);
            }
        }

        public void writeGUIToActionObject(ActionObject actionObject)
        {
            if (actionObject == null) return;
            bool redrawCanvas = false;
            // Raised before any field is touched, so LoadGuiFromSelectedActionObject ignores
            // reloads while the object is half written; it is lowered again before the redraw
            // below.
            UpdatingActionObjectFlag = true;

            // Each block compares a control with the stored value and writes only on a difference,
            // setting redrawCanvas so the 3D view is refreshed once at the end rather than once
            // per field.
            if (actionObject.HeadTypeIndex != (HeadType)cmbHeadType.SelectedIndex)
            {
                actionObject.HeadTypeIndex = (HeadType)cmbHeadType.SelectedIndex;
                redrawCanvas = true;
            }

            if (actionObject.ToolChangeLocationX != (float)NUDToolChangeX.Value)
            {
                actionObject.ToolChangeLocationX = (float)NUDToolChangeX.Value;
                redrawCanvas = true;
            }

            if (actionObject.ToolChangeLocationY != (float)NUDToolChangeY.Value)
            {
                actionObject.ToolChangeLocationY = (float)NUDToolChangeY.Value;
                redrawCanvas = true;
            }

            if (actionObject.ToolChangeLocationZ != (float)NUDToolChangeZ.Value)
            {
                actionObject.ToolChangeLocationZ = (float)NUDToolChangeZ.Value;
                redrawCanvas = true;
            }

            if (actionObject.DPmm != NUDDPmm.Value)
            {
                // Decimal-to-int casts truncate toward zero, so a control showing 12.7 stores 12.
                actionObject.DPmm = (int)NUDDPmm.Value;
                redrawCanvas = true;
            }

            if (actionObject.GammaLevel != NUDGamma.Value)
            {
                actionObject.GammaLevel = (int)NUDGamma.Value;
                redrawCanvas = true;
            }

            if (actionObject.ContrastLevel != NUDContrast.Value)
            {
                actionObject.ContrastLevel = (int)NUDContrast.Value;
                redrawCanvas = true;
            }

            if (actionObject.ToolPosition != (int)NudHeadIndex.Value)
            {
                actionObject.ToolPosition = (int)NudHeadIndex.Value;
                redrawCanvas = true;
            }

            if (actionObject.ZDOWN != (float)NudZDown.Value)
            {
                actionObject.ZDOWN = (float)NudZDown.Value;
                redrawCanvas = true;
            }
            
            if (actionObject.ZUPCLEAR != (float)NudZUpClear.Value)
            {
                actionObject.ZUPCLEAR = (float)NudZUpClear.Value;
                redrawCanvas = true;
            }

            if (actionObject.ZPOS != (float)NudZPos.Value)
            {
                actionObject.ZPOS = (float)NudZPos.Value;
                redrawCanvas = true;
            }

            if (actionObject.ZStep != (float)NudZStep.Value)
            {
                actionObject.ZStep = (float)NudZStep.Value;
                redrawCanvas = true;
            }

            if (actionObject.ZQStep != (float)NudZQStep.Value)
            {
                actionObject.ZQStep = (float)NudZQStep.Value;
                redrawCanvas = true;
            }

            if (actionObject.LASERPOWER != (float)NudPower.Value)
            {
                actionObject.LASERPOWER = (int)NudPower.Value;
                redrawCanvas = true;
            }

            if (actionObject.DrillMode != (DrillMode)cmbDrillMode.SelectedIndex)
            {
                actionObject.DrillMode = (DrillMode)cmbDrillMode.SelectedIndex;
                redrawCanvas = true;
            }

            if (actionObject.ToolDiameter != (float)NudDiameter.Value)
            {
                actionObject.ToolDiameter = (float)NudDiameter.Value;
                redrawCanvas = true;
            }

            if (actionObject.ToolOffset != (float)NudToolOffset.Value)
            {
                actionObject.ToolOffset = (float)NudToolOffset.Value;
                redrawCanvas = true;
            }

            if (actionObject.Coolant != cbCoolant.Checked)
            {
                actionObject.Coolant = cbCoolant.Checked;
                redrawCanvas = true;
            }

            if (actionObject.DrillMode != (DrillMode)cmbDrillMode.SelectedIndex)
            {
                actionObject.DrillMode = (DrillMode)cmbDrillMode.SelectedIndex;
                redrawCanvas = true;
            }

            if (actionObject.OVERLAP != (float)NudPercentOverlap.Value)
            {
                actionObject.OVERLAP = (float)NudPercentOverlap.Value;
                redrawCanvas = true;
            }

            if (actionObject.FEEDRATE != (int)NudFeedRate.Value)
            {
                actionObject.FEEDRATE = (int)NudFeedRate.Value;
                redrawCanvas = true;
            }

            if (actionObject.Pitch != (float)NudPitch.Value)
            {
                actionObject.Pitch = (int)NudPitch.Value;
                redrawCanvas = true;
            }

            if (actionObject.InFill != (InFillMode)cmbInFill.SelectedIndex)
            {
                actionObject.InFill = (InFillMode)cmbInFill.SelectedIndex;
                redrawCanvas = true;
            }

            if (actionObject.PixelPitchXinMM != (float)NUDDotPitchX.Value)
            {
                actionObject.PixelPitchXinMM = (float)NUDDotPitchX.Value;
                redrawCanvas = true;
            }

            if (actionObject.PixelPitchYinMM != (float)NUDDotPitchY.Value)
            {
                actionObject.PixelPitchYinMM = (float)NUDDotPitchY.Value;
                redrawCanvas = true;
            }

            if (actionObject.OutputPixelWidth != (float)NUDTargetWidthInPixels.Value)
            {
                actionObject.OutputPixelWidth = (float)NUDTargetWidthInPixels.Value;
                redrawCanvas = true;
            }

            if (actionObject.OutputPixelHeight != (float)NUDTargetHeightInPixels.Value)
            {
                actionObject.OutputPixelHeight = (float)NUDTargetHeightInPixels.Value;
                redrawCanvas = true;
            }

            if (actionObject.PWMFrequency != (int)NUDPWMFrequency.Value)
            {
                actionObject.PWMFrequency = (int)NUDPWMFrequency.Value;
                redrawCanvas = true;
            }

            // The recipes.
            if (PreRecipeForGcodeeGeneration.Tag != actionObject.PRERECIPEFORGCODE)
            {
                // Recipe paths come from each text box's Tag, which holds the full path while Text
                // shows only the file name; a recipe change on its own does not set redrawCanvas.
                actionObject.PRERECIPEFORGCODE = (string)PreRecipeForGcodeeGeneration.Tag;
            }

            if (PostRecipeForGcodeeGeneration.Tag != actionObject.POSTRECIPEFORGCODE)
            {
                actionObject.POSTRECIPEFORGCODE = (string)PostRecipeForGcodeeGeneration.Tag;
            }

            // These values and the profile status below are written on every call, whether or not
            // they changed, and never affect redrawCanvas.
            actionObject.HeadTypeIndex = (HeadType)cmbHeadType.SelectedIndex;
            actionObject.CBGenerateONLYDrillCode = cbGenerateONLYDrillCode.Checked;
            actionObject.Coolant = cbCoolant.Checked;
            actionObject.CBTrackVectorOn4thAxis = cbTrackVectorOn4thAxis.Checked;

            actionObject.CBProfileStatus = GetProfileStatus();
            // Set to false so we don't load settings when selecting them in treeview
            UpdatingActionObjectFlag = false;

            if (!redrawCanvas)
            {
                return;
            }

            // RequestRedraw3D may have no subscribers; the null-conditional call then does
            // nothing.
            RequestRedraw3D?.Invoke(); // Redraw the GL stuff.
        }

        public void DragActionObject()
        {
            if (treeViewActionObjects.SelectedNode == null)
                return;

            // Loads the controls from the selected node without updating CurrentActionObject and
            // without checking UpdatingActionObjectFlag, unlike LoadGuiFromSelectedActionObject.
            ActionObject actionObject = ((ActionObjectTreeNode)(treeViewActionObjects.SelectedNode)).ACTIONOBJECT;
            LoadGUIFromActionObjectProperties(actionObject);
        }

        public void LoadGuiFromSelectedActionObject()
        {
            // Skips while a write or load is in progress, so a control change raised during that
            // work cannot reload the GUI over the values being written.
            if (UpdatingActionObjectFlag)
                return;

            ActionObject actionObject = GetSelectedActionObject();

            // CurrentActionObject is updated even when nothing is selected; loading null then
            // hides the editor and the elements tree.
            CurrentActionObject = actionObject;
            LoadGUIFromActionObjectProperties(actionObject);
        }

        // Copies the GUI state to every selected action object.
        public void StoreGUIToActionObject()
        {
            // Every selected node receives the same GUI values, so editing with several nodes
            // selected overwrites those fields on all of them.
            foreach (ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
            {
                if (node == null)
                {
                    continue;
                }

                if (node.ACTIONOBJECT == null)
                {
                    continue;
                }

                // The transform fields are read before the write and subtracted after it, leaving
                // in each delta how much the write changed that value, and zero when it was
                // untouched.
                float deltaPositionX = node.ACTIONOBJECT.xOffset;
                float deltaPositionY = node.ACTIONOBJECT.yOffset;
                float deltaPositionZ = node.ACTIONOBJECT.zOffset;
                float deltaRotationX = node.ACTIONOBJECT.rotationX;
                float deltaRotationY = node.ACTIONOBJECT.rotationY;
                float deltaRotationZ = node.ACTIONOBJECT.rotationZ;
                float deltaScaleX = node.ACTIONOBJECT.scaleX;
                float deltaScaleY = node.ACTIONOBJECT.scaleY;
                float deltaScaleZ = node.ACTIONOBJECT.scaleZ;

                // Each call raises and lowers UpdatingActionObjectFlag and may request its own
                // redraw, so several changed nodes can trigger several redraws.
                writeGUIToActionObject(node.ACTIONOBJECT); // Write-State of GUI to actionObject

                // End delta calc.
                deltaPositionX -= node.ACTIONOBJECT.xOffset;
                deltaPositionY -= node.ACTIONOBJECT.yOffset;
                deltaPositionZ -= node.ACTIONOBJECT.zOffset;
                deltaRotationX -= node.ACTIONOBJECT.rotationX;
                deltaRotationY -= node.ACTIONOBJECT.rotationY;
                deltaRotationZ -= node.ACTIONOBJECT.rotationZ;
                deltaScaleX -= node.ACTIONOBJECT.scaleX;
                deltaScaleY -= node.ACTIONOBJECT.scaleY;
                deltaScaleZ -= node.ACTIONOBJECT.scaleZ;

            }
        } 

        /// <summary>
        /// Font objects go through the same write path as any other action object.
        /// </summary>
        public void StoreGUIToFontObject(ActionObject workingActionObject)
        {
            writeGUIToActionObject(workingActionObject);
        }

        public void LoadGUIFromActionObjectProperties()
        {
            LoadGUIFromActionObjectProperties(GetSelectedActionObject());
        }

        // This is here to mirror loadFromActionObjecct.
        public void LoadGUIFromActionObjectProperties(ActionObject actionObject)
        {
            // A null or project-type object has no editable settings, so both the G-code editor
            // and the elements tree are hidden and no controls are loaded.
            if(actionObject == null || actionObject.actionType == ActionType.Project)
            {
                setVisibleFCTB(null); // Hide GCode Editor
                setVisibleElementsTreeview(null); // Hide treeview
            }
            else
            {
                // Stays set until the end of this branch, so LoadGuiFromSelectedActionObject
                // ignores any reload requested while the controls are being filled.
                UpdatingActionObjectFlag = true;

                // Without an editor, whichever editor and tree were visible before are left as
                // they are.
                if (actionObject.GcodeEditor != null)
                {
                    setVisibleFCTB(actionObject.GcodeEditor); // Show the codeEditor.
                    setVisibleElementsTreeview(actionObject.treeViewElements); // Show treeview
                }
                // Both panels receive the object before the individual controls are loaded below.
                panelOffset.setActionObject(actionObject);
                panelText.setActionObject(actionObject);
                
                SafeLoad.Load(NudPower, (decimal)actionObject.LASERPOWER);
                SafeLoad.Load(NudFeedRate, (decimal)actionObject.FEEDRATE);
                SafeLoad.Load(NUDToolChangeX, (decimal)actionObject.ToolChangeLocationX);
                SafeLoad.Load(NUDToolChangeY, (decimal)actionObject.ToolChangeLocationY);
                SafeLoad.Load(NUDToolChangeZ, (decimal)actionObject.ToolChangeLocationZ);
                SafeLoad.Load(NudHeadIndex, (decimal)actionObject.ToolPosition);
                SafeLoad.Load(NudZDown, (decimal)actionObject.ZDOWN);
                SafeLoad.Load(NudZUpClear, (decimal)actionObject.ZUPCLEAR);
                SafeLoad.Load(NudDiameter, (decimal)actionObject.ToolDiameter);
                SafeLoad.Load(NudToolOffset, (decimal)actionObject.ToolOffset);
                SafeLoad.Load(NudZStep, (decimal)actionObject.ZStep);
                SafeLoad.Load(NudZQStep, (decimal)actionObject.ZQStep);
                SafeLoad.Load(NudZPos, (decimal)actionObject.ZPOS);
                SafeLoad.Load(NudPitch, (decimal)actionObject.Pitch);
                SafeLoad.SetSelectedIndexByString(cmbDrillMode, actionObject.DrillMode.ToString());
                SafeLoad.SetSelectedIndexByString(cmbInFill, actionObject.InFill.ToString());

                // IsUpdatingLatherSettingFromActionObject is false only while these five controls
                // load and is true afterwards.
                IsUpdatingLatherSettingFromActionObject = false;
                SafeLoad.Load(NUDDPmm, (decimal)actionObject.DPmm);
                SafeLoad.Load(NUDGamma, (decimal)actionObject.GammaLevel);
                SafeLoad.Load(NUDContrast, (decimal)actionObject.ContrastLevel);
                SafeLoad.Load(trackBarGamma, actionObject.GammaLevel);
                SafeLoad.Load(trackBarContrast, actionObject.ContrastLevel);
                IsUpdatingLatherSettingFromActionObject = true;

                // Unlike the SafeLoad calls, this is a direct assignment, so the enum value must
                // be a valid index into cmbHeadType's items; ArgumentOutOfRangeException is thrown
                // otherwise.
                cmbHeadType.SelectedIndex = (int)actionObject.HeadTypeIndex;

                // Shared arraow bwtween text and SVG.
                string preTextFile = actionObject.PRERECIPEFORGCODE;
                string postTextFile = actionObject.POSTRECIPEFORGCODE;
                // Text shows only the file name while Tag keeps the full path, which
                // writeGUIToActionObject reads back.
                PreRecipeForGcodeeGeneration.Text = Path.GetFileName(preTextFile);
                PreRecipeForGcodeeGeneration.Tag = preTextFile;
                PostRecipeForGcodeeGeneration.Text = Path.GetFileName(postTextFile);
                PostRecipeForGcodeeGeneration.Tag = postTextFile;

                // Loads SVG and Text
                string ourtext = actionObject.text;
                SafeLoad.Load(NUDLines, (decimal)actionObject.LINENUM);
                // A negative line spacing is made positive on the object itself before display,
                // e.g. -2.5 becomes 2.5, so loading can change the object.
                if (actionObject.LINESPACE < 0) actionObject.LINESPACE = (float)Math.Abs(actionObject.LINESPACE);
                SafeLoad.Load(NUDOffsetSpace, (decimal)actionObject.LINESPACE);
                SafeLoad.Load(NudFeedRate, (decimal)actionObject.FEEDRATE);

                SafeLoad.Load(NudPercentOverlap, (decimal)actionObject.OVERLAP);
                SafeLoad.Load(NUDPWMFrequency, (decimal)actionObject.PWMFrequency);

                SafeLoad.Load(NUDTargetHeightInPixels, (decimal)actionObject.OutputPixelHeight);
                SafeLoad.Load(NUDTargetWidthInPixels, (decimal)actionObject.OutputPixelWidth);
                
                SafeLoad.Load(NUDDotPitchX, (decimal)actionObject.PixelPitchXinMM);
                SafeLoad.Load(NUDDotPitchY, (decimal)actionObject.PixelPitchYinMM);
                // Boolean states are passed to these checkbox loads as the strings "True" or
                // "False".
                SafeLoad.Load(cbDirection, actionObject.ProfileDirectionType == DirectionType.Clockwise ? "True" : "False");

                SafeLoad.Load(CBOffsetPreview, actionObject.ProfilePreview == true ? "True" : "False");
                SafeLoad.Load(CBOffsetFill, actionObject.ProfileFill == true ? "True" : "False");
                SafeLoad.Load(CBOffsetOnly, actionObject.ProfileOffsetOnly == true ? "True" : "False"); // profileOffsetOnly
                SafeLoad.Load(CBOffsetDirectionVisible, actionObject.ProfileDirectionVisible == true ? "True" : "False");

                // Exactly one of the three radio buttons is checked when ProfileOptionType is
                // Inset, Midset or Outset.
                SafeLoad.Load(RDProfileInset, actionObject.ProfileOptionType == ProfileOptionType.Inset ? true : false);
                SafeLoad.Load(RDProfileMidset, actionObject.ProfileOptionType == ProfileOptionType.Midset ? true : false);
                SafeLoad.Load(RDProfileOutset, actionObject.ProfileOptionType == ProfileOptionType.Outset ? true : false);

                SafeLoad.Load(NUDRepeatNumberX, (decimal)actionObject.RepeatXNum);
                SafeLoad.Load(NUDRepeatNumberY, (decimal)actionObject.RepeatYNum);
                SafeLoad.Load(NUDXRepeatOffset, actionObject.RepeatXOffset.ToString());
                SafeLoad.Load(NUDYRepeatOffset, actionObject.RepeatYOffset.ToString());
                SafeLoad.Load(CBRepeatPreview, actionObject.RepeatePreview.ToString());

                cbGenerateONLYDrillCode.Checked = actionObject.CBGenerateONLYDrillCode;
                cbCoolant.Checked = actionObject.Coolant;
                cbTrackVectorOn4thAxis.Checked = actionObject.CBTrackVectorOn4thAxis;
                // CBOffsetOnly was loaded from ProfileOffsetOnly above; this assignment replaces
                // that with CBGenerateOffsetGCodeOnly.
                CBOffsetOnly.Checked = actionObject.CBGenerateOffsetGCodeOnly;
                SetProfileStatus((ProfileStatus)actionObject.CBProfileStatus);

                // Cleared here even if a caller had raised the flag beforehand.
                UpdatingActionObjectFlag = false;
            }
        }

        /// <summary>
        /// Returns false only when the file is missing and the user cancels the dialog; otherwise
        /// it loads the recipe as plain text into TargetRTB and returns true.
        /// </summary>
        public bool LoadRecipe(RichTextBox TargetRTB, string recipeFileName)
        {
            // Starting folder for the dialog when the configured recipe directory does not exist.
            string currentDirectory = "C:\\";

            if (!File.Exists(recipeFileName))
            {
                if (Directory.Exists(Properties.Settings.Default.DefaultRecipeDirectory))
                {
                    currentDirectory = Properties.Settings.Default.DefaultRecipeDirectory;
                }

                OFD.InitialDirectory = currentDirectory;
                OFD.Filter = "Recipe files (*.RCP)|*.RCP|All files (*.*)|*.*";
                OFD.FilterIndex = 0;

                if (OFD.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                recipeFileName = OFD.FileName;

            }

            // The chosen path is persisted in user settings and is the path LoadFile reads below.
            Properties.Settings.Default.CurrentRecipeName = recipeFileName;

            Properties.Settings.Default.Save(); // Make sure that this doesn't have issues.

            TargetRTB.Clear();
            TargetRTB.Select(TargetRTB.Text.Length, 0); // add first line to check for Printer Reset first.
            TargetRTB.AppendText(";Autogenerated DXF>gcode tool path \n");
            TargetRTB.AppendText(";Recipe=" + Properties.Settings.Default.CurrentRecipeName + "\n");
            TargetRTB.LoadFile(Properties.Settings.Default.CurrentRecipeName, RichTextBoxStreamType.PlainText);
            return true;

        }

        /// <summary>
        /// Resets the three totals, then fills them from the selected G-code nodes in composer mode
        /// or from the project object in project, STL-alter and LuBA modes; any other mode leaves
        /// them at zero.
        /// </summary>
        public void GetTotalObjectsInformation()
        {
            TotalProjectPrintTime = 0;
            RegularMoveLength = 0;
            RapidMovingLength = 0; // Simplified.
            switch(Mode)
            {
                case OperationMode.ComposerMode:
                    // Only selected nodes of type Gcode contribute; e.g. two selected nodes with
                    // print times 30 and 45 give a total of 75.
                    foreach(ActionObjectTreeNode node in treeViewActionObjects.SelectedNodes)
                    {
                        // Then check and see if it's of action type gcode.
                        if (node.ACTIONOBJECT != null && node.ACTIONOBJECT.actionType == ActionType.Gcode)
                        {
                            TotalProjectPrintTime += node.ACTIONOBJECT.currentPrintTime;
                            RegularMoveLength += node.ACTIONOBJECT.regularMoveLength;
                            RapidMovingLength += node.ACTIONOBJECT.rapidMoveLength;
                        }
                    }
                break;

                case OperationMode.ProjectMode:
                case OperationMode.STLAlterMode:
                case OperationMode.LuBAMode:
                    TotalProjectPrintTime = GetProjectActionObject().currentPrintTime;
                    // The totals were reset to zero above, so these additions amount to plain
                    // assignment.
                    RegularMoveLength += GetProjectActionObject().regularMoveLength;
                    RapidMovingLength += GetProjectActionObject().rapidMoveLength;
                break;
            }
        }
        /// <summary>
        /// Looks only at children of the first root node: returns "" when there are fewer than two,
        /// otherwise the directory of the first child whose FULLFILENAME exists on disk, or "" if
        /// none does. The tree must have at least one root node, since Nodes[0] is read unguarded.
        /// </summary>
        public string GetDirectoryNameOfFirstActionObjectInTreeView()
        {
            string data = "";

            if (treeViewActionObjects.Nodes[0].Nodes.Count < 2)
                return data;

            foreach (ActionObjectTreeNode node in treeViewActionObjects.Nodes[0].Nodes)
            {
                if (node.ACTIONOBJECT != null)
                {
                    string tempFileName = node.ACTIONOBJECT.FULLFILENAME; // Full File Name.

                    if (File.Exists(tempFileName))
                    {
                        data = Path.GetDirectoryName(tempFileName);
                        return data;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// On Yes, saves the editor text beside the source as its full name plus ".nc.gcode", e.g.
        /// part.svg becomes part.svg.nc.gcode, overwriting any existing file, and opens it as a new
        /// tree entry; on No nothing is written.
        /// </summary>
        public void OpenGcodeFileFromGeneratedGcode(ActionObject actionObject)
        {
            if (MessageBox.Show("you can just see the gcode in Gcode Editor.\nDo you want to load this gcode as GCodeObject?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string newFullFileName = actionObject.fullFileName + ".nc.gcode";
                File.WriteAllText(newFullFileName, actionObject.GcodeEditor.Text);
                openGCodeandAdd2Treeview(newFullFileName, 0, 0, 0);
            }
        }

        /* Create gcode for the action object and offer to open it as a gcode object. */
        public void ProcessActionObjectTreeNode(ActionObjectTreeNode node)
        {
            if (node.ACTIONOBJECT == null)
                return;

            // Recorded before the switch, so it is set even for types that generate nothing.
            lastnodeProcessed = node;
            switch (node.ACTIONOBJECT.actionType)
            {
                case ActionType.Text:

                    // Text, SVG, DXF, HPGL and Gerber objects get the tool-select line appended
                    // before their generator runs, and generation is skipped if that call returns
                    // false.
                    if (!createGcodeToSelectWorkingHead(node.ACTIONOBJECT))
                        return;

                    ((FontActionObject)node.ACTIONOBJECT).GenerateGCode();
                    OpenGcodeFileFromGeneratedGcode(node.ACTIONOBJECT);
                break;

                case ActionType.SVG:
                    ((SvgActionObject)node.ACTIONOBJECT).ReadRecipeAndHeader();

                    // For SVG the recipe and header are read before the tool-select line is
                    // appended.
                    if (!createGcodeToSelectWorkingHead(node.ACTIONOBJECT))
                        return;

                    ((SvgActionObject)node.ACTIONOBJECT).generateGCode(node.ACTIONOBJECT.CBGenerateOffsetGCodeOnly, cbTrackVectorOn4thAxis.Checked);
                    OpenGcodeFileFromGeneratedGcode(node.ACTIONOBJECT);
                break;

                case ActionType.DXFFile:

                    if (!createGcodeToSelectWorkingHead(node.ACTIONOBJECT))
                        return;

                    ((DXFActionObject)node.ACTIONOBJECT).GenerateGCode();

                    OpenGcodeFileFromGeneratedGcode(node.ACTIONOBJECT);
                break;

                case ActionType.HPGL:

                    if (!createGcodeToSelectWorkingHead(node.ACTIONOBJECT))
                        return;

                    ((HPGLActionObject)node.ACTIONOBJECT).CreateGcode(CBOffsetOnly.Checked);
                    // HPGL output is generated but not offered for reopening as a G-code object.
                    break;

                // Drill files get no tool-select line; instead the tool-change location from the
                // GUI is copied onto the object before generation.
                case ActionType.DrillFile:

                    ((DrillActionObject)node.ACTIONOBJECT).ToolChangeLocationX = (float)NUDToolChangeX.Value;
                    ((DrillActionObject)node.ACTIONOBJECT).ToolChangeLocationY = (float)NUDToolChangeY.Value;
                    ((DrillActionObject)node.ACTIONOBJECT).ToolChangeLocationZ = (float)NUDToolChangeZ.Value;

                    ((DrillActionObject)node.ACTIONOBJECT).generateGCode();

                    // The shared editor receives the new code only when this node is selected, but
                    // it is refreshed either way.
                    if (node.ACTIONOBJECT.ISSELECTED)
                        FCTBGCODEEditor.Text = node.ACTIONOBJECT.GcodeEditor.Text;

                    FCTBGCODEEditor.Refresh();
                    break;

                // This and the other empty cases leave their objects untouched.
                case ActionType.CNCFile:
                break;

                case ActionType.STLFile:
                break;

                case ActionType.Gcode:
                break;

                case ActionType.Gerber:

                    if (!createGcodeToSelectWorkingHead(node.ACTIONOBJECT))
                        return;

                    ((GerberActionObject)node.ACTIONOBJECT).CBProfileStatus = GetProfileStatus();
                    ((GerberActionObject)node.ACTIONOBJECT).GenerateGCode();

                    OpenGcodeFileFromGeneratedGcode(node.ACTIONOBJECT);

                    break;

                case ActionType.BitMap:

                    ((BitmapActionObject)node.ACTIONOBJECT).generateGCode();

                    // The object's editor is invalidated only when the node is selected and an
                    // editor is currently visible.
                    if (node.ACTIONOBJECT.ISSELECTED)
                    {
                        if (getVisibleFCTB() != null)
                        {
                            node.ACTIONOBJECT.GcodeEditor.Invalidate();
                        }
                    }

                    FCTBGCODEEditor.Refresh();
                    break;

                case ActionType.DXFPath:
                break;

                case ActionType.DrillGroup:
                break;

                case ActionType.Pcode:
                break;

                case ActionType.Group:
                break;

                case ActionType.ToolAction:
                break;

                case ActionType.SVGFolder:
                break;
            }
        }

        /// <summary>
        /// Clamps a negative head index to 0, marks that head as used and appends a tool-select
        /// line; e.g. head 2 sets headsUsed[2] and appends "\nT2;set working head index \n".
        /// headsUsed must have more entries than the index, and the method always returns true.
        /// </summary>
        public bool createGcodeToSelectWorkingHead(ActionObject workobject)
        {
            int selectedHead = (int)NudHeadIndex.Value;

            if (selectedHead < 0) selectedHead = 0;

            workobject.headsUsed[selectedHead] = true;
            workobject.GcodeEditor.AppendLine("\nT"+
                selectedHead 
                + ";set working head index \n", true);

            return true;
        }

        // A new one that deals only with processed objects.
        // Used for STL Processing
        public void writeModifiedStlFilesToWorkingDirectory(string workingDirectory)
        {
            // GUI values are pushed onto the selected objects first, so the written STL files
            // reflect the current settings.
            StoreGUIToActionObject();

            numberofTrianglesinAllMeshescombined = 0;
            firstSTLObjecTFileName = "";

            STLActionActionObjectsToSlice.Clear();
            ALLActionObjectsToSlice.Clear();

            // Rebuilds the slice lists from the project after they were cleared above.
            CreateStl_PLYLists();


            if (STLActionActionObjectsToSlice.Count < 1)
            {
                MessageBox.Show("No STL Models found, PLEASE ADD STL Models to Project");
                return;
            }

            // Stops at the first model flagged outside; models earlier in the list have already
            // been written by then.
            foreach (STLActionObject actionObject in STLActionActionObjectsToSlice)
            {
                if (actionObject.outside)
                {
                    MessageBox.Show("Items Outside BUILD area, please re-Orient and slice again");
                    return;
                }
                // Only write to file, no processed files any more.
                actionObject.ProcessStlFileandWriteToFile(workingDirectory);
            }
        }

        /// <summary>
        /// Rebuilds the STL list and returns the slicer's result, passing bPrusa through unchanged.
        /// </summary>
        public bool SliceandgenerateGcode(bool bPrusa = false)
        {
            STLActionActionObjectsToSlice.Clear();
            CreateStl_PLYLists();

            return SliceSelectedStlsAndGenerateGcode(bPrusa);
        }
    }
}
