using System.Windows;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Core.UI;
using Ixrerio.MP.Proj.Model.VendorInvoice;


namespace Ixrerio.UI.VendorInvoice {
	/// <summary>
	/// This is the control where we display the Roof.
	/// </summary>
	public partial class RoofView : ControlBase {
		#region Constructors
		/// <summary>
		/// Constructor. Initializes the RoofView contol.
		/// </summary>
		public RoofView() {
			InitializeComponent();
			// The items list sits in a StackPanel, so the ScrollViewer scrolls by whole item
			// rather than by pixel; this must run after InitializeComponent creates the field.
			_itemDeprListSV.CanContentScroll = true;
		}
		#endregion Constructors
	}
}
