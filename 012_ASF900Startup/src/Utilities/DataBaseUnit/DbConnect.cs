using System;
using Npgsql;
using A9EKM_SME_XT01;

namespace ASF900Startup.Utilities.DataBaseUnit
{
    /// <summary>
    /// Connections to the product's databases (BRK, MM, OMM), each as its own role
    /// (BRK_USER, ...) with the password registered in the key store.
    /// </summary>
    internal class DbConnect
    {
        private const int PG_PORT = 5432;

        private static DbConnect instance = null;

        public static DbConnect Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DbConnect();
                }
                return (instance);
            }
        }

        /// <summary>
        /// Opens database dbKind ("BRK", "MM" or "OMM") on the server at ip.
        /// </summary>
        public bool ConnectPostgre(string ip, string dbKind, ref NpgsqlConnection conn)
        {
            try
            {
                string password = string.Empty;
                A9EK a9ek = new A9EK();
                a9ek.init();
                // The key store's selectors: b = BRK, m = MM, o = OMM.
                if (a9ek.selpq(dbKind.Substring(0, 1).ToLowerInvariant(), 2, ref password) != 0)
                {
                    return false;
                }
                NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
                csb.Host = ip;
                csb.Port = PG_PORT;
                csb.Username = dbKind + "_USER";
                csb.Password = password;
                csb.Database = dbKind;
                conn = new NpgsqlConnection(csb.ConnectionString);
                conn.Open();
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("ConnectPostgre: " + e.Message);
                return false;
            }
        }
    }
}
