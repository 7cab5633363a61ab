/*
 * Shows the reprice check window, whose reprice and abort buttons both bind to the same
 * AbortRepriceCommand on the data context and differ only by command parameter. Once given its
 * presenter, the view subscribes to the presenter's OpenEstimateItemInfo event so the presenter
 * can ask for an item info dialog, which opens modally over this window. A checkbox switches
 * whether grid row details appear for the selected row. A separate class supplies read-only text
 * properties, most returning RS members.
 */
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using Ixrerio.MP.EWD.Presenter;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// ViewWrapper of RepriceCheckItemsView
	/// </summary>
	public class RepriceCheckItemsViewWrapper : WindowBase<RepriceCheckItemsPresenter, RepriceCheckItemsModel>
	{		
	}

	/// <summary>
	/// Interaction logic for RepriceCheckItemsView.xaml
	/// </summary>
	public partial class RepriceCheckItemsView
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public RepriceCheckItemsView()
		{
			InitializeComponent();

			//	Set the commands and their parameter.
			_repriceButton.SetBinding( ButtonBase.CommandProperty, new System.Windows.Data.Binding( "AbortRepriceCommand" ) );
			// The shared command tells the two buttons apart by this parameter: true here, false
			// for abort.
			_repriceButton.CommandParameter = true;

			_abortButton.SetBinding( ButtonBase.CommandProperty, new System.Windows.Data.Binding( "AbortRepriceCommand" ) );
			_abortButton.CommandParameter = false;
		}

		/// <summary>
		/// Assumes a non-null presenter, since the event subscription dereferences it.
		/// </summary>
		protected override void OnInitialize( RepriceCheckItemsPresenter presenter )
		{
			//	Hook-up the 'OpenEstimateItemInfo' action.
			presenter.OpenEstimateItemInfo += OpenItemInfoDialog;

			// The handler is hooked before the base call, so it is in place by the time base
			// initialization runs.
			base.OnInitialize( presenter );
		}

		#endregion Constructor

		private void CheckChanged( object sender, RoutedEventArgs e )
		{
			// IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked
			// and collapses the details.
			if( _rowDetailsChecked.IsChecked == true )
			{
				_repriceItemsGrid.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.VisibleWhenSelected;
			}
			else
			{
				_repriceItemsGrid.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.Collapsed;
			}
		}

		/// <summary>
		/// Opens an EstimateItemInfo Dialog.
		/// </summary>
		/// <param name="itemInfoPresenter">The EstimateItemInfoDialogPresenter</param>
		private void OpenItemInfoDialog(EstimateItemInfoDialogPresenter itemInfoPresenter)
		{
			//	Create the dialog.
			EstimateItemInfoDialog dlg = new EstimateItemInfoDialog();

			//	Close the dialog, when the 'EventCloseWindow' event is fired.
			itemInfoPresenter.EventCloseWindow += dlg.Close;

			//	Initialize the dialog.
			dlg.Initialize( itemInfoPresenter );

			//	Set the owner.
			dlg.Owner = this;

			//	Show the dialog.
			dlg.ShowDialog();
		}
	}


	/// <summary>
	/// Read-only string properties: all but InfoButtonLetter return an RS member, and
	/// InfoButtonLetter returns a literal.
	/// </summary>
	public class RepriceCheckItemsTemplateStrings
	{
		public string EstimateItem
		{
			get
			{
				return RS.ESTIMATE_ITEM;
			}
		}

		/// <summary>
		/// Returns a fixed literal rather than an RS member.
		/// </summary>
		public string InfoButtonLetter
		{
			get
			{
				return "i";
			}
		}

		public string PriceListItem
		{
			get
			{
				return RS.PRICE_LIST_ITEM;
			}
		}

		public string Description
		{
			get
			{
				return RS.IXRERIO_DESC;
			}
		}

		public string PriceAttributes
		{
			get
			{
				return RS.EWD2_PRICE_ATTRS;
			}
		}

		public string RemovePrice
		{
			get
			{
				return RS.REMOVE_PRICE;
			}
		}

		public string ReplacePrice
		{
			get
			{
				return RS.REPLACE_PRICE;
			}
		}

		public string UnitPrice
		{
			get
			{
				return RS.EWD2_UNIT_PRICE;
			}
		}

		public string ReplaceLbl
		{
			get
			{
				return RS.REPLACE_LBL;
			}
		}

		public string RemoveLbl
		{
			get
			{
				return RS.REMOVE_LBL;
			}
		}
	}
}
