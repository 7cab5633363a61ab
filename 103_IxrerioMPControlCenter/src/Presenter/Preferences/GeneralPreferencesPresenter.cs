/*
 * Presenter for the general preferences page that binds the view to a GeneralPreferencesModel.
 * Most properties forward to the model and raise a change notification. The project list name
 * column is offered as a three-way choice plus a one-column checkbox, which together map onto four
 * ProjectListNameColumn values. Commands for the ECS URL list and the recycle folder call into the
 * model. A hidden debug card, enabled by debug mode or registry keys and toggled by
 * EasterEggTriggered, offers resetting debug and override flags (optionally followed by a restart)
 * and raising ShowAvailDialog.
 */
using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Sys;
using Core.Sys.Windows;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Data.Preferences.General;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Proj.Presenter;
using DataRes = Ixrerio.Data.Res;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public class GeneralPreferencesPresenter : PreferencesPresenterBase<GeneralPreferencesChanged>
    {
        /// <summary>
        /// Fixed at construction: true when DebugMode.SetAvail is on or either registry path
        /// exists. The card also needs _easterEggTriggered before it shows.
        /// </summary>
        private readonly bool _debugCardVisible;
        /// <summary>
        /// Flipped by each EasterEggTriggered call, so a second call hides the card again.
        /// </summary>
        private bool _easterEggTriggered;
        /// <summary>
        /// Holds one of the three localized strings _project, _insured or _both, matching an entry
        /// in Columns.
        /// </summary>
        private string _selectedColumn;
        /// <summary>
        /// Backs OneColumn and keeps its value while another option is selected, so choosing _both
        /// again maps back to Hybrid or Both as before.
        /// </summary>
        private bool _oneSelected;
        
        private GeneralPreferencesModel GenModel { get; }

        public event Action ShowAvailDialog;

        public SignatureCaptureMaterialPresenter SignaturePresenter => GenModel.SignaturePresenter;

        public ICommand AddEcsUrlCommand { get; private set; }
        
        public bool EcsIsEditable => GenModel.EcsIsEditable;

        public string EcsUrl
        {
            get => GenModel.EcsUrl;

            set
            {
                // An equal value returns early, so a no-op assignment neither writes the model nor
                // raises a change.
                if (Equals(GenModel.EcsUrl, value))
                    return;
                GenModel.EcsUrl = value;
                OnChange(nameof(EcsUrl));
            }
        }
        
        public ObservableCollection<string> EcsUrls => GenModel.EcsUrls;

        public string NewEcsUrl
        {
            get => GenModel.NewEcsUrl;

            set
            {
                if (Equals(GenModel.NewEcsUrl, value))
                    return;
                GenModel.NewEcsUrl = value;
                OnChange(nameof(NewEcsUrl));
            }
        }

        public ICommand RemoveEcsUrlCommand { get; private set; }
        
        
        public bool ShowSolveLioCard => GenModel.IsSolveLio;

        public ICommand OpenProjRecycleFolderCommand { get; private set; }

        internal ProjectListNameColumn NameColumn
        {
            get => GenModel.NameColumn;
            set => GenModel.NameColumn = value;
        }

        public ObservableCollection<string> Columns { get; set; }

        public string SelectedColumn
        {
            get => _selectedColumn;
            set
            {
                // The field is stored before mapping, so BothSelected and the notifications raised
                // inside SetNameColumn already see the new choice. A string matching none of the
                // three options leaves the model untouched and raises no notification.
                _selectedColumn = value;

                // Example: picking _both while OneColumn is true stores Hybrid; with OneColumn
                // false it stores Both.
                if (value == _both)
                    SetNameColumn(OneColumn ? ProjectListNameColumn.Hybrid : ProjectListNameColumn.Both);
                else if (value == _insured)
                    SetNameColumn(ProjectListNameColumn.Insured);
                else if (value == _project)
                    SetNameColumn(ProjectListNameColumn.Project);
            }
        }

        public bool BothSelected => SelectedColumn == _both;

        public bool OneColumn
        {
            get => _oneSelected;
            set
            {
                // Ignored unless _both is selected, so the checkbox cannot alter a Project or
                // Insured setting.
                if(!BothSelected)
                    return;
                _oneSelected = value;
                // Writes the model directly: true gives Hybrid, false gives Both.
                SetNameColumn(value ? ProjectListNameColumn.Hybrid : ProjectListNameColumn.Both);
                OnChange(nameof(OneColumn));

            }
        }

        public int AutosaveInterval
        {
            get => GenModel.AutosaveInterval;

            set
            {
                // There is no equality check here, so every assignment writes the model and raises
                // a change.
                GenModel.AutosaveInterval = value;
                OnChange(nameof(AutosaveInterval));
            }
        }

        public bool DoubleImageCompression
        {
            get => GenModel.DoubleImageCompression;

            set
            {
                if (value == DoubleImageCompression)
                    return;
                GenModel.DoubleImageCompression = value;
                OnChange(nameof(DoubleImageCompression));
            }
        }
        
        public bool DebugCardVisible => _debugCardVisible && _easterEggTriggered;
        public ICommand ResetAndRestart { get; private set; }
        public ICommand ResetOverrides { get; private set; }
        public bool SetAvailVisible { get; }
        public ICommand ShowSetAvailFlags { get; private set; }

        public override string this[string propertyName]
        {
            get
            {
                // Only NewEcsUrl has its own rule, which is the message returned by the model's
                // validation; any other name falls back to the base indexer.
                if(propertyName == nameof(NewEcsUrl))
                    return ValidateNewEcsUrl();
                return base[propertyName];
            }
        }
        
        /// <summary>
        /// These strings fill Columns and are the values SelectedColumn compares against. Field
        /// initializers run before the constructor body, so they are already set when Columns is
        /// built.
        /// </summary>
        private readonly string _both = DataRes.RS.PROJECT_NAME_AND_INSURED_NAME;
        private readonly string _insured = DataRes.RS.INSURED_NAME_ONLY;
        private readonly string _project = DataRes.RS.PROJECT_NAME_ONLY;
        
        public GeneralPreferencesPresenter(GeneralPreferencesModel model) : base(model)
        {
            GenModel = model;
            
            DashboardPresenter.ShowProfileCb = false;
            
            InitializeCommands();

            SetAvailVisible = DebugMode.SetAvail;
                
            // Evaluated once, so registry paths created later do not change it.
            _debugCardVisible = SetAvailVisible || Registry.DoesRegistryPathExist("Debugging") || Registry.DoesRegistryPathExist("AvailOverride");
            
            // The list order is project, insured, both.
            Columns = new ObservableCollection<string>() { _project, _insured, _both };

            // Assigns the backing fields directly instead of using the setters, so loading writes
            // nothing back to the model and raises no change. Project and Insured leave
            // _oneSelected at false. A value outside the four cases leaves _selectedColumn null.
            switch (NameColumn)
            {
                case ProjectListNameColumn.Hybrid:
                {
                    _selectedColumn = _both;
                    _oneSelected = true;
                    break;
                }
                case ProjectListNameColumn.Both:
                {
                    _selectedColumn = _both;
                    _oneSelected = false;
                    break;
                }
                case ProjectListNameColumn.Project:
                {
                    _selectedColumn = _project;
                    break;
                }
                case ProjectListNameColumn.Insured:
                {
                    _selectedColumn = _insured;
                    break;
                }
            }
        }

        private void InitializeCommands()
        {
            AddEcsUrlCommand = new RelayCommand(OnAddEcsUrlCommand);
            RemoveEcsUrlCommand = new RelayCommand(OnRemoveEcsUrlCommand);
            OpenProjRecycleFolderCommand = new RelayCommand(OnOpenProjRecycleFolderCommand);
            ResetAndRestart = new RelayCommand(OnResetAndRestart);
            ResetOverrides = new RelayCommand(OnResetOverrides);
            ShowSetAvailFlags = new RelayCommand(OnShowSetAvailFlags);
        }

        private void OnAddEcsUrlCommand() => GenModel.AddNewEcsUrl();

        private void OnRemoveEcsUrlCommand() => GenModel.RemoveEcsUrl();

        private void OnOpenProjRecycleFolderCommand() => GenModel.OpenProjRecycleFolder();

        private string ValidateNewEcsUrl() => GenModel.ValidateNewEcsUrl();

        public void EasterEggTriggered()
        {
            // The card appears only when this toggle is on and _debugCardVisible was set at
            // construction.
            _easterEggTriggered = !_easterEggTriggered;
            OnChange(nameof(DebugCardVisible));
        }
        
        private void OnResetAndRestart()
        {
            // Resets both flag sets, then restarts.
            ResetDebugAndOverrideFlags(true);
        }

        private void OnResetOverrides()
        {
            ResetDebugAndOverrideFlags(false);
        }

        private void OnShowSetAvailFlags()
        {
            try
            {
                ShowSetAvailFlagsDialog();
            }
            catch (System.IO.FileNotFoundException e)
            {
                // A FileNotFoundException while showing the dialog becomes a warning naming the
                // missing debugging library. Other exceptions are not caught here.
                ShowMessageBox(MessageType.Warning, e.Message + "\nPlace Ixrerio.Debugging.dll in the core directory", null, MessageBoxAutoId.ControlCenter_GeneralPreferencesView_DebugDllNotFound);
            }
        }

        private void ResetDebugAndOverrideFlags(bool reopen)
        {
            // Each reset has its own try block, so a failure in the first still lets the override
            // reset and the optional restart run. Each failure is shown as an error box with the
            // full exception text.
            try
            {
                DebugMode.Initialize(null, null);
            }
            catch (Exception e)
            {
                ShowMessageBox(MessageType.Error, e.ToString(), null, MessageBoxAutoId.ControlCenter_GeneralPreferencesView_ResetDebugModeFailureMsg);
            }

            try
            {
                Core.Interface.ITables.AvailableOverrides.ResetOverrides();
            }
            catch (Exception e)
            {
                ShowMessageBox(MessageType.Error, e.ToString(), null, MessageBoxAutoId.ControlCenter_GeneralPreferencesView_ResetOverridesFailureMsg);
            }

            if (reopen)
                RestartJalterel(true, false);
        }

        private void ShowSetAvailFlagsDialog()
        {
            // Does nothing when no handler is subscribed.
            ShowAvailDialog?.Invoke();
        }
        
        private void SetNameColumn(ProjectListNameColumn column)
        {
            // The model is updated first, then all three related names are notified. BothSelected
            // is derived from SelectedColumn, so it needs its own notification.
            NameColumn = column;
            OnChange(nameof(OneColumn));
            OnChange(nameof(SelectedColumn));
            OnChange(nameof(BothSelected));
        }
    }
}
