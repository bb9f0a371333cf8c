/*
 * Builds and runs a parameterized SQL Server INSERT. Append calls add "@"+column parameters, typed
 * through SqlDbTypeMapper, to one command. They also grow a column buffer and a placeholder buffer
 * whose separator fragments come from ResourceStrings2. Count joins the buffers with a closing
 * parenthesis, opens the connection and runs the statement. On a SqlException it logs the
 * statement text and returns 0. Count releases nothing, so Release has to be called afterwards to
 * dispose the command and close the connection.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;

    internal sealed class SqlInsertBuilder : IInsertBuilder {
        private string _connstring = string.Empty;
        /// <summary>
        /// The table name written after "INSERT INTO"; only the two-argument constructor sets it.
        /// </summary>
        private string _tableName = string.Empty;

        private StringBuilder sql = new StringBuilder(100);
        private StringBuilder values = new StringBuilder(100);
        private SqlCommand cmd = new SqlCommand();
        private StringBuilder execsql = new StringBuilder(200);
        private SqlConnection conn = new SqlConnection();

        public SqlInsertBuilder(string connstring, string tableName) {
            this._connstring = connstring;
            this._tableName = tableName;
        }

        public SqlInsertBuilder(string connstring) {
            this._connstring = connstring;
        }

        public IInsertBuilder Append(string Colm, object val, ParameterType type) {
            // Unlike the MySQL builder, there is no null check, so the column and its parameter
            // are added whatever val holds.
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            cmd.Parameters.Add(param);
            // The first call opens the column list with the table name; later calls add a comma
            // and the column. Both buffers grow in the same call, which keeps column order and
            // placeholder order in step.
            if(sql.Length == 0) {
                sql.Append("INSERT INTO ");
                sql.Append(_tableName);
                sql.Append("(");
                sql.Append(Colm);
                values.Append(ResourceStrings2.GetString(-1056041481));
                values.Append(Colm);
            } else {
                sql.Append(",");
                sql.Append(Colm);
                values.Append(ResourceStrings2.GetString(-1056041721));
                values.Append(Colm);
            }

            return this;
        }

        public IInsertBuilder Append(string Colm, object val, ParameterType type, int size) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);
            // Size is set alongside the mapped type, for example to bound the length of a VarChar
            // parameter.
            param.Size = size;
            cmd.Parameters.Add(param);

            if(sql.Length == 0) {
                sql.Append("INSERT INTO ");
                sql.Append(_tableName);
                sql.Append("(");
                sql.Append(Colm);
                values.Append(ResourceStrings2.GetString(-1056041481));
                values.Append(Colm);
            } else {
                sql.Append(",");
                sql.Append(Colm);
                values.Append(ResourceStrings2.GetString(-1056041721));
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
            } catch(SqlException e) {
                ErrorLogger.LogError("sqlexception", e.Message + " sql:" + execsql.ToString());
                return 0;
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
            } finally {
                Release();
            }
        }

        public void Release() {
            cmd.Dispose();
            conn.Close();
        }
    }
