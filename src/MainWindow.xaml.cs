/*
 * Shows the results of one EventData: Recalculated copies its values into the labels, loading
 * starts a tier fetch and an update check, and closing the settings dialog triggers a
 * recalculation.
 */
using System;
using System.Windows;

namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private EventData eventData = new EventData();

        public MainWindow()
        {
            InitializeComponent();
            // Subscribed before Window_Loaded starts the first fetch, so the first result reaches
            // the labels.
            eventData.Recalculated += eventData_Recalculated;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            eventData.GetNewTiersAndRecalculate();
            // Subscribed before the check, so a newer version found right away still opens the
            // update window.
            Updater.NewVersionAvailable += Updater_NewVersionAvailable;
            Updater.CheckForUpdate();
        }

        private void eventData_Recalculated(object sender, EventArgs e)
        {
            tier1Label.Content = eventData.Tier1;
            tier2Label.Content = eventData.Tier2;
            predictedTier1Label.Content = eventData.PredictedTier1;
            predictedTier2Label.Content = eventData.PredictedTier2;
            goalPointsLabel.Content = eventData.GoalPoints;
            songsLeftLabel.Content = eventData.SongsLeft;
            // Only token events have separate event lives; for other event types the label is left
            // blank.
            eventSongsLeftLabel.Content = (eventData.CurrentEventType == EventTypes.TokenEvent) ? eventData.EventSongsLeft.ToString() : "";
            reqPlayTimeLabel.Content = eventData.ReqPlayTime;
            // -1 means there is no LP information, so no cost to show.
            lovecaCostLabel.Content = (eventData.LovecaCost == -1) ? "" : eventData.LovecaCost.ToString();
            remainingTimeLabel.Content = eventData.RemainingTime;
        }

        private void Updater_NewVersionAvailable(object sender, UpdateData data)
        {
            // Shown modeless, so the main window stays usable while the update window is open.
            new UpdateWindow(data) { Owner = this }.Show();
        }

        private void settingsButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes, so the recalculation below runs only
            // after that.
            new SettingsWindow { Owner = this }.ShowDialog();
            // The target may have changed.
            eventData.Recalculate();
        }

        private void proxyButton_Click(object sender, RoutedEventArgs e)
        {
            new ProxyInstructions { Owner = this }.ShowDialog();
        }
    }
}
