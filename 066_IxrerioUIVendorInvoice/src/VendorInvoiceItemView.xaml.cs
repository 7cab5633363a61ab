using System.Windows;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Proj.Presenter;


namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// Displays a single vendor invoice item.
	/// </summary>
	public partial class VendorInvoiceItemView : ControlBase, IViewControl<VendorInvoiceItemPresenter, Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceItemModel> {
		#region Constructors
		/// <summary>
		/// Constructor. Initializes the control.
		/// </summary>
		public VendorInvoiceItemView() {
			InitializeComponent();
		}
		#endregion Constructors

		#region Data
		/// <summary>Initializes the control.</summary>
		/// <remarks>Call at most once.</remarks>
		public void Initialize(VendorInvoiceItemPresenter presenter) {
			// Only the presenter becomes the DataContext; Text and ShowLabels bind by element name
			// and are unaffected.
			DataContext = presenter;
		}

		/// <summary>Gets or sets the Text property</summary>
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		/// <summary>Gets or sets the ShowLabels property</summary>
		public bool ShowLabels {
			// With no registered metadata the default is false, which hides the quantity, price
			// and total labels.
			get { return (bool)GetValue(ShowLabelsProperty); }
			set { SetValue(ShowLabelsProperty, value);}
		}

		/// <summary>
		/// Function to change the number of decimal places
		/// to display for the price field.
		/// </summary>
		/// <param name="numDecimalPlaces">The new number of decimal places
		/// to display in the price field.</param>
		public void SetPriceDecimalPlaces(int numDecimalPlaces) {
			// This affects only the price box; the total box keeps its own decimal places.
			_priceCountUpDown.NumDecPlaces = numDecimalPlaces;
		}
		#endregion Data

		#region Data Members

		/// <summary>Identifies the Text dependency property</summary>
		public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(VendorInvoiceItemView), null);
		/// <summary>Identifies the ShowLabels dependency property</summary>
		public static DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels",typeof(bool), typeof(VendorInvoiceItemView), null);
		#endregion Data Members

	}
}
