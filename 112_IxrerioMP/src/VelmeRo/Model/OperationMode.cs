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
    }
}
