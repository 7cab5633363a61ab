/*
 * Fixes WindowBase to the vendor invoice presenter and model types in a non-generic class that a
 * window can derive from.
 */
using System.Windows;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Core.UI;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice {
	public class VendorInvoiceViewWrapper : Core.UI.WindowBase<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter,
		Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceModel> { }
}
