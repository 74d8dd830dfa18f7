/*
 * Runs one SQL SELECT against PostgreSQL through Npgsql and returns the rows as a DataTable,
 * recording success in fHasError instead of throwing. Each call creates and disposes its own
 * connection, command and adapter. It logs the row count and query text on success, or the
 * exception on failure.
 */
using Npgsql;
using System;
using System.Data;

namespace ASF950IOManager
{
    /// <summary>
    /// DBアクセスクラス(内部用)
    /// </summary>
    public class DBAccess
    {
        /// <summary>
        /// DBサーバへのコネクション情報
        /// </summary>
        private string _connStr;

        /// <summary>
        /// Applied to each command in ExecQuery, where it takes precedence over the CommandTimeOut
        /// in the connection string.
        /// </summary>
        private const int DB_CMD_TIMEOUT = 60;		// [s]
        /// <summary>
        /// エラーフラグ
        /// </summary>
        public bool fHasError { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="conn"></param>
        public DBAccess(string conn)
        {
            _connStr = conn;
        }

        /// <summary>
        /// select query Exec
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable ExecQuery(string query)
        {
            DataTable dtQuery = new DataTable();

            // The flag starts as an error and is cleared only after Fill returns, so every
            // exception path leaves it true.
            fHasError = true;	// error

            try
            {
                using (NpgsqlConnection conn = new NpgsqlConnection(_connStr))
                {
                    using (NpgsqlCommand cmd = new NpgsqlCommand(query, conn))
                    {
                        // set sql count timeout
                        cmd.CommandTimeout = DB_CMD_TIMEOUT;

                        try
                        {
                            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter())
                            {
                                adapter.SelectCommand = cmd;
                                // Fill opens and closes the connection itself, as DbDataAdapter
                                // does when it is given a closed connection.
                                adapter.Fill(dtQuery);
                                this.fHasError = false;

                                // {0, 10} right-aligns the count in 10 characters, so 3 rows are
                                // logged as RecordCount[         3].
                                LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.DBACC, LogUtil.LKind2.RECV) +
                                    Properties.Resources.LOG_DBACC_001 +
                                    ":" + "RecordCount[" + string.Format("{0, 10}", dtQuery.Rows.Count) + "]:" + query);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.DBACC, LogUtil.LKind2.NONE) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
                        }
                    }
                }

                // The table is returned even after an exception, so callers must check fHasError
                // rather than test for null.
                return dtQuery;
            }
            catch (Exception ex)
            {
                // The outer catch covers failures outside Fill, such as creating the connection or
                // the command.
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.DBACC, LogUtil.LKind2.NONE) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }

            return dtQuery;
        }
    }
}
