/*
 * Translates the library's ParameterType values into System.Data.OracleClient OracleType values
 * for every OracleParameter the builders create. Any value without a case falls back to VarChar,
 * the initial value of ot. Several inputs share a target: String and unlisted values give VarChar,
 * and Int and Decimal both give Int32.
 */
using System;
using System.Data.OracleClient;

/// <summary>
/// 对数据库的支持
/// </summary>
internal sealed class OracleTypeMapper
{
    public static OracleType DataType(ParameterType type)
    {
        // Starting as VarChar means a ParameterType with no case below still returns a usable
        // type.
        OracleType ot = OracleType.VarChar;
        switch (type)
        {
            case ParameterType.Char:
                ot = OracleType.Char;
                break;
            case ParameterType.String:
                ot = OracleType.VarChar;
                break;
            case ParameterType.Int:
                ot = OracleType.Int32;
                break;
            case ParameterType.Text:
                ot = OracleType.LongVarChar;
                break;
            case ParameterType.DateTime:
                ot = OracleType.DateTime;
                break;
            case ParameterType.Double:
                ot = OracleType.Double;
                break;
            case ParameterType.Byte:
                ot = OracleType.Byte;
                break;
            case ParameterType.Bool:
                ot = OracleType.BFile;
                break;
            case ParameterType.Float:
                ot = OracleType.Float;
                break;
            case ParameterType.Image:
                ot = OracleType.Int16;
                break;
            case ParameterType.Decimal:
                ot = OracleType.Int32;
                break;
        }
        return ot;
    }

}
