using System.Windows;
using System.Windows.Controls;

using Core.Sys.Windows;
using Core.UI;
using Jalterel.Core.Report.Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
	public partial class CustomFormsPrintView : ControlBase,
		 IViewControl<CustomFormsPresenter, Ixrerio.MP.Print.Model.CustomFormsModel>
	{
		CustomFormsPresenter _presenter;

		/// <summary>
		/// The first "real" visit to the CustomForms page. We need to do this so that the TemplateListing Selectors
		/// (which are loaded in the first visit stage) have been registered by the print option selector special loader.
		/// </summary>
		const int _firstRealVisitToCustomForms = 2;
		/// <summary>
		/// Counts Loaded events on the list, which fire each time it enters the visual tree.
		/// </summary>
		int _loadCount;

		public CustomFormsPrintView()
		{
			InitializeComponent();
		}

		public void Initialize(CustomFormsPresenter presenter)
		{
			this.DataContext = presenter; // central point for all things displayable
			this._presenter = presenter;
			// Preview and print requests from the presenter go to PrintLibUI. A null presenter
			// throws here.
			presenter.PrintLibOptions.PreviewHandler = PrintLibUI.PrintPreview;
			presenter.PrintLibOptions.PrinterHandler = PrintLibUI.PrintToPrinter;
		}

		private void _boxenOfForms_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Hands over the live selected-items collection on every change, including the one
			// that SelectAll causes.
			this._presenter.SelectedListings = this._boxenOfForms.SelectedItems;
		}

		private void _boxenOfForms_Loaded(object sender, RoutedEventArgs e)
		{
			++this._loadCount;
			// Selects all only on the second load, and only that once. Later visits keep the
			// user's selection.
			if (this._loadCount == _firstRealVisitToCustomForms)
			{
				this._boxenOfForms.SelectAll(); // Select all when first become visible
			}
		}
	}

}
