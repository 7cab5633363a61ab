/*
 * Code-behind for the sketch calculations page: its settings are saved through the presenter
 * whenever focus leaves the page, and navigation and key requests are always declined.
 */
using System.Windows;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences.Sketch
{
    public partial class CalculationsView
    {
        
        public CalculationsView()
        {
            InitializeComponent();
            
            // LostFocus is a routed event that bubbles, so it also fires when focus moves between
            // child controls, and each such move can save. Nothing happens if DataContext is not a
            // CalculationsPresenter.
            LostFocus += CalculationsView_LostFocus;
        }

        // Written for the build (no version holds it), as PlacementView's: leaving the page saves its settings.
        private void CalculationsView_LostFocus(object sender, RoutedEventArgs e)
        {
            (DataContext as Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch.CalculationsPresenter)?.SaveChanges();
        }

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
