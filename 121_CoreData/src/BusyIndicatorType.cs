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
        Empty
    }
}
