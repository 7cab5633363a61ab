/*
 * A window whose presenter also owns the presenters of an embedded phone control and a rich text
 * editor. OnInitialize runs the base initialization first and then hands each child presenter to
 * its matching control.
 */
using System.Windows;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Core.UI;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// A non-generic subclass that fixes WindowBase's presenter and model types, so the window can
	/// derive from it.
	/// </summary>
	public class VendorInvoiceSubrogationViewWrapper : Core.UI.WindowBase<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoiceSubrogationPresenter,
		Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceSubrogationModel> { }

	/// <summary>
	/// Interaction logic for VendorInvoiceSubrogationView.xaml
	/// </summary>
	public partial class VendorInvoiceSubrogationView : VendorInvoiceSubrogationViewWrapper {

		#region Constructors

		/// <summary>
		/// Constructor. Initializes the window.
		/// </summary>
		public VendorInvoiceSubrogationView() {
			InitializeComponent();
		}

		#endregion Constructors

		#region Intercepts

		#region Event Handlers

		/// <summary>
		/// The presenter is marked NotNull, and its child presenters are read from it directly
		/// without checks.
		/// </summary>
		protected override void OnInitialize([NotNull] VendorInvoiceSubrogationPresenter presenter) {
			base.OnInitialize(presenter);
			_phonecontrol.Initialize(presenter.PhoneControlPresenter);
			_explainRtfEditor.Initialize(presenter.RtfEditorPresenter);
		}

		#endregion Event Handlers

		#endregion Intercepts
	} // end of class VendorInvoiceSubrogationView
} // end of namespace
