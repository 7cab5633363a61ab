/*
 * Turns a GroupingType value into display text. GetTranslationKey maps the value to a resource
 * key, and GetDescription looks that key up through RC.GetStr. Values with no mapping fall back to
 * the enum member's name from ToString, so unmapped members still show their name.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project;

namespace Core.Data.Translation
{
	public static class GroupingTypeExtensions
	{
		/// <summary>
		/// Example: Kitchen yields the resource text for GRP_UI_KITCHEN. A value outside the
		/// switch, such as a cast integer, yields its ToString text.
		/// </summary>
		public static string GetDescription(this GroupingType type)
		{
			var key = GetTranslationKey(type);
			var ret = type.ToString();
			// The null key returned for unmapped values skips the lookup. The empty check also
			// covers an empty key, although none of the mapped keys is empty.
			if (!string.IsNullOrEmpty(key))
			{
				ret = RC.GetStr(key);
			}

			return ret;
		}
	
		private static string GetTranslationKey(GroupingType type)
	    {
			// Keys are GRP_UI_ followed by the member name in upper snake case; for example,
			// Bath3Q gives GRP_UI_BATH_3Q and WalkInCloset gives GRP_UI_WALK_IN_CLOSET. The
			// exception is PoolSpa, which maps to GRP_UI_POOL. A new GroupingType member needs a
			// case here and a matching resource string, otherwise GetDescription shows the raw
			// name.
			switch (type)
			{
                case GroupingType.Unknown:
                    return "GRP_UI_UNKNOWN";
                case GroupingType.Living:
                    return "GRP_UI_LIVING";
                case GroupingType.Bed:
                    return "GRP_UI_BED";
                case GroupingType.Kitchen:
                    return "GRP_UI_KITCHEN";
                case GroupingType.BathHalf:
                    return "GRP_UI_BATH_HALF";
                case GroupingType.Bath3Q:
                    return "GRP_UI_BATH_3Q";
                case GroupingType.BathFull:
                    return "GRP_UI_BATH_FULL";
                case GroupingType.Bath_1_5:
                    return "GRP_UI_BATH_1_5";
                case GroupingType.Util:
                    return "GRP_UI_UTIL";
                case GroupingType.Garage:
                    return "GRP_UI_GARAGE";
                case GroupingType.AttachedStruct:
                    return "GRP_UI_ATTACHED_STRUCT";
                case GroupingType.NonRoom:
                    return "GRP_UI_NON_ROOM";
                case GroupingType.UnfinishedRoom:
                    return "GRP_UI_UNFINISHED_ROOM";
                case GroupingType.Staircase:
                    return "GRP_UI_STAIRCASE";
                case GroupingType.Roof:
                    return "GRP_UI_ROOF";
                case GroupingType.Deck:
                    return "GRP_UI_DECK";
                case GroupingType.Porch:
                    return "GRP_UI_PORCH";
                case GroupingType.Hall:
                    return "GRP_UI_HALL";
                case GroupingType.Dining:
                    return "GRP_UI_DINING";
                case GroupingType.Entry:
                    return "GRP_UI_ENTRY";
                case GroupingType.Laundry:
                    return "GRP_UI_LAUNDRY";
                case GroupingType.Nook:
                    return "GRP_UI_NOOK";
                case GroupingType.WalkInCloset:
                    return "GRP_UI_WALK_IN_CLOSET";
                case GroupingType.Carport:
                    return "GRP_UI_CARPORT";
                case GroupingType.Sunroom:
                    return "GRP_UI_SUNROOM";
                case GroupingType.Greenhouse:
                    return "GRP_UI_GREENHOUSE";
                case GroupingType.ScreenedLanai:
                    return "GRP_UI_SCREENED_LANAI";
                case GroupingType.SportCourt:
                    return "GRP_UI_SPORT_COURT";
                case GroupingType.Den:
                    return "GRP_UI_DEN";
                case GroupingType.Library:
                    return "GRP_UI_LIBRARY";
                case GroupingType.Pantry:
                    return "GRP_UI_PANTRY";
                case GroupingType.PoolSpa:
                    return "GRP_UI_POOL";
                case GroupingType.OutdoorKitchen:
                    return "GRP_UI_OUTDOOR_KITCHEN";
				default:
					// Null here tells GetDescription to use ToString instead of a resource lookup.
					return null;
			}
		}
	}
}
