/*
 * Binds to a global categorization view model and opens category and selector smart-list dialogs
 * when its presenter raises ShowCatSL or ShowSelectorSL. Initialize wires the view model's
 * CloseWindow callback and both event handlers. The CloseWindow handler unsubscribes them before
 * closing.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Ixrerio.UI.GlobalChanges;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
    /// <summary>
    /// Interaction logic for GlobalCategorizationWindow.xaml
    /// </summary>
    public partial class GlobalCategorizationWindow : UIWindowBase {
        public GlobalCategorizationWindow() {
            this.InitializeComponent();
        }

        public void Initialize([NotNull] GlobalCategorizationViewModel viewModel) {
            DataContext = viewModel;
            // Lets the view model close the window; this path bypasses the unsubscribing done in
            // the CloseWindow handler.
            viewModel.CloseWindow = () => Close();
            viewModel.CatSelChangePresenter.ShowCatSL += ShowCatSL;
            viewModel.CatSelChangePresenter.ShowSelectorSL += ShowSelectorSL;
        }

        private void CloseWindow(object sender, RoutedEventArgs e) {
            var viewModel = DataContext as GlobalCategorizationViewModel;
            if (viewModel != null) {
                viewModel.CatSelChangePresenter.ShowCatSL -= ShowCatSL;
                viewModel.CatSelChangePresenter.ShowSelectorSL -= ShowSelectorSL;
            }
            Close();
        }

        private void ShowSelectorSL(EstimateSelectorSmartListPresenter presenter) {
            var wnd = new EstimateSelectorSmartList();
            wnd.Initialize(presenter);
            wnd.SetOwner(this);
            // ShowDialog blocks until the smart list closes, and SetOwner keeps the dialog tied to
            // this window.
            wnd.ShowDialog();
        }
               
        private void ShowCatSL(CatSLPresenter catSLPresenter) {
            var window = new CategorySmartListView();
            window.SetOwner(this);
            window.Initialize(catSLPresenter);
            window.ShowDialog();
        }
    }
}
