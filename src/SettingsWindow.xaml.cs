/*
 * Edits settings on a copy held by the view model resource named settingswindowobj, which the XAML
 * bindings write into. Save makes that copy the global settings and persists them, while Cancel
 * only closes, so the copy is dropped.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Navigation;
using System.Windows.Controls;

namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        private SettingsWindowViewModel settingsWindowViewModel;

        public SettingsWindow()
        {
            InitializeComponent();
            settingsWindowViewModel = ((SettingsWindowViewModel)this.FindResource("settingswindowobj"));
        }

        private void integerBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // only allow numbers to be typed into an integerBox
            if (!char.IsDigit(e.Text, e.Text.Length - 1))
            {
                e.Handled = true;
            }
        }

        private void settingsCancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void settingsSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The copy itself, not a further copy, becomes the global settings object.
            Config.UserSettings = settingsWindowViewModel.TempSettings;
            Config.Save();
            Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
        }

        private void targetPointsTierComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the window is still initialising and the first
            // selection is applied, so changes are ignored until it has loaded.
            if (!IsLoaded)
            {
                return;
            }
            // Tier index 2 is the one that enables the custom amount box, the same test
            // TargetPointsCustomEnabled uses in the view model.
            targetPointsCustomTextBox.IsEnabled = (settingsWindowViewModel.TargetPointsTier == 2);
        }
    }
}
