/*
 * Denial outcomes for a claim; Unknown, the first member, is zero.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;

    [XamlGenerateEnum]
    public enum DenialEnum
    {
        Unknown,
        CoveredLoss,
        PartialDenial,
        Denial,
        LetterNeeded
    }

}
