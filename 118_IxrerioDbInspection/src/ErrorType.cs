/*
 * Severity levels a Profile row assigns to a rule, stored as integers.
 */
namespace Ixrerio.Db.Inspection
{
    public enum ErrorType
    {
        Warning,
        Error,
        ErrorWithBypass
    }
}
