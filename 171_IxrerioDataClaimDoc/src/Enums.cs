namespace Ixrerio.Data.ClaimDoc
{
    // ReSharper disable InconsistentNaming

    public enum AlterationTypeEnum
    {
        // Do not change the numeric values of these enums.
        Unknown = 0,
        /// <summary>
        /// The numeric values are what gets stored, so renumbering would misread existing data.
        /// </summary>
        Improvement = 1,
        Reconstruction = 2,
        Repair = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Addition = 4,
        Better = 5,
        Other = 6,
    }

    public enum AmountRangeEnum
    {
        // Do not change the numeric values of these enums.
        Unknown = 0,
        /// <summary>
        /// Members run in ascending order of amount; Unknown stays 0 as the unset value.
        /// </summary>
        LessThanOne = 1,
        OneToTwo = 2,
        TwoToFive = 3,
        FiveToTen = 4,
        TenToTwenty = 5,
        MoreThanTwenty = 6,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Basement = 7,
        Considerable = 8,
        Fence = 9,
        Minimal = 10,
        SplitLevelHouse = 11,
        Under2500 = 12,
        // Named by 062 (Ixrerio.MP.ClaimManager: the flood final report's and the ALE report's choices), which no version of the enum held; added at the end, no number moved.
        NOT_CLEAR = 13,
        MIN_COVER = 14,
        LT_250 = 15,
        B_250_500 = 16,
        B_500_1000 = 17,
        GT_1000 = 18,
    }

    public enum BasementEnclosureEnum
    {
        Unknown = 0,
        /// <summary>
        /// None is 1, distinct from Unknown at 0, so an answered "none" can be told apart from a
        /// missing value.
        /// </summary>
        None = 1,
        Finished = 2,
        Unfinished = 3,
        Breakaway = 4,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        FireDept = 5,
        PoliceDept = 6,
        Wall = 7,
    }

    public enum BasementTypeEnum
    {
        Unknown = 0,
        None = 1,
        Finished = 2,
        Unfinished = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        FireDept = 4,
        PoliceDept = 5,
        Wall = 6,
    }

    public enum BuildingTypeEnum
    {
        Unknown = 0,
        SingleFamily = 1,
        TwoToFourFamily = 2,
        CondoAssn = 3,
        CondoUnit = 4,
        OtherResidential = 5,
        NonResidential = 6,
        Mobile = 7,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        MfgHome = 8,
        ModularDwell = 9,
        ModularNotDwell = 10,
        Other = 11,
        SingleAtt = 12,
    }

    public enum CauseEnum
    {
        Unknown = 0,
        Tidal = 1,
        Stream = 2,
        Alluvial = 3,
        Accumulation = 4,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        LandOrMudslide = 5,
        Oceanic = 6,
        Riverine = 7,
    }

    public enum CharacteristicEnum
    {
        Unknown = 0,
        Velocity = 1,
        Low = 2,
        Wave = 3,
        Mudflow = 4,
        Erosion = 5,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        FlashFlood = 6,
        Flood = 7,
        TidalWave = 8,
        Tsunami = 9,
    }

    public enum CompliesEnum
    {
        Unknown = 0,
        Complies = 1,
        DoesNotComply = 2,
        NA = 3,
    }

    public enum ContentsLocationEnum
    {
        Unknown = 0,
        Basement = 1,
        BasementAndFirst = 2,
        FirstFloor = 3,
        FirstFloorAndAbove = 4,
        SecondFloorAndAbove = 5
    }

    public enum ContentsTypeEnum
    {
        Unknown = 0,
        Household = 1,
        Other = 2
    }

    public enum DurationEnum
    {
        Unknown = 0,
        ZeroToTwoDays = 1,
        ThreeToSevenDays = 2,
        TwoToFourWeeks = 3,
        OneToTwoMonths = 4,
        MoreThanTwoMonths = 5,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        FourToSixMonths = 6,
        OverEightMonths = 7,
        SixToEightMonths = 8,
        TwoToFourMonths = 9,
        ZeroToTwoMonths = 10,
        // Named by 062 (Ixrerio.MP.ClaimManager: the flood final report's and the ALE report's choices), which no version of the enum held; added at the end, no number moved.
        DAY_3_5 = 11,
        WEEK_2_3 = 12,
        WEEK_4_6 = 13,
        GT_6_WEEKS = 14,
    }

    public enum EditionEnum
    {
        Unknown = 0,
        /// <summary>
        /// Numbered in edition order; a new edition should take the next unused value.
        /// </summary>
        Edition79 = 1,
        Edition82 = 2,
        Edition83 = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Ecf = 4,
        LastYear = 5,
        ZeroAge = 6,
    }
    public enum FiledUnitsEnum
    {
        Unknown = 0,
        Days = 1,
        Months = 2
    }

    public enum FloodingEnum
    {
        Unknown = 0,
        Yes = 1,
        No = 2,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Flooding = 3,
        History = 4,
    }

    public enum FormEnum
    {
        Unknown = 0,
        Dwelling = 1,
        GeneralProperty = 2,
        RCBAP = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        FormOne = 4,
        FormThree = 5,
        FormTwo = 6,
    }

    public interface ILossDataTotalDoc
    {
        /// <summary>
        /// Totals a loss data document exposes; LossOfUse holds that line's own detail.
        /// </summary>
        double TotalRCL { get; }
        double TotalBettermentDeprec { get; }
        double TotalNonRecDeprec { get; }
        double TotalACVLoss { get; }
        double TotalDedApplied { get; }
        double TotalInsCarried { get; }
        double TotalAdjLossAmt { get; }
        double TotalPotentialSuppClaim { get; }
        double TotalTotal { get; }
        double TotalRCV { get; }
        double TotalACV { get; }
        double APP_TotalTotal { get; }
        LossDataDoc LossOfUse { get; }
    }

    public interface ISOLCoverageTotals
    {
        /// <summary>
        /// Per-coverage totals for statement-of-loss sections.
        /// </summary>
        double TotalClaim { get; }
        double TotalRecDeprec { get; }
        double TotalLoss { get; }
    }

    public enum InsuredEnum
    {
        Unknown = 0,
        Insured = 1,
        InsuredNoClaim = 2,
        NotInsured = 3,
        // Named by 062 (Ixrerio.MP.ClaimManager: the flood final report's and the ALE report's choices), which no version of the enum held; added at the end, no number moved.
        OWNER = 4,
        RENTER = 5,
        CONDO_ASSN = 6,
    }

    public enum ICCAdjusterProvisionEnum
    {
        /// <summary>
        /// None is -1 rather than 0 and no member is 0, so an unset field holding 0 matches no
        /// named member.
        /// </summary>
        None = -1,
        SubstantialDamage = 1,
        RepetitiveLoss = 2,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        A = 3,
        B = 4,
    }

    public enum NfipFeeType
    {
        /// <summary>
        /// The default value 0 is AmountOfEstimate, not an unknown, so an unset fee type reads as
        /// AmountOfEstimate.
        /// </summary>
        AmountOfEstimate = 0,
        ErroneousAssignment = 1,
        ClosedWithoutPayment = 2,
    }

    public enum NumberOfFloorsEnum
    {
        Unknown = 0,
        One = 1,
        Two = 2,
        ThreeOrMore = 3
    }

    public enum OccupancyEnum
    {
        Unknown = 0,
        Owner = 1,
        Tenant = 2,
        StateGovernment = 3,
        Unoccupied = 4,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Occupied = 5,
        Other = 6,
        Partial = 7,
        Vacant = 8,
    }

    public enum PriorConditionEnum
    {
        Unknown = 0,
        Poor = 1,
        Fair = 2,
        Good = 3,
        VeryGood = 4,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        InoperativeConform = 5,
        InoperativeNotConform = 6,
        OperativeConform = 7,
        OperativeNotConform = 8,
    }

    public enum ProgramEnum
    {
        Unknown = 0,
        Emergency = 1,
        Regular = 2,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Acv = 3,
        Rcv = 4,
    }

    public enum ReceivedByEnum
    {
        Unknown = 0,
        Phone = 1,
        Fax = 2,
        LordeVex = 3,
        Email = 4
    }

    public enum ResidenceTypeEnum
    {
        Unknown = 0,
        Family = 1,
        Duplex = 2,
        Apartment = 3,
        // Named by 062 (Ixrerio.MP.ClaimManager: the flood final report's and the ALE report's choices), which no version of the enum held; added at the end, no number moved.
        OTHER = 4,
    }

    public enum ResidencyEnum
    {
        Unknown = 0,
        None = 1,
        Principal = 2,
        Seasonal = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Permanent = 4,
        Temporary = 5,
    }

    public enum ServiceHistoryStatusEnum
    {
        Unknown = 0,
        Scheduled = 1,
        Inspected = 2,
        Closed = 3,
        Paid = 4
    }

    public enum UnderConstructionEnum
    {
        Unknown = 0,
        No = 1,
        New = 2,
        Improvement = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        NotInUntilWindows = 4,
        Yes = 5,
    }

    public enum VerifiedFromEnum
    {
        Unknown = 0,
        NFIP = 1,
        Agents = 2,
        Policy = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Application = 4,
        Rental = 5,
    }

    public enum WorkTypeEnum
    {
        // Never change the numeric assignment of the enum values or their order in this list!
        Unknown = 0,
        /// <summary>
        /// Values are stored as numbers, so both the numbers and their order must stay as they are.
        /// </summary>
        CostPlus = 1,
        FlatRate = 2,
        LimitedAssignment = 3,
        TimeAndExpenses = 4,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        OTHER_WORK_BETWEEN_RATE_FINAL = 5,
        OTHER_WORK_WHILE_RATE_FINAL = 6,
        PRIOR_RATE_RESTORATION_WORK = 7,
        SET_UP_COSTS = 8
    }

    public enum YesNoNaEnum
    {
        // EUR_STD_YNNA
        // Do not change the numeric values of these enums.
        Unknown = 0,
        /// <summary>
        /// Implicit values follow Unknown: Yes is 1, No is 2, NA is 3; inserting a member before NA
        /// would renumber the members after it.
        /// </summary>
        Yes,
        No,
        NA
    }

    public enum YesNoUnsetEnum
    {
        // EUR_STD_YNU
        // Do not change the numeric values of these enums.
        Unknown = 0,
        /// <summary>
        /// Implicit values: Yes is 1, No is 2, Unset is 3, so Unset differs from Unknown at 0.
        /// </summary>
        Yes,
        No,
        Unset
    }

    // ReSharper restore InconsistentNaming
}
