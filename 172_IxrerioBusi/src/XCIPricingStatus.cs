/*
 * Enumerates pricing statuses: no price data, a match, either side only, or a mismatch.
 */
namespace Ixrerio.Busi
{
    public enum XCIPricingStatus
    {
        NoPriceData,
        BothMatch,
        EDOnly,
        XCIOnly,
        PLMismatch,
        JurisdictionMismatch,
    }
}
