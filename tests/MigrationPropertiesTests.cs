/*
 * Tests MigrationProperties on its own, without a window. AssertValidity must report missing
 * settings one at a time, in a fixed order. The collecting methods must copy only marked databases
 * and only non-blank script lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer;
using Talrilia.CALLAREL_Operations.Exceptions;
using Talrilia.Projects.NorreTor.Support;
using Xunit;

namespace Talrilia.Projects.NorreTor.Tests
{
    /// <summary>
    /// The rules of the settings that Start Migration collects for the back end.
    /// </summary>
    public class MigrationPropertiesTests
    {
        [Fact]
        public void AssertValidity_NamesTheFirstMissingValueInOrder()
        {
            MigrationProperties properties = new MigrationProperties();
            // Each step fills exactly the value whose absence the previous check reported, so this
            // array's order must match the order in which AssertValidity checks.
            Action[] fillSteps = {
                () => properties._accessDBInfoArray.Add(new AccessDBInfo("Data DB Folder","database","a.mdb",DatabaseFolderType.Database)),
                () => properties._dataSourceNameData = "D",
                () => properties._dataSourceNameAudit = "A",
                () => properties._dataSourceNameLog = "L",
                () => properties._dataSourceNameAccume = "C",
                () => properties._databaseNameData = "D",
                () => properties._databaseNameAudit = "A",
                () => properties._databaseNameLog = "L",
                () => properties._databaseNameAccume = "C",
                () => properties._sqlServerInstanceName = "HOST",
                () => properties._sqlAdminUserID = "sa",
                () => properties._sqlVersion = SqlServerVersion.V2005,
                () => properties._sqlDatabaseFolder = "/data" };
            List<string> messages = new List<string>();

            foreach(Action fillStep in fillSteps)
            {
                // Checked before each fill, so messages[i] is the error with the first i values
                // set; 13 steps give 13 messages.
                messages.Add(Assert.Throws<SolnovanInvalidPropertyValueException>(() => properties.AssertValidity()).Message);
                fillStep();
            }
            // With all 13 values set, validation passes without throwing.
            properties.AssertValidity();

            Assert.Equal("Database array: No database specified!",messages[0]);
            // After the first, each message is a field name plus a fixed suffix, which is stripped
            // here so that only the names are compared.
            Assert.Equal(new[] { "Softwin3 Database Datasource Name","Softwin3 Audit Datasource Name","Softwin3 Logging Datasource Name","Softwin3 Accumulation Datasource Name",
                "Softwin3 Data SQL Database Name","Softwin3 Audit SQL Database Name","Softwin3 Logging SQL Database Name","Softwin3 Accumulation SQL Database Name",
                "SQL Server Instance Name","SQL Server User Name","SQL Server Version","SQL Database Folder" },
                messages.Skip(1).Select(message => message.Replace(": Value must be specified!",String.Empty)));

            // The folder is needed only when the databases are created
            properties._sqlDatabaseFolder = String.Empty;
            // The full run above required the folder, so creating is on until this line turns it
            // off.
            properties._createDatabases = false;
            properties.AssertValidity();
        }

        [Fact]
        public void Collecting_TakesMarkedDatabasesAndNonBlankQueryLines()
        {
            MigrationProperties properties = new MigrationProperties();
            TreeNode folder = new TreeNode("Audit DB Folder");
            folder.Nodes.Add(new TreeNode("kept.mdb") { Tag = new TreeNodeInfo(TreeNodeItemType.Database,DatabaseFolderType.Audit) });
            // Marked not to migrate, so AppendAccessDatabases must skip it.
            folder.Nodes.Add(new TreeNode("left.mdb") { Tag = new TreeNodeInfo(TreeNodeItemType.Database,DatabaseFolderType.Audit) { _doMigrate = false } });

            properties.AppendAccessDatabases(folder,"audit");
            // A null folder node adds nothing and does not throw.
            properties.AppendAccessDatabases(null,"log");
            // Lines are trimmed and blank ones dropped: " SELECT 1 ", an empty line and a tab-led
            // "SELECT 2" give two queries.
            properties.SetAdditionalQueries(new TextBox { Multiline = true,Text = " SELECT 1 \r\n\r\n\tSELECT 2" });

            AccessDBInfo database = (AccessDBInfo)properties._accessDBInfoArray.Cast<AccessDBInfo>().Single();
            // The folder node's text becomes the description, and the second argument becomes the
            // folder name.
            Assert.Equal(new[] { "Audit DB Folder","audit","kept.mdb" },new[] { database._folderDescription,database._databaseFolder,database._databaseFileName });
            Assert.Equal(DatabaseFolderType.Audit,database._folderType);
            Assert.Equal(new[] { "SELECT 1","SELECT 2" },properties._queryArray);
        }
    }
}
