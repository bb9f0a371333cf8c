using System.IO;
using System.Xml.Serialization;

namespace Melvedor
{
    /// <summary>
    /// Writes the configuration file of a design: config.Database, its tables and their columns,
    /// serialised as XML into fileName in config.Path.
    /// </summary>
    internal static class CodeGenerator
    {
        public static void GenerateAll(Config config, string fileName)
        {
            using (FileStream stream = File.Create(Path.Combine(config.Path, fileName)))
            {
                new XmlSerializer(typeof(Database)).Serialize(stream, config.Database);
            }
        }
    }
}
