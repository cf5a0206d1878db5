/*
 * Shows which address and port a device should use as its proxy. The constructor resolves this
 * machine's own host name, takes the first IPv4 address it lists and writes it beside the
 * configured proxy port; the button closes the window.
 */
using System.Net;
using System.Net.Sockets;
using System.Windows;


namespace IdolMonitor
{
    /// <summary>
    /// Interaction logic for ProxyInstructions.xaml
    /// </summary>
    public partial class ProxyInstructions : Window
    {
        public ProxyInstructions()
        {
            InitializeComponent();

            // Stays as shown when the host lists no IPv4 address, for example on a machine with
            // only IPv6 addresses.
            string ip = "<Not Found>";
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress adr in host.AddressList)
            {
                if (adr.AddressFamily == AddressFamily.InterNetwork)
                {
                    ip = adr.ToString();
                    break;
                }
            }
            proxyLabel.Content = "Server: " + ip + "        Port: " + Config.UserSettings.ProxyPort;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
