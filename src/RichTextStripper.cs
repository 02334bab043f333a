using System.Text;

namespace Repetrel
{
    /// <summary>
    /// Turns the text of a DXF MText entity into plain text: paragraph breaks become new lines,
    /// the non-breaking space a space, stacked fractions "a/b", the %%c, %%d and %%p codes their
    /// symbols, and the formatting codes (fonts, heights, colours, underline, ...) and braces go.
    /// </summary>
    public static class RichTextStripper
    {
        public static string StripRichTextFormat(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? "";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '{' || c == '}') continue;
                if (c == '%' && i + 2 < text.Length && text[i + 1] == '%')
                {
                    char code = char.ToLower(text[i + 2]);
                    if (code == 'c') { sb.Append('\u00D8'); i += 2; continue; }
                    if (code == 'd') { sb.Append('\u00B0'); i += 2; continue; }
                    if (code == 'p') { sb.Append('\u00B1'); i += 2; continue; }
                    if (code == '%') { sb.Append('%'); i += 2; continue; }
                }
                if (c != '\\' || i + 1 >= text.Length) { sb.Append(c); continue; }
                char f = text[++i];
                switch (f)
                {
                    case 'P': sb.Append('\n'); break;
                    case '~': sb.Append(' '); break;
                    case '\\': case '{': case '}': sb.Append(f); break;
                    case 'L': case 'l': case 'O': case 'o': case 'K': case 'k': break;
                    case 'S':
                        int end = text.IndexOf(';', i);
                        if (end < 0) end = text.Length;
                        sb.Append(text.Substring(i + 1, end - i - 1).Replace('^', '/').Replace('#', '/'));
                        i = end;
                        break;
                    default:
                        // \f, \F, \H, \C, \c, \T, \Q, \W, \A and the like run up to their ';'.
                        int stop = text.IndexOf(';', i);
                        i = stop < 0 ? text.Length : stop;
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
