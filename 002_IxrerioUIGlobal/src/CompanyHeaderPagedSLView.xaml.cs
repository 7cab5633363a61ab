/*
 * Code-behind for the paged company header list. It tracks its DataContext, and when that context
 * is a CompanyHeaderSLViewModel, it routes the view model's yes/no questions and add/edit requests
 * to dialog helpers. It first detaches from the previous view model. CleanUp clears the context,
 * which detaches the current one through the same handler.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for CompanyHeaderPagedSLView.xaml
    /// </summary>
    public partial class CompanyHeaderPagedSLView
    {
        public CompanyHeaderPagedSLView()
        {
            InitializeComponent();
            DataContextChanged += HandleDataContextChanged;
        }

        private void HandleDataContextChanged(object sender, 
            DependencyPropertyChangedEventArgs e)
        {
            // Detaching first stops a replaced view model from still opening dialogs here.
            // Contexts of any other type become null and are skipped.
            UnsubscribeOpenHeader(e.OldValue as CompanyHeaderSLViewModel);
            SubscribeOpenHeader(e.NewValue as CompanyHeaderSLViewModel);
        }

        public void SubscribeOpenHeader(CompanyHeaderSLViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.YesNoQuestion += AskYesNoQuestion;
                // The same closed generic method group is used in the matching removal, so the
                // delegate compares equal and can be detached.
                viewModel.OpenAddEditCompanyHeader
                    += OpenDialog<CompanyHeaderModel, CompanyHeaderView, 
                        CompanyHeaderPresenter>;
            }
        }
        public void UnsubscribeOpenHeader(CompanyHeaderSLViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.YesNoQuestion -= AskYesNoQuestion;
                viewModel.OpenAddEditCompanyHeader
                    -= OpenDialog<CompanyHeaderModel, CompanyHeaderView,
                        CompanyHeaderPresenter>;
            }
        }

        public void CleanUp()
        {
            // This must come before the handler is removed. Clearing the context raises
            // DataContextChanged, which unsubscribes the current view model; in the reverse order
            // it would stay subscribed.
            DataContext = null;
            DataContextChanged -= HandleDataContextChanged;
        }
    }
}
