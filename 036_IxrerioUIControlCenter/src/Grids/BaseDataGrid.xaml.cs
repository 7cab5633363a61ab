using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Data;
using Core.Sys;
using Jalterel.Core.Calculations;
using Ixrerio.Db.Windows.Records.Types;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.UI.ControlCenter.Columns;

namespace Ixrerio.UI.ControlCenter.Grids
{
	public abstract partial class BaseDataGrid
	{
		#region Members

		/// <summary>
		/// number of pages the data grid will load at start
		/// </summary>
		private const int NumPagesToLoad = 2;

		/// threshold for how many projects we want per page
		private const int MinPageSize = 24;

		/// <summary>
		/// when the header shadow appears, it's at negative height. this is the diff between the height of a full sized
		/// header and the shadow, so we can add it to the datagrid height
		/// </summary>
		private const double Diff = 12.0;

		/// <summary>
		/// this is the actual height when adding padding to the rows, when you look at the datagrid through an inspector
		/// the height reads 20, however it is actually placed at 47.
		/// </summary>
		private const double RowHeight = 47.0;

		// dispatcher
		private Dispatcher _dispatcher;

		/// whether or not the window has finished opening
		private bool _isLoaded;

		/// whether or not the data grid has loaded
		private bool _dataLoaded;

		private bool _savingLayout;

		// cached resources
		private Style _cellStyle;

		public Action HeaderShadowEntered;
		public Action HeaderShadowExited;

		private FontFamily _robotoRegular;
		private FontFamily _robotoMedium;
		private FontFamily _robotoLight;

		// progress dependency props
		private ProgressBannerPresenter _progressBannerPresenter;

		private static readonly Type _bdgType = typeof(BaseDataGrid);

		private static readonly DependencyProperty EnterCommandProperty = DependencyProperty.Register("EnterCommand", typeof(ICommand), _bdgType, new UIPropertyMetadata());
		private static readonly DependencyProperty DoubleClickCommandProperty = DependencyProperty.Register("DoubleClickCommand", typeof(ICommand), _bdgType, new UIPropertyMetadata());
		private static readonly DependencyProperty ActionItemsProperty = DependencyProperty.Register("ActionItems", typeof(ObservableCollection<ActionItem>), _bdgType);
		private static readonly DependencyProperty IsActionBarOpenProperty = DependencyProperty.Register("IsActionBarOpen", typeof(bool), _bdgType);

		/// <summary>
		/// Parameters are a row count, a sort field and a flag. Nothing in this class invokes it.
		/// </summary>
		public Action<int, EstimateOrderByEnum, bool> UpdateRows;

		#endregion

		#region Properties

		public ICommand DoubleClickCommand
		{
			get { return (ICommand)GetValue(DoubleClickCommandProperty); }
			set { SetValue(DoubleClickCommandProperty, value); }
		}

		public ICommand EnterCommand
		{
			get { return (ICommand)GetValue(EnterCommandProperty); }
			set { SetValue(EnterCommandProperty, value); }
		}

		public ObservableCollection<ActionItem> ActionItems
		{
			get { return (ObservableCollection<ActionItem>)GetValue(ActionItemsProperty); }
			set { SetValue(ActionItemsProperty, value); }
		}

		public bool IsActionBarOpen
		{
			get { return (bool)GetValue(IsActionBarOpenProperty); }
			set { SetValue(IsActionBarOpenProperty, value); }
		}

		/// <summary>
		/// layout stored per user
		/// </summary>
		private List<BaseDataGridColumn> Columns { get; set; }

		/// <summary>
		/// Resources are looked up on first use and then cached. A miss returns null and is looked
		/// up again next time.
		/// </summary>
		protected Style CellStyle => _cellStyle ?? (_cellStyle = GetResource<Style>("CellStyle"));

		protected FontFamily RobotoRegular => _robotoRegular ?? (_robotoRegular = GetResource<FontFamily>("RobotoRegular"));
		protected FontFamily RobotoLight => _robotoLight ?? (_robotoLight = GetResource<FontFamily>("RobotoLight"));
		protected FontFamily RobotoMedium => _robotoMedium ?? (_robotoMedium = GetResource<FontFamily>("RobotoMedium"));

