using System.Windows;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Proj.Presenter;


namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// Displays a single vendor fee item.
	/// </summary>
	public partial class VendorFeeItemView : ControlBase, IViewControl<VendorFeeItemPresenter, Ixrerio.MP.Proj.Model.VendorInvoice.VendorFeeItemModel> {
		#region Constructors
		/// <summary>
		/// Constructor. Initializes the control.
		/// </summary>
		public VendorFeeItemView() {
			InitializeComponent();
		}
		#endregion Constructors

		#region Data
		/// <summary>Initializes the control.</summary>
		/// <remarks>Call at most once.</remarks>
		public void Initialize(VendorFeeItemPresenter presenter) {
			// The bindings in the XAML that use ElementName read this control's own properties,
			// not the presenter, so setting DataContext leaves Text and ShowLabels working.
			DataContext = presenter;
		}

		/// <summary>Gets or sets the Text property</summary>
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		/// <summary>Gets or sets the ShowLabels property</summary>
		public bool ShowLabels {
			// The default value is false because no metadata is registered, so the column labels
			// stay collapsed until a caller sets this to true.
			get { return (bool)GetValue(ShowLabelsProperty); }
			set { SetValue(ShowLabelsProperty, value);}
		}
		#endregion Data

		#region Data Members

		/// <summary>Identifies the Text dependency property</summary>
		public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(VendorFeeItemView), null);
		/// <summary>Identifies the ShowLabels dependency property</summary>
		public static DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels",typeof(bool), typeof(VendorFeeItemView), null);
		#endregion Data Members

	}
}
