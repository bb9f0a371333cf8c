/*
 * Dialog that edits one diagram table. It either starts empty, remembering the diagram point where
 * a new table will go, or is filled from an existing Table. The Table tab holds the id, name and
 * description, and the column tab holds an eight-column grid. On OK the fields and every named
 * grid row are written into a Table, which is created on the first save, handed to the diagram's
 * database, and then the diagram is redrawn. Grid cells are addressed by position everywhere, so
 * the column order set in InitForm, the hand-built rows and the reads in onOK must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melvedor;

sealed class TableEditorForm : Form
{
    TabControl tabControl;
    TabPage page_Table;
    TabPage page_Column;
    TabPage page_SQL;
    TabPage page_VOC;
    Label label_id;
    TextBox text_id;
    Label label_describe;
    Label label_Name;
    TextBox text_Name;
    TextBox text_Describe;
    Button button_ok;
    Button button_cancel;
    /// <summary>
    /// Stays null for a new table until the first OK creates it; onOK and onRemoveClick both test
    /// it for that reason.
    /// </summary>
    Table _Table = null;

    /// <summary>
    /// Each row is one Column, and its cells are always read and written by index rather than by
    /// column name.
    /// </summary>
    DataGridView gridview_column;
    Label label_warningMsg;

    DataGridViewTextBoxColumn cellText_Name;
    DataGridViewTextBoxColumn cellText_Describe;
    DataGridViewComboBoxColumn cellView_Type;
    DataGridViewTextBoxColumn cellText_Length;
    DataGridViewTextBoxColumn cellText_Default;
    DataGridViewCheckBoxColumn cellChk_Primary;
    DataGridViewCheckBoxColumn cellChk_Null;
    DataGridViewCheckBoxColumn cellChk_Auto;

    ContextMenuStrip menuStrip_columns;
    ToolStripMenuItem menuItem_add;
    ToolStripMenuItem menuItem_del;

    /// <summary>
    /// Diagram that supplies the database the table is added to; it is refreshed after a save or a
    /// column deletion.
    /// </summary>
    TableDiagramForm _TableDesign;
    /// <summary>
    /// Diagram position given to the new-table constructor; it is copied into the Table's X and Y
    /// only when onOK has to create the Table.
    /// </summary>
    Point _FormPoint = new Point();


    /// <summary>
    /// Opens the dialog for a table that does not exist yet: the fields and grid start empty, and
    /// no Table is built until OK.
    /// </summary>
    public TableEditorForm(Point point, TableDiagramForm tableDesign)
    {
        _FormPoint = point;
        _TableDesign = tableDesign;

        InitForm();
    }
    /// <summary>
    /// Opens the dialog on an existing table and loads its fields and columns; InitForm runs first
    /// because it creates every control the following lines write to.
    /// </summary>
    public TableEditorForm(Table table, TableDiagramForm tableDesign)
    {
        _Table = table;
        _TableDesign = tableDesign;
        InitForm();

        // The title is the table name followed by a fixed text from the resource strings.
        this.Text = _Table.Name + ResourceStrings2.GetString(-1056014999);
        text_Name.Text = _Table.Name;
        text_Describe.Text = _Table.Describe;
        text_id.Text = _Table.Id;

        // Index of the row just added. It equals the position Rows.Add used because the grid
        // starts empty and has no new-row placeholder (AllowUserToAddRows is false).
        int colRowIndex = 0;
        DataGridViewRow row;
        DataGridViewTextBoxCell cell;
        DataGridViewCheckBoxCell checkCell;
        foreach (Column column in _Table.Columns)
        {
            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell.Value = column.Name;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Value = column.Describe;
            row.Cells.Add(cell);

            // The type combo lists every catalog type and selects the column's type only if the
            // catalog has that exact name.
            row.Cells.Add(CellViewType(column.Type));

            cell = new DataGridViewTextBoxCell();
            cell.Value = column.Length;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Value = column.Default;
            row.Cells.Add(cell);

            // The three check boxes are added empty; their values are written below through the
            // grid once the row belongs to it.
            checkCell = new DataGridViewCheckBoxCell();
            row.Cells.Add(checkCell);

            checkCell = new DataGridViewCheckBoxCell();
            row.Cells.Add(checkCell);

            checkCell = new DataGridViewCheckBoxCell();
            row.Cells.Add(checkCell);

            gridview_column.Rows.Add(row);
            gridview_column.Rows[colRowIndex].Cells[5].Value = column.Primary;
            // This box shows the opposite of Column.Null, so ticked means the column may not be
            // null; a column with Null = true appears unticked, and onOK inverts it back.
            gridview_column.Rows[colRowIndex].Cells[6].Value = !column.Null;
            gridview_column.Rows[colRowIndex].Cells[7].Value = column.Auto;
            colRowIndex++;
        }
    }

    private void onCancel(object sender, EventArgs e)
    {
        this.Close();
    }
    /// <summary>
    /// Validates the name, builds or reuses the Table, then copies every grid row with a non-blank
    /// name into it as a new Column and adds the table to the database. The dialog stays open
    /// afterward and shows a message instead of closing.
    /// </summary>
    private void onOK(object sender, EventArgs e)
    {
        // A name made only of spaces is refused, but a valid name is stored exactly as typed,
        // surrounding spaces included.
        if (text_Name.Text.Trim() == string.Empty)
        {
            MessageBox.Show(ResourceStrings2.GetString(-1056014986));
            return;
        }

        if (gridview_column.Rows.Count < 1)
        {
            MessageBox.Show(ResourceStrings2.GetString(-1056015221));
            return;
        }

        // First save of a new table: it is created at the diagram point the dialog was opened
        // with.
        if (_Table == null)
        {
            _Table = new Table();
            _Table.X = _FormPoint.X;
            _Table.Y = _FormPoint.Y;
        }

        // An id is generated only when missing, so saving the same table again keeps its id.
        if (string.IsNullOrEmpty(_Table.Id))
        {
            _Table.Id = StringUtils.GenerateRandomCode();
        }

        _Table.Name = text_Name.Text;
        _Table.Describe = text_Describe.Text;

        Column column;
        // Rows whose name cell is null or blank are skipped without a message; all other cells may
        // be empty.
        foreach (DataGridViewRow _row in gridview_column.Rows)
        {
            if (_row.Cells[0].Value != null && _row.Cells[0].Value.ToString().Trim() != string.Empty)
            {
                column = new Column();
                column.Name = _row.Cells[0].Value.ToString();
                // Null cells become empty strings. A row that was added but never typed in leaves
                // Describe, Type and Default null.
                column.Describe = _row.Cells[1].Value == null ? string.Empty : _row.Cells[1].Value.ToString();
                column.Type = _row.Cells[2].Value == null ? string.Empty : _row.Cells[2].Value.ToString();
                // A null cell, or text that is not a whole number, gives 0, as a blank cell does.
                int length;
                int.TryParse(Convert.ToString(_row.Cells[3].Value), out length);
                column.Length = length;
                // An empty or zero length becomes 1 only for the two types named by these resource
                // strings. For example, a row of one of those types with a blank length cell is
                // saved with Length 1, while any other type keeps 0.
                if (column.Length == 0)
                {
                    // Type is lower-cased before comparing, so this match ignores the case shown
                    // in the combo.
                    if (column.Type.ToLower() == ResourceStrings2.GetString(-1056032312) || column.Type.ToLower() == ResourceStrings2.GetString(-1056032299))
                    {
                        column.Length = 1;
                    }
                }
                column.Default = _row.Cells[4].Value == null ? string.Empty : _row.Cells[4].Value.ToString();
                // Unticked or never-touched boxes hold null or false, and Convert.ToBoolean gives
                // false for both.
                column.Primary = Convert.ToBoolean(_row.Cells[5].Value);
                // Undoes the inversion made when loading: a ticked not-null box saves Null =
                // false.
                column.Null = !Convert.ToBoolean(_row.Cells[6].Value);
                column.Auto = Convert.ToBoolean(_row.Cells[7].Value);
                _Table.AddColumn(column);
            }
        }

        // AddTable is called on every OK, for new and existing tables alike; Refresh then redraws
        // the diagram.
        _TableDesign.GetDatabase().AddTable(_Table);
        _TableDesign.Refresh();

        // The confirmation appears in the red label, and onMouseDown hides it again.
        label_warningMsg.Text = ResourceStrings2.GetString(-1056015206);
        label_warningMsg.Visible = true;
    }
    /// <summary>
    /// Clicking the tab control hides the save message.
    /// </summary>
    private void onMouseDown(object sender, MouseEventArgs e)
    {
        label_warningMsg.Visible = false;
    }
    /// <summary>
    /// Appends a blank row whose cells follow the grid's column order. The type combo is filled but
    /// nothing is selected, and nothing reaches the Table until OK.
    /// </summary>
    private void onAddClick(object sender, EventArgs e)
    {
        DataGridViewRow row = new DataGridViewRow();
        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
        row.Cells.Add(cell);

        cell = new DataGridViewTextBoxCell();
        row.Cells.Add(cell);

        row.Cells.Add(CellViewType());

        cell = new DataGridViewTextBoxCell();
        row.Cells.Add(cell);

        cell = new DataGridViewTextBoxCell();
        row.Cells.Add(cell);

        DataGridViewCheckBoxCell checkCell = new DataGridViewCheckBoxCell();
        row.Cells.Add(checkCell);

        checkCell = new DataGridViewCheckBoxCell();
        row.Cells.Add(checkCell);

        checkCell = new DataGridViewCheckBoxCell();
        row.Cells.Add(checkCell);

        gridview_column.Rows.Add(row);
    }
    /// <summary>
    /// After confirmation, deletes the row holding the current cell and removes that column from
    /// the model at once rather than waiting for OK.
    /// </summary>
    private void onRemoveClick(object sender, EventArgs e)
    {
        // No current cell, for example in an empty grid, means there is nothing to delete.
        if (gridview_column.CurrentCell == null)
        {
            return;
        }

        if (MessageBox.Show(ResourceStrings2.GetString(-1056047027), ResourceStrings2.GetString(-1056047010),
            MessageBoxButtons.OKCancel) == DialogResult.OK)
        {
            // The name is read before the row is removed because removal changes CurrentCell. A
            // null name cell gives an empty string here, not null.
            string column_Name = Convert.ToString(gridview_column.Rows[gridview_column.CurrentCell.RowIndex].Cells[0].Value);
            // For a table not yet saved, only the grid row goes away.
            if (_Table != null)
            {
                _Table.DelColumn(column_Name);
            }
            _TableDesign.Refresh();

            gridview_column.Rows.Remove(gridview_column.Rows[gridview_column.CurrentCell.RowIndex]);
        }
    }

    private void Form_AppendTable(Column column)
    {

    }
    /// <summary>
    /// Builds a type combo cell listing the names of the catalog types, with no value selected.
    /// </summary>
    private DataGridViewComboBoxCell CellViewType()
    {
        DataGridViewComboBoxCell typeCell = new DataGridViewComboBoxCell();
        foreach (DataType dataType in DataTypeCatalog.LoadDataTypes())
        {
            typeCell.Items.Add(dataType.GetName());
        }
        return typeCell;
    }
    /// <summary>
    /// Same list, but typeName is selected when a catalog entry has exactly that name.
    /// </summary>
    private DataGridViewComboBoxCell CellViewType(string typeName)
    {
        DataGridViewComboBoxCell typeCell = new DataGridViewComboBoxCell();
        foreach (DataType dataType in DataTypeCatalog.LoadDataTypes())
        {
            typeCell.Items.Add(dataType.GetName());

            // The comparison is case-sensitive. If no name matches, the cell stays empty, and onOK
            // then saves an empty type.
            if (dataType.GetName() == typeName)
            {
                typeCell.Value = typeName;
            }
        }
        return typeCell;
    }
    /// <summary>
    /// Container that owns the context menu created in InitForm and is disposed with the form.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 窗体布局代码 ----
    /// <summary>
    /// Creates, configures and places every control and wires the event handlers; both constructors
    /// call it before touching any control. Control names and texts come from the resource strings.
    /// </summary>
    private void InitForm()
    {
        components = new System.ComponentModel.Container();

        this.tabControl = new System.Windows.Forms.TabControl();
        this.page_Table = new System.Windows.Forms.TabPage();
        this.text_id = new System.Windows.Forms.TextBox();
        this.label_id = new System.Windows.Forms.Label();
        this.text_Describe = new System.Windows.Forms.TextBox();
        this.text_Name = new System.Windows.Forms.TextBox();
        this.label_describe = new System.Windows.Forms.Label();
        this.label_Name = new System.Windows.Forms.Label();
        this.page_Column = new System.Windows.Forms.TabPage();
        this.gridview_column = new System.Windows.Forms.DataGridView();
        this.menuStrip_columns = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuItem_add = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItem_del = new System.Windows.Forms.ToolStripMenuItem();
        this.page_SQL = new System.Windows.Forms.TabPage();
        this.page_VOC = new System.Windows.Forms.TabPage();
        this.button_ok = new System.Windows.Forms.Button();
        this.button_cancel = new System.Windows.Forms.Button();
        this.label_warningMsg = new System.Windows.Forms.Label();
        this.cellText_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.cellText_Describe = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.cellView_Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.cellText_Length = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.cellText_Default = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.cellChk_Primary = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.cellChk_Null = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.cellChk_Auto = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        // Layout is suspended while properties are set and resumed at the end, so the controls are
        // laid out once.
        this.tabControl.SuspendLayout();
        this.page_Table.SuspendLayout();
        this.page_Column.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridview_column)).BeginInit();
        this.menuStrip_columns.SuspendLayout();
        this.SuspendLayout();
        //
        //tabControl
        //
        this.tabControl.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
        this.tabControl.Controls.Add(this.page_Table);
        this.tabControl.Controls.Add(this.page_Column);
        this.tabControl.Controls.Add(this.page_SQL);
        this.tabControl.Controls.Add(this.page_VOC);
        this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
        this.tabControl.Location = new System.Drawing.Point(0, 0);
        this.tabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.tabControl.Name = ResourceStrings2.GetString(-1056015187);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(760, 251);
        this.tabControl.TabIndex = 0;
        // Any mouse press on the tabs hides the save message.
        this.tabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onMouseDown);
        //
        //page_Table
        //
        this.page_Table.Controls.Add(this.text_id);
        this.page_Table.Controls.Add(this.label_id);
        this.page_Table.Controls.Add(this.text_Describe);
        this.page_Table.Controls.Add(this.text_Name);
        this.page_Table.Controls.Add(this.label_describe);
        this.page_Table.Controls.Add(this.label_Name);
        this.page_Table.Location = new System.Drawing.Point(4, 22);
        this.page_Table.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_Table.Name = ResourceStrings2.GetString(-1056015169);
        this.page_Table.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_Table.Size = new System.Drawing.Size(640, 210);
        this.page_Table.TabIndex = 0;
        this.page_Table.Text = ResourceStrings2.GetString(-1056015156);
        this.page_Table.UseVisualStyleBackColor = true;
        //
        //text_id
        //
        this.text_id.Location = new System.Drawing.Point(90, 16);
        this.text_id.Name = ResourceStrings2.GetString(-1056015143);
        // The id is shown but not editable; it is only generated by onOK.
        this.text_id.ReadOnly = true;
        this.text_id.Size = new System.Drawing.Size(250, 21);
        this.text_id.TabIndex = 5;
        //
        //label_id
        //
        this.label_id.AutoSize = true;
        this.label_id.Location = new System.Drawing.Point(40, 20);
        this.label_id.Name = ResourceStrings2.GetString(-1056032048);
        this.label_id.Size = new System.Drawing.Size(41, 12);
        this.label_id.TabIndex = 4;
        this.label_id.Text = ResourceStrings2.GetString(-1056015131);
        //
        //text_Describe
        //
        this.text_Describe.ImeMode = System.Windows.Forms.ImeMode.On;
        this.text_Describe.Location = new System.Drawing.Point(90, 74);
        this.text_Describe.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.text_Describe.Multiline = true;
        this.text_Describe.Name = ResourceStrings2.GetString(-1056015120);
        this.text_Describe.Size = new System.Drawing.Size(250, 64);
        this.text_Describe.TabIndex = 3;
        //
        //text_Name
        //
        this.text_Name.Location = new System.Drawing.Point(90, 46);
        this.text_Name.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.text_Name.Name = ResourceStrings2.GetString(-1056015356);
        this.text_Name.Size = new System.Drawing.Size(250, 21);
        this.text_Name.TabIndex = 2;
        //
        //label_describe
        //
        this.label_describe.AutoSize = true;
        this.label_describe.Location = new System.Drawing.Point(40, 74);
        this.label_describe.Name = ResourceStrings2.GetString(-1056031959);
        this.label_describe.Size = new System.Drawing.Size(29, 12);
        this.label_describe.TabIndex = 1;
        this.label_describe.Text = ResourceStrings2.GetString(-1056042640);
        //
        //label_Name
        //
        this.label_Name.AutoSize = true;
        this.label_Name.Location = new System.Drawing.Point(40, 50);
        this.label_Name.Name = ResourceStrings2.GetString(-1056031989);
        this.label_Name.Size = new System.Drawing.Size(41, 12);
        this.label_Name.TabIndex = 0;
        this.label_Name.Text = ResourceStrings2.GetString(-1056015335);
        //
        //page_Column
        // 
        this.page_Column.Controls.Add(this.gridview_column);
        this.page_Column.Location = new System.Drawing.Point(4, 22);
        this.page_Column.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_Column.Name = ResourceStrings2.GetString(-1056015324);
        this.page_Column.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_Column.Size = new System.Drawing.Size(752, 225);
        this.page_Column.TabIndex = 1;
        this.page_Column.Text = ResourceStrings2.GetString(-1056015308);
        this.page_Column.UseVisualStyleBackColor = true;
        //
        //gridview_column
        //
        this.gridview_column.AllowDrop = true;
        // Users cannot add or delete rows directly. Rows come only from the constructor and the
        // context menu, which keeps row indexes equal to the order the rows were added.
        this.gridview_column.AllowUserToAddRows = false;
        this.gridview_column.AllowUserToDeleteRows = false;
        this.gridview_column.AllowUserToResizeColumns = false;
        this.gridview_column.AllowUserToResizeRows = false;
        this.gridview_column.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        // This order fixes the cell indexes used everywhere: 0 name, 1 description, 2 type, 3
        // length, 4 default, 5 primary key, 6 not null, 7 auto increment.
        this.gridview_column.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.cellText_Name,
        this.cellText_Describe,
        this.cellView_Type,
        this.cellText_Length,
        this.cellText_Default,
        this.cellChk_Primary,
        this.cellChk_Null,
        this.cellChk_Auto});
        // The context menu is the only way to add or remove rows.
        this.gridview_column.ContextMenuStrip = this.menuStrip_columns;
        this.gridview_column.Cursor = System.Windows.Forms.Cursors.Default;
        this.gridview_column.Dock = System.Windows.Forms.DockStyle.Fill;
        // Editing starts as soon as a cell gets focus.
        this.gridview_column.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.gridview_column.Location = new System.Drawing.Point(3, 2);
        this.gridview_column.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        // With single-cell selection, CurrentCell identifies exactly one row for onRemoveClick.
        this.gridview_column.MultiSelect = false;
        this.gridview_column.Name = ResourceStrings2.GetString(-1056015295);
        this.gridview_column.RowHeadersVisible = false;
        this.gridview_column.RowTemplate.Height = 25;
        this.gridview_column.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.gridview_column.Size = new System.Drawing.Size(746, 221);
        this.gridview_column.TabIndex = 0;
        //
        //menuStrip_columns
        //
        this.menuStrip_columns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuItem_add,
        this.menuItem_del});
        this.menuStrip_columns.Name = ResourceStrings2.GetString(-1056015279);
        this.menuStrip_columns.Size = new System.Drawing.Size(113, 48);
        //
        //menuItem_add
        //
        this.menuItem_add.Name = ResourceStrings2.GetString(-1056015265);
        this.menuItem_add.Size = new System.Drawing.Size(112, 22);
        this.menuItem_add.Text = ResourceStrings2.GetString(-1056015254);
        // The Add and Delete items route to onAddClick and onRemoveClick.
        this.menuItem_add.Click += new System.EventHandler(this.onAddClick);
        //
        //menuItem_del
        //
        this.menuItem_del.Name = ResourceStrings2.GetString(-1056015239);
        this.menuItem_del.Size = new System.Drawing.Size(112, 22);
        this.menuItem_del.Text = ResourceStrings2.GetString(-1056015484);
        this.menuItem_del.Click += new System.EventHandler(this.onRemoveClick);
        //
        //page_SQL
        //
        this.page_SQL.Location = new System.Drawing.Point(4, 22);
        this.page_SQL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_SQL.Name = ResourceStrings2.GetString(-1056015469);
        this.page_SQL.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.page_SQL.Size = new System.Drawing.Size(640, 210);
        this.page_SQL.TabIndex = 2;
        this.page_SQL.Text = ResourceStrings2.GetString(-1056015456);
        this.page_SQL.UseVisualStyleBackColor = true;
        //
        //page_VOC
        //
        this.page_VOC.Location = new System.Drawing.Point(4, 22);
        this.page_VOC.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.page_VOC.Name = ResourceStrings2.GetString(-1056015443);
        this.page_VOC.Size = new System.Drawing.Size(640, 210);
        this.page_VOC.TabIndex = 3;
        this.page_VOC.Text = ResourceStrings2.GetString(-1056015431);
        this.page_VOC.UseVisualStyleBackColor = true;
        //
        //button_Ok
        //
        this.button_ok.Location = new System.Drawing.Point(384, 255);
        this.button_ok.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.button_ok.Name = ResourceStrings2.GetString(-1056015422);
        this.button_ok.Size = new System.Drawing.Size(63, 23);
        this.button_ok.TabIndex = 1;
        this.button_ok.Text = ResourceStrings2.GetString(-1056043582);
        this.button_ok.UseVisualStyleBackColor = true;
        // OK saves without closing. Cancel closes without saving, so only deletions already
        // confirmed remain in the model.
        this.button_ok.Click += new System.EventHandler(this.onOK);
        //
        //button_Cancel
        //
        this.button_cancel.Location = new System.Drawing.Point(453, 255);
        this.button_cancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.button_cancel.Name = ResourceStrings2.GetString(-1056015405);
        this.button_cancel.Size = new System.Drawing.Size(63, 23);
        this.button_cancel.TabIndex = 2;
        this.button_cancel.Text = ResourceStrings2.GetString(-1056042835);
        this.button_cancel.UseVisualStyleBackColor = true;
        this.button_cancel.Click += new System.EventHandler(this.onCancel);
        //
        //label_warningMsg
        //
        this.label_warningMsg.AutoSize = true;
        this.label_warningMsg.ForeColor = System.Drawing.Color.Red;
        this.label_warningMsg.Location = new System.Drawing.Point(286, 262);
        this.label_warningMsg.Name = ResourceStrings2.GetString(-1056015389);
        this.label_warningMsg.Size = new System.Drawing.Size(41, 12);
        this.label_warningMsg.TabIndex = 3;
        this.label_warningMsg.Text = ResourceStrings2.GetString(-1056032048);
        // Hidden until a save completes.
        this.label_warningMsg.Visible = false;
        //
        //cellText_Name
        //
        this.cellText_Name.HeaderText = ResourceStrings2.GetString(-1056042446);
        this.cellText_Name.Name = ResourceStrings2.GetString(-1056015375);
        //
        //cellText_Describe
        //
        this.cellText_Describe.HeaderText = ResourceStrings2.GetString(-1056042640);
        this.cellText_Describe.Name = ResourceStrings2.GetString(-1056015361);
        this.cellText_Describe.Width = 233;
        //
        //cellView_Type
        //
        this.cellView_Type.HeaderText = ResourceStrings2.GetString(-1056015604);
        this.cellView_Type.Name = ResourceStrings2.GetString(-1056015591);
        this.cellView_Type.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.cellView_Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
        //
        //cellText_Length
        //
        this.cellText_Length.HeaderText = ResourceStrings2.GetString(-1056015577);
        this.cellText_Length.Name = ResourceStrings2.GetString(-1056015568);
        this.cellText_Length.Width = 60;
        //
        //cellText_Default
        //
        this.cellText_Default.HeaderText = ResourceStrings2.GetString(-1056015552);
        this.cellText_Default.Name = ResourceStrings2.GetString(-1056045284);
        //
        //cellChk_Primary
        //
        this.cellChk_Primary.HeaderText = ResourceStrings2.GetString(-1056015537);
        this.cellChk_Primary.Name = ResourceStrings2.GetString(-1056015530);
        this.cellChk_Primary.Width = 45;
        //
        //cellChk_Null
        //
        this.cellChk_Null.HeaderText = ResourceStrings2.GetString(-1056015511);
        this.cellChk_Null.Name = ResourceStrings2.GetString(-1056015502);
        this.cellChk_Null.Width = 45;
        //
        //cellChk_Auto
        //
        this.cellChk_Auto.HeaderText = ResourceStrings2.GetString(-1056015744);
        this.cellChk_Auto.Name = ResourceStrings2.GetString(-1056015731);
        this.cellChk_Auto.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.cellChk_Auto.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
        this.cellChk_Auto.Width = 45;
        //
        //TableEditorForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(760, 285);
        this.Controls.Add(this.label_warningMsg);
        this.Controls.Add(this.button_cancel);
        this.Controls.Add(this.button_ok);
        this.Controls.Add(this.tabControl);
        this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings2.GetString(-1056015717);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = ResourceStrings2.GetString(-1056015699);
        this.tabControl.ResumeLayout(false);
        this.page_Table.ResumeLayout(false);
        this.page_Table.PerformLayout();
        this.page_Column.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridview_column)).EndInit();
        this.menuStrip_columns.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
