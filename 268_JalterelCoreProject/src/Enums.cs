/*
 * Defines shared enumerations for the project layer: policy and program types, project status and
 * type, quality review data, salvage, sketch units, item sources, templates, loss types, valuation
 * kinds and yes/no answers. Members without explicit values are numbered from zero in declaration
 * order, so inserting or reordering members changes the numbers of those that follow, and
 * default(T) is whichever member is 0.
 */
using System;

namespace Jalterel.Core.Project
{
    public enum PolicyTypeEnum
    {
        Residential,
        Commercial,
        Dwelling,
        GeneralProperty,
        RCBAP
    }

    public enum PriceAdjustmentType
    {
        MaterialCategory,
        LaborComponent,
        SubcontractorCategory,
        MiscItems
    }

    /// <summary>
    /// Used by IConditionsDoc.PriorCondition; Unknown is 0, then Poor 1 through VeryGood 4, so
    /// numeric order runs from worst to best.
    /// </summary>
    public enum PriorConditionEnum
    {
        Unknown,
        Poor,
        Fair,
        Good,
        VeryGood
    }

    public enum ProgramEnum
    {
        Unknown,
        Emergency,
        Regular
    }

    /// <summary>
    /// Bit flags meant to be combined with |: IgnoreAll is 127 = 1+2+4+8+16+32+64, every flag set,
    /// and IgnoreAllExceptCompQty is 126 = 127 minus IgnoreComponentQuantities (1).
    /// </summary>
    [Flags]
    public enum ProjAmountsIgnore
    {
        IgnoreNone = 0,
        IgnoreComponentQuantities = 1,
        IgnoreNonComponentTotals = 2,
        IgnorePhaseTotals = 4,
        IgnoreSummaryItemTotals = 8,
        IgnoreMILCategoryTotals = 16,
        IgnoreCatTimeAndMaterial = 32,
        IgnoreDimVars = 64,
        IgnoreAll = 127,
        IgnoreAllExceptCompQty = 126
    };

    public enum ProjImageType
    {
        XWImage,
        PIImage,
        RIImage
    };

    /// <summary>
    /// Numbered implicitly from New = 0; the deprecated entries keep slots 9 to 13, so CheckedOut
    /// stays 14. Count is 23, equal to the number of members before it, so 0 to Count-1 covers
    /// every status.
    /// </summary>
    public enum ProjectStatus
    {
        New,
        InProgress,
        Pended,
        Completed,
        Assigned,
        Reassigned,
        Downloaded,
        Uploaded,
        NoStatus,
        Deprecated_PSP_Occupied_1, // deprecated - was 09, Pre-Hurricane Basic
        Deprecated_PSP_Occupied_2, // deprecated - was 10, Pre-Hurricane Enhanced
        Deprecated_PSP_Occupied_3, // deprecated - was 11, Post-Hurricane Basic
        Deprecated_PSP_Occupied_4, // deprecated - was 12, Post-Hurricane Enhanced
        Deprecated_PSP_Occupied_5, // deprecated - was 13, CUST ENG - do not change this entry
        CheckedOut,
        ADMDL,
        ReassignedInProgress,
        XScopeInProgress,
        Closed,
        Review,
        LockBroken,
        LockBrokenAndNotFound,
        SupplementalInfoNeeded,
        Count // used for enumeration
    }

    /// <summary>
    /// Unknown is -1 and Standard is 0, so default(ProjectType) is Standard, not Unknown.
    /// </summary>
    public enum ProjectType
    {
        Unknown = -1,
        Standard = 0,
        Valuation = 1,
        WorkOrder =2,
        XactInfo=3,
        PricingTask=4,
        Valuation360=5,
        FemaFlood=6,
    };

