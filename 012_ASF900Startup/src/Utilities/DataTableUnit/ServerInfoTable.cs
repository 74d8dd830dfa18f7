namespace ASF900Startup.Utilities.DataTableUnit
{
    using System.Data;

    /// <summary>
    /// Column layout of the BRK and FM server information tables.
    /// </summary>
    internal class ServerInfoTable
    {
        private static ServerInfoTable instance = null;

        public static ServerInfoTable Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerInfoTable();
                }
                return (instance);
            }
        }

        public const string SRV_IP_ADR = "IpAddress";
        public const string SRV_MAC_ADR = "MacAddress";

        public void serverInfoTableRegist(DataTable dt)
        {
            dt.Columns.Add(SRV_IP_ADR, typeof(string));
            dt.Columns.Add(SRV_MAC_ADR, typeof(string));

            xCommonTable.Instance.dTableInit(dt);
        }

        /// <summary>
        /// Adds the one row of a server, with empty addresses.
        /// </summary>
        public void serverInfoTableAdd(DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr[SRV_IP_ADR] = string.Empty;
            dr[SRV_MAC_ADR] = string.Empty;
            dt.Rows.Add(dr);
        }
    }
}
