/*
 * Saves and loads a design in a SQLite file as three flat tables. Saving first ensures the schema
 * exists and empties all three tables. It then inserts the database row, each table with its list
 * index as Position, and each column with its table's index and its own index. Loading reads the
 * three tables in that order, appending tables by Position and attaching each column to the table
 * at its TablePosition, so the indexes written on save must run contiguously from zero. Both
 * methods open their own SqliteDatabase on a connection string built from the file name.
 */
using System;
using System.Data;

namespace Melvedor
{
    /// <summary>
    /// Keeps a design in the SQLite file at Database.Path: one table for the database, one for its
    /// tables and one for their columns. Saving replaces what the file held; loading reads it back.
    /// Writes go through SqliteDatabase's builders, reads through its ExecuteTable.
    /// </summary>
    internal sealed class DatabaseStorage
    {
        /// <summary>
        /// IF NOT EXISTS makes running these on every save harmless, and running them first lets a
        /// brand-new file accept the deletes and inserts that follow.
        /// </summary>
        private static readonly string[] Schema =
        {
            "CREATE TABLE IF NOT EXISTS DesignDatabase (Id TEXT, Name TEXT, Describe TEXT, Time DATETIME)",
            "CREATE TABLE IF NOT EXISTS DesignTable (Position INTEGER, Id TEXT, Name TEXT, Describe TEXT, X INTEGER, Y INTEGER)",
            "CREATE TABLE IF NOT EXISTS DesignColumn (TablePosition INTEGER, Position INTEGER, Name TEXT, Describe TEXT, Type TEXT, Length INTEGER, DefaultValue TEXT, IsPrimary INTEGER, Nullable INTEGER, IsAuto INTEGER, IndexName TEXT)"
        };

        public void SaveDatabase(Database database)
        {
            SqliteDatabase db = new SqliteDatabase(ConnectionString(database.Path));
            foreach (string sql in Schema)
            {
                db.ExecuteCommand(CommandType.Text, sql);
            }
            // These delete builders carry no conditions and run before any insert, so the file
            // ends up holding only what this save writes.
            db.CreateDelete("DesignColumn").Count();
            db.CreateDelete("DesignTable").Count();
            db.CreateDelete("DesignDatabase").Count();
            db.Insert("DesignDatabase")
                .Append("Id", database.Id, ParameterType.Varchar)
                .Append("Name", database.Name, ParameterType.Varchar)
                .Append("Describe", database.Describe, ParameterType.Varchar)
                .Append("Time", database.Time, ParameterType.DateTime)
                .ExecSql();
            // t is both the list index and the stored Position; e.g. the third table is stored as
            // 2, and its columns carry TablePosition 2.
            for (int t = 0; t < database.Tables.Count; t++)
            {
                Table table = database.Tables[t];
                db.Insert("DesignTable")
                    .Append("Position", t, ParameterType.Int)
                    .Append("Id", table.Id, ParameterType.Varchar)
                    .Append("Name", table.Name, ParameterType.Varchar)
                    .Append("Describe", table.Describe, ParameterType.Varchar)
                    .Append("X", table.X, ParameterType.Int)
                    .Append("Y", table.Y, ParameterType.Int)
                    .ExecSql();
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    Column column = table.Columns[c];
                    // Booleans are stored as 1 or 0, and loading reads any non-zero value back as
                    // true.
                    db.Insert("DesignColumn")
                        .Append("TablePosition", t, ParameterType.Int)
                        .Append("Position", c, ParameterType.Int)
                        .Append("Name", column.Name, ParameterType.Varchar)
                        .Append("Describe", column.Describe, ParameterType.Varchar)
                        .Append("Type", column.Type, ParameterType.Varchar)
                        .Append("Length", column.Length, ParameterType.Int)
                        .Append("DefaultValue", column.Default, ParameterType.Varchar)
                        .Append("IsPrimary", column.Primary ? 1 : 0, ParameterType.Int)
                        .Append("Nullable", column.Null ? 1 : 0, ParameterType.Int)
                        .Append("IsAuto", column.Auto ? 1 : 0, ParameterType.Int)
                        .Append("IndexName", column.Index, ParameterType.Varchar)
                        .ExecSql();
                }
            }
        }

        public Database LoadDatabase(string fileName)
        {
            SqliteDatabase db = new SqliteDatabase(ConnectionString(fileName));
            Database database = new Database();
            // Each DesignDatabase row overwrites the fields, so with several rows the last one
            // read wins, and with none the Database keeps its constructed values.
            foreach (DataRow row in db.ExecuteTable(CommandType.Text, "SELECT * FROM DesignDatabase").Rows)
            {
                database.Id = Text(row["Id"]);
                database.Name = Text(row["Name"]);
                database.Describe = Text(row["Describe"]);
                database.Time = Convert.ToDateTime(row["Time"]);
            }
            foreach (DataRow row in db.ExecuteTable(CommandType.Text, "SELECT * FROM DesignTable ORDER BY Position").Rows)
            {
                Table table = new Table();
                table.Id = Text(row["Id"]);
                table.Name = Text(row["Name"]);
                table.Describe = Text(row["Describe"]);
                table.X = Convert.ToInt32(row["X"]);
                table.Y = Convert.ToInt32(row["Y"]);
                database.Tables.Add(table);
            }
            // Ordering by TablePosition and then Position keeps each table's columns in their
            // saved order. TablePosition indexes the list built just above, so it must name a
            // loaded table.
            foreach (DataRow row in db.ExecuteTable(CommandType.Text, "SELECT * FROM DesignColumn ORDER BY TablePosition, Position").Rows)
            {
                Column column = new Column();
                column.Name = Text(row["Name"]);
                column.Describe = Text(row["Describe"]);
                column.Type = Text(row["Type"]);
                column.Length = Convert.ToInt32(row["Length"]);
                column.Default = Text(row["DefaultValue"]);
                column.Primary = Convert.ToInt32(row["IsPrimary"]) != 0;
                column.Null = Convert.ToInt32(row["Nullable"]) != 0;
                column.Auto = Convert.ToInt32(row["IsAuto"]) != 0;
                column.Index = Text(row["IndexName"]);
                database.Tables[Convert.ToInt32(row["TablePosition"])].Columns.Add(column);
            }
            return database;
        }

        internal static string ConnectionString(string fileName)
        {
            // Gives the Data Source and Version=3 string that SqliteDatabase is given; e.g.
            // design.db gives Data Source=design.db;Version=3;.
            return string.Format("Data Source={0};Version=3;", fileName);
        }

        private static string Text(object value)
        {
            // DBNull becomes null; any other value must be a string, because the cast throws
            // otherwise.
            return value == DBNull.Value ? null : (string)value;
        }
    }
}
