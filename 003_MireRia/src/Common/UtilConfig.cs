/*
 * Reads and writes appSettings values in the executable's configuration file. GetPath turns a
 * relative setting into an absolute path under the startup folder. SetAppConfig saves the change
 * and then refreshes the section, so later reads return the new value.
 */
using System.Windows.Forms;
using System.Configuration;
using System.IO;

namespace MireRia.Common
{
    public class UtilConfig
    {
        public static string GetAppConfig(string item)
        {
            return ConfigurationManager.AppSettings[item];
        }

        public static string GetPath(string item)
        {
            string settingPath = GetAppConfig(item);
            // An unrooted value such as "logs\out.txt" gets the startup folder put in front of it;
            // a rooted one such as "D:\logs" is returned unchanged.
            if (Path.GetPathRoot(settingPath).Length == 0)
            {
                return Path.Combine(Application.StartupPath, settingPath);
            }
            else
            {
                return settingPath;
            }
        }

        public static void SetAppConfig(string key, string value)
        {
            var exe = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Add appends to an existing key rather than replacing it, so the key is removed first.
            exe.AppSettings.Settings.Remove(key);
            exe.AppSettings.Settings.Add(key, value);
            exe.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
