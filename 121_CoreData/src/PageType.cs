using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// enum to denote the page where the sketch tool should appear
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// Members are implicitly numbered starting at zero, so inserting a page renumbers every
        /// value after it; append new pages at the end.
        /// </summary>
        SchedulableResourceType,// Schedulable Resources
        SchedulingDefaultsType,// Scheduling Defaults
        SketchSystemPrefsType,// General Sketcher Preferences
        SketchDocumentPrefsType,// Document
        SketchViewPrefsType,// View
        SketchFootingConstructionPrefsType,// Footing Construction
        SketchFenceConstructionPrefsType,// Fence
        SketchFloorConstructionPrefsType,// Floor
        SketchWallConstructionPrefsType,// Wall
        SketchHandRailWallPrefsType,// Hand Rail Wall
        SketchRoofWallConstPrefsType,// Roof Wall
        SketchRoofConstructionPrefsType,// Roof Construction
        SketchStaircaseConstructionPrefsType,// Staircase Construction
        SketchElectricalAutoPlacePrefsType,// Electrical Auto Placement
        SketchPlumbingAutoPlacePrefsType,// Plumbing Auto Placement
        SketchInsulationAutoPlacePrefsType,// Insulation Auto Placement
        SketchHVACAutoPlacePrefsType,// HVAC Auto Placement
        SketchPlaceOpStairPrefsType,// Placed opening - Staircase
        SketchPlaceOpWindowDoorPrefsType,// Placed opening - Window/Door
        SketchFlooringPrefsType,// Flooring
        SketchDeckConstructionPrefsType,// Deck Construction
        SystemInfoType,// jalterel - system info
        SecuritySetupType,// jalterel
        DialupConfigType,// jalterel
        WasteAndInspectSettingsType,// jalterel
        PersonalPrefsType, // Personal 
        PrefDefaultsType, // preferences -  User credentials
        LossDefaultsType, // Type of Loss dimvars
        EldaVioPrefResType, // Jalterel - Preferences - Estimating - Residential
        EldaVioPrefCommType, // Jalterel - Peferences - Estimating - Commercial
        ReportDefaultsType, // Report Defaults 
        EldaVioPrefAgrType, // Jalterel - Preferences - Estimating - Agricultural
        ThirdPartyDefaultsType, // Third-Party Defaults
        XCSystemInfoType, // Jalterel Contents - System Info.
        XCPreferencesType, // Jalterel Contents - Preferences
        EldaVioPrefCondoType, // Jalterel - Preferences - Condo
        EldaVioPrefMHType, // Jalterel - Preferences - Manufactured Housing
        PermitsFeesDefaultsType, // Permits & Fees Defaults
        CashSettlementDefaultsType, // Cash Settlement Defaults
        RemoteServerType, // Jalterel Express - Preferences - Remote Server
        /// <summary>
        /// The members from here to the end have no description comment.
        /// </summary>
        SystemConfigurationType,
        OpeningClosingStatement,
        SketchConstructionRegionSL,
        RegionSettings,
        ProfileInspectionRulesType,
        DepreciationDefaultsType,
    };//end enum PageType

}//end namespace Core.Data
