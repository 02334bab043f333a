/*
 * Turns the composer's tree of action objects into slicer input, print G-code and on-screen
 * drawings. For slicing, unsuppressed STL objects are gathered into STLActionActionObjectsToSlice
 * along with a shared triangle count. Every triangle is then moved by its object's matrix, its
 * normal is recomputed and invalid triangles are dropped, and one composition STL is written and
 * passed to RunSlicer with the first object's recipe and the mean object center. G-code output
 * walks the tree depth first, letting each G-code-bearing object write into one StreamWriter and
 * summing line counts in numberOfLinesOfGCodeToPrint. Mouse edits move, rotate or scale the
 * selected unlocked nodes, optionally snapping moves to the grid, and drawing walks the same tree,
 * refreshing each visible object's selection flag before its type-specific 2D or 3D drawing.
 */
using HyrelPrinterControls;
using netDxf;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utils;

namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region  Action Public's creation and modification tools
        /// <summary>
        /// this function sums up the small subsets of correlated functions responsoble for the creation of the resulting composed STL
        /// </summary>
        /// <param name="bPrusa"></param>
        /// <returns></returns>
        public bool SliceSelectedStlsAndGenerateGcode(bool bPrusa = false)
        {
            // StoreGUIToActionObject runs before any object is read here, so whatever it writes
            // into the action objects is already in place when recipes, flags and transforms are
            // taken below.
            StoreGUIToActionObject();
            // The triangle total is rebuilt in the loop below and saveComposition sizes its array
            // from it, so resetting it here keeps that size equal to the current objects' total
            // instead of adding to an earlier slice's count.
            numberofTrianglesinAllMeshescombined = 0;
            // Starting empty lets the Length < 3 test in the loop pick the first object's
            // fullFileName, or the first one at least three characters long.
            firstSTLObjecTFileName = "";
            String directFilename = WorkingDirectory;
            // The composition STL is written into the working directory, so without an existing
            // directory the user is told and false is returned before anything else happens.
            if (!Directory.Exists(directFilename))
            {
                MessageBox.Show("invalid Working Directory, please configure REPETREL and SLICER Before trying to Slice your model");
                return false;
            }
            // STLActionActionObjectsToSlice must already be filled, for example by
            // CreateStl_PLYLists; an empty list stops here, which also keeps the mean-center
            // division below from dividing by zero.
            if (STLActionActionObjectsToSlice.Count < 1)
            {
                MessageBox.Show("No STL objects found, PLEASE ADD STL Object to Project");
                return false;
            }
            Point3D meanCenter = new Point3D();
            int id = 0;
            // One pass both validates placement and gathers data: any object flagged outside
            // aborts the whole slice with false, even if earlier objects in the list were already
            // counted and recoloured.
            foreach (STLActionObject LoopSTLVar in STLActionActionObjectsToSlice)
            {
                if (LoopSTLVar.outside)
                {
                    MessageBox.Show("Items Outside BUILD area, please re-Orient and slice again");
                    return false;
                }
                else
                {
                    // The running total becomes the size of triList2 in saveComposition, so it
                    // must cover every object that will be composed.
                    numberofTrianglesinAllMeshescombined += LoopSTLVar.stlTriangleList.Count;
                    if (firstSTLObjecTFileName.Length < 3)
                        firstSTLObjecTFileName = LoopSTLVar.fullFileName;
                    // Alpha drops to 45 out of 255 while R, G and B stay the same, so each object
                    // keeps its colour but becomes mostly transparent.
                    LoopSTLVar.COLOR = Color.FromArgb(45, LoopSTLVar.COLOR.R, LoopSTLVar.COLOR.G, LoopSTLVar.COLOR.B);
                }

                // Centers are summed per axis while id counts the objects; for example centers
                // (0,0,0) and (10,20,4) sum to (10,20,4) and, with id = 2, give a mean center of
                // (5,10,2).
                Point3D pt = LoopSTLVar.CenterPoint();
                meanCenter.X = meanCenter.X + pt.X;
                meanCenter.Y = meanCenter.Y + pt.Y;
                meanCenter.Z = meanCenter.Z + pt.Z;
                id++;
            }
            // id is at least 1 here because an empty list already returned false above.
            meanCenter.X = meanCenter.X / id;
            meanCenter.Y = meanCenter.Y / id;
            meanCenter.Z = meanCenter.Z / id;
            // The first object in the list provides the recipe for the whole composition. It stays
            // shown and in the next slice list.
            STLActionObject ProjectRecipeSource = STLActionActionObjectsToSlice.First();
            // setup the slicer parameters, this section will pass onto the slicer the information need to create the machine specific gcode.
            //  for now compositions cannot be made with instances from two different machines, eg; Fcm and Starter object are not allowed
            //  hence we take the first Printerinfo.
            string GCodeRecipe = ProjectRecipeSource.RECIPEPRINT + "\n" + ProjectRecipeSource.RECIPEPRINTER + "\n" + ProjectRecipeSource.RECIPEHEAD1 + "\n" + ProjectRecipeSource.RECIPEHEAD2 + "\n" + ProjectRecipeSource.RECIPEHEAD3 + "\n" + ProjectRecipeSource.RECIPEHEAD4;
            // The composed mesh goes to composition.stl inside the working directory; the slicer
            // then receives that path on the first line, followed by the six recipe sections of
            // the first object joined with newlines, plus the mean center and the bPrusa flag.
            String ComposedObjectSlicePath = directFilename + Path.DirectorySeparatorChar + "composition.stl";

            // save the composed stl
            saveComposition(ComposedObjectSlicePath);

            // RUN THE SLICER
            RunSlicer(ComposedObjectSlicePath + "\n" + GCodeRecipe, meanCenter, bPrusa);
            // true means every check above passed and RunSlicer was called; the result of
            // saveComposition is not part of this return value.
            return true;
        }

        #region Object Manipulation

        /// <summary>
        /// Returns true at the first non-project object whose own IsPickObjectByMosue test succeeds
        /// and stops scanning there; an empty list or no hit gives false, and project objects are
        /// never reported as picked.
        /// </summary>
        public bool IsPickObjectByMouse()
        {
            bool ret = false;
            List<ActionObject> list = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.None, false);
            foreach (var item in list)
            {
                if (item.actionType == ActionType.Project) continue;
                if (item.IsPickObjectByMosue())
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Records each selected object's current offsets as the drag-start position in the Down
        /// fields; the grid-snap step of ModifyXYZOffsetsIncrementally measures from these values,
        /// so this has to run when a drag begins, before the first incremental move.
        /// </summary>
        public void ModifyXYZOffInitial()
        {
            List<ActionObject> list = GetSelectedActionObjectList(ActionType.Project);
            foreach (var item in list)
            {
                item.xOffsetDown = item.xOffset;
                item.yOffsetDown = item.yOffset;
                item.zOffsetDown = item.zOffset;
            }
        }

        /// <summary>
        /// With GridSnap at 0 or below the deltas pass straight through with a zero Z delta; with
        /// snap on they are adjusted so the selection's LeftFrontTop corner lands on a grid line.
        /// </summary>
        public void ModifyXYZOffsetsIncrementally(float DeltaX, float DeltaY, bool IsDown = false)
        {
            float moveX = 0;
            float moveY = 0;

            List<ActionObject> list = GetSelectedActionObjectList(ActionType.Project);
            //==============================================================
            if (VisualizationSetting.GridSnap > 0)
            {
                // Each object's rectangle is shifted by its Down offset minus its current offset,
                // putting it back where it sat when ModifyXYZOffInitial ran, and all of them are
                // unioned into one bounding box for the selection.
                Rect3D rect = new Rect3D();
                foreach (var item in list)
                {
                    Rect3D paste = item.GetRect();
                    paste.Offset(item.xOffsetDown - item.xOffset, item.yOffsetDown - item.yOffset, item.zOffsetDown - item.zOffset);
                    rect.Union(paste);
                }
                moveX = (float)rect.LeftFrontTop.X + DeltaX;
                moveY = (float)rect.LeftFrontTop.Y + DeltaY;
                // Rounds the target corner to the nearest multiple of GridSnap with floor(x / g +
                // 0.5) * g. With GridSnap 5, a corner X of 12.3 and DeltaX 4.0 give 16.3; 16.3 / 5
                // + 0.5 = 3.76, floor 3, so moveX = 15.
                moveX = (float)(Math.Floor((moveX / VisualizationSetting.GridSnap) + 0.5) * VisualizationSetting.GridSnap);
                moveY = (float)(Math.Floor((moveY / VisualizationSetting.GridSnap) + 0.5) * VisualizationSetting.GridSnap);
                // The snapped deltas replace the raw ones, so the move below is the distance from
                // the start corner to the grid point; in the example DeltaX becomes 15 - 12.3 =
                // 2.7.
                DeltaX = moveX - (float)rect.LeftFrontTop.X;
                DeltaY = moveY - (float)rect.LeftFrontTop.Y;
            }
            //==============================================================
            ModifyXYZOffsetsIncrementally(DeltaX, DeltaY, 0, IsDown);
            //==============================================================
            ActionObject spacy = GetSelectedActionObject();
            // The offset panel is refreshed with the selected object after the move; with nothing
            // selected the method ends without touching the panel.
            if (spacy == null) return;
            panelOffset.setActionObject(spacy);
        }



        /// <summary>
        /// Applies one delta to every selected tree node's action object; nodes without an object
        /// and locked objects are skipped, so a mixed selection moves only its unlocked members,
        /// and IsDown is passed on unchanged to each object's own method.
        /// </summary>
        public void ModifyXYZOffsetsIncrementally(float DeltaX, float DeltaY, float DeltaZ, bool IsDown = false)
        {
            foreach (ActionObjectTreeNode item in treeViewActionObjects.SelectedNodes)
            {
                // Selected nodes may carry no action object, so this check must come before
                // ISLOCKED is read.
                if (item.ACTIONOBJECT == null) continue;

                if (item.ACTIONOBJECT.ISLOCKED) continue;

                item.ACTIONOBJECT.ModifyXYZOffsetsIncrementally(DeltaX, DeltaY, DeltaZ, IsDown);
            }
        }
        /// <summary>
        /// The following function will rotate the selected Action Object's specified by the 
        /// treeViewActionObjects.SelectedNodes object. the information in the 
        /// Action Object's a treeView object is stored in the TAG oject of teh tree view node.
        /// list of actionObject s are iterated thru and each time the reference is changed 
        /// from one section to another there is no need to chck if the reference is null 
        /// since all loops are monitored for this situation its not necessary to recheck.
        /// </summary>
        /// <param name="DeltaX">X Displacement</param>
        /// <param name="DeltaY">Y displacement</param>
        public void ModifyXYZRotateIncrementally(float DeltaX, float DeltaY)
        {
            // A two-axis drag changes rotation only about X and Y; the Z delta is passed as 0.
            ModifyXYZRotateIncrementally(DeltaX, DeltaY, 0);
        }

        /// <summary>
        /// Uses the same selection, null and lock filtering as the offset overload; after all
        /// rotations are applied, panelOffset is handed whatever GetSelectedActionObject returns.
        /// </summary>
        public void ModifyXYZRotateIncrementally(float DeltaX, float DeltaY, float DeltaZ)
        {
            foreach (ActionObjectTreeNode item in treeViewActionObjects.SelectedNodes)
            {
                if (item.ACTIONOBJECT == null) continue;

                if (item.ACTIONOBJECT.ISLOCKED) continue;

                item.ACTIONOBJECT.ModifyXYZRotateIncrementally(DeltaX, DeltaY, DeltaZ);
            }
            panelOffset.setActionObject(GetSelectedActionObject());
        }
        public void ModifyXYZZoomIncrementally(float DeltaX, float DeltaY)
        {
            // A two-axis zoom passes a zero Z delta to the three-axis overload.
            ModifyXYZZoomIncrementally(DeltaX, DeltaY, 0);
        }

        /// <summary>
        /// Filters exactly like the offset and rotate versions, skipping null and locked nodes, but
        /// does not refresh panelOffset afterwards.
        /// </summary>
        public void ModifyXYZZoomIncrementally(float DeltaX, float DeltaY, float DeltaZ)
        {
            foreach (ActionObjectTreeNode item in treeViewActionObjects.SelectedNodes)
            {
                if (item.ACTIONOBJECT == null) continue;

                if (item.ACTIONOBJECT.ISLOCKED) continue;

                item.ACTIONOBJECT.ModifyXYZZoomIncrementally(DeltaX, DeltaY, DeltaZ);
            }
        }
        #endregion
        #endregion

        #region Action Object movement, Normalization and deployment in 3d space
        /// <summary>
        /// Walks from the root when parentNode is null, otherwise from that node's children, and
        /// returns true only if every checked object's heads match the installed heads; an empty
        /// tree gives true.
        /// </summary>
        public bool CheckHeadsUsedRecursively(ActionObjectTreeNode parentNode = null)
        {
            TreeNodeCollection theNodes = null;

            if (parentNode == null)
                theNodes = treeViewActionObjects.Nodes;
            else
                theNodes = parentNode.Nodes;
            // ret &= always evaluates its right side, so every node is still checked and recursed
            // into after a mismatch has already made the result false.
            bool ret = true;
            foreach (ActionObjectTreeNode item in theNodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    switch (item.ACTIONOBJECT.actionType)
                    {
                        case ActionType.Text:
                            // Text, DXF, SVG and Gerber objects rebuild headsUsed from their
                            // G-code editor text before the check, so the heads checked are those
                            // in the editor's current text.
                            item.ACTIONOBJECT.UpdateHeadsUsedArray(item.ACTIONOBJECT.GcodeEditor.Text);
                            ret &= CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed(item.ACTIONOBJECT.headsUsed, item.ACTIONOBJECT.fullFileName);
                            break;
                        case ActionType.DXFFile:
                            item.ACTIONOBJECT.UpdateHeadsUsedArray(item.ACTIONOBJECT.GcodeEditor.Text);
                            ret &= CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed(item.ACTIONOBJECT.headsUsed, item.ACTIONOBJECT.fullFileName);
                            break;

                        case ActionType.SVG:
                            item.ACTIONOBJECT.UpdateHeadsUsedArray(item.ACTIONOBJECT.GcodeEditor.Text);
                            ret &= CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed(item.ACTIONOBJECT.headsUsed, item.ACTIONOBJECT.fullFileName);
                            break;
                        case ActionType.DrillFile:

                            break;
                        case ActionType.DrillGroup:

                            break;
                        case ActionType.CNCFile:

                            break;
                        // Gcode and Pcode objects are checked against headsUsed as already stored,
                        // without re-reading the editor; the types with empty cases add nothing to
                        // the result, though their children are still visited.
                        case ActionType.Gcode:
                        case ActionType.Pcode:
                            ret &= CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed(item.ACTIONOBJECT.headsUsed, item.ACTIONOBJECT.fullFileName);
                            break;
                        case ActionType.STLFile:

                            break;
                        case ActionType.PLYFile:

                            break;
                        case ActionType.Gerber:
                            item.ACTIONOBJECT.UpdateHeadsUsedArray(item.ACTIONOBJECT.GcodeEditor.Text);
                            ret &= CheckToSeeIfHeadsInstalledMatchesGcodeHeadsUsed(item.ACTIONOBJECT.headsUsed, item.ACTIONOBJECT.fullFileName);
                            break;
                        case ActionType.GerberAperature:

                            break;
                        case ActionType.DXFPath:

                            break;
                        case ActionType.Group:

                            break;
                        case ActionType.STEPFIle:

                            break;
                        case ActionType.Project:

                            break;
                    }
                }
                // Recursion happens for every node, including nodes with no action object, so
                // objects nested under groups or projects are checked too.
                ret &= CheckHeadsUsedRecursively(item);
            }
            return ret;
        }
        /// <summary>
        /// This function creates the gcode to print the file. this function loops thru all of the objects in the tree calling the wrtiegcode function
        /// of all Gcode related objects loaded in the system. inclusive DXF, Gcode, Drill printing
        /// </summary>
        /// <param name="streamWriter">The stream containing the gode is updated with the gcode designated by the object in question, it 
        /// is critical that functions called here do not directly write any data, they should return the array or list containing the 
        /// gocde lines.
        /// </param>
        /// <returns></returns>
        public int WriteAllObjectsGcodeToPrintFile(StreamWriter streamWriter)
        {
            // Only NumberOfLinesToPrint is reset here; the returned count is
            // numberOfLinesOfGCodeToPrint after WriteGcodeRecursively adds to it, so it includes
            // whatever that field held before the call, such as the total left by
            // CreateGCodeLists.
            NumberOfLinesToPrint = 0;
            return WriteGcodeRecursively(treeViewActionObjects.Nodes, streamWriter);
        }

        /// <summary>
        /// This function will iterate tru the tree building a list of specific objects that need their GCode voices
        /// processed.
        /// </summary>
        public void CreateGCodeLists()
        {
            // The print list and all counters are reset before being rebuilt from the tree, so
            // repeated calls do not pile up entries or totals.
            GCodeDXFTextActionActionObjectsToPrint.Clear();
            numberOfLinesOfGCodeToPrint = 0;
            NumberOfLinesToPrint = 0;
            TotalProjectPrintTime = 0;
            SearchForGcodeRecursively(treeViewActionObjects.Nodes);
        }

        /// <summary>
        /// Walks the tree depth first in pre-order, so a node writes its G-code before its children
        /// and file order follows tree order. Each handled type writes through its own
        /// WriteGcodeFromGcodeEditor and the returned line count is added to
        /// numberOfLinesOfGCodeToPrint; other types write nothing but are still descended into.
        /// </summary>
        public int WriteGcodeRecursively(TreeNodeCollection nodes, StreamWriter streamWriter)
        {
            foreach (ActionObjectTreeNode item in nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    switch (item.ACTIONOBJECT.actionType)
                    {
                        case ActionType.Text:
                            numberOfLinesOfGCodeToPrint += ((FontActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.DXFFile:
                            numberOfLinesOfGCodeToPrint += ((DXFActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.SVG:
                            numberOfLinesOfGCodeToPrint += ((SvgActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.HPGL:
                            numberOfLinesOfGCodeToPrint += ((HPGLActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.DrillFile:
                            numberOfLinesOfGCodeToPrint += ((DrillActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.DrillGroup:

                            break;
                        case ActionType.CNCFile:

                            break;
                        case ActionType.Gcode:
                        case ActionType.Pcode:
                            numberOfLinesOfGCodeToPrint += ((GcodeActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.PointCloud:
                            numberOfLinesOfGCodeToPrint += ((PointCloudActionObject)item.ACTIONOBJECT).WriteGcodeFromGcodeEditor(streamWriter);
                            break;
                        case ActionType.STLFile:

                            break;
                        case ActionType.PLYFile:

                            break;
                        case ActionType.Gerber:

                            break;
                        case ActionType.GerberAperature:

                            break;
                    }
                }
                // The child call's return value can go unused because it adds to the same field
                // that this call returns at the end.
                int count = WriteGcodeRecursively(item.Nodes, streamWriter);
            }
            return numberOfLinesOfGCodeToPrint;
        }

        /// <summary>
        /// Collects Gcode, DXF, Text and Gerber objects whose GCODEText is not empty and that are
        /// not suppressed, adding GCODEText.Length to numberOfLinesOfGCodeToPrint for each;
        /// children are visited only beneath nodes of those four types, whether or not the node
        /// itself was added.
        /// </summary>
        public void SearchForGcodeRecursively(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode item in nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.actionType == ActionType.Gcode || item.ACTIONOBJECT.actionType == ActionType.DXFFile ||
                        item.ACTIONOBJECT.actionType == ActionType.Text || item.ACTIONOBJECT.actionType == ActionType.Gerber)
                    {
                        if (item.ACTIONOBJECT.GCODEText.Length > 0)
                        {
                            // Suppressed objects stay out of the print list and out of the line
                            // total, but their children are still searched.
                            if (!item.ACTIONOBJECT.supressed)
                            {
                                GCodeDXFTextActionActionObjectsToPrint.AddLast(item.ACTIONOBJECT);
                                numberOfLinesOfGCodeToPrint += item.ACTIONOBJECT.GCODEText.Length;
                            }
                        }
                        SearchForGcodeRecursively(item.Nodes);
                    }
                }
            }
        }
        //========================================================Slicing Section

        public void CreateStl_PLYLists()
        {
            // Both slice lists are emptied before refilling, so after this call they reflect only
            // the current tree.
            PLYActionActionObjectsToSlice.Clear();
            STLActionActionObjectsToSlice.Clear();

            // Only nodes matching the Workable and ShowedInScreen flags are considered;
            // unsuppressed STL and PLY objects are appended in list order, which makes the first
            // STL here the recipe source used by SliceSelectedStlsAndGenerateGcode.
            List<ActionObject> list = GetListActionObjects(treeViewActionObjects.Nodes, TreeNodeType.Workable | TreeNodeType.ShowedInScreen, false);
            foreach (ActionObject item in list)
            {
                if (item.actionType == ActionType.STLFile && !item.SUPPRESSED) STLActionActionObjectsToSlice.AddLast((STLActionObject)item);
                if (item.actionType == ActionType.PLYFile && !item.SUPPRESSED) PLYActionActionObjectsToSlice.AddLast((PLYActionObject)item);
            }
        }

        /// <summary>
        /// Appends without clearing anything, so callers must empty STLActionActionObjectsToSlice,
        /// PLYActionActionObjectsToSlice and ALLActionObjectsToSlice and reset the triangle total
        /// first, or entries and counts double up.
        /// </summary>
        public void SearchForSelectedStlsRecursively(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode item in nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.actionType == ActionType.STLFile)
                    {
                        // An STL without a triangle list shows a message, and continue then skips
                        // the rest of this node, including its ALLActionObjectsToSlice entry and
                        // the recursion into its children.
                        if (((STLActionObject)item.ACTIONOBJECT).stlTriangleList == null)
                        {
                            MessageBox.Show("null triangle list");
                            continue;
                        }
                        // Empty meshes and suppressed STLs are left out of the slice list and add
                        // nothing to the triangle total that saveComposition uses as its array
                        // size.
                        if (((STLActionObject)item.ACTIONOBJECT).stlTriangleList.Count > 0)
                        {
                            if (!((STLActionObject)item.ACTIONOBJECT).supressed)
                            {
                                STLActionActionObjectsToSlice.AddLast((STLActionObject)item.ACTIONOBJECT);
                                numberofTrianglesinAllMeshescombined += ((STLActionObject)item.ACTIONOBJECT).stlTriangleList.Count;
                            }
                        }
                    }
                    if (item.ACTIONOBJECT.actionType == ActionType.PLYFile)
                    {
                        if (!((PLYActionObject)item.ACTIONOBJECT).supressed)
                        {
                            PLYActionActionObjectsToSlice.AddLast((PLYActionObject)item.ACTIONOBJECT);
                        }
                    }
                    // Every node that has an action object lands in ALLActionObjectsToSlice,
                    // whatever its type or suppressed state.
                    ALLActionObjectsToSlice.AddLast(item.ACTIONOBJECT);
                }
                SearchForSelectedStlsRecursively(item.Nodes);
            }
        }
        /// <summary>
        /// this function digs thru all of the objects placing all of the information about those objects in a list that is referenced by the 
        /// treeviewPopulate objects situtated in the project composers tree view object.
        /// </summary>
        /// <param name="nodes"></param>
        public void SearchForTrianglelistRecursively(TreeNodeCollection nodes)
        {
            // Runs the same traversal and filtering as SearchForSelectedStlsRecursively, appending
            // to the same lists and the same triangle total, so the same clearing rule applies.
            foreach (ActionObjectTreeNode item in nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.actionType == ActionType.STLFile)
                    {
                        if (((STLActionObject)item.ACTIONOBJECT).stlTriangleList == null)
                        {
                            MessageBox.Show("null triangle list");
                            continue;
                        }
                        if (((STLActionObject)item.ACTIONOBJECT).stlTriangleList.Count > 0)
                        {
                            if (!((STLActionObject)item.ACTIONOBJECT).supressed)
                            {
                                STLActionActionObjectsToSlice.AddLast((STLActionObject)item.ACTIONOBJECT);
                                numberofTrianglesinAllMeshescombined += ((STLActionObject)item.ACTIONOBJECT).stlTriangleList.Count;
                            }
                        }
                    }
                    if (item.ACTIONOBJECT.actionType == ActionType.PLYFile)
                    {
                        if (!((PLYActionObject)item.ACTIONOBJECT).supressed)
                        {
                            PLYActionActionObjectsToSlice.AddLast((PLYActionObject)item.ACTIONOBJECT);
                        }
                    }
                    ALLActionObjectsToSlice.AddLast(item.ACTIONOBJECT);
                }
                SearchForTrianglelistRecursively(item.Nodes);
            }
        }
        /// <summary>
        /// Writes a single object's mesh, placed by its own matrix, to OutputFileName using the
        /// same per-triangle steps as saveComposition; UpdateMatrix runs first so every
        /// TransformPoint call below uses the refreshed matrix.
        /// </summary>
        public void saveAdjustedMeshToFile(STLActionObject StlobjectSource, string OutputFileName)
        {
            int myidcount = 0;

            //=============================================================================== 2 set up matrix for optimized conversion    
            StlobjectSource.UpdateMatrix();
            // The array is sized to the source triangle count; triangles failing the checks below
            // are not stored, so only the first myidcount slots are filled.
            STLTriangle[] work = new STLTriangle[StlobjectSource.stlTriangleList.Count];
            foreach (STLTriangle planeitem in StlobjectSource.stlTriangleList)
            {
                STLTriangle tritem = new STLTriangle();
                tritem.p1 = new OpenTK.Vector3();
                tritem.p2 = new OpenTK.Vector3();
                tritem.p3 = new OpenTK.Vector3();
                tritem.normal = new OpenTK.Vector3();

                StlobjectSource.TransformPoint(ref planeitem.p1, out tritem.p1.X, out tritem.p1.Y, out tritem.p1.Z);
                StlobjectSource.TransformPoint(ref planeitem.p2, out tritem.p2.X, out tritem.p2.Y, out tritem.p2.Z);
                StlobjectSource.TransformPoint(ref planeitem.p3, out tritem.p3.X, out tritem.p3.Y, out tritem.p3.Z);

                //===============================================================================3 normalizef triangle normals            
                float Ux = tritem.p2.X - tritem.p1.X;
                float Uy = tritem.p2.Y - tritem.p1.Y;
                float Uz = tritem.p2.Z - tritem.p1.Z;
                float Vx = tritem.p3.X - tritem.p1.X;
                float Vy = tritem.p3.Y - tritem.p1.Y;
                float Vz = tritem.p3.Z - tritem.p1.Z;
                // The normal is recomputed after transforming as U x V with U = p2 - p1 and V = p3
                // - p1, so it follows vertex order; for p1 = (0,0,0), p2 = (1,0,0), p3 = (0,1,0)
                // this gives U = (1,0,0), V = (0,1,0) and a normal of (0,0,1).
                tritem.normal.X = Uy * Vz - Uz * Vy;
                tritem.normal.Y = Uz * Vx - Ux * Vz;
                tritem.normal.Z = Ux * Vy - Uy * Vx;

                // A zero-area triangle yields a zero cross product, and normalizing it divides by
                // a zero length, giving NaN components that the first check below rejects.
                OpenTK.Vector3.Normalize(ref tritem.normal, out tritem.normal);

                // A triangle is kept only if its normal and all three vertices are free of NaN and
                // each vertex pair passes AssertMinDistance; && stops at the first failing test.
                if (
                    StlobjectSource.AssertVector3NotNaN(tritem.normal)
                    &&
                    StlobjectSource.AssertVector3NotNaN(tritem.p1)
                    &&
                    StlobjectSource.AssertVector3NotNaN(tritem.p2)
                    &&
                    StlobjectSource.AssertVector3NotNaN(tritem.p3)
                    &&
                    StlobjectSource.AssertMinDistance(tritem.p1, tritem.p2)
                    &&
                    StlobjectSource.AssertMinDistance(tritem.p1, tritem.p3)
                    &&
                    StlobjectSource.AssertMinDistance(tritem.p2, tritem.p3)
                    )
                {
                    work[myidcount++] = tritem;
                }
            }
            // The source object writes its own file, with myidcount telling the writer how many
            // leading entries of work are valid.
            StlobjectSource.SaveStlToCompositionFile(StlobjectSource, OutputFileName, myidcount, work);
        }

        /// <summary>
        /// given a list of STl objects this function will compose a stl of the merged objects ready to be sliced.
        /// all object will be offset, rotated and scaled accoring to the gui settings for each instance of the object.
        /// YOU WILL NEED TO RELOAD THE SLICED PATH OBJECTS TO SEE THEN AGAIN.
        /// </summary>
        /// <param name="fname"></param>
        public void saveComposition(string fname)
        {
            // The triangle total is filled by SliceSelectedStlsAndGenerateGcode or the search
            // methods; below 1 there is no mesh to write, so the user is told and no file is
            // produced.
            if (numberofTrianglesinAllMeshescombined < 1)
            {
                MessageBox.Show("please load valid stl before trying to slice, add stl to project");
                return;
            }
            int myidcount = 0;
            // triList2 is sized to the combined count, which must be at least the total triangles
            // in STLActionActionObjectsToSlice or the index below runs past the end; dropped
            // triangles only leave trailing slots unused.
            triList2 = new STLTriangle[numberofTrianglesinAllMeshescombined];
            foreach (STLActionObject soloItem in STLActionActionObjectsToSlice)
            {
                // Each object refreshes its matrix before its triangles are transformed, so every
                // mesh is placed by its own matrix while all share one output array.
                soloItem.UpdateMatrix();

                foreach (STLTriangle planeitem in soloItem.stlTriangleList)
                {
                    STLTriangle tritem = new STLTriangle();
                    tritem.p1 = new OpenTK.Vector3();
                    tritem.p2 = new OpenTK.Vector3();
                    tritem.p3 = new OpenTK.Vector3();
                    tritem.normal = new OpenTK.Vector3();

                    // Transform, normal recomputation and validity checks per triangle match
                    // saveAdjustedMeshToFile, so degenerate or NaN triangles are dropped from the
                    // composition as well.
                    soloItem.TransformPoint(ref planeitem.p1, out tritem.p1.X, out tritem.p1.Y, out tritem.p1.Z);
                    soloItem.TransformPoint(ref planeitem.p2, out tritem.p2.X, out tritem.p2.Y, out tritem.p2.Z);
                    soloItem.TransformPoint(ref planeitem.p3, out tritem.p3.X, out tritem.p3.Y, out tritem.p3.Z);
                    //===============================================================================3 normalizef triangle normals            
                    float Ux = tritem.p2.X - tritem.p1.X;
                    float Uy = tritem.p2.Y - tritem.p1.Y;
                    float Uz = tritem.p2.Z - tritem.p1.Z;
                    float Vx = tritem.p3.X - tritem.p1.X;
                    float Vy = tritem.p3.Y - tritem.p1.Y;
                    float Vz = tritem.p3.Z - tritem.p1.Z;
                    tritem.normal.X = Uy * Vz - Uz * Vy;
                    tritem.normal.Y = Uz * Vx - Ux * Vz;
                    tritem.normal.Z = Ux * Vy - Uy * Vx;

                    OpenTK.Vector3.Normalize(ref tritem.normal, out tritem.normal);

                    if (
                        soloItem.AssertVector3NotNaN(tritem.normal)
                        &&
                        soloItem.AssertVector3NotNaN(tritem.p1)
                        &&
                        soloItem.AssertVector3NotNaN(tritem.p2)
                        &&
                        soloItem.AssertVector3NotNaN(tritem.p3)
                        &&
                        soloItem.AssertMinDistance(tritem.p1, tritem.p2)
                        &&
                        soloItem.AssertMinDistance(tritem.p1, tritem.p3)
                        &&
                        soloItem.AssertMinDistance(tritem.p2, tritem.p3)
                        )
                    {
                        // myidcount runs across all objects, so triangles of later objects follow
                        // those of earlier ones in one packed array.
                        triList2[myidcount++] = tritem;
                    }
                }
            }
            // The first object in the slice list writes the whole composed array; myidcount marks
            // how many leading entries are valid.
            STLActionActionObjectsToSlice.ElementAt(0).SaveStlToCompositionFile(STLActionActionObjectsToSlice.ElementAt(0), fname, myidcount, triList2);
        }

        #region Render the Action Objects to the Screen
        /// <summary>
        /// Draws the tree's visible objects first, then overlays: panelText only while visible,
        /// ZebraGcodeActionObject only when set, the arc-spiral and polar-simulate panels only in
        /// preview mode, while the EZMold, BioScaffold and Probe panels are always asked to draw.
        /// </summary>
        public void DrawAll3DObjects()
        {
            iterateThruTreeObjectsAndAdd3dVectorsToGl(treeViewActionObjects.Nodes);

            if (panelText.Visible)
            {
                // The text panel's creation object is handed the current VisualizationSetting just
                // before it draws.
                panelText.actionObjectForCreation.displayinfo = VisualizationSetting;
                panelText.Add3DVectorsToGL();
            }
            if (ZebraGcodeActionObject != null)
            {
                ZebraGcodeActionObject.Add3DVectorsToGL();
            }
            if (panelNcHelperArcSpiral.IsPreview) panelNcHelperArcSpiral.Draw3D();
            if (panelPolarPrintSimulate.IsPreview) panelPolarPrintSimulate.Draw3D();
            panelEZMold.Draw3D();
            panelBioScaffold.Draw3D();
            panelProbe.Draw3D();
        }

        /// <summary>
        /// Handles the root nodes the way iterateThruTreeObjectsAndAdd2dVectorsToGUI handles deeper
        /// levels, then passes each node's children to that helper, so the whole tree is drawn
        /// depth first with each parent drawn before its children.
        /// </summary>
        public void DrawAll2DObjects(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray = false, bool IsInvert = false)
        {
            foreach (ActionObjectTreeNode item in treeViewActionObjects.Nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.visible)
                    {
                        // ISSELECTED is recomputed from the tree selection on every draw, and
                        // AddActionObject2DVectorsToGuiObject reads it for gray mode; invisible
                        // objects keep whatever flag they had.
                        if (treeViewActionObjects.SelectedNodes.Contains(item)) 
                            item.ACTIONOBJECT.ISSELECTED = true;
                        else item.ACTIONOBJECT.ISSELECTED = false;

                        AddActionObject2DVectorsToGuiObject(item.ACTIONOBJECT, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    }
                }
                // Children are visited even when the parent is invisible or has no action object,
                // so hiding a node does not hide its descendants.
                iterateThruTreeObjectsAndAdd2dVectorsToGUI(item.Nodes, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
            }
        }

        /// <summary>
        /// Draws only the object returned by GetSelectedActionObject, or nothing when there is
        /// none; its ISSELECTED flag is not refreshed here, so gray mode depends on the value left
        /// by the last full draw.
        /// </summary>
        public void Draw2DSelectedObject(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray = false, bool IsInvert = false)
        {
            ActionObject selectedActionObj = GetSelectedActionObject();
            if (selectedActionObj == null) return;
            AddActionObject2DVectorsToGuiObject(selectedActionObj, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
        }

        /// <summary>
        /// Recursive 2D walker used below the root: each visible object gets its selection flag
        /// refreshed and is drawn, and every node's children are visited in turn.
        /// </summary>
        void iterateThruTreeObjectsAndAdd2dVectorsToGUI(TreeNodeCollection nodes, Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray = false, bool IsInvert = false)
        {
            foreach (ActionObjectTreeNode item in nodes)
            {
                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.visible)
                    {
                        if (treeViewActionObjects.SelectedNodes.Contains(item))
                            item.ACTIONOBJECT.ISSELECTED = true;
                        else item.ACTIONOBJECT.ISSELECTED = false;
                        AddActionObject2DVectorsToGuiObject(item.ACTIONOBJECT, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    }
                }
                iterateThruTreeObjectsAndAdd2dVectorsToGUI(item.Nodes, g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
            }
        }

        /// <summary>
        /// 3D counterpart of the 2D walker, with the same visibility test, selection refresh and
        /// unconditional descent into children, dispatching each visible object to
        /// AddActionObject3DVectorsToGLObject.
        /// </summary>
        void iterateThruTreeObjectsAndAdd3dVectorsToGl(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode item in nodes)
            {

                if (item.ACTIONOBJECT != null)
                {
                    if (item.ACTIONOBJECT.visible)
                    {
                        if (treeViewActionObjects.SelectedNodes.Contains(item))
                            item.ACTIONOBJECT.ISSELECTED = true;
                        else item.ACTIONOBJECT.ISSELECTED = false;
                        AddActionObject3DVectorsToGLObject(item.ACTIONOBJECT);
                    }
                }
                iterateThruTreeObjectsAndAdd3dVectorsToGl(item.Nodes);

            }
        }

        /// <summary>
        /// Gray mode draws only selected objects and suppressed objects are never drawn; the rest
        /// are cast to the class matching actionType and draw themselves into g with the same
        /// position, bed size, rate and flag arguments.
        /// </summary>
        public void AddActionObject2DVectorsToGuiObject(ActionObject ObjectToDraw, Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            ActionType type = ObjectToDraw.actionType;
            // These early returns come before the type switch, so they apply to every object type
            // alike.
            if (IsGray && !ObjectToDraw.ISSELECTED) return;
            if (ObjectToDraw.SUPPRESSED) return;

            switch (type)
            {
                case ActionType.Text:
                    ((FontActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.DXFFile:
                    ((DXFActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.DrillFile:
                    ((DrillActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.DrillGroup:

                    break;
                case ActionType.CNCFile: // custom object to render this cant use ActionObject,
                    if (WORKINGACTIONOBJECT == ObjectToDraw)
                        ((CNCActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    else
                        ((CNCActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.Gcode:
                case ActionType.Pcode:
                    ((GcodeActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.PointCloud:
                    ((PointCloudActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                // STLFile, DrillGroup and GerberAperature objects, and any type without a case,
                // produce no 2D drawing.
                case ActionType.STLFile:

                    break;
                case ActionType.PLYFile:
                    ((GerberActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.Gerber:
                    ((GerberActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.GerberAperature:

                    break;
                case ActionType.PickPlace: // custom object to render this cant use ActionObject
                    ((PickPlaceActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.BitMap:
                    if (((BitmapActionObject)ObjectToDraw).ISSELECTED)
                    {
                        if (BitMapRenderBox != null)
                        {
                        }
                    }
                    ((BitmapActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.HPGL:
                    ((HPGLActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.SVG:
                    ((SvgActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
                case ActionType.HyBitmap:
                    ((HyBitmapActionObject)ObjectToDraw).Add2DVectorsToGDI(g, topleft, bedWidth, bedHeight, hRate, vRate, IsGray, IsInvert);
                    break;
            }
        }
        #endregion
        #endregion
    }
}
