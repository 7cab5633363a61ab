/*
 * Sub-kinds a filter can take; None, zero, is the default.
 */
#region

#endregion

namespace Core.Sys.Windows.Enumerations
{
    public enum EstFilterSubType
    {
        None = 0,
        Category,
        Room,
        User
    }
}
