/*
 * Presents the company instances that a data migration can target and creates a migration user for
 * the one the user picks. BuildInstanceListAsync clears the bound list on the dispatcher. It then
 * fills the list from the server by the keycode read from the injected state, but only in
 * data-migration mode when MigrationNoticePresenter.Was28Installed is set. If the list is still
 * empty, it switches the login view to DontSeeInstance. CreateInstanceUserCommand runs
 * SelectInstanceAsync on a task tied to a cancellation source that Close cancels.
 * IsInstanceCreationAllowed is recomputed on construction and on each Refresh.
 */
using Core.Analytics.Windows.AnalyticsString.Login;
using Core.Data;
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Interface.ITables;
using Core.MP.ExtensionMethods;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.Proj.Presenter.Login {
    public class CompanyInstancesPresenter : LoginSubPresenter {
        public ObservableCollection<InstanceItem> InstanceList {
            // Created lazily, so Clear and AddRange never hit null even before anything assigns
            // the list.
            get { return _observableCollection ?? (_observableCollection = new ObservableCollection<InstanceItem>()); }
            set { _observableCollection = value; OnChange(nameof(InstanceList)); }
        }

        /// <summary>
        /// One source serves the presenter's whole life and is never replaced, so after Close
        /// cancels it, later StartNew calls with its token end canceled without running.
        /// </summary>
        private readonly CancellationTokenSource _selectInstanceToken = new CancellationTokenSource();

        private string _errorText = string.Empty;

        private IXm8State _xm8State28;

        private InstanceItem _selectedInstanceItem;

        private ObservableCollection<InstanceItem> _observableCollection;

        public InstanceItem SelectedInstanceItem {
            get => _selectedInstanceItem;
            set {
                _selectedInstanceItem = value;
                // HasSelectedInstance is derived from this field, so both notifications are needed
                // for bindings on either property to update.
                OnChange(() => SelectedInstanceItem);
                OnChange(() => HasSelectedInstance);
            }
        }

        public ICommand CreateInstanceCommand { get; set; }

        public ICommand CreateInstanceUserCommand { get; set; }

        public bool IsInstanceCreationAllowed { get; private set; }

        public bool HasSelectedInstance => SelectedInstanceItem != null;

        public string ErrorText {
            get => _errorText;
            set { _errorText = value; OnChange(() => ErrorText); }
        }

        public CompanyInstancesPresenter(IXm8State xm8State28) {
            CreateInstanceCommand = new RelayCommand(() => LoginPresenter.ChangeState.Invoke(LoginViewState.CreateInstance));
            CreateInstanceUserCommand = new RelayCommand(CreateInstanceUser);
            _xm8State28 = xm8State28;

            // Computed here as well as in Refresh, so bindings have a value before the first
            // Refresh.
            RefreshInstanceCreationAllowed();
        }

        internal void Close() {
            _selectInstanceToken?.Cancel();
        }

        public override void Refresh() {
            base.Refresh();
            RefreshInstanceCreationAllowed();
        }

        /// <summary>
        /// Build the instance list from the server
        /// </summary>
        /// <returns></returns>
        internal async Task BuildInstanceListAsync() {
            // The list is bound to the UI, so it is changed only through the dispatcher.
            await CallDispatcherAsync(() => {
                InstanceList.Clear();
            });

            // Clearing the error and the selection up front means a rebuild never shows state from
            // the previous list.
            ErrorText = string.Empty;
            SelectedInstanceItem = null;
            
            // This is the only path that adds items; in any other case the list stays empty and
            // the method falls through to DontSeeInstance.
            if (LoginPresenter.LoginMode == LoginMode.DataMigration && MigrationNoticePresenter.Was28Installed) {
                // The company name is initialised before the instances are fetched, and both calls
                // read the keycode fresh from the state.
                await DesktopLoginModel.InstanceModel.InitCompanyName(DbAccess28.Get28Keycode(_xm8State28));
                var companyInstances = await DesktopLoginModel.InstanceModel.GetCompanyInstances(DbAccess28.Get28Keycode(_xm8State28));
                if (companyInstances != null) {
                    var newInstanceItems = new List<InstanceItem>();
                    foreach (var instance in companyInstances) {
                        // Only the server's Id and Name carry over; the other constructor
                        // arguments are the same fixed values for every item.
                        var realInstance = new InstanceItem(instance.Id, instance.Name, false, "", true, "");
                        newInstanceItems.Add(realInstance);
                    }
                    
                    // Items are built off the UI thread and added in a single dispatcher call.
                    await CallDispatcherAsync(() => {
                        InstanceList.AddRange(newInstanceItems);
                    });
                }
            }

            // A non-empty list keeps the user on this view to choose.
            if (InstanceList.Count > 0)
                return;
            
            //NO INSTANCES, so change view automatically when not found.
            if (InstanceList.Count == 0) {
                // For example, a null or zero-length server result, or a non-migration login,
                // lands here.
                await LoginPresenter.ChangeState.Invoke(LoginViewState.DontSeeInstance);
            }
        }

        internal async Task SelectInstanceAsync() {
            if (SelectedInstanceItem != null) {
                try {
                    // A failure here is only logged, so the flow still goes on to RefreshInstances
                    // with the same selected ID.
                    await DesktopLoginModel.InstanceModel.CreateMigrationInstanceUser(SelectedInstanceItem.ID, DesktopLoginModel.LoginModel.XidLogin, DbAccess28.Get28Keycode(_xm8State28));
                }
                catch (Exception e) {
                    Log.LogException(e);
                }
                // A true result moves to ChoosingInstance; false goes straight to LoggingIn.
                if (await DesktopLoginModel.LoginModel.RefreshInstances(SelectedInstanceItem.ID)) {
                    await LoginPresenter.ChangeState.Invoke(LoginViewState.ChoosingInstance);
                } else {
                    await LoginPresenter.ChangeState.Invoke(LoginViewState.LoggingIn);
                }
            }
        }

        /// <summary>
        /// The token only decides whether the task starts; once SelectInstanceAsync is running,
        /// cancelling does not stop it.
        /// </summary>
        private void CreateInstanceUser()
            => Task.Factory.StartNew(async () => {
                await SelectInstanceAsync();
            }, _selectInstanceToken.Token);

        private void RefreshInstanceCreationAllowed() {
            // The result is re-raised by name so the bound view picks up a changed value.
            IsInstanceCreationAllowed = CreateInstanceModel.Check28InstalledAndKeycodeAllowsInstanceCreation(_xm8State28, DeviceSettings, DesktopLoginModel.InstanceModel);
            OnChange(nameof(IsInstanceCreationAllowed));
        }
    }
}
