namespace Core.Data.Estimation
{
  using System;
  using Core.Sys;
  using RS = Core.Data.Res.RS;
  
  public class GroupingRoutines
  {
    public static bool IsBathType (GroupingType type)
    {
      return type == GroupingType.BathHalf || 
             type == GroupingType.Bath3Q || 
             type == GroupingType.BathFull ||
             type == GroupingType.Bath_1_5;
    }

    public static bool IsAttachedType (GroupingType type)
    {
      return type == GroupingType.AttachedStruct ||
             type == GroupingType.Garage ||
             type == GroupingType.Carport ||
             type == GroupingType.Deck ||
             type == GroupingType.Porch ||
             type == GroupingType.Sunroom ||
             type == GroupingType.Greenhouse ||
             type == GroupingType.ScreenedLanai ||
             type == GroupingType.PoolSpa ||
             type == GroupingType.OutdoorKitchen;
    }

    public static bool IsGarageType (GroupingType type)
    {
      return type == GroupingType.Garage ||
             type == GroupingType.Carport;
    }
    
    public EnumDbUIList<GroupingType> GroupingTypeList
    {
      get
      {
        if (_groupingTypeList == null)
        {
          _groupingTypeList = new EnumDbUIList<GroupingType> (GroupingType.Unknown, new EnumDbUI<GroupingType> []
          {
            new EnumDbUI<GroupingType> (GroupingType.Unknown, String.Empty, RS.GRP_UI_UNKNOWN),
            new EnumDbUI<GroupingType> (GroupingType.Living, "Living", RS.GRP_UI_LIVING),
            new EnumDbUI<GroupingType> (GroupingType.Bed, "Bedroom/Small Living", RS.GRP_UI_BED),
            new EnumDbUI<GroupingType> (GroupingType.Kitchen, "Kitchen", RS.GRP_UI_KITCHEN), 
            new EnumDbUI<GroupingType> (GroupingType.BathHalf, "1/2 Bath", RS.GRP_UI_BATH_HALF), 
            new EnumDbUI<GroupingType> (GroupingType.Bath3Q, "3/4 Bath", RS.GRP_UI_BATH_3Q), 
            new EnumDbUI<GroupingType> (GroupingType.BathFull, "Full Bath", RS.GRP_UI_BATH_FULL), 
            new EnumDbUI<GroupingType> (GroupingType.Bath_1_5, "1 1/2 Bath", RS.GRP_UI_BATH_1_5), 
            new EnumDbUI<GroupingType> (GroupingType.Util, "Utility", RS.GRP_UI_UTIL),
            new EnumDbUI<GroupingType> (GroupingType.Garage, "Garage", RS.GRP_UI_GARAGE),
            new EnumDbUI<GroupingType> (GroupingType.AttachedStruct, "Attached Structure", RS.GRP_UI_ATTACHED_STRUCT),
            new EnumDbUI<GroupingType> (GroupingType.NonRoom, "Non-Room", RS.GRP_UI_NON_ROOM),
            new EnumDbUI<GroupingType> (GroupingType.UnfinishedRoom, "Unfinished", RS.GRP_UI_UNFINISHED_ROOM),
            new EnumDbUI<GroupingType> (GroupingType.Staircase, "Staircase", RS.GRP_UI_STAIRCASE),
            new EnumDbUI<GroupingType> (GroupingType.Roof, "Roof", RS.GRP_UI_ROOF),
            new EnumDbUI<GroupingType> (GroupingType.Deck, "Deck", RS.GRP_UI_DECK),
            new EnumDbUI<GroupingType> (GroupingType.Porch, "Porch", RS.GRP_UI_PORCH),
            new EnumDbUI<GroupingType> (GroupingType.Hall, "Hall", RS.GRP_UI_HALL),
            new EnumDbUI<GroupingType> (GroupingType.Dining, "Dining", RS.GRP_UI_DINING),
            new EnumDbUI<GroupingType> (GroupingType.Entry, "Entry/Foyer", RS.GRP_UI_ENTRY),
            new EnumDbUI<GroupingType> (GroupingType.Laundry, "Laundry", RS.GRP_UI_LAUNDRY),
            new EnumDbUI<GroupingType> (GroupingType.Nook, "Nook", RS.GRP_UI_NOOK),
            new EnumDbUI<GroupingType> (GroupingType.WalkInCloset, "Walk-in Closet", RS.GRP_UI_WALK_IN_CLOSET),
            new EnumDbUI<GroupingType> (GroupingType.Carport, "Carport", RS.GRP_UI_CARPORT),
            new EnumDbUI<GroupingType> (GroupingType.Sunroom, "Sunroom", RS.GRP_UI_SUNROOM),
            new EnumDbUI<GroupingType> (GroupingType.Greenhouse, "Greenhouse", RS.GRP_UI_GREENHOUSE),
            new EnumDbUI<GroupingType> (GroupingType.ScreenedLanai, "Screened Lanai", RS.GRP_UI_SCREENED_LANAI), 
            new EnumDbUI<GroupingType> (GroupingType.SportCourt, "Sport Court", RS.GRP_UI_SPORT_COURT),
            new EnumDbUI<GroupingType> (GroupingType.Den, "Den", RS.GRP_UI_DEN),
            new EnumDbUI<GroupingType> (GroupingType.Library, "Library", RS.GRP_UI_LIBRARY),
            new EnumDbUI<GroupingType> (GroupingType.Pantry, "Pantry", RS.GRP_UI_PANTRY),
            new EnumDbUI<GroupingType> (GroupingType.PoolSpa, "Pool/Spa", RS.GRP_UI_POOL),
            new EnumDbUI<GroupingType> (GroupingType.OutdoorKitchen, "Outdoor Kitchen", RS.GRP_UI_OUTDOOR_KITCHEN)
          });
        }
      
        return _groupingTypeList;
      }
    }

