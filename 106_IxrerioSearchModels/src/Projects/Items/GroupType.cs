/*
 * Values for ProjectGroup.Type. Members are numbered from 0 in declaration order, so None is the
 * default, and inserting or reordering members shifts the numbers of every member after the
 * change.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public enum GroupType
    {
        None,
        Living,
        Bed,
        Kitchen,
        BathHalf,
        Bath3Q,
        BathFull,
        Bath15,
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
    }
}
