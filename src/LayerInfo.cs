namespace Repetrel
{
    /// <summary>
    /// One layer of a G-code file: its rows in the editor, its number, head, height and step.
    /// </summary>
    public class LayerInfo
    {
        public int Index;
        public int LayerID;
        public int StartLine;
        public int EndLine;
        public char HeadID;
        public float LayerHeight;
        public float LayerStep;
    }
}
