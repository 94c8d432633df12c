/*
 * Runs whole migrations from end to end. Each test builds Access files with Sample and readies the
 * window with ReadyForm. It then runs Migrate or clicks the toolbar, reads the targets back with
 * Sample.Query, and checks the grid statuses, the status text and the last message. The queries
 * use quote(), so text appears in single quotes, blobs as X'..' and nulls as NULL.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Talrilia.CALLAREL_Database.Providers.Microsoft.SQLServer;
using Xunit;

namespace Talrilia.Projects.NorreTor.Tests
{
    /// <summary>
    /// Jobs 5 and 6: the migration that Start Migration hands to the back end, and its abort.
    /// </summary>
    public class MigrationTests
    {
        /// <summary>
        /// The main window with the stand-in's local instance chosen, as a user leaves it before
        /// clicking Start Migration.
        /// </summary>
        private static TestForm ReadyForm(Sample sample,string password = "secret")
        {
            // This version ticks the 2005 button, so no manual choice is needed before migrating.
            sample.Instance("(local)","9.00.4035.00");

            // Both are set before Show, because choosing the instance asks for the login straight
            // away.
            TestForm form = new TestForm { DatabasePath = sample.DataFolder,Password = password };
            form.Show();
            // Choosing the machine-name entry runs the login and the version check that a
            // migration needs.
            form.ChooseInstance(Environment.MachineName);
            return form;
        }

        [Fact]
        public void Migration_MovesEveryTableWithItsValuesThenRunsQueriesAndRegistersDataSources()
        {
            using(Sample sample = new Sample())
            {
                // One row covers each Access column type the migration maps, and the second row
                // holds NULL in Notes and Photo.
                sample.Access("database","sales.mdb","CREATE TABLE Customers (ID COUNTER, Name TEXT(50), Notes MEMO, Balance CURRENCY, Joined DATETIME, Active YESNO, Rating DOUBLE, Visits LONG, Photo OLEOBJECT);" +
                    "INSERT INTO Customers VALUES (1, 'Ann', 'First', 12.5, '2020-01-02 10:30:00', 1, 4.5, 3, X'0102');" +
                    "INSERT INTO Customers VALUES (2, 'Bob', NULL, 0, '2021-06-30 00:00:00', 0, 3.25, 7, NULL);");
                sample.Access("audit","audit.mdb","CREATE TABLE AuditTrail (ID COUNTER, Action TEXT(100)); INSERT INTO AuditTrail VALUES (1, 'login');");
                sample.Access("log","logging.mdb","CREATE TABLE Events (ID COUNTER, Message MEMO, Level SHORT, Flags BYTE, Weight SINGLE); INSERT INTO Events VALUES (1, 'started', -2, 200, 0.25);");
                sample.Access("accume","accume.mdb","CREATE TABLE Totals (ID COUNTER, Amount DOUBLE); INSERT INTO Totals VALUES (1, 1.5);");
                // A second file of the folder with a table of the same name adds to it
                sample.Access("accume","branch.mdb","CREATE TABLE Totals (ID COUNTER, Amount DOUBLE); INSERT INTO Totals VALUES (2, 2.5);");
                // Runs after the tables are copied: Bob's Notes, NULL in the file, must read
                // 'updated' in the result.
                File.WriteAllText("scripts.txt","UPDATE Customers SET Notes = 'updated' WHERE ID = 2\n");

                using(TestForm form = ReadyForm(sample))
                {
                    form.Migrate();

                    // ID is not selected; ordering by it ties the rows to Ann, then Bob. YESNO
                    // comes back as 1 and 0.
                    Assert.Equal(new[] { "'Ann'|'First'|12.5|'2020-01-02 10:30:00'|1|4.5|3|X'0102'","'Bob'|'updated'|0|'2021-06-30 00:00:00'|0|3.25|7|NULL" },
                        sample.Query("DB_SOLNOVAN_DATA","SELECT quote(Name)||'|'||quote(Notes)||'|'||quote(Balance)||'|'||quote(Joined)||'|'||quote(Active)||'|'||quote(Rating)||'|'||quote(Visits)||'|'||quote(Photo) FROM Customers ORDER BY ID"));
                    Assert.Equal("login",sample.Query("DB_SOLNOVAN_AUDIT","SELECT Action FROM AuditTrail").Single());
                    Assert.Equal("'started'|-2|200|0.25",sample.Query("DB_SOLNOVAN_LOGGING","SELECT quote(Message)||'|'||quote(Level)||'|'||quote(Flags)||'|'||quote(Weight) FROM Events").Single());
                    // The rows of both accume files end up in one Totals table.
                    Assert.Equal(new[] { "1.5","2.5" },sample.Query("DB_SOLNOVAN_ACCUME","SELECT Amount FROM Totals ORDER BY ID"));

                    // One grid row per table, in this order: sales (2 rows), audit, log, accume,
                    // branch.
                    Assert.Equal(new[] { "2 rows migrated","1 rows migrated","1 rows migrated","1 rows migrated","1 rows migrated" },form.GridStatuses());
                    Assert.Equal("Migration completed: 5 of 5 tables migrated, 0 failed.",form.Status);
                    Assert.Equal("Migration: Migration completed: 5 of 5 tables migrated, 0 failed.",form.Seen.Last());
                    // Start is enabled again once the run ends.
                    Assert.True(form.Get<ToolStripButton>("_toolStripButtonStartMigration").Enabled);

                    // Each target gets an ODBC data source under HKLM that names its database and
                    // the chosen server.
                    using(RegistryKey dataSource = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\DB_SOLNOVAN_ACCUME"))
                    {
                        Assert.Equal("DB_SOLNOVAN_ACCUME",dataSource.GetValue("Database"));
                        Assert.Equal(Environment.MachineName,dataSource.GetValue("Server"));
                    }
                    Assert.Equal("SQL Native Client",Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources").GetValue("DB_SOLNOVAN_DATA"));

                    // Each source file must exist under backup, inside a folder of the same name
                    // as its own.
                    Assert.True(File.Exists(Path.Combine(@"C:\softwin3","backup","database","sales.mdb")));
                    Assert.True(File.Exists(Path.Combine(@"C:\softwin3","backup","accume","accume.mdb")));
                }
            }
        }

        [Fact]
        public void Abort_StopsAfterTheTableInHandAndUnlocksTheWindow()
        {
            using(Sample sample = new Sample())
            {
                // The recursive CTE inserts IDs 1 to 5000, which keeps the table in hand long
                // enough for the abort to be answered during it.
                sample.Access("database","big.mdb","CREATE TABLE Big (ID COUNTER); WITH RECURSIVE n(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM n WHERE x < 5000) INSERT INTO Big SELECT x FROM n;");
                sample.Access("audit","audit.mdb","CREATE TABLE AuditTrail (ID COUNTER);");
                sample.Access("log","logging.mdb","CREATE TABLE Events (ID COUNTER);");

                using(TestForm form = ReadyForm(sample))
                {
                    // The user confirms the abort while a table is in hand
                    form.ReadyFor = caption => caption != "Abort Migration" || form.GridStatuses().Contains("Migrating...");

                    form.Get<ToolStripButton>("_toolStripButtonStartMigration").PerformClick();
                    form.Get<ToolStripButton>("_toolStripButtonAbortMigration").PerformClick();
                    // Blocks until the background worker ends, so the results below are final.
                    form.WaitForWorker();

                    // The table in hand finishes all 5000 rows, because the abort only takes
                    // effect before the next table.
                    Assert.Equal("5000 rows migrated",form.GridStatuses().First());
                    // Tables that were not started are marked Aborted.
                    Assert.Equal("Aborted",form.GridStatuses().Last());
                    Assert.Equal("5000",sample.Query("DB_SOLNOVAN_DATA","SELECT COUNT(*) FROM Big").Single());
                    Assert.StartsWith("Migration aborted: ",form.Status);
                    Assert.True(form.Get<ToolStripButton>("_toolStripButtonStartMigration").Enabled);

                    // Closing the window during a migration asks and stops it in the same way
                    form.Get<ToolStripButton>("_toolStripButtonStartMigration").PerformClick();
                    ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "Exit").PerformClick();

                    // Exit waits for the worker to stop before the window is disposed.
                    Assert.False(form.Worker.IsThreadRunning);
                    Assert.True(form.IsDisposed);
                    Assert.StartsWith("Migration: Migration aborted: ",form.Seen.Last());
                }
            }
        }

        [Fact]
        public void GetSqlType_GivesTheSqlServerTypeOfEachAccessColumnType()
        {
            // A string with a length gives nvarchar of that length. No length (-1) or a length of
            // 4001 gives ntext.
            Assert.Equal("nvarchar(50)",MigrationWorker.GetSqlType(typeof(string),50));
            Assert.Equal("ntext",MigrationWorker.GetSqlType(typeof(string),-1));
            Assert.Equal("ntext",MigrationWorker.GetSqlType(typeof(string),4001));
            Assert.Equal(new[] { "int","money","datetime","bit","float","image" },
                new[] { typeof(int),typeof(decimal),typeof(DateTime),typeof(bool),typeof(double),typeof(byte[]) }.Select(type => MigrationWorker.GetSqlType(type,-1)));
            // Types without a mapping throw NotSupportedException.
            Assert.Throws<NotSupportedException>(() => MigrationWorker.GetSqlType(typeof(Guid),-1));
        }

        [Fact]
        public void Migration_ReportsFailingFilesTablesAndQueriesAndGoesOn()
        {
            using(Sample sample = new Sample())
            {
                // Broken has a GUID column that cannot be mapped, so it fails while Orders in the
                // same file still moves.
                sample.Access("database","sales.mdb","CREATE TABLE Broken (ID GUID); CREATE TABLE Orders (ID COUNTER); INSERT INTO Orders VALUES (7);");
                sample.Access("audit","gone.mdb","CREATE TABLE T (ID LONG)");
                // The first query fails and the second still runs, so Orders ends with ID 8.
                File.WriteAllText("scripts.txt","UPDATE Missing SET ID = 1\nUPDATE Orders SET ID = 8\n");

                using(TestForm form = ReadyForm(sample))
                {
                    // Deleted after the tree was built, so the file is listed but cannot be
                    // opened.
                    File.Delete(Path.Combine(@"C:\softwin3","audit","gone.mdb"));
                    form.Migrate();

                    Assert.Equal(new[] { "Failed: Unknown Access type 'GUID' in column ID","1 rows migrated","Failed: Could not find file '" + Path.Combine(@"C:\softwin3","audit","gone.mdb") + "'." },form.GridStatuses());
                    Assert.Equal("8",sample.Query("DB_SOLNOVAN_DATA","SELECT ID FROM Orders").Single());
                    // Two tables were read and one moved; the failures are Broken, the missing
                    // file and the failing query, which makes 3.
                    Assert.Equal("Migration completed: 1 of 2 tables migrated, 3 failed.",form.Status);
                    Assert.Contains("Query \"UPDATE Missing SET ID = 1\": ",form.Seen.Last());
                }
            }
        }

        [Fact]
        public void Migration_WritesIntoExistingDatabasesWhenNotCreatingThem()
        {
            using(Sample sample = new Sample())
            {
                sample.Access("database","sales.mdb","CREATE TABLE Orders (ID COUNTER); INSERT INTO Orders VALUES (1);");

                using(TestForm form = ReadyForm(sample))
                {
                    foreach(string database in new[] { "DB_SOLNOVAN_DATA","DB_SOLNOVAN_AUDIT","DB_SOLNOVAN_LOGGING","DB_SOLNOVAN_ACCUME" })
                    {
                        // The four targets exist before the run, and the data database gets a Kept
                        // table that must survive.
                        SqlServerDB.CreateDatabase(Environment.MachineName,"sa","secret",database,sample.DataFolder);
                    }
                    Sample.Execute(Path.Combine(sample.DataFolder,"DB_SOLNOVAN_DATA.mdf"),"CREATE TABLE Kept (ID int)");
                    // Unticked, so the run writes into the existing databases instead of replacing
                    // them.
                    form.CreateDatabases = false;

                    form.Migrate();

                    // Kept remains alongside the migrated Orders.
                    Assert.Equal(new[] { "Kept","Orders" },sample.Query("DB_SOLNOVAN_DATA","SELECT name FROM sqlite_master ORDER BY name"));
                    Assert.Equal("Migration completed: 1 of 1 tables migrated, 0 failed.",form.Status);
                }
            }
        }

        [Fact]
        public void Migration_WithAWrongLoginFailsAndUnlocksTheWindow()
        {
            using(Sample sample = new Sample())
            {
                sample.Access("database","sales.mdb","CREATE TABLE Orders (ID COUNTER);");

                using(TestForm form = ReadyForm(sample,"wrong"))
                {
                    // The version could not be read, so the user ticks it by hand
                    form.Get<RadioButton>("_radioButtonSqlServer2005").Checked = true;
                    form.Migrate();

                    // The server's login error becomes the status text.
                    Assert.Equal("Migration failed: Login failed for user 'sa'.",form.Status);
                    // No database files were created in the data folder.
                    Assert.Empty(Directory.GetFiles(sample.DataFolder));
                    Assert.True(form.Get<ToolStripButton>("_toolStripButtonStartMigration").Enabled);
                }
            }
        }
    }
}
