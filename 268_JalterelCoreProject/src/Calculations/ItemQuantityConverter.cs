using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using System;

namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// Converts an item from unit to another.
    /// </summary>
    public class ItemQuantityConverter
    {
        /// <summary>
        /// Factors are in a shared base unit per type, so a ratio of factors converts within one
        /// type, e.g. SY/SF = 20903184/2322576 = 9. An unknown tag gives factor 0.
        /// </summary>
        private static (UnitType unitType, long factor) GetUnitInfoFromString(string value)
        {
            switch (value)
            {
                case "HR": return (UnitType.TimeUnits, 3600L);
                case "DA": return (UnitType.TimeUnits, 86400L);
                case "WK": return (UnitType.TimeUnits, 604800L);
                case "MO": return (UnitType.TimeUnits, 18144000L);
                case "SF": return (UnitType.AreaUnits, 2322576L);
                case "SY": return (UnitType.AreaUnits, 20903184L);
                case "SQ": return (UnitType.AreaUnits, 232257600L);
                case "CF": return (UnitType.VolumeUnits, 3539605824L);
                case "CY": return (UnitType.VolumeUnits, 95569357248L);
                case "LF": return (UnitType.DistanceUnits, 1524L);
                case "LY": return (UnitType.DistanceUnits, 4572L);
                case "EA": return (UnitType.NonConvertibleUnits, 1L);
                case "M2": return (UnitType.AreaUnits, 25000000L);
                case "M3": return (UnitType.VolumeUnits, 125000000000L);
                case "MM": return (UnitType.DistanceUnits, 5L);
                case "CM": return (UnitType.DistanceUnits, 50L);
                case "LM": return (UnitType.DistanceUnits, 5000L);
                default:
                    return (UnitType.NonConvertibleUnits, 0);
            }
        }

        /// <summary>
        /// Sets the specified quantity from a document
        /// </summary>
        /// <param name="fromUnitTag">The unit type tag</param>
        /// <param name="toUnitTag">The new unit type tag</param>
        /// <param name="estimateDoc">the estiamte document that contains the unit item</param>
        /// <param name="quantityToConvert">The quantity to convert from the old to the new unit tag</param>
        /// <returns>true if unit types match, false if not</returns>
        public static bool TryConvertToUnit(string fromUnitTag, string toUnitTag, IEstimateDoc estimateDoc, ref double quantityToConvert)
        {
            /// Convert the strings to types and factors
            var fromUnitInfo = GetUnitInfoFromString(fromUnitTag);
            var toUnitInfo = GetUnitInfoFromString(toUnitTag);

            // Quantity Unit wasn't recognized. Everything passes. 
            if (toUnitInfo.factor == 0 || (fromUnitInfo.unitType == toUnitInfo.unitType && fromUnitInfo.factor == toUnitInfo.factor) || SysMath.CompareDoubles(quantityToConvert,0)==0)
            {
                // Nothing to do.
                return true;
            }

            var fromIsEach = fromUnitInfo.unitType == UnitType.NonConvertibleUnits;
            var toIsEach = toUnitInfo.unitType == UnitType.NonConvertibleUnits;

            // Problem of convert "EA" to something or vice versa
            if (toUnitInfo.unitType != fromUnitInfo.unitType)
            {
                return false;
            }

            // Problem of all others because "EA"s are weird. One EA equals one EA. 
            if (toIsEach || fromIsEach)
            {
                if (toUnitInfo != fromUnitInfo)
                {
                    return false;
                }
            }

            if (SysMath.CompareDoubles(fromUnitInfo.factor, toUnitInfo.factor) != 0)
            {
                // Get good version of the result
                quantityToConvert = quantityToConvert * (fromUnitInfo.factor / (float)toUnitInfo.factor);
                // With the unit's IncrementQuantityIfDivisionUsed tag, or any conversion to SY,
                // 0.05 is subtracted from the result, e.g. 3 becomes 2.95.
                if (estimateDoc.UnitHasTag(fromUnitTag, UnitTag.IncrementQuantityIfDivisionUsed)
                        || toUnitTag == "SY")
                {
                    quantityToConvert = quantityToConvert - .05;
                }
            }

            return true;
        }
    }
}
