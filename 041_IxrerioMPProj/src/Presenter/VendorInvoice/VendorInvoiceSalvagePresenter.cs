/*
 * Exposes the model's salvage item rows to the view and offers a CloseCommand.
 */
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class VendorInvoiceSalvagePresenter : PresenterDialog<VendorInvoiceSalvageModel>
    {
        public System.Windows.Input.ICommand CloseCommand { get; set; }

        public VendorInvoiceSalvagePresenter(VendorInvoiceSalvageModel model)
            : base(model)
        {
            // RelayCommand wraps CloseWindow, so a view control bound to CloseCommand closes the
            // dialog.
            CloseCommand = new RelayCommand(CloseWindow);
        }

        public override void Initialized()
        {
        }

        public System.Collections.ObjectModel.ObservableCollection<VendorInvoiceSalvageItemRow> VendorInvoiceSalvageItems
        {
            get { return _model.VendorInvoiceSalvageItems; }
        }
    }
}
