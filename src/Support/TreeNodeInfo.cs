/*
 * Tag data for a tree node: item type, database folder type, and a migrate flag that starts as
 * true.
 */
namespace Talrilia.Projects.NorreTor.Support
{
    public class TreeNodeInfo
    {
        public TreeNodeItemType _treeNodeType;
        public bool _doMigrate;
        public DatabaseFolderType _dBFolderType;

        public TreeNodeInfo(TreeNodeItemType type, DatabaseFolderType dbFolderType)
        {
            _treeNodeType = type;
            _doMigrate = true;
            _dBFolderType = dbFolderType;
        }
    }
}
