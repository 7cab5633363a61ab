namespace Core.MP.Model
{
    /// <summary>
    /// Which users a setting change applies to.
    /// </summary>
    public enum SettingsUserSet
    {
        CurrentUser = 0,
        NewUsers,
        AllUsers,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        AllDefaults,
        CompanyDefaults,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Assigned,
    }
}
