using System;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// resultIfSilent is the answer used when no dialog is shown.
    /// </summary>
    public delegate ResultEnum MessageBoxEventHandler(object sender, string msg, ButtonEnum buttons, ResultEnum resultIfSilent, int defaultButton);

    public enum ButtonEnum
    {
        OK, OKCancel, YesNo, YesNoCancel
    }

    public enum ConflictActionEnum
    {
        Unknown,
        Skip,
        MergeOrRename,
        Overwrite,
        // Named by 204 for members this enum holds under other names; added at the end as the same numbers, no number moved.
        None = Unknown,
        Merge = MergeOrRename,
        Rename = MergeOrRename,
        Replace = Overwrite,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        Update,
        UpdatePartial
    }

    /// <summary>
    /// Combined bit flags that record which types the user chose to overwrite for all items. Value
    /// 0x004 is not used.
    /// </summary>
    [Flags]
    public enum OverwriteAllEnum
    {
        Estimate = 0x001,
        PriceList = 0x002,
        Macro = 0x008,
        CompanyHeader = 0x010,
        ClaimRep = 0x020,
        Contractor = 0x040,
        Reference = 0x080,
        SketchTemplate = 0x100,
        PriceListFilter = 0x200,
        File = 0x400,
        ProjMgmtTemplate = 0x800,
        Agency = 0x1000
    }

    public enum RenameActionEnum
    {
        Rename,
        Skip,
        Abort
    }

    public enum XfrConfirmFlag
    {
        Skip,
        Overwrite,
        MergeOrRename,
        Cancel,
        Continue,
        AllowRename
    }

    public delegate Ixrerio.Data.ConfirmFlagEnum ConfirmEventHandler(object sender, ConfirmEventArgs e);
    public delegate XfrConfirmFlag ConfirmMergeEventHandler(object sender, ConfirmMergeEventArgs e);
    public delegate RenameActionEnum RenameEventHandler(object sender, RenameEventArgs e);
    public delegate void ProfileSelectEventHandler(object sender, ProfileSelectEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
    public delegate void ProgressEventHandler(object sender, ProgressArgs e);
    public delegate void DataXfrEventHandler(object sender, DataXfrEventArgs e);
    public delegate bool RequestDiskEventHandler(object sender, RequestDiskEventArgs e);
    public delegate bool AddingEstimateHandler(object sender, AddEstimateEventArgs e);
    public delegate bool AddedEstimateHandler(object sender, AddEstimateEventArgs e);
    public delegate bool ArchiveProgressEventHandler(object sender, ArchiveProgressArgs e);
    public delegate XfrConfirmFlag XfrConfirmHandler(XfrData xfrData, out ConflictSameActionForEnum sameActionFor);

    public enum CheckPointPLResultEnum
    {
        XactNet,
        Server,
        Cancel,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        DownLoaded,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Accept,
        Error,
        NotDownloaded,
        Reject,
        Request
    }

    public enum ConflictSameActionForEnum
    {
        ThisItemOnly,
        AllTypesAllProfiles,
        ThisTypeAllProfiles,
        AllTypesThisProfile,
        ThisTypeThisProfile
    }

    /// <summary>
    /// The numbering starts at 5 so these values do not overlap the lower exit codes; each later
    /// member takes the next integer.
    /// </summary>
    public enum EcsExeError
    {
        InvalidUrl = 5,
        InvalidAdminReqDoc,
        InvalidOutputPath,
        UnableToRetrieveFile,
        UnableToInitializeRegistry,
        InvalidParameters,
        UnableToLoadReqDoc,
        UnableToDownload,
        EmptyResultReturned,
        UnableToSaveResult,
        UnhandledException,
    }

    public enum ExistedType
    {
        CurrentUserCheckedOut,
        NonCurrentUserCheckedOut,
        ExistedNotCheckedOut,
        DidntExist,
        None
    }

    /// <summary>
    /// Powers of two, so restore choices can be combined, for example Overwrite | Ask = 10.
    /// </summary>
    [Flags]
    public enum RestoreFlagEnum
    {
        Skip = 1,
        Overwrite = 2,
        Rename = 4,
        Ask = 8,
        NoRename = 16,
        Merge = 32,
        Cancel = 64
    }

    public enum ResultEnum
    {
        OK, Cancel, Yes, No,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        NA
    }

    public enum SetProfileSameActionForEnum
    {
        ThisItemOnly,
        ThisProfileOnly,
        AllProfiles
    }

    /// <summary>
    /// Value 5 is skipped, because ClaimRep is set to 6. Members after it number on from 6, so
    /// inserting a member there shifts every later value.
    /// </summary>
    public enum TransferSelectionEnum
    {
        /// <summary>
        /// Unknown is -1, so Project starts at 0.
        /// </summary>
        Unknown = -1,
        
        Project, 
        PriceList,
        CompanyHeader,
        Macro, 
        SketchTemplate, 
        ClaimRep = 6, 
        Reference, 
        PriceListFilter, 
        Contractor,
        ProjMgmtTemplate,
        Other, 
        Total, 
        Assignments, 
        File,
        FileAssignments,
        Agency,
        WorkOrder,
        ReportTemplate,
        // Named by 204 (and None by 112 and 130) for the member this enum holds as Unknown (no type picked, no filter);
        // added at the end as the same number, no number moved.
        None = Unknown,
        TransferSelectionAllItems = Unknown,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        Grid = ReportTemplate + 1,
        Job,
        EstimatesOnly,
        PricelistsOnly,
        SketchLibrariesOnly,
        ReportTemplatesOnly,
        SelectRows,
        SelectProject,
        TemplateAdmin,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Current,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        RequestPriceListUpdate,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        LordeVex
    }

    public enum EWDestination
    {
        None,
        AppraisalForm,
        MasterBuilder,
        QuickBooks,
        Sketch,
        EstItems,
        Summary,
        Components,
        SupportingEvents,
        BaseServiceCharge,
        LaborSummary,
        LaborMinimums,
        MarginAndMarkup,
        Inventory,
        Pricing,
        Interview,
        CatSelReview,
        Activity,
        Admin,
        AdvancePayment,
        ClaimManager,
        CoverageLoss,
        Params,
        PrevLoss,
        LossRecap,
        AssignmentReferral,
        XCActivityDiary,
        Finish,
        PaymentTracker,
        QualityReview,
        WorkOrder,
        UWChecklist,
        JobView,
        Print,
        Options,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Docking,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        ChangeStatus,
        CommentsForInsured,
        CompanyHeader,
        Complete,
        EstimateChangeLog,
        InsuredInformation,
        LaborCostsMaterials,
        MergeComponents,
        NgageSchedule,
        ProjectParameterInformation,
        PropertyInsight,
        ReportManagement,
        SketchGrid,
        XactContentsActivityReport,
        // Named by 089 (Ixrerio.UI.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Xactnet,
        // Named by 149 (Ixrerio.UI.EWD: the estimate items page's search and macro panes), which no version of the enum held; added at the end, no number moved.
        Items_SearchPad,
        Items_MacroSLPane,
        // Named by 136 (Ixrerio.UI.EW: the complete page's transfer, e-mail, fax and print actions), which no version of the enum held; added at the end, no number moved.
        CompleteTransfer,
        CompleteEmail,
        CompleteFax,
        CompletePrint,
    }
}
