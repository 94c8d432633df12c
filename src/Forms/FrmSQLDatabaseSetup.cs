/*
 * Modal dialog that gathers two setup choices: whether to create the databases, and the server
 * folder for their files. The read-only properties read the controls directly. There are no event
 * handlers, since OK and Cancel only set DialogResult. The caller therefore checks that result and
 * reads the properties before the form is disposed.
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
    /// Asks whether the SQL databases are created anew, and in which folder their files go.
    /// </summary>
    public class FrmSQLDatabaseSetup : Form
    {
        #region Designer containers

        private IContainer components = null;
        private CheckBox _checkBoxCreateDatabases;
        private Label label1;
        private TextBox _textBoxDatabasePath;
        private Button _buttonOK;
        private Button _buttonCancel;
        #endregion

        #region Constructor
        public FrmSQLDatabaseSetup()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Whether the databases are created, replacing any of the same name.
        /// </summary>
        public bool CreateDatabases
        {
            // True unless the user unticks the box, because InitializeComponent starts it checked.
            get { return _checkBoxCreateDatabases.Checked; }
        }

        /// <summary>
        /// The folder of the database files on the server.
        /// </summary>
        public string DatabasePath
        {
            // Returned exactly as typed, with no trimming or path check; empty if the user enters
            // nothing.
            get { return _textBoxDatabasePath.Text; }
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
            this._checkBoxCreateDatabases = new CheckBox();
            this.label1 = new Label();
            this._textBoxDatabasePath = new TextBox();
            this._buttonOK = new Button();
            this._buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // _checkBoxCreateDatabases
            // 
            this._checkBoxCreateDatabases.Checked = true;
            this._checkBoxCreateDatabases.CheckState = CheckState.Checked;
            this._checkBoxCreateDatabases.Location = new Point(12,12);
            this._checkBoxCreateDatabases.Name = "_checkBoxCreateDatabases";
            this._checkBoxCreateDatabases.Size = new Size(330,20);
            this._checkBoxCreateDatabases.TabIndex = 0;
            this._checkBoxCreateDatabases.Text = "Create SQL databases (replaces existing ones)";
            // 
            // label1
            // 
            this.label1.Location = new Point(12,42);
            this.label1.Name = "label1";
            this.label1.Size = new Size(120,16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Database file folder:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxDatabasePath
            // 
            this._textBoxDatabasePath.Location = new Point(138,41);
            this._textBoxDatabasePath.Name = "_textBoxDatabasePath";
            this._textBoxDatabasePath.Size = new Size(204,20);
            this._textBoxDatabasePath.TabIndex = 2;
            // 
            // _buttonOK
            // 
            this._buttonOK.DialogResult = DialogResult.OK;
            this._buttonOK.Location = new Point(186,76);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new Size(75,23);
            this._buttonOK.TabIndex = 3;
            this._buttonOK.Text = "OK";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.DialogResult = DialogResult.Cancel;
            this._buttonCancel.Location = new Point(267,76);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new Size(75,23);
            this._buttonCancel.TabIndex = 4;
            this._buttonCancel.Text = "Cancel";
            // 
            // FrmSQLDatabaseSetup
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleDimensions = new SizeF(6F,13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new Size(354,111);
            this.Controls.Add(this._checkBoxCreateDatabases);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._textBoxDatabasePath);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSQLDatabaseSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SQL Database Setup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
