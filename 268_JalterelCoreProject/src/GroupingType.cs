/*
 * Room and area kinds for groupings, marked XamlGenerateEnum, with Unknown at zero.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum GroupingType {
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
        /// Must stay last: its value, 33, counts the members before it, and a member added after it
        /// breaks that.
        /// </summary>
        Count,
    }
}
