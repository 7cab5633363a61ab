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
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Msg = Message,
        Info = Message,
        // Named by 219 (DatabaseMaintenance), which no version of the enum held; added at the end, no number moved.
        Exception = None + 1,
        // Named by 130 (Ixrerio.MP.Global: the single sign-on login), which no version of the enum held; added at the end, no number moved.
        Fatal,
    };
}
