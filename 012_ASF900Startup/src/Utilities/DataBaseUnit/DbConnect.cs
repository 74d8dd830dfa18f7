using System;
using System.Runtime.CompilerServices;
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
                // The key store's selectors: b = BRK, m = MM, o = OMM. Before the install registers
                // them, the passwords derived on the password page are used.
                string sel = dbKind.Substring(0, 1).ToLowerInvariant();
                if (a9ek.selpq(sel, 2, ref password) != 0 && (password = EnteredPassword(sel)) == string.Empty)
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

        /// <summary>
        /// The password derived from the code entered on the password page (MainWindow.p1/p2/p3
        /// for b/m/o); empty when none was entered. Kept out of ConnectPostgre so that the window
        /// class is loaded only when the key store holds no password.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string EnteredPassword(string sel)
        {
            switch (sel)
            {
                case "b": return MainWindow.p1;
                case "m": return MainWindow.p2;
                case "o": return MainWindow.p3;
            }
            return string.Empty;
        }
    }
}
