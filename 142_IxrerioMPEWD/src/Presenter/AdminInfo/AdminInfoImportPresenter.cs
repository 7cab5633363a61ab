/*
 * Presents imported admin info as a dialog with two commands, each building a child presenter and
 * passing it to a callback set by the view. Notes opens a note presenter over the model's state
 * and estimate. Detail opens contact details on a new ClientDoc built from the estimate's client.
 * NotesAction and DetailAction must be assigned before either command runs.
 */
using System;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;


namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class AdminInfoImportPresenter :
        Core.Sys.PresenterDialog<AdminInfoImportModel>
    {
        #region members

        public ICommand NotesCommand { get; set; }
        public ICommand DetailCommand { get; set; }

        public Action<AdmNotePresenter> NotesAction;

        public Action<ContactDetailsPresenter> DetailAction;

        #endregion


        #region constructors

        public AdminInfoImportPresenter(AdminInfoImportModel model)
            : base(model)
        {
            NotesCommand = new RelayCommand(ClickedNotes);
            DetailCommand = new RelayCommand(ClickedDetail);
        }

        #endregion


        public override void Initialized()
        {
        }


        private void ClickedNotes()
        {
            AdmNotePresenter presenter = new AdmNotePresenter(new AdmNoteModel(_model.State, _model.EstimateData));
            NotesAction(presenter);
        }

        private void ClickedDetail()
        {
            // The dialog edits this new ClientDoc; the estimate's client changes only through
            // Assign below.
            ClientDoc cltCopy = new ClientDoc(_model.EstimateData.Client);

            var contactModel = new ContactDetailsModel();
            // Editing is refused when the estimate status is read-only or the project is an
            // AutoEstimate. In that case no close handler is attached, so edits are never written
            // back.
            bool isReadOnly = _model.EstimateData.IsReadOnlyStatus() || _model.EstimateData.Info.ProjType == ProjectType.AutoEstimate;
            contactModel.Initialize(_model.EstimateData.Xm8State, cltCopy, "CNT", isReadOnly);

            var presenter = new ContactDetailsPresenter(contactModel);
            if (isReadOnly == false)
            {
                presenter.WindowClosedEvent += (returnedModel) =>
                {
                    // Only an OK result copies the returned contact into the estimate's client;
                    // any other result leaves the client as it was.
                    if (returnedModel.DialogResult == Result.OK)
                    {
                        _model.EstimateData.Client.Assign(returnedModel.Contact);
                    }
                };
            }
            DetailAction(presenter);
        }

    }
}
