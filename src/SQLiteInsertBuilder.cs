/*
 * Builds and runs one parameterised SQLite INSERT, as SqlInsertBuilder does for SQL Server: each
 * Append adds a column, its "@"+column placeholder and its parameter from SQLiteParameterFactory.
 * Count logs a SQLiteException and returns 0; ExecSql lets it reach the caller. Both release the
 * command and connection. Run is shared with the SQLite UPDATE and DELETE builders.
 */
using System.Data;
using System.Data.SQLite;
using System.Text;

internal sealed class SQLiteInsertBuilder : IInsertBuilder
{
    private string _connstring = string.Empty;
    private string _tableName = string.Empty;
    private StringBuilder columns = new StringBuilder(100);
    private StringBuilder values = new StringBuilder(100);
    private SQLiteCommand cmd = new SQLiteCommand();

    public SQLiteInsertBuilder(string connstring, string tableName)
    {
        _connstring = connstring;
        _tableName = tableName;
    }

    public IInsertBuilder Append(string Colm, object val, ParameterType type)
    {
        return AddColumn(Colm, SQLiteParameterFactory.CreateParameter(Colm, type, val));
    }

    public IInsertBuilder Append(string Colm, object val, ParameterType type, int size)
    {
        return AddColumn(Colm, SQLiteParameterFactory.CreateSizedParameter(Colm, type, val, size));
    }

    public int Count()
    {
        try
        {
            return ExecSql();
        }
        catch (SQLiteException e)
        {
            ErrorLogger.LogError("sqlite insert", e.Message + " sql:" + GetSql());
            return 0;
        }
    }

    public int ExecSql()
    {
        return Run(_connstring, cmd, GetSql());
    }

    private string GetSql()
    {
        return string.Format("INSERT INTO {0}({1}) VALUES({2})", _tableName, columns, values);
    }

    private IInsertBuilder AddColumn(string Colm, SQLiteParameter param)
    {
        cmd.Parameters.Add(param);
        if (columns.Length > 0)
        {
            columns.Append(",");
            values.Append(",");
        }
        columns.Append(Colm);
        values.Append("@").Append(Colm);
        return this;
    }

    /// <summary>
    /// Runs sql on the command with its parameters over a new connection and returns the rows
    /// affected; the command and connection are released whatever happens.
    /// </summary>
    internal static int Run(string connstring, SQLiteCommand cmd, string sql)
    {
        SQLiteConnection conn = new SQLiteConnection();
        try
        {
            cmd.CommandText = sql;
            conn.ConnectionString = ConnectionResolver.GetConnectionString(connstring);
            conn.Open();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            return cmd.ExecuteNonQuery();
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }
}
