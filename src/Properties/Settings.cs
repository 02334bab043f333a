// Replaces the program's user settings (Properties.Settings), which no file held: the values the
// composer and the slicer panel read through Settings.Default and keep with Save().
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Repetrel.Properties
{
    /// <summary>
    /// The user's settings, kept in ProjectComposer/user.settings under the user's home folder as
    /// one &lt;setting name="..."&gt; element per value. A new instance reads that file; a value
    /// the file lacks has its default.
    /// </summary>
    public sealed class Settings
    {
        private static Settings defaultInstance;
        private static readonly string FileName = Path.Combine(Utils.Constants.InstallationPath, "user.settings");
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static Settings Default
        {
            get { return defaultInstance ?? (defaultInstance = new Settings()); }
        }

        public Settings()
        {
            if (!File.Exists(FileName)) return;
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(FileName);
            foreach (XmlElement setting in doc.GetElementsByTagName("setting"))
                values[setting.GetAttribute("name")] = setting.InnerText;
        }

        /// <summary>
        /// The recipe file chosen last.
        /// </summary>
        public string CurrentRecipeName
        {
            get { return Get("CurrentRecipeName", ""); }
            set { values["CurrentRecipeName"] = value; }
        }

        /// <summary>
        /// Where the recipe dialogs open.
        /// </summary>
        public string DefaultRecipeDirectory
        {
            get { return Get("DefaultRecipeDirectory", Utils.Constants.RECIPES_PATH); }
            set { values["DefaultRecipeDirectory"] = value; }
        }

        /// <summary>
        /// The slicer panel's saved defaults, one per line: print, printer, five filaments, then
        /// the pre- and post-recipe paths. By default the bundled recipes (src/data/recipes), with
        /// no pre-recipe: eight fields.
        /// </summary>
        public string DefaultStlSlicerRecipes
        {
            get { return Get("DefaultStlSlicerRecipes", "Default\nDefault\nPLA\nPLA\nPLA\nPLA\nPLA\n"); }
            set { values["DefaultStlSlicerRecipes"] = value; }
        }

        /// <summary>
        /// The FreeCAD command that converts STEP files: a full path, or a name found on the PATH
        /// ("FreeCADCmd" for an installed FreeCAD). By default the stand-in beside the program.
        /// </summary>
        public string FreeCADPath
        {
            get { return Get("FreeCADPath", Path.Combine(Path.GetDirectoryName(typeof(Settings).Assembly.Location), "FreeCADCmd")); }
            set { values["FreeCADPath"] = value; }
        }

        /// <summary>
        /// The folder that stands for the removable drive: "save to USB" dialogs open there.
        /// </summary>
        public string UsbFolder
        {
            get { return Get("UsbFolder", Path.Combine(Utils.Constants.InstallationPath, "USB")); }
            set { values["UsbFolder"] = value; }
        }

        public void Save()
        {
            using (XmlWriter writer = XmlWriter.Create(FileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("settings");
                foreach (KeyValuePair<string, string> value in values)
                {
                    writer.WriteStartElement("setting");
                    writer.WriteAttributeString("name", value.Key);
                    writer.WriteString(value.Value ?? "");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private string Get(string name, string byDefault)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : byDefault;
        }
    }
}
