/*
 * Runs a phase-picker dialog built on a smart list. When the view signals it is ready, the phases
 * are loaded asynchronously if the model has none yet. Loading falls back to an empty document,
 * and then a SchedulePhaseSLModel and SmartListPresenter are built, their OK/Cancel/Add/Edit
 * events wired here, and the list handed to the view. Add and Edit open an AddEditPhasePresenter;
 * when it closes with saved changes, the current row is renamed or a new phase appended. OK copies
 * the list's selection into the model's SelectedPhase before closing.
 */
using System;
using System.Windows.Input;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class SchedulePhaseSLManagerPresenter : PresenterDialog<SchedulePhaseSLManagerModel>
    {
        /// <summary>
        /// These delegates are supplied by the view and invoked without a null check, so they must
        /// be assigned before the list or the add/edit window is created.
        /// </summary>
        public Action<AddEditPhasePresenter> ShowAddEditPhase;
        public Action<SmartListPresenter> ShowSmartListPresenter;

        public ICommand ViewReadyForSmartListPresenter;

        /// <summary>
        /// This holds the list model for the currently shown smart list; it is replaced each time
        /// CreateSchedulingPhaseSLPresenter runs.
        /// </summary>
        SchedulePhaseSLModel scheduleTransSLModel;
        public SchedulePhaseSLModel PhaseSLModel 
        {
            [NotNull]get { return this.scheduleTransSLModel; }
            [NotNull]set { this.scheduleTransSLModel = value; }
        }

        public SchedulePhaseSLManagerPresenter([NotNull]SchedulePhaseSLManagerModel model) : base(model)
        {
            this.ViewReadyForSmartListPresenter = new RelayCommand(this.OnViewReadyForSmartListPresenter);
        }

        public void OnViewReadyForSmartListPresenter()
        {
            // The phases are fetched only once; later ready signals reuse the cached PhaseDoc and
            // just rebuild the list.
            if (this._model.PhaseDoc == null)
                this.LoadPhases();
            else
                this.CreateSchedulingPhaseSLPresenter();
        }

        public override void Initialized()
        {
            this.WindowTitle = "Phases";
        }

        private void LoadPhases()
        {
            this._model.Xm8State.Translator.SimpleItemsDescToDisplayAsync(this._model.Xm8State.CoreTables.InstanceData, InstanceDataType.SchedulePhases,
            new Core.Data.SimpleItemsDoc(),
            delegate(Core.Sys.XactDoc doc)
            {
                // A null or differently typed result becomes an empty document, so the list can
                // still be shown.
                if (doc != null && doc is Core.Data.SimpleItemsDoc)
                    this._model.PhaseDoc = doc as Core.Data.SimpleItemsDoc;
                else
                    this._model.PhaseDoc = new Core.Data.SimpleItemsDoc();

                // The list is built inside the callback so that it only appears after loading has
                // finished.
                this.CreateSchedulingPhaseSLPresenter();
            });
        }

        private void PhaseSLPresenterEditButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            this.CreateAddEditPhaseWindow(this.PhaseSLModel.SelectedImportPhase);
        }

        private void PhaseSLPresenterAddButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            this.CreateAddEditPhaseWindow(null);
        }

        private void PhaseSLPresenterCancelButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            // Cancel leaves SelectedPhase untouched, so the caller keeps the previous choice.
            this._model.DialogResult = false;
            this.CloseWindow();
            this.DialogClosed();
        }

        private void PhaseSLPresenterOkButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            // The selection is taken from the smart list model, not from the add/edit dialog.
            this._model.SelectedPhase = this.PhaseSLModel.SelectedImportPhase;
            this._model.DialogResult = true;
            this.CloseWindow();
            this.DialogClosed();
        }

        [NotNull]
        public void CreateSchedulingPhaseSLPresenter()
        {
            // The new list model receives the current SelectedPhase and the shared PhaseDoc, so
            // edits made through the add/edit dialog act on the same document.
            this.PhaseSLModel = new SchedulePhaseSLModel(this._model.SelectedPhase, this._model.PhaseDoc, this._model.Xm8State);
            SmartListPresenter smartListPresenter = new SmartListPresenter(PhaseSLModel, false);
            smartListPresenter.OkButtonClick += new EventHandler(PhaseSLPresenterOkButtonClick);
            smartListPresenter.CancelButtonClick += new EventHandler(PhaseSLPresenterCancelButtonClick);
            smartListPresenter.AddButtonClick += new EventHandler(PhaseSLPresenterAddButtonClick);
            smartListPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(PhaseSLPresenterEditButtonClick);

            this.ShowSmartListPresenter(smartListPresenter);
        }

        private void CreateAddEditPhaseWindow([CanBeNull]string phaseName)
        {
            AddEditPhaseModel addEditPhaseModel;
            // A null or empty name opens the dialog in add mode; otherwise it edits the named
            // phase. Both modes use the shared PhaseDoc.
            if (!string.IsNullOrEmpty(phaseName))
                addEditPhaseModel = new AddEditPhaseModel(phaseName, this._model.PhaseDoc);
            else
                addEditPhaseModel = new AddEditPhaseModel(this._model.PhaseDoc);

            AddEditPhasePresenter addEditPhasePresenter = new AddEditPhasePresenter(addEditPhaseModel);
            addEditPhasePresenter.WindowClosedEvent += new Presenter<AddEditPhaseModel>.ClosedAction(AddEditPresenterWindowClosedEvent);
            this.ShowAddEditPhase(addEditPhasePresenter);
        }

        private void AddEditPresenterWindowClosedEvent([NotNull]AddEditPhaseModel model)
        {
            if(model.SaveChanges)
            {
                // A non-empty EditingExisting marks an edit. The current row's Description is
                // replaced with the new name, and SaveOnEditChange receives both the old and new
                // names. This assumes CurrentItem is a SchedulePhaseRow.
                if(model.EditingExisting.Length > 0)
                {
                    string originalString = (PhaseSLModel.CurrentItem as SchedulePhaseRow).Description;
                    (PhaseSLModel.CurrentItem as SchedulePhaseRow).Description = model.Name;
                    PhaseSLModel.SaveOnEditChange(originalString, model.Name);
                }
                else
                    PhaseSLModel.AddPhaseToList(model.Name);
            }
        }

        public string WindowTitle
        {
            [NotNull]get { return _model.WindowTitle; }
            [NotNull]set { _model.WindowTitle = value; this.OnChange("WindowTitle"); }
        }

        /// <summary>
        /// This reads and writes the model's DialogResult directly, with no change notification.
        /// </summary>
        public bool TestDialogResult
        {
            [NotNull]get { return this._model.DialogResult; }
            [NotNull]set { this._model.DialogResult = value; }
        }
    }
}
