/*
 * Describes one Access database picked for migration: its folder description, folder path, file
 * name and folder type, along with a table-name list that starts out empty.
 */
using System.Collections;
using System.Data.OleDb;
using Talrilia.Projects.NorreTor.Support;

namespace Talrilia.Projects.NorreTor
{
    public struct AccessDBInfo
    {
        public string _folderDescription;
        public string _databaseFolder;
        public string _databaseFileName;
        public DatabaseFolderType _folderType;
        public ArrayList _tableNameList;

        public AccessDBInfo(string strDBFolderDescription, 
            string strMDBFolder, string strMDBFileName,
            DatabaseFolderType dbFolderType)
        {
            _folderDescription = strDBFolderDescription;
            _databaseFolder = strMDBFolder;
            _databaseFileName = strMDBFileName;
            _folderType = dbFolderType;

            // ArrayList is a reference type, so copies of this struct share the same table-name
            // list.
            _tableNameList = new ArrayList();
        }
    }
}
