/*
 * Builds and runs parameterized SQL Server SELECT statements in the same way as SqlQueryBuilder,
 * but types parameters through SqlDbTypeMapper. _from names the table and _keys the selected columns.
 * Add calls collect equality conditions in _where, and Top or Limit set a suffix in _top. Each
 * execution method joins "SELECT keys FROM table", the conditions and the suffix into _sql
 * and runs it on the shared command. SqlExceptions are logged with that text and returned as null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;

    internal sealed class SqlQueryBuilderLegacy : IStatementBuilder {

        string connectString = String.Empty;
        string _from = String.Empty;
        /// <summary>
        /// _keys is the select list and _from the table; GetSql reads only these two, and _where
        /// and _top are added after it.
        /// </summary>
        string _keys = String.Empty;
        string _columns = String.Empty;
        string _top = String.Empty;
        string _where = String.Empty;
        StringBuilder _sql = new StringBuilder(200);
        SqlCommand cmd = new SqlCommand();
        SqlConnection conn = new SqlConnection();

        /// <summary>
        /// The second argument is the select list, so From has to be called before executing.
        /// </summary>
        public SqlQueryBuilderLegacy(string connstring, string keys) {
            this.connectString = connstring;
            this._keys = keys;
        }

        public SqlQueryBuilderLegacy(string connstring) {
            this.connectString = connstring;
        }

        public SqlQueryBuilderLegacy(string connstring, string tableName, string keys) {
            this.connectString = connstring;
            this._from = tableName;
            this._keys = keys;
        }

        public IStatementBuilder From(string tableName) {
            _from = tableName;
            return this;
        }

        public IStatementBuilder Where(string keys) {
            _keys = keys;
            return this;
        }

        private string GetSql() {
            // A missing table or select list raises a plain Exception with a resource message. The
            // execution methods catch only SqlException, so this exception reaches the caller.
            if(_from == string.Empty) {
                throw new Exception(ResourceStrings2.GetString(-1056036315));
            }
            if(_keys == string.Empty) {
                throw new Exception(ResourceStrings2.GetString(-1056036290));
            }
            // Example: From("orders") and Where("id,total") give "SELECT id,total FROM orders".
            string sql = string.Format("SELECT {0} FROM {1}", _keys, _from);

            return sql;
        }

        public IStatementBuilder Select(string colmname) {
            if(_columns == string.Empty) {
                _columns = colmname;
            }

            return this;
        }

        public IStatementBuilder Select() {
            if(_columns == string.Empty) {
                _columns = "*";
            }else {
                _columns += "*";
            }
            return this;
        }

        /// <summary>
        /// Top and Limit both write _top, so whichever is called last decides the suffix.
        /// </summary>
        public IStatementBuilder Top(int size) {
            _top = string.Format(ResourceStrings2.GetString(-1056036451), size);
            return this;
        }

        public IStatementBuilder Limit(int offset, int size) {
            _top = string.Format(ResourceStrings2.GetString(-1056036436), offset, size);
            return this;
        }

        public IStatementBuilder Add(string Colm, object val, ParameterType type) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            cmd.Parameters.Add(param);
            // Example: Add("id",5,Int) then Add("state",1,Int) give " WHERE [id]=@id AND
            // [state]=@state", with one parameter per call.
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
            // Appends a resource template filled with the column to _where, after the condition
            // text added by Add.
            _where += string.Format(ResourceStrings2.GetString(-1056036413), colm);
            return this;
        }

        public System.Data.IDataReader QueryReader() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(connectString);
                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_top);
                conn.Open();

                cmd.CommandText = _sql.ToString();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // With CommandBehavior.CloseConnection, disposing the returned reader closes the
                // connection, so the caller must dispose it.
                IDataReader rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return rs;
            } catch(SqlException e) {
                // No reader was created on this path, so the connection is closed here before null
                // is returned.
                conn.Close();
                ErrorLogger.LogError("select query Reader " , e + "\r\n" + _sql.ToString());
                return null;
            }
        }

        public DataTable DataTable() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(connectString);
                conn.Open();

                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_top);

                cmd.Connection = conn;
                cmd.CommandText = _sql.ToString();
                cmd.CommandType = CommandType.Text;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                // Fill leaves an already open connection open, so Release has to close it
                // afterwards.
                da.Fill(dt);

                return dt;
            } catch(SqlException e) {
                ErrorLogger.LogError("select data table", e + "\r\n" + _sql.ToString());
                return null;
            }
        }

        public string[] ToArray() {
            // Collects the first column of every row as a string; the using block disposes the
            // reader and with it the connection. An empty result gives a zero-length array.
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
                conn.ConnectionString = ConnectionResolver.GetConnectionString(connectString);
                conn.Open();
                _sql.Append(GetSql());
                _sql.Append(_where);
                _sql.Append(_top);

                cmd.CommandText = _sql.ToString();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // Gives the first column of the first row, or null when there are no rows; the
                // connection stays open until Release.
                return cmd.ExecuteScalar();
            } catch(SqlException e) {
                ErrorLogger.LogError("select exec scalar" , e + "\r\n" + _sql.ToString());
                return null;
            }
        }

        public int ExecInt() {

            object val = ExecScalar();
            // A null scalar, from no rows, SQL NULL or a logged SqlException, is reported as 0;
            // otherwise Convert.ToInt32 converts the value, e.g. a long 7 becomes 7.
            if(val == null || val == DBNull.Value) {
                return 0;
            }

            return Convert.ToInt32(val);
        }

        public void Release() {
            // Disposes the command and closes any connection left open by DataTable or ExecScalar.
            cmd.Dispose();
            conn.Close();
        }
    }
