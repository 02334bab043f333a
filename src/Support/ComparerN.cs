// Replaces the program's own ComparerN, which no file held: the order in which SvgFolderActionObject
// stacks a folder's SVG files into layers.
using System;
using System.Collections.Generic;

namespace Repetrel
{
    /// <summary>
    /// Natural order: runs of digits compare by their value, so "layer2" comes before "layer10";
    /// other text compares ordinally, ignoring case.
    /// </summary>
    public class ComparerN : IComparer<string>
    {
        public int Compare(string a, string b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string da = a.Substring(si, i - si).TrimStart('0'), db = b.Substring(sj, j - sj).TrimStart('0');
                    if (da.Length != db.Length) return da.Length - db.Length;
                    int c = string.CompareOrdinal(da, db);
                    if (c != 0) return c;
                }
                else
                {
                    int c = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                    if (c != 0) return c;
                    i++;
                    j++;
                }
            }
            return (a.Length - i) - (b.Length - j);
        }
    }
}
