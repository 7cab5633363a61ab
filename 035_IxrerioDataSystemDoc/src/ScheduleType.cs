namespace Ixrerio.Data.SystemDoc
{
    /// <summary>
    /// The stored values are fixed; reordering the members would change what saved data means.
    /// </summary>
    public enum ScheduleType
    {
        CATStaff = 0,
        Daily = 1,
        Unknown = 2,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Single = 3,
        Multiple = 4,
    }
}
