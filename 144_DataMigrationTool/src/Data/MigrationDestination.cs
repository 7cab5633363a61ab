namespace DataMigrationTool.Data
{
    /// <summary>
    /// Both converters switch on these numbers; keep each value fixed once stored.
    /// </summary>
    public enum MigrationDestination
    {
        Migration = 1,
        Upload = 2,
        ArchiveProfile = 3,
        ArchiveUser = 4,
        ArchiveError = 5,
        ArchiveUninstall = 6,
        EstimateNotFound = 7
    }
}
