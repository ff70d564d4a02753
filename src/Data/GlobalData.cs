/*
 * Holds the single AppConfig for the process in a static property. Init loads it at startup and
 * Save writes it back on exit and after each language or theme change.
 */
using System.IO;
using Newtonsoft.Json;

namespace Downloader.Data
{
    class GlobalData
    {
        public static void Init()
        {
            if (File.Exists(AppConfig.SavePath))
            {
                try
                {
                    string data = File.ReadAllText(AppConfig.SavePath);
                    AppConfig config =
                        string.IsNullOrEmpty(data) ? new AppConfig() : JsonConvert.DeserializeObject<AppConfig>(data);
                    // A file that contains the JSON literal null deserializes to null; this line
                    // keeps Config non-null.
                    config ??= new AppConfig();
                    Config = config;
                }
                catch
                {
                    // An unreadable or malformed file falls back to defaults instead of stopping
                    // startup.
                    Config = new AppConfig();
                }
            }
            else
            {
                Config = new AppConfig();
            }
        }

        public static AppConfig Config { get; set; }

        public static void Save()
        {
            // Overwrites the whole file with the current settings, so Init must have set Config
            // first.
            string json = JsonConvert.SerializeObject(Config);
            File.WriteAllText(AppConfig.SavePath, json);
        }
    }
}
