namespace Jalterel.Core.Project
{
    /// <summary>
    /// Values 9 to 13 are never used because CheckedOut jumps to 14. The members after it are
    /// therefore 15 to 22, and Count is 23. Count is an end marker and not the number of statuses.
    /// </summary>
    public enum ProjectStatus
    {

        New = 0, // None ... none EWB_PlaceProperty, EWB_SP_PropertyConvert
        InProgress, // None EWB_BeginProperty, 1024 EWB_SP_PhotoPropertyConvert
        Pended, // None ... any EWB_Save, EWB_SaveAs; PendSpec 181, 207, or 186
        Completed, // None ... 264 EWB_SP_Complete, EWB_SP_Register
        Assigned, //Assign 38 EWB_SP_SaveFileIn
        Reassigned, // ReAssign , EWB_SP_SaveFileIn, EWB_SP_DownloadFileOut
        Downloaded, // Download, EWB_SP_DownLoadFileOut
        Uploaded, // UpLoad, EWB_SP_SaveFileIn
        NoStatus, // 159 162 IPSRV_SendPartial IPSRV_SendFull IPSRV_SendXED
        CheckedOut = 14, //LAN spec 20072 check in check out protocol
        ADMDL,		//Estimating Only Supp Doc Support
        ReassignedInProgress,
        XScopeInProgress,
        Closed,
        Review,
        LockBroken,
        LockBrokenAndNotFound,
        SupplementalInfoNeeded,
        Count,
        // Named by 180 (Shared's project list, a deleted project's server response), which no version of the enum held; added at the end, no number moved.
        Deleted
    }
}
