using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for RoofFactorOptionsDialogView.xaml
    /// </summary>
    public partial class RoofFactorOptionsDialogView : UIWindowBase, INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// The model that drives this view.
        /// </summary>
        private readonly RoofFactorBusi _model;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the ok command.  This is used by the view to perform data manipulations.
        /// </summary>
        /// <value>The ok command.</value>
        public ICommand OkCommand { get; private set; }

        /// <summary>
        /// Gets the cancel command.  This is used by the view to close the dialog without saving.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand { get; private set; }
        #endregion

        #region Initialize

        /// <summary>
        /// Initializes a new instance of the <see cref="RoofFactorOptionsDialogView"/> class.
        /// </summary>
        /// <param name="model">The model that contains all the properties for this dialog view.</param>
        public RoofFactorOptionsDialogView(RoofFactorBusi model)
        {
            InitializeComponent();

            _model = model;

            // Commands are released on close so bindings no longer reach the model through them.
            Closed += CleanUpView;
            SetupHandlers();

            // A null name tells WPF that every property changed, so all bindings read their
            // initial values.
            OnChange(null);
        }
        #endregion

        #region ViewProperties


        public bool EDEditable { get { return _model.EDEditable; } }

        public bool ShowOptions { get { return _model.Settings.ShowOptions; } }

        public bool OptionsEnabled { get { return _model.OptionsEnabled; } }

        public bool ShowType { get { return _model.Settings.ShowType; } }

        public bool ShowRoofTypeAge { get { return _model.Settings.ShowRoofTypeAge; } }

        public bool TypeEnabled { get { return _model.TypeEnabled; } }

        public bool ShowFilter { get { return _model.Settings.ShowFilter; } }

        public bool FilterNameEnabled { get { return _model.FilterNameEnabled; } }

        public bool FilterEnabled { get { return _model.FilterEnabled; } }

        public bool FactorEnabled { get { return _model.FactorEnabled; } }

        /// <summary>
        /// The label combines the settings label with the level, e.g. "Roof Factoring (Level 2)".
        /// </summary>
        public string RoofFactorOptionsLabel { get { return $"{_model.Settings.RoofFactorOptionsLabel} ({_model.LevelName})"; } }

        public bool UseFactoring
        {
            get { return _model.UseFactoring; }
            set
            {
                _model.UseFactoring = value;
                // The checkbox affects many enabled states and messages at once, so every binding
                // is refreshed.
                OnChange(null);
            }
        }

        public List<string> FactorTypes { get { return _model.Settings.FactorTypeNames; } }

        public string FactorType
        {
            get { return _model.FactorTypeName; }
            set
            {
                _model.FactorTypeName = value;
                // Changing the factor type can change enabled options, the derived percent and
                // validity, so each dependent binding is raised.
                OnChange(nameof(FactorType));
                OnChange(nameof(OptionsEnabled));
                OnChange(nameof(FactorPercent));
                OnChange(nameof(FactorEnabled));
                OnChange(nameof(CanSave));
                OnChange(nameof(DataValidityMessage));
            }
        }

        public IEnumerable<string> RoofTypeOptions { get { return _model.Settings.RoofTypeOptions; } }

        public string RoofType
        {
            get { return _model.RoofType; }
            set
            {
                _model.RoofType = value;
                OnChange(nameof(RoofType));
                OnChange(nameof(FactorPercent));
                OnChange(nameof(CanSave));
                OnChange(nameof(DataValidityMessage));
            }
        }

        public int RoofAge
        {
            get { return _model.RoofAge; }
            set
            {
                // Roof age can change the derived percent and validity, so CanSave and the
                // message are re-raised here.
                _model.RoofAge = value;

                OnChange(nameof(RoofAge));
                OnChange(nameof(FactorPercent));
                OnChange(nameof(CanSave));
                OnChange(nameof(DataValidityMessage));
            }
        }

        public IEnumerable<string> ItemFilterOptions { get { return _model.Settings.ItemFilterOptions; } }

        public string ItemFilterName
        {
            get { return _model.ItemFilterName; }
            set
            {
                _model.ItemFilterName = value;
                OnChange(nameof(ItemFilterName));
                // The filter text and its enabled state depend on the chosen filter name.
                OnChange(nameof(ItemFilter));
                OnChange(nameof(FilterEnabled));
            }
        }

        public string ItemFilter
        {
            get { return _model.ItemFilter; }
            set
            {
                _model.ItemFilter = value;
                OnChange(nameof(ItemFilter));
            }
        }

        public int FactorPercent
        {
            get { return _model.FactorPercent; }
            set
            {
                _model.FactorPercent = value;

                OnChange(nameof(FactorPercent));
                OnChange(nameof(CanSave));
                OnChange(nameof(DataValidityMessage));
            }
        }

        /// <summary>
        /// Saving needs an editable estimate and a model in the Valid state.
        /// </summary>
        public bool CanSave { get { return EDEditable && _model.CurrentState == RoofFactorBusi.DataState.Valid; } }

        public string DataValidityMessage
        {
            get
            {
                // Errors are shown only while factoring is on; other states give an empty message.
                if (UseFactoring)
                {
                    switch (_model.CurrentState)
                    {
                        case RoofFactorBusi.DataState.NeedsType:
                            return RS.ROOF_FACTOR_ERROR_TYPE_NEEDED;
                        case RoofFactorBusi.DataState.InvalidPercentage:
                            return RS.ROOF_FACTOR_ERROR_PERCENTAGE_RANGE;
                    }
                }

                return string.Empty;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets up the UI handlers, including the Ok and Cancel commands.
        /// </summary>
        private void SetupHandlers()
        {
            OkCommand = new RelayCommand(() =>
                                             {
                                                 // The dialog stays open when the save fails, so the
                                                 // user can correct the input.
                                                 if (SaveToEstimate())
                                                 {
                                                     DialogResult = true;
                                                     Close();
                                                 }

                                             });
            CancelCommand = new RelayCommand(() =>
                                                 {
                                                     DialogResult = false;
                                                     Close();
                                                 });


        }

        /// <summary>
        /// Handles clean up of the dialog when it's closed.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void CleanUpView(object sender, EventArgs eventArgs)
        {
            OkCommand = null;
            CancelCommand = null;
            Closed -= CleanUpView;
        }

        /// <summary>
        /// Notifies listeners on change events.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        public void OnChange(string name)
        {
            // Raised with this window as sender since the window is its own DataContext.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Performs a save operation to estimate from the form properties.
        /// </summary>
        private bool SaveToEstimate()
        {
            return _model.SaveData();
        }
        #endregion

        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
