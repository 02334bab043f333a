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

    /// <summary>
    /// Which saved recipe an object takes; the machine recipe is the pre-recipe (see
    /// GCodeTemplateType).
    /// </summary>
    public enum RecipeTypes
    {
        MachineRecipe = 7
    }
}
