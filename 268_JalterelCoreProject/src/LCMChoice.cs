/*
 * LCM choice: LaborMinimums 0, BSC 1, None 2; None isn't zero.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum LCMChoice
    {
        LaborMinimums = 0,
        BSC = 1,
        None = 2,
    }
}