    /// <summary>
    /// Values are explicit from 0 to 10, so reordering lines leaves the numbers unchanged.
    /// </summary>
    public enum QBLineTypeEnum
    {
        FULL_CATEGORY = 0,
        MATERIAL = 1,
        EQUIPMENT=2,
        MARKET_CONDITIONS = 3,			//aka 'Special Conditions'
        DIRECT_COSTS = 4,				//aka 'Miscellaneous'
        LABOR = 5,
        LABOR_BURDEN=6,
        LABOR_BASE_WAGES=7,
        LABOR_OVERHEAD = 8,				//aka 'Overhead'
        BSC = 9,
        XACT_CONTENTS_ITEMS = 10
    };

    /// <summary>
    /// None is 0 in this and the following two QR enums, so an unset field reads as None.
    /// </summary>
    public enum QRDataActionType
    {
        None=0,
        Removed=1,
        Added =2,
        Matched=3
    }

    public enum QRDataResultType
    {
        None=0,
        SubTotal=1,
        BSC=2,
        SalesTax=3,
        Overhead=4,
        Profit=5,
        Overwrites=6,
        Underwrites=7,
        Changes=8,
        OrigEstTotal=9,
        Error=10,
        LIN=11,
        LINItem=12,
        LINCat=13,
        LINRoom=14,
        LINUser=15
    }

    public enum QRMappedType
    {
        None=0,
        Mapped = 1,
        Added = 2,
        Removed = 3
    }

    /// <summary>
    /// Opt1 to Opt5 equal 1 to 5, so the number matches the option index and None (0) means no
    /// choice.
    /// </summary>
    public enum QRQuestionSelection
    {
        None=0,
        Opt1=1,
        Opt2=2,
        Opt3=3,
        Opt4=4,
        Opt5=5
    }

    /// <summary>
    /// Contractor is 0, so default(RepairedBy) is Contractor.
    /// </summary>
    public enum RepairedBy
    {
        Contractor,
        Homeowner
    }

    public enum ReportGenerationTypeEnum
    {
        Unknown = 0,
        SectionTokenDataPath = 1,
        PDFMapping = 2
    }

    /// <summary>
    /// Used by IBuildingDoc.Residency; Unknown (0) is the default and differs from None, which is
    /// an explicit answer.
    /// </summary>
    public enum ResidencyEnum
    {
        Unknown,
        None,
        Principal,
        Seasonal
    }

    public enum RestoredMaterialType
    {
        Carpet,
        CeramicTile,
        Vinyl,
        Wood,
        Concrete
    }

    /// <summary>
    /// Unknown is -1, so default(RoofReplacementType) is None (0).
    /// </summary>
    public enum RoofReplacementType
    {
        Unknown = -1,
        None = 0,
        PartialReplacement = 1,
        TotalReplacement = 2
    }

    public enum SalvageOptionEnum
    {
        LumpSum,
        LineItemsSum
    }

    /// <summary>
    /// Used by ITransferItemDoc.SalvageType; None is 0 and therefore the default.
    /// </summary>
    public enum SalvageType
    {
        None,           // ( meaning no salvage selection applies )
        Insured,        // ( insured by owner )
        Salvor,         // ( salvor to remove or sell )
        Abandoned,      // ( replacement incurred )
        Restored,
        NotRestored
    }

    public enum SketchDimensionUnit  // NOTE: Value of each dimension is the number used in Room Data Set - DO NOT CHANGE!
    {
        /// <summary>
        /// Count is 0, so default(SketchDimensionUnit) is Count, not a length unit.
        /// </summary>
        Count = 0,
        Inch = 1,
        Foot = 2,
        Yard = 3,
        Square = 4,
        Meter = 5,
        Centimeters = 6,
        Coordinate = 7
    };

    public enum SortDirectionEnum
    {
        /// <summary>
        /// Ascending is 0 and so the default; None sorts last at 2.
        /// </summary>
        Ascending = 0,
        Descending = 1,
        None = 2,
    }

