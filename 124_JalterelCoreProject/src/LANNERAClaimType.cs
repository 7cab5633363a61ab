/*
 * Claim types Water, Fire, Cat and Other; Water is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum LANNERAClaimType
    {
        Water,
        Fire,
        Cat,
        Other,
    }
}
