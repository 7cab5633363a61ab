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
        SuccessWithErrors
    }
}
