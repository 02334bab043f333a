/*
 * Turns one line of printer G-code into a GCodeShort: the number after each argument letter lands
 * in its own float field, Constants.UNDEFINED_VALUE marks letters the line lacks, and the raw
 * ASCII bytes stay in text. The string parse walks the line character by character and flushes
 * each finished letter-value pair through ProcessLastArgument. That method maps G and M numbers to
 * a compressedCommand code and turns tool numbers into a head slot through convertToHeadIndex. A
 * trailing comment is classified by parseCommentIntotype only when a G or M word came before it.
 * GetString rewrites X, Y and Z in the stored text with an offset and scale, while ToString
 * rebuilds G1, G2 and G3 lines from the parsed fields.
 */
using System;
using System.Text;
using Utils;
using System.Globalization;
using System.Text.RegularExpressions;
using OpenTK;
using Repetrel;
namespace Repetrel
{
    public class GCodeShort : IDisposable
    {

        /// <summary>
        /// Each single-letter field holds the number that followed that letter on the line, or
        /// Constants.UNDEFINED_VALUE when the letter was absent; the matching has* property tests
        /// for that sentinel.
        /// </summary>
        public float a;
        public float b;
        public float c;
        public float d;
        public float x;
        public float y;
        public float z;
        public float e;
        /// <summary>
        /// Both constructors reset t to the sentinel, but neither parse method ever assigns it; a
        /// tool number goes to tool and HeadIndex instead.
        /// </summary>
        public float t; // toolnumber/ headnumber
        public float f; // feed rate
        public float i;
        public float j;
        public float k;
        public float l;
        public float h;
        public float s;
        public float p;
        public float r;
        public float v;
        public float w;

        public float executeTime;
        int flags = 0;
        public bool IsCommentLine = false;
        /// <summary>
        /// Set true by any G word, including ones such as G28 or G92 that map to non-motion codes;
        /// parse only ever sets it to true.
        /// </summary>
        public bool IsMoveLine = false;
        public bool IsRelativity = false;

        /// <summary>
        /// Set together with layer when a ";announce new layer" comment line carrying a number is
        /// parsed.
        /// </summary>
        public bool NewLayer = false;

        public bool hasHeadNumber = false;

        public short layer = 0;
        public int LineNumber = 0;
        public GcodeShortType Type = GcodeShortType.None;

        /// <summary>
        /// Raw ASCII bytes of the line; Text, GetString, ToString and parse(PARSE_MODE) all read
        /// from here, so it must be non-null before any of them is used.
        /// </summary>
        public byte[] text;
        /// <summary>
        /// Code chosen by ProcessLastArgument from the G or M number; a G or M number with no
        /// mapping leaves it at its previous value, which is 0 for a new instance.
        /// </summary>
        public int compressedCommand = 0;
        /// <summary>
        /// Head slot from convertToHeadIndex for a line that starts with T, or the sentinel cast to
        /// char; parse(string) resets it on every call.
        /// </summary>
        public char HeadIndex = (char)Constants.UNDEFINED_VALUE;
        /// <summary>
        /// Raw number after T, before it is converted to a head slot.
        /// </summary>
        public int tool = 0;
        /// <summary>
        /// Comment text from its ';' to the end of the line, kept only when the line also carried a
        /// G or M word; ToString appends it as is.
        /// </summary>
        public string comment = "";

        /// <summary>
        /// The setter stores the ASCII bytes before re-parsing, so the T check in
        /// ProcessLastArgument reads the new bytes; non-ASCII characters become '?' in the stored
        /// bytes but are parsed from the original string.
        /// </summary>
        public string Text
        {
            get 
            { 
                return Encoding.ASCII.GetString(text);
            }
            set
            {
                text = Encoding.ASCII.GetBytes(value);
                parse(value);
            }
        }
        /// <summary>
        /// Leaves every letter field at 0 rather than the sentinel, so each has* property reports
        /// true until Text is set or parse is called.
        /// </summary>
        public GCodeShort()
        {
        }

       
        /// <summary>
        /// Sets every letter field to the sentinel, including t, which parse(string) does not
        /// reset, and then parses the bytes as G-code.
        /// </summary>
        public GCodeShort(byte[] bytes)

