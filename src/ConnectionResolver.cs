/*
 * Resolves what the builders and executors are given as a connection: a name cached by
 * SetCachedConnection (ImportTable caches the string its user typed), else a connection string of
 * that name in the program's App.config, else the text itself, which is then taken to be a
 * connection string already. DefaultKey is the DES key of the encoding tool and StringUtils.
 */
using System.Collections.Generic;
using System.Configuration;

internal static class ConnectionResolver
{
    /// <summary>
    /// StringUtils.EncryptDes and DecryptDes take the first eight characters.
    /// </summary>
    public const string DefaultKey = "Melvedor";

    private static readonly Dictionary<string, string> cache = new Dictionary<string, string>();

    public static void SetCachedConnection(string name, string connectionString)
    {
        lock (cache)
        {
            cache[name] = connectionString;
        }
    }

    public static string GetConnectionString(string name)
    {
        if (name == null)
        {
            return null;
        }
        string connectionString;
        lock (cache)
        {
            if (cache.TryGetValue(name, out connectionString))
            {
                return connectionString;
            }
        }
        ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[name];
        return setting != null ? setting.ConnectionString : name;
    }
}
