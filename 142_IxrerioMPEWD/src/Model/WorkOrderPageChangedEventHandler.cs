namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Required to add newly added work order pages to the cache dictionary.
    /// </summary>
    /// <param name="pageID">The changed work order page iD.</param>
    public delegate void WorkOrderPageChangedEventHandler(object pageID);
}
