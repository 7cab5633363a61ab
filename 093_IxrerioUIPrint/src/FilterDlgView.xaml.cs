/*
 * Connects the WPF filter dialog to its presenter. Initialization hands the tag filter pane its
 * own presenter and gives the main presenter callbacks that open the save-name and open-filter
 * windows as modal dialogs. CleanUp detaches those callbacks and then asks the presenter to
 * release memory.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
	public class FilterDlgViewWrapper : WindowBase<FilterDlgPresenter, FilterDlgModel> { }

	/// <summary>
	/// Interaction logic for FilterDlgView.xaml
	/// </summary>
	public partial class FilterDlgView
	{
		public FilterDlgView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(FilterDlgPresenter presenter)
		{
			_tagFilterPaneView.Initialize(presenter.EditorPanePresenter);

			presenter.ShowSaveWindow = ShowSaveWindow;
			presenter.ShowOpenWindow = ShowOpenWindow;

			base.OnInitialize(presenter);
		}

		public void CleanUp()
		{
			// The callbacks are cleared first so the presenter keeps no reference back to this
			// view and cannot open windows after cleanup.
			_presenter.ShowSaveWindow = null;
			_presenter.ShowOpenWindow = null;
			_presenter.CleanUpMemory();
		}

		void ShowSaveWindow(FilterNamePresenter fnPresenter)
		{
			var saveWindow = new FilterNameView();
			saveWindow.Initialize(fnPresenter);
			saveWindow.SetOwner(this);
			saveWindow.ShowDialog();
		}

		void ShowOpenWindow(TagFilterSLPresenter slPresenter)
		{
			var openWindow = new TagFilterSLView();
			openWindow.Initialize(slPresenter);
			openWindow.ShowDialog();
		}

	}
}
