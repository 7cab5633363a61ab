/*
 * Defines two kinds of coverage option item, with fixed values one and two.
 */
namespace Ixrerio.MP.CovLoss.Model
{
    public enum CovOptionItemType
    {
        SubLimit = 1,
        AdditionalCoverage = 2
    }
}
