using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;
/// <summary>
/// Used for the states of the login view
/// </summary>
namespace Ixrerio.MP.Proj.Presenter.Login {
#if false // LoginViewState also stands in LoginViewState.cs, the fuller copy (it holds Complete, which LoginPresenter sets).
    /// <summary>
    /// States of the login view; each has a matching analytics page in GetNavPage.
    /// </summary>
    public enum LoginViewState {
        LoggingIn,
        DontSeeInstance,
        DontSeeProfile,
        ChoosingInstance,
        ChoosingProfile,
        Syncing,
        ForcedUpdate,
        DownloadingUpdate,
        MigrationNotice,
        CreateInstance,
        CheckingInstanceStatus,
        MultiUserUninstallSync,
        CompanyInstances,
        SingleSignOn
    }
#endif

    public class LoginAnalyticsHelper
    {
        /// <summary>
        /// Maps a view state to its analytics page; states without a case return null.
        /// </summary>
        public static LoginNavigationPage GetNavPage(LoginViewState state)
        {
            switch (state)
            {
                case LoginViewState.CheckingInstanceStatus:
                    return LoginNavigationPage.CheckingInstanceStatus;
                case LoginViewState.LoggingIn:
                    return LoginNavigationPage.LoggingIn;
                case LoginViewState.DontSeeInstance:
                    return LoginNavigationPage.DontSeeInstance;
                case LoginViewState.DontSeeProfile:
                    return LoginNavigationPage.DontSeeProfile;
                case LoginViewState.ChoosingInstance:
                    return LoginNavigationPage.ChoosingInstance;
                case LoginViewState.ChoosingProfile:
                    return LoginNavigationPage.ChoosingProfile;
                case LoginViewState.Syncing:
                    return LoginNavigationPage.Syncing;
                case LoginViewState.ForcedUpdate:
                    return LoginNavigationPage.ForcedUpdate;
                case LoginViewState.DownloadingUpdate:
                    return LoginNavigationPage.DownloadingUpdate;
                case LoginViewState.MigrationNotice:
                    return LoginNavigationPage.MigrationNotice;
                case LoginViewState.CreateInstance:
                    return LoginNavigationPage.CreateInstance;
                case LoginViewState.MultiUserUninstallSync:
                    return LoginNavigationPage.MultiUserUninstallSync;
                case LoginViewState.CompanyInstances:
                    return LoginNavigationPage.CompanyInstances;
                case LoginViewState.SingleSignOn:
                    return LoginNavigationPage.SingleSignOn;
                // A state added to the enum without a case here yields null and is logged as such.
                default:
                    return null;
            }
        }

        public static void LogPageNavigation(LoginViewState state)
        {
            LoginNavigationPage viewName = GetNavPage(state);

            // Called with null for any unmapped state.
            LoginAnalyticsLogger.Instance.LogPageNavigation(viewName);
        }
    }
}
