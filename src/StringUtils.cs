/*
 * Collects static string helpers used across the program: HTML and URL coding through HttpUtility,
 * regex cleanup with patterns held in ResourceStrings2, and password hashing. It also covers DES
 * encryption and decryption, DataTable and XML conversion, random codes, mail sending and simple
 * HTTP calls. The DES pair uses the same IV bytes in both methods, so text encrypted by EncryptDes
 * decrypts with DecryptDes and the same key; SendVerificationMail relies on this to read its mail
 * settings. Only the random-code generator is shared state, and it is guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Xml;

/// <summary>
/// 字符串处理的常用方法
/// </summary>
internal static class StringUtils
{
    /// <summary>
    /// Html编码(空字符串原样返回)
    /// </summary>
    public static string HtmlEncodeText(string str)
    {
        // Null and empty strings are returned unchanged, so null stays null; HtmlEncodeNullable
        // behaves the same way.
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        return HttpUtility.HtmlEncode(str);
    }

    /// <summary>
    /// Html解码
    /// </summary>
    public static string HtmlDecodeText(string str)
    {
        return HttpUtility.HtmlDecode(str);
    }

    /// <summary>
    /// Html编码(空字符串原样返回)
    /// </summary>
    public static string HtmlEncodeNullable(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        return HttpUtility.HtmlEncode(str);
    }

    /// <summary>
    /// Html解码
    /// </summary>
    public static string HtmlDecodeString(string str)
    {
        return HttpUtility.HtmlDecode(str);
    }

    /// <summary>
    /// Url解码
    /// </summary>
    public static string UrlDecodeText(string str)
    {
        return HttpUtility.UrlDecode(str);
    }

    /// <summary>
    /// Url编码
    /// </summary>
    public static string UrlEncodeText(string str)
    {
        return HttpUtility.UrlEncode(str);
    }

    /// <summary>
    /// Url解码后整理标记
    /// </summary>
    public static string NormalizeMarkup(string str)
    {
        // Each step works on the previous step's output, so reordering them changes the result.
        // URL decoding runs first, then three case-insensitive regex replacements, then a final
        // literal replacement. That literal replacement uses the same lookup key as the search
        // text in SqliteDatabase.ReplaceSQLitePath.
        str = HttpUtility.UrlDecode(str);
        str = Regex.Replace(str, ResourceStrings2.GetString(-1056041615), ResourceStrings2.GetString(-1056041606), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        str = Regex.Replace(str, ResourceStrings2.GetString(-1056041846), ResourceStrings2.GetString(-1056041831), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        str = Regex.Replace(str, ResourceStrings2.GetString(-1056032312), ResourceStrings2.GetString(-1056041813), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        str = str.Replace(ResourceStrings2.GetString(-1056036767), ResourceStrings2.GetString(-1056041797));
        return str;
    }

    /// <summary>
    /// 去掉匹配的内容
    /// </summary>
    public static string StripMatches(string str)
    {
        string pattern = ResourceStrings2.GetString(-1056041790);
        str = Regex.Replace(str, pattern, string.Empty).Trim();
        return str;
    }

    /// <summary>
    /// 去掉标记
    /// </summary>
    public static string StripTags(string str)
    {
        Regex firstRegex = new Regex(ResourceStrings2.GetString(-1056041770), RegexOptions.IgnoreCase);
        Regex secondRegex = new Regex(ResourceStrings2.GetString(-1056041738), RegexOptions.IgnoreCase);
        Regex thirdRegex = new Regex(ResourceStrings2.GetString(-1056041959), RegexOptions.IgnoreCase);
        Regex fourthRegex = new Regex(ResourceStrings2.GetString(-1056041941), RegexOptions.IgnoreCase);
        Regex fifthRegex = new Regex(ResourceStrings2.GetString(-1056041909), RegexOptions.IgnoreCase);
        // The five patterns are applied in sequence, each removing all its matches,
        // case-insensitively, from the output of the previous one.
        str = firstRegex.Replace(str, string.Empty);
        str = secondRegex.Replace(str, string.Empty);
        str = thirdRegex.Replace(str, string.Empty);
        str = fourthRegex.Replace(str, string.Empty);
        str = fifthRegex.Replace(str, string.Empty);
        return str;
    }

    /// <summary>
    /// 密码加密
    /// </summary>
    public static string HashPassword(string password)
    {
        // A resource-string suffix is appended to the password before hashing, and the hash format
        // is named by a second lookup. Changing either value changes every hash produced, so
        // previously stored hashes would no longer match.
        return FormsAuthentication.HashPasswordForStoringInConfigFile(password + ResourceStrings2.GetString(-1056041873), ResourceStrings2.GetString(-1056041863));
    }

    /// <summary>
    /// DES加密
    /// </summary>
    /// <param name="encryptString">待加密的字符串</param>
    /// <param name="encryptKey">加密密钥(取前8位)</param>
    /// <returns>加密后的Base64字符串</returns>
    public static string EncryptDes(string encryptString, string encryptKey)
    {
        byte[] keyBytes = null;
        byte[] ivBytes = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };
        try
        {
            // Only the first eight characters of the key are used, and a null key or one shorter
            // than eight makes Substring throw. Those characters must also encode to eight UTF-8
            // bytes, the DES key size, which ASCII text does.
            keyBytes = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputBytes = Encoding.UTF8.GetBytes(encryptString);
            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(stream, des.CreateEncryptor(keyBytes, ivBytes), CryptoStreamMode.Write);
            cryptoStream.Write(inputBytes, 0, inputBytes.Length);
            cryptoStream.FlushFinalBlock();
            return Convert.ToBase64String(stream.ToArray());
        }
        catch (Exception ex)
        {
            // Failures are returned, not thrown: the result is a resource-string prefix followed
            // by the exception message, in place of the Base64 text. Only that prefix tells it
            // apart from ciphertext.
            return ResourceStrings2.GetString(-1056042110) + ex.Message;
        }
    }

    /// <summary>
    /// DES解密
    /// </summary>
    /// <param name="decryptString">待解密的Base64字符串</param>
    /// <param name="decryptKey">解密密钥(取前8位)</param>
    /// <returns>解密后的字符串</returns>
    public static string DecryptDes(string decryptString, string decryptKey)
    {
        byte[] keyBytes = null;
        byte[] ivBytes = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };
        byte[] inputBytes = new byte[decryptString.Length];
        try
        {
            keyBytes = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // The input must be Base64 text as produced by EncryptDes. Invalid Base64 or truncated
            // data makes FromBase64String or FlushFinalBlock throw, and the exception is caught
            // and returned as the same prefixed error string.
            inputBytes = Convert.FromBase64String(decryptString);
            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(stream, des.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Write);
            cryptoStream.Write(inputBytes, 0, inputBytes.Length);
            cryptoStream.FlushFinalBlock();
            Encoding encoding = new UTF8Encoding();
            return encoding.GetString(stream.ToArray());
        }
        catch (Exception ex)
        {
            return ResourceStrings2.GetString(-1056042110) + ex.Message;
        }
    }

    /// <summary>
    /// 用默认密钥解密
    /// </summary>
    public static string DecryptWithKey(string decryptString)
    {
        // Uses ConnectionResolver.DefaultKey, the same key EncodingForm encrypts with.
        return DecryptDes(decryptString, ConnectionResolver.DefaultKey);
    }

    /// <summary>
    /// One generator for all codes: instances made in the same tick would share a seed.
    /// </summary>
    private static readonly Random CodeRandom = new Random();

    /// <summary>
    /// 生成编号
    /// </summary>
    public static string GenerateRandomCode()
    {
        lock (CodeRandom)
        {
            // Six date digits (two-digit year, month, day) followed by a number from 1000 to 9998,
            // since Next's upper bound is exclusive, giving a ten-character code. Two codes made
            // on the same day match with a chance of about one in 8999.
            return string.Format("{0}{1}", DateTime.Now.ToString("yyyyMMdd").Substring(2), CodeRandom.Next(1000, 9999));
        }
    }

    /// <summary>
    /// 截取字符串
    /// </summary>
    public static string TruncateText(string str, int length)
    {
        // Strings no longer than length come back as they are. Longer ones are cut to length
        // characters and get a resource-string suffix, so the result can exceed length: "abcdefg"
        // with length 5 gives "abcde" plus the suffix.
        if (str.Length <= length)
        {
            return str;
        }
        return str.Substring(0, length) + ResourceStrings2.GetString(-1056042071);
    }

    /// <summary>
    /// DataTable转成XML(带架构)
    /// </summary>
    public static string DataTableToXml(DataTable table)
    {
        // DataTable.WriteXml refuses a table without a name, so an unnamed table gets a default
        // name from a resource string. This also renames the caller's table.
        if (string.IsNullOrEmpty(table.TableName))
        {
            table.TableName = ResourceStrings2.GetString(-1056042061);
        }
        StringBuilder builder = new StringBuilder();
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Encoding = Encoding.UTF8;
        XmlWriter writer = XmlWriter.Create(builder, settings);
        // WriteSchema embeds the schema, which XmlToDataTable needs because DataTable.ReadXml
        // cannot infer columns from plain XML.
        table.WriteXml(writer, XmlWriteMode.WriteSchema);
        writer.Flush();
        return builder.ToString();
    }

    /// <summary>
    /// XML转成DataTable
    /// </summary>
    public static DataTable XmlToDataTable(string xml)
    {
        StringReader stringReader = new StringReader(xml);
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.ConformanceLevel = ConformanceLevel.Document;
        // DTDs are allowed, but with a null resolver no external resources are fetched while
        // reading.
        settings.ProhibitDtd = false;
        settings.XmlResolver = null;
        XmlReader reader = XmlReader.Create(stringReader, settings);
        DataTable table = new DataTable();
        table.ReadXml(reader);
        return table;
    }

    /// <summary>
    /// 格式化Html
    /// </summary>
    public static string FormatHtml(string html)
    {
        return TextFormatter.Format(html);
    }

    /// <summary>
    /// 发送验证邮件
    /// </summary>
    public static bool SendVerificationMail(string subject, string body, string from, string to)
    {
        bool result = true;
        // The mail settings come from a single scalar read through the data provider, ordered by a
        // resource-string column. If no row is found, the method returns false before any mail
        // object is built.
        object mailConfig = DataAccessFactory.GetProvider().CreateSelect(ResourceStrings2.GetString(-1056032787), ResourceStrings2.GetString(-1056042050), ResourceStrings2.GetString(-1056042035)).OrderBy(ResourceStrings2.GetString(-1056042022)).ExecScalar();
        if (mailConfig == null)
        {
            return false;
        }
        MailSender mail = new MailSender();
        mail.SetFrom(from);
        mail.SetTo(new string[] { to });
        mail.SetIsHtml(true);
        mail.SetSubject(subject);
        mail.SetBody(body);
        string configText = DecryptDes(mailConfig.ToString(), ConnectionResolver.DefaultKey);
        // The decrypted value must have the form host|user|password. Fewer than three parts
        // returns false, and any parts after the third are ignored.
        string[] configParts = configText.Split(new char[] { '|' });
        if (configParts.Length < 3)
        {
            return false;
        }
        mail.SetHost(configParts[0]);
        mail.SetUserName(configParts[1]);
        mail.SetPassword(configParts[2]);
        if (!mail.Send())
        {
            ErrorLogger.LogError(ResourceStrings2.GetString(-1056041999), mail.GetErrorMessage());
            result = false;
        }
        return result;
    }

    /// <summary>
    /// 把对象的公共属性转成排序列表
    /// </summary>
    public static SortedList<string, string> ObjectToSortedList(object obj)
    {
        PropertyInfo[] properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
        // Keys are lower-cased property names, so two public properties whose names differ only in
        // case give the same key and make Add throw. Properties whose value is null are left out,
        // and an indexer property makes GetValue throw because no index is passed.
        SortedList<string, string> list = new SortedList<string, string>(StringComparer.CurrentCultureIgnoreCase);
        foreach (PropertyInfo property in properties)
        {
            if (property.GetValue(obj, null) != null)
            {
                list.Add(property.Name.ToLower(), property.GetValue(obj, null).ToString());
            }
        }
        return list;
    }

    /// <summary>
    /// 提交表单
    /// </summary>
    /// <param name="url">提交地址</param>
    /// <param name="postData">提交的数据</param>
    /// <param name="encodingName">返回内容的编码</param>
    /// <returns>返回的内容</returns>
    public static string PostForm(string url, string postData, string encodingName)
    {
        // A new cookie container on each call means no cookies are kept between calls.
        CookieContainer cookies = new CookieContainer();
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.CookieContainer = cookies;
        request.Method = ResourceStrings2.GetString(-1056042238);
        request.ContentType = ResourceStrings2.GetString(-1056042225);
        Stream requestStream = request.GetRequestStream();
        // The body is always sent as UTF-8, while encodingName is used only to decode the
        // response; an unknown name makes Encoding.GetEncoding throw.
        byte[] data = Encoding.UTF8.GetBytes(postData);
        requestStream.Write(data, 0, data.Length);
        requestStream.Close();
        HttpWebResponse response = request.GetResponse() as HttpWebResponse;
        Stream responseStream = response.GetResponseStream();
        StreamReader reader = new StreamReader(responseStream, Encoding.GetEncoding(encodingName));
        string result = reader.ReadToEnd();
        reader.Close();
        response.Close();
        return result;
    }

    /// <summary>
    /// 读取网页内容
    /// </summary>
    /// <param name="url">地址</param>
    /// <param name="encodingName">编码</param>
    /// <returns>网页内容</returns>
    public static string DownloadText(string url, string encodingName)
    {
        StreamReader reader = null;
        string result = null;
        WebRequest request = WebRequest.Create(url);
        // The request is sent before the try block, so a failed request throws straight to the
        // caller. Once a response exists, the finally block closes the reader and the response
        // even when reading fails.
        WebResponse response = request.GetResponse();
        try
        {
            try
            {
                reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encodingName));
                result = reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
            response.Close();
        }
        return result;
    }
}
