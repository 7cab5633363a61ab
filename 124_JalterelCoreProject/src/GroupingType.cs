/*
 * Room and area types for groupings, numbered without gaps from Unknown at zero.
 */
namespace Jalterel.Core.Project
{
    public enum GroupingType
    {
        Unknown,
        Living,
        Bed,
        Kitchen,
        BathHalf,
        Bath3Q,
        BathFull,
        Bath_1_5,
        Util,
        Garage,
        AttachedStruct,
        NonRoom,
        UnfinishedRoom,
        Staircase,
        Roof,
        Deck,
        Porch,
        Hall,
        Dining,
        Entry,
        Laundry,
        Nook,
        WalkInCloset,
        Carport,
        Sunroom,
        Greenhouse,
        ScreenedLanai,
        SportCourt,
        Den,
        Library,
        Pantry,
        PoolSpa,
        OutdoorKitchen,
        /// <summary>
        /// Count is 33, the number of members above it, because values run from 0 without gaps.
        /// </summary>
        Count,
    }
}
