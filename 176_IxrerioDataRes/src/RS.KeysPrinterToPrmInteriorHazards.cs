/*
 * Exposes named strings through the RS class, and every member fetches its text by passing one
 * fixed key to RC.GetStr and returning the result directly. Parameterless properties use the
 * key-only call. Methods also pass their object arguments, packed into a new array in declared
 * order. Nothing is cached or stored here, so each read or call goes back to RC.GetStr and returns
 * whatever it gives at that moment. The members share no state and need no call order, and each
 * key literal spells out the member's own name exactly.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Res;

public static partial class RS
{
    /// <summary>
    /// The key literal matches the property name character for character. Editing the literal
    /// changes which entry RC.GetStr is asked for, while renaming the property alone leaves the
    /// lookup untouched.
    /// </summary>
    [NotNull]
    public static string PRINTER
    {
        // There is no backing field, so every read of PRINTER calls RC.GetStr again. Two reads can
        // return different text if RC's result changes between them.
        get { return RC.GetStr("PRINTER"); }
    }

    /// <summary>
    /// PRINTING and PRINTER are separate keys that differ only by suffix. The class never derives
    /// one from the other, so each must exist on its own wherever RC.GetStr looks.
    /// </summary>
    [NotNull]
    public static string PRINTING
    {
        get { return RC.GetStr("PRINTING"); }
    }

    /// <summary>
    /// The [NotNull] marks on the parameters are annotations only. The method puts each argument
    /// into the array as given, without checking it, so whether a null is tolerated is decided by
    /// RC.GetStr.
    /// </summary>
    [NotNull]
    public static string PRJASM_FLR_JOIST_DESC([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4)
    {
        // The five arguments fill a five-element object array in parameter order, arg0 at index 0
        // through arg4 at index 4. Swapping two arguments at the call site swaps their slots in
        // what RC.GetStr receives.
        return RC.GetStr("PRJASM_FLR_JOIST_DESC", new[] { arg0, arg1, arg2, arg3, arg4 });
    }

    /// <summary>
    /// A single argument is still wrapped in a one-element array. Every method here passes the
    /// array form, and no method passes a bare object.
    /// </summary>
    [NotNull]
    public static string PRJASM_FOUND([NotNull] object arg0)
    {
        // Value types such as an int reach this method already boxed, because the parameter is
        // object. No formatting or conversion to text happens before RC.GetStr gets the array.
        return RC.GetStr("PRJASM_FOUND", new[] { arg0 });
    }

    /// <summary>
    /// The four arguments map to indexes 0 to 3 in order. The call PRJASM_FOUND_WALL(a, b, c, d)
    /// sends { a, b, c, d }.
    /// </summary>
    [NotNull]
    public static string PRJASM_FOUND_WALL([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3)
    {
        return RC.GetStr("PRJASM_FOUND_WALL", new[] { arg0, arg1, arg2, arg3 });
    }

    /// <summary>
    /// This member sits among the PRJASM_ methods but takes no arguments. It is a property and uses
    /// the key-only RC.GetStr call instead of the array form.
    /// </summary>
    [NotNull]
    public static string PRJASM_FT_ADDED
    {
        get { return RC.GetStr("PRJASM_FT_ADDED"); }
    }

    /// <summary>
    /// The three arguments go to indexes 0, 1 and 2. Adding a parameter here would change the array
    /// length that RC.GetStr receives for this key.
    /// </summary>
    [NotNull]
    public static string PRJASM_INC_STUDS([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
    {
        return RC.GetStr("PRJASM_INC_STUDS", new[] { arg0, arg1, arg2 });
    }

    /// <summary>
    /// This method has the same five-slot shape as PRJASM_FLR_JOIST_DESC but uses a different key.
    /// The two cannot be swapped for each other even though their signatures match.
    /// </summary>
    [NotNull]
    public static string PRJASM_KING_STUD([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4)
    {
        return RC.GetStr("PRJASM_KING_STUD", new[] { arg0, arg1, arg2, arg3, arg4 });
    }

    /// <summary>
    /// The one argument lands at index 0 of a one-element array.
    /// </summary>
    [NotNull]
    public static string PRJASM_LF_HEADER([NotNull] object arg0)
    {
        return RC.GetStr("PRJASM_LF_HEADER", new[] { arg0 });
    }

    /// <summary>
    /// The four arguments are passed in declared order with no reordering, so arg2 is always index
    /// 2.
    /// </summary>
    [NotNull]
    public static string PRJASM_RECT_CNC([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3)
    {
        return RC.GetStr("PRJASM_RECT_CNC", new[] { arg0, arg1, arg2, arg3 });
    }

    /// <summary>
    /// The five arguments produce a five-element array. A call with fewer values will not compile,
    /// because no overload with fewer parameters is declared for this key.
    /// </summary>
    [NotNull]
    public static string PRJASM_ROOF([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4)
    {
        return RC.GetStr("PRJASM_ROOF", new[] { arg0, arg1, arg2, arg3, arg4 });
    }

    /// <summary>
    /// The one argument goes into a single-slot array, as in the other one-argument PRJASM_
    /// methods.
    /// </summary>
    [NotNull]
    public static string PRJASM_SECTION([NotNull] object arg0)
    {
        return RC.GetStr("PRJASM_SECTION", new[] { arg0 });
    }

    /// <summary>
    /// The key is PRJASM_STAIR_FLR, singular. It is distinct from PRJASM_STAIRS_FLR below despite
    /// the identical two-argument signature, so callers must pick the right method.
    /// </summary>
    [NotNull]
    public static string PRJASM_STAIR_FLR([NotNull] object arg0, [NotNull] object arg1)
    {
        return RC.GetStr("PRJASM_STAIR_FLR", new[] { arg0, arg1 });
    }

    /// <summary>
    /// The plural key PRJASM_STAIRS_FLR also takes two arguments at indexes 0 and 1. Nothing in
    /// this class chooses between the singular and plural forms.
    /// </summary>
    [NotNull]
    public static string PRJASM_STAIRS_FLR([NotNull] object arg0, [NotNull] object arg1)
    {
        return RC.GetStr("PRJASM_STAIRS_FLR", new[] { arg0, arg1 });
    }

    /// <summary>
    /// The one argument is passed at index 0.
    /// </summary>
    [NotNull]
    public static string PRJASM_UNDERLAY([NotNull] object arg0)
    {
        return RC.GetStr("PRJASM_UNDERLAY", new[] { arg0 });
    }

    /// <summary>
    /// The one argument is passed at index 0. This is a different key from PRJASM_FOUND_WALL, which
    /// takes four arguments.
    /// </summary>
    [NotNull]
    public static string PRJASM_WALL([NotNull] object arg0)
    {
        return RC.GetStr("PRJASM_WALL", new[] { arg0 });
    }

    /// <summary>
    /// The one argument is passed at index 0. This is the last PRJASM_ member. Every PRM_ member
    /// after it is a parameterless property.
    /// </summary>
    [NotNull]
    public static string PRJASM_WASTE_ITM([NotNull] object arg0)
    {
        return RC.GetStr("PRJASM_WASTE_ITM", new[] { arg0 });
    }

    /// <summary>
    /// From here to the end, each member is a getter with no arguments. Each one calls RC.GetStr
    /// with its own name as the only input and no array.
    /// </summary>
    [NotNull]
    public static string PRM_ABAND_CARS
    {
        get { return RC.GetStr("PRM_ABAND_CARS"); }
    }

    /// <summary>
    /// PRM_ABOVE_GROUND_POOL and PRM_ABOVE_GROUND_POOL_REMOVE are unrelated lookups here. One is
    /// never built by appending to the other.
    /// </summary>
    [NotNull]
    public static string PRM_ABOVE_GROUND_POOL
    {
        get { return RC.GetStr("PRM_ABOVE_GROUND_POOL"); }
    }

    /// <summary>
    /// The _REMOVE suffix is part of the key itself, so RC.GetStr receives the whole literal.
    /// </summary>
    [NotNull]
    public static string PRM_ABOVE_GROUND_POOL_REMOVE
    {
        get { return RC.GetStr("PRM_ABOVE_GROUND_POOL_REMOVE"); }
    }

    /// <summary>
    /// The PRM_ADMIN_HEADER_ keys that follow are separate lookups. They share a prefix only in
    /// their spelling.
    /// </summary>
    [NotNull]
    public static string PRM_ADMIN_HEADER_ADDITIONAL_INFORMATION
    {
        get { return RC.GetStr("PRM_ADMIN_HEADER_ADDITIONAL_INFORMATION"); }
    }

    [NotNull]
    public static string PRM_ADMIN_HEADER_CODOHOA_INFORMATION
    {
        get { return RC.GetStr("PRM_ADMIN_HEADER_CODOHOA_INFORMATION"); }
    }

    [NotNull]
    public static string PRM_ADMIN_HEADER_PRECONVEYANCE_ACT
    {
        get { return RC.GetStr("PRM_ADMIN_HEADER_PRECONVEYANCE_ACT"); }
    }

    [NotNull]
    public static string PRM_ADMIN_HEADER_PROJ_INFORMATION
    {
        get { return RC.GetStr("PRM_ADMIN_HEADER_PROJ_INFORMATION"); }
    }

    [NotNull]
    public static string PRM_ADMIN_HEADER_PROPERTY_INFORMATION
    {
        get { return RC.GetStr("PRM_ADMIN_HEADER_PROPERTY_INFORMATION"); }
    }

    /// <summary>
    /// This key uses ADMIN_SECTION rather than ADMIN_HEADER. A caller expecting a header key must
    /// not substitute it.
    /// </summary>
    [NotNull]
    public static string PRM_ADMIN_SECTION_BUILDING_OCCUPANCY
    {
        get { return RC.GetStr("PRM_ADMIN_SECTION_BUILDING_OCCUPANCY"); }
    }

    [NotNull]
    public static string PRM_AGENT_PHONE
    {
        get { return RC.GetStr("PRM_AGENT_PHONE"); }
    }

    /// <summary>
    /// The getter returns the text as-is. It does no check or comparison of amounts.
    /// </summary>
    [NotNull]
    public static string PRM_AMT_OVERWRITE_WARNING
    {
        get { return RC.GetStr("PRM_AMT_OVERWRITE_WARNING"); }
    }

    [NotNull]
    public static string PRM_ANTI_FREEZE
    {
        get { return RC.GetStr("PRM_ANTI_FREEZE"); }
    }

    [NotNull]
    public static string PRM_APPLIANCES
    {
        get { return RC.GetStr("PRM_APPLIANCES"); }
    }

    [NotNull]
    public static string PRM_APPROVED_BOARDING
    {
        get { return RC.GetStr("PRM_APPROVED_BOARDING"); }
    }

    [NotNull]
    public static string PRM_ATT_GARAGE
    {
        get { return RC.GetStr("PRM_ATT_GARAGE"); }
    }

    [NotNull]
    public static string PRM_BATHS
    {
        get { return RC.GetStr("PRM_BATHS"); }
    }

    [NotNull]
    public static string PRM_BEDROOMS
    {
        get { return RC.GetStr("PRM_BEDROOMS"); }
    }

    /// <summary>
    /// Each read calls RC.GetStr again, as with every property in this class. Callers that use the
    /// text in a loop make one call per read.
    /// </summary>
    [NotNull]
    public static string PRM_BROKEN_DOORS
    {
        get { return RC.GetStr("PRM_BROKEN_DOORS"); }
    }

    [NotNull]
    public static string PRM_BROKEN_GLASS
    {
        get { return RC.GetStr("PRM_BROKEN_GLASS"); }
    }

    [NotNull]
    public static string PRM_BROKEN_WINDOW_DETAILS
    {
        get { return RC.GetStr("PRM_BROKEN_WINDOW_DETAILS"); }
    }

    /// <summary>
    /// PRM_BROKEN_WINDOWS is a different key from PRM_BROKEN_WINDOW_DETAILS above and
    /// PRM_EXT_BROKEN_WINDOWS below.
    /// </summary>
    [NotNull]
    public static string PRM_BROKEN_WINDOWS
    {
        get { return RC.GetStr("PRM_BROKEN_WINDOWS"); }
    }

    [NotNull]
    public static string PRM_BROKER_ID
    {
        get { return RC.GetStr("PRM_BROKER_ID"); }
    }

    [NotNull]
    public static string PRM_BROKER_NAME
    {
        get { return RC.GetStr("PRM_BROKER_NAME"); }
    }

    /// <summary>
    /// The PRM_BSMT_ keys each stand alone. No method in this class combines them.
    /// </summary>
    [NotNull]
    public static string PRM_BSMT_FLOOD_SOURCE
    {
        get { return RC.GetStr("PRM_BSMT_FLOOD_SOURCE"); }
    }

    [NotNull]
    public static string PRM_BSMT_FLOODED
    {
        get { return RC.GetStr("PRM_BSMT_FLOODED"); }
    }

    [NotNull]
    public static string PRM_BSMT_FOOD_DMG
    {
        get { return RC.GetStr("PRM_BSMT_FOOD_DMG"); }
    }

    [NotNull]
    public static string PRM_BSMT_WATER_HT
    {
        get { return RC.GetStr("PRM_BSMT_WATER_HT"); }
    }

    [NotNull]
    public static string PRM_CABINETS
    {
        get { return RC.GetStr("PRM_CABINETS"); }
    }

    [NotNull]
    public static string PRM_CARPET
    {
        get { return RC.GetStr("PRM_CARPET"); }
    }

    [NotNull]
    public static string PRM_CARPORT
    {
        get { return RC.GetStr("PRM_CARPORT"); }
    }

    [NotNull]
    public static string PRM_CELLAR_BOARDED
    {
        get { return RC.GetStr("PRM_CELLAR_BOARDED"); }
    }

    [NotNull]
    public static string PRM_CHIMNEY_DMG
    {
        get { return RC.GetStr("PRM_CHIMNEY_DMG"); }
    }

    [NotNull]
    public static string PRM_COMMENTS_OTHER_REPAIRS
    {
        get { return RC.GetStr("PRM_COMMENTS_OTHER_REPAIRS"); }
    }

    /// <summary>
    /// The PRM_COND_ keys starting here are separate from their unprefixed forms. For example,
    /// PRM_COND_HVAC and PRM_HVAC are two different lookups.
    /// </summary>
    [NotNull]
    public static string PRM_COND_APPLIANCES
    {
        get { return RC.GetStr("PRM_COND_APPLIANCES"); }
    }

    [NotNull]
    public static string PRM_COND_COOLING
    {
        get { return RC.GetStr("PRM_COND_COOLING"); }
    }

    [NotNull]
    public static string PRM_COND_ELECTRICAL
    {
        get { return RC.GetStr("PRM_COND_ELECTRICAL"); }
    }

    /// <summary>
    /// PRM_COND_ELECTRICAL_WIRINGS differs from PRM_ELECTRICAL_WIRINGS further down only by the
    /// COND_ prefix.
    /// </summary>
    [NotNull]
    public static string PRM_COND_ELECTRICAL_WIRINGS
    {
        get { return RC.GetStr("PRM_COND_ELECTRICAL_WIRINGS"); }
    }

    [NotNull]
    public static string PRM_COND_HEATING
    {
        get { return RC.GetStr("PRM_COND_HEATING"); }
    }

    [NotNull]
    public static string PRM_COND_HVAC
    {
        get { return RC.GetStr("PRM_COND_HVAC"); }
    }

    /// <summary>
    /// PRM_COND_HVAC_SYS_DUCT pairs by spelling with PRM_HVAC_SYS_DUCT, but each has its own
    /// RC.GetStr call.
    /// </summary>
    [NotNull]
    public static string PRM_COND_HVAC_SYS_DUCT
    {
        get { return RC.GetStr("PRM_COND_HVAC_SYS_DUCT"); }
    }

    [NotNull]
    public static string PRM_COND_KIT_CABS
    {
        get { return RC.GetStr("PRM_COND_KIT_CABS"); }
    }

    [NotNull]
    public static string PRM_COND_PLUMBING
    {
        get { return RC.GetStr("PRM_COND_PLUMBING"); }
    }

    [NotNull]
    public static string PRM_COND_ROOFING
    {
        get { return RC.GetStr("PRM_COND_ROOFING"); }
    }

    [NotNull]
    public static string PRM_COND_SANITARY
    {
        get { return RC.GetStr("PRM_COND_SANITARY"); }
    }

    [NotNull]
    public static string PRM_COND_SEWER
    {
        get { return RC.GetStr("PRM_COND_SEWER"); }
    }

    [NotNull]
    public static string PRM_COND_SINK
    {
        get { return RC.GetStr("PRM_COND_SINK"); }
    }

    [NotNull]
    public static string PRM_COND_STOVE
    {
        get { return RC.GetStr("PRM_COND_STOVE"); }
    }

    /// <summary>
    /// The whole literal, including WORKS, is the key. Shortening it changes the lookup.
    /// </summary>
    [NotNull]
    public static string PRM_COND_WATER_HEATER_WORKS
    {
        get { return RC.GetStr("PRM_COND_WATER_HEATER_WORKS"); }
    }

    [NotNull]
    public static string PRM_COND_WATER_SUPPLY
    {
        get { return RC.GetStr("PRM_COND_WATER_SUPPLY"); }
    }

    [NotNull]
    public static string PRM_CONDENSER
    {
        get { return RC.GetStr("PRM_CONDENSER"); }
    }

    [NotNull]
    public static string PRM_CONDO_INFO
    {
        get { return RC.GetStr("PRM_CONDO_INFO"); }
    }

    [NotNull]
    public static string PRM_CONTACT_PERSON
    {
        get { return RC.GetStr("PRM_CONTACT_PERSON"); }
    }

    [NotNull]
    public static string PRM_CONTRACTOR_CELL_PHONE
    {
        get { return RC.GetStr("PRM_CONTRACTOR_CELL_PHONE"); }
    }

    [NotNull]
    public static string PRM_CONTRACTOR_NAME
    {
        get { return RC.GetStr("PRM_CONTRACTOR_NAME"); }
    }

    [NotNull]
    public static string PRM_CONTRACTOR_OFFICE_PHONE
    {
        get { return RC.GetStr("PRM_CONTRACTOR_OFFICE_PHONE"); }
    }

    /// <summary>
    /// PRM_COOLING and PRM_COND_COOLING are fetched independently. Changing one key's entry does
    /// not affect the other.
    /// </summary>
    [NotNull]
    public static string PRM_COOLING
    {
        get { return RC.GetStr("PRM_COOLING"); }
    }

    [NotNull]
    public static string PRM_COUNTER
    {
        get { return RC.GetStr("PRM_COUNTER"); }
    }

    [NotNull]
    public static string PRM_COUNTY
    {
        get { return RC.GetStr("PRM_COUNTY"); }
    }

    [NotNull]
    public static string PRM_CRACKED_WINDOWS
    {
        get { return RC.GetStr("PRM_CRACKED_WINDOWS"); }
    }

    [NotNull]
    public static string PRM_DAYS_TO_COMPLETE
    {
        get { return RC.GetStr("PRM_DAYS_TO_COMPLETE"); }
    }

    [NotNull]
    public static string PRM_DECK
    {
        get { return RC.GetStr("PRM_DECK"); }
    }

    [NotNull]
    public static string PRM_DECK_DMG
    {
        get { return RC.GetStr("PRM_DECK_DMG"); }
    }

    [NotNull]
    public static string PRM_DECK_RAILING
    {
        get { return RC.GetStr("PRM_DECK_RAILING"); }
    }

    [NotNull]
    public static string PRM_DESC_AND_LOC
    {
        get { return RC.GetStr("PRM_DESC_AND_LOC"); }
    }

    [NotNull]
    public static string PRM_DET_GARAGE
    {
        get { return RC.GetStr("PRM_DET_GARAGE"); }
    }

    [NotNull]
    public static string PRM_DISASTERS
    {
        get { return RC.GetStr("PRM_DISASTERS"); }
    }

    [NotNull]
    public static string PRM_DISHWASHER
    {
        get { return RC.GetStr("PRM_DISHWASHER"); }
    }

    [NotNull]
    public static string PRM_DISPOSAL
    {
        get { return RC.GetStr("PRM_DISPOSAL"); }
    }

    [NotNull]
    public static string PRM_DOWNSPOUTS
    {
        get { return RC.GetStr("PRM_DOWNSPOUTS"); }
    }

    /// <summary>
    /// PRM_ELECT and PRM_ELECTRICAL are two keys. The shorter one is not expanded into the longer
    /// one here.
    /// </summary>
    [NotNull]
    public static string PRM_ELECT
    {
        get { return RC.GetStr("PRM_ELECT"); }
    }

    [NotNull]
    public static string PRM_ELECTRICAL
    {
        get { return RC.GetStr("PRM_ELECTRICAL"); }
    }

    /// <summary>
    /// PRM_ELECTRICAL_HAZARDS is one of several hazard keys, alongside PRM_EXTERIOR_HAZARDS,
    /// PRM_HAZARDS and PRM_INTERIOR_HAZARDS, each read separately.
    /// </summary>
    [NotNull]
    public static string PRM_ELECTRICAL_HAZARDS
    {
        get { return RC.GetStr("PRM_ELECTRICAL_HAZARDS"); }
    }

    [NotNull]
    public static string PRM_ELECTRICAL_SYS
    {
        get { return RC.GetStr("PRM_ELECTRICAL_SYS"); }
    }

    [NotNull]
    public static string PRM_ELECTRICAL_WIRE
    {
        get { return RC.GetStr("PRM_ELECTRICAL_WIRE"); }
    }

    [NotNull]
    public static string PRM_ELECTRICAL_WIRINGS
    {
        get { return RC.GetStr("PRM_ELECTRICAL_WIRINGS"); }
    }

    [NotNull]
    public static string PRM_ENVIRONMENTAL
    {
        get { return RC.GetStr("PRM_ENVIRONMENTAL"); }
    }

    [NotNull]
    public static string PRM_EXISTING_LOCKS
    {
        get { return RC.GetStr("PRM_EXISTING_LOCKS"); }
    }

    /// <summary>
    /// The EXT_ prefix makes this a different key from PRM_BROKEN_WINDOWS.
    /// </summary>
    [NotNull]
    public static string PRM_EXT_BROKEN_WINDOWS
    {
        get { return RC.GetStr("PRM_EXT_BROKEN_WINDOWS"); }
    }

    /// <summary>
    /// PRM_EXT_DEBRIS and PRM_EXTERIOR_DEBRIS are distinct keys, as are PRM_INT_DEBRIS and
    /// PRM_INTERIOR_DEBRIS.
    /// </summary>
    [NotNull]
    public static string PRM_EXT_DEBRIS
    {
        get { return RC.GetStr("PRM_EXT_DEBRIS"); }
    }

    [NotNull]
    public static string PRM_EXT_DOORS
    {
        get { return RC.GetStr("PRM_EXT_DOORS"); }
    }

    [NotNull]
    public static string PRM_EXT_LAWN
    {
        get { return RC.GetStr("PRM_EXT_LAWN"); }
    }

    [NotNull]
    public static string PRM_EXT_PNT
    {
        get { return RC.GetStr("PRM_EXT_PNT"); }
    }

    [NotNull]
    public static string PRM_EXT_PNT_TRIM
    {
        get { return RC.GetStr("PRM_EXT_PNT_TRIM"); }
    }

    [NotNull]
    public static string PRM_EXT_POOL
    {
        get { return RC.GetStr("PRM_EXT_POOL"); }
    }

    [NotNull]
    public static string PRM_EXT_PROP_SECURED
    {
        get { return RC.GetStr("PRM_EXT_PROP_SECURED"); }
    }

    [NotNull]
    public static string PRM_EXT_ROOF_LEAKS
    {
        get { return RC.GetStr("PRM_EXT_ROOF_LEAKS"); }
    }

    [NotNull]
    public static string PRM_EXT_TRIM
    {
        get { return RC.GetStr("PRM_EXT_TRIM"); }
    }

    [NotNull]
    public static string PRM_EXT_VANDALISM
    {
        get { return RC.GetStr("PRM_EXT_VANDALISM"); }
    }

    /// <summary>
    /// The literal is the key exactly as spelled. Changing its spelling here, without matching it
    /// where RC.GetStr looks, changes which entry is requested.
    /// </summary>
    [NotNull]
    public static string PRM_EXTERIOR_CLAINING
    {
        get { return RC.GetStr("PRM_EXTERIOR_CLAINING"); }
    }

    [NotNull]
    public static string PRM_EXTERIOR_DEBRIS
    {
        get { return RC.GetStr("PRM_EXTERIOR_DEBRIS"); }
    }

    [NotNull]
    public static string PRM_EXTERIOR_HAZARDS
    {
        get { return RC.GetStr("PRM_EXTERIOR_HAZARDS"); }
    }

    [NotNull]
    public static string PRM_FAUCETS
    {
        get { return RC.GetStr("PRM_FAUCETS"); }
    }

    [NotNull]
    public static string PRM_FENCE
    {
        get { return RC.GetStr("PRM_FENCE"); }
    }

    [NotNull]
    public static string PRM_FHA_CASE_NUM
    {
        get { return RC.GetStr("PRM_FHA_CASE_NUM"); }
    }

    [NotNull]
    public static string PRM_FIXTURE
    {
        get { return RC.GetStr("PRM_FIXTURE"); }
    }

    /// <summary>
    /// PRM_FLOOR_DMG, PRM_FLOOR_DMG_PHOTOS and PRM_FLOORING_DMG are three separate keys.
    /// </summary>
    [NotNull]
    public static string PRM_FLOOR_DMG
    {
        get { return RC.GetStr("PRM_FLOOR_DMG"); }
    }

    [NotNull]
    public static string PRM_FLOOR_DMG_PHOTOS
    {
        get { return RC.GetStr("PRM_FLOOR_DMG_PHOTOS"); }
    }

    [NotNull]
    public static string PRM_FLOORING_DMG
    {
        get { return RC.GetStr("PRM_FLOORING_DMG"); }
    }

    [NotNull]
    public static string PRM_FND_TYPE
    {
        get { return RC.GetStr("PRM_FND_TYPE"); }
    }

    /// <summary>
    /// PRM_FORM_ADMINISTRATION and PRM_FORMS share no lookup.
    /// </summary>
    [NotNull]
    public static string PRM_FORM_ADMINISTRATION
    {
        get { return RC.GetStr("PRM_FORM_ADMINISTRATION"); }
    }

    [NotNull]
    public static string PRM_FORMS
    {
        get { return RC.GetStr("PRM_FORMS"); }
    }

    [NotNull]
    public static string PRM_FURNACE
    {
        get { return RC.GetStr("PRM_FURNACE"); }
    }

    [NotNull]
    public static string PRM_GARAGE_DOORS
    {
        get { return RC.GetStr("PRM_GARAGE_DOORS"); }
    }

    [NotNull]
    public static string PRM_GARAGE_SECURED
    {
        get { return RC.GetStr("PRM_GARAGE_SECURED"); }
    }

    [NotNull]
    public static string PRM_GAS
    {
        get { return RC.GetStr("PRM_GAS"); }
    }

    [NotNull]
    public static string PRM_GEN_DMG
    {
        get { return RC.GetStr("PRM_GEN_DMG"); }
    }

    [NotNull]
    public static string PRM_GLASS_PANES
    {
        get { return RC.GetStr("PRM_GLASS_PANES"); }
    }

    [NotNull]
    public static string PRM_GRADING
    {
        get { return RC.GetStr("PRM_GRADING"); }
    }

    [NotNull]
    public static string PRM_GRAFFITI
    {
        get { return RC.GetStr("PRM_GRAFFITI"); }
    }

    [NotNull]
    public static string PRM_GUTTERS
    {
        get { return RC.GetStr("PRM_GUTTERS"); }
    }

    [NotNull]
    public static string PRM_HAZARDOUS_TREES
    {
        get { return RC.GetStr("PRM_HAZARDOUS_TREES"); }
    }

    [NotNull]
    public static string PRM_HAZARDS
    {
        get { return RC.GetStr("PRM_HAZARDS"); }
    }

    /// <summary>
    /// The getter only returns text. It reads no state and does not report whether anything is on.
    /// </summary>
    [NotNull]
    public static string PRM_HEAT_ON
    {
        get { return RC.GetStr("PRM_HEAT_ON"); }
    }

    [NotNull]
    public static string PRM_HEATING
    {
        get { return RC.GetStr("PRM_HEATING"); }
    }

    [NotNull]
    public static string PRM_HOA_ADDR
    {
        get { return RC.GetStr("PRM_HOA_ADDR"); }
    }

    [NotNull]
    public static string PRM_HOT_TUB
    {
        get { return RC.GetStr("PRM_HOT_TUB"); }
    }

    [NotNull]
    public static string PRM_HOT_TUB_SECURED
    {
        get { return RC.GetStr("PRM_HOT_TUB_SECURED"); }
    }

    [NotNull]
    public static string PRM_HOT_ZONE
    {
        get { return RC.GetStr("PRM_HOT_ZONE"); }
    }

    [NotNull]
    public static string PRM_HOUSE_SECURED
    {
        get { return RC.GetStr("PRM_HOUSE_SECURED"); }
    }

    [NotNull]
    public static string PRM_HUD_KEY
    {
        get { return RC.GetStr("PRM_HUD_KEY"); }
    }

    /// <summary>
    /// PRM_HVAC, PRM_INT_HVAC and PRM_COND_HVAC are three separate lookups.
    /// </summary>
    [NotNull]
    public static string PRM_HVAC
    {
        get { return RC.GetStr("PRM_HVAC"); }
    }

    [NotNull]
    public static string PRM_HVAC_SYS_DUCT
    {
        get { return RC.GetStr("PRM_HVAC_SYS_DUCT"); }
    }

    [NotNull]
    public static string PRM_IN_GROUND_POOL
    {
        get { return RC.GetStr("PRM_IN_GROUND_POOL"); }
    }

    [NotNull]
    public static string PRM_INSP_NAME
    {
        get { return RC.GetStr("PRM_INSP_NAME"); }
    }

    [NotNull]
    public static string PRM_INSP_TYPE
    {
        get { return RC.GetStr("PRM_INSP_TYPE"); }
    }

    [NotNull]
    public static string PRM_INSPECTION
    {
        get { return RC.GetStr("PRM_INSPECTION"); }
    }

    /// <summary>
    /// The PRM_INT_ keys from here on mirror some EXT_ and COND_ names by spelling, but each one is
    /// its own RC.GetStr call.
    /// </summary>
    [NotNull]
    public static string PRM_INT_APPLIANCES
    {
        get { return RC.GetStr("PRM_INT_APPLIANCES"); }
    }

    [NotNull]
    public static string PRM_INT_CABINETS
    {
        get { return RC.GetStr("PRM_INT_CABINETS"); }
    }

    [NotNull]
    public static string PRM_INT_DEBRIS
    {
        get { return RC.GetStr("PRM_INT_DEBRIS"); }
    }

    [NotNull]
    public static string PRM_INT_DOORS
    {
        get { return RC.GetStr("PRM_INT_DOORS"); }
    }

    [NotNull]
    public static string PRM_INT_HVAC
    {
        get { return RC.GetStr("PRM_INT_HVAC"); }
    }

    [NotNull]
    public static string PRM_INT_MOLD
    {
        get { return RC.GetStr("PRM_INT_MOLD"); }
    }

    [NotNull]
    public static string PRM_INT_PNT
    {
        get { return RC.GetStr("PRM_INT_PNT"); }
    }

    [NotNull]
    public static string PRM_INT_SANITARY
    {
        get { return RC.GetStr("PRM_INT_SANITARY"); }
    }

    [NotNull]
    public static string PRM_INT_STRUCT_DMG
    {
        get { return RC.GetStr("PRM_INT_STRUCT_DMG"); }
    }

    [NotNull]
    public static string PRM_INT_VANDALISM
    {
        get { return RC.GetStr("PRM_INT_VANDALISM"); }
    }

    [NotNull]
    public static string PRM_INT_WALL_COV
    {
        get { return RC.GetStr("PRM_INT_WALL_COV"); }
    }

    [NotNull]
    public static string PRM_INT_WALLS
    {
        get { return RC.GetStr("PRM_INT_WALLS"); }
    }

    [NotNull]
    public static string PRM_INT_WATER_HEATER
    {
        get { return RC.GetStr("PRM_INT_WATER_HEATER"); }
    }

    /// <summary>
    /// The getter returns text only and holds no flag.
    /// </summary>
    [NotNull]
    public static string PRM_INT_WINTERIZED
    {
        get { return RC.GetStr("PRM_INT_WINTERIZED"); }
    }

    [NotNull]
    public static string PRM_INTERIOR_DEBRIS
    {
        get { return RC.GetStr("PRM_INTERIOR_DEBRIS"); }
    }

    /// <summary>
    /// The last member of the file follows the same pattern, with the key matching the property
    /// name and a fresh RC.GetStr call on every read. It is separate from PRM_INT_ keys such as
    /// PRM_INT_DEBRIS.
    /// </summary>
    [NotNull]
    public static string PRM_INTERIOR_HAZARDS
    {
        get { return RC.GetStr("PRM_INTERIOR_HAZARDS"); }
    }
}
