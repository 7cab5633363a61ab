namespace Ixrerio.Data.InspRes {
/// <summary>
/// Resource String Collection
/// </summary>
public static class RS {
[Core.Sys.NotNull]
public static string CONTENTS_LARGE_QUANTITY_DESC {
get {return RC.GetStr("CONTENTS_LARGE_QUANTITY_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_LARGE_QUANTITY_HELP {
get {return RC.GetStr("CONTENTS_LARGE_QUANTITY_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_LARGE_QUANTITY_OVERVIEW {
get {return RC.GetStr("CONTENTS_LARGE_QUANTITY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_LARGE_QUANTITY_RULE_GROUP {
get {return RC.GetStr("CONTENTS_LARGE_QUANTITY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_DESC {
get {return RC.GetStr("CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_OVERVIEW {
get {return RC.GetStr("CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_RULE_GROUP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_DOCUMENTS_DESC {
get {return RC.GetStr("CONTENTS_SUBLIMITS_DOCUMENTS_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_DOCUMENTS_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_DOCUMENTS_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_DOCUMENTS_OVERVIEW {
get {return RC.GetStr("CONTENTS_SUBLIMITS_DOCUMENTS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_DOCUMENTS_RULE_GROUP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_DOCUMENTS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_FIREARMS_DESC {
get {return RC.GetStr("CONTENTS_SUBLIMITS_FIREARMS_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_FIREARMS_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_FIREARMS_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_FIREARMS_OVERVIEW {
get {return RC.GetStr("CONTENTS_SUBLIMITS_FIREARMS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_FIREARMS_RULE_GROUP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_FIREARMS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_JEWELRY_DESC {
get {return RC.GetStr("CONTENTS_SUBLIMITS_JEWELRY_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_JEWELRY_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_JEWELRY_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_JEWELRY_OVERVIEW {
get {return RC.GetStr("CONTENTS_SUBLIMITS_JEWELRY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_JEWELRY_RULE_GROUP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_JEWELRY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_MONEY_DESC {
get {return RC.GetStr("CONTENTS_SUBLIMITS_MONEY_DESC");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_MONEY_HELP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_MONEY_HELP");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_MONEY_OVERVIEW {
get {return RC.GetStr("CONTENTS_SUBLIMITS_MONEY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string CONTENTS_SUBLIMITS_MONEY_RULE_GROUP {
get {return RC.GetStr("CONTENTS_SUBLIMITS_MONEY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSP_ESTIMATE_WIDE {
get {return RC.GetStr("INSP_ESTIMATE_WIDE");}
}
[Core.Sys.NotNull]
public static string INSP_SKETCH_FLOORING_PREFIX {
get {return RC.GetStr("INSP_SKETCH_FLOORING_PREFIX");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASEBOARD_DESC {
get {return RC.GetStr("INSPECT_BASEBOARD_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASEBOARD_HELP {
get {return RC.GetStr("INSPECT_BASEBOARD_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASEBOARD_OVERVIEW {
get {return RC.GetStr("INSPECT_BASEBOARD_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASEBOARD_RULE_GROUP {
get {return RC.GetStr("INSPECT_BASEBOARD_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASETRIM_DESC {
get {return RC.GetStr("INSPECT_BASETRIM_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASETRIM_HELP {
get {return RC.GetStr("INSPECT_BASETRIM_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASETRIM_OVERVIEW {
get {return RC.GetStr("INSPECT_BASETRIM_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BASETRIM_RULE_GROUP {
get {return RC.GetStr("INSPECT_BASETRIM_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_3_DESC {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_3_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_3_HELP {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_3_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_3_MAX_LABEL {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_3_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_3_OVERVIEW {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_3_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_3_RULE_GROUP {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_3_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_4_DESC {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_4_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_4_HELP {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_4_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_4_MAX_LABEL {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_4_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_4_OVERVIEW {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_4_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BEST_PRACTICES_4_RULE_GROUP {
get {return RC.GetStr("INSPECT_BEST_PRACTICES_4_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BIFOLD_DOORS_DESC {
get {return RC.GetStr("INSPECT_BIFOLD_DOORS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BIFOLD_DOORS_HELP {
get {return RC.GetStr("INSPECT_BIFOLD_DOORS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BIFOLD_DOORS_OVERVIEW {
get {return RC.GetStr("INSPECT_BIFOLD_DOORS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BIFOLD_DOORS_RULE_GROUP {
get {return RC.GetStr("INSPECT_BIFOLD_DOORS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BSC_PAGE_VISITED_DESC {
get {return RC.GetStr("INSPECT_BSC_PAGE_VISITED_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_BSC_PAGE_VISITED_HELP {
get {return RC.GetStr("INSPECT_BSC_PAGE_VISITED_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_BSC_PAGE_VISITED_OVERVIEW {
get {return RC.GetStr("INSPECT_BSC_PAGE_VISITED_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_BSC_PAGE_VISITED_RESOLUTION {
get {return RC.GetStr("INSPECT_BSC_PAGE_VISITED_RESOLUTION");}
}
[Core.Sys.NotNull]
public static string INSPECT_BSC_PAGE_VISITED_RULE_GROUP {
get {return RC.GetStr("INSPECT_BSC_PAGE_VISITED_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CABINETRY_DESC {
get {return RC.GetStr("INSPECT_CABINETRY_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CABINETRY_HELP {
get {return RC.GetStr("INSPECT_CABINETRY_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CABINETRY_OVERVIEW {
get {return RC.GetStr("INSPECT_CABINETRY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CABINETRY_RULE_GROUP {
get {return RC.GetStr("INSPECT_CABINETRY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CEILING_TILE_DESC {
get {return RC.GetStr("INSPECT_CEILING_TILE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CEILING_TILE_HELP {
get {return RC.GetStr("INSPECT_CEILING_TILE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CEILING_TILE_OVERVIEW {
get {return RC.GetStr("INSPECT_CEILING_TILE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CEILING_TILE_RULE_GROUP {
get {return RC.GetStr("INSPECT_CEILING_TILE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHAIR_RAIL_DESC {
get {return RC.GetStr("INSPECT_CHAIR_RAIL_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHAIR_RAIL_HELP {
get {return RC.GetStr("INSPECT_CHAIR_RAIL_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHAIR_RAIL_OVERVIEW {
get {return RC.GetStr("INSPECT_CHAIR_RAIL_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHAIR_RAIL_RULE_GROUP {
get {return RC.GetStr("INSPECT_CHAIR_RAIL_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHECK_DEDUCTIBLES_DESC {
get {return RC.GetStr("INSPECT_CHECK_DEDUCTIBLES_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHECK_DEDUCTIBLES_HELP([Core.Sys.NotNull] object arg0) {
var str = "INSPECT_CHECK_DEDUCTIBLES_HELP";
var args = new object[] { arg0 };
return RC.GetStr(str, args);
}
[Core.Sys.NotNull]
public static string INSPECT_CHECK_DEDUCTIBLES_OVERVIEW {
get {return RC.GetStr("INSPECT_CHECK_DEDUCTIBLES_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CHECK_DEDUCTIBLES_RULE_GROUP {
get {return RC.GetStr("INSPECT_CHECK_DEDUCTIBLES_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CONTENTS_DESC {
get {return RC.GetStr("INSPECT_CONTENTS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CONTENTS_HELP {
get {return RC.GetStr("INSPECT_CONTENTS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CONTENTS_OVERVIEW {
get {return RC.GetStr("INSPECT_CONTENTS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CONTENTS_RULE_GROUP {
get {return RC.GetStr("INSPECT_CONTENTS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_LIMIT_OVERAGE_DESC {
get {return RC.GetStr("INSPECT_COVERAGE_LIMIT_OVERAGE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_LIMIT_OVERAGE_HELP {
get {return RC.GetStr("INSPECT_COVERAGE_LIMIT_OVERAGE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_LIMIT_OVERAGE_OVERVIEW {
get {return RC.GetStr("INSPECT_COVERAGE_LIMIT_OVERAGE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_LIMIT_OVERAGE_RULE_GROUP {
get {return RC.GetStr("INSPECT_COVERAGE_LIMIT_OVERAGE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_LIMIT_OVERAGE_SHORT_HELP {
get {return RC.GetStr("INSPECT_COVERAGE_LIMIT_OVERAGE_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_NAME_DESC {
get {return RC.GetStr("INSPECT_COVERAGE_NAME_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_NAME_HELP {
get {return RC.GetStr("INSPECT_COVERAGE_NAME_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_NAME_OVERVIEW {
get {return RC.GetStr("INSPECT_COVERAGE_NAME_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_NAME_RULE_GROUP {
get {return RC.GetStr("INSPECT_COVERAGE_NAME_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_SUBLIMIT_VALUE_DESC {
get {return RC.GetStr("INSPECT_COVERAGE_SUBLIMIT_VALUE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_SUBLIMIT_VALUE_HELP {
get {return RC.GetStr("INSPECT_COVERAGE_SUBLIMIT_VALUE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_SUBLIMIT_VALUE_OVERVIEW {
get {return RC.GetStr("INSPECT_COVERAGE_SUBLIMIT_VALUE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_COVERAGE_SUBLIMIT_VALUE_RULE_GROUP {
get {return RC.GetStr("INSPECT_COVERAGE_SUBLIMIT_VALUE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CROWN_MOLDING_DESC {
get {return RC.GetStr("INSPECT_CROWN_MOLDING_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_CROWN_MOLDING_HELP {
get {return RC.GetStr("INSPECT_CROWN_MOLDING_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_CROWN_MOLDING_OVERVIEW {
get {return RC.GetStr("INSPECT_CROWN_MOLDING_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_CROWN_MOLDING_RULE_GROUP {
get {return RC.GetStr("INSPECT_CROWN_MOLDING_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_DESC {
get {return RC.GetStr("INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_HELP {
get {return RC.GetStr("INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_OVERVIEW {
get {return RC.GetStr("INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_RULE_GROUP {
get {return RC.GetStr("INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_SHORT_HELP {
get {return RC.GetStr("INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_HINGES_DESC {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_HINGES_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_HINGES_HELP {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_HINGES_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_HINGES_OVERVIEW {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_HINGES_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_HINGES_RULE_GROUP {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_HINGES_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_REMOVAL_DESC {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_REMOVAL_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_REMOVAL_HELP {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_REMOVAL_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_REMOVAL_OVERVIEW {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_REMOVAL_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DOOR_HARDWARE_REMOVAL_RULE_GROUP {
get {return RC.GetStr("INSPECT_DOOR_HARDWARE_REMOVAL_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER_DESC {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER_HELP {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER_OVERVIEW {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER_RULE_GROUP {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER1_DESC {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER1_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER1_HELP {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER1_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER1_OVERVIEW {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER1_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_PLASTER1_RULE_GROUP {
get {return RC.GetStr("INSPECT_DRYWALL_PLASTER1_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_WALLPAPER_DESC {
get {return RC.GetStr("INSPECT_DRYWALL_WALLPAPER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_WALLPAPER_HELP {
get {return RC.GetStr("INSPECT_DRYWALL_WALLPAPER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_WALLPAPER_OVERVIEW {
get {return RC.GetStr("INSPECT_DRYWALL_WALLPAPER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DRYWALL_WALLPAPER_RULE_GROUP {
get {return RC.GetStr("INSPECT_DRYWALL_WALLPAPER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DUPLICATE_MINIMUMS_DESC {
get {return RC.GetStr("INSPECT_DUPLICATE_MINIMUMS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_DUPLICATE_MINIMUMS_HELP {
get {return RC.GetStr("INSPECT_DUPLICATE_MINIMUMS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_DUPLICATE_MINIMUMS_OVERVIEW {
get {return RC.GetStr("INSPECT_DUPLICATE_MINIMUMS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_DUPLICATE_MINIMUMS_RULE_GROUP {
get {return RC.GetStr("INSPECT_DUPLICATE_MINIMUMS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ECS_DOWNLOAD_DESC {
get {return RC.GetStr("INSPECT_ECS_DOWNLOAD_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ECS_DOWNLOAD_HELP {
get {return RC.GetStr("INSPECT_ECS_DOWNLOAD_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ECS_DOWNLOAD_OVERVIEW {
get {return RC.GetStr("INSPECT_ECS_DOWNLOAD_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ECS_DOWNLOAD_RULE_GROUP {
get {return RC.GetStr("INSPECT_ECS_DOWNLOAD_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ESTIMATE_WIDE {
get {return RC.GetStr("INSPECT_ESTIMATE_WIDE");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXCESS_MIN_CHARGES_DESC {
get {return RC.GetStr("INSPECT_EXCESS_MIN_CHARGES_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXCESS_MIN_CHARGES_HELP {
get {return RC.GetStr("INSPECT_EXCESS_MIN_CHARGES_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXCESS_MIN_CHARGES_MAX_LABEL {
get {return RC.GetStr("INSPECT_EXCESS_MIN_CHARGES_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXCESS_MIN_CHARGES_OVERVIEW {
get {return RC.GetStr("INSPECT_EXCESS_MIN_CHARGES_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXCESS_MIN_CHARGES_RULE_GROUP {
get {return RC.GetStr("INSPECT_EXCESS_MIN_CHARGES_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_DOOR_AND_LOCKSET_DESC {
get {return RC.GetStr("INSPECT_EXT_DOOR_AND_LOCKSET_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_DOOR_AND_LOCKSET_HELP {
get {return RC.GetStr("INSPECT_EXT_DOOR_AND_LOCKSET_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_DOOR_AND_LOCKSET_OVERVIEW {
get {return RC.GetStr("INSPECT_EXT_DOOR_AND_LOCKSET_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_DOOR_AND_LOCKSET_RULE_GROUP {
get {return RC.GetStr("INSPECT_EXT_DOOR_AND_LOCKSET_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_LOCKSET_AND_DB_DESC {
get {return RC.GetStr("INSPECT_EXT_LOCKSET_AND_DB_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_LOCKSET_AND_DB_HELP {
get {return RC.GetStr("INSPECT_EXT_LOCKSET_AND_DB_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_LOCKSET_AND_DB_OVERVIEW {
get {return RC.GetStr("INSPECT_EXT_LOCKSET_AND_DB_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_EXT_LOCKSET_AND_DB_RULE_GROUP {
get {return RC.GetStr("INSPECT_EXT_LOCKSET_AND_DB_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FACTOR_AND_TYPE_OF_LOSS_DESC {
get {return RC.GetStr("INSPECT_FACTOR_AND_TYPE_OF_LOSS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FACTOR_AND_TYPE_OF_LOSS_HELP {
get {return RC.GetStr("INSPECT_FACTOR_AND_TYPE_OF_LOSS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FACTOR_AND_TYPE_OF_LOSS_OVERVIEW {
get {return RC.GetStr("INSPECT_FACTOR_AND_TYPE_OF_LOSS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FACTOR_AND_TYPE_OF_LOSS_RESOLUTION {
get {return RC.GetStr("INSPECT_FACTOR_AND_TYPE_OF_LOSS_RESOLUTION");}
}
[Core.Sys.NotNull]
public static string INSPECT_FACTOR_AND_TYPE_OF_LOSS_RULE_GROUP {
get {return RC.GetStr("INSPECT_FACTOR_AND_TYPE_OF_LOSS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_REMOVAL_DESC {
get {return RC.GetStr("INSPECT_FLOOR_REMOVAL_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_REMOVAL_HELP {
get {return RC.GetStr("INSPECT_FLOOR_REMOVAL_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_REMOVAL_OVERVIEW {
get {return RC.GetStr("INSPECT_FLOOR_REMOVAL_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_REMOVAL_RULE_GROUP {
get {return RC.GetStr("INSPECT_FLOOR_REMOVAL_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_UNDERLAYMENT_DESC {
get {return RC.GetStr("INSPECT_FLOOR_UNDERLAYMENT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_UNDERLAYMENT_HELP {
get {return RC.GetStr("INSPECT_FLOOR_UNDERLAYMENT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_UNDERLAYMENT_OVERVIEW {
get {return RC.GetStr("INSPECT_FLOOR_UNDERLAYMENT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOOR_UNDERLAYMENT_RULE_GROUP {
get {return RC.GetStr("INSPECT_FLOOR_UNDERLAYMENT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOORING_DESC {
get {return RC.GetStr("INSPECT_FLOORING_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOORING_HELP {
get {return RC.GetStr("INSPECT_FLOORING_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOORING_OVERVIEW {
get {return RC.GetStr("INSPECT_FLOORING_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FLOORING_RULE_GROUP {
get {return RC.GetStr("INSPECT_FLOORING_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_GENERAL_CONTRACTOR_OP_DESC {
get {return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_OP_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_GENERAL_CONTRACTOR_OP_HELP {
get {return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_OP_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_GENERAL_CONTRACTOR_OP_OVERVIEW {
get {return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_OP_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_GENERAL_CONTRACTOR_OP_RULE_GROUP {
get {return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_OP_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_INT_DOOR_AND_LOCKSET_DESC {
get {return RC.GetStr("INSPECT_INT_DOOR_AND_LOCKSET_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_INT_DOOR_AND_LOCKSET_HELP {
get {return RC.GetStr("INSPECT_INT_DOOR_AND_LOCKSET_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_INT_DOOR_AND_LOCKSET_OVERVIEW {
get {return RC.GetStr("INSPECT_INT_DOOR_AND_LOCKSET_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_INT_DOOR_AND_LOCKSET_RULE_GROUP {
get {return RC.GetStr("INSPECT_INT_DOOR_AND_LOCKSET_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_INVOICE_SUPPLEMENTS_DESC {
get {return RC.GetStr("INSPECT_INVOICE_SUPPLEMENTS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_INVOICE_SUPPLEMENTS_HELP {
get {return RC.GetStr("INSPECT_INVOICE_SUPPLEMENTS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_INVOICE_SUPPLEMENTS_OVERVIEW {
get {return RC.GetStr("INSPECT_INVOICE_SUPPLEMENTS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_INVOICE_SUPPLEMENTS_RULE_GROUP {
get {return RC.GetStr("INSPECT_INVOICE_SUPPLEMENTS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_LUMP_SUM_DESC {
get {return RC.GetStr("INSPECT_LUMP_SUM_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_LUMP_SUM_HELP([Core.Sys.NotNull] object arg0) {
var str = "INSPECT_LUMP_SUM_HELP";
var args = new object[] { arg0 };
return RC.GetStr(str, args);
}
[Core.Sys.NotNull]
public static string INSPECT_LUMP_SUM_MAX_LABEL {
get {return RC.GetStr("INSPECT_LUMP_SUM_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_LUMP_SUM_OVERVIEW {
get {return RC.GetStr("INSPECT_LUMP_SUM_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_LUMP_SUM_RULE_GROUP {
get {return RC.GetStr("INSPECT_LUMP_SUM_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_MASTER_WASTE_DESC {
get {return RC.GetStr("INSPECT_MASTER_WASTE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_MASTER_WASTE_HELP {
get {return RC.GetStr("INSPECT_MASTER_WASTE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_MASTER_WASTE_MAX_LABEL {
get {return RC.GetStr("INSPECT_MASTER_WASTE_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_MASTER_WASTE_OVERVIEW {
get {return RC.GetStr("INSPECT_MASTER_WASTE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_MASTER_WASTE_RULE_GROUP {
get {return RC.GetStr("INSPECT_MASTER_WASTE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_MIN_CHARGE_CAT_CODE_DESC {
get {return RC.GetStr("INSPECT_MIN_CHARGE_CAT_CODE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_MIN_CHARGE_CAT_CODE_HELP {
get {return RC.GetStr("INSPECT_MIN_CHARGE_CAT_CODE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_MIN_CHARGE_CAT_CODE_OVERVIEW {
get {return RC.GetStr("INSPECT_MIN_CHARGE_CAT_CODE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_MIN_CHARGE_CAT_CODE_RULE_GROUP {
get {return RC.GetStr("INSPECT_MIN_CHARGE_CAT_CODE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_DESC {
get {return RC.GetStr("INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_HELP {
get {return RC.GetStr("INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_OVERVIEW {
get {return RC.GetStr("INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_RULE_GROUP {
get {return RC.GetStr("INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_POCKET_DOOR_AND_LCKSET_DESC {
get {return RC.GetStr("INSPECT_POCKET_DOOR_AND_LCKSET_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_POCKET_DOOR_AND_LCKSET_HELP {
get {return RC.GetStr("INSPECT_POCKET_DOOR_AND_LCKSET_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_POCKET_DOOR_AND_LCKSET_OVERVIEW {
get {return RC.GetStr("INSPECT_POCKET_DOOR_AND_LCKSET_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_POCKET_DOOR_AND_LCKSET_RULE_GROUP {
get {return RC.GetStr("INSPECT_POCKET_DOOR_AND_LCKSET_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_SINK_AND_HDWARE_DESC {
get {return RC.GetStr("INSPECT_REMOVE_SINK_AND_HDWARE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_SINK_AND_HDWARE_HELP {
get {return RC.GetStr("INSPECT_REMOVE_SINK_AND_HDWARE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_SINK_AND_HDWARE_OVERVIEW {
get {return RC.GetStr("INSPECT_REMOVE_SINK_AND_HDWARE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_SINK_AND_HDWARE_RULE_GROUP {
get {return RC.GetStr("INSPECT_REMOVE_SINK_AND_HDWARE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_TOILET_AND_SEAT_DESC {
get {return RC.GetStr("INSPECT_REMOVE_TOILET_AND_SEAT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_TOILET_AND_SEAT_HELP {
get {return RC.GetStr("INSPECT_REMOVE_TOILET_AND_SEAT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_TOILET_AND_SEAT_OVERVIEW {
get {return RC.GetStr("INSPECT_REMOVE_TOILET_AND_SEAT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REMOVE_TOILET_AND_SEAT_RULE_GROUP {
get {return RC.GetStr("INSPECT_REMOVE_TOILET_AND_SEAT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_DOORS_AND_HW_DESC {
get {return RC.GetStr("INSPECT_RESET_DOORS_AND_HW_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_DOORS_AND_HW_HELP {
get {return RC.GetStr("INSPECT_RESET_DOORS_AND_HW_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_DOORS_AND_HW_OVERVIEW {
get {return RC.GetStr("INSPECT_RESET_DOORS_AND_HW_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_DOORS_AND_HW_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESET_DOORS_AND_HW_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_INT_TRIM_DESC {
get {return RC.GetStr("INSPECT_RESET_INT_TRIM_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_INT_TRIM_HELP {
get {return RC.GetStr("INSPECT_RESET_INT_TRIM_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_INT_TRIM_OVERVIEW {
get {return RC.GetStr("INSPECT_RESET_INT_TRIM_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_INT_TRIM_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESET_INT_TRIM_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_LIGHT_FIXTURES_DESC {
get {return RC.GetStr("INSPECT_RESET_LIGHT_FIXTURES_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_LIGHT_FIXTURES_HELP {
get {return RC.GetStr("INSPECT_RESET_LIGHT_FIXTURES_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_LIGHT_FIXTURES_OVERVIEW {
get {return RC.GetStr("INSPECT_RESET_LIGHT_FIXTURES_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_LIGHT_FIXTURES_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESET_LIGHT_FIXTURES_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_SINK_AND_HW_DESC {
get {return RC.GetStr("INSPECT_RESET_SINK_AND_HW_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_SINK_AND_HW_HELP {
get {return RC.GetStr("INSPECT_RESET_SINK_AND_HW_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_SINK_AND_HW_OVERVIEW {
get {return RC.GetStr("INSPECT_RESET_SINK_AND_HW_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_SINK_AND_HW_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESET_SINK_AND_HW_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_TOILET_AND_SEAT_DESC {
get {return RC.GetStr("INSPECT_RESET_TOILET_AND_SEAT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_TOILET_AND_SEAT_HELP {
get {return RC.GetStr("INSPECT_RESET_TOILET_AND_SEAT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_TOILET_AND_SEAT_OVERVIEW {
get {return RC.GetStr("INSPECT_RESET_TOILET_AND_SEAT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESET_TOILET_AND_SEAT_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESET_TOILET_AND_SEAT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORE_FLOORING_OVERLAP_DESC {
get {return RC.GetStr("INSPECT_RESTORE_FLOORING_OVERLAP_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORE_FLOORING_OVERLAP_HELP {
get {return RC.GetStr("INSPECT_RESTORE_FLOORING_OVERLAP_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORE_FLOORING_OVERLAP_OVERVIEW {
get {return RC.GetStr("INSPECT_RESTORE_FLOORING_OVERLAP_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORE_FLOORING_OVERLAP_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESTORE_FLOORING_OVERLAP_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_DRYWALL_OVERLAP_DESC {
get {return RC.GetStr("INSPECT_RESTORED_DRYWALL_OVERLAP_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_DRYWALL_OVERLAP_HELP {
get {return RC.GetStr("INSPECT_RESTORED_DRYWALL_OVERLAP_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_DRYWALL_OVERLAP_OVERVIEW {
get {return RC.GetStr("INSPECT_RESTORED_DRYWALL_OVERLAP_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_DRYWALL_OVERLAP_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESTORED_DRYWALL_OVERLAP_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_DESC {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_HELP {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_OVERVIEW {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_QUANTITY_DESC {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_QUANTITY_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_QUANTITY_HELP {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_QUANTITY_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_QUANTITY_OVERVIEW {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_QUANTITY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_QUANTITY_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_QUANTITY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESTORED_MATERIAL_RULE_GROUP {
get {return RC.GetStr("INSPECT_RESTORED_MATERIAL_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REWIRE_ROUGHPLUMBING_DESC {
get {return RC.GetStr("INSPECT_REWIRE_ROUGHPLUMBING_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REWIRE_ROUGHPLUMBING_HELP {
get {return RC.GetStr("INSPECT_REWIRE_ROUGHPLUMBING_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REWIRE_ROUGHPLUMBING_OVERVIEW {
get {return RC.GetStr("INSPECT_REWIRE_ROUGHPLUMBING_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REWIRE_ROUGHPLUMBING_RULE_GROUP {
get {return RC.GetStr("INSPECT_REWIRE_ROUGHPLUMBING_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_DESC {
get {return RC.GetStr("INSPECT_ROOFING_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_FELT_OVERLAP_DESC {
get {return RC.GetStr("INSPECT_ROOFING_FELT_OVERLAP_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_FELT_OVERLAP_HELP {
get {return RC.GetStr("INSPECT_ROOFING_FELT_OVERLAP_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_FELT_OVERLAP_OVERVIEW {
get {return RC.GetStr("INSPECT_ROOFING_FELT_OVERLAP_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_FELT_OVERLAP_RULE_GROUP {
get {return RC.GetStr("INSPECT_ROOFING_FELT_OVERLAP_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_DESC {
get {return RC.GetStr("INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_HELP {
get {return RC.GetStr("INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_OVERVIEW {
get {return RC.GetStr("INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_RULE_GROUP {
get {return RC.GetStr("INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_SHORT_HELP {
get {return RC.GetStr("INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_HELP {
get {return RC.GetStr("INSPECT_ROOFING_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_OVERVIEW {
get {return RC.GetStr("INSPECT_ROOFING_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_RULE_GROUP {
get {return RC.GetStr("INSPECT_ROOFING_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SEAL_AND_PAINT_DESC {
get {return RC.GetStr("INSPECT_SEAL_AND_PAINT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SEAL_AND_PAINT_HELP {
get {return RC.GetStr("INSPECT_SEAL_AND_PAINT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SEAL_AND_PAINT_OVERVIEW {
get {return RC.GetStr("INSPECT_SEAL_AND_PAINT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SEAL_AND_PAINT_RULE_GROUP {
get {return RC.GetStr("INSPECT_SEAL_AND_PAINT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SHIELD_FELT_DESC {
get {return RC.GetStr("INSPECT_SHIELD_FELT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SHIELD_FELT_HELP {
get {return RC.GetStr("INSPECT_SHIELD_FELT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SHIELD_FELT_OVERVIEW {
get {return RC.GetStr("INSPECT_SHIELD_FELT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SHIELD_FELT_RULE_GROUP {
get {return RC.GetStr("INSPECT_SHIELD_FELT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_FLOOR_CALC_DESC {
get {return RC.GetStr("INSPECT_SKETCH_FLOOR_CALC_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_FLOOR_CALC_HELP {
get {return RC.GetStr("INSPECT_SKETCH_FLOOR_CALC_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_FLOOR_CALC_OVERVIEW {
get {return RC.GetStr("INSPECT_SKETCH_FLOOR_CALC_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_FLOOR_CALC_RULE_GROUP {
get {return RC.GetStr("INSPECT_SKETCH_FLOOR_CALC_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_GABLE_WASTE_DESC {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_GABLE_WASTE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_GABLE_WASTE_HELP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_GABLE_WASTE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_GABLE_WASTE_MAX_LABEL {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_GABLE_WASTE_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_GABLE_WASTE_OVERVIEW {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_GABLE_WASTE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_GABLE_WASTE_RULE_GROUP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_GABLE_WASTE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_HIP_WASTE_DESC {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_HIP_WASTE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_HIP_WASTE_HELP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_HIP_WASTE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_HIP_WASTE_MAX_LABEL {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_HIP_WASTE_MAX_LABEL");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_HIP_WASTE_OVERVIEW {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_HIP_WASTE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_HIP_WASTE_RULE_GROUP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_HIP_WASTE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_NO_WASTE_DESC {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_NO_WASTE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_NO_WASTE_HELP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_NO_WASTE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_NO_WASTE_OVERVIEW {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_NO_WASTE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_SKETCH_ROOF_NO_WASTE_RULE_GROUP {
get {return RC.GetStr("INSPECT_SKETCH_ROOF_NO_WASTE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_TIMEINSPECTED_TIMECONTACTED_DESC {
get {return RC.GetStr("INSPECT_TIMEINSPECTED_TIMECONTACTED_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_TIMEINSPECTED_TIMECONTACTED_HELP {
get {return RC.GetStr("INSPECT_TIMEINSPECTED_TIMECONTACTED_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_TIMEINSPECTED_TIMECONTACTED_OVERVIEW {
get {return RC.GetStr("INSPECT_TIMEINSPECTED_TIMECONTACTED_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_TIMEINSPECTED_TIMECONTACTED_RESOLUTION {
get {return RC.GetStr("INSPECT_TIMEINSPECTED_TIMECONTACTED_RESOLUTION");}
}
[Core.Sys.NotNull]
public static string INSPECT_TIMEINSPECTED_TIMECONTACTED_RULE_GROUP {
get {return RC.GetStr("INSPECT_TIMEINSPECTED_TIMECONTACTED_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_TOP_RAIL_DESC {
get {return RC.GetStr("INSPECT_TOP_RAIL_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_TOP_RAIL_HELP {
get {return RC.GetStr("INSPECT_TOP_RAIL_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_TOP_RAIL_OVERVIEW {
get {return RC.GetStr("INSPECT_TOP_RAIL_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_TOP_RAIL_RULE_GROUP {
get {return RC.GetStr("INSPECT_TOP_RAIL_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_UPGRADE_ITEMS_DESC {
get {return RC.GetStr("INSPECT_UPGRADE_ITEMS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_UPGRADE_ITEMS_HELP {
get {return RC.GetStr("INSPECT_UPGRADE_ITEMS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_UPGRADE_ITEMS_OVERVIEW {
get {return RC.GetStr("INSPECT_UPGRADE_ITEMS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_UPGRADE_ITEMS_SHORT_HELP {
get {return RC.GetStr("INSPECT_UPGRADE_ITEMS_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_UPGRADE_ITEMS_RULE_GROUP {
get {return RC.GetStr("INSPECT_UPGRADE_ITEMS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDPOLICYTYPE_DESC {
get {return RC.GetStr("INSPECT_VALIDPOLICYTYPE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDPOLICYTYPE_HELP {
get {return RC.GetStr("INSPECT_VALIDPOLICYTYPE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDPOLICYTYPE_OVERVIEW {
get {return RC.GetStr("INSPECT_VALIDPOLICYTYPE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDPOLICYTYPE_RULE_GROUP {
get {return RC.GetStr("INSPECT_VALIDPOLICYTYPE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDTAXJURISDICTION_DESC {
get {return RC.GetStr("INSPECT_VALIDTAXJURISDICTION_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDTAXJURISDICTION_HELP {
get {return RC.GetStr("INSPECT_VALIDTAXJURISDICTION_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDTAXJURISDICTION_OVERVIEW {
get {return RC.GetStr("INSPECT_VALIDTAXJURISDICTION_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_VALIDTAXJURISDICTION_RULE_GROUP {
get {return RC.GetStr("INSPECT_VALIDTAXJURISDICTION_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_1_DESC {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_1_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_1_HELP {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_1_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_1_OVERVIEW {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_1_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_1_RULE_GROUP {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_1_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_2_DESC {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_2_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_2_HELP {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_2_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_2_OVERVIEW {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_2_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_VENDOR_INVOICES_2_RULE_GROUP {
get {return RC.GetStr("INSPECT_VENDOR_INVOICES_2_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER_DESC {
get {return RC.GetStr("INSPECT_WALL_COVER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER_HELP {
get {return RC.GetStr("INSPECT_WALL_COVER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER_OVERVIEW {
get {return RC.GetStr("INSPECT_WALL_COVER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER_RULE_GROUP {
get {return RC.GetStr("INSPECT_WALL_COVER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER2_DESC {
get {return RC.GetStr("INSPECT_WALL_COVER2_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER2_HELP {
get {return RC.GetStr("INSPECT_WALL_COVER2_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER2_OVERVIEW {
get {return RC.GetStr("INSPECT_WALL_COVER2_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALL_COVER2_RULE_GROUP {
get {return RC.GetStr("INSPECT_WALL_COVER2_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ZERO_QUANTITY_DESC {
get {return RC.GetStr("INSPECT_ZERO_QUANTITY_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ZERO_QUANTITY_HELP {
get {return RC.GetStr("INSPECT_ZERO_QUANTITY_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ZERO_QUANTITY_OVERVIEW {
get {return RC.GetStr("INSPECT_ZERO_QUANTITY_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ZERO_QUANTITY_RULE_GROUP {
get {return RC.GetStr("INSPECT_ZERO_QUANTITY_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECTION_LOG_FORM_ADVICE_REAL_TIME_MODE {
get {return RC.GetStr("INSPECTION_LOG_FORM_ADVICE_REAL_TIME_MODE");}
}
[Core.Sys.NotNull]
public static string KEY {
get {return RC.GetStr("KEY");}
}
[Core.Sys.NotNull]
public static string MODIFY_SUBLIMITS_ASSIGN_COVERAGE {
get {return RC.GetStr("MODIFY_SUBLIMITS_ASSIGN_COVERAGE");}
}
[Core.Sys.NotNull]
public static string MODIFY_SUBLIMITS_EDIT_COVERAGE {
get {return RC.GetStr("MODIFY_SUBLIMITS_EDIT_COVERAGE");}
}
[Core.Sys.NotNull]
public static string MODIFY_TYPE {
get {return RC.GetStr("MODIFY_TYPE");}
}
[Core.Sys.NotNull]
public static string PI_CANT_ADD_ITM {
get {return RC.GetStr("PI_CANT_ADD_ITM");}
}
[Core.Sys.NotNull]
public static string PI_COR_ALL_VIOL {
get {return RC.GetStr("PI_COR_ALL_VIOL");}
}
[Core.Sys.NotNull]
public static string PI_INSP_MSG {
get {return RC.GetStr("PI_INSP_MSG");}
}
[Core.Sys.NotNull]
public static string PI_ITM_NO_VIOL {
get {return RC.GetStr("PI_ITM_NO_VIOL");}
}
[Core.Sys.NotNull]
public static string PI_ITM_STILL_VIOL {
get {return RC.GetStr("PI_ITM_STILL_VIOL");}
}
[Core.Sys.NotNull]
public static string PI_LAB_CODE {
get {return RC.GetStr("PI_LAB_CODE");}
}
[Core.Sys.NotNull]
public static string PI_LOG_INFO {
get {return RC.GetStr("PI_LOG_INFO");}
}
[Core.Sys.NotNull]
public static string PI_LOG_INFO_RM([Core.Sys.NotNull] object arg0) {
var str = "PI_LOG_INFO_RM";
var args = new object[] { arg0 };
return RC.GetStr(str, args);
}
[Core.Sys.NotNull]
public static string PI_MST_NO_VIOL {
get {return RC.GetStr("PI_MST_NO_VIOL");}
}
[Core.Sys.NotNull]
public static string PI_NO_PL_CANT_ADD_ITM {
get {return RC.GetStr("PI_NO_PL_CANT_ADD_ITM");}
}
[Core.Sys.NotNull]
public static string PI_SKT_ITM {
get {return RC.GetStr("PI_SKT_ITM");}
}
[Core.Sys.NotNull]
public static string PI_SKT_ITM_ONE_OR_MORE {
get {return RC.GetStr("PI_SKT_ITM_ONE_OR_MORE");}
}
[Core.Sys.NotNull]
public static string PI_VIOLATION([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
var str = "PI_VIOLATION";
var args = new object[] { arg0, arg1 };
return RC.GetStr(str, args);
}
[Core.Sys.NotNull]
public static string PID_ALL_REM {
get {return RC.GetStr("PID_ALL_REM");}
}
[Core.Sys.NotNull]
public static string PROJ_INSP_ERROR_EVALUATING_EXPRESSION {
get {return RC.GetStr("PROJ_INSP_ERROR_EVALUATING_EXPRESSION");}
}
[Core.Sys.NotNull]
public static string PROJ_INSP_ERROR_LOAD_RULES {
get {return RC.GetStr("PROJ_INSP_ERROR_LOAD_RULES");}
}
[Core.Sys.NotNull]
public static string RULE_GROUP {
get {return RC.GetStr("RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string UNRESOLVED_VIOLATIONS_STILL_EXIST {
get {return RC.GetStr("UNRESOLVED_VIOLATIONS_STILL_EXIST");}
}
[Core.Sys.NotNull]
public static string VIOLATION_ROOM {
get {return RC.GetStr("VIOLATION_ROOM");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_DESC {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_HELP {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_OVERVIEW {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_RULE_GROUP {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_BASEMENT_ITEMS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_POLICY_NUM_DESC {
get {return RC.GetStr("INSPECT_LOSS_INFO_POLICY_NUM_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_POLICY_NUM_HELP {
get {return RC.GetStr("INSPECT_LOSS_INFO_POLICY_NUM_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_POLICY_NUM_OVERVIEW {
get {return RC.GetStr("INSPECT_LOSS_INFO_POLICY_NUM_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_POLICY_NUM_RULE_GROUP {
get {return RC.GetStr("INSPECT_LOSS_INFO_POLICY_NUM_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_ADDRESS_DESC {
get {return RC.GetStr("INSPECT_ADM_ADDRESS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_ADDRESS_HELP {
get {return RC.GetStr("INSPECT_ADM_ADDRESS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_ADDRESS_OVERVIEW {
get {return RC.GetStr("INSPECT_ADM_ADDRESS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_ADDRESS_RULE_GROUP {
get {return RC.GetStr("INSPECT_ADM_ADDRESS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_ADJ_FILE_NO_DESC {
get {return RC.GetStr("INSPECT_LOSS_INFO_ADJ_FILE_NO_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_ADJ_FILE_NO_HELP {
get {return RC.GetStr("INSPECT_LOSS_INFO_ADJ_FILE_NO_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_ADJ_FILE_NO_OVERVIEW {
get {return RC.GetStr("INSPECT_LOSS_INFO_ADJ_FILE_NO_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_ADJ_FILE_NO_SHORT_HELP {
get {return RC.GetStr("INSPECT_LOSS_INFO_ADJ_FILE_NO_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_DATE_OF_LOSS_DESC {
get {return RC.GetStr("INSPECT_ADM_DATE_OF_LOSS_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_DATE_OF_LOSS_HELP {
get {return RC.GetStr("INSPECT_ADM_DATE_OF_LOSS_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_DATE_OF_LOSS_OVERVIEW {
get {return RC.GetStr("INSPECT_ADM_DATE_OF_LOSS_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_DATE_OF_LOSS_RULE_GROUP {
get {return RC.GetStr("INSPECT_ADM_DATE_OF_LOSS_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADM_DATE_OF_LOSS_SHORT_HELP {
get {return RC.GetStr("INSPECT_ADM_DATE_OF_LOSS_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string REQUIRED_FIELD {
get {return RC.GetStr("REQUIRED_FIELD");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_DESC {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_OVERVIEW {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_RULE_GROUP {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_BUILDING {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_BUILDING");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_PERSONAL_PROPERTY {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_PERSONAL_PROPERTY");}
}
[Core.Sys.NotNull]
public static string INSPECT_LOSS_INFO_ADJ_FILE_NO_RULE_GROUP {
get {return RC.GetStr("INSPECT_LOSS_INFO_ADJ_FILE_NO_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER1_DESC {
get {return RC.GetStr("INSPECT_PLASTER1_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER1_HELP {
get {return RC.GetStr("INSPECT_PLASTER1_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER1_OVERVIEW {
get {return RC.GetStr("INSPECT_PLASTER1_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER1_RULE_GROUP {
get {return RC.GetStr("INSPECT_PLASTER1_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER1_SHORT_HELP {
get {return RC.GetStr("INSPECT_PLASTER1_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER_DESC {
get {return RC.GetStr("INSPECT_PLASTER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER_HELP {
get {return RC.GetStr("INSPECT_PLASTER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER_OVERVIEW {
get {return RC.GetStr("INSPECT_PLASTER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER_RULE_GROUP {
get {return RC.GetStr("INSPECT_PLASTER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_PLASTER_SHORT_HELP {
get {return RC.GetStr("INSPECT_PLASTER_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_DOORS_AND_HW_DESC {
get {return RC.GetStr("INSPECT_REFIT_DOORS_AND_HW_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_DOORS_AND_HW_HELP {
get {return RC.GetStr("INSPECT_REFIT_DOORS_AND_HW_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_DOORS_AND_HW_OVERVIEW {
get {return RC.GetStr("INSPECT_REFIT_DOORS_AND_HW_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_DOORS_AND_HW_RULE_GROUP {
get {return RC.GetStr("INSPECT_REFIT_DOORS_AND_HW_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_DOORS_AND_HW_SHORT_HELP {
get {return RC.GetStr("INSPECT_REFIT_DOORS_AND_HW_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_LIGHT_FIXTURES_DESC {
get {return RC.GetStr("INSPECT_REFIT_LIGHT_FIXTURES_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_LIGHT_FIXTURES_HELP {
get {return RC.GetStr("INSPECT_REFIT_LIGHT_FIXTURES_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_LIGHT_FIXTURES_OVERVIEW {
get {return RC.GetStr("INSPECT_REFIT_LIGHT_FIXTURES_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_LIGHT_FIXTURES_RULE_GROUP {
get {return RC.GetStr("INSPECT_REFIT_LIGHT_FIXTURES_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELINSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELP {
get {return RC.GetStr("INSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELINSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_SINK_AND_HW_DESC {
get {return RC.GetStr("INSPECT_REFIT_SINK_AND_HW_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_SINK_AND_HW_HELP {
get {return RC.GetStr("INSPECT_REFIT_SINK_AND_HW_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_SINK_AND_HW_OVERVIEW {
get {return RC.GetStr("INSPECT_REFIT_SINK_AND_HW_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_SINK_AND_HW_RULE_GROUP {
get {return RC.GetStr("INSPECT_REFIT_SINK_AND_HW_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_SINK_AND_HW_SHORT_HELP {
get {return RC.GetStr("INSPECT_REFIT_SINK_AND_HW_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_TOILET_AND_SEAT_DESC {
get {return RC.GetStr("INSPECT_REFIT_TOILET_AND_SEAT_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_TOILET_AND_SEAT_HELP {
get {return RC.GetStr("INSPECT_REFIT_TOILET_AND_SEAT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_TOILET_AND_SEAT_OVERVIEW {
get {return RC.GetStr("INSPECT_REFIT_TOILET_AND_SEAT_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_TOILET_AND_SEAT_RULE_GROUP {
get {return RC.GetStr("INSPECT_REFIT_TOILET_AND_SEAT_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_REFIT_TOILET_AND_SEAT_SHORT_HELP {
get {return RC.GetStr("INSPECT_REFIT_TOILET_AND_SEAT_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALLBOARD_WALLPAPER_DESC {
get {return RC.GetStr("INSPECT_WALLBOARD_WALLPAPER_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALLBOARD_WALLPAPER_HELP {
get {return RC.GetStr("INSPECT_WALLBOARD_WALLPAPER_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALLBOARD_WALLPAPER_OVERVIEW {
get {return RC.GetStr("INSPECT_WALLBOARD_WALLPAPER_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALLBOARD_WALLPAPER_RULE_GROUP {
get {return RC.GetStr("INSPECT_WALLBOARD_WALLPAPER_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_WALLBOARD_WALLPAPER_SHORT_HELP {
get {return RC.GetStr("INSPECT_WALLBOARD_WALLPAPER_SHORT_HELP");}
}
[Core.Sys.NotNull]
public static string GENERIC_INSP_VIOLATION_DESC {
get {return RC.GetStr("GENERIC_INSP_VIOLATION_DESC");}
}
[Core.Sys.NotNull]
public static string GENERIC_INSP_VIOLATION_HELP {
get {return RC.GetStr("GENERIC_INSP_VIOLATION_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_ACV_DEPRECIATION_DESC {
get {return RC.GetStr("INSPECT_ROOFING_ACV_DEPRECIATION_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_ACV_DEPRECIATION_HELP {
get {return RC.GetStr("INSPECT_ROOFING_ACV_DEPRECIATION_HELP");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_ACV_DEPRECIATION_OVERVIEW {
get {return RC.GetStr("INSPECT_ROOFING_ACV_DEPRECIATION_OVERVIEW");}
}
[Core.Sys.NotNull]
public static string INSPECT_ROOFING_ACV_DEPRECIATION_RULE_GROUP {
get {return RC.GetStr("INSPECT_ROOFING_ACV_DEPRECIATION_RULE_GROUP");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING_AND_PERSONAL {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_BUILDING_AND_PERSONAL");}
}
[Core.Sys.NotNull]
public static string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_PERSONAL {
get {return RC.GetStr("INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP_PERSONAL");}
}
[Core.Sys.NotNull]
public static string INSPECT_RCV_ACV_DETACHED_DESC {
get {return RC.GetStr("INSPECT_RCV_ACV_DETACHED_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RCV_ACV_BUILDING_DESC {
get {return RC.GetStr("INSPECT_RCV_ACV_BUILDING_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_RCV_ACV_PERSONAL_PROPERTY_DESC {
get {return RC.GetStr("INSPECT_RCV_ACV_PERSONAL_PROPERTY_DESC");}
}
[Core.Sys.NotNull]
public static string INSPECT_ADVANCE_TO_RESERVE {
get {return RC.GetStr("INSPECT_ADVANCE_TO_RESERVE");}
}
[Core.Sys.NotNull]
public static string INSPECT_RESERVE_TO_ADVANCE {
get {return RC.GetStr("INSPECT_RESERVE_TO_ADVANCE");}
}
}
}
