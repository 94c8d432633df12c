#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using Talrilia.CALLAREL_Database.Providers.Microsoft.Access;
using Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer;

using Talrilia.Projects.NorreTor.Forms;

#endregion

namespace Talrilia.Projects.NorreTor
{
    /// <summary>
    /// Back end of the migrator. On a thread of its own it moves every table of the Access
    /// databases in Properties into the SQL Server databases of their folder types, runs the post
    /// migration queries and registers the ODBC data sources. It speaks to the window only through
    /// MainForm's public methods, which may be called from any thread.
    /// </summary>
    public class MigrationWorker
    {
        #region Containers

        public MigrationProperties Properties;
        public FrmMainUpdated MainForm;

        private Thread _thread;
        private volatile bool _stopRequested;

        /// <summary>
        /// The tables created in this run, as destination.table, which later files add to.
        /// </summary>
        private readonly HashSet<string> _createdTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// SQL Server column type for each .NET type that an Access column reads as. Strings are
        /// handled apart, by their size.
        /// </summary>
        private static readonly Dictionary<Type,string> _sqlTypes = new Dictionary<Type,string>
        {
            { typeof(byte),"tinyint" },
            { typeof(short),"smallint" },
            { typeof(int),"int" },
            { typeof(decimal),"money" },
            { typeof(DateTime),"datetime" },
            { typeof(bool),"bit" },
            { typeof(float),"real" },
            { typeof(double),"float" },
            { typeof(byte[]),"image" }
        };
        #endregion

        #region Thread control

