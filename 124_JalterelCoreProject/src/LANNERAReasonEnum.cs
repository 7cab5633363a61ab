/*
 * Reasons are numbered from Unknown at zero; NotReplaced follows Other, so Other is 11 and
 * NotReplaced is 12.
 */
namespace Jalterel.Core.Project
{
    public enum LANNERAReasonEnum
    {
        Unknown,
        TooSmall,
        DoesntTest,
        UnableToPrice,
        Removed,
        Contaminated,
        Refused,
        Waived,
        Receipt,
        Loss,
        Courtesy,
        Other,
        NotReplaced,
    }
}
