namespace Core.Data
{
    /// <summary>
    /// Enum values that can be reported by Jalterel on shutdown.
    /// Negative values are reserved for non-jalterel constants.
    /// Do not change existing values.
    /// </summary>
    public enum ShutdownReason
    {
        /// <summary>
        /// Every value is negative and explicit; new ones continue down from -1005.
        /// </summary>
        NoLicenses = -1000,
        NoProfiles = -1001,
        InvalidAddress = -1002,
        UpdateStarted = -1003,
        ConnectionRequired = -1004,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Uninstall = -1005,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Automatic = -1006,
        RunningDataUpdate = -1007,
        // Named by 155 (Core.App.Database), which no version of the enum held; added at the end, no number moved.
        Failed_NoDatabase = -1008,
        // Named by 089 (Ixrerio.UI.DataTransfer), which no version of the enum held; added at the end, no number moved.
        UserCanceled = -1009,
        ReinstallRestart = -1010,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        ClientConnecting = -1011,
        XactNetDataOptionsDisplayed = -1012
    }
}
