/*
 * Filter choice between All, the zero default, and RCBenefitsRemaining.
 */
namespace Jalterel.Core.Project
{
    public enum FilterTypeEnum
    {
        All, 
        RCBenefitsRemaining
    }
}
