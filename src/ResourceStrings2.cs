/*
 * Supplies interface strings by id from an embedded resource, decoding each one on first request
 * and caching it. GetString locks the cache, opens the resource through Init when needed, decodes
 * with DecryptString and stores the interned result. Once all StringCount strings are cached, the
 * reader and keys are released, and later calls read the cache without locking.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
static class ResourceStrings2
{
    const int StringCount = 1079;
    static BinaryReader reader;
    static byte[] sharedKey;
    static short fixedKeyLength;
    static bool hexFallback;
    static byte[] publicKeyToken;
    static bool allLoaded;
    static readonly Dictionary<int, string> cache = new Dictionary<int, string>(StringCount);
    #region Internal Utilities
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        // After everything is loaded the cache no longer changes, so it is read without the lock;
        // an unknown id then returns null.
        if (allLoaded)
        {
            string text;
            cache.TryGetValue(id, out text);
            return text;
        }
        string s;
        Monitor.Enter(cache);
        try
        {
            if (cache.TryGetValue(id, out s))
                return s;
            if (reader == null)
                Init();
            s = DecryptString(id);
            s = string.Intern(s);
            cache.Add(id, s);
            // Reaching StringCount means the resource stream is no longer needed.
            if (cache.Count == StringCount)
            {
                reader.Close();
                reader = null;
                publicKeyToken = null;
                sharedKey = null;
                allLoaded = true;
            }
            return s;
        }
        finally
        {
            Monitor.Exit(cache);
        }
    }
    #endregion
    #region Methods
    private static void Init()
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        hexFallback = false;
        reader = new BinaryReader(assembly.GetManifestResourceStream("\u2008\u200B\u2001\u2003\u2000\u2000\u2003\u200B\u2002\u2009"));
        // The header gives either one key shared by all strings or, when its length is zero, a
        // fixed per-string key length that is read next.
        short keyLength = (short)(reader.ReadInt16() ^ -20183);
        if (keyLength == 0)
            fixedKeyLength = (short)(reader.ReadInt16() ^ -19317);
        else
            sharedKey = reader.ReadBytes(keyLength);
        publicKeyToken = assembly.GetName().GetPublicKeyToken();
        if (publicKeyToken != null && publicKeyToken.Length == 0)
            publicKeyToken = null;
    }
    /// <summary>
    /// Each id maps to a stream position. The record there holds an optional key, a length whose
    /// top bit marks one-byte characters, and the encoded bytes; BlockTransform decodes the bytes,
    /// and for a signed assembly the public key token further XORs them.
    /// </summary>
    private static string DecryptString(int id)
    {
        const int POSITION_KEY = -1056030847;
        const int KT_KEY = 719776980;
        const int XOR_MID = 936568;
        int position = id ^ POSITION_KEY;
        reader.BaseStream.Position = position;
        byte[] key;
        if (sharedKey != null)
            key = sharedKey;
        else
        {
            short keyLength;
            if (fixedKeyLength == -1)
                keyLength = (short)(reader.ReadInt16() ^ 32227 ^ position);
            else
                keyLength = fixedKeyLength;
            key = keyLength == 0 ? null : reader.ReadBytes(keyLength);
        }
        int byteLength = reader.ReadInt32() ^ position ^ KT_KEY;
        bool isNarrow = ((byteLength & 0x80000000) != 0);
        if (isNarrow)
            byteLength &= 0x7FFFFFFF;
        byte[] bytes = BlockTransform.Transform(key, reader.ReadBytes(byteLength));
        if ((publicKeyToken != null) != hexFallback)
        {
            for (int i = 0; i < byteLength; i++)
            {
                byte keyByte = publicKeyToken[i & 7];
                keyByte = (byte)((keyByte << 3) | (keyByte >> 5));
                bytes[i] = (byte)(bytes[i] ^ keyByte);
            }
        }
        string s;
        if (isNarrow && hexFallback == false)
        {
            char[] chars = new char[byteLength];
            for (int i = 0; i < byteLength; i++)
                chars[i] = (char)bytes[i];
            s = new string(chars);
        }
        else
            s = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        if (hexFallback)
            s = (id + byteLength ^ XOR_MID).ToString("X");
        return s;
    }
    #endregion
}
