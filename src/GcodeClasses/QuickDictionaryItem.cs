/*
 * A dictionary word with its description, stored as one text line.
 */
using System;

namespace Repetrel.GcodeClasses
{
    public class QuickDictionaryItem
    {
        public string Word
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        

        public override string ToString()
        {

            // The double underscore makes Split('_') in parse yield Word, an empty middle part and
            // Description.
            string itm = Word + "__" + Description;
            return itm;
        }
        public static QuickDictionaryItem parse(string sz)
        {
            QuickDictionaryItem itm = new QuickDictionaryItem();
            string[] items = sz.Split('_');
            // An underscore inside the word or description gives more than three parts, so such
            // lines are rejected.
            if (items.Length != 3)
                return null;

            itm.Word = items[0];
            itm.Description = items[2];

            return itm;
        }
    }
}
