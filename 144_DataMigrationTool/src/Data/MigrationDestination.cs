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
        EstimateNotFound = 7,
        // Named by 144's MainModel (as DestinationEnum.NoAction, the row's destination cleared), which no version of the
        // enum held; added at the end as 0, the value of a row no destination was set on, no number moved.
        NoAction = 0
    }
}
