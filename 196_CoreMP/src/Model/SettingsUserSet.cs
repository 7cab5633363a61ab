namespace Core.MP.Model
{
    /// <summary>
    /// Which users a setting change applies to.
    /// </summary>
    public enum SettingsUserSet
    {
        CurrentUser = 0,
        NewUsers,
        AllUsers
    }
}
