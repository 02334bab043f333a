// Replaces Text and TextAlignment of the netDxf library (namespace netDxf.Entities): the DXF TEXT
// entity, one line of text. Position is the insertion point of the left baseline alignment and
// the alignment point (group 11) of the others.
using netDxf.Tables;

namespace netDxf.Entities
{
    public enum TextAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        BaselineLeft,
        BaselineCenter,
        BaselineRight,
        Aligned,
        Middle,
        Fit
    }

    public class Text : EntityObject
    {
        // Horizontal (group 72) and vertical (group 73) justification of each TextAlignment.
        private static readonly int[] horizontal = { 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2, 3, 4, 5 };
        private static readonly int[] vertical = { 3, 3, 3, 2, 2, 2, 1, 1, 1, 0, 0, 0, 0, 0, 0 };

        private Vector3 firstPoint, secondPoint;
        private bool hasSecondPoint;
        private int h, v;
        // Aligned and Fit texts run from Position to this point.
        private Vector3? alignmentEnd;

        public Text() : base("TEXT")
        {
        }

        public string Value { get; set; } = "";
        /// <summary>
        /// Style can be set only inside this assembly in this stub, whereas netDxf's Text gives
        /// Style a public setter.
        /// </summary>
        public TextStyle Style { get; internal set; } = new TextStyle("Standard");
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public Vector3 Position { get; set; }
        public TextAlignment Alignment { get; set; } = TextAlignment.BaselineLeft;

        internal string StyleName = "Standard";

        internal override void Read(int code, string value)
        {
            switch (code)
            {
                case 1:
                    Value = DxfCodes.Decode(value);
                    break;
                case 7:
                    StyleName = DxfCodes.Decode(value.Trim());
                    break;
                case 10: case 20: case 30:
                    firstPoint = firstPoint.With(Axis(code), DxfCodes.ToDouble(value));
                    break;
                case 11: case 21: case 31:
                    secondPoint = secondPoint.With(Axis(code), DxfCodes.ToDouble(value));
                    hasSecondPoint = true;
                    break;
                case 40:
                    Height = DxfCodes.ToDouble(value);
                    break;
                case 50:
                    Rotation = DxfCodes.ToDouble(value);
                    break;
                case 72:
                    h = DxfCodes.ToInt(value);
                    break;
                case 73:
                    v = DxfCodes.ToInt(value);
                    break;
                default:
                    base.Read(code, value);
                    break;
            }
        }

        internal override void EndRead()
        {
            Alignment = TextAlignment.BaselineLeft;
            for (int i = 0; i < horizontal.Length; i++)
            {
                if (horizontal[i] == h && (h >= 3 || vertical[i] == v))
                {
                    Alignment = (TextAlignment)i;
                    break;
                }
            }
            bool usesFirstPoint = Alignment == TextAlignment.BaselineLeft || Alignment == TextAlignment.Aligned
                || Alignment == TextAlignment.Fit;
            Position = usesFirstPoint || !hasSecondPoint ? firstPoint : secondPoint;
            if ((Alignment == TextAlignment.Aligned || Alignment == TextAlignment.Fit) && hasSecondPoint)
                alignmentEnd = secondPoint;
        }

        internal override void WriteData(DxfWriter w)
        {
            int i = (int)Alignment;
            w.Pair(100, "AcDbText");
            w.Point(10, Position);
            w.Pair(40, Height);
            w.Pair(1, DxfCodes.Encode(Value ?? ""));
            if (Rotation != 0) w.Pair(50, Rotation);
            w.Pair(7, w.StyleName(Style));
            if (horizontal[i] != 0) w.Pair(72, horizontal[i]);
            if (Alignment != TextAlignment.BaselineLeft)
            {
                bool twoPoints = Alignment == TextAlignment.Aligned || Alignment == TextAlignment.Fit;
                w.Point(11, twoPoints ? alignmentEnd ?? Position : Position);
            }
            WriteNormal(w);
            w.Pair(100, "AcDbText");
            if (vertical[i] != 0) w.Pair(73, vertical[i]);
        }
    }
}