    public string GetUIName (GroupingType type)
    {
      return GroupingTypeList.GetDisplayText (type);
    }

    public string GetDBName (GroupingType type)
    {
      return GroupingTypeList.GetDbValue (type);
    }

    public  EnumDbUIList<GroupingType> GroupingTypeListPlural
    {
      get
      {
        if (_groupingTypeListPlural == null)
        {
          _groupingTypeListPlural = new EnumDbUIList<GroupingType> (GroupingType.Unknown, new EnumDbUI<GroupingType> [] 
          {
            new EnumDbUI<GroupingType> (GroupingType.Unknown, String.Empty, RS.GRP_UI_P_UNKNOWN),
            new EnumDbUI<GroupingType> (GroupingType.Living, "Living Rooms", RS.GRP_UI_P_LIVING),
            new EnumDbUI<GroupingType> (GroupingType.Bed, "Bedroom/Small Living Areas", RS.GRP_UI_P_BED),
            new EnumDbUI<GroupingType> (GroupingType.Kitchen, "Kitchens", RS.GRP_UI_P_KITCHEN),
            new EnumDbUI<GroupingType> (GroupingType.BathHalf, "1/2 Baths", RS.GRP_UI_P_BATH_HALF),
            new EnumDbUI<GroupingType> (GroupingType.Bath3Q, "3/4 Baths", RS.GRP_UI_P_BATH_3Q),
            new EnumDbUI<GroupingType> (GroupingType.BathFull, "Full Baths", RS.GRP_UI_P_BATH_FULL),
            new EnumDbUI<GroupingType> (GroupingType.Bath_1_5, "1 1/2 Baths", RS.GRP_UI_P_BATH_1_5),
            new EnumDbUI<GroupingType> (GroupingType.Util, "Utility Rooms", RS.GRP_UI_P_UTIL),
            new EnumDbUI<GroupingType> (GroupingType.Garage, "Garages", RS.GRP_UI_P_GARAGE),
            new EnumDbUI<GroupingType> (GroupingType.AttachedStruct, "Attached Structures", RS.GRP_UI_P_ATTACHED_STRUCT),
            new EnumDbUI<GroupingType> (GroupingType.NonRoom, "Non-Rooms", RS.GRP_UI_P_NON_ROOM),
            new EnumDbUI<GroupingType> (GroupingType.UnfinishedRoom, "Unfinished Rooms", RS.GRP_UI_P_UNFINISHED_ROOM),
            new EnumDbUI<GroupingType> (GroupingType.Staircase, "Staircases", RS.GRP_UI_P_STAIRCASE),
            new EnumDbUI<GroupingType> (GroupingType.Roof, "Roofs", RS.GRP_UI_P_ROOF),
            new EnumDbUI<GroupingType> (GroupingType.Deck, "Decks", RS.GRP_UI_P_DECK),
            new EnumDbUI<GroupingType> (GroupingType.Porch, "Porches", RS.GRP_UI_P_PORCH),
            new EnumDbUI<GroupingType> (GroupingType.Hall, "Hallways", RS.GRP_UI_P_HALL),
            new EnumDbUI<GroupingType> (GroupingType.Dining, "Dining Rooms", RS.GRP_UI_P_DINING),
            new EnumDbUI<GroupingType> (GroupingType.Entry, "Entry/Foyers", RS.GRP_UI_P_ENTRY),
            new EnumDbUI<GroupingType> (GroupingType.Laundry, "Laundry Rooms", RS.GRP_UI_P_LAUNDRY),
            new EnumDbUI<GroupingType> (GroupingType.Nook, "Nooks", RS.GRP_UI_P_NOOK),
            new EnumDbUI<GroupingType> (GroupingType.WalkInCloset, "Walk-in Closets", RS.GRP_UI_P_WALK_IN_CLOSET),
            new EnumDbUI<GroupingType> (GroupingType.Carport, "Carports", RS.GRP_UI_P_CARPORT),
            new EnumDbUI<GroupingType> (GroupingType.Sunroom, "Sunrooms", RS.GRP_UI_P_SUNROOM),
            new EnumDbUI<GroupingType> (GroupingType.Greenhouse, "Greenhouses", RS.GRP_UI_P_GREENHOUSE),
            new EnumDbUI<GroupingType> (GroupingType.ScreenedLanai, "Screened Lanais", RS.GRP_UI_P_SCREENED_LANAI),
            new EnumDbUI<GroupingType> (GroupingType.SportCourt, "Sport Courts", RS.GRP_UI_P_SPORT_COURT),
            new EnumDbUI<GroupingType> (GroupingType.Den, "Dens/Offices", RS.GRP_UI_P_DEN),
            new EnumDbUI<GroupingType> (GroupingType.Library, "Libraries", RS.GRP_UI_P_LIBRARY),
            new EnumDbUI<GroupingType> (GroupingType.Pantry, "Pantries", RS.GRP_UI_P_PANTRY),
            new EnumDbUI<GroupingType> (GroupingType.PoolSpa, "Pools/Spas", RS.GRP_UI_P_POOL),
            new EnumDbUI<GroupingType> (GroupingType.OutdoorKitchen, "Outdoor Kitchens", RS.GRP_UP_P_OUTDOOR_KITCHENS)
          });
        }

        return _groupingTypeListPlural;
      }
    }
    
