/*
 * A dialog that imports the column definitions of one table from an existing database into table.
 * Choosing a source type fills the connection box with a starting template. Import stores the
 * box's text under databaseName with ConnectionResolver.SetCachedConnection, then calls the Oracle
 * or PostgreSQL importer with the table and databaseName. Any other type shows an unsupported
 * message, and any exception shows an error message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UML
{
	public class ImportTable : Form
	{
		private Melvedor.Table table;

		private string databaseName;

		private IContainer components;

		private Label typeLabel;

		private ComboBox databaseTypeComboBox;

		private Label connectionLabel;

		private TextBox connectionStringTextBox;

		private Button importButton;

		private Label resultLabel;

		public ImportTable(string databaseName, Melvedor.Table table)
		{
			this.InitializeComponent();
			this.table = table;
			this.databaseName = databaseName;
			// This runs after InitializeComponent, so this title replaces the designer's fixed
			// one, and the designer's "labResult" placeholder is cleared next.
			this.Text = string.Format("导入表-{0}", table.Name);
			this.resultLabel.Text = string.Empty;
		}
		private void DatabaseType_SelectedIndexChanged(object sender, EventArgs e)
		{
			string text = this.databaseTypeComboBox.Text;
			if (text != null)
			{
				if (!(text == "Oracle"))
				{
					if (!(text == "PostgreSQL"))
					{
						// SQLITE and Access get the same SQLite-style template, while SQLServer
						// leaves the box unchanged.
						if (text == "SQLITE" || text == "Access")
						{
							this.connectionStringTextBox.Text = string.Format("Data Source={0};Version=3;", this.databaseName);
						}
						return;
					}
					this.connectionStringTextBox.Text = "user id='';password='';Data Source=(DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL = TCP)(HOST = 192.168.1.30)(PORT = 1521))) (CONNECT_DATA = (SERVICE_NAME =JROSS_SETTLE)))";
					return;
				}
				this.connectionStringTextBox.Text = string.Format("database={0};", this.databaseName);
			}
		}
		private void ImportButton_Click(object sender, EventArgs e)
		{
			try
			{
				string text = this.databaseTypeComboBox.Text;
				// The text is cached before the type is checked, so an unsupported type still
				// stores its connection text.
				ConnectionResolver.SetCachedConnection(this.databaseName, this.connectionStringTextBox.Text);
				if (text != null)
				{
					if (!(text == "Oracle"))
					{
						if (text == "PostgreSQL")
						{
							PostgreSqlImport.ImportColumns(this.table, this.databaseName);
						}
						else
						{
							this.resultLabel.Text = "不支持从该类型导入。";
							return;
						}
					}
					else
					{
						OracleImport.ImportColumns(this.table, this.databaseName);
					}
				}
				this.resultLabel.Text = "导入成功";
			}
			catch
			{
				this.resultLabel.Text = "导入出错，请检查。";
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.typeLabel = new Label();
			this.databaseTypeComboBox = new ComboBox();
			this.connectionLabel = new Label();
			this.connectionStringTextBox = new TextBox();
			this.importButton = new Button();
			this.resultLabel = new Label();
			base.SuspendLayout();
			this.typeLabel.AutoSize = true;
			this.typeLabel.Location = new Point(36, 25);
			this.typeLabel.Name = "label1";
			this.typeLabel.Size = new Size(65, 12);
			this.typeLabel.TabIndex = 0;
			this.typeLabel.Text = "源数据类型";
			this.databaseTypeComboBox.FormattingEnabled = true;
			this.databaseTypeComboBox.Items.AddRange(new object[]
			{
				"Oracle",
				"PostgreSQL",
				"SQLITE",
				"Access",
				"SQLServer"
			});
			this.databaseTypeComboBox.Location = new Point(109, 21);
			this.databaseTypeComboBox.Name = "cboDatabaseType";
			this.databaseTypeComboBox.Size = new Size(166, 20);
			this.databaseTypeComboBox.TabIndex = 1;
			this.databaseTypeComboBox.SelectedIndexChanged += new EventHandler(this.DatabaseType_SelectedIndexChanged);
			this.connectionLabel.AutoSize = true;
			this.connectionLabel.Location = new Point(38, 62);
			this.connectionLabel.Name = "label2";
			this.connectionLabel.Size = new Size(65, 12);
			this.connectionLabel.TabIndex = 2;
			this.connectionLabel.Text = "连接字符串";
			this.connectionStringTextBox.Location = new Point(109, 58);
			this.connectionStringTextBox.Multiline = true;
			this.connectionStringTextBox.Name = "txtConnectionString";
			this.connectionStringTextBox.Size = new Size(258, 109);
			this.connectionStringTextBox.TabIndex = 3;
			this.importButton.Location = new Point(109, 184);
			this.importButton.Name = "btnImport";
			this.importButton.Size = new Size(75, 23);
			this.importButton.TabIndex = 4;
			this.importButton.Text = "导入";
			this.importButton.UseVisualStyleBackColor = true;
			this.importButton.Click += new EventHandler(this.ImportButton_Click);
			this.resultLabel.AutoSize = true;
			this.resultLabel.ForeColor = Color.Red;
			this.resultLabel.Location = new Point(210, 189);
			this.resultLabel.Name = "labResult";
			this.resultLabel.Size = new Size(41, 12);
			this.resultLabel.TabIndex = 5;
			this.resultLabel.Text = "labResult";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(407, 221);
			base.Controls.Add(this.resultLabel);
			base.Controls.Add(this.importButton);
			base.Controls.Add(this.connectionStringTextBox);
			base.Controls.Add(this.connectionLabel);
			base.Controls.Add(this.databaseTypeComboBox);
			base.Controls.Add(this.typeLabel);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ImportTable";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "表结构导入";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
