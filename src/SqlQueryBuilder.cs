/*
 * Builds and runs parameterized SQL Server SELECT statements through chained calls. From sets the
 * table and Where sets the selected column list. Add appends equality conditions with typed
 * parameters, and Top or Limit set a suffix from a resource template. QueryReader, DataTable or
 * ExecScalar then opens the connection, joins "select columns from table", the conditions and the
 * suffix into _sql, and runs the result on the shared command. ToArray and ExecInt build on
 * QueryReader and ExecScalar. A SqlException is logged with the statement and turned into a null
 * result.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

    /// <summary>
    /// Sql数据操作对象
    /// </summary>
    internal sealed class SqlQueryBuilder : IStatementBuilder {
        /// <summary>
        /// GetSql reads only _fields as the select list and _tableName as the FROM target; _where
        /// and _limit are appended after it in the execution methods.
        /// </summary>
        private string _connstring = String.Empty;
        private string _tableName = String.Empty;
        private string _fields = String.Empty;
        private string _columns = String.Empty;
        private string _limit = String.Empty;
        private string _where = String.Empty;
        private StringBuilder _sql = new StringBuilder(200);

        private SqlCommand cmd = new SqlCommand();
        private SqlConnection conn = new SqlConnection();

        /// <summary>
        /// The second argument is the select list, so From must still be called before any
        /// execution method.
        /// </summary>
        public SqlQueryBuilder(string connstring, string fields) {
            this._connstring = connstring;
            this._fields = fields;
        }

        public SqlQueryBuilder(string connstring) {
            this._connstring = connstring;
        }

        public SqlQueryBuilder(string connstring, string tableName, string fields) {
            this._connstring = connstring;
            this._tableName = tableName;
            this._fields = fields;
        }

        public IStatementBuilder From(string tableName) {
            _tableName = tableName;
            return this;
        }

        public IStatementBuilder Where(string fields) {
            _fields = fields;
            return this;
        }

        #region 内部方法
        private string GetSql() {
            // An empty table or select list raises a plain Exception with a resource message. The
            // execution methods catch only SqlException, so this exception reaches the caller.
            if(_tableName == string.Empty) {
                throw new Exception(ResourceStrings2.GetString(-1056036315));
            }
            if(_fields == string.Empty) {
                throw new Exception(ResourceStrings2.GetString(-1056036290));
            }
            // Example: From("users") and Where("id,name") give "select id,name from users".
            string sql = string.Format("select {0} from {1}", _fields, _tableName);
            return sql;
        }
        #endregion

        public IStatementBuilder Select(string colmname) {
            if(_columns == string.Empty) {
                _columns = colmname;
            }

            return this;
        }

        public IStatementBuilder Select() {
            if(_columns == string.Empty) {
                _columns = "*";
            } else {
                _columns += "*";
            }
            return this;
        }

        /// <summary>
        /// Top and Limit both write _limit, so the last call wins; the suffix follows the
        /// conditions in the final text.
        /// </summary>
        public IStatementBuilder Top(int size) {
            _limit = string.Format(ResourceStrings2.GetString(-1056036451), size);
            return this;
        }

        public IStatementBuilder Limit(int offset, int size) {
            _limit = string.Format(ResourceStrings2.GetString(-1056036436), offset, size);
            return this;
        }

        public IStatementBuilder Add(string Colm, object val, ParameterType type) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);
            cmd.Parameters.Add(param);
            // Example: Add("id",5,Int) then Add("name","a",Varchar) build " WHERE [id]=@id AND
            // [name]=@name", with @id typed Int and @name typed VarChar.
            if(_where == string.Empty) {
                _where = string.Format(" WHERE [{0}]=@{0}", Colm);
            } else {
                _where += string.Format(" AND [{0}]=@{0}", Colm);
            }
            return this;
        }

        public IStatementBuilder Add(string Colm, object val, ParameterType type, int size) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);
            param.Size = size;
            cmd.Parameters.Add(param);
            if(_where == string.Empty) {
                _where = string.Format(" WHERE [{0}]=@{0}", Colm);
            } else {
                _where += string.Format(" AND [{0}]=@{0}", Colm);
            }
            return this;
        }

        public IStatementBuilder OrderBy(string colm) {
            // Appends a resource template filled with the column to _where, after the conditions
            // from earlier Add calls.
            _where += string.Format(ResourceStrings2.GetString(-1056036413), colm);
            return this;
        }

        public IDataReader QueryReader() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);

                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_limit);
                conn.Open();

                cmd.CommandText = _sql.ToString();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // CommandBehavior.CloseConnection ties the connection to the reader, so the caller
                // owns the reader and disposing it closes the connection.
                IDataReader rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return rs;

            } catch(SqlException e) {
                // No reader exists on this path to close the connection, so it is closed here
                // before the null result is returned.
                conn.Close();
                ErrorLogger.LogError("select query reader", e + "\r\n" + _sql.ToString());
                return null;
            }

        }

        public DataTable DataTable() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);
                conn.Open();

                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_limit);

                cmd.Connection = conn;
                cmd.CommandText = _sql.ToString();
                cmd.CommandType = CommandType.Text;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                // The connection is already open, so Fill leaves it open afterwards; Release
                // closes it.
                da.Fill(dt);

                return dt;
            } catch(SqlException e) {
                ErrorLogger.LogError("select data table", e + "\r\n" + _sql.ToString());
                return null;
            }
        }

        public string[] ToArray() {
            // Each row contributes its first column as a string, and leaving the using block
            // disposes the reader, which closes the connection. No rows yields an empty array
            // rather than null.
            using(IDataReader rs = QueryReader()) {
                List<string> list = new List<string>();
                while(rs != null && rs.Read()) {
                    list.Add(rs[0].ToString());
                }

                if(list.Count > 0) {
                    return list.ToArray();
                }

                return new string[0];
            }
        }

        public object ExecScalar() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);
                conn.Open();

                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_limit);

                cmd.CommandText = _sql.ToString();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // Returns the first column of the first row; the connection stays open until
                // Release.
                return cmd.ExecuteScalar();
            } catch(SqlException e) {
                ErrorLogger.LogError("select exec scalar", e + "\r\n" + _sql.ToString());
                return null;
            }
        }

        public int ExecInt() {
            object val = ExecScalar();

            // A null scalar, from no rows, SQL NULL or a logged SqlException, becomes 0;
            // otherwise a value such as a long 42 converts to 42.
            if(val == null || val == DBNull.Value) {
                return 0;
            }

            return Convert.ToInt32(val);

        }

        public void Release() {
            // Closes a connection left open by DataTable or ExecScalar; QueryReader's connection
            // is closed through its reader instead.
            cmd.Dispose();
            conn.Close();
        }
    }
