namespace Core.Data
{
    public enum ParameterID
    {
        /// <summary>
        /// Unknown is zero, and the parameters follow in alphabetical order.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// New parameters placed in alphabetical order renumber every member after them.
        /// </summary>
        AcceptInbox,
        Automatic,
        CheckBaseVersion,
        CheckForUpdates,
        CheckProfiles,
        ConfigureSolveLio,
        Connect,
        DataPath,
        DropDatabase,
        InstallNewProfiles,
        NewProject,
        OpenProject,
        Quiet,
        Reconfigure,
        Refresh,
        ReturnLicenses,
        RunLatchProtocol,
        SendOutbox,
        ServicePackingVersion,
        SetTypical,
        SetWorkstation,
        ShowMessage,
        Silent,
        SmartUpdate,
        StartedBy,
        TransferFiles,
        TransferIn,
        TransferOut,
        TransferPath,
        TransferProfiles,
        Update,
        Version,
        GarroNia,
        // Named by Core.Busi (075's DataZip: skip the profile files on unpacking), which no version of the enum held; added at the end, no number moved.
        NotUpdateProfileFiles,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Lockdown,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        FORCE_UI = 36,
        Overwrite = 37,
        X = 38,
        // Named by 281 (Shared's SilentSync, through ApplicationData.Sync), as 001's copy holds it; added at the end, no number moved.
        Sync = 39,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        EstimateData = 40,
        PlData = 41,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        NoAutoUpdate = 42,
        // Named by 103 (Ixrerio.MP.ControlCenter: the command-line document kinds the main window opens), which no version of the enum held; added at the end, no number moved.
        AttachToFileRepo = 43,
        // Named by 208 (x.exe: its /Install run and the launch mode Deliverer, Patcher and SmallUpdate pass), which no version of the enum held; added at the end, no number moved.
        Install = 44,
        LaunchMode = 45,
        // Named by 107 (Ixrerio.App.Helper: Xact's and FirstTime's start-up switches), which no version of the enum held; added at the end, no number moved.
        CheckAppLicense = 46,
        DemoMode = 47,
        SilentInstall = 48,
        Patch = 49,
        NoPassword = 50,
        SystemToolsUser = 51,
        ClientDebug = 52,
        CodeLocation = 53,
        MultiMachineSetup = 54,
        ForceSharedDatabase = 55,
        // Named by 107 (Ixrerio.App.Helper's LaunchSpecial), which no version of the enum held; added at the end, no number moved.
        SmartUpdateRevision = 56,
        VerifyDataUpdated = 57,
    };
}
