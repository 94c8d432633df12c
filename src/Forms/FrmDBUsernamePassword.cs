/*
 * Modal login dialog: the caller sets _message, shows the form, and after an OK result reads the
 * typed user name and password from the public fields. Load copies _message into the label. The OK
 * click handler copies both text boxes into the fields before the button's DialogResult closes the
 * form, so the values are only filled on OK.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Talrilia.Projects.NorreTor.Forms
{
    /// <summary>
    /// Asks for a SQL Server login. The caller sets _message before showing it, and reads _userID
    /// and _password after it closes with OK.
    /// </summary>
    public class FrmDBUsernamePassword : Form
    {
        #region Designer containers

        private IContainer components = null;
        private Label _labelMessage;
        private Label label1;
        private Label label2;
        private TextBox _textBoxUserID;
        private TextBox _textBoxPassword;
        private Button _buttonOK;
        private Button _buttonCancel;
        #endregion

        #region Containers

        /// <summary>
        /// Read only once, in Load, so it must be set before the form is shown; later changes never
        /// reach the label.
        /// </summary>
        public string _message = String.Empty;
        public string _userID = String.Empty;
        public string _password = String.Empty;
        #endregion

        #region Constructor
        public FrmDBUsernamePassword()
        {
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._labelMessage = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this._textBoxUserID = new TextBox();
            this._textBoxPassword = new TextBox();
            this._buttonOK = new Button();
            this._buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // _labelMessage
            // 
            this._labelMessage.Location = new Point(12,9);
            this._labelMessage.Name = "_labelMessage";
            this._labelMessage.Size = new Size(330,32);
            this._labelMessage.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new Point(12,47);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80,16);
            this.label1.TabIndex = 1;
            this.label1.Text = "User name:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxUserID
            // 
            this._textBoxUserID.Location = new Point(98,46);
            this._textBoxUserID.Name = "_textBoxUserID";
            this._textBoxUserID.Size = new Size(244,20);
            this._textBoxUserID.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new Point(12,73);
            this.label2.Name = "label2";
            this.label2.Size = new Size(80,16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Password:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxPassword
            // 
            this._textBoxPassword.Location = new Point(98,72);
            this._textBoxPassword.Name = "_textBoxPassword";
            this._textBoxPassword.PasswordChar = '*';
            this._textBoxPassword.Size = new Size(244,20);
            this._textBoxPassword.TabIndex = 4;
            // 
            // _buttonOK
            // 
            this._buttonOK.DialogResult = DialogResult.OK;
            this._buttonOK.Location = new Point(186,106);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new Size(75,23);
            this._buttonOK.TabIndex = 5;
            this._buttonOK.Text = "OK";
            this._buttonOK.Click += new EventHandler(this._buttonOK_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.DialogResult = DialogResult.Cancel;
            this._buttonCancel.Location = new Point(267,106);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new Size(75,23);
            this._buttonCancel.TabIndex = 6;
            this._buttonCancel.Text = "Cancel";
            // 
            // FrmDBUsernamePassword
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleDimensions = new SizeF(6F,13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new Size(354,141);
            this.Controls.Add(this._labelMessage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._textBoxUserID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._textBoxPassword);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDBUsernamePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SQL Server Authentication";
            this.Load += new EventHandler(this.FrmDBUsernamePassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events

        private void FrmDBUsernamePassword_Load(object sender,EventArgs e)
        {
            _labelMessage.Text = _message;
        }
        private void _buttonOK_Click(object sender,EventArgs e)
        {
            // Copied only on OK. Cancel or Escape leaves both fields at their earlier values,
            // which are empty on a new form.
            _userID = _textBoxUserID.Text;
            _password = _textBoxPassword.Text;
        }
        #endregion
    }
}
