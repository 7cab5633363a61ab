/*
 * Supplies the support and sales phone numbers and a caller-provided launch command for the view
 * shown when no profile is found.
 */
using System.Windows.Input;
using Ixrerio.MP.Proj.Presenter;
using Core.Interface.ITables;
using Core.Busi;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;

namespace Ixrerio.MP.Proj.Presenter.Login {
    public class DontSeeProfilePresenter : LoginSubPresenter {
        public new string CloudAccessSupportPhoneNumber => LoginPresenter.CloudAccessSupportPhoneNumber;

        public ICommand LaunchEServiceCenterUrlCommand { get; }

        /// <summary>
        /// Looked up on every read from the CompanyType of LoginPresenter.Xm8State, which must be
        /// an ICoreState or the cast throws.
        /// </summary>
        public string SalesPhoneNumber => EnvironmentConfigReader.GetHelpSettingDoc((int)((ICoreState)LoginPresenter.Xm8State).CompanyType).SalesPhone;

        public DontSeeProfilePresenter(ICommand launchCommand) {
            LaunchEServiceCenterUrlCommand = launchCommand;
        }
    }
}
