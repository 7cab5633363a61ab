/*
 * Filter choices: All items or only RCBenefitsRemaining; All is zero.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum FilterTypeEnum
    {
        All,
        RCBenefitsRemaining
    }
}
