// Stand-in for Microsoft's Access engine and the maker's provider for it
// (Talrilia.CALLAREL_Database.Providers.Microsoft.Access). The engine can't run here, so an .mdb
// file is a SQLite database (read through Mono.Data.Sqlite) whose columns carry Access type names:
// TEXT(n), MEMO, BYTE, SHORT, LONG, COUNTER, SINGLE, CURRENCY, DATETIME, YESNO, DOUBLE, OLEOBJECT.
// Values come back with the .NET types that the engine gives for those names.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace Talrilia.CALLAREL_Database.Providers.Microsoft.Access
{
    /// <summary>
    /// An open Access database file.
    /// </summary>
    public class AccessDB : IDisposable
    {
        #region Containers
        private readonly SqliteConnection _connection;

        private static readonly Dictionary<string,Type> _columnTypes = new Dictionary<string,Type>
        {
            { "TEXT",typeof(string) },
            { "MEMO",typeof(string) },
            { "BYTE",typeof(byte) },
            { "SHORT",typeof(short) },
            { "LONG",typeof(int) },
            { "COUNTER",typeof(int) },
            { "CURRENCY",typeof(decimal) },
            { "DATETIME",typeof(DateTime) },
            { "YESNO",typeof(bool) },
            { "SINGLE",typeof(float) },
            { "DOUBLE",typeof(double) },
            { "OLEOBJECT",typeof(byte[]) }
        };
        #endregion

        #region Constructor
        public AccessDB(string filePath)
        {
            if(!File.Exists(filePath))
            {
                throw new FileNotFoundException(String.Format("Could not find file '{0}'.",filePath),filePath);
            }

            _connection = new SqliteConnection("Data Source=" + filePath);
            _connection.Open();
        }
        #endregion

        #region Reading

        /// <summary>
        /// The user tables, by name; the system tables are left out.
        /// </summary>
        public string[] GetTableNames()
        {
            List<string> tableNames = new List<string>();

            using(SqliteCommand command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'MSys%' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY name";

                using(SqliteDataReader reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        tableNames.Add(reader.GetString(0));
                    }
                }
            }

            return tableNames.ToArray();
        }

        /// <summary>
        /// Reads a whole table. A TEXT column's MaxLength is its size; a MEMO column has none.
        /// </summary>
        public DataTable ReadTable(string tableName)
        {
            DataTable table = new DataTable(tableName);

            using(SqliteCommand command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT name, type FROM pragma_table_info(@table)";
                command.Parameters.AddWithValue("@table",tableName);

                using(SqliteDataReader reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        string[] typeName = reader.GetString(1).ToUpperInvariant().Split('(',')');
                        Type columnType;

                        if(!_columnTypes.TryGetValue(typeName[0].Trim(),out columnType))
                        {
                            throw new DataException(String.Format("Unknown Access type '{0}' in column {1}",typeName[0],reader.GetString(0)));
                        }

                        DataColumn column = table.Columns.Add(reader.GetString(0),columnType);

                        if(typeName[0].Trim() == "TEXT")
                        {
                            column.MaxLength = (typeName.Length > 1 ? int.Parse(typeName[1]) : 255);
                        }
                    }
                }

                command.CommandText = String.Format("SELECT * FROM [{0}]",tableName.Replace("]","]]"));

                using(SqliteDataReader reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];

                        for(int i = 0; i < values.Length; i++)
                        {
                            values[i] = (reader.IsDBNull(i) ? DBNull.Value : Convert.ChangeType(reader.GetValue(i),table.Columns[i].DataType,CultureInfo.InvariantCulture));
                        }

                        table.Rows.Add(values);
                    }
                }
            }

            return table;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
        #endregion
    }
}
