/*
 * The Oracle DELETE builder (OracleDatabaseAccess.CreateDelete), in the manner of OracleUpdateBuilder:
 * each Append adds a "column=:column" condition, joined with AND, and its OracleParameter. Count runs
 * "DELETE FROM table" with the conditions, logs an OracleException and then returns 0.
 */
using System.Data.OracleClient;

internal sealed class OracleDeleteBuilder : IDeleteBuilder
{
    private string ConnectionStr = string.Empty;
    private string m_TableName = string.Empty;
    private string m_WhereColumn = string.Empty;
    private OracleCommand objDBCommand = new OracleCommand();

    public OracleDeleteBuilder(string connectionstr, string table)
    {
        this.ConnectionStr = connectionstr;
        this.m_TableName = table;
    }

    public IDeleteBuilder Append(string column, object value, ParameterType DataType)
    {
        objDBCommand.Parameters.Add(OracleInsertBuilder.CreateParameter(column, value, DataType));
        m_WhereColumn += string.Format(m_WhereColumn == string.Empty ? " WHERE {0}=:{0}" : " AND {0}=:{0}", column);
        return this;
    }

    public IDeleteBuilder Append(string column, object value, ParameterType DataType, int size)
    {
        Append(column, value, DataType);
        objDBCommand.Parameters[objDBCommand.Parameters.Count - 1].Size = size;
        return this;
    }

    public int Count()
    {
        string sql = string.Format("DELETE FROM {0}{1}", m_TableName, m_WhereColumn);
        try
        {
            return OracleInsertBuilder.Run(ConnectionStr, objDBCommand, sql);
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError("oracle delete", ex.Message + "\r\n" + sql);
            return 0;
        }
    }
}
