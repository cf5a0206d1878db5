using System;
using System.IO;
using Newtonsoft.Json;

namespace IdolMonitor
{
    /// <summary>
    /// The user's settings, kept in one JSON file, and what is known of the current game session.
    /// </summary>
    public static class Config
    {
        public static string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IdolMonitor", "settings.json");
        public static UserSettings UserSettings = new UserSettings();
        public static Session CurrentSession = new Session();

        public static void Load()
        {
            if (File.Exists(SettingsPath))
            {
                UserSettings = JsonConvert.DeserializeObject<UserSettings>(File.ReadAllText(SettingsPath));
            }
            else
            {
                UserSettings = new UserSettings();
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(UserSettings, Formatting.Indented));
        }
    }

    public class Session
    {
        public Regions Region;
        // A rank below 1 means the rank is not known yet.
        public int Rank;
        public int ExpCurrent;
    }
}
