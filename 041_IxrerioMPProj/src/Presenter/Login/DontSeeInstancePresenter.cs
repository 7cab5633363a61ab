/*
 * Backs the view shown when no instance was found. It offers a setup command supplied by the
 * caller and a command that switches the login view to CreateInstance. Whether creation is offered
 * is recomputed from the injected state, device settings and instance model on construction and on
 * each Refresh, raising a change notification each time.
 */
using System.Windows.Input;
using Ixrerio.MP.Proj.Model;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString.Login;

namespace Ixrerio.MP.Proj.Presenter.Login {
    public class DontSeeInstancePresenter : LoginSubPresenter {

        IXm8State _xm8State28;

        /// <summary>
        /// Hides the base member with new, so bindings on this presenter get LoginPresenter's
        /// value.
        /// </summary>
        public new string CloudAccessSupportPhoneNumber => LoginPresenter.CloudAccessSupportPhoneNumber;

        public ICommand SetupInstanceCommand { get; }

        public ICommand CreateInstanceCommand { get; set; }

        public bool IsInstanceCreationAllowed { get; private set; }

        public DontSeeInstancePresenter(IXm8State xm8State28, ICommand setupInstance) {
            _xm8State28 = xm8State28;
            
            CreateInstanceCommand = new RelayCommand(() => { LoginPresenter.ChangeState.Invoke(LoginViewState.CreateInstance); });
            // Stored as given; this presenter only exposes it to the view.
            SetupInstanceCommand = setupInstance;

            RefreshInstanceCreationAllowed();
        }

        public override void Refresh() {
            base.Refresh();
            RefreshInstanceCreationAllowed();
        }

        private void RefreshInstanceCreationAllowed() {
            IsInstanceCreationAllowed = CreateInstanceModel.Check28InstalledAndKeycodeAllowsInstanceCreation(_xm8State28, DeviceSettings, DesktopLoginModel.InstanceModel);
            OnChange(nameof(IsInstanceCreationAllowed));
        }
    }
}
