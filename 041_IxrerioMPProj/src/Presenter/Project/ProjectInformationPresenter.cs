/*
 * Backs a project-information dialog whose bindable properties read and write the wrapped model
 * directly, while three relay commands handle saving, cancelling and printing a note. The host
 * wires three public hooks: MethodSaveProjectInfo does the save, EventShowMessage shows text and
 * EventCloseView shuts the view. OK stamps the modification time and runs the save hook, then
 * either closes the view or reports failure. Cancel closes the view without saving.
 */
namespace Ixrerio.MP.Proj.Presenter.Project
{
    using System;
    using System.Windows.Input;
    using Core.Sys;
    using Core.Data;
    using Core.MP.Presenter;
    using Model.Project;

    public class ProjectInformationPresenter : PresenterDialog<Ixrerio.MP.Proj.Model.Project.ProjectInformationModel>
    {
        /// <summary>
        /// Host-supplied callback for user-facing text; it is called with "Save failed" after an
        /// unsuccessful OK and by the print-note command, and skipped when unassigned.
        /// </summary>
        public Action<string> EventShowMessage;
        /// <summary>
        /// Host-supplied callback that closes the view; a successful save and Cancel both go
        /// through it, and nothing happens if it is unset.
        /// </summary>
        public Action EventCloseView;

        /// <summary>
        /// Return true only when the model was saved; false keeps the dialog open and triggers the
        /// failure message.
        /// </summary>
        public delegate Boolean SaveProjectInformation(ProjectInformationModel model);

        public SaveProjectInformation MethodSaveProjectInfo;

        public ProjectInformationPresenter(ProjectInformationModel model)
            : base(model)
        {
            OkButtonCommand = new RelayCommand(OkButtonCommandClick);
            CancelButtonCommand = new RelayCommand(CancelButtonCommandClick);
            PrintNoteButtonCommand = new RelayCommand(PrintNoteButtonCommandClick);
        }

        private void OkButtonCommandClick()
        {
            // Set through the property, so the timestamp is in the model and OnChange has run
            // before the save hook sees the model.
            DateLastModified = DateTime.Now;
            // An unassigned save hook short-circuits to false, so OK without a hook reports
            // failure instead of closing.
            FinishSave(MethodSaveProjectInfo != null && MethodSaveProjectInfo(_model));
        }

        private void FinishSave(bool successful)
        {
            if (successful)
            {
                if (EventCloseView != null) EventCloseView();
            }
            else
            {
                if (EventShowMessage != null) EventShowMessage("Save failed");
            }
        }

        private void CancelButtonCommandClick()
        {
            // Cancel never runs the save hook; edits the setters already wrote into the model are
            // not reverted here.
            RequestClose();
        }

        private void PrintNoteButtonCommandClick()
        {
            if (EventShowMessage != null) EventShowMessage("Not Implemented");
        }

        public ICommand OkButtonCommand { get; private set; }
        public ICommand CancelButtonCommand { get; private set; }
        public ICommand PrintNoteButtonCommand { get; private set; }

        #region Properties

        /// <summary>
        /// Each setter writes straight to the model and then calls OnChange with a string that must
        /// match the property name, so renaming a property means renaming that string too.
        /// </summary>
        public String ProjectName
        {
            get { return _model.ProjectName; }
            set { _model.ProjectName = value; OnChange("ProjectName"); }
        }

        public String InsuredName
        {
            get { return _model.InsuredName; }
            set { _model.InsuredName = value; OnChange("InsuredName"); }
        }

        public String PropertyAddress
        {
            get { return _model.PropertyAddress; }
            set { _model.PropertyAddress = value; OnChange("PropertyAddress"); }
        }

        public DateTime DateCreated
        {
            get { return _model.DateCreated; }
            set { _model.DateCreated = value; OnChange("DateCreated"); }
        }

        public DateTime DateLastModified
        {
            get { return _model.DateLastModified; }
            set { _model.DateLastModified = value; OnChange("DateLastModified"); }
        }

        public Double LatitudeValue
        {
            get { return _model.LatitudeValue; }
            set { _model.LatitudeValue = value; OnChange("LatitudeValue"); }
        }

        public Double LongitudeValue
        {
            get { return _model.LongitudeValue; }
            set { _model.LongitudeValue = value; OnChange("LongitudeValue"); }
        }

        public String SelectedAssignmentID
        {
            get { return _model.SelectedAssignmentID; }
            set { _model.SelectedAssignmentID = value; OnChange("SelectedAssignmentID"); }
        }

        public String AssignmentStatus
        {
            get { return _model.AssignmentStatus; }
            set { _model.AssignmentStatus = value; OnChange("AssignmentStatus"); }
        }

        public String NoteText
        {
            get { return _model.NoteText; }
            set { _model.NoteText = value; OnChange("NoteText"); }
        }

        public String PolicyType
        {
            get { return _model.PolicyType; }
            set { _model.PolicyType = value; OnChange("PolicyType"); }
        }

        public Model.Project.LabelEntry SelectedLabel
        {
            get { return _model.SelectedLabel; }
            set { _model.SelectedLabel = value; OnChange("SelectedLabel"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<LabelEntry> LabelList
        {
            get { return _model.LabelList; }
            // Replaces the model's collection reference rather than changing its contents.
            set { _model.LabelList = value; OnChange("LabelList"); }
        }

        public Boolean IsTest
        {
            get { return _model.IsTest; }
            set { _model.IsTest = value; OnChange("IsTest"); }
        }

        #endregion

        public override void Initialized()
        {
            // test all properties not set to null
            TestEventList(EventShowMessage, MethodSaveProjectInfo);
        }

        public void RequestClose()
        {
            if (EventCloseView != null)
            {
                EventCloseView();
            }
        }
    }
}
