/*
 * Builds and runs a parameterized SQL Server delete. Append calls add "@"+column parameters, typed
 * through SqlDbTypeMapper, and grow an equality condition string. Count fills a resource template
 * with the name given to the constructor and that condition, runs the result, and always releases
 * the command and connection afterwards.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;

    internal sealed class SqlDeleteBuilder : IDeleteBuilder {
        string connectString = string.Empty;
        string _tableName = string.Empty;
        string _whereval = string.Empty;
        SqlCommand cmd = new SqlCommand();
        SqlConnection conn = new SqlConnection();

        /// <summary>
        /// tableName becomes the first argument of the command template in Count, and the
        /// condition string becomes the second.
        /// </summary>
        public SqlDeleteBuilder(string connstring, string tableName) {
            connectString = connstring;
            _tableName = tableName;
        }

        public IDeleteBuilder Append(string Colm, object val, ParameterType type) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);
            cmd.Parameters.Add(param);

            // Example: Append("id",3,Int) then Append("code","x",Varchar) give " WHERE [id]=@id
            // AND [code]=@code".
            if(_whereval == string.Empty) {
                _whereval = string.Format(" WHERE [{0}]=@{0}", Colm);
            } else {
                _whereval += string.Format(" AND [{0}]=@{0}", Colm);
            }

            return this;
        }

        public IDeleteBuilder Append(string Colm, object val, ParameterType type, int size) {
            SqlParameter param = new SqlParameter();
            param.ParameterName = string.Format("@{0}", Colm);
            param.Value = val;
            param.SqlDbType = SqlDbTypeMapper.ToSqlDbType(type);
            param.Size = size;
            cmd.Parameters.Add(param);

            if(_whereval == string.Empty) {
                _whereval = string.Format(" WHERE [{0}]=@{0}", Colm);
            } else {
                _whereval += string.Format(" AND [{0}]=@{0}", Colm);
            }

            return this;
        }


        public int Count() {
            try {
                conn.ConnectionString = ConnectionResolver.GetConnectionString(connectString);
                conn.Open();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                // The log message below formats the same template with the same arguments, so it
                // shows exactly the text that failed.
                cmd.CommandText = string.Format(ResourceStrings2.GetString(-1056036008), this._tableName, _whereval);

                return cmd.ExecuteNonQuery();
            } catch(SqlException e) {
                // A SqlException is logged and reported as 0 affected rows; finally still releases
                // the command and connection.
                ErrorLogger.LogError("sqlexception", e.Message + "\r\n" + string.Format(ResourceStrings2.GetString(-1056036008), this._tableName, _whereval));
                return 0;
            } finally {
                Release();
            }
        }

        public void Release() {
            cmd.Dispose();
            conn.Close();
        }
    }
