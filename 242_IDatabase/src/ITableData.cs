namespace Core.Interface.IDatabase
{
    /// <summary>
    /// A selection item with the rest of a row's data (the document bytes and the like); the
    /// tables read, add and update whole rows through it.
    /// </summary>
    public interface ITableData : ITableSelectionItem
    {
    }
}
