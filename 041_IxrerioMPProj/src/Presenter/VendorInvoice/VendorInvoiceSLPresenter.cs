/*
 * Drives the vendor invoice smart list by handing its model to a SmartListPresenter and relaying
 * the model's warnings through SendWarning. Save, reload and building an invoice presenter are all
 * delegated to the model. ShowVendorInvoice subscribers are attached directly to the model's
 * event.
 */
using System;
using Core.Sys;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class VendorInvoiceSLPresenter : Presenter<VendorInvoiceSLModel>, IInspectionPresenter
    {
        public event Action<VendorInvoicePresenter> ShowVendorInvoice
        {
            add { _model.ShowVendorInvoice += value; }
            remove { _model.ShowVendorInvoice -= value; }
        }

        public VendorInvoiceSLPresenter(VendorInvoiceSLModel model)
            : base(model)
        {
            SlPresenter = new SmartListPresenter(_model, false);
            _model.Warning += SendWarning;
        }

        public override void Initialized()
        {
        }

        public SmartListPresenter SlPresenter { get; private set; }

        /// <summary>
        /// Returns the model's Changed flag.
        /// </summary>
        public bool SaveData()
        {
            return _model.Changed;
        }

        public bool ReloadData()
        {
            return _model.ReloadData();
        }

        public void MakeVIPresenterAsync(Action<VendorInvoicePresenter> OnComplete)
        {
            _model.MakeVIPresenterAsync(OnComplete);
        }
    }
}
