using System;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// Shares the first four names and values (0 to 3) with BasementEnclosureEnum. A cast between
    /// the two only keeps its meaning within that range.
    /// </summary>
    public enum BasementTypeEnum
    {
        Unknown,
        None,
        Finished,
        Unfinished
    }

    public enum BasementEnclosureEnum
    {
        Unknown,
        None,
        Finished,
        Unfinished,
        /// <summary>
        /// Breakaway (4) exists only in the enclosure enum. It has no counterpart in
        /// BasementTypeEnum.
        /// </summary>
        Breakaway
    }

    public enum CharacteristicEnum
    {
        Unknown,
        Velocity,
        Low,
        Wave,
        Erosion
    }

    public enum CauseEnum
    {
        Unknown,
        Tidal,
        Stream,
        Alluvial,
        Accumulation
    }

    public enum BPUserAction
    {
        None,
        Justify,
        DontApply,
        ChangeTrade,
        EstimateChange
    }

    public enum CovApplyTo
    {
        RCV,
        ACV,
        BOTH
    }

    /// <summary>
    /// Bit flags meant to be combined. For example, Email | Print is 3 and SaveLocally | AttachOnly
    /// is 24. New members need the next unused power of two, which is 128.
    /// </summary>
    [Flags]
    public enum CCFDAttachType
    {
        /// <summary>
        /// Zero sets no bit. HasFlag(ActionNeeded) is therefore true for every value, so test for
        /// it by equality with 0.
        /// </summary>
        ActionNeeded = 0,
        Email = 1,
        Print = 2,
        NonECSCapture = 4,
        SaveLocally = 8,
        AttachOnly = 16,
        Bypass = 32,
        WindowComplete = 64
    }

    public enum ComponentMaxType
    {
        Equipment,
    }

    public enum BSCComponentChoice
    {
        Yes,
        DoNotApply,
        FactorIn
    }

    public enum BuildingTypeEnum
    {
        Unknown,
        SingleFamily,
        TwoToFourFamily,
        CondoAssn,
        CondoUnit,
        OtherResidential,
        NonResidential,
        Mobile,
        NonResidentialBusiness
    }
    public enum CompanyTypeEnum
    {
        /// <summary>
        /// Values are fixed codes, not a sequence, and declaration order has no meaning. Only
        /// explicit values that are not already used can be added.
        /// </summary>
        Unknown = 0,
        Allied = 32,
        JalvoRa = 68,
        Galtavex = 102,
        TorsarixInsuranceCompany = 69,
        DORLEZO = 24,
        DorsaLor = 233,
        GaltavexCanada = 402,
        Farmers = 6,
        TorteTix = 60,
        GeneralContractor = 14,
        Zalravan = 27,
        Ralrera = 61,
        InsuranceContractor = 1,
        ZenteLix = 67,
        DrataTia = 112,
        Nationwide = 26,
        TorleZa = 121,
        TorleZaCanada = 122,
        Zalbevex = 62,
        Remodeler = 4,
        Dalletec = 17,
        MidaLin = 58,
        Cyrono = 64,
        SolveLio = 9,
        Velnorix = 59,
        GARDERA = 44,
        Fendanex = 95,
        MelviRix = 537
    }

    public enum BuildOnlineEnum
    {
        NotOnline = 0,
        OnlineServer = 1,
        OnlineClient = 2
    }

    /// <summary>
    /// None sits at 3, between the imperial and metric formats, so the numeric order does not group
    /// formats by unit system.
    /// </summary>
    public enum ConvertFormat
    {
        Default = 0,
        FtInch = 1,
        Inches = 2,
        None = 3,
        Meters = 4,
        Centimeters = 5,
        // Named by 281 (Shared's SketchUnitsOperations: feet and inches with a space between) for a member this enum holds under another name; added at the end as the same number, no number moved.
        EnglishWithSpaces = FtInch,
    }

    public enum CountryType
    {
        /// <summary>
        /// All (-1) is outside the range of real countries and Unknown (0) is the default. A real
        /// country is always 1 or greater.
        /// </summary>
        All = -1,
        Unknown = 0,
        USA = 1,
        Canada = 2,
        UnitedKingdom = 3,
        Ireland = 4,
        Netherlands = 5,
        France = 6,
        Belgium = 7,
        Germany = 8,
        Spain = 9,
        Brazil = 10,
        Australia = 11,
        NewZealand = 12,
        // Named by 180 and 281 (Shared's address, postal code and region models) for members this enum holds under another
        // name; added at the end as the same numbers, no number moved.
        US = USA,
        Unitedstates = USA,
        UK = UnitedKingdom,
        Nederland = Netherlands,
        RepublicOfIreland = Ireland,
        Default = Unknown,
        // Named by 180 and 281 (Shared), which no version of the enum held; added at the end, no number moved (the
        // countries Core.Sys.CountryType holds take its number, as the first thirteen do).
        SouthAfrica = 20,
        India = 29,
        Mexico = 30,
        Philippines = 31,
        Poland = 32,
        Singapore = 33,
        SouthKorea = 34,
        Thailand = 35,
        UnitedArabEmirates = 36,
        CONUS = 37,
        US_Minimum = 38,
        World_Minimum = 39,
        NotSet = 40
    }


    public enum ColorEnum
    {
        None = 0,
        Green = 1,
        Blue = 2,
        Yellow = 3,
        Purple = 4,
        Brown = 5,
        Red = 6
    }

    /// <summary>
    /// COUNT is not an option. It equals the number of members before it, 3 including EMPTY.
    /// </summary>
    public enum ClaimValidityValidOptionsEnum
    {
        EMPTY,
        LIKELY_TO_EXCEED_DA,
        UNLIKELY_TO_EXCEED_DA,
        COUNT
    }

    /// <summary>
    /// COUNT equals the number of members before it, 8 including EMPTY, so it can be used as a
    /// bound.
    /// </summary>
    public enum ClaimValidityReferOptionsEnum
    {
        EMPTY,
        INSPECT_ONLY,
        ROOF_INSPECTION_REQUIRED,
        CUSTOMER_SPECIFIC_REFERRAL,
        UNABLE_TO_MAKE_A_DECISION,
        TRACE_AND_ACCESS_REQUIRED,
        DRYING_OUT_REQUIRED,
        CIRCUMSTANCES_INCONSISTENT,
        COUNT
    }
}
