namespace Core.Interface.IDatabase
{
    /// <summary>
    /// A key with the fields a table's selection list shows (a description and the like); the
    /// tables fill it from a row. Its callers (Core.Interface.ITables' selection items, Core.Db's
    /// Table) use it only as the key it is.
    /// </summary>
    public interface ITableSelectionItem : ITableKey
    {
    }
}
