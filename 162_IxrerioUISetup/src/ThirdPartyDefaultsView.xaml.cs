/*
 * Hosts the third-party defaults page and lets its presenter open a company picker. Initialize
 * stores the presenter, attaches ShowQBCompanySL to its ShowQBCompanySLAction and binds it as data
 * context. When the presenter invokes that action, a modal QBCompaniesSL dialog opens, and an OK
 * result writes the chosen company back to QuickBooksCompany.
 */
using System.Windows.Controls;

using Core.Data;
using Core.Data.Res;
using Core.Data.Enums;
using Core.MP;
using Core.MP.Model;
using Core.UI;
using Core.UI.WPF;
using Core.Sys;
using Core.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj;
using Ixrerio.UI.ThirdParty;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for ThirdPartyDefaultsView.xaml
    /// </summary>
    public partial class ThirdPartyDefaultsView : ControlBase, IViewControl<ThirdPartyDefaultsPresenter, ThirdPartyDefaultsModel>
    {
        private ThirdPartyDefaultsPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the ThirdPartyDefaultsView class.
        /// </summary>
        public ThirdPartyDefaultsView()
        {
            InitializeComponent();
        }

        #region IPWControl Members

        /// <summary>
        /// Binds the view to the specified presenter.
        /// </summary>
        public void Initialize(ThirdPartyDefaultsPresenter presenter)
        {
            _presenter = presenter;
            _presenter.ShowQBCompanySLAction += ShowQBCompanySL;
            DataContext = presenter;
            presenter.Initialized();
        }

        #endregion IPWControl Members

        private void ShowQBCompanySL(bool ro, string current, IXm8State xm8State)
        {
            // Flags start empty and ro adds SL_READ_ONLY, so ro true opens the list read-only
            // while false passes no flags.
            Core.MP.Model.SmartListModel.SLFlags flags = 0;
            if (ro) flags |= Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY;

            // The using block disposes the dialog once it closes, whatever its result.
            using (QBCompaniesSL dlg = new QBCompaniesSL())
            {
                dlg.Initialize(flags, current, xm8State);
                // The result is a Windows Forms DialogResult, and only OK writes back; any other
                // result leaves QuickBooksCompany unchanged.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    _presenter.QuickBooksCompany = dlg.SelectedCompany;
            }
        }
    }
}
