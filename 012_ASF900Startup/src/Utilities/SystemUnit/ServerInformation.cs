using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// Checks the chosen network adapter and the broker server before the install.
    /// </summary>
    internal class ServerInformation
    {
        /// <summary>
        /// The broker is reached through its PostgreSQL port.
        /// </summary>
        private const int BRK_DB_PORT = 5432;
        private const int CONNECT_TIMEOUT = 5000;

        private static ServerInformation instance = null;

        public static ServerInformation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerInformation();
                }
                return (instance);
            }
        }

        /// <summary>
        /// The adapter address becomes this server's face-match address (and the broker's on a
        /// master). On a face-match server (slave) the broker at serverIp must answer from that
        /// adapter, and becomes the broker address.
        /// </summary>
        public bool serverInformationCheck(string adapterIp, string serverIp, bool master, ref string emsg)
        {
            string mac = string.Empty;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.ToString() == adapterIp))
                {
                    mac = nic.GetPhysicalAddress().ToString();
                }
            }
            MainWindow.strFaceMatchIpAddress = adapterIp;
            MainWindow.strFaceMatchMacAddress = mac;
            if (master)
            {
                MainWindow.strBrokerIpAddress = adapterIp;
                MainWindow.strBrokerMacAddress = mac;
                return true;
            }

            IPAddress brokerIp;
            if (!IPAddress.TryParse(serverIp, out brokerIp))
            {
                emsg = "[" + serverIp + "] is not an IP address.";
                return false;
            }
            try
            {
                using (TcpClient client = new TcpClient(new IPEndPoint(IPAddress.Parse(adapterIp), 0)))
                {
                    if (!client.ConnectAsync(brokerIp, BRK_DB_PORT).Wait(CONNECT_TIMEOUT))
                    {
                        emsg = "BRK[" + serverIp + "] does not answer.";
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                emsg = "BRK[" + serverIp + "] " + e.GetBaseException().Message;
                return false;
            }
            MainWindow.strBrokerIpAddress = serverIp;
            MainWindow.strBrokerMacAddress = string.Empty;
            return true;
        }
    }
}
