/*
 * Turns a design's tables into CREATE TABLE text and runs it against a database the user picks.
 * The constructor builds the statement list once from the diagram's database and shows it joined
 * as a read-only script. The run button passes the selected kind and the trimmed connection text
 * to RunScript, which sends each statement in list order through a newly created executor. The
 * summed result or the exception message ends up in the red result label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Melvedor
{
    /// <summary>
    /// Shows the CREATE TABLE script of a diagram's design and runs it, one statement per table,
    /// on the database kind and connection string that the user gives.
    /// </summary>
    internal sealed class ConnectionForm : Form
    {
        /// <summary>
        /// Fixed at construction, so later changes to the diagram reach neither the shown script
        /// nor a run.
        /// </summary>
        private List<string> statements;
        private ComboBox kindComboBox = new ComboBox();
        private TextBox connectionTextBox = new TextBox();
        private Label resultLabel = new Label();

        public ConnectionForm(TableDiagramForm diagram)
        {
            statements = CreateStatements(diagram.GetDatabase());
            TextBox scriptTextBox = new TextBox();
            Label kindLabel = new Label();
            Label connectionLabel = new Label();
            Button runButton = new Button();
            scriptTextBox.Multiline = true;
            scriptTextBox.ReadOnly = true;
            scriptTextBox.ScrollBars = ScrollBars.Both;
            scriptTextBox.Location = new Point(12, 12);
            scriptTextBox.Size = new Size(560, 260);
            // Statements are separated by a semicolon and a blank line, and the last one gets its
            // own semicolon; e.g. tables A and B show as A, semicolon, blank line, B, semicolon,
            // and an empty design shows empty text.
            scriptTextBox.Text = string.Join(";\r\n\r\n", statements.ToArray()) + (statements.Count > 0 ? ";" : string.Empty);
            kindLabel.Text = "数据库类型";
            kindLabel.Location = new Point(12, 287);
            kindLabel.AutoSize = true;
            kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            kindComboBox.Items.AddRange(new object[] { DatabaseKind.SqlServer, DatabaseKind.Oracle, DatabaseKind.SQLite });
            // A drop-down list with a preset selection always has a selected item, so the cast in
            // RunButton_Click never meets null.
            kindComboBox.SelectedItem = DatabaseKind.SQLite;
            kindComboBox.Location = new Point(90, 284);
            kindComboBox.Size = new Size(150, 20);
            connectionLabel.Text = "连接字符串";
            connectionLabel.Location = new Point(12, 317);
            connectionLabel.AutoSize = true;
            connectionTextBox.Location = new Point(90, 314);
            connectionTextBox.Size = new Size(482, 21);
            runButton.Text = "执行";
            runButton.Location = new Point(90, 345);
            runButton.Click += new EventHandler(this.RunButton_Click);
            resultLabel.ForeColor = Color.Red;
            resultLabel.Location = new Point(180, 350);
            resultLabel.Size = new Size(392, 40);
            this.Controls.AddRange(new Control[] { scriptTextBox, kindLabel, kindComboBox, connectionLabel, connectionTextBox, runButton, resultLabel });
            this.ClientSize = new Size(584, 395);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SQL脚本-" + diagram.Text;
        }

        /// <summary>
        /// One CREATE TABLE statement per table: each column with its SQL type, NOT NULL and
        /// DEFAULT where set, then the primary key.
        /// </summary>
        internal static List<string> CreateStatements(Database database)
        {
            List<string> result = new List<string>();
            foreach (Table table in database.Tables)
            {
                List<string> lines = new List<string>();
                List<string> keys = new List<string>();
                foreach (Column column in table.Columns)
                {
                    // Each line is a four-space indent, the name, the type, then DEFAULT, then NOT
                    // NULL; e.g. a non-null primary column Id of type Int with no default becomes
                    // Id int NOT NULL, and Id joins the key list.
                    StringBuilder line = new StringBuilder("    ").Append(column.Name).Append(' ').Append(DataTypeCatalog.SqlTypeOf(column));
                    if (!string.IsNullOrEmpty(column.Default))
                        line.Append(" DEFAULT ").Append(column.Default);
                    if (!column.Null)
                        line.Append(" NOT NULL");
                    if (column.Primary)
                        keys.Add(column.Name);
                    lines.Add(line.ToString());
                }
                // The key clause is left out when no column is primary; a table without columns
                // yields nothing between the parentheses.
                if (keys.Count > 0)
                    lines.Add("    PRIMARY KEY (" + string.Join(", ", keys.ToArray()) + ")");
                result.Add("CREATE TABLE " + table.Name + " (\r\n" + string.Join(",\r\n", lines.ToArray()) + "\r\n)");
            }
            return result;
        }

        /// <summary>
        /// Runs every statement through the provider of kind and returns the sum of what
        /// ExecuteCommand gave back.
        /// </summary>
        internal int RunScript(DatabaseKind kind, string connection)
        {
            // A new executor is made for each run. Statements run one after another; an exception
            // stops the rest and reaches the caller, and nothing here rolls back those already
            // executed.
            ICommandExecutor provider = DataAccessFactory.CreateProvider(kind);
            int result = 0;
            foreach (string statement in statements)
            {
                result += provider.ExecuteCommand(connection, CommandType.Text, statement);
            }
            return result;
        }

        private void RunButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Surrounding spaces are trimmed from the connection text; any exception from the
                // run is shown in the label rather than thrown.
                int result = RunScript((DatabaseKind)kindComboBox.SelectedItem, connectionTextBox.Text.Trim());
                resultLabel.Text = string.Format("执行完成：{0} 条语句，返回 {1}。", statements.Count, result);
            }
            catch (Exception ex)
            {
                resultLabel.Text = "执行出错。" + ex.Message;
            }
        }
    }
}
