namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;

	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Media;

	using Core.Sys;
	using MP.EWD.Presenter.XactContents.CatSelReview;
	using Telerik.Windows.Controls;

	public class VirtualizedListBox<TDataContext> : ListBox where TDataContext : class, IAlternatable {

		#region ContextMenu

		[NotNull]
		public static readonly DependencyProperty RightClickMenuProperty = DependencyProperty.Register(
				"RightClickMenu",
				typeof(RadContextMenu),
				typeof(CatSelListBox),
				new PropertyMetadata(null, OnContextMenuChanged)
			);

		public RadContextMenu RightClickMenu {
			get {
				return (RadContextMenu)this.GetValue(RightClickMenuProperty);
			}
			set {
				this.SetValue(RightClickMenuProperty, value);
			}
		}

		static private void OnContextMenuChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
			var cv = sender as CatSelListBox;

			var contextmenu = args.NewValue as RadContextMenu;
			// The menu is attached only when the sender is a CatSelListBox and the new value is a
			// menu. Setting the property to null leaves the menu that was attached before.
			if (cv != null && contextmenu != null) {
				RadContextMenu.SetContextMenu(cv, contextmenu);
			}
		}

		#endregion ContextMenu

		#region SelectedItemsBinding

		[NotNull]
		public static readonly DependencyProperty SelectedItemsBindingProperty = DependencyProperty.Register(
			"SelectedItemsBinding",
			typeof(IEnumerable<TDataContext>),
			typeof(VirtualizedListBox<TDataContext>),
			new PropertyMetadata(null)
			);

		/// <summary>
		/// This is a hack because WPF's dependancy properties have a massive delay cost when updating ItemsSource selected items.
		/// Any code wanting to determine selected item for a list box will handle /this/ list which will eventually be synched with SelectedItems.
		/// </summary>
		public IEnumerable<TDataContext> SelectedItemsBinding {
			get {
				return (IEnumerable<TDataContext>)this.GetValue(SelectedItemsBindingProperty);
			}
			set {
				this.SetValue(SelectedItemsBindingProperty, value);
			}
		}

		private void UpdateSelectedItemsBinding(object sender, SelectionChangedEventArgs e) {
			// When nothing is selected this becomes an empty list rather than null. Otherwise it
			// is a lazy cast over SelectedItems.
			SelectedItemsBinding = (SelectedItems == null) ? new List<TDataContext>() : SelectedItems.Cast<TDataContext>();
		}

		#endregion SelectedItemsBinding

		#region DataSource

		[NotNull]
		private CollectionViewSource CollectionView {
			// Reads through Presenter, so Initialize has to run before anything touches the data
			// source, sorting or the index lookups.
			get { return Presenter.CollectionView; }
			set { Presenter.CollectionView = value; }
		}

		[NotNull]
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
			"DataSource",
			typeof(IEnumerable<TDataContext>),
			typeof(VirtualizedListBox<TDataContext>),
			new PropertyMetadata(null, OnDataSourceChanged)
			);

		public IEnumerable<TDataContext> DataSource {
			get {
				return (IEnumerable<TDataContext>)this.GetValue(DataSourceProperty);
			}
			set {
				this.SetValue(DataSourceProperty, value);
			}
		}

		private static void OnDataSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
			var cv = sender as VirtualizedListBox<TDataContext>;
			var newDataSource = args.NewValue as IEnumerable<TDataContext>;
			if (cv == null) {
				return;
			}

			cv.CollectionView.Source = newDataSource;
			// ItemsSource is bound to the CollectionViewSource view, not to the raw collection, so
			// sorting and filtering on the view decide which rows appear.
			cv.ItemsSource = cv.CollectionView.View;

			// Rows are renumbered straight away because AlternationIndex is what both the row
			// backgrounds and the index lookups depend on.
			cv.UpdateIndex();
		}

		#endregion DataSource

		#region BackgroundColors

		[NotNull]
		public static readonly DependencyProperty AlternateRowBackgroundProperty = DependencyProperty.Register(
			"AlternateRowBackground",
			typeof(Brush),
			typeof(CatSelListBox),
			new PropertyMetadata(null)
			);

		[NotNull]
		public static readonly DependencyProperty RowBackgroundProperty = DependencyProperty.Register(
			"RowBackground",
			typeof(Brush),
			typeof(CatSelListBox),
			new PropertyMetadata(new SolidColorBrush(Colors.White))
			);

		public Brush AlternateRowBackground {
			get {
				return (Brush)this.GetValue(AlternateRowBackgroundProperty);
			}
			set {
				this.SetValue(AlternateRowBackgroundProperty, value);
			}
		}

		public Brush RowBackground {
			get {
				return (Brush)this.GetValue(RowBackgroundProperty);
			}
			set {
				this.SetValue(RowBackgroundProperty, value);
			}
		}

		#endregion BackgroundColors

		protected CatSelReviewPresenter Presenter;
		private CatSelColumnHeader _previousSortHeader;

		private readonly Dictionary<int, ListBoxItem> VisibleListBoxItems = new Dictionary<int, ListBoxItem>();
		private readonly Dictionary<int, Action<ListBoxItem>> ListBoxItemOnVisibleActions = new Dictionary<int, Action<ListBoxItem>>();

		// Constructor
		public VirtualizedListBox() {
			SelectionChanged += UpdateSelectedItemsBinding;
		}

		public virtual void CleanUp() {
			SelectionChanged -= UpdateSelectedItemsBinding;
		}

		public int HighestAlternationIndex { get; private set; }

		public void UpdateIndex() {
			if (CollectionView.View != null) {
				// The view is copied to a list before numbering, so the rows are numbered in the
				// current sorted and filtered order. With five visible rows they get 0 to 4 and
				// HighestAlternationIndex becomes 4.
				var filteredFoo = CollectionView.View.Cast<IAlternatable>().ToList();
				var index = 0;
				foreach (var foo in filteredFoo) {
					foo.AlternationIndex = index++;
				}

				// Comes out as -1 when the view is empty, because index never leaves 0.
				HighestAlternationIndex = index - 1;
			}

			// Every row index can shift after a renumber, so cached containers and pending actions
			// keyed by the old index are thrown away, including any queued action that has not run
			// yet.
			ResetVisibleListBoxState();
		}

		// This basically reinitializes all the downstream state when the markers move.
		private void ResetVisibleListBoxState() {
			VisibleListBoxItems.Clear();
			ListBoxItemOnVisibleActions.Clear();
		}

		public void RunActionOnVisibleListBoxItemAsync(int index, [NotNull] Action<ListBoxItem> action) {
			ListBoxItem listBoxItem;

			lock (ListBoxItemOnVisibleActions) {
				listBoxItem = GetVisibleListBoxItem(index);
				if (listBoxItem != null) {
					// Null should have been filtered previously.
					action.RunAction(listBoxItem);
				} else {
					// Dictionary.Add throws when an action is already queued for this index, so
					// one index can hold only one pending action until the row appears or the
					// state is reset.
					ListBoxItemOnVisibleActions.Add(index, action);
				}
			}
		}

		public ListBoxItem GetVisibleListBoxItem(int index) {
			ListBoxItem listBoxItem;
			if (!VisibleListBoxItems.TryGetValue(index, out listBoxItem)) {
				return null;
			}

			// Check to make sure that the index data context hasn't changed.
			var dataContext = listBoxItem.DataContext as IAlternatable;
			if (dataContext == null) {
				VisibleListBoxItems.Remove(index);
				return null;
			}

			// Containers are recycled while scrolling, so a cached item whose data context now has
			// a different AlternationIndex belongs to another row and is dropped from the cache
			// instead of being returned.
			if (dataContext.AlternationIndex != index) {
				VisibleListBoxItems.Remove(index);
				return null;
			}

			return listBoxItem;
		}

		private void ListBoxItemPotentiallyBecameVisible(Object sender) {

			var listBoxItem = sender as ListBoxItem;
			if (listBoxItem == null) {
				return;
			}

			var dataContext = listBoxItem.DataContext as IAlternatable;

			// A container can be prepared before its data context is set. The handlers are removed
			// before they are added, so repeated passes never attach them twice, and the item is
			// checked again on its next layout update.
			if (dataContext == null) {
				listBoxItem.LayoutUpdated -= ListBoxItem_LayoutUpdated;
				listBoxItem.Unloaded -= UnhookListBoxItem;

				listBoxItem.LayoutUpdated += ListBoxItem_LayoutUpdated;
				listBoxItem.Unloaded += UnhookListBoxItem;
				return;
			}

			// listBoxItem is just potentially visible. The UI system iterates through the visual tree instantiating visual templates
			// for data contexts. This also happens when the user scrolls within the listBox.
			// ListBoxItemBecameVisible can safely "Potentiall visible".
			// Note that potential paints a wider funnel - it's probably the *cost/effect* function of appearing on screen is not great enough
			// to warrant the *inconvenience* of this wider filter

			ListBoxItemBecameVisible(listBoxItem, dataContext.AlternationIndex);
		}

		// When scrolling the container will be instantiated first
		protected override void PrepareContainerForItemOverride(DependencyObject sender, Object ignored) {
			base.PrepareContainerForItemOverride(sender, ignored);
			SetBackground(sender as ListBoxItem);
			ListBoxItemPotentiallyBecameVisible(sender);
		}

		// The visual template is typically loaded later 
		public void ListBoxItem_LayoutUpdated(object sender, EventArgs ignored) {
			// Unhooks first, so the layout callback runs at most once per hook-up and does not
			// fire on every later layout pass.
			UnhookListBoxItem(sender, ignored);
			ListBoxItemPotentiallyBecameVisible(sender);
		}

		public void UnhookListBoxItem(object sender, EventArgs ignored) {
			var fe = sender as FrameworkElement;
			if (fe != null) {
				fe.Unloaded -= UnhookListBoxItem;
				fe.LayoutUpdated -= ListBoxItem_LayoutUpdated;
			}
		}

		private void ListBoxItemBecameVisible([NotNull] ListBoxItem item, int index) {
			Action<ListBoxItem> action;
			lock (ListBoxItemOnVisibleActions) {
				if (VisibleListBoxItems.ContainsKey(index)) {
					VisibleListBoxItems.Remove(index);
				}

				VisibleListBoxItems.Add(index, item);

				// The action is removed after it runs, so it runs once for the first container
				// that shows this index.
				if (ListBoxItemOnVisibleActions.TryGetValue(index, out action)) {
					action.RunAction(item);
					ListBoxItemOnVisibleActions.Remove(index);
				}
			}
		}



		public virtual void Initialize([NotNull] CatSelReviewPresenter presenter) {
			Presenter = presenter;
		}

		public TDataContext GetItem([NotNull] Func<TDataContext, bool> predicate) {
			return CollectionView.View != null ? CollectionView.View.Cast<TDataContext>().FirstOrDefault(predicate) : null;
		}

		public bool MakeVisibleAndRunActionOnListBoxItemAsync(int index, [NotNull] Action<ListBoxItem> action) {
			var listBoxItem = GetVisibleListBoxItem(index);

			if (listBoxItem != null) {
				action.RunAction(listBoxItem);
				return true;
			}

			var dataContext = GetDataContextFromIndex(index);
			if (dataContext == null) {
				return false;
			}

			// The action is queued after ScrollIntoView. If the container is already realized and
			// not prepared again, the action waits until the index appears.
			ScrollIntoView(dataContext);
			// Three things:
			// 1. This funnels into ListBoxItemBecameVisible, which should find this action in ListBoxItemOnVisibleActions.
			// 2. Because this is a "*maybe* Visible" ScrollIntoView is heedless of retrieving the ListBoxItem, i.e. this is the best effort API to
			//    achieve visible ListBoxItems.
			// 3. ListBoxItems which are cached in a container state may be listed as visible via
			//    ScrollIntoView but not update their data contexts to display this action.
			ListBoxItemOnVisibleActions.Add(index, action);
			return true;
		}

		protected void ScrollIndexIntoView(int i) {
			ListBoxItem listBoxItem;
			var dataContext = VisibleListBoxItems.TryGetValue(i, out listBoxItem) ? listBoxItem.DataContext : GetDataContextFromIndex(i);

			if (dataContext != null) {
				ScrollIntoView(dataContext);
			}
		}

		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e) {
			base.OnItemsChanged(e);
			// Any change to the items renumbers all rows and resets the visibility caches.
			UpdateIndex();
		}

		public void SortGrid(object sender, [NotNull] GridSortEventArgs args) {
			if (_previousSortHeader != null) {
				_previousSortHeader.UnSort();
			}

			// DeferRefresh applies the clear and the add as a single refresh, so the view is never
			// re-sorted in between.
			using (CollectionView.DeferRefresh()) {
				CollectionView.SortDescriptions.Clear();
				// A header with no direction sorts ascending.
				CollectionView.SortDescriptions.Add(new SortDescription(args.SortCriteria, args.SortDirection ?? ListSortDirection.Ascending));
			}

			Presenter.ActivateFiltering();

			var header = sender as CatSelColumnHeader;
			if (header != null) {
				_previousSortHeader = header;
			}

			// Rows are renumbered after the sort so that the alternating backgrounds and the
			// index-keyed lookups follow the new order.
			UpdateIndex();

			if (SelectedItem != null) {
				ScrollIntoView(SelectedItem);
			}
		}

		public void SetBackground(ListBoxItem item) {
			if (item != null) {
				item.Background = IsAlternateRow(item) ? AlternateRowBackground : RowBackground;
			}
		}

		private static bool IsAlternateRow([NotNull] ListBoxItem element) {
			// Odd indexes take the alternate brush. Row 3 gives 3 & 1 == 1, so it is alternate,
			// while row 0 and items that are not IAlternatable use RowBackground.
			return element.DataContext is IAlternatable && (((IAlternatable)element.DataContext).AlternationIndex & 1) == 1;
		}

		public void Refresh() {
			// The empty deferral only forces the view to refresh once when it is disposed.
			using (CollectionView.DeferRefresh()) { }
		}

		public TDataContext GetDataContextFromIndex(int index) {
			// Linear scan of the view for the item whose AlternationIndex matches, so it returns
			// null when the view is unset or no item carries that index, such as a negative one or
			// one past HighestAlternationIndex.
			return CollectionView.View != null ? CollectionView.View.Cast<TDataContext>().FirstOrDefault(it => it != null && it.AlternationIndex == index) : null;
		}
	}
}
