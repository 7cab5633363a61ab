/*
 * Window bound to PriceListFilterSLPresenter that hosts _smartListView. It opens a modal
 * CustomPLFilterView whenever the presenter raises ShowCustomPLFilter.
 */
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for PriceListFilterSLView.xaml
    /// </summary>
    public class PriceListFilterSLViewWrapper : WindowBase<PriceListFilterSLPresenter,
                                                           PriceListFilterSLModel>
    {
    }

    public partial class PriceListFilterSLView : PriceListFilterSLViewWrapper
    {
        public PriceListFilterSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PriceListFilterSLPresenter presenter)
        {
            // With a null presenter nothing is wired, and base.OnInitialize is skipped as well.
            if(presenter != null)
            {
                _smartListView.Initialize(presenter.SLPresenter);
                presenter.ShowCustomPLFilter += ShowCustomPLFilter;

                base.OnInitialize(presenter);
            }
        }

        private void ShowCustomPLFilter(CustomPLFilterPresenter customPlFilterPresenter)
        {
            CustomPLFilterView view = new CustomPLFilterView();
            view.Initialize(customPlFilterPresenter);
            view.SetOwner(this);
            // The dialog is owned by this window, and this call blocks until it closes.
            view.ShowDialog();
        }
    }
}
