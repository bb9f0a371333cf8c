using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Melvedor
{
    /// <summary>
    /// The diagram of one design, shown as a document of MainForm's dock panel. Each table is
    /// drawn at its X/Y: a header with its name, then one line per column with its type and
    /// whether it is a key. A table can be dragged; double-click edits a table, or on empty space
    /// makes a new one there; a table's context menu deletes it or opens the form generator.
    /// </summary>
    internal sealed class TableDiagramForm : DockContent
    {
        private const int LineHeight = 18;

        private Database database;
        private string path;
        private Table dragged;
        private Point dragOffset;
        private Table menuTable;
        private ContextMenuStrip tableMenu = new ContextMenuStrip();

        public TableDiagramForm(Database database, string path)
        {
            this.database = database;
            this.path = path;
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.tableMenu.Items.Add("删除表", null, new EventHandler(this.DeleteMenu_Click));
            this.tableMenu.Items.Add("生成表单", null, new EventHandler(this.OptionsMenu_Click));
        }

        public Database GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// The area a table takes on the diagram: its width, and a line for the name and for each
        /// column.
        /// </summary>
        internal Rectangle TableBounds(Table table)
        {
            return new Rectangle(table.X, table.Y, table.Width, LineHeight * (table.Columns.Count + 1) + 4);
        }

        /// <summary>
        /// The table drawn topmost at point, or null for empty space. Tables are drawn in list
        /// order, so the last one that holds the point is the one on top.
        /// </summary>
        internal Table TableAt(Point point)
        {
            for (int i = database.Tables.Count - 1; i >= 0; i--)
            {
                if (TableBounds(database.Tables[i]).Contains(point))
                {
                    return database.Tables[i];
                }
            }
            return null;
        }

        internal void DeleteTable(Table table)
        {
            database.DeleteTable(table.Name);
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (Table table in database.Tables)
                {
                    Rectangle bounds = TableBounds(table);
                    g.FillRectangle(Brushes.LightYellow, bounds);
                    g.FillRectangle(Brushes.LightSteelBlue, bounds.X, bounds.Y, bounds.Width, LineHeight);
                    g.DrawRectangle(table.Selected ? Pens.Blue : Pens.Black, bounds);
                    g.DrawString(table.Name, bold, Brushes.Black, bounds.X + 4, bounds.Y + 2);
                    int y = bounds.Y + LineHeight + 2;
                    foreach (Column column in table.Columns)
                    {
                        string line = (column.Primary ? "PK " : "   ") + column.Name + " : " + DataTypeCatalog.SqlTypeOf(column);
                        g.DrawString(line, Font, Brushes.Black, bounds.X + 4, y);
                        y += LineHeight;
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Table table = TableAt(e.Location);
            foreach (Table other in database.Tables)
            {
                other.Selected = other == table;
            }
            if (table != null && e.Button == MouseButtons.Left)
            {
                dragged = table;
                dragOffset = new Point(e.X - table.X, e.Y - table.Y);
            }
            else if (table != null && e.Button == MouseButtons.Right)
            {
                menuTable = table;
                tableMenu.Show(this, e.Location);
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged != null)
            {
                dragged.X = Math.Max(0, e.X - dragOffset.X);
                dragged.Y = Math.Max(0, e.Y - dragOffset.Y);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            dragged = null;
            Table table = TableAt(e.Location);
            try
            {
                TableEditorForm editor = table == null ? new TableEditorForm(e.Location, this) : new TableEditorForm(table, this);
                editor.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开表编辑出错。" + ex.Message);
            }
            Refresh();
        }

        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定删除表 " + menuTable.Name + "？", "删除表", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                DeleteTable(menuTable);
            }
        }

        private void OptionsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                new TableOptionsForm(menuTable, database.Name, path).ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开表单生成出错。" + ex.Message);
            }
        }
    }
}
