/*
 * Describes how one table column appears as a form control: a control type name, an optional check
 * rule and a Show flag. BuildControl maps the type name, through the shared ControlTypeCases
 * table, to an HTML-like tag that carries the column name. COption and FormOption then fill that
 * tag's @A placeholder, which only the file control contains, with an allocation-table reference
 * in two different syntaxes.
 */
using System.Collections.Generic;

namespace Melvedor
{
	public class Option
	{
		private Column column;

		private string controlType;

		private string check;

		private bool show;
		public Column TableColumn
		{
			get
			{
				return this.column;
			}
			set
			{
				this.column = value;
			}
		}
		public string Type
		{
			get
			{
				return this.controlType;
			}
			set
			{
				this.controlType = value;
			}
		}
		public string Check
		{
			get
			{
				return this.check;
			}
			set
			{
				this.check = value;
			}
		}
		public bool Show
		{
			get
			{
				return this.show;
			}
			set
			{
				this.show = value;
			}
		}
		/// <summary>
		/// Example: table Doc, column FILE_PATH, type 文件 gives &lt;input type="file"
		/// name="FILE_PATH"  varchar2 AllocationTable_Doc_File_path /&gt;. With an empty table name
		/// the placeholder is just removed.
		/// </summary>
		public string COption(string tablename)
		{
			string str = this.BuildControl(tablename);
			if (!string.IsNullOrEmpty(tablename))
			{
				str = str.Replace("@A", string.Format("varchar2 AllocationTable_{0}_{1}", tablename, this.ToUpper(this.TableColumn.Name)));
			}
			else
			{
				str = str.Replace("@A", string.Empty);
			}
			return str;
		}
		/// <summary>
		/// Like COption, but the placeholder becomes datasource="AllocationTable_Doc_FILE_PATH",
		/// keeping the column name unchanged.
		/// </summary>
		public string FormOption(string tablename)
		{
			string str = this.BuildControl(tablename);
			if (!string.IsNullOrEmpty(tablename))
			{
				str = str.Replace("@A", string.Format("datasource=\"AllocationTable_{0}_{1}\"", tablename, this.TableColumn.Name));
			}
			else
			{
				str = str.Replace("@A", string.Empty);
			}
			return str;
		}
		private string BuildControl(string tableName)
		{
			string result = string.Empty;
			string value = string.Empty;
			// Builds checkdata="column:rule", e.g. checkdata="AGE:int" for column AGE and Check
			// int; it stays empty when Check is null or empty.
			if (!string.IsNullOrEmpty(this.Check))
			{
				value = string.Format("checkdata=\"{0}:{1}\"", this.TableColumn.Name, this.Check);
			}
			string type = this.Type;
			if (type != null)
			{
				// The lookup table is built on the first call with a non-null Type and is then
				// reused by every Option.
				if (StringSwitchTables.ControlTypeCases == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
					dictionary.Add("文本框", 0);
					dictionary.Add("数字文本框", 1);
					dictionary.Add("下拉菜单", 2);
					dictionary.Add("富文本框", 3);
					dictionary.Add("日期时间", 4);
					dictionary.Add("复选框", 5);
					dictionary.Add("文件", 6);
					StringSwitchTables.ControlTypeCases = dictionary;
				}
				int num;
				// A null or unknown type yields an empty string. Only the text box (case 0) adds
				// maxchar from the column length, and the rich text and file controls leave out
				// the check attribute.
				if (StringSwitchTables.ControlTypeCases.TryGetValue(type, out num))
				{
					switch (num)
					{
					case 0:
						result = string.Format("<input type=\"text\" name=\"{0}\" {1} maxchar=\"{2}\">", new object[]
						{
							this.TableColumn.Name,
							value,
							this.TableColumn.Length
						});
						return result;
					case 1:
						result = string.Format("<input type=\"text\" name=\"{0}\" {1}>", this.TableColumn.Name, value);
						return result;
					case 2:
						result = string.Format("<xb name=\"{0}\" {1} />", this.TableColumn.Name, value);
						return result;
					case 3:
						result = string.Format("<rich name=\"{0}\">", this.TableColumn.Name);
						return result;
					case 4:
						result = string.Format("<input type=\"text\" name=\"{0}\" {1}  readonly=\"true\" tabindex=\"-1\" class=\"DateTime\" style=\"width: 140px;cursor: pointer;\">", this.TableColumn.Name, value);
						return result;
					case 5:
						result = string.Format("<input name=\"{0}\" type=\"checkbox\"  {1}>", this.TableColumn.Name, value);
						return result;
					case 6:
						result = string.Format("<input type=\"file\" name=\"{0}\"  @A />", this.TableColumn.Name);
						return result;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Capitalizes the first character and lowercases the rest, so "FILE_PATH" becomes
		/// "File_path"; null or empty input throws.
		/// </summary>
		public string ToUpper(string content)
		{
			return char.ToUpper(content[0]).ToString() + content.Substring(1).ToLower();
		}
	}
}
