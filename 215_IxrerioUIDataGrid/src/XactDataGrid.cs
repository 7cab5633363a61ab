/*
 * Wraps an inner data grid so that callers set items, columns, selection and sorting on one
 * control, and the control forwards them to that grid. ItemsSource is passed to the inner grid as
 * a binding, and the Columns collection is copied onto the inner grid's columns whenever items are
 * added, removed or reset. Row loading attaches double-click and context-menu handlers, and row
 * unloading detaches them. Header menus rebuild the sort, reset and column-visibility entries each
 * time they open. The first load records each column's visibility, order and width so that a reset
 * can restore them. Most UI work goes through BeginInvoke, which runs the action at once on the
 * dispatcher thread and queues it from any other thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Threading;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel.Search;
using Telerik.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using RS = Core.Data.Res.RS;
using CoreThread = Core.Sys.CoreThread;
using System.ComponentModel;

namespace Ixrerio.UI.DataGrid
{
	public partial class XactDataGrid : UserControl, IDisposable
	{
		/// <summary>
		/// Held by each instance of the control. The first load of a grid records its default
		/// layout, and that grid's reset applies it. Guarded by _layoutSync.
		/// </summary>
		private List<ColumnProxy> _layout;
		/// <summary>
		/// Tag for the reset menu item. HeaderMenuItemClick compares tags as int, so this value
		/// must not equal any SortingState value.
		/// </summary>
		private const int ResetLayoutTag = -1;

		#region Dependency Properties / Callbacks
		/// <summary>
		/// The value is never handed to the inner grid directly: OnItemsSourceChanged binds it, and
		/// clears the inner grid's value when it is null.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register(
				"ItemsSource",
				typeof(IEnumerable), typeof(XactDataGrid),
				new PropertyMetadata(null, OnItemsSourceChanged));

		public static readonly DependencyProperty CurrentItemProperty =
			DependencyProperty.Register(
				"CurrentItem",
				typeof(object), typeof(XactDataGrid),
				new PropertyMetadata(null));

		/// <summary>
		/// The metadata default is a single collection shared by every instance, so the constructor
		/// gives each grid its own collection before any columns are added.
		/// </summary>
		public static readonly DependencyProperty ColumnsProperty =
			DependencyProperty.Register(
				"Columns",
				typeof(ObservableCollection<DataGridColumn>),
				typeof(XactDataGrid),
				new PropertyMetadata(new ObservableCollection<DataGridColumn>(), OnColumnsChanged));

		public static readonly DependencyProperty AutoGenerateColumnsProperty =
			DependencyProperty.Register(
				"AutoGenerateColumns",
				typeof(bool), typeof(XactDataGrid),
				new PropertyMetadata(false));

		public static readonly DependencyProperty ItemsSourceIsPresortedProperty =
			DependencyProperty.Register(
				"ItemsSourceIsPresorted",
				typeof(bool), typeof(XactDataGrid),
				new PropertyMetadata(false, OnItemsSourceIsPresortedChanged));

		public static readonly DependencyProperty HorizontalScrollbarIsVisibleProperty =
			DependencyProperty.Register(
				"HorizontalScrollbarIsVisible",
				typeof(bool), typeof(XactDataGrid),
				new PropertyMetadata(false));

		static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var grid = d as XactDataGrid;
			if (grid != null)
			{
				grid.OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
			}
		}

		/// <summary>
		/// A binding with Source set to the collection replaces the inner grid's previous items
		/// source. ClearValue on null removes the binding entirely, so the inner grid shows no
		/// rows.
		/// </summary>
		void OnItemsSourceChanged(IEnumerable oldCollection, IEnumerable newCollection)
		{
			if (newCollection != null)
			{
				_grid.SetBinding(
					ItemsControl.ItemsSourceProperty,
					new Binding { Source = newCollection });
			}
			else
			{
				_grid.ClearValue(ItemsControl.ItemsSourceProperty);
			}
		}

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public object CurrentItem
		{
			get { return GetValue(CurrentItemProperty); }
			set { SetValue(CurrentItemProperty, value); }
		}

		public ObservableCollection<DataGridColumn> Columns
		{
			get { return (ObservableCollection<DataGridColumn>)GetValue(ColumnsProperty); }
			set { SetValue(ColumnsProperty, value); }
		}

		static void OnColumnsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var grid = obj as XactDataGrid;
			if (grid != null)
			{
				grid.OnColumnsChanged(
					e.OldValue as ObservableCollection<DataGridColumn>,
					e.NewValue as ObservableCollection<DataGridColumn>);
			}
		}

		/// <summary>
		/// Moves the CollectionChanged subscription from the old collection to the new one, so
		/// edits to a collection that has been swapped out no longer reach the inner grid.
		/// </summary>
		void OnColumnsChanged(ObservableCollection<DataGridColumn> oldValue, ObservableCollection<DataGridColumn> newValue)
		{
			if (oldValue != null)
			{
				oldValue.CollectionChanged -= ColumnsCollectionChanged;
			}
			if (newValue != null)
			{
				newValue.CollectionChanged += ColumnsCollectionChanged;
			}
		}

		/// <summary>
		/// Mirrors Columns onto the inner grid. Add and Remove touch only the changed columns,
		/// while Reset rebuilds the whole list from Columns. Other actions are not acted on.
		/// </summary>
		void ColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				AddColumns(e.NewItems.OfType<DataGridColumn>());
			}
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				RemoveColumns(e.OldItems.OfType<DataGridColumn>());
			}
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				ResetColumns();
			}
		}

		void RemoveColumns(IEnumerable<DataGridColumn> oldColumns)
		{
			foreach (var column in oldColumns)
			{
				_grid.Columns.Remove(column);
			}
		}

		void AddColumns(IEnumerable<DataGridColumn> newColumns)
		{
			foreach (var column in newColumns)
			{
				_grid.Columns.Add(column);
			}
		}

		/// <summary>
		/// Reset is raised after the collection has already been cleared or rebuilt, so the inner
		/// grid is emptied and then refilled from the current contents of Columns, keeping their
		/// order.
		/// </summary>
		void ResetColumns()
		{
			_grid.Columns.Clear();
			foreach (var column in Columns)
			{
				_grid.Columns.Add(column);
			}
		}

		public bool AutoGenerateColumns
		{
			get { return (bool)GetValue(AutoGenerateColumnsProperty); }
			set { SetValue(AutoGenerateColumnsProperty, value); }
		}

		static void OnItemsSourceIsPresortedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var grid = d as XactDataGrid;
			if (grid != null)
			{
				grid.OnItemsSourceIsPresortedChanged((bool)e.OldValue, (bool)e.NewValue);
			}
		}

		/// <summary>
		/// Acts only on a real change. It binds the same ItemsSource again, so the inner grid takes
		/// up its items source afresh.
		/// </summary>
		private void OnItemsSourceIsPresortedChanged(bool oldValue, bool newValue)
		{
			if (oldValue != newValue)
			{
				// re-apply bindings
				OnItemsSourceChanged(ItemsSource, ItemsSource);
			}
		}

		public bool ItemsSourceIsPresorted
		{
			get { return (bool)GetValue(ItemsSourceIsPresortedProperty); }
			set { SetValue(ItemsSourceIsPresortedProperty, value); }
		}

		public bool HorizontalScrollbarIsVisible
		{
			get { return (bool)GetValue(HorizontalScrollbarIsVisibleProperty); }
			private set { SetValue(HorizontalScrollbarIsVisibleProperty, value); }
		}

		/// <summary>
		/// Both counts read the inner grid directly. ItemCount reflects the view, and
		/// SelectedItemsCount reflects whatever the grid has selected at that moment.
		/// </summary>
		public int ItemCount
		{
			get { return _grid.Items.Count; }
		}

		public int SelectedItemsCount
		{
			get { return _grid.SelectedItems.Count; }
		}

		#endregion

		#region Events

		public event EventHandler<ContextMenuOpeningEventArgs> RowContextMenuOpening;
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
		public event EventHandler RowActivated;
		public event EventHandler<XactDataGridSortingEventArgs> Sorting;
		public event EventHandler<DataGridRowEventArgs> LoadingRow
		{
			add { _grid.LoadingRow += value; }
			remove { _grid.LoadingRow -= value; }
		}
		public event EventHandler<DataGridRowEventArgs> UnloadingRow
		{
			add { _grid.UnloadingRow += value; }
			remove { _grid.UnloadingRow -= value; }
		}
		public event EventHandler<DataGridColumnEventArgs> ColumnReordered
		{
			add { _grid.ColumnReordered += value; }
			remove { _grid.ColumnReordered -= value; }
		}

		#endregion

		/// <summary>
		/// Setting Columns here runs OnColumnsChanged, which subscribes to the new collection
		/// before any column can be added. ApplyBindings then links AutoGenerateColumns and
		/// CurrentItem to the inner grid.
		/// </summary>
		public XactDataGrid()
		{
			InitializeComponent();
			// use Columns to control the contents of _grid.Columns
			Columns = new ObservableCollection<DataGridColumn>();
			ApplyBindings();
			_grid.Sorting += OnSorting;
			_grid.SizeChanged += GridOnSizeChanged;
		}

		private void UpdateScrollbarVisibility()
		{
			// Before the template supplies a ScrollViewer, the flag is false. Afterwards it
			// follows the horizontal bar's computed visibility.
			HorizontalScrollbarIsVisible = _grid.ScrollViewer != null &&
				_grid.ScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible;
		}

		private void GridOnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateScrollbarVisibility();
		}

		#region default layout support

		private void GridOnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			SaveLayoutDefaults();
		}

		/// <summary>
		/// Records the defaults once per grid. The lock makes only the first caller create _layout,
		/// and any later load returns early. The columns are copied afterwards through BeginInvoke,
		/// so the list stays empty until that action runs.
		/// </summary>
		void SaveLayoutDefaults()
		{
			lock (_layoutSync)
			{
				if (_layout != null)
				{
					// already saved
					return;
				}
				_layout = new List<ColumnProxy>();
			}
			BeginInvoke(() =>
			{
				lock (_layoutSync)
				{
					// DisplayOrder is the column's position in the inner grid's collection at this
					// moment. For example, the third column gets 2 and is put back at DisplayIndex
					// 2 on reset.
					for (int i = 0; i < _grid.Columns.Count; i++)
					{
						var column = _grid.Columns[i];
						_layout.Add(new ColumnProxy
						{
							UniqueName = XactDataGridColumn.GetUniqueName(column),
							Visibility = column.Visibility,
							DisplayOrder = i,
							Width = column.Width
						});
					}
				}
			});
		}

		/// <summary>
		/// Expects SaveLayoutDefaults to have filled _layout. Single requires each saved unique
		/// name to match exactly one current column, and it throws InvalidOperationException on
		/// none or on duplicates.
		/// </summary>
		public void ResetToDefaultLayout()
		{
			BeginInvoke(() =>
			{
				foreach (var proxy in _layout)
				{
					var column = _grid.Columns.Single(c => XactDataGridColumn.GetUniqueName(c) == proxy.UniqueName);
					var xactColumn = column as VelroFenDataGridColumn;
					if (xactColumn != null)
					{
						// For these columns visibility goes through ColumnIsVisible and not
						// through Visibility directly. Other column types keep their current
						// visibility and only get order and width back.
						xactColumn.ColumnIsVisible = proxy.Visibility == Visibility.Visible;
					}
					column.DisplayIndex = proxy.DisplayOrder;
					column.Width = proxy.Width;
				}
				// The scrollbar check is delayed because column widths and visibility take effect
				// only after layout has run again.
				DelayUpdateScrollbarVisibility();
			});
		}

		#region layout implementation

		/// <summary>
		/// Snapshot of one column's default layout, keyed by its unique name so that the column can
		/// be found again after it has been reordered.
		/// </summary>
		class ColumnProxy
		{
			public string UniqueName { get; set; }
			public int DisplayOrder { get; set; }
			public Visibility Visibility { get; set; }
			public DataGridLength Width { get; set; }

			public override string ToString()
			{
				return string.Format("{0}: {1}", UniqueName, Visibility);
			}
		}

		readonly object _layoutSync = new object();

		#endregion

		#endregion


		public int IndexOf(object item)
		{
			return _grid.Items.IndexOf(item);
		}

		/// <summary>
		/// Scrolls first so that the row's container is realized, and only then selects it.
		/// Selecting alone cannot reach a row that is scrolled out of view.
		/// </summary>
		public void SelectAndScrollIntoView(object row, Action onComplete = null)
		{
			ScrollItemIntoView(row, () =>
				{
					Select(row, onComplete);
				});
		}

		public void Select(object row, Action onComplete = null)
		{
			Select(new[] { row }, onComplete);
		}

		/// <summary>
		/// Works on row containers, so only realized rows change. Every realized row is deselected
		/// before the requested rows are selected, which leaves the requested rows as the
		/// selection. Items with no generated container are skipped in both passes.
		/// </summary>
		public void Select(IEnumerable rows, Action onComplete = null)
		{
			BeginInvoke(() =>
			{
				// deselect
				foreach (var item in _grid.Items)
				{
					var row = (DataGridRow)_grid.ItemContainerGenerator.ContainerFromItem(item);
					if (row != null)
					{
						row.IsSelected = false;
					}
				}
				// select new rows
				foreach (var row in rows)
				{
					var control = (DataGridRow)_grid.ItemContainerGenerator.ContainerFromItem(row);
					if (control != null)
					{
						control.IsSelected = true;
					}
				}
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}

		public void SelectAll()
		{
			BeginInvoke(() =>
			{
				_grid.SelectAll();
			});
		}

		/// <summary>
		/// An out-of-range index does nothing. For example, index 5 with three items leaves item
		/// null and nothing scrolls.
		/// </summary>
		public void ScrollIndexIntoView(int index)
		{
			BeginInvoke(() =>
			{
				object item = null;
				if (index >= 0 && index < _grid.Items.Count)
				{
					item = _grid.Items[index];
				}
				if (item != null)
				{
					_grid.ScrollIntoView(item);
				}
			});
		}

		public void ScrollItemIntoView(object item, Action onComplete = null)
		{
			BeginInvoke(() =>
			{
				_grid.ScrollIntoView(item, null);
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}

		/// <summary>
		/// Clearing the view's sort descriptions alone would leave the header arrows showing, so
		/// each column's SortDirection is reset as well.
		/// </summary>
		public void ClearSortDescriptions()
		{
			BeginInvoke(() =>
			{
				SortDescriptions.Clear();
				// make sure column sort direction markers are cleared
				foreach (DataGridColumn column in _grid.Columns)
				{
					column.SortDirection = null;
				}
			});
		}

		/// <summary>
		/// Both bindings use this control as Source, so changes to AutoGenerateColumns or
		/// CurrentItem on this control reach the inner grid. CurrentItem follows the inner grid's
		/// selected item under the binding's default mode.
		/// </summary>
		void ApplyBindings()
		{
			_grid.SetBinding(
				System.Windows.Controls.DataGrid.AutoGenerateColumnsProperty,
				new Binding
				{
					Path = new PropertyPath("AutoGenerateColumns"),
					Source = this
				});
			_grid.SetBinding(
				Selector.SelectedItemProperty,
				new Binding
				{
					Path = new PropertyPath("CurrentItem"),
					Source = this,
				});
		}

		#region events and handlers from DataGrid

		/// <summary>
		/// Runs for each row as it is realized. A row gets a fresh context menu unless its item
		/// implements IContextMenuSource and declines one. A lazy-loading source is asked to load
		/// around the row's index so that data arrives as rows scroll into view.
		/// </summary>
		void OnLoadingRow(object sender, DataGridRowEventArgs e)
		{
			UpdateScrollbarVisibility();
			e.Row.MouseDoubleClick += OnRowMouseDoubleClick;
			var source = e.Row.Item as IContextMenuSource;
			if (source == null || source.ContextMenuShouldBeAttached())
			{
				var contextMenu = new RadContextMenu();
				contextMenu.Opening += OnRowContextMenuOpening;
				RadContextMenu.SetContextMenu(e.Row, contextMenu);
			}

			if (_grid.ItemsSource is ILazyLoadingCollection)
			{
				var index = e.Row.GetIndex();
				((ILazyLoadingCollection)_grid.ItemsSource).LoadIfNeeded(index);
			}
		}

		/// <summary>
		/// Undoes what OnLoadingRow attached, so that a recycled row does not collect duplicate
		/// double-click or menu handlers.
		/// </summary>
		void OnUnloadingRow(object sender, DataGridRowEventArgs e)
		{
			e.Row.MouseDoubleClick -= OnRowMouseDoubleClick;
			var menu = RadContextMenu.GetContextMenu(e.Row);
			if (menu != null)
			{
				menu.Opening -= OnRowContextMenuOpening;
			}
			RadContextMenu.SetContextMenu(e.Row, null);
		}

		void OnRowMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			OnRowActivated();
		}

		void GridOnEnterPressed(object sender, EventArgs e)
		{
			OnRowActivated();
		}

		private void OnRowActivated()
		{
			var handler = RowActivated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A right-click on a row that is not selected first selects that row alone, so that
		/// subscribers see the clicked item as the selection.
		/// </summary>
		void OnRowContextMenuOpening(object sender, RadRoutedEventArgs routedEventArgs)
		{
			var contextMenu = sender as RadContextMenu;
			var handler = RowContextMenuOpening;
			if (contextMenu != null)
			{
				var row = contextMenu.GetClickedElement<DataGridRow>();
				if (row != null)
				{
					var data = row.DataContext;
					if (!_grid.SelectedItems.Contains(data))
					{
						Select(data);
					}
				}
				DoContextMenuOpeningEvent(contextMenu, handler);
			}
		}

		DataGridColumn GetColumn(DataGridColumnHeader header)
		{
			return header.Column;
		}

		/// <summary>
		/// Rebuilds the menu on every opening. A header with no text, or a column that cannot be
		/// sorted, gets an empty list, so no sort, reset or column entries appear for it.
		/// </summary>
		void OnHeaderContextMenuOpening(object sender, RadRoutedEventArgs routedEventArgs)
		{
			var contextMenu = sender as RadContextMenu;
			var header = contextMenu.GetClickedElement<DataGridColumnHeader>();
			if (header != null)
			{
				var column = GetColumn(header);
				string headerText = column != null ? column.Header != null ? column.Header.ToString() : string.Empty : string.Empty;
				var menuItems = new List<RadMenuItem>();
				if (!string.IsNullOrEmpty(headerText) && column != null && column.CanUserSort)
				{
					menuItems.Add(new RadMenuItem { Tag = SortingState.Ascending, Header = RS.SORT_ASCENDING_BY(headerText) });
					menuItems.Add(new RadMenuItem { Tag = SortingState.Descending, Header = RS.SORT_DESCENDING_BY(headerText) });
					menuItems.Add(new RadMenuItem { Tag = SortingState.None, Header = RS.CLEAR_SORTING_BY(headerText) });
					// separator
					menuItems.Add(new RadMenuItem { IsSeparator = true });
					// reset
					menuItems.Add(new RadMenuItem { Tag = ResetLayoutTag, Header = RS.RESET_COLUMNS_GENERIC });
					// columns
					foreach (var c in Columns)
					{
						bool isVisible = true;
						var xc = c as VelroFenDataGridColumn;
						if (xc != null)
						{
							isVisible = xc.IsDisplayedInColumnMenu;
						}

						if (isVisible)
						{
							var item =
								new RadMenuItem
								{
									Header = c.Header,
									IsCheckable = true
								};
							var binding =
								new Binding
								{
									Path = new PropertyPath("ColumnIsVisible"),
									Mode = BindingMode.TwoWay,
									Source = c
								};
							item.SetBinding(RadMenuItem.IsCheckedProperty, binding);
							item.Unloaded += ColumnItemOnUnloaded;
							item.Checked += ItemOnCheckedChanged;
							item.Unchecked += ItemOnCheckedChanged;
							menuItems.Add(item);
						}
					}
				}
				contextMenu.SetValue(ItemsControl.ItemsSourceProperty, menuItems);
			}
		}

		/// <summary>
		/// Detaches the handlers added while the menu was built, because every opening creates new
		/// items.
		/// </summary>
		void ColumnItemOnUnloaded(object sender, RoutedEventArgs routedEventArgs)
		{
			var item = (RadMenuItem)sender;
			item.Unloaded -= ColumnItemOnUnloaded;
			item.Checked -= ItemOnCheckedChanged;
			item.Unchecked -= ItemOnCheckedChanged;
		}

		void ItemOnCheckedChanged(object sender, RoutedEventArgs routedEventArgs)
		{
			DelayUpdateScrollbarVisibility();
		}

		/// <summary>
		/// The check runs on a worker thread that waits 250 ms and then goes back to the
		/// dispatcher. From that thread BeginInvoke queues the call, because CheckAccess is false
		/// there.
		/// </summary>
		void DelayUpdateScrollbarVisibility()
		{
			CoreThread.QueueUserWorkItem(state =>
			{
				// allow any grid updates to finish
				Thread.Sleep(250);
				BeginInvoke(UpdateScrollbarVisibility);
			});
		}

		void OnHeaderContextMenuItemClick(object sender, RadRoutedEventArgs e)
		{
			var contextMenu = (RadContextMenu)sender;
			var menuItem = e.OriginalSource as RadMenuItem;
			var header = contextMenu.GetClickedElement<DataGridColumnHeader>();
			if (header != null)
			{
				HeaderMenuItemClick(header, menuItem);
			}
		}

		/// <summary>
		/// Order matters here. Items without a tag are ignored first, the int comparison then
		/// catches the reset item, and nested items are skipped before the tag is cast to
		/// SortingState.
		/// </summary>
		void HeaderMenuItemClick(DataGridColumnHeader header, RadMenuItem clickedItem)
		{
			if (clickedItem == null || clickedItem.Tag == null) return;
			if ((int)clickedItem.Tag == ResetLayoutTag)
			{
				ResetToDefaultLayout();
				return;
			}
			if (clickedItem.Parent is RadMenuItem)
			{
				// column visibility check item
				return;
			}
			var column = GetColumn(header);
			// The sort path is taken from the column's clipboard binding, so the column must have
			// a Binding there. Clearing SortDescriptions first leaves the chosen column as the
			// only sort, and None leaves no sort at all.
			var path = ((Binding)column.ClipboardContentBinding).Path.Path;
			var state = (SortingState)clickedItem.Tag;
			SortDescriptions.Clear();
			switch (state)
			{
				case SortingState.Ascending:
					SortDescriptions.Add(new SortDescription(path, ListSortDirection.Ascending));
					column.SortDirection = ListSortDirection.Ascending;
					break;
				case SortingState.Descending:
					SortDescriptions.Add(new SortDescription(path, ListSortDirection.Descending));
					column.SortDirection = ListSortDirection.Descending;
					break;
				case SortingState.None:
					column.SortDirection = null;
					break;
			}

			// refresh grid
			_grid.Items.Refresh();
		}

		/// <summary>
		/// The menu is filled only when someone subscribes. The handler fills args.MenuItems, and
		/// those items replace whatever the menu held before.
		/// </summary>
		void DoContextMenuOpeningEvent(RadContextMenu contextMenu, EventHandler<ContextMenuOpeningEventArgs> handler)
		{
			if (contextMenu != null && handler != null)
			{
				var args = new ContextMenuOpeningEventArgs();
				handler(this, args);
				SetContextMenu(contextMenu, args.MenuItems);
			}
		}

		static void SetContextMenu(RadContextMenu contextMenu, IEnumerable<RadMenuItem> menuItems)
		{
			contextMenu.Items.Clear();
			foreach (var i in menuItems)
			{
				contextMenu.Items.Add(i);
			}
		}

		private SortDescriptionCollection SortDescriptions
		{
			get { return _grid.Items.SortDescriptions; }
		}

		/// <summary>
		/// With presorted items the view is never sorted here. Each click only cycles the header
		/// marker None, Ascending, Descending, None, and subscribers do the ordering. Otherwise the
		/// grid sorts by default, except that a click on a Descending column clears all sorting
		/// instead.
		/// </summary>
		void OnSorting(object sender, DataGridSortingEventArgs eventArgs)
		{
			if (ItemsSourceIsPresorted)
			{
				eventArgs.Handled = true;
				var column = eventArgs.Column;
				ListSortDirection? direction = null;
				if (!column.SortDirection.HasValue)
				{
					direction = ListSortDirection.Ascending;
				}
				else if (column.SortDirection == ListSortDirection.Ascending)
				{
					direction = ListSortDirection.Descending;
				}
				column.SortDirection = direction;
			}
			else
			{
				// if descending
				if (eventArgs.Column.SortDirection != null && eventArgs.Column.SortDirection.Value == ListSortDirection.Descending)
				{
					// make this column sort direction none to clear
					eventArgs.Column.SortDirection = null;
					_grid.Items.SortDescriptions.Clear();
					_grid.Items.Refresh();
					eventArgs.Handled = true;
				}
			}
			// Subscribers get the column's SortDirection as it stands when this handler has
			// finished.
			var uniqueName =
				XactDataGridColumn
				.GetUniqueName(eventArgs.Column);
			OnSorting(uniqueName, eventArgs.Column.SortDirection);
		}

		/// <summary>
		/// Maps a null direction to None and each ListSortDirection value to the matching state
		/// before raising Sorting.
		/// </summary>
		protected virtual void OnSorting(string uniqueName, ListSortDirection? direction)
		{
			var state = SortingState.None;
			if (direction.HasValue)
			{
				switch (direction.Value)
				{
					case ListSortDirection.Ascending:
						state = SortingState.Ascending;
						break;
					case ListSortDirection.Descending:
						state = SortingState.Descending;
						break;
				}
			}
			var handler = Sorting;
			if (handler != null)
			{
				handler(this, new XactDataGridSortingEventArgs(uniqueName, state));
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Detaches only the two handlers that the constructor attached to the inner grid.
		/// </summary>
		public void Dispose()
		{
			if (_grid != null)
			{
				_grid.Sorting -= OnSorting;
				_grid.SizeChanged -= GridOnSizeChanged;
			}
		}

		#endregion

		/// <summary>
		/// Handler for Grid SelectionChanged which forwards the event
		/// </summary>
		void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var handler = SelectionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// On the dispatcher thread the action runs at once, before the caller returns. From any
		/// other thread it is queued, so callers must not assume either timing. A null action is
		/// ignored.
		/// </summary>
		void BeginInvoke(Action action)
		{
			if (action == null) return;
			if (Dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				Dispatcher.BeginInvoke(action);
			}
		}
	}

	/// <summary>
	/// Carries the sorted column's unique name and its new state, where None means sorting was
	/// cleared.
	/// </summary>
	public class XactDataGridSortingEventArgs : EventArgs
	{
		public SortingState SortingState { get; private set; }
		public string UniqueName { get; private set; }
		public XactDataGridSortingEventArgs(string uniqueName, SortingState state)
		{
			SortingState = state;
			UniqueName = uniqueName;
		}
	}
}
