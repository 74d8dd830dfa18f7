using System;
using System.IO;
using ASF900Startup.Utilities.SystemUnit;

namespace ASF900Startup.Utilities.CommonUnit
{
    /// <summary>
    /// Common helpers of the wizard.
    /// </summary>
    internal class Utility
    {
        private static Utility instance = null;

        public static Utility Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Utility();
                }
                return (instance);
            }
        }

        /// <summary>
        /// Saves the broker and face-match addresses known at this moment in ServerInfo.xml beside
        /// the exe, in the form of the server configuration definition file.
        /// </summary>
        public void easyServerInfoSave(string bIp, string bMac, string fIp, string fMac, bool master)
        {
            string emsg = string.Empty;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerInfo.xml");
            if (!ServerConfiguration.Instance.serverInfoWrite(path, bIp, bMac, fIp, fMac, master, ref emsg))
            {
                LogWrite.logWrite(LogNo.Error, "[easyServerInfoSave] " + emsg);
            }
        }
    }
}
