/*
 * View for vendor default settings, which gets its presenter through Initialize rather than
 * through Init.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;

using Core.UI;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
    /// <summary>
    /// Interaction logic for VendorsDefaultsView.xaml
    /// </summary>
    public partial class VendorsDefaultsView
    {
        
        public VendorsDefaultsView()
        {
            InitializeComponent();

        }

        public void Initialize(VendorDefaultsSettingsPresenter presenter)
        {
            // Bindings in the markup resolve against the presenter only once it is assigned here;
            // before that, DataContext is whatever the view inherits.
            DataContext = presenter;
        }
    }
}
