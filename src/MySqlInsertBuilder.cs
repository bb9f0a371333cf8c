/*
 * Builds and runs one parameterized MySQL INSERT. Each Append call adds a parameter to the shared
 * command and extends two text buffers. One buffer holds "INSERT INTO", the table and the column
 * list, and the other holds the " VALUES(" placeholder list. Count and ExecSql join both buffers
 * into execsql, open the connection, run the statement and release the command and connection in
 * finally. Count logs a MySqlException and returns 0, while ExecSql rethrows it. All Append calls
 * must come before either execution call.
 */
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

    internal sealed class MySqlInsertBuilder : IInsertBuilder {
        private string _connstring = string.Empty;
        /// <summary>
        /// The table name written after "INSERT INTO"; only the two-argument constructor sets it, so
        /// with the one-argument constructor the statement text carries no table name.
        /// </summary>
        private string _tableName = string.Empty;
        /// <summary>
        /// Columns go to sql and placeholders to values, and both are extended in the same Append
        /// call, so their order always matches. execsql receives the joined text and is also what
        /// GetSql writes into the log.
        /// </summary>
        private StringBuilder sql = new StringBuilder(100);
        private StringBuilder values = new StringBuilder(100);
        private MySqlCommand cmd = new MySqlCommand();
        private StringBuilder execsql = new StringBuilder(200);
        private MySqlConnection conn = new MySqlConnection();

        public MySqlInsertBuilder(string connstring, string tableName) {
            this._connstring = connstring;
            this._tableName = tableName;
        }

        public MySqlInsertBuilder(string connstring) {
            this._connstring = connstring;
        }

        public IInsertBuilder Append(string Colm, object val, ParameterType type) {
            // A null value is skipped entirely, with no parameter, no column and no placeholder,
            // so the insert simply omits that column.
            if(val == null) {
                return this;
            }

            cmd.Parameters.Add(MySqlParameterFactory.CreateParameter(Colm, type, val));
            // Example: Append("name",…) then Append("age",…) on table t leave sql as "INSERT INTO
            // t(name,age" and values as ") VALUES(?name,?age". Each placeholder is ? followed by
            // the column name, which the parameter made by MySqlParameterFactory has to match for
            // MySql.Data to bind it.
            if(sql.Length == 0) {
                sql.Append("INSERT INTO ");
                sql.Append(_tableName);
                sql.Append("(");
                sql.Append(Colm);
                values.Append(") VALUES(?");
                values.Append(Colm);
            }
            else {
                sql.Append(",");
                sql.Append(Colm);
                values.Append(",?");
                values.Append(Colm);
            }

            return this;
        }

        public IInsertBuilder Append(string Colm, object val, ParameterType type, int size) {
            if(val == null) {
                return this;
            }

            // Same path as the three-argument Append, except the parameter is built with an
            // explicit size through MySqlParameterFactory.CreateSizedParameter.
            cmd.Parameters.Add(MySqlParameterFactory.CreateSizedParameter(Colm, type, val, size));
            if(sql.Length == 0) {
                sql.Append("INSERT INTO ");
                sql.Append(_tableName);
                sql.Append("(");
                sql.Append(Colm);
                values.Append(") VALUES(?");
                values.Append(Colm);
            }
            else {
                sql.Append(",");
                sql.Append(Colm);
                values.Append(",?");
                values.Append(Colm);
            }
            return this;
        }

        public int Count() {
            execsql.Append(sql);
            execsql.Append(values);
            execsql.Append(")");

            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = execsql.ToString();

                return cmd.ExecuteNonQuery();
            }
            catch(MySqlException e) {
                // The log message combines the exception text with GetSql's listing of the
                // statement and every parameter name and value.
                ErrorLogger.LogError("mysql eception", e.Message + GetSql());
                return 0;
            }
            finally {
                ReleaseResources();
            }
        }

        public int ExecSql() {
            execsql.Append(sql);
            execsql.Append(values);
            execsql.Append(")");

            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = execsql.ToString();

                return cmd.ExecuteNonQuery();
            }
            catch(MySqlException e) {
                throw e;
            }
            finally {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Called from finally in both execution methods, so every execution attempt ends with the
        /// command disposed and the connection closed.
        /// </summary>
        public void ReleaseResources() {
            cmd.Dispose();
            conn.Close();
        }

        /// <summary>
        /// Builds the log text from a fixed prefix and the executed statement, then adds a fixed
        /// label, the name, a colon and the value for each parameter in collection order.
        /// </summary>
        private string GetSql() {
            StringBuilder sb = new StringBuilder(200);
            sb.Append(" mysql error sql:");
            sb.Append(execsql);
            foreach(MySqlParameter p in cmd.Parameters) {
                sb.Append("参数");
                sb.Append(p.ParameterName);
                sb.Append(":");
                sb.Append(p.Value);
            }
            return sb.ToString();
        }
    }
