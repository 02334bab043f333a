// Replaces the program's own Utils.OperationMode, which no file held.
namespace Utils
{
    /// <summary>
    /// What the composer is used for. FullGui comes first, so it is the default mode: the mode in
    /// which the whole tree is searched for layer counts and heights instead of the project object.
    /// </summary>
    public enum OperationMode
    {
        FullGui = 0,
        Composing,
        Editing,
        Production,
        Simulation,
        Printing,
        ComposerMode,
        ProjectMode,
        STLAlterMode,
        LuBAMode
    }
}
