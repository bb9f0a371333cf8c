/*
 * The SQLite UPDATE builder (SqliteDatabase.CreateUpdate), as SqlUpdateBuilder is for SQL
 * Server: Append adds "[column]=@column" to the SET list and Where adds equality conditions joined
 * with AND. A condition's parameter is named "@w_"+column, so one column can be both set and
 * tested. Count runs the statement, logs a SQLiteException and then returns 0.
 */
using System.Data.SQLite;

internal sealed class SQLiteUpdateBuilder : IUpdateBuilder
{
    private string _connstring = string.Empty;
    private string _tableName = string.Empty;
    private string _colm = string.Empty;
    private string _cond = string.Empty;
    private SQLiteCommand cmd = new SQLiteCommand();

    public SQLiteUpdateBuilder(string connstring, string tableName)
    {
        _connstring = connstring;
        _tableName = tableName;
    }

    public IUpdateBuilder Append(string Colm, object value, ParameterType type)
    {
        return AddColumn(Colm, SQLiteParameterFactory.CreateParameter(Colm, type, value));
    }

    public IUpdateBuilder Append(string Colm, object value, ParameterType type, int size)
    {
        return AddColumn(Colm, SQLiteParameterFactory.CreateSizedParameter(Colm, type, value, size));
    }

    public IUpdateBuilder Where(string key, object value, ParameterType type)
    {
        return AddCondition(key, SQLiteParameterFactory.CreateParameter("w_" + key, type, value));
    }

    public IUpdateBuilder Where(string key, object value, ParameterType type, int size)
    {
        return AddCondition(key, SQLiteParameterFactory.CreateSizedParameter("w_" + key, type, value, size));
    }

    public int Count()
    {
        string sql = string.Format("UPDATE {0} SET {1}{2}", _tableName, _colm, _cond);
        try
        {
            return SQLiteInsertBuilder.Run(_connstring, cmd, sql);
        }
        catch (SQLiteException e)
        {
            ErrorLogger.LogError("sqlite update", e.Message + "\r\n" + sql);
            return 0;
        }
    }

    private IUpdateBuilder AddColumn(string Colm, SQLiteParameter param)
    {
        cmd.Parameters.Add(param);
        _colm += string.Format(_colm == string.Empty ? "[{0}]=@{0}" : ",[{0}]=@{0}", Colm);
        return this;
    }

    private IUpdateBuilder AddCondition(string key, SQLiteParameter param)
    {
        cmd.Parameters.Add(param);
        _cond += string.Format(_cond == string.Empty ? " WHERE [{0}]=@w_{0}" : " AND [{0}]=@w_{0}", key);
        return this;
    }
}
