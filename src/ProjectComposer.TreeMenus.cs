/*
 * Provides the context-menu and toolbar handlers of the project composer: placing pasted copies
 * beside their source, packing every STL part onto the bed, toggling per-object flags, exporting
 * STL and G-code, and generating G-code text. Every generator builds its text in a StringBuilder
 * and shows it in the RTBRawText editor, so that editor serves as the shared staging buffer; most
 * of them then save it through a dialog and load the saved file into the tree. The fixture flow
 * needs a set order. CreateFixtureAnchorDrillFile clears FixtureDrillPoints, four spiral-pad calls
 * fill that list while writing extrusion moves, and only then does createFixtureDrillFile turn the
 * list into a drill file. Handlers that move or flag objects change the ActionObject fields
 * directly and then raise RequestRedraw3D.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Windows.Forms;
using System.Text;
using System.Drawing;


using GerberLibrary;
using FastColoredTextBoxNS;


using Utils;

using netDxf.Collections;

using OpenTK;
using GerberLibrary.Core;


namespace Repetrel
{
	public partial class ProjectComposer : UserControl
	{
		/// <summary>
		/// Returns 0 to 4 candidate offsets for a copy of actionObject, depending on num. It first
		/// measures the free bed room on each side of the object's transformed footprint and picks
		/// the roomiest side. Example on a 200 x 200 bed with a footprint of x 20..60 and y 50..90:
		/// the room is left 20, right 140, front 50 and back 110, so the right side wins and num 1
		/// gives xOffset + Width + 10. A num outside 1..4 returns an empty list.
		/// </summary>
		List<Point3D> GetAutmaticPosition(ActionObject actionObject, int num)
		{
			List<Point3D> rtn = new List<Point3D>();
			// The raw bounds are pushed through the object's transform, so rotation or scale is
			// reflected in the room measurement; the offsets below use the untransformed Width and
			// Length.
			Point3D minPoint = new Point3D(actionObject.XMin, actionObject.YMin, 0);
			Point3D maxPoint = new Point3D(actionObject.XMax, actionObject.YMax, 0);
			Matrix4 mat = actionObject.GetTransformMatrix(true);
			minPoint = minPoint.TransForm(mat);
			maxPoint = maxPoint.TransForm(mat);

			// Min/Max is used because a mirroring or rotating transform can swap which corner ends
			// up smaller.
			float xPPM = Math.Min(minPoint.X, maxPoint.X);
			float xPPN = bedWidth -Math.Max(minPoint.X, maxPoint.X);
			float yPPM = Math.Min(minPoint.Y, maxPoint.Y);
			float yPPN = bedDepth- Math.Max(minPoint.Y, maxPoint.Y);
			Point3D fin = new Point3D(0, 0, 0);
			// Fixed gap placed between the source object and each copy.
			float aTiny = 10.0f;
			float dMax = xPPM;
			string offsetOut = "xOffset";
			int directionOut = -1;
			// Each test compares against the largest room found so far, so the copy goes to the
			// roomiest side; on a tie the earlier side (left, right, front, back) is kept.
			if (dMax < xPPN)
			{
				dMax = xPPN;
				offsetOut = "xOffset";
				directionOut = 1;
			}
			if (dMax <  yPPM)
			{
				dMax = yPPM;
				offsetOut = "yOffset";
				directionOut = -1;
			}
			// dMax is not updated here, which is harmless because this is the last comparison.
			if (dMax < yPPN)
			{
				offsetOut = "yOffset";
				directionOut = 1;
			}
			switch (num)
			{
				case 1: //close to current
					// Starts from the source's own offsets, so the copy keeps the same Z and the
					// off-axis coordinate and shifts only along the chosen axis.
					fin = new Point3D(actionObject.xOffset, actionObject.yOffset, actionObject.zOffset);
					if (offsetOut == "xOffset")
					{
						if (directionOut < 0)
							fin.X = actionObject.xOffset - actionObject.Width - aTiny;
						else
							fin.X = actionObject.xOffset + actionObject.Width + aTiny;
					}
					else
					{
						if (directionOut < 0)
							fin.Y = actionObject.yOffset - actionObject.Length - aTiny;
						else
							fin.Y = actionObject.yOffset + actionObject.Length + aTiny;
					}
					rtn.Add(fin);
					break;
				case 2:
					// With two copies both sides of the chosen axis are used and the direction
					// pick is ignored, so one copy can land on the side with less room.
					if (offsetOut == "xOffset")
					{
						fin = new Point3D(actionObject.xOffset - actionObject.Width - aTiny, actionObject.yOffset, actionObject.zOffset);
						rtn.Add(fin);
						fin = new Point3D(actionObject.xOffset + actionObject.Width + aTiny, actionObject.yOffset, actionObject.zOffset);
						rtn.Add(fin);
					}
					else
					{
						fin = new Point3D(actionObject.xOffset, actionObject.yOffset - actionObject.Length - aTiny, actionObject.zOffset);
						rtn.Add(fin);
						fin = new Point3D(actionObject.xOffset, actionObject.yOffset + actionObject.Length + aTiny, actionObject.zOffset);
						rtn.Add(fin);
					}

					break;
				case 3:
					if (offsetOut == "xOffset")
					{
						fin = new Point3D(actionObject.xOffset - actionObject.Width - aTiny, actionObject.yOffset, actionObject.zOffset);
						rtn.Add(fin);
						fin = new Point3D(actionObject.xOffset + actionObject.Width + aTiny, actionObject.yOffset, actionObject.zOffset);
						rtn.Add(fin);
						// The third copy goes on the other axis, toward whichever of its two sides
						// has more room; on a tie it goes toward negative Y.
						int yFactor = yPPN > yPPM ? 1 : -1;
						fin = new Point3D(actionObject.xOffset, actionObject.yOffset + (actionObject.Length + aTiny) * yFactor, actionObject.zOffset);
						rtn.Add(fin);
					}
					else
					{
						fin = new Point3D(actionObject.xOffset, actionObject.yOffset - actionObject.Length - aTiny, actionObject.zOffset);
						rtn.Add(fin);
						fin = new Point3D(actionObject.xOffset, actionObject.yOffset + actionObject.Length + aTiny, actionObject.zOffset);
						rtn.Add(fin);
						int xFactor = xPPN > xPPM ? 1 : -1;
						fin = new Point3D(actionObject.xOffset + (actionObject.Width + aTiny) * xFactor, actionObject.yOffset, actionObject.zOffset);
						rtn.Add(fin);
					}
					break;
				case 4:
					// Four copies ignore the side choice and come out in the order front, back,
					// left, right.
					fin = new Point3D(actionObject.xOffset, actionObject.yOffset - actionObject.Length - aTiny, actionObject.zOffset);
					rtn.Add(fin);
					fin = new Point3D(actionObject.xOffset, actionObject.yOffset + actionObject.Length + aTiny, actionObject.zOffset);
					rtn.Add(fin);
					fin = new Point3D(actionObject.xOffset - actionObject.Width - aTiny, actionObject.yOffset, actionObject.zOffset);
					rtn.Add(fin);
					fin = new Point3D(actionObject.xOffset + actionObject.Width + aTiny, actionObject.yOffset, actionObject.zOffset);
					rtn.Add(fin);
					break;
			}


			return rtn;
		}

		/// <summary>
		/// Pastes the stored copy source as a new object one step beside the original. Indexing [0]
		/// is fine because num 1 always adds exactly one point.
		/// </summary>
		private void pasteToolStripMenuItem1_Click_1(object sender, EventArgs e)
		{
			if (actionObjectForCopy == null) return;
			// The position is computed from the original and not from the clone, so repeated
			// pastes of the same source all land on the same spot.
			ActionObject actionObjectforPosition = actionObjectForCopy.Clone();
			var location = GetAutmaticPosition(actionObjectForCopy, 1);
			actionObjectforPosition.xOffset = location[0].X;
			actionObjectforPosition.yOffset = location[0].Y;
			openFromActionObject(actionObjectforPosition);
		}
		/// <summary>
		/// Packs every STL part into a rectangle, centres that block on the bed and rewrites each
		/// part's offsets.
		/// </summary>
		public void Autoposition() // Moves STLs around on build platform to minimize collisions
		{
			RectPacker rp = new RectPacker(1, 1); // fully growable.
			int margins = 3; // gets added around parts to be packed
			float xBedDim = bedWidth;
			float yBedDim = bedDepth;

			float xExist = 0; // bed x row for existing parts
			float yExist = 0; // bed y row for exiting parts
			float xMax = 0;
			float yMax = 0;

			// The flag is reset on every run, so a bed that failed earlier is packed again once
			// parts are removed.
			autosizeFailed = false;
			CreateStl_PLYLists();// creates the lists of objects for autopositioning
			foreach (STLActionObject actionObject in STLActionActionObjectsToSlice)
			{
				// Each part is sized as its bounding box rounded up to whole units plus a margin
				// on both sides; for example, a 40.2-wide part becomes 3 + 41 + 3 = 47.
				int partWidth = margins*2 + (int)Math.Ceiling(actionObject.XMax - actionObject.XMin);
				int partDepth = margins*2 + (int)Math.Ceiling(actionObject.YMax - actionObject.YMin);
				// A part that cannot be placed marks the whole run as failed, but the loop still
				// offers the remaining parts to the packer; no offset is changed in that case.
				if (!(rp.addAtEmptySpotAutoGrow(new PackerRect(0, 0, partWidth, partDepth, actionObject), (int)xBedDim, (int)yBedDim)))
				{
					autosizeFailed = true;
				}
			}
			if (autosizeFailed)
			{ // packing failed - report to user
			  // do not update visual activity
				MessageBox.Show("Too many objects on printer bed for automatic packing.\r\nPacking disabled until elements are removed.", "Printer bed full", // Message box title
					 MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// packing succeeded - update visual
				float xNewBed = (xBedDim - rp.w) / 2; // center horz
				// Centres the packed block on the bed. For example, a 200-wide bed holding a block
				// 120 wide leaves 40 on each side.
				float yNewBed = (yBedDim - rp.h) / 2; // center vert

				foreach (PackerRect rect in rp.vRects)
				{
					STLActionObject loadedStlFile = (STLActionObject)(rect.obj);
					// The part's own bounding box corner is subtracted so that this corner, not
					// the model origin, lands at the packed spot.
					float xRel = loadedStlFile.XMin;
					float yRel = loadedStlFile.YMin;

					// Adds the packed position, the centring shift and the margin. The fixed 25 on
					// X and 30 on Y are added after that. For example, with xNewBed 40, rect.x 0
					// and XMin -10: 40 + 0 + 3 + 10 = 53, so xOffset becomes 78.
					float xPos = xExist + xNewBed + rect.x + margins - (xRel);
					float yPos = yExist + yNewBed + rect.y + margins;
					loadedStlFile.xOffset = xPos + 25;
					loadedStlFile.yOffset = 30 + (yPos - (yRel));
					// The bounding box is refreshed after the offsets change, so later position
					// reads use the new placement.
					loadedStlFile.UpdateBoundingBox();
				}
				// The property panel and the 3D view are refreshed only on success.
				LoadGUIFromActionObjectProperties();
				RequestRedraw3D?.Invoke();

			}
		}

		

		private void flipOverObjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		

		/// <summary>
		/// Saves the visible G-code editor to a file the user picks. When a tree node with a file
		/// name is selected, the dialog suggests that name with a .GCODE extension.
		/// </summary>
		private void toolStripMenuItem13_Click(object sender, EventArgs e)
		{
			SaveFileDialog sf = new SaveFileDialog();
			sf.InitialDirectory = LocateFirstJumpDrive();
			if ((ActionObjectTreeNode)treeViewActionObjects.SelectedNode != null)
			{
				if (!string.IsNullOrEmpty(((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).fileName))
				{
					sf.FileName = Path.GetFileNameWithoutExtension(((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).fileName) + ".GCODE";
				}
			}

			DialogResult result = sf.ShowDialog();
			if (result == DialogResult.OK)
			{
				getVisibleFCTB().WriteFile(sf.FileName);
			}
			// The G-code is re-analysed even when the dialog is cancelled.
			ReAnalyzeGcode();
		}

		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RequestRedraw3D?.Invoke();
		}

		private void exportSTLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only STL nodes can be exported; any other node type stops here with a message.
			if (((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).TREENODETYPE != TreeNodeType.STL)
			{
				MessageBox.Show("Please select a valid STL file.");
				return;
			}
			FolderBrowserDialog fbd = new FolderBrowserDialog();

			// The dialog starts in the fixed projects folder only when the installation projects
			// folder exists; otherwise it opens at its default.
			if (System.IO.Directory.Exists(InstallationProjectsPath + "\\"))
			{
				fbd.SelectedPath = @"c:\RepetrelProjects";
			}

			DialogResult outerfolderResult = fbd.ShowDialog();
			if (outerfolderResult != DialogResult.OK)
			{
				return;
			}
			STLActionObject output = (STLActionObject)((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT;
			// The selected STL object processes its mesh and writes the result into the chosen
			// folder.
			output.ProcessStlFileandWriteToFile(fbd.SelectedPath);
		}

		private void comboSlic3rPrintSettings_MouseClick(object sender, MouseEventArgs e)
		{
		}

		private void refreshGCODEToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ReAnalyzeGcode();
		}

		private void surpressToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each selected node is flipped on its own, so a mixed selection stays mixed, with
			// every node inverted.
			foreach (ActionObjectTreeNode selectedTreeNode in treeViewActionObjects.SelectedNodes)
			{
				if (selectedTreeNode.ACTIONOBJECT != null)
				{
					selectedTreeNode.ACTIONOBJECT.supressed = !selectedTreeNode.ACTIONOBJECT.supressed;
				}
			}
			RequestRedraw3D?.Invoke();
		}

		private void addSMSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			// Clicking the item fills its drop-down with recent files taken from the SMS history
			// under the given tag.
			RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.SMSFileHistory, "SMSTXT");
		}

		private void addShellCommandToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			RegMemory.PopulateTSMIWithRecentFiles(tsmi, RegMemory.ShellFileHistory, "SHELLTXT");
		}

		private void showDXFDialogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Does nothing unless the selected node is a DXF object; in that case it opens that
			// object's own dialog.
			if (((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).TREENODETYPE == TreeNodeType.DXF)
			{
				DXFActionObject DxfActionObject = (DXFActionObject)((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT;
				DxfActionObject.ShowDialog();
			}
		}

		private void cutToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			// Cuts from whichever G-code editor is currently visible.
			getVisibleFCTB().Cut();
		}

		private void ghostPartToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (ActionObjectTreeNode selectedTreeNode in treeViewActionObjects.SelectedNodes)
			{
				if (selectedTreeNode.ACTIONOBJECT != null)
				{
					// Toggles the ghost flag per node, the same way the suppress handler toggles
					// its flag.
					selectedTreeNode.ACTIONOBJECT.GHOSTED = !selectedTreeNode.ACTIONOBJECT.GHOSTED;
				}
			}
			RequestRedraw3D?.Invoke();
		}

		private void toolStripMenuItem51_Click(object sender, EventArgs e)
		{
			// Same export flow as the STL export handler: validate the node type, pick a folder,
			// then write the processed STL.
			if (((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).TREENODETYPE != TreeNodeType.STL)
			{
				MessageBox.Show("Please select a valid STL file.");
				return;
			}
			if (((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).TREENODETYPE != TreeNodeType.STL)
			{
				MessageBox.Show("Please select a valid STL file.");
				return;
			}
			FolderBrowserDialog fbd = new FolderBrowserDialog();

			if (System.IO.Directory.Exists(InstallationProjectsPath + "\\"))
			{
				fbd.SelectedPath = @"c:\RepetrelProjects";
			}

			DialogResult outerfolderResult = fbd.ShowDialog();
			if (outerfolderResult != DialogResult.OK)
			{
				return;
			}
			STLActionObject output = (STLActionObject)((ActionObjectTreeNode)treeViewActionObjects.SelectedNode).ACTIONOBJECT;
			output.ProcessStlFileandWriteToFile(fbd.SelectedPath);
		}

		private void toolStripMenuItemExportDrillGcode_Click(object sender, EventArgs e)
		{
			// Builds manual drill G-code for the holes of the selected DXF object and shows it in
			// the raw text editor without saving it. Nothing happens unless a DXF object is
			// selected, and a DXF with no drill groups shows a message.
			ActionObject WORKINGACTIONOBJECT = GetSelectedActionObject();
			if (WORKINGACTIONOBJECT == null) return;
			if (WORKINGACTIONOBJECT.actionType != ActionType.DXFFile) return;
			DXFActionObject TheDXFObject = (DXFActionObject)WORKINGACTIONOBJECT;
			if (TheDXFObject.DrillGroup.ChildObjects.Count < 1)
			{
				MessageBox.Show("No Holes detected in DXF FILE");
				return;
			}
			StringBuilder sbgcCode = new StringBuilder();
			foreach (HyrelDrillElement dtList in TheDXFObject.DrillGroup.ChildObjects)
			{
				// Each drill group is one tool size. The spindle stops, the head moves to the
				// tool-change spot, M0 pauses for a manual tool load, and the spindle then
				// restarts at S5000.
				sbgcCode.Append(";drill action Tool " + dtList.ToolNumber + " D=" + dtList.Diameter + "\n");
				// The spindle is addressed as ToolPosition + 10; for example, position 2 gives
				// T12.
				sbgcCode.Append("M5 T" + (TheDXFObject.ToolPosition + 10) + ";stop motor spinning\n");
				// Coordinates use the invariant culture, so the decimal separator is always a dot
				// whatever the PC's locale.
				sbgcCode.Append("G0 X" + TheDXFObject.ToolChangeLocationX.ToString(CultureInfo.InvariantCulture) + " Y" + TheDXFObject.ToolChangeLocationY.ToString(CultureInfo.InvariantCulture) + " Z" + TheDXFObject.ToolChangeLocationZ.ToString(CultureInfo.InvariantCulture) + "\n");
				sbgcCode.Append("M0 ;load " + dtList.Diameter + "mm tool and press START\n");
				sbgcCode.Append("M3 T" + (TheDXFObject.ToolPosition + 10) + " S5000;start motor spinning\n");
				foreach (System.Drawing.PointF point in dtList.drillCenters)
				{
					// Each hole is a rapid XY move, with the object's placement offsets added to
					// the hole centre, then a feed plunge to ZDOWN and a rapid retract to ZUPCLEAR
					// before the next hole.
					sbgcCode.Append("G0 X" + (point.X + TheDXFObject.xOffset).ToString(CultureInfo.InvariantCulture) + " Y" + (+point.Y + TheDXFObject.yOffset).ToString(CultureInfo.InvariantCulture) + "\n");
					sbgcCode.Append("G1 Z" + TheDXFObject.ZDOWN.ToString(CultureInfo.InvariantCulture) + " F" + TheDXFObject.FEEDRATE + "\n");
					sbgcCode.Append("G0 Z" + TheDXFObject.ZUPCLEAR.ToString(CultureInfo.InvariantCulture) + "\n");
				}
			}
			RTBRawText.Text = sbgcCode.ToString();
		}

		private void addFlatCamCNCFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Converts an externally generated CNC G-code file for this machine. It prepends a
			// recipe, rewrites the command spellings, appends a trailer, then saves the result
			// beside the source and adds it to the tree.
			string selectedHead = cmbHeadType.SelectedItem.ToString();
			string ZDown = PreRecipeForGcodeeGeneration.Text;
			float currentZOffset = (float)NudZDown.Value;
			float feedRate = (float)NudZDown.Value;
			float laserPower = (float)NudFeedRate.Value;
			float spindlePower = (float)NudPower.Value;
			// The head index is shifted by 10 to form the tool number used in the spindle command;
			// for example, head 1 becomes T11.
			int toolPosition = (int)NudHeadIndex.Value + 10;

			// The recipe is looked up by the name typed in the recipe box, inside the
			// installation's recipes folder.
			string recipeFilePath = InstallationPath + "\\recipes\\" + PreRecipeForGcodeeGeneration.Text;
			string preRecipes = "";
			if (!File.Exists(recipeFilePath))
			{
				// A missing recipe asks whether to go on; answering Yes continues with an empty
				// prefix.
				DialogResult response = MessageBox.Show("Invalid Recipe", "Continue without Recipe?", MessageBoxButtons.YesNo);

				if (response == DialogResult.No)
					return;
			}
			else
			{
				StreamReader GetPreRecipies = new StreamReader(recipeFilePath);
				preRecipes = GetPreRecipies.ReadToEnd();
				GetPreRecipies.Close();
			}
			// Add a new ActionObject 
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			String tempDir = RegMemory.GetLastdirectoryUsed("GCODE");
			if (System.IO.Directory.Exists(tempDir))
				openFileDialog1.InitialDirectory = tempDir;
			openFileDialog1.Filter = "GCODE Files (.gcode)|*.GCODE|All Files(*.*)|*.*";
			if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
			string filename = openFileDialog1.FileName;
			RTBRawText.Clear();
			// The recipe text goes in first and the chosen file is appended after it, so the
			// recipe runs before the job.
			RTBRawText.AppendLine(preRecipes, true);
			RTBRawText.ReadFile(filename, true);
			openFileDialog1.Dispose();
			// Text under 20 characters, recipe included, is rejected and nothing is written.
			if (RTBRawText.Text.Length < 20)
			{
				MessageBox.Show( "File appears to be invalid, to short");
				return;
			}
			string strFileName = System.IO.Path.GetFileNameWithoutExtension(filename);
			string strFolderName = System.IO.Path.GetDirectoryName(filename);
			// The output keeps the source folder and base name with a new suffix; for example,
			// C:\jobs\top.nc becomes C:\jobs\top.Repetrel.Gcode.
			string fullNameToWrite = strFolderName + "\\" + strFileName;
			
			fullNameToWrite += ".Repetrel.Gcode";
			
			RTBRawText.GotoFirstLine();
			
			string replacementString = "M3 T" + toolPosition.ToString() + " S" + spindlePower.ToString(CultureInfo.InvariantCulture) + ";turn on spindle \n";
			var afterParse = new StringBuilder();
			afterParse.Append(RTBRawText.Text);
			// The stamp and the file-name comments are appended before the replacements, so they
			// pass through the rewrite as well.
			afterParse.Append(";" + System.DateTime.Now.ToString() + "\n");
			afterParse.Append(";File Name\n");
			afterParse.Append(";" + fullNameToWrite + "\n");
			afterParse.Append(";RecipeName\n");
			afterParse.Append(";" + filename + "\n" + ";\n");
			// The replacements are plain substring swaps over the whole text. Linear and arc moves
			// gain an E.1 token, and every M03 becomes a full spindle-on command with the tool
			// number and power.
			afterParse.Replace("G00", "G0");
			afterParse.Replace("G01", "G1 E.1 ");
			afterParse.Replace("G02", "G2 E.1 ");
			afterParse.Replace("G03", "G3 E.1");
			afterParse.Replace("G04", "G4");
			afterParse.Replace("M03", replacementString);
			afterParse.Replace("M05", "M5");
			// The shutdown lines are appended after the rewrite, so they are written exactly as
			// given.
			afterParse.AppendLine("M9 ; turn off pump and accesories");
			afterParse.AppendLine("M106 S0 P0 W0 ; turn off pump and accesories");
			afterParse.AppendLine("M5 S0 P0 W0 ; turn off spindles");
			RTBRawText.Text = afterParse.ToString();
			RTBRawText.WriteFile(fullNameToWrite);
			// Loads the saved file into the tree at zero offsets.
			openGCodeandAdd2Treeview(fullNameToWrite, 0f, 0f, 0f);
			if (WORKINGACTIONOBJECT == null) return;
			if (WORKINGACTIONOBJECT.actionType == ActionType.Gcode)
			{
				RequestControlStatusChange?.Invoke();
				FCTBGCODEEditor.Clear();
				FCTBGCODEEditor.Text += RTBRawText.Text;
				// The name checks run in order, so a later match wins; for example, a name
				// containing both TOP and SILK ends up white.
				if(fullNameToWrite.ToUpper().Contains("TOP")) WORKINGACTIONOBJECT.COLOR = Color.Red;
				if (fullNameToWrite.ToUpper().Contains("BOT")) WORKINGACTIONOBJECT.COLOR = Color.Blue;
				if (fullNameToWrite.ToUpper().Contains("SILK")) WORKINGACTIONOBJECT.COLOR = Color.White;
			}

		}
		/// <summary>
		/// Generates the fixture-anchor job: a G-code header, four spiral pads whose drill marks
		/// collect in FixtureDrillPoints, a drill file built from those marks, and finally the
		/// G-code file itself.
		/// </summary>
		public void CreateFixtureAnchorDrillFile()
		{
			float boardDimX = (float)NudBoardDimX.Value;
			float boardDimY = (float)NudBoardDimY.Value;
			float HoleSpaceX = (float)NudHoleSpaceX.Value;
			float HoleSpaceY = (float)NudHoleSpaceY.Value;
			// The list is cleared first because the spiral calls below append to it and the drill
			// file is built from it.
			FixtureDrillPoints.Clear();
			PointF leftBottom = new PointF(-2, -2);
			PointF rightTop = new PointF(boardDimX + 2, boardDimY + 2);
			string feedRate = "F" + ((int)NudFeedRate.Value).ToString();

			StringBuilder SBGCode = new StringBuilder();
			SBGCode.Append(";auto generated by REPETREL from Fixture Settings\n");
			SBGCode.Append("G21        ; use millimeters\n");
			SBGCode.Append("G90        ; absolute coordinates\n");
			SBGCode.Append("G0 Z5      ;lift head to avoid collisions\n");
			SBGCode.Append("G28 X0 Y0  ; home X and Y\n");
			// Homes X and Y, zeroes there, moves to 100,100 and zeroes again, so every pad
			// coordinate below is relative to that second origin.
			SBGCode.Append("G92 X0 Y0  ; reset origin: X and Y\n");
			SBGCode.Append("G0 X100 Y100   ; move to desired origin\n");
			SBGCode.Append("G92 X0 Y0  ; reset origin: X and Y\n");
			SBGCode.Append("M83        ; relative extruder coordinates\n");
			SBGCode.Append("M756 S0.25  ;set flowfor the first layer please\n");
			SBGCode.Append("G0 X-20 Y-20  ;goto first point\n");
			SBGCode.Append("T1         ;select head with offsets activated\n");
			SBGCode.Append("M756 Z.20  ;goto first point\n");
			SBGCode.Append("G1 Z.20 F250;goto first point\n");
			SBGCode.Append("G1 " + feedRate + " E1.0 X" + leftBottom.X.ToString(CultureInfo.InvariantCulture) + "Y" + leftBottom.Y.ToString(CultureInfo.InvariantCulture) + " goto first point\n");
			SBGCode.Append("\n");

			int dwellTime = (int)NUDDwellTime.Value;
			// Pad centres sit just past half the board size, 0.1 beyond it in each direction.
			float startX = boardDimX / 2 + .1f;
			float startY = boardDimY / 2 + .1f;
			generateSpiralPadWithDrillPoints(SBGCode, new PointF(startX, startY));
			// The in-place sign flips visit the four corners in turn; for a 100 x 80 board they
			// are (50.1,40.1), (-50.1,40.1), (-50.1,-40.1) and (50.1,-40.1).
			generateSpiralPadWithDrillPoints(SBGCode, new PointF(startX *= -1, startY));
			generateSpiralPadWithDrillPoints(SBGCode, new PointF(startX, startY *= -1));
			generateSpiralPadWithDrillPoints(SBGCode, new PointF(startX *= -1, startY));
			// Must run after the four spirals, because it reads the drill points they recorded. It
			// also leaves its own text in RTBRawText, which is why the editor is cleared next.
			string fileWritten = createFixtureDrillFile();
			RTBRawText.Clear();
			RTBRawText.AppendLine(SBGCode.ToString(), true);

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			
			// load the last directory used
			String tempDir = RegMemory.GetLastdirectoryUsed("DRL");
			if (System.IO.Directory.Exists(tempDir))
				saveFileDialog1.InitialDirectory = tempDir;
			// Add extension
			saveFileDialog1.Filter = "Gcode files (*.GCODE)|*.gcode|All files (*.*)|*.*";
			if(null != fileWritten)
			{
				// When the drill file was saved, its base name is suggested for the G-code file.
				saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(fileWritten);
			}
			// In the end, check to see if a file was selected.  Open the file if found.
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;
			RTBRawText.WriteFile(saveFileDialog1.FileName);
			saveFileDialog1.Dispose();

			// The G-code is added to the tree only when the second dialog is confirmed, even if
			// the drill file was saved earlier.
			openGCodeandAdd2Treeview(saveFileDialog1.FileName, 0f, 0f, 0f);

		}
		/// <summary>
		/// Appends one spiral pad: 16 turns of 72 steps of 5 degrees each, starting at radius 3 and
		/// growing 0.00859375 per step. That is 0.61875 per turn, so the last point lies at radius
		/// 12.9. Angle 0 points along +Y with X from sine, so the spiral runs from +Y toward +X.
		/// Every fourth turn also drops drill marks and records them in FixtureDrillPoints.
		/// </summary>
		public void generateSpiralPadWithDrillPoints(StringBuilder PrintGcode, PointF CenterofSpiral)
		{
			string feedRate = "F" + ((int)NudFeedRate.Value).ToString();
			float Radius = 3f;
			float Degrees = 0;
			float Radians = 0;
			int loopCounter = 0;
			int DrillPointPosCounter = 0;
			bool makeDrillMark = false;
			float extrusionWidth = .00859375f;
			PointF worklist = new PointF(0, 0);
			int drillSeperation = 8;
			for (int i = 0; i < 16; i++)
			{
				// Turns 3, 7, 11 and 15 carry marks.
				makeDrillMark = (loopCounter % 4) == 3;

				for (int k = 0; k < 72; k++)
				{
					Radians = (float)(Degrees / DegreesPerRadian);
					worklist.X = CenterofSpiral.X + (float)(Math.Sin(Radians) * Radius);
					worklist.Y = CenterofSpiral.Y + (float)(Math.Cos(Radians) * Radius);
					if (makeDrillMark)
					{
						// The mark spacing is tightened after the first eight turns and is never
						// restored. A mark fires when the step counter exceeds the spacing and
						// then resets, so the spacing of 8 gives one mark every 9 steps (45
						// degrees, 8 per turn) and 2 gives one every 3 steps (15 degrees, 24 per
						// turn).
						if (i > 7) drillSeperation = 2;
						// The counter keeps counting across turns, so the first step of each
						// marking turn fires a mark at once.
						if (DrillPointPosCounter > drillSeperation)
						{
							PrintGcode.Append("G1 E1.0 " + feedRate + " X" + worklist.X.ToString(CultureInfo.InvariantCulture) + " Y" + worklist.Y.ToString(CultureInfo.InvariantCulture) + "\n");
							// A mark is a short dip to Z .1 and back to Z .20 at the current
							// point, and the point is saved for the drill file.
							PrintGcode.Append("G1 Z.1 F200 E1.0 \n");
							PrintGcode.Append("G1 Z.20 F200 E1.0 \n");
							FixtureDrillPoints.Add(new PointF(worklist.X, worklist.Y));
							DrillPointPosCounter = 0;

						}
						else
						{
							PrintGcode.Append("G1 E1.0 " + feedRate + " X" + worklist.X.ToString(CultureInfo.InvariantCulture) + " Y" + worklist.Y.ToString(CultureInfo.InvariantCulture) + "\n");
						}
					}
					else
					{
						PrintGcode.Append("G1 E1.0 " + feedRate + " X" + worklist.X.ToString(CultureInfo.InvariantCulture) + " Y" + worklist.Y.ToString(CultureInfo.InvariantCulture) + "\n");
					}
					// The radius grows on every step, marked or not, so the spacing between marks
					// does not change the spiral's shape.
					Radius += extrusionWidth;
					DrillPointPosCounter++;
					Degrees += 5f;
				}
				loopCounter++;
			}
		}
		/// <summary>
		/// Adds eight points on a circle of Radius around the origin, starting half a step in. The
		/// Degrees-to-Radians step divides by DegreesPerRadian. The caller's list is appended to,
		/// not cleared.
		/// </summary>
		public void CreateOctagonPoints(float Radius, List<PointF> workList)
		{
			double R = Radius;
			PointF worklist = new PointF(0, 0);
			float Degrees = 0 + (360f / 16);
			float Radians = 0;
			for (int i =0; i<8; i++)
			{
				Radians = (float)(Degrees / DegreesPerRadian);
				worklist.X = (float)(Math.Sin(Radians) * R);
				worklist.Y = (float)(Math.Cos(Radians) * R);
				workList.Add(new PointF(worklist.X,worklist.Y));
				Degrees = Degrees + (360 / 8);
			}
		}
		/// <summary>
		/// Appends the same eight octagon corners as CreateOctagonPoints. Starting at 22.5 degrees
		/// and stepping 45 puts the flat sides square to the axes; for R 10 the first corner is
		/// about (3.83, 9.24). Nothing is emitted as G-code here; the points are only added to the
		/// list.
		/// </summary>
		public void CreateOctagonG1Moves(float Radius, List<PointF> workList)
		{
			double R = Radius;
			PointF worklist = new PointF(0, 0);
			float Degrees = 0 + (360f / 16);
			float Radians = 0;
			for(int i =0; i<8; i++)
			{
				Radians =(float) (Degrees / DegreesPerRadian);
				worklist.X = (float)(Math.Sin(Radians) * R);
				worklist.Y = (float)(Math.Cos(Radians) * R);
				workList.Add(new PointF(worklist.X, worklist.Y));
				Degrees = Degrees + (360 / 8);
			}
		}
		/// <summary>
		/// Writes FixtureDrillPoints as an Excellon-style drill file with one tool of the chosen
		/// diameter. Saving it also opens it in the tree. Returns the saved path, or the empty
		/// initial value when the dialog is cancelled. The text is placed in RTBRawText before the
		/// dialog, so it stays there even on cancel.
		/// </summary>
		public string createFixtureDrillFile()
		{
			string drillFileString = "";
			StringBuilder DrillSBGCode = new StringBuilder();
			DrillSBGCode.Append("M48 \n");
			DrillSBGCode.Append("METRIC,0000.00\n");
			DrillSBGCode.Append("T01C" + NudDiameter.Value.ToString(CultureInfo.InvariantCulture) + "\n");
			DrillSBGCode.Append("%\n");
			DrillSBGCode.Append("T01\n");
			int tempX = 0;
			int tempY = 0;
			foreach (var item in FixtureDrillPoints)
			{
				// Coordinates are scaled by 100 and truncated toward zero; for example, 50.137
				// gives 5013.
				tempX = (int)(item.X * 100);
				tempY = (int)(item.Y * 100);
				// Zero-padded to six digits with an explicit sign. 5013 prints as X+005013, and
				// -5013 prints as X-005013 because the format's minus sign comes before the
				// padding.
				if (tempX < 0)
				{
					DrillSBGCode.Append(string.Format("X{0:000000}", tempX));
				}
				else
				{
					DrillSBGCode.Append(string.Format("X+{0:000000}", tempX));
				}
				if (tempY < 0)
				{
					DrillSBGCode.Append(string.Format("Y{0:000000}", tempY) + "\n");
				}
				else
				{
					DrillSBGCode.Append(string.Format("Y+{0:000000}", tempY) + "\n");
				}

			}
			RTBRawText.Clear();
			RTBRawText.AppendLine(DrillSBGCode.ToString(), true);

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			// load the last directory used
			String tempDir = RegMemory.GetLastdirectoryUsed("DRL");
			if (System.IO.Directory.Exists(tempDir))
				saveFileDialog1.InitialDirectory = tempDir;
			// Add extension
			saveFileDialog1.Filter = "Drill files (*.DRL)|*.drl|All files (*.*)|*.*";

			// In the end, check to see if a file was selected.  Open the file if found.
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return drillFileString;

			// The drill file is loaded into the tree only after the write completes.
			RTBRawText.WriteFile(saveFileDialog1.FileName);
			saveFileDialog1.Dispose();
			openDRLandAdd2Treeview(saveFileDialog1.FileName);
			drillFileString = saveFileDialog1.FileName;
			return drillFileString;
		}
		/// <summary>
		/// Saves the current contents of RTBRawText through a drill-file dialog that remembers the
		/// last DRL folder, then loads the saved file into the tree. A cancelled dialog writes
		/// nothing.
		/// </summary>
		public void createGcodeFileFromString(string GcodeString, string SuggestedFileName)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			// load the last directory used
			String tempDir = RegMemory.GetLastdirectoryUsed("DRL");
			if (System.IO.Directory.Exists(tempDir))
				saveFileDialog1.InitialDirectory = tempDir;
			// Add extension
			saveFileDialog1.Filter = "Drill files (*.DRL)|*.drl|All files (*.*)|*.*";

			// In the end, check to see if a file was selected.  Open the file if found.
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			RTBRawText.WriteFile(saveFileDialog1.FileName);
			saveFileDialog1.Dispose();
			openDRLandAdd2Treeview(saveFileDialog1.FileName);

		}
		public void CreateRectangleGcode(StringBuilder SB, PointF WorkingOrigin, PointF WorkingLimitXY)
		{
			// A single perimeter pass.
			CreateRectangleGcode(SB, WorkingOrigin, WorkingLimitXY, 1);

		}
		/// <summary>
		/// Traces numberOfIterations nested rectangles, each one extrusionWidth further inside the
		/// last. For example, from (0,0)-(10,10) with width 0.5 and two passes, the second pass
		/// runs (0.5,0.5)-(9.5,9.5). PointF is a value type, so the corners shrunk here do not
		/// change the caller's points.
		/// </summary>
		public void CreateRectangleGcode(StringBuilder SBGCode, PointF WorkingOrigin, PointF WorkingLimitXY, int numberOfIterations)
		{
			string feedRate = "F" + ((int)NudFeedRate.Value).ToString();
			float extrusionWidth = (float)NudExtrusionWidth.Value;
			// There is no guard against the corners crossing, so too many passes for the size
			// produce inverted rectangles.
			while (numberOfIterations > 0)
			{
				SBGCode.Append("G1 E1.0 " + feedRate + " X" + WorkingOrigin.X.ToString(CultureInfo.InvariantCulture) + " Y" + WorkingOrigin.Y.ToString(CultureInfo.InvariantCulture) + "\n");   //origin
				SBGCode.Append("G1 E1.0 " + feedRate + " X" + WorkingLimitXY.X.ToString(CultureInfo.InvariantCulture) + " Y" + WorkingOrigin.Y.ToString(CultureInfo.InvariantCulture) + "\n");    //go right
				SBGCode.Append("G1 E1.0 " + feedRate + " X" + WorkingLimitXY.X.ToString(CultureInfo.InvariantCulture) + " Y" + WorkingLimitXY.Y.ToString(CultureInfo.InvariantCulture) + "\n");    //go up
				SBGCode.Append("G1 E1.0 " + feedRate + " X" + WorkingOrigin.X.ToString(CultureInfo.InvariantCulture) + " Y" + WorkingLimitXY.Y.ToString(CultureInfo.InvariantCulture) + "\n");     //go left
				// Each loop ends one width above its own start, which leaves the head next to
				// where the next, smaller loop begins.
				SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y + extrusionWidth).ToString(CultureInfo.InvariantCulture) + "\n");  //go down
				WorkingOrigin.X += extrusionWidth;
				WorkingOrigin.Y += extrusionWidth;
				WorkingLimitXY.X -= extrusionWidth;
				WorkingLimitXY.Y -= extrusionWidth;
				numberOfIterations--;
			}
		}
		/// <summary>
		/// Traces one perimeter with a small closed loop laid around each corner. The head first
		/// rapids to one unit outside the origin corner, and every corner adds a 2 x 2 square
		/// around the corner point before the edge continues. The path ends one unit below the
		/// origin corner, for example at (0,-1) for an origin of (0,0).
		/// </summary>
		public void CreateRectangleGcodeWithmodifiedCorners(StringBuilder SBGCode, PointF WorkingOrigin, PointF WorkingLimitXY)
		{
			string feedRate = "F" + ((int)NudFeedRate.Value).ToString();
			float extrusionWidth = (float)NudExtrusionWidth.Value;
			// Rapid move without extrusion, to the outer point of the first corner loop.
			SBGCode.Append("G0 X" + (WorkingOrigin.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");   //origin
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");   //origin
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y).ToString(CultureInfo.InvariantCulture) + "\n");   //origin
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y).ToString(CultureInfo.InvariantCulture) + "\n");   //origin
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y).ToString(CultureInfo.InvariantCulture) + "\n");    //go right
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");    //go right
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");    //go right
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");    //go right
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X + 0).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");    //go right
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X - 0).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n"); //go up
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n"); //go up
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");  //go up
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");  //go up
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingLimitXY.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y + 0).ToString(CultureInfo.InvariantCulture) + "\n");  //go up
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y - 0).ToString(CultureInfo.InvariantCulture) + "\n");   //go left
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X + 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");   //go left
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");   //go left
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");   //go left
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 0).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingLimitXY.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");   //go left
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X + 0).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");     //go down
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y + 1).ToString(CultureInfo.InvariantCulture) + "\n");     //go down
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 1).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");     //go down
			SBGCode.Append("G1 E1.0 " + feedRate + " X" + (WorkingOrigin.X - 0).ToString(CultureInfo.InvariantCulture) + " Y" + (WorkingOrigin.Y - 1).ToString(CultureInfo.InvariantCulture) + "\n");     //go down

		}

	}
}
