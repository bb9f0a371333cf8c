/*
 * Tests the diagram designer: saving and reloading a design, the main window's toolbar acting on
 * the active diagram, hit-testing and deleting tables on a diagram, running the generated script
 * on SQLite, and writing the XML config and .pdm files. TwoTableDesign builds the fixture these
 * tests share with ImportTests. ClickAndCloseDialog lets a test handle a modal dialog from
 * Application.Idle while the click that opened it is still blocked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Melvedor.Tests
{
    public class DesignerTests
    {
        /// <summary>
        /// Orders sits at (40,50) with a single key Id and a String(30) column whose default is
        /// 'anon'. Items sits at (300,60) with a key made of Id and OrderId, plus a nullable Price
        /// whose default is "0".
        /// </summary>
        internal static Database TwoTableDesign()
        {
            Database database = new Database();
            database.Name = "Shop";
            database.Describe = "orders and items";
            database.AddTable(NewTable("Orders", 40, 50, Col("Id", "Int", 0, true, false, null), Col("Customer", "String", 30, false, false, "'anon'"), Col("Placed", "DateTime", 0, false, true, null)));
            database.AddTable(NewTable("Items", 300, 60, Col("Id", "Long", 0, true, false, null), Col("OrderId", "Int", 0, true, false, null), Col("Price", "Decimal", 0, false, true, "0")));
            return database;
        }

        private static Table NewTable(string name, int x, int y, params Column[] columns)
        {
            Table table = new Table();
            table.Name = name;
            table.X = x;
            table.Y = y;
            table.Columns.AddRange(columns);
            return table;
        }

        /// <summary>
        /// The arguments run primary, then nullable, then the default text.
        /// </summary>
        private static Column Col(string name, string type, int length, bool primary, bool nullable, string defaultValue)
        {
            Column column = new Column();
            column.Name = name;
            column.Type = type;
            column.Length = length;
            column.Primary = primary;
            column.Null = nullable;
            column.Default = defaultValue;
            return column;
        }

        [Fact]
        public void SaveAndLoadRoundTripTheDesignAndSavingAgainReplacesIt()
        {
            Database design = TwoTableDesign();
            // A fresh temp path is used, so loading can only see what this test saved.
            design.Path = TestDatabases.NewSqliteFile();
            // The markup in Describe checks that angle brackets survive the round trip.
            design.Tables[1].Columns[2].Describe = "<b>net</b> price";
            design.Tables[1].Columns[2].Auto = true;
            new DatabaseStorage().SaveDatabase(design);
            design.DeleteTable("Orders");
            design.Tables[0].X = 99;
            // The second save goes to the same path after Orders is removed and Items is moved to
            // X 99. The checks below need it to replace the first save, not add to it.
            new DatabaseStorage().SaveDatabase(design);

            Database loaded = new DatabaseStorage().LoadDatabase(design.Path);

            Assert.Equal("Shop", loaded.Name);
            Assert.Equal("orders and items", loaded.Describe);
            // Single fails if Orders from the first save is still stored.
            Table items = Assert.Single(loaded.Tables);
            Assert.Equal(new object[] { "Items", 99, 60 }, new object[] { items.Name, items.X, items.Y });
            Assert.Equal(new[] { "Id", "OrderId", "Price" }, items.Columns.Select(c => c.Name));
            Column price = items.Columns[2];
            // Every field of Price must come back, including Auto, which the fixture does not set.
            Assert.Equal(new object[] { "Decimal", 0, false, true, true, "0", "<b>net</b> price" },
                new object[] { price.Type, price.Length, price.Primary, price.Null, price.Auto, price.Default, price.Describe });
            // OrderId keeps its key part and stays NOT NULL.
            Assert.True(items.Columns[1].Primary);
            Assert.False(items.Columns[1].Null);
        }

        [Fact]
        public void ToolbarActsOnTheDesignShownLastAndAfterASwitchOnTheOneSwitchedTo()
        {
            Database shop = TwoTableDesign(), hr = TwoTableDesign();
            hr.Name = "HR";
            using (MainForm main = Database.Open("."))
            {
                main.Show();
                DockPanel panel = main.Controls.OfType<DockPanel>().Single();
                // toolStripButton5 opens a modal dialog titled SQL脚本- followed by the name of the
                // design it acts on.
                ToolStripItem script = main.Controls.OfType<ToolStrip>().Single().Items["toolStripButton5"];
                TableDiagramForm shopDiagram = new TableDiagramForm(shop, ".") { Text = shop.Name };
                shopDiagram.Show(panel);
                // HR is the diagram shown last, so it is the active one.
                new TableDiagramForm(hr, ".") { Text = hr.Name }.Show(panel);

                Assert.Equal("SQL脚本-HR", ClickAndCloseDialog(script.PerformClick, null));
                // After Shop is activated, the same button must switch to Shop's design.
                shopDiagram.Activate();
                Assert.Equal("SQL脚本-Shop", ClickAndCloseDialog(script.PerformClick, null));
            }
        }

        /// <summary>
        /// Clicks, and in the modal dialog that the click opens, does inDialog (when not null), then
        /// closes it; returns the dialog's title.
        /// </summary>
        internal static string ClickAndCloseDialog(Action click, Action<Form> inDialog)
        {
            // click() does not return while the dialog's modal loop is running. That loop raises
            // Application.Idle, and the handler records the title, runs inDialog and closes the
            // dialog, which lets click() return. If no modal form is open, title stays null.
            string title = null;
            EventHandler close = (sender, e) =>
            {
                // The main form may also be open, so the last modal form is taken as the one the
                // click just opened.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    title = dialog.Text;
                    inDialog?.Invoke(dialog);
                    dialog.Close();
                }
            };
            Application.Idle += close;
            click();
            // Unsubscribing stops later idle events from closing dialogs that other code opens.
            Application.Idle -= close;
            return title;
        }

        [Fact]
        public void DiagramFindsTheTopmostTableAtAPointAndDeletesIt()
        {
            Database design = TwoTableDesign();
            // Moving Items to X 60 makes it overlap Orders, which starts at (40,50).
            design.Tables[1].X = 60;
            using (TableDiagramForm diagram = new TableDiagramForm(design, "."))
            {
                // Both tables cover (70,70). Items is returned because it comes later in the list,
                // so it lies on top.
                Assert.Same(design.Tables[1], diagram.TableAt(new Point(70, 70)));
                Assert.Same(design.Tables[0], diagram.TableAt(new Point(45, 55)));
                // Together with the next line, this puts Orders' bottom edge between 125 hits and
                // 127 misses, that is 50 plus four 18-pixel rows plus a few pixels.
                Assert.Same(design.Tables[0], diagram.TableAt(new Point(45, 50 + 18 * 4 + 3)));
                Assert.Null(diagram.TableAt(new Point(45, 50 + 18 * 4 + 5)));

                diagram.DeleteTable(design.Tables[0]);

                Assert.Equal(new[] { "Items" }, diagram.GetDatabase().Tables.Select(t => t.Name));
                // Items starts at X 60, so once Orders is deleted nothing lies under X 45.
                Assert.Null(diagram.TableAt(new Point(45, 55)));
            }
        }

        [Fact]
        public void ScriptRunOnSqliteCreatesTheTablesWithTheirKeysAndDefaults()
        {
            string file = TestDatabases.NewSqliteFile();
            using (ConnectionForm form = new ConnectionForm(new TableDiagramForm(TwoTableDesign(), ".")))
            {
                // RunScript creates the tables in the SQLite file that the connection string
                // names.
                form.RunScript(DatabaseKind.SQLite, TestDatabases.Sqlite(file));
            }

            SqliteDatabase db = new SqliteDatabase(TestDatabases.Sqlite(file));
            DataTable items = db.ExecuteTable(CommandType.Text, "PRAGMA table_info(Items)");
            Assert.Equal(new[] { "Id|bigint|1|1", "OrderId|int|1|2", "Price|decimal|0|0" },
                items.Rows.Cast<DataRow>().Select(r => string.Join("|", r["name"], r["type"].ToString().ToLower(), r["notnull"], r["pk"])));
            DataTable orders = db.ExecuteTable(CommandType.Text, "PRAGMA table_info(Orders)");
            Assert.Equal("varchar(30)", orders.Rows[1]["type"]);
            // The String length becomes varchar(30), and the default keeps its quotes.
            Assert.Equal("'anon'", orders.Rows[1]["dflt_value"]);
        }

        [Fact]
        public void ScriptOnAConnectionThatCannotOpenFails()
        {
            using (ConnectionForm form = new ConnectionForm(new TableDiagramForm(TwoTableDesign(), ".")))
            {
                // FailIfMissing with a directory that does not exist makes opening fail. The test
                // only needs an exception to leave RunScript.
                Assert.ThrowsAny<Exception>(() => form.RunScript(DatabaseKind.SQLite, "Data Source=/nonexistent/dir/x.db;Version=3;FailIfMissing=True"));
            }
        }

        [Fact]
        public void ConfigAndPdmFilesHoldTheTablesColumnsAndKeys()
        {
            string folder = Path.Combine(Path.GetTempPath(), "melvedor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Config config = new Config();
            config.Path = folder;
            config.Database = TwoTableDesign();

            // GenerateAll writes UMLConfig.xml into config.Path.
            CodeGenerator.GenerateAll(config, "UMLConfig.xml");
            ScriptExporter.WriteScriptFile(Path.Combine(folder, "Shop.pdm"), config.Database);

            XDocument xml = XDocument.Load(Path.Combine(folder, "UMLConfig.xml"));
            Assert.Equal(new[] { "Orders", "Items" }, xml.Descendants("Table").Select(t => (string)t.Element("Name")));
            Assert.Equal(new[] { "Id", "OrderId", "Price" }, xml.Descendants("Table").Last().Descendants("Column").Select(e => (string)e.Element("Name")));

            // The .pdm file puts its elements in namespaces named attribute, object and
            // collection.
            XNamespace a = "attribute", o = "object", c = "collection";
            XDocument pdm = XDocument.Load(Path.Combine(folder, "Shop.pdm"));
            XElement itemsTable = pdm.Descendants(o + "Table").Single(t => (string)t.Element(a + "Code") == "Items");
            // This maps each column's Id to its name so the key's Ref values can be resolved.
            // ToDictionary throws on a repeated Id, so column Ids must also be unique within the
            // table.
            Dictionary<string, string> ids = itemsTable.Element(c + "Columns").Elements(o + "Column").ToDictionary(e => (string)e.Attribute("Id"), e => (string)e.Element(a + "Name"));
            Assert.Equal(new[] { "Id", "OrderId", "Price" }, ids.Values);
            Assert.Equal(new[] { "bigint", "int", "decimal" }, itemsTable.Descendants(a + "DataType").Select(e => e.Value));
            // Mandatory is 1 for the NOT NULL key columns and 0 for the nullable Price.
            Assert.Equal(new[] { "1", "1", "0" }, itemsTable.Descendants(a + "Mandatory").Select(e => e.Value));
            XElement key = itemsTable.Element(c + "Keys").Element(o + "Key");
            Assert.Equal(new[] { "Id", "OrderId" }, key.Descendants(o + "Column").Select(r => ids[(string)r.Attribute("Ref")]));
            // The table's PrimaryKey must point by Ref to the Id of the key listed above.
            Assert.Equal((string)key.Attribute("Id"), (string)itemsTable.Element(c + "PrimaryKey").Element(o + "Key").Attribute("Ref"));
        }
    }
}
