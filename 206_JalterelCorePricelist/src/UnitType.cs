/*
 * Eight unit categories, from TimeUnits at zero through NonConvertibleUnits at seven.
 */
namespace Jalterel.Core.Pricelist
{
    public enum UnitType
    {
        TimeUnits, AreaUnits, VolumeUnits, Volume1Units,
        WeightUnits, DistanceUnits, BoardUnits, NonConvertibleUnits
    }
}
