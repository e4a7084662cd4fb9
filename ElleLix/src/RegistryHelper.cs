namespace ElleLix
{
    using Microsoft.Win32;
    using System;

    /// <summary>
    /// Registry altering routines
    /// </summary>
    internal class RegistryHelper
    {
        /// <summary>
        /// Gets Registry key based on architecture
        /// </summary>
        /// <param name="keyPath">key path</param>
        /// <returns>Registry key based on OS version</returns>
        public static RegistryKey GetRegistryKey(string keyPath)
        {
            // The view matches the OS bitness, so a 32-bit process on a 64-bit OS still reads the
            // native 64-bit keys.
            using (RegistryKey localHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            {
                // The returned subkey belongs to the caller. Disposing the hive does not close it.
                // It is null when the path is missing.
                return localHive.OpenSubKey(keyPath);
            }
        }

        /// <summary>
        /// Gets 32bit registry key irrespective of architecture
        /// </summary>
        /// <param name="keyPath">key path</param>
        /// <returns>Registry value</returns>
        public static RegistryKey Get32BitRegistryKey(string keyPath)
        {
            using (RegistryKey localHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                return localHive.OpenSubKey(keyPath);
            }
        }

        /// <summary>
        /// Gets Registry value
        /// </summary>
        /// <param name="keyPath">key path</param>
        /// <param name="keyName">key name</param>
        /// <returns>Registry value</returns>
        public static object GetRegistryValue(string keyPath, string keyName)
        {
            // This throws NullReferenceException when the key path does not exist. A missing value
            // name returns null instead.
            return GetRegistryKey(keyPath).GetValue(keyName);
        }

        /// <summary>
        /// Gets registry value irrespective of the OS architecture
        /// </summary>
        /// <param name="keyPath">key path</param>
        /// <param name="keyName">key name</param>
        /// <returns>Registry value</returns>
        public static object Get32BitRegistryValue(string keyPath, string keyName)
        {
            // The 32-bit view is forced, so 64-bit systems read from the WOW6432Node side.
            return Get32BitRegistryKey(keyPath).GetValue(keyName);
        }
    }
}
