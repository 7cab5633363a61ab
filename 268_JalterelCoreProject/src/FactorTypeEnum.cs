/*
 * A factor is applied either as a percentage or through a schedule.
 */
namespace Jalterel.Core.Project
{
    public enum FactorTypeEnum
    {
        Percentage,
        Schedule
    }
}
