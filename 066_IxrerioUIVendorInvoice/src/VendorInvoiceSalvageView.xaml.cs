using System.Windows;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// The non-generic subclass lets the XAML root element name a closed generic base type, which
	/// XAML cannot express directly.
	/// </summary>
	public class VendorInvoiceSalvageViewWrapper : Core.UI.WindowBase<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoiceSalvagePresenter,
		Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceSalvageModel> { }

	/// <summary>
	/// Interaction logic for VendorInvoiceSalvageView.xaml
	/// </summary>
	public partial class VendorInvoiceSalvageView : VendorInvoiceSalvageViewWrapper {
		#region Constructors

		/// <summary>
		/// Constructor. Initializes the window.
		/// </summary>
		public VendorInvoiceSalvageView() {
			InitializeComponent();
		}

		#endregion Constructors
	} // end of class VendorInvoiceSalvageView
} // end of namespace