        {
            a = b = c = d = x = y = z = e = f = i = j = k = l = h = s = p = t = r = v = w = Constants.UNDEFINED_VALUE;
            text = bytes;
            parse();
        }

        public GCodeShort(string cmd)
        {
            // Strips NUL characters so they reach neither the stored bytes nor the parser; the
            // parser would skip them, but they would otherwise stay in text.
            cmd = Regex.Replace(cmd, "\0", "");
            text = Encoding.ASCII.GetBytes(cmd);
            a = b = c = d = x = y = z = e = f = i = j = k = l = h = s = p = t = r = v = w = Constants.UNDEFINED_VALUE;
            parse(cmd);
        }

        public void Dispose()
        {

        }

        public char HEADINDEX
        {
            get { return this.HeadIndex; }
            set { this.HeadIndex = value; }
        }
        public bool hasA
        {
            get { return (a != Constants.UNDEFINED_VALUE); }
        }
        public bool hasB
        {
            get { return (b != Constants.UNDEFINED_VALUE); }
        }

        public bool hasC
        {
            get { return (c != Constants.UNDEFINED_VALUE); }
        }

        public bool hasD
        {
            get { return (d != Constants.UNDEFINED_VALUE); }
        }


        public bool hasX
        {
            get { return (x != Constants.UNDEFINED_VALUE); }
        }

        public bool hasY
        {
            get { return (y != Constants.UNDEFINED_VALUE); }
        }
        public bool hasZ
        {
            get { return (z != Constants.UNDEFINED_VALUE); }
        }

        public bool hasE
        {
            get { return (e != Constants.UNDEFINED_VALUE); }
        }

        public bool hasF
        {
            get { return (f != Constants.UNDEFINED_VALUE); }
        }
        public bool hasH
        {
            get { return (h != Constants.UNDEFINED_VALUE); }
        }
        public bool hasI
        {
            get { return (i != Constants.UNDEFINED_VALUE); }
        }
        public bool hasJ
        {
            get { return (j != Constants.UNDEFINED_VALUE); }
        }
        public bool hasK
        {
            get { return (k != Constants.UNDEFINED_VALUE); }
        }
        public bool hasL
        {
            get { return (l != Constants.UNDEFINED_VALUE); }
        }

        public bool hasS
        {
            get { return (s != Constants.UNDEFINED_VALUE); }
        }

        public bool hasP
        {
            get { return (p != Constants.UNDEFINED_VALUE); }
        }
        public bool hasR
        {
            get { return (r != Constants.UNDEFINED_VALUE); }
        }

        public bool hasV
        {
            get { return (v != Constants.UNDEFINED_VALUE); }
        }

        public bool hasW
        {
            get { return (w != Constants.UNDEFINED_VALUE); }
        }
        public bool hasheadnumber
        {
            get { return (HeadIndex != Constants.UNDEFINED_VALUE); }
        }