		private UserLayoutType LayoutType { get; set; }
		
		#endregion

		protected BaseDataGrid()
		{
			InitializeComponent();
			_dispatcher = Dispatcher.CurrentDispatcher;
			Loaded += DataGrid_OnLoaded;
		}

		#region Unified Grid Methods

		private List<BaseDataGridColumn> _lastSaved = new List<BaseDataGridColumn>();

		public virtual void InitializeColumns(UserLayoutType layoutType, List<BaseDataGridColumn> columns)
		{
			LayoutType = layoutType;

			LoadLayout(columns);

			// LoadLayout must run before this sort, because it overwrites GridPosition from the
			// stored layout and the sort reads the order from it.
			columns.Sort(new DataGridColumnOrderSorter());

			for (int i = 0; i < columns.Count; i++)
			{
				var item = columns[i];
				// Index 0 holds the XAML template column _col, so loaded columns go in from index
				// 1, after it and ahead of _fillerCol. Sorting first means list order equals
				// display order.
				_dataGrid.Columns.Insert(i + 1, item.Column);
			}

			Columns = columns;
		}

		public void SaveLayout()
		{
			// Queued on the dispatcher so that column widths are read after the current layout
			// pass. _savingLayout drops a save that starts while one is already running.
			_dispatcher.BeginInvoke(new Action(() =>
			{
				if (_savingLayout)
				{
					return;
				}

				// Widths are copied from the live columns before serializing, so the saved JSON
				// reflects user resizing.
				Columns.ForEach(col => col.UpdateStoredColumnWidthFromDataGridColumn());

				_savingLayout = true;

				// Layouts are stored per device Xid and per LayoutType.
				var userLayoutDatabase = new UserLayoutTable(DeviceSettings.Instance.Xid);

				try
				{
					_lastSaved.Clear();
					_lastSaved.AddRange(Columns);
					// Keyed by ColumnType. ToDictionary throws on duplicate column types, and the
					// catch below only logs it, so nothing is saved.
					var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(Columns.ToDictionary(item => item.ColumnType));

					userLayoutDatabase.AddOrUpdate(LayoutType, jsonString);
				}
				catch (Exception x)
				{
					Log.LogException(x);
				}
				finally
				{
					_savingLayout = false;
				}
			}));
		}

		private void LoadLayout(List<BaseDataGridColumn> columns)
		{
			try
			{
				var userLayoutDatabase = new UserLayoutTable(DeviceSettings.Instance.Xid);

				if (userLayoutDatabase.TryGetUserLayout(LayoutType, out var layout))
				{
					// Stored keys with no matching column are ignored. Columns missing from
					// storage keep their defaults. A bad payload is logged and the layout is left
					// unchanged.
					var storedLayoutDictionary = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<GridColumnType, BaseDataGridColumn>>(layout.Payload);
					foreach (var column in columns)
					{
						UpdateColumn(storedLayoutDictionary, column);
					}
				}
			}
			catch (Exception x)
			{
				Log.LogException(x);
			}
		}

		private void UpdateColumn(Dictionary<GridColumnType, BaseDataGridColumn> storedData, BaseDataGridColumn column)
		{
			var columnType = column.ColumnType;
			if (storedData.ContainsKey(columnType))
			{
				var storedColumn = storedData[columnType];
				column.StoredColumnWidth = storedColumn.StoredColumnWidth;
				// Reads StoredGridPosition from storage into GridPosition, which the order sorter
				// uses.
				column.GridPosition = storedColumn.StoredGridPosition;
			}
		}
		
		public void Initialize(ProgressBannerPresenter presenter)
		{
			HeaderShadowEntered = presenter.HeaderShadowEntered;
			HeaderShadowExited = presenter.HeaderShadowExited;
			_progressBannerPresenter = presenter;
		}

