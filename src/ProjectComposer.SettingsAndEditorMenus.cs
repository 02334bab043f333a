/*
 * Builds the composer's editing and menu behaviour: owner-drawn nodes for the action-object tree,
 * per-printer saving and loading of numeric controls in registry subkeys, and copying slicer
 * recipe selections into action objects. It also turns tree nodes into G-code with a footer built
 * from registry settings, runs union and difference on two STL objects through Net3dBool solids,
 * and inserts fixed G-code lines into the visible editor. Several methods share state:
 * CurrentActionObject, FCTBGCODEEditor, ResultMesh and lastnodeProcessed.
 * AddFooterToGeneratedGcode only writes a footer when lastnodeProcessed is set, so it runs after
 * the node processing in both convert handlers.
 */
namespace Repetrel
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using FastColoredTextBoxNS;
    using Ionic.Zip;
    using Microsoft.Win32;
    using Net3dBool;
    using OpenTK;
    using Repetrel;
    using Repetrel.GcodeClasses;
    using Svg;
    using Utils;

    #endregion

    public partial class ProjectComposer : UserControl
    {
        #region Public Methods and Operators
        /// <summary>
        /// Paints each node itself: the node bounds are filled near-black and the text is drawn
        /// bold italic in a colour chosen by state. Selected nodes are lime. Otherwise an object
        /// that is not suppressed is white, a suppressed object is dim gray, and a node with no
        /// action object is cyan.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            var foreBrush = new SolidBrush(Color.FromArgb(255, 16, 16, 16));
            e.Graphics.FillRectangle(foreBrush, e.Node.Bounds);

            foreBrush = new SolidBrush(Color.FromArgb(255, 255, 0, 0));
            var foreText = e.Node.Text;
            // vis ends true only for a suppressed action object, which selects dim gray; pnode
            // marks a node without an action object, which selects cyan.
            var vis = true;
            var pnode = false;
            // A direct cast, so every node this handler paints must be an ActionObjectTreeNode or
            // an InvalidCastException is thrown.
            ActionObjectTreeNode atn = (ActionObjectTreeNode)e.Node;
            if (atn.ACTIONOBJECT != null)
            {
                // A suppressed object leaves vis at true, so it falls to the dim gray branch
                // below.
                if (!atn.ACTIONOBJECT.supressed) vis = false;
            }
            else
            {
                pnode = true;
                vis = false;
            }


            // The node's own font is used if it has one, else the tree's font, and a bold italic
            // copy of the same family and size is what gets drawn.
            var ft = e.Node.NodeFont;
            if (ft == null) ft = ((TreeView)sender).Font;
            ft = new Font(ft.FontFamily, ft.Size, FontStyle.Bold | FontStyle.Italic);

            // The text box is fixed at 240 by 20 and moved 40 left and 58 down from the event
            // bounds. For example, bounds at (100, 20) draw the text at (60, 78).
            var r = e.Bounds;
            r.Height = 20;
            r.Width = 240;
            r.Location = new Point(r.X - 40, r.Y + 58);


            // A bitwise test, so Selected counts even when combined with other state flags such as
            // Focused.
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                e.Graphics.DrawString(foreText, ft, Brushes.Lime, r);
            }
            else
            {
                // The background is filled again here before the unselected text colours are
                // chosen.
                foreBrush = new SolidBrush(Color.FromArgb(255, 16, 16, 16));
                e.Graphics.FillRectangle(foreBrush, e.Node.Bounds);

                if (vis)
                {
                    e.Graphics.DrawString(foreText, ft, Brushes.DimGray, r);
                }
                else
                {
                    if (pnode)
                    {
                        e.Graphics.DrawString(foreText, ft, Brushes.Cyan, r);
                    }
                    else
                    {
                        e.Graphics.DrawString(foreText, ft, Brushes.White, r);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the font used to paint the specified
        /// <see cref="TreeNode"/>.
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> to check for
        /// an assigned <see cref="Font"/>. If a <see cref="Font"/>
        /// has not been assigned to the node, the <see cref="Font"/>
        /// assigned to the control is returned.</param>
        /// <returns><see cref="Font"/> used to paint the node's
        /// text.</returns>
        private Font GetTreeNodeFont(TreeNode node)
        {
            // Check for a node-specific font.
            Font nodeFont = node.NodeFont;
            // Falls back to the composer control's own font, not the tree view's font as
            // treeView1_DrawNode does.
            if (nodeFont == null)
            {
                // No node-specific font. Use the font assigned to the
                // control.
                nodeFont = this.Font;
            }
            // Return the font.
            return nodeFont;
        }

        /// <summary>
        /// Gets the foreground color to use to paint the text
        /// for the specified <see cref="TreeNode"/>.
        /// </summary>
        /// <param name="node">The <see cref="TreeNode"/> that the
        /// <see cref="DrawTreeNodeEventArgs.Node"/> foreground color will
        /// be applied to.</param>
        /// <param name="nodeState">One of the <see cref="TreeNodeStates"/>
        /// values indicating the current state of the node.</param>
        /// <returns>One of the <see cref="Color"/> values used to paint
        /// the specified <see cref="TreeNode"/>.</returns>
        private Color GetTreeNodeForeColor(TreeNode node, TreeNodeStates nodeState)
        {
            // Color.Empty is the starting value and also the marker, checked below, for a node
            // with no colour of its own.
            Color foreColor = Color.Empty;
            // Check whether the node is selected.
            if ((nodeState & TreeNodeStates.Selected)
                == TreeNodeStates.Selected)
            {
                // Node is selected - use system color to paint the text.
                foreColor = Color.FromKnownColor(KnownColor.HighlightText);
            }
            else
            {
                foreColor = node.ForeColor;
                // A node without its own ForeColor takes the composer control's ForeColor.
                if (foreColor == Color.Empty)
                {
                    foreColor = this.ForeColor;
                }
            }
            // Return the selected color.
            return foreColor;
        }

        /// <summary>
        /// Writes every non-null control in ParameterNuds and then ParameterDefaultNuds as a string
        /// value named after the control, under a subkey of printerKey named by the printer. If a
        /// name appears in both lists, the default list's value is written last and wins.
        /// CreateSubKey opens the key or creates it.
        /// </summary>
        public void SaveNudSettings(string printername)
        {
            // An empty printer name writes nothing, so no unnamed subkey is made.
            if (printername.Length == 0) return;
            RegistryKey workingKey = printerKey.CreateSubKey(printername);
            foreach (NumericUpDown workNud in ParameterNuds)
            {
                if (workNud == null)
                {
                    continue;
                }
                
                // decimal.ToString uses the current culture, and LoadNudSettings reads it back
                // with Convert.ToDecimal under the same culture.
                workingKey.SetValue(workNud.Name, workNud.Value.ToString());
            }
            foreach (NumericUpDown workNud in ParameterDefaultNuds)
            {
                if (workNud == null)
                {
                    continue;
                }
                
                workingKey.SetValue(workNud.Name, workNud.Value.ToString());
            }
        }

        /// <summary>
        /// Reads back what SaveNudSettings wrote, for the same two lists and names. A missing value
        /// gives "0", which SafeSetNUD then clamps into each control's range.
        /// </summary>
        public void LoadNudSettings(string printername)
        {
            if (printername.Length == 0) return;
            // CreateSubKey also creates the key, so loading a name never saved leaves an empty
            // subkey and every control ends at 0 clamped to its Minimum and Maximum.
            RegistryKey workingKey = printerKey.CreateSubKey(printername);
            foreach (NumericUpDown workNud in ParameterNuds)
            {
                if (workNud == null)
                {
                    continue;
                }
                SafeSetNUD(workNud, (string)workingKey.GetValue(workNud.Name, "0"));
            }
            foreach (NumericUpDown workNud in ParameterDefaultNuds)
            {
                if (workNud == null)
                {
                    continue;
                }
                SafeSetNUD(workNud, (string)workingKey.GetValue(workNud.Name, "0"));
            }
        }

        /// <summary>
        /// Parses the string and clamps it into the control's range before assigning. This avoids
        /// the ArgumentOutOfRangeException that NumericUpDown.Value throws outside its limits. For
        /// example, with Minimum 10 and Maximum 100, "250" becomes 100 and "0" becomes 10. A string
        /// that is not a number throws from Convert.ToDecimal and is not caught here.
        /// </summary>
        public void SafeSetNUD(NumericUpDown workNud, string DesiredValue)
        {
            decimal value = Convert.ToDecimal(DesiredValue);
            if (value < workNud.Minimum) value = workNud.Minimum;
            if (value > workNud.Maximum) value = workNud.Maximum;
            workNud.Value = value;
        }

        /// <summary>
        /// Applies the recipe defaults to WORKINGACTIONOBJECT.
        /// </summary>
        public void LoadDefaultSTLRecipeSettings()
        {
            LoadDefaultSTLRecipeSettings(WORKINGACTIONOBJECT);
        }


        /// <summary>
        /// Reads the stored default recipes as newline-separated entries and copies the current
        /// selections of the print, printer and five filament combo boxes into the action object's
        /// recipe fields. Any exception is shown in a message box instead of being thrown to the
        /// caller.
        /// </summary>
        public void LoadDefaultSTLRecipeSettings(ActionObject actionObject)
        {
            if (BootDebugMode) MessageBox.Show("Loading HeadType");
            try

            {
                // Splits on '\n' only, so each entry keeps any other characters on its line.
                var recipes = Properties.Settings.Default.DefaultStlSlicerRecipes.Split('\n');

                // Fewer than eight entries counts as no saved defaults: a trace line is written
                // and the action object is left unchanged.
                if (recipes.Length < 8)
                {
                    System.Diagnostics.Trace.WriteLine("Invalid default recipes, please select default recipes and Save Defaults");
                    return;
                }

                // Each field is copied only when there is an action object and the combo has a
                // selection; otherwise the field keeps its old value.
                if (actionObject != null && panelPrusaSlicerConfig.comboSlicePrintSettings.SelectedIndex >= 0)
                    actionObject.RECIPEPRINT = panelPrusaSlicerConfig.comboSlicePrintSettings.Items[panelPrusaSlicerConfig.comboSlicePrintSettings.SelectedIndex].ToString();
                if (actionObject != null && panelPrusaSlicerConfig.comboSlicePrinterSettings.SelectedIndex >= 0)
                    actionObject.RECIPEPRINTER = panelPrusaSlicerConfig.comboSlicePrinterSettings.Items[panelPrusaSlicerConfig.comboSlicePrinterSettings.SelectedIndex].ToString();


                if (actionObject != null && panelPrusaSlicerConfig.comboSliceFilamentSettings1.SelectedIndex >= 0)
                    actionObject.RECIPEHEAD1 = panelPrusaSlicerConfig.comboSliceFilamentSettings1.Items[panelPrusaSlicerConfig.comboSliceFilamentSettings1.SelectedIndex].ToString();
                // Only the second filament combo is reselected from the stored list, using the
                // entry at index 3. This runs even with a null action object. If the entry is not
                // among the items, IndexOf gives -1, the selection is cleared, and RECIPEHEAD2 is
                // not set below.
                panelPrusaSlicerConfig.comboSliceFilamentSettings2.SelectedIndex = panelPrusaSlicerConfig.comboSliceFilamentSettings2.Items.IndexOf(recipes[3]);
                if (actionObject != null && panelPrusaSlicerConfig.comboSliceFilamentSettings2.SelectedIndex >= 0)
                    actionObject.RECIPEHEAD2 = panelPrusaSlicerConfig.comboSliceFilamentSettings2.Items[panelPrusaSlicerConfig.comboSliceFilamentSettings2.SelectedIndex].ToString();
                if (actionObject != null && panelPrusaSlicerConfig.comboSliceFilamentSettings3.SelectedIndex >= 0)
                    actionObject.RECIPEHEAD3 = panelPrusaSlicerConfig.comboSliceFilamentSettings3.Items[panelPrusaSlicerConfig.comboSliceFilamentSettings3.SelectedIndex].ToString();
                if (actionObject != null && panelPrusaSlicerConfig.comboSliceFilamentSettings4.SelectedIndex >= 0)
                    actionObject.RECIPEHEAD4 = panelPrusaSlicerConfig.comboSliceFilamentSettings4.Items[panelPrusaSlicerConfig.comboSliceFilamentSettings4.SelectedIndex].ToString();
                if (actionObject != null && panelPrusaSlicerConfig.comboSliceFilamentSettings5.SelectedIndex >= 0)
                    actionObject.RECIPEHEAD5 = panelPrusaSlicerConfig.comboSliceFilamentSettings5.Items[panelPrusaSlicerConfig.comboSliceFilamentSettings5.SelectedIndex].ToString();
            }
            catch (Exception ex)
            {
                // Catches any failure in the block above, including a combo index that no longer
                // fits its items.
                MessageBox.Show("Error loading initial Paramater settings\n" + ex.ToString() + "\nPlease set up Project composer Prams and SAVE AS DEFAULT");
            }


        }
        private void sliceWithSlic3rToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SliceandgenerateGcode(true);
        }
        /// <summary>
        /// Converts the whole tree first and then adds a single footer, which goes into the editor
        /// of the last node processed.
        /// </summary>
        public void converAllDxfAndTestToGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessAllDxfSVGFontOBjects(treeViewActionObjects.Nodes);
            AddFooterToGeneratedGcode();
        }

        /// <summary>
        /// Walks the tree depth first. Each node holding an action object that is not suppressed is
        /// processed before its children. Nodes without an action object are not processed, but
        /// their children are still visited.
        /// </summary>
        public void ProcessAllDxfSVGFontOBjects(TreeNodeCollection nodes)
        {
            foreach (ActionObjectTreeNode node in nodes)
            {
                if (node.ACTIONOBJECT != null)
                {
                    // continue also skips the recursive call below, so all children of a
                    // suppressed node are skipped, whatever their own state.
                    if (node.ACTIONOBJECT.supressed)
                    {
                        continue;
                    }

                    ProcessActionObjectTreeNode(node);
                }

                ProcessAllDxfSVGFontOBjects(node.Nodes);
            }
        }
        public void convertDxfAndTestToGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The head index control is read as a decimal and truncated to an int.
            var currentHeadSelected = (int)(NudHeadIndex.Value);
            // The registration question is only asked when a printer is connected; without one,
            // conversion goes ahead with no check.
            if (PrinterConnected())
            {
                //check if head is registered

                if (!IsHeadRegistered(currentHeadSelected))
                {
                    DialogResult dialogResult1 = MessageBox.Show("Current Head is NOT Registered?", "Generate GCode anyway?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Yes carries on to generate the G-code; any other answer returns before
                    // anything is processed.
                    if (dialogResult1 == DialogResult.Yes)
                    {
                    }
                    else
                    {
                        return;

                    }
                }
            }
            // Processes only the selected node, not its children, and then appends the footer.
            ProcessActionObjectTreeNode((ActionObjectTreeNode)treeViewActionObjects.SelectedNode);
            AddFooterToGeneratedGcode();
        }
        /// <summary>
        /// Builds the end-of-job G-code from two values in the registry subkey "Hydra" and appends
        /// it to the editor of lastnodeProcessed, then makes that editor visible. The subkey is
        /// read, and created if missing, even when the method returns early because no node has
        /// been processed. For example, Zlift "5" and HomeRet "1" give G91, G0 Z5, G90, G28 X0 Y0
        /// and then M30.
        /// </summary>
        public void AddFooterToGeneratedGcode()
        {
            RegistryKey workingKey = printerKey.CreateSubKey("Hydra");


            var HomeRet = (string)workingKey.GetValue("CBHomeAfterJobKill", "1");
            var Zlift = (string)workingKey.GetValue("NUDZRetractOnJobKill", "0");

            if (lastnodeProcessed == null) return;
            StringBuilder workStringFooter = new StringBuilder();

            // Compared as text, so only exactly "0" turns the lift off; a value such as "0.0"
            // still writes a relative move of that size.
            if (Zlift != "0")
            {
                // The lift is sent as a relative move between G91 and G90, so the head rises by
                // Zlift from wherever it stopped and absolute mode is restored afterwards.
                workStringFooter.Append("\nG91 ;turn onrealitive moves");
                workStringFooter.Append("\nG0 Z" + Zlift + " ; move head in the correct direction");
                workStringFooter.Append("\nG90 ;turn off realitive moves");
            }
            if (HomeRet == "1")
            {
                workStringFooter.Append("\nG28 X0 Y0;HOME XY BED\n");
            }
            // M30 is always the last command of the footer, whichever options are set.
            workStringFooter.Append("\nM30\n");
            lastnodeProcessed.ACTIONOBJECT.GcodeEditor.AddLastText(workStringFooter.ToString());
            setVisibleFCTB(lastnodeProcessed.ACTIONOBJECT.GcodeEditor);
        }

        private void buttonAddEtoAllG1s_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs AutoDam(10) on the selected G-code object and shows its resulting text in
        /// FCTBGCODEEditor. CurrentActionObject is set to the selected object before the type
        /// check, so it changes even when the object is not G-code and nothing else happens.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            var selectedNode = (ActionObjectTreeNode)treeViewActionObjects.SelectedNode;
            if (selectedNode == null || selectedNode.ACTIONOBJECT == null) return;
            CurrentActionObject = selectedNode.ACTIONOBJECT;
            if (CurrentActionObject.actionType != ActionType.Gcode) return;
            ((GcodeActionObject)CurrentActionObject).AutoDam(10);

            FCTBGCODEEditor.Text = ((GcodeActionObject)CurrentActionObject).GCODEText;
            FCTBGCODEEditor.Refresh();
        }

        /// <summary>
        /// Flattens the triangles into one vertex array holding p1, p2 and p3 of each triangle in
        /// turn, so triangle k occupies entries 3k to 3k+2. For example, two triangles give six
        /// points. Shared corners are repeated, not merged.
        /// </summary>
        public Point3d[] ConvertstlTriangleListToVertices(STLTriangle[] stlTriangleList)
        {
            int vertexListCount = stlTriangleList.Length * (3 /* p1,p2 and p3 */);
            Point3d[] vertexList = new Point3d[vertexListCount];

            int i = 0;
            foreach (STLTriangle tri in stlTriangleList)
            {
                vertexList[i++] = new Point3d(tri.p1.X, tri.p1.Y, tri.p1.Z);
                vertexList[i++] = new Point3d(tri.p2.X, tri.p2.Y, tri.p2.Z);
                vertexList[i++] = new Point3d(tri.p3.X, tri.p3.Y, tri.p3.Z);
            }
            return vertexList;
        }

        /// <summary>
        /// Returns 0, 1, 2 … 3n-1 for n triangles. Matched with the flattened vertex array, each
        /// consecutive triple of indices names one triangle in its stored winding.
        /// </summary>
        public int[] IndicesList(int stlTriangleListLength)
        {
            int indicesListCount = stlTriangleListLength * (3 /* p1,p2 and p3 */);
            int[] triangleIndices = new int[indicesListCount];

            for (int i = 0; i < indicesListCount; i++)
                triangleIndices[i] = (i);

            return triangleIndices;
        }

        /// <summary>
        /// Gives every vertex the same colour with each byte channel scaled by 1/255 into 0 to 1.
        /// For example, R = 255 becomes 1.0 and R = 128 about 0.502. Alpha is ignored.
        /// </summary>
        public Color3f[] getColorArray(int length, Color c)
        {
            Color3f[] colors = new Color3f[length];
            for (int i = 0; i < length; i++)
                colors[i] = new Color3f((0.00392156862745098) * c.R
                                     , (0.00392156862745098) * c.G
                                     , (0.00392156862745098) * c.B
                    );
            return colors;
        }
        /// <summary>
        /// After CreateStl_PLYLists fills STLActionActionObjectsToSlice, the first and last entries
        /// are turned into Net3dBool solids. Their union is stored in the shared ResultMesh, added
        /// to the tree, and a 3D redraw is requested. With more than two objects, the ones in the
        /// middle are left out.
        /// </summary>
        private void unionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //need at least two objects
            CreateStl_PLYLists();
            // Fewer than two STL objects returns with no message and leaves ResultMesh as it was.
            if (STLActionActionObjectsToSlice.Count < 2) return;
            STLActionObject stlClass1 = STLActionActionObjectsToSlice.First();
            STLActionObject stlClass2 = STLActionActionObjectsToSlice.Last();
            STLTriangle[] triangles1 = PrepSTLTriangleMesh(stlClass1);
            STLTriangle[] triangles2 = PrepSTLTriangleMesh(stlClass2);
            int length1 = triangles1.Length;
            int length2 = triangles2.Length;

            // The Solid takes a flat vertex list with three entries per triangle, indices 0..3n-1
            // in order, and one colour per vertex. The lengths are those of the triangles that
            // PrepSTLTriangleMesh keeps.
            Solid solid1 = new Solid(
            ConvertstlTriangleListToVertices(triangles1),
            IndicesList(length1),     //add the all vertices indices that form the triangles.
            getColorArray(length1 * 3/* no. of vertices*/, Color.Red)
            );

            // The second solid is coloured cyan and the first red, so the two sources can be told
            // apart in the result mesh.
            Solid solid2 = new Solid(
                ConvertstlTriangleListToVertices(triangles2),
                IndicesList(length2),
                getColorArray(length2 * 3, Color.Cyan)
                );

            BooleanModeller bm = new BooleanModeller(solid1, solid2);
            ResultMesh = bm.getUnion();

            AddBooleanResultSolidAsSTLMesh2Treeview(ResultMesh, "UNION ");
            RequestRedraw3D.Invoke();
        }

        /// <summary>
        /// Same path as the union, except getDifference is used. The first list entry is passed as
        /// the first solid, so the order of the objects in the list matters here.
        /// </summary>
        private void subtractToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateStl_PLYLists();
            if (STLActionActionObjectsToSlice.Count < 2) return;
            STLActionObject stlClass1 = STLActionActionObjectsToSlice.First();
            STLActionObject stlClass2 = STLActionActionObjectsToSlice.Last();
            STLTriangle[] triangles1 = PrepSTLTriangleMesh(stlClass1);
            STLTriangle[] triangles2 = PrepSTLTriangleMesh(stlClass2);
            int length1 = triangles1.Length;
            int length2 = triangles2.Length;

            Solid solid1 = new Solid(
            ConvertstlTriangleListToVertices(triangles1),
            IndicesList(length1),     //add the all vertices indices that form the triangles.
            getColorArray(length1 * 3/* no. of vertices*/, Color.Red)
            );

            Solid solid2 = new Solid(
                ConvertstlTriangleListToVertices(triangles2),
                IndicesList(length2),
                getColorArray(length2 * 3, Color.Cyan)
                );

            BooleanModeller bm = new BooleanModeller(solid1, solid2);
            ResultMesh = bm.getDifference();

            AddBooleanResultSolidAsSTLMesh2Treeview(ResultMesh, "Difference");
            RequestRedraw3D.Invoke();
        }

        /// <summary>
        /// Returns the placed triangles that pass the NaN and minimum-distance checks; the ones that
        /// fail are left out, so the array can be shorter than the input.
        /// </summary>
        public STLTriangle[] PrepSTLTriangleMesh(STLActionObject stl)
        {
            // Sized for every input triangle and trimmed at the end to those actually kept.
            STLTriangle[] newtriangleList = new STLTriangle[stl.stlTriangleList.Count];
            Int32 newCount = 0;

            // Called once, before any TransformPoint in the loop.
            stl.UpdateMatrix();
            foreach (STLTriangle triangle in stl.stlTriangleList)
            {
                STLTriangle t = new STLTriangle();
                t.p1 = new OpenTK.Vector3();
                t.p2 = new OpenTK.Vector3();
                t.p3 = new OpenTK.Vector3();
                t.normal = new OpenTK.Vector3();

                // The transformed corners go into a new triangle, whose normal is then computed
                // from those placed points.
                stl.TransformPoint(ref triangle.p1, out t.p1.X, out t.p1.Y, out t.p1.Z);
                stl.TransformPoint(ref triangle.p2, out t.p2.X, out t.p2.Y, out t.p2.Z);
                stl.TransformPoint(ref triangle.p3, out t.p3.X, out t.p3.Y, out t.p3.Z);

                //calcultae normals
                float a = t.p2.X - t.p1.X;
                float b = t.p2.Y - t.p1.Y;
                float c = t.p2.Z - t.p1.Z;
                float d = t.p3.X - t.p1.X;
                float e = t.p3.Y - t.p1.Y;
                float f = t.p3.Z - t.p1.Z;

                t.normal.X = b * f - c * e;
                t.normal.Y = c * d - a * f;
                t.normal.Z = a * e - b * d;
                // A degenerate triangle has a zero cross product, and normalizing a zero vector in
                // float gives NaN components, which the NaN check below rejects.
                OpenTK.Vector3.Normalize(ref t.normal, out t.normal);

                // A triangle is kept only if its normal and all three corners pass the NaN check
                // and every pair of corners passes the minimum-distance check. Kept triangles stay
                // in input order.
                if (stl.AssertVector3NotNaN(t.normal) &&
                    stl.AssertVector3NotNaN(t.p1) &&
                    stl.AssertVector3NotNaN(t.p2) &&
                    stl.AssertVector3NotNaN(t.p3) &&
                    stl.AssertMinDistance(t.p1, t.p2) &&
                    stl.AssertMinDistance(t.p1, t.p3) &&
                    stl.AssertMinDistance(t.p2, t.p3))
                {
                    newtriangleList[newCount++] = t;
                }

            }
            // For example, 100 input triangles with 3 rejected give an array of 97.
            Array.Resize(ref newtriangleList, newCount);
            return newtriangleList;
        }
        private void sendSelectedTextToPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Sends only the selected text of the visible editor to StartHyrelPrintJob.
            StartHyrelPrintJob(getVisibleFCTB().GetSelectedString());
        }
        private void processTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Inserts the command into whichever G-code editor is visible; with none visible, nothing
        /// happens.
        /// </summary>
        public void InsertGcodetoRTBEditor(string StringToInsert)
        {
            GcodeEditor workingRTB = getVisibleFCTB();
            if (workingRTB != null) workingRTB.InsertCommand(StringToInsert);
        }


        /// <summary>
        /// Each fan item inserts one fixed M106 line with the S value shown and a trailing comment,
        /// using InsertGcodetoRTBEditor.
        /// </summary>
        private void TSMISetFanSpeedOFF_click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S0;turn off fan");
        }

        private void TSMISetFan25_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S25;turn on fan 25%");
        }
        private void TSMISetFan35_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S35;turn on fan");
        }

        private void TSMISetFan50_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S50;turn on fan");
        }
        private void TSMISetFan100_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S100;turn on fan");
        }

        private void TSMISetFan75_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S75;turn on fan");
        }
        private void TSMISetFan65_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S65;turn on fan");
        }
        /// <summary>
        /// Each temperature item inserts one fixed M104 line with the S value shown, using
        /// InsertGcodetoRTBEditor.
        /// </summary>
        private void TSMISETTEMP180_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S180;set head temp");
        }

        private void TSMISETTEMP190_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S190;set head temp");
        }

        private void TSMISETTEMP200_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S200;set head temp");
        }

        private void TSMISETTEMP210_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S210;set head temp");
        }

        private void TSMISETTEMP230_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S230;set head temp");
        }

        private void TSMISETTEMP220_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S220;set head temp");
        }

        private void TSMISETTEMP240_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S240;set head temp");
        }

        private void tsmiAddSTL_MouseHover(object sender, EventArgs e)
        {
            // The sender must be a ToolStripMenuItem; its recent-file entries are filled in when
            // the pointer rests on it.
            ToolStripMenuItem snd = (ToolStripMenuItem)sender;
            RegMemory.PopulateRecentFiles(snd);
        }

        /// <summary>
        /// Takes a recipe path from GetRecipe and applies it only if the file exists. The control
        /// shows the file name, its Tag and PreRecipeForGcode hold the full path, and the selected
        /// action object, if any, gets it as PRERECIPEFORGCODE.
        /// </summary>
        private void textBoxRecipeName_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string workingRecipeFile = GetRecipe();
            if (File.Exists(workingRecipeFile))
            {
                PreRecipeForGcodeeGeneration.Text = Path.GetFileName(workingRecipeFile);
                PreRecipeForGcodeeGeneration.Tag = workingRecipeFile;
                PreRecipeForGcode = workingRecipeFile;
                ActionObject currentNodeObject = GetSelectedActionObject();
                if (currentNodeObject != null)
                {
                    currentNodeObject.PRERECIPEFORGCODE = workingRecipeFile;
                }
            }
        }

        /// <summary>
        /// Does the same as the pre-recipe handler for the post recipe, storing the path in
        /// PostRecipeForGcode, the control's Tag and the selected object's POSTRECIPEFORGCODE.
        /// </summary>
        private void textBoxTailerRecipeName_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string workingRecipeFile = GetRecipe();
            if (File.Exists(workingRecipeFile))
            {
                PostRecipeForGcodeeGeneration.Text = Path.GetFileName(workingRecipeFile);
                PostRecipeForGcode = workingRecipeFile;
                PostRecipeForGcodeeGeneration.Tag = workingRecipeFile;
                ActionObject currentNodeObject = GetSelectedActionObject();
                if (currentNodeObject != null)
                {
                    currentNodeObject.POSTRECIPEFORGCODE = workingRecipeFile;
                }
            }
        }

        private void TSMIStartPrintJob_Click(object sender, EventArgs e)
        {
            // The GUI values are stored into the action object before the job starts, so the job
            // uses what is on screen now.
            StoreGUIToActionObject();
            StartPrintJob();
        }
        #endregion

        #region Methods

        /// <summary>
        /// These read the same two controls whose labels ChangeParamTypeAccordingToHeadType
        /// switches. NudPower is shown as percent power or head temperature, and
        /// NudPulsesPerRevolutionOn4thAxis as pulses per revolution or bed temperature.
        /// </summary>
        public float HeadTemp { get { return (float)NudPower.Value; } }
        public float BedTemp { get { return (float)NudPulsesPerRevolutionOn4thAxis.Value; } }
        public int HeadIndex { get { return (int)NudHeadIndex.Value; } }
        /// <summary>
        /// Relabels the two shared controls and their tooltips. The listed extruder and printer
        /// types get temperature labels; every other head type falls to the default power and
        /// pulses-per-revolution labels. Placing default first does not change which case matches.
        /// </summary>
        private void ChangeParamTypeAccordingToHeadType(HeadType headType)
        {
            switch (headType)
            {
                default:
                    lblPowerHeadTemp.Text = "%Power";
                    lblPowHeadTempUint.Text = "";
                    lblPPRevBedTemp.Text = "PP/Rev";
                    lblPPRevBedTempUint.Text = "";
                    toolTip1.SetToolTip(NudPower, "laser or Spindle power in 0-100%");
                    toolTip1.SetToolTip(NudPulsesPerRevolutionOn4thAxis, "resolution on rotary axis. Experimental use only.");
                    break;
                case HeadType.ExtruderV4:
                case HeadType.ExtruderBallEnd1mm:
                case HeadType.ExtruderHompOne:
                case HeadType.ExtruderSlitHead:
                case HeadType.ExtruderSharp1mm:
                case HeadType.ExtruderSharp2mm:
                case HeadType.Printer_eDee2:
                case HeadType.ExtruderRound1mmDoc:
                case HeadType.ExtruderRound2mmDoc:
                case HeadType.ExtruderSharp2mmDoc:
                case HeadType.ExtruderSharp1mmDoc:
                case HeadType.Printer_Wadsworth:
                case HeadType.Printer_FLASHFORGE:
                case HeadType.Printer_WitBoxAL:
                    lblPowerHeadTemp.Text = "Head Temp";
                    lblPowHeadTempUint.Text = "'C";
                    lblPPRevBedTemp.Text = "Bed Temp";
                    lblPPRevBedTempUint.Text = "'C";
                    toolTip1.SetToolTip(NudPower, "Head temperature 0 - 800'C");
                    toolTip1.SetToolTip(NudPulsesPerRevolutionOn4thAxis, "Bed temperature 0 - 100'C.");
                    break;
            }
        }



        private void ComboBoxHeadType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while UpdatingActionObjectFlag is set, so loading an object into the GUI
            // does not push values back or reset controls.
            if (UpdatingActionObjectFlag) return;
            //basic feeds and speeds manager for head type
            ChangeParamTypeAccordingToHeadType((HeadType)cmbHeadType.SelectedIndex);

            // Only the LenScan, Laser_300mw and spindle cases change control values; every other
            // listed case leaves them alone.
            switch ((HeadType)(cmbHeadType.SelectedIndex))
            {
                case HeadType.ExtruderV4:
                case HeadType.ExtruderBallEnd1mm:
                case HeadType.ExtruderHompOne:
                case HeadType.ExtruderSlitHead:
                case HeadType.ExtruderSharp1mm:
                case HeadType.ExtruderSharp2mm:
                case HeadType.ExtruderSharp2mmDoc:
                case HeadType.ExtruderSharp1mmDoc:
                case HeadType.Printer_Wadsworth:
                case HeadType.Printer_FLASHFORGE:
                case HeadType.Printer_WitBoxAL:
                case HeadType.Printer_eDee2:
                case HeadType.ExtruderRound1mmDoc:
                case HeadType.ExtruderRound2mmDoc:
                    break;
                case HeadType.LaserDLP:
                    break;
                case HeadType.eDeePrinter:
                    break;
                case HeadType.proDEE2:
                    break;
                case HeadType.eDeePrinter360ZX:
                    break;
                case HeadType.LenScan1state2step1mmsAI:
                case HeadType.LenScan1state2step1mmspodAI:
                case HeadType.LenScan1state2step1mmmultiAI:
                    // Power above 100 is dropped to 10, not capped at 100 as in the laser case
                    // below.
                    if (NudPower.Value > 100) NudPower.Value = 10;
                    NudFeedRate.Value = 3500;
                    NudZUpClear.Value = 0;
                    // The head index control and the position combo are both set to 11, so the two
                    // stay in step.
                    NudHeadIndex.Value = 11; // Exruder1
                    cmbHeadIndexPosition.SelectedIndex = 11;
                    break;
                case HeadType.UVLightPenLsat:
                    break;
                case HeadType.Laser_300mw:
                    // Power above 100 is capped at 100; the head index control and position combo
                    // are both set to 12.
                    if (NudPower.Value > 100) NudPower.Value = 100;
                    NudFeedRate.Value = 500;
                    NudZUpClear.Value = 5;
                    NudHeadIndex.Value = 12; //ETZero (Redname) for now
                    cmbHeadIndexPosition.SelectedIndex = 12;
                    break;
                case HeadType.Spindle_HSD:
                case HeadType.Spindle_Makita:
                    // The spindles set power to 1 and leave the head index unchanged.
                    NudPower.Value = 1;
                    NudFeedRate.Value = 3500;
                    NudZUpClear.Value = 0;
                    break;
                case HeadType.LenScanB1:
                    break;
                case HeadType.LenScanA1:
                    break;
                case HeadType.Printer_eDeeEtchLg:
                    break;
                case HeadType.Printer_eDeeEtchSml:
                    break;
                case HeadType.Rotary_Y:
                    break;
                case HeadType.Rotary_ABC:
                    break;
                case HeadType.Printer_eDee360:
                    break;
                case HeadType.Printer_eDee:
                    break;
            }
            // Every node in the tree's multi-selection gets the new head type, skipping nodes
            // without an action object.
            foreach (ActionObjectTreeNode tn in treeViewActionObjects.SelectedNodes)
            {
                if (tn != null && tn.ACTIONOBJECT != null)
                {
                    tn.ACTIONOBJECT.HeadTypeIndex = (HeadType)cmbHeadType.SelectedIndex;
                }
            }

        }

        private void gcodeEditorCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each editor menu item below acts on the visible G-code editor and does nothing when
            // none is visible.
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.Copy();
        }

        private void gcodeEditorPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.Paste();
            // After pasting, the add-objects dropdown is closed as well.
            TSMIEdit_AddObjects.HideDropDown();
        }

        private void gcodeEditorFindToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.ProcessFindReplace(true);
        }

        private void gcodeEditorUndoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.UndoEdit();
        }

        private void gcodeEditorRedoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.RedoEdit();
        }

        private void gcodeEditorClearALLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            // This item only calls DeSelect on the visible editor; no text is removed here.
            if (workingFctb != null) workingFctb.DeSelect();
        }

        private void gcodeEditorDeleteSectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.DeleteSelection(true);
        }

        private void gcodeEditorSelectALLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.SelectAll();
        }

        private void gcodeEditorCommentOutSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.CommentOutSelection();
        }
        #endregion



        private void iNSERTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Finds the skirt's bounds in FCTBGCODEEditor and builds a raft 5 units larger on every
        /// side. The starting values are overwritten by the out parameters. For example, a skirt
        /// from (20, 30) to (80, 90) gives a raft from (15, 25) to (85, 95). The raft is generated
        /// even when CurrentActionObject is null; only the copy into its editor and the redraw are
        /// skipped.
        /// </summary>
        private void GenerateAutoRaft_click(object sender, EventArgs e)
        {
            float MinX = 300;
            float MinY = 0;
            float MaxX = 235;
            float MaxY = 0;

            float SizeX = 0;
            float SizeY = 0;

            CalculateSkirtLimits(FCTBGCODEEditor, out MinX, out MinY, out MaxX, out MaxY, out SizeX, out SizeY);
            // A skirt under 5 units in either direction is taken to mean there is no skirt, so no
            // raft is made.
            if (SizeX < 5 || SizeY < 5)
            {
                MessageBox.Show("dimension to small to print raft, do you have a skirt on your gcode model, you must have a skirt for autoraft to work");
                return;
            }
            decimal factor = 2;
            // The raft is the skirt's box grown by 5 on every side. The remaining arguments are a
            // factor of 2 and two values of 0.2.
            GenerateRTBRaftFromPrams((decimal)MinX - 5, (decimal)MinY - 5, (decimal)MaxX + 5, (decimal)MaxY + 5, factor, (decimal).2, (decimal).2);
            if (CurrentActionObject == null) return;
            // The generated text is copied into the current object's own editor, and G-code
            // objects are re-analysed so the 3D view matches.
            CurrentActionObject.GcodeEditor.Text = FCTBGCODEEditor.Text;
            if (CurrentActionObject.actionType == ActionType.Gcode)
            {
                ((GcodeActionObject)CurrentActionObject).UpdateVisualGcode(false);
            }
            RequestRedraw3D();
        }

        private void raft50X50ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each preset item creates a square raft of the size passed; the 125 item passes 125
            // by 125.
            CreateRaft(50f, 50f);
        }

        private void raft75X75ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateRaft(75f, 75f);
        }

        private void raft100X100ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateRaft(100f, 100f);
        }

        private void raft125X15ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateRaft(125f, 125f);
        }

        private void raft150X150ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateRaft(150f, 150f);
        }

        private void raft175X175ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateRaft(175f, 175f);
        }

        private void rEDRAWGCODEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReAnalyzeGcode();
        }
        /// <summary>
        /// Re-analyses and redraws only when the current object is G-code. With no current object
        /// it returns silently; any other type shows a message.
        /// </summary>
        public void ReAnalyzeGcode()
        {
            if (CurrentActionObject == null) return;
            if (CurrentActionObject.actionType == ActionType.Gcode)
            {
                if (CurrentActionObject.actionType == ActionType.Gcode)
                {
                    ((GcodeActionObject)CurrentActionObject).UpdateVisualGcode(false);
                }
                RequestRedraw3D();
            }
            else
            {
                MessageBox.Show("No GCODE file found.  Please select a GCODE file and try again.");
            }
        }
        private void sTOPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Inserts an M0 pause with S1000000 and a comment into the visible editor.
            InsertGcodetoRTBEditor("M0 S1000000 ;Programmable Puase press continue");
        }

        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            // Unlike GenerateAutoRaft_click, this points FCTBGCODEEditor at the visible editor
            // first, if one is shown, so the skirt is read from that editor.
            FCTBGCODEEditor = getVisibleFCTB() ?? FCTBGCODEEditor;
            float MinX = 300;
            float MinY = 0;
            float MaxX = 235;
            float MaxY = 0;

            float SizeX = 0;
            float SizeY = 0;

            CalculateSkirtLimits(FCTBGCODEEditor, out MinX, out MinY, out MaxX, out MaxY, out SizeX, out SizeY);
            if (SizeX < 5 || SizeY < 5)
            {
                MessageBox.Show("dimension to small to print raft, do you have a skirt on your gcode model, you must have a skirt for autoraft to work");
                return;
            }
            decimal factor = 2;
            GenerateRTBRaftFromPrams((decimal)MinX - 5, (decimal)MinY - 5, (decimal)MaxX + 5, (decimal)MaxY + 5, factor, (decimal).2, (decimal).2);
            if (CurrentActionObject == null) return;
            CurrentActionObject.GcodeEditor.Text = FCTBGCODEEditor.Text;
            if (CurrentActionObject.actionType == ActionType.Gcode)
            {
                ((GcodeActionObject)CurrentActionObject).UpdateVisualGcode(false);
            }
            RequestRedraw3D();
        }

        /// <summary>
        /// These items repeat the preset raft sizes of 50, 75, 100 and 125 through CreateRaft.
        /// </summary>
        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            CreateRaft(50f, 50f);
        }

        private void toolStripMenuItem17_Click(object sender, EventArgs e)
        {
            CreateRaft(75f, 75f);

        }

        private void toolStripMenuItem18_Click(object sender, EventArgs e)
        {
            CreateRaft(100f, 100f);
        }

        private void toolStripMenuItem19_Click(object sender, EventArgs e)
        {
            CreateRaft(125f, 125f);

        }
    }
}
