/*
 * Reads every row of license_info from the MM database on a given server, in seq order, into two
 * shared tables of MainWindow: a short row and a full record for each licence. The connection is
 * opened through DbConnect, both tables are emptied before reading, and the connection is closed
 * however the read ends.
 */
using System;
using Npgsql;
using ASF900Startup.Utilities.DataBaseUnit;
using ASF900Startup.Utilities.DataTableUnit;

namespace ASF900Startup.Utilities.KMSUnit
{
    /// <summary>
    /// Loads the registered licences (table license_info of the MM database).
    /// </summary>
    internal class LicenseManagement
    {
        /// <summary>
        /// license_key_state of an activated licence.
        /// </summary>
        private const short LIC_STATE_ACTIVE = 1;

        private static LicenseManagement instance = null;

        public static LicenseManagement Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LicenseManagement();
                }
                return (instance);
            }
        }

        /// <summary>
        /// Replaces the rows of MainWindow.licTable and licInfoTable with the licences stored on
        /// the server at ip.
        /// </summary>
        public bool licenseLoadFromDB(string ip, ref string emsg)
        {
            NpgsqlConnection conn = null;
            // When the connection fails, conn is not used and both tables keep their old rows.
            if (!DbConnect.Instance.ConnectPostgre(ip, "MM", ref conn))
            {
                emsg = "MM[" + ip + "] cannot be connected.";
                return false;
            }
            try
            {
                // The tables are emptied before the query runs, so a failure partway through
                // leaves only the rows read up to that point.
                xCommonTable.Instance.dTableInit(MainWindow.licTable);
                xCommonTable.Instance.dTableInit(MainWindow.licInfoTable);
                string sql = "SELECT seq, license_key, license_key_state, product, license_name, ch_number," +
                             " expiration_date, create_user, create_datetime, update_user, update_datetime" +
                             " FROM license_info ORDER BY seq;";
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
                using (NpgsqlDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        short state = rd.GetInt16(2);
                        // Example: a row with license_key_state 1 and ch_number 4 passes "1", "4"
                        // and true. Any other state passes false as the last argument.
                        LicInfoTable.Instance.licenseTableAdd(rd.GetString(1), rd.GetString(3), state.ToString(), rd.GetInt16(5).ToString(), state == LIC_STATE_ACTIVE);
                        LicInfoTable.Instance.licenseInfoTableAdd(rd.GetInt32(0), rd.GetString(1), state, rd.GetString(3), rd.GetString(4), rd.GetInt16(5),
                            Text(rd, 6), Text(rd, 7), Text(rd, 8), Text(rd, 9), Text(rd, 10));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                emsg = e.Message;
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Turns nullable columns 6 to 10 into empty strings instead of DBNull. Any other value
        /// becomes its text through Convert.ToString.
        /// </summary>
        private static string Text(NpgsqlDataReader rd, int i)
        {
            return rd.IsDBNull(i) ? string.Empty : Convert.ToString(rd.GetValue(i));
        }
    }
}
