/*
 * Makes the MySqlParameters of MySqlInsertBuilder, as SQLiteParameterFactory does for SQLite. Each
 * parameter is named "?" + column, the placeholder that MySqlInsertBuilder writes, so that
 * MySql.Data binds it.
 */
using MySql.Data.MySqlClient;

internal sealed class MySqlParameterFactory
{
    public static MySqlParameter CreateParameter(string paraName, ParameterType paraType, object paraValue)
    {
        // The value is stored exactly as passed, with no conversion, and the MySqlDbType comes
        // from ToMySqlDbType, so a ParameterType the switch does not list is sent as VarChar.
        MySqlParameter para = new MySqlParameter("?" + paraName, ToMySqlDbType(paraType));
        para.Value = paraValue;
        return para;
    }

    /// <summary>
    /// Like CreateParameter with a size; a String value is Html-encoded first, as
    /// SQLiteParameterFactory.CreateSizedParameter does.
    /// </summary>
    public static MySqlParameter CreateSizedParameter(string paraName, ParameterType paraType, object paraValue, int size)
    {
        if (paraType == ParameterType.String)
        {
            // Only String-typed values are encoded; other types keep their value unchanged. With a
            // String type and a null paraValue, ToString throws NullReferenceException before any
            // parameter is made.
            paraValue = StringUtils.HtmlEncodeText(paraValue.ToString());
        }
        MySqlParameter para = CreateParameter(paraName, paraType, paraValue);
        para.Size = size;
        return para;
    }

    private static MySqlDbType ToMySqlDbType(ParameterType type)
    {
        // Several ParameterType members share one MySqlDbType; for example, Int64 and Long both
        // give Int64. Char and Chars map to the String type, while any member not listed here,
        // such as ParameterType.String, falls to the default and becomes VarChar.
        switch (type)
        {
            case ParameterType.Int:
                return MySqlDbType.Int32;
            case ParameterType.Int16:
            case ParameterType.Short:
                return MySqlDbType.Int16;
            case ParameterType.Int64:
            case ParameterType.Long:
                return MySqlDbType.Int64;
            case ParameterType.Byte:
                // Byte maps to the unsigned one-byte type, so its range is 0 to 255 rather than a
                // signed range.
                return MySqlDbType.UByte;
            case ParameterType.Bool:
                return MySqlDbType.Bit;
            case ParameterType.Char:
            case ParameterType.Chars:
                return MySqlDbType.String;
            case ParameterType.Text:
            case ParameterType.Memo:
                return MySqlDbType.Text;
            case ParameterType.DateTime:
            case ParameterType.Datetime:
                return MySqlDbType.DateTime;
            case ParameterType.Decimal:
            case ParameterType.Money:
                return MySqlDbType.Decimal;
            case ParameterType.Double:
                return MySqlDbType.Double;
            case ParameterType.Float:
                return MySqlDbType.Float;
            case ParameterType.Binary:
            case ParameterType.Image:
                return MySqlDbType.Blob;
            default:
                return MySqlDbType.VarChar;
        }
    }
}
