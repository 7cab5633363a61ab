/*
 * Supplies the localized room or area label for each grouping type.
 * PropertyExtensions.SetDefaultGroupingTypeOptions calls it directly for every option it adds.
 * GetLocalizedOptions also asks for a DisplayString extension on each option's type, so editing a
 * label here can change both lists.
 */
using Jalterel.Core.Project;
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class GroupingTypeExtensions
    {
        /// <summary>
        /// Each of the 30 values that SetDefaultGroupingTypeOptions adds has a case here. NonRoom,
        /// Staircase and Roof also have labels but are left out of that default list.
        /// </summary>
        public static string DisplayString(this GroupingType type)
        {
            switch (type)
            {
                case GroupingType.Unknown:    return RS.GRP_UI_UNKNOWN;
                case GroupingType.Living:      return RS.GRP_UI_LIVING;
                case GroupingType.Bed:      return RS.GRP_UI_BED;
                case GroupingType.Kitchen:      return RS.GRP_UI_KITCHEN;
                case GroupingType.BathHalf:    return RS.GRP_UI_BATH_HALF;
                case GroupingType.Bath3Q:      return RS.GRP_UI_BATH_3Q;
                case GroupingType.BathFull:    return RS.GRP_UI_BATH_FULL;
                case GroupingType.Bath_1_5: return RS.GRP_UI_BATH_1_5;
                case GroupingType.Util:      return RS.GRP_UI_UTIL;
                case GroupingType.Garage:       return RS.GRP_UI_GARAGE;
                case GroupingType.AttachedStruct:    return RS.GRP_UI_ATTACHED_STRUCT;
                case GroupingType.NonRoom:      return RS.GRP_UI_NON_ROOM;
                case GroupingType.UnfinishedRoom:   return RS.GRP_UI_UNFINISHED_ROOM;
                case GroupingType.Staircase:    return RS.GRP_UI_STAIRCASE;
                case GroupingType.Roof:         return RS.GRP_UI_ROOF;
                case GroupingType.Deck:         return RS.GRP_UI_DECK;
                case GroupingType.Porch:        return RS.GRP_UI_PORCH;
                case GroupingType.Hall:         return RS.GRP_UI_HALL;
                case GroupingType.Dining:       return RS.GRP_UI_DINING;
                case GroupingType.Entry:        return RS.GRP_UI_ENTRY;
                case GroupingType.Laundry:      return RS.GRP_UI_LAUNDRY;
                case GroupingType.Nook:         return RS.GRP_UI_NOOK;
                case GroupingType.WalkInCloset:  return RS.GRP_UI_WALK_IN_CLOSET;
                case GroupingType.Carport:      return RS.GRP_UI_CARPORT;
                case GroupingType.Sunroom:      return RS.GRP_UI_SUNROOM;
                case GroupingType.Greenhouse:   return RS.GRP_UI_GREENHOUSE;
                case GroupingType.ScreenedLanai:return RS.GRP_UI_SCREENED_LANAI;
                case GroupingType.SportCourt:      return RS.GRP_UI_SPORT_COURT;
                case GroupingType.Den:          return RS.GRP_UI_DEN;
                case GroupingType.Library:      return RS.GRP_UI_LIBRARY;
                case GroupingType.Pantry:       return RS.GRP_UI_PANTRY;
                // PoolSpa maps to the GRP_UI_POOL key. The resource name does not follow the enum
                // name here, so search by key when changing it.
                case GroupingType.PoolSpa:         return RS.GRP_UI_POOL;
                case GroupingType.OutdoorKitchen: return RS.GRP_UI_OUTDOOR_KITCHEN;
                // A value with no case, such as an integer cast that matches no member, shows its
                // raw enum text instead of a localized label.
                default: return type.ToString();
            }
        }

    }
}
