/*
 * Hosts a tax jurisdiction smart list in a window driven by a presenter. On initialization it
 * connects the list, subscribes to the presenter's close, sales-tax and window-closed events, and
 * tells the presenter it is initialized. The presenter's DisableCancel turns off both the close
 * button and closing with Escape. A sales tax request opens a modal SalesTaxViewDlg owned by this
 * window. When the presenter raises WindowClosedEvent, the view unsubscribes, cleans up the
 * presenter and the list, and drops its references.
 */
using System.Windows;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;
using Core.UI.Extended;

namespace Ixrerio.UI.Proj
{
    public class TaxJurisdictionSLViewWrapper : Core.UI.WindowBase<TaxJurisdictionSLPresenter, TaxJurisdictionSLModel>
    {
    }

    /// <summary>
    /// Interaction logic for TaxJurisdictionSLView.xaml
    /// </summary>
    public partial class TaxJurisdictionSLView
    {
        #region constructor

        public TaxJurisdictionSLView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Manual;
        }

        #endregion constructor

        #region Overriden Methods

        protected override void OnInitialize(TaxJurisdictionSLPresenter presenter)
        {
            if (null != presenter)
            {
                _smartListView.Initialize(presenter.SLPresenter);
                presenter.EventCloseWindow += Close;
                presenter.ShowSalesTaxView += OnShowSalesTaxView;
                presenter.WindowClosedEvent += CleanUpView;
                // Initialized is called only after all three handlers are attached, so events the
                // presenter raises in response reach this view.
                presenter.Initialized();
                DisableCloseButton = _presenter.DisableCancel;
                // Escape follows the close button: when cancel is disabled, Escape cannot close
                // the window either.
                CloseOnEscape = !DisableCloseButton;
            }

            // Base initialization runs whether or not a presenter was supplied.
            base.OnInitialize(presenter);
        }

        #endregion Overriden Methods

        #region Event Handlers

        private void OnShowSalesTaxView(SalesTaxViewModel viewModel)
        {
            var dlg = new SalesTaxViewDlg();
            dlg.Initialize(viewModel);
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void CleanUpView(TaxJurisdictionSLModel model)
        {
            // The handlers are removed before the presenter is cleaned up and released, so the
            // presenter no longer calls back into this view.
            _presenter.EventCloseWindow -= Close;
            _presenter.ShowSalesTaxView -= OnShowSalesTaxView;
            _presenter.WindowClosedEvent -= CleanUpView;
            _presenter.CleanUp();
            // From here on _presenter and _smartListView are null, so nothing after cleanup may
            // use them.
            _presenter = null;

            _smartListView.CleanUpControl();
            _smartListView = null;

            Resources = null;
        }

        #endregion Event Handlers

        #region Event Handlers

        private void TaxJurisdictionSLView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Gives the window keyboard focus as soon as it has loaded, without the user clicking
            // into it first.
            Focus();
        }

        #endregion Event Handlers
    }
}
