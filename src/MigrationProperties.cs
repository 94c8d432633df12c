/*
 * Gathers the settings for moving Access databases into SQL Server: the chosen Access databases,
 * four data source names and four SQL database names (data, audit, logging, accumulation), the
 * server instance, admin login and database-creation options. AppendAccessDatabases fills the
 * database list from the flagged children of a tree node, and SetAdditionalQueries turns a text
 * box into extra query strings. AssertValidity checks these settings, and GetSqlDatabaseName maps
 * each folder type to its target SQL database name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Talrilia.Projects.NorreTor.Support;
using Talrilia.CALLAREL_Operations.Serialize;
using Talrilia.CALLAREL_Operations.Exceptions;
using Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer;

namespace Talrilia.Projects.NorreTor
{
    public class MigrationProperties : IPropertyValidity
    {
        /// <summary>
        /// Holds AccessDBInfo values, and this class only adds to it, so calling
        /// AppendAccessDatabases twice with the same node adds the same entries twice.
        /// </summary>
        public ArrayList _accessDBInfoArray = new ArrayList();

        public SqlServerVersion _sqlVersion;

        public string _dataSourceNameData = string.Empty;
        public string _dataSourceNameAudit = string.Empty;
        public string _dataSourceNameLog = string.Empty;
        public string _dataSourceNameAccume = string.Empty;

        public string _databaseNameData = string.Empty;
        public string _databaseNameAudit = string.Empty;
        public string _databaseNameLog = string.Empty;
        public string _databaseNameAccume = string.Empty;

        public string _sqlServerInstanceName = string.Empty;

        public string _sqlAdminUserID = string.Empty;
        public string _sqlAdminUserPassword = string.Empty;

        public bool _createDatabases = true;
        public string _sqlDatabaseFolder = string.Empty;

        public readonly string _softwin3FolderPath = "C:\\softwin3\\";
        public bool _backupAccessData;
        public string[] _queryArray;

        public MigrationProperties()
        {

        }

        /// <summary>
        /// Checks fields in a fixed order and throws on the first missing one, so a caller learns
        /// of one problem per call; the admin password is not checked and may be empty.
        /// </summary>
        public void AssertValidity()
        {
            if (_accessDBInfoArray.Count == 0)
                throw new SolnovanInvalidPropertyValueException("Database array", 0,
                    "No database specified!");

            if (string.IsNullOrEmpty(_dataSourceNameData))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Database Datasource Name",
                    string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_dataSourceNameAudit))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Audit Datasource Name",
                    string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_dataSourceNameLog))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Logging Datasource Name",
                    string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_dataSourceNameAccume))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Accumulation Datasource Name",
                    string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_databaseNameData))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Data SQL Database Name",
                        string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_databaseNameAudit))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Audit SQL Database Name",
                        string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_databaseNameLog))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Logging SQL Database Name",
                        string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_databaseNameAccume))
                throw new SolnovanInvalidPropertyValueException("Softwin3 Accumulation SQL Database Name",
                        string.Empty, "Value must be specified!");

            if (string.IsNullOrEmpty(_sqlServerInstanceName))
                throw new SolnovanInvalidPropertyValueException("SQL Server Instance Name", string.Empty, 
                    "Value must be specified!");

            if (string.IsNullOrEmpty(_sqlAdminUserID))
                throw new SolnovanInvalidPropertyValueException("SQL Server User Name", string.Empty, 
                    "Value must be specified!");

            if (_sqlVersion == SqlServerVersion.Undefined)
                throw new SolnovanInvalidPropertyValueException("SQL Server Version", "Unknown",
                    "Value must be specified!");

            // The SQL database folder is required only when databases are to be created; with
            // _createDatabases false, an empty folder passes.
            if(_createDatabases)
                if (string.IsNullOrEmpty(_sqlDatabaseFolder))
                    throw new SolnovanInvalidPropertyValueException("SQL Database Folder", string.Empty,
                        "Value must be specified!");
        }

        public string GetSqlDatabaseName(DatabaseFolderType dbType)
        {
            // Maps the four handled folder types to their database names, so Audit gives
            // _databaseNameAudit, and any other value throws.
            switch (dbType)
            {
                case DatabaseFolderType.Database:
                    return _databaseNameData;
                case DatabaseFolderType.Audit:
                    return _databaseNameAudit;
                case DatabaseFolderType.Logging:
                    return _databaseNameLog;
                case DatabaseFolderType.Accumulation:
                    return _databaseNameAccume;
                default:
                    throw new Exception("Invalid database folder type!");
            }
        }

        /// <summary>
        /// Adds one AccessDBInfo for each direct child of tnSource whose migrate flag is set,
        /// taking the parent's text as the folder description and the child's text as the file
        /// name; grandchildren are not visited.
        /// </summary>
        public void AppendAccessDatabases(TreeNode tnSource, string strMDBFolder)
        {
            if (tnSource == null)
                return;
            
            for (int i = 0; i < tnSource.Nodes.Count; i++)
            {
                // Every child's Tag must be a TreeNodeInfo, since another type fails this cast and
                // a null Tag fails on the next line.
                TreeNodeInfo tniMDBNode = (TreeNodeInfo)tnSource.Nodes[i].Tag;

                // For example, a parent with children a.mdb (flag on) and b.mdb (flag off) adds
                // only a.mdb.
                if (tniMDBNode._doMigrate)
                    _accessDBInfoArray.Add(
                        new AccessDBInfo(tnSource.Text, strMDBFolder,
                        tnSource.Nodes[i].Text, tniMDBNode._dBFolderType));
            }
        }

        public void SetAdditionalQueries(TextBox textBox)
        {
            // Clearing first keeps earlier queries from surviving a later call, and an empty or
            // null text box leaves the array null rather than empty.
            _queryArray = null;

            if (textBox == null || textBox.Text.Length == 0)
                return;

            ArrayList queryList = new ArrayList();

            for (int i = 0; i < textBox.Lines.Length; i++)
            {
                // Lines are trimmed and blank ones dropped, so the lines " SELECT 1 ", "" and
                // "UPDATE T" give a two-element array.
                string query = textBox.Lines[i].Trim();

                if (query.Length > 0)
                    queryList.Add(query);
            }

            // Sizing from the filtered count leaves no empty slots in the array.
            _queryArray = new string[queryList.Count];

            for (int i = 0; i < queryList.Count; i++)
            {
                _queryArray[i] = ((string)queryList[i]);
            }
        }
    }
}
