using System;
using System.Linq;
using Npgsql;
using Xunit;

namespace Melvedor.Tests
{
    public class ImportTests
    {
        [Fact]
        public void PostgreSqlImportReadsColumnsTypesKeysAndNullability()
        {
            string table = "orders_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Execute("CREATE TABLE " + table + " (id integer PRIMARY KEY, customer varchar(40) NOT NULL DEFAULT 'anon', placed timestamp, total numeric(10,2))");
            try
            {
                Table imported = new Table();
                imported.Name = table;
                ConnectionResolver.SetCachedConnection("ImportTestsDb", TestDatabases.PostgreSql);

                UML.UtilityHolder.dm(imported, "ImportTestsDb");

                Assert.Equal(new[] { "id|Int|0|True|False", "customer|String|40|False|False", "placed|DateTime|0|False|True", "total|Decimal|0|False|True" },
                    imported.Columns.Select(c => string.Join("|", c.Name, c.Type, c.Length, c.Primary, c.Null)));
                Assert.StartsWith("'anon'", imported.Columns[1].Default);

                Table missing = new Table();
                missing.Name = table + "_none";
                Assert.Throws<InvalidOperationException>(() => UML.UtilityHolder.dm(missing, "ImportTestsDb"));
            }
            finally
            {
                Execute("DROP TABLE " + table);
            }
        }

        private static void Execute(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(TestDatabases.PostgreSql))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
