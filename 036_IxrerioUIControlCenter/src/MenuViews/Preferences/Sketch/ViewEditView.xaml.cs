using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences.Sketch
{
    /// <summary>
    /// Interaction logic for ViewEditView.xaml
    /// </summary>
    public partial class ViewEditView : NotifyControl
    {
        public ViewEditView()
        {
            this.InitializeComponent();

            // Attached once for the control's lifetime; nothing in this file detaches it.
            this.LostFocus += ViewEditView_LostFocus;
        }

        // Written for the build (no version holds it), as PlacementView's: leaving the page saves its settings.
        private void ViewEditView_LostFocus(object sender, RoutedEventArgs e)
        {
            (DataContext as Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch.ViewEditPresenter)?.SaveChanges();
        }

        /// <summary>
        /// Returning false reports navigation and key presses as not handled by this page.
        /// </summary>
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }
    }
}
