/*
 * Runs SQLite statements and hands out statement builders. Connection text is resolved through
 * ConnectionResolver.GetConnectionString before each connection is opened. Each Execute method
 * comes in a pair: the short form forwards the connectText given to the constructor, and the long
 * form opens its own connection per call. In the Execute methods, a SQLiteException is logged
 * through ErrorLogger with the statement text and turned into a null or 0 result instead of an
 * exception. ExecuteReader is the one method that leaves its connection open after returning, tied
 * to the reader it returns.
 */
using System;
using System.Data.SQLite;
using System.Data;

internal sealed class SqliteDatabase : ICommandExecutor
{
    /// <summary>
    /// Stays null when the parameterless constructor is used, and is then passed as it is by every
    /// overload that takes no connection text.
    /// </summary>
    private string connectText;

    public SqliteDatabase()
    {
    }

    public SqliteDatabase(string dbConnectText)
    {
        connectText = dbConnectText;
    }

    #region 创建语句对象
    /// <summary>
    /// The builder factories only construct the matching SQLite builder and open no connection. The
    /// overloads without dbConnectText bind the stored connectText.
    /// </summary>
    public IStatementBuilder CreateSelect(string dbConnectText, string tableName, string fields)
    {
        return new SQLiteSelectBuilder(dbConnectText, tableName, fields);
    }

    public IStatementBuilder CreateSelect(string tableName, string fields)
    {
        return new SQLiteSelectBuilder(connectText, tableName, fields);
    }

    public IStatementBuilder CreateSelect(string fields)
    {
        return new SQLiteSelectBuilder(connectText, fields);
    }

    public IInsertBuilder Insert(string dbConnectText, string tableName)
    {
        return new SQLiteInsertBuilder(dbConnectText, tableName);
    }

    public IInsertBuilder Insert(string tableName)
    {
        return new SQLiteInsertBuilder(connectText, tableName);
    }

    public IUpdateBuilder CreateUpdate(string dbConnectText, string tableName)
    {
        return new SQLiteUpdateBuilder(dbConnectText, tableName);
    }

    public IUpdateBuilder CreateUpdate(string tableName)
    {
        return new SQLiteUpdateBuilder(connectText, tableName);
    }

    public IDeleteBuilder CreateDelete(string dbConnectText, string tableName)
    {
        return new SQLiteDeleteBuilder(dbConnectText, tableName);
    }

    public IDeleteBuilder CreateDelete(string tableName)
    {
        return new SQLiteDeleteBuilder(connectText, tableName);
    }
    #endregion

