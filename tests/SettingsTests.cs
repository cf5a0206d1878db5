/*
 * Checks that Config.Save and Load round-trip the settings, and that SettingsWindowViewModel edits
 * a copy until that copy is assigned back.
 */
using System.IO;
using Xunit;

namespace IdolMonitor.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SaveWritesWhatTheNextLoadReturnsAndTheViewModelEditsACopy()
        {
            // A fresh random folder holds no file, so Load gives defaults and Save must create the
            // folder.
            Config.SettingsPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.json");
            Config.Load();
            Assert.False(Config.UserSettings.AcceptedTerms);
            Assert.Equal(50000, Config.UserSettings.TargetPointsCustom);

            // Set before the view model takes its copy, so both the copy and the saved file carry
            // it.
            Config.UserSettings.UpdateUrl = "http://127.0.0.1:8080/";
            SettingsWindowViewModel viewModel = new SettingsWindowViewModel();
            viewModel.TargetPointsCustom = 12345;
            viewModel.MedleyExpUp = false;
            Assert.Equal(50000, Config.UserSettings.TargetPointsCustom);

            Config.UserSettings = viewModel.TempSettings;
            Config.UserSettings.AcceptedTerms = true;
            Config.Save();
            Config.UserSettings = new UserSettings();
            Config.Load();
            Assert.True(Config.UserSettings.AcceptedTerms);
            Assert.Equal(12345, Config.UserSettings.TargetPointsCustom);
            Assert.False(Config.UserSettings.MedleyExpUp);
            Assert.Equal("http://127.0.0.1:8080/", Config.UserSettings.UpdateUrl);
        }
    }
}
