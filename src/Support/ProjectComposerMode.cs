// Replaces the program's own ProjectComposerMode, which no file held: ProjectComposer.SelectionAndProperties.cs
// compares the composer's Mode, an OperationMode, with ProjectComposerMode.Default.
using Utils;

namespace Repetrel
{
    public static class ProjectComposerMode
    {
        /// <summary>
        /// The mode the composer starts in, the first of OperationMode.
        /// </summary>
        public const OperationMode Default = OperationMode.FullGui;
    }
}
