/*
 * Edits a Database's name and description in a modal dialog whose fields open with the object's
 * current values. Only the OK handler writes back to the object. The cancel button closes the
 * dialog through its DialogResult alone, leaving the object as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melvedor
{
    /// <summary>
    /// Asks for the name and description of a new database. OK writes them into the Database and
    /// closes with DialogResult.OK; a blank name is refused.
    /// </summary>
    internal sealed class DatabasePropertiesDialog : Form
    {
        private Database database;
        private TextBox nameTextBox = new TextBox();
        private TextBox describeTextBox = new TextBox();

        public DatabasePropertiesDialog(Database database)
        {
            this.database = database;
            Button okButton = new Button();
            Button cancelButton = new Button();
            Label nameLabel = new Label();
            Label describeLabel = new Label();
            nameLabel.Text = "数据库名";
            nameLabel.Location = new Point(20, 23);
            nameLabel.AutoSize = true;
            nameTextBox.Location = new Point(90, 20);
            nameTextBox.Size = new Size(250, 21);
            nameTextBox.Text = database.Name;
            describeLabel.Text = "描述";
            describeLabel.Location = new Point(20, 53);
            describeLabel.AutoSize = true;
            describeTextBox.Location = new Point(90, 50);
            describeTextBox.Size = new Size(250, 60);
            describeTextBox.Multiline = true;
            describeTextBox.Text = database.Describe;
            okButton.Text = "确定";
            okButton.Location = new Point(184, 125);
            okButton.Click += new EventHandler(this.OkButton_Click);
            cancelButton.Text = "取消";
            cancelButton.Location = new Point(265, 125);
            // Closes the dialog without touching database; Escape does the same through
            // CancelButton.
            cancelButton.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { nameLabel, nameTextBox, describeLabel, describeTextBox, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(365, 165);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新建数据库";
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The blank check trims, but the name stored below is the text as typed; e.g. a name
            // typed with leading and trailing spaces passes and is saved with them.
            if (nameTextBox.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入数据库名。");
                return;
            }
            database.Name = nameTextBox.Text;
            database.Describe = describeTextBox.Text;
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK; a
            // refused name returns early, so the dialog stays open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
