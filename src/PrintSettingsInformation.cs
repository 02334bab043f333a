// Replaces the program's own PrintSettingsInformation and PrintMode, which no file held: the bed
// of the printer. Utils.Convertion takes it, so it came with that class.
namespace Repetrel
{
    /// <summary>
    /// A Cartesian bed is BedWidth by BedDepth; a polar bed is round, BedDiameter across, with the
    /// arm pivot at (PolarArmOffsetX, PolarArmOffsetY) from its centre. Sizes are in mm.
    /// </summary>
    public class PrintSettingsInformation
    {
        public PrintMode Mode = PrintMode.Cartesian;
        public float BedWidth;
        public float BedDepth;
        public float BedHeight;
        public float BedDiameter;
        public float PolarArmOffsetX;
        public float PolarArmOffsetY;
    }

    public enum PrintMode
    {
        Cartesian,
        Polar
    }
}
