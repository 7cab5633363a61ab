/*
 * Maps a fixed set of message keys to English help text for rules built with the CodeEffects rule
 * attributes. Each property is getter-only and returns a constant equal to its own name, while the
 * readable wording sits only in its Field attribute's DisplayName. Code that reads a property
 * therefore gets the key, and the text has to be taken from the attribute. The class holds no
 * state, so every instance returns the same values and no call order matters. Many texts carry
 * placeholders that nothing here fills, several keys pair a long text with a _SHORT_HELP one, and
 * some distinct keys share identical wording.
 */
using CodeEffects.Rule.Attributes;

namespace Jalterel.Rules.EvaluationObjects
{
  /// <summary>
  /// Declares no constructor, fields or methods, so new ResourceStrings() takes no arguments and
  /// needs no setup before any property is read. Reading a property only returns a string literal
  /// and changes nothing, so two instances give equal values on every property. Each key must stay
  /// unique, because two properties with the same name in one class do not compile.
  /// </summary>
  public class ResourceStrings
  {
    /// <summary>
    /// Every member pairs one Field attribute with one property, and every attribute in the class
    /// passes the same Group "Localizable Strings" and Filter "localized string", so only
    /// DisplayName varies from member to member. This text writes the threshold ten in words rather
    /// than as a token, and it ends with a trailing space that is kept as part of the value. The
    /// field label it quotes lacks the word "inspection" that the sublimit texts below include.
    /// </summary>
    [Field(DisplayName = "Items have a quantity greater than or equal to ten.  It is recommended that you verify these quantities are correct. If correct, check the \"Indicate why the result is to be ignored.\" field and provide an explanation. ", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_LARGE_QUANTITY_HELP => "CONTENTS_LARGE_QUANTITY_HELP";
    /// <summary>
    /// This DisplayName is repeated word for word on all six CONTENTS_SUBLIMITS keys. The keys stay
    /// distinct, so editing the text here leaves the other five unchanged, and each one has to be
    /// edited separately if they are to keep reading alike.
    /// </summary>
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_HELP => "CONTENTS_SUBLIMITS_BUSINESS_PROPERTY_HELP";
    /// <summary>
    /// The wording is identical to the other sublimit texts, so only the returned key with
    /// DOCUMENTS in it tells this message apart. Anything that needs to distinguish these messages
    /// has to compare keys, because the display text is the same for all six.
    /// </summary>
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_DOCUMENTS_HELP => "CONTENTS_SUBLIMITS_DOCUMENTS_HELP";
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_FIREARMS_HELP => "CONTENTS_SUBLIMITS_FIREARMS_HELP";
    /// <summary>
    /// The unqualified sublimit key carries the same text as its five qualified siblings. Choosing
    /// it or a qualified key changes only the string returned, not the wording.
    /// </summary>
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_HELP => "CONTENTS_SUBLIMITS_HELP";
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_JEWELRY_HELP => "CONTENTS_SUBLIMITS_JEWELRY_HELP";
    [Field(DisplayName = "Please verify that the items below are attributed to the correct coverage or sublimit.  If correct, check the \"Indicate why the inspection result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string CONTENTS_SUBLIMITS_MONEY_HELP => "CONTENTS_SUBLIMITS_MONEY_HELP";
    /// <summary>
    /// Has no placeholder, so the message carries no count, limit or item name and reads the same
    /// whatever set it off.
    /// </summary>
    [Field(DisplayName = "An issue exists with the items in the estimate. Please review the items and make a correction or enter a bypass note.", Group = "Localizable Strings", Filter = "localized string")]
    public string GENERIC_INSP_VIOLATION_HELP => "GENERIC_INSP_VIOLATION_HELP";
    [Field(DisplayName = "The insured's address is incomplete.  Please fill in the address.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_ADDRESS_HELP => "INSPECT_ADM_ADDRESS_HELP";
    /// <summary>
    /// The long form and the _SHORT_HELP form that follows are separate keys with separate texts.
    /// The short one is a reworded title rather than a cut-down copy, so changing one text leaves
    /// the other as it was.
    /// </summary>
    [Field(DisplayName = "You must make a Collaborated Estimates selection.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_COLLABORATED_ESTIMATES_HELP => "INSPECT_ADM_COLLABORATED_ESTIMATES_HELP";
    [Field(DisplayName = "Collaborated Estimates - Make a Selection", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_COLLABORATED_ESTIMATES_SHORT_HELP => "INSPECT_ADM_COLLABORATED_ESTIMATES_SHORT_HELP";
    /// <summary>
    /// Here the short text below is exactly the first sentence of this long text. Keeping that
    /// relation means editing both attributes together.
    /// </summary>
    [Field(DisplayName = "The date of loss is not valid.  Please enter a valid date.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_DATE_OF_LOSS_HELP => "INSPECT_ADM_DATE_OF_LOSS_HELP";
    [Field(DisplayName = "The date of loss is not valid.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_DATE_OF_LOSS_SHORT_HELP => "INSPECT_ADM_DATE_OF_LOSS_SHORT_HELP";
    /// <summary>
    /// This pair has the same shape as the collaborated-estimates pair above: a full sentence here
    /// and a title-style short text below, each under its own key.
    /// </summary>
    [Field(DisplayName = "You must make an Estimation Channel selection.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_ESTIMATION_CHANNEL_HELP => "INSPECT_ADM_ESTIMATION_CHANNEL_HELP";
    [Field(DisplayName = "Estimation Channel - Make a Selection", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_ESTIMATION_CHANNEL_SHORT_HELP => "INSPECT_ADM_ESTIMATION_CHANNEL_SHORT_HELP";
    [Field(DisplayName = "Roof Repair vs Replacement is incomplete.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ADM_ROOF_REPLACEMENT_HELP => "INSPECT_ADM_ROOF_REPLACEMENT_HELP";
    /// <summary>
    /// [MESSAGE_NUMBER] is a bracketed token, not a .NET composite format item, so string.Format
    /// would pass it through untouched. Nothing in this class replaces it, and the getter returns
    /// only the key. With a limit of 5 swapped in, the sentence would end "greater than 5."
    /// </summary>
    [Field(DisplayName = "This estimate contains air mover (fan) items with number of days greater than [MESSAGE_NUMBER].", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_AIR_MOVER_HAS_CALC_GREATER_THAN_LIMIT_HELP => "INSPECT_AIR_MOVER_HAS_CALC_GREATER_THAN_LIMIT_HELP";
    /// <summary>
    /// Has no placeholder, so the wording is fixed however many hip or ridge items are involved.
    /// </summary>
    [Field(DisplayName = "Possible duplication of roofing material: Hip/Ridge added in both waste and individual line item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_AUTO_HIP_ROOF_WASTE_HELP => "INSPECT_AUTO_HIP_ROOF_WASTE_HELP";
    /// <summary>
    /// The token sits inside "(... LF)", so a replacement supplies only the number while the unit
    /// LF stays in the text. For a wall length of 48, the tail would read "(48 LF)".
    /// </summary>
    [Field(DisplayName = "The total length of base shoe items exceeds the total lineal footage of the walls in this room ([MESSAGE_NUMBER] LF).  It is recommended that you eliminate or reduce one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BASEBOARD_HELP => "INSPECT_BASEBOARD_HELP";
    /// <summary>
    /// This text and the base shoe text above use the same token and unit but differ in their
    /// closing advice. They are separate keys, so a change to one wording does not carry over to
    /// the other.
    /// </summary>
    [Field(DisplayName = "The total length of base trim exceeds the lineal footage of the walls in this room ([MESSAGE_NUMBER] LF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BASETRIM_HELP => "INSPECT_BASETRIM_HELP";
    /// <summary>
    /// This text and the next one share the token. If both receive the same number N, their wording
    /// splits the trade count into N or more here and fewer than N below. For N = 3, a count of 3
    /// fits this sentence and a count of 2 fits the other.
    /// </summary>
    [Field(DisplayName = "[MESSAGE_NUMBER] or more labor trades are included in this estimate.    It is recommended that you apply O&P.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BEST_PRACTICES_3_HELP => "INSPECT_BEST_PRACTICES_3_HELP";
    /// <summary>
    /// There are four spaces before "It is recommended" here and in the text above. The attribute
    /// keeps them exactly as written.
    /// </summary>
    [Field(DisplayName = "Fewer than [MESSAGE_NUMBER] labor trades are included in this estimate.    It is recommended that you remove O&P.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BEST_PRACTICES_4_HELP => "INSPECT_BEST_PRACTICES_4_HELP";
    /// <summary>
    /// The quotation marks inside the text are escaped as \" in a regular string literal. Dropping
    /// one backslash ends the literal early, and the file no longer compiles.
    /// </summary>
    [Field(DisplayName = "A \"bi - fold door\" and \"bi - fold door track and hardware\" are present in this room. These items should not exist in the same room. It is recommended that you remove the \"bi - fold door track and hardware\" item and use the \"bi - fold door\" item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BIFOLD_DOORS_HELP => "INSPECT_BIFOLD_DOORS_HELP";
    /// <summary>
    /// Ends with two trailing spaces that are part of the attribute value. The Labor Minimums text
    /// further on ends the same way.
    /// </summary>
    [Field(DisplayName = "The Base Service Charges tab in Estimate Items has not yet been visited.  Please review the Base Service Charges shown below, and make changes if needed.  ", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_BSC_PAGE_VISITED_HELP => "INSPECT_BSC_PAGE_VISITED_HELP";
    /// <summary>
    /// The comparison is spelled with the HTML entity &amp;gt;= while the MT text further on uses a
    /// plain &gt;=. The C# literal stores those characters exactly as written, with no decoding in
    /// this class.
    /// </summary>
    [Field(DisplayName = "The following Line Item(s) violates one or more of the following CA Do Not Depreciate criteria: Life Expectancy is &gt;= 100 years, Life Expectancy is 0 or Blank, Unit of Measure is in hours.  To clear depreciation, select an item and change the depreciation to zero. You can also clear all items by right-clicking any item, then clicking Other Options and Clear All.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CA_ITEM_DEPRECIATED_HELP => "INSPECT_CA_ITEM_DEPRECIATED_HELP";
    /// <summary>
    /// Uses the same parenthesized token with LF as the trim texts, so the number put in is a wall
    /// length, not a cabinet count.
    /// </summary>
    [Field(DisplayName = "The length of cabinets exceeds the lineal footage of the walls in this room ([MESSAGE_NUMBER] LF).  It is recommended that you decrease the lineal footage or eliminate one or more of the cabinet items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CABINETRY_HELP => "INSPECT_CABINETRY_HELP";
    /// <summary>
    /// Here the token is followed by SF rather than LF, so the value that fills it is an area. For
    /// a 120 SF ceiling, the tail would read "(120 SF)".
    /// </summary>
    [Field(DisplayName = "The total quantity of acoustical Ceiling Tile, Ceiling Grid, or Ceiling Tile Furring exceeds the total area of the ceiling in this room ([MESSAGE_NUMBER] SF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CEILING_TILE_HELP => "INSPECT_CEILING_TILE_HELP";
    [Field(DisplayName = "The total length of chair rail exceeds the lineal footage of the walls in this room ([MESSAGE_NUMBER] LF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CHAIR_RAIL_HELP => "INSPECT_CHAIR_RAIL_HELP";
    /// <summary>
    /// {0:C} is a .NET composite format item. string.Format puts its first argument there using the
    /// currency format of the culture in effect, so a value of 500 renders as $500.00 under en-US.
    /// No argument is supplied anywhere in this class.
    /// </summary>
    [Field(DisplayName = "All applicable deductibles are {0:C}.  It is recommended that you review the deductibles before completing the estimate.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CHECK_DEDUCTIBLES_HELP => "INSPECT_CHECK_DEDUCTIBLES_HELP";
    /// <summary>
    /// The quoted item name is escaped the same way as in the bi-fold text, and the text has no
    /// placeholder.
    /// </summary>
    [Field(DisplayName = "Instead of having seal and paint items, it is recommended that you use the \"seal then paint\" item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COMBINE_SEAL_AND_PAINT_HELP => "INSPECT_COMBINE_SEAL_AND_PAINT_HELP";
    [Field(DisplayName = "This estimate contains components that have been flagged for price adjustment. Please review the components shown below and make changes if needed.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COMPONENT_DISCOUNTS_HELP => "INSPECT_COMPONENT_DISCOUNTS_HELP";
    [Field(DisplayName = "This estimate contains high, premium, and/or deluxe grade cabinet items.  Remove those or enter a by-pass note.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTAINS_HIGHER_GRADE_CABINET_ITEMS_HELP => "INSPECT_CONTAINS_HIGHER_GRADE_CABINET_ITEMS_HELP";
    [Field(DisplayName = "This estimate contains an emergency-service-call-during-business-hours item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTAINS_WTR_ESRVD_HELP => "INSPECT_CONTAINS_WTR_ESRVD_HELP";
    /// <summary>
    /// The limit of one is written into the sentence as a word, not a token, so no value passed
    /// along with the key can change it.
    /// </summary>
    [Field(DisplayName = "More than one content manipulation charge has been entered in this room. It is recommended that you remove all but one of these items and ensure that the quantity is not greater than one.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTENTS_HELP => "INSPECT_CONTENTS_HELP";
    /// <summary>
    /// The 30-day window is literal text with no placeholder, so the number shown always reads 30
    /// whatever value a rule uses.
    /// </summary>
    [Field(DisplayName = "This policy started less than 30 days ago. A loss this soon after the policy starts may indicate fraud.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTENTS_CLAIM_NEW_POLICY_HELP => "INSPECT_CONTENTS_CLAIM_NEW_POLICY_HELP";
    [Field(DisplayName = "The contents line item(s) do not have depreciation applied. It is recommended that you review the estimate, and if applicable, apply the appropriate depreciation to the item(s).", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTENTS_ITEMS_WITHOUT_DEPRECIATION_HELP => "INSPECT_CONTENTS_ITEMS_WITHOUT_DEPRECIATION_HELP";
    [Field(DisplayName = "This contents claim contains furniture and/or appliances, which may indicate fraud.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CONTENTS_WITH_FURNITURE_OR_APPLIANCES_HELP => "INSPECT_CONTENTS_WITH_FURNITURE_OR_APPLIANCES_HELP";
    /// <summary>
    /// The short text below is exactly the first sentence of this long one. The second sentence,
    /// about the total being reduced, appears only in the long form.
    /// </summary>
    [Field(DisplayName = "The Coverage Policy Limit(s) has been exceeded.  If the Limit is not modified the estimate total will be reduced, not to exceed the policy limit.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COVERAGE_LIMIT_OVERAGE_HELP => "INSPECT_COVERAGE_LIMIT_OVERAGE_HELP";
    [Field(DisplayName = "The Coverage Policy Limit(s) has been exceeded.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COVERAGE_LIMIT_OVERAGE_SHORT_HELP => "INSPECT_COVERAGE_LIMIT_OVERAGE_SHORT_HELP";
    /// <summary>
    /// Has no placeholder, so the message does not say which coverage has the blank name.
    /// </summary>
    [Field(DisplayName = "A coverage name is blank.  Please enter a coverage name.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COVERAGE_NAME_HELP => "INSPECT_COVERAGE_NAME_HELP";
    [Field(DisplayName = "Coverage sublimit aggregate amount exceeds policy limit.  Please adjust the sublimit amounts.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_COVERAGE_SUBLIMIT_VALUE_HELP => "INSPECT_COVERAGE_SUBLIMIT_VALUE_HELP";
    /// <summary>
    /// Measures against the ceiling perimeter instead of the wall footage, but it uses the same
    /// token-plus-LF pattern, so the value filled in is again a length.
    /// </summary>
    [Field(DisplayName = "The total length of crown molding exceeds the perimeter of the ceiling in this room ([MESSAGE_NUMBER] LF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CROWN_MOLDING_HELP => "INSPECT_CROWN_MOLDING_HELP";
    [Field(DisplayName = "A custom depreciation schedule was used. Please review all estimate items and verify that depreciation was applied correctly.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CUSTOM_DEPRECIATION_SCHEDULE_HELP => "INSPECT_CUSTOM_DEPRECIATION_SCHEDULE_HELP";
    /// <summary>
    /// {0} follows the colon directly with no space or line break, so whatever is put there has to
    /// bring its own spacing. string.Format would insert it exactly at that position.
    /// </summary>
    [Field(DisplayName = "The following form(s) have question(s) that must be answered:{0}", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_CUSTOM_FORMS_REQUIRED_QUESTS_ANSWERED_HELP => "INSPECT_CUSTOM_FORMS_REQUIRED_QUESTS_ANSWERED_HELP";
    /// <summary>
    /// The short text below is this text's first clause ending in a period. It leaves out the
    /// instruction to reset the deductible or the policy limit.
    /// </summary>
    [Field(DisplayName = "The deductible is greater than the policy limit, please reset deductible or policy limit.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_HELP => "INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_HELP";
    [Field(DisplayName = "The deductible is greater than the policy limit.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_SHORT_HELP => "INSPECT_DEDUCTIBLE_GREATER_THAN_POLICY_LIMIT_SHORT_HELP";
    /// <summary>
    /// Has the same shape as the air mover text: one token that fills in a day count. For a limit
    /// of 3, it ends "greater than 3."
    /// </summary>
    [Field(DisplayName = "This estimate contains dehumidifier items with number of days greater than [MESSAGE_NUMBER].", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DEHUMIDIFIER_HAS_CALC_GREATER_THAN_LIMIT_HELP => "INSPECT_DEHUMIDIFIER_HAS_CALC_GREATER_THAN_LIMIT_HELP";
    /// <summary>
    /// Has no placeholder. The hinge rule is stated entirely in the wording, so the text names no
    /// room or item.
    /// </summary>
    [Field(DisplayName = "There are items for door hinges in the same room as a pre-hung door.  Hinges are included in the price of a pre-hung door.  It is recommended you remove hinges from the estimate or use a door item which does not include hinges.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DOOR_HARDWARE_HINGES_HELP => "INSPECT_DOOR_HARDWARE_HINGES_HELP";
    [Field(DisplayName = "There is an item to remove the door and one to remove the door hardware in the same room. If the door is removed the hardware is discarded at the same time. It is recommended that you eliminate the door hardware removal item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DOOR_HARDWARE_REMOVAL_HELP => "INSPECT_DOOR_HARDWARE_REMOVAL_HELP";
    /// <summary>
    /// This is the only Deductible Reduction text here without a closing period. The attribute
    /// keeps the value as written.
    /// </summary>
    [Field(DisplayName = "The Deductible Reduction Amount has been selected but has not been applied to all Coverage types", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRA_APPLIED_TO_ALL_COVERAGES_HELP => "INSPECT_DRA_APPLIED_TO_ALL_COVERAGES_HELP";
    [Field(DisplayName = "The Deductible Reduction Amount has been utilized and the value of the Deductible Reduction Amount exceeds the maximum allowable value. Please review and update amount.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRA_OVER_MAXIMUM_HELP => "INSPECT_DRA_OVER_MAXIMUM_HELP";
    /// <summary>
    /// The text is independent of the limit overage keys above even though it also concerns an
    /// exceeded policy limit. Each key carries its own wording.
    /// </summary>
    [Field(DisplayName = "Policy Limit exceeded.  Review Claim Info and verify if Deductible Reduction Amount applies.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRA_POLICY_OVER_LIMITS_HELP => "INSPECT_DRA_POLICY_OVER_LIMITS_HELP";
    [Field(DisplayName = "The Deductible Reduction Amount has been utilized and the value of the Deductible Reduction Amount could potentially change prior to payment of this claim.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRA_UTILIZED_HELP => "INSPECT_DRA_UTILIZED_HELP";
    [Field(DisplayName = "The same room used DRY PATCHJ and DRY LF*. Please remove one of the items from the same room.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRY_PATCHJ_ITEMS_HELP => "INSPECT_DRY_PATCHJ_ITEMS_HELP";
    /// <summary>
    /// This wording is identical to the INSPECT_PLASTER_HELP text further on. The two keys are
    /// separate, so editing one leaves the other unchanged.
    /// </summary>
    [Field(DisplayName = "The square feet of drywall and plaster exceed the area of the walls and ceiling in this room ([MESSAGE_NUMBER] SF).  It is recommended you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRYWALL_PLASTER_HELP => "INSPECT_DRYWALL_PLASTER_HELP";
    /// <summary>
    /// This wording is identical to the INSPECT_WALLBOARD_WALLPAPER_HELP text further on, token and
    /// all. Only the returned key differs.
    /// </summary>
    [Field(DisplayName = "The square feet of drywall and/or wallpaper to be removed in this room exceeds the square feet of the walls and ceiling ([MESSAGE_NUMBER] SF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DRYWALL_WALLPAPER_HELP => "INSPECT_DRYWALL_WALLPAPER_HELP";
    /// <summary>
    /// The quoted term is escaped with \" like the other quoted item names, and the text has no
    /// placeholder.
    /// </summary>
    [Field(DisplayName = "Multiple \"Minimum Charge\" items are using the same labor code, or have a quantity greater than 1. It is recommended that you either change one of the items using this labor code to a non-minimum item, or reduce the quantity.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_DUPLICATE_MINIMUMS_HELP => "INSPECT_DUPLICATE_MINIMUMS_HELP";
    [Field(DisplayName = "In order to run ECS Download the estimate will need to be closed and reopened. Any existing administrative information (insured name, address etc.) will be overwritten with the data downloaded. Click the ECS Download button to continue.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ECS_DOWNLOAD_HELP => "INSPECT_ECS_DOWNLOAD_HELP";
    [Field(DisplayName = "Please verify that the items below are attributed to a coverage or sublimit.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_EMPTY_COVERAGE_HELP => "INSPECT_EMPTY_COVERAGE_HELP";
    /// <summary>
    /// The token here is an upper bound that is not reached. If it is filled with 5, the advice
    /// asks for fewer than 5 minimum charges, which means at most 4.
    /// </summary>
    [Field(DisplayName = "There are excessive minimum charge items.  It is recommended that you reduce the number of minimum charges to less than [MESSAGE_NUMBER].", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_EXCESS_MIN_CHARGES_HELP => "INSPECT_EXCESS_MIN_CHARGES_HELP";
    [Field(DisplayName = "The number of exterior doors does not match the number of locksets.  It is recommended that you add or remove the appropriate item(s) so every exterior door has a corresponding exterior lockset.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_EXT_DOOR_AND_LOCKSET_HELP => "INSPECT_EXT_DOOR_AND_LOCKSET_HELP";
    [Field(DisplayName = "An \"exterior lockset\" or \"deadbolt\" and an \"exterior lockset with deadbolt\" are present in this room.  These items should not exist in the same grouping member. It is recommended that you remove the \"exterior lockset\" and \"deadbolt\" items and use the \"exterior lockset with deadbolt\" item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_EXT_LOCKSET_AND_DB_HELP => "INSPECT_EXT_LOCKSET_AND_DB_HELP";
    /// <summary>
    /// {TOL} is a named brace token. string.Format accepts only numeric indexes inside braces and
    /// throws FormatException on it, so this text cannot go through string.Format until the token
    /// has been replaced. The token also sits inside single quotes that stay in the output.
    /// </summary>
    [Field(DisplayName = "This estimate has a type of loss of '{TOL}', and a factor greater than zero.  Please consider changing the factor, or the type of loss, or enter a by-pass note.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FACTOR_AND_TYPE_OF_LOSS_HELP => "INSPECT_FACTOR_AND_TYPE_OF_LOSS_HELP";
    [Field(DisplayName = "The policy limit and/or deductible has not been set for coverage.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP => "INSPECT_FEMA_FLOOD_POLICY_LIMIT_AND_DEDUCTIBLE_HELP";
    /// <summary>
    /// Has no placeholder, so the list of items has to be shown apart from this text.
    /// </summary>
    [Field(DisplayName = "The following Florida estimate item(s) have Depreciation.  Please review to determine if depreciation should be applied.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FL_ITEM_DEPRECIATED_HELP => "INSPECT_FL_ITEM_DEPRECIATED_HELP";
    /// <summary>
    /// There is a space between the token and "SF )", so a replacement of 90 gives "(90 SF )"
    /// exactly as spaced.
    /// </summary>
    [Field(DisplayName = "The square feet of floor covering and/or underlayment to be removed in this room exceeds the area of floor ([MESSAGE_NUMBER] SF ). It is recommended that you decrease, eliminate or modify the activity of one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FLOOR_REMOVAL_HELP => "INSPECT_FLOOR_REMOVAL_HELP";
    [Field(DisplayName = "The square feet of underlayment exceed the area of floor in this room ([MESSAGE_NUMBER] SF).  It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FLOOR_UNDERLAYMENT_HELP => "INSPECT_FLOOR_UNDERLAYMENT_HELP";
    /// <summary>
    /// The 15% waste allowance is part of the sentence, not a token. For a 200 SF floor, the text
    /// implies a ceiling of 230 SF, yet only the 200 comes through the token.
    /// </summary>
    [Field(DisplayName = "The total quantity for floor coverings exceeds the area of floor in this room ([MESSAGE_NUMBER] SF), plus 15% for waste. It is recommended that you review the floor coverings in this room to determine if it is necessary to decrease and/or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_FLOORING_HELP => "INSPECT_FLOORING_HELP";
    [Field(DisplayName = "General Contractor's Overhead and Profit (GCO&P) has not been included in your estimate.  Please review to determine if General Contractor's Overhead and Profit should be included as per our Operation Guides.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_GENERAL_CONTRACTOR_OP_HELP => "INSPECT_GENERAL_CONTRACTOR_OP_HELP";
    /// <summary>
    /// A percent sign follows the token directly, so the value put in should be a bare number.
    /// Filling it with 10 gives "greater than 10%."
    /// </summary>
    [Field(DisplayName = "The waste for all combined hardwood and laminate flooring items for this estimate is greater than [MESSAGE_NUMBER]%.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_HARDWOOD_AND_LAMINATE_WASTE_GREATER_THAN_LIMIT_HELP => "INSPECT_HARDWOOD_AND_LAMINATE_WASTE_GREATER_THAN_LIMIT_HELP";
    [Field(DisplayName = "This estimate contains items that are either different from or not contained in the selected price list.  Please remove them or enter a by-pass note.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_HAS_IMPORTED_LINE_ITEMS_HELP => "INSPECT_HAS_IMPORTED_LINE_ITEMS_HELP";
    [Field(DisplayName = "The number of interior doors does not match the number of locksets. It is recommended that you add or remove the appropriate item(s) so every door has a corresponding lockset.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_INT_DOOR_AND_LOCKSET_HELP => "INSPECT_INT_DOOR_AND_LOCKSET_HELP";
    [Field(DisplayName = "Estimate contains Vendor Invoice Supplements for which there are no original Vendor Invoices.  Please correct these supplemental estimates before completing the estimate.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_INVOICE_SUPPLEMENTS_HELP => "INSPECT_INVOICE_SUPPLEMENTS_HELP";
    [Field(DisplayName = "Is LANNERA being used for this estimate?", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LANNERA_CHECK_HELP => "INSPECT_LANNERA_CHECK_HELP";
    /// <summary>
    /// Ends with two trailing spaces, matching the Base Service Charges text, and like that text it
    /// has no placeholder.
    /// </summary>
    [Field(DisplayName = "The Labor Minimums tab in Estimate Items has not yet been visited.  Please review the Labor Minimums shown below, and make changes if needed.  ", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LABOR_MINIMUMS_PAGE_VISITED_HELP => "INSPECT_LABOR_MINIMUMS_PAGE_VISITED_HELP";
    [Field(DisplayName = "Please add some items to this estimate.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LACK_OF_ITEMS_HELP => "INSPECT_LACK_OF_ITEMS_HELP";
    /// <summary>
    /// The 20-character limit is literal text, not a token. The short text below drops that limit
    /// and also has no closing period.
    /// </summary>
    [Field(DisplayName = "The adjuster file number is empty or too long. Please input a valid adjuster file number, up to 20 characters long.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LOSS_INFO_ADJ_FILE_NO_HELP => "INSPECT_LOSS_INFO_ADJ_FILE_NO_HELP";
    [Field(DisplayName = "The adjuster file number is empty or too long", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LOSS_INFO_ADJ_FILE_NO_SHORT_HELP => "INSPECT_LOSS_INFO_ADJ_FILE_NO_SHORT_HELP";
    [Field(DisplayName = "The policy number is not valid.  Please enter a valid policy number.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LOSS_INFO_POLICY_NUM_HELP => "INSPECT_LOSS_INFO_POLICY_NUM_HELP";
    /// <summary>
    /// Like the deductible text, {0:C} formats its argument as currency under the current culture.
    /// A value of 1000 would read $1,000.00 under en-US.
    /// </summary>
    [Field(DisplayName = "The unit cost of an item has been modified and exceeds {0:C}.  It is recommended that you review the unit cost of the item in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_LUMP_SUM_HELP => "INSPECT_LUMP_SUM_HELP";
    /// <summary>
    /// {0} is sandwiched between a colon and "Please" with no spacing on either side. Whatever
    /// fills it has to supply the separators, or the form names run into the next sentence.
    /// </summary>
    [Field(DisplayName = "The following custom form(s) must be included in the estimate:{0}Please add and complete the required form(s).", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_MANDATORY_CUSTOM_FORMS_INCLUDED_HELP => "INSPECT_MANDATORY_CUSTOM_FORMS_INCLUDED_HELP";
    [Field(DisplayName = "Flooring items exist that should have waste.  It is recommended that you enter a waste percentage in the waste field, or click the 'Fill with defaults button' to add the default waste percentage.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_MASTER_WASTE_HELP => "INSPECT_MASTER_WASTE_HELP";
    [Field(DisplayName = "A minimum item (that includes materials) and another item of the same category have been added to the estimate.  It is recommended that you remove the minimum charge item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_MIN_CHARGE_CAT_CODE_HELP => "INSPECT_MIN_CHARGE_CAT_CODE_HELP";
    /// <summary>
    /// Apart from the state abbreviation, this text matches the CA text above. It writes &gt;= as
    /// plain characters where the CA text uses the entity form.
    /// </summary>
    [Field(DisplayName = "The following Line Item(s) violates one or more of the following MT Do Not Depreciate criteria: Life Expectancy is >= 100 years, Life Expectancy is 0 or Blank, Unit of Measure is in hours.  To clear depreciation, select an item and change the depreciation to zero. You can also clear all items by right-clicking any item, then clicking Other Options and Clear All.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_MT_ITEM_DEPRECIATED_HELP => "INSPECT_MT_ITEM_DEPRECIATED_HELP";
    [Field(DisplayName = "This loss was off-site and contains electronics or jewelry. This may indicate fraud.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_OFFSITE_THEFT_ELECTRONICS_JEWELRY_HELP => "INSPECT_OFFSITE_THEFT_ELECTRONICS_JEWELRY_HELP";
    [Field(DisplayName = "This contents loss was on-site but the claim has no building unit. This may indicate fraud.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ONSITE_CONTENTS_CLAIM_WITHOUT_BUILDING_UNIT_HELP => "INSPECT_ONSITE_CONTENTS_CLAIM_WITHOUT_BUILDING_UNIT_HELP";
    /// <summary>
    /// [MESSAGE_STRING] is the only string-valued bracket token in the class. It stands inside
    /// parentheses, so the value put in, such as a category list, appears between them.
    /// </summary>
    [Field(DisplayName = "Overhead or Profit exists on items belonging to a category which may not require the application of Overhead or Profit, ([MESSAGE_STRING]).  Please review the appropriateness of Overhead and Profit for these items.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_HELP => "INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE_HELP";
    /// <summary>
    /// The long text repeats the drywall and plaster wording above. The short form below drops the
    /// parenthesized token, so it needs no replacement value.
    /// </summary>
    [Field(DisplayName = "The square feet of drywall and plaster exceed the area of the walls and ceiling in this room ([MESSAGE_NUMBER] SF).  It is recommended you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_PLASTER_HELP => "INSPECT_PLASTER_HELP";
    [Field(DisplayName = "The square feet of drywall and plaster exceed the area of the walls and ceiling in this room.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_PLASTER_SHORT_HELP => "INSPECT_PLASTER_SHORT_HELP";
    [Field(DisplayName = "This room contains a pocket door and more locksets than typical doors.  A pocket door does not require a lockset. It is recommended that you remove the extra lockset(s).", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_POCKET_DOOR_AND_LCKSET_HELP => "INSPECT_POCKET_DOOR_AND_LCKSET_HELP";
    /// <summary>
    /// The wording equals the first sentence of the INSPECT_RESET_DOORS_AND_HW_HELP text further
    /// on, while no long key with the REFIT_DOORS stem exists in this class.
    /// </summary>
    [Field(DisplayName = "There is an item to detach and reset the door and one to detach and reset the door hardware in the same room.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REFIT_DOORS_AND_HW_SHORT_HELP => "INSPECT_REFIT_DOORS_AND_HW_SHORT_HELP";
    /// <summary>
    /// This wording is identical to the INSPECT_RESET_LIGHT_FIXTURES_HELP text further on. The two
    /// keys are distinct, so one may be edited without the other.
    /// </summary>
    [Field(DisplayName = "Item(s) exist to detach and reset a recessed, hanging light and/or ceiling fan in a room that is to be painted.  It is recommended that you eliminate the resetting and detaching of any of the light fixture items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REFIT_LIGHT_FIXTURES_HELP => "INSPECT_REFIT_LIGHT_FIXTURES_HELP";
    /// <summary>
    /// The short text is this pair's first sentence. The key it belongs to is spelled exactly as
    /// shown below.
    /// </summary>
    [Field(DisplayName = "Item(s) exist to detach and reset a recessed, hanging light and/or ceiling fan in a room that is to be painted.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELINSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELP => "INSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELINSPECT_REFIT_LIGHT_FIXTURES_SHORT_HELP";
    /// <summary>
    /// The short form below keeps the first sentence and rewords the second one shorter, dropping
    /// the closing remark about no additional effort.
    /// </summary>
    [Field(DisplayName = "Removing and refitting a toilet seat has been specified within room. This room already has a toilet being removed and refit.  Refitting the toilet seat takes no additional effort.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REFIT_TOILET_AND_SEAT_HELP => "INSPECT_REFIT_TOILET_AND_SEAT_HELP";
    [Field(DisplayName = "Removing and refitting a toilet seat has been specified within room. This room already has a toilet being refit.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REFIT_TOILET_AND_SEAT_SHORT_HELP => "INSPECT_REFIT_TOILET_AND_SEAT_SHORT_HELP";
    /// <summary>
    /// Has no placeholder. The sink text, the two toilet texts and the faucet text that follow
    /// share one sentence pattern, but each is a separate literal.
    /// </summary>
    [Field(DisplayName = "Removing a garbage disposer or faucet has been specified within room. This room already has a sink being removed.  Removing the garbage disposer or faucet takes no additional effort.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REMOVE_SINK_AND_HDWARE_HELP => "INSPECT_REMOVE_SINK_AND_HDWARE_HELP";
    [Field(DisplayName = "Removing a toilet seat has been specified within room. This room already has a toilet being removed.  Removing the toilet seat takes no additional effort.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REMOVE_TOILET_AND_SEAT_HELP => "INSPECT_REMOVE_TOILET_AND_SEAT_HELP";
    [Field(DisplayName = "There is an item to detach and reset the door and one to detach and reset the door hardware in the same room.  Detaching and resetting the hardware takes no additional effort.  It is recommended that you eliminate the door hardware detach and reset item.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESET_DOORS_AND_HW_HELP => "INSPECT_RESET_DOORS_AND_HW_HELP";
    [Field(DisplayName = "The total length of staining and finishing trim, plus the resetting of trim exceeds the total lineal footage of the walls in this room ([MESSAGE_NUMBER] LF).  It is recommended that you decrease and/or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESET_INT_TRIM_HELP => "INSPECT_RESET_INT_TRIM_HELP";
    [Field(DisplayName = "Item(s) exist to detach and reset a recessed, hanging light and/or ceiling fan in a room that is to be painted.  It is recommended that you eliminate the resetting and detaching of any of the light fixture items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESET_LIGHT_FIXTURES_HELP => "INSPECT_RESET_LIGHT_FIXTURES_HELP";
    [Field(DisplayName = "Detaching and resetting a faucet has been specified within room.  This room already has a sink being detached and reset.  Detaching and resetting the faucet takes no additional effort.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESET_SINK_AND_HW_HELP => "INSPECT_RESET_SINK_AND_HW_HELP";
    [Field(DisplayName = "Detaching and resetting a toilet seat has been specified within room.  This room already has a toilet being detached and reset.  Detaching and resetting the toilet seat takes no additional effort.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESET_TOILET_AND_SEAT_HELP => "INSPECT_RESET_TOILET_AND_SEAT_HELP";
    /// <summary>
    /// The comparison is stated as equality of square footage rather than a threshold, and no token
    /// carries the figure.
    /// </summary>
    [Field(DisplayName = "The square footage of non-salvageable flooring tear-out equals the square footage of floor covering removal in this room. It is recommended that you remove the floor covering removal items.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESTORE_FLOORING_OVERLAP_HELP => "INSPECT_RESTORE_FLOORING_OVERLAP_HELP";
    [Field(DisplayName = "The square footage (SF) of non-salvageable drywall tear out equals the square footage of drywall removal items in this room. It is recommended that you remove the DRY removal items.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESTORED_DRYWALL_OVERLAP_HELP => "INSPECT_RESTORED_DRYWALL_OVERLAP_HELP";
    [Field(DisplayName = "Restored material information should be entered for one WTR EXT item per room.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESTORED_MATERIAL_HELP => "INSPECT_RESTORED_MATERIAL_HELP";
    /// <summary>
    /// {EXT} and {LIN} are two named brace tokens, and each must be replaced before display. With
    /// 120 extracted and 100 on the line item, the sentence reads "(120 SF) is greater than the
    /// line item quantity (100 SF)".
    /// </summary>
    [Field(DisplayName = "The total amount of flooring material being extracted ({EXT} SF) is greater than the line item quantity ({LIN} SF).  It is recommended that you remove or decrease one or more of the restored material extraction amounts.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RESTORED_MATERIAL_QUANTITY_HELP => "INSPECT_RESTORED_MATERIAL_QUANTITY_HELP";
    [Field(DisplayName = "The square footage of rewire items or rough plumbing items exceeds the area of this room ([MESSAGE_NUMBER] SF).  It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_REWIRE_ROUGHPLUMBING_HELP => "INSPECT_REWIRE_ROUGHPLUMBING_HELP";
    /// <summary>
    /// Has no placeholder, so the amount that counts as substantial is not shown in the message.
    /// </summary>
    [Field(DisplayName = "The estimate contains a substantial amount of roofing materials to be removed/replaced/detached/reset. It is recommended that you review the necessity of ridge cap replacement.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_RIDGE_CAP_HELP => "INSPECT_RIDGE_CAP_HELP";
    [Field(DisplayName = "This policy has an ACV roof endorsement.  Roofing items exist that may require non-recoverable depreciation.  Please review the policy, age/condition of the roofing items, and the estimate to ensure depreciation is applied appropriately.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_ACV_DEPRECIATION_HELP => "INSPECT_ROOFING_ACV_DEPRECIATION_HELP";
    [Field(DisplayName = "Roofing felt was added to this roof even though the items used already include felt.  It is recommended that you remove the felt item(s) from the roof or use items that do not include felt in their price.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_FELT_OVERLAP_HELP => "INSPECT_ROOFING_FELT_OVERLAP_HELP";
    [Field(DisplayName = "There are multiple roofing items included in the estimate. The roof \"Factor\" is not applied consistently to each of these items. Please review the roofing line items and ensure the roof schedule application is correct.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_HAS_BOTH_FACTOR_AND_NONFACTOR_HELP => "INSPECT_ROOFING_HAS_BOTH_FACTOR_AND_NONFACTOR_HELP";
    [Field(DisplayName = "A separate dumpster item and a \"tear off, haul, and dispose\" roofing item, which includes a dumpster, exist in the estimate.  It is recommended that you remove the separate dumpster item, or change the roofing item to one that does not include hauling off the removed material, (no haul off). ", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_HELP => "INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_HELP";
    [Field(DisplayName = "A separate dumpster item and a \"tear off, haul, and dispose\" roofing item exist in the estimate.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_SHORT_HELP => "INSPECT_ROOFING_HAUL_OFF_AND_DUMPSTER_SHORT_HELP";
    /// <summary>
    /// The note about the unit is literal: 1 SQ equals 100 square feet, so a 25 SQ removal stands
    /// for 2,500 square feet. The text has no token for either amount.
    /// </summary>
    [Field(DisplayName = "The amount of roofing material being removed is greater than or equal to the amount of roofing material being replaced.  Typically, the replacement amount should be more due to material waste.  It is recommended that you set the removal item(s) to the roof's actual surface area, and the replace item(s) to the roof's surface area plus an appropriate estimated waste.  Note:  Unit of measure is 'SQ', (1 SQ = 100 square feet).", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_HELP => "INSPECT_ROOFING_HELP";
    [Field(DisplayName = "The waste for all combined roofing items for this estimate is greater than [MESSAGE_NUMBER]%.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ROOFING_WASTE_GREATER_THAN_LIMIT_HELP => "INSPECT_ROOFING_WASTE_GREATER_THAN_LIMIT_HELP";
    [Field(DisplayName = "The square footage for \"Seal\" and \"Seal and Paint\" exceeds the area of walls and ceiling in this room ([MESSAGE_NUMBER] SF ).  It is recommended you remove or decrease some of the values in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SEAL_AND_PAINT_HELP => "INSPECT_SEAL_AND_PAINT_HELP";
    /// <summary>
    /// Compares combined barrier and felt area with roof area. The token is followed by SF, so it
    /// takes an area value.
    /// </summary>
    [Field(DisplayName = "The square feet of ice & water barrier items and roofing felt exceed the area of roof ([MESSAGE_NUMBER] SF).  It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SHIELD_FELT_HELP => "INSPECT_SHIELD_FELT_HELP";
    [Field(DisplayName = "Flooring items are required to use a flooring algorithm in the calculation. It is recommended that you use \"FLR_RPL\" for the replace action, and \"FLR_RMV\" for the remove action on flooring items.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SKETCH_FLOOR_CALC_HELP => "INSPECT_SKETCH_FLOOR_CALC_HELP";
    /// <summary>
    /// The token appears twice in this sentence. A replacement has to cover both occurrences, which
    /// String.Replace does because it replaces every match. With 10, both spots read 10%.
    /// </summary>
    [Field(DisplayName = "Roofing items applied to a Gable/Gambrel roof are required to have [MESSAGE_NUMBER]% waste. It is recommended that you add [MESSAGE_NUMBER]% waste to this item using the item property editor or as a factor in the calculation.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SKETCH_ROOF_GABLE_WASTE_HELP => "INSPECT_SKETCH_ROOF_GABLE_WASTE_HELP";
    /// <summary>
    /// This is the Hip/Dutch Hip twin of the Gable text above. It likewise has two token
    /// occurrences that must both be replaced.
    /// </summary>
    [Field(DisplayName = "Roofing items applied to a Hip/Dutch Hip roof are required to have [MESSAGE_NUMBER]% waste. It is recommended that you add [MESSAGE_NUMBER]% waste to this item using the item property editor or as a factor in the calculation.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SKETCH_ROOF_HIP_WASTE_HELP => "INSPECT_SKETCH_ROOF_HIP_WASTE_HELP";
    [Field(DisplayName = "There is no waste applied to a roofing item. It is recommended that you apply waste to roofing items using the item property editor or as a factor in the calculation.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SKETCH_ROOF_NO_WASTE_HELP => "INSPECT_SKETCH_ROOF_NO_WASTE_HELP";
    /// <summary>
    /// The 7/12 slope is written into the sentence, not supplied through a token, so the wording
    /// stays at 7/12 whatever slope a rule checks.
    /// </summary>
    [Field(DisplayName = "Roofing and/or roof sheathing material line items were added to a roof with a slope of 7/12 or higher. It is recommended that you review the necessity of steep charges.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_STEEP_SLOPE_HELP => "INSPECT_STEEP_SLOPE_HELP";
    /// <summary>
    /// The $2500 figure is literal text with no placeholder, so it reads the same regardless of any
    /// threshold applied elsewhere.
    /// </summary>
    [Field(DisplayName = "The structural line item(s) do not have depreciation applied and the RCV of the estimate exceeds $2500. It is recommended that you review the estimate, and if applicable, apply the appropriate depreciation to the item(s). If the line item(s) is/are new, change the Condition of the line item(s) to \"New\".", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_STRUCTURAL_ITEMS_WITHOUT_DEPRECIATION_HELP => "INSPECT_STRUCTURAL_ITEMS_WITHOUT_DEPRECIATION_HELP";
    /// <summary>
    /// A literal dollar sign comes before the token, so the value put in should be a bare number. A
    /// value of 1500 gives "$1500." without thousands grouping, unlike the {0:C} texts.
    /// </summary>
    [Field(DisplayName = "The total cost of all ELE items is greater than $[MESSAGE_NUMBER].", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SUM_OF_ELE_ITEMS_GREATER_THAN_LIMIT_HELP => "INSPECT_SUM_OF_ELE_ITEMS_GREATER_THAN_LIMIT_HELP";
    /// <summary>
    /// Has the same $-then-token shape as the ELE text, so the value supplied should likewise omit
    /// its own currency symbol.
    /// </summary>
    [Field(DisplayName = "The total cost of all HVAC items is greater than $[MESSAGE_NUMBER].", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_SUM_OF_HVC_ITEMS_GREATER_THAN_LIMIT_HELP => "INSPECT_SUM_OF_HVC_ITEMS_GREATER_THAN_LIMIT_HELP";
    /// <summary>
    /// The count of three and the 12-month window are both written into the sentence with no token.
    /// </summary>
    [Field(DisplayName = "This policyholder has had three or more claims within the past 12 months. This frequency of claims activity may indicate fraud.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_THREE_CLAIMS_IN_ONE_YEAR_HELP => "INSPECT_THREE_CLAIMS_IN_ONE_YEAR_HELP";
    /// <summary>
    /// {TIME} is another named brace token, so this text cannot go through string.Format either
    /// until the token has been replaced.
    /// </summary>
    [Field(DisplayName = "The time contacted field and the time inspected field must be set to a valid time.  Please set the time(s) to {TIME} or later.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_TIMEINSPECTED_TIMECONTACTED_HELP => "INSPECT_TIMEINSPECTED_TIMECONTACTED_HELP";
    [Field(DisplayName = "Top rail was added even though the items used already include top rail. It is recommended that you remove the top rail or use items that do not include top rail in their price.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_TOP_RAIL_HELP => "INSPECT_TOP_RAIL_HELP";
    [Field(DisplayName = "You have a grouping containing underlayment, laminate flooring, and snap lock laminate flooring. Removing the underlayment item will resolve this issue.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_UNDERLAYMENT_WITH_LAMINATE_AND_SNAPLOCK_LAMINATE_HELP => "INSPECT_UNDERLAYMENT_WITH_LAMINATE_AND_SNAPLOCK_LAMINATE_HELP";
    [Field(DisplayName = "This policy has a Roof Schedule Endorsement. Roofing items exist that do not have a schedule applied. Please review the policy and the estimate to ensure the Roof Schedule is applied appropriately.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_UNFACTORED_RFG_ITEMS_HELP => "INSPECT_UNFACTORED_RFG_ITEMS_HELP";
    /// <summary>
    /// The short form below is exactly the first sentence of this text, and the advice to correct
    /// or remove items appears only in the long form.
    /// </summary>
    [Field(DisplayName = "The estimate contains upgrade items with a total amount that is less than the item(s) they upgrade.  These upgrade items will not contribute to the estimate totals and may result in inaccuracies.  It is recommended that you correct or remove these items, or carefully review your estimate totals.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_UPGRADE_ITEMS_HELP => "INSPECT_UPGRADE_ITEMS_HELP";
    [Field(DisplayName = "The estimate contains upgrade items with a total amount that is less than the item(s) they upgrade.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_UPGRADE_ITEMS_SHORT_HELP => "INSPECT_UPGRADE_ITEMS_SHORT_HELP";
    [Field(DisplayName = "A coverage type is not valid.  Please enter a valid coverage type.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_VALID_COVERAGE_TYPE_HELP => "INSPECT_VALID_COVERAGE_TYPE_HELP";
    [Field(DisplayName = "A tax jurisdiction must be selected.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_VALIDTAXJURISDICTION_HELP => "INSPECT_VALIDTAXJURISDICTION_HELP";
    /// <summary>
    /// Has no placeholder. The text speaks of the estimate as a whole, not of a single room.
    /// </summary>
    [Field(DisplayName = "The estimate contains line items for vinyl flooring. It is recommended that you review the necessity to replace the underlayment, it is generally removed together with the vinyl flooring. It would be an overlap to replace and prep new underlayments.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_VINYL_FLOORING_UNDERLAYMENT_HELP => "INSPECT_VINYL_FLOORING_UNDERLAYMENT_HELP";
    /// <summary>
    /// Covers wallpaper, paneling, tile and paint together against one area token, so the number
    /// put in is the combined wall and ceiling area.
    /// </summary>
    [Field(DisplayName = "The square footage of wallpaper, paneling, tile, and/or paint exceeds the area of the walls and ceiling in this room ([MESSAGE_NUMBER] SF).  It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_WALL_COVER_HELP => "INSPECT_WALL_COVER_HELP";
    /// <summary>
    /// Compares two item quantities directly, so it carries no token and needs no value.
    /// </summary>
    [Field(DisplayName = "The quantity for the additional charge to remove non-strippable wallpaper exceeds the quantity of wallpaper being removed in this room. It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_WALL_COVER2_HELP => "INSPECT_WALL_COVER2_HELP";
    /// <summary>
    /// The short form below drops the parenthesized token, so only this long text needs a
    /// replacement value.
    /// </summary>
    [Field(DisplayName = "The square feet of drywall and/or wallpaper to be removed in this room exceeds the square feet of the walls and ceiling ([MESSAGE_NUMBER] SF). It is recommended that you decrease or eliminate one or more of the items in question.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_WALLBOARD_WALLPAPER_HELP => "INSPECT_WALLBOARD_WALLPAPER_HELP";
    [Field(DisplayName = "The square feet of drywall and/or wallpaper to be removed in this room exceeds the square feet of the walls and ceiling.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_WALLBOARD_WALLPAPER_SHORT_HELP => "INSPECT_WALLBOARD_WALLPAPER_SHORT_HELP";
    /// <summary>
    /// The last key in the class. Its quoted field label matches the first text's wording rather
    /// than the sublimit texts, and its DisplayName contains "It is recommended" twice, both kept
    /// as written.
    /// </summary>
    [Field(DisplayName = "Items have a quantity or unit price of zero.  It is recommended that you increase the quantity or unit price of the items in question. It is recommended that you verify these quantities are correct. If correct, check the \"Indicate why the result is to be ignored.\" field and provide an explanation.", Group = "Localizable Strings", Filter = "localized string")]
    public string INSPECT_ZERO_QUANTITY_HELP => "INSPECT_ZERO_QUANTITY_HELP";
  }
}
