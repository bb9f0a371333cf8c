/*
 * Tests importing a table's columns from the PostgreSQL server. One test calls
 * UML.PostgreSqlImport directly. The other goes from DatabaseInfoForm through the import dialog it
 * opens. Each test creates a randomly named table and drops it in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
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
            // The columns cover a key, a sized string with a default, a nullable timestamp and a
            // numeric without a character length.
            Execute("CREATE TABLE " + table + " (id integer PRIMARY KEY, customer varchar(40) NOT NULL DEFAULT 'anon', placed timestamp, total numeric(10,2))");
            try
            {
                Table imported = new Table();
                imported.Name = table;
                // ImportColumns looks up its connection string by this name, so it has to be
                // cached first.
                ConnectionResolver.SetCachedConnection("ImportTestsDb", TestDatabases.PostgreSql);

                UML.PostgreSqlImport.ImportColumns(imported, "ImportTestsDb");

                // numeric has no character_maximum_length, so AddColumns reads NULL and stores 0.
                // Only NOT NULL columns come out with Null false.
                Assert.Equal(new[] { "id|Int|0|True|False", "customer|String|40|False|False", "placed|DateTime|0|False|True", "total|Decimal|0|False|True" },
                    imported.Columns.Select(c => string.Join("|", c.Name, c.Type, c.Length, c.Primary, c.Null)));
                // PostgreSQL reports a default together with its cast, for example
                // 'anon'::character varying, so only the start is checked.
                Assert.StartsWith("'anon'", imported.Columns[1].Default);

                Table missing = new Table();
                missing.Name = table + "_none";
                // A table the catalog does not hold returns no rows, and AddColumns throws for
                // that.
                Assert.Throws<InvalidOperationException>(() => UML.PostgreSqlImport.ImportColumns(missing, "ImportTestsDb"));
            }
            finally
            {
                Execute("DROP TABLE " + table);
            }
        }

        [Fact]
        public void ImportDialogKeepsANewTableOnlyWhenTheImportFilledIt()
        {
            string table = "staff_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Execute("CREATE TABLE " + table + " (id integer PRIMARY KEY)");
            try
            {
                Database design = DesignerTests.TwoTableDesign();
                // Empty is already in the design, so re-opening it must not add a second copy.
                design.AddTable(new Table { Name = "Empty" });
                using (DatabaseInfoForm form = new DatabaseInfoForm(design))
                {
                    form.Show();
                    ImportThrough(form, table + "_none", "PostgreSQL", TestDatabases.PostgreSql);
                    ImportThrough(form, "Empty", null, null);
                    // A SQLITE import over no connection must not produce the success text 导入成功.
                    Assert.NotEqual("导入成功", ImportThrough(form, "Lite", "SQLITE", null));
                    ImportThrough(form, table, "PostgreSQL", TestDatabases.PostgreSql);
                }

                // The failed, cancelled and SQLITE imports add nothing. Only the real table is
                // appended, after the existing three.
                Assert.Equal(new[] { "Orders", "Items", "Empty", table }, design.Tables.Select(t => t.Name));
                Assert.Equal("id", design.Tables[3].Columns.Single().Name);
            }
            finally
            {
                Execute("DROP TABLE " + table);
            }
        }

        /// <summary>
        /// Types a table name into DatabaseInfoForm and presses 导入; in the ImportTable dialog that
        /// opens, imports from type (none when null), over connection when one is given, then
        /// closes it and returns the dialog's result text.
        /// </summary>
        private static string ImportThrough(DatabaseInfoForm form, string tableName, string type, string connection)
        {
            string result = null;
            // DatabaseInfoForm is expected to hold exactly one TextBox and one Button, and Single
            // fails otherwise.
            form.Controls.OfType<TextBox>().Single().Text = tableName;
            DesignerTests.ClickAndCloseDialog(form.Controls.OfType<Button>().Single().PerformClick, dialog =>
            {
                if (type != null)
                {
                    dialog.Controls.OfType<ComboBox>().Single().Text = type;
                    if (connection != null)
                    {
                        dialog.Controls.OfType<TextBox>().Single().Text = connection;
                    }
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                    // labResult is read while the dialog is still open, before ClickAndCloseDialog
                    // closes it.
                    result = dialog.Controls["labResult"].Text;
                }
            });
            return result;
        }

        /// <summary>
        /// Runs DDL on the PostgreSQL server, each call over its own connection.
        /// </summary>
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
