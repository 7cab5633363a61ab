/*
 * Defines ROOT_ID, the string "ROOT", for price-list filter phase documents.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class PLFilterPhaseDocConstants
    {
        public const string ROOT_ID = "ROOT";
    }
}
