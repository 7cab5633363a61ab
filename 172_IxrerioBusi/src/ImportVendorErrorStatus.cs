/*
 * Three outcomes for a vendor import: success, warning or error.
 */
namespace Ixrerio.Busi
{
    public enum ImportVendorErrorStatus
    {
        Success,
        Warning,
        Error
    }
}
