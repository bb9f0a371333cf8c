/*
 * Creates SQL Server statement builders and runs raw SQL. Each factory or execution method has one
 * overload that takes a connection string and one that uses the string stored by the constructor.
 * The parameterless constructor leaves that stored string null. Selects use SqlQueryBuilder,
 * updates SqlUpdateBuilder, inserts SqlInsertBuilder and deletes SqlDeleteBuilder. TestConnection
 * checks a connection string by opening and closing a connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

    internal sealed class SqlDatabaseAccess : ICommandExecutor {
        private string _connstring;

        public SqlDatabaseAccess() {
        }

        public SqlDatabaseAccess(string connstring) {
            _connstring = connstring;
        }

        /// <summary>
        /// Creates a select builder with the table and the select list; nothing is executed here.
        /// </summary>
        public IStatementBuilder CreateSelect(string connstring, string tableName, string fields) {
            return new SqlQueryBuilder(connstring, tableName, fields);
        }

        public IStatementBuilder CreateSelect(string tableName, string fields) {
            return new SqlQueryBuilder(_connstring, tableName, fields);
        }

        /// <summary>
        /// The single argument goes to SqlQueryBuilder's two-argument constructor, which stores it
        /// as the select list, so From is still needed on the returned builder.
        /// </summary>
        public IStatementBuilder CreateSelect(string fields) {
            return new SqlQueryBuilder(_connstring, fields);
        }

        public IInsertBuilder Insert(string connstring, string tableName) {
            return new SqlInsertBuilder(connstring, tableName);
        }

        public IInsertBuilder Insert(string tableName) {
            return new SqlInsertBuilder(_connstring, tableName);
        }

        public IUpdateBuilder CreateUpdate(string connstring, string tableName) {
            return new SqlUpdateBuilder(connstring, tableName);
        }

        public IUpdateBuilder CreateUpdate(string tableName) {
            return new SqlUpdateBuilder(_connstring, tableName);
        }

        public IDeleteBuilder CreateDelete(string connstring, string tableName) {
            return new SqlDeleteBuilder(connstring, tableName);
        }

        public IDeleteBuilder CreateDelete(string tableName) {
            return new SqlDeleteBuilder(_connstring, tableName);
        }

        /// <summary>
        /// These overloads forward to the connection-string overloads with the stored _connstring.
        /// </summary>
        public IDataReader ExecuteReader(CommandType type, string sql) {
            return ExecuteReader(_connstring, type, sql);
        }

        public DataTable ExecuteDataTable(CommandType type, string sql) {
            return ExecuteDataTable(_connstring, type, sql);
        }

        public object ExecuteScalar(CommandType type, string sql) {
            return ExecuteScalar(_connstring, type, sql);
        }

        public int ExecuteCommand(CommandType type, string sql) {
            return ExecuteCommand(_connstring, type, sql);
        }

        public int ExecuteInt(CommandType type, string sql) {
            return ExecuteInt(_connstring, type, sql);
        }

        public int ExecuteInt(string connstring, CommandType type, string sql) {
            object val = ExecuteScalar(connstring, type, sql);
            // A null scalar or SQL NULL becomes 0; any other value goes through Convert.ToInt32,
            // e.g. a long 12 gives 12.
            if(val == null || val == DBNull.Value) {
                return 0;
            }
            return Convert.ToInt32(val);
        }

        public IDataReader ExecuteReader(string connstring, CommandType type, string sql) {
            SqlConnection conn = new SqlConnection();
            SqlCommand cmd = new SqlCommand();
            try {
                Open(conn, cmd, connstring, type, sql);
                // The reader owns the connection and closes it when it is disposed.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            } catch(SqlException e) {
                conn.Close();
                ErrorLogger.LogError("sql execute reader", e.Message + "\r\n" + sql);
                return null;
            } finally {
                cmd.Dispose();
            }
        }

        public DataTable ExecuteDataTable(string connstring, CommandType type, string sql) {
            SqlConnection conn = new SqlConnection();
            SqlCommand cmd = new SqlCommand();
            try {
                Open(conn, cmd, connstring, type, sql);
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            } catch(SqlException e) {
                ErrorLogger.LogError("sql execute data table", e.Message + "\r\n" + sql);
                return null;
            } finally {
                cmd.Dispose();
                conn.Close();
            }
        }

        public object ExecuteScalar(string connstring, CommandType type, string sql) {
            SqlConnection conn = new SqlConnection();
            SqlCommand cmd = new SqlCommand();
            try {
                Open(conn, cmd, connstring, type, sql);
                return cmd.ExecuteScalar();
            } catch(SqlException e) {
                ErrorLogger.LogError("sql execute scalar", e.Message + "\r\n" + sql);
                return null;
            } finally {
                cmd.Dispose();
                conn.Close();
            }
        }

        public int ExecuteCommand(string connstring, CommandType type, string sql) {
            SqlConnection conn = new SqlConnection();
            SqlCommand cmd = new SqlCommand();
            try {
                Open(conn, cmd, connstring, type, sql);
                return cmd.ExecuteNonQuery();
            } catch(SqlException e) {
                ErrorLogger.LogError("sql execute command", e.Message + "\r\n" + sql);
                return 0;
            } finally {
                cmd.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// Opens conn on the resolved connection string and readies cmd to run sql on it.
        /// </summary>
        private static void Open(SqlConnection conn, SqlCommand cmd, string connstring, CommandType type, string sql) {
            conn.ConnectionString = ConnectionResolver.GetConnectionString(connstring);
            conn.Open();
            cmd.Connection = conn;
            cmd.CommandType = type;
            cmd.CommandText = sql;
        }

        public bool TestConnection(string connstring) {
            SqlConnection conn = new SqlConnection();
            try {
                // The string is used as given, without ConnectionResolver, unlike the builders.
                // Any exception, including one from a malformed string, makes the result false.
                conn.ConnectionString = connstring;
                conn.Open();
                conn.Close();
                return true;
            } catch {
                return false;
            }
        }

        public string FormatSql(string sql) {
            // Replaces every occurrence of one resource text with another resource text; a null
            // sql throws NullReferenceException.
            sql = sql.Replace(ResourceStrings2.GetString(-1056036767), ResourceStrings2.GetString(-1056036759));
            return sql;
        }
    }
