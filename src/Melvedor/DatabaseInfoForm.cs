using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melvedor
{
    /// <summary>
    /// Lists the tables of a design and takes the name of a new one; 导入 opens ImportTable for the
    /// table chosen, or for the new table, which joins the design only when the import filled it.
    /// </summary>
    internal sealed class DatabaseInfoForm : Form
    {
        private Database database;
        private ListBox tablesListBox = new ListBox();
        private TextBox newTableTextBox = new TextBox();

        public DatabaseInfoForm(Database database)
        {
            this.database = database;
            Label tablesLabel = new Label();
            Label newTableLabel = new Label();
            Button importButton = new Button();
            tablesLabel.Text = "已有的表";
            tablesLabel.Location = new Point(20, 15);
            tablesLabel.AutoSize = true;
            tablesListBox.Location = new Point(20, 35);
            tablesListBox.Size = new Size(300, 150);
            newTableLabel.Text = "新表名";
            newTableLabel.Location = new Point(20, 198);
            newTableLabel.AutoSize = true;
            newTableTextBox.Location = new Point(80, 195);
            newTableTextBox.Size = new Size(240, 21);
            importButton.Text = "导入";
            importButton.Location = new Point(245, 228);
            importButton.Click += new EventHandler(this.ImportButton_Click);
            this.Controls.AddRange(new Control[] { tablesLabel, tablesListBox, newTableLabel, newTableTextBox, importButton });
            this.ClientSize = new Size(340, 265);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导入表-" + database.Name;
            ListTables();
        }

        /// <summary>
        /// The table to import into: the one named in the new-table box, a new one (placed at a free
        /// place of the diagram, not yet added) when the design has no table of that name, else the
        /// one chosen in the list, else null.
        /// </summary>
        internal Table ChooseTable()
        {
            string name = newTableTextBox.Text.Trim();
            if (name == string.Empty)
            {
                return tablesListBox.SelectedIndex < 0 ? null : database.Tables[tablesListBox.SelectedIndex];
            }
            foreach (Table existing in database.Tables)
            {
                if (existing.Name == name)
                {
                    return existing;
                }
            }
            Table table = new Table();
            table.Name = name;
            table.X = 30 + database.Tables.Count % 4 * 190;
            table.Y = 30 + database.Tables.Count / 4 * 220;
            return table;
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            Table table = ChooseTable();
            if (table == null)
            {
                MessageBox.Show("请选择一个表，或输入新表名。");
                return;
            }
            new UML.ImportTable(database.Name, table).ShowDialog(this);
            if (table.Columns.Count > 0)
            {
                database.AddTable(table);
            }
            newTableTextBox.Text = string.Empty;
            ListTables();
        }

        private void ListTables()
        {
            tablesListBox.Items.Clear();
            foreach (Table table in database.Tables)
            {
                tablesListBox.Items.Add(table.Name);
            }
        }
    }
}
