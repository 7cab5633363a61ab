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
        TableSync,
        // Named by ProjectsPresenter (syncs started in the background), which no version of the enum held; added at
        // the end, no number moved.
        Background,
        // Named by 144 (DataMigrationTool: the projects it uploads), which no version of the enum held; added at the end,
        // no number moved.
        Projects
    }
}
