/*
 * Builds a form-markup generator dialog for one table. On load, the grid gets one row per table
 * column: name, description, a control-type choice, a validation choice and a hide box. Generate
 * turns each row that is not hidden into an Option on a Forms model, along with the optional
 * action. It then loads the template for the checked layout from SQLite, renders it through
 * NVelocity and writes the text to the output box. The grid's cell order is shared by
 * TableOptionsForm_Load and GenerateButton_Click, which reads cells by index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Melvedor;

internal sealed class TableOptionsForm : Form
{
    /// <summary>
    /// Source of the grid rows at load and of the column lookups by name at generate time.
    /// </summary>
    private Table table;
    /// <summary>
    /// Passed unchanged to every Forms model built by Generate.
    /// </summary>
    private string databaseName;
    private IContainer components;
    private Button generateButton;
    private GroupBox frameworkGroupBox;
    private RadioButton templateRadioButton6;
    private RadioButton templateRadioButton5;
    private RadioButton templateRadioButton4;
    private RadioButton templateRadioButton3;
    private RadioButton templateRadioButton2;
    private RadioButton templateRadioButton1;
    private DataGridView optionsGrid;
    private DataGridViewTextBoxColumn nameColumn;
    private DataGridViewTextBoxColumn describeColumn;
    private DataGridViewComboBoxColumn controlTypeColumn;
    private DataGridViewComboBoxColumn checkColumn;
    private DataGridViewCheckBoxColumn hiddenColumn;
    private TextBox outputTextBox;
    private ComboBox actionComboBox;
    private string platform = string.Empty;

    /// <summary>
    /// InitializeComponent must run first: it sets a default title, which the table-specific title
    /// assigned here then replaces.
    /// </summary>
    public TableOptionsForm(Table table, string databaseName, string platform)
    {
        this.InitializeComponent();
        this.table = table;
        this.databaseName = databaseName;
        this.platform = platform;
        this.Text = this.table.Name + ResourceStrings2.GetString(-1056015684);
    }

    /// <summary>
    /// Each click builds a fresh Forms model and a fresh engine, so renders never share state.
    /// </summary>
    private void GenerateButton_Click(object sender, EventArgs e)
    {
        Melvedor.Forms forms = new Melvedor.Forms(this.databaseName, this.table);
        string action = this.actionComboBox.Text.Trim();
        string extra = string.Empty;
        StringWriter writer = new StringWriter();
        // An empty or whitespace-only action leaves the Forms model's Type and Act as the
        // constructor set them.
        if (action != string.Empty)
        {
            forms.Type = ResourceStrings2.GetString(-1056015795) + forms.Table.Name + ResourceStrings2.GetString(-1056015783) + action + ResourceStrings2.GetString(-1056035464);
            forms.Act = ResourceStrings2.GetString(-1056015775) + action + ResourceStrings2.GetString(-1056035464);
        }
        // AllowUserToAddRows is false, so no placeholder row exists. With three table columns,
        // lastRow is 2 and the loop visits rows 0 to 2.
        int lastRow = this.optionsGrid.Rows.Count - 1;
        for (int i = 0; i <= lastRow; i++)
        {
            // Cell 4 is the hide box. Convert.ToBoolean accepts the string set at load or the bool
            // that a click leaves, and throws FormatException on any other text.
            bool hidden = Convert.ToBoolean(this.optionsGrid.Rows[i].Cells[4].Value);
            if (!hidden)
            {
                Option item = new Option();
                item.TableColumn = this.table.GetColumn(this.optionsGrid.Rows[i].Cells[0].Value.ToString());
                // An unselected combo cell holds null, which Convert.ToString turns into an empty
                // string.
                item.Type = Convert.ToString(this.optionsGrid.Rows[i].Cells[2].Value);
                item.Check = Convert.ToString(this.optionsGrid.Rows[i].Cells[3].Value);
                item.Show = !hidden;
                forms.AddOption(item);
            }
        }
        // These checks are independent rather than else-if. The radio buttons share one group box,
        // so at most one is checked. If none is, the key stays empty.
        string templateKey = string.Empty;
        if (this.templateRadioButton1.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015759);
        }
        if (this.templateRadioButton2.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015752);
        }
        if (this.templateRadioButton3.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015993);
        }
        if (this.templateRadioButton4.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015982);
        }
        if (this.templateRadioButton5.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015970);
        }
        if (this.templateRadioButton6.Checked)
        {
            templateKey = ResourceStrings2.GetString(-1056015960);
        }
        string template = this.GetTemplate(templateKey);
        Hashtable context = new Hashtable();
        context.Add(ResourceStrings2.GetString(-1056015945), forms);
        context.Add(ResourceStrings2.GetString(-1056015933), extra);
        // SetProperty and Init must come before Evaluate. The context table is copied into the
        // VelocityContext.
        NVelocity.App.VelocityEngine engine = new NVelocity.App.VelocityEngine();
        engine.SetProperty(ResourceStrings2.GetString(-1056042777), ResourceStrings2.GetString(-1056034564));
        engine.Init();
        engine.Evaluate(new NVelocity.VelocityContext(new Hashtable(context)), writer, ResourceStrings2.GetString(-1056042998), template);
        this.outputTextBox.Text = writer.ToString();
    }

    /// <summary>
    /// Returns the stored template text for the given key, or an empty string when the query yields
    /// no value.
    /// </summary>
    private string GetTemplate(string key)
    {
        object template = DataAccessFactory.CreateProvider(DatabaseKind.SQLite).ExecuteScalar(ResourceStrings2.GetString(-1056032845), CommandType.Text, string.Format(ResourceStrings2.GetString(-1056015923), key));
        if (template != null)
        {
            return template.ToString();
        }
        return string.Empty;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The grid cannot gain rows from the user, the second radio button starts
    /// checked, Enter triggers Generate, and Load is wired to fill the grid.
    /// </summary>
    private void InitializeComponent()
    {
        this.generateButton = new Button();
        this.frameworkGroupBox = new GroupBox();
        this.actionComboBox = new ComboBox();
        this.templateRadioButton6 = new RadioButton();
        this.templateRadioButton5 = new RadioButton();
        this.templateRadioButton4 = new RadioButton();
        this.templateRadioButton3 = new RadioButton();
        this.templateRadioButton2 = new RadioButton();
        this.templateRadioButton1 = new RadioButton();
        this.optionsGrid = new DataGridView();
        this.nameColumn = new DataGridViewTextBoxColumn();
        this.describeColumn = new DataGridViewTextBoxColumn();
        this.controlTypeColumn = new DataGridViewComboBoxColumn();
        this.checkColumn = new DataGridViewComboBoxColumn();
        this.hiddenColumn = new DataGridViewCheckBoxColumn();
        this.outputTextBox = new TextBox();
        this.frameworkGroupBox.SuspendLayout();
        ((ISupportInitialize) this.optionsGrid).BeginInit();
        base.SuspendLayout();
        this.generateButton.Location = new Point(0x299, 0xe1);
        this.generateButton.Margin = new Padding(3, 4, 3, 4);
        this.generateButton.Name = ResourceStrings2.GetString(-1056015876);
        this.generateButton.Size = new Size(0x55, 0x21);
        this.generateButton.TabIndex = 6;
        this.generateButton.Text = ResourceStrings2.GetString(-1056032230);
        this.generateButton.UseVisualStyleBackColor = true;
        this.generateButton.Click += new EventHandler(this.GenerateButton_Click);
        this.frameworkGroupBox.Controls.Add(this.actionComboBox);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton6);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton5);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton4);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton3);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton2);
        this.frameworkGroupBox.Controls.Add(this.templateRadioButton1);
        this.frameworkGroupBox.Location = new Point(0x24f, 0x11);
        this.frameworkGroupBox.Margin = new Padding(3, 4, 3, 4);
        this.frameworkGroupBox.Name = ResourceStrings2.GetString(-1056016122);
        this.frameworkGroupBox.Padding = new Padding(3, 4, 3, 4);
        this.frameworkGroupBox.Size = new Size(230, 200);
        this.frameworkGroupBox.TabIndex = 5;
        this.frameworkGroupBox.TabStop = false;
        this.frameworkGroupBox.Text = ResourceStrings2.GetString(-1056016106);
        this.actionComboBox.FormattingEnabled = true;
        this.actionComboBox.Items.AddRange(new object[] { string.Empty, ResourceStrings2.GetString(-1056016306), ResourceStrings2.GetString(-1056016293), ResourceStrings2.GetString(-1056016282), ResourceStrings2.GetString(-1056016270) });
        this.actionComboBox.Location = new Point(0x11, 0xa5);
        this.actionComboBox.Name = ResourceStrings2.GetString(-1056044637);
        this.actionComboBox.Size = new Size(0xbc, 0x19);
        this.actionComboBox.TabIndex = 6;
        this.templateRadioButton6.AutoSize = true;
        this.templateRadioButton6.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton6.Location = new Point(0x8b, 0x85);
        this.templateRadioButton6.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton6.Name = ResourceStrings2.GetString(-1056016089);
        this.templateRadioButton6.Size = new Size(0x42, 0x15);
        this.templateRadioButton6.TabIndex = 5;
        this.templateRadioButton6.TabStop = true;
        this.templateRadioButton6.Text = ResourceStrings2.GetString(-1056016073);
        this.templateRadioButton6.UseVisualStyleBackColor = true;
        this.templateRadioButton5.AutoSize = true;
        this.templateRadioButton5.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton5.Location = new Point(0x11, 0x85);
        this.templateRadioButton5.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton5.Name = ResourceStrings2.GetString(-1056016062);
        this.templateRadioButton5.Size = new Size(0x31, 0x15);
        this.templateRadioButton5.TabIndex = 4;
        this.templateRadioButton5.TabStop = true;
        this.templateRadioButton5.Text = ResourceStrings2.GetString(-1056016047);
        this.templateRadioButton5.UseVisualStyleBackColor = true;
        this.templateRadioButton4.AutoSize = true;
        this.templateRadioButton4.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton4.Location = new Point(0x8b, 0x56);
        this.templateRadioButton4.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton4.Name = ResourceStrings2.GetString(-1056016037);
        this.templateRadioButton4.Size = new Size(60, 0x15);
        this.templateRadioButton4.TabIndex = 3;
        this.templateRadioButton4.TabStop = true;
        this.templateRadioButton4.Text = ResourceStrings2.GetString(-1056016024);
        this.templateRadioButton4.UseVisualStyleBackColor = true;
        this.templateRadioButton3.AutoSize = true;
        this.templateRadioButton3.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton3.Location = new Point(0x8b, 0x23);
        this.templateRadioButton3.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton3.Name = ResourceStrings2.GetString(-1056016012);
        this.templateRadioButton3.Size = new Size(0x45, 0x15);
        this.templateRadioButton3.TabIndex = 2;
        this.templateRadioButton3.TabStop = true;
        this.templateRadioButton3.Text = ResourceStrings2.GetString(-1056016252);
        this.templateRadioButton3.UseVisualStyleBackColor = true;
        this.templateRadioButton2.AutoSize = true;
        this.templateRadioButton2.Checked = true;
        this.templateRadioButton2.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton2.Location = new Point(0x11, 0x23);
        this.templateRadioButton2.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton2.Name = ResourceStrings2.GetString(-1056016237);
        this.templateRadioButton2.Size = new Size(0x3b, 0x15);
        this.templateRadioButton2.TabIndex = 1;
        this.templateRadioButton2.TabStop = true;
        this.templateRadioButton2.Text = ResourceStrings2.GetString(-1056016221);
        this.templateRadioButton2.UseVisualStyleBackColor = true;
        this.templateRadioButton1.AutoSize = true;
        this.templateRadioButton1.ImageAlign = ContentAlignment.MiddleRight;
        this.templateRadioButton1.Location = new Point(0x11, 0x56);
        this.templateRadioButton1.Margin = new Padding(3, 4, 3, 4);
        this.templateRadioButton1.Name = ResourceStrings2.GetString(-1056016210);
        this.templateRadioButton1.Size = new Size(0x2d, 0x15);
        this.templateRadioButton1.TabIndex = 0;
        this.templateRadioButton1.Text = ResourceStrings2.GetString(-1056016198);
        this.templateRadioButton1.UseVisualStyleBackColor = true;
        this.optionsGrid.AllowUserToAddRows = false;
        this.optionsGrid.AllowUserToDeleteRows = false;
        this.optionsGrid.AllowUserToResizeRows = false;
        this.optionsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.optionsGrid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn, this.describeColumn, this.controlTypeColumn, this.checkColumn, this.hiddenColumn });
        this.optionsGrid.Location = new Point(6, 0x11);
        this.optionsGrid.Margin = new Padding(3, 4, 3, 4);
        this.optionsGrid.MultiSelect = false;
        this.optionsGrid.Name = ResourceStrings2.GetString(-1056016185);
        this.optionsGrid.RowHeadersVisible = false;
        this.optionsGrid.RowTemplate.Height = 0x17;
        this.optionsGrid.Size = new Size(0x238, 0xf1);
        this.optionsGrid.TabIndex = 4;
        this.nameColumn.HeaderText = ResourceStrings2.GetString(-1056016172);
        this.nameColumn.Name = ResourceStrings2.GetString(-1056016159);
        this.describeColumn.HeaderText = ResourceStrings2.GetString(-1056042640);
        this.describeColumn.Name = ResourceStrings2.GetString(-1056016143);
        this.controlTypeColumn.HeaderText = ResourceStrings2.GetString(-1056016131);
        this.controlTypeColumn.Name = ResourceStrings2.GetString(-1056015591);
        this.controlTypeColumn.Resizable = DataGridViewTriState.True;
        this.checkColumn.HeaderText = ResourceStrings2.GetString(-1056016376);
        this.checkColumn.Name = ResourceStrings2.GetString(-1056016363);
        this.hiddenColumn.HeaderText = ResourceStrings2.GetString(-1056016348);
        this.hiddenColumn.Name = ResourceStrings2.GetString(-1056016335);
        this.hiddenColumn.Width = 80;
        this.outputTextBox.Location = new Point(6, 0x110);
        this.outputTextBox.Multiline = true;
        this.outputTextBox.Name = ResourceStrings2.GetString(-1056016321);
        this.outputTextBox.ScrollBars = ScrollBars.Both;
        this.outputTextBox.Size = new Size(0x32f, 0xcc);
        this.outputTextBox.TabIndex = 9;
        this.AcceptButton = this.generateButton;
        base.AutoScaleDimensions = new SizeF(7f, 17f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x33b, 480);
        base.Controls.Add(this.outputTextBox);
        base.Controls.Add(this.generateButton);
        base.Controls.Add(this.frameworkGroupBox);
        base.Controls.Add(this.optionsGrid);
        base.Margin = new Padding(3, 4, 3, 4);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings2.GetString(-1056016258);
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings2.GetString(-1056016497);
        base.Load += new EventHandler(this.TableOptionsForm_Load);
        this.frameworkGroupBox.ResumeLayout(false);
        this.frameworkGroupBox.PerformLayout();
        ((ISupportInitialize) this.optionsGrid).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Cells are added in the grid's column order: name, description, control type, check and hide.
    /// GenerateButton_Click depends on exactly these indexes. Each row gets its own combo cells
    /// with separate item lists.
    /// </summary>
    private void TableOptionsForm_Load(object sender, EventArgs e)
    {
        int columns = this.table.Columns.Count;
        for (int i = 0; i < columns; i++)
        {
            DataGridViewRow dataGridViewRow;
            dataGridViewRow = new DataGridViewRow();
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = this.table.Columns[i].Name;
            dataGridViewRow.Cells.Add(cell);
            cell = new DataGridViewTextBoxCell();
            cell.Value = this.table.Columns[i].Describe;
            dataGridViewRow.Cells.Add(cell);
            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045185));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045100));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045432));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045415));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045402));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045387));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045374));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056045362));
            dataGridViewRow.Cells.Add(comboCell);
            comboCell = new DataGridViewComboBoxCell();
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015667));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015658));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015646));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015631));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015620));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015863));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015854));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015842));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015832));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015822));
            comboCell.Items.Add(ResourceStrings2.GetString(-1056015809));
            dataGridViewRow.Cells.Add(comboCell);
            DataGridViewCheckBoxCell checkCell = new DataGridViewCheckBoxCell();
            checkCell.Value = ResourceStrings2.GetString(-1056034564);
            dataGridViewRow.Cells.Add(checkCell);
            this.optionsGrid.Rows.Add(dataGridViewRow);
        }
    }
}
