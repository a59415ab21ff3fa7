/*
 * User-scoped settings for two strings, a folder and a file name, both empty by default and read
 * and written through one shared instance.
 */
namespace MireRia.Properties
{
    /// <summary>
    /// ユーザー設定(最後に保存・読込したフォルダとファイル名)
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that reads and writes made through Default
        /// from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SaveDataDir
        {
            get { return ((string)(this["SaveDataDir"])); }
            set { this["SaveDataDir"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SaveDataName
        {
            get { return ((string)(this["SaveDataName"])); }
            set { this["SaveDataName"] = value; }
        }
    }
}
