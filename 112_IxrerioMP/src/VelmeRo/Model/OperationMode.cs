namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Members take implicit values by position, so reordering or inserting changes their numbers.
    /// </summary>
    public enum OperationMode
    {
        Delete,
        Reject,
        Info,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Add
    }
}
