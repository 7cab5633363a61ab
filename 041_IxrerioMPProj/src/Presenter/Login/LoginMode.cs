namespace Ixrerio.MP.Proj.Presenter.Login
{
    /// <summary>
    /// Says why the login screen is shown, which changes the steps that follow it.
    /// </summary>
    public enum LoginMode
    {
        Regular,
        Reauthentication,
        DataMigration,
        SyncBeforeUninstall,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        LocalMode,
    }
}
