using System;
using System.IO;

// The designer and import tests each click through modal dialogs found in Application.OpenForms,
// so no two tests may run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Melvedor.Tests
{
    /// <summary>
    /// Where the tests find their databases: MariaDB and PostgreSQL on this machine, as .ci/run
    /// starts them (MELVEDOR_MYSQL and MELVEDOR_PG override), and SQLite files made per test.
    /// </summary>
    internal static class TestDatabases
    {
        public static string MySql
        {
            get { return Environment.GetEnvironmentVariable("MELVEDOR_MYSQL") ?? "Server=localhost;Port=3306;Database=melvedor_test;Uid=melvedor;Pwd=melvedor;SslMode=None"; }
        }

        public static string PostgreSql
        {
            get { return Environment.GetEnvironmentVariable("MELVEDOR_PG") ?? "Host=localhost;Port=5432;Database=melvedor_test;Username=melvedor;Password=melvedor"; }
        }

        public static string NewSqliteFile()
        {
            return Path.Combine(Path.GetTempPath(), "melvedor-" + Guid.NewGuid().ToString("N") + ".db");
        }

        public static string Sqlite(string file)
        {
            return string.Format("Data Source={0};Version=3;", file);
        }
    }
}
