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
        SystemTables,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        UnitCost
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

    public enum XfrAction {None, Send, Receive, Restore, Delete,
        // Named by 204 for the member this enum holds as Receive; added at the end as the same number, no number moved.
        Retrieve = Receive,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        Backup = Delete + 1, Export,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Update}
    /// <summary>
    /// XactNet is the only destination for which CreateXnetSendFiles builds a smart object.
    /// </summary>
    public enum XfrDestinationType { None, Path, XactNet, Table, Online, File, Stream, OtherXfrFile, OpenProfile,
        // Named by 204 for members this enum holds under other names; added at the end as the same numbers, no number moved.
        Folder = Path, Database = Table, Local = Table, XNet = XactNet, XmOnline = Online,
        // Named by 204, which no version of the enum held; added at the end, no number moved.
        Network = OpenProfile + 1 }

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
