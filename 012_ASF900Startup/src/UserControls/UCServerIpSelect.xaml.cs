/*
 * Fills the server-selection combo box with each IPv4 address of this PC's adapters that are up
 * and not loopback, one entry per address.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// Choice of this PC's network adapter, by its IPv4 address.
    /// </summary>
    public partial class UCServerIpSelect : UserControl
    {
        public UCServerIpSelect()
        {
            InitializeComponent();
            // An adapter with several IPv4 addresses gives several entries, and with no such
            // adapter the list is empty.
            cbxServerSel.ItemsSource = NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString())
                .ToList();
        }
    }
}
