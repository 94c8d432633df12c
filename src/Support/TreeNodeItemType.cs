namespace Talrilia.Projects.NorreTor.Support
{
    /// <summary>
    /// What a tree node stands for, which picks its context menu.
    /// </summary>
    public enum TreeNodeItemType
    {
        Folder,
        Database
    }
}
