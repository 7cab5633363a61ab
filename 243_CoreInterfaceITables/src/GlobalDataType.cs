namespace Core.Interface.ITables
{
    /// <summary>
    /// The numeric values identify data types, so existing numbers must stay as they are. Values 22
    /// and 30 are unused, and new entries should take fresh numbers.
    /// </summary>
    public enum GlobalDataType
    {
        Unknown                               = 0,
        PriceListCatalog                      = 1,
        SketchItemDefinitions                 = 2,
        IntegratedSearchMappings              = 3,
        XCMilCurrentInstanceID                = 4,
        EarliestDataUpdate                    = 5,
        BaseXactNetVersion                    = 6,
        VersionControl                        = 7,
        PriceListFilter                       = 8,
        CcServerUrl                           = 9,
        CorrosionMitigation                   = 10,
        PriceListSplitDoc                     = 11,
        DepreciationList                      = 12,
        /// <summary>
        /// The name says this entry was moved to instance data; its number still stays reserved.
        /// </summary>
        MovedToInstanceData_NoteTemplates     = 13,
        MilSearchIndexName                    = 14,
        PriceListSearchIndexName              = 15,
        TranslationDocument                   = 16,
        DataTranslationDocument               = 17,
        InspectionSettings                    = 18,
        PostalTimeZones                       = 19,
        InappropriateWords                    = 20,
        ZipCodeSoldeFen                      = 21,
        // Named by 232's GlobalDataTypes and UserStateBase; 22 and 30 are the numbers this copy leaves free.
        ZipCodeJalterel                      = 22,
        CurrencyInfo                          = 23,
        ProfileSettings                       = 24,
        QRRules                               = 25,
        UnderwritingChecklist                 = 26,
        MobileSyncTables                      = 27,
        DesktopSyncTables                     = 28,
        WebConfigDoc                          = 29,
        MobileLicenses                       = 30,
        ChangesEstimateTotalCollection        = 31,
        FloodCoverageDefaults                 = 32,
        SignatureDocument                     = 33,
        NFIPSchedules                         = 34,
        WhatsNewFeatures                      = 35,
        FemaFloodCatDefaults                  = 36,
        OnlineSearch                          = 37,
        PricingTask                           = 38,
        ReturnedPricingTask                   = 39,
        UpdatedPricingTask                    = 40,
        DatabaseVersion                       = 41,
        VendorSettings                        = 42,
        VendorUIDataPaths                     = 43,
        VendorUIRequestSchema                 = 44,
        VendorUIRequestVendorTemplates        = 45,
        VendorUIVendorRequestTemplate         = 46,
        VendorUIVendors                       = 47,
        ZipCodeJalterelCompact               = 48,
        IsAvailableOverrides                  = 49,
        XAReasonCodes                         = 50,
        JobStatus                             = 51,
        EnvironmentConfig                     = 52,
        InstalledInstances                    = 53,
        ProxyCredentials                      = 54,
        DeviceSettings                        = 55,
        PLOrderDoc                            = 56,
        InAppNotificationTemplate             = 57,
        XwAdmin_ResetRegistration             = 58,
        ReportMappedPDF                       = 59,
        Password                              = 60,
        FederatedMapping                      = 61,
        FederatedConfiguration                = 62,
        CategoryOrderDoc                      = 63,
        ScopeScript                           = 64,
        LanneraQrCodeKey                         = 65,
        // Named by Core.Busi (075's MILSearchManager: one record per country whose local MIL was
        // downloaded), which no version of the enum held; added at the end, no number moved.
        XCMILCountries                        = 66,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        ProposalID = 67,
        BuildLibrarySettings = 68,
        Area = 69,
        BaseSettingsCodes = 70,
        BuildLibraries = 71,
        CalculationMethods = 72,
        FinanceCodes = 73,
        FinanceOptions = 74,
        FinanceSettings = 75,
        Package = 76,
        SalesCodes = 77,
        Shortcuts = 78,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        PriceListOrderDoc = 79,
        UnderwritingChecklistCustom = 80,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        SharedPricelistPortion = 81,
        TotalMobileAltaBexLicenses = 82,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        CollairePriceLists = 83,
        MobileSyncGlobalData = 84,
        RequestIni = 85,
        SharedPricelist = 86,
        // Named by 281 (Shared's CountryModel), which no version of the enum held; added at the end, no number moved.
        CatalogLinkingCountry = 87,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        EMAIL_ACCOUNT = 88,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        Fields = 89,
        ProviderTools = 90,
        Roof = 91,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        FloodCoverages = 92,
    }
}
