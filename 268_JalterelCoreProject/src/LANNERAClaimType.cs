/*
 * LANNERA claim type with explicit values: Water 0 through Other 3.
 */
namespace Jalterel.Core.Project
{
    public enum LANNERAClaimType
    {
        Water = 0,
        Fire = 1,
        Cat = 2,
        Other = 3
    }
}