        /// <summary>
        /// True while the worker thread lives.
        /// </summary>
        public bool IsThreadRunning
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        /// <summary>
        /// Starts the migration on a background thread, after delay milliseconds.
        /// </summary>
        public void StartWorker(int delay)
        {
            _stopRequested = false;

            _thread = new Thread(delegate()
            {
                Thread.Sleep(delay);
                Migrate();
            });
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Asks the worker to stop after the table in hand, and waits at most timeout
        /// milliseconds for it before ending the thread.
        /// </summary>
        public void StopWorker(int timeout)
        {
            _stopRequested = true;

            DateTime deadline = DateTime.Now.AddMilliseconds(timeout);

            // The worker's calls into the form wait for the UI thread, so messages are handled
            // while waiting.
            while(IsThreadRunning && DateTime.Now < deadline)
            {
                Application.DoEvents();
                _thread.Join(50);
            }

            if(IsThreadRunning)
            {
                _thread.Abort();
            }
        }
        #endregion

        #region Migration

        private void Migrate()
        {
            List<string> failures = new List<string>();
            string summary;

            _createdTables.Clear();

            try
            {
                MainForm.UpdateControlsToMigrationStatus(true);
                MainForm.ClearOutputGridView();

                int tableCount;
                List<AccessDBInfo> databases = LoadTableList(failures,out tableCount);

                if(Properties._backupAccessData)
                {
                    BackupAccessDatabases(databases);
                }

                if(Properties._createDatabases)
                {
                    foreach(string databaseName in new string[] { Properties._databaseNameData,Properties._databaseNameAudit,Properties._databaseNameLog,Properties._databaseNameAccume })
                    {
                        SqlServerDB.CreateDatabase(Properties._sqlServerInstanceName,Properties._sqlAdminUserID,Properties._sqlAdminUserPassword,databaseName,Properties._sqlDatabaseFolder);
                    }
                }

                int migratedCount = MigrateTables(databases,failures);

                if(!_stopRequested)
                {
                    RunQueries(failures);
                    RegisterDataSources();
                }

                summary = String.Format("Migration {0}: {1} of {2} tables migrated, {3} failed.",(_stopRequested ? "aborted" : "completed"),migratedCount,tableCount,failures.Count);
            }
            catch(Exception e)
            {
                summary = "Migration failed: " + e.Message;
            }
            finally
            {
                MainForm.UpdateControlsToMigrationStatus(false);
            }

            MainForm.UpdateStatusBarText(summary);
            MainForm.DisplayInfoMessageBox(summary + (failures.Count > 0 ? "\n\nFailed:\n" + String.Join("\n",failures.ToArray()) : String.Empty),"Migration");
        }

        /// <summary>
        /// Lists the tables of each Access database, each on a grid row of its own. A database
        /// that can't be opened is reported on a row and left out of the list returned.
        /// </summary>
        private List<AccessDBInfo> LoadTableList(List<string> failures,out int tableCount)
        {
            List<AccessDBInfo> databases = new List<AccessDBInfo>();
            int gridRow = 0;

            foreach(AccessDBInfo database in Properties._accessDBInfoArray)
            {
                string destination = Properties.GetSqlDatabaseName(database._folderType);

                try
                {
                    using(AccessDB accessDB = new AccessDB(Path.Combine(database._databaseFolder,database._databaseFileName)))
                    {
                        foreach(string tableName in accessDB.GetTableNames())
                        {
                            database._tableNameList.Add(new AccessTableInfo(tableName,gridRow++));
                            MainForm.AddOutputGridViewRow(new object[] { database._folderDescription,database._databaseFileName,tableName,destination,"Waiting...",null });
                        }
                    }

                    databases.Add(database);
                }
                catch(Exception e)
                {
                    gridRow++;
                    MainForm.AddOutputGridViewRow(new object[] { database._folderDescription,database._databaseFileName,String.Empty,destination,"Failed: " + e.Message,null });
                    failures.Add(database._databaseFileName + ": " + e.Message);
                }
            }

            // Every row but those of the files that failed is a table
            tableCount = gridRow - failures.Count;
            return databases;
        }

        /// <summary>
        /// Copies each Access file into backup\[its folder's name] under the Softwin3 root.
        /// </summary>
        private void BackupAccessDatabases(List<AccessDBInfo> databases)
        {
            string backupFolder = Path.Combine(Properties._softwin3FolderPath.TrimEnd('\\'),"backup");

            foreach(AccessDBInfo database in databases)
            {
                string targetFolder = Path.Combine(backupFolder,Path.GetFileName(database._databaseFolder));

                Directory.CreateDirectory(targetFolder);
                File.Copy(Path.Combine(database._databaseFolder,database._databaseFileName),Path.Combine(targetFolder,database._databaseFileName),true);
            }
        }

        /// <summary>
        /// Migrates the tables in grid order, until a stop is asked for; the rows not reached
        /// then read "Aborted". Returns how many tables were migrated.
        /// </summary>
        private int MigrateTables(List<AccessDBInfo> databases,List<string> failures)
        {
            int migratedCount = 0;

            foreach(AccessDBInfo database in databases)
            {
                string destination = Properties.GetSqlDatabaseName(database._folderType);

                using(AccessDB accessDB = new AccessDB(Path.Combine(database._databaseFolder,database._databaseFileName)))
                {
                    foreach(AccessTableInfo table in database._tableNameList)
                    {
                        if(_stopRequested)
                        {
                            MainForm.SetOutputGridViewProcessStatus("Aborted",table.miOutputRow);
                            continue;
                        }

                        MainForm.SetOutputGridViewStatusImage(true,table.miOutputRow);
                        MainForm.SetOutputGridViewProcessStatus("Migrating...",table.miOutputRow);
                        MainForm.UpdateStatusBarText(String.Format("Migrating {0}: {1}",destination,table.mstrTableName));

                        try
                        {
                            int rowCount = MigrateTable(accessDB.ReadTable(table.mstrTableName),destination);

                            MainForm.SetOutputGridViewProcessStatus(rowCount + " rows migrated",table.miOutputRow);
                            migratedCount++;
                        }
                        catch(Exception e)
                        {
                            MainForm.SetOutputGridViewProcessStatus("Failed: " + e.Message,table.miOutputRow);
                            failures.Add(table.mstrTableName + ": " + e.Message);
                        }

                        MainForm.SetOutputGridViewStatusImage(false,table.miOutputRow);
                    }
                }
            }

            return migratedCount;
        }

        /// <summary>
        /// Creates the table in its destination database, replacing one of the same name left
        /// from before this run, and copies its rows. Returns the number of rows copied.
        /// </summary>
        private int MigrateTable(DataTable table,string destination)
        {
            List<string> columnDefinitions = new List<string>();
            List<string> columnNames = new List<string>();
            List<string> parameterNames = new List<string>();

            foreach(DataColumn column in table.Columns)
            {
                columnDefinitions.Add(QuoteName(column.ColumnName) + " " + GetSqlType(column.DataType,column.MaxLength));
                columnNames.Add(QuoteName(column.ColumnName));
                parameterNames.Add("@p" + parameterNames.Count);
            }

            using(SqlServerDB sqlDB = new SqlServerDB(Properties._sqlServerInstanceName,destination,Properties._sqlAdminUserID,Properties._sqlAdminUserPassword))
            {
                // Another file of the same folder may have created it in this run already
                string createdName = destination + "." + table.TableName;

                if(!_createdTables.Contains(createdName))
                {
                    try
                    {
                        sqlDB.ExecuteNonQuery("DROP TABLE " + QuoteName(table.TableName));
                    }
                    catch(Exception)
                    {
                        // There is no table of that name yet
                    }

                    sqlDB.ExecuteNonQuery(String.Format("CREATE TABLE {0} ({1})",QuoteName(table.TableName),String.Join(", ",columnDefinitions.ToArray())));
                    _createdTables.Add(createdName);
                }

                string insert = String.Format("INSERT INTO {0} ({1}) VALUES ({2})",QuoteName(table.TableName),String.Join(", ",columnNames.ToArray()),String.Join(", ",parameterNames.ToArray()));

                foreach(DataRow row in table.Rows)
                {
                    sqlDB.ExecuteNonQuery(insert,row.ItemArray);
                }
            }

            return table.Rows.Count;
        }

        /// <summary>
        /// Runs each post migration query on the Data database. A query that fails is added to
        /// the failures, and the others still run.
        /// </summary>
        private void RunQueries(List<string> failures)
        {
            if(Properties._queryArray == null)
            {
                return;
            }

            using(SqlServerDB sqlDB = new SqlServerDB(Properties._sqlServerInstanceName,Properties._databaseNameData,Properties._sqlAdminUserID,Properties._sqlAdminUserPassword))
            {
                foreach(string query in Properties._queryArray)
                {
                    try
                    {
                        sqlDB.ExecuteNonQuery(query);
                    }
                    catch(Exception e)
                    {
                        failures.Add(String.Format("Query \"{0}\": {1}",query,e.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Registers the four ODBC system data sources in the registry, as Windows' ODBC
        /// administrator does.
        /// </summary>
        private void RegisterDataSources()
        {
            bool isV2008 = (Properties._sqlVersion == SqlServerVersion.V2008);
            string driverName = (isV2008 ? "SQL Server Native Client 10.0" : "SQL Native Client");
            string driverFile = Path.Combine(Environment.SystemDirectory,(isV2008 ? "sqlncli10.dll" : "sqlncli.dll"));

            string[,] dataSources = new string[,] {
                { Properties._dataSourceNameData,Properties._databaseNameData },
                { Properties._dataSourceNameAudit,Properties._databaseNameAudit },
                { Properties._dataSourceNameLog,Properties._databaseNameLog },
                { Properties._dataSourceNameAccume,Properties._databaseNameAccume } };

            using(RegistryKey sourceList = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources"))
            {
                for(int i = 0; i < dataSources.GetLength(0); i++)
                {
                    sourceList.SetValue(dataSources[i,0],driverName);

                    using(RegistryKey dataSource = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + dataSources[i,0]))
                    {
                        dataSource.SetValue("Driver",driverFile);
                        dataSource.SetValue("Server",Properties._sqlServerInstanceName);
                        dataSource.SetValue("Database",dataSources[i,1]);
                    }
                }
            }
        }
        #endregion

        #region SQL helpers

        /// <summary>
        /// The SQL Server column type for a .NET type; size is a string's length, and a string
        /// with no size, or one over 4000, is ntext.
        /// </summary>
        public static string GetSqlType(Type type,int size)
        {
            if(type == typeof(string))
            {
                return (size > 0 && size <= 4000 ? "nvarchar(" + size + ")" : "ntext");
            }

            string sqlType;

            if(!_sqlTypes.TryGetValue(type,out sqlType))
            {
                throw new NotSupportedException("No SQL Server type for " + type.Name);
            }

            return sqlType;
        }

        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]","]]") + "]";
        }
        #endregion
    }
}