		private void UpdateColumnWidths()
		{
			var lastColumn = Columns.LastOrDefault();

			var totalWidth = 0.0;

			foreach (var col in Columns)
			{
				var width = col.StoredColumnWidth;

				if (col == lastColumn)
				{
					// MaxWidth is lifted so the stretched width is not clamped.
					col.Column.MaxWidth = double.MaxValue;
					// The last column takes whatever width the earlier columns leave, with a floor
					// of 100. Example: a 900 wide grid after 850 of columns gives 50, raised to
					// 100, so a horizontal scrollbar appears.
					var width2 = _dataGrid.ActualWidth - totalWidth;
					width2 = width2 < 100 ? 100 : width2;

					col.Column.Width = new DataGridLength(width2, DataGridLengthUnitType.Pixel);
				}
				else
				{
					col.Column.Width = new DataGridLength(width, DataGridLengthUnitType.Pixel);
				}
				// Adds the stored width even for the last column. The running total is only read
				// before the last column, so this has no effect.
				totalWidth += width;
			}
		}

		public void RefreshColumns()
		{
			foreach (var column in Columns)
			{
				column.RefreshVisibility();
			}
		}
		
		#endregion

		#region Format Methods

		protected static DataTrigger CreateDataTrigger(string name, object value, params Setter[] setters)
		{
			var dataTrigger = new DataTrigger
			{
				Binding = new Binding(name),
				Value = value
			};
			dataTrigger.Setters.AddRange(setters);

			return dataTrigger;
		}

		protected static Style CreateStyle(Style basedOn, Type type, List<SetterBase> setters = null, List<TriggerBase> triggers = null)
		{
			var style = new Style(type, basedOn);
			// Null setter or trigger lists are allowed, because the AddRange extensions below skip
			// null.
			style.Setters.AddRange(setters);
			style.Triggers.AddRange(triggers);
			return style;
		}

		protected static Style CreateStyle(Type type, List<SetterBase> setters = null, List<TriggerBase> triggers = null)
		{
			var style = new Style(type);
			style.Setters.AddRange(setters);
			style.Triggers.AddRange(triggers);
			return style;
		}

		/// <summary>
		/// method to create a new template based column
		/// </summary>
		protected static DataGridTemplateColumn CreateTemplateColumn(string header, DataTemplate cellTemplate, string sortPath, Style headerStyle = null)
		{
			var templateColumn = new DataGridTemplateColumn
			{
				Header = header,
				Width = DataGridLength.Auto,
				CanUserResize = true,
				CellTemplate = cellTemplate
			};

			// An empty sort path turns sorting off for the column.
			if (sortPath.IsNullOrEmpty())
			{
				templateColumn.CanUserSort = false;
			}
			else
			{
				templateColumn.SortMemberPath = sortPath;
			}
			if (headerStyle != null)
			{
				templateColumn.HeaderStyle = headerStyle;
			}
			// Removes the width cap so UpdateColumnWidths can stretch the column.
			templateColumn.MaxWidth = double.MaxValue;
			return templateColumn;
		}

		/// <summary>
		/// method to create a new text based column
		/// </summary>
		protected static DataGridTextColumn CreateTextColumn(string header, string bindingProperty, bool? sort = null, Style cellStyle = null, double? minWidth = null,
			IValueConverter converter = null)
		{
			var binding = new Binding(bindingProperty);
			if (converter != null)
			{
				binding.Converter = converter;
			}

			var column = new DataGridTextColumn
			{
				Header = header,
				Binding = binding,
				Width = DataGridLength.Auto,
				CanUserResize = true,
			};
			if (sort.HasValue)
			{
				column.CanUserSort = sort.Value;
			}
			if (cellStyle != null)
			{
				column.CellStyle = cellStyle;
			}
			if (minWidth.HasValue)
			{
				column.MinWidth = minWidth.Value;
			}
			column.MaxWidth = double.MaxValue;
			return column;
		}

		/// <summary>
		/// gets all children of the parent, used to get the button of the progress banner to remove the original click effects
		/// </summary>
		protected static IEnumerable<FrameworkElement> GetAllChildren(DependencyObject parent)
		{
			if (parent == null)
			{
				return new List<FrameworkElement>();
			}

			var children = new List<FrameworkElement>();

			var count = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < count; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				var frameworkElement = child as FrameworkElement;
				if (frameworkElement != null)
				{
					children.Add(frameworkElement);
				}
				// Recurses through non-FrameworkElement children too, so their descendants are
				// still collected.
				children.AddRange(GetAllChildren(child));
			}

			return children;
		}

		protected T GetResource<T>(string name) where T : class
		{
			return GetResource<T>(Resources, name);
		}

