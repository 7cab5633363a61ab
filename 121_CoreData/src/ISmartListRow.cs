namespace Core.Data
{
    /// <summary>
    /// A row of a smart list: what the grids, selections and data transfer hold. Rows order
    /// themselves against each other for the list's sort.
    /// </summary>
    public interface ISmartListRow
    {
        /// <summary>
        /// Less than zero sorts this row ahead of obj, zero keeps them level, more than zero after.
        /// </summary>
        int CompareTo(object obj);
    }
}
