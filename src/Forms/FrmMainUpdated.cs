/*
 * Main window of a Windows Forms tool that moves MS Access .mdb databases from a fixed root folder
 * into SQL Server databases. On load it builds a tree of four known subfolders and their database
 * files and loads a post-migration SQL script into a text box. Right-clicks on the tree set
 * include or exclude flags, which live in each node's Tag. Picking a server instance detects its
 * version on a modal helper thread and caches the admin credentials in fields that StartMigration
 * reuses. StartMigration packs the text boxes, the tree and several dialogs into a properties
 * object for a background worker, which reports back through the public methods that marshal onto
 * the UI thread.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;

using System.ComponentModel;

using System.Windows.Forms;

using Talrilia.CALLAREL_Forms;

using Talrilia.CALLAREL_Forms.Bitmaps;
using Talrilia.CALLAREL_Forms.Icons;

using Talrilia.CALLAREL_Operations.Support.Classes;
using Talrilia.CALLAREL_Operations.Exceptions;
using Talrilia.CALLAREL_Operations.Diagnostics;

using Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer;

using Talrilia.Projects.NorreTor.Support;
using Talrilia.Projects.NorreTor.Properties;

#endregion

namespace Talrilia.Projects.NorreTor.Forms
{
    public class FrmMainUpdated : FrmMainBase
    {
        #region Designer containers

        /// <summary>
        /// Owns the components created with it, which here are the two context menus; Dispose
        /// releases them through this container.
        /// </summary>
        private IContainer components;
        private MenuStrip _menuStripMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private StatusStrip _statusStripMain;
        private TreeView _treeView;
        private Splitter _splitter;
        private ToolStrip toolStrip1;
        private TabControl _tabControl;
        private TabPage _tabPageSqlDatabase;
        private TabPage _tabPageOdbcDatasources;
        private TabPage _tabPageAccessDatabase;
        private TabPage _tabPagePostMigrateScripts;
        private Label label8;
        private TextBox _textBoxODBCDatasourceAccume;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox _textBoxODBCDatasourceLogging;
        private TextBox _textBoxODBCDatasourceAudit;
        private TextBox _textBoxODBCDatasourceData;
        private TextBox _textBoxPostMigrateScripts;
        private Label label9;
        private TextBox _textBoxAccumeFolder;
        private Label label7;
        private Label label6;
        private Label label5;
        private TextBox _textBoxLogFolder;
        private TextBox _textBoxAuditFolder;
        private TextBox _textBoxDatabaseFolder;
        private RadioButton _radioButtonSqlServer2005;
        private RadioButton _radioButtonSqlServer2000;
        private ComboBox _comboBoxSqlServerInstance;
        private Label label1;
        private DataGridView _dataGridView;
        private ToolStripButton _toolStripButtonStartMigration;
        private ToolStripButton _toolStripButtonAbortMigration;
        private ToolStripStatusLabel _toolStripStatusLabelInstallationPath;
        private ContextMenuStrip _contextMenuStripSelectFolder;
        private ToolStripMenuItem _toolStripMenuItemIncludeFolder;
        private ToolStripMenuItem _toolStripMenuItemExcludeFolder;
        private ContextMenuStrip _contextMenuStripSelectDatabase;
        private ToolStripMenuItem _toolStripMenuItemIncludeDatabase;
        private ToolStripMenuItem _toolStripMenuItemExcludeDatabase;
        private ToolStripStatusLabel _toolStripStatusLabelStatus;
        private DataGridViewTextBoxColumn _dataGridViewColumnSourceFolder;
        private DataGridViewTextBoxColumn _dataGridViewColumnSourceDatabase;
        private DataGridViewTextBoxColumn _dataGridViewColumnTable;
        private DataGridViewTextBoxColumn _dataGridViewColumnDestinationDatabase;
        private DataGridViewTextBoxColumn _dataGridViewColumnMigrationStatus;
        private DataGridViewImageColumn _dataGridViewColumnStatusImage;
        private RadioButton _radioButtonSqlServer2008;

        /// <summary>
        /// Root folder nodes assigned by LoadSoftwin3Structure and read by StartMigration; each
        /// stays unassigned when no subfolder of the root matches its text box.
        /// </summary>
        private TreeNode _treeNodeDatabaseFolder;
        private TreeNode _treeNodeAuditFolder;
        private TreeNode _treeNodeLoggingFolder;
        private TreeNode _treeNodeAccumeFolder;
        #endregion

        #region Containers

        /// <summary>
        /// Fixed migration root. Its subfolders are matched against the read-only folder-name text
        /// boxes, and StartMigration joins it with those names to build source paths.
        /// </summary>
        protected readonly string _softwin3Folder = @"C:\softwin3";
        /// <summary>
        /// Admin credentials cached after the first successful password dialog. StartMigration only
        /// prompts again while the user name is still empty.
        /// </summary>
        protected string _sqlUserName = String.Empty;
        protected string _sqlPassword = String.Empty;

        /// <summary>
        /// A single worker instance serves the whole form lifetime. IsThreadRunning is used to
        /// block a second start and to decide whether closing and aborting need to ask the user.
        /// </summary>
        protected MigrationWorker _migrationWorker = new MigrationWorker();

        /// <summary>
        /// Holds the detected server version after an instance is chosen. StartMigration overwrites
        /// it from whichever radio button is checked, so a manual choice wins over detection.
        /// </summary>
        protected SqlServerVersion _sqlServerVersion;
        #endregion

        #region Constructor
        public FrmMainUpdated()
        {
            // Initializes the windows form components
            InitializeComponent();

            // Hands the application's settings object to the base form; UpdateSqlScriptWindow
            // reads the script path from the same settings class.
            AppSettings = Properties.Settings.Default;
        }
        #endregion

        #region Entry point

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as common dialogs and the clipboard.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMainUpdated());
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container (and with it the context menus) only on an explicit
        /// dispose, not during finalization; the base call then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls and wires every event handler used below. Controls are
        /// added with the fill grid first and the menu last, so docking lays out the menu, status
        /// bar, tree, splitter, tool strip and tabs before the grid fills what remains. The SQL
        /// Server 2000 radio button is created disabled, and the name text boxes are read-only, so
        /// their default texts are the values migration uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMainUpdated));
            this._menuStripMain = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this._statusStripMain = new StatusStrip();
            this._toolStripStatusLabelInstallationPath = new ToolStripStatusLabel();
            this._toolStripStatusLabelStatus = new ToolStripStatusLabel();
            this._treeView = new TreeView();
            this._splitter = new Splitter();
            this.toolStrip1 = new ToolStrip();
            this._toolStripButtonStartMigration = new ToolStripButton();
            this._toolStripButtonAbortMigration = new ToolStripButton();
            this._tabControl = new TabControl();
            this._tabPageSqlDatabase = new TabPage();
            this._radioButtonSqlServer2005 = new RadioButton();
            this._radioButtonSqlServer2000 = new RadioButton();
            this._comboBoxSqlServerInstance = new ComboBox();
            this.label1 = new Label();
            this._tabPageOdbcDatasources = new TabPage();
            this.label8 = new Label();
            this._textBoxODBCDatasourceAccume = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this._textBoxODBCDatasourceLogging = new TextBox();
            this._textBoxODBCDatasourceAudit = new TextBox();
            this._textBoxODBCDatasourceData = new TextBox();
            this._tabPageAccessDatabase = new TabPage();
            this.label9 = new Label();
            this._textBoxAccumeFolder = new TextBox();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this._textBoxLogFolder = new TextBox();
            this._textBoxAuditFolder = new TextBox();
            this._textBoxDatabaseFolder = new TextBox();
            this._tabPagePostMigrateScripts = new TabPage();
            this._textBoxPostMigrateScripts = new TextBox();
            this._dataGridView = new DataGridView();
            this._dataGridViewColumnSourceFolder = new DataGridViewTextBoxColumn();
            this._dataGridViewColumnSourceDatabase = new DataGridViewTextBoxColumn();
            this._dataGridViewColumnTable = new DataGridViewTextBoxColumn();
            this._dataGridViewColumnDestinationDatabase = new DataGridViewTextBoxColumn();
            this._dataGridViewColumnMigrationStatus = new DataGridViewTextBoxColumn();
            this._dataGridViewColumnStatusImage = new DataGridViewImageColumn();
            this._contextMenuStripSelectFolder = new ContextMenuStrip(this.components);
            this._toolStripMenuItemIncludeFolder = new ToolStripMenuItem();
            this._toolStripMenuItemExcludeFolder = new ToolStripMenuItem();
            this._contextMenuStripSelectDatabase = new ContextMenuStrip(this.components);
            this._toolStripMenuItemIncludeDatabase = new ToolStripMenuItem();
            this._toolStripMenuItemExcludeDatabase = new ToolStripMenuItem();
            this._radioButtonSqlServer2008 = new RadioButton();
            this._menuStripMain.SuspendLayout();
            this._statusStripMain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._tabPageSqlDatabase.SuspendLayout();
            this._tabPageOdbcDatasources.SuspendLayout();
            this._tabPageAccessDatabase.SuspendLayout();
            this._tabPagePostMigrateScripts.SuspendLayout();
            ((ISupportInitialize)(this._dataGridView)).BeginInit();
            this._contextMenuStripSelectFolder.SuspendLayout();
            this._contextMenuStripSelectDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStripMain
            // 
            this._menuStripMain.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.helpToolStripMenuItem});
            this._menuStripMain.Location = new Point(0,0);
            this._menuStripMain.Name = "_menuStripMain";
            this._menuStripMain.Size = new Size(837,24);
            this._menuStripMain.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35,20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(103,22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40,20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // _statusStripMain
            // 
            this._statusStripMain.Items.AddRange(new ToolStripItem[] {
                this._toolStripStatusLabelInstallationPath,
                this._toolStripStatusLabelStatus});
            this._statusStripMain.Location = new Point(0,524);
            this._statusStripMain.Name = "_statusStripMain";
            this._statusStripMain.Size = new Size(837,22);
            this._statusStripMain.TabIndex = 1;
            // 
            // _toolStripStatusLabelInstallationPath
            // 
            this._toolStripStatusLabelInstallationPath.Name = "_toolStripStatusLabelInstallationPath";
            this._toolStripStatusLabelInstallationPath.Size = new Size(0,17);
            // 
            // _toolStripStatusLabelStatus
            // 
            this._toolStripStatusLabelStatus.Name = "_toolStripStatusLabelStatus";
            this._toolStripStatusLabelStatus.Size = new Size(0,17);
            // 
            // _treeView
            // 
            this._treeView.Dock = DockStyle.Left;
            this._treeView.Location = new Point(0,24);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new Size(265,500);
            this._treeView.TabIndex = 2;
            this._treeView.MouseDown += new MouseEventHandler(this._treeView_MouseDown);
            // 
            // _splitter
            // 
            this._splitter.Location = new Point(265,24);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new Size(3,500);
            this._splitter.TabIndex = 3;
            this._splitter.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this._toolStripButtonStartMigration,
                this._toolStripButtonAbortMigration});
            this.toolStrip1.Location = new Point(268,24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(569,25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "_toolStrip";
            // 
            // _toolStripButtonStartMigration
            // 
            this._toolStripButtonStartMigration.Image = ((Image)(resources.GetObject("_toolStripButtonStartMigration.Image")));
            this._toolStripButtonStartMigration.ImageTransparentColor = Color.Magenta;
            this._toolStripButtonStartMigration.Name = "_toolStripButtonStartMigration";
            this._toolStripButtonStartMigration.Size = new Size(98,22);
            this._toolStripButtonStartMigration.Text = "Start Migration";
            this._toolStripButtonStartMigration.Click += new EventHandler(this._toolStripButtonStartMigration_Click);
            // 
            // _toolStripButtonAbortMigration
            // 
            this._toolStripButtonAbortMigration.Image = ((Image)(resources.GetObject("_toolStripButtonAbortMigration.Image")));
            this._toolStripButtonAbortMigration.ImageTransparentColor = Color.Magenta;
            this._toolStripButtonAbortMigration.Name = "_toolStripButtonAbortMigration";
            this._toolStripButtonAbortMigration.Size = new Size(101,22);
            this._toolStripButtonAbortMigration.Text = "Abort Migration";
            this._toolStripButtonAbortMigration.Click += new EventHandler(this._toolStripButtonAbortMigration_Click);
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._tabPageSqlDatabase);
            this._tabControl.Controls.Add(this._tabPageOdbcDatasources);
            this._tabControl.Controls.Add(this._tabPageAccessDatabase);
            this._tabControl.Controls.Add(this._tabPagePostMigrateScripts);
            this._tabControl.Dock = DockStyle.Top;
            this._tabControl.Location = new Point(268,49);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new Size(569,161);
            this._tabControl.TabIndex = 5;
            // 
            // _tabPageSqlDatabase
            // 
            this._tabPageSqlDatabase.Controls.Add(this._radioButtonSqlServer2008);
            this._tabPageSqlDatabase.Controls.Add(this._radioButtonSqlServer2005);
            this._tabPageSqlDatabase.Controls.Add(this._radioButtonSqlServer2000);
            this._tabPageSqlDatabase.Controls.Add(this._comboBoxSqlServerInstance);
            this._tabPageSqlDatabase.Controls.Add(this.label1);
            this._tabPageSqlDatabase.Location = new Point(4,22);
            this._tabPageSqlDatabase.Name = "_tabPageSqlDatabase";
            this._tabPageSqlDatabase.Padding = new Padding(3);
            this._tabPageSqlDatabase.Size = new Size(561,135);
            this._tabPageSqlDatabase.TabIndex = 0;
            this._tabPageSqlDatabase.Text = "SQL Database";
            this._tabPageSqlDatabase.UseVisualStyleBackColor = true;
            // 
            // _radioButtonSqlServer2005
            // 
            this._radioButtonSqlServer2005.Location = new Point(172,70);
            this._radioButtonSqlServer2005.Name = "_radioButtonSqlServer2005";
            this._radioButtonSqlServer2005.Size = new Size(200,16);
            this._radioButtonSqlServer2005.TabIndex = 8;
            this._radioButtonSqlServer2005.Text = "SQL Server 2005";
            // 
            // _radioButtonSqlServer2000
            // 
            this._radioButtonSqlServer2000.Enabled = false;
            this._radioButtonSqlServer2000.Location = new Point(172,46);
            this._radioButtonSqlServer2000.Name = "_radioButtonSqlServer2000";
            this._radioButtonSqlServer2000.Size = new Size(200,16);
            this._radioButtonSqlServer2000.TabIndex = 7;
            this._radioButtonSqlServer2000.Text = "SQL Server 2000";
            // 
            // _comboBoxSqlServerInstance
            // 
            this._comboBoxSqlServerInstance.Location = new Point(170,19);
            this._comboBoxSqlServerInstance.Name = "_comboBoxSqlServerInstance";
            this._comboBoxSqlServerInstance.Size = new Size(208,21);
            this._comboBoxSqlServerInstance.TabIndex = 6;
            this._comboBoxSqlServerInstance.SelectedIndexChanged += new EventHandler(this._comboBoxSqlServerInstance_SelectedIndexChanged);
            this._comboBoxSqlServerInstance.DropDown += new EventHandler(this._comboBoxSqlServerInstance_DropDown);
            // 
            // label1
            // 
            this.label1.Location = new Point(12,22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(152,16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select SQL Server Instance:";
            this.label1.TextAlign = ContentAlignment.TopRight;
            // 
            // _tabPageOdbcDatasources
            // 
            this._tabPageOdbcDatasources.Controls.Add(this.label8);
            this._tabPageOdbcDatasources.Controls.Add(this._textBoxODBCDatasourceAccume);
            this._tabPageOdbcDatasources.Controls.Add(this.label4);
            this._tabPageOdbcDatasources.Controls.Add(this.label3);
            this._tabPageOdbcDatasources.Controls.Add(this.label2);
            this._tabPageOdbcDatasources.Controls.Add(this._textBoxODBCDatasourceLogging);
            this._tabPageOdbcDatasources.Controls.Add(this._textBoxODBCDatasourceAudit);
            this._tabPageOdbcDatasources.Controls.Add(this._textBoxODBCDatasourceData);
            this._tabPageOdbcDatasources.Location = new Point(4,22);
            this._tabPageOdbcDatasources.Name = "_tabPageOdbcDatasources";
            this._tabPageOdbcDatasources.Padding = new Padding(3);
            this._tabPageOdbcDatasources.Size = new Size(561,135);
            this._tabPageOdbcDatasources.TabIndex = 1;
            this._tabPageOdbcDatasources.Text = "ODBC Datasources";
            this._tabPageOdbcDatasources.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.Location = new Point(12,96);
            this.label8.Name = "label8";
            this.label8.Size = new Size(176,16);
            this.label8.TabIndex = 15;
            this.label8.Text = "Accumulation Datasource Name:";
            this.label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxODBCDatasourceAccume
            // 
            this._textBoxODBCDatasourceAccume.Location = new Point(194,95);
            this._textBoxODBCDatasourceAccume.Name = "_textBoxODBCDatasourceAccume";
            this._textBoxODBCDatasourceAccume.ReadOnly = true;
            this._textBoxODBCDatasourceAccume.Size = new Size(168,20);
            this._textBoxODBCDatasourceAccume.TabIndex = 14;
            this._textBoxODBCDatasourceAccume.Text = "DB_SOLNOVAN_ACCUME";
            // 
            // label4
            // 
            this.label4.Location = new Point(28,70);
            this.label4.Name = "label4";
            this.label4.Size = new Size(160,16);
            this.label4.TabIndex = 13;
            this.label4.Text = "Logging Datasource Name:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new Point(60,44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(128,16);
            this.label3.TabIndex = 12;
            this.label3.Text = "Audit Datasource Name:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new Point(60,19);
            this.label2.Name = "label2";
            this.label2.Size = new Size(128,16);
            this.label2.TabIndex = 11;
            this.label2.Text = "Data Datasource Name:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxODBCDatasourceLogging
            // 
            this._textBoxODBCDatasourceLogging.Location = new Point(194,69);
            this._textBoxODBCDatasourceLogging.Name = "_textBoxODBCDatasourceLogging";
            this._textBoxODBCDatasourceLogging.ReadOnly = true;
            this._textBoxODBCDatasourceLogging.Size = new Size(168,20);
            this._textBoxODBCDatasourceLogging.TabIndex = 10;
            this._textBoxODBCDatasourceLogging.Text = "DB_SOLNOVAN_LOGGING";
            // 
            // _textBoxODBCDatasourceAudit
            // 
            this._textBoxODBCDatasourceAudit.Location = new Point(194,43);
            this._textBoxODBCDatasourceAudit.Name = "_textBoxODBCDatasourceAudit";
            this._textBoxODBCDatasourceAudit.ReadOnly = true;
            this._textBoxODBCDatasourceAudit.Size = new Size(168,20);
            this._textBoxODBCDatasourceAudit.TabIndex = 9;
            this._textBoxODBCDatasourceAudit.Text = "DB_SOLNOVAN_AUDIT";
            // 
            // _textBoxODBCDatasourceData
            // 
            this._textBoxODBCDatasourceData.Location = new Point(194,17);
            this._textBoxODBCDatasourceData.Name = "_textBoxODBCDatasourceData";
            this._textBoxODBCDatasourceData.ReadOnly = true;
            this._textBoxODBCDatasourceData.Size = new Size(168,20);
            this._textBoxODBCDatasourceData.TabIndex = 8;
            this._textBoxODBCDatasourceData.Text = "DB_SOLNOVAN_DATA";
            // 
            // _tabPageAccessDatabase
            // 
            this._tabPageAccessDatabase.Controls.Add(this.label9);
            this._tabPageAccessDatabase.Controls.Add(this._textBoxAccumeFolder);
            this._tabPageAccessDatabase.Controls.Add(this.label7);
            this._tabPageAccessDatabase.Controls.Add(this.label6);
            this._tabPageAccessDatabase.Controls.Add(this.label5);
            this._tabPageAccessDatabase.Controls.Add(this._textBoxLogFolder);
            this._tabPageAccessDatabase.Controls.Add(this._textBoxAuditFolder);
            this._tabPageAccessDatabase.Controls.Add(this._textBoxDatabaseFolder);
            this._tabPageAccessDatabase.Location = new Point(4,22);
            this._tabPageAccessDatabase.Name = "_tabPageAccessDatabase";
            this._tabPageAccessDatabase.Padding = new Padding(3);
            this._tabPageAccessDatabase.Size = new Size(561,135);
            this._tabPageAccessDatabase.TabIndex = 2;
            this._tabPageAccessDatabase.Text = "Access Database";
            this._tabPageAccessDatabase.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.Location = new Point(18,97);
            this.label9.Name = "label9";
            this.label9.Size = new Size(144,16);
            this.label9.TabIndex = 15;
            this.label9.Text = "Accumulation folder name:";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxAccumeFolder
            // 
            this._textBoxAccumeFolder.Location = new Point(168,96);
            this._textBoxAccumeFolder.Name = "_textBoxAccumeFolder";
            this._textBoxAccumeFolder.ReadOnly = true;
            this._textBoxAccumeFolder.Size = new Size(152,20);
            this._textBoxAccumeFolder.TabIndex = 14;
            this._textBoxAccumeFolder.Text = "accume";
            // 
            // label7
            // 
            this.label7.Location = new Point(62,71);
            this.label7.Name = "label7";
            this.label7.Size = new Size(100,16);
            this.label7.TabIndex = 13;
            this.label7.Text = "Log folder name:";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new Point(62,45);
            this.label6.Name = "label6";
            this.label6.Size = new Size(100,16);
            this.label6.TabIndex = 12;
            this.label6.Text = "Audit folder name:";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new Point(63,20);
            this.label5.Name = "label5";
            this.label5.Size = new Size(100,16);
            this.label5.TabIndex = 11;
            this.label5.Text = "Data folder name:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxLogFolder
            // 
            this._textBoxLogFolder.Location = new Point(168,70);
            this._textBoxLogFolder.Name = "_textBoxLogFolder";
            this._textBoxLogFolder.ReadOnly = true;
            this._textBoxLogFolder.Size = new Size(152,20);
            this._textBoxLogFolder.TabIndex = 10;
            this._textBoxLogFolder.Text = "log";
            // 
            // _textBoxAuditFolder
            // 
            this._textBoxAuditFolder.Location = new Point(168,44);
            this._textBoxAuditFolder.Name = "_textBoxAuditFolder";
            this._textBoxAuditFolder.ReadOnly = true;
            this._textBoxAuditFolder.Size = new Size(152,20);
            this._textBoxAuditFolder.TabIndex = 9;
            this._textBoxAuditFolder.Text = "audit";
            // 
            // _textBoxDatabaseFolder
            // 
            this._textBoxDatabaseFolder.Location = new Point(168,18);
            this._textBoxDatabaseFolder.Name = "_textBoxDatabaseFolder";
            this._textBoxDatabaseFolder.ReadOnly = true;
            this._textBoxDatabaseFolder.Size = new Size(152,20);
            this._textBoxDatabaseFolder.TabIndex = 8;
            this._textBoxDatabaseFolder.Text = "database";
            // 
            // _tabPagePostMigrateScripts
            // 
            this._tabPagePostMigrateScripts.Controls.Add(this._textBoxPostMigrateScripts);
            this._tabPagePostMigrateScripts.Location = new Point(4,22);
            this._tabPagePostMigrateScripts.Name = "_tabPagePostMigrateScripts";
            this._tabPagePostMigrateScripts.Padding = new Padding(3);
            this._tabPagePostMigrateScripts.Size = new Size(561,135);
            this._tabPagePostMigrateScripts.TabIndex = 3;
            this._tabPagePostMigrateScripts.Text = "Post Migration Scripts";
            this._tabPagePostMigrateScripts.UseVisualStyleBackColor = true;
            // 
            // _textBoxPostMigrateScripts
            // 
            this._textBoxPostMigrateScripts.Dock = DockStyle.Fill;
            this._textBoxPostMigrateScripts.Location = new Point(3,3);
            this._textBoxPostMigrateScripts.Multiline = true;
            this._textBoxPostMigrateScripts.Name = "_textBoxPostMigrateScripts";
            this._textBoxPostMigrateScripts.ScrollBars = ScrollBars.Both;
            this._textBoxPostMigrateScripts.Size = new Size(555,129);
            this._textBoxPostMigrateScripts.TabIndex = 0;
            this._textBoxPostMigrateScripts.WordWrap = false;
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeRows = false;
            this._dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this._dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this._dataGridViewColumnSourceFolder,
                this._dataGridViewColumnSourceDatabase,
                this._dataGridViewColumnTable,
                this._dataGridViewColumnDestinationDatabase,
                this._dataGridViewColumnMigrationStatus,
                this._dataGridViewColumnStatusImage});
            this._dataGridView.Dock = DockStyle.Fill;
            this._dataGridView.Location = new Point(268,210);
            this._dataGridView.MultiSelect = false;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.ReadOnly = true;
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.Size = new Size(569,314);
            this._dataGridView.TabIndex = 6;
            // 
            // _dataGridViewColumnSourceFolder
            // 
            this._dataGridViewColumnSourceFolder.HeaderText = "Source Folder";
            this._dataGridViewColumnSourceFolder.Name = "_dataGridViewColumnSourceFolder";
            this._dataGridViewColumnSourceFolder.ReadOnly = true;
            this._dataGridViewColumnSourceFolder.Width = 150;
            // 
            // _dataGridViewColumnSourceDatabase
            // 
            this._dataGridViewColumnSourceDatabase.HeaderText = "Source Database";
            this._dataGridViewColumnSourceDatabase.Name = "_dataGridViewColumnSourceDatabase";
            this._dataGridViewColumnSourceDatabase.ReadOnly = true;
            this._dataGridViewColumnSourceDatabase.Width = 150;
            // 
            // _dataGridViewColumnTable
            // 
            this._dataGridViewColumnTable.HeaderText = "Table";
            this._dataGridViewColumnTable.Name = "_dataGridViewColumnTable";
            this._dataGridViewColumnTable.ReadOnly = true;
            this._dataGridViewColumnTable.Width = 150;
            // 
            // _dataGridViewColumnDestinationDatabase
            // 
            this._dataGridViewColumnDestinationDatabase.HeaderText = "Destination Database";
            this._dataGridViewColumnDestinationDatabase.Name = "_dataGridViewColumnDestinationDatabase";
            this._dataGridViewColumnDestinationDatabase.ReadOnly = true;
            this._dataGridViewColumnDestinationDatabase.Width = 150;
            // 
            // _dataGridViewColumnMigrationStatus
            // 
            this._dataGridViewColumnMigrationStatus.HeaderText = "Migration Status";
            this._dataGridViewColumnMigrationStatus.Name = "_dataGridViewColumnMigrationStatus";
            this._dataGridViewColumnMigrationStatus.ReadOnly = true;
            this._dataGridViewColumnMigrationStatus.Width = 150;
            // 
            // _dataGridViewColumnStatusImage
            // 
            this._dataGridViewColumnStatusImage.HeaderText = "";
            this._dataGridViewColumnStatusImage.Name = "_dataGridViewColumnStatusImage";
            this._dataGridViewColumnStatusImage.ReadOnly = true;
            this._dataGridViewColumnStatusImage.Resizable = DataGridViewTriState.False;
            this._dataGridViewColumnStatusImage.Width = 18;
            // 
            // _contextMenuStripSelectFolder
            // 
            this._contextMenuStripSelectFolder.Items.AddRange(new ToolStripItem[] {
                this._toolStripMenuItemIncludeFolder,
                this._toolStripMenuItemExcludeFolder});
            this._contextMenuStripSelectFolder.Name = "_contextMenuStripSelectFolder";
            this._contextMenuStripSelectFolder.Size = new Size(271,48);
            // 
            // _toolStripMenuItemIncludeFolder
            // 
            this._toolStripMenuItemIncludeFolder.Name = "_toolStripMenuItemIncludeFolder";
            this._toolStripMenuItemIncludeFolder.Size = new Size(270,22);
            this._toolStripMenuItemIncludeFolder.Text = "Migrate all folder contents";
            this._toolStripMenuItemIncludeFolder.Click += new EventHandler(this._toolStripMenuItemIncludeFolder_Click);
            // 
            // _toolStripMenuItemExcludeFolder
            // 
            this._toolStripMenuItemExcludeFolder.Name = "_toolStripMenuItemExcludeFolder";
            this._toolStripMenuItemExcludeFolder.Size = new Size(270,22);
            this._toolStripMenuItemExcludeFolder.Text = "Exclude folder contents from migration";
            this._toolStripMenuItemExcludeFolder.Click += new EventHandler(this._toolStripMenuItemExcludeFolder_Click);
            // 
            // _contextMenuStripSelectDatabase
            // 
            this._contextMenuStripSelectDatabase.Items.AddRange(new ToolStripItem[] {
                this._toolStripMenuItemIncludeDatabase,
                this._toolStripMenuItemExcludeDatabase});
            this._contextMenuStripSelectDatabase.Name = "_contextMenuStripSelectDatabase";
            this._contextMenuStripSelectDatabase.Size = new Size(243,48);
            // 
            // _toolStripMenuItemIncludeDatabase
            // 
            this._toolStripMenuItemIncludeDatabase.Name = "_toolStripMenuItemIncludeDatabase";
            this._toolStripMenuItemIncludeDatabase.Size = new Size(242,22);
            this._toolStripMenuItemIncludeDatabase.Text = "Include database in migration";
            this._toolStripMenuItemIncludeDatabase.Click += new EventHandler(this._toolStripMenuItemIncludeDatabase_Click);
            // 
            // _toolStripMenuItemExcludeDatabase
            // 
            this._toolStripMenuItemExcludeDatabase.Name = "_toolStripMenuItemExcludeDatabase";
            this._toolStripMenuItemExcludeDatabase.Size = new Size(242,22);
            this._toolStripMenuItemExcludeDatabase.Text = "Exclude database from migration";
            this._toolStripMenuItemExcludeDatabase.Click += new EventHandler(this._toolStripMenuItemExcludeDatabase_Click);
            // 
            // _radioButtonSqlServer2008
            // 
            this._radioButtonSqlServer2008.Location = new Point(172,92);
            this._radioButtonSqlServer2008.Name = "_radioButtonSqlServer2008";
            this._radioButtonSqlServer2008.Size = new Size(200,16);
            this._radioButtonSqlServer2008.TabIndex = 9;
            this._radioButtonSqlServer2008.Text = "SQL Server 2008";
            // 
            // FrmMainUpdated
            // 
            this.AutoScaleDimensions = new SizeF(6F,13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(837,546);
            this.Controls.Add(this._dataGridView);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._treeView);
            this.Controls.Add(this._statusStripMain);
            this.Controls.Add(this._menuStripMain);
            this.MainMenuStrip = this._menuStripMain;
            this.Name = "FrmMainUpdated";
            this.Text = "Softwin3 SQL Database Migration Toolkit";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.FrmMainUpdated_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmMainUpdated_FormClosing);
            this._menuStripMain.ResumeLayout(false);
            this._menuStripMain.PerformLayout();
            this._statusStripMain.ResumeLayout(false);
            this._statusStripMain.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._tabPageSqlDatabase.ResumeLayout(false);
            this._tabPageOdbcDatasources.ResumeLayout(false);
            this._tabPageOdbcDatasources.PerformLayout();
            this._tabPageAccessDatabase.ResumeLayout(false);
            this._tabPageAccessDatabase.PerformLayout();
            this._tabPagePostMigrateScripts.ResumeLayout(false);
            this._tabPagePostMigrateScripts.PerformLayout();
            ((ISupportInitialize)(this._dataGridView)).EndInit();
            this._contextMenuStripSelectFolder.ResumeLayout(false);
            this._contextMenuStripSelectDatabase.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events

        /// <summary>
        /// All setup runs here rather than in the constructor, so a failure from InitializeForm
        /// surfaces from the Load event.
        /// </summary>
        private void FrmMainUpdated_Load(object sender,EventArgs e)
        {
            InitializeForm();
        }
        /// <summary>
        /// Closing during a migration asks as Abort Migration does, and the window stays open
        /// when the user refuses.
        /// </summary>
        private void FrmMainUpdated_FormClosing(object sender,FormClosingEventArgs e)
        {
            _toolStripButtonAbortMigration_Click(sender,e);
            e.Cancel = _migrationWorker.IsThreadRunning;
        }
        private void exitToolStripMenuItem_Click(object sender,EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// The button only forwards to StartMigration, which ignores the click while a migration is
        /// already running.
        /// </summary>
        private void _toolStripButtonStartMigration_Click(object sender,EventArgs e)
        {
            StartMigration();
        }
        /// <summary>
        /// Does nothing when no worker runs. FormClosing also calls this handler and then checks
        /// the worker state again.
        /// </summary>
        private void _toolStripButtonAbortMigration_Click(object sender,EventArgs e)
        {
            if(_migrationWorker.IsThreadRunning)
            {
                // The stop request and the status text change only happen after a Yes; a No leaves
                // the worker running untouched.
                if(FormSupport.ShowYesNoWarningDialog("Aborting the migration process may result in a corrupted installation, are you sure you want to continue?","Abort Migration") == DialogResult.Yes)
                {
                    _toolStripStatusLabelStatus.Text = "Process aborted, completing current operation...";
                    _migrationWorker.StopWorker(360000);
                }
            }
        }
        
        /// <summary>
        /// The instance list is polled again on every drop-down, behind a modal progress display,
        /// so the list always reflects the current network view.
        /// </summary>
        private void _comboBoxSqlServerInstance_DropDown(object sender,EventArgs e)
        {
            UpdateSqlServerComboBox();
        }
        /// <summary>
        /// Any change of selection resets the version radios and asks for credentials for the new
        /// instance.
        /// </summary>
        private void _comboBoxSqlServerInstance_SelectedIndexChanged(object sender,EventArgs e)
        {
            UpdateSqlServerProperties();
        }

        /// <summary>
        /// Only a right button press leads to a context menu. UpdateMigrationDatabaseSelection
        /// first moves the selection to the node under the mouse, which the include and exclude
        /// handlers then act on.
        /// </summary>
        private void _treeView_MouseDown(object sender,MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                UpdateMigrationDatabaseSelection();
            }
        }
        
        private void _toolStripMenuItemIncludeFolder_Click(object sender,EventArgs e)
        {
            IncludeSelectedFolder();
        }
        private void _toolStripMenuItemExcludeFolder_Click(object sender,EventArgs e)
        {
            ExcludeSelectedFolder();
        }
        private void _toolStripMenuItemIncludeDatabase_Click(object sender,EventArgs e)
        {
            IncludeSelectedDatabase();
        }
        private void _toolStripMenuItemExcludeDatabase_Click(object sender,EventArgs e)
        {
            ExcludeSelectedDatabase();
        }
        #endregion

        #region Delegate methods

        /// <summary>
        /// This method will called from a generic thread, and is used to
        /// poll the local SQL Server for the instances it supports.
        /// </summary>
        public GenericMethodResult Delegate_LoadSqlServerInstanceList(params object[] parameters)
        {
            // Runs on a helper thread launched by name through ModalGenericMethodDelegateExecute,
            // so renaming this method breaks that string lookup. Failures are returned inside the
            // result object rather than thrown on the helper thread.
            string[] instances = null;

            // Poll for SQL Server instances
            try
            {
                SQLInfoEnumerator enumerator = new SQLInfoEnumerator();
                instances = enumerator.EnumerateSQLServersDatabases();
            }
            catch(Exception e)
            {
                return new GenericMethodResult(e);
            }

            return new GenericMethodResult(instances);
        }

        /// <summary>
        /// This method will called from a generic thread, and is used to
        /// poll a SQL Server for its version.
        /// </summary>
        public GenericMethodResult Delegate_GetSQLServerVersion(params object[] parameters)
        {
            // Stays Invalid only when the lookup throws; the caller treats Invalid as "ask the
            // user to choose".
            SqlServerVersion version = SqlServerVersion.Invalid;

            try
            {
                // The parameter order is instance name, user name, password, which matches the
                // arguments passed in UpdateSqlServerProperties.
                version = SqlServerDB.GetSQLServerVersion(Convert.ToString(parameters[0]),Convert.ToString(parameters[1]),Convert.ToString(parameters[2]));
            }
            catch(Exception e)
            {
                return new GenericMethodResult(e);
            }

            return new GenericMethodResult(version);
        }
        #endregion

        #region Initialization and loading methods

        /// <summary>
        /// Initializes the form to an initial state, typically
        /// during form opening events. Typical initializations
        /// are setting up logging and loading System information.
        /// </summary>
        protected void InitializeForm()
        {
            // Pick up the icon from the global DLL
            Icon = IconSupport.GetIcon(IconImage.Wrench);

            // Activate logging
            ActivateLogging(null);

            // Enable all trace events
            DeveloperTrace.EnableTraceExceptions = true;
            // Together with the exception switch above, every trace category is on for the whole
            // session.
            DeveloperTrace.EnableTraceLogMessages = true;
            DeveloperTrace.EnableTraceNotifications = true;

            // Initialize tree view nodes
            _treeView.ImageList = BitmapSupport.ImageList;

            // Load menu icons
            _toolStripMenuItemIncludeFolder.Image = BitmapSupport.GetBitmap(BitmapImage.GreenSquare);
            // The menu icons reuse the same bitmaps that MigrateFolder and MigrateDatabase assign
            // to tree nodes, so a menu item's icon shows the state it will set.
            _toolStripMenuItemExcludeFolder.Image = BitmapSupport.GetBitmap(BitmapImage.RedSquare);
            _toolStripMenuItemIncludeDatabase.Image = BitmapSupport.GetBitmap(BitmapImage.Database);
            _toolStripMenuItemExcludeDatabase.Image = BitmapSupport.GetBitmap(BitmapImage.DatabaseCrossedOut);

            // Initialize toolstrip
            _toolStripButtonStartMigration.Image = BitmapSupport.GetBitmap(BitmapImage.RightArrow);
            // These images replace the ones loaded from the form's resources in
            // InitializeComponent.
            _toolStripButtonAbortMigration.Image = BitmapSupport.GetBitmap(BitmapImage.PauseOrange);

            // Initialize tabs
            _tabControl.ImageList = BitmapSupport.ImageList;
            // Each cast treats an enum value as an index into the shared image list, so the enum
            // order and the list order must agree for the right icon to show.
            _tabPageSqlDatabase.ImageIndex = (int)BitmapImage.DatabaseSmall;
            _tabPageOdbcDatasources.ImageIndex = (int)BitmapImage.Network;
            _tabPageAccessDatabase.ImageIndex = (int)BitmapImage.AccessDatabase;
            _tabPagePostMigrateScripts.ImageIndex = (int)BitmapImage.Script;

            // Load database structure information
            try
            {
                // Throws when C:\softwin3 is missing. That failure and any other one leave the
                // Load handler as a single SolnovanException.
                LoadSoftwin3Structure();
            }
            catch
            {
                // Throw core exception
                throw new SolnovanException("Error loading installed Softwin3 system structure",Environment.StackTrace);
            }

            // Runs only after the tree loaded, because a missing root folder leaves this method
            // through the throw above.
            UpdateSqlScriptWindow();

            // Shown on every startup, after the script file check, whatever the script contents
            // are.
            FormSupport.ShowWarningDialog("Please remember to update the default post migration SQL script if you are migrating a DB10 setup!","Warning");
        }

        /// <summary>
        /// Updates the window that displays the SQL post migration
        /// script settings.
        /// </summary>
        protected void UpdateSqlScriptWindow()
        {
            // An empty setting falls back to scripts.txt in the process's current directory; for
            // example, a current directory of D:\tools gives D:\tools\scripts.txt. That directory
            // is not necessarily the executable's own folder.
            string filePath = (String.IsNullOrEmpty(Settings.Default.ScriptsFilePath) ? Path.Combine(Directory.GetCurrentDirectory(),"scripts.txt") : Settings.Default.ScriptsFilePath);

            // A missing file only warns and leaves the script box empty. StartMigration still runs
            // and takes whatever text the box holds.
            if(!File.Exists(filePath))
            {
                FormSupport.ShowWarningDialog("Post process SQL script file does not exist! System may not function properly after process completion!","SQL Script File Not Found");
                return;
            }

            try
            {
                // The text box is passed by reference so the helper can write the file content
                // straight into it.
                FormSupport.LoadFileContentToTextBox(ref _textBoxPostMigrateScripts,filePath,true);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("Error loading port migration script information",filePath,e);
            }
        }

        /// <summary>
        /// Updates the SQL Server instance list into the relaevant
        /// combo box.
        /// </summary>
        protected void UpdateSqlServerComboBox()
        {
            string[] instances = null;

            try
            {
                // The cast assumes the helper result carries the string array from
                // Delegate_LoadSqlServerInstanceList. Errors from the poll are expected to surface
                // here and are shown as a dialog.
                instances = (string[])FormSupport.ModalGenericMethodDelegateExecute("Loading SQL Server instance list...","Delegate_LoadSqlServerInstanceList",this).GetResult();
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error loading SQL Server instance list",e);
                return;
            }

            // An empty poll leaves the previous combo box items in place, because Clear below only
            // runs once instances were found.
            if(instances.Length == 0)
            {
                FormSupport.ShowWarningDialog("No SQL Server instances found!","SQL Server");
                return;
            }

            _comboBoxSqlServerInstance.Items.Clear();

            // Update the combo box
            for(int i = 0; i < instances.Length; i++)
            {
                string instance = instances[i];

                // The ordinal-style CompareTo match is exact, so only the literal "(local)" is
                // replaced. For example, on a machine named WS01 the entry appears as WS01, while
                // "(LOCAL)" would stay as it is.
                if(instance.CompareTo(@"(local)") == 0)
                {
                    if(Environment.MachineName.Length > 0)
                    {
                        instance = Environment.MachineName;
                    }
                }

                _comboBoxSqlServerInstance.Items.Add(instance);
            }
        }
        /// <summary>
        /// Updates the SQL Server instance based properties
        /// (SQLServer version).
        /// </summary>
        protected void UpdateSqlServerProperties()
        {
            // Resets the version and all three radios first, so every early return below leaves no
            // version selected.
            _sqlServerVersion = SqlServerVersion.Invalid;
            _radioButtonSqlServer2000.Checked = false;
            _radioButtonSqlServer2005.Checked = false;
            _radioButtonSqlServer2008.Checked = false;

            // Make sure the text input is a value string
            if(_comboBoxSqlServerInstance.Text.Length == 0)
            {
                return;
            }

            // Verify local server username and password pair
            FrmDBUsernamePassword passwordForm = new FrmDBUsernamePassword();
            // The dialog fields are assigned directly, before ShowDialog, so the prompt names the
            // chosen instance.
            passwordForm._message = "Please supply the administrator password for: " + _comboBoxSqlServerInstance.Text;

            // Cancelling the credential prompt empties the instance list. The user must open the
            // drop-down again, which polls again, before choosing.
            if(passwordForm.ShowDialog() != DialogResult.OK)
            {
                // Clear the list of items
                _comboBoxSqlServerInstance.Items.Clear();
                return;
            }

            // Store for future use
            _sqlUserName = passwordForm._userID;
            _sqlPassword = passwordForm._password;

            // Load SQL Server version
            try
            {
                // Passes instance, user and password in the order Delegate_GetSQLServerVersion
                // reads them from its parameter array.
                _sqlServerVersion = (SqlServerVersion)FormSupport.ModalGenericMethodDelegateExecute("Loading SQL Server version...","Delegate_GetSQLServerVersion",this,_comboBoxSqlServerInstance.Text,_sqlUserName,_sqlPassword).GetResult();
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error determining SQL Server version",e);
                return;
            }

            // Invalid leaves all radios unchecked; StartMigration then refuses to start until the
            // user checks one.
            if(_sqlServerVersion == SqlServerVersion.Invalid)
            {
                FormSupport.ShowWarningDialog("Could not retrieve SQL Server version, please specify manually.","SQL Version");
                return;
            }
            // The 2000 radio is disabled in the designer but can still be checked from code, which
            // shows what was detected; StartMigration rejects it.
            if(_sqlServerVersion == SqlServerVersion.V2000)
            {
                _radioButtonSqlServer2000.Checked = true;
                FormSupport.ShowErrorDialog("SQL Server 2000 is no longer supported!","SQL Version");
            }
            else
            {
                // Exactly one of the two radios ends up checked for 2005 or 2008. Any other
                // version leaves both clear.
                _radioButtonSqlServer2005.Checked = (_sqlServerVersion == SqlServerVersion.V2005);
                _radioButtonSqlServer2008.Checked = (_sqlServerVersion == SqlServerVersion.V2008);
            }
        }
        #endregion

        #region Workspace handling methods

        /// <summary>
        /// Updates the migration status of a database that is displayed
        /// on the tree view.
        /// </summary>
        protected void UpdateMigrationDatabaseSelection()
        {
            // Update the user selection based on tree view mouse position
            FormSupport.SelectClickedNode(_treeView);
            
            // This is the node just selected under the mouse by SelectClickedNode, so the include
            // and exclude handlers later act on the same node.
            TreeNode selectedTreeNode = _treeView.SelectedNode;

            if(selectedTreeNode == null)
            {
                return;
            }

            // Obtain node information
            TreeNodeInfo nodeInformation = (TreeNodeInfo)selectedTreeNode.Tag;

            // The root node carries no TreeNodeInfo, so right-clicking it shows no menu.
            if(nodeInformation == null)
            {
                return;
            }

            // Check to see if a folder node or a database node was clicked
            if(nodeInformation._treeNodeType == TreeNodeItemType.Folder)
            {
                // Show takes coordinates relative to the form, so the screen cursor position is
                // converted to client space first.
                _contextMenuStripSelectFolder.Show(this,PointToClient(Cursor.Position));
            }
            if(nodeInformation._treeNodeType == TreeNodeItemType.Database)
            {
                _contextMenuStripSelectDatabase.Show(this,PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Includes the selected tree view folder node, 
        /// and all its contents for migration.
        /// </summary>
        protected void IncludeSelectedFolder()
        {
            // Uses the selection set on the preceding right-click; without a selected node the
            // menu action is silently ignored.
            TreeNode selectedTreeNode = _treeView.SelectedNode;

            if(selectedTreeNode == null)
            {
                return;
            }

            try
            {
                // Any failure, such as a node without TreeNodeInfo, is reported in a dialog
                // instead of escaping the menu click.
                MigrateFolder(selectedTreeNode,true);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error updating folder migration content",e);
            }
        }
        /// <summary>
        /// Excludes the selected tree view folder node,
        /// and all its contents from migration.
        /// </summary>
        protected void ExcludeSelectedFolder()
        {
            TreeNode selectedTreeNode = _treeView.SelectedNode;

            if(selectedTreeNode == null)
            {
                return;
            }

            try
            {
                MigrateFolder(selectedTreeNode,false);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error updating folder migration content",e);
            }
        }

        /// <summary>
        /// Includes the selected tree view database node, 
        /// and all its contents for migration.
        /// </summary>
        protected void IncludeSelectedDatabase()
        {
            TreeNode selectedTreeNode = _treeView.SelectedNode;

            if(selectedTreeNode == null)
            {
                return;
            }

            try
            {
                // Including a database also marks its parent folder for migration; see
                // MigrateDatabase.
                MigrateDatabase(selectedTreeNode,true);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error updating folder migration content",e);
            }
        }
        /// <summary>
        /// Excludes the selected tree view database node,
        /// and all its contents from migration.
        /// </summary>
        protected void ExcludeSelectedDatabase()
        {
            TreeNode selectedTreeNode = _treeView.SelectedNode;

            if(selectedTreeNode == null)
            {
                return;
            }

            try
            {
                // Excluding a database changes only that node, and the parent folder keeps its
                // current flag and icon.
                MigrateDatabase(selectedTreeNode,false);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error updating folder migration content",e);
            }
        }

        /// <summary>
        /// Starts the migration back-end worker thread, depending
        /// on the current migration status.
        /// </summary>
        protected void StartMigration()
        {
            // A second click during a run is ignored silently; the worker's running state is the
            // only guard against a double start.
            if(_migrationWorker.IsThreadRunning)
            {
                return;
            }
            // This confirmation comes before any validation, so the user may confirm and then be
            // stopped by a missing instance or version.
            if(FormSupport.ShowYesNoWarningDialog("This operation will replace any existing data, area you sure you want to continue?","Start Migration") != DialogResult.Yes)
            {
                return;
            }

            // The properties are filled from the UI step by step, but the object only reaches the
            // worker after every dialog and AssertValidity pass.
            MigrationProperties properties = new MigrationProperties();

            // Set all ODBC datasource properties
            properties._dataSourceNameData = _textBoxODBCDatasourceData.Text;
            properties._dataSourceNameAudit = _textBoxODBCDatasourceAudit.Text;
            properties._dataSourceNameLog = _textBoxODBCDatasourceLogging.Text;
            properties._dataSourceNameAccume = _textBoxODBCDatasourceAccume.Text;

            // Each target database takes the same name as its data source, for example
            // DB_SOLNOVAN_DATA.
            properties._databaseNameData = properties._dataSourceNameData;
            properties._databaseNameAudit = properties._dataSourceNameAudit;
            properties._databaseNameLog = properties._dataSourceNameLog;
            properties._databaseNameAccume = properties._dataSourceNameAccume;

            // Set information for all root folders
            properties.AppendAccessDatabases(_treeNodeDatabaseFolder,Path.Combine(_softwin3Folder,_textBoxDatabaseFolder.Text));
            properties.AppendAccessDatabases(_treeNodeAuditFolder,Path.Combine(_softwin3Folder,_textBoxAuditFolder.Text));
            properties.AppendAccessDatabases(_treeNodeLoggingFolder,Path.Combine(_softwin3Folder,_textBoxLogFolder.Text));
            properties.AppendAccessDatabases(_treeNodeAccumeFolder,Path.Combine(_softwin3Folder,_textBoxAccumeFolder.Text));

            // Set the transformation SQL query list
            properties.SetAdditionalQueries(_textBoxPostMigrateScripts);

            // Check user input
            if(_comboBoxSqlServerInstance.Text.Length == 0)
            {
                // The instance text is read as typed, so a name entered by hand without using the
                // drop-down is accepted here.
                FormSupport.ShowWarningDialog("Please specify a SQL Server instance!","Invalid Input");
                return;
            }
            // The checked radio decides the version, not the detected value. If detection failed,
            // checking a radio by hand is how a user supplies it.
            if(_radioButtonSqlServer2000.Checked)
            {
                // Older versions are no longer supported
                _sqlServerVersion = SqlServerVersion.V2000;
                FormSupport.ShowErrorDialog("SQL Server 2000 is no longer supported!","Invalid SQL Server Version");
                return;
            }
            else if(_radioButtonSqlServer2005.Checked)
            {
                _sqlServerVersion = SqlServerVersion.V2005;
            }
            else if(_radioButtonSqlServer2008.Checked)
            {
                _sqlServerVersion = SqlServerVersion.V2008;
            }
            else
            {
                FormSupport.ShowWarningDialog("Please specify a SQL Server version!","SQL Version");
                return;
            }

            // Credentials are requested here only when no instance selection has cached them;
            // cancelling aborts the start.
            if(String.IsNullOrEmpty(_sqlUserName))
            {
                // Verify administrator username and password pair
                FrmDBUsernamePassword passwordForm = new FrmDBUsernamePassword();
                passwordForm._message = "Please supply the administrator password for: " + _comboBoxSqlServerInstance.Text;

                if(passwordForm.ShowDialog() != DialogResult.OK)
                {
                    FormSupport.ShowErrorDialog("Migration process requires server authentication to proceed!","Authentication Required");
                    return;
                }

                _sqlUserName = passwordForm._userID;
                _sqlPassword = passwordForm._password;
            }

            // Obtain database options
            FrmSQLDatabaseSetup setupForm = new FrmSQLDatabaseSetup();

            // Cancelling the database setup dialog ends the start silently, with nothing shown and
            // nothing changed.
            if(setupForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Set SQL Server version
            properties._sqlVersion = _sqlServerVersion;

            // Obtain username and password pair
            properties._sqlServerInstanceName = _comboBoxSqlServerInstance.Text;

            // The create-databases choice and the target folder both come from the setup dialog.
            properties._createDatabases = setupForm.CreateDatabases;
            properties._sqlDatabaseFolder = setupForm.DatabasePath;

            properties._sqlAdminUserID = _sqlUserName;
            properties._sqlAdminUserPassword = _sqlPassword;

            // Obtain data backup options
            properties._backupAccessData = (FormSupport.ShowYesNoQuestionDialog("Backup current MS Access databases?","Data Backup") == DialogResult.Yes);

            // Validate properties object
            try
            {
                // Property errors arrive as a dedicated exception type, shown as a plain warning
                // with its own message. Any other exception means an internal failure and gets the
                // detailed error dialog.
                properties.AssertValidity();
            }
            catch(SolnovanInvalidPropertyValueException sipve)
            {
                FormSupport.ShowWarningDialog(sipve.Message,"Invalid Input");
                return;
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error checking migration properties object validity",e);
                return;
            }

            try
            {
                // Load the back-end processing worker
                _migrationWorker.Properties = properties;
                // The worker receives this form so it can call the public UI methods below from
                // its own thread.
                _migrationWorker.MainForm = this;

                // Start the worker process
                _migrationWorker.StartWorker(0);
            }
            catch(Exception e)
            {
                FormSupport.ShowErrorDetailDialog("An internal error occurred!","Error starting migration worker process",e);
            }
        }
        
        /// <summary>
        /// Rebuilds the whole tree from disk: one root node, then one child per subfolder whose
        /// name matches one of the four folder-name text boxes, each filled with its .mdb files.
        /// </summary>
        private void LoadSoftwin3Structure()
        {
            // Ensure that SoftWin3 directory exists
            if(!Directory.Exists(_softwin3Folder))
            {
                // A missing root aborts the load before the tree is cleared. InitializeForm turns
                // this into its own exception.
                throw new SolnovanException("Default Softwin3 folder does not exist",Environment.StackTrace);
            }

            // Reset and load structure
            _treeView.Nodes.Clear();

            TreeNode mainTreeNode = FormSupport.CreateTreeNode(@"Softwin3 System",BitmapImage.Softwin3TreeIcon);
            _treeView.Nodes.Add(mainTreeNode);

            // Only direct subfolders are examined; deeper folders never reach the tree.
            string[] folders = Directory.GetDirectories(_softwin3Folder);

            // Set path information
            _toolStripStatusLabelInstallationPath.Text = String.Format("Migration Source Path: {0}",_softwin3Folder);

            // The four checks are independent ifs, so each subfolder is tested against every name.
            // A subfolder whose name matches no text box is skipped.
            for(int i = 0; i < folders.Length; i++)
            {
                // The path is reduced to a bare folder name. For example, "C:\softwin3\Audit"
                // becomes "Audit", which is then compared case-insensitively with the text box.
                string subFolder = Path.GetFileName(folders[i]);

                // The true argument makes the comparison case-insensitive, so "LOG" and "log" both
                // match.
                if(String.Compare(subFolder,_textBoxLogFolder.Text,true) == 0)
                {
                    _treeNodeLoggingFolder = FormSupport.CreateTreeNode(@"Log DB Folder",BitmapImage.GreenSquare);
                    _treeNodeLoggingFolder.Tag = new TreeNodeInfo(TreeNodeItemType.Folder,DatabaseFolderType.Logging);

                    mainTreeNode.Nodes.Add(_treeNodeLoggingFolder);
                    LoadSoftwin3FolderContent(_treeNodeLoggingFolder,folders[i]);
                }
                if(String.Compare(subFolder,_textBoxAuditFolder.Text,true) == 0)
                {
                    _treeNodeAuditFolder = FormSupport.CreateTreeNode(@"Audit DB Folder",BitmapImage.GreenSquare);
                    _treeNodeAuditFolder.Tag = new TreeNodeInfo(TreeNodeItemType.Folder,DatabaseFolderType.Audit);

                    mainTreeNode.Nodes.Add(_treeNodeAuditFolder);
                    LoadSoftwin3FolderContent(_treeNodeAuditFolder,folders[i]);
                }
                if(String.Compare(subFolder,_textBoxDatabaseFolder.Text,true) == 0)
                {
                    _treeNodeDatabaseFolder = FormSupport.CreateTreeNode(@"Data DB Folder",BitmapImage.GreenSquare);
                    _treeNodeDatabaseFolder.Tag = new TreeNodeInfo(TreeNodeItemType.Folder,DatabaseFolderType.Database);

                    mainTreeNode.Nodes.Add(_treeNodeDatabaseFolder);
                    LoadSoftwin3FolderContent(_treeNodeDatabaseFolder,folders[i]);
                }
                if(String.Compare(subFolder,_textBoxAccumeFolder.Text,true) == 0)
                {
                    _treeNodeAccumeFolder = FormSupport.CreateTreeNode(@"Accumulation DB Folder",BitmapImage.GreenSquare);
                    _treeNodeAccumeFolder.Tag = new TreeNodeInfo(TreeNodeItemType.Folder,DatabaseFolderType.Accumulation);

                    mainTreeNode.Nodes.Add(_treeNodeAccumeFolder);
                    LoadSoftwin3FolderContent(_treeNodeAccumeFolder,folders[i]);
                }
            }

            // Expands only the root; LoadSoftwin3FolderContent expands each folder node itself.
            mainTreeNode.Expand();
        }
        /// <summary>
        /// Adds one database node per .mdb file in folderPath under folderNode. Each node gets a
        /// TreeNodeInfo carrying the folder's type, so the worker can tell which target database it
        /// belongs to.
        /// </summary>
        private void LoadSoftwin3FolderContent(TreeNode folderNode,string folderPath)
        {
            if(folderNode == null)
            {
                throw new SolnovanInvalidParameterException("folderNode",null,Environment.StackTrace);
            }
            if(String.IsNullOrEmpty(folderPath))
            {
                throw new SolnovanInvalidParameterException("folderPath",folderPath,Environment.StackTrace);
            }

            // Only the top level of the folder is listed, without subdirectories.
            string[] files = Directory.GetFiles(folderPath,"*.mdb");

            // Load tree node information
            TreeNodeInfo folderNodeInformation = (TreeNodeInfo)folderNode.Tag;

            for(int i = 0; i < files.Length; i++)
            {
                // The node text is the lower-cased file name; for example "Audit.MDB" shows as
                // "audit.mdb".
                string databaseFile = Path.GetFileName(files[i]).ToLower();

                // The fixed list of file names is skipped only in the data folder. The same names
                // in the audit, log or accumulation folders are still added.
                if(folderNodeInformation._dBFolderType == DatabaseFolderType.Database)
                {
                    // Ignore standard database MDB files
                    if(String.Compare(databaseFile,@"ACCUME.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"AUDIT.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"DATABASE.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"EDITOR.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"LOGGING.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"LOGGING_EMPTY.MDB",true) == 0 || 
                        String.Compare(databaseFile,@"REPORT_VEND.MDB",true) == 0)
                    {
                        continue;
                    }
                }

                // New nodes start with the plain database icon, matching the "include" state.
                TreeNode databaseFileNode = FormSupport.CreateTreeNode(databaseFile,BitmapImage.Database);
                databaseFileNode.Tag = new TreeNodeInfo(TreeNodeItemType.Database,folderNodeInformation._dBFolderType);

                folderNode.Nodes.Add(databaseFileNode);
                // Expanding inside the loop means a folder with no added files stays collapsed.
                folderNode.Expand();
            }
        }

        /// <summary>
        /// Updates a treenode to mirror the include/exclude status
        /// to all its children's status.
        /// </summary>
        /// <param name="treeNode">Treenode to be updated</param>
        /// <param name="migrateContent">Whether to update the migration status</param>
        private void MigrateFolder(TreeNode treeNode,bool migrateContent)
        {
            // Sets the folder's flag and icon and copies the same flag to every direct child;
            // grandchildren are not visited.
            if(treeNode == null)
            {
                throw new SolnovanInvalidParameterException("treeNode",treeNode,Environment.StackTrace);
            }

            // Get information about this node
            TreeNodeInfo folderInformation = (TreeNodeInfo)treeNode.Tag;

            if(folderInformation == null)
            {
                throw new SolnovanException("Invalid tree node information",Environment.StackTrace);
            }

            // Update this treenode migration status
            folderInformation._doMigrate = migrateContent;
            // The node image and its selected image are set together so the icon does not change
            // when the node is selected.
            treeNode.ImageIndex = treeNode.SelectedImageIndex = (migrateContent ? (int)BitmapImage.GreenSquare : (int)BitmapImage.RedSquare);

            // Loop thru every node children
            foreach(TreeNode childTreeNode in treeNode.Nodes)
            {
                // Each child is assumed to carry a TreeNodeInfo; a child without one would fail
                // here and is reported by the calling menu handler.
                TreeNodeInfo databaseInformation = (TreeNodeInfo)childTreeNode.Tag;

                databaseInformation._doMigrate = migrateContent;
                childTreeNode.ImageIndex = childTreeNode.SelectedImageIndex = (migrateContent ? (int)BitmapImage.Database : (int)BitmapImage.DatabaseCrossedOut);
            }
        }

        /// <summary>
        /// Updates a database and its parent folder's status
        /// to include/exclude from migration.
        /// </summary>
        /// <param name="treeNode">Treenode to be updated</param>
        /// <param name="migrateContent">Whether to update the migration status</param>
        private void MigrateDatabase(TreeNode treeNode,bool migrateContent)
        {
            if(treeNode == null)
            {
                throw new SolnovanInvalidParameterException("treeNode",treeNode,Environment.StackTrace);
            }

            // Update database migration status
            TreeNodeInfo databaseInformation = (TreeNodeInfo)treeNode.Tag;

            if(databaseInformation == null)
            {
                throw new SolnovanException("Invalid tree node information",Environment.StackTrace);
            }

            // Update this treenode migration status
            databaseInformation._doMigrate = migrateContent;
            // Uses the database icon pair, not the folder's green and red squares, so database
            // nodes stay visually distinct from folders.
            treeNode.ImageIndex = treeNode.SelectedImageIndex = 
                (databaseInformation._doMigrate ? (int)BitmapImage.Database : (int)BitmapImage.DatabaseCrossedOut);

            // Exclusion stops here. A folder whose databases are all excluded keeps its green
            // include state.
            if(!migrateContent)
            {
                return;
            }

            // We need to mark the parent folder as well
            TreeNodeInfo folderInformation = (TreeNodeInfo)treeNode.Parent.Tag;

            if(folderInformation == null)
            {
                throw new SolnovanException("Invalid tree node information (parent)",Environment.StackTrace);
            }

            // Update parent folder migration status
            folderInformation._doMigrate = true;
            // Including any one database forces the folder to the included state, so the worker
            // sees the folder as active.
            treeNode.Parent.ImageIndex = treeNode.Parent.SelectedImageIndex = (int)BitmapImage.GreenSquare;
        }
        #endregion

        #region Delegates

        /// <summary>
        /// One delegate per public method below, each with the same signature, so the method can
        /// pass itself to Invoke when called off the UI thread.
        /// </summary>
        protected delegate void UpdateControlsToMigrationStatusDelegate(bool processStart);
        protected delegate void UpdateStatusBarTextDelegate(string text);
        protected delegate void DisplayInfoMessageBoxDelegate(string text,string header);
        protected delegate void ClearOutputGridViewDelegate();
        protected delegate void AddOutputGridViewRowDelegate(object[] values);
        protected delegate void SetOutputGridViewProcessStatusDelegate(string status,int gridRowIndex);
        protected delegate void SetOutputGridViewStatusImageDelegate(bool isProcessing,int gridRowIndex);
        #endregion

        #region Public interface implementations

        /// <summary>
        /// Updates the status of the controls in this windows form
        /// that will be avaible during a migration process. This
        /// method is ideal to be called from the migration worker thread.
        /// </summary>
        public void UpdateControlsToMigrationStatus(bool processStart)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                // Invoke runs the call on the UI thread and blocks the worker until it finishes;
                // the early return keeps the body from also running on the worker thread.
                UpdateControlsToMigrationStatusDelegate controlDelegate = new UpdateControlsToMigrationStatusDelegate(UpdateControlsToMigrationStatus);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { processStart });

                return;
            }

            // Disable tree view control
            _treeView.Enabled = !processStart;

            // Disable tabPages
            _tabControl.Enabled = !processStart;

            // Disable start migration button
            _toolStripButtonStartMigration.Enabled = !processStart;

            // Enable abort process button
            _toolStripButtonAbortMigration.Enabled = processStart;
        }

        /// <summary>
        /// Updates the text of the form's status bar.
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        /// <param name="text">Text for status bar to display</param>
        public void UpdateStatusBarText(string text)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                // Same marshalling pattern: the call re-enters this method on the UI thread, where
                // InvokeRequired is false.
                UpdateStatusBarTextDelegate controlDelegate = new UpdateStatusBarTextDelegate(UpdateStatusBarText);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { text });

                return;
            }

            // Update text
            _toolStripStatusLabelStatus.Text = text;
        }

        /// <summary>
        /// Displays on this form's owner a generic information message dialog.
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        /// <param name="text">Text to be displayed</param>
        /// <param name="header">Header to be displayed</param>
        public void DisplayInfoMessageBox(string text,string header)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                // Because Invoke is synchronous, the worker waits until the user dismisses the
                // dialog.
                DisplayInfoMessageBoxDelegate controlDelegate = new DisplayInfoMessageBoxDelegate(DisplayInfoMessageBox);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { text,header });

                return;
            }

            // Display
            FormSupport.ShowInfoDialog(text,header);
        }

        /// <summary>
        /// Clears the grid view from any rows containing statistics.
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        public void ClearOutputGridView()
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                // A null argument array suits the parameterless delegate.
                ClearOutputGridViewDelegate controlDelegate = new ClearOutputGridViewDelegate(ClearOutputGridView);
                // Invoke on a separate thread
                Invoke(controlDelegate,null);

                return;
            }

            // Clear output view container
            _dataGridView.Rows.Clear();
        }
        /// <summary>
        /// Adds a new row to the output grid view.
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        /// <param name="values">Values to be inputted into the grid view row</param>
        public void AddOutputGridViewRow(object[] values)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                // The values array is wrapped in another array so Invoke passes it as the single
                // argument rather than spreading it.
                AddOutputGridViewRowDelegate controlDelegate = new AddOutputGridViewRowDelegate(AddOutputGridViewRow);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { values });

                return;
            }

            // Add values
            _dataGridView.Rows.Add(values);
        }
        /// <summary>
        /// Updates the process status for an existing grid view row.
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        /// <param name="status">Status text to be inputted</param>
        /// <param name="gridRowIndex">Row index of the row to be updated</param>
        public void SetOutputGridViewProcessStatus(string status,int gridRowIndex)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                SetOutputGridViewProcessStatusDelegate controlDelegate = new SetOutputGridViewProcessStatusDelegate(SetOutputGridViewProcessStatus);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { status,gridRowIndex });

                return;
            }

            // Scrolls the updated row to the top of the view before writing its status cell; the
            // index must refer to an existing row.
            _dataGridView.FirstDisplayedScrollingRowIndex = gridRowIndex;
            // The cell is addressed by the column's Name, so renaming the column in the designer
            // must keep this lookup in step.
            _dataGridView.Rows[gridRowIndex].Cells[_dataGridViewColumnMigrationStatus.Name].Value = status;
        }
        /// <summary>
        /// Updates the process status image for an existing grid view
        /// row (typically updated in regular intervals to mimic progress).
        /// This method is ideal to be called from the migration worker thread.
        /// </summary>
        /// <param name="isProcessing">Whether the process is active or halted</param>
        /// <param name="gridRowIndex">Row index of the row to be updated</param>
        public void SetOutputGridViewStatusImage(bool isProcessing,int gridRowIndex)
        {
            // If this method was not called by a child thread
            if(InvokeRequired)
            {
                SetOutputGridViewStatusImageDelegate controlDelegate = new SetOutputGridViewStatusImageDelegate(SetOutputGridViewStatusImage);
                // Invoke on a separate thread
                Invoke(controlDelegate,new object[] { isProcessing,gridRowIndex });

                return;
            }

            // Set column style
            if(isProcessing)
            {
                // The status image cell is addressed by column index. A running row shows the
                // arrows bitmap, and a halted or finished row shows the check mark.
                _dataGridView.Rows[gridRowIndex].Cells[_dataGridViewColumnStatusImage.Index].Value = BitmapSupport.GetBitmap(BitmapImage.Arrows);
            }
            else
            {
                _dataGridView.Rows[gridRowIndex].Cells[_dataGridViewColumnStatusImage.Index].Value = BitmapSupport.GetBitmap(BitmapImage.CheckMark);
            }
        }
        #endregion
    }
}
