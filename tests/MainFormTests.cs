/*
 * Checks the main window's first jobs. Each test builds an installation with Sample, opens the
 * window through TestForm, and reaches its controls by field name with Get. Seen holds the
 * messages the window showed, in order, so assertions on Seen[i] or Seen.Last() depend on the
 * exact sequence of prompts. The using blocks nest the window inside the sample, so the window is
 * disposed first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talrilia.CALLAREL_Forms.Bitmaps;
using Talrilia.CALLAREL_Operations.Exceptions;
using Talrilia.Projects.NorreTor.Support;
using Xunit;

namespace Talrilia.Projects.NorreTor.Tests
{
    /// <summary>
    /// Jobs 1 to 4 and 7: start, the instance list, choosing an instance, choosing what migrates
    /// and exit.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Texts of the node's direct children in tree order; grandchildren are not included.
        /// </summary>
        private static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(child => child.Text).ToArray();
        }

        [Fact]
        public void Start_ShowsTheRootsDatabasesPathAndScripts()
        {
            using(Sample sample = new Sample())
            {
                sample.Access("database","sales.mdb","CREATE TABLE T (ID LONG)");
                // A standard name is skipped in the data folder only
                sample.Access("database","database.mdb","CREATE TABLE T (ID LONG)");
                // The same standard name in the audit folder stays listed, which the audit node
                // assertion below checks.
                sample.Access("audit","database.mdb","CREATE TABLE T (ID LONG)");
                // A relative path, so it lands in the working directory; its first line must
                // appear as the first line of the post-migrate script box.
                File.WriteAllText("scripts.txt","UPDATE T SET ID = 1\n");

                using(TestForm form = new TestForm())
                {
                    form.Show();

                    TreeNode root = form.Get<TreeView>("_treeView").Nodes[0];
                    Assert.Equal("Softwin3 System",root.Text);
                    // Sorted before comparing, so only the set of four folder nodes is checked,
                    // not their order.
                    Assert.Equal(new[] { "Accumulation DB Folder","Audit DB Folder","Data DB Folder","Log DB Folder" },Texts(root).OrderBy(text => text));
                    // Only sales.mdb, because database.mdb in the data folder is left out.
                    Assert.Equal(new[] { "sales.mdb" },Texts(form.Get<TreeNode>("_treeNodeDatabaseFolder")));
                    Assert.Equal(new[] { "database.mdb" },Texts(form.Get<TreeNode>("_treeNodeAuditFolder")));
                    Assert.Equal(@"Migration Source Path: C:\softwin3",form.Get<ToolStripStatusLabel>("_toolStripStatusLabelInstallationPath").Text);
                    Assert.Equal("UPDATE T SET ID = 1",form.Get<TextBox>("_textBoxPostMigrateScripts").Lines[0]);
                    Assert.Equal((int)BitmapImage.Script,form.Get<TabPage>("_tabPagePostMigrateScripts").ImageIndex);
                    // No instance has been chosen yet, so the grid has no rows.
                    Assert.Empty(form.Get<DataGridView>("_dataGridView").Rows);
                    // With the script file present, the reminder is the only message at start.
                    Assert.Equal(new[] { "Warning: Please remember to update the default post migration SQL script if you are migrating a DB10 setup!" },form.Seen);
                }
            }
        }

        [Fact]
        public void Start_WarnsOfMissingScriptsAndFailsWithoutTheRoot()
        {
            using(new Sample())
            using(TestForm form = new TestForm())
            {
                form.Show();

                // Without scripts.txt, the missing-file warning comes first and the reminder still
                // follows it.
                Assert.Equal("SQL Script File Not Found: Post process SQL script file does not exist! System may not function properly after process completion!",form.Seen[0]);
                Assert.StartsWith("Warning: Please remember",form.Seen[1]);
            }

            using(new Sample(false))
            using(TestForm form = new TestForm())
            {
                // With no installation root, RunInitializeForm throws this exception instead of
                // showing a message.
                Assert.Equal("Error loading installed Softwin3 system structure",Assert.Throws<SolnovanException>(() => form.RunInitializeForm()).Message);
            }
        }

        [Fact]
        public void InstanceList_ShowsTheStandInsInstancesWithLocalAsThisMachine()
        {
            using(Sample sample = new Sample())
            using(TestForm form = new TestForm())
            {
                form.Show();
                // Before any instance is registered, the list stays empty and a message says so.
                form.OpenInstanceList();
                Assert.Equal("SQL Server: No SQL Server instances found!",form.Seen.Last());

                sample.Instance("(local)","9.00.4035.00");
                sample.Instance(@"(local)\SQLEXPRESS","10.0.1600.22");
                form.OpenInstanceList();

                // A plain (local) instance is listed under the machine name, while a named
                // instance keeps its (local) prefix.
                Assert.Equal(new object[] { Environment.MachineName,@"(local)\SQLEXPRESS" },form.Get<ComboBox>("_comboBoxSqlServerInstance").Items.Cast<object>());
            }
        }

        [Fact]
        public void ChoosingAnInstance_AsksForALoginAndTicksItsVersion()
        {
            using(Sample sample = new Sample())
            using(TestForm form = new TestForm())
            {
                sample.Instance("(local)","9.00.4035.00");
                form.Show();
                // Choosing an instance asks for the login first, and the version read after it
                // picks the radio button.
                form.ChooseInstance(Environment.MachineName);

                Assert.Equal("Login: Please supply the administrator password for: " + Environment.MachineName,form.Seen.Last());
                // Version 9.00.4035.00 is expected to tick the 2005 button and leave 2008
                // unticked.
                Assert.True(form.Get<RadioButton>("_radioButtonSqlServer2005").Checked);
                Assert.False(form.Get<RadioButton>("_radioButtonSqlServer2008").Checked);
            }
        }

        [Fact]
        public void ChoosingAnInstance_RefusesOldAndUnknownVersionsWrongLoginsAndCancel()
        {
            using(Sample sample = new Sample())
            using(TestForm form = new TestForm())
            {
                sample.Instance("OLD","8.00.2039");
                sample.Instance("NEW","11.0.2100.60");
                form.Show();
                // Indexed 0 to 2 as 2000, 2005 and 2008, so radioButtons[0] is the 2000 button.
                RadioButton[] radioButtons = new[] { "2000","2005","2008" }.Select(version => form.Get<RadioButton>("_radioButtonSqlServer" + version)).ToArray();

                form.ChooseInstance("OLD");
                Assert.Equal("SQL Version: SQL Server 2000 is no longer supported!",form.Seen.Last());
                // The 2000 button is ticked even though that version is refused.
                Assert.True(radioButtons[0].Checked);

                form.ChooseInstance("NEW");
                Assert.Equal("SQL Version: Could not retrieve SQL Server version, please specify manually.",form.Seen.Last());
                // A version the window cannot map leaves all three buttons unticked, so the user
                // must choose one.
                Assert.DoesNotContain(radioButtons,radioButton => radioButton.Checked);

                // A wrong password makes the version query fail, and the server's login error
                // follows the internal-error header in the message.
                form.Password = "wrong";
                form.ChooseInstance("OLD");
                Assert.Equal("Error: An internal error occurred!\nError determining SQL Server version\n\nLogin failed for user 'sa'.",form.Seen.Last());
                Assert.DoesNotContain(radioButtons,radioButton => radioButton.Checked);

                // Cancelling the login empties the instance list.
                form.CancelLogin = true;
                form.ChooseInstance("NEW");
                Assert.Empty(form.Get<ComboBox>("_comboBoxSqlServerInstance").Items);
            }
        }

        [Fact]
        public void RightClick_OpensTheNodesMenuWhoseItemsSetFlagsAndIcons()
        {
            using(Sample sample = new Sample())
            {
                sample.Access("database","a.mdb","CREATE TABLE T (ID LONG)");
                sample.Access("database","b.mdb","CREATE TABLE T (ID LONG)");

                using(TestForm form = new TestForm())
                {
                    form.Show();
                    TreeNode folder = form.Get<TreeNode>("_treeNodeDatabaseFolder");
                    TreeNode database = folder.Nodes[0];
                    // Reads the migrate flag from the TreeNodeInfo held in each node's Tag.
                    Func<TreeNode,bool> marked = node => ((TreeNodeInfo)node.Tag)._doMigrate;

                    // A right-click opens the menu that matches the node's kind: one menu for
                    // databases, another for folders.
                    form.RightClick(database);
                    Assert.True(form.Get<ContextMenuStrip>("_contextMenuStripSelectDatabase").Visible);
                    form.Get<ToolStripMenuItem>("_toolStripMenuItemExcludeDatabase").PerformClick();
                    Assert.False(marked(database));
                    Assert.Equal((int)BitmapImage.DatabaseCrossedOut,database.ImageIndex);
                    // Excluding one database leaves its folder marked.
                    Assert.True(marked(folder));

                    form.RightClick(folder);
                    Assert.True(form.Get<ContextMenuStrip>("_contextMenuStripSelectFolder").Visible);
                    form.Get<ToolStripMenuItem>("_toolStripMenuItemExcludeFolder").PerformClick();
                    // Excluding the folder clears the folder and every database in it.
                    Assert.DoesNotContain(new[] { folder,folder.Nodes[0],folder.Nodes[1] },node => marked(node));
                    Assert.Equal((int)BitmapImage.RedSquare,folder.ImageIndex);

                    // Including a database includes its folder, and not its siblings
                    form.RightClick(database);
                    form.Get<ToolStripMenuItem>("_toolStripMenuItemIncludeDatabase").PerformClick();
                    Assert.True(marked(database) && marked(folder) && !marked(folder.Nodes[1]));
                    // The folder icon turns green again once one of its databases is included.
                    Assert.Equal((int)BitmapImage.GreenSquare,folder.ImageIndex);
                }
            }
        }

        [Fact]
        public void FileExit_ClosesTheWindow()
        {
            using(new Sample())
            using(TestForm form = new TestForm())
            {
                form.Show();

                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "Exit").PerformClick();

                // Exit has already disposed the window; disposing it again at the end of the using
                // block does no harm for a Form.
                Assert.True(form.IsDisposed);
            }
        }
    }
}
