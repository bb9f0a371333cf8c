/*
 * Maps the application's generic ParameterType values to SQL Server SqlDbType values for the SQL
 * Server builders, falling back to VarChar.
 */
using System;
using System.Data.SqlClient;
using System.Data;

    internal sealed class SqlDbTypeMapper {
        /// <summary>
        /// The class holds no state, so callers use the static ToSqlDbType and never need an
        /// instance.
        /// </summary>
        public SqlDbTypeMapper() {

        }

        /// <summary>
        /// Example: ParameterType.Money maps to SqlDbType.Float and Memo to Text, so money values
        /// are sent as floating point. A ParameterType with no case below keeps the initial
        /// VarChar.
        /// </summary>
        public static SqlDbType ToSqlDbType(ParameterType type) {
            SqlDbType sqlType = SqlDbType.VarChar;
            switch(type) {
                case ParameterType.Chars:
                    sqlType = SqlDbType.Char; break;
                case ParameterType.Varchar:
                    sqlType = SqlDbType.VarChar; break;
                case ParameterType.Int:
                    sqlType = SqlDbType.Int; break;
                case ParameterType.Memo:
                    sqlType = SqlDbType.Text; break;
                case ParameterType.Datetime:
                    sqlType = SqlDbType.DateTime; break;
                case ParameterType.Money:
                    sqlType = SqlDbType.Float; break;
                case ParameterType.Bool:
                    sqlType = SqlDbType.Bit; break;
                case ParameterType.Binary:
                    sqlType = SqlDbType.Binary; break;
                case ParameterType.Decimal:
                    sqlType = SqlDbType.Decimal; break;
                case ParameterType.Int16:
                    sqlType = SqlDbType.SmallInt; break;
                case ParameterType.Int64:
                    sqlType = SqlDbType.BigInt; break;
            }
            return sqlType;
        }
    }
