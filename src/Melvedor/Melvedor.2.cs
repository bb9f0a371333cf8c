using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Melvedor
{
	public class MainForm : Form
	{
		private IContainer components;

		private ToolStrip toolStrip;

		private ToolStripButton newButton;

		private ToolStripButton openButton;

		private ToolStripSeparator separator;

		private ToolStripButton saveButton;

		private ToolStripButton sqlScriptButton;

		private ToolStripButton generateConfigButton;

		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;

		private ToolStripButton saveAsButton;

		private ToolStripButton aboutButton;

		private ToolStripButton importTableButton;

		private ToolStripButton exportPdmButton;

		private ToolStripButton dataTransferButton;

		private ToolStripButton encodingButton;
		public MainForm(string path)
		{
			InitializeComponent();
			this.dockPanel.Theme = new PanelTheme(this.dockPanel.Theme);
			StaticDefaults.SetStartupPath(path);
		}
		private void NewButton_Click(object sender, EventArgs e)
		{
			Database database = new Database();
			DatabasePropertiesDialog dialog = new DatabasePropertiesDialog(database);
			dialog.ShowDialog();
			if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				TableDiagramForm form = new TableDiagramForm(database, StaticDefaults.GetStartupPath());
				form.Text = form.GetDatabase().Name;
				if (this.dockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
				{
					form.MdiParent = this;
					form.Show();
					return;
				}
				form.Show(this.dockPanel);
			}
		}
		private void SaveButton_Click(object sender, EventArgs e)
		{
			TableDiagramForm form = null;
			try
			{
				form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				if (!File.Exists(form.GetDatabase().Path))
				{
					string text = form.Text + ".db";
					SaveFileDialog sfd = new SaveFileDialog();
					sfd.DefaultExt = ".db";
					sfd.Filter = "SQLITE文件|*.db";
					sfd.RestoreDirectory = true;
					sfd.FileName = text;
					if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						form.GetDatabase().Path = sfd.FileName;
						DatabaseStorage storage = new DatabaseStorage();
						storage.SaveDatabase(form.GetDatabase());
					}
				}
				else
				{
					DatabaseStorage storage2 = new DatabaseStorage();
					storage2.SaveDatabase(form.GetDatabase());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(form == null ? "没有激活窗体。" : "保存出错。" + ex.Message);
			}
		}
		private void SaveAsButton_Click(object sender, EventArgs e)
		{
			TableDiagramForm form = null;
			try
			{
				form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				string text = form.Text + ".db";
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.DefaultExt = ".db";
				sfd.Filter = "SQLITE文件|*.db";
				sfd.RestoreDirectory = true;
				sfd.FileName = text;
				if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					form.GetDatabase().Path = sfd.FileName;
					DatabaseStorage storage = new DatabaseStorage();
					storage.SaveDatabase(form.GetDatabase());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(form == null ? "没有激活窗体。" : "保存出错。" + ex.Message);
			}
		}
		private void OpenButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "SQLITE文件|*.db";
			openFileDialog.RestoreDirectory = true;
			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;
				DatabaseStorage storage = new DatabaseStorage();
				Database database = storage.LoadDatabase(fileName);
				database.Path = fileName;
				TableDiagramForm form = new TableDiagramForm(database, StaticDefaults.GetStartupPath());
				form.Text = form.GetDatabase().Name;
				if (this.dockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
				{
					form.MdiParent = this;
					form.Show();
					return;
				}
				form.Show(this.dockPanel);
			}
		}
		private void SqlScriptButton_Click(object sender, EventArgs e)
		{
			try
			{
				TableDiagramForm form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				ConnectionForm connectionForm = new ConnectionForm(form);
				connectionForm.ShowDialog();
			}
			catch
			{
				MessageBox.Show("没有激活任何窗口。");
			}
		}
		private void GenerateConfigButton_Click(object sender, EventArgs e)
		{
			try
			{
				Config config = new Config();
				TableDiagramForm form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				string path = form.GetDatabase().Path;
				if (string.IsNullOrEmpty(path))
				{
					MessageBox.Show("没有保存数据库结构。");
				}
				else
				{
					config.Path = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1) + form.GetDatabase().Name + "_Temp";
					if (!Directory.Exists(config.Path))
					{
						Directory.CreateDirectory(config.Path);
					}
					config.Database = form.GetDatabase();
					CodeGenerator.GenerateAll(config, "UMLConfig.xml");
					MessageBox.Show("生成配置文件成功。\r\n请导入相应的业务数据库，将配置文件与导出补丁程序同时拷贝到相应目录。运行程序导出测试数据。");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("生成配置出错。" + ex.Message);
			}
		}
		private void AboutButton_Click(object sender, EventArgs e)
		{
			InfoDialog dialog = new InfoDialog();
			dialog.ShowDialog();
		}
		private void ImportTableButton_Click(object sender, EventArgs e)
		{
			try
			{
				TableDiagramForm form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				DatabaseInfoForm infoForm = new DatabaseInfoForm(form.GetDatabase());
				infoForm.ShowDialog();
				form.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show("导入表出错。" + ex.Message);
			}
		}
		private void DataTransferButton_Click(object sender, EventArgs e)
		{
			DataTransferForm.GetInstance().ShowDialog();
		}
		private void EncodingButton_Click(object sender, EventArgs e)
		{
			EncodingForm.GetInstance().ShowDialog();
		}
		private void ExportPdmButton_Click(object sender, EventArgs e)
		{
			TableDiagramForm form = null;
			try
			{
				form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				string text = form.Text + ".pdm";
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.DefaultExt = ".pdm";
				sfd.Filter = "PDM文件|*.pdm";
				sfd.RestoreDirectory = true;
				sfd.FileName = text;
				if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					ScriptExporter.WriteScriptFile(sfd.FileName, form.GetDatabase());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(form == null ? "没有激活窗体。" : "导出PDM出错。" + ex.Message);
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			this.toolStrip = new ToolStrip();
			this.newButton = new ToolStripButton();
			this.openButton = new ToolStripButton();
			this.saveButton = new ToolStripButton();
			this.saveAsButton = new ToolStripButton();
			this.separator = new ToolStripSeparator();
			this.importTableButton = new ToolStripButton();
			this.sqlScriptButton = new ToolStripButton();
			this.generateConfigButton = new ToolStripButton();
			this.exportPdmButton = new ToolStripButton();
			this.aboutButton = new ToolStripButton();
			this.dataTransferButton = new ToolStripButton();
			this.encodingButton = new ToolStripButton();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.toolStrip.SuspendLayout();
			base.SuspendLayout();
			this.toolStrip.BackColor = SystemColors.ButtonHighlight;
			this.toolStrip.BackgroundImageLayout = ImageLayout.Stretch;
			this.toolStrip.Items.AddRange(new ToolStripItem[]
			{
				this.newButton,
				this.openButton,
				this.saveButton,
				this.saveAsButton,
				this.separator,
				this.importTableButton,
				this.sqlScriptButton,
				this.generateConfigButton,
				this.exportPdmButton,
				this.dataTransferButton,
				this.encodingButton,
				this.aboutButton
			});
			this.toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip1";
			this.toolStrip.Size = new Size(482, 23);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip1";
			this.newButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.newButton.Image = (Image)componentResourceManager.GetObject("toolStripButton1.Image");
			this.newButton.ImageTransparentColor = Color.Magenta;
			this.newButton.Name = "toolStripButton1";
			this.newButton.Size = new Size(23, 20);
			this.newButton.Text = "新建数据库";
			this.newButton.Click += new EventHandler(this.NewButton_Click);
			this.openButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.openButton.Image = (Image)componentResourceManager.GetObject("toolStripButton2.Image");
			this.openButton.ImageTransparentColor = Color.Magenta;
			this.openButton.Name = "toolStripButton2";
			this.openButton.Size = new Size(23, 20);
			this.openButton.Text = "打开数据库";
			this.openButton.Click += new EventHandler(this.OpenButton_Click);
			this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveButton.Image = (Image)componentResourceManager.GetObject("toolStripButton3.Image");
			this.saveButton.ImageTransparentColor = Color.Magenta;
			this.saveButton.Name = "toolStripButton3";
			this.saveButton.Size = new Size(23, 20);
			this.saveButton.Text = "保存当前激活数据库";
			this.saveButton.Click += new EventHandler(this.SaveButton_Click);
			this.saveAsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveAsButton.Image = (Image)componentResourceManager.GetObject("toolStripButton4.Image");
			this.saveAsButton.ImageTransparentColor = Color.Magenta;
			this.saveAsButton.Name = "toolStripButton4";
			this.saveAsButton.Size = new Size(23, 20);
			this.saveAsButton.Text = "数据库另存为";
			this.saveAsButton.Click += new EventHandler(this.SaveAsButton_Click);
			this.separator.Name = "toolStripSeparator1";
			this.separator.Size = new Size(6, 23);
			this.importTableButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.importTableButton.Image = (Image)componentResourceManager.GetObject("toolStripButton7.Image");
			this.importTableButton.ImageTransparentColor = Color.Magenta;
			this.importTableButton.Name = "toolStripButton7";
			this.importTableButton.Size = new Size(23, 20);
			this.importTableButton.Text = "导入表";
			this.importTableButton.Click += new EventHandler(this.ImportTableButton_Click);
			this.sqlScriptButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.sqlScriptButton.Image = (Image)componentResourceManager.GetObject("toolStripButton5.Image");
			this.sqlScriptButton.ImageTransparentColor = Color.Magenta;
			this.sqlScriptButton.Name = "toolStripButton5";
			this.sqlScriptButton.Size = new Size(23, 20);
			this.sqlScriptButton.Text = "SQL脚本";
			this.sqlScriptButton.Click += new EventHandler(this.SqlScriptButton_Click);
			this.generateConfigButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.generateConfigButton.Image = (Image)componentResourceManager.GetObject("toolStripButton6.Image");
			this.generateConfigButton.ImageTransparentColor = Color.Magenta;
			this.generateConfigButton.Name = "toolStripButton6";
			this.generateConfigButton.Size = new Size(23, 20);
			this.generateConfigButton.Text = "生成配置";
			this.generateConfigButton.Click += new EventHandler(this.GenerateConfigButton_Click);
			this.exportPdmButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.exportPdmButton.Image = (Image)componentResourceManager.GetObject("toolStripButton8.Image");
			this.exportPdmButton.ImageTransparentColor = Color.Magenta;
			this.exportPdmButton.Name = "toolStripButton8";
			this.exportPdmButton.Size = new Size(23, 20);
			this.exportPdmButton.Text = "导出PDM";
			this.exportPdmButton.Click += new EventHandler(this.ExportPdmButton_Click);
			this.aboutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.aboutButton.Image = (Image)componentResourceManager.GetObject("toolStripButton9.Image");
			this.aboutButton.ImageTransparentColor = Color.Magenta;
			this.aboutButton.Name = "toolStripButton9";
			this.aboutButton.Size = new Size(23, 20);
			this.aboutButton.Text = "关于";
			this.aboutButton.Click += new EventHandler(this.AboutButton_Click);
			this.dataTransferButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.dataTransferButton.Name = "dataTransferButton";
			this.dataTransferButton.Text = "数据转移";
			this.dataTransferButton.Click += new EventHandler(this.DataTransferButton_Click);
			this.encodingButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.encodingButton.Name = "encodingButton";
			this.encodingButton.Text = "编码转换";
			this.encodingButton.Click += new EventHandler(this.EncodingButton_Click);
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.Dock = DockStyle.Fill;
			this.dockPanel.Location = new Point(0, 0);
			this.dockPanel.Margin = new Padding(3, 2, 3, 2);
			this.dockPanel.Name = "panel1";
			this.dockPanel.Size = new Size(482, 300);
			this.dockPanel.TabIndex = 3;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(482, 300);
			base.Controls.Add(this.dockPanel);
			base.Controls.Add(this.toolStrip);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.IsMdiContainer = true;
			base.Margin = new Padding(3, 2, 3, 2);
			base.Name = "J";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "数据导出工具";
			base.WindowState = FormWindowState.Maximized;
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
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
			if (!string.IsNullOrEmpty(this.Check))
			{
				value = string.Format("checkdata=\"{0}:{1}\"", this.TableColumn.Name, this.Check);
			}
			string type;
			if ((type = this.Type) != null)
			{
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
		public string ToUpper(string content)
		{
			return char.ToUpper(content[0]).ToString() + content.Substring(1).ToLower();
		}
	}
}
namespace Melvedor.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}
	}
}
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
			this.Guid = this.GetHashCode();
		}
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
			this.Text = string.Format("导入表-{0}", table.Name);
			this.resultLabel.Text = string.Empty;
		}
		private void DatabaseType_SelectedIndexChanged(object sender, EventArgs e)
		{
			string text = this.databaseTypeComboBox.Text;
			string selected;
			if ((selected = text) != null)
			{
				if (!(selected == "Oracle"))
				{
					if (!(selected == "PostgreSQL"))
					{
						if (selected == "SQLITE" || selected == "Access")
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
				ConnectionResolver.SetCachedConnection(this.databaseName, this.connectionStringTextBox.Text);
				string selected;
				if ((selected = text) != null)
				{
					if (!(selected == "Oracle"))
					{
						if (selected == "PostgreSQL")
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

internal interface IInsertBuilder
{
	IInsertBuilder Append(string name, object value, ParameterType type);
	IInsertBuilder Append(string name, object value, ParameterType type, int size);
	int Count();
	int ExecSql();
}

internal interface IDeleteBuilder
{
	IDeleteBuilder Append(string name, object value, ParameterType type);
	IDeleteBuilder Append(string name, object value, ParameterType type, int size);
	int Count();
}

internal interface IStatementBuilder
{
	IStatementBuilder Select(string columns);
	IStatementBuilder From(string table);
	IStatementBuilder Where(string condition);
	IStatementBuilder Top(int count);
	IStatementBuilder Limit(int offset, int count);
	IStatementBuilder Add(string name, object value, ParameterType type);
	IStatementBuilder Add(string name, object value, ParameterType type, int size);
	IStatementBuilder OrderBy(string order);
	object ExecScalar();
}

internal interface IUpdateBuilder
{
	IUpdateBuilder Append(string name, object value, ParameterType type);
	IUpdateBuilder Append(string name, object value, ParameterType type, int size);
	IUpdateBuilder Where(string name, object value, ParameterType type);
	IUpdateBuilder Where(string name, object value, ParameterType type, int size);
	int Count();
}

internal interface ICommandExecutor
{
	IStatementBuilder CreateSelect(string connection, string table, string fields);
	int ExecuteCommand(string connection, CommandType commandType, string commandText);
	int ExecuteCommand(CommandType commandType, string commandText);
	IInsertBuilder Insert(string connection, string table);
	object ExecuteScalar(string connection, CommandType commandType, string commandText);
	IDataReader ExecuteReader(string connection, CommandType commandType, string commandText);
}

internal interface IDatabaseSettings
{
	void SetInt(int value);
	void SetText(string value);
	void SetName(string value);
	void SetFlag(bool value);
	void SetPath(string value);
	string GetPath();
	void SetDescription(string value);
	string GetDescription();
	void SetDatabase(string value);
	void SetSchema(string value);
	void SetOwner(string value);
	void SetLabel(string value);
	string GetDatabase();
	bool SetNames(string[] values);
}
