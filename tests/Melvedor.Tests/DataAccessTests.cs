/*
 * Exercises the data-access layer against a new SQLite file for each test and against the MySQL
 * server that TestDatabases.MySql names. The SQLite tests drive the fluent insert, select, update
 * and delete builders and the raw command helpers on a people table. The MySQL tests use a
 * randomly named table that is dropped in finally. Execute is a small helper that runs one
 * statement on that server and returns the first cell, and ToolTests reuses it.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Xunit;

namespace Melvedor.Tests
{
    public class DataAccessTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// SQLite file through this field.
        /// </summary>
        private readonly string conn = TestDatabases.Sqlite(TestDatabases.NewSqliteFile());

        private SqliteDatabase CreatePeople()
        {
            SqliteDatabase db = new SqliteDatabase(conn);
            // The table has no key, so each assertion finds rows only by the column values it
            // filters on.
            db.ExecuteCommand(CommandType.Text, "CREATE TABLE people (id INTEGER, name TEXT, age INTEGER)");
            return db;
        }

        private static void AddPerson(SqliteDatabase db, int id, string name, int age)
        {
            // ExecSql's row count is dropped here, because callers only need the row to exist.
            db.Insert("people").Append("id", id, ParameterType.Int).Append("name", name, ParameterType.Varchar).Append("age", age, ParameterType.Int).ExecSql();
        }

        [Fact]
        public void SqliteDatabaseInsertsSelectsUpdatesAndDeletes()
        {
            SqliteDatabase db = CreatePeople();
            // Count on an insert gives the number of rows written, here 1.
            Assert.Equal(1, db.Insert("people").Append("id", 1, ParameterType.Int).Append("name", "Ann", ParameterType.Varchar).Append("age", 30, ParameterType.Int).Count());
            AddPerson(db, 2, "Bob", 40);

            // DataTable is reached only through SQLiteSelectBuilder, so the cast also checks that
            // CreateSelect on a SqliteDatabase returns that type.
            DataTable all = ((SQLiteSelectBuilder)db.CreateSelect("people", "*")).DataTable();
            Assert.Equal(2, all.Rows.Count);
            // Add on a select adds an equality condition, so this reads name where id = 2.
            Assert.Equal("Bob", db.CreateSelect("people", "name").Add("id", 2, ParameterType.Int).ExecScalar());

            // Append sets age, and Where limits the change to Ann's row.
            Assert.Equal(1, db.CreateUpdate("people").Append("age", 31, ParameterType.Int).Where("name", "Ann", ParameterType.Varchar).Count());
            // On a delete builder, Append supplies the condition id = 2, not a value to set.
            Assert.Equal(1, db.CreateDelete("people").Append("id", 2, ParameterType.Int).Count());

            Assert.Equal(1, db.ExecuteTable(CommandType.Text, "SELECT * FROM people").Rows.Count);
            // The expected value is a boxed int, so this passes only if GetScalar yields an Int32
            // rather than SQLite's Int64.
            Assert.Equal(31, db.GetScalar(CommandType.Text, "SELECT age FROM people"));
            // MAX over no rows is NULL in SQL, and GetScalar is expected to turn that into 0.
            Assert.Equal(0, db.GetScalar(CommandType.Text, "SELECT MAX(age) FROM people WHERE age > 99"));
            Assert.Equal("Ann", db.ExecuteScalar(CommandType.Text, "SELECT name FROM people"));
            using (IDataReader reader = db.ExecuteReader(CommandType.Text, "SELECT name FROM people"))
            {
                Assert.True(reader.Read());
                Assert.Equal("Ann", reader.GetString(0));
            }
            // TestConnection takes its own connection string and returns true when that file can
            // be opened.
            Assert.True(db.TestConnection(conn));
        }

        [Fact]
        public void SqliteSelectJoinsConditionsWithAndThenOrdersAndLimits()
        {
            SqliteDatabase db = CreatePeople();
            AddPerson(db, 1, "Ann", 30);
            AddPerson(db, 2, "Bob", 30);
            AddPerson(db, 3, "Ann", 40);
            AddPerson(db, 4, "Cid", 50);

            // Only id 3 is both Ann and 40. An OR of the two conditions would also match id 1, so
            // the answer 3 shows the conditions are joined with AND. SQLite INTEGER values come
            // back as long.
            Assert.Equal(3L, db.CreateSelect("people", "id").Add("name", "Ann", ParameterType.Varchar).Add("age", 40, ParameterType.Int).ExecScalar());

            // Age 30 matches ids 1 and 2. Descending order with Top(1) leaves 2.
            IStatementBuilder ordered = db.CreateSelect("people", "id").Add("age", 30, ParameterType.Int).OrderBy("id DESC").Top(1);
            Assert.Equal(2L, ordered.ExecScalar());

            // Over ids 1 to 4 in order, Limit(1, 2) gives 2 and 3: it skips one row and takes two.
            DataTable page = ((SQLiteSelectBuilder)db.CreateSelect("id").From("people").OrderBy("id").Limit(1, 2)).DataTable();
            Assert.Equal(new object[] { 2L, 3L }, new object[] { page.Rows[0][0], page.Rows[1][0] });
        }

        [Fact]
        public void SqliteUpdateCanSetTheColumnItTests()
        {
            SqliteDatabase db = CreatePeople();
            AddPerson(db, 1, "Ann", 30);
            AddPerson(db, 2, "Bob", 30);

            // The same column is both set and tested. The checks below show that only Ann's row
            // becomes Eve and Bob's row is left unchanged.
            Assert.Equal(1, db.CreateUpdate("people").Append("name", "Eve", ParameterType.Varchar).Where("name", "Ann", ParameterType.Varchar).Count());

            Assert.Equal("Eve", db.ExecuteScalar(CommandType.Text, "SELECT name FROM people WHERE id = 1"));
            Assert.Equal("Bob", db.ExecuteScalar(CommandType.Text, "SELECT name FROM people WHERE id = 2"));
        }

        [Fact]
        public void MySqlInsertBuilderWritesRowsAndSkipsNullValues()
        {
            // An eight-character random suffix keeps this table apart from any other table on the
            // shared server.
            string table = "people_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // name's default 'none' makes a skipped value visible. The unsigned TINYINT holds 200,
            // which a signed byte could not.
            Execute("CREATE TABLE " + table + " (id INT, name VARCHAR(20) DEFAULT 'none', born DATETIME, level TINYINT UNSIGNED)");
            try
            {
                DateTime born = new DateTime(1990, 5, 6, 7, 8, 9);
                Assert.Equal(1, new MySqlInsertBuilder(TestDatabases.MySql, table).Append("id", 1, ParameterType.Int).Append("name", "Ann", ParameterType.Varchar).Append("born", born, ParameterType.DateTime).Append("level", (byte)200, ParameterType.Byte).Count());
                // name is passed as null. The check below reads back 'none', so the builder leaves
                // the column out and the server fills in its default.
                Assert.Equal(1, new MySqlInsertBuilder(TestDatabases.MySql, table).Append("id", 2, ParameterType.Int).Append("name", null, ParameterType.Varchar).ExecSql());

                // born carries seconds, so this match confirms the DateTime was stored to the
                // second.
                Assert.Equal("Ann", Execute("SELECT name FROM " + table + " WHERE id = 1 AND born = '1990-05-06 07:08:09' AND level = 200"));
                Assert.Equal("none", Execute("SELECT name FROM " + table + " WHERE id = 2"));
                // An unknown column reaches the server, and its MySqlException comes out of
                // ExecSql.
                Assert.Throws<MySqlException>(() => new MySqlInsertBuilder(TestDatabases.MySql, table).Append("missing", 1, ParameterType.Int).ExecSql());
            }
            finally
            {
                Execute("DROP TABLE " + table);
            }
        }

        [Fact]
        public void SqlServerAndOracleAnswerFalseForAServerThatIsNotThere()
        {
            Assert.IsType<SqlDatabaseAccess>(DataAccessFactory.CreateProvider(DatabaseKind.SqlServer));
            // Nothing listens on port 1. TestConnection must answer false instead of throwing, and
            // the two-second timeout keeps the wait short.
            Assert.False(new SqlDatabaseAccess().TestConnection("Server=localhost,1;Database=x;User Id=x;Password=x;Connect Timeout=2"));
            // The cast also checks that the factory returns OracleDatabaseAccess for the Oracle
            // kind.
            Assert.False(((OracleDatabaseAccess)DataAccessFactory.CreateProvider(DatabaseKind.Oracle)).TestConnection("Data Source=localhost:1/x;User Id=x;Password=x"));
        }

        /// <summary>
        /// Each call opens its own connection. For DDL statements ExecuteScalar returns null, and
        /// callers ignore it.
        /// </summary>
        internal static object Execute(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(TestDatabases.MySql))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
