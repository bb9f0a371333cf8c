/*
 * Factory and helper for Oracle access. CreateSelect, Insert, CreateUpdate and CreateDelete each
 * return a new builder per call, using either a connection string passed in or the one stored at
 * construction. The overloads without a connection string forward to the ones that take one.
 * TestConnection opens and closes a connection to report whether it works, and
 * EncryptDecryptString performs a plain text substitution.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OracleClient;

/// <summary>
/// Helper class, it will encapsulate common database functions
/// like, Query, QueryReader, QueryDataTable
/// </summary>
internal sealed class OracleDatabaseAccess : ICommandExecutor
{
    #region 成员变量
    /// <summary>
    /// Null when the parameterless constructor is used; every overload without a connection-string
    /// argument then passes null along.
    /// </summary>
    private string ConnectionStr;
    #endregion

    #region 构造方法
    public OracleDatabaseAccess()
    {
    }

    /// <summary>
    /// Initialize a new instance with the given connection string
    /// </summary>
    public OracleDatabaseAccess(string ConnectionStr)
    {
        this.ConnectionStr = ConnectionStr;
    }
    #endregion

    #region 公共方法
    public IStatementBuilder CreateSelect(string connectionStr, string tableName, string fieldName)
    {
        // The argument order matches the three-argument OracleQueryBuilder constructor: table name
        // first, then the column list.
        return new OracleQueryBuilder(connectionStr, tableName, fieldName);
    }

    public IStatementBuilder CreateSelect(string tableName, string fieldName)
    {
        return new OracleQueryBuilder(ConnectionStr, tableName, fieldName);
    }

    public IStatementBuilder CreateSelect(string fieldName)
    {
        // The builder gets no table name here, so From must be called before executing, or
        // TableQuery throws.
        return new OracleQueryBuilder(ConnectionStr, fieldName);
    }

    public IInsertBuilder Insert(string connectionStr, string tableName)
    {
        return new OracleInsertBuilder(connectionStr, tableName);
    }

    public IInsertBuilder Insert(string tableName)
    {
        return new OracleInsertBuilder(ConnectionStr, tableName);
    }

    public IUpdateBuilder CreateUpdate(string connectionStr, string tableName)
    {
        return new OracleUpdateBuilder(connectionStr, tableName);
    }

    public IUpdateBuilder CreateUpdate(string tableName)
    {
        return new OracleUpdateBuilder(ConnectionStr, tableName);
    }

    public IDeleteBuilder CreateDelete(string connectionStr, string tableName)
    {
        return new OracleDeleteBuilder(connectionStr, tableName);
    }

    public IDeleteBuilder CreateDelete(string tableName)
    {
        return new OracleDeleteBuilder(ConnectionStr, tableName);
    }

    public IDataReader ExecuteReader(CommandType commandType, string commandText)
    {
        return ExecuteReader(ConnectionStr, commandType, commandText);
    }

    public DataTable ExecuteTable(CommandType commandType, string commandText)
    {
        return ExecuteTable(ConnectionStr, commandType, commandText);
    }

    public object ExecuteScalar(CommandType commandType, string commandText)
    {
        return ExecuteScalar(ConnectionStr, commandType, commandText);
    }

    public int ExecuteCommand(CommandType commandType, string commandText)
    {
        return ExecuteCommand(ConnectionStr, commandType, commandText);
    }

    public int ExecuteCount(CommandType commandType, string commandText)
    {
        return ExecuteCount(ConnectionStr, commandType, commandText);
    }

    public int ExecuteCount(string connectionStr, CommandType commandType, string commandText)
    {
        // A null scalar or SQL NULL becomes 0; any other value goes through Convert.ToInt32.
        object res = ExecuteScalar(connectionStr, commandType, commandText);
        if (res == null || res == DBNull.Value)
        {
            return 0;
        }
        return Convert.ToInt32(res);
    }

    public IDataReader ExecuteReader(string connectionStr, CommandType commandType, string commandText)
    {
        OracleConnection conn = new OracleConnection();
        OracleCommand cmd = new OracleCommand();
        try
        {
            Open(conn, cmd, connectionStr, commandType, commandText);
            // The reader owns the connection and closes it when it is disposed.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (OracleException ex)
        {
            conn.Close();
            ErrorLogger.LogError("oracle execute reader", ex.Message + "\r\n" + commandText);
            return null;
        }
        finally
        {
            cmd.Dispose();
        }
    }

    public DataTable ExecuteTable(string connectionStr, CommandType commandType, string commandText)
    {
        OracleConnection conn = new OracleConnection();
        OracleCommand cmd = new OracleCommand();
        try
        {
            Open(conn, cmd, connectionStr, commandType, commandText);
            DataTable table = new DataTable();
            new OracleDataAdapter(cmd).Fill(table);
            return table;
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError("oracle execute table", ex.Message + "\r\n" + commandText);
            return null;
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }

    public object ExecuteScalar(string connectionStr, CommandType commandType, string commandText)
    {
        OracleConnection conn = new OracleConnection();
        OracleCommand cmd = new OracleCommand();
        try
        {
            Open(conn, cmd, connectionStr, commandType, commandText);
            return cmd.ExecuteScalar();
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError("oracle execute scalar", ex.Message + "\r\n" + commandText);
            return null;
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }

    public int ExecuteCommand(string connectionStr, CommandType commandType, string commandText)
    {
        OracleConnection conn = new OracleConnection();
        OracleCommand cmd = new OracleCommand();
        try
        {
            Open(conn, cmd, connectionStr, commandType, commandText);
            return cmd.ExecuteNonQuery();
        }
        catch (OracleException ex)
        {
            ErrorLogger.LogError("oracle execute command", ex.Message + "\r\n" + commandText);
            return 0;
        }
        finally
        {
            cmd.Dispose();
            conn.Close();
        }
    }

    /// <summary>
    /// Opens conn on the resolved connection string and readies cmd to run commandText on it.
    /// </summary>
    private static void Open(OracleConnection conn, OracleCommand cmd, string connectionStr, CommandType commandType, string commandText)
    {
        conn.ConnectionString = ConnectionResolver.GetConnectionString(connectionStr);
        conn.Open();
        cmd.Connection = conn;
        cmd.CommandType = commandType;
        cmd.CommandText = commandText;
    }

    public bool TestConnection(string connectionStr)
    {
        // The connection string is used as given, without ConnectionResolver, unlike the builders
        // created above.
        OracleConnection conn = new OracleConnection();
        try
        {
            conn.ConnectionString = connectionStr;
            conn.Open();
            conn.Close();
            return true;
        }
        catch
        {
            // Any exception from setting the string or opening the connection is swallowed and
            // reported as false.
            return false;
        }
    }

    public string EncryptDecryptString(string connStrValue)
    {
        // Every occurrence of one resource string is replaced with another, and nothing else is
        // transformed; a null argument throws NullReferenceException.
        connStrValue = connStrValue.Replace(ResourceStrings2.GetString(-1056036767), ResourceStrings2.GetString(-1056036759));
        return connStrValue;
    }
    #endregion
}
