/*
 * A line-and-offset position in text, ordered by line first and then by offset.
 */
namespace Repetrel.GcodeClasses
{
    public class Position
    {
        public int Line
        {
            get;
            set;
        }

        public int Offset
        {
            get;
            set;
        }

        public Position()
        { 
        
        }

        public Position(int line, int offset)
        {
            this.Line = line;
            this.Offset = offset;
        }

        /// <summary>
        /// Returns -1, 0 or 1: (2,5) against (2,9) gives -1 because the lines tie and 5 &lt; 9,
        /// while (3,0) against (2,9) gives 1 because the line decides first.
        /// </summary>
        public static int Compare(Position pos1,Position pos2)
        {
            if (pos1.Line == pos2.Line)
            {
                //在同行且指针位置相同
                if (pos1.Offset == pos2.Offset) 
                    return 0; 
                else
                    return pos1.Offset > pos2.Offset ? 1:-1;
            }
            else if(pos1.Line > pos2.Line)
            {
                return 1;
            }
            return -1;
        }

        public override string ToString()
        {
            // Formats as "line:offset", for example "3:7".
            return this.Line.ToString() + ":" + this.Offset.ToString();
        }

    }
}
