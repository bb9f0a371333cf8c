/*
 * The SQLite DELETE builder (SqliteDatabase.CreateDelete), as SqlDeleteBuilder is for SQL
 * Server: each Append adds an equality condition, joined with AND, and its parameter. Count runs
 * "DELETE FROM table" with the conditions, logs a SQLiteException and then returns 0. Without any
 * Append every row goes.
 */
using System.Data.SQLite;

internal sealed class SQLiteDeleteBuilder : IDeleteBuilder
{
    private string _connstring = string.Empty;
    private string _tableName = string.Empty;
    private string _whereval = string.Empty;
    private SQLiteCommand cmd = new SQLiteCommand();

    public SQLiteDeleteBuilder(string connstring, string tableName)
    {
        _connstring = connstring;
        _tableName = tableName;
    }

    public IDeleteBuilder Append(string Colm, object val, ParameterType type)
    {
        return AddCondition(Colm, SQLiteParameterFactory.CreateParameter(Colm, type, val));
    }

    public IDeleteBuilder Append(string Colm, object val, ParameterType type, int size)
    {
        return AddCondition(Colm, SQLiteParameterFactory.CreateSizedParameter(Colm, type, val, size));
    }

    public int Count()
    {
        string sql = string.Format("DELETE FROM {0}{1}", _tableName, _whereval);
        try
        {
            return SQLiteInsertBuilder.Run(_connstring, cmd, sql);
        }
        catch (SQLiteException e)
        {
            ErrorLogger.LogError("sqlite delete", e.Message + "\r\n" + sql);
            return 0;
        }
    }

    private IDeleteBuilder AddCondition(string Colm, SQLiteParameter param)
    {
        cmd.Parameters.Add(param);
        _whereval += string.Format(_whereval == string.Empty ? " WHERE [{0}]=@{0}" : " AND [{0}]=@{0}", Colm);
        return this;
    }
}
