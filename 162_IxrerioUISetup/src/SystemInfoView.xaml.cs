/*
 * Hosts the general system preference page, where a Yes/No radio pair mirrors and updates the
 * presenter's UsesProxyWithLogin flag. Initialize binds the presenter, sets both buttons from the
 * flag and sets the group header text.
 */
using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.UI;
using Core.UI.WPF;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.MP.Proj.Presenter.Preferences.System;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for SystemInfoView.xaml
    /// </summary>
    public partial class SystemInfoView : ControlBase, IPreferencePageView<SystemGeneralPresenter, SystemGeneralModel>
    {
        private SystemGeneralPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the SystemInfoView class.
        /// </summary>
        public SystemInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the specified presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public void Initialize([NotNull] SystemGeneralPresenter presenter)
        {
            // The presenter is stored before the buttons are set, because the radio handler below
            // writes through _presenter.
            DataContext = _presenter = presenter;

            // do initial checks
            _proxyYesRB.IsChecked = presenter.UsesProxyWithLogin;
            // No always takes the opposite state: a flag of false leaves Yes unchecked and No
            // checked.
            _proxyNoRB.IsChecked = !_proxyYesRB.IsChecked;
            _proxyGB.Header = Ixrerio.Data.Res.RS.MUST_USER_TYPE_LOGIN_CREDENTIALS;
        }

        private void _proxyRB_Checked([NotNull] object sender, [NotNull] RoutedEventArgs e)
        {
            if (sender == _proxyYesRB)
            {
                // IsChecked is a nullable bool, so a null state counts as not checked.
                _presenter.UsesProxyWithLogin = _proxyYesRB.IsChecked ?? false;
            }
            else if (sender == _proxyNoRB)
            {
                // A checked No gives !true, which is false; an unchecked or null No gives true.
                _presenter.UsesProxyWithLogin = !(_proxyNoRB.IsChecked ?? false);
            }
        }
    }
}
