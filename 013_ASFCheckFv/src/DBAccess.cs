/*
 * Runs one SQL statement per call against PostgreSQL through Npgsql, creating and disposing a new
 * connection each time. Results come back as a filled DataTable or as a boolean scalar, and errors
 * are logged through Utils.DBGTrace instead of being thrown. fHasError is set true at the start of
 * each call and cleared only after the query succeeds, so callers must check it right after the
 * call, as DBAPgSql does before deciding whether to retry.
 */
using LibLog;
using Npgsql;
using System;
using System.Data;

namespace ASFCheckFv
{
    /// <summary>
    /// DBアクセスクラス
    /// </summary>
    public class DBAccess
    {
        private const int DB_CMD_TIMEOUT = 60;
        private string _connStr;
        /// <summary>
        /// Reflects only the most recent call on this instance; a second call overwrites the first
        /// call's result.
        /// </summary>
        public bool fHasError { get; set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="conn">コネクション文字列</param>
		public DBAccess(string conn)
		{
			_connStr = conn;
		}

		/// <summary>
		/// クエリ実行
		/// </summary>
		/// <param name="query">クエリ文字列</param>
		/// <returns>DataTableオブジェクト</returns>
		public DataTable ExecQuery(string query)
		{
			// Created before the try, so the method returns an empty table, not null, when the
			// connection or the query fails.
			DataTable dataTable = new DataTable();
            fHasError = true;

			// Connectionオブジェクト生成
            try
            {
                // NpgsqlDataAdapter.Fill opens and closes the connection itself, which is why this
                // path has no explicit Open.
                using (NpgsqlConnection conn = new NpgsqlConnection(_connStr))
                {
                    using (NpgsqlCommand npgsqlCommand = new NpgsqlCommand(query, conn))
                    {
                        npgsqlCommand.CommandTimeout = DB_CMD_TIMEOUT;
                        try
                        {
                            using (NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter())
                            {
                                npgsqlDataAdapter.SelectCommand = npgsqlCommand;
                                npgsqlDataAdapter.Fill(dataTable);
                                fHasError = false;
                                Utils.DBGTrace("Success ExecQuery:RecordCount[" + dataTable.Rows.Count + "]:Query=" + query, LogW.LVL.Info);
                            }
                        }
                        catch (Exception ex)
                        {
                            Utils.DBGTrace("ExecQuery Exception:" + ex.ToString(), LogW.LVL.Info);
                        }
                    }
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("ExecQuery Exception:" + ex.ToString(), LogW.LVL.Info);
            }
			return dataTable;
		}

        /// <summary>
        /// スカラ問い合わせ(Bool取得)
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public bool ExecScalarBool(string query)
        {
            fHasError = true;
            bool rtnBool = false;
            try
            {
                using (NpgsqlConnection npgsqlConnection = new NpgsqlConnection(_connStr))
                {
                    // ExecuteScalar needs an open connection. If Open fails, the outer catch logs
                    // it, fHasError stays true and the method returns false.
                    npgsqlConnection.Open();
                    using (NpgsqlCommand npgsqlCommand = new NpgsqlCommand(query, npgsqlConnection))
                    {
                        npgsqlCommand.CommandTimeout = DB_CMD_TIMEOUT;
                        try
                        {
                            object dataObj = npgsqlCommand.ExecuteScalar();
                            // A null result gives false. A DBNull or non-boolean value makes the
                            // cast throw, which is logged and leaves fHasError true.
                            rtnBool = (dataObj != null) ? (bool)dataObj : false;
                            fHasError = false;
                            Utils.DBGTrace("Success ExecScalarBool:ret=" + rtnBool.ToString() + ":Query=" + query, LogW.LVL.Info);
                        }
                        catch (Exception ex)
                        {
                            Utils.DBGTrace("ExecScalarBool Exception:" + ex.ToString(), LogW.LVL.Info);
                        }
                    }
                }
                return rtnBool;
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("ExecScalarBool Exception:" + ex.ToString(), LogW.LVL.Info);
            }
            return rtnBool;
        }
    }
}
