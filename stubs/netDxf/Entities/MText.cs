// Replaces MText and MTextAttachmentPoint of the netDxf library (namespace netDxf.Entities): the
// DXF MTEXT entity, a paragraph of text with its inline format codes, wrapped at RectangleWidth.
using System;
using System.Text;
using netDxf.Tables;

namespace netDxf.Entities
{
    public enum MTextAttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }

    public class MText : EntityObject
    {
        // The file splits long text into 250-character pieces: group 3 for all but the last.
        private const int ChunkLength = 250;

        private readonly StringBuilder chunks = new StringBuilder();
        private Vector3? direction;

        public MText() : base("MTEXT")
        {
        }

        public string Value { get; set; } = "";
        /// <summary>
        /// Style can be set only inside this assembly in this stub, whereas netDxf's MText gives
        /// Style a public setter.
        /// </summary>
        public TextStyle Style { get; internal set; } = new TextStyle("Standard");
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public Vector3 Position { get; set; }
        public double RectangleWidth { get; set; }
        public MTextAttachmentPoint AttachmentPoint { get; set; } = MTextAttachmentPoint.TopLeft;

        internal string StyleName = "Standard";

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 1:
                case 3:
                    chunks.Append(value);
                    break;
                case 7:
                    StyleName = DxfCodes.Decode(value.Trim());
                    break;
                case 10: case 20: case 30:
                    Position = Position.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 11: case 21: case 31:
                    direction = (direction ?? new Vector3()).With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 40:
                    Height = DxfCodes.ToDouble(value);
                    break;
                case 41:
                    RectangleWidth = DxfCodes.ToDouble(value);
                    break;
                case 50:
                    Rotation = DxfCodes.ToDouble(value);
                    break;
                case 71:
                    AttachmentPoint = (MTextAttachmentPoint)DxfCodes.ToInt(value);
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void EndRead()
        {
            Value = DxfCodes.Decode(chunks.ToString());
            // A text direction (group 11) overrides the rotation angle.
            if (direction.HasValue && (direction.Value.X != 0 || direction.Value.Y != 0))
                Rotation = Math.Atan2(direction.Value.Y, direction.Value.X) * 180 / Math.PI;
        }

        internal override void WriteData(DxfWriter w)
        {
            string text = DxfCodes.Encode(Value ?? "");
            w.Pair(100, "AcDbMText");
            w.Point(10, Position);
            w.Pair(40, Height);
            w.Pair(41, RectangleWidth);
            w.Pair(71, (int)AttachmentPoint);
            w.Pair(72, 1);
            int start = 0;
            for (; text.Length - start > ChunkLength; start += ChunkLength)
                w.Pair(3, text.Substring(start, ChunkLength));
            w.Pair(1, text.Substring(start));
            w.Pair(7, w.StyleName(Style));
            WriteNormal(w);
            w.Pair(50, Rotation);
        }
    }
}
