/*
 * Maps an item type to a one-letter division code: labor to L, material to M, equipment to E; any
 * other value yields an empty string.
 */
using Core.Sys;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DivisionType
    {
        public static string GetDivTypeCode(ItemTypeEnum type)
        {
            switch (type)
            {
                case ItemTypeEnum.Labor:
                    return "L";

                case ItemTypeEnum.Material:
                    return "M";

                case ItemTypeEnum.Equipment:
                    return "E";
            }
            return string.Empty;
        }
    }
}
