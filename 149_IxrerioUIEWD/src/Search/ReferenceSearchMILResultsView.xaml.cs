/*
 * Code-behind for a grid of reference search results. Initialize creates a SearchResultViewHelper
 * over the grid, find control and menu behavior, hooks a left-click handler on the grid and sets
 * the view model as DataContext; CleanUpControl releases the helper and removes the handler. Row
 * clicks are forwarded to the view model, and the row context menu offers find, select all, count,
 * column reset, print, preview and Excel export commands.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
	public partial class ReferenceSearchMILResultsView
	{
		/// <summary>
		/// Cleared by CleanUpControl; the click, selection and menu handlers use it or the helper
		/// without null checks, so they rely on Initialize having run.
		/// </summary>
		private ReferenceSearchMILResultsViewModel _viewModel;
		private SearchResultViewHelper<MP.EWD.Model.Search.ReferenceSearchMILResultRow> _viewHelper;

		public ReferenceSearchMILResultsView()
		{
			InitializeComponent();
		}

		#region Public Methods
		public void Initialize(ReferenceSearchMILResultsViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException(@"viewModel");
			}

			_viewHelper = new SearchResultViewHelper<MP.EWD.Model.Search.ReferenceSearchMILResultRow>(this, viewModel, _grid, _findControl, _menuBehavior);
			// handledEventsToo is true, so the handler still sees clicks that the grid or a child
			// has already marked handled.
			_grid.AddHandler(MouseLeftButtonDownEvent, new System.Windows.Input.MouseButtonEventHandler(GridMouseLeftButtonDown), true);
			
			_viewModel = viewModel;
			DataContext = _viewModel;
		}

		public void ScrollToTop()
		{
			if (_grid != null)
			{
				// Index 0 scrolls the first result row into view.
				_grid.ScrollIndexIntoView(0);
			}
		}

		public override void CleanUpControl()
		{
			if (_viewHelper != null)
			{
				_viewHelper.CleanUp();
				_viewHelper = null;
			}
			if (_grid != null)
			{
				// A fresh delegate with the same target and method matches the one added in
				// Initialize, so the removal takes effect.
				_grid.RemoveHandler(MouseLeftButtonDownEvent, new System.Windows.Input.MouseButtonEventHandler(GridMouseLeftButtonDown));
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

		private void GridMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var clicked = e.OriginalSource as FrameworkElement;

			if (clicked != null)
			{
				// Walking up from the innermost clicked element finds the enclosing row; clicks
				// outside any row end here.
				var row = clicked.ParentOfType<GridViewRow>();
				if (row != null)
				{
					// A row item of another type becomes null and is forwarded as null.
					var item = row.Item as MP.EWD.Model.Search.ReferenceSearchMILResultRow;

					_viewModel.OnMouseLeftButtonDown(item);
				}
			}
		}
		
		private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs e)
		{
			// Header menus are left unchanged; only row menus receive these entries.
			if (!e.HeaderMenu)
			{
				// If no list came with the event, a new one is created and assigned back through
				// e.MenuItems at the end.
				var menuItems = e.MenuItems ?? new System.Collections.Generic.List<RadMenuItem>();
				menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.FIND, _viewModel.FindCommand, "Ctrl+F", true));
				menuItems.Add(new RadMenuItem { IsSeparator = true });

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
