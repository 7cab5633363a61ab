/*
 * None is -1, so a default zero value names no member.
 */
namespace Jalterel.Core.Project
{
    public enum ICCAdjusterProvisionEnum
    {
        None = -1,
        SubstantialDamage = 1,
        RepetitiveLoss = 2,
    }
}
