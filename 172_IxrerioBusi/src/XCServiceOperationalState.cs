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
        Paused
    }
}
