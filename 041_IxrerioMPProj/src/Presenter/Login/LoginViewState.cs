/*
 * Names each step the login view can show, from logging in through instance and profile choice,
 * syncing, updates and sign-on.
 */
namespace Ixrerio.MP.Proj.Presenter.Login
{
    public enum LoginViewState
    {
        LoggingIn,
        DontSeeInstance,
        DontSeeProfile,
        ChoosingInstance,
        ChoosingProfile,
        Syncing,
        ForcedUpdate,
        DownloadingUpdate,
        MigrationNotice,
        Complete,
        CreateInstance,
        CheckingInstanceStatus,
        MultiUserUninstallSync,
        CompanyInstances,
        SingleSignOn
    }
}
