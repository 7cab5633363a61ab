namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Shared limits of the price list's names.
    /// </summary>
    public static class XDef
    {
        /// <summary>
        /// Longest name an incremented list name may reach.
        /// </summary>
        public const int HI_STRING_INDEX = 40;
    }
}
