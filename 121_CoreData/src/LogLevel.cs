namespace Core.Data
{
    /// <summary>
    /// Essential stays so that values stored as 3 still map to it.
    /// </summary>
    public enum LogLevel
    {
        Message,
        Warning,
        Error,
        Essential //Deprecated in NFO5
    };
}
