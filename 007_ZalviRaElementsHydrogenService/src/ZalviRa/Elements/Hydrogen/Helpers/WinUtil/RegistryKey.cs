using System;

namespace ZalviRa.Elements.Hydrogen.Helpers.WinUtil
{
    /// <summary>
    /// A registry key opened in one view of a hive, over Microsoft.Win32.RegistryKey. The local
    /// RegistryHive and RegistryView enums have other values than Microsoft.Win32's, so they are
    /// mapped by name.
    /// </summary>
    public class RegistryKey : IDisposable
    {
        private Microsoft.Win32.RegistryKey m_key;

        private RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            m_key = key;
        }

        public static RegistryKey OpenBaseKey(RegistryHive hive, RegistryView view)
        {
            Microsoft.Win32.RegistryHive win32Hive = hive == RegistryHive.LocalMachine ? Microsoft.Win32.RegistryHive.LocalMachine : Microsoft.Win32.RegistryHive.CurrentUser;
            Microsoft.Win32.RegistryView win32View = view == RegistryView.Registry64 ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32;
            return new RegistryKey(Microsoft.Win32.RegistryKey.OpenBaseKey(win32Hive, win32View));
        }

        /// <summary>
        /// Opens the subkey read-only; null when it does not exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name)
        {
            Microsoft.Win32.RegistryKey subKey = m_key.OpenSubKey(name);
            return subKey == null ? null : new RegistryKey(subKey);
        }

        public string[] GetSubKeyNames()
        {
            return m_key.GetSubKeyNames();
        }

        public object GetValue(string name)
        {
            return m_key.GetValue(name);
        }

        public void Dispose()
        {
            m_key.Dispose();
        }
    }
}
