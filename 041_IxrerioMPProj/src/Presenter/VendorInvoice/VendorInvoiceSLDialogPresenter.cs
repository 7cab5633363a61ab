/*
 * Hosts the vendor invoice smart list in a dialog. The dialog model also serves as the list model
 * for a child VendorInvoiceSLPresenter, and the model's CloseEvent closes the window.
 */
using Core.Sys;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class VendorInvoiceSLDialogPresenter : PresenterDialog<VendorInvoiceSLDialogModel>
    {
        public VendorInvoiceSLDialogPresenter(VendorInvoiceSLDialogModel model)
            : base(model)
        {
            VendorInvoiceSLPresenter = new VendorInvoiceSLPresenter(_model);
            _model.CloseEvent += CloseWindow;
        }

        public override void Initialized()
        {
        }

        public VendorInvoiceSLPresenter VendorInvoiceSLPresenter { get; private set; }
    }
}
