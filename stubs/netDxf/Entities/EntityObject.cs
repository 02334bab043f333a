// Replaces EntityObject of the netDxf library (namespace netDxf.Entities): the base of the
// drawing entities, with the group codes every entity shares (layer, colour, visibility,
// extrusion direction).
using System;

namespace netDxf.Entities
{
    public abstract class EntityObject : DxfObject
    {
        private readonly string dxfName;

        internal EntityObject(string dxfName)
        {
            this.dxfName = dxfName;
        }

        public AciColor Color { get; set; } = AciColor.ByLayer;
        public bool IsVisible { get; set; } = true;

        internal string LayerName = "0";
        internal Vector3 Normal = new Vector3(0, 0, 1);
        // Group 67 = 1: the entity of the ENTITIES section belongs to the paper space.
        internal bool InPaperSpace;

        internal virtual void Read(int code, string value)
        {
            switch (code)
            {
                case 8:
                    LayerName = DxfCodes.Decode(value.Trim());
                    break;
                case 62:
                    Color = new AciColor((short)Math.Abs(DxfCodes.ToInt(value)), Color.TrueColor);
                    break;
                case 420:
                    int rgb = DxfCodes.ToInt(value) & 0xFFFFFF;
                    Color = Color.IsByLayerOrBlock ? AciColor.FromTrueColor(rgb) : new AciColor(Color.Index, rgb);
                    break;
                case 60:
                    IsVisible = DxfCodes.ToInt(value) == 0;
                    break;
                case 67:
                    InPaperSpace = DxfCodes.ToInt(value) == 1;
                    break;
                case 210:
                case 220:
                case 230:
                    Normal = Normal.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
            }
        }

        // Called once all group codes of the entity are read.
        internal virtual void EndRead()
        {
        }

        internal void CopyCommon(EntityObject from)
        {
            Color = from.Color;
            IsVisible = from.IsVisible;
            LayerName = from.LayerName;
            Normal = from.Normal;
            InPaperSpace = from.InPaperSpace;
        }

        internal void Write(DxfWriter w, bool paperSpace)
        {
            w.Pair(0, dxfName);
            w.Pair(5, w.Handle());
            w.Pair(100, "AcDbEntity");
            if (paperSpace) w.Pair(67, 1);
            w.Pair(8, DxfCodes.Encode(LayerName));
            if (Color.Index != AciColor.ByLayerIndex) w.Pair(62, Color.Index);
            if (Color.TrueColor >= 0 && !Color.IsByLayerOrBlock) w.Pair(420, Color.TrueColor);
            if (!IsVisible) w.Pair(60, 1);
            WriteData(w);
        }

        internal abstract void WriteData(DxfWriter w);

        internal void WriteNormal(DxfWriter w)
        {
            if (Normal.X != 0 || Normal.Y != 0 || Normal.Z != 1)
                w.Point(210, Normal);
        }

        // Group codes 10/20/30 (and 11/21/31, 210/220/230 ...) carry X, Y and Z of a point.
        internal static int Axis(int code)
        {
            return (code % 100) / 10 - 1;
        }
    }
}
