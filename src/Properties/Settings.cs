/*
 * The program's user settings, kept by the standard settings provider.
 */
using System.Configuration;

namespace DalveLia.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string last_used_directory
        {
            get { return (string)this["last_used_directory"]; }
            set { this["last_used_directory"] = value; }
        }
    }
}
