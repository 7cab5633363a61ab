namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Result of a login attempt. Retry and Abort let the caller loop or stop.
    /// </summary>
    public enum LoginResult
    {
        Success,
        Failed,
        Ignore,
        Skipped,
        Abort,
        Retry,
        SuccessWithErrors,
        // Named by 107 (Ixrerio.App.Helper's InitResult: the launch codes), which no version of the enum held; added at the end, no number moved.
        VersionUpgradeAvailable,
        ExpiredSubscriptionError,
        NetworkConnectionError
    }
}
