/*
 * Hands out the executor of one database kind. GetProvider returns the one that the App.config
 * setting "DatabaseKind" names; ErrorLogger and StringUtils go through it.
 */
using System;
using System.Configuration;

internal enum DatabaseKind
{
    SqlServer,
    Oracle,
    SQLite
}

internal static class DataAccessFactory
{
    public static ICommandExecutor CreateProvider(DatabaseKind kind)
    {
        switch (kind)
        {
            case DatabaseKind.SqlServer:
                return new SqlDatabaseAccess();
            case DatabaseKind.Oracle:
                return new OracleDatabaseAccess();
            default:
                return new SqliteDatabase();
        }
    }

    public static ICommandExecutor GetProvider()
    {
        return CreateProvider((DatabaseKind)Enum.Parse(typeof(DatabaseKind), ConfigurationManager.AppSettings["DatabaseKind"]));
    }
}
