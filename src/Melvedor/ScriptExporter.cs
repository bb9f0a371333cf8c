/*
 * Streams the model with an XmlWriter in one pass, numbering every object from a running counter
 * as o1, o2 and so on. Column ids are predicted from the counter, so the primary key can refer
 * back to its columns by Ref without a second pass over the output.
 */
using System.Text;
using System.Xml;

namespace Melvedor
{
    /// <summary>
    /// Writes a design as a PowerDesigner physical data model (.pdm): an XML model holding each
    /// table with its columns (name, code, data type, length, mandatory) and its primary key.
    /// </summary>
    internal static class ScriptExporter
    {
        /// <summary>
        /// Namespace URIs bound to the a, c and o prefixes on the outer Model; later elements with
        /// the same prefix and URI reuse these declarations.
        /// </summary>
        private const string AttributeNs = "attribute";
        private const string CollectionNs = "collection";
        private const string ObjectNs = "object";

        public static void WriteScriptFile(string fileName, Database database)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // UTF8Encoding(false) writes the file without a byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            int id = 0;
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("PowerDesigner", "signature=\"PDM_DATA_MODEL_XML\"");
                writer.WriteStartElement("Model");
                writer.WriteAttributeString("xmlns", "a", null, AttributeNs);
                writer.WriteAttributeString("xmlns", "c", null, CollectionNs);
                writer.WriteAttributeString("xmlns", "o", null, ObjectNs);
                // Pre-increment makes RootObject o1 and the inner Model o2, so the first table is
                // o3.
                writer.WriteStartElement("o", "RootObject", ObjectNs);
                writer.WriteAttributeString("Id", "o" + ++id);
                writer.WriteStartElement("c", "Children", CollectionNs);
                writer.WriteStartElement("o", "Model", ObjectNs);
                writer.WriteAttributeString("Id", "o" + ++id);
                WriteNames(writer, database.Name);
                writer.WriteStartElement("c", "Tables", CollectionNs);
                foreach (Table table in database.Tables)
                {
                    writer.WriteStartElement("o", "Table", ObjectNs);
                    writer.WriteAttributeString("Id", "o" + ++id);
                    WriteNames(writer, table.Name);
                    // A null description becomes an empty Comment element.
                    writer.WriteElementString("a", "Comment", AttributeNs, table.Describe ?? string.Empty);
                    writer.WriteStartElement("c", "Columns", CollectionNs);
                    // Columns take the next consecutive ids, so column i is o(firstColumn + i).
                    // For example, table o3 gives columns o4, o5 and o6, and firstColumn is 4.
                    int firstColumn = id + 1;
                    foreach (Column column in table.Columns)
                    {
                        writer.WriteStartElement("o", "Column", ObjectNs);
                        writer.WriteAttributeString("Id", "o" + ++id);
                        WriteNames(writer, column.Name);
                        writer.WriteElementString("a", "DataType", AttributeNs, DataTypeCatalog.SqlTypeOf(column));
                        writer.WriteElementString("a", "Length", AttributeNs, column.Length.ToString());
                        // Mandatory is the inverse of Null: a nullable column writes 0.
                        writer.WriteElementString("a", "Mandatory", AttributeNs, column.Null ? "0" : "1");
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    // GetPrimary is empty when no column is flagged Primary, so such a table gets
                    // no Keys or PrimaryKey element.
                    if (table.GetPrimary() != string.Empty)
                    {
                        // The key id comes after all the column ids, o7 in the example above, so
                        // the next table starts at o8.
                        string keyId = "o" + ++id;
                        writer.WriteStartElement("c", "Keys", CollectionNs);
                        writer.WriteStartElement("o", "Key", ObjectNs);
                        writer.WriteAttributeString("Id", keyId);
                        WriteNames(writer, "PK_" + table.Name);
                        writer.WriteStartElement("c", "Key.Columns", CollectionNs);
                        // Index i matches the order the columns were written in, and every flagged
                        // column is referenced, so a composite key lists each of its parts.
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            if (table.Columns[i].Primary)
                            {
                                writer.WriteStartElement("o", "Column", ObjectNs);
                                writer.WriteAttributeString("Ref", "o" + (firstColumn + i));
                                writer.WriteEndElement();
                            }
                        }
                        // Closes Key.Columns, Key and Keys, in that order.
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        // PrimaryKey only refers to the key written above by its id.
                        writer.WriteStartElement("c", "PrimaryKey", CollectionNs);
                        writer.WriteStartElement("o", "Key", ObjectNs);
                        writer.WriteAttributeString("Ref", keyId);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                // WriteEndDocument closes every element still open: Tables, the inner Model,
                // Children, RootObject and the outer Model.
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Name and Code get the same text.
        /// </summary>
        private static void WriteNames(XmlWriter writer, string name)
        {
            writer.WriteElementString("a", "Name", AttributeNs, name);
            writer.WriteElementString("a", "Code", AttributeNs, name);
        }
    }
}
