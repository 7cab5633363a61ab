using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Rs = Core.Data.Res.RS;


namespace Ixrerio.MP.ProjMan.Presenter
{
    public class TaskInfoPresenter : PresenterDialog<TaskInfoModel>
    {
        public event Action<SchedulePhaseSLManagerPresenter> OpenPhaseSmartList;

        /// <summary>
        /// Gets the show phase smart list command.
        /// </summary>
        /// <value>The show phase smart list command.</value>
        [NotNull]
        [UsedImplicitly]
        public ICommand ShowImportPhaseSmartList { get; [NotNull] private set; }

        /// <summary>
        /// Gets the okay button clicked.
        /// </summary>
        /// <value>The okay button clicked.</value>
        [NotNull]
        [UsedImplicitly]
        public ICommand OkButtonClicked { get; [NotNull] private set; }

        /// <summary>
        /// Cancel button clicked.
        /// </summary>
        [NotNull]
        [UsedImplicitly]
        public ICommand CancelButtonClicked { get; [NotNull] private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskInfoPresenter" /> class.
        /// </summary>
        public TaskInfoPresenter([NotNull] TaskInfoModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Called when the object is initialized.
        /// </summary>
        public override void Initialized()
        {
            // The insert-after control starts hidden every time the dialog initializes.
            InsertAfterVisibility = Visibility.Hidden;
            // The commands are created here and not in the constructor, so they stay null until
            // Initialized runs.
            ShowImportPhaseSmartList = new RelayCommand(OnShowImportPhaseSmartList);
            OkButtonClicked = new RelayCommand(OnOkButtonClicked);
            CancelButtonClicked = new RelayCommand(OnCancelButtonClicked);            
        }
        
        /// <summary>
        /// Gets or sets the model's result visible for the button.
        /// </summary>
        /// <value>The result visible for the button.</value>
        [NotNull]
        public Visibility InsertAfterVisibility
        {
            get => _model.InsertAfterVisibility;
            set
            {
                _model.InsertAfterVisibility = value;
                OnChange("InsertAfterVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the model's result phases
        /// </summary>
        /// <value>The phases available for import.</value>
        [NotNull]
        public ObservableCollection<string> ImportPhases
        {
            get => _model.GroupImportPhases;
            set
            {
                _model.GroupImportPhases = value;
                OnChange("ImportPhases");
            }
        }

        /// <summary>
        /// Gets or sets the model's result SelectedGroupPhase.
        /// </summary>
        /// <value>The selected phase import.</value>
        [CanBeNull]
        public string SelectedGroupPhase
        {
            get => _model.SelectedGroupPhase;
            set
            {
                _model.SelectedGroupPhase = value;
                OnChange("SelectedGroupPhase");
            }
        }

        /// <summary>
        /// Gets or sets the model's result Prececessors.
        /// </summary>
        /// <value>The predecessors selected.</value>

        [NotNull]
        public ObservableCollection<string> Predecessors
        {
            get => _model.Predecessors;
            set
            {
                _model.Predecessors = value;
                OnChange("Predecessors");
            }
        }

        [NotNull]
        public static string WarningTitle { get => Rs.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()); }
        
        /// <summary>
        /// Called when the user selects the show template SL button.
        /// </summary>
        private void OnShowImportPhaseSmartList()
        {
            // The SLModel
            SchedulePhaseSLManagerModel slModel = new SchedulePhaseSLManagerModel(
                                                            _model.SelectedGroupPhase, _model.Xm8State, _model.PhaseDoc);

            // Instance the phase smart list presenter
            SchedulePhaseSLManagerPresenter phasePresenter = new SchedulePhaseSLManagerPresenter(slModel);
            // This handler is attached to every new phase list window and is never detached here.
            phasePresenter.WindowClosedEvent += SchedulePhaseSLManagerPresenterWindowClosedEvent;

            // Invoke the service to display the presenter
            SysAction.RunAction(OpenPhaseSmartList, phasePresenter);
        }

        private void OnNotifyUserOfErrors(string message)
        {
            // Notify the view that there was a presenter that wasn't picked.
            SendWarning(message);
        }
        
        /// <summary>
        /// Called when the user has selected the okay button from the taskInfo Window.
        /// </summary>
        private void OnOkButtonClicked()
        {
            // An empty selection and the placeholder none value are both rejected; the dialog
            // stays open and the view shows the warning.
            if (string.IsNullOrEmpty(_model.SelectedGroupPhase) || _model.SelectedGroupPhase == Strings.NoneString)
            {
                string message = RS.FIELD_CANT_BE_EMPTY(RS.PROJMAN_UI_GROUP_PHASE);
                // Send an error for the window to display if we have inmvalid data. The view deals with displaying dialogs.
                OnNotifyUserOfErrors(message);
                return;
            }
            
            // Set the dialog for the view.
            _model.DialogResult = true;
            // Set the dialog for the presenter to close the window.
            DialogResult = true;
            CloseWindow();
        }

        /// <summary>
        /// Called when the user selects the cancel button.
        /// </summary>
        private void OnCancelButtonClicked()
        {
            // Set the dialog for the window.
            _model.DialogResult = false;
            // Set the dialog for the presenter to close the window.
            DialogResult = false;
            CloseWindow();
        }
        
        /// <summary>
        /// The phase search list window has been closed.
        /// </summary>
        /// <param name="phaseModel">The phase model.</param>
        private void SchedulePhaseSLManagerPresenterWindowClosedEvent([CanBeNull] SchedulePhaseSLManagerModel phaseModel)
        {
            // Basic checks on the model
            if (phaseModel == null || !phaseModel.DialogResult)
                return;
            
            // The import list is replaced entirely by the chosen phase list, and the selection is
            // then set through the property so the view is notified.
            _model.GroupImportPhases.Clear();
            foreach (SimpleItemDoc itemDoc in phaseModel.PhaseDoc)
            {
                _model.GroupImportPhases.Add(itemDoc.ItemName);
            }
            SelectedGroupPhase = phaseModel.SelectedPhase;
        }
        
        [NotNull]
        public string PredecessorsAsString()
        {
            // Returns an empty string, never null, when no predecessors are selected or when the
            // conversion yields null.
            string predecessorList = "";

            if (_model != null && _model.SelectedPredecessors != null)
            {
                predecessorList = AdjustSchedule.ConvertPredecessorListToString(_model.SelectedPredecessors);
            }

            return predecessorList ?? "";
        }

        public void SetSelectedPredecessors([NotNull] IList selectedItems)
        {
            if (_model.SelectedPredecessors == null) 
                _model.SelectedPredecessors = new List<string>();

            // The list is cleared before refilling, so each call replaces the previous selection
            // rather than adding to it.
            _model.SelectedPredecessors.Clear();

            foreach (object obj in selectedItems)
            {
                // Items whose text is empty are skipped; every other text must be a key in
                // TaskDescriptorMap, since the indexer is used, and the task number is stored
                // rather than the displayed text.
                if (!string.IsNullOrEmpty(obj.ToString()))
                {
                    string task = _model.TaskDescriptorMap[obj.ToString()].TaskNumber;
                    _model.SelectedPredecessors.Add(task);
                }
            }
        }
    }
}
