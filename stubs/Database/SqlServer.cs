// Stand-in for SQL Server and the maker's provider for it
// (Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer). SQL Server can't run here, so each
// instance is a folder under SQLSERVER_STANDIN_ROOT (default: "sqlserver" in the working directory),
// named as the instance (HOST or HOST\NAME), holding:
//   version    the product version, for example 9.00.4035.00
//   logins     one login a line: user name, a space, password
//   databases  one database a line: name, a tab, the path of its SQLite file
// A database is a SQLite file (through Mono.Data.Sqlite) that runs the statements it is sent.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer
{
    /// <summary>
    /// SQL Server product versions. Undefined is the default, when none was chosen; Invalid is
    /// a version that is not known.
    /// </summary>
    public enum SqlServerVersion
    {
        Undefined,
        Invalid,
        V2000,
        V2005,
        V2008
    }

    /// <summary>
    /// Lists the SQL Server instances that can be reached.
    /// </summary>
    public class SQLInfoEnumerator
    {
        public string[] EnumerateSQLServersDatabases()
        {
            string root = SqlServerDB.StandInRoot;

            if(!Directory.Exists(root))
            {
                return new string[0];
            }

            string[] instances = Directory.GetDirectories(root);

            for(int i = 0; i < instances.Length; i++)
            {
                instances[i] = Path.GetFileName(instances[i]);
            }

            Array.Sort(instances);
            return instances;
        }
    }

    /// <summary>
    /// A connection to one database of an instance, and the instance-wide calls.
    /// </summary>
    public class SqlServerDB : IDisposable
    {
        #region Containers
        private readonly SqliteConnection _connection;
        #endregion

        #region Constructor

        /// <summary>
        /// Opens a database of the instance with a SQL Server login.
        /// </summary>
        public SqlServerDB(string instanceName,string databaseName,string userID,string password)
        {
            string instanceFolder = Login(instanceName,userID,password);
            string databaseFile;

            if(!ReadDatabases(instanceFolder).TryGetValue(databaseName,out databaseFile))
            {
                throw new DataException(String.Format("Cannot open database \"{0}\" requested by the login. The login failed.",databaseName));
            }

            _connection = new SqliteConnection("Data Source=" + databaseFile);
            _connection.Open();
        }
        #endregion

        #region Statements

        /// <summary>
        /// Runs one statement. The values are bound, in order, to the parameters @p0, @p1, ...
        /// </summary>
        public int ExecuteNonQuery(string commandText,params object[] parameterValues)
        {
            using(SqliteCommand command = _connection.CreateCommand())
            {
                command.CommandText = commandText;

                for(int i = 0; i < parameterValues.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i,parameterValues[i]);
                }

                return command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
        #endregion

        #region Instance calls

        public static SqlServerVersion GetSQLServerVersion(string instanceName,string userID,string password)
        {
            string version = File.ReadAllText(Path.Combine(Login(instanceName,userID,password),"version")).Trim();
            int major;

            int.TryParse(version.Split('.')[0],out major);

            switch(major)
            {
                case 8:
                    return SqlServerVersion.V2000;
                case 9:
                    return SqlServerVersion.V2005;
                case 10:
                    return SqlServerVersion.V2008;
                default:
                    return SqlServerVersion.Invalid;
            }
        }

        /// <summary>
        /// Creates a database with its file in databaseFolder, replacing one of the same name.
        /// </summary>
        public static void CreateDatabase(string instanceName,string userID,string password,string databaseName,string databaseFolder)
        {
            string instanceFolder = Login(instanceName,userID,password);
            string databaseFile = Path.GetFullPath(Path.Combine(databaseFolder,databaseName + ".mdf"));

            File.Delete(databaseFile);
            SqliteConnection.CreateFile(databaseFile);

            Dictionary<string,string> databases = ReadDatabases(instanceFolder);
            databases[databaseName] = databaseFile;

            List<string> lines = new List<string>();

            foreach(KeyValuePair<string,string> database in databases)
            {
                lines.Add(database.Key + "\t" + database.Value);
            }

            File.WriteAllLines(Path.Combine(instanceFolder,"databases"),lines.ToArray());
        }
        #endregion

        #region Instance folders

        internal static string StandInRoot
        {
            get { return Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_ROOT") ?? Path.Combine(Directory.GetCurrentDirectory(),"sqlserver"); }
        }

        /// <summary>
        /// Finds the instance's folder and checks the login against it.
        /// </summary>
        private static string Login(string instanceName,string userID,string password)
        {
            string instanceFolder = null;

            if(Directory.Exists(StandInRoot))
            {
                foreach(string folder in Directory.GetDirectories(StandInRoot))
                {
                    if(String.Compare(LocalName(Path.GetFileName(folder)),LocalName(instanceName),true) == 0)
                    {
                        instanceFolder = folder;
                    }
                }
            }

            if(instanceFolder == null)
            {
                throw new DataException(String.Format("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. ({0})",instanceName));
            }

            foreach(string line in File.ReadAllLines(Path.Combine(instanceFolder,"logins")))
            {
                string[] login = line.TrimEnd().Split(new char[] { ' ' },2);

                if(login.Length == 2 && String.Compare(login[0],userID,true) == 0 && login[1] == password)
                {
                    return instanceFolder;
                }
            }

            throw new DataException(String.Format("Login failed for user '{0}'.",userID));
        }

        /// <summary>
        /// "(local)", "." and this machine's name are the same server.
        /// </summary>
        private static string LocalName(string instanceName)
        {
            string[] parts = instanceName.Split(new char[] { '\\' },2);

            if(parts[0] == "." || String.Compare(parts[0],Environment.MachineName,true) == 0)
            {
                parts[0] = "(local)";
            }

            return String.Join("\\",parts);
        }

        private static Dictionary<string,string> ReadDatabases(string instanceFolder)
        {
            Dictionary<string,string> databases = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);
            string listFile = Path.Combine(instanceFolder,"databases");

            if(File.Exists(listFile))
            {
                foreach(string line in File.ReadAllLines(listFile))
                {
                    string[] database = line.Split('\t');
                    databases[database[0]] = database[1];
                }
            }

            return databases;
        }
        #endregion
    }
}
