/*
 * Builds a small fixed-size about box entirely in code: a label filled from the Tool and Contact
 * values of a new Config plus the application's product version, and an OK button. The dialog
 * centres on its parent and stays out of the taskbar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Melvedor
{
    /// <summary>
    /// The about box: the product's name, version and contact.
    /// </summary>
    internal sealed class InfoDialog : Form
    {
        public InfoDialog()
        {
            Config config = new Config();
            Label infoLabel = new Label();
            Button okButton = new Button();
            infoLabel.Text = string.Format("{0}\r\n版本：{1}\r\n联系：{2}", config.Tool, Application.ProductVersion, config.Contact);
            infoLabel.Location = new Point(20, 20);
            infoLabel.Size = new Size(260, 60);
            okButton.Text = "确定";
            okButton.Location = new Point(110, 90);
            // Giving the button an OK DialogResult closes the modal dialog on click, and
            // AcceptButton also lets Enter close it.
            okButton.DialogResult = DialogResult.OK;
            this.Controls.AddRange(new Control[] { infoLabel, okButton });
            this.AcceptButton = okButton;
            this.ClientSize = new Size(300, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "关于";
        }
    }
}
