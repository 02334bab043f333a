// Replaces the program's own ProgramSettings, which no file held: loadGCodeArray, which reads a
// G-code file for CNCActionObject.cs and ProjectComposer.14.cs.
using System.IO;

namespace Repetrel
{
    public static class ProgramSettings
    {
        /// <summary>
        /// The file's text with every line ending made "\n", since the callers split on '\n'; empty
        /// when the file does not exist.
        /// </summary>
        public static string loadGCodeArray(string fileName)
        {
            if (!File.Exists(fileName)) return "";
            return File.ReadAllText(fileName).Replace("\r\n", "\n").Replace('\r', '\n');
        }
    }
}
