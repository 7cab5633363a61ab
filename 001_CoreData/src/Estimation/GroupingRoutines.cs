/*
 * Maps room grouping types to display text and to integer ids. The GroupingTypeList property
 * builds, once per instance, an EnumDbUIList that pairs each GroupingType with a fixed English
 * name and a localized RS resource, and GetUIName looks a type's text up in that list. The static
 * helpers need no list: TypeToID and IDToType convert between the enum and its integer value, and
 * IsBathType singles out the bath kinds.
 */
using Jalterel.Core.Project;
using Core.Data.Res;
using Jalterel.Core.Collections;


namespace Core.Data.Estimation
{
	public class GroupingRoutines
	{
		#region Private Members

		/// <summary>
		/// Null until GroupingTypeList is first read; because it is an instance field, every
		/// GroupingRoutines object builds and keeps its own list.
		/// </summary>
		private EnumDbUIList<GroupingType> _groupingTypeList;

		#endregion

        /// <summary>
        /// True only for the four bath kinds: half, three-quarter, full and one-and-a-half.
        /// BathBed, shown as Bedroom/Small Living, returns false despite its name.
        /// </summary>
        public static bool IsBathType(GroupingType type)
        {
            return type == GroupingType.BathHalf || type == GroupingType.Bath3qtr || type == GroupingType.Bath || type == GroupingType.BathBed1and1h;
        }

        public EnumDbUIList<GroupingType> GroupingTypeList
        {
            get
            {
                if (_groupingTypeList == null)
                {
                    // NA is both the list's first argument and its first entry, which pairs it
                    // with an empty name and the unknown resource. Each later entry gives the
                    // fixed text and the RS resource for one type.
                    _groupingTypeList = new EnumDbUIList<GroupingType>(GroupingType.NA, new EnumDbUI<GroupingType>[]
                    {
                        new EnumDbUI<GroupingType>(GroupingType.NA, string.Empty, RS.GRP_UI_UNKNOWN),
                        new EnumDbUI<GroupingType>(GroupingType.Living, "Living", RS.GRP_UI_LIVING),
                        new EnumDbUI<GroupingType>(GroupingType.BathBed, "Bedroom/Small Living", RS.GRP_UI_BED),
                        new EnumDbUI<GroupingType>(GroupingType.Kitchen, "Kitchen", RS.GRP_UI_KITCHEN),
                        new EnumDbUI<GroupingType>(GroupingType.BathHalf, "1/2 Bath", RS.GRP_UI_BATH_HALF),
                        new EnumDbUI<GroupingType>(GroupingType.Bath3qtr, "3/4 Bath", RS.GRP_UI_BATH_3Q),
                        new EnumDbUI<GroupingType>(GroupingType.Bath, "Full Bath", RS.GRP_UI_BATH_FULL),
                        new EnumDbUI<GroupingType>(GroupingType.BathBed1and1h, "1 1/2 Bath", RS.GRP_UI_BATH_1_5),
                        new EnumDbUI<GroupingType>(GroupingType.Utility, "Utility", RS.GRP_UI_UTIL),
                        new EnumDbUI<GroupingType>(GroupingType.Garage, "Garage", RS.GRP_UI_GARAGE),
                        new EnumDbUI<GroupingType>(GroupingType.AttachedStructure, "Attached Structure", RS.GRP_UI_ATTACHED_STRUCT),
                        new EnumDbUI<GroupingType>(GroupingType.NonRoom, "Non-Room", RS.GRP_UI_NON_ROOM),
                        new EnumDbUI<GroupingType>(GroupingType.UnfinishedRoom, "Unfinished", RS.GRP_UI_UNFINISHED_ROOM),
                        new EnumDbUI<GroupingType>(GroupingType.Staircase, "Staircase", RS.GRP_UI_STAIRCASE),
                        new EnumDbUI<GroupingType>(GroupingType.Roof, "Roof", RS.GRP_UI_ROOF),
                        new EnumDbUI<GroupingType>(GroupingType.Deck, "Deck", RS.GRP_UI_DECK),
                        new EnumDbUI<GroupingType>(GroupingType.Porch, "Porch", RS.GRP_UI_PORCH),
                        new EnumDbUI<GroupingType>(GroupingType.Hall, "Hall", RS.GRP_UI_HALL),
                        new EnumDbUI<GroupingType>(GroupingType.Dining, "Dining", RS.GRP_UI_DINING),
                        new EnumDbUI<GroupingType>(GroupingType.Foyer, "Entry/Foyer", RS.GRP_UI_ENTRY),
                        new EnumDbUI<GroupingType>(GroupingType.Laundry, "Laundry", RS.GRP_UI_LAUNDRY),
                        new EnumDbUI<GroupingType>(GroupingType.ExtraRoom1, "Nook", RS.GRP_UI_NOOK),
                        new EnumDbUI<GroupingType>(GroupingType.ExtraRoom2, "Walk-in Closet", RS.GRP_UI_WALK_IN_CLOSET),
                        new EnumDbUI<GroupingType>(GroupingType.Carport, "Carport", RS.GRP_UI_CARPORT),
                        new EnumDbUI<GroupingType>(GroupingType.Sunroom, "Sunroom", RS.GRP_UI_SUNROOM),
                        new EnumDbUI<GroupingType>(GroupingType.Greenhouse, "Greenhouse", RS.GRP_UI_GREENHOUSE),
                        new EnumDbUI<GroupingType>(GroupingType.ScreenedLanai, "Screened Lanai", RS.GRP_UI_SCREENED_LANAI),
                        new EnumDbUI<GroupingType>(GroupingType.SportCourt, "Sport Court", RS.GRP_UI_SPORT_COURT),
                        new EnumDbUI<GroupingType>(GroupingType.Den, "Den", RS.GRP_UI_DEN),
                        new EnumDbUI<GroupingType>(GroupingType.Library, "Library", RS.GRP_UI_LIBRARY),
                        new EnumDbUI<GroupingType>(GroupingType.Pantry, "Pantry", RS.GRP_UI_PANTRY),
                        new EnumDbUI<GroupingType>(GroupingType.PoolSpa, "Pool/Spa", RS.GRP_UI_POOL),
                        new EnumDbUI<GroupingType>(GroupingType.OutdoorKitchen, "Outdoor Kitchen", RS.GRP_UI_OUTDOOR_KITCHEN)
                    });
                }
                return _groupingTypeList;
            }
        }

		public string GetUIName(GroupingType type)
		{
			// Reads the property, so the first call on an instance builds the whole list before
			// the lookup.
			return GroupingTypeList.GetDisplayText(type);
		}

		public static int TypeToID(GroupingType type)
		{
			// Returns the enum's underlying integer. IDToType reverses this only for types whose
			// value lies between 0 and 32.
			return (int)type;
		}

		public static GroupingType IDToType(int id)
		{
            // Ids 0 through 32 are cast straight to the enum, and anything else, such as -1 or 33,
            // falls back to NA. A type added with value 33 or more would therefore come back as NA
            // after TypeToID then IDToType.
            if (id >= 0 && id < 33)
				return (GroupingType)id;
			else
				return GroupingType.NA;
		}
	}
}
