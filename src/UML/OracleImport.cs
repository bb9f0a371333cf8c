using System.Data.OracleClient;
using Melvedor;

namespace UML
{
    /// <summary>
    /// ImportTable's Oracle import: reads the columns of the table called table.Name (Oracle keeps
    /// unquoted names in upper case) from user_tab_columns and its primary-key constraint, over the
    /// connection cached under name, and adds them to the table.
    /// </summary>
    internal static class OracleImport
    {
        private const string ColumnsSql =
            "SELECT c.column_name, c.data_type, c.char_length, c.nullable, c.data_default, " +
            "(SELECT COUNT(*) FROM user_constraints k JOIN user_cons_columns kc ON kc.constraint_name = k.constraint_name " +
            "WHERE k.constraint_type = 'P' AND k.table_name = c.table_name AND kc.column_name = c.column_name) " +
            "FROM user_tab_columns c WHERE c.table_name = UPPER(:tableName) ORDER BY c.column_id";

        public static void ImportColumns(Table table, string name)
        {
            using (OracleConnection conn = new OracleConnection(ConnectionResolver.GetConnectionString(name)))
            using (OracleCommand cmd = new OracleCommand(ColumnsSql, conn))
            {
                cmd.Parameters.Add(new OracleParameter("tableName", table.Name));
                conn.Open();
                using (OracleDataReader reader = cmd.ExecuteReader())
                {
                    PostgreSqlImport.AddColumns(table, reader);
                }
            }
        }
    }
}