    #region 执行SQLite语句
    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="cmdTxt">SQLite语句</param>
    /// <returns>一个允许client单向读取一些行的IDataReader实例(如果在执行SQL语句发生错误时则返回NULL)</returns>
    public IDataReader ExecuteReader(CommandType ctextType, string cmdTxt)
    {
        return ExecuteReader(connectText, ctextType, cmdTxt);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="cmdTxt">SQLite语句</param>
    /// <returns>一个允许client单向读取一些行的IDataTable实例(如果在执行SQL语句发生错误时则返回NULL)</returns>
    public DataTable ExecuteTable(CommandType ctextType, string cmdTxt)
    {
        return ExecuteTable(connectText, ctextType, cmdTxt);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="cmdTxt">SQLite语句</param>
    /// <returns>返回结果集中的第一个结果(例如:如果返回较大结果集,则只返回结果集中的第一行的第一列实例,其它的忽略掉)</returns>
    public object ExecuteScalar(CommandType ctextType, string cmdTxt)
    {
        return ExecuteScalar(connectText, ctextType, cmdTxt);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="cmdTxt">SQLite语句</param>
    /// <returns>返回SQLite语句所影响到的行数</returns>
    public int ExecuteCommand(CommandType ctextType, string cmdTxt)
    {
        return ExecuteCommand(connectText, ctextType, cmdTxt);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="cmdTxt">SQLite语句</param>
    /// <returns>返回结果集中的第一个结果转换成的整数(没有结果时返回0)</returns>
    public int GetScalar(CommandType ctextType, string cmdTxt)
    {
        return GetScalar(connectText, ctextType, cmdTxt);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="dbConnectText">数据库连接字符串</param>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="SQLString">SQLite语句</param>
    /// <returns>返回结果集中的第一个结果转换成的整数(没有结果时返回0)</returns>
    public int GetScalar(string dbConnectText, CommandType ctextType, string SQLString)
    {
        // Maps both a missing row (null) and a SQL NULL (DBNull) to 0. ExecuteScalar also returns
        // null after a logged SQLiteException, so a failure reads as 0 too. SQLite integers arrive
        // as Int64: a COUNT(*) of 5 converts to 5, while a value beyond the Int32 range makes
        // Convert.ToInt32 throw.
        object returnObj = ExecuteScalar(dbConnectText, ctextType, SQLString);
        if (returnObj == null || returnObj == DBNull.Value)
        {
            return 0;
        }
        return Convert.ToInt32(returnObj);
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="dbConnectText">数据库连接字符串</param>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="SQLString">SQLite语句.</param>
    /// <returns>一个允许client单向读取一些行的IDataReader实例(如果在执行SQL语句发生错误时则返回NULL)</returns>
    public IDataReader ExecuteReader(string dbConnectText, CommandType ctextType, string SQLString)
    {
        // The connection is not closed in a finally block here, because the returned reader still
        // needs it.
        SQLiteConnection SQConnection = new SQLiteConnection();
        SQLiteCommand SQCommand = new SQLiteCommand();
        try
        {
            SQConnection.ConnectionString = ConnectionResolver.GetConnectionString(dbConnectText);
            SQConnection.Open();
            SQCommand.CommandText = SQLString;
            SQCommand.CommandType = ctextType;
            SQCommand.Connection = SQConnection;
            // CloseConnection ties the connection to the reader, so the caller must close or
            // dispose the reader to release it.
            IDataReader dataReader = SQCommand.ExecuteReader(CommandBehavior.CloseConnection);
            return dataReader;
        }
        catch (SQLiteException ex)
        {
            // After a SQLiteException no reader exists to own the connection, so it is closed here
            // before null is returned.
            SQConnection.Close();
            ErrorLogger.LogError("SQliteHelper-ExecuteReader", ex.Message + "<br>" + SQLString);
            return null;
        }
        finally { SQCommand.Dispose(); }
    }
    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="dbConnectText">数据库连接字符串</param>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="SQLString">SQLite语句.</param>
    /// <returns>一个允许client单向读取一些行的IDataTable实例(如果在执行SQL语句发生错误时则返回NULL)</returns>
    public DataTable ExecuteTable(string dbConnectText, CommandType ctextType, string SQLString)
    {
        SQLiteConnection SQConnection = new SQLiteConnection();
        SQLiteCommand SQCommand = new SQLiteCommand();
        try
        {
            SQConnection.ConnectionString = ConnectionResolver.GetConnectionString(dbConnectText);
            // The table's columns come from the result set, so a query that matches no rows still
            // yields a table with its columns and zero rows.
            SQConnection.Open();
            SQCommand.Connection = SQConnection;
            SQCommand.CommandText = SQLString;

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(SQCommand);
            DataTable tableRet = new DataTable();
            // Fill on an already open connection leaves it open, and the finally block then closes
            // it.
            adapter.Fill(tableRet);
            return tableRet;
        }
        catch (SQLiteException ex)
        {
            // The log source embeds the connection text through a resource-string format; the
            // message carries the SQLite error and the statement.
            ErrorLogger.LogError(string.Format(ResourceStrings2.GetString(-1056036646), dbConnectText), ex.Message + "<br>" + SQLString);
            return null;
        }
        finally
        {
            SQCommand.Dispose();
            SQConnection.Close();
        }
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="dbConnectText">数据库连接字符串</param>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="SQLString">SQLite语句</param>
    /// <returns>返回的结果集中的第一行的第一列。所有其他的列和行将被忽视</returns>
    public object ExecuteScalar(string dbConnectText, CommandType ctextType, string SQLString)
    {
        SQLiteConnection SQConnection = new SQLiteConnection();
        SQLiteCommand SQCommand = new SQLiteCommand();
        try
        {
            SQConnection.ConnectionString = ConnectionResolver.GetConnectionString(dbConnectText);
            SQConnection.Open();
            SQCommand.Connection = SQConnection;
            SQCommand.CommandText = SQLString;
            // Returns the first column of the first row, or null when there are no rows.
            object obj = SQCommand.ExecuteScalar();
            return obj;
        }
        catch (SQLiteException ex)
        {
            ErrorLogger.LogError(string.Format(ResourceStrings2.GetString(-1056036855), dbConnectText), ex.Message + "<br>" + SQLString);
            return null;
        }
        finally
        {
            SQCommand.Dispose();
            SQConnection.Close();
        }
    }

    /// <summary>
    /// 执行SQLite语句
    /// </summary>
    /// <param name="dbConnectText">数据库连接字符串</param>
    /// <param name="ctextType">命令类型(存储过程,命令文本或其它)</param>
    /// <param name="SQLString">SQLite语句</param>
    /// <returns>返回数据语句所受影响到的行数</returns>
    public int ExecuteCommand(string dbConnectText, CommandType ctextType, string SQLString)
    {
        SQLiteConnection SQConnection = new SQLiteConnection();
        SQLiteCommand SQCommand = new SQLiteCommand();
        try
        {
            SQConnection.ConnectionString = ConnectionResolver.GetConnectionString(dbConnectText);
            SQConnection.Open();
            SQCommand.Connection = SQConnection;
            SQCommand.CommandType = ctextType;
            SQCommand.CommandText = SQLString;
            int val = SQCommand.ExecuteNonQuery();
            return val;
        }
        catch (SQLiteException ex)
        {
            ErrorLogger.LogError(string.Format(ResourceStrings2.GetString(-1056036812), dbConnectText), ex.Message + "<br>" + SQLString);
            // A logged failure also returns 0, so callers cannot tell it apart from a statement
            // that changed no rows.
            return 0;
        }
        finally
        {
            // The command is disposed and the connection closed on every path, including the early
            // returns and exceptions that are not caught.
            SQCommand.Dispose();
            SQConnection.Close();
        }
    }

    /// <summary>
    /// 测试
    /// </summary>
    /// <returns></returns>
    public bool TestConnection(string strConn)
    {
        SQLiteConnection SQConnection = new SQLiteConnection();
        try
        {
            // Unlike the Execute methods, the string is used directly without ConnectionResolver,
            // and any exception, not only SQLiteException, yields false.
            SQConnection.ConnectionString = (strConn);
            SQConnection.Open();
            // Closing right after Open means success only shows that the connection could be
            // opened.
            SQConnection.Close();
            return true;
        }
        catch
        {
            return false;
        }
    }
    #endregion

    #region 辅助函数
    /// <summary>
    /// 把SQLite文件路径换成具体路径
    /// </summary>
    /// <param name="strSource"></param>
    /// <returns></returns>
    public string ReplaceSQLitePath(string strSource)
    {
        // Replaces every literal occurrence of one resource string with another, with no regex and
        // no case folding.
        strSource = strSource.Replace(ResourceStrings2.GetString(-1056036767), ResourceStrings2.GetString(-1056036759));
        return strSource;
    }
    #endregion
}
