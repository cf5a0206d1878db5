using System.Windows;

namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Config.Load();
            if (!Config.UserSettings.AcceptedTerms)
            {
                new TermsWindow().ShowDialog();
                if (!Config.UserSettings.AcceptedTerms)
                {
                    Shutdown();
                    return;
                }
            }
            // Only now does closing a window end the program: the terms dialog above must not.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
