/*
 * Hosts the personnel section of the admin-info form and opens the dialogs its presenter asks for.
 * Initialize subscribes to six presenter events. Each is mapped to a method that builds a window,
 * hands it the supplied presenter and shows it modally. Initialize also binds the personnel card
 * and starts the mortgagee and loss-payee child controls on the presenter's sub-presenters. The
 * contact smart list window is kept in a field so that a later close request can reach it, and
 * CleanUpControl undoes the subscriptions and drops both references.
 */
#region

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.AdminInfo;
using Ixrerio.UI.Contact;

#endregion

namespace Ixrerio.UI.EWD.AdminInfoViews
{
    public partial class AdminInfoPersonnelView : ControlBase, IViewControl<AdminInfoPersonnelPresenter, AdminInfoPersonnelModel>, IInspectionView, IRefresh
    {
        #region Constructors

        public AdminInfoPersonnelView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties and Data Members

        /// <summary>
        /// Null before Initialize and after CleanUpControl. Refresh does not check it and throws in
        /// either state.
        /// </summary>
        private AdminInfoPersonnelPresenter _presenter;
        /// <summary>
        /// Holds the smart list window so that CloseContactSL can close it. After the dialog
        /// closes, it still refers to that closed window until cleanup.
        /// </summary>
        private ContactSmartListView _contactSLView;

        #endregion Properties and Data Members

        #region Public Methods

        public void Initialize([NotNull] AdminInfoPersonnelPresenter presenter)
        {
            _presenter = presenter;
            _presenter.OpenContactSL += OpenContactSL;
            _presenter.CloseContactSL += CloseContactSL;
            _presenter.ShowClaimant += ShowClaimant;
            _presenter.ShowContactNotFound += DoShowContactNotFound;
            _presenter.ShowContactInfo += ShowContactInfo;
            _presenter.ShowCompanyEdit += ShowCompanyInfo;
            _personnelCard.DataContext = _presenter;
            _mortgageeCtrl.Initialize(_presenter.MortPresenter);
            _lossPayeeCtrl.Initialize(_presenter.LossPresenter);
            // Initialized comes last, so any event it raises already has a handler and the child
            // controls are ready.
            _presenter.Initialized();
        }

        public override void CleanUpControl()
        {
            // The null check means a second cleanup, or one without Initialize, skips straight to
            // base cleanup.
            if (_presenter != null)
            {
                _presenter.OpenContactSL -= OpenContactSL;
                _presenter.CloseContactSL -= CloseContactSL;
                _presenter.ShowClaimant -= ShowClaimant;
                _presenter.ShowContactNotFound -= DoShowContactNotFound;
                _presenter.ShowContactInfo -= ShowContactInfo;
                _presenter.ShowCompanyEdit -= ShowCompanyInfo;
                // Handlers are removed before the presenter's own cleanup, so nothing it raises
                // there opens a dialog.
                _presenter.CleanUpPresenter();
                _mortgageeCtrl.CleanUpControl();
                _contactSLView = null;
                _presenter = null;
            }
            base.CleanUpControl();
        }

        #endregion Public Methods

        #region Core.Sys.IRefresh

        public void Refresh()
        {
            _presenter.ReloadData();
            _mortgageeCtrl.Refresh();
            _lossPayeeCtrl.Refresh();
        }

        #endregion Core.Sys.IRefresh

        #region Private Methods

        private void ShowCompanyInfo(AddEditPresenter presenter)
        {
            var window = new AddEditCompany();
            window.Initialize(presenter);
            window.SetOwnerControl(this);
            window.ShowDialog();
        }

        private void ShowContactInfo(ContactInfoPresenter presenter)
        {
            var window = new ContactInfoView();
            window.Initialize(presenter);
            window.SetOwnerToTopmost(this);
            window.ShowDialog();
        }

        private void DoShowContactNotFound(ContactNotFoundPresenter contactNotFoundPresenter)
        {
            var window = new ContactNotFoundDialogView();
            window.Initialize(contactNotFoundPresenter);
            window.SetOwnerToTopmost(this);
            window.ShowDialog();
        }

        private void ShowClaimant([NotNull] AddEditPresenter claimantPresenter)
        {
            var window = new AddEditContact();
            window.Initialize(claimantPresenter);
            window.SetOwnerToTopmost(this);
            window.ShowDialog();
        }

        #region ContactSmartList

        private void OpenContactSL([NotNull] ContactSmartListPresenter param)
        {
            _contactSLView = new ContactSmartListView();
            _contactSLView.Initialize(param);
            _contactSLView.SetOwnerToTopmost(this);
            // ShowDialog blocks until the window closes. A CloseContactSL request raised meanwhile
            // closes it and lets this call return.
            _contactSLView.ShowDialog();
        }

        private void CloseContactSL()
        {
            // Requires a prior OpenContactSL; without one, the field is null.
            _contactSLView.Close();
        }

        #endregion ContactSmartList

        #region IInspectionView SetFocus

        public bool SetFocus([CanBeNull] object arg)
        {
            return _personnelCard.Focus();
        }

        #endregion

        private void SmartEditorNew_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled. The event is not marked handled, so it keeps routing to
            // other listeners.
            if (e.Key == Key.Return )
            {
                var smartEditor = sender as SmartEditorNew;
                // With a drop-down command and no selection, Return executes that command with a
                // null argument. Otherwise, the editor gets Select(0, 0).
                if (smartEditor != null && (smartEditor.DropDownButtonCommand != null && smartEditor.SelectedItem == null))
                {
                    smartEditor.DropDownButtonCommand.Execute(null);
                }
                else if (smartEditor != null)
                {
                    smartEditor.Select(0, 0);
                }
            }
        }
        #endregion Private Methods
    }
}