        /// <summary>
        /// Stores the pending letter-value pair collected by parse and returns true only for a G or
        /// M word; parse ORs that result into Processed to decide whether a trailing comment is
        /// kept. CmdChar ' ' means no letter is pending, so digits seen without a letter, such as
        /// the 10 of N10, are dropped.
        /// </summary>
        public bool ProcessLastArgument(char CmdChar, string val)
{
    if (CmdChar == ' ') return false;
    double m;
    // The TryParse result is ignored, so an empty or malformed value leaves m at 0: a bare G is
    // treated as G0 and a bare X sets x to 0.
    double.TryParse(val, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out m);
    switch (CmdChar)
    {
        case 'G':
            // G numbers are compared as floats, so G2.1 reaches 210. Several numbers share a code
            // (28 and 161 give 4, 81 to 83 give 22). Example: in "G1 X10" the space flushes G with
            // "1", which gives code 1.
            float  num = (float)m;
            float num2 = num;
            if (num2 == 0f)
                this.compressedCommand = 50;
            else if (num2 == 1f)
                this.compressedCommand = 1;
            else if (num2 == 2f)
                this.compressedCommand = 2;
            else if (num2 == 2.1f)
                this.compressedCommand = 210;
            else if (num2 == 2.2f)
                this.compressedCommand = 220;
            else if (num2 == 2.3f)
                this.compressedCommand = 230;
            else if (num2 == 3f)
                this.compressedCommand = 3;
            else if (num2 == 3.1f)
                this.compressedCommand = 310;
            else if (num2 == 3.2f)
                this.compressedCommand = 320;
            else if (num2 == 3.3f)
                this.compressedCommand = 330;
            else if (num2 == 12f)
                this.compressedCommand = 12;
            else if (num2 == 13f)
                this.compressedCommand = 13;
            else if (num2 == 28f)
                this.compressedCommand = 4;
            else if (num2 == 161f)
                this.compressedCommand = 4;
            else if (num2 == 162f)
                this.compressedCommand = 5;
            else if (num2 == 53f)
                this.compressedCommand = 53;
            else if (num2 == 54f)
                this.compressedCommand = 54;
            else if (num2 == 55f)
                this.compressedCommand = 55;
            else if (num2 == 56f)
                this.compressedCommand = 56;
            else if (num2 == 57f)
                this.compressedCommand = 57;
            else if (num2 == 58f)
                this.compressedCommand = 58;
            else if (num2 == 59f)
                this.compressedCommand = 59;
            else if (num2 == 81f)
                this.compressedCommand = 22;
            else if (num2 == 82f)
                this.compressedCommand = 22;
            else if (num2 == 83f)
                this.compressedCommand = 22;
            else if (num2 == 84f)
                this.compressedCommand = 23;
            else if (num2 == 90f)
                this.compressedCommand = 6;
            else if (num2 == 91f)
                this.compressedCommand = 7;
            else if (num2 == 92f)
                this.compressedCommand = 8;
            // Any G word, mapped or not, marks the line as a move and counts toward Processed.
            this.IsMoveLine = true;
            return true;

        case 'M':
            // The M number is truncated to int, and only 30, 82, 83, 756 and 660 change
            // compressedCommand; the method still returns true, so a comment on any M line is
            // kept.
            int  num3 = (int)m;
            if (num3 == 30)
            {
                this.compressedCommand = 100;
            }
            if (num3 == 82)
            {
                this.compressedCommand = 9;
            }
            if (num3 == 83)
            {
                this.compressedCommand = 10;
            }
            if (num3 == 756)
            {
                this.compressedCommand = 11;
            }
            if (num3 == 660)
            {
                this.compressedCommand = 660;
            }
            return true;
        case 'S':
            s = (float)m;
            break;
        case 'T':
            // Honoured only when the line's first byte is 'T' (84), so a T argument inside another
            // command, such as M6 T1, is skipped.
            if (text[0] != 84) break;
            tool = (int)m;
            // A head number and its variable form reach the same slot; for example, T1 and T12
            // both give index 1.
            HeadIndex = (char)convertToHeadIndex(tool);
            hasHeadNumber = true;
            break;
        case 'X':
            x = (float)m;
            break;
        case 'Y':
            y = (float)m;
            break;
        case 'Z':
            z = (float)m;
            break;
        case 'A':
            a = (float)m;
            break;
        case 'B':
            b = (float)m;
            break;
        case 'C':
            c = (float)m;
            break;
        case 'D':
            d = (float)m;
            break;
        case 'I':
            i = (float)m;
            break;
        case 'J':
            j = (float)m;
            break;
        case 'K':
            k = (float)m;
            break;
        case 'L':
            l = (float)m;
            break;
        case 'E':
            e = (float)m;
            break;
        case 'F':
            f = (float)m;
            break;
        case 'H':
            h = (float)m;
            break;
        case 'P':
            p = (float)m;
            break;
        case 'R':
            r = (float)m;
            break;
        case 'V':
            v = (float)m;
            break;
        case 'W':
            w = (float)m;
            break;
    }
    // Every argument other than G and M returns false after being stored, so on its own it never
    // makes a trailing comment count.
    return false;
}
       
