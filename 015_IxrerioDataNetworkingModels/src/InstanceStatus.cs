namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Success codes are 100 to 104 and failures are 500 to 506.
    /// </summary>
    public enum InstanceStatus
    {
        /// <summary>
        /// Zero is the default when no status was set.
        /// </summary>
        Unknown = 0,
        SuccessCurrentPlatform = 100,
        SuccessDesktop = 101,
        SuccessMobile = 102,
        SuccessOnline = 103,
        SuccessAdmin = 104,
        Failure = 500,
        InvalidIpRange = 501,
        LatchExpired = 502,
        RecordInUse = 503,
        Locked = 504,
        NoOnlineLicense = 505,
        NoLicense = 506,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        InstanceMenuItem = 507,
    }
}
