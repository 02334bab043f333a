namespace Repetrel
{
    /// <summary>
    /// The command codes GCodeShort.compressedCommand takes for a line (see
    /// GCodeShort.ProcessLastArgument): G0 is 50, G1 is 1, G2 2, G3 3, G90 6, G91 7. The spindle
    /// and laser switches are codes the parser does not give to any line.
    /// </summary>
    public enum GCodes
    {
        LINEARRAPIDMOVE = 50,
        LINEARMOVE = 1,
        G01_LINE = 1,
        CLOCKWISEARCMOVE = 2,
        COUNTERCLOCKWISEARCMOVE = 3,
        SET_ABSOLUTE_POSITIONING = 6,
        SET_RELATIVE_POSITIONING = 7,
        ENABLE_DRILL = 103,
        DISABLE_DRILL = 105,
        ENABLE_LASER = 106,
        DISABLE_LASER = 107
    }
}
