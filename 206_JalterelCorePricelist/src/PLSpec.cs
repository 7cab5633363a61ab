namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Longest codes the price list takes, as the code increments are bounded by them.
    /// </summary>
    public static class PLSpec
    {
        public const int SptCode_Len = 10;
        public const int CmpCode_Len = 13;
        public const int ItemCode_Len = 13;
    }
}
