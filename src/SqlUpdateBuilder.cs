/*
 * Builds and runs a parameterized SQL Server UPDATE. Append adds "[column]=@column" assignments to
 * a comma-separated list, and Where adds " WHERE"/" AND" equality conditions. Both put their typed
 * parameters on the same command. Count fills a resource template with the table, the assignment
 * list and the conditions, and runs it. On a SqlException it logs and returns 0, and it always
 * releases the command and connection.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;

    internal sealed class SqlUpdateBuilder : IUpdateBuilder {
        string _connectstring = string.Empty;
        string _table = string.Empty;
        /// <summary>
        /// _colm holds the assignment list and _cond the condition text; each stays empty until its
        /// first matching call.
        /// </summary>
        string _colm = string.Empty;
        string _cond = string.Empty;

        SqlCommand cmd = new SqlCommand();
        SqlConnection conn = new SqlConnection();

        public SqlUpdateBuilder(string connstring, string table) {
            _connectstring = connstring;
            _table = table;
        }

        public IUpdateBuilder Append(string Colm, object value, ParameterType type) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = value;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            // Example: Append("name","a",Varchar) then Append("age",3,Int) give
            // "[name]=@name,[age]=@age".
            if(_colm == string.Empty) {
                _colm = string.Format("[{0}]=@{0}", Colm);
            } else {
                _colm += string.Format(",[{0}]=@{0}", Colm);
            }
            cmd.Parameters.Add(param);

            return this;
        }

        public IUpdateBuilder Append(string Colm, object value, ParameterType type, int size) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = value;
            // Size is applied together with the mapped SqlDbType, as in the three-argument Append.
            param.Size = size;

            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            if(_colm == string.Empty) {
                _colm = string.Format("[{0}]=@{0}", Colm);
            } else {
                _colm += string.Format(",[{0}]=@{0}", Colm);
            }

            cmd.Parameters.Add(param);
            return this;
        }

        public IUpdateBuilder Where(string key, object value, ParameterType type) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@w_{0}", key);
            param.Value = value;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            // Example: Where("id",7,Int) gives " WHERE [id]=@w_id", and a second
            // Where("kind",1,Int) adds " AND [kind]=@w_kind". These parameters join the same
            // collection as the Append parameters, under their own names.
            if(_cond == string.Empty) {
                _cond = string.Format(" WHERE [{0}]=@w_{0}", key);
            } else {
                _cond += string.Format(" AND [{0}]=@w_{0}", key);
            }

            cmd.Parameters.Add(param);
            return this;

        }

        public IUpdateBuilder Where(string key, object value, ParameterType type, int size) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@w_{0}", key);
            param.Value = value;
            // Same as the three-argument Where, with the parameter size also set.
            param.Size = size;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);

            if(_cond == string.Empty) {
                _cond = string.Format(" WHERE [{0}]=@w_{0}", key);
            } else {
                _cond += string.Format(" AND [{0}]=@w_{0}", key);
            }

            cmd.Parameters.Add(param);
            return this;
        }

        public int Count() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(_connectstring);
                conn.Open();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                // The template receives the table first, then the assignments, then the
                // conditions; the log message below formats it the same way.
                cmd.CommandText = string.Format(ResourceStrings2.GetString(-1056036501), _table, _colm, _cond);

                return cmd.ExecuteNonQuery();
            }
            catch(SqlException e) {
                // Both the log category and the message text come from ResourceStrings2. Failure
                // is reported as 0 affected rows, and finally still releases.
                ErrorLogger.LogError(ResourceStrings2.GetString(-1056036729), e.Message + "\r\n" + string.Format(ResourceStrings2.GetString(-1056036501), _table, _colm, _cond));
                return 0;
            }
            finally {
                this.Release();
            }
        }

        public void Release() {
            cmd.Dispose();
            conn.Close();
        }
    }