    /// <summary>
    /// Undefined 0, VendorItems 1, GeneralQuoteItems 2, then Amazon jumps to 4, so no member is 3
    /// and the rest run from Ebay 5 to BrowserTool 16.
    /// </summary>
    public enum SourceEnum
    {
        Undefined,
        VendorItems,
        GeneralQuoteItems,
        Amazon = 4,
        Ebay,
        Google,
        OnlineXactContents,
        ExternalItemSource,
        ExcelImport,
        ContentsCollaboration,
        ERS,
        ContentsScope,
        ContentsMobile,
        ContentsTrack,
        XactContentsImport,
        BrowserTool
    };

    // Section III, Q2
    public enum SubrogationNeeded
    {
        /// <summary>
        /// Empty is 0, so an unset answer reads as Empty rather than No.
        /// </summary>
        Empty,
        Yes,
        No
    }

    public enum SubroomTypeEnum
    {
        /// <summary>
        /// Values are explicit from 0 to 16 with Unknown as 0.
        /// </summary>
        Unknown = 0,
        BayWindow = 1,
        Box = 2,
        Circle = 3,
        Clerestory = 4,
        Dormer = 5,
        Elevation = 6,
        GableRoofBox = 7,
        HipRoofBox = 8,
        IntersectingCubes = 9,
        Peaked = 10,
        SlopedCeiling = 11,
        Stairway = 12,
        Trapezoid = 13,
        Tray = 14,
        Triangle = 15,
        LShaped = 16
    }

    public enum SumType
    {
        All,
        Components,
        Items
    }

    public enum SummaryListType
    {
        /// <summary>
        /// Member names start lower-case, so they print that way when converted to strings.
        /// </summary>
        inEstimate,
        inSketchSummary,
        inSketchRelItemSummary
    }

    /// <summary>
    /// Total is last, after the per-kind taxes, at 5.
    /// </summary>
    public enum TaxType
    {
        Mat,
        MatCS,      // Cash Settlement
        MatNCS,     // Non-Cash Settlement
        Lab,
        Equ,
        Total
    };

    public enum TemplateTypeEnum
    {
        /// <summary>
        /// Explicit values run from Unknown 0 to WorkorderBlank 57 without gaps, so a new template
        /// would take 58.
        /// </summary>
        Unknown = 0,
        Administrative = 1,
        AdministrativeSubDoc = 2,
        AerialSketch = 3,
        ClaimManager = 4,
        ClaimMangerPDFTemplate = 5,
        ClaimManagerSubDoc = 6,
        Contents = 7,
        ContentsDepreciation = 8,
        Forms = 9,
        Estimate = 10,
        EstimateSubDoc = 11,
        EstimateComparison = 12,
        EstimateComparisonRev = 13,
        EstimateComparisonSubDoc = 14,
        EstimateDepreciation = 15,
        EstimateNonXactContentsInstance = 16,
        EstimatePayTrack = 17,
        EstimatePayTrackNoUpdate = 18,
        EstimateXactContentsInstance = 19,
        FemaFlood = 20,
        Image = 21,
        ImageSubDoc = 22,
        MergedEstClaimManager = 23,
        MergedEstClaimManagerPDFTemplate = 24,
        MergedEstClaimManagerSubDoc = 25,
        Nested = 26,
        NestedSubDoc = 27,
        NonFemaFloodEstimate = 28,
        NonFemaFloodEstimateDepreciation = 29,
        NonFemaFloodEstimateNonXactContentsInstance = 30,
        NonFemaFloodEstimateOnlyXactContentsInstance = 31,
        Pricelist = 32,
        PricelistSubDoc = 33,
        QualityReview = 34,
        QualityReviewSubdoc = 35,
        Sketch = 36,
        SketchSubDoc = 37,
        TandM = 38,
        Valuation = 39,
        ValuationSubDoc = 40,
        ValuationCom = 41, // Commercial valuation
        ValuationComSubDoc = 42, // Commercial valuation subdoc
        ValuationAgr = 43, // Agricultural valuation
        ValuationAgrSubDoc = 44, // Agricultural valuation subdoc
        ValuationCondoBwi = 45, // Condo valuation
        ValuationCondoBwiSubDoc = 46, // Condo valuation subdoc
        ValuationCondoAb = 47, // Condo valuation
        ValuationCondoAbSubDoc = 48, // Condo valuation subdoc
        ValuationMan = 49, // Manufacture Home valuation
        ValuationManSubDoc = 50, // Manufacture Home valuation subdoc
        WaterMitigation = 51,
        WaterMitigationSubdoc = 52,
        Workorder = 53,
        WorkorderSubDoc = 54,
        WorkorderBc = 55,
        WorkorderBcSubDoc = 56,
        WorkorderBlank = 57
    };