        /// <summary>
        /// Stores the full comment and then drops any "move to first ", so travel comments classify
        /// like the feature they lead to: "; move to first perimeter point" becomes "; perimeter
        /// point" and yields Perimeter. A comment with none of the known prefixes sets Type to
        /// None.
        /// </summary>
        private void parseCommentIntotype(string comment)
        {
            this.comment = comment;
            comment = comment.Replace("move to first ", "");
            // The bridge prefix is tested before "; infill" because "; infill" is also a prefix of
            // it; reversing the order would file bridges as plain infill.
            if (comment.StartsWith("; infill (bridge)"))
            {
                this.Type = GcodeShortType.BridgeInFill;
                return;

            }else if (comment.StartsWith("; infill"))
            {
                this.Type = GcodeShortType.Infill;
            }
            else if (comment.StartsWith("; perimeter"))
            {
                this.Type = GcodeShortType.Perimeter;
            }
            else if (comment.StartsWith("; brim"))
            {
                this.Type = GcodeShortType.Brim;
            }
            else if (comment.StartsWith("; skirt"))
            {
                this.Type = GcodeShortType.Skirt;
            }
            else if (comment.StartsWith("; fiber"))
            {
                this.Type = GcodeShortType.Fiber;
            }
            else if (comment.StartsWith("; support"))
            {
                this.Type = GcodeShortType.Support;
            }
            else
                this.Type = GcodeShortType.None;
        }

        /// <summary>
        /// For a laser head only commands 11 and 12 are known, giving 41 and 26. For other heads, 0
        /// to 4 give 11 to 15 and 5 to 9 give 21 to 25. Any other command returns 0, which
        /// convertToHeadIndex reads as slot 0.
        /// </summary>
        public static int ConvertToHeadVariable(int headCommand, HeadType headType)
        {
            int variable = 0;
            if (headType == HeadType.Laser)
            {
                switch (headCommand)
                {
                    case 11:
                        variable = 41;
                        break;
                    case 12:
                        variable = 26;
                        break;
                }
                return variable;
            }
            switch (headCommand)
            {
                case 0:
                    variable = 11;
                    break;
                case 1:
                    variable = 12;
                    break;
                case 2:
                    variable = 13;
                    break;
                case 3:
                    variable = 14;
                    break;
                case 4:
                    variable = 15;
                    break;
                case 5:
                    variable = 21;
                    break;
                case 6:
                    variable = 22;
                    break;
                case 7:
                    variable = 23;
                    break;
                case 8:
                    variable = 24;
                    break;
                case 9:
                    variable = 25;
                    break;
            }
            return variable;
        }

