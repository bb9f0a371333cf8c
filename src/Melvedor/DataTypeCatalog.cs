using System;
using System.Collections.Generic;

namespace Melvedor
{
    /// <summary>
    /// One column type that the designer knows: its name, as Config.SharpType maps it, and the SQL
    /// type that the script and the PDM export write for it.
    /// </summary>
    public class DataType
    {
        private string name;
        private string sqlType;

        public DataType(string name, string sqlType)
        {
            this.name = name;
            this.sqlType = sqlType;
        }

        public string GetName()
        {
            return name;
        }

        public string GetSqlType()
        {
            return sqlType;
        }
    }

    /// <summary>
    /// The column types of TableEditorForm's type list, and how a column's type is written in SQL
    /// or read from a database catalog.
    /// </summary>
    public static class DataTypeCatalog
    {
        private static readonly DataType[] Types =
        {
            new DataType("Int", "int"),
            new DataType("Integer", "int"),
            new DataType("Long", "bigint"),
            new DataType("Int64", "bigint"),
            new DataType("Guid", "int"),
            new DataType("String", "varchar"),
            new DataType("Boolean", "bit"),
            new DataType("Double", "float"),
            new DataType("Float", "real"),
            new DataType("Decimal", "decimal"),
            new DataType("DateTime", "datetime")
        };

        public static List<DataType> LoadDataTypes()
        {
            return new List<DataType>(Types);
        }

        /// <summary>
        /// The column's SQL type; a varchar carries the column's length when it has one, and a type
        /// the catalog lacks is written as it is.
        /// </summary>
        public static string SqlTypeOf(Column column)
        {
            foreach (DataType type in Types)
            {
                if (string.Equals(type.GetName(), column.Type, StringComparison.OrdinalIgnoreCase))
                {
                    return type.GetSqlType() == "varchar" && column.Length > 0 ? "varchar(" + column.Length + ")" : type.GetSqlType();
                }
            }
            return column.Type;
        }

        /// <summary>
        /// The catalog name for a type as PostgreSQL's information_schema or Oracle's views name it,
        /// e.g. "character varying" or "VARCHAR2" gives String; an unknown type is taken as String.
        /// </summary>
        public static string FromDatabaseType(string databaseType)
        {
            string type = databaseType.ToLowerInvariant();
            if (type.StartsWith("timestamp") || type == "date")
                return "DateTime";
            switch (type)
            {
                case "integer":
                case "smallint":
                    return "Int";
                case "bigint":
                    return "Long";
                case "boolean":
                    return "Boolean";
                case "double precision":
                case "binary_double":
                case "float":
                    return "Double";
                case "real":
                case "binary_float":
                    return "Float";
                case "numeric":
                case "number":
                case "decimal":
                    return "Decimal";
                case "uuid":
                    return "Guid";
                default:
                    return "String";
            }
        }
    }
}
