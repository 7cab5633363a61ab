using Core.Busi.SmartObjects;

namespace Ixrerio.Busi.DataTransfer
{
    public enum XfrDataGroupEnum {
        None,
        Project,
        PL,
        CompanyHeader,
        Macro,
        SketchTemplate,
        ReportTemplate,
        PLFilter,
        ProcessActivity,
        ModelOpenStatement,
        ClaimRep,
        Reference,
        Agency,
        Contractor,
        ReportDefinition,
        WorkOrder,
        GroupCode,
        ModelOpenStatementTbl,
        EBRCB,
        PriceNote,
        TypeOfLoss,
        Coverage,
        UnitType,
        UserProjectDefaults,
        SysProjectDefaults,
        UserSketchOptions,
        SysSketchOptions,
        SystemSettings,
        NoteTemplate,
        Contact,
        Company,
        ProjMgmtTemplate,
        ArchivedProject,
        ArchivedPriceList,
        ProjMgmtResource,
        ProjMgmtSchedule,
        Tag,
        SystemTables
    }

    public enum DataTypesToIncludeEnum
    {
        ProfileData,
        GlobalData,
        Both
    }

    public enum RenameTypeEnum
    {
        Unknown,
        Estimate,
        PriceList,
        File
    }

    public enum XfrAction {None, Send, Receive, Restore, Delete}
    /// <summary>
    /// XactNet is the only destination for which CreateXnetSendFiles builds a smart object.
    /// </summary>
    public enum XfrDestinationType { None, Path, XactNet, Table, Online, File, Stream, OtherXfrFile, OpenProfile }

    // Named by DataTransferService.GetSystemXfrItems (the data types it asks the transfer service for); no version of
    // the enum is in the tree, so it holds only that member.
    public enum IdentificationType
    {
        Project
    }

    // Named by XfrData.EstimateUploaded; no version of the enum is in the tree. Bit 1 is the flag that Core.Busi.VelmeRo's
    // UploadProtocol sets for an estimate to be marked uploaded (or removed) after its upload.
    [System.Flags]
    public enum EstimateRemoveFlags
    {
        DeleteEstimate = 1
    }
}
