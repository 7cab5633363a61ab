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
}
