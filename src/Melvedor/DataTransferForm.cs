/*
 * Copies a table's rows from a SQL Server, Oracle or SQLite source into MySQL through a single
 * form instance. The click handler passes the kind and the trimmed texts to Transfer. Transfer
 * reads the source with SELECT * and, for each row, builds a fresh insert holding every column
 * under its source name, typed by ParameterTypeOf from the column's .NET type. Rows are inserted
 * one at a time as they are read, and the sum of the ExecSql results is reported. An exception
 * ends up as text in the result label.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melvedor
{
    /// <summary>
    /// Copies every row of a table from a source database (SQL Server, Oracle or SQLite) into the
    /// MySQL table of the same name, one MySqlInsertBuilder per row, and reports the rows written.
    /// One instance serves the program, as with EncodingForm.
    /// </summary>
    internal sealed class DataTransferForm : Form
    {
        /// <summary>
        /// Created by the first GetInstance call and kept afterwards; the constructor is private,
        /// so GetInstance is the only way to obtain the form.
        /// </summary>
        private static DataTransferForm m_Form;
        private ComboBox kindComboBox = new ComboBox();
        private TextBox sourceTextBox = new TextBox();
        private TextBox tableTextBox = new TextBox();
        private TextBox mysqlTextBox = new TextBox();
        private Label resultLabel = new Label();

        private DataTransferForm()
        {
            Label kindLabel = new Label();
            Label sourceLabel = new Label();
            Label tableLabel = new Label();
            Label mysqlLabel = new Label();
            Button transferButton = new Button();
            kindLabel.Text = "源数据库类型";
            sourceLabel.Text = "源连接字符串";
            tableLabel.Text = "表名";
            mysqlLabel.Text = "MySQL连接字符串";
            Label[] labels = { kindLabel, sourceLabel, tableLabel, mysqlLabel };
            Control[] inputs = { kindComboBox, sourceTextBox, tableTextBox, mysqlTextBox };
            // Each row sits 32 pixels below the one before, with the input three pixels above its
            // label; e.g. the fourth row puts its label at y 114 and the MySQL box at y 111.
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(12, 18 + i * 32);
                labels[i].AutoSize = true;
                inputs[i].Location = new Point(120, 15 + i * 32);
                inputs[i].Size = new Size(350, 21);
            }
            kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            kindComboBox.Items.AddRange(new object[] { DatabaseKind.SqlServer, DatabaseKind.Oracle, DatabaseKind.SQLite });
            kindComboBox.SelectedItem = DatabaseKind.SQLite;
            transferButton.Text = "转移";
            transferButton.Location = new Point(120, 145);
            transferButton.Click += new EventHandler(this.TransferButton_Click);
            resultLabel.ForeColor = Color.Red;
            resultLabel.Location = new Point(210, 150);
            resultLabel.Size = new Size(260, 40);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(inputs);
            this.Controls.AddRange(new Control[] { transferButton, resultLabel });
            this.ClientSize = new Size(490, 195);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "数据转移";
        }

        /// <summary>
        /// Every call after the first returns the same form, still holding whatever was typed into
        /// it before.
        /// </summary>
        public static DataTransferForm GetInstance()
        {
            if (m_Form == null)
            {
                m_Form = new DataTransferForm();
            }
            return m_Form;
        }

        /// <summary>
        /// Reads every row of table from the source and writes it into the MySQL table of the same
        /// name; returns the number of rows written. A null value is left out of its row's insert.
        /// </summary>
        internal int Transfer(DatabaseKind kind, string source, string table, string mysql)
        {
            int written = 0;
            // The using block disposes the reader even if an insert throws; rows inserted before
            // the failure are not undone here.
            using (IDataReader reader = DataAccessFactory.CreateProvider(kind).ExecuteReader(source, CommandType.Text, "SELECT * FROM " + table))
            {
                while (reader.Read())
                {
                    // A new builder per row, so no value carries over from the previous row.
                    IInsertBuilder insert = new MySqlInsertBuilder(mysql, table);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // DBNull is turned into null before appending, and the source column name
                        // is used as the MySQL column name, so both tables need matching column
                        // names.
                        insert.Append(reader.GetName(i), reader.IsDBNull(i) ? null : reader.GetValue(i), ParameterTypeOf(reader.GetFieldType(i)));
                    }
                    // Adds whatever ExecSql returns for this row rather than a fixed one per row.
                    written += insert.ExecSql();
                }
            }
            return written;
        }

        /// <summary>
        /// Maps by TypeCode; e.g. Int32 gives Int and Single gives Float, while a Guid, whose
        /// TypeCode is Object, falls to the default and becomes String.
        /// </summary>
        private static ParameterType ParameterTypeOf(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return ParameterType.Bool;
                case TypeCode.Byte: return ParameterType.Byte;
                case TypeCode.Int16: return ParameterType.Int16;
                case TypeCode.Int32: return ParameterType.Int;
                case TypeCode.Int64: return ParameterType.Int64;
                case TypeCode.Single: return ParameterType.Float;
                case TypeCode.Double: return ParameterType.Double;
                case TypeCode.Decimal: return ParameterType.Decimal;
                case TypeCode.DateTime: return ParameterType.DateTime;
                // String, Char, SByte, the unsigned codes and Object all end here; only a byte
                // array is sent as Binary.
                default: return type == typeof(byte[]) ? ParameterType.Binary : ParameterType.String;
            }
        }

        private void TransferButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The kind comes from a drop-down list that starts on SQLite, so the cast never
                // meets a null selection.
                int written = Transfer((DatabaseKind)kindComboBox.SelectedItem, sourceTextBox.Text.Trim(), tableTextBox.Text.Trim(), mysqlTextBox.Text.Trim());
                resultLabel.Text = string.Format("转移完成，写入 {0} 行。", written);
            }
            catch (Exception ex)
            {
                resultLabel.Text = "数据转移出错。" + ex.Message;
            }
        }
    }
}
