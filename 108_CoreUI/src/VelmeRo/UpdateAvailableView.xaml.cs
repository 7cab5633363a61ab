/*
 * Binds the update-available view to a window base typed by its presenter and model. Either way of
 * showing it starts a skip timer before the modal display, and each button click passes that
 * button's Tag text to the presenter as the choice.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Core.UI.VelmeRo {
    public class UpdateAvailableWrapper : WindowBase<UpdateAvailablePresenter, UpdateAvailableModel> {
        public UpdateAvailableWrapper() : base() { }
    }

    /// <summary>
    /// Interaction logic for UpdateAvailableView.xaml
    /// </summary>
    public partial class UpdateAvailableView {

        public UpdateAvailableView() {
            InitializeComponent();
        }

        public bool? ShowDialog() {
            _presenter.SkipTimer.Start();
            return base.ShowDialog();
        }

        /// <summary>
        /// Starts the timer of the presenter passed in, not the stored one, then shows the window
        /// modally.
        /// </summary>
        public bool? ShowDialog([NotNull] UpdateAvailablePresenter presenter) {
            presenter.SkipTimer.Start();
            return base.ShowDialog();
        }

        private void SelectionMade(object sender, RoutedEventArgs e) {
            // Clicks from anything but a button are ignored, and a button with a null Tag reports
            // an empty string.
            if (sender is Button) {
                _presenter.SelectionMade((string)((Button)sender).Tag ?? string.Empty);
            }
        }
    }
}
