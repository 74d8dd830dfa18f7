using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ASF900Startup.Utilities.KMSUnit
{
    /// <summary>
    /// This PC's network identity, by which its licences are bound.
    /// </summary>
    internal class LicenseKeyManage
    {
        private static LicenseKeyManage instance = null;

        public static LicenseKeyManage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LicenseKeyManage();
                }
                return (instance);
            }
        }

        public string IPaddressInfo { get; private set; } = string.Empty;
        public string MACaddressInfo { get; private set; } = string.Empty;

        /// <summary>
        /// Takes the IPv4 address and MAC address of the first working adapter that is not a
        /// loopback; false when there is none.
        /// </summary>
        public bool getNetworkInfoByPc()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                UnicastIPAddressInformation ip = nic.GetIPProperties().UnicastAddresses
                    .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                if (ip != null)
                {
                    IPaddressInfo = ip.Address.ToString();
                    MACaddressInfo = nic.GetPhysicalAddress().ToString();
                    return true;
                }
            }
            return false;
        }
    }
}
