/*
 * Lists two coverage option kinds, with fixed values one and two.
 */
namespace Ixrerio.MP.CovLoss.Model
{
    public enum CovOptionType
    {
        SubLimit = 1,
        AddlCoverage = 2,
    }
}
