// Part of the replacement for the netDxf library: number and string conversions of the DXF
// group-code format, shared by the reader and the writer.
using System.Globalization;
using System.Text;

namespace netDxf
{
    internal static class DxfCodes
    {
        internal static double ToDouble(string value)
        {
            return double.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal static int ToInt(string value)
        {
            // Some writers put a decimal point in integer groups.
            return (int)ToDouble(value);
        }

        internal static string FromDouble(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        // Control characters are written in caret form (^J is a line feed, "^ " a caret), and
        // characters beyond ASCII as \U+XXXX, so the file stays plain ASCII.
        internal static string Encode(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c < 32) sb.Append('^').Append((char)(c + 64));
                else if (c == '^') sb.Append("^ ");
                else if (c > 126) sb.Append("\\U+").Append(((int)c).ToString("X4"));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        internal static string Decode(string text)
        {
            if (text.IndexOf('^') < 0 && text.IndexOf("\\U+") < 0) return text;
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '^' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    sb.Append(n == ' ' ? '^' : (char)(n - 64));
                }
                else if (c == '\\' && i + 6 < text.Length && string.CompareOrdinal(text, i, "\\U+", 0, 3) == 0
                         && int.TryParse(text.Substring(i + 3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                {
                    sb.Append((char)code);
                    i += 6;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
