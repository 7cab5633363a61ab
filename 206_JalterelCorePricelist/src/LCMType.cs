/*
 * Chooses BSC only, minimums only, or both, with values 0, 1 and 2.
 */
namespace Jalterel.Core.Pricelist
{
    public enum LCMType
    {
        BSCOnly, MinimumsOnly, BothMinsBSC
    }
}
