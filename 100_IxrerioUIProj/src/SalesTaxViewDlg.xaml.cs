/*
 * Dialog that shows or hides its grid columns by the view model's UseTaxableDefaults flag before
 * the view model is bound. With the flag on, Exceptions is shown and ItemsToTax, ItemList and
 * ItemListContents are hidden. With it off, the reverse holds. Every other column is made visible.
 */
using Core.MP.Model;
using Core.Sys.MVVM;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.UI.Proj
{
	public class SalesTaxViewDlgWrapper : WindowBaseVM<ViewModelBaseEventArgs, SalesTaxViewModel>
	{
	}

	/// <summary>
	/// Interaction logic for SalesTaxViewDlg.xaml
	/// </summary>
	public partial class SalesTaxViewDlg : SalesTaxViewDlgWrapper
	{
		public SalesTaxViewDlg()
		{
			InitializeComponent();

			// The window keeps the size it is given rather than fitting its content.
			SizeToContent = System.Windows.SizeToContent.Manual;
		}

		public override void OnInitialize(SalesTaxViewModel viewModel)
		{
			bool useTaxableDefaults = viewModel.UseTaxableDefaults;
			
			// Columns are matched by UniqueName, and any name not listed falls to the default
			// case.
			foreach (GridViewColumn column in _mainGrid.Columns)
			{
				switch (column.UniqueName)
				{
					case "Exceptions":
						column.IsVisible = useTaxableDefaults;
						break;
					case "ItemsToTax":
						column.IsVisible = !useTaxableDefaults;
						break;
					case "ItemList":
						column.IsVisible = !useTaxableDefaults;
						break;
					case "ItemListContents":
						column.IsVisible = !useTaxableDefaults;
						break;
					default:
						column.IsVisible = true;
						break;
				}
			}

			// Binding comes last, after column visibility is already settled.
			DataContext = viewModel;
		}
	}
}