		protected static T GetResource<T>(ResourceDictionary resources, string name) where T : class
		{
			// Looks in this dictionary first, then depth-first through merged dictionaries.
			// Returns null if no T is found under the name.
			if (resources[name] is T t)
			{
				return t;
			}

			foreach (var dictionary in resources.MergedDictionaries)
			{
				t = GetResource<T>(dictionary, name);

				if (t != null)
				{
					return t;
				}
			}

			return null;
		}

		#endregion

		#region Presenter Overrides

		/// <summary>
		/// retrieves the page of rows for the grid, needs to be overrided and wired up to whichever presenters version
		/// is needed
		/// </summary>
		protected virtual void GetRows(int numRows)
		{
			//do nothing 
		}

		protected virtual void OnGridLoaded()
		{
			_isLoaded = true;

			UpdateColumnWidths();
		}

		#endregion

		#region Selection Changed

		protected abstract void DataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e);

		/// <summary>
		/// sets the datagrid selected item to whatever is in the NavigationPresenter items. this is done because when item(s)
		/// are updated, we need to update the selection in the grid again, but we cannot do this from the navigation presenter
		/// </summary>
		protected static void OnSelectionChanged<T>(BaseDataGrid dg, T selected)
		{
			// Skips a reassignment when the item is already selected, so setting it from the
			// presenter does not fire SelectionChanged again.
			if (dg?._dataGrid == null || object.Equals(dg._dataGrid.SelectedItem, selected))
			{
				return;
			}

			dg._dataGrid.SelectedItem = selected;
		}

		#endregion

		#region Events

		/// <summary>
		/// sets up the basedatagrid (pagination, progress bar, ect...)
		/// </summary>
		private void DataGrid_OnLoaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribes so the setup runs once, even if the control is loaded again after being
			// reparented.
			Loaded -= DataGrid_OnLoaded;

			// Initialize must be called before Loaded, or the banner is never wired up.
			if (_progressBannerPresenter != null)
			{
				// Searches the whole visual tree and takes the first ProgressBanner found.
				var banner = GetAllChildren(this).FirstOrDefault(item => item is ProgressBanner) as ProgressBanner;
				banner?.Initialize(_progressBannerPresenter);
			}

			OnGridLoaded();
		}

		/// <summary>
		/// mouse double click event, if not a check box move on to the commanding
		/// </summary>
		private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var item = Mouse.DirectlyOver;

			// A double click on a row's CheckBox only toggles it and does not run the command.
			if (item is CheckBox)
			{
				return;
			}

			DoubleClickCommand?.Execute(_dataGrid.SelectedItem);
		}

		protected virtual void DataGrid_OnDropEstimates(object sender, DragEventArgs e)
		{
			//no op
		}

		protected virtual void DataGrid_OnMouseMoveProjects(object sender, MouseEventArgs mouseEventArgs)
		{
			//no op
		}

		protected virtual void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			//no op
		}

		protected virtual void DataGridRow_LeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			//no op
		}

		protected virtual void DataGrid_OnLeftMouseButtonUp(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			//no op
		}

		protected virtual void DataGrid_OnMouseLeave(object sender, MouseEventArgs e)
		{
			//no op
		}

		protected virtual void DataGrid_OnSorting(object sender, DataGridSortingEventArgs e)
		{
			//no op
		}

		/// <summary>
		/// every time you scroll on the datagirid, checking to see if we hit the bottom yet, if so
		/// then we want to load more pages
		/// </summary>
		private void DG_ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			var sw = (ScrollViewer)sender;

			if (null == sw)
			{
				return;
			}

			// Before OnGridLoaded runs, only the first ScrollChanged loads data. _dataLoaded keeps
			// later events from requesting the first page again.
			if (!_isLoaded)
			{
				// this is the the first time the datagrid is loaded, we need to calculate the size of the window
				// and get enough data for the window filled
				if (!_dataLoaded)
				{
					// First fill: rows that fit in the viewer at 47 each. Example: 600 / 47 =
					// 12.76, which truncates to 12. The page size becomes 24, but only 12 rows are
					// requested here.
					var numRows = (int)(sw.ActualHeight / RowHeight);

					SetPageSize(numRows * NumPagesToLoad);

					GetRows(numRows);

					_dataLoaded = true;
				}

				return;
			}

			// if we haven't hit the bottom, ignore
			if (sw.VerticalOffset < sw.ScrollableHeight || Core.Sys.SysMath.CompareDoubles(sw.ViewportHeight, sw.ExtentHeight) == 0)
			{
				return;
			}

			// get more rows
			var numberOfRows = (int)sw.ViewportHeight;

			GetRows(numberOfRows * NumPagesToLoad);
		}

		private void DG_ScrollViewer_OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Recomputes the page size until the grid has loaded. After that it only does so when
			// the width did not change, so a height change resizes pages and a pure width change
			// does not.
			if (!_isLoaded || !e.WidthChanged)
			{
				var numRows = (int)(_dataGrid.ActualHeight / RowHeight);

				SetPageSize(numRows * NumPagesToLoad);
			}
		}

		/// <summary>
		/// this method sets the page size that the pagination control uses
		/// </summary>
		private void SetPageSize(int size, ProjectsPresenter presenter = null)
		{
			// Sizes below 24 are ignored, so a short window keeps the previous or default page
			// size and never requests tiny pages.
			if (size < MinPageSize)
			{
				return;
			}

			// Uses the presenter passed in, or falls back to DataContext. If neither is a
			// ProjectsPresenter, nothing happens.
			if (presenter != null || (presenter = DataContext as ProjectsPresenter) != null)
			{
				presenter.PageSize = size;
			}
		}

		/// <summary>
		/// sets the default num of rows per page
		/// </summary>
		public void SetDefaultPageSize(ProjectsPresenter presenter = null)
		{
			// 24 * 2 = 48 rows.
			SetPageSize(MinPageSize * NumPagesToLoad, presenter);
		}

		private void OnBaseDataGridKeyDown(object sender, KeyEventArgs e)
		{
			// Enter only fires the command when exactly one row is selected. Multi-selection is
			// ignored.
			if (e.Key == Key.Return && _dataGrid.SelectedItems.Count == 1)
			{
				EnterCommand?.Execute(_dataGrid.SelectedItem);
			}
		}

		/// <summary>
		/// virtual base class method to handle key events on a data grid row
		/// </summary>
		protected virtual void DataGridRow_KeyDown(object sender, KeyEventArgs e)
		{
			//no op
		}

		/// <summary>
		/// called when the mouse moves over the header shadow in the data grid.
		///
		/// when the datagrid scrolls down past the header, the header shadow appears. however,
		/// there is a small bug with the shadow where it makes items lose their mouse over state
		/// (beige background not showing). to fix this, we disable this whenever the mouse is over
		/// shadow, and re enable it when it's not.
		/// </summary>
		private void OnMouseEnterHeaderShadow(object sender, MouseEventArgs e)
		{
			SysAction.RunAction(HeaderShadowEntered);
		}

		private void OnMouseLeaveHeaderShadow(object sender, MouseEventArgs e)
		{
			SysAction.RunAction(HeaderShadowExited);
		}

		/// <summary>
		/// sets the selectedItem in each data grid based on whatever is passed into the navigation presenter's setter
		/// </summary>
		protected void SetSelections<T>(DataGrid dg, Action<T> itemSetter, Action<List<T>> itemsSetter) where T : class
		{
			if (dg == null)
			{
				return;
			}

			// The single item is null when the selection is not a T. The list keeps only the T
			// items.
			SysAction.RunAction(itemSetter, dg.SelectedItem as T);
			SysAction.RunAction(itemsSetter, dg.SelectedItems.OfType<T>().ToList());
		}

		#endregion
	}

	internal static class Extensions
	{
		internal static void AddRange(this SetterBaseCollection collection, IEnumerable<SetterBase> setters)
		{
			if (setters == null)
			{
				return;
			}
			foreach (var setter in setters)
			{
				collection.Add(setter);
			}
		}

		internal static void AddRange(this TriggerCollection collection, IEnumerable<TriggerBase> triggers)
		{
			if (triggers == null)
			{
				return;
			}

			foreach (var trigger in triggers)
			{
				collection.Add(trigger);
			}
		}
	}
}
