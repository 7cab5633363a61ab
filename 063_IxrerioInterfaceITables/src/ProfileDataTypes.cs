/*
 * Translates profile-data kinds between ProfileDataTypeEnum values and the short strings used for
 * them, and defines the serializable records that name one profile-data entry. TypeStringMap holds
 * a translation as two sorted lists, one per direction. ProfileDataTypes builds a single shared
 * map on first use under a lock. ProfileDataType passes that map to its base both when parsing a
 * key string and through its Map override. ProfileDataKey identifies an entry by profile, type and
 * code, and ProfileDataSelectionItem adds a description for selection lists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Two-way lookup between values of T and strings, with a caller-chosen fallback for unknown
    /// strings; T must be IComparable because it keys a sorted list.
    /// </summary>
    public class TypeStringMap<T> : ITypeStringMap<T>
        where T : System.IComparable
    {
        /// <summary>
        /// Type-to-string direction, read by GetString.
        /// </summary>
        private readonly SysSortedList<T, string> _typeStrings = new SysSortedList<T, string>();
        /// <summary>
        /// String-to-type direction, read by GetType.
        /// </summary>
        private readonly SysSortedList<string, T> _stringTypes = new SysSortedList<string, T>();

        #region Construction

        /// <summary>
        /// The unknown value is fixed here and is what GetType returns for text that was never
        /// added.
        /// </summary>
        public TypeStringMap(T unknownValue)
        {
            UnknownValue = unknownValue;
        }

        #endregion

        #region Registration

        /// <summary>
        /// Writes both directions on every call, so a pair added here can be looked up from either
        /// side.
        /// </summary>
        public void Add(T type, string text)
        {
            _typeStrings.AddIfNotExists(type, text);
            _stringTypes.AddIfNotExists(text, type);
        }

        #endregion

        #region ITypeStringMap<T> Interface Methods

        public T                UnknownValue { get; private set; }
        
        /// <summary>
        /// Falls back to UnknownValue rather than failing; in the ProfileDataTypes map, text such
        /// as "Foo" that was never registered gives ProfileDataTypeEnum.Unknown.
        /// </summary>
        public T                GetType(string   text) { T    result;  return _stringTypes.TryGetValue(text, out result) ? result : UnknownValue; }
        /// <summary>
        /// Returns null for an unregistered type; in the ProfileDataTypes map,
        /// ProfileDataTypeEnum.Unknown itself has no string, so GetString(Unknown) is null.
        /// </summary>
        public string           GetString(T type)      { string result; return _typeStrings.TryGetValue(type, out result) ? result : null; }

        #endregion
    }

    /// <summary>
    /// Profile-data type built on the shared ProfileDataTypes map, marked for both data-contract
    /// and Serializable serialization.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ProfileDataType : ProfileDataTypeBase<ProfileDataTypes, ProfileDataTypeEnum>
    {
        public ProfileDataType(ProfileDataTypeEnum type)
        : base(type)
        {
        }
    
        /// <summary>
        /// Passes an additional string to the base along with the enum value.
        /// </summary>
        public ProfileDataType(ProfileDataTypeEnum type, string additional)
        : base(type, additional)
        {
        }
        
        /// <summary>
        /// Builds the type from its key string by way of ProfileDataTypes.Map, so key must not be
        /// null.
        /// </summary>
        public ProfileDataType([NotNull] string key)
        : base(ProfileDataTypes.Map, key)
        {}
        
        /// <summary>
        /// Hands the base the same static map, so every ProfileDataType resolves strings through
        /// one table.
        /// </summary>
        protected override ITypeStringMap<ProfileDataTypeEnum> Map()
        {
            return ProfileDataTypes.Map;
        }
    }

    /// <summary>
    /// Implements the same ITypeStringMap interface as TypeStringMap by forwarding to the shared
    /// map, so an instance can stand in wherever an ITypeStringMap&lt;ProfileDataTypeEnum&gt; is
    /// expected.
    /// </summary>
    [SuppressMessage("ReSharper",
                    "InconsistentlySynchronizedField")]
    public class ProfileDataTypes : ITypeStringMap<ProfileDataTypeEnum>
    {
        /// <summary>
        /// Null until the first read of Map, which creates and fills it once.
        /// </summary>
        private static TypeStringMap<ProfileDataTypeEnum> _map;

        [NotNull]
        public static TypeStringMap<ProfileDataTypeEnum> Map
        {
            get
            {
                // The lock covers both the null check and the filling, so a second thread waits
                // rather than seeing a map that is created but only partly filled.
                lock (_lock)
                {
                    // Only the first caller reaches this block: it builds the map with
                    // ProfileDataTypeEnum.Unknown as the fallback and registers each kind listed
                    // below.
                    if (_map == null)
                    {
                        _map = new TypeStringMap<ProfileDataTypeEnum>(ProfileDataTypeEnum.Unknown);
        
                        // Several stored strings differ from the enum names; for example,
                        // MasterBuilderSetup is stored as "MBSetup" and ThirdPartySettings as
                        // "3rdPartySettings". GetType matches these strings, not the enum names.
                        _map.Add(ProfileDataTypeEnum.FrequentlyUsed,                 "FrequentlyUsed");
                        _map.Add(ProfileDataTypeEnum.MasterBuilderSetup,             "MBSetup");
                        _map.Add(ProfileDataTypeEnum.QuickBooksSetup,                "QBSetup");
                        _map.Add(ProfileDataTypeEnum.ThirdPartySettings,             "3rdPartySettings");
                        _map.Add(ProfileDataTypeEnum.ProjectDefaults,                "ProjDefaults");
                        _map.Add(ProfileDataTypeEnum.PermitsFeesDefaults,            "PermitsFeesDefaults");
                        _map.Add(ProfileDataTypeEnum.WorkOrderJobNote,               "WOJobNote");
                        _map.Add(ProfileDataTypeEnum.WorkOrderCatNote,               "WOCatNote");
                        _map.Add(ProfileDataTypeEnum.WorkOrderRoomNote,              "WORoomNote");
                        _map.Add(ProfileDataTypeEnum.SketchOptions,                  "SketchOptions");
                        // EldaVioSettings is stored as "XTSettings", the same text
                        // UserProfileDataTypes uses for its own EldaVioSettings.
                        _map.Add(ProfileDataTypeEnum.EldaVioSettings,              "XTSettings");
                        _map.Add(ProfileDataTypeEnum.SystemSettings,                 "SystemSettings");
                        _map.Add(ProfileDataTypeEnum.TypeOfLoss,                     "TypeOfLoss");
                        _map.Add(ProfileDataTypeEnum.Referral,                       "Referral");
                        _map.Add(ProfileDataTypeEnum.OnlineSearch,                   "OnlineSearch");
                        _map.Add(ProfileDataTypeEnum.AdjusterFeeSchedule,            "AdjusterFeeSchedule");
                        _map.Add(ProfileDataTypeEnum.RiskCategories,                 "RiskCategories");
                        _map.Add(ProfileDataTypeEnum.FeeInformationPDF,              "FeeInformationPDF");
                        // The stored text capitalizes "AddOns" while the enum member is
                        // AddonsDefinitionPDF.
                        _map.Add(ProfileDataTypeEnum.AddonsDefinitionPDF,            "AddOnsDefinitionPDF");
                        _map.Add(ProfileDataTypeEnum.ReferralFilter,                 "ReferralFilter");
                        _map.Add(ProfileDataTypeEnum.ReportMacro,                    "ReportMacro");
                        _map.Add(ProfileDataTypeEnum.AttachedDocument,               "AttachedDocument");
                        _map.Add(ProfileDataTypeEnum.CustomDocument,                 "CustomDocument");
                        _map.Add(ProfileDataTypeEnum.AdjusterFeeScheduleInfo,        "AdjusterFeeScheduleInfo");
                        _map.Add(ProfileDataTypeEnum.PricingTask,                    "PricingTask");
                        _map.Add(ProfileDataTypeEnum.ReturnedPricingTask,            "ReturnedPricingTask");
                        _map.Add(ProfileDataTypeEnum.UpdatedPricingTask,             "UpdatedPricingTask");
                        _map.Add(ProfileDataTypeEnum.DiscountedItems,                "DiscountedItems");
                        _map.Add(ProfileDataTypeEnum.RegionSettings,                 "RegionSettings");
                        _map.Add(ProfileDataTypeEnum.DefaultGroupSizes,              "DefaultGroupSizes");
                        _map.Add(ProfileDataTypeEnum.JewelryReferral,                "JewelryReferral");
                        _map.Add(ProfileDataTypeEnum.UnderwritingChecklist,          "UnderwritingChecklist");
                        _map.Add(ProfileDataTypeEnum.SignatureText,                  "SignatureText");
                        _map.Add(ProfileDataTypeEnum.PriceAdjustments,               "PriceAdjustments");
                        _map.Add(ProfileDataTypeEnum.RoofingFactors,                 "RoofingFactors");
                        _map.Add(ProfileDataTypeEnum.MobileSyncTables,               "MobileSyncTables");
                        // A kind not added in this block has no string: GetString returns null for
                        // it and no text maps to it.
                        _map.Add(ProfileDataTypeEnum.CoverageOptions,                "CoverageOptions");
                    }

                    // Every later call returns this same instance without rebuilding it.
                    return _map;
                }
            }
        }

        /// <summary>
        /// Instance members forward to the static Map, so every ProfileDataTypes object shares one
        /// table.
        /// </summary>
        public ProfileDataTypeEnum UnknownValue { get { return Map.UnknownValue; } }
        public ProfileDataTypeEnum GetType(   string               text) { return Map.GetType(text); }
        public string              GetString( ProfileDataTypeEnum type) { return Map.GetString(type); }

        #region ProfileDataType Staff

        /// <summary>
        /// Prebuilt ProfileDataType values created from the enum during static initialization, for
        /// callers that need a ready instance.
        /// </summary>
        public readonly static ProfileDataType FrequentlyUsed       = new ProfileDataType(ProfileDataTypeEnum.FrequentlyUsed);
        public readonly static ProfileDataType MasterBuilderSetup    = new ProfileDataType(ProfileDataTypeEnum.MasterBuilderSetup);
        public readonly static ProfileDataType QuickBooksSetup       = new ProfileDataType(ProfileDataTypeEnum.QuickBooksSetup);
        public readonly static ProfileDataType ThirdPartySettings    = new ProfileDataType(ProfileDataTypeEnum.ThirdPartySettings);
        public readonly static ProfileDataType ProjectDefaults       = new ProfileDataType(ProfileDataTypeEnum.ProjectDefaults);
        public readonly static ProfileDataType PermitsFeesDefaults   = new ProfileDataType(ProfileDataTypeEnum.PermitsFeesDefaults);
        public readonly static ProfileDataType WorkOrderJobNote      = new ProfileDataType(ProfileDataTypeEnum.WorkOrderJobNote);
        public readonly static ProfileDataType WorkOrderCatNote      = new ProfileDataType(ProfileDataTypeEnum.WorkOrderCatNote);
        public readonly static ProfileDataType WorkOrderRoomNote     = new ProfileDataType(ProfileDataTypeEnum.WorkOrderRoomNote);
        public readonly static ProfileDataType SketchOptions         = new ProfileDataType(ProfileDataTypeEnum.SketchOptions);
        public readonly static ProfileDataType EldaVioSettings     = new ProfileDataType(ProfileDataTypeEnum.EldaVioSettings);
        public readonly static ProfileDataType SystemSettings        = new ProfileDataType(ProfileDataTypeEnum.SystemSettings);
        public readonly static ProfileDataType TypeOfLoss            = new ProfileDataType(ProfileDataTypeEnum.TypeOfLoss);
        public readonly static ProfileDataType Referral              = new ProfileDataType(ProfileDataTypeEnum.Referral);
        public readonly static ProfileDataType OnlineSearch          = new ProfileDataType(ProfileDataTypeEnum.OnlineSearch);
        public readonly static ProfileDataType AdjusterFeeSchedule   = new ProfileDataType(ProfileDataTypeEnum.AdjusterFeeSchedule);
        public readonly static ProfileDataType RiskCategories        = new ProfileDataType(ProfileDataTypeEnum.RiskCategories);
        public readonly static ProfileDataType FeeInformationPDF     = new ProfileDataType(ProfileDataTypeEnum.FeeInformationPDF);
        public readonly static ProfileDataType AddonsDefinitionPDF   = new ProfileDataType(ProfileDataTypeEnum.AddonsDefinitionPDF);
        public readonly static ProfileDataType ReferralFilter        = new ProfileDataType(ProfileDataTypeEnum.ReferralFilter);
        public readonly static ProfileDataType ReportMacro           = new ProfileDataType(ProfileDataTypeEnum.ReportMacro);
        public readonly static ProfileDataType AttachedDocument      = new ProfileDataType(ProfileDataTypeEnum.AttachedDocument);
        public readonly static ProfileDataType AdjusterFeeScheduleInfo = new ProfileDataType(ProfileDataTypeEnum.AdjusterFeeScheduleInfo);
        public readonly static ProfileDataType PricingTask            = new ProfileDataType(ProfileDataTypeEnum.PricingTask);
        public readonly static ProfileDataType ReturnedPricingTask    = new ProfileDataType(ProfileDataTypeEnum.ReturnedPricingTask);
        public readonly static ProfileDataType UpdatedPricingTask     = new ProfileDataType(ProfileDataTypeEnum.UpdatedPricingTask);
        public readonly static ProfileDataType DiscountedItems        = new ProfileDataType(ProfileDataTypeEnum.DiscountedItems);
        public readonly static ProfileDataType RegionSettings         = new ProfileDataType(ProfileDataTypeEnum.RegionSettings);
        public readonly static ProfileDataType DefaultGroupSizes      = new ProfileDataType(ProfileDataTypeEnum.DefaultGroupSizes);
        public readonly static ProfileDataType JewelryReferral        = new ProfileDataType(ProfileDataTypeEnum.JewelryReferral);
        public readonly static ProfileDataType UnderwritingChecklist  = new ProfileDataType(ProfileDataTypeEnum.UnderwritingChecklist);
        public readonly static ProfileDataType SignatureText          = new ProfileDataType(ProfileDataTypeEnum.SignatureText);
        public readonly static ProfileDataType PriceAdjustments       = new ProfileDataType(ProfileDataTypeEnum.PriceAdjustments);        
        public readonly static ProfileDataType RoofingFactors         = new ProfileDataType(ProfileDataTypeEnum.RoofingFactors);        
        public readonly static ProfileDataType MobileSyncTables       = new ProfileDataType(ProfileDataTypeEnum.MobileSyncTables);        
        public readonly static ProfileDataType CoverageOptions        = new ProfileDataType(ProfileDataTypeEnum.CoverageOptions);        

        #endregion
        
        /// <summary>
        /// Guards the lazy creation of _map in Map.
        /// </summary>
        private static object _lock = new object();
    }

    /// <summary>
    /// Key of one profile-data entry; the parameterless constructor leaves all three parts null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProfileDataKey
    {
        public ProfileDataKey()
        {
        }

        /// <summary>
        /// Stores the three parts as given with no checks; any of them may be null.
        /// </summary>
        public ProfileDataKey([CanBeNull] string          profile, 
                              [CanBeNull] ProfileDataType type, 
                              [CanBeNull] string          code)
        {
            Profile = profile;
            Type    = type;
            Code    = code;
        }

        /// <summary>
        /// Each DataMember property is serialized by name, and Type is itself a data contract.
        /// </summary>
        [DataMember]
        public string          Profile { get; set; }
        [DataMember]
        public ProfileDataType Type    { get; set; }
        [DataMember]
        public string          Code    { get; set; }
    }

    /// <summary>
    /// Selection-list entry: the key plus a description for display.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProfileDataSelectionItem : ProfileDataKey
    {
        public ProfileDataSelectionItem([CanBeNull] string          profile,
                                        [CanBeNull] ProfileDataType type,
                                        [CanBeNull] string          code,
                                        [CanBeNull] string          desc)
            : base(profile, type, code)
        {
            // Desc is the only part the base key does not hold.
            Desc = desc;
        }

        [DataMember]
        public string Desc { get; set; }
    }

    /// <summary>
    /// Fixed code strings for permits-and-fees entries.
    /// </summary>
    public class ProfileDataValues
    {
        public const string PERMITS_FEES_GENERIC_CODE       = "Generic";
        public const string PERMITS_FEES_T_AND_M_CODE       = "TimeAndMat";
    }
}
