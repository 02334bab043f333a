// Replaces the program's own Utils.Constants, which no file held: the program's folders and the
// value that marks a G-code letter missing from a line.
using System;
using System.IO;

namespace Utils
{
    /// <summary>
    /// The program's folders, all under ProjectComposer in the user's home folder. Every folder
    /// but SLICER_CONFIG_PATH is created when missing, the first time this class is used.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Marks a letter that did not appear on a G-code line. GCodeShort keeps it in its float
        /// fields and casts it to its char HeadIndex, so it has to fit a char: it is char.MaxValue.
        /// </summary>
        public const float UNDEFINED_VALUE = char.MaxValue;

        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        /// <summary>
        /// The program's own data folder; recipes live in its Recipes subfolder.
        /// </summary>
        public static readonly string InstallationPath = Folder("ProjectComposer");

        /// <summary>
        /// The recipes: generated pocket and spiral G-code, favourites and pre-recipes.
        /// </summary>
        public static readonly string RECIPES_PATH = Folder("ProjectComposer", "Recipes");

        /// <summary>
        /// Generated print files, such as the calibration patterns. Callers append "\name".
        /// </summary>
        public static readonly string PRINT_PATH_FIRST = Folder("ProjectComposer", "Print");

        /// <summary>
        /// The saved parameter sets (*.txt). Callers append "\name".
        /// </summary>
        public static readonly string PRINT_PATH_PARAMETERS = Folder("ProjectComposer", "Print", "Parameters");

        /// <summary>
        /// Where projects (.hyproj) are saved when they have no file yet.
        /// </summary>
        public static readonly string PRINT_PATH_PROJECTDEFAULTFOLDERPATH = Folder("ProjectComposer", "Projects");

        /// <summary>
        /// The G-code file of the last job made by "Create G-code for job".
        /// </summary>
        public static readonly string PRINT_PATH_HISTORY = Folder("ProjectComposer", "PrintHistory");

        /// <summary>
        /// The G-code file that the simulation and printing modes load into the project.
        /// </summary>
        public static readonly string PRINT_PATH_SIMUATIONFILE = Path.Combine(PRINT_PATH_FIRST, "Simulation.gcode");

        /// <summary>
        /// Results of STL mirror, boolean and split operations. It ends in a separator, because
        /// callers append a bare file name.
        /// </summary>
        public static readonly string STL_COMPOSITON_DIR = Folder("ProjectComposer", "STLComposition") + Path.DirectorySeparatorChar;

        /// <summary>
        /// The slicer recipes, in the subfolders printer, print and filament. It ends in a
        /// separator, because callers append the subfolder name. It is not created here: the
        /// slicer panel copies the bundled recipes into it only while it is missing.
        /// </summary>
        public static readonly string SLICER_CONFIG_PATH = Path.Combine(Home, "ProjectComposer", "SlicerConfig") + Path.DirectorySeparatorChar;

        private static string Folder(params string[] parts)
        {
            string folder = Path.Combine(Home, Path.Combine(parts));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
