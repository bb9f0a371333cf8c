/*
 * Builds and runs one parameterised Oracle INSERT (OracleDatabaseAccess.Insert), in the manner of
 * OracleUpdateBuilder: each Append adds a column, its ":"+column placeholder and an OracleParameter
 * typed through OracleTypeMapper. Count logs an OracleException and returns 0; ExecSql lets it
 * reach the caller. Both release the command and connection. Run is shared with
 * OracleDeleteBuilder.
 */
using System.Data;
using System.Data.OracleClient;
using System.Text;

internal sealed class OracleInsertBuilder : IInsertBuilder
{
    private string ConnectionStr = string.Empty;
    private string m_TableName = string.Empty;
    private StringBuilder m_Columns = new StringBuilder(100);
    private StringBuilder m_Values = new StringBuilder(100);
    private OracleCommand objDBCommand = new OracleCommand();

    public OracleInsertBuilder(string connectionstr, string table)
    {
        this.ConnectionStr = connectionstr;
        this.m_TableName = table;
    }

    public IInsertBuilder Append(string column, object value, ParameterType DataType)
    {
        objDBCommand.Parameters.Add(CreateParameter(column, value, DataType));
        if (m_Columns.Length > 0)
        {
            m_Columns.Append(",");
            m_Values.Append(",");
        }
        m_Columns.Append(column);
        m_Values.Append(":").Append(column);
        return this;
    }

    public IInsertBuilder Append(string column, object value, ParameterType DataType, int size)
    {
        Append(column, value, DataType);
        objDBCommand.Parameters[objDBCommand.Parameters.Count - 1].Size = size;
        return this;
    }

    public int Count()
    {
        try
        {
            return ExecSql();
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError("oracle insert", ex.Message + "\r\n" + GetSql());
            return 0;
        }
    }

    public int ExecSql()
    {
        return Run(ConnectionStr, objDBCommand, GetSql());
    }

    private string GetSql()
    {
        return string.Format("INSERT INTO {0}({1}) VALUES({2})", m_TableName, m_Columns, m_Values);
    }

    internal static OracleParameter CreateParameter(string column, object value, ParameterType DataType)
    {
        OracleParameter para = new OracleParameter();
        para.ParameterName = column;
        para.Value = value;
        para.OracleType = OracleTypeMapper.DataType(DataType);
        return para;
    }

    /// <summary>
    /// Runs sql with the command's parameters over a new connection and returns the rows affected;
    /// the command and connection are released whatever happens.
    /// </summary>
    internal static int Run(string connectionStr, OracleCommand command, string sql)
    {
        OracleConnection conn = new OracleConnection();
        try
        {
            conn.ConnectionString = ConnectionResolver.GetConnectionString(connectionStr);
            conn.Open();
            command.Connection = conn;
            command.CommandType = CommandType.Text;
            command.CommandText = sql;
            return command.ExecuteNonQuery();
        }
        finally
        {
            command.Dispose();
            conn.Close();
        }
    }
}
