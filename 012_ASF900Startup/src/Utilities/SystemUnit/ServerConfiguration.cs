using System;
using System.IO;
using System.Xml.Linq;
using Npgsql;
using ASF900Startup.Utilities.DataBaseUnit;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// The server function (Unregist or RtAlarm) kept in the broker's parameter_info, and the
    /// server configuration definition file.
    /// </summary>
    internal class ServerConfiguration
    {
        /// <summary>
        /// The server configuration definition file written at the end of the install.
        /// </summary>
        private const string SERVER_CONFIG_FILE = @"C:\ASF900\conf\ServerConfiguration.xml";

        private static ServerConfiguration instance = null;

        public static ServerConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerConfiguration();
                }
                return (instance);
            }
        }

        /// <summary>
        /// A face-match server (slave) takes the function set on its broker. On a master the broker
        /// is installed by this wizard, so the function chosen by the user stays.
        /// </summary>
        public bool serverFunctionGet(string bIp, bool master, ref bool unregist, ref string emsg)
        {
            if (master)
            {
                return true;
            }
            NpgsqlConnection conn = null;
            if (!DbConnect.Instance.ConnectPostgre(bIp, "BRK", ref conn))
            {
                emsg = "BRK[" + bIp + "] cannot be connected.";
                return false;
            }
            using (conn)
            {
                string unregVal = string.Empty;
                return DbParameterInfo.Instance.unregistFuncGet(conn, ref unregist, ref unregVal, ref emsg);
            }
        }

        /// <summary>
        /// On a master, writes the chosen function into the broker installed here.
        /// </summary>
        public bool serverFunctionSet(string bIp, string fIp, bool master, bool unregist, ref string emsg)
        {
            if (!master)
            {
                return true;
            }
            NpgsqlConnection conn = null;
            if (!DbConnect.Instance.ConnectPostgre(bIp, "BRK", ref conn))
            {
                emsg = "BRK[" + bIp + "] cannot be connected.";
                return false;
            }
            using (conn)
            {
                if (!DbParameterInfo.Instance.unregFuncSet(conn, unregist, ref emsg))
                {
                    emsg = "server function cannot be set.";
                    return false;
                }
                return true;
            }
        }

        public bool serverConfigurationSet(string bIp, string bMac, string fIp, string fMac, bool master, ref string emsg)
        {
            return serverInfoWrite(SERVER_CONFIG_FILE, bIp, bMac, fIp, fMac, master, ref emsg);
        }

        /// <summary>
        /// Writes the mode and the broker and face-match addresses to an XML file.
        /// </summary>
        public bool serverInfoWrite(string path, string bIp, string bMac, string fIp, string fMac, bool master, ref string emsg)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XElement("ServerConfiguration",
                    new XElement("Master", master),
                    new XElement("Broker", new XAttribute("ip", bIp ?? ""), new XAttribute("mac", bMac ?? "")),
                    new XElement("FaceMatch", new XAttribute("ip", fIp ?? ""), new XAttribute("mac", fMac ?? ""))).Save(path);
                return true;
            }
            catch (Exception e)
            {
                emsg = e.Message;
                return false;
            }
        }
    }
}
