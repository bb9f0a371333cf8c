/*
 * Builds and runs parameterised SQLite SELECT statements, as SqlQueryBuilder does for SQL Server.
 * From sets the table, Where (or Select) the column list, Add joins equality conditions with AND,
 * OrderBy adds SQLite's ORDER BY after them and Top or Limit its LIMIT/OFFSET last; the last call
 * of Top or Limit wins. DataTable and ExecScalar run the statement; a SQLiteException is logged
 * with the statement and gives null.
 */
using System.Data;
using System.Data.SQLite;

internal sealed class SQLiteSelectBuilder : IStatementBuilder
{
    private string _connstring = string.Empty;
    private string _tableName = string.Empty;
    private string _fields = string.Empty;
    private string _where = string.Empty;
    private string _order = string.Empty;
    private string _limit = string.Empty;
    private SQLiteCommand cmd = new SQLiteCommand();

    public SQLiteSelectBuilder(string connstring, string tableName, string fields)
    {
        _connstring = connstring;
        _tableName = tableName;
        _fields = fields;
    }

    /// <summary>
    /// As in SqlQueryBuilder, the second argument is the column list; From gives the table.
    /// </summary>
    public SQLiteSelectBuilder(string connstring, string fields)
    {
        _connstring = connstring;
        _fields = fields;
    }

    public IStatementBuilder Select(string fields)
    {
        _fields = fields;
        return this;
    }

    public IStatementBuilder From(string tableName)
    {
        _tableName = tableName;
        return this;
    }

    public IStatementBuilder Where(string fields)
    {
        _fields = fields;
        return this;
    }

    public IStatementBuilder Top(int size)
    {
        _limit = string.Format(" LIMIT {0}", size);
        return this;
    }

    public IStatementBuilder Limit(int offset, int size)
    {
        _limit = string.Format(" LIMIT {0} OFFSET {1}", size, offset);
        return this;
    }

    public IStatementBuilder Add(string Colm, object val, ParameterType type)
    {
        return AddCondition(Colm, SQLiteParameterFactory.CreateParameter(Colm, type, val));
    }

    public IStatementBuilder Add(string Colm, object val, ParameterType type, int size)
    {
        return AddCondition(Colm, SQLiteParameterFactory.CreateSizedParameter(Colm, type, val, size));
    }

    public IStatementBuilder OrderBy(string colm)
    {
        _order = string.Format(" ORDER BY {0}", colm);
        return this;
    }

    public DataTable DataTable()
    {
        SQLiteConnection conn = new SQLiteConnection();
        try
        {
            Prepare(conn);
            DataTable dt = new DataTable();
            new SQLiteDataAdapter(cmd).Fill(dt);
            return dt;
        }
        catch (SQLiteException e)
        {
            ErrorLogger.LogError("sqlite select data table", e.Message + "\r\n" + GetSql());
            return null;
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }

    public object ExecScalar()
    {
        SQLiteConnection conn = new SQLiteConnection();
        try
        {
            Prepare(conn);
            return cmd.ExecuteScalar();
        }
        catch (SQLiteException e)
        {
            ErrorLogger.LogError("sqlite select exec scalar", e.Message + "\r\n" + GetSql());
            return null;
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }

    private IStatementBuilder AddCondition(string Colm, SQLiteParameter param)
    {
        cmd.Parameters.Add(param);
        _where += string.Format(_where == string.Empty ? " WHERE [{0}]=@{0}" : " AND [{0}]=@{0}", Colm);
        return this;
    }

    private string GetSql()
    {
        return string.Format("SELECT {0} FROM {1}{2}{3}{4}", _fields, _tableName, _where, _order, _limit);
    }

    private void Prepare(SQLiteConnection conn)
    {
        cmd.CommandText = GetSql();
        conn.ConnectionString = ConnectionResolver.GetConnectionString(_connstring);
        conn.Open();
        cmd.Connection = conn;
        cmd.CommandType = CommandType.Text;
    }
}
