// Replaces the program's own Utils.Utils, which no file held. Callers name it Utils.Utils: the
// class Utils in the namespace Utils.
using System.IO;

namespace Utils
{
    public static class Utils
    {
        /// <summary>
        /// Copies every file and subfolder of sourcePath into targetPath, creating targetPath and
        /// its subfolders as needed and overwriting files of the same name. A missing sourcePath
        /// creates nothing.
        /// </summary>
        public static void CopyFilesRecursively(string sourcePath, string targetPath)
        {
            if (Directory.Exists(sourcePath)) CopyFolder(new DirectoryInfo(sourcePath), targetPath);
        }

        private static void CopyFolder(DirectoryInfo source, string targetPath)
        {
            Directory.CreateDirectory(targetPath);
            foreach (FileInfo file in source.GetFiles())
                file.CopyTo(Path.Combine(targetPath, file.Name), true);
            foreach (DirectoryInfo folder in source.GetDirectories())
                CopyFolder(folder, Path.Combine(targetPath, folder.Name));
        }
    }
}
