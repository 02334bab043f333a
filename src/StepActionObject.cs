using System;
using System.IO;

namespace Repetrel
{
    /// <summary>
    /// A STEP model. It is shown and sliced as the STL mesh an outside CAD converter makes of
    /// it, which lies beside the STEP file under the same name with the extension ".STL"; the
    /// object itself keeps the STEP file as its own.
    /// </summary>
    [Serializable]
    public class StepActionObject : STLActionObject
    {
        /// <summary>
        /// The outside converter: writes the STEP file (first argument) as the STL file (second)
        /// and tells whether it did. The host sets it; without it only a mesh that is already
        /// there is loaded.
        /// </summary>
        public static Func<string, string, bool> ConvertToStl;

        public StepActionObject()
        {
            actionType = ActionType.STEPFIle;
        }

        /// <summary>
        /// The STL file of the STEP file, converted first when it is missing or older than the
        /// STEP file.
        /// </summary>
        protected override string MeshFileName(string filename)
        {
            string stl = Path.ChangeExtension(filename, ".STL");
            if (ConvertToStl != null && (!File.Exists(stl) || File.GetLastWriteTime(stl) < File.GetLastWriteTime(filename)))
                ConvertToStl(filename, stl);
            return stl;
        }
    }
}