    /// <summary>
    /// Used by ITransferItemDoc.Type; Item is 0 and so the default.
    /// </summary>
    public enum TransferItemType
    {
        Item,
        Note,
        Image,
        Sound,
        Header,
        TopLevelHeader
    };

    public enum TranslateEnum
    {
        None = 0,
        Coverage = 1
    };

    /// <summary>
    /// After Unknown (0) members are alphabetical and implicitly numbered, so adding one
    /// alphabetically renumbers every later loss type.
    /// </summary>
    public enum TypeOfLossGroupEnum
    {
        Unknown,
        Collapse,
        DrainBackup,
        Earthquake,
        Fire,
        Flood,
        Freeze,
        Hail,
        Hurricane,
        IceOrSnow,
        Lightning,
        Other,
        Sewage,
        Smoke,
        Theft,
        Tornado,
        Vandalism,
        Vehicle,
        Water,
        Wind
    }

    /// <summary>
    /// Used by IBuildingDoc.UnderConstruction; Unknown (0) is the default and differs from No.
    /// </summary>
    public enum UnderConstructionEnum
    {
        Unknown,
        No,
        New,
        Improvement
    }

    /// <summary>
    /// Unknown is -1 and Residential 0, so default(ValuationType) is Residential; later members
    /// follow as 1 to 5.
    /// </summary>
    public enum ValuationType
    {
        Unknown = -1,
        Residential = 0,
        Commercial,
        Agricultural,
        CondoBareWallsIn,
        CondoAsBuilt,
        ManufacturedHome
    };

    public enum VendorInvoiceAdjustmentFeeType
    {
        BaseAdjFee = 0,
        PhoneAdjFee,
        SupplementFee
    }

    public enum VerifiedFromEnum
    {
        Unknown,
        NFIP,
        Agents,
        Policy
    }

    /// <summary>
    /// Initial 0 and CombineSummaryAndLineItem 1 are the versions below Latest.
    /// </summary>
    public enum VersionEnum   // Version of Xact Respond being used
    {
        Initial = 0,
        CombineSummaryAndLineItem = 1,
        Latest = 2  // Always make this the last item!
    }

    /// <summary>
    /// Implicitly numbered from ITEM_VIEW = 0 to LABOR_MINIMUMS_VIEW = 6.
    /// </summary>
    public enum ViewState
    {
        ITEM_VIEW,
        COMPONENT_VIEW,
        BSC_VIEW,
        SUP_EVENT_VIEW,
        MARKUP_VIEW,
        LAB_SUM_VIEW,
        LABOR_MINIMUMS_VIEW,
    };

    public enum WaterLossCategory
    {
        /// <summary>
        /// One to Three match their numbers; Unknown is 4, after Three, and None is 0.
        /// </summary>
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Unknown = 4,
    }

    public enum WaterLossClass
    {
        /// <summary>
        /// One to Four match their numbers; Unknown is 5 and None is 0.
        /// </summary>
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Unknown = 5,
    }

    public enum WindowInfoState
    {
        Maximized,
        Minimized,
        Normal,
    }

    public enum YesNoEnum
    {
        /// <summary>
        /// EMPTY is 0 and so the default; COUNT is 3, the number of members before it.
        /// </summary>
        EMPTY = 0,
        NO = 1,
        YES = 2,
        COUNT = 3
    }

    public enum YesNoNaEnum
    {
        /// <summary>
        /// Unknown is 0 and so the default, apart from an explicit NA.
        /// </summary>
        Unknown,
        Yes,
        No,
        NA,
    }
}
