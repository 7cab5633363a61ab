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
        Essential, //Deprecated in NFO5
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Debug,
        None,
    };
}
