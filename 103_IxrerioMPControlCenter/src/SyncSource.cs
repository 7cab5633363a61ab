namespace Ixrerio.MP.ControlCenter
{
    public enum SyncSource
    {
        LocalList = 0,
        CloudList = 1,
        /// <summary>
        /// These follow on implicitly as 2 and 3.
        /// </summary>
        ProfileSync,
        TableSync
    }
}
