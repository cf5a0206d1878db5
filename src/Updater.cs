/*
 * Fetches a JSON update description in the background and raises NewVersionAvailable with the
 * parsed data when its version is newer than the running assembly's. CheckForUpdate only starts
 * the request; the completion callback handles the result and silently drops network errors, parse
 * errors and badly formatted versions.
 */
using System;
using System.Net;
using System.Reflection;
using Newtonsoft.Json;

namespace IdolMonitor
{
    public static class Updater
    {
        public static EventHandler<UpdateData> NewVersionAvailable;

        public static void CheckForUpdate()
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += CheckForUpdate_Completed;
            // The appended seconds since 1970 (UTC), fractional part included, make each request
            // URL different.
            client.DownloadStringAsync(new Uri(Config.UserSettings.UpdateUrl + "idolmonitor/update.json?" + (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds.ToString()));
        }

        private static void CheckForUpdate_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                return;
            }
            UpdateData data;
            Version latestVersion;
            try
            {
                data = JsonConvert.DeserializeObject<UpdateData>(e.Result);
                latestVersion = new Version(data.Version);
            }
            catch (Exception)
            {
                return;
            }
            Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            if (latestVersion.CompareTo(currentVersion) > 0)
            {
                NewVersionAvailable(null, data);
            }
        }
    }

    public class UpdateData
    {
        public string Version;
        public string Notes;
    }
}
