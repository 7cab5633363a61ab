/*
 * Shows the vendor invoice list inside a dialog window. On initialization the window hands its
 * presenter's nested list presenter to the embedded _vendorInvoiceSL control, and OnOpened
 * forwards to that control so its open-time logic runs.
 */
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice {
	public class VendorInvoiceSLDialogViewWrapper : Core.UI.WindowBase<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoiceSLDialogPresenter,
		Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceSLDialogModel> { }
	/// <summary>
	/// Interaction logic for VendorInvoiceSLDialogView.xaml
	/// </summary>
	public partial class VendorInvoiceSLDialogView : VendorInvoiceSLDialogViewWrapper {
		public VendorInvoiceSLDialogView() {
			this.InitializeComponent();
		}

		protected override void OnInitialize(VendorInvoiceSLDialogPresenter presenter) {
			base.OnInitialize(presenter);

			_vendorInvoiceSL.Initialize(presenter.VendorInvoiceSLPresenter);
		}

		public void OnOpened(object sender, EventArgs e) {
			// Forwards with this window as sender and null arguments, dropping the incoming ones.
			_vendorInvoiceSL.OnOpened(this, null);
		}
	} // end of class VendorInvoiceSLDialogView
} // end of namespace
