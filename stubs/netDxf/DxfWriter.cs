// Part of the replacement for the netDxf library: writes a DxfDocument as an ASCII DXF file of
// version AC1015 (R2000): HEADER, the LAYER and STYLE tables, BLOCKS and ENTITIES, each record
// with a handle.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf
{
    internal class DxfWriter
    {
        private readonly StringBuilder sb = new StringBuilder();
        private int handle = 0x20;
        private readonly Dictionary<TextStyle, string> styleNames = new Dictionary<TextStyle, string>();
        private readonly List<TextStyle> styles = new List<TextStyle>();

        internal void Pair(int code, string value)
        {
            sb.Append(code.ToString(CultureInfo.InvariantCulture).PadLeft(3)).Append("\r\n").Append(value).Append("\r\n");
        }

        internal void Pair(int code, double value)
        {
            Pair(code, DxfCodes.FromDouble(value));
        }

        internal void Pair(int code, int value)
        {
            Pair(code, value.ToString(CultureInfo.InvariantCulture));
        }

        internal void Point(int code, Vector3 p)
        {
            Pair(code, p.X);
            Pair(code + 10, p.Y);
            Pair(code + 20, p.Z);
        }

        internal string Handle()
        {
            return (handle++).ToString("X");
        }

        internal string StyleName(TextStyle style)
        {
            return styleNames[style];
        }

        // Styles of equal name and font share one table entry; a different font under a name
        // already taken gets the name with a number appended.
        private void AddStyle(TextStyle style)
        {
            if (styleNames.ContainsKey(style)) return;
            foreach (TextStyle known in styles)
            {
                if (styleNames[known].Equals(style.Name, System.StringComparison.OrdinalIgnoreCase) && known.SameFont(style))
                {
                    styleNames[style] = styleNames[known];
                    return;
                }
            }
            string name = style.Name;
            for (int n = 1; styles.Exists(s => styleNames[s].Equals(name, System.StringComparison.OrdinalIgnoreCase)); n++)
                name = style.Name + "_" + n;
            styleNames[style] = name;
            styles.Add(style);
        }

        internal static string Write(DxfDocument doc)
        {
            DxfWriter w = new DxfWriter();
            foreach (Block block in doc.BlockList)
            {
                foreach (EntityObject entity in block.Entities)
                {
                    if (entity is Text text) w.AddStyle(text.Style);
                    if (entity is MText mtext) w.AddStyle(mtext.Style);
                }
            }
            // Other programs expect the Standard style to be there.
            if (!w.styles.Exists(s => w.styleNames[s].Equals("Standard", System.StringComparison.OrdinalIgnoreCase)))
                w.AddStyle(new TextStyle("Standard"));

            w.Pair(0, "SECTION");
            w.Pair(2, "TABLES");
            w.WriteLayers(doc);
            w.WriteStyles();
            w.Pair(0, "ENDSEC");

            w.Pair(0, "SECTION");
            w.Pair(2, "BLOCKS");
            foreach (Block block in doc.BlockList)
            {
                bool layout = block == doc.ModelSpace || block == doc.PaperSpace;
                w.Pair(0, "BLOCK");
                w.Pair(5, w.Handle());
                w.Pair(100, "AcDbEntity");
                if (block == doc.PaperSpace) w.Pair(67, 1);
                w.Pair(8, DxfCodes.Encode(block.LayerName));
                w.Pair(100, "AcDbBlockBegin");
                w.Pair(2, DxfCodes.Encode(block.Name));
                w.Pair(70, 0);
                w.Point(10, block.Origin);
                w.Pair(3, DxfCodes.Encode(block.Name));
                w.Pair(1, "");
                // The layouts' entities go to the ENTITIES section.
                if (!layout)
                {
                    foreach (EntityObject entity in block.Entities)
                        entity.Write(w, false);
                }
                w.Pair(0, "ENDBLK");
                w.Pair(5, w.Handle());
                w.Pair(100, "AcDbEntity");
                w.Pair(8, DxfCodes.Encode(block.LayerName));
                w.Pair(100, "AcDbBlockEnd");
            }
            w.Pair(0, "ENDSEC");

            w.Pair(0, "SECTION");
            w.Pair(2, "ENTITIES");
            foreach (EntityObject entity in doc.ModelSpace.Entities)
                entity.Write(w, false);
            foreach (EntityObject entity in doc.PaperSpace.Entities)
                entity.Write(w, true);
            w.Pair(0, "ENDSEC");
            w.Pair(0, "EOF");

            DxfWriter header = new DxfWriter();
            header.Pair(0, "SECTION");
            header.Pair(2, "HEADER");
            header.Pair(9, "$ACADVER");
            header.Pair(1, "AC1015");
            header.Pair(9, "$DWGCODEPAGE");
            header.Pair(3, "ANSI_1252");
            header.Pair(9, "$HANDSEED");
            header.Pair(5, w.Handle());
            header.Pair(0, "ENDSEC");
            return header.sb.ToString() + w.sb.ToString();
        }

        private void WriteLayers(DxfDocument doc)
        {
            List<Layer> layers = new List<Layer>(doc.Layers);
            Pair(0, "TABLE");
            Pair(2, "LAYER");
            Pair(5, Handle());
            Pair(100, "AcDbSymbolTable");
            Pair(70, layers.Count);
            foreach (Layer layer in layers)
            {
                Pair(0, "LAYER");
                Pair(5, Handle());
                Pair(100, "AcDbSymbolTableRecord");
                Pair(100, "AcDbLayerTableRecord");
                Pair(2, DxfCodes.Encode(layer.Name));
                Pair(70, 0);
                Pair(62, layer.Color.IsByLayerOrBlock ? 7 : layer.Color.Index);
                if (layer.Color.TrueColor >= 0) Pair(420, layer.Color.TrueColor);
                Pair(6, "CONTINUOUS");
            }
            Pair(0, "ENDTAB");
        }

        private void WriteStyles()
        {
            Pair(0, "TABLE");
            Pair(2, "STYLE");
            Pair(5, Handle());
            Pair(100, "AcDbSymbolTable");
            Pair(70, styles.Count);
            foreach (TextStyle style in styles)
            {
                int flags = (style.FontStyle == FontStyle.Bold ? TextStyle.BoldFlag : 0)
                    | (style.FontStyle == FontStyle.Italic ? TextStyle.ItalicFlag : 0);
                Pair(0, "STYLE");
                Pair(5, Handle());
                Pair(100, "AcDbSymbolTableRecord");
                Pair(100, "AcDbTextStyleTableRecord");
                Pair(2, DxfCodes.Encode(styleNames[style]));
                Pair(70, 0);
                Pair(40, 0.0);
                Pair(41, 1.0);
                Pair(50, 0.0);
                Pair(71, 0);
                Pair(42, 2.5);
                Pair(3, DxfCodes.Encode(style.FontFileToWrite));
                Pair(4, "");
                Pair(1001, "ACAD");
                Pair(1000, DxfCodes.Encode(style.FontFamilyName));
                Pair(1071, flags);
            }
            Pair(0, "ENDTAB");
        }
    }
}
