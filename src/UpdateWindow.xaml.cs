/*
 * Offers a newer version described by UpdateData and, on request, downloads its executable into
 * the current directory, starts it and shuts this application down. The downloading flag links the
 * steps: it is set when the download starts, makes the Closing handler refuse to close the window,
 * and is cleared on download or launch failure so the window can close again. Progress events
 * drive the progress bar while the download runs.
 */
using System;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;

namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        private UpdateData data;
        private bool downloading = false;
        public UpdateWindow(UpdateData data)
        {
            this.data = data;
            InitializeComponent();
            Closing += updateWindow_Closing;
            updateDataTextBox.Text = "Current version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\nNew version: " + data.Version + "\n\n" + data.Notes;
        }

        private async void installButton_Click(object sender, RoutedEventArgs e)
        {
            installButton.IsEnabled = false;
            downloading = true;
            downloadStackPanel.Visibility = Visibility.Visible;
            // The completion handler rebuilds this same name to start the file, so the two must
            // stay in step. For example, version 1.4.0 gives IdolMonitor-1.4.0.exe, saved relative
            // to the current directory.
            string fileName = "IdolMonitor-" + data.Version + ".exe";
            WebClient client = new WebClient();
            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += client_DownloadFileCompleted;
            try
            {
                // The URL is the configured download base plus a fixed path and the file name. If
                // the awaited task throws, the flag is cleared before Close so the Closing handler
                // lets the window go.
                await client.DownloadFileTaskAsync(new Uri(Config.UserSettings.DownloadUrl + "idol-monitor/downloads/" + fileName), fileName);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to download the update.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                downloading = false;
                Close();
                return;
            }
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On error this handler just returns, leaving the message and the closing to the catch
            // in the install handler.
            if (e.Error != null)
            {
                return;
            }
            try
            {
                Process.Start("IdolMonitor-" + data.Version + ".exe");
                // Shutdown runs only once the new process has started, so a failed launch leaves
                // this instance running.
                Application.Current.Shutdown();
                return;
            }
            catch (Exception)
            {
                MessageBox.Show("The updated version failed to start. Please exit Idol Monitor and start it manually.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Clearing the flag lets the user close the window after the failure message.
                downloading = false;
                return;
            }
        }

        private void updateWindow_Closing(object sender, CancelEventArgs e)
        {
            if (downloading)
            {
                e.Cancel = true;
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Copies the 0 to 100 percentage straight into the bar's value.
            downloadProgressBar.Value = e.ProgressPercentage;
        }
    }
}
