// Replaces the program's own Custom, which no file held: the program's registry key.
using Microsoft.Win32;

namespace Repetrel
{
    public static class Custom
    {
        private static RegistryKey baseKey;

        /// <summary>
        /// HKEY_CURRENT_USER\Software\ProjectComposer, open for writing and created when missing
        /// (Mono keeps it under ~/.mono/registry). Its printer subkey is created with it, because
        /// ProjectComposer opens that subkey with OpenSubKey, which gives null for a missing key.
        /// </summary>
        public static RegistryKey BaseKey
        {
            get
            {
                if (baseKey == null)
                {
                    baseKey = Registry.CurrentUser.CreateSubKey(@"Software\ProjectComposer");
                    baseKey.CreateSubKey("printer").Close();
                }
                return baseKey;
            }
        }
    }
}