        /// <summary>
        /// Accepts either a bare head number or a variable number. Every variable that
        /// ConvertToHeadVariable produces maps back to its command: 7 gives 23 and 23 gives 7, and
        /// laser 11 gives 41, which gives 11. Bare numbers 5 to 9 are not read as themselves: 5
        /// gives 10, and 6 to 9 give 5 to 8. Unknown values return 0.
        /// </summary>
        public static int convertToHeadIndex(int headnumber)
        {
            int index = 0;
            switch (headnumber)
            {
                case 0:
                case 11:
                    index = 0;
                    break;
                case 1:
                case 12:
                    index = 1;
                    break;
                case 2:
                case 13:
                    index = 2;
                    break;
                case 3:
                case 14:
                    index = 3;
                    break;
                case 4:
                case 15:
                    index = 4;
                    break;
                case 5:
                case 16:
                    index = 10;
                    break;
                case 6:
                case 21:
                    index = 5;
                    break;
                case 7:
                case 22:
                    index = 6;
                    break;
                case 8:
                case 23:
                    index = 7;
                    break;
                case 9:
                case 24:
                    index = 8;
                    break;
                case 25:
                    index = 9;
                    break;
                case 26:
                    index = 12;
                    break;
                case 41:
                    index = 11;
                    break;
                case 91:
                    index = 13;
                    break;
                case 92:
                    index = 14;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Decodes the stored bytes and dispatches on the mode; a mode other than GCODE or
        /// POINTCLOUD leaves the fields untouched.
        /// </summary>
        public void parse(GcodeClasses.PARSE_MODE Mode = GcodeClasses.PARSE_MODE.GCODE)
        {
            if (Mode == GcodeClasses.PARSE_MODE.GCODE)
                parse(Encoding.ASCII.GetString(text));
            else if (Mode == GcodeClasses.PARSE_MODE.POINTCLOUD)
            {
                parsePointCloud(Encoding.ASCII.GetString(text));
            }
        }

        /// <summary>
        /// Reads a record separated by commas or spaces whose first token must be exactly &gt;TO;
        /// anything else returns right after the reset. Each later token is a letter plus a number:
        /// "&gt;TO X1.5,Y2 G3" gives x 1.5, y 2 and i 3, because a G value is stored in i.
        /// </summary>
        public void parsePointCloud(string line)
        {
            flags = 1048575;
            
            // Resets fewer fields than parse(string): l, r, v, w and t keep whatever values they
            // had.
            p = i = j = x = y = z = f = e = s = h = k = a = b = c = d = Constants.UNDEFINED_VALUE;
            string[] args = line.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0) return;
            if (args[0] != ">TO") return;
            foreach (string arg in args)
            {

                // A token shorter than two characters carries no value; the leading >TO token
                // reaches the default branch and is ignored.
                if (arg.Length < 2) continue;
                char code = arg[0];
                string val = arg.Substring(1);
                switch (code)
                {
                    case 'X':
                        // float.Parse uses the invariant culture and throws on malformed numbers,
                        // unlike the TryParse used for normal instruction lines.
                        x = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case 'Y':
                        y = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case 'Z':
                        z = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case 'E':
                        e = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case 'F':
                        f = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case 'G':
                        i = float.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Tokenises one G-code line in a single pass. An upper-case argument letter flushes the
        /// previous pair and starts a new one. Digits, sign and point append to the value, a space
        /// or comma flushes, and ';' flushes and then hands the rest to parseCommentIntotype.
        /// Letters need no separator, so G1X10Y5 parses like G1 X10 Y5.
        /// </summary>
        public void parse(string GcodeLine)
        {
            int length;
            char CmdChar = ' ';
            string sValue = "";

            // Becomes true once any G or M word has been flushed, and gates whether a trailing
            // comment is classified.
            bool Processed = false;


            flags = 1048575;
            // Every call starts from absent values, so fields from a previously parsed line do not
            // carry over; t is not in this list.
            p = i = j = x = y = z = e = f = s = h = k = a = b = c = d = l = r = v = w = Constants.UNDEFINED_VALUE;


            HeadIndex = (char)Constants.UNDEFINED_VALUE;
            // Null, empty and ';'-prefixed lines count as comments, and ToString returns the raw
            // text for them.
            if (GcodeLine == null || GcodeLine.Length == 0 || GcodeLine[0] == ';')
            {
                if (GcodeLine != null && GcodeLine.StartsWith(";announce new layer"))
                {
                    // Takes the first run of digits, so ";announce new layer 12" gives layer 12;
                    // Int16.Parse throws if that number exceeds 32767.
                    Regex r = new Regex("\\d+");
                    Match m = r.Match(GcodeLine);
                    if (m.Value != "")
                    {
                        NewLayer = true;
                        layer = Int16.Parse(m.Value);
                    }
                }
                IsCommentLine = true;
            }
            else
            {

                int pos = 0;
                IsCommentLine = false;
                CmdChar = ' ';
                sValue = "";

                Processed = false;
                length = GcodeLine.Length;
                // Characters not listed, such as N, lower-case letters or tabs, are skipped
                // without flushing, so a lower-case line like "g1 x10" yields no fields.
                foreach (char c in GcodeLine)
                {
                    switch (c)
                    {
                        case 'A':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'A';
                            sValue = "";
                            break;
                        case 'B':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'B';
                            sValue = "";
                            break;
                        case 'C':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'C';
                            sValue = "";
                            break;
                        case 'X':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'X';
                            sValue = "";
                            break;
                        case 'Y':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'Y';
                            sValue = "";
                            break;
                        case 'Z':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'Z';
                            sValue = "";
                            break;
                        case 'E':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'E';
                            sValue = "";
                            break;
                        case 'F':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'F';
                            sValue = "";
                            break;
                        case 'I':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'I';
                            sValue = "";
                            break;
                        case 'J':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'J';
                            sValue = "";
                            break;
                        case 'K':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'K';
                            sValue = "";
                            break;
                        case 'G':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'G';
                            sValue = "";
                            break;
                        case 'H':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'H';
                            sValue = "";
                            break;
                        case 'L':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'L';
                            sValue = "";
                            break;
                        case 'M':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'M';
                            sValue = "";
                            break;
                        case 'S':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'S';
                            sValue = "";
                            break;
                        case 'D':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'D';
                            sValue = "";
                            break;
                        case 'P':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'P';
                            sValue = "";
                            break;
                        case 'T':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'T';
                            sValue = "";
                            break;
                        case 'R':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'R';
                            sValue = "";
                            break;
                        case 'V':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'V';
                            sValue = "";
                            break;
                        case 'W':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = 'W';
                            sValue = "";
                            break;
                        // Characters allowed in a number accumulate until the next letter,
                        // separator or ';', and are only converted then.
                        case '-':
                        case '+':
                        case '.':
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            sValue = sValue + c.ToString();
                            break;
                        case ' ':
                        case ',':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = ' ';
                            sValue = "";
                            break;
                        // pos is the index of this ';', so the saved comment starts with it. A
                        // comment on a line with no G or M word, such as "X10 ; note", is dropped,
                        // and Type keeps its earlier value.
                        case ';':
                            Processed |= ProcessLastArgument(CmdChar, sValue);
                            CmdChar = ' ';
                            sValue = "";
                            if (!Processed) return;
                            sValue = GcodeLine.Substring(pos, length - pos);
                            parseCommentIntotype(sValue);
                            return;

                    }
                    // Every character that does not return, listed or not, reaches this increment,
                    // so pos always equals the index of the character being examined.
                    pos++;
                }
                // A line that ends in a separator has already flushed its last pair; otherwise the
                // final pair is stored here, and its return value is not needed because no comment
                // follows.
                if (sValue == "" && CmdChar == ' ') return;

                ProcessLastArgument(CmdChar, sValue);
            }
        }

        /// <summary>
        /// Finds the first occurrence of oldsz and widens it to the whole token up to the next
        /// space or the end of the string. String.Replace then swaps every occurrence of that
        /// token, not just the first. Widening covers values written with more digits than float
        /// formatting gives: with x = 10.5 and text "G1 X10.50 Y2", "X10.5" grows to "X10.50". If
        /// oldsz is absent, the string is returned unchanged.
        /// </summary>
        private string ReplaceFT(string sz, string oldsz, string newsz)
        {
            int firstInstance = sz.IndexOf(oldsz);
            if (firstInstance == -1)
                return sz;
            int iNewLine = sz.IndexOf(' ', firstInstance);
            if(iNewLine == -1)
                iNewLine = sz.Length;
            oldsz = sz.Substring(firstInstance, iNewLine - firstInstance);
            return sz.Replace(oldsz, newsz);
        }
        public string GetString(float xOffset, float yOffset, float zOffset, float scaleX = 1, float scaleY = 1, float scaleZ = 1)
        {
            if(scaleX == 1 && scaleY == 1 && scaleZ == 1 && xOffset == 0 && yOffset == 0 && zOffset == 0)
            {
               return Encoding.ASCII.GetString(text);
            }
            if (text.Length < 2)
                return Encoding.ASCII.GetString(text);
            if (text[0] != 'G')
                return Encoding.ASCII.GetString(text);
            else
            {
                string retVal = Encoding.ASCII.GetString(text);
                string m_Val;
                string n_Val;
                // Each axis is rewritten only when parsing found it and the field's invariant text
                // appears in the line; a value written as X.5 does not contain "X0.5" and stays as
                // it is.
                if(this.hasX)
                {
                    m_Val = "X" + x.ToString(CultureInfo.InvariantCulture);
                    n_Val = "X" + ((x + xOffset) * scaleX).ToString(CultureInfo.InvariantCulture);
                    retVal = ReplaceFT(retVal, m_Val, n_Val);
                }
                if(this.hasY)
                {
                    m_Val = "Y" + y.ToString(CultureInfo.InvariantCulture);
                    n_Val = "Y" + ((y + yOffset) * scaleY).ToString(CultureInfo.InvariantCulture);
                    retVal = ReplaceFT(retVal, m_Val, n_Val);
                }
                if (this.hasZ)
                {
                    m_Val = "Z" + z.ToString(CultureInfo.InvariantCulture);
                    n_Val = "Z" + ((z + zOffset) * scaleZ).ToString(CultureInfo.InvariantCulture);
                    retVal = ReplaceFT(retVal, m_Val, n_Val);
                }

                return retVal;
            }
        }
        /// <summary>
        /// Rebuilds a line for codes 1, 2 and 3 from the parsed fields, in the fixed order X Y Z A
        /// B C D I J H K P R S F E V W, with the saved comment appended without a separating space;
        /// L and the tool number are never written. For example, "G1 X10.50 F1200 ; perimeter"
        /// becomes "G1 X10.5 F1200; perimeter". Comment lines and every other code, including 50
        /// (G0), 53 to 59 and 11 (M756), return the stored text.
        /// </summary>
        public override string ToString()
        {
            string str = "";
            if (this.IsCommentLine)
                return this.Text;
            switch (this.compressedCommand)
            {
                case 50:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 11:
                    return this.Text;
                case 1:
                    str = "G1";
                    break;
                case 2:
                    str = "G2";
                    break;
                case 3:
                    str = "G3";
                    break;
                default:
                    return this.Text;

            }
           
            if (this.hasX) str = str + " X" + x.ToString(CultureInfo.InvariantCulture);
            if (this.hasY) str = str + " Y" + y.ToString(CultureInfo.InvariantCulture);
            if (this.hasZ) str = str + " Z" + z.ToString(CultureInfo.InvariantCulture);
            if (hasA) str = str + " A" + a.ToString(CultureInfo.InvariantCulture);
            if (hasB) str = str + " B" + b.ToString(CultureInfo.InvariantCulture);
            if (hasC) str = str + " C" + c.ToString(CultureInfo.InvariantCulture);
            if (hasD) str = str + " D" + d.ToString(CultureInfo.InvariantCulture);

            if (this.hasI) str = str + " I" + i.ToString(CultureInfo.InvariantCulture);
            if (this.hasJ) str = str + " J" + j.ToString(CultureInfo.InvariantCulture);
            if (hasH) str = str + " H" + h.ToString(CultureInfo.InvariantCulture);
            if (hasK) str = str + " K" + k.ToString(CultureInfo.InvariantCulture);


            if (this.hasP) str = str + " P" + p.ToString(CultureInfo.InvariantCulture);
            if (this.hasR) str = str + " R" + r.ToString(CultureInfo.InvariantCulture);
            if (this.hasS) str = str + " S" + s.ToString(CultureInfo.InvariantCulture);
            if (this.hasF) str = str + " F" + f.ToString(CultureInfo.InvariantCulture);
            if (this.hasE) str = str + " E" + e.ToString(CultureInfo.InvariantCulture);
            if (hasV) str = str + " V" + v.ToString(CultureInfo.InvariantCulture);
            if (hasW) str = str + " W" + w.ToString(CultureInfo.InvariantCulture);
            str += comment;
            return str;
        }
    }
}
