/*
 * Declares unit tags and unit types; neither sets values, so each member equals its zero-based
 * position.
 */
namespace Jalterel.Core.Pricelist
{
    public enum UnitTag
    {
        UNIT_AREA,
        UNIT_DA,
        UNIT_HR,
        SY,
        SF,
        M2,
        EA,
        SQ
    }

    public enum UnitType
    {
        TimeUnits,
        AreaUnits,
        VolumeUnits,
        Volume1Units,
        WeightUnits,
        DistanceUnits,
        BoardUnits,
        NonConvertibleUnits
    }
}
