/*
 * A factor is either a percentage, the zero default, or a schedule.
 */
namespace Jalterel.Core.Project
{
    public enum FactorTypeEnum
    {
        Percentage,
        Schedule,
    }
}
