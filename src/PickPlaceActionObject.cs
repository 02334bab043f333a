using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// A pick-and-place CSV file in a part table: the part centres of a board (PCB_CENTERS)
    /// or the feeders the parts come from (PCB_SOURCES). The columns are those of the
    /// composer's tables, in their order; a first row that names the first column is a header.
    /// </summary>
    [Serializable]
    public class PickPlaceActionObject : ActionObject
    {
        static readonly string[] CenterColumns = { "Ref_Des", "Enabled", "Loc_X", "Loc_Y", "Side", "Rot", "Value", "Part#", "Package", "Descripion" };
        static readonly string[] SourceColumns = { "Enabled", "TYPE", "Loc_X", "Loc_Y", "Dxy", "Rot", "Value", "Part#", "Package", "Siz_X", "Siz_Y", "Siz_Z", "Count", "Feed Type", "Qty Rqd", "Description" };

        [XmlIgnore, Browsable(false)]
        public DataTable PartDatatable = new DataTable();
        public PICKPLACETYPE PickPlaceType { get; set; } = PICKPLACETYPE.PCB_CENTERS;
        /// <summary>
        /// The grid that shows the table, when the host gives one.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public DataGridView WorkingPickPlaceDGV = null;

        public PickPlaceActionObject()
        {
            actionType = ActionType.PickPlace;
        }

        /// <summary>
        /// Reads the file into a new part table of the object's kind. Enabled of a feeder is a
        /// true/false column; every other value stays text.
        /// </summary>
        public override bool LoadFile(string filename, bool IsReload = false)
        {
            if (!base.LoadFile(filename, IsReload)) return false;
            bool sources = PickPlaceType == PICKPLACETYPE.PCB_SOURCES;
            DataTable table = new DataTable();
            foreach (string name in sources ? SourceColumns : CenterColumns)
                table.Columns.Add(name, sources && name == "Enabled" ? typeof(bool) : typeof(string));
            bool first = true;
            foreach (string line in File.ReadAllLines(filename))
            {
                if (line.Trim().Length == 0) continue;
                List<string> values = SplitCsv(line);
                if (first && string.Equals(values[0], table.Columns[0].ColumnName, StringComparison.OrdinalIgnoreCase))
                {
                    first = false;
                    continue;
                }
                first = false;
                DataRow row = table.NewRow();
                for (int i = 0; i < values.Count && i < table.Columns.Count; i++)
                {
                    if (table.Columns[i].DataType == typeof(bool))
                        row[i] = values[i] == "1" || values[i].Equals("true", StringComparison.OrdinalIgnoreCase) || values[i].Equals("yes", StringComparison.OrdinalIgnoreCase);
                    else
                        row[i] = values[i];
                }
                table.Rows.Add(row);
            }
            PartDatatable = table;
            if (WorkingPickPlaceDGV != null) WorkingPickPlaceDGV.DataSource = PartDatatable;
            return true;
        }

        /// <summary>
        /// The fields of a CSV line; a field in double quotes may hold commas, and "" in it is
        /// one quote.
        /// </summary>
        static List<string> SplitCsv(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString().Trim()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString().Trim());
            return fields;
        }

        /// <summary>
        /// The XY place of each part row; rows whose place is no number are left out.
        /// </summary>
        List<PointF> PartPlaces()
        {
            List<PointF> places = new List<PointF>();
            if (!PartDatatable.Columns.Contains("Loc_X") || !PartDatatable.Columns.Contains("Loc_Y")) return places;
            foreach (DataRow row in PartDatatable.Rows)
            {
                float x, y;
                if (float.TryParse(row["Loc_X"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && float.TryParse(row["Loc_Y"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    places.Add(new PointF(x, y));
            }
            return places;
        }

        /// <summary>
        /// A cross at each part.
        /// </summary>
        public override void Add3DVectorsToGL(float XOffset, float YOffset, bool IsRepeat = false)
        {
            if (supressed) return;
            GLUtils.SetGLMaterialColor(ISSELECTED ? SelectedColor : COLOR, true);
            GL.Begin(PrimitiveType.Lines);
            foreach (PointF p in PartPlaces())
            {
                float x = p.X + XOffset, y = p.Y + YOffset;
                GL.Vertex3(x - 1, y, zOffset); GL.Vertex3(x + 1, y, zOffset);
                GL.Vertex3(x, y - 1, zOffset); GL.Vertex3(x, y + 1, zOffset);
            }
            GL.End();
            GLUtils.SetShineOffToGL();
        }

        public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            if (supressed) return;
            Color color = IsGray ? (IsInvert ? Color.White : Color.Black) : (ISSELECTED ? SelectedColor : COLOR);
            using (Pen pen = new Pen(color, 1))
            {
                foreach (PointF p in PartPlaces())
                {
                    float x = (p.X + xOffset) * hRate + topleft.X, y = (bedHeight - p.Y - yOffset) * vRate + topleft.Y;
                    g.DrawLine(pen, x - 3, y, x + 3, y);
                    g.DrawLine(pen, x, y - 3, x, y + 3);
                }
            }
        }
    }
}
