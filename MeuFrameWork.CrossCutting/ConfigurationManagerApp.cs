/*
 * Reads and writes appSettings in the running executable's configuration file.
 */
using System;
using System.Configuration;

namespace MeuFrameWork.CrossCutting
{
    public class ConfigurationManagerApp
    {
        /// <summary>
        /// Adds the key or overwrites its value and saves only modified parts. It then refreshes
        /// the section so later reads in this process see the new value. A
        /// ConfigurationErrorsException is only written to the console; other exceptions propagate.
        /// </summary>
        public static void AddOrUpdateAppSettings(string key, string value)
        {
            try
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;

                if (settings[key] == null)
                    settings.Add(key, value);
                else settings[key].Value = value;

                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }

        /// <summary>
        /// Returns null for a missing key.
        /// </summary>
        public static object GetAppSettings(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static void Set(string key, string value) => AddOrUpdateAppSettings(key, value);

        public static object Get(string key) => GetAppSettings(key);

        public static string GetString(string key) => (GetAppSettings(key))?.ToString();
    }
}
