/*
 * Writes one log row per call through the insert builder returned by
 * DataAccessFactory.GetProvider. Every method takes a table name and a message, generates a fresh
 * id, and appends five values (table name, id, current time, message and a level string) before
 * calling ExecSql. The methods differ only in the second Insert argument and the level string.
 * Nothing here catches exceptions, so a failure while writing the log row propagates to the
 * caller, including the catch blocks in the access classes that call LogError.
 */
using System;
using System.Text;

/// <summary>
/// 日志操作
/// </summary>
internal static class ErrorLogger
{
    /// <summary>
    /// The query and update classes call this to record an OracleException with its SQL text;
    /// tablename carries their label, declared as a String of size 200.
    /// </summary>
    public static void LogError(string tablename, string message)
    {
        // A new code for each row, stored in a Char value declared with size 32.
        string tid = StringUtils.GenerateRandomCode();
        // The target, column names and level all come from resource strings. DateTime.Now is local
        // time, and message is declared with size 600.
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033087))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033252), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// Same row layout and Insert arguments as LogError; only the level string differs.
    /// </summary>
    public static void LogDebug(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033087))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033264), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// Same row layout and Insert arguments as LogError; only the level string differs.
    /// </summary>
    public static void LogFatal(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033087))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033240), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// Writes the same level string as LogOperationInfo but passes the second Insert argument
    /// shared by the first four methods.
    /// </summary>
    public static void LogInfo(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033087))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033221), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// From here on, the methods pass a different second Insert argument than the first four do;
    /// the first argument is unchanged.
    /// </summary>
    public static void LogWarn(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033207))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033189), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// Identical to LogInfo except for the second Insert argument.
    /// </summary>
    public static void LogOperationInfo(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033207))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033221), ParameterType.String, 20)
              .ExecSql();
    }

    /// <summary>
    /// Same Insert arguments as LogWarn, with its own level string.
    /// </summary>
    public static void LogOperation(string tablename, string message)
    {
        string tid = StringUtils.GenerateRandomCode();
        DataAccessFactory.GetProvider()
              .Insert(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056033207))
              .Append(ResourceStrings2.GetString(-1056033076), tablename, ParameterType.String, 200)
              .Append(ResourceStrings2.GetString(-1056033062), tid, ParameterType.Char, 32)
              .Append(ResourceStrings2.GetString(-1056033050), DateTime.Now, ParameterType.DateTime)
              .Append(ResourceStrings2.GetString(-1056033036), message, ParameterType.String, 600)
              .Append(ResourceStrings2.GetString(-1056033278), ResourceStrings2.GetString(-1056033176), ParameterType.String, 20)
              .ExecSql();
    }
}
