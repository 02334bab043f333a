// Replaces the program's own EcosystemConfiguration, which no file held: where the outside programs
// the composer starts are found (ProjectComposer.OpenImagesAndBoards.cs asks it for FreeCAD).
namespace Repetrel
{
    public class EcosystemConfiguration
    {
        public static EcosystemConfiguration ecosystemConf = new EcosystemConfiguration();

        /// <summary>
        /// The FreeCAD command that runs a Python script given as its argument, from the setting
        /// FreeCADPath (Properties.Settings, saved under the user's home).
        /// </summary>
        public string GetFreeCADPath()
        {
            return Properties.Settings.Default.FreeCADPath;
        }
    }
}
