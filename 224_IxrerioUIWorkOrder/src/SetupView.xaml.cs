/*
 * Code-behind for the setup page. Initialize binds the page to a SetupPresenter and passes its
 * sub-presenters to the two embedded calculation boxes and the rich text editor. It then
 * subscribes to the presenter's requests for a yes/no question, the contact smart list and the
 * default notes dialog. Initialized is called last, after the children and handlers are in place.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Core.UI;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Core.Data.Res;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;
using Core.Sys;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// Interaction logic for SetupView.xaml
    /// </summary>
    public partial class SetupView : IViewControl<SetupPresenter, SetupModel>
    {
        #region Constructors

        public SetupView()
        {
            InitializeComponent();
        }

        #endregion

        #region IViewControl<SetupPresenter, SetupModel> Members
        public void Initialize(SetupPresenter presenter)
        {
            DataContext = presenter;
            _lMinCalcBox.Initialize(presenter.LabMinCalcBoxPresenter);
            _totalTaxCalcBox.Initialize(presenter.TotalTaxCalcBoxPresenter);
            _rtfEditor.Initialize(presenter.GetRtfEditorPresenter());

            // These subscriptions come before presenter.Initialized, so any request the presenter
            // raises while initializing reaches this view.
            presenter.YesNoQuestion += AskYesNoQuestion;
            presenter.OpenContactSL += ShowContactSLWindow;
            presenter.ShowImportNoteView += ShowImportNoteWindow;
            presenter.Initialized();
        }

        private void ShowContactSLWindow(ContactSmartListPresenter presenter)
        {
            // Each request opens a new contact list window, owned by this control. ShowDialog
            // blocks until the user closes it.
            var view = new ContactSmartListView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowImportNoteWindow(DefaultNotesPresenter presenter)
        {
            // Works the same way as the contact list: a fresh modal notes window owned by this
            // control for each request.
            var view = new DefaultNotesView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        } 
        #endregion

    }
}
