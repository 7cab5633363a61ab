/*
 * Lists the screens an install view can show: prompts, lack of connection, progress, outcomes,
 * help and migration.
 */
namespace XiWrapperShared
{
    public enum InstallViewVisibilityState
    {
        ClickToInstallGrid,
        ClickToUninstallGrid,
        NoConnectionGrid,
        InstallingGrid,
        UninstallingGrid,
        CompletedInstallGrid,
        CompletedUninstallGrid,
        FailedInstallGrid,
        HelpGrid,
        MigrationProgress
    }
}
