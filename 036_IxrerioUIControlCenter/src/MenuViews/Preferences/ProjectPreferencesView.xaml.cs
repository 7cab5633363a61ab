/*
 * Code-behind for the project preferences page, which turns requests from the presenter's
 * sub-presenters into modal smart-list dialogs and keeps the tags control in step with the tags
 * presenter. Init stores the presenter and hooks five events across four sub-presenters.
 * CleanUpControl unhooks them through the same stored field. Navigation and key requests are
 * always declined.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.CovLoss;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.UI.Low;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.DataTransfer;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
    public partial class ProjectPreferencesView
    {
        /// <summary>
        /// Set by Init and used by CleanUpControl and TagsRefreshed; it stays null when the data
        /// context is not a ProjectPreferencesPresenter.
        /// </summary>
        private ProjectPreferencesPresenter _presenter;

        public ProjectPreferencesView()
        {
            InitializeComponent();
            
        }

        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext, parentPath, id);

            _presenter = dataContext as ProjectPreferencesPresenter;
            if (_presenter != null)
            {
                _presenter.PersonnelPresenter.OpenContactSl += OpenContactSmartList;
                _presenter.ReportsPresenter.OpenCompanyHeaderSl += OpenCompanyHeaderSmartList;
                _presenter.ReportsPresenter.ShowStatementSl += ShowStatementsSmartList;
                _presenter.ProjectLossPresenter.ShowTypeOfLossSmartList += ShowTypeOfLossSmartList;
                _presenter.ProjectTagsPresenter.TagsRefreshed += TagsRefreshed;

                // The tags control is set up here and again on every TagsRefreshed, each time from
                // the current TagPresenter.
                _tags.Initialize(_presenter.ProjectTagsPresenter.TagPresenter);
            }
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Uses the stored field rather than DataContext, so the unhooking matches Init even if
            // DataContext changed; neither the field nor DataContext is cleared.
            if (_presenter != null)
            {
                _presenter.PersonnelPresenter.OpenContactSl -= OpenContactSmartList;
                _presenter.ReportsPresenter.OpenCompanyHeaderSl -= OpenCompanyHeaderSmartList;
                _presenter.ReportsPresenter.ShowStatementSl -= ShowStatementsSmartList;
                _presenter.ProjectLossPresenter.ShowTypeOfLossSmartList -= ShowTypeOfLossSmartList;
                _presenter.ProjectTagsPresenter.TagsRefreshed -= TagsRefreshed;
            }
        }

        private void OnSwitchContentMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label text flips the toggle. IsChecked is a nullable bool, and negating
            // null leaves it null.
            if (Equals(sender, _showTagsText))
                _showTagsToggle.IsChecked = !_showTagsToggle.IsChecked;
        }
        
        private void OpenCompanyHeaderSmartList(object presenter)
        {
            var viewModel = presenter as CompanyHeaderSLViewModel;
            // Any other argument type is ignored without opening a dialog.
            if (viewModel == null)
                return;

            // Set before the dialog is created from this view model.
            viewModel.IsDialog = true;
            // Opens a 500 by 350 dialog, titled with the company-header resource string.
            var dialog = this.CreateSmartListDialog<CompanyHeaderPagedSLView, CompanyHeaderSLViewModel, CompanyHeaderPagedSlRow>(
                viewModel, 500, 350, Data.Res.RS.COMPANY_HEADER);
            
            // Closing the window without a choice ends the list with an empty, unsuccessful result
            // so the requester is not left waiting.
            // 014's CreateSmartListDialog makes a plain Window (no ClosedCommand): its Closed event runs the same.
            dialog.Closed += (s, e) =>
            {
                viewModel.ForceFinish(new Core.Data.SmartListFinishedEventArgs<CompanyHeaderPagedSlRow>(null, false));
            };
            // Centred on its owner before showing.
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ParentWindow.ApplyAndRemoveOpacity(dialog.ShowDialog);
        }

        private void OpenContactSmartList(object presenter)
        {
            var contactSlpresenter = presenter as ContactSmartListPresenter;
            // Only a ContactSmartListPresenter opens the contact list; anything else is ignored.
            if (contactSlpresenter != null)
            {
                OpenDialogWithOpaqueParent<ContactSmartListView, ContactSmartListPresenter, Ixrerio.MP.Contact.Model.ContactSmartListModel>(contactSlpresenter, (view) =>
                {
                    view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // When the window closes, the presenter is told the form closed, with false as
                    // the argument.
                    view.ClosedCommand = new RelayCommand(() =>
                    {
                        contactSlpresenter.EventCloseForm(false);
                    });
                });
            }
        }

        private void ShowStatementsSmartList(ModelStatementSLDialogPresenter presenter)
        {
            // Built directly rather than through OpenDialogWithOpaqueParent. Owner is set
            // explicitly so CenterOwner has a window to centre on.
            var dialog = new ModelStatementSLDialogView();
            dialog.Initialize(presenter);
            dialog.Owner = ParentWindow;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Closing the dialog runs the presenter's DialogClosed.
            dialog.ClosedCommand = new RelayCommand(presenter.DialogClosed);
            
            ParentWindow.ApplyAndRemoveOpacity(dialog.ShowDialog);
        }

        private void ShowTypeOfLossSmartList(TypeOfLossSLPresenter presenter)
        {
            OpenDialogWithOpaqueParent<TypeOfLossSLView, TypeOfLossSLPresenter, Ixrerio.MP.CovLoss.Model.TypeOfLossSLModel>(presenter);
        }

        private void TagsRefreshed()
        {
            // Guards against a refresh that arrives when Init got no project presenter.
            if (_presenter != null)
            {
                _tags.Initialize(_presenter.ProjectTagsPresenter.TagPresenter);
            }
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            // Returns false for every request.
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            // Returns false for every key.
            return false;
        }
    }
}
