/*
 * Holds one table of a design: its diagram box (position, size, selection, grid flag), its columns
 * and foreign keys, and identity data. The constructor stamps the creation time and derives Guid
 * from the object's hash code. The column helpers match names with string ==, so matching is exact
 * and case-sensitive.
 */
using System;
using System.Collections.Generic;

namespace Melvedor
{
	public class Table
	{
		private int x = 30;

		private int y = 30;

		private int width = 150;

		private int height;

		private bool selected;

		private bool grid = true;

		private List<Column> columns = new List<Column>();

		private List<Foreign> foreigns = new List<Foreign>();

		/// <summary>
		/// A cache that only GetPrimary writes; read it through that method, which recomputes it on
		/// every call.
		/// </summary>
		private string primary = string.Empty;

		private bool isTemplate;

		private string id;

		private string name;

		private string describe;

		private DateTime time;

		private int guid;
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public string Describe
		{
			get
			{
				return this.describe;
			}
			set
			{
				this.describe = value;
			}
		}
		public int X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.x = value;
			}
		}
		public DateTime Time
		{
			get
			{
				return this.time;
			}
			set
			{
				this.time = value;
			}
		}
		public int Y
		{
			get
			{
				return this.y;
			}
			set
			{
				this.y = value;
			}
		}
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}
		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}
		public bool Selected
		{
			get
			{
				return this.selected;
			}
			set
			{
				this.selected = value;
			}
		}
		public bool Grid
		{
			get
			{
				return this.grid;
			}
			set
			{
				this.grid = value;
			}
		}
		public int Guid
		{
			get
			{
				return this.guid;
			}
			set
			{
				this.guid = value;
			}
		}
		public List<Column> Columns
		{
			get
			{
				return this.columns;
			}
			set
			{
				this.columns = value;
			}
		}
		public List<Foreign> Foreigns
		{
			get
			{
				return this.foreigns;
			}
			set
			{
				this.foreigns = value;
			}
		}
		public bool IsTemplate
		{
			get
			{
				return this.isTemplate;
			}
			set
			{
				this.isTemplate = value;
			}
		}
		public Table()
		{
			this.Time = DateTime.Now;
			// The default hash code need not be unique and is not stable between runs.
			this.Guid = this.GetHashCode();
		}
		/// <summary>
		/// Returns a new list of the non-key columns in their existing order; the table's own list
		/// is left unchanged.
		/// </summary>
		public List<Column> LimitComlum()
		{
			List<Column> list = new List<Column>();
			foreach (Column current in this.Columns)
			{
				if (!current.Primary)
				{
					list.Add(current);
				}
			}
			return list;
		}
		/// <summary>
		/// Every column with the same name is replaced, and clm is appended only when none matched.
		/// With [ID, NAME], adding a new NAME replaces index 1 and the count stays 2.
		/// </summary>
		public void AddColumn(Column clm)
		{
			bool flag = true;
			for (int i = 0; i < this.Columns.Count; i++)
			{
				if (this.Columns[i].Name == clm.Name)
				{
					this.Columns[i] = clm;
					flag = false;
				}
			}
			if (flag)
			{
				this.Columns.Add(clm);
			}
		}
		public void DelColumn(string name)
		{
			for (int i = 0; i < this.Columns.Count; i++)
			{
				if (this.Columns[i].Name == name)
				{
					this.Columns.Remove(this.Columns[i]);
				}
			}
		}
		/// <summary>
		/// Returns the first column with that name, or null when none matches.
		/// </summary>
		public Column GetColumn(string name)
		{
			using (List<Column>.Enumerator enumerator = this.Columns.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Column current = enumerator.Current;
					if (current.Name == name)
					{
						return current;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// With several key columns the last one wins, so key columns ORG and ID give "id". With
		/// none it returns string.Empty, which ScriptExporter tests.
		/// </summary>
		public string GetPrimary()
		{
			this.primary = string.Empty;
			foreach (Column current in this.Columns)
			{
				if (current.Primary)
				{
					this.primary = current.Name.ToLower();
				}
			}
			return this.primary;
		}
		/// <summary>
		/// Returns null for null or empty input instead of throwing; otherwise "ORDER_ITEM" becomes
		/// "Order_item".
		/// </summary>
		public string ToUpper(string content)
		{
			if (string.IsNullOrEmpty(content))
			{
				return null;
			}
			return char.ToUpper(content[0]).ToString() + content.Substring(1).ToLower();
		}
	}
}
