/*
 * Restore outcomes; the zero default is UnableToLoadEstimate, not None.
 */
namespace Ixrerio.MP.Proj.Model
{
    public enum RestoreResult
    {
        UnableToLoadEstimate,
        UnableToAddEstimate,
        UnableToComplete,
        Success,
        None
    }
}
