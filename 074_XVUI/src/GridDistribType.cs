/*
 * Grid distribution modes; None is zero, the default of an unset field.
 */
namespace XV.UI
{
    public enum GridDistribType
    {
        None,
        Connected,
        Disconnected
    }
}
