namespace Core.Data
{
    /// <summary>
    /// The values are explicit, with Online as the default zero value.
    /// </summary>
    public enum DepartmentRequestType
    {
        Online = 0,// User requested via the Online catalog
        Downloadable = 1// User requested via the Downloadable catalog
    }

    /// <summary>
    /// Uninitialized is the default zero value, and the members after it count up in the order
    /// shown.
    /// </summary>
    public enum DepartmentsUpdateState
    {
        Uninitialized,
        Downloading,
        Complete,
        Failed,
        Importing,
        UpdateSleep, // After checking for updates we sleep for X minutes
        RetrySleep, // After checking for updates fail we sleep for X minutes
        DiskFullSleep,
        Paused //Updating Paused
    }
}
