// The program's own ProgramSettings, which no file held; written from its callers
// (CNCActionObject.LoadFile, ProjectComposer.SelectionAndProperties.cs LoadDataFromFile).
using System.IO;

namespace Repetrel
{
    public static class ProgramSettings
    {
        /// <summary>
        /// The whole text of a G-code file, with its lines ended by '\n' alone.
        /// </summary>
        public static string loadGCodeArray(string fileName)
        {
            return File.ReadAllText(fileName).Replace("\r\n", "\n").Replace('\r', '\n');
        }
    }
}
