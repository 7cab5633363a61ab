#region using

using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Presenter.AdminInfo;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.Contact;
using Ixrerio.UI.Proj;

#endregion

namespace Ixrerio.UI.EWD.AdminInfoViews
{
    public partial class AdminInfoImportView : ControlBase, IViewControl<AdminInfoImportPresenter, AdminInfoImportModel>, IRefresh
    {
        #region Constructors

        public AdminInfoImportView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        public void Initialize([NotNull] AdminInfoImportPresenter presenter)
        {
            // DataContext is set even when presenter is null; CleanUpControl and Refresh then find
            // no presenter and skip their work.
            DataContext = presenter;
            if (presenter != null)
            {
                // Both actions are subscribed before Initialized, so any detail or notes request
                // raised during initialization reaches a handler.
#if false // ContactDetailsFormView (the contact-details dialog) is in no part.
                presenter.DetailAction += ShowDetail;
#endif
                presenter.NotesAction += ShowNotes;
                presenter.Initialized();
            }
        }

        public override void CleanUpControl()
        {
            // The presenter is recovered from DataContext because no field holds it; if
            // DataContext was replaced, the handlers stay attached.
            var pres = DataContext as AdminInfoImportPresenter;

            if (pres != null)
            {
#if false // ContactDetailsFormView (the contact-details dialog) is in no part.
                pres.DetailAction -= ShowDetail;
#endif
                pres.NotesAction -= ShowNotes;
            }

            base.CleanUpControl();
            // Cleared after base cleanup so bindings release the presenter.
            DataContext = null;
        }

        #endregion Public Methods

        #region Private Methods

        #region OnScreenButtonCommands

        // Refresh
        public void Refresh()
        {
            var pres = DataContext as AdminInfoImportPresenter;
            if (pres != null)
            {
                pres.OnChange(string.Empty);
            }
        }

        // ShowNotes
        private void ShowNotes([NotNull] AdmNotePresenter notesPresenter)
        {
            // Each request opens a new modal notes window owned by this control; the call blocks
            // until the window closes.
            var window = new AdmNoteView();
            window.Initialize(notesPresenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

#if false // ContactDetailsFormView (the contact-details dialog) is in no part.
        // ShowDetail
        private void ShowDetail([NotNull] ContactDetailsPresenter contactDetailsPres)
        {
            var window = new ContactDetailsFormView();
            window.Initialize(contactDetailsPres);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

#endif
        #endregion OnScreenButtonCommands
        #endregion Private Methods
    }
}
