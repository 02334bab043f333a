// Replaces the program's own SLASliceParam (slicer library HyrelSilcer), which no file held: the
// resin-printer settings the composer slices STL files into SVG and PNG layers with.
namespace HyrelSilcer
{
    public class SLASliceParam
    {
        /// <summary>mm</summary>
        public float layer_Hegiht { get; set; } = 0.05f;
        /// <summary>The light area of the printer's display, mm.</summary>
        public float display_width { get; set; } = 120.96f;
        public float display_height { get; set; } = 68.04f;
        /// <summary>The display's pixels; one PNG layer image has this size.</summary>
        public int display_pixels_x { get; set; } = 2560;
        public int display_pixels_y { get; set; } = 1440;
    }
}
