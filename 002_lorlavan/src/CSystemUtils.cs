using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace lorlavan.src
{
    /// <summary>
    /// System information and small helpers of the start windows.
    /// </summary>
    public static class CSystemUtils
    {
        /// <summary>
        /// Major and minor version as one number, e.g. 61 for Windows 7 (6.1).
        /// </summary>
        public static int GetWindowsVersion()
        {
            Version version = Environment.OSVersion.Version;
            return version.Major * 10 + version.Minor;
        }

        public static long GetWindowsBit()
        {
            return Environment.Is64BitOperatingSystem ? 64 : 32;
        }

        /// <summary>
        /// Windows Experience Index (base score); 0 where the system has none.
        /// </summary>
        public static double GetWin7Experience()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT WinSPRLevel FROM Win32_WinSAT"))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        return Convert.ToDouble(item["WinSPRLevel"]);
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// The user's default web browser (its ProgId, e.g. "ChromeHTML"); where none is chosen,
        /// the Internet Explorer that the WebBrowser control hosts. The probe's control is released.
        /// </summary>
        public static string GetBrowserType(WebBrowser browser)
        {
            browser.Dispose();

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
            {
                object progId = key == null ? null : key.GetValue("ProgId");
                if (progId != null)
                {
                    return progId.ToString();
                }
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
            {
                return "IE " + (key == null ? "" : key.GetValue("svcVersion", key.GetValue("Version", "")));
            }
        }

        public static Brush ConvertHexaColor(string hexColor)
        {
            return (Brush)new BrushConverter().ConvertFrom(hexColor);
        }

        /// <summary>
        /// Loads a picture from the program's directory, else from the program's resources; null
        /// when it cannot be loaded.
        /// </summary>
        public static BitmapImage CheckBitmapLoadTip(string uri)
        {
            try
            {
                string file = Path.Combine(CFilesAndPaths.pProgramDirectory, uri);
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = File.Exists(file) ? new Uri(file) : new Uri("pack://application:,,,/" + uri);
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls the public static method of that name in the compare component. A component
        /// without it has nothing to check (true); a failing call gives false.
        /// </summary>
        public static bool InvokeCompareComponent(string methodName)
        {
            foreach (Type type in typeof(CytaRen.CompareEngine.CompareComponent).Assembly.GetExportedTypes())
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        return (bool)method.Invoke(null, null);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
