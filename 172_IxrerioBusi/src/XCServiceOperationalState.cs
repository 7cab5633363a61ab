namespace Ixrerio.Busi {
    /// <summary>
    /// Unknown is 0, so an unset state reads as Unknown.
    /// </summary>
    public enum XCServiceOperationalState {
        Unknown,
        Sleeping,
        Running,
        Downloading,
        Importing,
        Paused,
        // Named by 085 (XCDownloadApplet), which no version of the enum held; added at the end, no number moved.
        DiskFull
    }
}
