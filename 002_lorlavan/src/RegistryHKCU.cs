using Microsoft.Win32;

namespace lorlavan
{
    /// <summary>
    /// HKEY_CURRENT_USER values by full path: the part after the last backslash is the value name,
    /// e.g. @"Software\PELNOTEC\lorlavan\Config\LogDir".
    /// </summary>
    public static class RegistryHKCU
    {
        public static object GetValue(string path, object defaultValue)
        {
            int i = path.LastIndexOf('\\');
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path.Substring(0, i)))
            {
                return key == null ? defaultValue : key.GetValue(path.Substring(i + 1), defaultValue);
            }
        }

        public static void SetValue(string path, object value)
        {
            int i = path.LastIndexOf('\\');
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path.Substring(0, i)))
            {
                key.SetValue(path.Substring(i + 1), value);
            }
        }
    }
}
