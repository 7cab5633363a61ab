/*
 * Completion parties: Adjuster, the zero default, then ThirdParty or Other.
 */
namespace Jalterel.Core.Project
{
    public enum LANNERACompletedBy
    {
        Adjuster,
        ThirdParty,
        Other,
    }
}
