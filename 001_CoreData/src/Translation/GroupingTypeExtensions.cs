/*
 * Turns a GroupingType value into display text by mapping it to a resource key and reading the
 * localized string through RC.GetStr. Values without a key fall back to the enum's own name, so
 * every value gets some text.
 */
namespace Core.Data.Translation
{
    using Jalterel.Core.ResourceStrings;

    public static class GroupingTypeExtensions
    {
        /// <summary>
        /// For KITCHEN the key is "GRP_UI_KITCHEN" and the result is RC.GetStr of that key. For a
        /// value with no case, such as an undefined number cast to GroupingType, the key is null
        /// and the result is type.ToString(), which for an undefined value is its number.
        /// </summary>
        public static string GetDescription(this Jalterel.Core.Project.GroupingType type)
        {
            string key = GetTranslationKey(type);
            string str = type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                str = RC.GetStr(key);
            }

            return str;
        }

        /// <summary>
        /// Each key is "GRP_UI_" followed by the member's name, one case per member. A member added
        /// to GroupingType without a case here shows its raw enum name instead of translated text.
        /// </summary>
        private static string GetTranslationKey(Jalterel.Core.Project.GroupingType type)
        {
            switch (type)
            {
                // UNKNOWN has its own resource key, so it is translated like any other member
                // rather than falling through to the default.
                case Jalterel.Core.Project.GroupingType.UNKNOWN: return "GRP_UI_UNKNOWN";
                case Jalterel.Core.Project.GroupingType.LIVING: return "GRP_UI_LIVING";
                case Jalterel.Core.Project.GroupingType.BED: return "GRP_UI_BED";
                case Jalterel.Core.Project.GroupingType.KITCHEN: return "GRP_UI_KITCHEN";
                case Jalterel.Core.Project.GroupingType.BATH_HALF: return "GRP_UI_BATH_HALF";
                case Jalterel.Core.Project.GroupingType.BATH_3Q: return "GRP_UI_BATH_3Q";
                case Jalterel.Core.Project.GroupingType.BATH_FULL: return "GRP_UI_BATH_FULL";
                case Jalterel.Core.Project.GroupingType.BATH_1_5: return "GRP_UI_BATH_1_5";
                case Jalterel.Core.Project.GroupingType.UTIL: return "GRP_UI_UTIL";
                case Jalterel.Core.Project.GroupingType.GARAGE: return "GRP_UI_GARAGE";
                case Jalterel.Core.Project.GroupingType.ATTACHED_STRUCT: return "GRP_UI_ATTACHED_STRUCT";
                case Jalterel.Core.Project.GroupingType.NON_ROOM: return "GRP_UI_NON_ROOM";
                case Jalterel.Core.Project.GroupingType.UNFINISHED_ROOM: return "GRP_UI_UNFINISHED_ROOM";
                case Jalterel.Core.Project.GroupingType.STAIRCASE: return "GRP_UI_STAIRCASE";
                case Jalterel.Core.Project.GroupingType.ROOF: return "GRP_UI_ROOF";
                case Jalterel.Core.Project.GroupingType.DECK: return "GRP_UI_DECK";
                case Jalterel.Core.Project.GroupingType.PORCH: return "GRP_UI_PORCH";
                case Jalterel.Core.Project.GroupingType.HALL: return "GRP_UI_HALL";
                case Jalterel.Core.Project.GroupingType.DINING: return "GRP_UI_DINING";
                case Jalterel.Core.Project.GroupingType.ENTRY: return "GRP_UI_ENTRY";
                case Jalterel.Core.Project.GroupingType.LAUNDRY: return "GRP_UI_LAUNDRY";
                case Jalterel.Core.Project.GroupingType.NOOK: return "GRP_UI_NOOK";
                case Jalterel.Core.Project.GroupingType.WALK_IN_CLOSET: return "GRP_UI_WALK_IN_CLOSET";
                case Jalterel.Core.Project.GroupingType.CARPORT: return "GRP_UI_CARPORT";
                case Jalterel.Core.Project.GroupingType.SUNROOM: return "GRP_UI_SUNROOM";
                case Jalterel.Core.Project.GroupingType.GREENHOUSE: return "GRP_UI_GREENHOUSE";
                case Jalterel.Core.Project.GroupingType.SCREENED_LANAI: return "GRP_UI_SCREENED_LANAI";
                case Jalterel.Core.Project.GroupingType.SPORT_COURT: return "GRP_UI_SPORT_COURT";
                case Jalterel.Core.Project.GroupingType.DEN: return "GRP_UI_DEN";
                case Jalterel.Core.Project.GroupingType.LIBRARY: return "GRP_UI_LIBRARY";
                case Jalterel.Core.Project.GroupingType.PANTRY: return "GRP_UI_PANTRY";
                case Jalterel.Core.Project.GroupingType.POOL: return "GRP_UI_POOL";
                case Jalterel.Core.Project.GroupingType.OUTDOOR_KITCHEN: return "GRP_UI_OUTDOOR_KITCHEN";
                // Null means there is no translation key, which GetDescription checks with
                // IsNullOrEmpty before calling RC.GetStr.
                default: return null;
            }
        }
    }
}
