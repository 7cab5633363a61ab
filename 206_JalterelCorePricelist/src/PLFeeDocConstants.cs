/*
 * Holds one integer offset constant, PLFEE_OFFSET, set to 1000.
 */
namespace Jalterel.Core.Pricelist
{
    public class PLFeeDocConstants
    {
        public const int PLFEE_OFFSET = 1000;
    }
}
