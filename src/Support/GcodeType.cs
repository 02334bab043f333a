// Replaces the program's own GcodeType, which no file held: ProjectComposer.ArrangeAndConvert.cs compares a G-code
// line's GcodeShortType with GcodeType.BlockStart.
namespace Repetrel
{
    /// <summary>
    /// Where GcodeShortType stops naming printed features: the types below BlockStart (perimeter
    /// to support) tag a feature, the ones from it on (travel, none) do not. The polar converter
    /// keeps a line's comment only for a feature.
    /// </summary>
    public static class GcodeType
    {
        public const GcodeShortType BlockStart = GcodeShortType.Travel;
    }
}
