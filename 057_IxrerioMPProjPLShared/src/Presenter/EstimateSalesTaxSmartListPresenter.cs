/*
 * Wraps a generic SmartListPresenter around the sales-tax list model and exposes its current row
 * typed as EstimateSalesTaxSmartListRow.
 */
using Ixrerio.MP.ProjPLShared.Model;
using Core.Sys;
using Core.Data;
using Core.MP.Presenter;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
    public class EstimateSalesTaxSmartListPresenter : Presenter<EstimateSalesTaxSmartListModel>
    {

        public SmartListPresenter SmartListPresenter { get; private set; }

        public EstimateSalesTaxSmartListPresenter(EstimateSalesTaxSmartListModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false);
        }

        public override void Initialized()
        {

        }

        public EstimateSalesTaxSmartListRow CurrentItem
        {
            get { return (EstimateSalesTaxSmartListRow)SmartListPresenter.CurrentItem; }
            set { SmartListPresenter.CurrentItem = value;}
        }

        public void SetCurrentItemFromIndex(int index)
        {
            // Selects a row by its position in ListData, so the index must lie within ListData's
            // range.
            CurrentItem = (EstimateSalesTaxSmartListRow) SmartListPresenter.ListData[index];
        }
    }
}
