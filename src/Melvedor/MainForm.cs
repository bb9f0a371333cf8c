/*
 * Main window: a toolbar above a dock panel that holds one TableDiagramForm per open design. New
 * builds an empty Database through the properties dialog, Open loads one from a SQLite .db file
 * through DatabaseStorage, and either way the diagram becomes an MDI child or a docked document,
 * depending on the panel's DocumentStyle. The other design actions find the current design by
 * casting the active pane's content form. When nothing is active, that chain throws and the catch
 * shows a message. The constructor stores the startup path so each new diagram can be given it.
 */
using System;
using System.ComponentModel;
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

		/// <summary>
		/// Hosts the open diagrams; every action on the current design reads its active document
		/// pane.
		/// </summary>
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;

		private ToolStripButton saveAsButton;

		private ToolStripButton aboutButton;

		private ToolStripButton importTableButton;

		private ToolStripButton exportPdmButton;

		private ToolStripButton dataTransferButton;

		private ToolStripButton encodingButton;
		/// <summary>
		/// The theme is replaced only after InitializeComponent has created the panel, and it is
		/// built from the panel's own default theme.
		/// </summary>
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
			// Only a confirmed dialog opens a diagram; on cancel the new Database is simply
			// dropped.
			if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				TableDiagramForm form = new TableDiagramForm(database, StaticDefaults.GetStartupPath());
				form.Text = form.GetDatabase().Name;
				// In SystemMdi style documents are plain MDI children of this form, so the method
				// returns before the docked Show.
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
				// Throws when no document is active or the active content is not a
				// TableDiagramForm; form then stays null and the catch picks the no-active-form
				// text.
				form = (TableDiagramForm)this.dockPanel.ActiveDocumentPane.ActiveContent.DockHandler.Form;
				// A design with no file yet (File.Exists is also false for a null or empty Path)
				// is handled like Save As, proposing the window title plus .db; cancelling saves
				// nothing.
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
					DatabaseStorage storage = new DatabaseStorage();
					storage.SaveDatabase(form.GetDatabase());
				}
			}
			catch (Exception ex)
			{
				// The + binds before the ?:, so save errors show the error text followed by the
				// exception message.
				MessageBox.Show(form == null ? "没有激活窗体。" : "保存出错。" + ex.Message);
			}
		}
		/// <summary>
		/// Always asks for a file and, only on OK, points the database's Path at it before saving,
		/// so a later Save writes to the new file.
		/// </summary>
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
				// Recording the loaded file's path lets a later Save write back to it without
				// asking.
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
				// Every exception in this block, including one raised inside the connection
				// dialog, ends in the same no-active-window message.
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
				// An unsaved design has no folder to put the output next to, so generation stops
				// here.
				if (string.IsNullOrEmpty(path))
				{
					MessageBox.Show("没有保存数据库结构。");
				}
				else
				{
					// Output goes into a folder beside the .db file: Path C:\work\shop.db and Name
					// Shop give C:\work\Shop_Temp. With no separator in Path, LastIndexOf returns
					// -1, the prefix is empty and the folder is relative.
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
				// The import dialog was given the diagram's own Database, so Refresh repaints the
				// diagram after it closes.
				form.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show("导入表出错。" + ex.Message);
			}
		}
		private void DataTransferButton_Click(object sender, EventArgs e)
		{
			// The data transfer and encoding tools need no active document; each is shown modally
			// from the form its GetInstance returns.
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
					// Writes the active design as PDM XML to the chosen file.
					ScriptExporter.WriteScriptFile(sfd.FileName, form.GetDatabase());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(form == null ? "没有激活窗体。" : "导出PDM出错。" + ex.Message);
			}
		}
		/// <summary>
		/// components is disposed only on an explicit Dispose (disposing true) and only if it
		/// exists; base.Dispose then releases the form and its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Button images come from the form's resources under the keys toolStripButton1 to 9, which
		/// do not follow toolbar order, and the two text-only buttons have none. The dock panel is
		/// added before the toolbar so layout docks the strip at the top first and the Fill panel
		/// takes only the space left. IsMdiContainer is needed for the SystemMdi document path.
		/// </summary>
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
			base.Name = "MainForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "数据导出工具";
			base.WindowState = FormWindowState.Maximized;
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
