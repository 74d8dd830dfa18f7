using System;
using System.IO;
using Npgsql;

namespace ASF900Startup.Utilities
{
    /// <summary>
    /// Builds the product's databases on the local PostgreSQL as its superuser: creates each
    /// database (BRK, MM, OMM) with its own role, loads its tables from the db\ scripts beside the
    /// exe, and sets the passwords chosen in the wizard. The superuser's password comes from the
    /// PostgreSQL password file (pgpass.conf, or the file named by PGPASSFILE).
    /// </summary>
    internal class InitRdb
    {
        private const string PG_SERVER = "127.0.0.1";
        private const int PG_PORT = 5432;
        private const string PG_SUPERUSER = "postgres";

        private readonly string scriptDir;

        public InitRdb(string baseDir)
        {
            scriptDir = Path.Combine(baseDir, "db");
        }

        public bool CheckConnection(out string emsg)
        {
            return Run("postgres", out emsg, conn => { });
        }

        public bool CreateBRK(out string emsg) { return Create("BRK", out emsg); }
        public bool initilizeBRK(out string emsg) { return Initialize("BRK", out emsg); }
        public bool CreateMM(out string emsg) { return Create("MM", out emsg); }
        public bool initilizeMM(out string emsg) { return Initialize("MM", out emsg); }
        public bool CreateOMM(out string emsg) { return Create("OMM", out emsg); }
        public bool initilizeOMM(out string emsg) { return Initialize("OMM", out emsg); }

        /// <summary>
        /// Sets the superuser's password to the code entered in the wizard, and each database
        /// role's password to the one derived from it.
        /// </summary>
        public bool ChangePswd(out string emsg)
        {
            return Run("postgres", out emsg, conn =>
            {
                SetPassword(conn, PG_SUPERUSER, MainWindow.posCode);
                SetPassword(conn, "BRK_USER", MainWindow.p1);
                SetPassword(conn, "MM_USER", MainWindow.p2);
                SetPassword(conn, "OMM_USER", MainWindow.p3);
            });
        }

        /// <summary>
        /// Makes the role dbName_USER if it is missing, and the database dbName anew, owned by it.
        /// </summary>
        private bool Create(string dbName, out string emsg)
        {
            string role = dbName + "_USER";
            return Run("postgres", out emsg, conn =>
            {
                if (Scalar(conn, "SELECT count(*) FROM pg_roles WHERE rolname = @a", role, null) == "0")
                {
                    Execute(conn, "SELECT format('CREATE ROLE %I LOGIN', @a)", role, null);
                }
                Execute(conn, "SELECT format('DROP DATABASE IF EXISTS %I', @a)", dbName, null);
                Execute(conn, "SELECT format('CREATE DATABASE %I OWNER %I ENCODING ''UTF8'' TEMPLATE template0', @a, @b)", dbName, role);
            });
        }

        /// <summary>
        /// Runs db\dbName.sql in the database and gives its role every right on what it made.
        /// </summary>
        private bool Initialize(string dbName, out string emsg)
        {
            string role = dbName + "_USER";
            string script = Path.Combine(scriptDir, dbName + ".sql");
            return Run(dbName, out emsg, conn =>
            {
                using (NpgsqlCommand cmd = new NpgsqlCommand(File.ReadAllText(script), conn))
                {
                    cmd.ExecuteNonQuery();
                }
                Execute(conn, "SELECT format('GRANT ALL ON ALL TABLES IN SCHEMA public TO %I', @a)", role, null);
                Execute(conn, "SELECT format('GRANT ALL ON ALL SEQUENCES IN SCHEMA public TO %I', @a)", role, null);
            });
        }

        private void SetPassword(NpgsqlConnection conn, string role, string password)
        {
            if (Scalar(conn, "SELECT count(*) FROM pg_roles WHERE rolname = @a", role, null) != "0")
            {
                Execute(conn, "SELECT format('ALTER ROLE %I PASSWORD %L', @a, @b)", role, password);
            }
        }

        /// <summary>
        /// Builds a statement on the server from the values given as parameters, then runs it.
        /// </summary>
        private void Execute(NpgsqlConnection conn, string builder, string a, string b)
        {
            string sql = Scalar(conn, builder, a, b);
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private string Scalar(NpgsqlConnection conn, string sql, string a, string b)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("a", a);
                if (b != null)
                {
                    cmd.Parameters.AddWithValue("b", b);
                }
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        private bool Run(string database, out string emsg, Action<NpgsqlConnection> work)
        {
            emsg = string.Empty;
            NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
            csb.Host = PG_SERVER;
            csb.Port = PG_PORT;
            csb.Username = PG_SUPERUSER;
            csb.Database = database;
            csb.Pooling = false;
            try
            {
                using (NpgsqlConnection conn = new NpgsqlConnection(csb.ConnectionString))
                {
                    conn.Open();
                    work(conn);
                }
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
