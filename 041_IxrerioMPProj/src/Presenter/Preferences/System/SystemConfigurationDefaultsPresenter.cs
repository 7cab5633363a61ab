/*
 * Backs the system configuration defaults preference page, handing profile, feature, recycle bin
 * and help path values between the view and the model. Extend subscription builds a renew URL from
 * the core tables' key code and the instance product, then passes it to the view through OpenURL.
 * Edit features raises ShowEditFeatures with the model state and the OnEditFeaturesComplete
 * callback; that callback applies the returned FeaturesDoc to the model and shows the outcome
 * through ShowMessage. Restore features asks the model directly. Every model PropertyChanged is
 * re-raised under the same name, so bindings to presenter properties that read the model stay
 * current.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemConfigurationDefaultsPresenter : PreferencePagePresenter<SystemConfigurationDefaultsModel>
    {
        #region Constants
        // NLV

        internal const string FEATURES_SAVED_NO_TRANSLATE_NEEDED = "Feature Flag changes have been saved.\nYou will need to restart Jalterel to accurately see the effect of your changes.";
        /// <summary>
        /// Shown as a warning, with isWarning true, when RestoreFeatures returns false.
        /// </summary>
        internal const string RESTORE_FAILED_NO_TRANSLATE_NEEDED = "Restore Failed.";
        /// <summary>
        /// Shown as a warning when ProfileFeaturesChanged returns false after the user accepted the
        /// edit.
        /// </summary>
        internal const string CHANGES_FAILED_NO_TRANSLATE_NEEDED = "Changes could not be saved";

        // NLV
        #endregion

        #region Events

        public Action EventSetData;
        /// <summary>
        /// Receives the renew URL built in ExtendSubscriptionClick, through SysAction.RunAction;
        /// Initialized hands it to TestEventList.
        /// </summary>
        public Action<string> OpenURL;
        #endregion

        /// <summary>
        /// Raised only through DoShowMessage; the add and remove accessors below let the view
        /// subscribe without being able to raise it.
        /// </summary>
        private event Action<string, bool> ShowMessageEvent;
        // Pass in the IXm8State and a callback which will accept true if the Feature Flags changed and FeaturesDoc will be the new document
        private event Action<IXm8State, Action<bool, FeaturesDoc>> ShowEditFeaturesEvent;

        public event Action<string, bool> ShowMessage
        {
            add { ShowMessageEvent += value; }
            remove { ShowMessageEvent -= value; }
        }

        public event Action<IXm8State, Action<bool, FeaturesDoc>> ShowEditFeatures
        {
            add { ShowEditFeaturesEvent += value; }
            remove { ShowEditFeaturesEvent -= value; }
        }

        /// <summary>
        /// The delegate is copied to a local before the null check so it can't turn null between
        /// check and call; with no subscriber the message is dropped.
        /// </summary>
        private void DoShowMessage(string message, bool isWarning)
        {
            var ev = ShowMessageEvent;
            if (ev != null)
                ev(message, isWarning);
        }

        /// <summary>
        /// Runs when the edit-features handler calls back. The failure check and the saved check
        /// are independent: the saved message depends only on the changed flag, not on the return
        /// value. On cancel (accepted false) nothing is saved, but editability is still reset.
        /// </summary>
        private void OnEditFeaturesComplete(bool accepted, FeaturesDoc features)
        {
            if (accepted) // User saved features
            {
                bool changed;
                if (!_model.ProfileFeaturesChanged(features, out changed))
                {
                    DoShowMessage(CHANGES_FAILED_NO_TRANSLATE_NEEDED, true);
                }

                if (changed)
                {
                    DoShowMessage(FEATURES_SAVED_NO_TRANSLATE_NEEDED, false);
                }
            }

            // Runs on both accept and cancel; the two flags are re-announced afterwards so bound
            // controls re-read them from the model.
            _model.ResetEditability();
            OnChange("AllowEditFeatures");
            OnChange("AllowRestoreFeatures");
        }

        public SystemConfigurationDefaultsPresenter(SystemConfigurationDefaultsModel model)
            : base(model)
        {
            ExtendSubscriptionClickCommand = new RelayCommand(ExtendSubscriptionClick);
            EditFeaturesCommand = new RelayCommand(EditFeaturesCommandHandler);
            RestoreFeaturesCommand = new RelayCommand(RestoreFeaturesCommandHandler);

            // Forwards every model property change by name, so the view sees changes the model
            // makes on its own.
            _model.PropertyChanged += ModelPropertyChanged;
        }

        public ICommand ExtendSubscriptionClickCommand { get; private set; }
        public ICommand EditFeaturesCommand { get; private set; }
        public ICommand RestoreFeaturesCommand { get; private set; }

        public void ExtendSubscriptionClick()
        {
            // The renew link depends on two inputs: the key code taken from the core tables and
            // the product of this instance.
            var cnt = Urls.GetRenewURL(Core.Busi.VelmeRo.VelmeRoUtils.GetKeyCode(_model.Xm8State.CoreTables), _model.Xm8State.InstanceProduct);

            SysAction.RunAction(OpenURL, cnt);
        }


        private void RestoreFeaturesCommandHandler()
        {
            // Success shows the same restart notice as a saved edit. Only AllowRestoreFeatures is
            // re-announced here, not AllowEditFeatures.
            if (_model.RestoreFeatures())
                DoShowMessage(FEATURES_SAVED_NO_TRANSLATE_NEEDED, false);
            else
                DoShowMessage(RESTORE_FAILED_NO_TRANSLATE_NEEDED, true);

            OnChange("AllowRestoreFeatures");
        }

        private void EditFeaturesCommandHandler()
        {
            // With no subscriber the command does nothing. The subscriber gets
            // OnEditFeaturesComplete, and the page only updates when the subscriber calls it.
            if (ShowEditFeaturesEvent != null)
            {
                ShowEditFeaturesEvent(_model.Xm8State, OnEditFeaturesComplete);
            }
        } 


        #region Read-Only, IsOnline property
        /// <summary>
        /// The attribute is only metadata; the real starting value true comes from the field
        /// initializer of _enableInputControls.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        }
        #endregion Read-Only



        #region Profile Selection

        public JoinedProfileSelectionItem SelectedProfile
        {
            get { return this._model.SelectedProfile; }
            // The expiration date, application, code and features are all read from the model for
            // the selected profile, so each is re-announced with the selection.
            set
            {
                this._model.SelectedProfile = value;
                OnChange("SelectedProfile");
                OnChange("ProfileExpirationDate");
                OnChange("ProfileApplication");
                OnChange("ProfileCode");
                OnChange("ProfileFeatures");
            }
        }

        public ObservableCollection<JoinedProfileSelectionItem> AvailableProfiles
        {
            get { return _model.AvailableProfileRecords; }
        }

        public string ProfileExpirationDate
        {
            get { return _model.ProfileExpirationDate; }
        }

        public string ProfileApplication
        {
            get { return _model.ProfileApplication; }
        }

        public string ProfileCode
        {
            get { return _model.ProfileCode; }
        }

        public ObservableCollection<String> ProfileFeatures
        {
            get { return _model.ProfileFeatures; }
        }

        public ObservableCollection<String> ApplicationFeatures
        {
            get { return _model.ApplicationFeatures; }
        }

        public bool AllowEditFeatures
        {
            get { return _model.AllowEditFeatures; }
        }

        public bool AllowRestoreFeatures
        {
            get { return _model.AllowRestoreFeatures; }
        }
        #endregion

        /// <summary>
        /// These three visibility flags are constant true.
        /// </summary>
        public bool PathsSettingsVisible { get { return true; } }
        public bool ExtendSubscriptionLinkVisible { get { return true; } }
        public bool ProjectRecycleBinSettingsVisible { get { return true; } }

        #region PreferencePagePresenter Implementation

        public override void Initialized()
        {
            TestEventList(OpenURL);
        }

        private void ModelPropertyChanged(object sender, [NotNull] PropertyChangedEventArgs e)
        {
            OnChange(e.PropertyName);
        }

        #endregion

        public int RecycleBinNumDays
        {
            get { return _model.RecycleBinNumDays; }
            // Passed through without a range check here.
            set { _model.RecycleBinNumDays = value; }
        }

        
        public string RecycleBinPath
        {
            get { return _model.RecycleBinPath; }
            set
            {
                // A path that isn't an existing directory is ignored, but OnChange still fires.
                // The view then re-reads the model's previous path, so the typed text reverts.
                if (Directory.Exists(value))
                    _model.RecycleBinPath = value;
                OnChange("RecycleBinPath");
            }
        }

        public bool ShowRecycleSettings
        {
            get
            {
                return _model.ShowRecycleSettings;
            }
        }

        public string AlternateHelpPath
        {
            get { return _model.AlternateHelpPath; }
            set
            {
                // A null or empty value clears the alternate help path; any other value must be an
                // existing directory. Otherwise the old value is kept, and the view is refreshed
                // to show it.
                if (string.IsNullOrEmpty(value) || Directory.Exists(value))
                    _model.AlternateHelpPath = value;
                OnChange("AlternateHelpPath");
            }
        }

        public string SuiteDataPath {
            get {
                // Comes from Paths.DataPath rather than the model and has no setter, so the page
                // can't change it.
                return Paths.DataPath;
            }
        }

        #region Fields

        private bool _enableInputControls = true;


        #endregion
    }
}
