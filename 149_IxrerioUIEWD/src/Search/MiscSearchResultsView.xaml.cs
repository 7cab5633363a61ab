/*
 * Code-behind for a grid of miscellaneous search results. Initialize wires a
 * SearchResultViewHelper to the grid, find control and menu behavior, and sets the view model as
 * DataContext; CleanUpControl releases both again. The selection and menu handlers use these
 * fields without null checks, so Initialize has to run before the grid raises those events. The
 * row context menu is built from view model commands each time the menu behavior asks for items.
 */
using System;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
	public partial class MiscSearchResultsView
	{
		/// <summary>
		/// Set by Initialize and cleared in CleanUpControl; the menu handler reads its commands.
		/// </summary>
		private MiscSearchResultsViewModel _viewModel;
		private SearchResultViewHelper<MP.EWD.Model.Search.MiscSearchResultRow> _viewHelper;

		public MiscSearchResultsView()
		{
			InitializeComponent();
		}

		#region Public Methods
		public void Initialize(MiscSearchResultsViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException(@"viewModel");
			}

			// The named controls passed here are created by InitializeComponent in the
			// constructor, so Initialize must come after construction.
			_viewHelper = new SearchResultViewHelper<MP.EWD.Model.Search.MiscSearchResultRow>(this, viewModel, _grid, _findControl, _menuBehavior);
			_viewModel = viewModel;
			DataContext = _viewModel;
		}

		public override void CleanUpControl()
		{
			// The null check lets CleanUpControl be called before Initialize, or twice, without
			// touching a missing helper.
			if (_viewHelper != null)
			{
				_viewHelper.CleanUp();
				_viewHelper = null;
			}

			_viewModel = null;
			base.CleanUpControl();
		}
		#endregion

		#region Event Handlers
		private void SelectionChanged([NotNull] object sender, [NotNull] SelectionChangeEventArgs args)
		{
			_viewHelper.UpdateSelectedRows(args);
		}

		private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs e)
		{
			// Column header menus are left as supplied; only the row menu gets these items.
			if (!e.HeaderMenu)
			{
				// When the behavior supplies no list, a new one is made and handed back through
				// e.MenuItems at the end.
				var menuItems = e.MenuItems ?? new System.Collections.Generic.List<RadMenuItem>();
				menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.FIND, _viewModel.FindCommand, "Ctrl+F", true));
				menuItems.Add(new RadMenuItem { IsSeparator = true });

				// Submenu headers get a null command, so they only group the items added beneath
				// them.
				var other = GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.OTHER_OPTIONS_MENU, null, null, true);

				other.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.SELECT_ALL_MENU, _viewModel.SelectAllCommand, "Ctrl+A", true));
				other.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.COUNT_MENU, _viewModel.ItemCountCommand, null, true));
				other.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.RESET_COLUMNS_GENERIC, _viewModel.ResetCommand, null, true));

				menuItems.Add(other);

				var sendTo = GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.SEND_TO_MENU, null, null, true);

				sendTo.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.PRINT_SL_MENU, _viewModel.SendToPrinterCommand, null, true));
				sendTo.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.PRINT_PREVIEW_MENU, _viewModel.SendToPreviewCommand, null, true));
				sendTo.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.EXCEL_MENU, _viewModel.SendToExcelCommand, null, true));

				menuItems.Add(sendTo);

				e.MenuItems = menuItems;
			}
		}
		#endregion
	}
}
