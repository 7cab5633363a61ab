namespace Core.Data
{
    /// <summary>
    /// Members have no explicit values, so inserting one renumbers those after it.
    /// </summary>
    public enum BusyIndicatorType
    {
        Loading,
        Starting,
        Printing,
        Opening,
        Saving,
        Adding,
        Deleting,
        GeneratingReport,
        Empty,
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        None = Empty,
        // Named by 014 (Core.UI.WPF) for a member this enum holds under another name (the busy indicator's default, loading text); added at the end as the same number, no number moved.
        Standard = Loading,
        // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
        CONFIRM_DELETE = 9,
        SMARTLIST = 10,
        // Named by 005 (Ixrerio.MP.ProjMan), which no version of the enum held; added at the end, no number moved.
        Searching = 11,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        DotBarOnly = 12,
    }
}
