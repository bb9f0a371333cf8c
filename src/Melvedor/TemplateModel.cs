/*
 * Holds the settings and schema descriptions that the generator hands to its NVelocity templates,
 * plus helper methods those templates call. Config carries the current template, output path,
 * database and table. Its helpers walk Table.Columns to build primary-key lists, C# type names and
 * reader lines. Most of them read Table without a null check, so Table must be set before a
 * template calls them. Database keeps a list of Table objects, one per name, through AddTable.
 * Forms pairs a database name with one table and a list of Option entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Data.OleDb;
using WeifenLuo.WinFormsUI.Docking;

namespace Melvedor
{
    public class Config
    {
        public Config() { }

        private string template;
        public String Template
        {
            get { return template; }
            set { template = value; }
        }

        private string path;
        public String Path
        {
            get { return path; }
            set { path = value; }
        }

        private Database database;
        public Database Database
        {
            get { return database; }
            set { database = value; }
        }

        private Table table;
        public Table Table
        {
            get { return table; }
            set { table = value; }
        }

        private string author;
        public String Author
        {
            get { return author; }
            set { author = value; }
        }

        private string _namespace;
        public String Namespace
        {
            get { return _namespace; }
            set { _namespace = value; }
        }

        private string instance;
        public String Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public string Tool
        {
            get { return "Melvedor"; }
        }

        public string Contact
        {
            get { return "contact@mail.example"; }
        }

        /// <summary>
        /// Read anew on every access, so each reference in a template gets the current clock time
        /// rather than one fixed value.
        /// </summary>
        public DateTime Date
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Content must not be null, since ToLower is called on it directly.
        /// </summary>
        public string ToLower(string content)
        {
            return content.ToLower();
        }

        /// <summary>
        /// Capitalises the first character and lowercases the rest, so "userNAME" becomes
        /// "Username". Returns null, not an empty string, for null or empty input.
        /// </summary>
        public string ToUpper(string content)
        {
            if (String.IsNullOrEmpty(content))
                return null;
            return string.Format("{0}{1}", Char.ToUpper(content[0]), content.Substring(1).ToLower());
        }




        /// <summary>
        /// Builds one NVelocity block per column, each starting with a comma and a line break, so
        /// the result can follow an argument the template already wrote. Each block sets $nullvar
        /// to the literal null or to the quoted value. It then writes $nullvar with the column type
        /// appended. Only DateTime and String columns also get ", " and their length, so a String
        /// column of length 50 ends in "String, 50". Returns an empty string when Table is null or
        /// has no columns.
        /// </summary>
        public string InsertValue()
        {
            string insertvalue = string.Empty;
            if (Table != null)
            {
                foreach (Column column in Table.Columns)
                {
                    if (column.Type == "DateTime" || column.Type == "String")
                    {
                        insertvalue += ",\r\n#if("+column.Name.ToLower()+ "==null)\r\n      #set ($nullvar=\"null\" )\r\n#else\r\n      #set ($nullvar ='\"'+$" + column.Name.ToLower()+ "+'\"')\r\n#end\r\n   $nullvar" + column.Type + ", " + column.Length.ToString();
                    }
                    else
                    {
                        insertvalue += ",\r\n#if(" + column.Name.ToLower() + "==null)\r\n      #set ($nullvar=\"null\" )\r\n#else\r\n      #set ($nullvar ='\"'+$" + column.Name.ToLower() + "+'\"')\r\n#end\r\n   $nullvar" + column.Type;
                    }
                }
            }
            return insertvalue;
        }

        /// <summary>
        /// Same block layout as InsertValue, but primary-key columns are left out entirely. A table
        /// whose columns are all primary therefore yields an empty string.
        /// </summary>
        public string UpdateValue()
        {
            string updatevalue = string.Empty;
            if (Table != null)
            {
                foreach (Column column in Table.Columns)
                {
                    if (!column.Primary)
                    {
                        if (column.Type == "DateTime" || column.Type == "String")
                        {
                            updatevalue += ",\r\n#if(" + column.Name.ToLower() + "==null)\r\n      #set ($nullvar=\"null\" )\r\n#else\r\n      #set ($nullvar ='\"'+$" + column.Name.ToLower() + "+'\"')\r\n#end\r\n   $nullvar" + column.Type + ", " + column.Length.ToString();
                        }
                        else
                        {
                            updatevalue += ",\r\n#if(" + column.Name.ToLower() + "==null)\r\n      #set ($nullvar=\"null\" )\r\n#else\r\n      #set ($nullvar ='\"'+$" + column.Name.ToLower() + "+'\"')\r\n#end\r\n   $nullvar" + column.Type;
                        }
                    }
                }
            }
            return updatevalue;
        }

        /// <summary>
        /// Table must be set and hold columnName, because column.Type is read straight from
        /// GetColumn's result. For an Integer column "Age" the result is "reader.Read() ? Age :
        /// Q.I(0)". Int, Int64 and Guid fall back to -1 instead of 0. Types with no case, such as
        /// String and DateTime, return an empty string.
        /// </summary>
        public string NVCtoSharp(string columnName)
        {
            Column column = Table.GetColumn(columnName);
            string value = string.Empty;
            switch (column.Type)
            {
                case "Int":
                case "Int64":
                case "Guid":
                    value = string.Format("reader.Read() ? {0} : Q.I(-1)", columnName);
                    break;
                case "Integer":
                    value = string.Format("reader.Read() ? {0} : Q.I(0)", columnName);
                    break;
                case "Long":
                    value = string.Format("reader.Read() ? {0} : Q.L(0)", columnName);
                    break;
                case "Boolean":
                    value = string.Format("reader.Read() ? {0} : false", columnName);
                    break;
                case "Double":
                    value = string.Format("reader.Read() ? {0} : Q.D(0)", columnName);
                    break;
                case "Float":
                    value = string.Format("reader.Read() ? {0} : Q.F(0)", columnName);
                    break;
                case "Decimal":
                    value = string.Format("reader.Read() ? {0} : Q.M(0)", columnName);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Emits one assignment statement that reads the column by name. A Long column "Id" gives
        /// Id = reader.GetInt64("Id");. Int64 and Guid use GetInt32, which matches SharpType
        /// mapping both to int. String, DateTime and any other unlisted type return an empty
        /// string.
        /// </summary>
        public string DataReadertoSharp(string columnName)
        {
            Column column = Table.GetColumn(columnName);
            string value = string.Empty;
            switch (column.Type)
            {
                case "Int":
                case "Int64":
                case "Guid":
                    value = string.Format("{0} = reader.GetInt32(\"{0}\");", columnName);
                    break;
                case "Integer":
                    value = string.Format("{0} = reader.GetInt32(\"{0}\");", columnName);
                    break;
                case "Long":
                    value = string.Format("{0} = reader.GetInt64(\"{0}\");", columnName);
                    break;
                case "Boolean":
                    value = string.Format("{0} = reader.GetBoolean(\"{0}\");", columnName);
                    break;
                case "Double":
                    value = string.Format("{0} = reader.GetDouble(\"{0}\");", columnName);
                    break;
                case "Float":
                    value = string.Format("{0} = reader.GetFloat(\"{0}\");", columnName);
                    break;
                case "Decimal":
                    value = string.Format("{0} = reader.GetDecimal(\"{0}\");", columnName);
                    break;
            }
            return value;
        }

        /// <summary>
        /// True for zero or one primary-key column, so a table with no key also counts as having no
        /// more than one.
        /// </summary>
        public bool NoMorePrimary()
        {
            int count = 0;
            foreach (Column column in Table.Columns)
            {
                if (column.Primary)
                    count++;

            }
            return count < 2;
        }

        /// <summary>
        /// Returns the first primary column in column order, or null when the table has none.
        /// </summary>
        public Column Primary()
        {
            foreach (Column column in Table.Columns)
            {
                if (column.Primary)
                    return column;

            }
            return null;
        }

        /// <summary>
        /// Keeps column order and returns an empty list, not null, when no column is primary.
        /// </summary>
        public List<Column> Primarys()
        {
            List<Column> list = new List<Column>();
            foreach (Column column in Table.Columns)
            {
                if (column.Primary)
                    list.Add(column);
            }
            return list;
        }

        /// <summary>
        /// Builds a C# parameter list from the key columns in column order. Keys Id (Int) and Code
        /// (String) give "int Id, string Code". The empty check marks the first entry, so no
        /// leading comma is written. A type SharpType does not know contributes an empty type name
        /// before the column name.
        /// </summary>
        public string PriamryParamVar()
        {
            string param = string.Empty;
            foreach (Column column in Table.Columns)
            {
                if (column.Primary)
                {
                    if (param == string.Empty)
                        param = SharpType(column.Type) + " " + column.Name;
                    else
                        param += ", " + SharpType(column.Type) + " " + column.Name;
                }
            }
            return param;
        }

        /// <summary>
        /// Same walk as PriamryParamVar without types, so the same two keys give "Id, Code".
        /// Returns an empty string when there is no primary key.
        /// </summary>
        public string PriamryParam()
        {
            string param = string.Empty;
            foreach (Column column in Table.Columns)
            {
                if (column.Primary)
                {
                    if (param == string.Empty)
                        param = column.Name;
                    else
                        param += ", " + column.Name;
                }
            }
            return param;
        }

        /// <summary>
        /// Unknown or null type names return an empty string rather than throwing. Guid and Int64
        /// both map to int here, in line with the reader lines built above.
        /// </summary>
        public string SharpType(string type)
        {
            string result = string.Empty;
            switch (type)
            {
                case "Int":
                case "Guid":
                case "Int64":
                    result = "int"; break;
                case "String":
                    result = "string"; break;
                case "Integer":
                    result = "int"; break;
                case "Long":
                    result = "long"; break;
                case "Boolean":
                    result = "bool"; break;
                case "Double":
                    result = "double"; break;
                case "Float":
                    result = "float"; break;
                case "Decimal":
                    result = "decimal"; break;
                case "DateTime":
                    result = "DateTime"; break;
            }
            return result;
        }
    }

    public class Database
    {
        /// <summary>
        /// Time is stamped once at construction and changes only if set later.
        /// </summary>
        public Database()
        {
            Time = DateTime.Now;
        }

        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string path;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private string head;
        public string Head
        {
            get { return head; }
            set { head = value; }
        }

        private string foot;
        public string Foot
        {
            get { return foot; }
            set { foot = value; }
        }

        private string creator;
        public string Creator
        {
            get { return creator; }
            set { creator = value; }
        }

        private string _namespace;
        public string Namespace
        {
            get { return _namespace; }
            set { _namespace = value; }
        }

        private string model;
        public string Model
        {
            get { return model; }
            set { model = value; }
        }

        private string instace;
        public string Instace
        {
            get { return instace; }
            set { instace = value; }
        }

        private string describe;
        /// <summary>
        /// Description
        /// </summary>
        public string Describe
        {
            get { return describe; }
            set { describe = value; }
        }

        private string author;
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        private DateTime time;
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        private string templateBase;
        public string TemplateBase
        {
            get { return templateBase; }
            set { templateBase = value; }
        }

        private string connection;
        public string Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private List<Table> tables = new List<Table>();
        public List<Table> Tables
        {
            get { return tables; }
            set { tables = value; }
        }

        /// <summary>
        /// Replaces every table whose name matches, compared case-sensitively, in its current
        /// position. The table is appended only when no name matched, so repeated adds of one name
        /// keep a single slot.
        /// </summary>
        public void AddTable(Table table)
        {
            bool flag = true;
            for (int i = 0; i < Tables.Count; i++)
            {
                if (Tables[i].Name == table.Name)
                {
                    Tables[i] = table;
                    flag = false;
                }
            }
            if (flag)
                Tables.Add(table);
        }

        /// <summary>
        /// Removes tables whose name equals tableName exactly. A name not in the list leaves the
        /// list unchanged.
        /// </summary>
        public void DeleteTable(string tableName)
        {
            for (int i = 0; i < Tables.Count; i++)
            {
                if (Tables[i].Name == tableName)
                    Tables.Remove(Tables[i]);
            }
        }

        /// <summary>
        /// Creates and returns a new MainForm for path.
        /// </summary>
        public static MainForm Open(string path)
        {
            return new MainForm(path);
        }
    }

    /// <summary>
    /// Plain holder of three names for a foreign-key link; no value is checked or related to a
    /// Table object here.
    /// </summary>
    public class Foreign
    {
        public Foreign() { }

        private string column;
        public string Column
        {
            get { return column; }
            set { column = value; }
        }

        private string table;
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        private string from;
        public string From
        {
            get { return from; }
            set { from = value; }
        }
    }

    public class Forms
    {
        string database;

        /// <summary>
        /// Both values are stored as given; table is not checked for null, though Hidden and
        /// GetPrimary later read it.
        /// </summary>
        public Forms(string database, Table table)
        {
            this.Database = database;
            this.Table = table;
        }

        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        Table table;
        public Table Table
        {
            get { return table; }
            set { table = value; }
        }

        string type = string.Empty;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        string act = string.Empty;
        public string Act
        {
            get { return act; }
            set { act = value; }
        }

        string head;
        public string Head
        {
            get { return head; }
            set { head = value; }
        }

        string foot;
        public string Foot
        {
            get { return foot; }
            set { foot = value; }
        }

        public List<Option> _Options = new List<Option>();
        public List<Option> Options
        {
            get { return _Options; }
            set { _Options = value; }
        }

        /// <summary>
        /// Public and set to true at start, so Hidden produces output only on the first call. Later
        /// calls return an empty string until flag is set back to true.
        /// </summary>
        public bool flag = true;
        public string Hidden()
        {
            string hidden = string.Empty;
            if (flag)
            {
                flag = false;
                foreach (Option opt in Options)
                {
                    if (opt.Type == "double")
                        hidden += String.Format("{0}.{1} = @{1}\r\n", this.Table.Name, ToUpper(opt.TableColumn.Name));
                }
            }
            return hidden;
        }

        /// <summary>
        /// List.Contains decides duplicates, so an option already present is not added a second
        /// time.
        /// </summary>
        public void AddOption(Option option)
        {
            if (!Options.Contains(option))
            {
                Options.Add(option);
            }
        }

        /// <summary>
        /// Walks from the end so that removing an entry never shifts an index still to be visited.
        /// Every option whose column name matches exactly is removed.
        /// </summary>
        public void DelOption(string name)
        {
            int num = Options.Count;
            for (int i = num - 1; i >= 0; i--)
            {
                if (Options[i].TableColumn.Name == name)
                {
                    Options.Remove(Options[i]);
                }
            }
        }

        /// <summary>
        /// Returns the first primary column's name in lowercase. It gives an empty string, not
        /// null, when there is none, unlike Config.Primary.
        /// </summary>
        public string GetPrimary()
        {
            foreach (Column column in Table.Columns)
            {
                if (column.Primary) return column.Name.ToLower();
            }
            return string.Empty;
        }

        /// <summary>
        /// Same rule as Config.ToUpper: the first letter is upper, the rest lower, and null is
        /// returned for null or empty input.
        /// </summary>
        public string ToUpper(string content)
        {
            if (String.IsNullOrEmpty(content))
                return null;
            return string.Format("{0}{1}", Char.ToUpper(content[0]), content.Substring(1).ToLower());
        }

    }
}
