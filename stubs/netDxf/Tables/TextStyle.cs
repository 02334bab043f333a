// Replaces TextStyle and FontStyle of the netDxf library (namespace netDxf.Tables): an entry of
// the STYLE table, the font that Text and MText entities name with group 7.
namespace netDxf.Tables
{
    public enum FontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public class TextStyle
    {
        // Bits of the font flags in the style's ACAD extended data (group 1071).
        internal const int ItalicFlag = 0x1000000;
        internal const int BoldFlag = 0x2000000;

        private string fontFamilyName = "Arial";

        internal TextStyle(string name)
        {
            Name = name;
        }

        internal string Name;
        // Font file of group 3 as read; null when the file name follows the family name.
        internal string FontFile;

        public string FontFamilyName
        {
            get { return fontFamilyName; }
            set
            {
                fontFamilyName = value;
                FontFile = null;
            }
        }

        public FontStyle FontStyle { get; set; }

        internal string FontFileToWrite
        {
            get { return FontFile ?? fontFamilyName + ".ttf"; }
        }

        internal bool SameFont(TextStyle other)
        {
            return FontFileToWrite == other.FontFileToWrite && fontFamilyName == other.fontFamilyName
                && FontStyle == other.FontStyle;
        }
    }
}
