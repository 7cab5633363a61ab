/*
 * Hands the DesktopPreferenceDialogPresenter that arrives as its DataContext to the inner setup
 * view, and drops that DataContext subscription when the control is cleaned up.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.Preferences;
namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Interaction logic for PreferencesView.xaml
    /// </summary>
    public partial class PreferencesView : ControlBase
    {
        #region Construct
        public PreferencesView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        #endregion //Construct
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // Only a DesktopPreferenceDialogPresenter is passed on; any other DataContext, null
            // included, is ignored.
            if (e.NewValue is DesktopPreferenceDialogPresenter)
            {
                _setupWindowView.Initialize((DesktopPreferenceDialogPresenter)e.NewValue);
            }

        }

        public override void CleanUpControl()
        {
            // Unsubscribes before the base cleanup, so a DataContext change during teardown no
            // longer re-initializes the inner view.
            DataContextChanged -= OnDataContextChanged;
            base.CleanUpControl();
        }
    }
}
