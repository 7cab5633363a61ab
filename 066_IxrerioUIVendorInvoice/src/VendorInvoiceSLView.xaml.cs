/*
 * Lists vendor invoices and opens a modal invoice window whenever the presenter raises
 * ShowVendorInvoice. Initialize must come before OnOpened: it wires the inner list control,
 * subscribes to the presenter's events and keeps the presenter that OnOpened uses.
 */
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Data;
using Core.Data;
using Ixrerio.MP.Proj.Presenter;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Core.UI.Extended;
using System.Windows.Controls;


namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// Displays the list of vendor invoices.
	/// </summary>
	public partial class VendorInvoiceSLView : ControlBase, IViewControl<VendorInvoiceSLPresenter,Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceSLModel>, IInspectionView {

		private VendorInvoiceSLPresenter _viSLPresenter = null;

		/// <summary>
		/// Constructor. Initializes the control.
		/// </summary>
		public VendorInvoiceSLView() {
			InitializeComponent();
		}

		public void Initialize(VendorInvoiceSLPresenter presenter) {
			_vendorInvoiceSL.Initialize(presenter.SlPresenter);			
			presenter.ShowVendorInvoice += this.ShowVendorInvoice;
			presenter.Warning += SendWarning;
			_viSLPresenter = presenter;
		}

		public void OnOpened(object sender, EventArgs e) {
			// With no rows on open, the presenter builds an invoice presenter asynchronously, and
			// the callback opens it the same way as the event path.
			if (_vendorInvoiceSL.RowCount == 0) {
				_viSLPresenter.MakeVIPresenterAsync((VendorInvoicePresenter viPresenter) => { ShowVendorInvoice(viPresenter); });
			}
		}

		private void ShowVendorInvoice(VendorInvoicePresenter vendorInvoicePresenter) {
			var viView = new VendorInvoiceView();
			// The owner is set before ShowDialog, which ties the modal window to this control.
			viView.SetOwner(this);
			viView.Initialize(vendorInvoicePresenter);
			viView.ShowDialog();
		}

		public bool SetFocus(object arg) {
			// Always reports success without moving focus.
			return true;
		}
	} // end of class VendorInvoiceSLView
} // end of namespace
