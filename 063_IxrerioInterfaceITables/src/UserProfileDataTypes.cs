/*
 * Translates UserProfileDataType values to and from the strings stored for them, using one switch
 * in each direction over a shared set of private constants. UserProfileDataUtilities joins
 * profile, user, the type string and code with '|' into a unique key, so that key depends on
 * EnumToString. A type must appear in both switches to round-trip. A type listed only in
 * EnumToString would be written under its string but read back as Unknown.
 */
namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Manages all <see cref="UserProfileDataType"/> tables.
    /// </summary>
    public class UserProfileDataTypes
    {
        // Private constants.
        
        private const string TYPE_THIRD_PARTY_SETTINGS      = "3rdPartySettings",
                             TYPE_EST_FILTER_CRITERIA       = "EstFilterCriteria",
                             TYPE_PROJECT_DEFAULTS          = "ProjDefaults",
                             TYPE_PERMITS_FEES_DEFAULTS     = "PermitsFeesDefaults",
                             TYPE_WORK_ORDER_DEF_CAT_PERCENT= "WODefCatPercent",
                             TYPE_PT_OPTIONS                = "PTOptions",
                             TYPE_LAST_USED_VALUES          = "LastUsedValues",
                             TYPE_USER_SETTINGS             = "UserSettings",
                             TYPE_XT_SETTINGS               = "XTSettings",
                             TYPE_SKETCH_OPTIONS            = "SketchOptions",
                             TYPE_REGION_SETTINGS           = "RegionSettings",
                             TYPE_ESTIMATE_UI               = "EstimateUI",
                             TYPE_PRICE_ADJUSTMENTS         = "PriceAdjustments",
                             TYPE_EXCEL_IMPORT_OPTIONS      = "ExcelImportOptions",
                             TYPE_COVERAGE                  = "Coverage";
        
        // Static methods.
        
        public static string               EnumToString(UserProfileDataType type)
        {
            // Each case returns one constant; values with no case, such as Unknown, fall through
            // to the null below.
            switch (type)
            {
                case UserProfileDataType.ThirdPartySettings:
                    return TYPE_THIRD_PARTY_SETTINGS;
                // The deprecated member is still mapped both ways, so "EstFilterCriteria" text
                // still resolves to it.
                case UserProfileDataType.DeprecatedEstimateFilterCriteria:
                    return TYPE_EST_FILTER_CRITERIA;
                case UserProfileDataType.ProjectDefaults:
                    return TYPE_PROJECT_DEFAULTS;
                case UserProfileDataType.PermitsFeesDefaults:
                    return TYPE_PERMITS_FEES_DEFAULTS;
                case UserProfileDataType.WorkOrderDefaultCategoryPercentage:
                    return TYPE_WORK_ORDER_DEF_CAT_PERCENT;
                // PaymentTrackerOptions is stored under the short form "PTOptions".
                case UserProfileDataType.PaymentTrackerOptions:
                    return TYPE_PT_OPTIONS;
                case UserProfileDataType.LastUsedValues:
                    return TYPE_LAST_USED_VALUES;
                case UserProfileDataType.UserSettings:
                    return TYPE_USER_SETTINGS;
                // EldaVioSettings is stored as "XTSettings", the same text ProfileDataTypes
                // registers for its own EldaVioSettings.
                case UserProfileDataType.EldaVioSettings:
                    return TYPE_XT_SETTINGS;
                case UserProfileDataType.SketchOptions:
                    return TYPE_SKETCH_OPTIONS;
                case UserProfileDataType.RegionSettings:
                    return TYPE_REGION_SETTINGS;
                case UserProfileDataType.EstimateUI:
                    return TYPE_ESTIMATE_UI;
                case UserProfileDataType.PriceAdjustments:
                    return TYPE_PRICE_ADJUSTMENTS;
                case UserProfileDataType.ExcelImportOptions:
                    return TYPE_EXCEL_IMPORT_OPTIONS;
                // Coverage is stored as "Coverage", while ProfileDataTypes uses "CoverageOptions"
                // for its CoverageOptions kind in its own table.
                case UserProfileDataType.Coverage:
                    return TYPE_COVERAGE;
            }

            // Null means there is no stored string; passing it on to StringToEnum gives Unknown,
            // so Unknown goes out as null and comes back as Unknown.
            return null;
        }
        
        /// <summary>
        /// A C# string switch compares with ordinal, case-sensitive equality, so "usersettings"
        /// does not match "UserSettings", and null matches no case.
        /// </summary>
        public static UserProfileDataType  StringToEnum(string text)
        {
            switch (text)
            {
                // Each case is the exact inverse of one EnumToString case, so for every listed
                // type StringToEnum(EnumToString(t)) returns t.
                case TYPE_THIRD_PARTY_SETTINGS:        return UserProfileDataType.ThirdPartySettings;
                case TYPE_EST_FILTER_CRITERIA:         return UserProfileDataType.DeprecatedEstimateFilterCriteria;
                case TYPE_PROJECT_DEFAULTS:            return UserProfileDataType.ProjectDefaults;
                case TYPE_PERMITS_FEES_DEFAULTS:       return UserProfileDataType.PermitsFeesDefaults;
                case TYPE_WORK_ORDER_DEF_CAT_PERCENT:  return UserProfileDataType.WorkOrderDefaultCategoryPercentage;
                case TYPE_PT_OPTIONS:                  return UserProfileDataType.PaymentTrackerOptions;
                case TYPE_LAST_USED_VALUES:            return UserProfileDataType.LastUsedValues;
                case TYPE_USER_SETTINGS:               return UserProfileDataType.UserSettings;
                // XTSettings maps back to EldaVioSettings, the reverse of the EnumToString case.
                case TYPE_XT_SETTINGS:                 return UserProfileDataType.EldaVioSettings;
                case TYPE_SKETCH_OPTIONS:              return UserProfileDataType.SketchOptions;
                case TYPE_REGION_SETTINGS:             return UserProfileDataType.RegionSettings;
                case TYPE_ESTIMATE_UI:                 return UserProfileDataType.EstimateUI;
                case TYPE_PRICE_ADJUSTMENTS:           return UserProfileDataType.PriceAdjustments;
                case TYPE_EXCEL_IMPORT_OPTIONS:        return UserProfileDataType.ExcelImportOptions;
                case TYPE_COVERAGE:                    return UserProfileDataType.Coverage;
            }

            // Any unmatched text, including null, falls back to Unknown rather than throwing.
            return UserProfileDataType.Unknown;
        }
    }

    /// <summary>
    /// <para>
    /// Collection of utility methods used to deal with user profile data.
    /// </para>
    /// </summary>
    public class UserProfileDataUtilities
    {
        // Static methods.

        public static string               ComposeUniqueID(string          profile,
                                                           string          user,
                                                           UserProfileDataType type,
                                                           string          code)
        {
            // The unique ID is used as a key to identify profile data.
            
            return profile + '|' + user + '|' + UserProfileDataTypes.EnumToString(type) + '|' + code;
        }
    }
}
