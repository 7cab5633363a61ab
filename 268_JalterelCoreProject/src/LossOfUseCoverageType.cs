/*
 * Loss of use coverage kinds; ALE is zero and CivilAuthority two.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum LossOfUseCoverageType
    {
        ALE,
        FairRental,
        CivilAuthority        
    }
}
