/*
 * Report is zero, so a default value reads as Report, not Unknown (-1).
 */
namespace Ixrerio.Data.ProjDoc
{
    public enum EstimateSmartObjectTypeEnum
    {
        Unknown = -1,
        Report = 0,
        Feedback = 1
    }
}
