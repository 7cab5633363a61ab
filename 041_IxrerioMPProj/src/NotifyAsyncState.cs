namespace Ixrerio.MP.Proj
{
    /// <summary>
    /// A non-bool enum for tracking async execution state.
    /// </summary>
    public enum NotifyAsyncState
    {
        InProgress,
        Ready,
        Complete,
        ExceptionThrown,
        Error,
    }
}
