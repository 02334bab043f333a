// Replaces the program's own GCodeTemplateType, which no file held: which saved recipe the
// composer takes as a G-code template (ProjectComposer.10.cs).
namespace Repetrel
{
    /// <summary>
    /// The value is the entry's index in Settings.DefaultStlSlicerRecipes, the newline-separated
    /// list that the slicer panel saves: print, printer, five filaments, then the pre-recipe
    /// (the header) and the post-recipe.
    /// </summary>
    public enum GCodeTemplateType
    {
        Header = 7
    }
}
