/*
 * Asks the user to accept terms. Accept sets the acceptance flag on the global settings and saves
 * them before closing; Quit only closes, leaving the flag unchanged.
 */
using System.Windows;

namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for TermsWindow.xaml
    /// </summary>
    public partial class TermsWindow : Window
    {
        public TermsWindow()
        {
            InitializeComponent();
        }

        private void termsAcceptButton_Click(object sender, RoutedEventArgs e)
        {
            Config.UserSettings.AcceptedTerms = true;
            Config.Save();
            Close();
        }

        private void termsQuitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
