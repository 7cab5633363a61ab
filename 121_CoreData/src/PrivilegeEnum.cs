namespace Core.Data
{
    /// <summary>
    /// An enumeration that defines various privileges used throughout Jalterel.
    /// </summary>
    public enum PrivilegeEnum
    {
        /// <summary>
        /// Each privilege has an explicit value; new ones take the next number after 55 rather than
        /// reusing one.
        /// </summary>
        Unknown = 0,
        AllowModifyMacros = 1,
        ChangeUsersSecurityGroups = 2,
        CopyEstimatesAll = 3,
        CopyEstimatesUser = 4,
        CreateEstimatesUser = 5,
        DeleteActivityReportEntries = 6,
        DeleteContacts = 7,
        DeleteEstimatesAll = 8,
        DeleteEstimatesUser = 9,
        DeleteOutboxObjects = 10,
        EditEstimatesAll = 11,
        EditEstimatesUser = 12,
        EditReports = 13,
        EditUserCode = 14,
        FactorEstimatesAll = 15,
        BreakEstimateLocks = 16,
        IHEditor = 17,
        ModifyActivityReportEntries = 18,
        ModifyAddressGroups = 19,
        ModifyAddressGroupsAll = 20,
        ModifyCompanyHeader = 21,
        ModifyCustomStatusIndicators = 22,
        ModifyGlobalDepreciation = 23,
        ModifyModelOpeningStatement = 24,
        ModifyPasswords = 25,
        ModifyPriceListFilters = 26,
        ModifyPropertyClaimAgreement = 27,
        ModifySecurityGroups = 28,
        ModifySublimitMacros = 29,
        ModifySystemSetup = 30,
        ModifyUserInformation = 31,
        ModifyUserInformationAll = 32,
        OfficeTemplateEditor = 33,
        PerformFeedbackProcess = 34,
        ReassignEstimatesAll = 35,
        ReassignEstimatesUser = 36,
        RegisterXactNet = 37,
        RenameEstimatesAll = 38,
        RenameEstimatesUser = 39,
        RepriceEstimatesAll = 40,
        RepriceEstimatesUser = 41,
        ViewAllSmartObjects = 42,
        OpenEstimatesAll = 43,
        SeeEstimatesAll = 44,
        ViewSecurityGroups = 45,
        ViewSystemSetup = 46,
        ViewUserSetup = 47,
        ViewUserSetupAll = 48,
        XactNet = 49,
        SoldeFen = 50,
        XferDelete = 51,
        XferPublish = 52,
        XferRecv = 53,
        XferRequPL = 54,
        XferSend = 55,
        // Named by later callers (Core.Interface.ITables, Core.Db.Tables); 001_CoreData numbers its
        // list by position, so these take the next free values here.
        ModifySharedData = 56,
        ViewEstimatesAll = 57,
        // Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
        Modify = 58,
        ModifyByVA = 59,
        RunServerScheduler = 60,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        CanStartNotebook = 61,
        CanLogon = 62,
        CanStart = 63,
        CanViewEmails = 64,
        CanEditCustomers = 65,
        // Named by 130 (Ixrerio.MP.Global: the security group dialog marks these as online privileges), which no version of the enum held; added at the end, no number moved.
        EnterOnlineData = 66,
        View3D = 67,
        PanelView = 68,
        Timer = 69,
        ViewRevisions = 70,
    };
}
