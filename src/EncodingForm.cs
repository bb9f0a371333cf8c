/*
 * A small dialog that turns text typed in the upper box into DES ciphertext, or back, and shows
 * the result in the lower box. Both buttons go through StringUtils with
 * ConnectionResolver.DefaultKey. The form is reached through GetInstance, which keeps one shared
 * instance.
 */
using System;
using System.Windows.Forms;

internal sealed class EncodingForm : System.Windows.Forms.Form
{
    private static EncodingForm m_Form;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txb_Base;
    private System.Windows.Forms.TextBox txb_oBase;
    private System.Windows.Forms.Button btn_Base;
    private System.Windows.Forms.Button btn_oBase;

    private EncodingForm()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }

    /// <summary>
    /// Creates the form on the first call and afterwards returns that same object, so all callers
    /// share one window and its text.
    /// </summary>
    public static EncodingForm GetInstance()
    {
        if (m_Form == null)
        {
            m_Form = new EncodingForm();
        }
        return m_Form;
    }
    private void btn_Base_Click(object sender, EventArgs e)
    {
        // Input is trimmed first, so whitespace-only text counts as empty: it shows the prompt and
        // leaves the result box untouched.
        string s = txb_Base.Text.Trim();
        if (s == string.Empty)
        {
            MessageBox.Show("请输入内容哦 –.-!!! ");
            return;
        }
        txb_oBase.Text = StringUtils.EncryptDes(s, ConnectionResolver.DefaultKey);
    }
    private void btn_oBase_Click(object sender, EventArgs e)
    {
        // Decryption also reads the upper box. Text that is not valid ciphertext comes back as
        // DecryptDes's prefixed error string, not as an exception.
        string s = txb_Base.Text.Trim();
        if (s == string.Empty)
        {
            MessageBox.Show("请输入内容哦 –.-!!! ");
            return;
        }
        txb_oBase.Text = StringUtils.DecryptDes(s, ConnectionResolver.DefaultKey);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.txb_Base = new System.Windows.Forms.TextBox();
        this.txb_oBase = new System.Windows.Forms.TextBox();
        this.btn_Base = new System.Windows.Forms.Button();
        this.btn_oBase = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 12);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(44, 17);
        this.label1.TabIndex = 0;
        this.label1.Text = "原文：";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(13, 147);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(44, 17);
        this.label2.TabIndex = 1;
        this.label2.Text = "结果：";
        // 
        // txb_Base
        // 
        this.txb_Base.Location = new System.Drawing.Point(62, 12);
        this.txb_Base.Multiline = true;
        this.txb_Base.Name = "txb_Base";
        this.txb_Base.Size = new System.Drawing.Size(380, 126);
        this.txb_Base.TabIndex = 2;
        // 
        // txb_oBase
        // 
        this.txb_oBase.Location = new System.Drawing.Point(63, 147);
        this.txb_oBase.Multiline = true;
        this.txb_oBase.Name = "txb_oBase";
        this.txb_oBase.Size = new System.Drawing.Size(379, 118);
        this.txb_oBase.TabIndex = 3;
        // 
        // btn_Base
        // 
        this.btn_Base.AutoSize = true;
        this.btn_Base.Location = new System.Drawing.Point(78, 274);
        this.btn_Base.Name = "btn_Base";
        this.btn_Base.Size = new System.Drawing.Size(75, 23);
        this.btn_Base.TabIndex = 4;
        this.btn_Base.Text = "HtmlEncode";
        this.btn_Base.UseVisualStyleBackColor = true;
        this.btn_Base.Click += new System.EventHandler(this.btn_Base_Click);
        // 
        // btn_oBase
        // 
        this.btn_oBase.AutoSize = true;
        this.btn_oBase.Location = new System.Drawing.Point(202, 274);
        this.btn_oBase.Name = "btn_oBase";
        this.btn_oBase.Size = new System.Drawing.Size(75, 23);
        this.btn_oBase.TabIndex = 5;
        this.btn_oBase.Text = "HtmlDecode";
        this.btn_oBase.UseVisualStyleBackColor = true;
        this.btn_oBase.Click += new System.EventHandler(this.btn_oBase_Click);
        // 
        // EncodingForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(462, 304);
        this.Controls.Add(this.btn_oBase);
        this.Controls.Add(this.btn_Base);
        this.Controls.Add(this.txb_oBase);
        this.Controls.Add(this.txb_Base);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MyInputBox";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Html实体转换";
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
}
