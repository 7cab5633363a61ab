/*
 * Reasons listed for LANNERA entries, each with an explicit value from Unknown 0 to NotReplaced
 * 12, so the values stay fixed if members are reordered.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;

    [XamlGenerateEnum]
    public enum LANNERAReasonEnum
    {
        Unknown = 0,
        TooSmall = 1,
        DoesntTest = 2,
        UnableToPrice = 3,
        Removed = 4,
        Contaminated = 5,
        Refused = 6,
        Waived = 7,
        Receipt = 8,
        Loss = 9,
        Courtesy = 10,
        Other = 11,
        NotReplaced = 12,
    }
}
