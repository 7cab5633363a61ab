/*
 * Code-behind for a grid of price list search results. Initialize wires a SearchResultViewHelper,
 * a Ctrl+F key command, a left-click handler on the grid and the view model's ShowItemDetail
 * event, and CleanUpControl undoes the helper, handler and event subscription. Left clicks on a
 * row are passed to the view model, and its ShowItemDetail event opens a modal item form. The row
 * context menu is rebuilt from view model flags and commands on each request, with two optional
 * view model predicates deciding whether the add and replace entries are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD.Search
{
	public partial class PriceListSearchResultsView
	{
		/// <summary>
		/// Holds the view model between Initialize and CleanUpControl, and is the source of the
		/// ShowItemDetail subscription that cleanup removes.
		/// </summary>
		private PriceListSearchResultsViewModel _viewModel;
		private SearchResultViewHelper<MP.EWD.Model.Search.PriceListSearchResultRow> _viewHelper;

		public PriceListSearchResultsView()
		{
			InitializeComponent();
		}

		#region Public Methods
		public void Initialize(PriceListSearchResultsViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException(@"viewModel");
			}

			_viewHelper = new SearchResultViewHelper<MP.EWD.Model.Search.PriceListSearchResultRow>(this, viewModel, _grid, _findControl, _menuBehavior);
			// Passing true as handledEventsToo makes the handler run even after the grid or a
			// child has marked the mouse event handled.
			_grid.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(GridMouseLeftButtonDown), true);

			// The new provider replaces the grid's keyboard command provider, binding Ctrl+F to
			// the view model's find command.
			var provider = new KeyboardCommandProvider(_grid);
			provider.AddKeyCommand(ModifierKeys.Control, Key.F, viewModel.FindCommand);
			_grid.KeyboardCommandProvider = provider;

			_viewModel = viewModel;
			// The subscription keeps this view reachable from the view model, which is why
			// CleanUpControl detaches it.
			_viewModel.ShowItemDetail += ViewModelShowItemDetail;
			DataContext = _viewModel;
		}

		void ViewModelShowItemDetail(MP.Proj.Presenter.ItemDefGraphicFormPresenter obj)
		{
			// Each request builds a new form owned by this control; ShowDialog blocks until the
			// user closes it.
			var view = new ItemDefGraphicFormView();
			view.SetOwnerControl(this);
			view.Initialize(obj);
			view.ShowDialog();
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
				// A new delegate instance removes the earlier one because delegates compare equal
				// by target and method.
				_grid.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(GridMouseLeftButtonDown));
			}
			if (_viewModel != null)
			{
				_viewModel.ShowItemDetail -= ViewModelShowItemDetail;
			}

			_viewModel = null;
			base.CleanUpControl();
		}

		public void ScrollToTop()
		{
			if (_grid != null)
			{
				// Index 0 brings the first result row into view.
				_grid.ScrollIndexIntoView(0);
			}
		}
		#endregion

		#region Event Handlers
		private void GridMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var clicked = e.OriginalSource as FrameworkElement;

			if (clicked != null)
			{
				// OriginalSource is the innermost element hit, so the row is found by walking up
				// its parents; clicks on headers or empty space find no row and are ignored.
				var row = clicked.ParentOfType<GridViewRow>();
				if (row != null)
				{
					// If the row holds another type, the cast gives null and that null is still
					// passed to the view model.
					var item = row.Item as MP.EWD.Model.Search.PriceListSearchResultRow;

					_viewModel.OnMouseLeftButtonDown(item);
				}
			}
		}

		private void SelectionChanged([NotNull] object sender, [NotNull] SelectionChangeEventArgs args)
		{
			_viewHelper.UpdateSelectedRows(args);
		}

		private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs e)
		{
			if (!e.HeaderMenu)
			{
				var menuItems = e.MenuItems ?? new System.Collections.Generic.List<RadMenuItem>();

				// In info-only mode the menu holds just the info entry and none of the items
				// below.
				if (_viewModel.ShowOnlyInfoMenu)
				{
					var infoMenu = GridViewMenuBehavior.CreateMenuItem(RS.EWD2_INFO, _viewModel.InfoCommand, null, true);
					menuItems.Add(infoMenu);
				}
				else
				{
					menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.FIND, _viewModel.FindCommand, "Ctrl+F", true));
					menuItems.Add(new RadMenuItem { IsSeparator = true });

					// The selection is copied once so both enable predicates see the same rows;
					// Cast throws if any selected row is not a SmartListRow.
					var list = _viewModel.SelectedRows.Cast<SmartListRow>().ToList();
					var add = GridViewMenuBehavior.CreateMenuItem(RS.ADD_TO_ESTIMATE, _viewModel.AddItemCommand, null, ShouldAddMenuOptionBeEnabledExecute(list));
					var replace = GridViewMenuBehavior.CreateMenuItem(RS.REPLACE_SELECTED_ITEM_IN_ESTIMATE, _viewModel.ReplaceItemCommand, null, ShouldReplaceMenuOptionBeEnabledExecute(list));

					// Sketch mode offers add only: no replace entry and no vendor items toggle.
					if (_viewModel.IsSketchMode)
					{
						menuItems.Add(add);
					}
					else
					{
						// AddIsDefault only decides which of add and replace appears first.
						if (_viewModel.AddIsDefault)
						{
							menuItems.Add(add);
							menuItems.Add(replace);
						}
						else
						{
							menuItems.Add(replace);
							menuItems.Add(add);
						}

						// The label names the opposite of the current state, e.g. the show label
						// while matching vendor items are hidden.
						var title = _viewModel.IsMatchingVendorItemsHidden ? RS.SHOW_MATCHING_VENDOR_ITEMS : RS.HIDE_MATCHING_VENDOR_ITEMS;
						menuItems.Add(GridViewMenuBehavior.CreateMenuItem(title, _viewModel.ShowVendorItemsCommand, null, true));
					}

					menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.EWD2_VIEW_ITEM_INFORMATION, _viewModel.ShowItemDetailCommand, null, true));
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
				}

				e.MenuItems = menuItems;
			}
		}

		private bool ShouldAddMenuOptionBeEnabledExecute(List<SmartListRow> rows)
		{
			// With no predicate set on the view model, the add entry is enabled.
			var shouldEnable = _viewModel.ShouldAddMenuOptionBeEnabled;

			if (shouldEnable != null)
			{
				return shouldEnable(rows);
			}

			return true;
		}

		private bool ShouldReplaceMenuOptionBeEnabledExecute(List<SmartListRow> rows)
		{
			// Same rule as for add: a missing predicate leaves the replace entry enabled.
			var shouldEnable = _viewModel.ShouldReplaceMenuOptionBeEnabled;

			if (shouldEnable != null)
			{
				return shouldEnable(rows);
			}

			return true;
		}
		#endregion
	}
}
