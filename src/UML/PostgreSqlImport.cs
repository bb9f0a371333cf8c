using System;
using Melvedor;
using Npgsql;

namespace UML
{
    /// <summary>
    /// ImportTable's PostgreSQL import: reads the columns of the table called table.Name from
    /// information_schema, over the connection cached under name, and adds them to the table.
    /// </summary>
    internal static class PostgreSqlImport
    {
        private const string ColumnsSql =
            "SELECT c.column_name, c.data_type, c.character_maximum_length, c.is_nullable, c.column_default, " +
            "EXISTS (SELECT 1 FROM information_schema.table_constraints t " +
            "JOIN information_schema.key_column_usage k ON k.constraint_schema = t.constraint_schema AND k.constraint_name = t.constraint_name " +
            "WHERE t.constraint_type = 'PRIMARY KEY' AND t.table_schema = c.table_schema AND t.table_name = c.table_name " +
            "AND k.column_name = c.column_name) AS is_primary " +
            "FROM information_schema.columns c WHERE c.table_schema = current_schema() AND c.table_name = @table " +
            "ORDER BY c.ordinal_position";

        public static void ImportColumns(Table table, string name)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionResolver.GetConnectionString(name)))
            using (NpgsqlCommand cmd = new NpgsqlCommand(ColumnsSql, conn))
            {
                cmd.Parameters.AddWithValue("table", table.Name);
                conn.Open();
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    AddColumns(table, reader);
                }
            }
        }

        /// <summary>
        /// Adds a Column for each row of a catalog query whose fields are, in order: name, type,
        /// length, nullable ("YES"/"Y"), default and primary key. A table the catalog does not
        /// hold is an error.
        /// </summary>
        internal static void AddColumns(Table table, System.Data.IDataReader reader)
        {
            int count = 0;
            while (reader.Read())
            {
                Column column = new Column();
                column.Name = reader.GetString(0);
                column.Type = DataTypeCatalog.FromDatabaseType(reader.GetString(1));
                column.Length = reader.IsDBNull(2) ? 0 : Convert.ToInt32(reader.GetValue(2));
                column.Null = reader.GetString(3).StartsWith("Y");
                column.Default = reader.IsDBNull(4) ? string.Empty : Convert.ToString(reader.GetValue(4)).Trim();
                column.Primary = Convert.ToBoolean(reader.GetValue(5));
                table.AddColumn(column);
                count++;
            }
            if (count == 0)
            {
                throw new InvalidOperationException("没有找到表 " + table.Name + "。");
            }
        }
    }
}
