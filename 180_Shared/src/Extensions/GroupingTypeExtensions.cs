/*
 * Maps GroupingType values to display text. Each listed value returns its own RS string, and any
 * value without a case falls back to the enum's own text. This lets callers show a grouping as a
 * readable label instead of a raw enum name.
 */
using Shared.Res;
using Jalterel.Core.Project;

namespace Shared.Extensions
{
    public static class GroupingTypeExtensions
    {
        /// <summary>
        /// The RS entry for each case matches the member name with a GRP_UI_ prefix. For example,
        /// GroupingType.DECK yields RS.GRP_UI_DECK. Each case returns at once, so the order of the
        /// cases has no effect on the result.
        /// </summary>
        public static string DisplayString(this GroupingType type)
        {
            switch (type)
            {
                // UNKNOWN gets its own text like any other member rather than dropping through to
                // the ToString fallback.
                case GroupingType.UNKNOWN:          return RS.GRP_UI_UNKNOWN;
                case GroupingType.LIVING:           return RS.GRP_UI_LIVING;
                case GroupingType.BED:              return RS.GRP_UI_BED;
                case GroupingType.KITCHEN:          return RS.GRP_UI_KITCHEN;
                case GroupingType.BATH_HALF:        return RS.GRP_UI_BATH_HALF;
                case GroupingType.BATH_3Q:          return RS.GRP_UI_BATH_3Q;
                case GroupingType.BATH_FULL:        return RS.GRP_UI_BATH_FULL;
                // The member names are used exactly as they stand to pick the matching RS entry,
                // with no conversion between them.
                case GroupingType.BATH_1_5:         return RS.GRP_UI_BATH_1_5;
                case GroupingType.UTIL:             return RS.GRP_UI_UTIL;
                case GroupingType.GARAGE:           return RS.GRP_UI_GARAGE;
                case GroupingType.ATTACHED_STRUCT:  return RS.GRP_UI_ATTACHED_STRUCT;
                case GroupingType.NON_ROOM:         return RS.GRP_UI_NON_ROOM;
                case GroupingType.UNFINISHED_ROOM:  return RS.GRP_UI_UNFINISHED_ROOM;
                case GroupingType.STAIRCASE:        return RS.GRP_UI_STAIRCASE;
                case GroupingType.ROOF:             return RS.GRP_UI_ROOF;
                case GroupingType.DECK:             return RS.GRP_UI_DECK;
                case GroupingType.PORCH:            return RS.GRP_UI_PORCH;
                case GroupingType.HALL:             return RS.GRP_UI_HALL;
                case GroupingType.DINING:           return RS.GRP_UI_DINING;
                case GroupingType.ENTRY:            return RS.GRP_UI_ENTRY;
                case GroupingType.LAUNDRY:          return RS.GRP_UI_LAUNDRY;
                case GroupingType.NOOK:             return RS.GRP_UI_NOOK;
                case GroupingType.WALK_IN_CLOSET:   return RS.GRP_UI_WALK_IN_CLOSET;
                case GroupingType.CARPORT:          return RS.GRP_UI_CARPORT;
                case GroupingType.SUNROOM:          return RS.GRP_UI_SUNROOM;
                case GroupingType.GREENHOUSE:       return RS.GRP_UI_GREENHOUSE;
                case GroupingType.SCREENED_LANAI:   return RS.GRP_UI_SCREENED_LANAI;
                case GroupingType.SPORT_COURT:      return RS.GRP_UI_SPORT_COURT;
                case GroupingType.DEN:              return RS.GRP_UI_DEN;
                case GroupingType.LIBRARY:          return RS.GRP_UI_LIBRARY;
                case GroupingType.PANTRY:           return RS.GRP_UI_PANTRY;
                case GroupingType.POOL:             return RS.GRP_UI_POOL;
                case GroupingType.OUTDOOR_KITCHEN:  return RS.GRP_UI_OUTDOOR_KITCHEN;
            }

            // Reached for any value that has no case above, such as an integer cast to
            // GroupingType. ToString then gives the member name, or the bare number when no member
            // has that value. So an unmapped value shows its raw name or digits instead of
            // failing, which keeps the method from ever returning null on its own.
            return type.ToString();
        }
    }
}
