/*
 * Static string-splitting helpers plus loading and saving of the quick dictionary, one
 * QuickDictionaryItem per line in Data/quickdic.dat relative to the working directory. LoadItems
 * reads lines with QuickDictionaryItem.parse and SaveItems writes each item's ToString, so the two
 * formats round-trip.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Repetrel.GcodeClasses
{
    internal class Global
    {
        /// <summary>
        /// Splits at index pos: for "G01X5" and pos 3 the result is "G01" and "X5"; a pos outside
        /// 0..Length makes Substring throw.
        /// </summary>
        public static string[] StringDivide(string sz, int pos)
        {
            string[] szs = new string[2];
            szs[0] = sz.Substring(0, pos);
            szs[1] = sz.Substring(pos, sz.Length - pos);
            return szs;
        }


        public static string[] parse_dicline(string sz)
        {

            string[] items = sz.Split('_');
            
            return items;
        }

        public static List<QuickDictionaryItem> LoadItems()
        {
            string fname = "Data/quickdic.dat";
            List<QuickDictionaryItem> lst = new List<QuickDictionaryItem>();
            // A missing file yields an empty list rather than an error.
            if (!File.Exists(fname))
                return lst;
            using (var fs = File.Open(fname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var bs = new BufferedStream(fs))
            using (var sr = new StreamReader(bs))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    QuickDictionaryItem itm = QuickDictionaryItem.parse(line);
                    // Lines that do not parse are skipped silently.
                    if (itm != null)
                    {
                        lst.Add(itm);
                    }
                }
            }
            return lst;
        }

        public static bool SaveItems(List<QuickDictionaryItem> lst)
        {
            string fname = "Data/quickdic.dat";
            // FileMode.Create replaces any existing file; errors propagate as exceptions, so the
            // method only ever returns true.
            using (var fs = File.Open(fname, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            using (var bs = new BufferedStream(fs))
            using (var sw = new StreamWriter(bs))
            {
                foreach (QuickDictionaryItem itm in lst)
                {
                    sw.WriteLine(itm.ToString());
                }
            }
            return true;
        }
    }
}
