using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Repetrel.GcodeClasses;

namespace Repetrel
{
    /// <summary>
    /// Members of the composer that its other pieces call and none of them holds.
    /// </summary>
    public partial class ProjectComposer
    {
        /// <summary>
        /// Removes every object under the project node.
        /// </summary>
        public void DeleteAllObjects()
        {
            if (treeViewActionObjects.Nodes.Count == 0) return;
            TreeNodeCollection objects = treeViewActionObjects.Nodes[0].Nodes;
            while (objects.Count > 0)
            {
                TreeNode node = objects[0];
                node.Nodes.Clear();
                deleteNode(node);
            }
            ConfigureEnableEzPrintButtons();
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// The bounds of the skirt moves (rows whose comment names the skirt) of the editor's
        /// G-code; all zero when there is none.
        /// </summary>
        public void CalculateSkirtLimits(GcodeEditor editor, out float MinX, out float MinY, out float MaxX, out float MaxY, out float SizeX, out float SizeY)
        {
            MinX = MinY = float.MaxValue;
            MaxX = MaxY = float.MinValue;
            float x = 0, y = 0;
            foreach (byte[] row in editor.gcodeBytesList)
            {
                GCodeShort gs = new GCodeShort(row);
                if (gs.hasX) x = gs.x;
                if (gs.hasY) y = gs.y;
                if (!(gs.hasX || gs.hasY) || gs.comment.IndexOf("skirt", StringComparison.OrdinalIgnoreCase) < 0) continue;
                MinX = Math.Min(MinX, x); MaxX = Math.Max(MaxX, x);
                MinY = Math.Min(MinY, y); MaxY = Math.Max(MaxY, y);
            }
            if (MinX > MaxX) MinX = MinY = MaxX = MaxY = 0;
            SizeX = MaxX - MinX;
            SizeY = MaxY - MinY;
        }

        /// <summary>
        /// Puts a two-layer raft in front of the G-code of FCTBGCODEEditor: lines along X over
        /// the box, spacing mm apart, at the first layer's height, then lines along Y on top,
        /// one more layer up; printed by the raft head (NUDRaftToolNumber).
        /// </summary>
        public void GenerateRTBRaftFromPrams(decimal MinX, decimal MinY, decimal MaxX, decimal MaxY, decimal spacing, decimal firstLayerHeight, decimal layerHeight)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            float x0 = (float)Math.Min(MinX, MaxX), x1 = (float)Math.Max(MinX, MaxX);
            float y0 = (float)Math.Min(MinY, MaxY), y1 = (float)Math.Max(MinY, MaxY);
            float step = Math.Max(0.1f, (float)spacing);
            float z1 = (float)firstLayerHeight, z2 = z1 + (float)layerHeight;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(";raft");
            sb.AppendLine("T" + (int)NUDRaftToolNumber.Value + " ;raft head");
            sb.AppendLine(string.Format(c, "G0 X{0:0.###} Y{1:0.###}", x0, y0));
            sb.AppendLine(string.Format(c, "G1 Z{0:0.###}", z1));
            bool forward = true;
            for (float y = y0; y <= y1 + 1e-4f; y += step, forward = !forward)
            {
                sb.AppendLine(string.Format(c, "G1 X{0:0.###} Y{1:0.###}", forward ? x0 : x1, y));
                sb.AppendLine(string.Format(c, "G1 E1.0 X{0:0.###} Y{1:0.###}", forward ? x1 : x0, y));
            }
            sb.AppendLine(string.Format(c, "G1 Z{0:0.###}", z2));
            forward = true;
            for (float x = x0; x <= x1 + 1e-4f; x += step, forward = !forward)
            {
                sb.AppendLine(string.Format(c, "G1 X{0:0.###} Y{1:0.###}", x, forward ? y0 : y1));
                sb.AppendLine(string.Format(c, "G1 E1.0 X{0:0.###} Y{1:0.###}", x, forward ? y1 : y0));
            }
            sb.AppendLine(";end of raft");
            FCTBGCODEEditor.Text = sb.ToString() + FCTBGCODEEditor.Text;
        }

        /// <summary>
        /// A raft of the given size in the middle of the bed, under the G-code of the visible
        /// editor, kept in the current object.
        /// </summary>
        public void CreateRaft(float SizeX, float SizeY)
        {
            FCTBGCODEEditor = getVisibleFCTB() ?? FCTBGCODEEditor;
            decimal cx = (decimal)bedWidth / 2, cy = (decimal)bedDepth / 2;
            GenerateRTBRaftFromPrams(cx - (decimal)SizeX / 2, cy - (decimal)SizeY / 2, cx + (decimal)SizeX / 2, cy + (decimal)SizeY / 2,
                NUDRaftGridSpace.Value, (decimal).2, (decimal).2);
            if (CurrentActionObject == null) return;
            CurrentActionObject.GcodeEditor.Text = FCTBGCODEEditor.Text;
            if (CurrentActionObject.actionType == ActionType.Gcode)
                ((GcodeActionObject)CurrentActionObject).UpdateVisualGcode(false);
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// From the given layer on, every G1 move of the selected G-code object prints at the
        /// given speed (mm/min): its F is set, or added where it has none.
        /// </summary>
        public void MakeG1PrintSpeedUniform(float speed, int startLayer)
        {
            ActionObject ao = GetSelectedActionObject();
            if (ao == null) return;
            GcodeEditor editor = ao.GcodeEditor;
            int start = ao.ListLayerInfos.Count > 0 ? ao.GetLineFromLayerNumber(startLayer) : 0;
            string f = "F" + speed.ToString("0.###", CultureInfo.InvariantCulture);
            for (int i = start; i < editor.gcodeBytesList.Count; i++)
            {
                GCodeShort gs = new GCodeShort(editor.gcodeBytesList[i]);
                if (gs.compressedCommand != (int)GCodes.LINEARMOVE || gs.IsCommentLine) continue;
                string line = Encoding.ASCII.GetString(editor.gcodeBytesList[i]);
                int semicolon = line.IndexOf(';');
                string code = semicolon < 0 ? line : line.Substring(0, semicolon);
                string comment = semicolon < 0 ? "" : line.Substring(semicolon);
                code = System.Text.RegularExpressions.Regex.Replace(code, @"\s*F-?[\d.]+", "").TrimEnd() + " " + f;
                editor.gcodeBytesList[i] = Encoding.ASCII.GetBytes(comment.Length > 0 ? code + " " + comment : code);
            }
            ao.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
            editor.Changed(true);
        }

        /// <summary>
        /// Opens the G-code a slice produced, once.
        /// </summary>
        public void ImportStl2GcodeConversionGcodeFile(string fileName)
        {
            GcodeAutoLoadFileName = "";
            openGCodeandAdd2Treeview(fileName, 0, 0, 0);
        }

        /// <summary>
        /// Opens the mesh a boolean operation produced, once.
        /// </summary>
        public void ImportStlOpenScadResultMesh(string fileName)
        {
            GcodeAutoLoadFileName = "";
            openSTLandAdd2Treeview(fileName, 255);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            GcodeEditor workingFctb = getVisibleFCTB();
            if (workingFctb != null) workingFctb.Cut();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ((ToolStripMenuItem)sender).ShowDropDown();
        }
    }
}
