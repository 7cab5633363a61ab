// Written for the build: code of the company list in CompanyPagedSmartlist.xaml, wired to CompanyPagedSlViewModel
// as ContactPagedSmartlist (ContactNameView.xaml.cs) wires the contact list; company dialogs open as
// ContactSmartListView opens AddEditCompany.
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.ViewModel;

namespace Ixrerio.UI.Contact
{
    public partial class CompanyPagedSmartlist
    {
        /// <summary>
        /// The view model currently hooked to this control. It is reassigned on every DataContext
        /// change.
        /// </summary>
        private CompanyPagedSlViewModel _companyPagedSlViewModel;

        public CompanyPagedSmartlist()
        {
            InitializeComponent();

            // All hooking to the view model happens here rather than in the constructor, because
            // the view model only arrives later through the data context.
            DataContextChanged += OnDataContextChangedMethod;
        }

        private void OnDataContextChangedMethod(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old view model is unhooked first, with the same five removals that match the
            // additions below. Without this, a replaced view model would still open dialogs on
            // this control and receive drops from the list. When the old context is null or of
            // another type, nothing is removed.
            _companyPagedSlViewModel = e.OldValue as CompanyPagedSlViewModel;

            if (_companyPagedSlViewModel != null)
            {
                _companyPagedSlViewModel.EventShowCompanyDlg -= OnOpenAddEditCompany;
                _companyPagedSlViewModel.YesNoQuestion -= OnAskYesNoQuestion;
                _companyPagedSmartList.DoDropFiles -= _companyPagedSlViewModel.OnDoDropFiles;
                _companyPagedSmartList.IfDropIsPossible -= _companyPagedSlViewModel.OnIfDropIsPossible;
                _companyPagedSmartList.SetPayload -= _companyPagedSlViewModel.OnSetPayload;
            }

            // From here the field holds the new view model, or null when the new context is not a
            // CompanyPagedSlViewModel, in which case nothing is hooked.
            _companyPagedSlViewModel = e.NewValue as CompanyPagedSlViewModel;

            if (_companyPagedSlViewModel != null)
            {
                _companyPagedSlViewModel.EventShowCompanyDlg += OnOpenAddEditCompany;
                _companyPagedSlViewModel.YesNoQuestion += OnAskYesNoQuestion;
                _companyPagedSmartList.DoDropFiles += _companyPagedSlViewModel.OnDoDropFiles;
                _companyPagedSmartList.IfDropIsPossible += _companyPagedSlViewModel.OnIfDropIsPossible;
                _companyPagedSmartList.SetPayload += _companyPagedSlViewModel.OnSetPayload;
            }
        }

        private void OnOpenAddEditCompany(AddEditPresenter presenter)
        {
            // Builds a new add/edit company dialog for the presenter the view model passes, owned
            // by this control, and shows it modally.
            var compView = new AddEditCompany();
            compView.Initialize(presenter);
            compView.SetOwnerControl(this);
            compView.ShowDialog();
        }

        private void OnAskYesNoQuestion([NotNull] string message, [NotNull] Action<bool> onquestionanswered)
        {
            // The answer reaches the view model only through the onquestionanswered callback,
            // which is passed along unchanged.
            AskYesNoQuestion(message, onquestionanswered);
        }
    }
}