    public string GetUINamePlural (GroupingType type)
    {
      return GroupingTypeListPlural.GetDisplayText (type);
    }

    public string GetDBNamePlural (GroupingType type)
    {
      return GroupingTypeListPlural.GetDbValue (type);
    }
    
    public static int TypeToID (GroupingType type)
    {
      return (int)type;
    }

    public static GroupingType IDToType (int id)
    {
      if (id >= 0 && id < 33)
      {
        return (GroupingType) id;
      }
      else
        return GroupingType.Unknown;
    }

    public static bool IsKeyRoomType (GroupingType type)
    {
      return type == GroupingType.Kitchen || 
             IsBathType (type) ||
             type == GroupingType.Bed;
    }

    public static bool IsCondoGrpType(GroupingType type, bool includeGarages, bool includeDecks, bool includePorches, 
      bool includeGreenhousesSunrooms, bool includePoolsSpas, bool includeOutdoorKitchens)
    {
      // anything that's not attached defaults to be "included" in the group
      if (!IsAttachedType(type))
        return true;

      if (includeGarages && (type == GroupingType.Garage))
        return true;

      if (includeDecks && (type == GroupingType.Deck))
        return true;

      if (includePorches && (type == GroupingType.Porch))
        return true;

      if (includeGreenhousesSunrooms)
      {
        if (type == GroupingType.Sunroom || type == GroupingType.Greenhouse || 
            type == GroupingType.ScreenedLanai)
        {
          return true;
        }
      }

      if (includePoolsSpas && (type == GroupingType.PoolSpa))
        return true;

      if (includeOutdoorKitchens && (type == GroupingType.OutdoorKitchen))
        return true;

      // everything else (in the 'AttachedTypes' category) is not included
      return false;
    }
    
    public static bool IsManufacturedHomeSiteBuiltAdditionGrpType(GroupingType type)
    {
      // these are the only group types that count towards a manufactured home site built addition
      if (type == GroupingType.Living || type == GroupingType.Kitchen || type == GroupingType.BathFull)
        return true;
      else
        return false;
    }

    private EnumDbUIList<GroupingType> _groupingTypeList;
    private EnumDbUIList<GroupingType> _groupingTypeListPlural;
  }
}
