/*
 * Hosts a smart list for macros. Each add or edit request from the presenter opens a
 * CovOptionsForm dialog owned by this window. The smart list UI is initialised with the
 * presenter's SmartListPresenter before the base initialisation runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// Interaction logic for MacroSmartList.xaml
    /// </summary>
    public partial class MacroSmartList :
        MacroSmartlistWrapper
    {
        #region Constructors

        public MacroSmartList()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private CovOptionsForm _covOptionsForm;

        protected override void OnInitialize([NotNull] MacroSmartlistPresenter presenter)
        {
            _presenter = presenter;
            // The ShowAddEdit event is the only route by which the options dialog gets opened.
            _presenter.ShowAddEdit += ShowAddEdit;
           
            // Initialize the SmartListUI
            _smartList.Initialize(_presenter.SmartListPresenter);
            // Call base method
            base.OnInitialize(presenter);
        }

        /// <summary>
        /// Builds a new form for every request and initialises it with the given presenter. It then
        /// shows the form modally over this window, so the call returns only after that form
        /// closes.
        /// </summary>
        private void ShowAddEdit([NotNull] CovOptionsFormPresenter presenter)
        {
            _covOptionsForm = new CovOptionsForm();
            _covOptionsForm.Initialize(presenter);
            _covOptionsForm.SetOwner(this);
            _covOptionsForm.ShowDialog();
        }
        #endregion
    }

    public class MacroSmartlistWrapper :
        WindowBase<MacroSmartlistPresenter, MacroSmartlistModel>
    {
    }
}
