using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Talrilia.Projects.NorreTor;
using Talrilia.Projects.NorreTor.Forms;
using Xunit;

// The tests share the working directory and the display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talrilia.Projects.NorreTor.Tests
{
    /// <summary>
    /// A working folder laid out as in the README: C:\softwin3 with its four root folders, a
    /// SQL Server stand-in folder and a folder for database files. It is the current directory
    /// while it lives.
    /// </summary>
    public sealed class Sample : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(),"norretor-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousFolder = Directory.GetCurrentDirectory();

        static Sample()
        {
            // Mono keeps the machine's registry here, so the tests leave /etc/mono alone
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",Path.Combine(Path.GetTempPath(),"norretor-registry"));
        }

        public Sample(bool withRoot = true)
        {
            Directory.CreateDirectory(DataFolder);

            foreach(string folder in withRoot ? new[] { "database","audit","log","accume" } : new string[0])
            {
                Directory.CreateDirectory(Path.Combine(Folder,@"C:\softwin3",folder));
            }

            Directory.SetCurrentDirectory(Folder);
        }

        public string DataFolder
        {
            get { return Path.Combine(Folder,"sqldata"); }
        }

        public void Instance(string name,string version,string logins = "sa secret")
        {
            string folder = Path.Combine(Folder,"sqlserver",name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder,"version"),version + "\n");
            File.WriteAllText(Path.Combine(folder,"logins"),logins + "\n");
        }

        /// <summary>
        /// Makes (or adds to) an Access file of a root folder, as sqlite3 does in the README.
        /// </summary>
        public void Access(string folder,string file,string sql)
        {
            Execute(Path.Combine(Folder,@"C:\softwin3",folder,file),sql);
        }

        public static void Execute(string databaseFile,string sql)
        {
            using(SqliteConnection connection = new SqliteConnection("Data Source=" + databaseFile))
            {
                connection.Open();
                using(SqliteCommand command = new SqliteCommand(sql,connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The first column of each row that the query returns, as text.
        /// </summary>
        public List<string> Query(string databaseName,string sql)
        {
            List<string> rows = new List<string>();

            using(SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(DataFolder,databaseName + ".mdf")))
            {
                connection.Open();
                using(SqliteDataReader reader = new SqliteCommand(sql,connection).ExecuteReader())
                {
                    while(reader.Read())
                    {
                        rows.Add(Convert.ToString(reader.GetValue(0)));
                    }
                }
            }

            return rows;
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousFolder);
            Directory.Delete(Folder,true);
        }
    }

    /// <summary>
    /// The main window as the program runs it, with its dialogs answered as a user would by a
    /// timer on the UI thread. Each dialog seen is noted as "caption: text".
    /// </summary>
    public sealed class TestForm : FrmMainUpdated
    {
        public readonly List<string> Seen = new List<string>();
        public string UserID = "sa";
        public string Password = "secret";
        public bool CancelLogin;
        public bool CreateDatabases = true;
        public string DatabasePath = String.Empty;
        /// <summary>
        /// A message box whose caption this refuses stays open until it agrees.
        /// </summary>
        public Func<string,bool> ReadyFor = caption => true;

        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 20 };

        public TestForm()
        {
            _timer.Tick += AnswerDialogs;
            _timer.Start();
        }

        #region Reaching the form

        public T Get<T>(string field)
        {
            return (T)typeof(FrmMainUpdated).GetField(field,BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public MigrationWorker Worker
        {
            get { return _migrationWorker; }
        }

        public string Status
        {
            get { return Get<ToolStripStatusLabel>("_toolStripStatusLabelStatus").Text; }
        }

        public string[] GridStatuses()
        {
            return Get<DataGridView>("_dataGridView").Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["_dataGridViewColumnMigrationStatus"].Value).ToArray();
        }

        public void RunInitializeForm()
        {
            InitializeForm();
        }

        /// <summary>
        /// What opening the instance drop-down does.
        /// </summary>
        public void OpenInstanceList()
        {
            UpdateSqlServerComboBox();
        }

        /// <summary>
        /// What a right-click on the node does: the pointer moves onto it and the tree's handler runs.
        /// </summary>
        public void RightClick(TreeNode node)
        {
            TreeView treeView = Get<TreeView>("_treeView");
            Cursor.Position = treeView.PointToScreen(new System.Drawing.Point(node.Bounds.Left + 5,node.Bounds.Top + node.Bounds.Height / 2));
            Application.DoEvents();
            UpdateMigrationDatabaseSelection();
        }

        /// <summary>
        /// Picks the instance in the drop-down, opening the list first.
        /// </summary>
        public void ChooseInstance(string instance)
        {
            OpenInstanceList();
            Get<ComboBox>("_comboBoxSqlServerInstance").SelectedItem = instance;
        }

        /// <summary>
        /// Clicks Start Migration and waits until the worker has finished.
        /// </summary>
        public void Migrate()
        {
            Get<ToolStripButton>("_toolStripButtonStartMigration").PerformClick();
            WaitForWorker();
        }

        public void WaitForWorker()
        {
            while(_migrationWorker.IsThreadRunning)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }
        #endregion

        #region Answering dialogs

        private void AnswerDialogs(object sender,EventArgs e)
        {
            foreach(Form dialog in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Skip the main window, the wait window and dialogs already answered
                if(!dialog.Modal || dialog.GetType() == typeof(Form) || dialog.Tag == (object)this)
                {
                    continue;
                }

                FrmDBUsernamePassword login = dialog as FrmDBUsernamePassword;
                FrmSQLDatabaseSetup setup = dialog as FrmSQLDatabaseSetup;

                if(login != null)
                {
                    Seen.Add("Login: " + login._message);
                    Find<TextBox>(dialog,"_textBoxUserID").Text = UserID;
                    Find<TextBox>(dialog,"_textBoxPassword").Text = Password;
                    ClickButton(dialog,CancelLogin ? "Cancel" : "OK");
                }
                else if(setup != null)
                {
                    Seen.Add("Setup");
                    Find<CheckBox>(dialog,"_checkBoxCreateDatabases").Checked = CreateDatabases;
                    Find<TextBox>(dialog,"_textBoxDatabasePath").Text = DatabasePath;
                    ClickButton(dialog,"OK");
                }
                else if(ReadyFor(dialog.Text))
                {
                    string text = (string)dialog.GetType().GetField("msgbox_text",BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    Seen.Add(dialog.Text + ": " + text);
                    ClickButton(dialog,"Yes","OK");
                }
            }
        }

        private static T Find<T>(Form dialog,string name) where T : Control
        {
            return (T)dialog.Controls.Find(name,true)[0];
        }

        private void ClickButton(Form dialog,params string[] buttonTexts)
        {
            dialog.Tag = this;

            foreach(string buttonText in buttonTexts)
            {
                foreach(Button button in dialog.Controls.OfType<Button>())
                {
                    if(button.Text.Replace("&",String.Empty) == buttonText)
                    {
                        button.PerformClick();
                        return;
                    }
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
