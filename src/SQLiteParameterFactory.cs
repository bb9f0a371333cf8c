/*
 * Creates the SQLiteParameter objects that the SQLite builders add to their commands, each named
 * "@"+paraName to match the "@column" placeholders those builders write. CreateParameter picks a
 * DbType from the ParameterType. CreateSizedParameter also sets Size and HTML-encodes String
 * values. Both start from DbType.String, so any name their switch does not list is sent as a
 * string.
 */
using System;
using System.Data;
using System.Data.SQLite;

internal sealed class SQLiteParameterFactory
{
    public SQLiteParameterFactory()
    {
    }
    /// <summary>
    /// 创建一个参数
    /// </summary>
    /// <param name="paraName">参数名</param>
    /// <param name="paraType">参数类型</param>
    /// <param name="paraValue">参数值</param>
    /// <returns>一个参数对象</returns>
    public static SQLiteParameter CreateParameter(string paraName, ParameterType paraType, object paraValue)
    {
        // Unlisted names keep this default: for example, ParameterType.Int64 gives DbType.String,
        // while Long gives DbType.Int64.
        DbType dbType = DbType.String;
        switch (paraType)
        {
            case ParameterType.Int:
                dbType = DbType.Int32;
                break;
            case ParameterType.Varchar:
                dbType = DbType.String;
                break;
            case ParameterType.DateTime:
                dbType = DbType.DateTime;
                break;
            case ParameterType.Float:
                dbType = DbType.Double;
                break;
            case ParameterType.Bool:
                // Bool is sent as DbType.Byte, a one-byte integer.
                dbType = DbType.Byte;
                break;
            case ParameterType.Binary:
                dbType = DbType.Binary;
                break;
            case ParameterType.Decimal:
                dbType = DbType.Decimal;
                break;
            case ParameterType.Short:
                dbType = DbType.Int16;
                break;
            case ParameterType.Long:
                dbType = DbType.Int64;
                break;
        }

        SQLiteParameter tmpPara = new SQLiteParameter();
        tmpPara.DbType = dbType;
        tmpPara.Value = paraValue;
        // The update builder passes "w_"+column for conditions, so those parameters come out as
        // "@w_column".
        tmpPara.ParameterName = string.Format("@{0}", paraName);

        return tmpPara;
    }

    /// <summary>        
    /// 创建一个参数
    /// </summary>
    /// <param name="paraName">参数名</param>
    /// <param name="paraType">参数类型</param>
    /// <param name="paraValue">参数值</param>
    /// <param name="size">长度</param>
    /// <returns>一个参数对象</returns>
    public static SQLiteParameter CreateSizedParameter(string paraName, ParameterType paraType, object paraValue, int size)
    {
        DbType dbType = DbType.String;
        switch (paraType)
        {
            // Only Memo and String are listed, and both end as String, so here every name, Int and
            // DateTime included, is sent as a string.
            case ParameterType.Memo:
                dbType = DbType.String;
                break;
            case ParameterType.String:
                // The stored value becomes the HTML-encoded text of paraValue.ToString(), so
                // paraValue must not be null for this type.
                paraValue = StringUtils.HtmlEncodeText(paraValue.ToString());
                dbType = DbType.String;
                break;
        }

        SQLiteParameter tmpPara = new SQLiteParameter();
        tmpPara.DbType = dbType;
        tmpPara.Value = paraValue;
        tmpPara.Size = size;
        tmpPara.ParameterName = string.Format("@{0}", paraName);
        return tmpPara;
    }
}
