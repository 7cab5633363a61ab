/*
 * Loss duration buckets, shortest first; Unknown is zero, so unset values read Unknown.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;

    [XamlGenerateEnum]
    public enum DurationEnum
    {
        Unknown,
        ZeroToTwoDays,
        ThreeToSevenDays,
        TwoToFourWeeks,
        OneToTwoMonths,
        MoreThanTwoMonths,
    }
}
