/*
 * Builds and runs one parameterised UPDATE. Append adds a column to the SET text in m_SetColumns,
 * and Where adds one to the condition text in m_WhereColumn. Both add an OracleParameter to the
 * same objDBCommand, so the parameters sit in the command in overall call order. Count fills a
 * template with the table, the column text and the condition text, executes it and returns the
 * affected row count. Count leaves the connection open, so callers close it with Release.
 */
using System;
using System.Text;
using System.Data.OracleClient;
using System.Data;

internal sealed class OracleUpdateBuilder : IUpdateBuilder
{
    #region 成员变量
    private string ConnectionStr = String.Empty;
    private string m_TableName = String.Empty;
    /// <summary>
    /// SET text: the first column is formatted with one template and later ones are appended with a
    /// joining template.
    /// </summary>
    private string m_SetColumns = String.Empty;
    /// <summary>
    /// Condition text, built with the same two templates that OracleQueryBuilder.Add uses.
    /// </summary>
    private string m_WhereColumn = String.Empty;
    private OracleCommand objDBCommand = new OracleCommand();
    private OracleConnection conn = new OracleConnection();
    #endregion

    public OracleUpdateBuilder(string connectionstr, string table)
    {
        this.ConnectionStr = connectionstr;
        this.m_TableName = table;
    }

    /// <summary>
    /// 增加更新字段以及参数名称和类型
    /// </summary>
    /// <param name="column"></param>
    /// <param name="value"></param>
    /// <param name="DataType"></param>
    /// <returns></returns>
    public IUpdateBuilder Append(string column, object value, ParameterType DataType)
    {
        OracleParameter para = new OracleParameter();
        // Named from the column with the same template as condition parameters, so a column that
        // is both updated and used in Where gets two parameters with the same name.
        para.ParameterName = String.Format(ResourceStrings2.GetString(-1056036752), column);
        para.Value = value;
        para.OracleType = OracleTypeMapper.DataType(DataType);
        objDBCommand.Parameters.Add(para);
        if (m_SetColumns == String.Empty)
        {
            m_SetColumns = String.Format(ResourceStrings2.GetString(-1056036953), column);
        }
        else
        {
            m_SetColumns += String.Format(ResourceStrings2.GetString(-1056036937), column);
        }
        return this;
    }

    /// <summary>
    /// 增加更新字段以及参数名称和类型
    /// </summary>
    /// <param name="column"></param>
    /// <param name="value"></param>
    /// <param name="DataType"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public IUpdateBuilder Append(string column, object value, ParameterType DataType, int size)
    {
        OracleParameter para = new OracleParameter();
        para.ParameterName = String.Format(ResourceStrings2.GetString(-1056036752), column);
        para.Value = value;
        // Size is set only in this overload; the three-argument Append leaves it unset.
        para.Size = size;
        para.OracleType = OracleTypeMapper.DataType(DataType);
        objDBCommand.Parameters.Add(para);
        if (m_SetColumns == String.Empty)
        {
            m_SetColumns = String.Format(ResourceStrings2.GetString(-1056036953), column);
        }
        else
        {
            m_SetColumns += String.Format(ResourceStrings2.GetString(-1056036937), column);
        }
        return this;
    }

    /// <summary>
    /// 增加条件字段以及参数名称和类型
    /// </summary>
    /// <param name="column"></param>
    /// <param name="value"></param>
    /// <param name="DataType"></param>
    /// <returns></returns>
    public IUpdateBuilder Where(string column, object value, ParameterType DataType)
    {
        OracleParameter para = new OracleParameter();
        para.ParameterName = String.Format(ResourceStrings2.GetString(-1056036752), column);
        para.Value = value;
        para.OracleType = OracleTypeMapper.DataType(DataType);
        objDBCommand.Parameters.Add(para);
        if (m_WhereColumn == String.Empty)
        {
            m_WhereColumn = String.Format(ResourceStrings2.GetString(-1056036739), column);
        }
        else
        {
            m_WhereColumn += String.Format(ResourceStrings2.GetString(-1056036973), column);
        }
        return this;
    }

    /// <summary>
    /// 增加条件字段以及参数名称和类型
    /// </summary>
    /// <param name="column"></param>
    /// <param name="value"></param>
    /// <param name="DataType"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public IUpdateBuilder Where(string column, object value, ParameterType DataType, int size)
    {
        OracleParameter para = new OracleParameter();
        para.ParameterName = String.Format(ResourceStrings2.GetString(-1056036752), column);
        para.Value = value;
        para.Size = size;
        para.OracleType = OracleTypeMapper.DataType(DataType);
        objDBCommand.Parameters.Add(para);
        if (m_WhereColumn == String.Empty)
        {
            m_WhereColumn = String.Format(ResourceStrings2.GetString(-1056036739), column);
        }
        else
        {
            m_WhereColumn += String.Format(ResourceStrings2.GetString(-1056036973), column);
        }
        return this;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <returns></returns>
    public int Count()
    {
        try
        {
            // This method never closes the connection it opens, on either path, so Release
            // must follow every call.
            conn.ConnectionString = ConnectionResolver.GetConnectionString(ConnectionStr);
            conn.Open();
            objDBCommand.Connection = conn;
            objDBCommand.CommandType = CommandType.Text;
            objDBCommand.CommandText = string.Format(ResourceStrings2.GetString(-1056036501), m_TableName, m_SetColumns, m_WhereColumn);
            // ExecuteNonQuery returns the number of rows changed. The catch also returns 0, so a
            // result of 0 covers both no matching rows and an error.
            return objDBCommand.ExecuteNonQuery();
        }
        catch (OracleException ex)
        {
            // Logs only ex.Message, followed by the statement rebuilt from the same template and
            // fields that were executed.
            ErrorLogger.LogError(ResourceStrings2.GetString(-1056036729), ex.Message + ResourceStrings2.GetString(-1056036361) + string.Format(ResourceStrings2.GetString(-1056036501), m_TableName, m_SetColumns, m_WhereColumn));
            return 0;
        }
    }

    /// <summary>
    /// 断开链接
    /// </summary>
    public void Release()
    {
        // Releases the command and closes the connection that Count opened; call it once after
        // Count, whether Count succeeded or failed.
        objDBCommand.Dispose();
        conn.Close();
    }
}
