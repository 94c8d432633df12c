namespace Talrilia.Projects.NorreTor.Support
{
    /// <summary>
    /// The kind of Softwin3 root folder a database comes from, which picks its SQL database.
    /// </summary>
    public enum DatabaseFolderType
    {
        Database,
        Audit,
        Logging,
        Accumulation
    }
}
