namespace Repetrel
{
    /// <summary>
    /// A Cartesian bed is BedWidth by BedDepth; a polar bed is round, BedDiameter across, with the
    /// arm pivot at (PolarArmOffsetX, PolarArmOffsetY) from its centre. Sizes are in mm.
    /// </summary>
    public class PrintSettingsInformation
    {
        public PrintMode Mode = PrintMode.Cartesian;
        public float BedWidth = 300;
        public float BedDepth = 300;
        public float BedHeight = 300;
        public float BedDiameter = 300;
        public float PolarArmOffsetX;
        public float PolarArmOffsetY;
    }

    public enum PrintMode
    {
        Cartesian,
        Polar
    }
}
