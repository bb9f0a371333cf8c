/*
 * Builds and runs one parameterised Oracle SELECT per instance. The fluent setters (From, Where,
 * Add, Top, Limit, OrderBy) fill string fields and add OracleParameters to the shared
 * objDBCommand. An executing method (QueryReader, QueryTable, ExecScalar) then opens conn and appends
 * the table query, the condition text and the limit text to sql, in that order, before running the
 * command. QueryArray and QueryCount wrap QueryReader and ExecScalar. An OracleException is logged
 * through ErrorLogger together with the SQL text and turned into a null result, and
 * Release releases the command and connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;

internal sealed class OracleQueryBuilder : IStatementBuilder
{
    // This class represents a connection to a Oracle database.

    #region 成员变量
    private string ConnectionStr = string.Empty;
    /// <summary>
    /// Table name; TableQuery refuses to build a statement while this is empty.
    /// </summary>
    private string strDBTableName = string.Empty;
    /// <summary>
    /// Condition text built by Add and extended by OrderBy; it is appended after the table query.
    /// </summary>
    private string whereCommand = string.Empty;
    private string selectCommand = string.Empty;
    /// <summary>
    /// Column list placed in the generated statement; it is set by the constructor's fields argument
    /// or by Where, and TableQuery throws while it is empty.
    /// </summary>
    private string strFields = string.Empty;
    /// <summary>
    /// Text appended last; Top and Limit each overwrite it, so only the most recent call counts.
    /// </summary>
    private string limitCommand = string.Empty;
    /// <summary>
    /// Accumulates the statement text. No method clears it, so every execution appends to whatever
    /// earlier executions left; use a fresh instance for each query.
    /// </summary>
    private StringBuilder sql = new StringBuilder(200);

    /// <summary>
    /// Holds every parameter added by Add, in call order, and is shared by all execution methods.
    /// </summary>
    private OracleCommand objDBCommand = new OracleCommand();
    private OracleConnection conn = new OracleConnection();
    #endregion

    #region 构造方法
    public OracleQueryBuilder(string ConnStr, string fields)
    {
        this.ConnectionStr = ConnStr;
        this.strFields = fields;
    }

    public OracleQueryBuilder(string ConnStr, string Table, string fields)
    {
        this.ConnectionStr = ConnStr;
        this.strFields = fields;
        this.strDBTableName = Table;
    }
    #endregion

    #region  Public Methord
    /// <summary>
    /// Sets the Table name to our Query Class instance
    /// </summary>
    /// <param name="TableName">Table name</param>
    /// <returns></returns>
    public IStatementBuilder From(string TableName)
    {
        this.strDBTableName = TableName;
        return this;
    }

    /// <summary>
    /// Sets the field list to our Query Class instance
    /// </summary>
    /// <param name="FieldName">Field list</param>
    /// <returns></returns>
    public IStatementBuilder Where(string FieldName)
    {
        // This replaces the column list that TableQuery puts into the statement, not the condition
        // text.
        this.strFields = FieldName;
        return this;
    }

    private string TableQuery()
    {
        // The table is checked before the column list, so when both are empty the table-name
        // message is thrown. These are not OracleExceptions, so the execution methods do not catch
        // them; they reach the caller after the connection has been opened, and the finally blocks
        // close it.
        if (strDBTableName == string.Empty)
            throw new Exception(ResourceStrings2.GetString(-1056036315));
        else if (strFields == string.Empty)
            throw new Exception(ResourceStrings2.GetString(-1056036290));
        else
            return string.Format(ResourceStrings2.GetString(-1056036257), strFields, strDBTableName);
    }

    /// <summary>
    /// Sets the SELECT clause for our Query Class Instance
    /// </summary>
    /// <param name="FieldName">Columns desired in SELECT clause</param>
    /// <returns></returns>
    public IStatementBuilder Select(string FieldName)
    {
        if (selectCommand == string.Empty)
            selectCommand = FieldName;

        return this;
    }

    public IStatementBuilder Select()
    {
        if (selectCommand == string.Empty)
        {
            selectCommand = ResourceStrings2.GetString(-1056036465);
        }
        else
        {
            selectCommand += ResourceStrings2.GetString(-1056036465);
        }
        return this;
    }

    public IStatementBuilder Top(int count)
    {
        // Formats the row count into the limit template; for example, Top(10) stores the template
        // filled with 10.
        limitCommand = string.Format(ResourceStrings2.GetString(-1056036451), count);

        return this;
    }

    public IStatementBuilder Limit(int start, int end)
    {
        limitCommand = string.Format(ResourceStrings2.GetString(-1056036436), start, end);

        return this;
    }

    /// <summary>
    /// Sets the WHERE clause for our Query class Instance
    /// </summary>
    /// <param name="columnName">ColumnName that need to be in WHERE clause</param>
    /// <param name="ColumnValue">Column Value that need to be in WHERE clause</param>
    /// <returns></returns>
    public IStatementBuilder Add(string columnName, object ColumnValue, ParameterType type)
    {
        OracleParameter para = new OracleParameter();
        // The parameter name is derived from the column name, so adding the same column twice
        // gives two parameters with the same name.
        para.ParameterName = string.Format(ResourceStrings2.GetString(-1056036752), columnName);
        para.Value = ColumnValue;
        para.OracleType = OracleTypeMapper.DataType(type);
        objDBCommand.Parameters.Add(para);

        // The first condition uses one template and every later one uses a joining template, so
        // repeated calls build the clause left to right in call order.
        if (whereCommand == string.Empty)
            whereCommand = string.Format(ResourceStrings2.GetString(-1056036739), columnName);
        else
            whereCommand += string.Format(ResourceStrings2.GetString(-1056036973), columnName);
        return this;
    }

    /// <summary>
    /// Sets the WHERE clause for our Query class Instance
    /// </summary>
    /// <param name="columnName">ColumnName that need to be in WHERE clause</param>
    /// <param name="ColumnValue">Column Value that need to be in WHERE clause</param>
    /// <returns></returns>
    public IStatementBuilder Add(string columnName, object ColumnValue, ParameterType type, int size)
    {
        OracleParameter para = new OracleParameter();
        para.ParameterName = string.Format(ResourceStrings2.GetString(-1056036752), columnName);
        para.Value = ColumnValue;
        para.OracleType = OracleTypeMapper.DataType(type);
        // Size is set only in this overload; the three-argument Add leaves it at the parameter's
        // default.
        para.Size = size;
        objDBCommand.Parameters.Add(para);

        if (whereCommand == string.Empty)
            whereCommand = string.Format(ResourceStrings2.GetString(-1056036739), columnName);
        else
            whereCommand += string.Format(ResourceStrings2.GetString(-1056036973), columnName);
        return this;
    }

    /// <summary>
    /// Sets the ORDER BY clause for our Query class Instance
    /// </summary>
    /// <param name="FieldName">Columns to order by</param>
    /// <returns></returns>
    public IStatementBuilder OrderBy(string FieldName)
    {
        // Appends to whereCommand, so the conditions built earlier by Add stay before the order.
        whereCommand += string.Format(ResourceStrings2.GetString(-1056036413), FieldName);
        return this;
    }

    public IDataReader QueryReader()
    {
        IDataReader dr = null;
        try
        {

            // The stored value is passed through ConnectionResolver.GetConnectionString first. The
            // connection opens before the text is assembled, so a TableQuery exception happens
            // with the connection open.
            conn.ConnectionString = ConnectionResolver.GetConnectionString(ConnectionStr);
            conn.Open();
            sql.Append(TableQuery());
            sql.Append(whereCommand);
            sql.Append(limitCommand);
            objDBCommand.CommandText = sql.ToString();
            objDBCommand.Connection = conn;
            objDBCommand.CommandType = CommandType.Text;
            // CloseConnection makes closing or disposing the returned reader close conn, so from
            // here the caller owns the connection.
            dr = objDBCommand.ExecuteReader(CommandBehavior.CloseConnection);
            return dr;

        }
        catch (OracleException ex)
        {
            // Logs the exception together with the SQL assembled so far and returns null; the
            // finally block then calls Release because dr is still null.
            conn.Close();
            ErrorLogger.LogError(ResourceStrings2.GetString(-1056036398), ex + ResourceStrings2.GetString(-1056036361) + sql.ToString());
            return null;
        }
        finally
        {
            // On success dr is set and the connection stays open for the reader. On any failure,
            // including non-Oracle exceptions, dr is null and the command and connection are
            // released.
            if (dr == null)
                Release();
        }
    }

    /// <summary>
    /// Query execution for three tier layer using datatable
    /// </summary>
    /// <returns></returns>
    public DataTable QueryTable()
    {
        try
        {
            conn.ConnectionString = ConnectionResolver.GetConnectionString(ConnectionStr);
            conn.Open();
            sql.Append(TableQuery());
            sql.Append(whereCommand);
            sql.Append(limitCommand);
            objDBCommand.Connection = conn;
            objDBCommand.CommandText = sql.ToString();
            objDBCommand.CommandType = CommandType.Text;
            // The adapter fills the table over the already-open connection, and the finally block
            // closes it whether Fill succeeds or not.
            OracleDataAdapter oad = new OracleDataAdapter(objDBCommand);
            DataTable dtbl = new DataTable();
            oad.Fill(dtbl);
            return dtbl;
        }
        catch (OracleException ex)
        {
            // On an OracleException the caller gets null rather than an empty table.
            ErrorLogger.LogError(ResourceStrings2.GetString(-1056036605), ex + ResourceStrings2.GetString(-1056036361) + sql.ToString());
            return null;
        }
        finally
        {
            Release();
        }
    }
    public string[] QueryArray()
    {
        using (IDataReader dr = QueryReader())
        {
            List<string> arr = new List<string>();
            // Only the first column of each row is read, converted with ToString; disposing dr at
            // the end of the using block closes the connection through CloseConnection.
            while (dr != null && dr.Read())
            {
                arr.Add(dr[0].ToString());
            }

            if (arr.Count > 0)
                return arr.ToArray();
            else
                return new string[0];
        }

    }

    /// <summary>
    /// Execution for using data object for query
    /// </summary>
    /// <returns></returns>
    public object ExecScalar()
    {
        try
        {
            conn.ConnectionString = ConnectionResolver.GetConnectionString(ConnectionStr);
            conn.Open();
            sql.Append(TableQuery());
            sql.Append(whereCommand);
            sql.Append(limitCommand);
            objDBCommand.CommandText = sql.ToString();

            objDBCommand.Connection = conn;
            objDBCommand.CommandType = CommandType.Text;
            // Returns the first column of the first row; the finally block closes the connection
            // after the value is read.
            return objDBCommand.ExecuteScalar();
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError(ResourceStrings2.GetString(-1056036574), ex + ResourceStrings2.GetString(-1056036361) + sql.ToString());
            return null;
        }
        finally
        {
            Release();
        }
    }

    public int QueryCount()
    {
        object res = ExecScalar();
        // A null from Scalar, as returned after an error, or SQL NULL becomes 0; otherwise
        // Convert.ToInt32 converts the boxed number, so a boxed decimal 42 becomes 42.
        if (res == null || res == DBNull.Value)
        {
            return 0;
        }
        else
        {
            return Convert.ToInt32(res);
        }
    }

    /// <summary>
    /// Called from the finally blocks of the execution methods; callers of QueryReader release the
    /// connection through the reader instead.
    /// </summary>
    public void Release()
    {
        objDBCommand.Dispose();
        conn.Close();
    }
    #endregion
}
